/*
 * Shows one record reward row: a title, an opened/total slot count, the reward icon and amount, a
 * grid of collection slots and a claim button. Setup flattens the row's nested data lists into a
 * reused pool of slot entries, fills the texts, then works out a button state from the row's
 * receivable and complete flags. CheckCategory lets a list filter rows by progress. Clicking the
 * button sends a normal-type receive request. A successful reply updates the data manager, works
 * out the button state again and has the lobby's record reward panel refresh its message, list and
 * count; other results show a popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DORTATIA
{
    public class UIEntry_RecordReward : UIControl
    {
        // 기록 보상 슬롯 중 (항목. 진행중, 완료)
        enum eButtonState
        {
            NotYet,     // 수령 불가능
            Receivable, // 수령 가능 (회색 숨김)
            Complete,   // 완료 (완료 날짜)
            Max
        }

        Text		_txtTitle					= null;
        Text        _txtCount                   = null;
        Image       _imgReward                  = null;
        Text        _txtReward                  = null;
        ButtonEx    _btnReward                  = null;
        Image       _imgComplete                = null;
        Text        _txtCompleteDate            = null;
        Transform   _tmGridRoot                 = null;
        /// <summary>
        /// Pool of slot entries reused across Setup calls. It only grows, and slots past the
        /// current row's total stay hidden.
        /// </summary>
        List<UIEntry_RecordRewardSlot> _listRecordRewardSlot           = null;

        cRecordRewardData _recordRewardData = null;

        /// <summary>
        /// Set by UpdateButton from the row data on each call; the field keeps the last value it
        /// worked out.
        /// </summary>
        eButtonState _buttonState = eButtonState.NotYet;

        protected override void Awake()
		{
			base.Awake();

			_txtTitle = Find<Text>("Text_Title");
            _txtCount = Find<Text>("Text_Count");
            _imgReward = Find<Image>("Group_RewardItem/Image_RewardIcon");
            _txtReward = Find<Text>("Group_RewardItem/Text_Reward");
            _btnReward = Find<ButtonEx>("Button_Enter");
            // The button starts visible and the completion stamp hidden; UpdateButton overrides
            // both once data is set.
            _btnReward.Show();
            _btnReward.AddEvent(OnClick_BtnRecordReward);
            _imgComplete = Find<Image>("Image_Complet");
            _imgComplete.Hide();
            _txtCompleteDate = Find<Text>("Image_Complet/Text_Reset");
            _tmGridRoot = Find("Mask/Grid");

            _listRecordRewardSlot = new List<UIEntry_RecordRewardSlot>(12);
            for(int i = 0; i < _listRecordRewardSlot.Count; ++i)
            {
                var entry = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_RecordRewardSlot>();
                entry.transform.SetParent(_tmGridRoot);
                entry.transform.ResetRotation();
                entry.transform.ResetScale();
                _listRecordRewardSlot.Add(entry);
                _listRecordRewardSlot[i].Hide();
            }
        }

        public void Setup(cRecordRewardData data_)
        {
            _recordRewardData = data_;          // info, progress

            // Reset before the data is applied; UpdateButton sets the real state at the end of
            // Setup.
            _buttonState = eButtonState.NotYet;

            // 초기화 ###############################
            for (int i = 0; i < _listRecordRewardSlot.Count; ++i)
            {
                // Hides every pooled slot first, so slots beyond the new row's total stay hidden
                // when a shorter row replaces a longer one.
                _listRecordRewardSlot[i].Hide();
            }

            // Running index across all nested lists: lists of 3 and 2 entries fill slots 0 to 4 in
            // order.
            int newSlotIndex = 0;
            for(int i = 0; i < _recordRewardData.ArrDataList.Length; ++i)
            {
                for(int j = 0; j < _recordRewardData.ArrDataList[i].Count; ++j)
                {
                    // Creates a slot only when the running index reaches the pool's size, so a
                    // pool of 4 with 5 entries adds exactly one.
                    if (_listRecordRewardSlot.Count <= newSlotIndex)
                    {
                        var entry = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_RecordRewardSlot>();
                        entry.transform.SetParent(_tmGridRoot);
                        entry.transform.ResetRotation();
                        entry.transform.ResetScale();
                        _listRecordRewardSlot.Add(entry);
                    }
                    _listRecordRewardSlot[newSlotIndex].Setup(_recordRewardData.ArrDataList[i][j]);
                    _listRecordRewardSlot[newSlotIndex].Show();
                    ++newSlotIndex;
                }
            }

            // SET Information ##################################
            _txtTitle.text = _recordRewardData.RecordRewardTxtInfoData.Title;
            // Shows opened over total; for example, 3 opened of 5 gives "3 / 5".
            _txtCount.text = _recordRewardData.OpenedSlotCount.ToString() + " / " + _recordRewardData.TotalSlotCount.ToString();
            _imgReward.SetSource(MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_RewardConfirmIcon(_recordRewardData.RecordRewardTxtInfoData.Reward_Icon));
            _txtReward.text = _recordRewardData.RecordRewardTxtInfoData.Reward_Count;

            UpdateButton();
        }

        /// <summary>
        /// Returns whether this row belongs under the given filter. A category value not handled
        /// below yields false.
        /// </summary>
        public bool CheckCategory(eRecordRewardCategory type_)
        {
            switch(type_)
            {
                case eRecordRewardCategory.All:
                    return true;
                // 진행중
                case eRecordRewardCategory.Processing:
                    // In-progress rows are those not yet complete, whatever their receivable flag.
                    return _recordRewardData.IsComplete ? false : true;
                // 완료함
                case eRecordRewardCategory.Complete:
                    return _recordRewardData.IsComplete ? true : false;
            }
            return false;
        }

        /// <summary>
        /// The state comes from two flags. Not receivable gives NotYet even if complete is set;
        /// receivable and complete gives Complete; receivable and not complete gives Receivable.
        /// </summary>
        void UpdateButton()
        {
            // 수령 가능
            if (_recordRewardData.IsRecievable)
            {
                // 이미 수령함
                if (_recordRewardData.IsComplete)
                {
                    _buttonState = eButtonState.Complete;
                }
                // 활성화
                else
                {
                    _buttonState = eButtonState.Receivable;
                }
            }
            // 수령 불가능
            else
            {
                _buttonState = eButtonState.NotYet;
            }

            // Each state sets both the button and the completion stamp, so a row set up again
            // never keeps visuals from its previous state.
            switch(_buttonState)
            {
                case eButtonState.NotYet:
                    {
                        _btnReward.Show();
                        // NotYet keeps the button visible but disabled, so the row shows that the
                        // claim is not yet possible.
                        _btnReward.Disable();
                        _imgComplete.Hide();
                    }
                    break;
                case eButtonState.Receivable:
                    {
                        _btnReward.Show();
                        _btnReward.Enable();
                        _imgComplete.Hide();
                    }
                    break;
                case eButtonState.Complete:
                    {
                        // Complete hides the button completely and shows the stamp with its date
                        // instead.
                        _btnReward.Hide();
                        _imgComplete.Show();
                        // The completion date is shown as a four-digit year, two-digit month and
                        // two-digit day separated by dots.
                        _txtCompleteDate.text = _recordRewardData.CompleteDate.ToString("yyyy.MM.dd");
                    }
                    break;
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
            pktRecordRewardReceive.RecordRewardType = Packet.DataType.eRecordRewardType.Normal;
            // The request identifies the row by its reward info index and the Normal type.
            pktRecordRewardReceive.RecordRewardIndex = _recordRewardData.RecordRewardInfoIndex;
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
                        // Data is updated from the reply before UpdateButton, so the button state
                        // is worked out again after the claim.
                        MonoSingleton<DataManager, DontDestroyable>.inst.UpdateRecordRewardData(recvPkt);
                        UpdateButton();

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.ShowMissionCompleteMsg(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21012));
                        // The panel refreshes run after this row's button update; the mail list is
                        // refreshed from the reply last.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.UpdateRecordRewardList();
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelRecordReward.UpdateRecordRewardCount();
                        MonoSingleton<DataManager, DontDestroyable>.inst.InitMailDataList(true, recvPkt.MailDataList);
                    }
                    break;
                default:
                    // Any other result code is shown in a one-button popup, and the row keeps its
                    // current state.
                    MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
                    break;
            }
        }
        #endregion
    }
}
