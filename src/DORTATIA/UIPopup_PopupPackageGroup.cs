/*
 * Shows a shop popup for one group of up to three goods, taken either from a popup-package group
 * held by DataManager or from a target-sale group passed in by the caller. Init picks the source
 * by popup type and refills _groupShopData. It then sets the skip toggle, title, remaining
 * purchase count and goods slots, and records the group as shown. A buy button stores the goods in
 * _buyShopData, asks for confirmation, checks the limit and balance, then uses native in-app
 * payment or a buy packet; both report to RecvPkt_GoodsBuy. A sync-required result chains a sync
 * check and possibly a shop open request, which rebuilds the shop lists and asks GameManager to
 * show the popup again.
 */
using System;
using System.Collections.Generic;
using Packet;
using DataType = Packet.DataType;
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 그룹 팝업
    /// </summary>
    public class UIPopup_PopupPackageGroup : UIControl
    {
        //============================================================
        // 변수
        //============================================================
        /// <summary>
        /// 한팝업에서 보여질 수 있는 최대 상품 데이터 수
        /// </summary>
        private static readonly int MAX_SHOP_DATA = 3;

        private Text _txtTitle;                     // 타이틀
        private Text _txtBuyCount;                  // 구매 횟수
        private Toggle _tglTodaySkip;               // 금일 하루 스킵
        private sUIShop[] _arrUIShop;               // 상품 UI 배열
        /// <summary>
        /// Set by OnClick_BtnBuy before the confirmation popup, then read by the confirm callback,
        /// SendPkt_GoodsBuy and RecvPkt_GoodsBuy, so it must keep the chosen goods until the buy
        /// result arrives.
        /// </summary>
        private cShopData _buyShopData;             // 구매 상품 데이터
        /// <summary>
        /// Created once and refilled through Apply on each Init; this same instance is passed to
        /// DataManager, the lobby button and the in-app payment call.
        /// </summary>
        private cGroupShopData _groupShopData = new cGroupShopData();   // 그룹 상품 데이터

        /// <summary>
        /// Reset to 0 in SetBuyCount and replaced by the stored buy-limit count when one exists;
        /// CheckBuyPacket compares it with the group's BuyLimit.
        /// </summary>
        private int _curBuyCount;                   // 현재 구매 횟수
        /// <summary>
        /// Counts shop open responses that failed to load the list; it is reset to 0 only when a
        /// shop open succeeds.
        /// </summary>
        private int _shopOpenCount;                 // 상점 열기 카운트
        /// <summary>
        /// False after Show and true once the close path or a successful shop open has run; Back
        /// reads it so the close logic does not run twice.
        /// </summary>
        private bool _isClosePopup;                 // 팝업 닫음 여부

        /// <summary>
        /// Set from the first Init argument; for Package_1 and Package_2 its integer value also
        /// serves as the index into ListGroupPopupList.
        /// </summary>
        private ePopupPacakge _curPopupPackageType;   // 현재 팝업이 팝업 패키지 타입인지 확인
        //============================================================
        // 전처리
        //============================================================
        /// <summary>
        /// 팝업창 생성시 최초 호출되는 함수
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _txtTitle = this.Find<Text>("Panel_ShopList/Text_Title");
            _txtBuyCount = this.Find<Text>("Panel_ShopList/Text_CountValue");
            _tglTodaySkip = this.Find<Toggle>("Panel_ShopList/Toggle_CheakBox");
            // Every toggle change is saved at once under the group's UniqueId through
            // OnValueChanged_TglTodaySkip.
            _tglTodaySkip.AddEvent((bool isCheck_) => 
            { 
                OnValueChanged_TglTodaySkip(isCheck_); 
            });
            this.Find<Button>("Panel_ShopList/Button_Cancle").AddEvent(OnClick_BtnCancellation);
            this.Find<Button>("Panel_ShopList/Button_Close").AddEvent(OnClick_BtnClose);

            // One entry per slot; slot objects are looked up under the paths UI_Entry_Slot_1 to
            // UI_Entry_Slot_3, so the prefab must hold that many slots.
            _arrUIShop = new sUIShop[MAX_SHOP_DATA];
            for(int i = 0; i < _arrUIShop.Length; ++i)
            {
                // 패스 생성 및 패스 구분
                string findStr = "Panel_ShopList/Mask_List/Scroll_List/UI_Entry_Slot_" + (i + 1).ToString();
                Transform trUIShop = this.Find(findStr);
                // sUIShop is a struct, so the fields are written through the array index;
                // assigning to a local copy would leave the array element unchanged.
                _arrUIShop[i].imgPicture = trUIShop.Find<Image>("Image_Icon");
                _arrUIShop[i].txtName = trUIShop.Find<Text>("Text_ShopTitle");
                _arrUIShop[i].txtDes = trUIShop.Find<Text>("Text_ShopDes");
                _arrUIShop[i].txtPrice = trUIShop.Find<Text>("Button_ReceiveReward/Text");
                _arrUIShop[i].imgPrice = trUIShop.Find<Image>("Button_ReceiveReward/Image_IconRewardGoods");
                _arrUIShop[i].btnBuy = trUIShop.Find<Button>("Button_ReceiveReward");
            }
        }

        public override void Show()
        {
            base.Show();

            // Clearing the flag on every Show lets Back run the close path again after the popup
            // has been shown a second time.
            SetSizeDeltaToOne();
            _isClosePopup = false;
        }

        /// <summary>
        /// 뒤로가기
        /// </summary>
        public override void Back()
        {
            base.Back();

            // Back only runs the close path when no close has happened yet, so the lobby button
            // and popup manager calls are not repeated.
            if(!_isClosePopup)
                OnClick_BtnClose();
        }
        //============================================================
        // Public 함수
        //============================================================
        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // With no arguments nothing is filled and the slots keep whatever they showed before.
            if(args_.IsNullOrEmpty())
                return;

            // The first argument is unboxed to int and then cast, so callers pass the popup type
            // as an integer value.
            _curPopupPackageType = (ePopupPacakge)(int)args_[0];

            // Package types read their group from DataManager by index; TargetSale needs the group
            // as the second argument; any other type returns before any UI is set.
            if(_curPopupPackageType == ePopupPacakge.Package_1 || _curPopupPackageType == ePopupPacakge.Package_2)
            {
                if(!SetData())
                    return;
            }
            else if(_curPopupPackageType == ePopupPacakge.TargetSale)
            {
                if(args_.Length > 1)
                {
                    cGroupShopData groupShopData = args_[1] as cGroupShopData;
                    _groupShopData.Apply(groupShopData);
                }
                else
                    return;
            }
            else
                return;
            
            // Each of these setters reads _groupShopData, so they must run after it has been
            // filled above.
            SetTodaySkip();
            SetTitle();
            SetBuyCount();
            SetShopList();

            // 연결된 그룹상품 목록데이터 중복 표시 방지
            MonoSingleton<DataManager>.inst.AddShowPopupData(_curPopupPackageType, _groupShopData);
        }

        /// <summary>
        /// 데이터 설정
        /// </summary>
        private bool SetData()
        {
            // The popup type's integer value is the list index; for example a value of 1 reads
            // ListGroupPopupList[1], and any value at or past the list count makes Init stop.
            int idx = (int)_curPopupPackageType;
            if(idx < 0)
                return false;

            if(idx < MonoSingleton<DataManager>.inst.ListGroupPopupList.Count)
            {
                cGroupShopData groupShopData = MonoSingleton<DataManager>.inst.ListGroupPopupList[idx];
                // An entry whose PopupType is not Group leaves _groupShopData as it was, yet the
                // method still returns true and Init goes on with that older content.
                if(groupShopData.PopupType == ePopupType.Group)
                {
                    _groupShopData.Apply(groupShopData);
                }
            }
            else
                return false;
            
            return true;
        }

        /// <summary>
        /// 금일 스킵 설정
        /// </summary>
        private void SetTodaySkip()
        {
            // The stored skip flag is loaded into the toggle and the loaded value is written
            // straight back under the same UniqueId.
            _tglTodaySkip.isOn = MonoSingleton<DataManager>.inst.LoadTodaySkipPopup(_groupShopData.UniqueId);
            MonoSingleton<DataManager>.inst.SaveTodaySkipPopup(_groupShopData.UniqueId, _tglTodaySkip.isOn);   // 뉴보유팝업팩 데이터 저장
        }

        /// <summary>
        /// 타이틀 설정
        /// </summary>
        private void SetTitle()
        {
            _txtTitle.text = _groupShopData.Name;
        }

        /// <summary>
        /// 구매 횟수 설정
        /// </summary>
        private void SetBuyCount()
        {
            // The count starts at 0, so a group with no buy-limit record shows its full BuyLimit
            // as remaining.
            _curBuyCount = 0;

            if(MonoSingleton<DataManager>.inst.IsExistBuyLimit(eConstraintType.Group, _groupShopData.UniqueId))
            {
                // The dictionary indexer is reached only after IsExistBuyLimit has confirmed the
                // record for this group.
                cBuyLimitData data = MonoSingleton<DataManager>.inst.DicBuyLimitList[_groupShopData.UniqueId];
                
                // 컨테이너 유효성 체크
                if(data == null)
                {
                    // A null record shows zero remaining and leaves _curBuyCount at 0.
                    _txtBuyCount.text = "00" + MonoSingleton<TableManager>.inst.GetTxtMessage(20878);
                    return;
                }   
                
                _curBuyCount = data.Count;
            }

            // Remaining purchases are the limit minus the count: BuyLimit 5 with 2 bought gives 3,
            // shown as "03" plus the table suffix; a count above the limit is clamped so the text
            // reads "00".
            int limitCount = _groupShopData.BuyLimit - _curBuyCount;
            if(limitCount < 0)
                limitCount = 0;

            _txtBuyCount.text = limitCount.ToString("00") + MonoSingleton<TableManager>.inst.GetTxtMessage(20878);
        }

        /// <summary>
        /// 상품 리스트 설정
        /// </summary>
        private void SetShopList()
        {
            // 컨테이너 유효성 체크
            List<int> shopSNs = _groupShopData.ListShopSN;
            // Without a goods list no slot is touched and no buy handler is set.
            if(shopSNs == null)
                return;

            var tempList = new List<cShopData>();
            // Only the first three serial numbers are looked up; any unknown or null entry returns
            // at once, and since slots are filled only after this loop, none of them is updated.
            for (int i = 0; i < shopSNs.Count; ++i)
            {
                if (i >= MAX_SHOP_DATA)
                    break;

                int shopSN = shopSNs[i];
                if (MonoSingleton<DataManager>.inst.DicPopupShopList.ContainsKey(shopSN))
                {
                    cShopData data = MonoSingleton<DataManager>.inst.DicPopupShopList[shopSN];
                    if (data == null)
                        return;

                    tempList.Add(data);
                }
                else
                    return;
            }

            // Slots follow SortIdx ascending rather than list order: SortIdx values 3, 1, 2 fill
            // slots one to three with 1, 2, 3. List.Sort is not stable, so equal SortIdx values
            // may swap.
            tempList.Sort((cShopData a, cShopData b) => {
                return a.SortIdx.CompareTo(b.SortIdx);
            });

            // When fewer than three goods are found, the remaining slots keep their earlier
            // content and buy handlers.
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (i >= MAX_SHOP_DATA)
                    break;

                SetShopIcon(i, tempList[i]);
                SetShopName(i, tempList[i]);
                SetShopDes(i, tempList[i]);
                SetShopPrice(i, tempList[i]);

                // The local copy gives each lambda its own goods; capturing tempList[i] would read
                // i after the loop has ended, where it equals the list count.
                cShopData ShopData = tempList[i];
                _arrUIShop[i].btnBuy.SetEvent(() => { OnClick_BtnBuy(ShopData); });
            }
        }

        /// <summary>
        /// 상품 아이콘 설정
        /// </summary>
        private void SetShopIcon(int idx_, cShopData shopData_)
        {
            // The sprite is loaded from the goods' Resource value through AssetManager.
            _arrUIShop[idx_].imgPicture.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_ShopGoods(shopData_.Resource);
        }

        /// <summary>
        /// 상품 이름 설정
        /// </summary>
        private void SetShopName(int idx_, cShopData shopData_)
        {
            _arrUIShop[idx_].txtName.text = shopData_.Name;
        }

        /// <summary>
        /// 상품 설명 설정
        /// </summary>
        private void SetShopDes(int idx_, cShopData shopData_)
        {
            _arrUIShop[idx_].txtDes.text = shopData_.ShopDes;
        }

        /// <summary>
        /// 상품 가격 설정
        /// </summary>
        private void SetShopPrice(int idx_, cShopData shopData_)
        {
            // The currency icon comes from MoneyType and the price text from the ToStringMoney
            // extension.
            _arrUIShop[idx_].imgPrice.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_ShopMoneyType(shopData_.MoneyType);
            _arrUIShop[idx_].txtPrice.text = shopData_.Price.ToStringMoney();
        }

        /// <summary>
        /// 상품 구매 체크
        /// </summary>
        /// <param name="shopData_"></param>
        private bool CheckBuyPacket(cShopData shopData_)
        {
            // The cap applies only when BuyLimit is above Const.INFINITE_BUY_LIMIT_VALUE; with
            // BuyLimit 3 and 3 bought, the message is shown and the purchase stops.
            if(_groupShopData.BuyLimit > Const.INFINITE_BUY_LIMIT_VALUE && _curBuyCount >= _groupShopData.BuyLimit)
            {
                // 더이상 상품을 구매할 수 없습니다
                MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20978));
                return false;
            }

            // A price equal to the balance passes; money types without a case here, Payment among
            // them, are not checked against a balance.
            switch(shopData_.MoneyType)
            {
                case eShopMoneyType.Cash:
                    if(shopData_.Price > MonoSingleton<DataManager>.inst.CurCash)
                    {
                        // 캐시가 충분하지 않습니다
                        MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20719));
                        return false;
                    }
                    break;

                case eShopMoneyType.Gold:
                    if (shopData_.Price > MonoSingleton<DataManager>.inst.CurGold)
                    {
                        // 골드가 충분하지 않습니다
                        MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20720));
                        return false; ;
                    }
                    break;

                case eShopMoneyType.FriendshipPoint:
                    if (shopData_.Price > MonoSingleton<DataManager>.inst.CurFriendShipPoint)
                    {
                        // 우정의 포인트가 충분하지 않습니다
                        MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20721));
                        return false;
                    }
                    break;

                case eShopMoneyType.ContributePoint:
                    if (shopData_.Price > MonoSingleton<DataManager>.inst.CurGuildContributePoint)
                    {
                        // 길드 기여도가 충분하지 않습니다
                        MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20722));
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// 상품 구매
        /// </summary>
        private void ShowShopBuy()
        {
            // 해당 상품을 구매하시겠습니까?
            string bodyText = MonoSingleton<TableManager>.inst.GetTxtMessage(20648);
            // 구매하기
            string rightButtonText = MonoSingleton<TableManager>.inst.GetTxtMessage(20649);
            // The purchase steps run only in the right-button callback; the earlier arguments are
            // passed as null.
            MonoSingleton<UIManager>.inst.CurCanvas.ShowTwoButtonPopup(bodyText, null, null, null, rightButtonText,
            () => {
                // The checks run when the user confirms, reading _buyShopData as OnClick_BtnBuy
                // stored it.
                if (CheckBuyPacket(_buyShopData))
                {
                    // Real-money items go through native in-app payment, which reports back to the
                    // same result handler; every other currency is bought with a direct packet.
                    if (_buyShopData.MoneyType == eShopMoneyType.Payment)
                        MonoSingleton<NativeManager>.inst.plugin.Buy_InApp_Item(_buyShopData, RecvPkt_GoodsBuy, _groupShopData);
                    else
                        SendPkt_GoodsBuy();
                }
            });
        }

        //============================================================
        // Private 함수
        //============================================================
        /// <summary>
        /// 버튼 - 구매
        /// </summary>
        private void OnClick_BtnBuy(cShopData shopData_)
        {
            // Stored before any popup so the confirmation callback and later packet handlers work
            // on this goods item.
            _buyShopData = shopData_;

            // 결제가능여부 체크 우선으로 하도록 수정 요청
            if (_buyShopData.MoneyType == eShopMoneyType.Payment)
            {
                // ShowShopBuy is handed to CheckGuestPayment as a callback; when the check returns
                // false this method stops and does not open the confirmation itself.
                if (!MonoSingleton<GameManager>.inst.CheckGuestPayment(ShowShopBuy))
                    return;
            }

            ShowShopBuy();
        }

        /// <summary>
        /// 버튼 - 구매 철회
        /// </summary>
        private void OnClick_BtnCancellation()
        {
            // Opens an external page whose address is read from the message table.
            Application.OpenURL(MonoSingleton<TableManager>.inst.GetTxtMessage(105));
        }

        /// <summary>
        /// 버튼 - 닫기(X)
        /// </summary>
        private void OnClick_BtnClose()
        {
            // 로비 메인 표시 
            if(MonoSingleton<UIManager>.inst.IsExistPanel(eUIPanelType.LobbyMain))
                MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.ActivePopupPackageBtn(_groupShopData);

            // Set after the lobby button update and before the type-specific close, so Back does
            // not run this path again.
            _isClosePopup = true;

            // 팝업이 팝업 패키지 타입이면 추후 바로 팝업을 스킵을 하지 않은 경우만 팝업을 연다
            switch (_curPopupPackageType)
            {
                // Package types are closed through GameManager; TargetSale closes the current
                // popup and then asks GameManager for the target sale popup; other types only set
                // the flag.
                case ePopupPacakge.Package_1:
                case ePopupPacakge.Package_2:
                    MonoSingleton<GameManager>.inst.CloseShopPopup();
                    break;
                case ePopupPacakge.TargetSale:
                    MonoSingleton<UIManager>.inst.ClosePopup();
                    MonoSingleton<GameManager>.inst.ShowTargetSalePopup();
                    break;
            }
        }

        /// <summary>
        /// 버튼 - 금일 하루 스킵
        /// </summary>
        private void OnValueChanged_TglTodaySkip(bool isCheck_)
        {
            // Saved under the current group's UniqueId, so it applies to whichever group Init last
            // loaded.
            MonoSingleton<DataManager>.inst.SaveTodaySkipPopup(_groupShopData.UniqueId, isCheck_);
        }

        /// <summary>
        /// Sends the account, group and goods identifiers together with the goods' UpdateSequence;
        /// the market type is always GoogleStore, and the reply is handled by RecvPkt_GoodsBuy.
        /// </summary>
        private void SendPkt_GoodsBuy()
        {
            // 전송
            var pktToSend = new PKTCustomGoodsBuy();
            pktToSend.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pktToSend.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            pktToSend.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
            pktToSend.CustomGroupSN = _groupShopData.SN;
            pktToSend.CustomGoodsSN = _buyShopData.SN;
            pktToSend.CustomGoodsUpdateSequence = _buyShopData.UpdateSequence;
            pktToSend.MarketType = DataType.eMarketType.GoogleStore;

            MonoSingleton<NetworkManager>.inst.SendPacket(pktToSend, RecvPkt_GoodsBuy);
        }

        private void RecvPkt_GoodsBuy(Packet.Base.IPacket pkt_)
        {
            // A null response is ignored, leaving the popup as it is.
            if (pkt_ == null)
                return;

            // A direct cast, so a response of any other packet type throws InvalidCastException.
            PKTCustomGoodsBuyResult recvPacket = (PKTCustomGoodsBuyResult)pkt_;

            switch (recvPacket.ResultCode)
            {
                // On success the mail badge is set, shop buffs are refreshed and stored buy data
                // is updated before SetBuyCount, so the shown remaining count already includes
                // this purchase.
                case PKTCustomGoodsBuyResult.eResultCode.SUCCEED:  // 성공
                    if (MonoSingleton<UIManager>.inst.IsExistPanel(eUIPanelType.TopMenu))
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);

                    MonoSingleton<DataManager>.inst.UpdateShopBuffData(recvPacket.GoodsFuncDataList);

                    if (MonoSingleton<UIManager>.inst.IsExistPanel(eUIPanelType.LobbyMain))
                        MonoSingleton<UIManager>.inst.CanvasLobby.PanelLobbyMain.SetShopBuff();

                    // 사용자 구매 정보 업데이트
                    MonoSingleton<DataManager>.inst.AddBuyLimitData(recvPacket.BuyLimitData);
                    // 사용자 팝업 구매 정보 업데이트
                    MonoSingleton<DataManager>.inst.AddPopupBuyData(recvPacket.PopupBuyInfo);
                    SetBuyCount();

                    MonoSingleton<GameManager>.inst.UpdateGold(recvPacket.PropertyData.Gold);
                    MonoSingleton<GameManager>.inst.UpdateCash(recvPacket.PropertyData.Cash);
                    // Guild contribute points are updated only for goods priced in them, while the
                    // other balances are updated after every purchase.
                    if (_buyShopData.MoneyType == eShopMoneyType.ContributePoint)
                        MonoSingleton<GameManager>.inst.UpdateGuildPoint(recvPacket.PropertyData.GuildContributePoint);
                    MonoSingleton<GameManager>.inst.UpdateFriendShipPoint(recvPacket.PropertyData.FriendshipPoint);
                    MonoSingleton<GameManager>.inst.UpdateArenaPoint(recvPacket.PropertyData.ArenaPoint);
                    MonoSingleton<GameManager>.inst.UpdateStagePower(recvPacket.PropertyData.StagePowerDataList);
                    MonoSingleton<DataManager>.inst.SetMissionData(recvPacket.UpdateMissionDataList);
                    // Closing the success message runs the normal close path.
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(_buyShopData.Name + MonoSingleton<TableManager>.inst.GetTxtMessage(20954), null, null, () =>
                    {
                        OnClick_BtnClose();
                    });
                    break;
                // Both guild-related failures clear stored guild data before showing the error
                // popup.
                case PKTCustomGoodsBuyResult.eResultCode.NOT_GUILD_MEMBER:                          // 길드원이 아니다
                case PKTCustomGoodsBuyResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:    // 무기상점 DB갱신처리 실패
                    MonoSingleton<DataManager>.inst.GuildDataClear(false);
                    MonoSingleton<UIManager>.inst.ShowPopup_OneButton<PKTCustomGoodsBuyResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
                // Confirming this popup starts the shop sync check.
                case PKTCustomGoodsBuyResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED:   // 시점 불일치로 인해 동기화가 필요함
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTCustomGoodsBuyResult.eResultCode>(recvPacket, recvPacket.ResultCode,
                        null, null, () => { SendPkt_ShopSynCheck(); });
                    break;
                default:
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTCustomGoodsBuyResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// 상점 동기화검사
        /// </summary>
        private void SendPkt_ShopSynCheck()
        {
            // 요청 전송
            var pktToSend = new PKTCustomShopSynCheck();
            pktToSend.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pktToSend.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

            MonoSingleton<NetworkManager>.inst.SendPacket(pktToSend, RecvPkt_ShopSynCheck);
        }

        /// <summary>
        /// 상점 동기화검사
        /// </summary>
        private void RecvPkt_ShopSynCheck(Packet.Base.IPacket pkt_)
        {
            // This handler has no null check, and the direct cast throws for any other packet
            // type.
            PKTCustomShopSynCheckResult recvPacket = (PKTCustomShopSynCheckResult)pkt_;
            PKTCustomShopSynCheckResult.eResultCode resultCode = recvPacket.ResultCode;
            switch (resultCode)
            {
                case PKTCustomShopSynCheckResult.eResultCode.SUCCEED: // 성공
                    // IsCheckShopOpenPacket sees the new sync time before SetShopLastSyncDateTime
                    // stores it, so the order of these calls matters; on success the time is
                    // stored either way.
                    if (MonoSingleton<DataManager>.inst.IsCheckShopOpenPacket(recvPacket.LastSyncDateTime))    // 현재 시간과 동기화 시간을 비교
                        SendPkt_ShopOpen();

                    // 상점 동기화가 확인되었기 때문에 기존 저장되어있는 시간으로 갱신
                    MonoSingleton<DataManager>.inst.SetShopLastSyncDateTime(recvPacket.LastSyncDateTime);
                    break;
                default:
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTCustomShopSynCheckResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// 상점 열기
        /// </summary>
        private void SendPkt_ShopOpen()
        {
            // 전송
            var pktToSend = new PKTCustomShopOpen();
            pktToSend.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
            pktToSend.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
            // Asks for the popup-package shop lists; the reply goes to RecvPkt_ShopOpen.
            pktToSend.ShopOpenType = eShopOpenType.PopupPackage;
            pktToSend.MarketType = DataType.eMarketType.GoogleStore;

            MonoSingleton<NetworkManager>.inst.SendPacket(pktToSend, RecvPkt_ShopOpen);
        }

        /// <summary>
        /// 상점 열기
        /// </summary>
        /// <param name="pkt_"></param>
        private void RecvPkt_ShopOpen(Packet.Base.IPacket pkt_)
        {
            PKTCustomShopOpenResult recvPacket = (PKTCustomShopOpenResult)pkt_;

            switch (recvPacket.ResultCode)
            {
                case PKTCustomShopOpenResult.eResultCode.SUCCEED: // 성공
                    // Goods, package groups, target-sale groups and sync time are all rebuilt from
                    // this one response.
                    MonoSingleton<DataManager>.inst.VIPGrade = recvPacket.MyVIPGrade;

                    MonoSingleton<DataManager>.inst.InitPopupShopList(recvPacket.GoodsList);

                    // 팝업패키지 목록
                    MonoSingleton<DataManager>.inst.InitGroupPopupList(recvPacket.GroupList);

                    // 특가타겟세일 목록
                    MonoSingleton<DataManager>.inst.InitTargetSalePopupList(recvPacket.SaleTargetList, recvPacket.GroupList);

                    // 상점 동기화 시간 갱신
                    MonoSingleton<DataManager>.inst.SetShopLastSyncDateTime(recvPacket.LastSyncDateTime);

                    // The retry counter is reset and the popup is marked closed before it is
                    // closed, so a later Back does not run the close path.
                    _shopOpenCount = 0;
                    _isClosePopup = true;

                    // 리스트 UI 갱신
                    MonoSingleton<UIManager>.inst.CurCanvas.ClosePopup();

                    // Package types re-read the group at the same index from the rebuilt list; if
                    // the list is now shorter than that index, no popup is shown.
                    switch(_curPopupPackageType)
                    {
                        case ePopupPacakge.Package_1:
                        case ePopupPacakge.Package_2:
                            {
                                int idx = (int)_curPopupPackageType;
                                if(MonoSingleton<DataManager>.inst.ListGroupPopupList.Count > idx)
                                {
                                    cGroupShopData groupShopData = MonoSingleton<DataManager>.inst.ListGroupPopupList[idx];
                                    MonoSingleton<GameManager>.inst.ShowShopPopup(groupShopData.PopupType, _curPopupPackageType);
                                }
                            }
                            break;
                        case ePopupPacakge.TargetSale:
                            {
                                // The index steps back by one but never below
                                // TARGET_SALE_POPUP_START_INDEX: at the start index it drops by
                                // one and is clamped back, then ShowTargetSalePopup is called.
                                MonoSingleton<DataManager>.inst.TargetSalePopupIdx--;
                                if(MonoSingleton<DataManager>.inst.TargetSalePopupIdx < Const.TARGET_SALE_POPUP_START_INDEX)
                                    MonoSingleton<DataManager>.inst.TargetSalePopupIdx = Const.TARGET_SALE_POPUP_START_INDEX;

                                MonoSingleton<GameManager>.inst.ShowTargetSalePopup();
                            }
                            break;
                    }
                    break;
                case PKTCustomShopOpenResult.eResultCode.CANNOT_LOAD_CUSTOM_SHOP_LIST: // 그룹, 상품 리스트를 가져오지 못했다
                    // The request is resent while the counter stays below the limit: with a limit
                    // of 3, the first two failures resend and the third shows the error popup.
                    _shopOpenCount++;
                    if (_shopOpenCount < GameBaseDefine.CHECK_SHOP_OPEN_PACKET_COUNT)
                        SendPkt_ShopOpen();
                    else
                        MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTCustomShopOpenResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
                default:
                    MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup<PKTCustomShopOpenResult.eResultCode>(recvPacket, recvPacket.ResultCode);
                    break;
            }
        }
        //============================================================
        // sUIShop
        //    ㄴ 하나의 상품의 UI 묶음 구조체
        //============================================================

        private struct sUIShop
        {
            /// <summary>
            /// Filled once in Awake from one slot's children; the SetShop methods write to these
            /// fields through _arrUIShop[idx_].
            /// </summary>
            public Image imgPicture;    // 상품 이미지
            public Text txtName;        // 상품 이름
            public Text txtDes;         // 상품 설명
            public Text txtPrice;       // 가격
            public Image imgPrice;      // 가격에 해당하는 이미지
            public Button btnBuy;       // 구매 버튼
        }
    }
}
