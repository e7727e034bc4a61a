/*
 * Shows a shop package popup (title, price, picture, today-skip toggle) and buys its current item.
 * Init sets the popup type and, for TargetSale and Condition, the group; Show calls SetUp, which
 * picks a group and one of its shop items, fills the view and loads the picture, and the picture
 * load is what reveals the panel Init hid. A purchase passes a confirm popup, then either the
 * native in-app purchase or a direct packet; RecvPkt_GoodsBuy updates shared DataManager and
 * GameManager state, and ClosePopup then closes or calls SetUp(true) for the next item. A
 * synchronization error leads to a sync check and possibly a shop list reload.
 */
using System;
using VELDANIA;
using Packet;
using DataType = Packet.DataType;
using Packet.Base;
using Packet.Data;
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_PopupPackage : UIControl
    {
        /// <summary>
        /// Holds the widgets found once in Awake by their paths under Group_Board; every Set*
        /// method writes into these.
        /// </summary>
        private struct sUIView
        {
            public Image imgPrice;
            public Text txtPrice;
            public Text txtTitle;
            public Image imgPicture;
            public Toggle tglTodaySkip;
        }

        /// <summary>
        /// Filled in Awake, so no other method may run before Awake.
        /// </summary>
        private UIPopup_PopupPackage.sUIView _uiView;

        /// <summary>
        /// The group currently shown, filled with Apply either from Init's argument (TargetSale,
        /// Condition) or from DataManager's group list (Package_1, Package_2). Its UniqueId keys
        /// the today-skip flag, the buy record and the buy limit.
        /// </summary>
        private cGroupShopData _groupShopData = new cGroupShopData();

        /// <summary>
        /// The one item of the group on display; it is replaced by a DicPopupShopList entry each
        /// time an Extract method succeeds.
        /// </summary>
        private cShopData _shopData = new cShopData();

        /// <summary>
        /// Counts consecutive CANNOT_LOAD_CUSTOM_SHOP_LIST results; it is reset only by a
        /// successful shop open.
        /// </summary>
        private int _shopOpenCount;

        /// <summary>
        /// Set once a close or a purchase result is under way, so Back does not start a second
        /// close; SetUp clears it when the popup is filled again.
        /// </summary>
        private bool _isClosePopup;

        /// <summary>
        /// Chooses both where SetUp takes its group from and which branch ClosePopup and
        /// RecvPkt_ShopOpen follow.
        /// </summary>
        private ePopupPacakge _curPopupPackageType;

        #region Action+Function

        protected override void Awake()
        {
            base.Awake();
            this._uiView.imgPrice = base.Find<Image>("Group_Board/Button_Buy/Image");
            this._uiView.txtPrice = base.Find<Text>("Group_Board/Button_Buy/Text");
            this._uiView.txtTitle = base.Find<Text>("Group_Board/Text_Title");
            this._uiView.imgPicture = base.Find<Image>("Group_Board/Image_Picture");
            this._uiView.tglTodaySkip = base.Find<Toggle>("Group_Board/Toggle_CheakBox");
            // The toggle's new value is saved straight away under the current group's UniqueId.
            this._uiView.tglTodaySkip.AddEvent(delegate (bool isCheck_)
            {
                this.OnValueChanged_TglTodaySkip(isCheck_);
            });
            base.Find<Button>("Group_Board/Button_Close").AddEvent(new Action(this.OnClick_BtnClose));
            base.Find<Button>("Group_Board/Button_Notice").AddEvent(new Action(this.OnClick_BtnCancellation));
            base.Find<Button>("Group_Board/Button_Buy").AddEvent(new Action(this.OnClick_BtnShopBuy));
        }

        public override void Show()
        {
            // SetUp reads the type and group that Init stored, so Init has to run before Show for
            // the popup to fill.
            base.Show();
            base.SetSizeDeltaToOne();
            this.SetUp(false);
        }

        public override void Back()
        {
            // The system back key runs the same close logic as the close button, unless a close or
            // a purchase result has already set _isClosePopup.
            base.Back();
            if (!this._isClosePopup)
            {
                this.OnClick_BtnClose();
            }
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);
            // With no arguments the type and group stay as they were and the panel is not hidden.
            if (args_.IsNullOrEmpty<object>())
            {
                return;
            }
            this._curPopupPackageType = (ePopupPacakge)args_[0];
            if (this._curPopupPackageType == ePopupPacakge.TargetSale || this._curPopupPackageType == ePopupPacakge.Condition)
            {
                // A TargetSale or Condition popup without a second argument returns early, so it
                // is not hidden here and keeps any earlier group data.
                if (args_.Length <= 1)
                {
                    return;
                }
                cGroupShopData data = args_[1] as cGroupShopData;
                this._groupShopData.Apply(data);
            }
            // Hides the panel behind the waiting popup and disables back; only Picture_CDNLoad or
            // Picture_GameLoad turns it back on, so a SetUp that finds no data leaves it hidden.
            this.ActivePopupGoods(false);
        }

        private void SetUp(bool isShopBuyComplete_)
        {
            // Cleared so that Back can close this newly filled popup.
            this._isClosePopup = false;
            if (this._curPopupPackageType == ePopupPacakge.Package_1 || this._curPopupPackageType == ePopupPacakge.Package_2)
            {
                // For package popups the group is chosen here from DataManager; isShopBuyComplete_
                // is true only when ClosePopup calls after a purchase.
                if (!this.IsExtractData(isShopBuyComplete_))
                {
                    return;
                }
            }
            else if (this._curPopupPackageType == ePopupPacakge.TargetSale || this._curPopupPackageType == ePopupPacakge.Condition)
            {
                // TargetSale and Condition keep the group from Init and only need an item picked
                // from it.
                if (!this.IsExtractShopData())
                {
                    return;
                }
            }
            else
            {
                // Any other type fills nothing and leaves the view untouched.
                return;
            }
            this.SetTodaySkip();
            this.SetTitle();
            this.SetPrice();
            this.SetPicture();
            // Only Condition popups are kept out of the shown-popup record that AddShowPopupData
            // keeps per popup type.
            if (this._curPopupPackageType != ePopupPacakge.Condition)
            {
                MonoSingleton<DataManager, DontDestroyable>.inst.AddShowPopupData(this._curPopupPackageType, this._groupShopData);
            }
        }

        private bool IsExtractData(bool isShopBuyComplete_)
        {
            // The group must be found first, because IsExtractShopData reads _groupShopData.
            return this.IsExtractGroupShopData(isShopBuyComplete_) && this.IsExtractShopData();
        }

        /// <summary>
        /// Walks DataManager's group list in order and passes over groups for which
        /// IsEqualShowGroupPopupData returns true for this popup type. Before a purchase it takes
        /// the first remaining group whose type is Single, Queue or Daily. After a purchase it
        /// returns true at the first remaining group; if the bought item is the last of the queue,
        /// the current group is deleted and the first Daily group replaces it. Otherwise
        /// _groupShopData is kept, and IsExtractShopData moves to the next item: with ListShopSN
        /// [10, 11, 12] and 11 bought, item 12 is chosen.
        /// </summary>
        private bool IsExtractGroupShopData(bool isShopBuyComplete_)
        {
            for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList.Count; i++)
            {
                cGroupShopData cGroupShopData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList[i];
                if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsEqualShowGroupPopupData(this._curPopupPackageType, cGroupShopData))
                {
                    if (!isShopBuyComplete_)
                    {
                        if (cGroupShopData.PopupType == ePopupType.Single || cGroupShopData.PopupType == ePopupType.Queue || cGroupShopData.PopupType == ePopupType.Daily)
                        {
                            this._groupShopData.Apply(cGroupShopData);
                            return true;
                        }
                    }
                    else
                    {
                        // This compares _shopData, which at this point is still the item just
                        // bought.
                        if (this.CheckLastQueuePopup())
                        {
                            MonoSingleton<DataManager, DontDestroyable>.inst.DeleteGroupPopupData(this._groupShopData.UniqueId);
                            for (int j = 0; j < MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList.Count; j++)
                            {
                                cGroupShopData dailyGroupShopData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList[j];
                                if (dailyGroupShopData.PopupType == ePopupType.Daily)
                                {
                                    this._groupShopData.Apply(dailyGroupShopData);
                                    // Only a switch to a Daily group sets IsShowDailyPopup and
                                    // asks the lobby panel, if it exists, to recheck its shop
                                    // package state.
                                    MonoSingleton<DataManager, DontDestroyable>.inst.IsShowDailyPopup = true;
                                    if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
                                    {
                                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.CheckShopPackage();
                                    }
                                    return true;
                                }
                            }
                        }
                        // When the bought item is not the last one, the group stays the same, and
                        // the item step then moves on to the next item.
                        return true;
                    }
                }
            }
            // Reached when the list is empty or no group qualifies; SetUp then stops without
            // filling the view.
            return false;
        }

        private bool IsExtractShopData()
        {
            // Daily groups pick their item by how many days have passed, every other type by the
            // buy history.
            if (this._groupShopData.PopupType == ePopupType.Daily)
            {
                if (this.IsExtractDailyShopData())
                {
                    return true;
                }
            }
            else if (this.IsExtractEtcShopData())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the day difference from the UpdateDateTime of QueuePopupBuyInfoData to now as an
        /// index into ListShopSN. For example, with ListShopSN [a, b, c, d] and a two-day
        /// difference, item c is picked. Once the difference reaches the list's length, or the SN
        /// is missing from DicPopupShopList, nothing is picked.
        /// </summary>
        private bool IsExtractDailyShopData()
        {
            PopupBuyInfo popupBuyInfo = MonoSingleton<DataManager, DontDestroyable>.inst.QueuePopupBuyInfoData;
            int dayIndex = DateUtility.DateDiff(DateUtility.eDatePart.Day, popupBuyInfo.UpdateDateTime, DateTime.Now);
            if (dayIndex < this._groupShopData.ListShopSN.Count)
            {
                int key = this._groupShopData.ListShopSN[dayIndex];
                if (MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList.ContainsKey(key))
                {
                    this._shopData = MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList[key];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With a buy record for the group, this returns the listed item that follows the one whose
        /// UniqueId equals the record's GoodsGuid. SNs missing from DicPopupShopList are skipped in
        /// both roles. If the bought item is the last one present, or is not found, it returns
        /// false. With no buy record, only the first SN is tried.
        /// </summary>
        private bool IsExtractEtcShopData()
        {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupBuyList.ContainsKey(this._groupShopData.UniqueId))
            {
                bool isBoughtFound = false;
                for (int i = 0; i < this._groupShopData.ListShopSN.Count; i++)
                {
                    int key = this._groupShopData.ListShopSN[i];
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList.ContainsKey(key))
                    {
                        cShopData cShopData = MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList[key];
                        // The flag is set on the bought item, so the next present item in the loop
                        // is returned.
                        if (isBoughtFound)
                        {
                            this._shopData = cShopData;
                            return true;
                        }
                        PopupBuyInfo popupBuyInfo = MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupBuyList[this._groupShopData.UniqueId];
                        if (popupBuyInfo.GoodsGuid == cShopData.UniqueId)
                        {
                            isBoughtFound = true;
                        }
                    }
                }
            }
            else if (this._groupShopData.ListShopSN.Count > 0)
            {
                int firstKey = this._groupShopData.ListShopSN[0];
                if (MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList.ContainsKey(firstKey))
                {
                    this._shopData = MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList[firstKey];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the item on display is the shop entry of the group's last SN. An empty
        /// ListShopSN or a last SN missing from DicPopupShopList gives false.
        /// </summary>
        private bool CheckLastQueuePopup()
        {
            int index = this._groupShopData.ListShopSN.Count - 1;
            if (index >= 0)
            {
                int key = this._groupShopData.ListShopSN[index];
                if (MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList.ContainsKey(key))
                {
                    cShopData cShopData = MonoSingleton<DataManager, DontDestroyable>.inst.DicPopupShopList[key];
                    if (cShopData.UniqueId == this._shopData.UniqueId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SetTodaySkip()
        {
            // The stored flag is shown and then written back unchanged, so the group's entry
            // exists even before the user touches the toggle.
            this._uiView.tglTodaySkip.isOn = MonoSingleton<DataManager, DontDestroyable>.inst.LoadTodaySkipPopup(this._groupShopData.UniqueId);
            MonoSingleton<DataManager, DontDestroyable>.inst.SaveTodaySkipPopup(this._groupShopData.UniqueId, this._uiView.tglTodaySkip.isOn);
        }

        private void SetTitle()
        {
            this._uiView.txtTitle.text = this._groupShopData.Name;
        }

        private void SetPrice()
        {
            // The currency icon depends on the item's MoneyType, and the amount is formatted by
            // ToStringMoney.
            this._uiView.imgPrice.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ShopMoneyType(this._shopData.MoneyType);
            this._uiView.txtPrice.text = this._shopData.Price.ToStringMoney();
        }

        private void SetPicture()
        {
            // CDN images are downloaded in a coroutine, and all others are loaded from game assets
            // at once. Both paths end by revealing the panel.
            if (this._shopData.ResourceLoadType == eImageType.CDN)
            {
                base.StartCoroutine(this.Picture_CDNLoad());
            }
            else
            {
                this.Picture_GameLoad();
            }
        }

        private System.Collections.IEnumerator Picture_CDNLoad()
        {
            // Hides again, in case SetUp(true) refills a popup that is already visible.
            this.ActivePopupGoods(false);
            yield return base.StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.DownloadPopupPackageImage(this._shopData.Resource, delegate (WWW www_)
            {
                // A failed download hides only the picture; the panel below is still revealed with
                // its title and price.
                if (!string.IsNullOrEmpty(www_.error))
                {
                    this._uiView.imgPicture.gameObject.Hide();
                }
                else
                {
                    // The sprite covers the whole downloaded texture and pivots at its centre.
                    this._uiView.imgPicture.sprite = Sprite.Create(www_.texture, new Rect(0f, 0f, (float)www_.texture.width, (float)www_.texture.height), new Vector2(0.5f, 0.5f));
                    this._uiView.imgPicture.gameObject.Show();
                }
            }));
            this.ActivePopupGoods(true);
            yield break;
        }

        private void Picture_GameLoad()
        {
            this._uiView.imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ShopGoods(this._shopData.Resource);
            this._uiView.imgPicture.gameObject.Show();
            this.ActivePopupGoods(true);
        }

        /// <summary>
        /// Showing turns off the stage-result camera effect when that battle panel exists, removes
        /// the waiting popup and re-enables back. Hiding uses a zero scale, not deactivation, so
        /// the GameObject stays active and the coroutine from SetPicture can still run on it.
        /// </summary>
        private void ActivePopupGoods(bool isActive_)
        {
            if (isActive_)
            {
                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear))
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageResultClear.ShowCameraUIFX(false);
                }
                MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting(false);
                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                this._rectTransform.localScale = Vector3.one;
            }
            else
            {
                this._rectTransform.localScale = Vector3.zero;
                MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_Waiting(false);
                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
            }
        }

        /// <summary>
        /// Applies a limit only when the group's BuyLimit is above INFINITE_BUY_LIMIT_VALUE. The
        /// purchases made are counted as the entries in DicBuyLimitList under the group's UniqueId,
        /// where a missing entry counts as zero. With BuyLimit 3, two entries allow the purchase
        /// and three show the message popup and refuse it.
        /// </summary>
        private bool CheckBuyPacket(cShopData shopData_)
        {
            if (this._groupShopData.BuyLimit > Const.INFINITE_BUY_LIMIT_VALUE)
            {
                int buyCount = 0;
                if (MonoSingleton<DataManager, DontDestroyable>.inst.IsExistBuyLimit(eConstraintType.Group, this._groupShopData.UniqueId))
                {
                    buyCount = MonoSingleton<DataManager, DontDestroyable>.inst.DicBuyLimitList[this._groupShopData.UniqueId].Count;
                }
                if (buyCount >= this._groupShopData.BuyLimit)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x51F2), null, null, null);
                    return false;
                }
            }
            return true;
        }

        private void ClosePopup(bool isShopBuyComplete_)
        {
            if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
            {
                // The lobby's popup-package button is refreshed with the current group before any
                // branch runs.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.ActivePopupPackageBtn(this._groupShopData);
            }
            switch (this._curPopupPackageType)
            {
                case ePopupPacakge.Package_1:
                case ePopupPacakge.Package_2:
                    // Only a purchase in a Queue group continues the popup; a plain close, or a
                    // purchase in another group type, closes the shop popup.
                    if (isShopBuyComplete_ && this._groupShopData.PopupType == ePopupType.Queue)
                    {
                        if (this.CheckLastQueuePopup())
                        {
                            // Any Daily group anywhere in the list counts, including the current
                            // one.
                            bool hasDailyPopup = false;
                            for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList.Count; i++)
                            {
                                if (MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList[i].PopupType == ePopupType.Daily)
                                {
                                    hasDailyPopup = true;
                                }
                            }
                            // With the queue finished and no Daily group left to switch to, the
                            // group is deleted and the shop popup is closed instead of being
                            // refilled.
                            if (!hasDailyPopup)
                            {
                                MonoSingleton<DataManager, DontDestroyable>.inst.DeleteGroupPopupData(this._groupShopData.UniqueId);
                                MonoSingleton<GameManager, DontDestroyable>.inst.CloseShopPopup();
                                if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
                                {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.CheckShopPackage();
                                }
                                return;
                            }
                        }
                        // Refills the popup: IsExtractGroupShopData either keeps the group for its
                        // next item or switches to the Daily group.
                        this.SetUp(true);
                    }
                    else
                    {
                        MonoSingleton<GameManager, DontDestroyable>.inst.CloseShopPopup();
                    }
                    break;
                case ePopupPacakge.TargetSale:
                    MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
                    // The next target-sale popup is requested right after this one closes.
                    MonoSingleton<GameManager, DontDestroyable>.inst.ShowTargetSalePopup();
                    break;
                case ePopupPacakge.Condition:
                    MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
                    if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear))
                    {
                        // The camera effect that ActivePopupGoods turned off is restored, unless
                        // the battle chat panel exists and is active.
                        if (!(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.ChatMain) && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.gameObject.activeSelf))
                        {
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageResultClear.ShowCameraUIFX(true);
                        }
                    }
                    break;
            }
        }

        private void ShowShopBuy()
        {
            // Both message ids are read from the text table: the first is the confirm popup's
            // message, and the second goes with the confirm callback.
            string message = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x50A8);
            string message2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x50A9);
            MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowTwoButtonPopup(message, null, null, null, message2, delegate
            {
                // The Payment money type goes through the native in-app purchase; every other money
                // type is bought with a direct packet. Both report to the same result handler.
                if (this.CheckBuyPacket(this._shopData))
                {
                    if (this._shopData.MoneyType == eShopMoneyType.Payment)
                    {
                        MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Buy_InApp_Item(this._shopData, new NativeManager.InAppBuyEventDelegate(this.RecvPkt_GoodsBuy), this._groupShopData);
                    }
                    else
                    {
                        this.SendPkt_GoodsBuy();
                    }
                }
            });
        }

        #endregion

        #region UI_Event

        private void OnClick_BtnClose()
        {
            // Marked first so that Back does not run a second close for this popup.
            this._isClosePopup = true;
            this.ClosePopup(false);
        }

        private void OnClick_BtnCancellation()
        {
            // Opens the address text held under that message id in the table.
            Application.OpenURL(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x69));
        }

        private void OnClick_BtnShopBuy()
        {
            // For a Payment item, CheckGuestPayment may take over and call ShowShopBuy later. A false
            // result stops this path so the confirm popup does not open twice.
            if (this._shopData.MoneyType == eShopMoneyType.Payment && !MonoSingleton<GameManager, DontDestroyable>.inst.CheckGuestPayment(new Action(this.ShowShopBuy)))
            {
                return;
            }
            this.ShowShopBuy();
        }

        /// <summary>
        /// Writes every toggle change under the current group's UniqueId; SetTodaySkip reads the
        /// same key the next time the popup is filled.
        /// </summary>
        private void OnValueChanged_TglTodaySkip(bool isCheck_)
        {
            MonoSingleton<DataManager, DontDestroyable>.inst.SaveTodaySkipPopup(this._groupShopData.UniqueId, isCheck_);
        }

        #endregion

        #region Packet

        /// <summary>
        /// The packet names the group and the goods by SN and sends the goods' UpdateSequence. Its
        /// result goes to RecvPkt_GoodsBuy, the same handler as the in-app purchase callback.
        /// </summary>
        private void SendPkt_GoodsBuy()
        {
            PKTCustomGoodsBuy pKTCustomGoodsBuy = new PKTCustomGoodsBuy();
            pKTCustomGoodsBuy.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTCustomGoodsBuy.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pKTCustomGoodsBuy.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            pKTCustomGoodsBuy.CustomGroupSN = this._groupShopData.SN;
            pKTCustomGoodsBuy.CustomGoodsSN = this._shopData.SN;
            pKTCustomGoodsBuy.CustomGoodsUpdateSequence = this._shopData.UpdateSequence;
            pKTCustomGoodsBuy.MarketType = DataType.eMarketType.GoogleStore;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTCustomGoodsBuy, new Action<IPacket>(this.RecvPkt_GoodsBuy));
        }

        private void RecvPkt_GoodsBuy(IPacket pkt_)
        {
            // A null result changes nothing; the popup stays open as it was.
            if (pkt_ == null)
            {
                return;
            }
            PKTCustomGoodsBuyResult pKTCustomGoodsBuyResult = (PKTCustomGoodsBuyResult)pkt_;
            switch (pKTCustomGoodsBuyResult.ResultCode)
            {
                case PKTCustomGoodsBuyResult.eResultCode.SUCCEED:
                    {
                        if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
                        {
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
                        }
                        MonoSingleton<DataManager, DontDestroyable>.inst.UpdateShopBuffData(pKTCustomGoodsBuyResult.GoodsFuncDataList);
                        if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
                        {
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetShopBuff();
                        }
                        // The buy-limit record is stamped with the local time before it is stored.
                        pKTCustomGoodsBuyResult.BuyLimitData.UpdateDateTime = DateTime.Now;
                        MonoSingleton<DataManager, DontDestroyable>.inst.AddBuyLimitData(pKTCustomGoodsBuyResult.BuyLimitData);
                        MonoSingleton<DataManager, DontDestroyable>.inst.AddPopupBuyData(pKTCustomGoodsBuyResult.PopupBuyInfo);
                        // Only buying the group's last item stores this buy record through
                        // SetQueuePopupBuyInfoData.
                        if (this.CheckLastQueuePopup())
                        {
                            MonoSingleton<DataManager, DontDestroyable>.inst.SetQueuePopupBuyInfoData(pKTCustomGoodsBuyResult.PopupBuyInfo);
                        }
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(pKTCustomGoodsBuyResult.PropertyData.Gold);
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(pKTCustomGoodsBuyResult.PropertyData.Cash);
                        // The guild point is updated only for items paid with ContributePoint; the
                        // other balances in PropertyData are always updated.
                        if (this._shopData.MoneyType == eShopMoneyType.ContributePoint)
                        {
                            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(pKTCustomGoodsBuyResult.PropertyData.GuildContributePoint);
                        }
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateFriendShipPoint(pKTCustomGoodsBuyResult.PropertyData.FriendshipPoint);
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateArenaPoint(pKTCustomGoodsBuyResult.PropertyData.ArenaPoint);
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateStagePower(pKTCustomGoodsBuyResult.PropertyData.StagePowerDataList);
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(pKTCustomGoodsBuyResult.UpdateMissionDataList);
                        // Set before the result popup so that Back cannot close this popup while
                        // the result is shown; ClosePopup(true) then runs when the result popup is
                        // confirmed.
                        this._isClosePopup = true;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(this._shopData.Name + MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(0x51DA), null, null, delegate
                        {
                            this.ClosePopup(true);
                        });
                        break;
                    }
                case PKTCustomGoodsBuyResult.eResultCode.NOT_GUILD_MEMBER:
                case PKTCustomGoodsBuyResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
                    // Both guild errors clear the local guild data before showing the result code.
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton<PKTCustomGoodsBuyResult.eResultCode>(pKTCustomGoodsBuyResult, pKTCustomGoodsBuyResult.ResultCode, null, null, null);
                    break;
                case PKTCustomGoodsBuyResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTCustomGoodsBuyResult, pKTCustomGoodsBuyResult.ResultCode, null, null, delegate
                    {
                        // After the error is confirmed, the shop's sync state is checked with the
                        // server.
                        this.SendPkt_ShopSynCheck();
                    });
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTCustomGoodsBuyResult, pKTCustomGoodsBuyResult.ResultCode, null, null, null);
                    break;
            }
        }

        private void SendPkt_ShopSynCheck()
        {
            PKTCustomShopSynCheck pKTCustomShopSynCheck = new PKTCustomShopSynCheck();
            pKTCustomShopSynCheck.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTCustomShopSynCheck.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTCustomShopSynCheck, new Action<IPacket>(this.RecvPkt_ShopSynCheck));
        }

        private void RecvPkt_ShopSynCheck(IPacket pkt_)
        {
            PKTCustomShopSynCheckResult pKTCustomShopSynCheckResult = (PKTCustomShopSynCheckResult)pkt_;
            PKTCustomShopSynCheckResult.eResultCode resultCode = pKTCustomShopSynCheckResult.ResultCode;
            if (resultCode != PKTCustomShopSynCheckResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTCustomShopSynCheckResult, pKTCustomShopSynCheckResult.ResultCode, null, null, null);
            }
            else
            {
                // This check runs before the new LastSyncDateTime is stored, so it sees the value
                // held before this response.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.IsCheckShopOpenPacket(pKTCustomShopSynCheckResult.LastSyncDateTime))
                {
                    this.SendPkt_ShopOpen();
                }
                MonoSingleton<DataManager, DontDestroyable>.inst.SetShopLastSyncDateTime(pKTCustomShopSynCheckResult.LastSyncDateTime);
            }
        }

        private void SendPkt_ShopOpen()
        {
            PKTCustomShopOpen pKTCustomShopOpen = new PKTCustomShopOpen();
            pKTCustomShopOpen.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pKTCustomShopOpen.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pKTCustomShopOpen.ShopOpenType = eShopOpenType.PopupPackage;
            pKTCustomShopOpen.MarketType = DataType.eMarketType.GoogleStore;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pKTCustomShopOpen, new Action<IPacket>(this.RecvPkt_ShopOpen));
        }

        private void RecvPkt_ShopOpen(IPacket pkt_)
        {
            // No null check is made here, unlike RecvPkt_GoodsBuy.
            PKTCustomShopOpenResult pKTCustomShopOpenResult = (PKTCustomShopOpenResult)pkt_;
            switch (pKTCustomShopOpenResult.ResultCode)
            {
                case PKTCustomShopOpenResult.eResultCode.SUCCEED:
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.VIPGrade = pKTCustomShopOpenResult.MyVIPGrade;
                        // Replaces the popup shop, group and target-sale lists, so the items
                        // picked earlier are looked up again on reopen.
                        MonoSingleton<DataManager, DontDestroyable>.inst.InitPopupShopList(pKTCustomShopOpenResult.GoodsList);
                        MonoSingleton<DataManager, DontDestroyable>.inst.InitGroupPopupList(pKTCustomShopOpenResult.GroupList);
                        MonoSingleton<DataManager, DontDestroyable>.inst.InitTargetSalePopupList(pKTCustomShopOpenResult.SaleTargetList, pKTCustomShopOpenResult.GroupList);
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetShopLastSyncDateTime(pKTCustomShopOpenResult.LastSyncDateTime);
                        this._shopOpenCount = 0;
                        // The popup is closed here by the canvas, not by ClosePopup, so the flag
                        // is set first to keep Back from running the close logic too.
                        this._isClosePopup = true;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ClosePopup();
                        switch (this._curPopupPackageType)
                        {
                            case ePopupPacakge.Package_1:
                            case ePopupPacakge.Package_2:
                                {
                                    // The popup type's integer value serves as the index into the
                                    // reloaded group list; if the list is shorter, no popup is
                                    // reopened.
                                    int groupIndex = (int)this._curPopupPackageType;
                                    if (MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList.Count > groupIndex)
                                    {
                                        cGroupShopData gropData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList[groupIndex];
                                        MonoSingleton<GameManager, DontDestroyable>.inst.ShowShopPopup(gropData.PopupType, this._curPopupPackageType, null);
                                    }
                                    break;
                                }
                            case ePopupPacakge.TargetSale:
                                // Steps the index back by one, but never below
                                // TARGET_SALE_POPUP_START_INDEX, before ShowTargetSalePopup is
                                // called.
                                MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx--;
                                if (MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx < Const.TARGET_SALE_POPUP_START_INDEX)
                                {
                                    MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx = Const.TARGET_SALE_POPUP_START_INDEX;
                                }
                                MonoSingleton<GameManager, DontDestroyable>.inst.ShowTargetSalePopup();
                                break;
                        }
                        break;
                    }
                case PKTCustomShopOpenResult.eResultCode.CANNOT_LOAD_CUSTOM_SHOP_LIST:
                    // Retries until the count reaches CHECK_SHOP_OPEN_PACKET_COUNT. If that
                    // constant were 3, the first request and two retries would be sent, and the
                    // third failure would show the error.
                    this._shopOpenCount++;
                    if (this._shopOpenCount < GameBaseDefine.CHECK_SHOP_OPEN_PACKET_COUNT)
                    {
                        this.SendPkt_ShopOpen();
                    }
                    else
                    {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTCustomShopOpenResult, pKTCustomShopOpenResult.ResultCode, null, null, null);
                    }
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pKTCustomShopOpenResult, pKTCustomShopOpenResult.ResultCode, null, null, null);
                    break;
            }
        }

        #endregion
    }
}
