/*
 * Base for UI elements. It caches the RectTransform in Awake and records which UI layer the
 * element belongs to. It also has virtual Back, Close and UpdateControl hooks that UICanvas calls
 * on popups and panels.
 */
using UnityEngine;

namespace DORTATIA
{
  public class UIControl : Control
  {
    protected RectTransform _rectTransform;

    [SerializeField]
    protected eUILayerType _layerType;


    #region Properties
    public RectTransform RectTransform { get { return _rectTransform; } }

    public eUILayerType LayerType { get { return _layerType; } }
    #endregion

    #region Query Methods
    public bool IsLayerType_PanelPopup { get { return _layerType == eUILayerType.PanelPopup; } }
    #endregion


    #region Methods to Overridde
    protected override void Awake()
    {
      base.Awake();

      _rectTransform = GetComponent<RectTransform>();
    }

    protected override void OnEnable()
    {
      base.OnEnable();
    }

    protected override void Start()
    {
      base.Start();
    }
    #endregion


    #region Methods
    /// <summary>
    /// Play and Stop do nothing when there is no animation component.
    /// </summary>
    public virtual void Play()
    {
      if (null != animation)
        animation.Play();
    }

    public virtual void Stop()
    {
      if (null != animation)
        animation.Stop();
    }

    public virtual void Back()
    {
      Hide();
    }

    public virtual void UpdateControl()
    {
    }

    /// <summary>
    /// Records the layer type, then reparents the control under the given root.
    /// </summary>
    public void SetLayer(eUILayerType layerType_, Transform tmLayerRoot_)
    {
      _layerType = layerType_;

      SetParent(tmLayerRoot_);
    }

    public virtual void Close()
    {
    }

    /// <summary>
    /// Sets sizeDelta to zero, so the rect covers exactly the area spanned by its anchors.
    /// </summary>
    public void SetSizeDeltaToOne()
    {
      _rectTransform.sizeDelta = Vector2.zero;
    }
    #endregion
  }
}
