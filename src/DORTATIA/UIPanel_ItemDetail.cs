/*
 * Shows the details of an item or costume in a left window, a right window, or both side by side,
 * so a picked entity can be compared with the one equipped in the same slot. Awake binds each
 * window's widgets by hierarchy path and wires every button with a fixed Left or Right tag. Load
 * adds a deck-set mark entry to each window. Init reads the entry kind and source widget, fills
 * one side, and may fill the other side with the equipped piece. Show then places the windows.
 * Button handlers pass the side's data to the item main panel or open popups, and store the side
 * in fields so later refreshes and the lock-packet reply update the right window.
 */
using System;
using System.Collections;
using Packet;
using Packet.DataType;
using UnityEngine;
using UnityEngine.UI;
using Packet.Base;

namespace DORTATIA
{
    /// <summary>
    /// A two-window detail panel whose item and costume views per side share one window root and
    /// switch by showing one description group and hiding the other.
    /// </summary>
    public class UIPanel_ItemDetail : UIPanel
    {
        #region UI member : completions
        /// <summary>
        /// Widget references for one window's item layout, filled by path lookups in Awake and by
        /// Load for the deck-set mark. It is a value type, so methods that change it work on a copy
        /// and assign it back to the field.
        /// </summary>
        [Serializable]
        public struct sItemDetailView
        {
            /// <summary>
            /// Parent of the deck-set mark entry. It is shown for the player's own data and hidden
            /// while another player's data is being viewed.
            /// </summary>
            public Transform TmDeckSetMarkRoot;
            public UIEntry_DeckSetMark EntryDeckSetMark;
            public Transform TmDescRoot;
            public Text TxtName;
            public UIEntry_ItemEntity EntryItem;
            public Text TxtStatName;
            public Text TxtStatValue;
            public Text TxtWeaponType;
            public Text TxtReinforce;
            /// <summary>
            /// Two sub-option lines, bound to Text_SubOption_01 and Text_SubOption_02.
            /// </summary>
            public Text[] TxtSubOption;
            /// <summary>
            /// Its alpha is set to 1 or 0.5 to show whether set effects currently apply.
            /// </summary>
            public CanvasGroup GrpSetOption;
            /// <summary>
            /// One line per set option, up to Const.ITEM_SET_OPTION_MAX_COUNT.
            /// </summary>
            public Text[] TxtSetOptionDesc;
            public Button BtnSell;
            /// <summary>
            /// Bound to the Button_Dissolve object but handled as the unequip-all action.
            /// </summary>
            public Button BtnAllUnequip;
            public Button BtnEvolution;
            public Button BtnReinforce;
            public Button BtnPromotion;
            public Button BtnEquip;
            public Button BtnUnequip;
            public Button BtnLock;

            /// <summary>
            /// Icon and label under the lock button. UpdateLock swaps them between the open and
            /// closed lock states.
            /// </summary>
            public Image ImgLock;
            public Text TxtLock;
        }

        /// <summary>
        /// Widget references for one window's costume layout. Except for the stat texts and
        /// description root, it looks up the same paths as the item view under the same window
        /// root, so both structs hold the same name text, entry, deck-set root, Equip button and
        /// Lock button.
        /// </summary>
        [Serializable]
        public struct sCostumeDetailView
        {
            public Transform TmDeckSetMarkRoot;
            public UIEntry_DeckSetMark EntryDeckSetMark;
            public Transform TmDescRoot;
            public Text TxtName;
            public UIEntry_ItemEntity EntryCostume;
            public Text TxtHealthValue;
            public Text TxtAttackValue;
            public Text TxtDefenceValue;
            public Text TxtCharacterType;
            /// <summary>
            /// This is the same object as the item view's Equip button, so clicks reach
            /// OnClick_BtnEquip, which checks _entrySelect to handle costumes.
            /// </summary>
            public Button BtnEquip;
            public Button BtnLock;
        }

        #endregion
        #region member variable : inspector

        /// <summary>
        /// Root of the left window. ShowWindow toggles it and moves it to the centre or to x =
        /// -430.
        /// </summary>
        [SerializeField]
        private Transform _tmLeftWndRoot = null;

        [SerializeField]
        private sItemDetailView _leftItemView;

        [SerializeField]
        private sCostumeDetailView   _leftCostumeView;

        /// <summary>
        /// Root of the right window. ShowWindow toggles it and moves it to the centre or to x =
        /// +430.
        /// </summary>
        [SerializeField]
        private Transform _tmRightWndRoot = null;

        [SerializeField]
        private sItemDetailView _rightItemView;

        [SerializeField]
        private sCostumeDetailView  _rightCostumeView;
        #endregion

        #region member variable : releative to server data

        //LeftWindow 에서 보여줄 상세정보 표시할 item
        [SerializeField]
        private cItemData _leftItemData = null;

        //RightWindow 에서 보여줄 상세정보 표시할 item
        [SerializeField]
        private cItemData _rightItemData = null;

        //LeftWindow 에서 보여줄 상세정보 표시할 costume
        [SerializeField]
        private cCostumeData _leftCostumeData = null;

        //RightWindow 에서 보여줄 상세정보 표시할 costume
        [SerializeField]
        private cCostumeData    _rightCostumeData= null;

        #endregion

        #region mamber variable : detail handling

        /// <summary>
        /// Which kind of widget opened the panel (entity or slot, item or costume). It is set from
        /// args_[0] in Init and checked by UpdateFriendStateUI and OnClick_BtnEquip.
        /// </summary>
        [SerializeField]
        private eItemEntrySelect _entrySelect = eItemEntrySelect.None;

        /// <summary>
        /// Which window or windows ShowWindow reveals. ConvertToWndSelect sets it first, and Init
        /// may raise it to Both.
        /// </summary>
        [SerializeField]
        private eItemDetailWndSelect _wndSelect = eItemDetailWndSelect.None;

        /// <summary>
        /// Side that started a reinforce, evolution or promotion.
        /// UpdateItemDetailView_ResultReinforce refreshes this side once the upgrade result
        /// returns.
        /// </summary>
        [SerializeField]
        private eItemDetailWndSelect _wndSelectUpgrade = eItemDetailWndSelect.None;

