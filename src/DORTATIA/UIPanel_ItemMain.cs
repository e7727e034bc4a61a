/*
 * Drives the lobby item screen for either the owned character or a visited player, switching on
 * DataManager.IsUnvisited in most methods: owned data can be edited, visited data is only
 * displayed from VisitData. Awake finds every widget by hierarchy path and wires the callbacks,
 * Load hands the entry prefab to a recycling ReuseScroll, and Show rebuilds header, stats, slots,
 * list and badges. Taps on stored items, equipped slots and costumes record a selection and open
 * the ItemDetail panel, whose choice returns through ProcessItemDetailBtnState or
 * ProcessCostumeDetailBtnState. Those store the target in fields, send a request packet, and apply
 * the change to shared data and views only when the reply reports SUCCEED. Item replies then call
 * ResetItemTask, which clears the selection, except an unequip reply during a Change task, which
 * chains into an equip request first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_ItemMain : UIPanel
    {
        /// <summary>
        /// Header image shown instead of the deck toggles when visiting or on the guild match-up
        /// deck; InitView writes its text and decides whether it is visible.
        /// </summary>
        [SerializeField]
        private Image _imgVisitDeckTab;                                 //!< 친구/경쟁사 캐릭터 탭
        [SerializeField]
        private Text _txtVisitDeckTab;                                 //!< 친구/경쟁사 캐릭터 탭 텍스트

        /// <summary>
        /// Three hero badges; index i is paired with (eNewMark_Hero)i in SetNewMark, and Awake
        /// fills them in Skill, Item, Talent order.
        /// </summary>
        [SerializeField]
        private Transform[] _arrTmBadge;                                //!< 캐릭터 뱃지
        /// <summary>
        /// One toggle per child of ToggleGroup_MyItemSet; a toggle's child index is the deck index
        /// handed to OnValueChanged_TglItemDeckSetTab.
        /// </summary>
        [SerializeField]
        private Toggle[] _arrTglDeck;                                   //!< 덱 탭

        [SerializeField]
        private UIEntry_CharacterInfo _charInfoView;                    //!< 캐릭터 정보
        /// <summary>
        /// Keyed by eItemSlotType values 0 to 12 and built in Awake; Unity does not serialize a
        /// Dictionary, so it exists only after Awake has run.
        /// </summary>
        [SerializeField]
        private Dictionary<eItemSlotType, UIEntry_ItemSlot> _dictSlotView;       //!< 아이템 슬롯 뷰
        [SerializeField]
        private UIEntry_ItemSlot _costumeSlotView;                      //!< 코스튬 슬롯 뷰

        [SerializeField]
        private Toggle[] _arrTglCategory;                               //!< 카테고리
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Weapon;                     //!< 서브 카테고리, 무기
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Armor;                      //!< 서브 카테고리, 방어구
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Accessory;                  //!< 서브 카테고리, 장신구
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Material;                   //!< 서브 카테고리, 재료
        [SerializeField]
        private Toggle[] _arrTglSubCategory_Costume;                    //!< 서브 카테고리, 코스튬

        [SerializeField]
        private ReuseScroll _reuseScroll;                               //!< 아이템 목록
        [SerializeField]
        private Text _txtEntityCount;                                   //!< 아이템 수
        [SerializeField]
        private Button _btnStorageExtend;                               //!< 아이템 보관함 확장
        [SerializeField]
        private Button[] _arrBtnSort;                                   //!< 정렬

        /// <summary>
        /// Set by ProcessItemDetailBtnState before a request goes out and read by
        /// RecvPkt_ItemUnequip and OnClick_BtnItemEntity; InitData puts it back to None.
        /// </summary>
        [SerializeField]
        private eItemTaskState _itemTaskState;                          //!< 아이템 작업 상태
        /// <summary>
        /// What kind of thing was tapped (a stored item, a particular equip slot, a costume entry
        /// or the costume slot); passed to the ItemDetail panel when it opens.
        /// </summary>
        [SerializeField]
        private eItemEntrySelect _curItemEntrySelect;                   //!< 현재 선택한 아이템
        /// <summary>
        /// Slot data for the selected item's slot type from FindItemSlotData; null for materials
        /// and after InitData, and ApplyUnequipItem and ApplyAllUnequipItem read it, so
        /// SetupCurSelectItem has to run before those.
        /// </summary>
        [SerializeField]
        private cItemData _curItemSlotData;                             //!< 현재 선택한 (장착 아이템의) 슬롯 데이터
        [SerializeField]
        private UIEntry_ItemSlot _curItemSlotView;                      //!< 현재 선택한 (장착 아이템의) 슬롯
        /// <summary>
        /// Holds the element of DataManager.ListItemStorageData itself rather than the tapped
        /// object, so edits through it change the shared storage list; NonSerialized keeps Unity
        /// from serializing it.
        /// </summary>
        [NonSerialized]
        private cItemData _curItemEntityData;							//!< 현재 선택한 아이템(직접 호출하지 말고 CurItemEntitytView 를 통해서 호출할것.)

        /// <summary>
        /// InitData sets eItemType.Max here as the "no target" value.
        /// </summary>
        [SerializeField]
        private Packet.DataType.eItemType _targetItemType;              //!< 목표로하는 아이템 타입
        [SerializeField]
        private eItemSlotType _targetItemSlotType;                      //!< 목표로하는 슬롯 타입
        /// <summary>
        /// Points at the target slot view's own ItemData (set in ProcessEquipItem), so Assign calls
        /// on it change what that slot view shows after Apply.
        /// </summary>
        [SerializeField]
        private cItemData _targetItemSlotData;                          //!< 목표로하는 (장착 아이템의) 슬롯 데이터
        [SerializeField]
        private UIEntry_ItemSlot _targetItemSlotView;                   //!< 목표로하는 (장착 아이템의) 슬롯

        /// <summary>
        /// Stored by ProcessCostumeDetailBtnState before the costume request; SendPkt_CostumeChange
        /// and RecvPkt_CostumeChange both read it.
        /// </summary>
        [SerializeField]
        private cCostumeData _curCostumeEntityData;                     //!< 현재 선택한 코스튬 데이터
        [SerializeField]
        private cCostumeData _targetCostumeEntityData;                  //!< 목표로하는 코스튬 데이터

        /// <summary>
        /// Rebuilt by UpdateItemEntityView with FindAll; the scroll's bind callback indexes it by
        /// entry index, so it has to stay the list whose count was last passed to
        /// ReuseScroll.Apply.
        /// </summary>
        [SerializeField]
        private List<cItemData> _listItemStorageData_CurCategory;       //!< 아이템 보관 목록, 현재 서브 카테고리
        [SerializeField]
        private List<cCostumeData> _listCostumeStorageData_CurCategory; //!< 코스튬 보관 목록, 현재 서브 카테고리
        /// <summary>
        /// False until the first Show completes; SetNewMark_ItemEntity and the category toggle
        /// handler only clear new marks once it is true.
        /// </summary>
        [SerializeField]
        private bool _isItemMainCreate;                                 //!< 아이템 메인 생성중

        /// <summary>
        /// Four category-tab badges from Toggle_Category_01 to 04; SetNewMark_ItemTab pairs index i
        /// with (eItemType)i.
        /// </summary>
        [SerializeField]
        private Transform[] _arrTmBadge_ItemTab;                        //!< 아이템 탭의 뱃지

        #region Properties

        public bool IsItemMainCreate
        {
            get { return _isItemMainCreate; }
            set { _isItemMainCreate = value; }
        }

        public eItemTaskState ItemTaskState
        {
            get { return _itemTaskState; }
            set { _itemTaskState = value; }
        }

        public Dictionary<eItemSlotType, UIEntry_ItemSlot> DictSlotView
        {
            get { return _dictSlotView; }
        }

        /// <summary>
        /// Finds the pooled on-screen entry whose item has the selection's StorageSlotId.
        /// ReuseScroll keeps only a pool of entries, so a selection scrolled out of view gives null
        /// and every caller checks for that. Example: selection id 42 with pooled entries showing
        /// ids 40, 41 and 42 returns the third entry.
        /// </summary>
        private UIEntry_ItemEntity CurItemEntityView
        {
            get
            {
                if (_curItemEntityData == null)
                    return null;

                for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
                {
                    UIEntry_ItemEntity entry = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_ItemEntity>();
                    // Pooled entries with no item bound are skipped.
                    if (entry.ItemData != null)
                    {
                        if (entry.ItemData.StorageSlotId == _curItemEntityData.StorageSlotId)
                            return entry;
                    }
                }

                return null;
            }
        }

        #endregion // Properties


        #region DORTATIA Functions

        /// <summary>
        /// Resolves every widget by path under this panel and attaches callbacks, then ends with
        /// SetDirty and InitData so the first owned Show rebuilds the item list from an empty
        /// selection.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Transform tm = null;
            // Top
            this.Find<Button>("Button_Skill").AddEvent(OnClick_BtnGotoSkillMain);
            this.Find<Button>("Button_Talent").AddEvent(OnClick_BtnGotoCharacterTalent);
            this.Find<Button>("Button_PopupInfo").AddEvent(OnClick_BtnCharacterStatus);
            // The Skill, Item, Talent order pairs index i with (eNewMark_Hero)i in SetNewMark and
            // SetNewMarkSlot.
            _arrTmBadge = new Transform[3] {
                Find("Button_Skill/Image_New"),
                Find("Button_Item/Image_New"),
                Find("Button_Talent/Image_New")
            };
            // Item
            _arrTmBadge_ItemTab = new Transform[4];
            // Index i reads Toggle_Category_ with i + 1 in two digits: i = 0 gives
            // Toggle_Category_01/Icon_New, i = 3 gives Toggle_Category_04/Icon_New.
            for (int i = 0; i < _arrTmBadge_ItemTab.Length; i++)
            {
                string tabPath = "Panel_MyItemList/ToggleGroup_Category/Toggle_Category_" + (i + 1).ToString("00");
                _arrTmBadge_ItemTab[i] = Find(tabPath + "/Icon_New");
            }

            tm = Find("Panel_MyItemSet");
            _imgVisitDeckTab = tm.Find("Image_Friend").GetComponent<Image>(); ;
            _txtVisitDeckTab = tm.Find("Image_Friend/Text").GetComponent<Text>(); ;

            Transform tmDecks = tm.Find("ToggleGroup_MyItemSet");
            _arrTglDeck = new Toggle[tmDecks.childCount];
            for (int i = 0; i < _arrTglDeck.Length; i++)
            {
                _arrTglDeck[i] = tmDecks.GetChild(i).GetComponent<Toggle>();
                // A for-loop variable is shared across iterations in C#, so the index is copied to
                // give each listener its own deck number instead of the final value of i.
                int saveIdx = i;
                // The toggle's new value is dropped; on and off events both reach the handler,
                // which returns at once when the index is already the current deck.
                _arrTglDeck[i].onValueChanged.AddListener((isResult_) => OnValueChanged_TglItemDeckSetTab(saveIdx));
            }

            _charInfoView = tm.Find<UIEntry_CharacterInfo>("Group_CharacterInfo");
            // Slot type i maps to UI_Entry_ItemSlot_ with i + 1 in two digits, e.g. type 0 to _01
            // and type 12 to _13; looking up a type outside 0 to 12 throws KeyNotFoundException.
            _dictSlotView = new Dictionary<eItemSlotType, UIEntry_ItemSlot>(13);
            for (int i = 0; i < 13; i++)
                _dictSlotView.Add((eItemSlotType)i, tm.Find("Panel_ItemInformation/UI_Entry_ItemSlot_" + (i + 1).ToString("00")).GetComponent<UIEntry_ItemSlot>());
            _costumeSlotView = tm.Find<UIEntry_ItemSlot>("Panel_ItemInformation/UI_Entry_ItemCostume");


            // Shows the equipped-character render texture that WorldManager's lobby canvas owns.
            RawImage rimgEquipCharacter = tm.Find<RawImage>("Panel_ItemInformation/Mask_RTCharacter/Image_RTCharacter");
            rimgEquipCharacter.texture = MonoSingleton<WorldManager>.inst.CanvasLobby.RTexEquipCharacter;
            rimgEquipCharacter.Show();

            tm = Find("Panel_MyItemList");
            Transform tmTogglesCategory = tm.Find("ToggleGroup_Category");
            // Category toggles call OnValueChanged_TglCategory with their on-state and index; the
            // index is cast to eItemCategory there.
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglCategory, tmTogglesCategory, OnValueChanged_TglCategory);
            Transform tmTogglesSubCategory_Weapon = tm.Find("ToggleGroup_SubCategory_Weapon");
            // Each subcategory group calls its own handler with the toggle index, which is cast to
            // that category's subcategory enum.
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Weapon, tmTogglesSubCategory_Weapon, OnValueChanged_TglSubCategory_Weapon, true);
            Transform tmTogglesSubCategory_Armor = tm.Find("ToggleGroup_SubCategory_Armor");
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Armor, tmTogglesSubCategory_Armor, OnValueChanged_TglSubCategory_Armor, true);
            Transform tmTogglesSubCategory_Accessory = tm.Find("ToggleGroup_SubCategory_Accessory");
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Accessory, tmTogglesSubCategory_Accessory, OnValueChanged_TglSubCategory_Accessory, true);
            Transform tmTogglesSubCategory_Material = tm.Find("ToggleGroup_SubCategory_Material");
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Material, tmTogglesSubCategory_Material, OnValueChanged_TglSubCategory_Material, true);
            Transform tmTogglesSubCategory_Costume = tm.Find("ToggleGroup_SubCategory_Costume");
            MonoSingleton<UIManager>.inst.InitToggleGroupEx(ref _arrTglSubCategory_Costume, tmTogglesSubCategory_Costume, OnValueChanged_TglSubCategory_Costume, true);

            // Recycling list of stored items or costumes; Load supplies its prefab and bind
            // callback, UpdateItemEntityView its entry count.
            this._reuseScroll = tm.Find<ReuseScroll>("Mask_MyItemList");
            this._txtEntityCount = tm.Find("Group_ItemCount/Text_ItemCount").GetComponent<Text>();
            this._btnStorageExtend = tm.Find("Button_Plus").GetComponent<Button>();
            this._btnStorageExtend.AddEvent(OnClick_BtnItemStorageExtend);

            Transform tmButtonsSortOrderType = tm.Find("Group_SortButton");
            MonoSingleton<UIManager>.inst.InitButtonGroup(ref _arrBtnSort, tmButtonsSortOrderType);
            // Button index equals the int value of the loop's sort order; saveEnum maps index 0 to
            // order 1 and any other index to order 0, so button 0 requests order 1 and button 1
            // requests order 0.
            for (eSortOrderType sortOrderType = eSortOrderType.Desc; sortOrderType < eSortOrderType.Max; sortOrderType++)
            {
                int saveEnum = (int)sortOrderType == 0 ? 1 : 0;
                _arrBtnSort[(int)sortOrderType].AddEvent(() => OnClick_BtnSortOrderType((eSortOrderType)(saveEnum)));
                _arrBtnSort[(int)sortOrderType].GetComponent<PlaySound>().InitSound();
            }

            tm.Find<Button>("Button_Help").AddEvent(OnClick_BtnHelpMain);

            // Marking the panel dirty makes the first owned Show rebuild the list.
            SetDirty();
            InitData();
        }

        /// <summary>
        /// Coroutine that waits for the item-entry prefab, so Setup runs only after the load has
        /// finished, then gives the prefab to the ReuseScroll with a bind callback. The callback
        /// reads the current ItemCategory on every bind and picks the costume or item list, so a
        /// category change has to be followed by UpdateItemEntityView or entries would index the
        /// other list.
        /// </summary>
        public override System.Collections.IEnumerator Load(params object[] args_)
        {
            UIEntry_ItemEntity prfb = null;
            yield return StartCoroutine(MonoSingleton<AssetManager>.inst.LoadEntryAsync<UIEntry_ItemEntity>((asset_) => { prfb = asset_; }));

            // Starts with zero entries; UpdateItemEntityView later passes the real count through
            // Apply.
            _reuseScroll.Setup(prfb.gameObject, 0, null, (rtmEntry_, entryIndex_) =>
            {
                UIEntry_ItemEntity entry = rtmEntry_.GetComponent<UIEntry_ItemEntity>();
                if (MonoSingleton<DataManager>.inst.ItemCategory == eItemCategory.Costume)
                {
                    cCostumeData data = _listCostumeStorageData_CurCategory[entryIndex_];
                    entry.Setup(data, null);
                }
                else
                {
                    cItemData data = _listItemStorageData_CurCategory[entryIndex_];
                    entry.Setup(data, null);
                }

                return true;
            });

            // Show and Hide later turn this canvas on and off with ShowCanvas and HideCanvas.
            _reuseScroll.Content.gameObject.AttachCanvas(false);
        }

        /// <summary>
        /// Rebuilds the whole screen. With owned data the slots and costume are redrawn every time
        /// but the list only when IsDirty. With visited data slots, costume and list are redrawn
        /// only when VisitData.IsDirty_VisitItem is set; that flag is cleared and the panel's own
        /// dirty flag set, so the next owned Show rebuilds the list from owned storage again.
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
            // Coming back from SkillMain, CharacterTalent or CharacterCostume calls Stop before
            // the view is rebuilt.
            if (MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.SkillMain
                || MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.CharacterTalent
                || MonoSingleton<UIManager>.inst.CanvasLobby.PopPanelType == eUIPanelType.CharacterCostume)
                Stop();

            // 보유 or 방문 인지에 따라 초기화
            InitView();
            // For owned data this recomputes stats first, so the info view draws current values.
            UpdateCharacterInfoView();
            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                // Owned data shows the character in its current costume; the visited branch below
                // uses the visited player's costume index.
                MonoSingleton<WorldManager>.inst.CanvasLobby.ShowLobbyCharacter(MonoSingleton<DataManager>.inst.CostumeIndex);
                UpdateItemSlotView();
                UpdateCostumeSlotView();
                // IsDirty is set by Awake and by a visited Show, so only those lead to a list
                // rebuild here.
                if (IsDirty == true)
                {
                    UpdateItemEntityView();
                    IsDirty = false;
                }
            }
            else
            {
                MonoSingleton<WorldManager>.inst.CanvasLobby.ShowLobbyCharacter(MonoSingleton<DataManager>.inst.VisitData.CostumeIndex);
                if (MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitItem == true)
                {
                    UpdateItemSlotView();
                    UpdateCostumeSlotView();
                    UpdateItemEntityView();
                    MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitItem = false;

                    SetDirty();
                }
            }

            SetNewMark();

            // Refreshes all four tab badges, then clears the badge of the open category in both
            // DataManager and the view; ItemCategory is cast straight to eItemType, so category n
            // clears badge n.
            SetNewMark_ItemTab();
            int itemCategory = (int)MonoSingleton<DataManager>.inst.ItemCategory;
            SetNewMark_ItemTab((Packet.DataType.eItemType)itemCategory);

            UpdateItemEntityCountView();
            UpdateDeckSetTab();
            UpdateCategoryTab();
            UpdateSubCategoryTab();

            _reuseScroll.Content.gameObject.ShowCanvas();
            // From here on Hide and category switches clear new marks.
            _isItemMainCreate = true;
        }

        /// <summary>
        /// Leaves the panel up when ItemDetail is the current panel and the next panel is not
        /// ShopMain, so opening the detail panel over this one neither clears new marks nor hides
        /// the list. Otherwise new marks are cleared before the list canvas and the panel are
        /// hidden.
        /// </summary>
        public override void Hide()
        {
            if (MonoSingleton<UIManager>.inst.CanvasLobby.NextPanelType != eUIPanelType.ShopMain
                && MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.ItemDetail)
            {
                return;
            }
            SetNewMark_ItemEntity();

            _reuseScroll.Content.gameObject.HideCanvas();
            base.Hide();
        }

        /// <summary>
        /// Owned data picks one message id for the guild match-up deck and another for all other
        /// decks; visiting picks by VisitType, with Friend and GuildMember sharing one id and the
        /// three opponent types another. A VisitType outside those five returns an empty string.
        /// </summary>
        public override string GetPanelName()
        {
            string panelName = string.Empty;
            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                if (MonoSingleton<DataManager>.inst.CurDeckType == Packet.DataType.eDeckType.GuildMatchUpDeck)
                {
                    panelName = MonoSingleton<TableManager>.inst.GetTxtMessage(25171);
                }
                else
                {
                    panelName = MonoSingleton<TableManager>.inst.GetTxtMessage(20015);
                }
            }
            else
            {
                switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
                {
                    case eVisitType.Friend:
                    case eVisitType.GuildMember:
                        panelName = MonoSingleton<TableManager>.inst.GetTxtMessage(20234);
                        break;
                    case eVisitType.ArenaOpponent:
                    case eVisitType.GuildMatchUpOpponent:
                    case eVisitType.Somebody:
                        panelName = MonoSingleton<TableManager>.inst.GetTxtMessage(25188);
                        break;
                }
            }

            return panelName;
        }

        /// <summary>
        /// Owned data shows current over max, e.g. 87 and 100 give "87/100", and disables the
        /// extend button when the table has no ItemStorageCountData row for the current maximum.
        /// Visited data shows only the number of visited items, with no maximum.
        /// </summary>
        public void UpdateItemEntityCountView()
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                int curEntityCount = MonoSingleton<DataManager>.inst.CurItemStorageCount;
                int maxEntityCount = MonoSingleton<DataManager>.inst.MaxItemStorageCount;
                _txtEntityCount.text = curEntityCount.ToString() + "/" + maxEntityCount.ToString();

                // A null row for the current maximum counts as no further extension, the same test
                // OnClick_BtnItemStorageExtend applies.
                ItemStorageCountData dataExtend = MonoSingleton<TableManager>.inst.GetItemStorageCountData(maxEntityCount);
                if (dataExtend == null)
                    _btnStorageExtend.DisableEx();
                else
                    _btnStorageExtend.EnableEx();
            }
            else
            {
                _txtEntityCount.text = MonoSingleton<DataManager>.inst.VisitData.ListVisitItemStorageData.Count.ToString();
            }
        }

        /// <summary>
        /// Copies an updated item into every place that keeps its own cItemData for it: the storage
        /// list entry, the equipped slot view if it shows that item, and the matching slot of each
        /// deck of every deck type. Items are matched by StorageSlotId only, and the item has to
        /// exist in ListItemStorageData because the Find result is used directly.
        /// </summary>
        public void ApplyItemEntry(cItemData itemData_)
        {
            cItemData dataEntity = MonoSingleton<DataManager>.inst.ListItemStorageData.Find((data) => data.StorageSlotId == itemData_.StorageSlotId);
            dataEntity.Assign(itemData_);

            UIEntry_ItemSlot viewEntity = _dictSlotView[itemData_.ItemSlotType];
            // The slot view shows whatever occupies that slot type in the current deck, which may
            // be another item, hence the id check.
            if (null != viewEntity && viewEntity.ItemData.StorageSlotId == itemData_.StorageSlotId)
            {
                viewEntity.ItemData.Assign(itemData_);
                viewEntity.Apply();
            }

            // Deck data is indexed by deck type, then deck index, then slot type; an item can only
            // sit in the slot of its own type, so one lookup per deck is enough.
            for (Packet.DataType.eDeckType deckType = Packet.DataType.eDeckType.NormalDeck; deckType < Packet.DataType.eDeckType.Max; deckType++)
            {
                for (int i = 0; i < MonoSingleton<DataManager>.inst.DictItemDeckData[deckType].Length; i++)
                {
                    cItemData itemDeckData = MonoSingleton<DataManager>.inst.DictItemDeckData[deckType][i][itemData_.ItemSlotType];
                    if (itemData_.StorageSlotId != itemDeckData.StorageSlotId)
                        continue;

                    itemDeckData.Assign(itemData_);
                }
            }
        }

        #endregion // DORTATIA Functions


        #region Functions

        /// <summary>
        /// Rebuilds the filtered list for the open category from owned storage or from VisitData,
        /// using DataManager's category checks as the filter, then resizes the scroll to the new
        /// count so entries rebind through the Load callback. Costume categories use the costume
        /// lists, all others the item storage lists.
        /// </summary>
        private void UpdateItemEntityView()
        {
            if (MonoSingleton<DataManager>.inst.ItemCategory == eItemCategory.Costume)
            {
                if (MonoSingleton<DataManager>.inst.IsUnvisited)
                    _listCostumeStorageData_CurCategory = MonoSingleton<DataManager>.inst.ListCostumeHaveData.FindAll((data_) => MonoSingleton<DataManager>.inst.CheckCostumeCategory(data_) == true);
                else
                    _listCostumeStorageData_CurCategory = MonoSingleton<DataManager>.inst.VisitData.ListVisitCostumeStorageData.FindAll((data_) => MonoSingleton<DataManager>.inst.CheckCostumeCategory(data_) == true);

                // The count passed here is the bound the bind callback relies on when it indexes
                // the costume list.
                _reuseScroll.Apply(_listCostumeStorageData_CurCategory.Count);
            }
            else
            {
                if (MonoSingleton<DataManager>.inst.IsUnvisited)
                    _listItemStorageData_CurCategory = MonoSingleton<DataManager>.inst.ListItemStorageData.FindAll((data_) => MonoSingleton<DataManager>.inst.CheckItemCategory(data_) == true);
                else
                    _listItemStorageData_CurCategory = MonoSingleton<DataManager>.inst.VisitData.ListVisitItemStorageData.FindAll((data_) => MonoSingleton<DataManager>.inst.CheckItemCategory(data_) == true);

                _reuseScroll.Apply(_listItemStorageData_CurCategory.Count);
            }
        }

        /// <summary>
        /// Only Equip is acted on; other states do nothing. The costume data is stored before
        /// sending because the request and its reply both read _curCostumeEntityData.
        /// </summary>
        public void ProcessCostumeDetailBtnState(eItemDetailBtnState itemDetailBtnStata_, cCostumeData targetCostumeData_, cCostumeData curCostumeData_)
        {
            switch (itemDetailBtnStata_)
            {
                case eItemDetailBtnState.Equip: // 장착
                    {
                        _targetCostumeEntityData = targetCostumeData_;
                        _curCostumeEntityData = curCostumeData_;
                        SendPkt_CostumeChange();
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry point from the detail panel. _itemTaskState is set before each request because
        /// RecvPkt_ItemUnequip reads it to decide whether to chain an equip request. Equip works on
        /// the selection stored earlier by SetupCurSelectItem, while Unequip and AllUnequip look
        /// the item up again from selectItemData_.
        /// </summary>
        public void ProcessItemDetailBtnState(eItemDetailBtnState itemDetailBtnStata_, cItemData selectItemData_)
        {
            switch (itemDetailBtnStata_)
            {
                case eItemDetailBtnState.Equip: // 장착
                    {
                        _itemTaskState = eItemTaskState.Equip;
                        ProcessEquipItem();
                    }
                    break;

                case eItemDetailBtnState.Unequip: // 해제
                    {
                        _itemTaskState = eItemTaskState.Unequip;
                        ProcessUnequipItem(selectItemData_);
                    }
                    break;

                case eItemDetailBtnState.AllUnequip:    // 전체 해제
                    {
                        _itemTaskState = eItemTaskState.AllUnequip;
                        ProcessAllUnequipItem(selectItemData_);
                    }
                    break;

                case eItemDetailBtnState.Lock:          // 잠금/해제
                    {
                        // Locking changes only local data and sends no request, so no task stays
                        // open.
                        _itemTaskState = eItemTaskState.None;
                        ApplyLockItem(selectItemData_);
                    }
                    break;

                case eItemDetailBtnState.Close:         // 닫기
                    {
                        // Closing the detail panel only drops the task state; the selection fields
                        // stay until ResetItemTask.
                        _itemTaskState = eItemTaskState.None;
                    }
                    break;
            }
        }

        /// <summary>
        /// InitView removes the highlight through _curItemEntityData, so it has to run before
        /// InitData sets that field to null.
        /// </summary>
        public void ResetItemTask()
        {
            InitView();
            InitData();

            UpdateCharacterInfoView();
        }

        /// <summary>
        /// Does nothing while visiting, so the selection fields keep their earlier values, null
        /// after InitData. Materials have no equip slot, so slot fields are cleared for them. The
        /// stored entity is the shared list element found by StorageSlotId, not the passed object;
        /// an id absent from the list gives index -1 and the indexer throws.
        /// </summary>
        public void SetupCurSelectItem(cItemData itemData_)
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited == true)
            {
                if (itemData_.ItemType == Packet.DataType.eItemType.Material)
                {
                    _curItemSlotData = null;
                    _curItemSlotView = null;
                }
                else
                {
                    _curItemSlotData = MonoSingleton<DataManager>.inst.FindItemSlotData(itemData_.ItemSlotType);
                    _curItemSlotView = _dictSlotView[itemData_.ItemSlotType];
                }

                int itemIdx = MonoSingleton<DataManager>.inst.ListItemStorageData.FindIndex((data) => data.StorageSlotId == itemData_.StorageSlotId);
                _curItemEntityData = MonoSingleton<DataManager>.inst.ListItemStorageData[itemIdx];
            }
        }

        /// <summary>
        /// Owned data first recomputes the hero Item flag from the items' IsNew flags, then shows
        /// or hides each of the three hero badges from DataManager's flag. Visiting hides all
        /// three.
        /// </summary>
        public void SetNewMark()
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited == true)
            {
                SetNewMarkItemSlot();

                for (int i = 0; i < 3; i++)
                {
                    eNewMark_Hero type = (eNewMark_Hero)i;
                    bool isNewMarkHero = MonoSingleton<DataManager>.inst.GetNewMark_Hero(type);

                    switch (type)
                    {
                        case eNewMark_Hero.Talent:
                            {
                                // On the match-up talent tree the stored Talent flag is replaced
                                // by whether guild match-up talent points are above zero: 3 points
                                // shows the badge, 0 hides it.
                                if (MonoSingleton<DataManager>.inst.CurTalentType == Packet.DataType.eTalentType.MatchUpTalent)
                                {
                                    int guildMatchUpTalentPoint = MonoSingleton<DataManager>.inst.CurCharacterData.GuildMatchUp_TalentPoint;
                                    isNewMarkHero = (0 < guildMatchUpTalentPoint) ? true : false;
                                }
                            }
                            break;
                    }

                    // The badge is only switched when its state differs from the flag.
                    if (isNewMarkHero != _arrTmBadge[i].gameObject.activeSelf)
                        _arrTmBadge[i].gameObject.SetActive(isNewMarkHero);
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                    _arrTmBadge[i].gameObject.Hide();
            }
        }

        /// <summary>
        /// Clears every new mark once the screen has been shown with owned data: each storage
        /// item's IsNew, the pooled entries' visuals, the four item-tab flags, and finally the hero
        /// Item flag through SetNewMarkSlot, which also redraws the badges.
        /// </summary>
        public void SetNewMark_ItemEntity()
        {
            if (_isItemMainCreate && MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                List<cItemData> listItemStorageData = MonoSingleton<DataManager>.inst.ListItemStorageData;
                for (int i = 0; i < listItemStorageData.Count; i++)
                    listItemStorageData[i].IsNew = false;

                for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
                {
                    UIEntry_ItemEntity entry = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_ItemEntity>();
                    entry.UpdateNew();
                }

                for (int i = 0; i < 4; i++)
                    MonoSingleton<DataManager>.inst.SetNewMark_ItemTab((Packet.DataType.eItemType)i, false);

                SetNewMarkSlot(false);
            }
        }

        /// <summary>
        /// Removes the previous selection's highlight, then sets the header controls. An owned
        /// guild match-up deck shows the costume category toggle and a header instead of deck
        /// toggles; other owned decks show deck toggles and hide the header. Visiting hides deck
        /// toggles and the extend button and shows a header.
        /// </summary>
        private void InitView()
        {
            if (_curItemEntityData != null)
            {
                // The highlight flag is kept on the data as well as on the view, so both are
                // cleared; the view only when it is pooled on screen.
                _curItemEntityData.IsHighlight = false;
                UIEntry_ItemEntity viewCurItemEntityData = CurItemEntityView;
                if (null != viewCurItemEntityData)
                    viewCurItemEntityData.SetHighlight(false);
            }

            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                Packet.DataType.eDeckType deckType = MonoSingleton<DataManager>.inst.CurDeckType;
                if (deckType == Packet.DataType.eDeckType.GuildMatchUpDeck)
                {
                    _arrTglCategory[(int)eItemCategory.Costume].Show();
                    for (int i = 0; i < _arrTglDeck.Length; i++)
                        _arrTglDeck[i].Hide();
                    _imgVisitDeckTab.Show();
                    _txtVisitDeckTab.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25172);
                }
                else
                {
                    for(int i = 0 ; i < _arrTglDeck.Length; i++)
                        _arrTglDeck[i].Show();
                    _imgVisitDeckTab.Hide();
                    _txtVisitDeckTab.text = string.Empty;
                }

                _btnStorageExtend.Show();
            }
            else
            {
                for(int i = 0 ; i < _arrTglDeck.Length; i++)
                    _arrTglDeck[i].Hide();
                _imgVisitDeckTab.Show();
                _btnStorageExtend.Hide();

                // Guild match-up opponents get the same message id as the owned match-up deck
                // above; every other visit type gets another.
                if(MonoSingleton<DataManager>.inst.VisitData.VisitType == eVisitType.GuildMatchUpOpponent)
                    _txtVisitDeckTab.text = MonoSingleton<TableManager>.inst.GetTxtMessage(25172);
                else
                    _txtVisitDeckTab.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20233);
            }
        }

        /// <summary>
        /// Clears the selection and target fields only; costume fields and the filtered lists keep
        /// their values. eItemType.Max and eItemSlotType.None serve as "no target".
        /// </summary>
        private void InitData()
        {
            _itemTaskState = eItemTaskState.None;
            _curItemEntrySelect = eItemEntrySelect.None;

            _curItemSlotData = null;
            _curItemSlotView = null;
            _curItemEntityData = null;

            _targetItemType = Packet.DataType.eItemType.Max;
            _targetItemSlotType = eItemSlotType.None;
            _targetItemSlotData = null;
            _targetItemSlotView = null;
        }

        /// <summary>
        /// Owned data recomputes skill, item and costume stats in that order before the info view
        /// redraws; visited data is drawn as it is held.
        /// </summary>
        private void UpdateCharacterInfoView()
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                MonoSingleton<DataManager>.inst.UpdateStatForSkill();
                MonoSingleton<DataManager>.inst.UpdateStatForItem();
                MonoSingleton<DataManager>.inst.UpdateStatForCostume();
            }
            _charInfoView.UpdateAll();
        }

        /// <summary>
        /// Owned data redraws all 13 slot views from the current deck. Visited data redraws only
        /// the slots listed in the visited deck, whose string keys are slot-type numbers: key "9"
        /// goes to (eItemSlotType)9. A non-numeric key makes int.Parse throw, and a number outside
        /// 0 to 12 has no view in the dictionary.
        /// </summary>
        private void UpdateItemSlotView()
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited)
            {
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.ArcaneSword, _dictSlotView[eItemSlotType.ArcaneSword]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.PsychicBow, _dictSlotView[eItemSlotType.PsychicBow]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.BlazePistol, _dictSlotView[eItemSlotType.BlazePistol]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.MentalStaff, _dictSlotView[eItemSlotType.MentalStaff]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.DualBlade, _dictSlotView[eItemSlotType.DualBlade]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.EnergyGauntlet, _dictSlotView[eItemSlotType.EnergyGauntlet]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Helmet, _dictSlotView[eItemSlotType.Helmet]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Armor, _dictSlotView[eItemSlotType.Armor]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Glove, _dictSlotView[eItemSlotType.Glove]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Accessories1, _dictSlotView[eItemSlotType.Accessories1]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Accessories2, _dictSlotView[eItemSlotType.Accessories2]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Accessories3, _dictSlotView[eItemSlotType.Accessories3]);
                MonoSingleton<UIManager>.inst.UpdateItemSlot(eItemSlotType.Accessories4, _dictSlotView[eItemSlotType.Accessories4]);
            }
            else
            {
                foreach (KeyValuePair<string, Packet.Data.DeckSlotData> pair in MonoSingleton<DataManager>.inst.VisitData.ItemDeckData.SlotData.Slot)
                {
                    eItemSlotType slotType = (eItemSlotType)(int.Parse(pair.Key));
                    MonoSingleton<UIManager>.inst.UpdateItemSlot_Visit(_dictSlotView[slotType], pair.Value);
                }
            }
        }

        /// <summary>
        /// Builds a new cCostumeData from the costume table row for the owned or visited costume
        /// index and gives it to the costume slot view; -1 is only the starting value, since one of
        /// the two branches always assigns it.
        /// </summary>
        private void UpdateCostumeSlotView()
        {
            int costumeIndex = -1;
            if (MonoSingleton<DataManager>.inst.IsUnvisited == true)
                costumeIndex = MonoSingleton<DataManager>.inst.CurCharacterData.CostumeIndex;
            else
                costumeIndex = MonoSingleton<DataManager>.inst.VisitData.CostumeIndex;

            CostumeInfoData dataCostumeInfo = MonoSingleton<TableManager>.inst.GetCostumeInfoData(costumeIndex);
            cCostumeData costumeData = new cCostumeData(); costumeData.Setup(dataCostumeInfo);
            _costumeSlotView.Setup(costumeData);
        }


        /// <summary>
        /// 아이템 장착 처리 로직
        /// (목표 슬롯과 목표 슬롯에 장착되어 있는 아이템 정보 설정 => 패킷 요청)
        /// </summary>
        private void ProcessEquipItem()
        {
            // Needs _curItemEntityData from SetupCurSelectItem. The target is the slot view for
            // the item's own slot type, and its ItemData is used by reference, so later Assign
            // calls change what that view shows.
            _targetItemType = _curItemEntityData.ItemType;
            _targetItemSlotType = _curItemEntityData.ItemSlotType;
            _targetItemSlotView = _dictSlotView[_curItemEntityData.ItemSlotType];
            _targetItemSlotData = _targetItemSlotView.ItemData;
            // Sets the slot's equip flag for the current deck type and index on the slot data
            // before any request is sent; ApplyEquipItem later copies these flags onto the item.
            _targetItemSlotData.SetSlotEquip(MonoSingleton<DataManager>.inst.CurDeckType, MonoSingleton<DataManager>.inst.CurDeckIndex, true);

            // A locked slot shows a popup and resets the task. An empty slot sends an equip
            // request and an occupied one a change request; a slot in neither state sends nothing.
            if (CheckEquipItem(_targetItemSlotData) == true)
            {
                if (_targetItemSlotData.IsSlotState_Empty == true)
                    SendPkt_ItemEquip();
                else if (_targetItemSlotData.IsSlotState_Equip == true)
                    SendPkt_ItemChange();
            }
            else
            {
                ResetItemTask();
            }
        }

        /// <summary>
        /// Only the locked slot state is rejected; the popup uses a literal string rather than a
        /// table message.
        /// </summary>
        private bool CheckEquipItem(cItemData itemEntityData_)
        {
            if (itemEntityData_.IsSlotState_Lock == true)
            {
                ((UICanvas)MonoSingleton<UIManager>.inst.CanvasLobby).ShowOneButtonPopup("닫혀 있는 슬롯에는 아이템을 장착할 수 없습니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 아이템 장착 결과 처리 로직
        /// (타겟 슬롯에 이전에 장착되어 있던 아이템 장착 해제 처리)
        /// </summary>
        private void ApplyEquipItem()
        {
            // Runs on a SUCCEED reply to equip or change. If the slot held another item, that item
            // is unequipped in storage and any pooled entry showing it redraws its tag; this has
            // to happen before Assign below, which overwrites the slot's StorageSlotId with the
            // new item's.
            if (_targetItemSlotData.IsSlotState_Equip == true)
            {
                int itemIdx = MonoSingleton<DataManager>.inst.ListItemStorageData.FindIndex((data) => data.StorageSlotId == _targetItemSlotData.StorageSlotId);
                if (itemIdx != -1)
                    MonoSingleton<DataManager>.inst.ListItemStorageData[itemIdx].UnequipEntity();

                for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
                {
                    UIEntry_ItemEntity entry = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_ItemEntity>();
                    if (entry.ItemData.StorageSlotId == _targetItemSlotData.StorageSlotId)
                        entry.UpdateTag();
                }
            }

            // The selected item becomes equipped, loses its new mark, and takes the slot's
            // per-deck equip flags set in ProcessEquipItem.
            _curItemEntityData.SlotState = eItemSlotState.Equip;
            _curItemEntityData.IsNew = false;
            _curItemEntityData.SetCurSlotEquip(_targetItemSlotData.ArrSlotEquip);

            UIEntry_ItemEntity viewCurItemEntityData = CurItemEntityView;
            if (null != viewCurItemEntityData)
            {
                viewCurItemEntityData.UpdateTag();
                viewCurItemEntityData.SetNew(false);
            }

            // The slot data is overwritten with the selected item, and the slot view redraws from
            // it.
            _targetItemSlotData.SlotState = eItemSlotState.Equip;
            _targetItemSlotData.Assign(_curItemEntityData);
            _targetItemSlotView.Apply();   
        }


        /// <summary>
        /// 아이템 해제 처리 로직
        /// (선택한 엔티티 설정 => 패킷 요청)
        /// </summary>
        private void ProcessUnequipItem(cItemData selectItemData_)
        {
            // Rebinds the selection to the shared list element for the chosen item; the request
            // then uses its slot type with the current deck type and index.
            int itemIdx = MonoSingleton<DataManager>.inst.ListItemStorageData.FindIndex((data) => data.StorageSlotId == selectItemData_.StorageSlotId);
            _curItemEntityData = MonoSingleton<DataManager>.inst.ListItemStorageData[itemIdx];

            SendPkt_ItemUnequip();
        }

        /// <summary>
        /// 아이템 해제 결과 처리 로직
        /// (현재 슬롯 해제, 현재 엔티티 해제)
        /// </summary>
        private void ApplyUnequipItem()
        {
            // Relies on the slot fields set by SetupCurSelectItem for this item: clears the
            // current deck's slot, redraws its view, then clears the item's own equip state and
            // redraws its tag if it is on screen.
            _curItemSlotData.UnequipSlot();
            if (null != _curItemSlotView)
                _curItemSlotView.Apply();

            _curItemEntityData.UnequipEntity();

            UIEntry_ItemEntity viewCurItemEntityData = CurItemEntityView;
            if (null != viewCurItemEntityData)
                viewCurItemEntityData.UpdateTag();
        }

        /// <summary>
        /// 아이템 전체 해제 처리 로직
        /// (선택한 엔티티 설정 => 패킷 요청)
        /// </summary>
        private void ProcessAllUnequipItem(cItemData selectItemData_)
        {
            // Same rebinding as for a single unequip, but the request carries only the storage id.
            int itemIdx = MonoSingleton<DataManager>.inst.ListItemStorageData.FindIndex((data) => data.StorageSlotId == selectItemData_.StorageSlotId);
            _curItemEntityData = MonoSingleton<DataManager>.inst.ListItemStorageData[itemIdx];

            SendPkt_ItemAllUnequip();
        }

        /// <summary>
        /// 아이템 전체 해제 결과 처리 로직
        /// (모든 현재 슬롯 해제, 현재 엔티티 해제)
        /// </summary>
        private void ApplyAllUnequipItem()
        {
            // Clears the item from every deck: the current slot if it holds the item, then the
            // slot of this item's type in each deck of every deck type when its StorageSlotId
            // matches, then the item's own equip state. Example: item 42 in normal deck 0 and deck
            // 2 has both deck entries cleared, while only the current slot view is redrawn.
            eItemSlotType type = _curItemEntityData.ItemSlotType;
            int id = _curItemEntityData.StorageSlotId;
            if (id == _curItemSlotData.StorageSlotId)
            {
                if (_curItemSlotData != null)
                    _curItemSlotData.UnequipSlot();
                if (null != _curItemSlotView)
                    _curItemSlotView.Apply();
            }

            var dictDecks = MonoSingleton<DataManager>.inst.DictItemDeckData;
            for (Packet.DataType.eDeckType deckType = Packet.DataType.eDeckType.NormalDeck; deckType < Packet.DataType.eDeckType.Max; deckType++)
            {
                for (int i = 0; i < dictDecks[deckType].Length; i++)
                {
                    cItemData itemDeckData = dictDecks[deckType][i][type];
                    if (id == itemDeckData.StorageSlotId)
                        itemDeckData.UnequipSlot();
                }
            }
            _curItemEntityData.AllUnequipEntity();

            UIEntry_ItemEntity viewCurItemEntityData = CurItemEntityView;
            if (null != viewCurItemEntityData)
                viewCurItemEntityData.UpdateTag();
        }

        private void ApplyChangeItem()
        {
            cItemData itemCach = new cItemData(); itemCach.Assign(_curItemSlotData);

            cItemData curItemEntityData = MonoSingleton<DataManager>.inst.ListItemStorageData.Find((data) => data.StorageSlotId == _targetItemSlotData.StorageSlotId);
            if (curItemEntityData != null)
                curItemEntityData.SetCurSlotEquip(_curItemEntityData.ArrSlotEquip);

            _curItemEntityData.SetCurSlotEquip(_targetItemSlotData.ArrSlotEquip);

            _curItemSlotData.Assign(_targetItemSlotData);
            _curItemSlotView.Apply();

            _targetItemSlotData.Assign(itemCach);
            _targetItemSlotView.Apply();
        }

        private void ApplyMoveItem()
        {
            cItemData itemCache = new cItemData(); itemCache.Assign(_curItemSlotData);

            _curItemEntityData.SetCurSlotEquip(_targetItemSlotData.ArrSlotEquip);

            _curItemSlotData.SlotState = eItemSlotState.Empty;
            _curItemSlotData.Assign(_targetItemSlotData);
            _curItemSlotView.Apply();

            _targetItemSlotData.SlotState = eItemSlotState.Equip;
            _targetItemSlotData.Assign(itemCache);
            _targetItemSlotView.Apply();
        }

        private void ApplyLockItem(cItemData selectItemData_)
        {
            // The new state is computed once from the passed item so every copy receives the same
            // value: an unlocked item yields true everywhere.
            bool isLock = !selectItemData_.IsLock;

            // The current slot data is only touched when it holds the same item.
            if (_curItemSlotData != null)
            {
                if (_curItemSlotData.StorageSlotId == selectItemData_.StorageSlotId)
                {
                    _curItemSlotData.IsLock = isLock;
                }
            }

            var dictDecks = MonoSingleton<DataManager>.inst.DictItemDeckData;
            for (Packet.DataType.eDeckType deckType = Packet.DataType.eDeckType.NormalDeck; deckType < Packet.DataType.eDeckType.Max; deckType++)
            {
                for (int i = 0; i < dictDecks[deckType].Length; i++)
                {
                    // Every deck except the current deck type and index is updated here.
                    if (deckType == MonoSingleton<DataManager>.inst.CurDeckType && i == MonoSingleton<DataManager>.inst.CurDeckIndex)
                        continue;

                    for (eItemSlotType type = eItemSlotType.ArcaneSword; type < eItemSlotType.Max; type++)
                    {
                        cItemData itemDeckData = dictDecks[deckType][i][type];
                        // Empty deck entries are skipped.
                        if (null == itemDeckData)
                            continue;

                        if (itemDeckData.StorageSlotId != selectItemData_.StorageSlotId)
                            continue;

                        itemDeckData.IsLock = isLock;
                    }
                }
            }

            // Only the first pooled entry showing the item gets its data flipped and its lock icon
            // redrawn.
            for (int idx = 0; idx < _reuseScroll.ListEntryRectTM.Count; idx++)
            {
                UIEntry_ItemEntity entry = _reuseScroll.ListEntryRectTM[idx].GetComponent<UIEntry_ItemEntity>();
                if (entry.ItemData != null)
                {
                    if (entry.ItemData.StorageSlotId == selectItemData_.StorageSlotId)
                    {
                        entry.ItemData.IsLock = isLock;
                        entry.UpdateLock();
                        break;
                    }
                }
            }
        }

        private void CostUnequipPrice(cItemData selectItemData_, Action onClickBtnConfirm_)
        {
            int price = 0;
            if (selectItemData_.IsItemType_Weapon == true)
                price = MonoSingleton<TableManager>.inst.GetItemReleaseInfoData(selectItemData_.Grade).WeaponReleasePrice;
            else if (selectItemData_.IsItemType_Armor == true)
                price = MonoSingleton<TableManager>.inst.GetItemReleaseInfoData(selectItemData_.Grade).ArmorReleasePrice;
            else if (selectItemData_.IsItemType_Accessories == true)
                price = MonoSingleton<TableManager>.inst.GetItemReleaseInfoData(selectItemData_.Grade).AccessoryReleasePrice;

            if (price > MonoSingleton<DataManager>.inst.CurGold)
            {
                MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(
                    "보유 위타가 모자릅니다.",
                    MonoSingleton<TableManager>.inst.GetTxtMessage(12136),
                    MonoSingleton<TableManager>.inst.GetTxtMessage(12069),
                    ResetItemTask);
                return;
            }

            string optMsg = MonoSingleton<TableManager>.inst.GetTxtMessage(20197);
            string popMsg = price.ToStringMoney() + " " + MonoSingleton<TableManager>.inst.GetTxtMessage(20198);
            string cancelMsg = MonoSingleton<TableManager>.inst.GetTxtMessage(12095);
            string confirmMsg = MonoSingleton<TableManager>.inst.GetTxtMessage(20200);

            MonoSingleton<UIManager>.inst.CanvasLobby.ShowTwoButtonPopup(
                popMsg,
                optMsg,
                cancelMsg, ResetItemTask,
                confirmMsg, onClickBtnConfirm_);
        }

        private void SetHighlight_CurSelect(bool isOn_)
        {
            if (_curItemEntrySelect == eItemEntrySelect.EntityItem)
            {
                _curItemEntityData.IsHighlight = isOn_;

                UIEntry_ItemEntity viewCurItemEntityData = CurItemEntityView;
                if (null != viewCurItemEntityData)
                    viewCurItemEntityData.SetHighlight(isOn_);
            }
        }

        /// <summary>
        /// The guild match-up deck has no visible deck toggles (InitView hides them), so there is
        /// nothing to update.
        /// </summary>
        private void UpdateDeckSetTab()
        {
            if (MonoSingleton<DataManager>.inst.CurDeckType == Packet.DataType.eDeckType.GuildMatchUpDeck)
                return;

            MonoSingleton<UIManager>.inst.UpdateDeckTab(_arrTglDeck);
        }
        #endregion


        #region Utility Functions

        /// <summary>
        /// Maps a slot type to the selection kind passed to ItemDetail; the four accessory slots
        /// map in order to ring, earring, necklace and gem. Any other type, None included, gives
        /// eItemEntrySelect.None.
        /// </summary>
        private eItemEntrySelect GetItemEntrySelect(eItemSlotType itemSlotType_)
        {
            switch (itemSlotType_)
            {
                case eItemSlotType.ArcaneSword:
                    return eItemEntrySelect.SlotArcaneSword;
                case eItemSlotType.PsychicBow:
                    return eItemEntrySelect.SlotPsychicBow;
                case eItemSlotType.BlazePistol:
                    return eItemEntrySelect.SlotBlazePistol;
                case eItemSlotType.MentalStaff:
                    return eItemEntrySelect.SlotMentalStaff;
                case eItemSlotType.DualBlade:
                    return eItemEntrySelect.SlotDualBlade;
                case eItemSlotType.EnergyGauntlet:
                    return eItemEntrySelect.SlotEnergyGauntlet;
                case eItemSlotType.Helmet:
                    return eItemEntrySelect.SlotHelmet;
                case eItemSlotType.Armor:
                    return eItemEntrySelect.SlotArmor;
                case eItemSlotType.Glove:
                    return eItemEntrySelect.SlotGlove;
                case eItemSlotType.Accessories1:
                    return eItemEntrySelect.SlotRing;
                case eItemSlotType.Accessories2:
                    return eItemEntrySelect.SlotEarring;
                case eItemSlotType.Accessories3:
                    return eItemEntrySelect.SlotNecklace;
                case eItemSlotType.Accessories4:
                    return eItemEntrySelect.SlotGem;
            }

            return eItemEntrySelect.None;
        }

        /// <summary>
        /// Turns on the toggle at the open category's index.
        /// </summary>
        private void UpdateCategoryTab()
        {
            _arrTglCategory[(int)MonoSingleton<DataManager>.inst.ItemCategory].TurnOn();
        }

        /// <summary>
        /// Turns on the remembered subcategory toggle of the open category only, then hides all
        /// sort buttons and shows the one whose index equals the current sort order.
        /// </summary>
        private void UpdateSubCategoryTab()
        {
            switch (MonoSingleton<DataManager>.inst.ItemCategory)
            {
                case eItemCategory.Weapon:
                    _arrTglSubCategory_Weapon[(int)MonoSingleton<DataManager>.inst.ItemSubCategory_Weapon].TurnOn();
                    break;
                case eItemCategory.Armor:
                    _arrTglSubCategory_Armor[(int)MonoSingleton<DataManager>.inst.ItemSubCategory_Armor].TurnOn();
                    break;
                case eItemCategory.Accessories:
                    _arrTglSubCategory_Accessory[(int)MonoSingleton<DataManager>.inst.ItemSubCategory_Accessory].TurnOn();
                    break;
                case eItemCategory.Material:
                    _arrTglSubCategory_Material[(int)MonoSingleton<DataManager>.inst.ItemSubCategory_Material].TurnOn();
                    break;
                case eItemCategory.Costume:
                    _arrTglSubCategory_Costume[(int)MonoSingleton<DataManager>.inst.ItemSubCategory_Costume].TurnOn();
                    break;
            }
            
            for (int i = 0; i < _arrBtnSort.Length; i++)
                _arrBtnSort[i].gameObject.Hide();
            _arrBtnSort[(int)MonoSingleton<DataManager>.inst.ItemSortOrderType].gameObject.Show();
        }

        /// <summary>
        /// Badge i follows DataManager's flag for (eItemType)i over the first four item types;
        /// visiting hides all four.
        /// </summary>
        private void SetNewMark_ItemTab()
        {
            if (MonoSingleton<DataManager>.inst.IsUnvisited == true)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (MonoSingleton<DataManager>.inst.GetNewMark_ItemTab((Packet.DataType.eItemType)i) == true)
                        _arrTmBadge_ItemTab[i].gameObject.Show();
                    else
                        _arrTmBadge_ItemTab[i].gameObject.Hide();
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                    _arrTmBadge_ItemTab[i].gameObject.Hide();
            }
        }

        /// <summary>
        /// Clears both DataManager's flag and the badge for one type; Max is treated as "no type"
        /// and ignored.
        /// </summary>
        private void SetNewMark_ItemTab(Packet.DataType.eItemType type_)
        {
            if (type_ == Packet.DataType.eItemType.Max)
                return;

            MonoSingleton<DataManager>.inst.SetNewMark_ItemTab(type_, false);
            _arrTmBadge_ItemTab[(int)type_].gameObject.Hide();
        }

        /// <summary>
        /// The hero Item flag becomes true when at least one owned item is still new; the scan
        /// stops at the first one, so IsNew values false, true, false stop at index 1.
        /// </summary>
        private void SetNewMarkItemSlot()
        {
            bool isNewMark = false;
            List<cItemData> listItemStorageData = MonoSingleton<DataManager>.inst.ListItemStorageData;
            for (int i = 0; i < listItemStorageData.Count; i++)
            {
                cItemData data = listItemStorageData[i];
                if (data.IsNew == true)
                {
                    isNewMark = true;
                    break;
                }
            }

            MonoSingleton<DataManager>.inst.SetNewMark_Hero(eNewMark_Hero.Item, isNewMark);
        }

        /// <summary>
        /// Stores the hero Item flag; only when clearing it does this redraw this panel's badges,
        /// and also those of SkillMain or CharacterTalent when that panel is the current one and
        /// exists.
        /// </summary>
        private void SetNewMarkSlot(bool isNewMArk_)
        {
            MonoSingleton<DataManager>.inst.SetNewMark_Hero(eNewMark_Hero.Item, isNewMArk_);

            if (!isNewMArk_)
            {
                SetNewMark();

                if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.SkillMain
                    && MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain) == true)
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelSkillMain.SetNewMark();
                }
                else if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.CharacterTalent
                    && MonoSingleton<UIManager>.inst.CanvasLobby.IsExistPanel(eUIPanelType.CharacterTalent) == true)
                {
                    MonoSingleton<UIManager>.inst.CanvasLobby.PanelCharTalent.SetNewMark();
                }
            }
        }
        #endregion


        #region Callback

        public void OnClick_BtnHelpMain()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 3100, true);
        }

        /// <summary>
        /// When visiting with VisitData.IsDirty_VisitSkill set, asks the visit panel for the
        /// visited player's skill list, using the friend list entry's account for friends and
        /// VisitData.AccountSN for every other visit type. Otherwise skill storage data is loaded
        /// and, once it arrives, this panel is popped and SkillMain opened.
        /// </summary>
        public void OnClick_BtnGotoSkillMain()
        {
            if (!MonoSingleton<DataManager>.inst.IsUnvisited && MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitSkill == true)
            {
                switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
                { 
                    case eVisitType.Friend:
                        {
                            int friendIndex = MonoSingleton<DataManager>.inst.VisitData.FriendIndex;
                            // FriendIndex indexes ListGameFriend directly, so it has to be a valid
                            // position in that list.
                            cFriendData friendData = MonoSingleton<DataManager>.inst.ListGameFriend[friendIndex];
                            long friendAccountSN = friendData.FRIEND_SUMMARY_DATA.AccountSN;

                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(friendAccountSN);
                        }
                        break;

                    default:
                        {
                            long opponentAccountSN = MonoSingleton<DataManager>.inst.VisitData.AccountSN;
                            MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(opponentAccountSN);
                        }
                        break;
                }
            }
            else
            {
                MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, () =>
                    {
                        MonoSingleton<UIManager>.inst.CanvasLobby.PopPanel();
                        MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillMain);
                    });
            }
        }

        public void OnClick_BtnGotoCharacterTalent()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.PopPanel();
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.CharacterTalent);
        }

        public void OnClick_BtnCharacterStatus()
        {
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterStatus);
        }

        /// <summary>
        /// Returns at once when deckIndex_ is already the current deck. Otherwise clears any open
        /// task, makes deckIndex_ current, and redraws header, stats and slots; the listed items
        /// stay the same and only their equip tags refresh.
        /// </summary>
        public void OnValueChanged_TglItemDeckSetTab(int deckIndex_)
        {
            if (deckIndex_ == MonoSingleton<DataManager>.inst.CurDeckIndex)
                return;

            ResetItemTask();
            MonoSingleton<DataManager>.inst.SetCurDeckIndex(deckIndex_);

            // ResetItemTask already ran InitView and the stats update with the old deck; they run
            // again here for the new one.
            InitView();
            UpdateCharacterInfoView();
            UpdateItemSlotView();

            for (int i = 0; i < _reuseScroll.ListEntryRectTM.Count; i++)
            {
                UIEntry_ItemEntity entry = _reuseScroll.ListEntryRectTM[i].GetComponent<UIEntry_ItemEntity>();
                entry.UpdateTag();
            }
        }

        /// <summary>
        /// Handles only the turn-on event. Costume first loads costume data and applies the switch
        /// in the load callback; other categories switch at once. In both paths the category is
        /// stored, the header, list and subcategory toggles are rebuilt, and the tab's new mark is
        /// cleared for non-costume categories once the screen has been shown.
        /// </summary>
        public void OnValueChanged_TglCategory(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemCategory category = (eItemCategory)idx_;
            if (category == eItemCategory.Costume)
            {
                MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.Costume, () =>
                {
                    MonoSingleton<DataManager>.inst.ItemCategory = category;
                    InitView();
                    UpdateItemEntityView();
                    UpdateSubCategoryTab();

                    if (_isItemMainCreate && category != eItemCategory.Costume)
                        SetNewMark_ItemTab((Packet.DataType.eItemType)idx_);
                });
            }
            else
            {
                MonoSingleton<DataManager>.inst.ItemCategory = category;
                InitView();
                UpdateItemEntityView();
                UpdateSubCategoryTab();

                // idx_ is cast to eItemType, so category index n clears tab badge n.
                if (_isItemMainCreate && category != eItemCategory.Costume)
                    SetNewMark_ItemTab((Packet.DataType.eItemType)idx_);
            }
        }

        /// <summary>
        /// Stores the weapon subcategory in DataManager, where CheckItemCategory reads it as the
        /// list filter, and rebuilds the list; armor, accessory and material below follow the same
        /// steps.
        /// </summary>
        public void OnValueChanged_TglSubCategory_Weapon(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemSubCategory_Weapon subCategory = (eItemSubCategory_Weapon)idx_;

            MonoSingleton<DataManager>.inst.ItemSubCategory_Weapon = subCategory;
            UpdateItemEntityView();
        }

        public void OnValueChanged_TglSubCategory_Armor(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemSubCategory_Armor subCategory = (eItemSubCategory_Armor)idx_;

            MonoSingleton<DataManager>.inst.ItemSubCategory_Armor = subCategory;
            UpdateItemEntityView();
        }

        public void OnValueChanged_TglSubCategory_Accessory(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemSubCategory_Accessory subCategory = (eItemSubCategory_Accessory)idx_;

            MonoSingleton<DataManager>.inst.ItemSubCategory_Accessory = subCategory;
            UpdateItemEntityView();
        }

        public void OnValueChanged_TglSubCategory_Material(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemSubCategory_Material subCategory = (eItemSubCategory_Material)idx_;

            MonoSingleton<DataManager>.inst.ItemSubCategory_Material = subCategory;
            UpdateItemEntityView();
        }

        /// <summary>
        /// Costume subcategories load costume data first and store the choice and rebuild the list
        /// only in the load callback.
        /// </summary>
        public void OnValueChanged_TglSubCategory_Costume(bool isOn_, int idx_)
        {
            if (isOn_ == false)
                return;

            eItemSubCategory_Costume subCategory = (eItemSubCategory_Costume)idx_;

            MonoSingleton<DataManager>.inst.StartPacketDataLoad(ePacketDataLoad.Costume, () =>
            {
                MonoSingleton<DataManager>.inst.ItemSubCategory_Costume = subCategory;
                UpdateItemEntityView();
            });
        }

        /// <summary>
        /// Ignored while a packet is in flight or when the entry has no item. With no open task the
        /// tap records the selection and opens ItemDetail for the entry; during an Equip or Change
        /// task the tap cancels the task instead; any other state ignores it.
        /// </summary>
        public void OnClick_BtnItemEntity(UIEntry_ItemEntity itemEntity_)
        {
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;
            if (itemEntity_.ItemData == null)
                return;

            switch (_itemTaskState)
            {
                case eItemTaskState.None:
                    _curItemEntrySelect = eItemEntrySelect.EntityItem;
                    SetupCurSelectItem(itemEntity_.ItemData);
                    MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemDetail, eItemEntrySelect.EntityItem, itemEntity_);
                    break;

                case eItemTaskState.Equip:      // Fall Through
                case eItemTaskState.Change:
                    ResetItemTask();
                    break;
            }
        }

        /// <summary>
        /// Ignored while a packet is in flight, while an item is already selected, or when the slot
        /// is empty. For owned data SetupCurSelectItem sets _curItemEntityData, so later slot taps
        /// are ignored until ResetItemTask clears it. The selection kind comes from the slot type:
        /// Accessories2 gives SlotEarring.
        /// </summary>
        public void OnClick_BtnItemSlot(UIEntry_ItemSlot itemSlot_)
        {
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket
                || _curItemEntityData != null)
                return;

            if (itemSlot_.ItemData.IsSlotState_Empty)
                return;

            _curItemEntrySelect = GetItemEntrySelect(itemSlot_.ItemData.ItemSlotType);
            SetupCurSelectItem(itemSlot_.ItemData);
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemDetail, _curItemEntrySelect, itemSlot_);
        }

        /// <summary>
        /// Costume taps skip SetupCurSelectItem; the detail panel receives the entry itself.
        /// </summary>
        public void OnClick_BtnCostumeEntity(UIEntry_ItemEntity itemEntity_)
        {
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;
            if (itemEntity_.CostumeData == null)
                return;

            _curItemEntrySelect = eItemEntrySelect.EntityCostume;
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemDetail, _curItemEntrySelect, itemEntity_);
        }

        public void OnClick_BtnCostumeSlot(UIEntry_ItemSlot itemSlot_)
        {
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;
            if (itemSlot_.CostumeData == null)
                return;

            _curItemEntrySelect = eItemEntrySelect.SlotCostume;
            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemDetail, _curItemEntrySelect, itemSlot_);
        }

        /// <summary>
        /// Uses the same table lookup as UpdateItemEntityCountView: with no row for the current
        /// maximum a popup is shown instead of the extend popup.
        /// </summary>
        public void OnClick_BtnItemStorageExtend()
        {
            if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
                return;

            ItemStorageCountData next = MonoSingleton<TableManager>.inst.GetItemStorageCountData(MonoSingleton<DataManager>.inst.MaxItemStorageCount);
            if (next == null)
            {
                ((UICanvas)MonoSingleton<UIManager>.inst.CanvasLobby).ShowOneButtonPopup("현재 보유 확장 개수는 최대입니다.");
                return;
            }

            MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ItemStorageExtend);
        }

        /// <summary>
        /// The button sound plays even when the order is unchanged, then the method returns.
        /// Otherwise the order is stored and the data behind the open category is re-sorted: owned
        /// costumes are sorted once with null and ListCostumeHaveData is replaced by the list
        /// returned from sorting it, visited data uses the _Visit sorts.
        /// </summary>
        public void OnClick_BtnSortOrderType(eSortOrderType sortOrderType_)
        {
            _arrBtnSort[(int)sortOrderType_].GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
            if (MonoSingleton<DataManager>.inst.ItemSortOrderType == sortOrderType_)
                return;

            MonoSingleton<DataManager>.inst.ItemSortOrderType = sortOrderType_;
            if (MonoSingleton<DataManager>.inst.ItemCategory == eItemCategory.Costume)
            {
                if (MonoSingleton<DataManager>.inst.IsUnvisited)
                {
                    MonoSingleton<DataManager>.inst.SortCostumeStorageData(sortOrderType_, null);
                    MonoSingleton<DataManager>.inst.ListCostumeHaveData = MonoSingleton<DataManager>.inst.SortCostumeStorageData(sortOrderType_, MonoSingleton<DataManager>.inst.ListCostumeHaveData);
                }
                else
                {
                    MonoSingleton<DataManager>.inst.SortCostumeStorageData_Visit(sortOrderType_);
                }

                UpdateItemEntityView();
            }
            else
            {
                if (MonoSingleton<DataManager>.inst.IsUnvisited)
                {
                    MonoSingleton<DataManager>.inst.SortItemStorageData(sortOrderType_, (List<cItemData>)null);
                }
                else
                {
                    MonoSingleton<DataManager>.inst.SortItemStorageData_Visit(sortOrderType_);
                }

                // For items, new marks are cleared (owned data after the first Show only) before
                // the list is rebuilt.
                SetNewMark_ItemEntity();
                UpdateItemEntityView();
            }
        }

        #endregion // Callback


        #region Network

        /// <summary>
        /// Equips the selected item into the slot of its own type in the current deck type and
        /// index; the reply goes to RecvPkt_ItemEquip.
        /// </summary>
        private void SendPkt_ItemEquip()
        {
            Packet.PKTItemEquip packet = new Packet.PKTItemEquip();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            packet.SelectDeckId = MonoSingleton<DataManager>.inst.CurDeckIndex;
            packet.DeckSlotId = (int)_curItemEntityData.ItemSlotType;
            packet.ItemStorageSlotId = _curItemEntityData.StorageSlotId;
            packet.DeckType = MonoSingleton<DataManager>.inst.CurDeckType;
            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_ItemEquip);
        }

        /// <summary>
        /// Local data changes only on SUCCEED, otherwise the result code is shown in a popup; both
        /// paths end the task with ResetItemTask.
        /// </summary>
        private void RecvPkt_ItemEquip(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemEquipResult packet = (Packet.PKTItemEquipResult)pkt_;
            switch (packet.ResultCode)
            {
                case Packet.PKTItemEquipResult.eResultCode.SUCCEED: // 성공
                    {
                        ApplyEquipItem();
                    }
                    break;

                default:
                    { // 에러 처리
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    }
                    break;
            }

            ResetItemTask();
        }

        /// <summary>
        /// The slot is identified by deck type, deck index and slot type; no storage id is sent.
        /// </summary>
        private void SendPkt_ItemUnequip()
        {
            Packet.PKTItemUnequip packet = new Packet.PKTItemUnequip();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            packet.SelectDeckId = MonoSingleton<DataManager>.inst.CurDeckIndex;
            packet.DeckSlotId = (int)_curItemEntityData.ItemSlotType;
            packet.DeckType = MonoSingleton<DataManager>.inst.CurDeckType;
            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_ItemUnequip);
        }

        /// <summary>
        /// On SUCCEED during a Change task this chains straight into an equip request and returns
        /// without ResetItemTask, so the selection survives until that request's reply.
        /// </summary>
        private void RecvPkt_ItemUnequip(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemUnequipResult packet = (Packet.PKTItemUnequipResult)pkt_;
            switch (packet.ResultCode)
            {
                case Packet.PKTItemUnequipResult.eResultCode.SUCCEED: // 성공
                    {
                        ApplyUnequipItem();

                        if (_itemTaskState == eItemTaskState.Change)
                        {
                            SendPkt_ItemEquip();
                            return;
                        }
                    }
                    break;

                default:
                    { // 에러 처리
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    }
                    break;
            }

            ResetItemTask();
        }

        /// <summary>
        /// Carries only the storage id and no deck fields; ApplyAllUnequipItem then clears the item
        /// from every deck locally.
        /// </summary>
        private void SendPkt_ItemAllUnequip()
        {
            Packet.PKTItemAllUnequip packet = new Packet.PKTItemAllUnequip();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            packet.UnequipItemStorageSlotId = _curItemEntityData.StorageSlotId;
            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_ItemAllUnequip);
        }

        /// <summary>
        /// Errors here are shown through UIManager.ShowPopup_OneButton instead of the lobby canvas.
        /// </summary>
        private void RecvPkt_ItemAllUnequip(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemAllUnequipResult packet = (Packet.PKTItemAllUnequipResult)pkt_;
            switch (packet.ResultCode)
            {
                case Packet.PKTItemAllUnequipResult.eResultCode.SUCCEED: // 성공
                    {
                        ApplyAllUnequipItem();
                    }
                    break;

                default:
                    { // 에러 처리
                        MonoSingleton<UIManager>.inst.ShowPopup_OneButton(packet, packet.ResultCode);
                    }
                    break;
            }

            ResetItemTask();
        }

        /// <summary>
        /// Same fields as the equip request; sent when the target slot is occupied, and its reply
        /// is applied with ApplyEquipItem, which also unequips the previous occupant.
        /// </summary>
        private void SendPkt_ItemChange()
        {
            Packet.PKTItemChange packet = new Packet.PKTItemChange();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            packet.SelectDeckId = MonoSingleton<DataManager>.inst.CurDeckIndex;
            packet.DeckSlotId = (int)_curItemEntityData.ItemSlotType;
            packet.ItemStorageSlotId = _curItemEntityData.StorageSlotId;
            packet.DeckType = MonoSingleton<DataManager>.inst.CurDeckType;
            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_ItemChange);
        }

        private void RecvPkt_ItemChange(Packet.Base.IPacket pkt_)
        {
            Packet.PKTItemChangeResult packet = (Packet.PKTItemChangeResult)pkt_;
            switch (packet.ResultCode)
            {
                case Packet.PKTItemChangeResult.eResultCode.SUCCEED: // 성공
                    {
                        ApplyEquipItem();
                    }
                    break;

                default:
                    { // 에러 처리
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    }
                    break;
            }

            ResetItemTask();
        }

        /// <summary>
        /// Sends the current character index and the costume index of _curCostumeEntityData.
        /// </summary>
        private void SendPkt_CostumeChange()
        {
            Packet.PKTCostumeChange packet = new Packet.PKTCostumeChange();
            packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            packet.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            packet.CharacterIndex = MonoSingleton<DataManager>.inst.CurCharacterIndex;
            packet.CostumeIndex = _curCostumeEntityData.CostumeIndex;
            MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_CostumeChange);
        }

        /// <summary>
        /// On SUCCEED stores the costume, shows the lobby character in it, recomputes stats,
        /// redraws the costume slot and list, and reports the change to chat member information.
        /// Unlike the item replies, no ResetItemTask follows.
        /// </summary>
        private void RecvPkt_CostumeChange(Packet.Base.IPacket pkt_)
        {
            Packet.PKTCostumeChangeResult packet = (Packet.PKTCostumeChangeResult)pkt_;
            switch (packet.ResultCode)
            {
                case Packet.PKTCostumeChangeResult.eResultCode.SUCCEED: // 성공
                    {
                        MonoSingleton<DataManager>.inst.UpdateCostumeData(_curCostumeEntityData);
                        MonoSingleton<WorldManager>.inst.CanvasLobby.ShowLobbyCharacter(_curCostumeEntityData.CostumeIndex);

                        UpdateCharacterInfoView();
                        UpdateCostumeSlotView();
                        UpdateItemEntityView();
                        MonoSingleton<DataManager>.inst.SendPkt_ChatMemberInfomationChange();
                    }
                    break;

                default:
                    { // 에러 처리
                        MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
                    }
                    break;
            }
        }
        #endregion
    }
}
