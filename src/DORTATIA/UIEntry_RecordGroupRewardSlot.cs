/*
 * Shows one reward inside a group reward row and lets the player claim it. Setup stores the reward
 * entry and sets its icon and count text. It then enables the button only while the data manager's
 * reward points reach the entry's trade cost. A click sends a group-type receive request carrying
 * the entry's index. A successful reply refreshes mail, group reward data, the popup's point
 * display and every slot's button; any other result code is shown in a one-button popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DORTATIA
{
	public class UIEntry_RecordGroupRewardSlot : UIControl
	{
		Image		_imgReward			= null;
        Text        _txtCount           = null;
		ButtonEx		_btnReward			= null;

        Record_RewardGroupInfoData _recordRewardGroupInfoData = null;

        protected override void Awake()
		{
			base.Awake();

			_imgReward	= Find<Image>("Image_Icon");
			_txtCount		= Find<Text>("Text_Count");
			_btnReward	= Find<ButtonEx>("Button");
            _btnReward.AddEvent(OnClick_BtnRecordReward);
		}

        public void Setup(Record_RewardGroupInfoData data_)
        {
            _recordRewardGroupInfoData = data_;

            _imgReward.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_RewardConfirmIcon(_recordRewardGroupInfoData.Reward_Icon));
            _txtCount.text = _recordRewardGroupInfoData.Reward_Count;

            // The button state is evaluated at the end of Setup so a reused slot never keeps the
            // enabled state of its previous entry.
            UpdateButton();
        }

        public void UpdateButton()
        {
            // Equal points count as enough: with 100 points and a cost of 100 the button is
            // enabled, and with 99 it is disabled.
            if(MonoSingleton<DataManager, DontDestroyable>.inst.RecordRewardPoint >= _recordRewardGroupInfoData.TradeCost)
            {
                _btnReward.Enable();
            }
            else
            {
                _btnReward.Disable();
            }
        }

        public void OnClick_BtnRecordReward()
        {
            SendPkt_RecordRewardReceive();
        }

        #region Network
        void SendPkt_RecordRewardReceive()
        {
            Packet.PKTRecordRewardReceive pktRecordRewardReceive = new Packet.PKTRecordRewardReceive();
            pktRecordRewardReceive.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pktRecordRewardReceive.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Group type plus the entry's own index identify which reward is claimed; the normal
            // record row sends the Normal type instead.
            pktRecordRewardReceive.RecordRewardType = Packet.DataType.eRecordRewardType.Group;
            pktRecordRewardReceive.RecordRewardIndex = _recordRewardGroupInfoData.Index;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktRecordRewardReceive, RecvPkt_RecordRewardReceive);
        }

        void RecvPkt_RecordRewardReceive(Packet.Base.IPacket pkt_)
        {
            Packet.PKTRecordRewardReceiveResult recvPkt = pkt_ as Packet.PKTRecordRewardReceiveResult;
            var ResultCode = recvPkt.ResultCode;
            switch (ResultCode)
            {
                case Packet.PKTRecordRewardReceiveResult.eResultCode.SUCCEED:
                    {
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupRecordGroupReward.ShowMissionCompleteMsg(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21015));
                        MonoSingleton<DataManager, DontDestroyable>.inst.InitMailDataList(true, recvPkt.MailDataList);

                        // This runs before the two popup refresh calls below, which redraw points
                        // and slot buttons after the claim.
                        MonoSingleton<DataManager, DontDestroyable>.inst.UpdateRecordGroupRewardData(recvPkt);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupRecordGroupReward.UpdateRecordRewardPoint();
                        // Every slot in the popup re-checks its cost, not only this one, because
                        // spending points can disable other slots too.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PopupRecordGroupReward.UpdateSlotButton();
                    }
                    break;
                default:
                    // Any result other than SUCCEED is passed with the packet to the current
                    // canvas's one-button popup, and no data or button state changes here.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                    break;
            }
        }
        #endregion

    }
}