        /// <summary>
        /// Side whose lock toggle is in flight. It is kept because the packet callback only
        /// receives the reply.
        /// </summary>
        [SerializeField]
        private eItemDetailWndSelect _wndSelectLock = eItemDetailWndSelect.None;

        #endregion
        #region Unity method

        /// <summary>
        /// Binds every widget in both windows and attaches click handlers, then clears all data and
        /// selection state so Init starts from empty.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // The right window below repeats these lookups exactly. A renamed child path has to be
            // changed in both halves, or that side's field stays unbound.
            _tmLeftWndRoot = Find("ItemInfo_Left");
            _leftCostumeView.TmDescRoot = _tmLeftWndRoot.Find("Group_Desc_Costume");
            _leftCostumeView.TmDeckSetMarkRoot = _tmLeftWndRoot.Find("Group_DeckSetMarkRoot");
            _leftCostumeView.TxtName = _tmLeftWndRoot.Find<Text>("Text_ItemName");
            _leftCostumeView.EntryCostume = _tmLeftWndRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
            _leftCostumeView.TxtHealthValue = _tmLeftWndRoot.Find<Text>("Group_Desc_Costume/Text_HealthValue");
            _leftCostumeView.TxtAttackValue = _tmLeftWndRoot.Find<Text>("Group_Desc_Costume/Text_AttackValue");
            _leftCostumeView.TxtDefenceValue = _tmLeftWndRoot.Find<Text>("Group_Desc_Costume/Text_DefenceValue");
            _leftCostumeView.TxtCharacterType = _tmLeftWndRoot.Find<Text>("Group_Desc_Costume/Text_CharacterTypeValue");
            _leftCostumeView.BtnEquip = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Equip");
            _leftCostumeView.BtnLock = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Lock");
            
            _leftItemView.TmDescRoot = _tmLeftWndRoot.Find("Group_Desc_Item");
            _leftItemView.TmDeckSetMarkRoot = _tmLeftWndRoot.Find("Group_DeckSetMarkRoot");
            _leftItemView.TxtName = _tmLeftWndRoot.Find<Text>("Text_ItemName");
            _leftItemView.EntryItem = _tmLeftWndRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
            _leftItemView.TxtStatName = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Text_AttackPower");
            _leftItemView.TxtStatValue = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Text_AttackPowerValue");
            _leftItemView.TxtWeaponType = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Text_TypeValue");
            _leftItemView.TxtReinforce = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Text_ReinforceLevelValue");
            _leftItemView.TxtSubOption = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                // The "00" format pads the index, so i = 0 looks up Text_SubOption_01 and i = 1
                // looks up Text_SubOption_02.
                _leftItemView.TxtSubOption[i] = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Group_SubOption/Text_SubOption_" + (i + 1).ToString("00"));
            }
            _leftItemView.GrpSetOption = _tmLeftWndRoot.Find<CanvasGroup>("Group_Desc_Item/Group_SetOption");
            _leftItemView.TxtSetOptionDesc = new Text[Const.ITEM_SET_OPTION_MAX_COUNT];
            for (int i = 0; i < Const.ITEM_SET_OPTION_MAX_COUNT; i++)
            {
                _leftItemView.TxtSetOptionDesc[i] = _tmLeftWndRoot.Find<Text>("Group_Desc_Item/Group_SetOption/Text_SetOption_" + (i + 1).ToString("00"));
            }
            _leftItemView.BtnSell = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Sell");
            // Each lambda captures a constant side, so one handler method serves both windows and
            // picks its data from that tag.
            _leftItemView.BtnSell.AddEvent(() => { OnClick_BtnSell(eItemDetailWndSelect.Left); });
            _leftItemView.BtnAllUnequip = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Dissolve");
            _leftItemView.BtnAllUnequip.AddEvent(() => { OnClick_BtnAllUnequip(eItemDetailWndSelect.Left); });
            _leftItemView.BtnEvolution = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Evolution");
            _leftItemView.BtnEvolution.AddEvent(() => { OnClick_BtnEvolution(eItemDetailWndSelect.Left); });
            _leftItemView.BtnReinforce = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Reinforce");
            _leftItemView.BtnReinforce.AddEvent(() => { OnClick_BtnReinforce(eItemDetailWndSelect.Left); });
            _leftItemView.BtnPromotion = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Promotion");
            _leftItemView.BtnPromotion.AddEvent(() => { OnClick_BtnPromotion(eItemDetailWndSelect.Left); });
            _leftItemView.BtnEquip = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Equip");
            _leftItemView.BtnEquip.AddEvent(() => { OnClick_BtnEquip(eItemDetailWndSelect.Left); });
            _leftItemView.BtnUnequip = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Unequip");
            _leftItemView.BtnUnequip.AddEvent(() => { OnClick_BtnUnequip(eItemDetailWndSelect.Left); });
            _leftItemView.BtnLock = _tmLeftWndRoot.Find<Button>("Group_Button/Button_Lock");
            _leftItemView.BtnLock.AddEvent(() => { OnClick_BtnLock(eItemDetailWndSelect.Left); });

            _leftItemView.ImgLock = _tmLeftWndRoot.Find<Image>("Group_Button/Button_Lock/Image_Lock");
            _leftItemView.TxtLock = _tmLeftWndRoot.Find<Text>("Group_Button/Button_Lock/Text");
            // The close button is only wired here, not stored, because nothing else in the panel
            // touches it.
            _tmLeftWndRoot.Find<Button>("Button_Close").AddEvent(() => { OnClick_BtnClose(eItemDetailWndSelect.Left); });

            _tmRightWndRoot = Find("ItemInfo_Right");
            _rightCostumeView.TmDescRoot = _tmRightWndRoot.Find("Group_Desc_Costume");
            _rightCostumeView.TmDeckSetMarkRoot = _tmRightWndRoot.Find("Group_DeckSetMarkRoot");
            _rightCostumeView.TxtName = _tmRightWndRoot.Find<Text>("Text_ItemName");
            _rightCostumeView.EntryCostume = _tmRightWndRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
            _rightCostumeView.TxtHealthValue = _tmRightWndRoot.Find<Text>("Group_Desc_Costume/Text_HealthValue");
            _rightCostumeView.TxtAttackValue = _tmRightWndRoot.Find<Text>("Group_Desc_Costume/Text_AttackValue");
            _rightCostumeView.TxtDefenceValue = _tmRightWndRoot.Find<Text>("Group_Desc_Costume/Text_DefenceValue");
            _rightCostumeView.TxtCharacterType = _tmRightWndRoot.Find<Text>("Group_Desc_Costume/Text_CharacterTypeValue");
            _rightCostumeView.BtnEquip = _tmRightWndRoot.Find<Button>("Group_Button/Button_Equip");
            _rightCostumeView.BtnLock = _tmRightWndRoot.Find<Button>("Group_Button/Button_Lock");
            
