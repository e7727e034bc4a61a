/*
 * Panels are shown and hidden by enabling their Canvas and GraphicRaycaster rather than
 * deactivating the GameObject, so a hidden panel stays active in the scene. Both components are
 * fetched or added lazily on the first Show or Hide. Each panel also keeps a list used as a stack
 * of opened popups: UICanvas pushes onto it when a popup opens and pops it in ClosePopup, and an
 * empty stack is reported as a record with Type -1. A panel on the PanelPopup layer re-shows the
 * previous panel of the lobby or battle canvas when shown, so the panel beneath stays visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
  public class UIPanel : UIControl
  {
    protected Canvas _canvas;
    protected GraphicRaycaster _raycaster;
    protected List<sPopupData> _listStackedPopup = new List<sPopupData>();

    #region Properties
    /// <summary>
    /// Both report false before a first Show or Hide has cached the canvas, so neither is true for
    /// a new panel.
    /// </summary>
    public override bool IsShow { get { return (null != _canvas) ? _canvas.enabled : false; } }

    public override bool IsHide { get { return (null != _canvas) ? !_canvas.enabled : false; } }

    public bool IsDirty { get; protected set; }
    #endregion

    #region Methods
    public override void Show()
    {
      if (null == _canvas || null == _raycaster)
      {
        _canvas = GetComponent<Canvas>();
        if (null == _canvas)
          _canvas = gameObject.AddComponent<Canvas>();

        _raycaster = GetComponent<GraphicRaycaster>();
        if (null == _raycaster)
          _raycaster = gameObject.AddComponent<GraphicRaycaster>();

        // The components start disabled after setup, so the enable branch below runs on the first
        // Show.
        _canvas.enabled = false;
        _raycaster.enabled = false;
      }

      // The canvas is enabled and the animation restarted only on a change from hidden to shown;
      // calling Show on a visible panel does not replay it.
      if (!_canvas.enabled)
      {
        _canvas.enabled = true;
        _raycaster.enabled = true;

        Stop();
        Play();
      }

      // The previous panel comes from the lobby or battle canvas, whichever scene is instantiated,
      // and is shown only if it is cached and hidden.
      if(_layerType == eUILayerType.PanelPopup)
      {
        if(MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Lobby))
        {
          eUIPanelType prevPanelType = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType;

          if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(prevPanelType))
          {
            UIPanel prevPanel = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.GetPanel(prevPanelType);
            if (prevPanel.IsHide)
              prevPanel.Show();
          }
        }
        else if(MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Battle))
        {
          eUIPanelType prevPanelType = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PrevPanelType;

          if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(prevPanelType))
          {
            UIPanel prevPanel = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.GetPanel(prevPanelType);
            if (prevPanel.IsHide)
              prevPanel.Show();
          }
        }
      }
    }

    public override void Hide()
    {
      if (null == _canvas || null == _raycaster)
      {
        _canvas = GetComponent<Canvas>();
        if (null == _canvas)
          _canvas = gameObject.AddComponent<Canvas>();

        _raycaster = GetComponent<GraphicRaycaster>();
        if (null == _raycaster)
          _raycaster = gameObject.AddComponent<GraphicRaycaster>();

        _canvas.enabled = false;
        _raycaster.enabled = false;
      }

      if (_canvas.enabled)
      {
        _canvas.enabled = false;
        _raycaster.enabled = false;
      }
    }

    public override void Back()
    {
      Hide();
    }

    public override void Close()
    {
      // Runs the top action of the current canvas's back-button stack; reading it throws if that
      // stack is empty.
      Action act = MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.LastestBackButton;
      if (act != null)
        act();
    }

    public virtual void SetDirty()
    {
      IsDirty = true;
    }

    public virtual string GetPanelName()
    {
      return string.Empty;
    }

    public void PushStack_Popup(int popupType_, params object[] args_)
    {
      sPopupData popupData = new sPopupData();
      popupData.Type = popupType_;
      popupData.Params = args_;

      _listStackedPopup.Add(popupData);
    }

    /// <summary>
    /// Removes and returns the last record. An empty list gives Type -1 and null Params instead of
    /// throwing.
    /// </summary>
    public sPopupData PopStack_Popup()
    {
      if (_listStackedPopup.Count > 0)
      {
        sPopupData popupData = _listStackedPopup[_listStackedPopup.Count - 1];
        _listStackedPopup.RemoveAt(_listStackedPopup.Count - 1);

        return popupData;
      }

      sPopupData retPopupData = new sPopupData();
      retPopupData.Type = -1;
      retPopupData.Params = null;

      return retPopupData;
    }

    /// <summary>
    /// Same as PopStack_Popup but leaves the list unchanged.
    /// </summary>
    public sPopupData PeekStack_Popup()
    {
      if (_listStackedPopup.Count > 0)
      {
        sPopupData popupData = _listStackedPopup[_listStackedPopup.Count - 1];
        return popupData;
      }

      sPopupData retPopupData = new sPopupData();
      retPopupData.Type = -1;
      retPopupData.Params = null;

      return retPopupData;
    }

    public void ClearStack_Popup()
    {
      _listStackedPopup.Clear();
    }

    /// <summary>
    /// Calls Back on every stacked popup from oldest to newest but keeps the records;
    /// ClearStack_Popup empties the list.
    /// </summary>
    public void HideStack_PopupAll()
    {
      if (_listStackedPopup.IsNullOrEmpty())
        return;

      for (int i = 0; i < _listStackedPopup.Count; ++i)
      {
        sPopupData popupData = _listStackedPopup[i];
        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.BackPopup(popupData.Type);
      }
    }
    #endregion
  }
}
