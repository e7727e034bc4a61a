/*
 * Offers one storage extension step. On each Show, it reads the table row keyed by the current
 * maximum storage count and displays the current and extended capacity, the price and the currency
 * icon. Buy checks the player's gold or cash against that price and sends an extension packet. On
 * success, it shows a message, applies the server's gold and cash, raises the maximum by the row's
 * added count and refreshes the item count view. Because the row is keyed by the maximum, each
 * successful extension makes the next Show use the row for the new maximum.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.DataType;
using Packet.Base;
using System.Text;

namespace DORTATIA
{
    public class UIPopup_ItemStorageExtend : UIControl
    {
        private Text _txtCurCount = null;
        private Text _txtExtendCount = null;
        private Text _txtExtendPrice = null;
        private Image _imgMoney = null;

        /// <summary>
        /// Price type and amount are captured from the table row in UpdateItemCount and checked in
        /// OnClick_BtnBuy.
        /// </summary>
        private ePriceType _priceType;
        private int _needPrice = 0;

        /// <summary>
        /// The number of slots one extension adds; it is used both for the preview and for raising
        /// the maximum after success.
        /// </summary>
        private int _addStorageExtendCount = 0;


        protected override void Awake()
        {
            base.Awake();

            Transform root = transform;

            root.Find("Panel_Popup/Button_Cancel").GetComponent<Button>().onClick.AddListener(OnClick_BtnCancel);
            root.Find("Panel_Popup/Button_Enter").GetComponent<Button>().onClick.AddListener(OnClick_BtnBuy);

            _txtCurCount = root.Find("Panel_Popup/Text_BeforeValue").GetComponent<Text>();
            _txtExtendCount = root.Find("Panel_Popup/Text_AfterValue").GetComponent<Text>();
            _txtExtendPrice = root.Find("Panel_Popup/Text_GoldValue").GetComponent<Text>();
            _imgMoney = root.Find("Panel_Popup/Image_Gold").GetComponent<Image>();
        }


        public override void Show()
        {
            base.Show();

            // 사이즈 초기화.
            _rectTransform.sizeDelta = Vector2.zero;

            // Refreshed on every Show, so the values follow the maximum after earlier extensions.
            UpdateItemCount();
        }


        private void UpdateItemCount()
        {
            int maxItemHaveCount = DataManager.inst.MaxItemStorageCount;
            ItemStorageCountData itemStorageCountData = TableManager.inst.GetItemStorageCountData(maxItemHaveCount);

            // With no row for the current maximum, the labels and the stored price keep their
            // previous values.
            if (itemStorageCountData == null)
                return;

            _addStorageExtendCount = itemStorageCountData.AddStorage;

            _txtCurCount.text = maxItemHaveCount.ToString();
            // Example: a maximum of 100 with AddStorage 20 shows 100 before and 120 after.
            _txtExtendCount.text = (maxItemHaveCount + _addStorageExtendCount).ToString();
            _txtExtendPrice.text = Extension.ToStringMoney(itemStorageCountData.PriceValue);
            _imgMoney.sprite = AssetManager.inst.LoadIcon_PriceType(itemStorageCountData.PriceType);

            _priceType = itemStorageCountData.PriceType;
            _needPrice = itemStorageCountData.PriceValue;
        }


        #region Event Func
        public void OnClick_BtnCancel()
        {
            UIManager.inst.CanvasLobby.ClosePopup();
        }

        public void OnClick_BtnBuy()
        {
            // Taps are ignored while any packet is in flight.
            if (NetworkManager.inst.IsSendingPacket)
                return;

            if (_priceType == ePriceType.Gold)
            {
                // CheckMoney receives ClosePopup as its callback, and the packet is sent only when
                // CheckMoney returns true; price types other than Gold and Cash send nothing.
                if (UIManager.inst.CheckMoney(eMoneyType.Gold, _needPrice, UIManager.inst.ClosePopup))
                    SendPkt_ItemStorageSlotCountExtend();
            }

            else if (_priceType == ePriceType.Cash)
            {
                if (UIManager.inst.CheckMoney(eMoneyType.Cash, _needPrice, UIManager.inst.ClosePopup))
                    SendPkt_ItemStorageSlotCountExtend();
            }
        }
        #endregion


        #region PKT
        /// <summary>
        /// 아이템 저장소 확장 패킷.
        /// </summary>
        private void SendPkt_ItemStorageSlotCountExtend()
        {
            PKTItemStorageSlotCountExtend pktSend = new PKTItemStorageSlotCountExtend();
            pktSend.AccountSN = DataManager.inst.AccountSN;
            pktSend.AuthKey = DataManager.inst.AuthKey;

            NetworkManager.inst.SendPacket(pktSend, RecvPkt_ItemStorageSlotCountExtend);
        }

        /// <summary>
        /// 아이템 저장소 확장 패킷 (수신).
        /// </summary>
        private void RecvPkt_ItemStorageSlotCountExtend(IPacket pkt_)
        {
            PKTItemStorageSlotCountExtendResult pktRecv = pkt_ as PKTItemStorageSlotCountExtendResult;

            switch (pktRecv.ResultCode)
            {
                case PKTItemStorageSlotCountExtendResult.eResultCode.SUCCEED:
                    UIManager.inst.CanvasLobby.ClosePopup();

                    StringBuilder sb = new StringBuilder();
                    // The message is the base text, a space, the added count and then the suffix
                    // text.
                    sb.Append(TableManager.inst.GetTxtMessage(20115));
                    sb.Append(" ");
                    sb.Append(_addStorageExtendCount.ToString());
                    sb.Append(TableManager.inst.GetTxtMessage(20621));

                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(sb.ToString(),
                        TableManager.inst.GetTxtMessage(20039), TableManager.inst.GetTxtMessage(12069), null);

                    // Gold and total cash come from the server's money data instead of being
                    // subtracted locally.
                    GameManager.inst.UpdateGold(pktRecv.MoneyData.Gold);
                    GameManager.inst.UpdateCash(pktRecv.MoneyData.GetTotalCash());

                    // Uses the count captured at Show, not a value from the packet; with 100 and
                    // 20, the maximum becomes 120.
                    DataManager.inst.MaxItemStorageCount += _addStorageExtendCount;
                    UIManager.inst.CanvasLobby.PanelItemMain.UpdateItemEntityCountView();

                    break;

                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    break;
            }
        }
        #endregion
    }
}