            _rightItemView.TmDescRoot = _tmRightWndRoot.Find("Group_Desc_Item");
            _rightItemView.TmDeckSetMarkRoot = _tmRightWndRoot.Find("Group_DeckSetMarkRoot");
            _rightItemView.TxtName = _tmRightWndRoot.Find<Text>("Text_ItemName");
            _rightItemView.EntryItem = _tmRightWndRoot.Find<UIEntry_ItemEntity>("UI_Entry_ItemEntity");
            _rightItemView.TxtStatName = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Text_AttackPower");
            _rightItemView.TxtStatValue = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Text_AttackPowerValue");
            _rightItemView.TxtWeaponType = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Text_TypeValue");
            _rightItemView.TxtReinforce = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Text_ReinforceLevelValue");
            _rightItemView.TxtSubOption = new Text[2];
            for (int i = 0; i < 2; i++)
            {
                _rightItemView.TxtSubOption[i] = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Group_SubOption/Text_SubOption_" + (i + 1).ToString("00"));
            }
            _rightItemView.GrpSetOption = _tmRightWndRoot.Find<CanvasGroup>("Group_Desc_Item/Group_SetOption");
            _rightItemView.TxtSetOptionDesc = new Text[Const.ITEM_SET_OPTION_MAX_COUNT];
            for (int i = 0; i < Const.ITEM_SET_OPTION_MAX_COUNT; i++)
            {
                _rightItemView.TxtSetOptionDesc[i] = _tmRightWndRoot.Find<Text>("Group_Desc_Item/Group_SetOption/Text_SetOption_" + (i + 1).ToString("00"));
            }
            _rightItemView.BtnSell = _tmRightWndRoot.Find<Button>("Group_Button/Button_Sell");
            _rightItemView.BtnSell.AddEvent(() => { OnClick_BtnSell(eItemDetailWndSelect.Right); });
            _rightItemView.BtnAllUnequip = _tmRightWndRoot.Find<Button>("Group_Button/Button_Dissolve");
            _rightItemView.BtnAllUnequip.AddEvent(() => { OnClick_BtnAllUnequip(eItemDetailWndSelect.Right); });
            _rightItemView.BtnEvolution = _tmRightWndRoot.Find<Button>("Group_Button/Button_Evolution");
            _rightItemView.BtnEvolution.AddEvent(() => { OnClick_BtnEvolution(eItemDetailWndSelect.Right); });
            _rightItemView.BtnReinforce = _tmRightWndRoot.Find<Button>("Group_Button/Button_Reinforce");
            _rightItemView.BtnReinforce.AddEvent(() => { OnClick_BtnReinforce(eItemDetailWndSelect.Right); });
            _rightItemView.BtnPromotion = _tmRightWndRoot.Find<Button>("Group_Button/Button_Promotion");
            _rightItemView.BtnPromotion.AddEvent(() => { OnClick_BtnPromotion(eItemDetailWndSelect.Right); });
            _rightItemView.BtnEquip = _tmRightWndRoot.Find<Button>("Group_Button/Button_Equip");
            _rightItemView.BtnEquip.AddEvent(() => { OnClick_BtnEquip(eItemDetailWndSelect.Right); });
            _rightItemView.BtnUnequip = _tmRightWndRoot.Find<Button>("Group_Button/Button_Unequip");
            _rightItemView.BtnUnequip.AddEvent(() => { OnClick_BtnUnequip(eItemDetailWndSelect.Right); });
            _rightItemView.BtnLock = _tmRightWndRoot.Find<Button>("Group_Button/Button_Lock");
            _rightItemView.BtnLock.AddEvent(() => { OnClick_BtnLock(eItemDetailWndSelect.Right); });

            _rightItemView.ImgLock = _tmRightWndRoot.Find<Image>("Group_Button/Button_Lock/Image_Lock");
            _rightItemView.TxtLock = _tmRightWndRoot.Find<Text>("Group_Button/Button_Lock/Text");
            _tmRightWndRoot.Find<Button>("Button_Close").AddEvent(() => { OnClick_BtnClose(eItemDetailWndSelect.Right); });

