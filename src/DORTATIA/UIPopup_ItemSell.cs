/*
 * Confirms the sale of one item stack. Init takes a popup type and the item, then shows the item
 * and its total sell price. The sell button sends a sell packet only when the type is Sell. On
 * success, the item is removed locally by its storage slot, the popup closes, the lobby steps back
 * one panel, the item task resets and gold is updated with a top-menu effect; any other result
 * code opens a one-button error popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
    public class UIPopup_ItemSell : UIControl
    {
        private Text _txtTitle = null;
        private Text _txtPrice = null;
        private Text _txtDesc = null;
        private Text _txtNoBtn = null;
        private Text _txtYesBtn = null;
        private UIEntry_ItemEntity _entryItemItem = null;

        private eItemConfirmPopup _curPopupType;
        private cItemData _curItemData = null;


        protected override void Awake()
        {
            base.Awake();

            _txtTitle = Find("Panel_Popup/Text_PanelName").GetComponent<Text>();
            _txtPrice = Find("Panel_Popup/Text_GoldValue").GetComponent<Text>();
            _txtDesc = Find("Panel_Popup/Text_Body").GetComponent<Text>();
            _txtNoBtn = Find("Panel_Popup/Button_Cancel/Text").GetComponent<Text>();
            _txtYesBtn = Find("Panel_Popup/Button_Sell/Text").GetComponent<Text>();
            _entryItemItem = Find("Panel_Popup/Item_ItemTarget").GetComponent<UIEntry_ItemEntity>();

            // NO.
            Button noBtn = Find("Panel_Popup/Button_Cancel").GetComponent<Button>();
            noBtn.onClick.AddListener(OnClick_BtnCancel);

            // YES.
            Button yesBtn = Find("Panel_Popup/Button_Sell").GetComponent<Button>();
            yesBtn.onClick.AddListener(OnClick_BtnConfirm);
        }


        public override void Init(params object[] args_)
        {
            base.Init(args_);

            _curPopupType = (eItemConfirmPopup)args_[0];
            _curItemData = (cItemData)args_[1];

            _entryItemItem.Setup(_curItemData);
            _entryItemItem.DisableButton();

            // The total price is the unit Sell_Price times the stack Count, so 5 items at 120 show
            // 600.
            _txtPrice.text = Extension.ToStringMoney(_curItemData.ItemInfoData.Sell_Price * _curItemData.Count);
        }


        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }


        #region Event Func
        public void OnClick_BtnCancel()
        {
            UIManager.inst.CanvasLobby.ClosePopup();
        }


        public void OnClick_BtnConfirm()
        {
            // For any other popup type, the button does nothing.
            if (_curPopupType == eItemConfirmPopup.Sell)
                SendPkt_ItemSell();
        }
        #endregion


        #region PKT
        /// <summary>
        /// 아이템 판매 패킷.
        /// </summary>
        private void SendPkt_ItemSell()
        {
            PKTItemSell pktSend = new PKTItemSell();
            pktSend.AccountSN = DataManager.inst.AccountSN;
            pktSend.AuthKey = DataManager.inst.AuthKey;
            // The packet takes a list of slot ids, but this popup sends only the one item's slot.
            pktSend.ItemStorageSlotIdList = new List<int>();
            pktSend.ItemStorageSlotIdList.Add(_curItemData.StorageSlotId);

            NetworkManager.inst.SendPacket(pktSend, RecvPkt_ItemSell);
        }

        /// <summary>
        /// 아이템 판매 패킷 (수신).
        /// </summary>
        private void RecvPkt_ItemSell(Packet.Base.IPacket pkt_)
        {
            PKTItemSellResult pktRecv = pkt_ as PKTItemSellResult;

            switch (pktRecv.ResultCode)
            {
                case PKTItemSellResult.eResultCode.SUCCEED:
                    // The item is removed by the same slot id that was sent.
                    GameManager.inst.RemoveItemEntity(_curItemData.StorageSlotId, 0);

                    UIManager.inst.CanvasLobby.ClosePopup();
                    UIManager.inst.CanvasLobby.BackwardPanel();
                    UIManager.inst.CanvasLobby.PanelItemMain.ResetItemTask();

                    // UpdateGold returns a count, and the top menu uses that count for its gold
                    // effect.
                    int goldRemoveCount = GameManager.inst.UpdateGold(pktRecv.Gold);
                    UIManager.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Gold, goldRemoveCount);
                    break;

                default:
                    UIManager.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
                    break;
            }
        }
        #endregion
    }
}
