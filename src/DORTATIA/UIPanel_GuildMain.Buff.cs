/*
 * Handles the guild admin request/reply exchanges (join requests, disbanding, join mode, notice,
 * introduction) and the guild buff section of the guild main panel. Each SendPkt method builds a
 * packet stamped with the account's AccountSN and AuthKey and registers the matching RecvPkt
 * method as its callback. Each RecvPkt method shows a one-button popup and returns on any
 * non-SUCCEED code; otherwise it updates DataManager and the panel. For buffs, Awake_Buff binds
 * the UI per buff type, SetUp_Buff and Refresh_Buff draw the state, and Update_Buff checks expiry
 * once a second. A click validates cost and level, then sends PKTGuildBuff; the roll animation
 * coroutine holds _isBuffDirectionStart true to block refreshes and new sends until
 * SetGuildBuffResult releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public partial class UIPanel_GuildMain : UIPanel
    {
        #region Network RecvPkt
        // 길드 가입 데이터
        private void RecvPkt_GuildJoinData(Packet.Base.IPacket pkt_)
        {
            var pkt = (Packet.PKTGuildJoinDataLoadResult)pkt_;
            var result = pkt.ResultCode;
            // On any failure code the popup is built from the packet and its code, and the panel
            // and DataManager are left untouched.
            if(result != Packet.PKTGuildJoinDataLoadResult.eResultCode.SUCCEED) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, pkt.ResultCode);
                return;
            }

            // The grade flag and admin type are set before the data is stored and the list
            // rebuilt, so the rebuild at the end runs in request mode.
            IsGuildMemberGradeState = false;
            _GuildAdminData.GuildAdminType = eGuildAdmin.Request;
            _GuildAdminData.txtMaxRequestCount.text = pkt.LimitGuildJoinCount.ToString();
            _GuildAdminData.txtRequest.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_35); // 가입요청

            // The server's join-request map goes into DataManager first, so
            // SetGuildAdminMemberData has fresh data to draw.
            MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildJoinData(pkt.GuildJoinDataMap);
            SetGuildAdminMemberData();
        }

        // 길드 해체
        private void SendPkt_GuildDestory()
        {
            // No guild id is sent; the request carries only the account and auth key.
            Packet.PKTGuildDestroy pkt = new Packet.PKTGuildDestroy();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, recvCallback_: RecvPkt_GuildDestory);
        }
        private void RecvPkt_GuildDestory(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildDestroyResult pkt = (Packet.PKTGuildDestroyResult)pkt_;
            Packet.PKTGuildDestroyResult.eResultCode result = pkt.ResultCode;
            if (result != Packet.PKTGuildDestroyResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, pkt.ResultCode);
                return;
            }

            // Both the destroy time and the drop-out time returned by the server are recorded on
            // the account's guild info.
            MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildDestroy(pkt.GuildDestroyDateTime);
            MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildDropOut(pkt.GuildDropOutDateTime);

            // Panel state is cleared before DataManager's guild data, then the view moves to the
            // lobby main before the popup opens, so the popup appears over the lobby.
            GuildDataClear();
            MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_53));	// 길드가 해체되었습니다.
            // The chat notice is sent last, after all local guild state is gone.
            MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatGuildDestroy();
        }

        // 길드 가입 모드
        private void SendPkt_GuildfreeJoinMode()
        {
            Packet.PKTGuildFreeJoinMode pkt = new Packet.PKTGuildFreeJoinMode();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // Sends whatever IsFreeJoin currently holds in _GuildInfoData, so the caller must set
            // that value before calling.
            pkt.FreeJoin = _GuildInfoData.IsFreeJoin;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, recvCallback_: RecvPkt_GuildFreeJoinMode);
        }
        private void RecvPkt_GuildFreeJoinMode(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildFreeJoinModeResult pkt = (Packet.PKTGuildFreeJoinModeResult)pkt_;
            Packet.PKTGuildFreeJoinModeResult.eResultCode result = pkt.ResultCode;
            if (result != Packet.PKTGuildFreeJoinModeResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, pkt.ResultCode);
                return;
            }

            // The admin view changes only after the server confirms the new mode.
            SetGuildAdminFreeJoin();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_54));	// 길드 가입 모드가 변경되었습니다.
        }

        // 길드 공지사항
        private void SendPkt_GuildNotice()
        {
            Packet.PKTGuildNotice pkt = new Packet.PKTGuildNotice();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            // The notice is sent exactly as typed in the input field.
            pkt.Notice = _GuildAdminData.inputNotice.text;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, recvCallback_: RecvPkt_GuildNotice);
        }
        private void RecvPkt_GuildNotice(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildNoticeResult pkt = (Packet.PKTGuildNoticeResult)pkt_;
            Packet.PKTGuildNoticeResult.eResultCode result = pkt.ResultCode;
            if (result != Packet.PKTGuildNoticeResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, pkt.ResultCode);
                return;
            }

            // The field is overwritten with the Notice the server echoed back, so both the field
            // and the main panel show the stored text rather than the typed one.
            _GuildAdminData.inputNotice.text = pkt.Notice;
            SetGuildMainNotice(pkt.Notice);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_55));	// 길드 공지사항이 등록되었습니다.
        }

        // 길드 소개글
        private void SendPkt_GuildIntroduction()
        {
            Packet.PKTGuildIntroduction pkt = new Packet.PKTGuildIntroduction();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.Introduction = _GuildAdminData.inputIntroduction.text;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, recvCallback_: RecvPkt_GuildIntroduction);
        }
        private void RecvPkt_GuildIntroduction(Packet.Base.IPacket pkt_)
        {
            Packet.PKTGuildIntroductionResult pkt = (Packet.PKTGuildIntroductionResult)pkt_;
            Packet.PKTGuildIntroductionResult.eResultCode result = pkt.ResultCode;
            if (result != Packet.PKTGuildIntroductionResult.eResultCode.SUCCEED)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pkt, pkt.ResultCode);
                return;
            }

            // As with the notice, the server's echoed Introduction replaces the typed text in both
            // the field and the main panel.
            _GuildAdminData.inputIntroduction.text = pkt.Introduction;
            SetGuildMainIntro(pkt.Introduction);
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_56));	// 길드 소개글이 등록되었습니다.
        }    

        #endregion

        #region Guild Buff
        /// <summary>
        /// Read-only view of _isBuffDirectionStart for outside callers; it is true while the roll
        /// animation runs.
        /// </summary>
        public bool IsBuffDirectionStart { get { return _isBuffDirectionStart; } private set { } }

        /// <summary>
        /// Redraws every buff slot: buttons first, then decision labels, active stats, and the
        /// cost/range groups.
        /// </summary>
        public void Refresh_Buff()
        {
            // Loops over _BuffStatInfo but SetBtnDecisio indexes _BuffGroupInfo, so both arrays
            // must have one entry per eGuildBuff value in the same order.
            for (int i = 0; i < _BuffStatInfo.Length; i++)
                SetBtnDecisio(i, false);

            SetDecisioText();
            SetBuffStat();
            SetBuffGroup();
        }

        private void Awake_Buff()
        {
            // The scene paths must match the prefab. The DEF buff is bound to the
            // "Group_Defense" objects, both here and in the group loop below.
            Transform tmBuff = Find("Panel_GuildMain/Panel_Guild_Main/Panel_Guild_Info/Group_Buff");
            // Both arrays are indexed by eGuildBuff cast to int: HP binds to Group_Life, ATK to
            // Group_Attack, DEF to Group_Defense.
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.HP].txtValue = tmBuff.Find("Group_Life/Text_Buff_Value").GetComponent<Text>();
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.HP].txtTime = tmBuff.Find("Group_Life/Text_Buff_Time").GetComponent<Text>();
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.ATK].txtValue = tmBuff.Find("Group_Attack/Text_Buff_Value").GetComponent<Text>();
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.ATK].txtTime = tmBuff.Find("Group_Attack/Text_Buff_Time").GetComponent<Text>();
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.DEF].txtValue = tmBuff.Find("Group_Defense/Text_Buff_Value").GetComponent<Text>();
            _BuffStatInfo[(int)Packet.DataType.eGuildBuff.DEF].txtTime = tmBuff.Find("Group_Defense/Text_Buff_Time").GetComponent<Text>();

            // At buff level 0 there is no active buff to show, so every slot starts with zero
            // text.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL == 0)
            {
                for (int i = 0; i < _BuffStatInfo.Length; i++)
                {
                    _BuffStatInfo[i].txtValue.text = "+ 0%";
                    _BuffStatInfo[i].txtTime.text = "00:00";
                }
            }

            for (int i = 0; i < _BuffGroupInfo.Length; i++)
            {
                // Group_Life is the default, so any index other than ATK or DEF, including HP,
                // binds to that group.
                Transform tmGroup = tmBuff.Find("Group_Life");
                if (i == (int)Packet.DataType.eGuildBuff.ATK)
                    tmGroup = tmBuff.Find("Group_Attack");
                else if (i == (int)Packet.DataType.eGuildBuff.DEF)
                    tmGroup = tmBuff.Find("Group_Defense");

                _BuffGroupInfo[i].txtDecException = tmGroup.Find("Button_Enter/Text_Exception").GetComponent<Text>();
                _BuffGroupInfo[i].txtDecision = tmGroup.Find("Button_Enter/Text_Enter").GetComponent<Text>();
                _BuffGroupInfo[i].txtRendomValue = tmGroup.Find("Text_Value").GetComponent<Text>();
                _BuffGroupInfo[i].txtCost = tmGroup.Find("Button_Ani/Text_CostValue").GetComponent<Text>();
                _BuffGroupInfo[i].txtAgainDesision = tmGroup.Find("Button_Ani/Text_Ani").GetComponent<Text>();
                _BuffGroupInfo[i].btnAgainDecision = tmGroup.Find("Button_Ani").GetComponent<Button>();
                _BuffGroupInfo[i].btnDecision = tmGroup.Find("Button_Enter").GetComponent<Button>();

                // The enum is copied into a per-iteration local because a for loop variable is
                // shared by all lambdas; capturing i directly would give every button the final
                // value.
                Packet.DataType.eGuildBuff buffType = (Packet.DataType.eGuildBuff)i;
                _BuffGroupInfo[i].btnAgainDecision.AddEvent(() => { OnClick_BtnAgainDecision(buffType); });
                _BuffGroupInfo[i].btnDecision.AddEvent(() => { OnClick_BtnDecision(buffType); });

                _BuffGroupInfo[i].buffRollingGroup.tmPanel = tmGroup.Find("Group_AnimRolling");
                _BuffGroupInfo[i].buffRollingGroup.arrTxtBuffValue = new Text[MAX_RANDOM_BUFF_VALUE];
                for (int j = 0; j < MAX_RANDOM_BUFF_VALUE; j++)
                {
                    int index = j + 1;
                    // Child names are one-based and two-digit: j=0 finds "Text_Ani_01" and j=9
                    // finds "Text_Ani_10".
                    string path = "Group_AnimRolling/Group_TextRolling/Text_Ani_" + index.ToString("00");
                    _BuffGroupInfo[i].buffRollingGroup.arrTxtBuffValue[j] = tmGroup.Find<Text>(path);
                }

                _BuffGroupInfo[i].buffResultGroup.tmPanel = tmGroup.Find("Group_AnimResult");
                _BuffGroupInfo[i].buffResultGroup.tmParticle = tmGroup.Find("Group_AnimResult/FX_GuildBuffResult_01");
                _BuffGroupInfo[i].buffResultGroup.txtBuffValue = tmGroup.Find<Text>("Group_AnimResult/Text_Ani");

                if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL == 0)
                {
                    // Placeholder range and result value for guilds with no buff level yet.
                    _BuffGroupInfo[i].txtRendomValue.text = "(0% ~ 0%)";
                    _BuffGroupInfo[i].buffResultGroup.txtBuffValue.text = "0";
                }
            }
        }

        /// <summary>
        /// Accumulates frame time and, once a second has passed, resets to 0 (dropping any
        /// leftover) and checks expiry unless a roll animation is playing. SetBuffGroup still runs
        /// every frame, including during the animation.
        /// </summary>
        private void Update_Buff()
        {
            _ElapsedTime += Time.deltaTime;
            if (_ElapsedTime >= 1f)
            {
                _ElapsedTime = 0f;
                if (!_isBuffDirectionStart)
                    UpdateGuildBuff();
            }

            SetBuffGroup();
        }

        private void SetUp_Buff()
        {
            // The timer restarts so the first expiry check comes a full second after setup.
            // UpdateGuildBuff runs before the redraw so expired buffs are dropped first.
            _ElapsedTime = 0f;
            UpdateGuildBuff();
            Refresh_Buff();
        }

        /// <summary>
        /// Clears the animation flag and hides the rolling panel and particle in every group; the
        /// result panel itself is left as it is.
        /// </summary>
        private void Clear_Buff()
        {
            _isBuffDirectionStart = false;
            for (int i = 0; i < _BuffGroupInfo.Length; i++)
            {
                _BuffGroupInfo[i].buffRollingGroup.tmPanel.gameObject.Hide();
                _BuffGroupInfo[i].buffResultGroup.tmParticle.gameObject.Hide();
            }
        }

        /// <summary>
        /// For each buff type, looks up DIC_GUILD_BUFF_DATA by the index as a string ("0", "1",
        /// ...) and shows the value and remaining time as hh:mm. If the table has no row for the
        /// current level, the texts are left unchanged.
        /// </summary>
        private void SetBuffStat()
        {
            int curBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
            GuildInfo_BuffInfoData buffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(curBuffLevel);

            if (buffInfoData != null)
            {
                for (int i = 0; i < _BuffStatInfo.Length; i++)
                {
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(i.ToString()))
                    {
                        var data = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[i.ToString()];
                        _BuffStatInfo[i].txtValue.text = "+" + data.BuffValue.ToString() + "%";

                        // End time is the start plus DurationTime minutes; for example, start
                        // 10:00 with duration 90 ends at 11:30, so at 10:45 the gap is 0:45 and
                        // "00:45" is shown.
                        var endTime = data.StartDateTime.AddMinutes(buffInfoData.DurationTime);
                        TimeSpan gapTime = endTime - DateTime.Now;

                        StringBuilder sbTime = new StringBuilder();
                        sbTime.Append(gapTime.Hours.ToString("00"));
                        sbTime.Append(":");
                        sbTime.Append(gapTime.Minutes.ToString("00"));
                        _BuffStatInfo[i].txtTime.text = sbTime.ToString();

                        // Once the end time has passed, every component of the span is zero or
                        // negative, and the slot is reset to zero even though the time text was
                        // just written.
                        if ((gapTime.Hours <= 0) && (gapTime.Minutes <= 0) && (gapTime.Seconds <= 0))
                            ClearGuildBuffStat(i);
                    }
                    else
                        ClearGuildBuffStat(i);
                }
            }
        }

        private void ClearGuildBuffStat(int idx_)
        {
            _BuffStatInfo[idx_].txtValue.text = "+ 0%";
            _BuffStatInfo[idx_].txtTime.text = "00:00";
        }

        /// <summary>
        /// For each buff type, sets the result value and button label depending on whether an
        /// active buff exists, then sets the discounted cost and the roll range.
        /// </summary>
        private void SetBuffGroup()
        {
            int minValue = 0;
            int maxValue = 0;
            for (int i = 0; i < _BuffGroupInfo.Length; i++)
            {
                int curBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
                GuildInfo_BuffInfoData buffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(curBuffLevel);

                if (buffInfoData != null)
                {
                    if (!MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(i.ToString()))
                    {
                        _BuffGroupInfo[i].buffResultGroup.txtBuffValue.text = "0";
                        _BuffGroupInfo[i].txtAgainDesision.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_86); // 결정
                    }
                    else
                    {
                        var data = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[i.ToString()];
                        _BuffGroupInfo[i].buffResultGroup.txtBuffValue.text = data.BuffValue.ToString();
                        _BuffGroupInfo[i].txtAgainDesision.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_50); // 다시 결정
                    }
                    // The price comes from the table row and is passed through the cost-discount
                    // event. The "###,##0" format shows 12345 as "12,345" and 0 as "0".
                    int nDiscountCost = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_GUildBuffDiscount, buffInfoData.Use_Price);
                    _BuffGroupInfo[i].txtCost.text = nDiscountCost.ToString("###,##0");

                    // 백분율 표기
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckRealTimeEventPeriod(Packet.Define.eRealTimeEventType.GuildBuffMax))
                        minValue = maxValue = buffInfoData.BuffStatValue[i].MaxValue;
                    else
                    {
                        minValue = buffInfoData.BuffStatValue[i].MinValue;
                        maxValue = buffInfoData.BuffStatValue[i].MaxValue;
                    }

                    StringBuilder sbRendomValue = new StringBuilder();
                    sbRendomValue.Append("(");
                    sbRendomValue.Append(minValue.ToString());
                    sbRendomValue.Append("% ~ ");
                    sbRendomValue.Append(maxValue.ToString());
                    sbRendomValue.Append("%)");
                    _BuffGroupInfo[i].txtRendomValue.text = sbRendomValue.ToString();

                    // The rolling animation texts are filled from the same range that is
                    // displayed.
                    SetGuildBuffRollingGroup(i, minValue, maxValue);
                }
            }
        }

        /// <summary>
        /// Fills the MAX_RANDOM_BUFF_VALUE rolling slots by counting up from min and wrapping back
        /// to min after max. For example, min 3, max 5 and 7 slots give 3,4,5,3,4,5,3; when min
        /// equals max every slot shows the same number.
        /// </summary>
        private void SetGuildBuffRollingGroup(int buffIdx_, int buffStatMinValue_, int buffStatMaxValue_)
        {
            int minValue = buffStatMinValue_;
            int maxValue = buffStatMaxValue_;
            for (int i = 0; i < MAX_RANDOM_BUFF_VALUE; i++)
            {
                if (minValue > maxValue)
                    minValue = buffStatMinValue_;

                _BuffGroupInfo[buffIdx_].buffRollingGroup.arrTxtBuffValue[i].text = minValue.ToString();
                minValue += 1;
            }
        }

        /// <summary>
        /// true shows the decision button and hides re-roll; false does the reverse. At level 0
        /// this is overridden: the decision button is shown disabled with the exception text, and
        /// re-roll is hidden.
        /// </summary>
        private void SetBtnDecisio(int BuffIndex_, bool IsDecisio_)
        {
            if (IsDecisio_)
            {
                _BuffGroupInfo[BuffIndex_].btnDecision.gameObject.Show();
                _BuffGroupInfo[BuffIndex_].btnAgainDecision.gameObject.Hide();
            }
            else
            {
                _BuffGroupInfo[BuffIndex_].btnDecision.gameObject.Hide();
                _BuffGroupInfo[BuffIndex_].btnAgainDecision.gameObject.Show();
            }

            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL == 0)
            {
                _BuffGroupInfo[BuffIndex_].txtDecException.gameObject.Show();
                _BuffGroupInfo[BuffIndex_].txtDecision.gameObject.Hide();
                _BuffGroupInfo[BuffIndex_].btnDecision.gameObject.Show();
                _BuffGroupInfo[BuffIndex_].btnDecision.DisableEx();
                _BuffGroupInfo[BuffIndex_].btnAgainDecision.gameObject.Hide();
            }
            else
            {
                _BuffGroupInfo[BuffIndex_].txtDecException.gameObject.Hide();
                _BuffGroupInfo[BuffIndex_].txtDecision.gameObject.Show();
                _BuffGroupInfo[BuffIndex_].btnDecision.EnableEx();
            }
        }

        private void SetDecisioText()
        {
            // Acts only above level 0, making sure the exception text is hidden and the decision
            // text shown for every slot.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL > 0)
            {
                for (int i = 0; i < _BuffGroupInfo.Length; i++)
                {
                    if (!_BuffGroupInfo[i].txtDecException.gameObject.activeSelf)
                        _BuffGroupInfo[i].txtDecException.gameObject.Hide();
                    if (!_BuffGroupInfo[i].txtDecision.gameObject.activeSelf)
                        _BuffGroupInfo[i].txtDecision.gameObject.Show();
                }
            }
        }

        /// <summary>
        /// 길드 버프 효과 시간 경과 정보 업데이트
        /// </summary>
        private void UpdateGuildBuff()
        {
            // isRefresh becomes true whenever any buff entry exists, expired or not, so while a
            // buff is active the stat and group texts are redrawn on every one-second tick.
            bool isRefresh = false;
            int curBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
            GuildInfo_BuffInfoData buffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(curBuffLevel);

            if (buffInfoData != null)
            {
                for (int i = 0; i < _BuffStatInfo.Length; i++)
                {
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.ContainsKey(i.ToString()))
                    {
                        var data = MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA[i.ToString()];

                        DateTime endTime = data.StartDateTime.AddMinutes(buffInfoData.DurationTime);
                        // After an expired entry is removed, the following GuildBuffRefresh finds
                        // no key for it and shows zeros.
                        if (endTime <= DateTime.Now)
                            MonoSingleton<DataManager, DontDestroyable>.inst.RemoveGuildBuffDataSelect((Packet.DataType.eGuildBuff)i);

                        isRefresh = true;
                    }
                    else
                    {
                        // Slots without an entry are reset directly here, even when nothing
                        // triggers a refresh.
                        _BuffStatInfo[i].txtValue.text = "+ 0%";
                        _BuffStatInfo[i].txtTime.text = "00:00";
                        _BuffGroupInfo[i].buffResultGroup.txtBuffValue.text = "0";
                        _BuffGroupInfo[i].txtAgainDesision.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_86); // 결정
                    }
                }
            }

            if (isRefresh)
                GuildBuffRefresh();
        }

        private void GuildBuffRefresh()
        {
            SetBuffStat();
            SetBuffGroup();
        }

        /// <summary>
        /// Skip path for the roll: stops the running roll coroutine by name and jumps straight to
        /// the result animation. StopCoroutine with a string only stops coroutines started by name,
        /// so the roll must be started with StartCoroutine("GuildBuffDirectionStart").
        /// </summary>
        private IEnumerator SetGuildBuffDecision()
        {
            StopCoroutine("GuildBuffDirectionStart");

            int buffIdx = (int)_CurGuildBuff;
            _BuffGroupInfo[buffIdx].buffRollingGroup.tmPanel.gameObject.Hide();

            _BuffGroupInfo[buffIdx].buffResultGroup.tmPanel.gameObject.Show();
            _BuffGroupInfo[buffIdx].buffResultGroup.tmPanel.animation.Play();
            _BuffGroupInfo[buffIdx].buffResultGroup.tmParticle.gameObject.Show();

            // false swaps the skip/decision button back to re-roll for the selected buff.
            SetBtnDecisio(buffIdx, false);

            // After RESULT_DIRECTION_TIME the shared finish in SetGuildBuffResult releases the
            // locks.
            yield return new WaitForSeconds(RESULT_DIRECTION_TIME);

            SetGuildBuffResult(buffIdx);
        }

        private IEnumerator GuildBuffDirectionStart()
        {
            // The roll takes ROLLING_DIRECTION_TIME plus RESULT_DIRECTION_TIME. Until
            // SetGuildBuffResult runs, the back button, tab buttons and SetPacketException state
            // stay switched off, and _isBuffDirectionStart blocks expiry checks and new sends.
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            _isBuffDirectionStart = true;
            EventGuildInfoTabBtn(false);
            SetPacketException(false);
            // Redrawn before the roll so the rolling texts match the current range and any event
            // maximum.
            SetBuffGroup();

            int buffIdx = (int)_CurGuildBuff;
            _BuffGroupInfo[buffIdx].buffResultGroup.tmPanel.gameObject.Hide();
            _BuffGroupInfo[buffIdx].buffResultGroup.tmParticle.gameObject.Hide();

            // true shows the decision button during the roll, so a click on it goes to the skip
            // path in OnClick_BtnDecision.
            SetBtnDecisio(buffIdx, true);

            StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1116, 0f));             // 길드 버프 응용 로딩 시작 사운드

            _BuffGroupInfo[buffIdx].buffRollingGroup.tmPanel.gameObject.Show();

            yield return new WaitForSeconds(ROLLING_DIRECTION_TIME);

            _BuffGroupInfo[buffIdx].buffRollingGroup.tmPanel.gameObject.Hide();

            _BuffGroupInfo[buffIdx].buffResultGroup.tmParticle.gameObject.Show();
            _BuffGroupInfo[buffIdx].buffResultGroup.tmPanel.gameObject.Show();
            _BuffGroupInfo[buffIdx].buffResultGroup.tmPanel.animation.Play();

            // Roll finished; the re-roll button comes back while the result animation plays.
            SetBtnDecisio(buffIdx, false);

            yield return new WaitForSeconds(RESULT_DIRECTION_TIME);

            SetGuildBuffResult(buffIdx);
        }

        private void SetGuildBuffResult(int buffIdx_)
        {
            // Undoes the locks set at the start of the roll, then opens the reward confirm popup
            // with the rolled buff type. Clear_Buff runs last to hide the rolling panels and
            // particles.
            SetPacketException(true);
            EventGuildInfoTabBtn(true);

            _isBuffDirectionStart = false;
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, new object[] { eRewardConfirmType.GuildBuff, _CurGuildBuff });

            Clear_Buff();
        }

        private bool GuildBuffStatValueCheck()
        {
            // Gold is checked before level, using the same discounted price the panel shows. If
            // the table has no row for the level, the gold check is skipped; at level 0 the "no
            // buff available" popup is shown.
            int curBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
            GuildInfo_BuffInfoData buffInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_BuffInfoData(curBuffLevel);

            if (buffInfoData != null)
            {
                int nDiscountCost = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_GUildBuffDiscount, buffInfoData.Use_Price);
                if (!MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, nDiscountCost, null))
                    return false;
            }

            if (curBuffLevel <= 0)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_71));	// 사용 가능한 길드 버프가 없습니다.
                return false;
            }

            return true;
        }

        private bool GuildBuffLevelUpCheck()
        {
            // A member who is not Master is rejected with the NOT_GUILD_MASTER popup built from a
            // fresh result packet; null member data skips this check.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA != null)
            {
                if (MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_MEMBER_DATA.GRADE != Packet.DataType.eGuildGrade.Master)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(new Packet.PKTGuildBuffLevelResult(), Packet.PKTGuildBuffLevelResult.eResultCode.NOT_GUILD_MASTER);
                    return false;
                }
            }

            // The current level is compared with the table's row count; for example, with 5 rows a
            // guild at level 5 or above is told it is at the top level.
            int maxBuffLevel = MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_INFO_BUFF.GetMaxCount();
            int minBuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
            if (minBuffLevel >= maxBuffLevel)
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int)eTEXTID.GUILD_41));	// 길드 버프 효과가 최고레벨 입니다.
                return false;
            }

            return true;
        }

        // Event
        private void OnClick_BtnAgainDecision(Packet.DataType.eGuildBuff eGuildBuff_)
        {
            // Ignored while a packet is in flight or a roll is playing, so only one buff request
            // can be pending.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;
            if (_isBuffDirectionStart)
                return;

            if (GuildBuffStatValueCheck())
            {
                _CurGuildBuff = eGuildBuff_;
                SendPkt_GuildBuffStatValue();
            }
        }

        private void OnClick_BtnDecision(Packet.DataType.eGuildBuff eGuildBuff_)
        {
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            // During the roll this button acts as skip: no packet is sent, the selected buff is
            // recorded, and SetGuildBuffDecision is restarted by name.
            if (_isBuffDirectionStart)
            {
                _CurGuildBuff = eGuildBuff_;
                StopCoroutine("SetGuildBuffDecision");
                StartCoroutine("SetGuildBuffDecision");
            }
            else
            {
                // Outside the roll it behaves like re-roll: validate, record the buff type, then
                // send.
                if (GuildBuffStatValueCheck())
                {
                    _CurGuildBuff = eGuildBuff_;
                    SendPkt_GuildBuffStatValue();
                }
            }
        }

        /// <summary>
        /// Sends the buff chosen in _CurGuildBuff with the current buff level; the reply is routed
        /// to RecvPkt_GuildBuffStatValue.
        /// </summary>
        private void SendPkt_GuildBuffStatValue()
        {
            Packet.PKTGuildBuff pkt = new Packet.PKTGuildBuff();
            pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
            pkt.BuffType = _CurGuildBuff;
            pkt.BuffLevel = MonoSingleton<DataManager, DontDestroyable>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_BUFF_LEVEL;
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, recvCallback_: RecvPkt_GuildBuffStatValue);
        }

        #endregion
    }
}
