/*
 * Drives the shop screen: a row of category tabs and a scrolling list of item entries for the
 * selected category. Awake wires the tab toggles, Load fetches both entry prefabs, Init picks the
 * starting category and hides empty tabs, and Show then fills the list. Each refresh runs notice
 * visibility, buy-limit and sold-out checks, an in-place reorder of the category's list inside
 * DataManager, and the entry fill, in that order, because the reorder and the entries read the
 * sold-out flags. _curCategory is shared by all of these and is set whenever a list is built,
 * which keeps tab toggle events from refreshing a second time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;
using System;
using System.Collections.Generic;
using Packet.Define;

namespace DORTATIA
{
    public class UIPanel_ShopMain : UIPanel
    {
        // 공지 그룹 Transform
        private Transform _tmNotice;

        // Shop List Root Scroll Rect Transform
        private Transform _tmScrollListRoot;

        // Shop Tab 현재의 Tab
        private Packet.Define.eShopCategory _curCategory = Packet.Define.eShopCategory.Package;

        /// <summary>
        /// Read-only view of the category whose list is shown; it starts as Package and changes in
        /// Init, ShowShopTab and InitShopList.
        /// </summary>
        public Packet.Define.eShopCategory CurCategory
        {
            get { return _curCategory; }
            private set { }
        }

        // Shop Entry List
        private List<UIEntry_ShopGoods> _listEntryShop = new List<UIEntry_ShopGoods>();
        /// <summary>
        /// Pooled entries: plain goods and package goods use separate pools that only grow, and
        /// unused entries stay hidden.
        /// </summary>
        private List<UIEntry_ShopGoodsPackage> _listEntryShopPackage = new List<UIEntry_ShopGoodsPackage>();

        // Shop Tab Toggle 
        private Toggle[] _arrTglTabBtn = new Toggle[11];

        // Shop Tab Event Tag
        private Text[] _arrTxtEvent = new Text[11];
        /// <summary>
        /// Badge image per tab; like the toggle and text arrays it is indexed by
        /// (int)eShopCategory, so a category used as an index must be below 11, and slots without a
        /// toggle stay null.
        /// </summary>
        private Image[] _arrImgEvent = new Image[11];

        protected override void Awake()
        {
            base.Awake();

            _tmScrollListRoot = Find("Panel_ShopList/Mask_List/Scroll_List");
            // Only these seven categories get a toggle; the loop below skips the others.
            _arrTglTabBtn[(int)eShopCategory.Package] = Find("ToggleGroup_Mission/Toggle_Special").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.Skill] = Find("ToggleGroup_Mission/Toggle_Skill").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.Cash] = Find("ToggleGroup_Mission/Toggle_Gem").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.Equipment] = Find("ToggleGroup_Mission/Toggle_Equip").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.Power] = Find("ToggleGroup_Mission/Toggle_Stamina").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.Gold] = Find("ToggleGroup_Mission/Toggle_Gold").GetComponent<Toggle>();
            _arrTglTabBtn[(int)eShopCategory.ContributePoint] = Find("ToggleGroup_Mission/Toggle_Contribution").GetComponent<Toggle>();

            for (int i = 0; i < _arrTglTabBtn.Length; i++)
            {
                // Categories without a tab are skipped.
                if (_arrTglTabBtn[i] == null)
                    continue;

                var type = (eShopCategory)i;
                // type is copied in each iteration so that each listener passes its own category
                // rather than the loop variable's final value.
                Extension.AddEvent(_arrTglTabBtn[i], (isCheck_) => OnValueChanged_TglCategory(isCheck_, type));
                _arrTglTabBtn[i].gameObject.Show();
                _arrImgEvent[i] = Extension.Find<Image>(_arrTglTabBtn[i].transform, "Group_Event");
                // Each toggle needs a Group_Event child holding a Text, because the badge lookups
                // here expect it.
                _arrTxtEvent[i] = _arrImgEvent[i].transform.Find<Text>("Text");
            }
            _tmNotice = Find("Panel_ShopList/Group_Notice");

            Extension.AddEvent(Find<Button>("Panel_ShopList/Group_Notice/Button_Cancle"), () => OnClick_BtnCancellation());
        }
        public override IEnumerator Load(params object[] args_)
        {
            // Both entry prefabs are loaded here, before SetShopList creates entries from them.
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ShopGoods>());
            yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ShopGoodsPackage>());
        }
        public override void Init(params object[] args_)
        {
            // Hard Coding
            base.Init(args_);

            // With no arguments the category stays as it is, unless a tutorial move to the skill
            // shop is pending; otherwise the first argument must be an eShopCategory.
            if (Extension.IsNullOrEmpty<object>(args_))
            {
                if (DataManager.inst.TutorialPanelMoveData.IsPanelMoveState)
                {
                    switch (DataManager.inst.TutorialPanelMoveData.TutorialInfoData.eMovePanelType)
                    {
                        case eTutorial_MovePanel.Shop_Skill:
                            _curCategory = eShopCategory.Skill; break;
                    }
                }
            }
            else
            {
                _curCategory = (eShopCategory)args_[0];
            }

            // Runs after the category is chosen because it can swap a hidden Package category for
            // Cash.
            ShowShopTab();
        }
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();

            UpdateCategory(_curCategory);
        }
        public void UpdateCategory(eShopCategory shopCategory_)
        {
            // RefreshShopList sets _curCategory, so turning on that tab afterwards hits the
            // same-category guard in OnValueChanged_TglCategory instead of refreshing again.
            RefreshShopList(shopCategory_);

            Extension.TurnOn(_arrTglTabBtn[(int)_curCategory]);
        }
        public void RefreshShopList(eShopCategory shopCategory_)
        {
            // Order matters: buy limits and sold-out flags are refreshed before sorting reads
            // them, and sorting finishes before entries are built from the list.
            ShowShopNoticeGroup(shopCategory_);
            CheckShopList(shopCategory_);
            SortShopList(shopCategory_);
            InitShopList(shopCategory_);

            // TopMenu에 있는 상점버튼의 빨간 느낌표 갱신
            UIManager.inst.CanvasLobby.PanelTopMenu.UpdatePoint_Sub();
        }
        private void ShowShopTab()
        {
            foreach (KeyValuePair<eShopCategory, List<cShopData>> pair in DataManager.inst.DicShopList)
            {
                var type = pair.Key;
                // The contribution tab is hidden while guild race content is off, whatever its
                // item count.
                if(GameConfig.OpenContents_GuildRace == false && type == eShopCategory.ContributePoint)
                {
                    // CUR OPEN Contents
                    _arrTglTabBtn[(int)type].Hide();

                    continue;
                }
                var listShopData = pair.Value;

                // Categories after ContributePoint get no tab handling.
                if(type > eShopCategory.ContributePoint)
                    continue;

                int index = (int)type;
                // A tab is visible only when its category has at least one item, and its badge is
                // set even while the tab is hidden.
                var isShopTabOn = 0 < listShopData.Count;
                _arrTglTabBtn[index].gameObject.SetActive(isShopTabOn);

                SetShopTabBtnTag(index, listShopData);
            }
            // If the Package tab ended up hidden while Package is the chosen category, the panel
            // opens on Cash instead.
            if (_arrTglTabBtn[(int)eShopCategory.Package].gameObject.activeSelf == false && (int)_curCategory == (int)eShopCategory.Package)
                _curCategory = eShopCategory.Cash;
        }
        private void SetShopTabBtnTag(int TypeIdx_, List<cShopData> listShopData_)
        {
            bool isExistEvent = false;
            // Starting at Hot means the badge shows the tag with the highest enum value among
            // tagged items but never one below Hot; if every item is tagged Max, the badge is
            // hidden.
            eShopTagType maxTag = eShopTagType.Hot;
            for (int i = 0; i < listShopData_.Count; i++)
            {
                cShopData shopData = listShopData_[i];
                if (shopData == null)
                    continue;
                if (shopData.Tag != eShopTagType.Max)
                {
                    isExistEvent = true;
                    if (maxTag < shopData.Tag)
                        maxTag = shopData.Tag;
                }
            }

            // 이벤트 여부 검사하여 이미지 태그를 처리하도록
            if (isExistEvent == false || maxTag == eShopTagType.Max)
            {
                if (_arrImgEvent[TypeIdx_].gameObject.activeSelf)
                    _arrImgEvent[TypeIdx_].gameObject.Hide();
            }
            else
            {
                if (_arrImgEvent[TypeIdx_].gameObject.activeSelf == false)
                    _arrImgEvent[TypeIdx_].gameObject.Show();

                _arrImgEvent[TypeIdx_].sprite = AssetManager.inst.LoadIcon_ShopTag(maxTag);
                _arrTxtEvent[TypeIdx_].text = maxTag.ToString();
            }

        }
        private void ShowShopNoticeGroup(eShopCategory shopCategory_)
        {
            // The notice group appears only on the Package and Cash tabs.
            if (shopCategory_ == eShopCategory.Package || shopCategory_ == eShopCategory.Cash)
            {
                if (_tmNotice.gameObject.activeSelf == false)
                    _tmNotice.gameObject.Show();
            }
            else
            {
                if (_tmNotice.gameObject.activeSelf)
                    _tmNotice.gameObject.Hide();
            }
        }
        private void CheckShopList(eShopCategory shopCategory_)
        {
            if (DataManager.inst.DicShopList.ContainsKey(shopCategory_))
            {
                var listShopData = DataManager.inst.DicShopList[shopCategory_];

                for (int i = 0; i < listShopData.Count; i++)
                {
                    var shopdata = listShopData[i];
                    if (shopdata == null)
                        continue;

                    // Single-type buy limits get their time check before the item's sold-out state
                    // is recomputed, so CheckSalesComplete sees the limit after that check.
                    if (DataManager.inst.IsExistBuyLimit(eConstraintType.Single, shopdata.UniqueId))
                    {
                        var buyLimit = DataManager.inst.DicBuyLimitList[shopdata.UniqueId];

                        if (buyLimit == null)
                            continue;

                        // 시간 체크 Clear
                        buyLimit.CheckBuyLimitClear();
                    }
                    // Each non-null item recomputes its sold-out flag, whether or not it has a buy
                    // limit.
                    shopdata.CheckSalesComplete();
                }
            }
        }
        private void SortShopList(eShopCategory type_)
        {
            if (DataManager.inst.DicShopList.ContainsKey(type_))
            {
                // Placeholder for the last bought item; if no item matches LatelyBuyShopSN, this
                // new instance is what the SN check at the end tests.
                cShopData latelyShopData = new cShopData();
                var listForword = new List<cShopData>();
                var listBackword = new List<cShopData>();
                // 최근 구매한 상품이 최상단으로 옴
                var listShopData = DataManager.inst.DicShopList[type_];

                // 1. 판매 가능한 상품과 판매 완료된 상품을 나눠 List 만들기
                for (int i = 0; i < listShopData.Count; i++)
                {
                    // 1-1. 상품이 판매 완료된 상품이면 판매 완료 List 에 담기
                    if (listShopData[i].IsSalesComplete)
                    {
                        // Sold-out is tested first, so a last-bought item that is now sold out
                        // goes to the back, not to the top.
                        listBackword.Add(listShopData[i]);
                        continue;
                    }
                    // 1-2. 가장 최근에 구매한 상품은 따로 보관
                    else if (listShopData[i].SN == DataManager.inst.LatelyBuyShopSN)
                    {
                        // If several items share LatelyBuyShopSN, each match replaces the previous
                        // one, so only the last of them is put back into the list.
                        latelyShopData = listShopData[i];
                        continue;
                    }
                    listForword.Add(listShopData[i]);
                }
                // Clearing after the split is possible because every kept item was already copied
                // into the local lists; the list object in DataManager stays the same and is
                // refilled in place.
                DataManager.inst.DicShopList[type_].Clear();

                // 2. 보여줄 상품 List 만들기
                // 2-1. 구매 가능한 상품
                for (int i = 0; i < listForword.Count; i++)
                {
                    // Example: [A sold out, B, C last bought, D] becomes [C, B, D, A], with
                    // available and sold-out items each keeping their original order.
                    DataManager.inst.DicShopList[type_].Add(listForword[i]);
                }
                // 2-3. 판매 완료된 상품
                for (int i = 0; i < listBackword.Count; i++)
                    DataManager.inst.DicShopList[type_].Add(listBackword[i]);
                // 2-4. 가장 최근에 구매한 상품
                if (latelyShopData.SN >= 0)
                    DataManager.inst.DicShopList[type_].Insert(0, latelyShopData);
            }
        }
        private void InitShopList(eShopCategory shopCategory_)
        {
            // _curCategory changes even when the category has no list, and in that case the
            // existing entries are left as they were.
            _curCategory = shopCategory_;

            if (DataManager.inst.DicShopList.ContainsKey(shopCategory_))
                SetShopList(shopCategory_);
            else
                return;
        }
        private void SetShopList(eShopCategory type_)
        {
            if (DataManager.inst.DicShopList.ContainsKey(type_))
            {
                // Both pools are hidden first so that entries of the other kind, or beyond the new
                // list length, do not stay visible.
                for (int i = 0; i < _listEntryShopPackage.Count; i++)
                {
                    if (_listEntryShopPackage[i].gameObject.activeSelf)
                        _listEntryShopPackage[i].gameObject.Hide();
                }

                for (int i = 0; i < _listEntryShop.Count; i++)
                {
                    if (_listEntryShop[i].gameObject.activeSelf)
                        _listEntryShop[i].gameObject.Hide();
                }

                var listShopdata = DataManager.inst.DicShopList[type_];

                for (int i = 0; i < listShopdata.Count; i++)
                {
                    // Package items use package entries; every other category uses plain goods
                    // entries.
                    if (type_ == eShopCategory.Package)
                    {
                        // No pooled entry exists at this index yet, so one is created, parented
                        // under the scroll content and reset before use.
                        if (i > _listEntryShopPackage.Count - 1)
                        {
                            UIEntry_ShopGoodsPackage goodsShopPackageEntry = AssetManager.inst.InstantEntry<UIEntry_ShopGoodsPackage>();
                            goodsShopPackageEntry.transform.SetParent(_tmScrollListRoot);
                            goodsShopPackageEntry.transform.ResetRotation();
                            goodsShopPackageEntry.transform.ResetScale();

                            _listEntryShopPackage.Add(goodsShopPackageEntry);
                        }
                        _listEntryShopPackage[i].SetUp(listShopdata[i]);
                        _listEntryShopPackage[i].Show();
                    }
                    else
                    {
                        if (i > _listEntryShop.Count - 1)
                        {
                            UIEntry_ShopGoods goodsShopEntry = AssetManager.inst.InstantEntry<UIEntry_ShopGoods>();
                            goodsShopEntry.transform.SetParent(_tmScrollListRoot);
                            goodsShopEntry.transform.ResetRotation();
                            goodsShopEntry.transform.ResetScale();

                            _listEntryShop.Add(goodsShopEntry);
                        }
                        _listEntryShop[i].SetUp(listShopdata[i]);
                        _listEntryShop[i].Show();
                    }
                }
            }
        }
        private void OnValueChanged_TglCategory(bool flag_, eShopCategory shopCategory_)
        {
            // A toggle turning off, or the category already shown, is ignored.
            if (flag_ && shopCategory_ != _curCategory)
            {
                RefreshShopList(shopCategory_);
            }
        }
        private void OnClick_BtnCancellation()
        {
            // The address opened is the text of message 105 from TableManager.
            Application.OpenURL(TableManager.inst.GetTxtMessage(105));
        }
    }
}
