/*
 * Manages one UI canvas. It loads panel and popup prefabs on demand, parents them under the canvas
 * or its layer roots, and caches them by type in three dictionaries: panels, feature popups and
 * shared common popups. Common dialogs (waiting, one, two and three buttons, toast) load lazily
 * through FindCommon, and only one button dialog is shown at a time, tracked by _curCommonType.
 * Feature popups open through the OpenPopupAsync coroutine, which records each one on the current
 * panel's popup stack; ClosePopup unwinds that stack. A stack of back-button actions holds a hide
 * or close action for each opened dialog or popup, and LastestBackButton exposes its top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;
using Object = UnityEngine.Object;

namespace DORTATIA
{
  public class UICanvas : MonoBehaviour
  {
    /// <summary>
    /// Relative paths of the shared popups, which LoadUIPrefab prefixes with
    /// Const.PATH_ROOT_UI_PREFAB. A type with no entry here, such as None, makes FindCommon throw
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<eUICommon, string> URL_COMMON_PREFAB = new Dictionary<eUICommon, string>()
      {
        { eUICommon.Waiting, "Common/UI_Popup_Waiting" },
        { eUICommon.OneButton, "Common/UI_Popup_OneButton" },
        { eUICommon.TwoButton, "Common/UI_Popup_TwoButton" },
        { eUICommon.ThreeButton, "Common/UI_Popup_ThreeButton" },
        { eUICommon.ToastMessage, "Common/UI_Popup_ToastMessage" }
      };

    /// <summary>
    /// Nothing in this class adds to _dictPanel; it is only read here, so any lookup by
    /// _curPanelType needs the panel to be cached beforehand.
    /// </summary>
    protected Dictionary<eUIPanelType, UIPanel> _dictPanel = new Dictionary<eUIPanelType, UIPanel>();
    protected Dictionary<eUIPopupType, UIControl> _dictPopup = new Dictionary<eUIPopupType, UIControl>();
    /// <summary>
    /// Common popups are added by FindCommon on first use and are never removed in this class.
    /// </summary>
    private Dictionary<eUICommon, UIControl> _dictCommon = new Dictionary<eUICommon, UIControl>();

    /// <summary>
    /// Read through PrevPanelType and IsExistPrevPanelType; nothing in this class pushes to it.
    /// </summary>
    protected Stack<eUIPanelType> _stackPrevPanelType = new Stack<eUIPanelType>();
    /// <summary>
    /// Each shown button dialog pushes its Hide method and each opened feature popup pushes
    /// ClosePopup, so the top entry undoes the most recent one.
    /// </summary>
    protected Stack<Action> _stackBackButton = new Stack<Action>();

    /// <summary>
    /// Layer root transforms indexed by (int)eUILayerType and found by name in Awake. An entry is
    /// null when no child with that name exists.
    /// </summary>
    protected Transform[] _arrLayerRootTM;

    [SerializeField]
    protected eUICommon _curCommonType;
    [SerializeField]
    protected eUIPopupType _curPopupType;
    /// <summary>
    /// Set only by PopPanel. Unlike the fields around it, it is excluded from Unity serialization.
    /// </summary>
    [NonSerialized]
    protected eUIPanelType _popPanelType;
    [SerializeField]
    protected eUIPanelType _nextPanelType;
    [SerializeField]
    protected eUIPanelType _curPanelType;

    /// <summary>
    /// These accessors index _dictCommon directly and throw KeyNotFoundException until a Show call
    /// has loaded the matching popup; IsExistCommon reports whether it has.
    /// </summary>
    public UIPopup_Waiting PopupWaiting { get { return _dictCommon[eUICommon.Waiting] as UIPopup_Waiting; } }

    public UIPopup_OneButton PopupOneButton { get { return _dictCommon[eUICommon.OneButton] as UIPopup_OneButton; } }

    public UIPopup_TwoButton PopupTwoButton { get { return _dictCommon[eUICommon.TwoButton] as UIPopup_TwoButton; } }

    public UIPopup_ThreeButton PopupThreeButton { get { return _dictCommon[eUICommon.ThreeButton] as UIPopup_ThreeButton; } }


    public bool IsExistCommon(eUICommon commonType_)
    {
      return _dictCommon.ContainsKey(commonType_);
    }

    /// <summary>
    /// The touch flag is set on the popup before Show, so it applies to this showing; the popup is
    /// loaded on the first call.
    /// </summary>
    public void ShowWaitingPopup(bool isAllowTouch_ = false)
    {
      var popupWaiting = FindCommon(eUICommon.Waiting) as UIPopup_Waiting;
      popupWaiting.SetIsAllowTouch(isAllowTouch_);
      popupWaiting.Show();
    }

    public void HideWaitingPopup(bool isHideForce_ = false)
    {
      var popupWaiting = FindCommon(eUICommon.Waiting) as UIPopup_Waiting;
      popupWaiting.SetIsHideForce(isHideForce_);
      popupWaiting.Hide();
    }

    /// <summary>
    /// The inner overload receives PopBackButtonStack as its close action, and HideOneButtonPopup
    /// is pushed after it returns. The back button then hides this dialog, and closing the dialog
    /// pops that entry again.
    /// </summary>
    public void ShowOneButtonPopup(string message_, string title_ = null, string buttonMessage_ = null, Action actOnClickBtn_ = null)
    {
      ShowOneButtonPopup(message_, title_, buttonMessage_, actOnClickBtn_, PopBackButtonStack);
      _stackBackButton.Push(HideOneButtonPopup);
    }

    /// <summary>
    /// Same as the string overload, but the message text comes from
    /// TableManager.GetTxtSystemMessage for the packet and result code.
    /// </summary>
    public void ShowOneButtonPopup<T>(Packet.Base.IPacket packet_, T resultCode_, string title_ = null, string buttonMessage_ = null, Action actOnClickBtn_ = null)
    {
      string systemMsg = TableManager.inst.GetTxtSystemMessage<T>(packet_, resultCode_);

      ShowOneButtonPopup(systemMsg, title_, buttonMessage_, actOnClickBtn_, PopBackButtonStack);
      _stackBackButton.Push(HideOneButtonPopup);
    }

    /// <summary>
    /// Dismisses the dialog through its confirm handler, then clears _curCommonType so the next
    /// Show does not try to hide it again.
    /// </summary>
    public void HideOneButtonPopup()
    {
      UIPopup_OneButton popupCommon = FindCommon(eUICommon.OneButton) as UIPopup_OneButton;
      popupCommon.OnClick_BtnConfirm();
      _curCommonType = eUICommon.None;
    }

    public void ShowTwoButtonPopup(string message_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
    {
      ShowTwoButtonPopup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, rightButtonMessage_, actOnClickBtnRight_, PopBackButtonStack);
      _stackBackButton.Push(HideTwoButtonPopup);
    }

    public void ShowTwoButtonPopup<T>(Packet.Base.IPacket packet_, T resultCode_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
    {
      string systemMsg = TableManager.inst.GetTxtSystemMessage<T>(packet_, resultCode_);

      ShowTwoButtonPopup(systemMsg, title_, leftButtonMessage_, actOnClickBtnLeft_, rightButtonMessage_, actOnClickBtnRight_, PopBackButtonStack);
      _stackBackButton.Push(HideTwoButtonPopup);
    }

    /// <summary>
    /// Back-button dismissal runs the left button's handler, so whatever is passed as
    /// actOnClickBtnLeft_ is what the back button triggers.
    /// </summary>
    public void HideTwoButtonPopup()
    {
      UIPopup_TwoButton popupCommon = FindCommon(eUICommon.TwoButton) as UIPopup_TwoButton;
      popupCommon.OnClick_BtnLeft();
      _curCommonType = eUICommon.None;
    }

    public void ShowThreeButtonPopup(string message_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string middleButtonMessage_ = null, Action actOnClickBtnMiddle_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
    {
      ShowThreeButtonPopup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, middleButtonMessage_, actOnClickBtnMiddle_, rightButtonMessage_, actOnClickBtnRight_, PopBackButtonStack);
      _stackBackButton.Push(HideThreeButtonPopup);
    }


    public void ShowThreeButtonPopup<T>(Packet.Base.IPacket packet_, T resultCode_, string title_ = null, string leftButtonMessage_ = null, Action actOnClickBtnLeft_ = null, string middleButtonMessage_ = null, Action actOnClickBtnMiddle_ = null, string rightButtonMessage_ = null, Action actOnClickBtnRight_ = null)
    {
      string systemMsg = TableManager.inst.GetTxtSystemMessage<T>(packet_, resultCode_);

      ShowThreeButtonPopup(systemMsg, title_, leftButtonMessage_, actOnClickBtnLeft_, middleButtonMessage_, actOnClickBtnMiddle_, rightButtonMessage_, actOnClickBtnRight_, PopBackButtonStack);
      _stackBackButton.Push(HideThreeButtonPopup);
    }

    /// <summary>
    /// As with two buttons, the left handler is what back-button dismissal runs.
    /// </summary>
    public void HideThreeButtonPopup()
    {
      UIPopup_ThreeButton popupCommon = FindCommon(eUICommon.ThreeButton) as UIPopup_ThreeButton;
      popupCommon.OnClick_BtnLeft();
      _curCommonType = eUICommon.None;
    }

    /// <summary>
    /// Toasts bypass _curCommonType and the back-button stack, so a toast can appear over a button
    /// dialog without replacing it.
    /// </summary>
    public void ShowToastMessage(string message_, Action actOnComplete_ = null)
    {
      var popupToast = FindCommon(eUICommon.ToastMessage) as UIPopup_ToastMessage;
      popupToast.Setup(message_, actOnComplete_);
      popupToast.SetAsLastSibling();
      popupToast.Show();
    }


    /// <summary>
    /// Forwards the per-frame update to a cached panel. It returns false when the panel is not
    /// cached, or when isCheckShow_ is true and the panel is hidden. For example, a cached but
    /// hidden panel still updates when isCheckShow_ is false.
    /// </summary>
    protected bool MainUpdate(eUIPanelType panelType_, bool isCheckShow_ = true)
    {
      if (IsExistPanel(panelType_))
      {
        if (isCheckShow_ && !_dictPanel[panelType_].IsShow)
          return false;

        _dictPanel[panelType_].MainUpdate();
        return true;
      }
      else
        return false;
    }

    protected bool MainUpdate(eUIPopupType popupType_, bool isCheckShow_ = true)
    {
      if (IsExistPopup(popupType_))
      {
        if (isCheckShow_ && !_dictPopup[popupType_].IsShow)
          return false;

        _dictPopup[popupType_].MainUpdate();
        return true;
      }
      else
        return false;
    }


    /// <summary>
    /// Returns the cached common popup, loading and caching it on first request; later calls reuse
    /// the same instance.
    /// </summary>
    UIControl FindCommon(eUICommon type_)
    {
      UIControl retObj = null;

      if (_dictCommon.ContainsKey(type_))
        retObj = _dictCommon[type_];
      else
      {
        retObj = LoadUIPrefab(URL_COMMON_PREFAB[type_]);
        _dictCommon.Add(type_, retObj);
      }

      return retObj;
    }

    /// <summary>
    /// The waiting popup is hidden first, then whichever button dialog is up is closed, so at most
    /// one of the three is shown. _curCommonType is set before Setup so that later calls see this
    /// dialog as the current one.
    /// </summary>
    void ShowOneButtonPopup(string message_, string title_, string buttonMsg_, Action actOnClickBtn_, Action actOnClose_)
    {
      HideWaitingPopup();

      if (_curCommonType == eUICommon.OneButton)
        HideOneButtonPopup();
      else if (_curCommonType == eUICommon.TwoButton)
        HideTwoButtonPopup();
      else if (_curCommonType == eUICommon.ThreeButton)
        HideThreeButtonPopup();

      _curCommonType = eUICommon.OneButton;

      var popupCommon = FindCommon(eUICommon.OneButton) as UIPopup_OneButton;
      // The wrapped close action runs the caller's actOnClose_ (PopBackButtonStack from the public
      // overloads) and then resets _curCommonType to None.
      popupCommon.Setup(message_, title_, buttonMsg_, actOnClickBtn_, () => { if (actOnClose_ != null) actOnClose_(); _curCommonType = eUICommon.None; });

      // Last sibling draws the dialog above the other children of its parent.
      popupCommon.SetAsLastSibling();
      popupCommon.Show();
    }

    /// <summary>
    /// Same sequence as the one-button overload, with separate left and right handlers.
    /// </summary>
    void ShowTwoButtonPopup(string message_, string title_, string leftButtonMessage_, Action actOnClickBtnLeft_, string rightButtonMessage_, Action actOnClickBtnRight_, Action actOnClose_)
    {
      HideWaitingPopup();

      if (_curCommonType == eUICommon.OneButton)
        HideOneButtonPopup();
      else if (_curCommonType == eUICommon.TwoButton)
        HideTwoButtonPopup();
      else if (_curCommonType == eUICommon.ThreeButton)
        HideThreeButtonPopup();

      _curCommonType = eUICommon.TwoButton;

      var popupCommon = FindCommon(eUICommon.TwoButton) as UIPopup_TwoButton;
      popupCommon.Setup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, rightButtonMessage_, actOnClickBtnRight_, () => { if (actOnClose_ != null) actOnClose_(); _curCommonType = eUICommon.None; });

      popupCommon.SetAsLastSibling();
      popupCommon.Show();
    }

    /// <summary>
    /// Same sequence again, with left, middle and right handlers.
    /// </summary>
    void ShowThreeButtonPopup(string message_, string title_, string leftButtonMessage_, Action actOnClickBtnLeft_, string middleButtonMessage_, Action actOnClickBtnMiddle_, string rightButtonMessage_, Action actOnClickBtnRight_, Action actOnClose_)
    {
      HideWaitingPopup();

      if (_curCommonType == eUICommon.OneButton)
        HideOneButtonPopup();
      else if (_curCommonType == eUICommon.TwoButton)
        HideTwoButtonPopup();
      else if (_curCommonType == eUICommon.ThreeButton)
        HideThreeButtonPopup();

      _curCommonType = eUICommon.ThreeButton;

      var popupCommon = FindCommon(eUICommon.ThreeButton) as UIPopup_ThreeButton;
      popupCommon.Setup(message_, title_, leftButtonMessage_, actOnClickBtnLeft_, middleButtonMessage_, actOnClickBtnMiddle_, rightButtonMessage_, actOnClickBtnRight_, () => { if (actOnClose_ != null) actOnClose_(); _curCommonType = eUICommon.None; });

      popupCommon.SetAsLastSibling();
      popupCommon.Show();
    }



    /// <summary>
    /// The base version only records the current panel type in _popPanelType; it does not show or
    /// hide any panel.
    /// </summary>
    public virtual void PopPanel()
    {
      _popPanelType = _curPanelType;
    }

    public virtual bool IsExistPanel(eUIPanelType panelType_)
    {
      return _dictPanel.ContainsKey(panelType_);
    }

    /// <summary>
    /// Throws KeyNotFoundException for an uncached type; check IsExistPanel first.
    /// </summary>
    public virtual UIPanel GetPanel(eUIPanelType panelType_)
    {
      return _dictPanel[panelType_];
    }

    protected virtual void PostOpenPanel()
    {
    }

    /// <summary>
    /// Returns null when Const.URL_PANEL_PREFAB has no entry or an empty path for the type, or when
    /// the loaded control is not a UIPanel. A Canvas and GraphicRaycaster are added if missing,
    /// because UIPanel shows and hides by toggling those components.
    /// </summary>
    protected virtual UIPanel LoadPanelPrefab(eUIPanelType panelType_)
    {
      if (!Const.URL_PANEL_PREFAB.ContainsKey(panelType_))
        return null;

      if (string.IsNullOrEmpty(Const.URL_PANEL_PREFAB[panelType_]))
        return null;

      UIControl newPanel = LoadUIPrefab(Const.URL_PANEL_PREFAB[panelType_]);

      if (null == newPanel.GetComponent<Canvas>())
      {
        newPanel.gameObject.AddComponent<Canvas>();
        newPanel.gameObject.AddComponent<GraphicRaycaster>();
      }

      return newPanel as UIPanel;
    }

    /// <summary>
    /// Coroutine form of LoadPanelPrefab. The result is delivered through actAssign_, which
    /// receives null when no usable path is mapped.
    /// </summary>
    protected virtual IEnumerator LoadPanelPrefabAsync(eUIPanelType panelType_, Action<UIPanel> actAssign_)
    {
      if (!Const.URL_PANEL_PREFAB.ContainsKey(panelType_))
      {
        actAssign_(null);
        yield break;
      }

      if (string.IsNullOrEmpty(Const.URL_PANEL_PREFAB[panelType_]))
      {
        actAssign_(null);
        yield break;
      }

      UIControl retCtrl = null;
      // Waits for the nested load coroutine; the lambda stores its result in retCtrl.
      yield return StartCoroutine(LoadUIPrefabAsync(Const.URL_PANEL_PREFAB[panelType_], panel_ => { retCtrl = panel_; }));

      if (null == retCtrl.GetComponent<Canvas>())
      {
        retCtrl.gameObject.AddComponent<Canvas>();
        retCtrl.gameObject.AddComponent<GraphicRaycaster>();
      }

      actAssign_(retCtrl as UIPanel);
    }




    /// <summary>
    /// Shows the waiting popup and blocks the back button before starting the open. OpenPopupAsync
    /// hides the waiting popup once the popup is shown.
    /// </summary>
    [Obsolete]
    public void OpenPopupEx(eUIPopupType popupType_, params object[] args_)
    {
      MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting();
      MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

      StartCoroutine(OpenPopupAsync(popupType_, args_));
    }

    /// <summary>
    /// Starts OpenPopupAsync without first showing the waiting popup.
    /// </summary>
    public void StartPopup(eUIPopupType popupType_, params object[] args_)
    {
      StartCoroutine(OpenPopupAsync(popupType_, args_));
    }

    /// <summary>
    /// Loads and caches the popup on first use, records it on the current panel's popup stack,
    /// shows it on top and pushes ClosePopup for the back button. The back button stays disabled
    /// from the start until one frame after Show, and Final runs only after that frame.
    /// </summary>
    public IEnumerator OpenPopupAsync(eUIPopupType popupType_, params object[] args_)
    {
      MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

      _curPopupType = popupType_;

      // 팝업이 캐싱되지 있지 않다면
      if (!_dictPopup.ContainsKey(popupType_))
      {
        UIControl objPopup = null;
        yield return StartCoroutine(LoadPopupPrefabAsync(popupType_, popup_ => { objPopup = popup_; }));
        // Another open of the same type finished loading first; that open shows the popup.
        if (_dictPopup.ContainsKey(popupType_))
        {
          if (objPopup != null)
            Destroy(objPopup.gameObject);
          yield break;
        }
        _dictPopup.Add(popupType_, objPopup);

        // The popup is scaled to zero while Load runs and for one more frame, so it is not seen
        // half-initialised; the scale is then restored to one.
        objPopup.LocalScale = Vector3.zero;
        yield return StartCoroutine(objPopup.Load(args_));

        yield return new WaitForEndOfFrame();

        objPopup.LocalScale = Vector3.one;
      }

      // Requires the current panel to be cached. The popup type and its arguments are recorded on
      // that panel's stack.
      UIPanel curPanel = _dictPanel[_curPanelType];

      curPanel.PushStack_Popup((int)popupType_, args_);

      _dictPopup[popupType_].SetAsLastSibling();
      // Init runs with the open arguments on every open, including for a cached popup, while Load
      // runs only when the popup is first loaded.
      _dictPopup[popupType_].Init(args_);
      _dictPopup[popupType_].Show();

      // One ClosePopup is pushed per open, and ClosePopup pops one entry each time it closes a
      // popup.
      _stackBackButton.Push(ClosePopup);

      MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();

      yield return new WaitForEndOfFrame();
      MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

      _dictPopup[popupType_].Final(args_);
    }

    /// <summary>
    /// Closes the top popup of the current panel's stack. When that stack is empty, PopStack_Popup
    /// returns Type -1, and nothing is closed or popped. For example, stack [A, B] closes B and
    /// then refreshes A with UpdateControl, while stack [B] closes B and refreshes nothing.
    /// </summary>
    public void ClosePopup()
    {
      MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

      UIPanel curPanel = _dictPanel[_curPanelType];

      // 1. 팝업을 닫는다.
      sPopupData curPopup = curPanel.PopStack_Popup();
      if (curPopup.Type != -1)
      {
        BackPopup(curPopup.Type);

        if (_stackBackButton.Count > 0)
          _stackBackButton.Pop();
      }

      // 뒤에 팝업이 있으면 팝업을 Setting한다.
      sPopupData peekPopup = curPanel.PeekStack_Popup();
      if (peekPopup.Type != -1)
        UpdatePopup(peekPopup.Type);

      // Reset to None whether or not another popup remains on the stack.
      _curPopupType = eUIPopupType.None;

      MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
    }

    /// <summary>
    /// Takes an int because sPopupData stores the type as int; the cast value must match a cached
    /// popup or the lookup throws.
    /// </summary>
    public void BackPopup(int popupType_)
    {
      _dictPopup[(eUIPopupType)popupType_].Back();
    }

    public bool IsExistPopup(eUIPopupType _popupType_)
    {
      return _dictPopup.ContainsKey(_popupType_);
    }

    public UIControl GetPopup(eUIPopupType popupType_)
    {
      return _dictPopup[popupType_];
    }

    public void UpdatePopup(int popupType_)
    {
      _dictPopup[(eUIPopupType)popupType_].UpdateControl();
    }


    /// <summary>
    /// Synchronous loader. When the layer array is non-empty, the popup is reparented under the
    /// Popup layer root, falling back to the canvas transform when Awake found no such root.
    /// </summary>
    UIControl LoadPopupPrefab(eUIPopupType popupType_)
    {
      if (!Const.URL_POPUP_PREFAB.ContainsKey(popupType_))
        return null;

      if (string.IsNullOrEmpty(Const.URL_POPUP_PREFAB[popupType_]))
        return null;

      UIControl retObj = LoadUIPrefab(Const.URL_POPUP_PREFAB[popupType_]);

      if (!_arrLayerRootTM.IsNullOrEmpty())
        retObj.SetLayer(eUILayerType.Popup, _arrLayerRootTM[(int)eUILayerType.Popup] != null ? _arrLayerRootTM[(int)eUILayerType.Popup] : transform);

      return retObj;
    }

    /// <summary>
    /// Coroutine loader. When no path is mapped, it ends without calling actAssign_, so the
    /// caller's variable keeps its initial value.
    /// </summary>
    IEnumerator LoadPopupPrefabAsync(eUIPopupType popupType_, Action<UIControl> actAssign_)
    {
      if (!Const.URL_POPUP_PREFAB.ContainsKey(popupType_))
        yield break;

      if (string.IsNullOrEmpty(Const.URL_POPUP_PREFAB[popupType_]))
        yield break;

      UIControl retCtrl = null;
      yield return StartCoroutine(LoadUIPrefabAsync(Const.URL_POPUP_PREFAB[popupType_], popup_ => { retCtrl = popup_; }));

      if (!_arrLayerRootTM.IsNullOrEmpty())
        retCtrl.SetLayer(eUILayerType.Popup, _arrLayerRootTM[(int)eUILayerType.Popup] != null ? _arrLayerRootTM[(int)eUILayerType.Popup] : transform);

      actAssign_(retCtrl);
    }


    #region Properties

    public eUIPanelType NextPanelType { get { return _nextPanelType; } }
    public eUIPanelType CurPanelType { get { return _curPanelType; } }
    /// <summary>
    /// Stack.Peek throws InvalidOperationException on an empty stack; check IsExistPrevPanelType
    /// first.
    /// </summary>
    public eUIPanelType PrevPanelType { get { return _stackPrevPanelType.Peek(); } }
    public eUIPanelType PopPanelType { get { return _popPanelType; } }
    public eUIPopupType CurPopupType { get { return _curPopupType; } set { _curPopupType = value; } }

    public bool IsExistPrevPanelType { get { return !_stackPrevPanelType.IsNullOrEmpty(); } }

    /// <summary>
    /// Gives null when the current type has no cached panel, unlike the direct dictionary lookups
    /// used elsewhere.
    /// </summary>
    public UIPanel CurPanel { get { return (_dictPanel.ContainsKey(_curPanelType) ? _dictPanel[_curPanelType] : null); } }

    /// <summary>
    /// Throws when no dialog or popup has pushed an action.
    /// </summary>
    public Action LastestBackButton { get { return _stackBackButton.Peek(); } }
    #endregion

    #region Query Methods
    /// <summary>
    /// Reads CurPanel without a null check, so the current panel must be cached.
    /// </summary>
    public bool IsCurPanelLayerType_PanelPopup { get { return CurPanel.LayerType == eUILayerType.PanelPopup; } }
    #endregion


    #region Methods to Overridde
    /// <summary>
    /// LobbyMain is the starting panel. Each index from 0 to Max-1 is filled by finding a child
    /// named "Layer_" plus that eUILayerType name; for example, the Popup root is the child
    /// Layer_Popup. A missing child leaves null, which the popup loaders replace with the canvas
    /// transform.
    /// </summary>
    protected virtual void Awake()
    {
      _nextPanelType = eUIPanelType.None;
      _curPanelType = eUIPanelType.LobbyMain;
      _curPopupType = eUIPopupType.None;
      _popPanelType = eUIPanelType.None;

      Transform tmRoot = transform;

      _arrLayerRootTM = new Transform[(int)eUILayerType.Max];
      for (int i = _arrLayerRootTM.Length - 1; i >= 0; --i)
      {
        _arrLayerRootTM[i] = tmRoot.Find("Layer_" + ((eUILayerType)i).ToString());
      }
    }

    public virtual void BackwardPanel()
    {
    }

    public virtual void PushBackButtonStack(Action act_)
    {
      _stackBackButton.Push(act_);
    }

    /// <summary>
    /// Pop throws InvalidOperationException on an empty stack, so each pop needs an earlier
    /// matching push.
    /// </summary>
    public virtual void PopBackButtonStack()
    {
      _stackBackButton.Pop();
    }
    #endregion

    #region Methods
    /// <summary>
    /// Returns null for an empty path or a missing asset. The instance is reparented to this canvas
    /// with zero local position and unit scale, and it is named after the path's file name
    /// (Common/UI_Popup_Waiting gives UI_Popup_Waiting). Its anchoredPosition3D is copied from the
    /// prefab so the designed offset survives reparenting.
    /// </summary>
    public UIControl LoadUIPrefab(string prefabPath_)
    {
      UIControl retCtrl = null;

      if (string.IsNullOrEmpty(prefabPath_))
        return retCtrl;

      string url = Const.PATH_ROOT_UI_PREFAB + prefabPath_;

      var prfb = MonoSingleton<AssetManager, DontDestroyable>.inst.Load<UIControl>(url);

      if (null == prfb)
        return retCtrl;

      retCtrl = MonoSingleton<AssetManager, DontDestroyable>.inst.Instant<UIControl>(url);

      Transform tmPanel = retCtrl.transform;

      tmPanel.SetParent(transform);
      tmPanel.localPosition = Vector3.zero;
      tmPanel.localScale = Vector3.one;

      tmPanel.name = GetUIPrefabName(prefabPath_);

      RectTransform rt = retCtrl.GetComponent<RectTransform>();
      rt.anchoredPosition3D = prfb.GetComponent<RectTransform>().anchoredPosition3D;

      return retCtrl;
    }

    /// <summary>
    /// Only the first path segment is appended to the root, and the file name is passed as a
    /// sub-asset name. For Common/UI_Popup_OneButton, the url ends in Common and the sub-asset is
    /// UI_Popup_OneButton. actAssign_, if given, receives the result, which is null for an empty
    /// path or a missing asset.
    /// </summary>
    public IEnumerator LoadUIPrefabAsync(string prefabPath_, Action<UIControl> actAssign_)
    {
      UIControl retCtrl = null;

      if (!string.IsNullOrEmpty(prefabPath_))
      {
        string[] arrReplace = prefabPath_.Split('/');
        string url = Const.PATH_ROOT_UI_PREFAB + arrReplace[0];
        string subAssetName = System.IO.Path.GetFileNameWithoutExtension(prefabPath_);

        UIControl prfb = null;
        yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadAsync<UIControl>(url, asset_ => { prfb = asset_; }, subAssetName));

        if (null != prfb)
        {
          retCtrl = MonoSingleton<AssetManager, DontDestroyable>.inst.Instant<UIControl>(url, subAssetName);

          Transform tmPanel = retCtrl.transform;

          tmPanel.SetParent(transform);
          tmPanel.localPosition = Vector3.zero;
          tmPanel.localScale = Vector3.one;

          tmPanel.name = GetUIPrefabName(prefabPath_);

          RectTransform rt = retCtrl.GetComponent<RectTransform>();
          rt.anchoredPosition3D = prfb.GetComponent<RectTransform>().anchoredPosition3D;
        }
      }

      if (actAssign_ != null)
        actAssign_(retCtrl);
    }

    protected string GetUIPrefabName(string path_)
    {
      return System.IO.Path.GetFileNameWithoutExtension(path_);
    }
    #endregion
  }
}