            // Reset so a reused panel does not carry the previous selection into Init.
            _leftItemData = null;
            _rightItemData = null;
            _leftCostumeData = null;
            _rightCostumeData = null;
            _entrySelect = eItemEntrySelect.None;
            _wndSelect = eItemDetailWndSelect.None;
        }

        #endregion
        #region Abstract function from UIPanel

        /// <summary>
        /// Coroutine that makes sure the deck-set mark entry asset is loaded, then creates one
        /// instance per window. The instance must exist before UpdateItemDetailView calls its
        /// Setup.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_DeckSetMark>());
            // The item view and costume view of a side share this single instance, which is why
            // the costume view just copies the reference.
            _leftItemView.EntryDeckSetMark = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_DeckSetMark>();
            _leftItemView.EntryDeckSetMark.ResetTM(_leftItemView.TmDeckSetMarkRoot);
            _leftItemView.EntryDeckSetMark.SetSizeDeltaToOne();
            _leftItemView.EntryDeckSetMark.Show();
            _leftCostumeView.EntryDeckSetMark = _leftItemView.EntryDeckSetMark;

            _rightItemView.EntryDeckSetMark = MonoSingleton<AssetManager>.inst.InstantEntry<UIEntry_DeckSetMark>();
            _rightItemView.EntryDeckSetMark.ResetTM(_rightItemView.TmDeckSetMarkRoot);
            _rightItemView.EntryDeckSetMark.SetSizeDeltaToOne();
            _rightItemView.EntryDeckSetMark.Show();
            _rightCostumeView.EntryDeckSetMark = _rightItemView.EntryDeckSetMark;
        }

        /// <summary>
        /// Expects args_[0] as an eItemEntrySelect and args_[1] as either a UIEntry_ItemEntity or a
        /// UIEntry_ItemSlot. Entity widgets fill the right window and slot widgets fill the left
        /// one. When an entity that is not equipped is opened, the left window is also filled with
        /// the equipped counterpart and _wndSelect becomes Both for comparison.
        /// </summary>
        public override void Init(params object[] args_)
        {
            base.Init(args_);

            _entrySelect = (eItemEntrySelect) args_[0];
            _wndSelect = ConvertToWndSelect(_entrySelect);
            if (_entrySelect == eItemEntrySelect.SlotCostume || _entrySelect == eItemEntrySelect.EntityCostume)
            {
                cCostumeData curCdata = null;
                // The as-casts try the entity widget first and then the slot widget. Any other
                // argument type leaves the data null.
                if (args_[1] as UIEntry_ItemEntity != null)
                {
                    curCdata = (args_[1] as UIEntry_ItemEntity).CostumeData;
                }
                else if (args_[1] as UIEntry_ItemSlot != null)
                {
                    curCdata = (args_[1] as UIEntry_ItemSlot).CostumeData;
                }

                if (_wndSelect == eItemDetailWndSelect.Left)
                {
                    _leftCostumeData = curCdata;
                }
                else
                {
                    _rightCostumeData = curCdata;
                }
                UpdateCostumeDetailView(_wndSelect);

                // A costume opened from the list (right side) that is not equipped is compared
                // with the character's current costume. The current costume comes from
                // DataManager, or from VisitData while another player's data is being viewed.
                if (_wndSelect == eItemDetailWndSelect.Right &&
                    false == curCdata.IsEquip)
                {
                    if (MonoSingleton<DataManager>.inst.IsUnvisited)
                    {
                        _leftCostumeData = MonoSingleton<DataManager>.inst.CurCostumeData;
                    }
                    else
                    {
                        _leftCostumeData = MonoSingleton<DataManager>.inst.VisitData.CurCostumeData;
                    }
                    UpdateCostumeDetailView(eItemDetailWndSelect.Left);
                    _wndSelect = eItemDetailWndSelect.Both;
                }
            }
            else
            {
                cItemData curData = null;
                if (args_[1] as UIEntry_ItemEntity != null)
                {
                    curData = (args_[1] as UIEntry_ItemEntity).ItemData;
                }
                else if (args_[1] as UIEntry_ItemSlot != null)
                {
                    curData = (args_[1] as UIEntry_ItemSlot).ItemData;
                }

                if (_wndSelect == eItemDetailWndSelect.Left)
                {
                    _leftItemData = curData;
                }
                else
                {
                    _rightItemData = curData;
                }
                UpdateItemDetailView(_wndSelect);

                // Only an item opened from the list can trigger a comparison, and materials never
                // do because they have no equipped counterpart.
                if (_wndSelect == eItemDetailWndSelect.Right &&
                    _entrySelect == eItemEntrySelect.EntityItem &&
                    curData.ItemType != eItemType.Material) // 재료는 제외
                {
                    // The equipped check uses CurSlotEquip for the player's own data and
                    // IsSlotState_Equip while visiting, matching where each mode keeps equip
                    // state.
                    if ((MonoSingleton<DataManager>.inst.IsUnvisited && false == curData.CurSlotEquip) ||
                        (MonoSingleton<DataManager>.inst.IsUnvisited == false && false == curData.IsSlotState_Equip))
                    {
                        cItemData tempData = null;
                        if (MonoSingleton<DataManager>.inst.IsUnvisited)
                        {
                            tempData = MonoSingleton<DataManager>.inst.FindItemSlotData(curData.ItemSlotType);
                        }
                        else
                        {
                            // While visiting, the equipped item is read from the item main panel's
                            // slot view for the same slot type instead of from DataManager.
                            tempData = MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.DictSlotView[curData.ItemSlotType].ItemData;
                        }

                        // The left window is only added when a slot item exists and is equipped.
                        // Otherwise _wndSelect stays Right and only one window appears.
                        if (tempData != null && tempData.IsSlotState_Equip)
                        {
                            _leftItemData = tempData;
                            UpdateItemDetailView(eItemDetailWndSelect.Left);
                            _wndSelect = eItemDetailWndSelect.Both;
                        }
                    }
                }
            }

            // Runs after the views are filled so its button visibility overrides what UpdateButton
            // set.
            UpdateFriendStateUI();
        }

        /// <summary>
        /// Makes sure the item main panel is present underneath, showing it and calling Stop on it
        /// if it was hidden, then lays out the windows that Init selected.
        /// </summary>
        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();

            if (MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.IsHide)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.Show();
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.Stop();
            }

            ShowWindow();
        }

        /// <summary>
        /// Resets the item main panel's task only when that panel exists, no reinforce or evolution
        /// task is running, and the shop is not the current panel. A running task keeps its state
        /// when this panel closes for the upgrade screen.
        /// </summary>
        public override void Hide()
        {
            if (MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.ItemMain) &&
               MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ItemTaskState == eItemTaskState.None &&
               MonoSingleton<UIManager>.inst.CurCanvas.CurPanelType != eUIPanelType.ShopMain)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ResetItemTask();
            }
            base.Hide();
        }

        #endregion

        #region Private method

        /// <summary>
        /// Adjusts item action buttons by data ownership. For the player's own data, Sell is shown
        /// in both windows. While visiting, every action button except Lock is hidden in both
        /// windows. Lock is already hidden by UpdateLock in that mode. Costumes return at once
        /// because UpdateCostumeDetailView has already set their buttons.
        /// </summary>
        private void UpdateFriendStateUI()
        {
            // 의상은 세부보기 UI를 따로 사용하지 않는다.
            if (_entrySelect == eItemEntrySelect.SlotCostume || _entrySelect == eItemEntrySelect.EntityCostume)
            {
                return;
            }

            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                _leftItemView.BtnSell.Show();
                _rightItemView.BtnSell.Show();
            }
            else
            {
                _leftItemView.BtnSell.Hide();
                _leftItemView.BtnAllUnequip.Hide();
                _leftItemView.BtnEvolution.Hide();
                _leftItemView.BtnReinforce.Hide();
                _leftItemView.BtnPromotion.Hide();
                _leftItemView.BtnEquip.Hide();
                _leftItemView.BtnUnequip.Hide();

                _rightItemView.BtnSell.Hide();
                _rightItemView.BtnAllUnequip.Hide();
                _rightItemView.BtnEvolution.Hide();
                _rightItemView.BtnReinforce.Hide();
                _rightItemView.BtnPromotion.Hide();
                _rightItemView.BtnEquip.Hide();
                _rightItemView.BtnUnequip.Hide();
            }
        }

        /// <summary>
        /// Called after an upgrade result arrives, so only the side recorded by the click handler
        /// is rebuilt.
        /// </summary>
        public void UpdateItemDetailView_ResultReinforce()
        {
            UpdateItemDetailView(_wndSelectUpgrade);
        }

        /// <summary>
        /// Fills one window's item layout from that side's data. wndSelect_ must be Left or Right,
        /// because any other value leaves the default view and null data in place. Ends by showing
        /// the item description group and hiding the costume one on that side.
        /// </summary>
        public void UpdateItemDetailView(eItemDetailWndSelect wndSelect_)
        {
            cItemData curItemData = null;
            // The struct is copied from the field, edited through ref calls, and written back at
            // the end, so the stored view matches the edited copy.
            sItemDetailView curItemView = new sItemDetailView();
            if (wndSelect_ == eItemDetailWndSelect.Left)
            {
                curItemView = _leftItemView;
                curItemData = _leftItemData;
            }
            else if (wndSelect_ == eItemDetailWndSelect.Right)
            {
                curItemView = _rightItemView;
                curItemData = _rightItemData;
            }

            // SetTag(false) is called before Setup on the shared entry, which shows the item icon.
            curItemView.EntryItem.SetTag(false);
            curItemView.TxtName.text = curItemData.ItemTxtInfoData.Item_Name;
            curItemView.EntryItem.Setup(curItemData);

            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                curItemView.TmDeckSetMarkRoot.Show();
                curItemView.EntryDeckSetMark.Setup(curItemData);
            }
            else
            {
                curItemView.TmDeckSetMarkRoot.Hide();
            }
            curItemView.TxtStatName.text = curItemData.StatName;
            curItemView.TxtStatValue.text = curItemData.StatCalcValue.ToString();
            curItemView.TxtWeaponType.text = MonoSingleton<UIManager>.inst.GetItemSlotTypeString(curItemData.ItemSlotType);
            // Shows current and maximum reinforcement, for example ReinforcementLevel 7 with
            // Max_Reinforce 15 gives "7 / 15".
            curItemView.TxtReinforce.text = curItemData.ReinforcementLevel + " / " + curItemData.ItemInfoData.Max_Reinforce;

            MonoSingleton<UIManager>.inst.UpdateSubOptionView(curItemData, curItemView.TxtSubOption);
            MonoSingleton<UIManager>.inst.UpdateSetOptionView(curItemData, null, curItemView.TxtSetOptionDesc);

            //옵션 부분 적용 여부 체크
            bool useSetOption = false;
            // Walks every equipped slot from ArcaneSword up to but not including Max. The first
            // non-null slot item that has set-option info causes a call to IsApplySetItemEffect.
            // If that returns true, the loop stops and the set-option group is drawn at full
            // alpha. Otherwise it is dimmed to 0.5.
            cItemData linkItem = null;
            //전체 슬롯에서 세트 옵션 사용여부 체크
            for (eItemSlotType type = eItemSlotType.ArcaneSword; type < eItemSlotType.Max; type++)
            {
                linkItem = MonoSingleton<DataManager>.inst.CurItemSlotData[type];
                if (linkItem == null)
                {
                    continue;
                }

                ItemSetOptionInfoData setOption = linkItem.SetOptionData.ItemSetOptionInfoData;
                if (setOption != null)
                {
                    //세트 옵션 중에 하나라도 있다면,
                    if (MonoSingleton<DataManager>.inst.IsApplySetItemEffect())
                    {
                        useSetOption = true;
                        break;
                    }
                }
            }

            if (useSetOption)
            {
                curItemView.GrpSetOption.alpha = 1f;
            }
            else
            {
                curItemView.GrpSetOption.alpha = 0.5f;
            }

            // Both helpers take the view by ref so they work on the same copy that is written back
            // below.
            UpdateButton(curItemData, ref curItemView);
            UpdateLock(curItemData, ref curItemView);

            if (wndSelect_ == eItemDetailWndSelect.Left)
            {
                _leftItemView = curItemView;

                _leftItemView.TmDescRoot.Show();
                _leftCostumeView.TmDescRoot.Hide();
            }
            else
            {
                _rightItemView = curItemView;

                _rightItemView.TmDescRoot.Show();
                _rightCostumeView.TmDescRoot.Hide();
            }
        }
        
        /// <summary>
        /// Fills one window's costume layout, with the same Left or Right precondition as the item
        /// version. Health, attack and defence come from the costume's info data, formatted by
        /// ToStringMoney. The character name comes from the character table by CharIndex.
        /// </summary>
        public void UpdateCostumeDetailView(eItemDetailWndSelect wndSelect_)
        {
            cCostumeData curCData = null;
            sCostumeDetailView curCView = new sCostumeDetailView();

            if (wndSelect_ == eItemDetailWndSelect.Left)
            {
                curCView = _leftCostumeView;
                curCData = _leftCostumeData;
            }
            else if (wndSelect_ == eItemDetailWndSelect.Right)
            {
                curCView = _rightCostumeView;
                curCData = _rightCostumeData;
            }

            curCView.EntryCostume.SetTag(false);
            curCView.TxtName.text = curCData.CostumeTxtInfoData.Name;
            curCView.EntryCostume.Setup(curCData); 

            // Costumes never show the deck-set mark. Because the root is shared with the item
            // view, this hides it for the item layout on this side too.
            curCView.TmDeckSetMarkRoot.Hide();
            curCView.TxtHealthValue.text = curCData.CostumeInfoData.HealthPoint.ToStringMoney();
            curCView.TxtAttackValue.text = curCData.CostumeInfoData.AttackPoint.ToStringMoney();
            curCView.TxtDefenceValue.text = curCData.CostumeInfoData.DefencePoint.ToStringMoney();
            Txt_CharacterSetInfoData dt = MonoSingleton<TableManager>.inst.GetTxt_CharacterSetInfoData(curCData.CharIndex);
            
            curCView.TxtCharacterType.text = dt.Character_Name;

            // The item action buttons live in the same button group, so they are hidden here
            // explicitly, along with the item description.
            if (wndSelect_ == eItemDetailWndSelect.Left)
            {
                _leftItemView.BtnSell.Hide();
                _leftItemView.BtnAllUnequip.Hide();
                _leftItemView.BtnEvolution.Hide();
                _leftItemView.BtnReinforce.Hide();
                _leftItemView.BtnPromotion.Hide();
                _leftItemView.BtnEquip.Hide();
                _leftItemView.BtnUnequip.Hide();
                _leftItemView.TmDescRoot.Hide();

                _leftCostumeView = curCView;
                _leftCostumeView.TmDescRoot.Show();
            }
            else
            {
                _rightItemView.BtnSell.Hide();
                _rightItemView.BtnAllUnequip.Hide();
                _rightItemView.BtnEvolution.Hide();
                _rightItemView.BtnReinforce.Hide();
                _rightItemView.BtnPromotion.Hide();
                _rightItemView.BtnEquip.Hide();
                _rightItemView.BtnUnequip.Hide();
                _rightItemView.TmDescRoot.Hide();

                _rightCostumeView = curCView;
                _rightCostumeView.TmDescRoot.Show();
            }

            // Equip is offered only for the player's own data and only when the costume is not
            // already worn. The button is the same object as the item Equip button, and it routes
            // through OnClick_BtnEquip's costume branch.
            if (false == curCData.IsEquip && MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                curCView.BtnEquip.Show();
            }
            else
            {
                curCView.BtnEquip.Hide();
            }
            // Locking is not offered for costumes, so the shared lock button is hidden for every
            // costume.
            curCView.BtnLock.Hide(); //의상은 잠그기 막아두기로해서 숨기기
        }

        /// <summary>
        /// Lays out the windows for _wndSelect. A single window is centred. Both windows are shown
        /// 430 units to each side of centre. With None, neither window's visibility or position is
        /// changed.
        /// </summary>
        private void ShowWindow()
        {
            if (_wndSelect == eItemDetailWndSelect.Left)
            {
                _tmLeftWndRoot.gameObject.Show();
                _tmRightWndRoot.gameObject.Hide();
                _tmLeftWndRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            else if (_wndSelect == eItemDetailWndSelect.Right)
            {
                _tmLeftWndRoot.gameObject.Hide();
                _tmRightWndRoot.gameObject.Show();
                _tmRightWndRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            else if (_wndSelect == eItemDetailWndSelect.Both)
            {
                _tmLeftWndRoot.gameObject.Show();
                _tmRightWndRoot.gameObject.Show();
                _tmLeftWndRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(-430f, 0f);
                _tmRightWndRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(430f, 0f);
            }
        }

        /// <summary>
        /// Writes the name and value of one set-option stat. The first stat above zero in this
        /// order wins: attack, defence, health, accuracy, critical, critical damage, effect
        /// accuracy, evasion, block, effect resist, then the four virtue resists. For example,
        /// AttackPoint 0 and DefencePoint 15 show the defence label and "15".
        /// </summary>
        private void UpdateSetOption(ItemSetOptionInfoData infoData_, ref Text txtSetOptionName_, ref Text txtSetOptionValue_)
        {
            if (0 < infoData_.AttackPoint)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12014); //공격력
                txtSetOptionValue_.text = infoData_.AttackPoint.ToString();
            }
            else if (0 < infoData_.DefencePoint)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12015); //방어력
                txtSetOptionValue_.text = infoData_.DefencePoint.ToString();
            }
            else if (0 < infoData_.HealthPoint)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12013); //체력
                txtSetOptionValue_.text = infoData_.HealthPoint.ToString();
            }
            else if (0 < infoData_.Accuracy)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12123); //명중
                txtSetOptionValue_.text = infoData_.Accuracy.ToString();
            }
            else if (0 < infoData_.Critical)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12124); //치명타
                txtSetOptionValue_.text = infoData_.Critical.ToString();
            }
            else if (0 < infoData_.Critical_Damage)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12125); //치명타 데미지
                txtSetOptionValue_.text = infoData_.Critical_Damage.ToString();
            }
            else if (0 < infoData_.Effect_Accuracy)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12014); //효과적인 명중?
                txtSetOptionValue_.text = infoData_.Effect_Accuracy.ToString();
            }
            else if (0 < infoData_.Evasion)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12127); //회피
                txtSetOptionValue_.text = infoData_.Evasion.ToString();
            }
            else if (0 < infoData_.Block)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12128); //방어
                txtSetOptionValue_.text = infoData_.Block.ToString();
            }
            else if (0 < infoData_.Effect_Resist)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12129); //효과적인 저항
                txtSetOptionValue_.text = infoData_.Effect_Resist.ToString();
            }
            else if (0 < infoData_.Justice_Resist)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12130); //정의 덕목 저항력
                txtSetOptionValue_.text = infoData_.Justice_Resist.ToString();
            }
            else if (0 < infoData_.Proprieties_Resist)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12131); //예의 덕목 저항력
                txtSetOptionValue_.text = infoData_.Proprieties_Resist.ToString();
            }
            else if (0 < infoData_.Benevolence_Resist)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12132); //인 덕목 저항력
                txtSetOptionValue_.text = infoData_.Benevolence_Resist.ToString();
            }
            else if (0 < infoData_.Wisdom_Resist)
            {
                txtSetOptionName_.text = MonoSingleton<TableManager>.inst.GetTxtMessage(12133); //지 덕목 저항력
                txtSetOptionValue_.text = infoData_.Wisdom_Resist.ToString();
            }
            else if (0 < infoData_.ItemEffect_Index)
            {
                Txt_ItemEffectOptionInfoData dt = MonoSingleton<TableManager>.inst.GetTxt_ItemEffectOptionInfoData(infoData_.ItemEffect_Index);
                if (dt == null)
                {
                    return;
                }

                txtSetOptionName_.text = dt.ItemEffect_Name;
                txtSetOptionValue_.text = dt.ItemEffect_Des;
            }
        }

        /// <summary>
        /// Sets the action buttons for one item. Materials lose every action except Sell.
        /// Otherwise, reinforcement state decides between Reinforce and the promotion and evolution
        /// paths, and equip state decides which equip buttons appear.
        /// </summary>
        private void UpdateButton(cItemData curItemData_, ref sItemDetailView curItemView_)
        {
            if (curItemData_.ItemType == eItemType.Material)
            {
                curItemView_.BtnAllUnequip.Hide();
                curItemView_.BtnEvolution.Hide();
                curItemView_.BtnReinforce.Hide();
                curItemView_.BtnPromotion.Hide();
                curItemView_.BtnEquip.Hide();
                curItemView_.BtnUnequip.Hide();

                return;
            }

            // At max reinforcement, Reinforce gives way to Promotion, which is shown unless the
            // item is an accessory or already at max grade. Evolution additionally needs an armor
            // item, a row in the evolution table, set membership and the evolution content being
            // open.
            if (curItemData_.IsMaxReinforce)
            {
                curItemView_.BtnReinforce.Hide();

                if (curItemData_.IsItemType_Accessories || curItemData_.IsMaxGrade)
                {
                    curItemView_.BtnPromotion.Hide();
                }
                else
                {
                    curItemView_.BtnPromotion.Show(); 
                }

                ItemEvolutionInfoData evolutionInfoData_ = MonoSingleton<TableManager>.inst.GetItemEvolutionInfoData(curItemData_.ItemIndex);
                if (curItemData_.IsItemType_Armor &&        //방어구
                    evolutionInfoData_ != null &&           //진화 데이터 있고...
                    curItemData_.IsSetItem &&               //세트템(진화/승급 가능) 이고
                    GameConfig.OpenContents_ItemEvolution)  //진화 컨텐츠 오픈중인경우
                {
                    curItemView_.BtnEvolution.Show();
                }
                else
                {
                    curItemView_.BtnEvolution.Hide();
                }
            }
            else
            {
                curItemView_.BtnReinforce.Show();
                curItemView_.BtnPromotion.Hide();
                curItemView_.BtnEvolution.Hide();
            }

            // Unequip-all follows whether the item currently occupies a slot.
            if (curItemData_.IsSlotState_Equip)
            {
                curItemView_.BtnAllUnequip.Show();
            }
            else
            {
                curItemView_.BtnAllUnequip.Hide();
            }

            // Equip and Unequip swap based on CurSlotEquip, so exactly one of them is shown.
            if (curItemData_.CurSlotEquip)
            {
                curItemView_.BtnEquip.Hide();
                curItemView_.BtnUnequip.Show();
            }
            else
            {
                curItemView_.BtnEquip.Show();
                curItemView_.BtnUnequip.Hide();
            }
        }

        /// <summary>
        /// Shows the lock toggle only for the player's own data and for non-materials. The label
        /// and the open or closed icon follow IsLock. The entry widget's own lock mark is refreshed
        /// in every case.
        /// </summary>
        private void UpdateLock(cItemData curItemData_, ref sItemDetailView curItemView_)
        {
            // 자유롭게 볼 수 있는 곳이 아니거나 && 재료인 경우
            if (false == MonoSingleton<DataManager>.inst.IsUnvisited || curItemData_.IsItemType_Material)
            {
                curItemView_.BtnLock.Hide();
            }
            else // 자유롭게 볼 수 있는 곳이고 && 재료가 아닌경우
            {
                curItemView_.BtnLock.Show();

                if (curItemData_.IsLock)
                {
                    curItemView_.TxtLock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25256);
                    curItemView_.ImgLock.sprite = MonoSingleton<AssetManager>.inst.GetSprite<Sprite>("Frame_Icon_Lock2_Close", eUIAtlasType.Frame_Common);
                }
                else
                {
                    curItemView_.TxtLock.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25254);
                    curItemView_.ImgLock.sprite = MonoSingleton<AssetManager>.inst.GetSprite<Sprite>("Frame_Icon_Lock2_Open", eUIAtlasType.Frame_Common);
                }
            }

            curItemView_.EntryItem.UpdateLock();
        }

        /// <summary>
        /// Entity widgets (from the list) map to Right. Every other entry kind, including None,
        /// maps to Left.
        /// </summary>
        private eItemDetailWndSelect ConvertToWndSelect(eItemEntrySelect entrySelect_)
        {
            if(entrySelect_ == eItemEntrySelect.EntityItem || 
                entrySelect_ == eItemEntrySelect.EntityCostume)
            {
                return eItemDetailWndSelect.Right;
            }

            return eItemDetailWndSelect.Left;
        }

        #endregion
        #region UI callback : 버튼 클릭 이벤트 핸들러

        /// <summary>
        /// Reports a close for the side's item to the item main panel, then navigates back. For a
        /// costume or an unknown side, the item data passed may be null.
        /// </summary>
        public void OnClick_BtnClose(eItemDetailWndSelect select_)
        {
            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessItemDetailBtnState(eItemDetailBtnState.Close, curData);
            MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
        }
        
        /// <summary>
        /// Refuses to sell an equipped item first, then a locked one, each with a one-button
        /// message. Only then does it open the sell confirmation popup with this side's item. A
        /// side other than Left reads the right item.
        /// </summary>
        public void OnClick_BtnSell(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = (select_ == eItemDetailWndSelect.Left) ? _leftItemData : _rightItemData;

            // 장착된 아이템은 판매 불가
            if (curData.IsSlotState_Equip)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20125));
                return;
            }
            if (curData.IsLock)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(25258));
                return;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ItemSell, eItemConfirmPopup.Sell, curData);
        }

        /// <summary>
        /// Blocks items already at max reinforcement. Otherwise it records the side for the later
        /// refresh and marks the main panel's task as Reinforce before opening the upgrade panel,
        /// which keeps Hide from resetting the task during the switch.
        /// </summary>
        public void OnClick_BtnReinforce(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            if (curData.IsMaxReinforce)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("현재 선택하신 장비는 최대 강화 단계입니다.");
                return;
            }

            _wndSelectUpgrade = select_;
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ItemTaskState = eItemTaskState.Reinforce;
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemUpgrade, eItemTaskState.Reinforce, curData);
        }

        /// <summary>
        /// Evolution requires max reinforcement, a set item, and an item that is not equipped,
        /// checked in that order. Only after all three checks pass is the side recorded and the
        /// Evolution task state set before the popup opens.
        /// </summary>
        public void OnClick_BtnEvolution(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            if (curData.IsMaxReinforce == false)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("현재 선택하신 장비는 최대 강화 단계가 아닙니다.");
                return;
            }

            if (curData.IsSetItem == false)
            { 
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("현재 선택하신 장비는 세트 방어구가 아닙니다.");
                return;
            }

            if (curData.IsSlotState_Equip)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("장착 중인 장비는 진화 할 수 없습니다.");
                return;
            }

            _wndSelectUpgrade = select_;

            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ItemTaskState = eItemTaskState.Evolution;
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ItemEvolution, eItemConfirmPopup.Evolution, curData);
        }

        /// <summary>
        /// Promotion requires max reinforcement, below max grade, not equipped and not locked,
        /// checked in that order. The popup is opened through UIManager directly, and no task state
        /// is set here.
        /// </summary>
        public void OnClick_BtnPromotion(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            if (curData.IsMaxReinforce == false)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("현재 선택하신 장비는 최대 강화 단계가 아닙니다.");
                return;
            }

            if (curData.IsMaxGrade)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("현재 선택하신 장비는 최대 등급입니다.");
                return;
            }

            if (curData.IsSlotState_Equip)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup("장착 중인 장비는 승급 할 수 없습니다.");
                return;
            }
            
            if (curData.IsLock)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(25257));
                return;
            }
            
            _wndSelectUpgrade = select_;

            MonoSingleton<UIManager>.inst.OpenPopup(eUIPopupType.ItemPromotion, eItemConfirmPopup.Promotion, curData);
        }

        /// <summary>
        /// The Equip button is shared between layouts, so the entry kind decides the path. Costumes
        /// send both windows' costume data. Items send only the clicked side's data. Both paths
        /// close the panel afterward.
        /// </summary>
        public void OnClick_BtnEquip(eItemDetailWndSelect select_)
        {
            if (_entrySelect == eItemEntrySelect.SlotCostume || _entrySelect == eItemEntrySelect.EntityCostume)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessCostumeDetailBtnState(eItemDetailBtnState.Equip, _leftCostumeData, _rightCostumeData);
            }
            else
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

                cItemData curData = null;
                if (select_ == eItemDetailWndSelect.Left)
                {
                    curData = _leftItemData;
                }
                else if (select_ == eItemDetailWndSelect.Right)
                {
                    curData = _rightItemData;
                }

                MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessItemDetailBtnState(eItemDetailBtnState.Equip, curData);
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
        }

        /// <summary>
        /// Asks the item main panel to unequip this side's item, then closes the panel.
        /// </summary>
        public void OnClick_BtnUnequip(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessItemDetailBtnState(eItemDetailBtnState.Unequip, curData);
            MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
        }

        /// <summary>
        /// Sends the unequip-all request for this side's item to the item main panel, then closes
        /// the panel.
        /// </summary>
        public void OnClick_BtnAllUnequip(eItemDetailWndSelect select_)
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.SetNewMark_ItemEntity();

            cItemData curData = null;
            if (select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if (select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessItemDetailBtnState(eItemDetailBtnState.AllUnequip, curData);
            MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
        }

        /// <summary>
        /// Lock changes go to the server first. The UI only updates in RecvPkt_ItemChangeLock.
        /// </summary>
        public void OnClick_BtnLock(eItemDetailWndSelect select_)
        {
            SendPkt_ItemChangeLock(select_);
        }

        #endregion
        #region Server

        /// <summary>
        /// Builds a lock-change request for this side's item, identified by its storage slot id and
        /// authenticated with the account serial and auth key. The side is stored in _wndSelectLock
        /// before sending so the reply updates the same window.
        /// </summary>
        private void SendPkt_ItemChangeLock(eItemDetailWndSelect select_)
        {
            cItemData curData = null;
            if(select_ == eItemDetailWndSelect.Left)
            {
                curData = _leftItemData;
            }
            else if(select_ == eItemDetailWndSelect.Right)
            {
                curData = _rightItemData;
            }

            _wndSelectLock = select_;

            var pkt = new PKTItemChangeLock();
            pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            pkt.SourceStorageSlotId = curData.StorageSlotId;

            // 잠금상태 변경
            pkt.IsLock = !curData.IsLock;

            MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_ItemChangeLock);
        }
        
        /// <summary>
        /// Handles the lock-change reply. On SUCCEED it tells the item main panel about the lock
        /// change for the stored side's item, then redraws that window's lock button. Because
        /// UpdateLock reads IsLock from the item data, the label shows whatever state the data
        /// holds after that call. Any other result code is shown in a one-button popup.
        /// </summary>
        private void RecvPkt_ItemChangeLock(IPacket pkt_)
        {
            var pkt = (PKTItemChangeLockResult)pkt_;
            switch (pkt.ResultCode)
            {
                case PKTItemChangeLockResult.eResultCode.SUCCEED:
                    {
                        cItemData curData = null;
                        sItemDetailView curView = new sItemDetailView();

                        if (_wndSelectLock == eItemDetailWndSelect.Left)
                        {
                            curData = _leftItemData;
                            curView = _leftItemView;
                        }
                        else if(_wndSelectLock == eItemDetailWndSelect.Right)
                        {
                            curView = _rightItemView;
                            curData = _rightItemData;
                        }

                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelItemMain.ProcessItemDetailBtnState(eItemDetailBtnState.Lock, curData);

                        UpdateLock(curData, ref curView);
                    }break;

                default:
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup<PKTItemChangeLockResult.eResultCode>(pkt, pkt.ResultCode);
                    }
                    break;
            }
        }
        #endregion
    }
}
