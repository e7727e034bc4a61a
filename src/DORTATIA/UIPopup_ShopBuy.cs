/*
 * Shows a purchase confirmation popup for one shop entry, checks locally whether the purchase may
 * go ahead, sends the buy request and applies the server's reply to shared game state. Init
 * receives the shop data and a re-buy flag and fills in the icon, title and price. The confirm
 * button runs CheckBuyPacket, then takes either the native in-app purchase path or
 * SendPkt_GoodsBuy, and both paths end in RecvPkt_GoodsBuy. _shopData and _price are written by
 * Init and read by the confirm and reply handlers, so those handlers depend on Init having
 * accepted valid arguments. When the server reports that synchronization is needed, a sync-check
 * request can lead to shop-open requests, which are retried up to a limit counted in
 * _shopOpenCount.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Base;
using Packet.Define;
using Packet.DataType;

namespace DORTATIA {
    /// <summary>
    /// Follows the UIControl lifecycle: Awake caches the view references once, Init refills them
    /// each time the popup opens, and Show resizes the popup.
    /// </summary>
    public class UIPopup_ShopBuy : UIControl {

        /// <summary>
        /// Item icon and title text, looked up under Panel_Popup in Awake.
        /// </summary>
        struct sShopView {
            public Image ImgIcon;
            public Text TxtTitle;
        }
        /// <summary>
        /// Currency icon and price text, both looked up under the Group_Cost child.
        /// </summary>
        struct sPriceView {
            public Image ImgIcon;
            public Text TxtValue;
        }

        private cShopData _shopData = null;
        private sShopView _shopView = new sShopView();
        private sPriceView _priceView = new sPriceView();

        /// <summary>
        /// Counts consecutive CANNOT_LOAD_CUSTOM_SHOP_LIST replies; it is reset to 0 on a
        /// successful shop open and compared with CHECK_SHOP_OPEN_PACKET_COUNT to stop retrying.
        /// </summary>
        private int _shopOpenCount = 0;

        /// <summary>
        /// Price after any gacha discount, set in SetPrice; CheckBuyPacket compares this value, not
        /// the raw table price, with the player's balance.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// Second Init argument; when true, the confirm handler closes one more lobby popup after
        /// closing this one.
        /// </summary>
        private bool _isAgainBuy;

        protected override void Awake() {
            base.Awake();

            // The child paths below are relative to Panel_Popup, so renaming panels in the prefab
            // breaks these lookups.
            Transform trfPopupPanel = Find("Panel_Popup");

            _shopView.ImgIcon = trfPopupPanel.Find<Image>("Image_ShopItem");
            _shopView.TxtTitle = trfPopupPanel.Find<Text>("Text_Title");
            _priceView.ImgIcon = trfPopupPanel.Find<Image>("Group_Cost/Image_Icon");
            _priceView.TxtValue = trfPopupPanel.Find<Text>("Group_Cost/Text");

            // Handlers are attached in Awake, so opening the popup again through Init does not
            // register them a second time.
            trfPopupPanel.Find<Button>("Button_Cancel").AddEvent(() => OnClick_BtnCancel());
            trfPopupPanel.Find<Button>("Button_Confirm").AddEvent(() => OnClick_BtnBuy());

        }

        /// <summary>
        /// The views are filled only when SetData accepts the arguments; if it rejects them, they
        /// keep whatever they last showed.
        /// </summary>
        public override void Init(params object[] args_) {
            base.Init(args_);

            if (SetData(args_)) {
                SetIcon();
                SetTitle();
                SetPrice();
            }
        }

        public override void Show() {
            base.Show();

            SetSizeDeltaToOne();
        }

        /// <summary>
        /// Expects args_[0] to be a cShopData and args_[1] a bool; with fewer than two arguments it
        /// returns false and leaves both fields unchanged. The casts are direct, so an argument of
        /// the wrong type throws. A null shop data returns false after _isAgainBuy has already been
        /// assigned.
        /// </summary>
        private bool SetData(params object[] args_) {
            if (args_.IsNullOrEmpty() == false && 1 < args_.Length) {
                _shopData = (cShopData)args_[0];
                _isAgainBuy = (bool)args_[1];

                if (_shopData == null) {
                    return false;
                }

                return true;
            }

            return false;
        }

        private void SetIcon() {
            _shopView.ImgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ShopGoods(_shopData.Resource);
        }
        private void SetTitle() {
            _shopView.TxtTitle.text = _shopData.Name;
        }
        private void SetPrice() {
            // The currency icon follows MoneyType in every branch, including Cash.
            _priceView.ImgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_ShopMoneyType(_shopData.MoneyType);

            // Cash prices never receive the buff; every other money type, Payment included, can be
            // discounted.
            if (_shopData.MoneyType == eShopMoneyType.Cash) {
                _price = _shopData.Price;
                _priceView.TxtValue.text = _price.ToStringMoney();
            } else {
                // The discount applies only while the gacha buff type is GachaDiscount and its
                // expiry is later than the local clock's DateTime.Now.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.GachaShopBuffData.BuffType == eShopBuff.GachaDiscount && MonoSingleton<DataManager, DontDestroyable>.inst.GachaShopBuffData.ExpireDateTime > System.DateTime.Now) {
                    // Example: Price 1000 gives 1000 × 0.9 = 900. The multiplication goes through
                    // float and double before converting back to decimal.
                    _price = (decimal)((float)_shopData.Price * 0.9);
                    _priceView.TxtValue.text = _price.ToStringMoney();
                } else {
                    _price = _shopData.Price;
                    _priceView.TxtValue.text = _price.ToStringMoney();
                }
            }
        }

        /// <summary>
        /// Returns true when the purchase may be sent; on every false path it first shows a
        /// one-button message. It checks the monthly buy limit first, then the balance for the
        /// chosen currency.
        /// </summary>
        private bool CheckBuyPacket() {
            //생산형 아이템(에픽던전티켓)은 구매 제한수 체크
            if(_shopData.BuyLimitType == eBuyLimitType.Months && _shopData.BuyLimit > 0) {
                //구매 제한수가 0보다 크면 -> 뽑기 제한수가 존재
                if(MonoSingleton<DataManager, DontDestroyable>.inst.DicBuyLimitList.ContainsKey(_shopData.UniqueId)) {
                    // Purchases already recorded for this item's UniqueId; an item with no entry
                    // in the dictionary skips this check and counts as never bought.
                    int count = MonoSingleton<DataManager, DontDestroyable>.inst.DicBuyLimitList[_shopData.UniqueId].Count;
                    // Example: with BuyLimit 3, a count of 3 blocks the purchase and a count of 2
                    // allows it.
                    if(count >= _shopData.BuyLimit) {
                        //구매 제한수가 도달함
                        MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20978));
                        return false;
                    }
                }
            }

            // Money types without a case, Payment among them, fall through to true with no balance
            // check.
            switch (_shopData.MoneyType) {
                case eShopMoneyType.Cash: {
                    // An equal balance passes, so a price of 500 with exactly 500 cash is allowed.
                    if (_price > MonoSingleton<DataManager, DontDestroyable>.inst.CurCash) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20719));
                        return false;
                    }
                } break;

                case eShopMoneyType.Gold: {
                    if (_price > MonoSingleton<DataManager, DontDestroyable>.inst.CurGold) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20720));
                        return false;
                    }
                } break;

                case eShopMoneyType.FriendshipPoint: {
                    if (_price > MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20721));
                        return false;
                    }
                } break;

                case eShopMoneyType.ContributePoint: {
                    if (_price > MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20722));
                        return false;
                    }
                } break;
            }

            return true;
        }
        //==========================================================
        // Event
        //==========================================================
        private void OnClick_BtnCancel() {
            // Closes the top popup on the lobby canvas without sending anything.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }
        /// <summary>
        /// Payment goods go through the native plugin with RecvPkt_GoodsBuy as its result callback;
        /// all other goods send the buy packet directly.
        /// </summary>
        private void OnClick_BtnBuy() {
            if(CheckBuyPacket()) {                
                if(_shopData.MoneyType == eShopMoneyType.Payment) {
                    /*콜링쇼크 때문에 IAP처리시 아이템 소비처리(팝업 닫기)가 된후 Send함*/
                    MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Buy_InApp_Item(_shopData, RecvPkt_GoodsBuy, null);
                }
                else {
                    SendPkt_GoodsBuy();
                }
            }

            // Runs whether or not the checks passed, and before any reply arrives; the reply
            // handler still reads _shopData from this instance.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            if (_isAgainBuy) {
                // Re-buy mode closes a second popup from the lobby canvas as well.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            }
        }

        
        //==========================================================
        // 상점 구매
        //==========================================================
        private void SendPkt_GoodsBuy() {
            // Builds the buy request from the session identity held in DataManager plus the goods
            // serial and UpdateSequence cached in _shopData; the reply goes to RecvPkt_GoodsBuy.
            var pkt = new PKTCustomGoodsBuy();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.CharacterSN = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
            pkt.CustomGroupSN = 0;
            pkt.CustomGoodsSN = _shopData.SN;
            pkt.CustomGoodsUpdateSequence = _shopData.UpdateSequence;
            pkt.MarketType = eMarketType.GoogleStore;
            
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_GoodsBuy);
        }
        /// <summary>
        /// Handles buy replies from both the network path and the in-app path. A null packet
        /// returns at once with no UI change.
        /// </summary>
        private void RecvPkt_GoodsBuy(IPacket pkt_) {
            if (pkt_ == null) {
                return;
            }

            var recvPkt = (PKTCustomGoodsBuyResult)pkt_;

            // Every non-success code first shows the condition popup whose id is stored in
            // DataManager; the switch below then shows the message for that specific code.
            if (recvPkt.ResultCode != PKTCustomGoodsBuyResult.eResultCode.SUCCEED) {
                MonoSingleton<GameManager, DontDestroyable>.inst.ShowConditionPopup(MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId);
            }

            switch (recvPkt.ResultCode) {
                case PKTCustomGoodsBuyResult.eResultCode.SUCCEED: {
                    // A Special category purchase sets the Mail badge, but only when the TopMenu
                    // panel exists.
                    if(_shopData.Category == eShopCategory.Special && MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu)) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
                    }
                    // Records the purchase and merges the server's buff, buy-limit and popup-buy
                    // data; the buy-limit data feeds the count that CheckBuyPacket reads next
                    // time.
                    MonoSingleton<DataManager, DontDestroyable>.inst.LatelyBuyShopSN = _shopData.SN;
                    MonoSingleton<DataManager, DontDestroyable>.inst.UpdateShopBuffData(recvPkt.GoodsFuncDataList);
                    MonoSingleton<DataManager, DontDestroyable>.inst.AddBuyLimitData(recvPkt.BuyLimitData);
                    MonoSingleton<DataManager, DontDestroyable>.inst.AddPopupBuyData(recvPkt.PopupBuyInfo);
                    
                    //갱신
                    //골드
                    int increaseGold = MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(recvPkt.PropertyData.Gold);
                    // UpdateGold returns the change in gold, and only a positive gain plays the
                    // top-menu effect; for example, paying 300 gold with no refund gives a change
                    // of at most 0, so nothing plays.
                    if(0 < increaseGold) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Gold, increaseGold);
                    }

                    //원화
                    int increaseCash = MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(recvPkt.PropertyData.Cash);
                    // The same gain-only rule applies to cash.
                    if(0 < increaseCash) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Cash, increaseCash);
                    }

                    //스테이지 파워 날개수
                    int increaseStagePower = MonoSingleton<GameManager, DontDestroyable>.inst.UpdateStagePower(recvPkt.PropertyData.StagePowerDataList);
                    // The same gain-only rule applies to stage power, which is computed from the
                    // list of stage power data.
                    if(0 < increaseStagePower) {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.StagePower, increaseStagePower);
                    }

                    //아레나 포인트
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateArenaPoint(recvPkt.PropertyData.ArenaPoint);

                    //길드 포인트
                    if(_shopData.MoneyType == eShopMoneyType.ContributePoint) {
                        // Guild contribute points are updated only when they were the currency
                        // used; arena and friendship points are updated on every success.
                        MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGuildPoint(recvPkt.PropertyData.GuildContributePoint);
                    }

                    //우정 포인트
                    MonoSingleton<GameManager, DontDestroyable>.inst.UpdateFriendShipPoint(recvPkt.PropertyData.FriendshipPoint);

                    //미션
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recvPkt.UpdateMissionDataList);

                    //스킬스토리지
                    bool isUpdateSkillStorage = false;
                    // Slots whose SkillStorageSlotId is -1 or lower are skipped; each remaining
                    // slot updates storage and posts a shop chat link carrying the skill index and
                    // the goods name.
                    for(int i = 0; i < recvPkt.SkillStorageSlotDataList.Count; i++) {
                        if(-1 < recvPkt.SkillStorageSlotDataList[i].SkillStorageSlotId) {
                            isUpdateSkillStorage = true;

                            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateSkillStorage(recvPkt.SkillStorageSlotDataList[i]);
                            MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Shop, eChatInfo.Skill, recvPkt.SkillStorageSlotDataList[i].SkillData.SkillIndex, _shopData.Name);
                        }
                    }

                    // Skill storage is re-sorted only when at least one slot was applied and the
                    // previous panel is one of the four listed.
                    if (isUpdateSkillStorage) {
                        if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.SkillMain 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.ItemMain 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterTalent 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterCostume) {
                            MonoSingleton<DataManager, DontDestroyable>.inst.SortSkillStorageData();
                        }
                    }

                    //아이템스토리지
                    bool isUpdateItemStorage = false;
                    // Item slots are handled the same way as the skill slots above, using
                    // ItemStorageSlotId and ItemIndex.
                    for (int i = 0; i < recvPkt.ItemStorageSlotDataList.Count; i++) {
                        if(-1 < recvPkt.ItemStorageSlotDataList[i].ItemStorageSlotId) {
                            isUpdateItemStorage = true;

                            MonoSingleton<GameManager, DontDestroyable>.inst.UpdateItemStorage(recvPkt.ItemStorageSlotDataList[i]);
                            MonoSingleton<DataManager, DontDestroyable>.inst.SetLinkMsg(eChatSystemMsg.Shop, eChatInfo.Item, recvPkt.ItemStorageSlotDataList[i].ItemData.ItemIndex, _shopData.Name);
                        }
                    }

                    if (isUpdateItemStorage) {
                        if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.SkillMain 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.ItemMain 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterTalent 
                            || MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PrevPanelType == eUIPanelType.CharacterCostume) {
                            // Item storage is re-sorted under the same two conditions as skill
                            // storage.
                            MonoSingleton<DataManager, DontDestroyable>.inst.SortItemStorageData();
                        }
                    }
                    

                    //뽑기
                    switch (_shopData.GamblePlayType) {
                        // The result popup receives the whole slot list, including entries the
                        // loops above skipped; an empty list opens no popup.
                        case eGamblePlayType.SkillOne: {
                                if (0 < recvPkt.SkillStorageSlotDataList.Count) {
                                     MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleSkillOne, recvPkt.SkillStorageSlotDataList, _shopData);
                                }
                            } break;

                        case eGamblePlayType.SkillEleven: {
                                if (0 < recvPkt.SkillStorageSlotDataList.Count) {
                                    // A non-empty condition popup id is stored, so a later failed
                                    // buy shows it through ShowConditionPopup.
                                    if (recvPkt.ActiveConditionPopup != System.Guid.Empty) {
                                        MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = recvPkt.ActiveConditionPopup;
                                    }
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleSkillEleven, recvPkt.SkillStorageSlotDataList, _shopData);
                                }
                            }break;
                        case eGamblePlayType.ItemOne: {
                                if (0 < recvPkt.ItemStorageSlotDataList.Count) {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleItemOne, recvPkt.ItemStorageSlotDataList, _shopData);
                                }
                            }break;

                        case eGamblePlayType.ItemEleven: {
                                if (0 < recvPkt.ItemStorageSlotDataList.Count) {
                                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GambleItemEleven, recvPkt.ItemStorageSlotDataList, _shopData);
                                }
                            }break;

                        // Goods without a gamble play type get a single text message instead of a
                        // result popup.
                        default: {
                                string strMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20629);
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(strMsg);
                            }break;
                    }
                    
                    // After every success, whatever the gamble type, the shop list is refreshed in
                    // the category currently shown.
                    eShopCategory category = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.CurCategory;
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.RefreshShopList(category);
                } break;

            // Buy-limit and sale-period errors refresh the shop list only after the player presses
            // the popup's button.
            case PKTCustomGoodsBuyResult.eResultCode.BUY_LIMIT:
            case PKTCustomGoodsBuyResult.eResultCode.ERROR_SALES_PERIOD: {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode, actOnClickBtn_: () => {
                        eShopCategory category = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.CurCategory;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.RefreshShopList(category);
                    });
                }break;
            case PKTCustomGoodsBuyResult.eResultCode.NOT_GUILD_MEMBER:
            case PKTCustomGoodsBuyResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA: {
                    // Clears the cached guild data, with false as its argument, and then shows the
                    // error through UIManager instead of the lobby canvas.
                    MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(recvPkt, recvPkt.ResultCode);
                    }break;

                // Pressing the button starts the sync-check request, which may in turn reload the
                // whole shop list.
                case PKTCustomGoodsBuyResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED: {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode, actOnClickBtn_: () => {
                            SendPkt_ShopSynCheck();
                        });
                    } break;
                // Balance errors reported by the server, even after the local checks passed,
                // refresh the list on button press so prices and balances shown match the server
                // again.
                case PKTCustomGoodsBuyResult.eResultCode.CASH_IS_NOT_ENOUGH:
                case PKTCustomGoodsBuyResult.eResultCode.GOLD_IS_NOT_ENOUGH:
                case PKTCustomGoodsBuyResult.eResultCode.FRIENDSHIPOINT_IS_NOT_ENOUGH:
                case PKTCustomGoodsBuyResult.eResultCode.CONTRIBUTEPOINT_IS_NOT_ENOUGH: {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode, actOnClickBtn_: () => {
                            eShopCategory category = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.CurCategory;
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.RefreshShopList(category);
                        });
                    }break;


                default: {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                } break;
            }
        }


        //==========================================================
        // 상점 종류 동기화 확인
        //==========================================================
        private void SendPkt_ShopSynCheck() {
            // The sync check carries only the account serial and auth key.
            var pkt = new PKTCustomShopSynCheck();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_ShopSynCheck);
        }
        private void RecvPkt_ShopSynCheck(IPacket pkt_) {
            var recvPkt = (PKTCustomShopSynCheckResult)pkt_;

            // On success, IsCheckShopOpenPacket decides from the server's LastSyncDateTime whether
            // to request the full shop list; otherwise the cached list is only redrawn.
            switch (recvPkt.ResultCode) {
                case PKTCustomShopSynCheckResult.eResultCode.SUCCEED: {
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.IsCheckShopOpenPacket(recvPkt.LastSyncDateTime)) {
                        SendPkt_ShopOpen();
                    } else {
                        var category = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.CurCategory;
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.RefreshShopList(category);
                    }
                    // The new sync time is stored after that decision, so IsCheckShopOpenPacket
                    // sees the value stored before this reply.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetShopLastSyncDateTime(recvPkt.LastSyncDateTime);
                } break;

                default: {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                } break;
            }
        }


        //==========================================================
        // 리뉴얼된 상점 정보 보내기
        //==========================================================
        private void SendPkt_ShopOpen() {
            // Requests the goods shop list; a successful reply replaces the shop data cached in
            // DataManager.
            var pkt = new PKTCustomShopOpen();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.ShopOpenType = eShopOpenType.GoodsShop;
            pkt.MarketType = eMarketType.GoogleStore;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_ShopOpen);
        }
        private void RecvPkt_ShopOpen(IPacket pkt_) {
            var recvPkt = (PKTCustomShopOpenResult)pkt_;

            switch (recvPkt.ResultCode) {
                case PKTCustomShopOpenResult.eResultCode.SUCCEED: {
                    // Replaces the VIP grade, shop list and sync time, then redraws the current
                    // category; resetting the counter gives later failures the full retry budget
                    // again.
                    MonoSingleton<DataManager, DontDestroyable>.inst.VIPGrade = recvPkt.MyVIPGrade;
                    MonoSingleton<DataManager, DontDestroyable>.inst.InitShopList(recvPkt.GoodsList);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetShopLastSyncDateTime(recvPkt.LastSyncDateTime);

                    eShopCategory category = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.CurCategory;
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelShopMain.RefreshShopList(category);

                    _shopOpenCount = 0;
                } break;

                case PKTCustomShopOpenResult.eResultCode.CANNOT_LOAD_CUSTOM_SHOP_LIST: {
                    // Example: if CHECK_SHOP_OPEN_PACKET_COUNT were 3, the first and second
                    // failures resend the request and the third shows the error popup.
                    _shopOpenCount++;
                    if (_shopOpenCount < GameBaseDefine.CHECK_SHOP_OPEN_PACKET_COUNT) {
                        SendPkt_ShopOpen();
                    } else {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                    }
                } break;

                default: {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                } break;
            }
        }
    }
}
