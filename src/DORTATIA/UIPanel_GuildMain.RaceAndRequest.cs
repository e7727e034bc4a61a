/*
 * Drives two guild network flows from the guild main panel and runs its join-request screen. The
 * race and match-up flows each check for a packet already in flight, guild membership and a time
 * window. They then either reopen a panel from data cached in DataManager, or send a load packet
 * whose callback stores the result and opens the panel. The match-up callback chains a second
 * ranking request before any panel opens. The request screen keeps two parallel two-slot arrays,
 * the selected entry and selected guild SN per tab, which Awake_Request allocates and the
 * brief-info methods read and reset.
 */
using System;
using System.Collections.Generic;
using Define = Packet.Define;
using Packet;
using Packet.Base;
using Packet.Data;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public partial class UIPanel_GuildMain : UIPanel
    {
#region GuildRequest

        /// <summary>
        /// Opens the guild race panel, loading castellan data first when no usable cache exists.
        /// Checks run in order: a pending packet returns silently, no guild (SN zero or below)
        /// shows a one-button popup, a local hour of 23 or later shows a popup, and a cache from
        /// today opens the panel without a request.
        /// </summary>
        void Send_GuildRace_Castlan_Data()
        {
            // Returns without feedback, so a repeat tap while a packet is pending sends nothing
            // from here.
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            if (MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN <= 0)
            {
                string message = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12136);
                string title = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25042);
                string btnText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
                UICanvas canvasLobby = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby;
                canvasLobby.ShowOneButtonPopup(title, message, btnText);
                return;
            }

            var cur = DateTime.Now;
            // Uses local device time, so requests are refused here from 23:00 to midnight; e.g.
            // 23:15 has Hour 23 and shows the popup, while 22:59 goes on.
            if (cur.Hour >= 23)
            {
                string message2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25070);
                string btnText2 = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
                UICanvas canvasLobby2 = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby;
                // Here the message text goes in the first argument, the title position used above,
                // with null in the second.
                canvasLobby2.ShowOneButtonPopup(message2, (string)null, btnText2);
                return;
            }

            // A cache from today skips the network round trip; the SUCCEED branch of the reply
            // handlers is what fills that cache.
            if (Check_GuildRace_Data_Exist())
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildRace);
                return;
            }

            var send_pkt = new PKTGuildRaceCastellanDataLoad();

            send_pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            send_pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            // The reply arrives at Recive_GuildRacE_Castlan_Data.
            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(send_pkt, new Action<IPacket>(Recive_GuildRacE_Castlan_Data));
        }

        /// <summary>
        /// Decides whether race data can be reused: it must exist, carry a receive time above zero
        /// and have been received on today's weekday. Only the weekday is compared, not the full
        /// date.
        /// </summary>
        bool Check_GuildRace_Data_Exist()
        {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO == null)
                return false;

            // The receive time is a Time.time value written by the success handlers; zero or below
            // counts as never received.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVETIME <= 0)
                return false;

            if (DateTime.Now.DayOfWeek != MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVEDAY)
                return false;
            
            return true;
        }

        /// <summary>
        /// Handles the castellan data reply. Success refreshes the race cache, stamping it with
        /// Time.time and today's weekday so Check_GuildRace_Data_Exist accepts it on the next call,
        /// then opens the race panel. Other codes not listed show the server result popup.
        /// </summary>
        void Recive_GuildRacE_Castlan_Data(IPacket pkt)
        {
            PKTGuildRaceCastellanDataLoadResult recv_pkt = (PKTGuildRaceCastellanDataLoadResult)pkt;
            switch (recv_pkt.ResultCode)
            {
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.SUCCEED:
                    {
                        MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVETIME = Time.time;
                        MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVEDAY = DateTime.Now.DayOfWeek;
                        MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_CASTLLAN = recv_pkt.GuildRaceCastellanDataList;
                        MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER = recv_pkt.StagePowerData;

                        // A negative contribute point leaves the stored value unchanged, while
                        // zero is stored.
                        if (recv_pkt.GuildContributePoint >= 0)
                            MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recv_pkt.GuildContributePoint;

                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildRace);
                    }
                    break;
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.NOT_GUILD_MEMBER:
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
                    // The reply's Guild_SN is passed to Apply_GuildSN; no panel opens on these two
                    // codes.
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(recv_pkt.Guild_SN);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recv_pkt, recv_pkt.ResultCode);
                    break;
            }
        }

        /// <summary>
        /// Same flow as Send_GuildRace_Castlan_Data but without the 23:00 cutoff. Here the
        /// not-in-guild popup's button also runs Open_Guild_Main_Panel, and the reply goes to
        /// RecvPkt_GuildRace_Status.
        /// </summary>
        void SendPkt_GuildRace_Status()
        {
            if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
                return;

            if (MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN <= 0)
            {
                string message = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12136);
                string title = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25042);
                string btnText = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12069);
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(title, message, btnText, new Action(Open_Guild_Main_Panel));
                return;
            }

            if (Check_GuildRace_Data_Exist())
            {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildRace);
                return;
            }

            var send_pkt = new PKTGuildRaceCastellanDataLoad();

            send_pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
            send_pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

            MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(send_pkt, new Action<IPacket>(RecvPkt_GuildRace_Status));
        }
        /// <summary>
        /// Used as a popup button callback; hands off to the lobby main panel's
        /// SendPkt_GuildRequest.
        /// </summary>
        public void Open_Guild_Main_Panel()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SendPkt_GuildRequest();
        }

        /// <summary>
        /// Same handling as Recive_GuildRacE_Castlan_Data: success fills the race cache, stamps
        /// time and weekday and opens the race panel; the two membership codes pass the reply's
        /// guild SN to Apply_GuildSN; anything else shows the result popup.
        /// </summary>
        void RecvPkt_GuildRace_Status(IPacket Pkt)
        {
            var recv_Pkt = (PKTGuildRaceCastellanDataLoadResult)Pkt;
            switch(recv_Pkt.ResultCode)
            {
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.SUCCEED:
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVETIME = Time.time;
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_RECIEVEDAY = DateTime.Now.DayOfWeek;
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_CASTLLAN = recv_Pkt.GuildRaceCastellanDataList;
                    MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.GUILDRACE_POWER = recv_Pkt.StagePowerData;
                    if(recv_Pkt.GuildContributePoint >= 0)
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recv_Pkt.GuildContributePoint;

                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildRace);
                    break;
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.NOT_GUILD_MEMBER:
                case PKTGuildRaceCastellanDataLoadResult.eResultCode.CANNOT_FIND_GUILD_DISTRIBUTION_DATA:
                    MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN(recv_Pkt.Guild_SN);
                    break;
                default:
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(recv_Pkt, recv_Pkt.ResultCode);
                    break;
            }
        }

		/// <summary>
		/// Loads the player's guild match-up info. A pending packet returns silently, no guild
		/// shows a popup whose button runs Open_Guild_Main_Panel, and the configured adjustment
		/// window shows a popup instead of sending.
		/// </summary>
		void SendPkt_GuildMatchUpMyInfoLoad()
		{
			if (MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket)
				return;

			if (MonoSingleton<DataManager, DontDestroyable>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN <= 0)
			{
				string message = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25168);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(message, null, null, new Action(Open_Guild_Main_Panel));
				return;
			}
			// Util.IsBetweenTime gets the adjustment start and end from GuildMatchUpConfigData;
			// the same message 25170 also answers a BREAK_TIME reply.
			if (Util.IsBetweenTime(MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentStartTime, MonoSingleton<DataManager, DontDestroyable>.inst.GuildMatchUpConfigData.AdjustmentEndTime))
			{
				string message2 = MonoSingleton<DataManager, DontDestroyable>.inst.GetGuildMatchUp_TxtMessage(25170);
				UICanvas_Lobby canvasLobby = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby;
				((UICanvas)canvasLobby).ShowOneButtonPopup(message2, null, null, null);
				return;
			}

			var send_pkt = new PKTGuildMatchUpMyInfoLoad();
			send_pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			send_pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(send_pkt, new Action<IPacket>(RecvPkt_GuildMatchUpMyInfoLoad));
		}
		/// <summary>
		/// Handles the match-up info reply. Success stores the data and chains the season ranking
		/// request, whose reply opens the match-up panel. BREAK_TIME shows the same popup as the
		/// adjustment window check, and other codes show the result popup.
		/// </summary>
		void RecvPkt_GuildMatchUpMyInfoLoad(IPacket pkt_)
		{
			PKTGuildMatchUpMyInfoLoadResult recv_pkt = (PKTGuildMatchUpMyInfoLoadResult)pkt_;

			switch (recv_pkt.ResultCode)
			{
				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.SUCCEED:
					{
						// Unlike the race handlers, this accepts only values above zero, so a zero
						// point leaves the stored value unchanged.
						if (recv_pkt.GuildContributePoint > 0)
							MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recv_pkt.GuildContributePoint;

						MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.RECIEVEDATATIME = UnityEngine.Time.time;
						// The master nickname must be stored before the next call, because
						// Send_GuildMatchUpMemberSeasonRankingList reads GUILDMASTERNICKNAME from
						// DataManager to build its packet.
						MonoSingleton<DataManager, DontDestroyable>.inst.GUILDMASTERNICKNAME = recv_pkt.GuildMasterNickname;
						// The whole result packet is kept as GUILDMATCHUP_MYINFOLOAD for later
						// reads.
						MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_MYINFOLOAD = recv_pkt;
						Send_GuildMatchUpMemberSeasonRankingList();
						
						// Season start and end are saved as their ToString text under
						// eObscuredPrefs keys, after the ranking request has already been sent.
						MonoSingleton<DataManager, DontDestroyable>.inst.SetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonStartTime, recv_pkt.SeasonStartDateTime.ToString());
						MonoSingleton<DataManager, DontDestroyable>.inst.SetObscuredPrefs(eObscuredPrefs.GuildMatchSeasonCloseTime, recv_pkt.SeasonEndDateTime.ToString());
					}
					break;
				case PKTGuildMatchUpMyInfoLoadResult.eResultCode.BREAK_TIME: {
						string message = MonoSingleton<DataManager, DontDestroyable>.inst.GetGuildMatchUp_TxtMessage(25170);
						UICanvas_Lobby canvasLobby = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby;
						((UICanvas)canvasLobby).ShowOneButtonPopup(message, null, null, null);
						break;
					}
				default:
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildMatchUpMyInfoLoadResult.eResultCode>(recv_pkt, recv_pkt.ResultCode);
						break;
					}
			}
		}
		/// <summary>
		/// Requests the first page of member season ranks, start rank 0 and count 50, carrying the
		/// stored master nickname. It has no IsSendingPacket guard and is called from the match-up
		/// info success branch.
		/// </summary>
		void Send_GuildMatchUpMemberSeasonRankingList()
		{
			var send_pkt = new PKTGuildMatchUpMemberSeasonRankingList();
			send_pkt.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			send_pkt.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			send_pkt.FindStartRank = 0;
			send_pkt.FindCount = 50;
			send_pkt.GuildMasterNickName = MonoSingleton<DataManager, DontDestroyable>.inst.GUILDMASTERNICKNAME;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(send_pkt, new Action<IPacket>(Recv_GuildMatchUpMemberSeasonRankingList));
		}

		/// <summary>
		/// Handles the ranking reply; a result code of 0 is taken as success. On success the rank
		/// list is stored, the top, entry and hall-of-fame toggles are reset to entry status,
		/// season rank and last season, open SkillMain and ItemMain panels are marked dirty, and
		/// the GuildMatchUp panel opens. Any other code shows the result popup.
		/// </summary>
		private void Recv_GuildMatchUpMemberSeasonRankingList(IPacket Pkt)
		{
			PKTGuildMatchUpMemberSeasonRankingListResult recv_pkt = (PKTGuildMatchUpMemberSeasonRankingListResult)Pkt;
			PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode result = recv_pkt.ResultCode;
			if (result == 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.MYGUILDMEMBER_SEASONRANK = recv_pkt.GuildMamberRankingList;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_TOP_TOGGLE = GUILDMATCHUP_TOGGLE.ENTRY_STATUS;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_ENTRY_TOGGLE = GUILDMATCHUP_ENTRY_TOGGLE_MODE.SEASON_RANK;
				MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_MATCHUP_DATA.GUILDMATCHUP_HOF_TOGGLE = GUILDMATCHUP_HOF_TOGGLE_MODE.LAST_SEASON;
				// IsExistPanel guards each SetDirty, so only panels already present on the canvas
				// are touched.
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.SkillMain))
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetDirty();
				}
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.ItemMain))
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetDirty();
				}
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.GuildMatchUp);
			}
			else
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTGuildMatchUpMemberSeasonRankingListResult.eResultCode>((IPacket)recv_pkt, recv_pkt.ResultCode);
			}
			
		}

		/// <summary>
		/// Acts only for eGuildRequest.Request; other types do nothing. MakeGuildRequestDataSelect
		/// updates DataManager first, then SetUp_Request runs for the Request tab.
		/// </summary>
		public void GuildRequestAdd(eGuildRequest GuildRequestType_, long GuildSN_, GuildRequestData GuildRequestData_)
		{
			if (GuildRequestType_ == eGuildRequest.Request)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.MakeGuildRequestDataSelect(GuildSN_, GuildRequestData_);
				SetUp_Request(GuildRequestType_);
			}
		}

		/// <summary>
		/// Removes a guild from one tab's list and clears the brief info if that guild is the
		/// selected one. For Request, GuildRequestData_ must be non-null; for type 0,
		/// GuildListData_ must be; the other argument may stay null. Any other type returns at
		/// once.
		/// </summary>
		public void GuildRequestDelete(eGuildRequest GuildRequestType_, cGuildRequestData GuildRequestData_ = null, cGuildListData GuildListData_ = null)
		{
			if (GuildRequestType_ == eGuildRequest.Request)
			{
				for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.Count; i++)
				{
					// Only the first entry with a matching GUILD_SN is removed, then the scroll is
					// refreshed with the new count; e.g. a list of 5 becomes 4 and Refresh(4)
					// runs. No match leaves the list and scroll as they were.
					if (MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA[i].GUILD_SN == GuildRequestData_.GUILD_SN)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.RemoveAt(i);
						_RequestData.ReuseScroll.Refresh(MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_REQUEST_DATA.Count);
						break;
					}
				}
				// Slot 1 of _arrCurGuildRequestSN holds the selected guild on the Request tab; the
				// Request case resets that slot and restores the notice group.
				if (GuildRequestData_.GUILD_SN == _arrCurGuildRequestSN[1])
				{
					SetGuildBriefInfo(eGuildBriefInfo.Request);
				}
			}
			else
			{
				// Type 0 is handled with the recommend list, its scroll and slot 0.
				if (GuildRequestType_ != 0)
					return;
				for (int j = 0; j < MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_LIST_DATA.Count; j++)
				{
					if (MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_LIST_DATA[j].GUILD_SN == GuildListData_.GUILD_SN)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_LIST_DATA.RemoveAt(j);
						_RecommendData.ReuseScroll.Refresh(MonoSingleton<DataManager, DontDestroyable>.inst.LIST_GUILD_LIST_DATA.Count);
						break;
					}
				}
				if (GuildListData_.GUILD_SN == _arrCurGuildRequestSN[0])
				{
					SetGuildBriefInfo(eGuildBriefInfo.Recommend);
				}
			}
		}

		/// <summary>
		/// Updates the brief info area and the per-tab selection. SetUp shows a chosen entry's
		/// data, Clear drops both selections, and Recommend or Request drops one tab's selection
		/// when it has one. requestType_ is read only by SetUp, which does nothing while it is Max.
		/// </summary>
		public void SetGuildBriefInfo(eGuildBriefInfo briefInfoType_, eGuildRequest requestType_ = eGuildRequest.Max, UIEntry_GuildRequest requestEntry_ = null)
		{
			switch (briefInfoType_)
			{
				case eGuildBriefInfo.SetUp:
					{
						if (requestType_ == eGuildRequest.Max) break;
						_GuildBriefInfo.tmGroupNotice.gameObject.Hide();
						_GuildBriefInfo.tmGroupInfo.gameObject.Show();
						// SetUp does not store the entry itself; SetEntryGuildRequest stores it
						// before calling in.
						if (requestType_ == eGuildRequest.Request)
						{
							// A null entry means deselection: the call recurses into the Request
							// case, which resets slot 1 and shows the notice group when a guild
							// was selected.
							if (null == requestEntry_) 
								SetGuildBriefInfo(eGuildBriefInfo.Request);
							else
							{
								cGuildRequestData guildRequestData = requestEntry_.GetGuildRequestData();
								// The selected SN is saved per tab so GuildRequestDelete can tell
								// whether the removed guild is the one on display.
								_arrCurGuildRequestSN[(int)requestType_] = guildRequestData.GUILD_SN;
								SetGuildBriefInfoEmblem(guildRequestData.GUILD_EMBLEM);
								SetGuildBriefInfoLevel(guildRequestData.GUILD_LEVEL);
								SetGuildBriefInfoName(guildRequestData.GUILD_NAME);
								SetGuildBriefInfoMasterName(guildRequestData.GUILD_MASTER_NAME);
								SetGuildBriefInfoBuffLevel(guildRequestData.GUILD_BUFF_LEVEL);
								SetGuildBriefInfoRepSkill(guildRequestData.GetGuildSkillSlotData());
							}
						}
						else if (requestType_ == 0)
						{
							// Mirrors the Request branch, but reads the entry's cGuildListData and
							// uses slot 0.
							if (null == requestEntry_) 
								SetGuildBriefInfo(eGuildBriefInfo.Recommend);
							else
							{
								cGuildListData guildListData = requestEntry_.GetGuildListData();
								_arrCurGuildRequestSN[(int)requestType_] = guildListData.GUILD_SN;
								SetGuildBriefInfoEmblem(guildListData.EMBLEM);
								SetGuildBriefInfoLevel(guildListData.GUILD_LEVEL);
								SetGuildBriefInfoName(guildListData.GUILD_NAME);
								SetGuildBriefInfoMasterName(guildListData.GUILD_MASTER_NAME);
								SetGuildBriefInfoBuffLevel(guildListData.GUILD_BUFF_LEVEL);
								SetGuildBriefInfoRepSkill(guildListData.GetGuildSkillSlotData());
							}
						}
						break;
					}
				case eGuildBriefInfo.Clear:
					{
						// Resets both tab slots, indexes 0 and 1, matching the array length set in
						// Awake_Request.
						for (int i = 0; i < 2; ++i)
						{
							_arrCurEntryGuildRequest[i] = null;
							_arrCurGuildRequestSN[i] = 0;
						}
						// Every pooled row object in both scrolls has DisableSelectFrame called,
						// so no row stays highlighted.
						List<RectTransform> pool = _RecommendData.ReuseScroll.ObjectPoolList;
						for (int j = 0; j < pool.Count; ++j)
						{
							pool[j].GetComponent<UIEntry_GuildRequest>().DisableSelectFrame();
						}
						List<RectTransform> pool2 = _RequestData.ReuseScroll.ObjectPoolList;
						for (int k = 0; k < pool2.Count; ++k)
						{
							pool2[k].GetComponent<UIEntry_GuildRequest>().DisableSelectFrame();
						}
						_GuildBriefInfo.tmGroupNotice.gameObject.Show();
						_GuildBriefInfo.tmGroupInfo.gameObject.Hide();
						break;
					}
				case eGuildBriefInfo.Recommend:
					{
						// Does nothing unless slot 0 holds a guild SN above zero, so clearing an
						// unselected tab leaves the display as it is.
						if (_arrCurGuildRequestSN[0] > 0)
						{
							List<RectTransform> pool = _RecommendData.ReuseScroll.ObjectPoolList;
							for (int i = 0; i < pool.Count; ++i)
							{
								pool[i].GetComponent<UIEntry_GuildRequest>().DisableSelectFrame();
							}
							_arrCurEntryGuildRequest[0] = null;
							_arrCurGuildRequestSN[0] = 0;
							_GuildBriefInfo.tmGroupNotice.gameObject.Show();
							_GuildBriefInfo.tmGroupInfo.gameObject.Hide();
						}
						break;
					}
				case eGuildBriefInfo.Request:
					{
						// Same as the Recommend case, for slot 1 and the request scroll.
						if (_arrCurGuildRequestSN[1] > 0)
						{
							List<RectTransform> pool = _RequestData.ReuseScroll.ObjectPoolList;
							for (int i = 0; i < pool.Count; ++i)
							{
								pool[i].GetComponent<UIEntry_GuildRequest>().DisableSelectFrame();
							}
							_arrCurEntryGuildRequest[1] = null;
							_arrCurGuildRequestSN[1] = 0;
							_GuildBriefInfo.tmGroupNotice.gameObject.Show();
							_GuildBriefInfo.tmGroupInfo.gameObject.Hide();
						}
						break;
					}
			}
		}

		/// <summary>
		/// Shows a searched guild in the brief info. Its SN goes into slot 0, the slot the
		/// Recommend case and type-0 deletes check, while no entry is stored; a null guildListData_
		/// changes nothing.
		/// </summary>
		public void SetGuildBriefInfoSearch(GuildListData guildListData_, GuildSkillSlotData guildSkillSlotData_)
		{
			if (guildListData_ == null)
				return;
			_GuildBriefInfo.tmGroupNotice.gameObject.Hide();
			_GuildBriefInfo.tmGroupInfo.gameObject.Show();
			_arrCurGuildRequestSN[0] = guildListData_.Guild_SN;
			SetGuildBriefInfoEmblem(guildListData_.Emblem);
			SetGuildBriefInfoLevel(guildListData_.Level);
			SetGuildBriefInfoName(guildListData_.GuildName);
			SetGuildBriefInfoMasterName(guildListData_.GuildMasterName);
			SetGuildBriefInfoBuffLevel(guildListData_.GuildBuffLevel);
			SetGuildBriefInfoRepSkill(guildSkillSlotData_);
		}

		/// <summary>
		/// type_ is cast straight to an index, so only values 0 and 1 fit the two-slot arrays from
		/// Awake_Request.
		/// </summary>
		public UIEntry_GuildRequest GetEntryGuildRequest(eGuildRequest type_)
		{
			return _arrCurEntryGuildRequest[(int)type_];
		}
		/// <summary>
		/// Stores the entry, then SetUp fills the brief info from it; a null entry instead clears
		/// that tab's selection.
		/// </summary>
		public void SetEntryGuildRequest(eGuildRequest type_, UIEntry_GuildRequest entry_)
		{
			_arrCurEntryGuildRequest[(int)type_] = entry_;
			SetGuildBriefInfo(eGuildBriefInfo.SetUp, type_, entry_);
		}
		public long GetGuildRequestSN(eGuildRequest type_)
		{
			return _arrCurGuildRequestSN[(int)type_];
		}
		/// <summary>
		/// Writes the SN only; the brief info display is not updated.
		/// </summary>
		public void SetGuildRequestSN(eGuildRequest type_, long guildSN_)
		{
			_arrCurGuildRequestSN[(int)type_] = guildSN_;
		}

		/// <summary>
		/// Caches UI references for the request screen and allocates the two-slot selection arrays.
		/// It must run before the other request-screen methods, which index these arrays and use
		/// these references.
		/// </summary>
		void Awake_Request()
		{
			_arrCurEntryGuildRequest = new UIEntry_GuildRequest[2];
			_arrCurGuildRequestSN = new long[2];
			_EtcRequestData.tmRequest = Find("Panel_GuildRequest");
			_EtcRequestData.arrTglTab = new Toggle[2];
			// These two lookups are assigned again by the loop below, which finds the same names.
			_EtcRequestData.arrTglTab[0] = _EtcRequestData.tmRequest.Find<Toggle>("Panel_Request/ToggleGroup_Menu/Toggle_GuildTab_01");
			_EtcRequestData.arrTglTab[1] = _EtcRequestData.tmRequest.Find<Toggle>("Panel_Request/ToggleGroup_Menu/Toggle_GuildTab_02");
			for (int i = 0; i < _EtcRequestData.arrTglTab.Length; ++i)
			{
				Transform tmRequestMenu = _EtcRequestData.tmRequest.Find("Panel_Request/ToggleGroup_Menu");
				// Builds "Toggle_GuildTab_01" and "Toggle_GuildTab_02" for i = 0 and 1.
				string strTglTab = String.Format("Toggle_GuildTab_0{0}", i + 1);
				_EtcRequestData.arrTglTab[i] = tmRequestMenu.Find<Toggle>(strTglTab);
				// type is declared inside the loop body, so each lambda captures its own copy: tab
				// 0 reports type 0 and tab 1 reports type 1.
				eGuildRequest type = (eGuildRequest)i;
				_EtcRequestData.arrTglTab[i].AddEvent(isCheck_ => { OnValueChanged_TglTabRequest(isCheck_, type);  });
			}
			// The found button's cost label shows the create price from the guild info table,
			// formatted by ToStringMoney.
			string   strCost  = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_InfoData().Create_Price.ToStringMoney();
			_EtcRequestData.tmRequest.Find<Text>("Panel_Request/Button_Found/Text_Cost").text = strCost;
			_EtcRequestData.tmRequest.Find<Button>("Panel_Request/Button_Found").AddEvent(OnClick_BtnCreate);

			_RequestData.ReuseScroll = _EtcRequestData.tmRequest.Find("Panel_Request/Group_Request").GetComponent<VerticalReuseScroll>();
			_RecommendData.ReuseScroll = _EtcRequestData.tmRequest.Find("Panel_Request/Group_Recommend").GetComponent<VerticalReuseScroll>();
			_RecommendData.inputSearch = _EtcRequestData.tmRequest.Find("Panel_Request/InputField_Name").GetComponent<InputField>();
			_RecommendData.btnSearch = _EtcRequestData.tmRequest.Find("Panel_Request/Button_Search").GetComponent<Button>();
			_RecommendData.btnRefresh = _EtcRequestData.tmRequest.Find("Panel_Request/Button_Refresh").GetComponent<Button>();

			// Listeners are added here without removal, so running Awake_Request a second time
			// would attach each handler twice.
			_RecommendData.inputSearch.onEndEdit.AddListener(OnInputSearchEndEdit);
			_RecommendData.btnSearch.onClick.AddListener(OnClick_BtnSearch_Request);
			_RecommendData.btnRefresh.onClick.AddListener(OnClick_BtnRefresh_Request);

			_GuildBriefInfo.tmGroupNotice = _EtcRequestData.tmRequest.Find("Panel_Request/Group_Info/Group_Notice");
			_GuildBriefInfo.tmGroupInfo = _EtcRequestData.tmRequest.Find("Panel_Request/Group_Info/Group_Info");
			_GuildBriefInfo.imgEmblem = _GuildBriefInfo.tmGroupInfo.Find<Image>("Image_GuildIcon");
			_GuildBriefInfo.txtLevel = _GuildBriefInfo.tmGroupInfo.Find<Text>("Text_Level");
			_GuildBriefInfo.txtName = _GuildBriefInfo.tmGroupInfo.Find<Text>("Text_GuildName");
			_GuildBriefInfo.txtMasterName = _GuildBriefInfo.tmGroupInfo.Find<Text>("Text_MasterName");
			_GuildBriefInfo.txtBuffLevel = _GuildBriefInfo.tmGroupInfo.Find<Text>("Text_BuffValue");
			// Four representative skill slots, GuildBuff_Slot_01 to _04, each with a child
			// Image_Empty and Text_Level found under its icon; the fields are written into the
			// existing array elements.
			_GuildBriefInfo.arrRepSkill = new sGuildRepSkillInfo[4];
			for (int i = 0; i < _GuildBriefInfo.arrRepSkill.Length; ++i)
			{
				string strSlotName = String.Format("GuildBuff_Slot_0{0}", i + 1);
				_GuildBriefInfo.arrRepSkill[i].imgIcon = _GuildBriefInfo.tmGroupInfo.Find<Image>(strSlotName);
				_GuildBriefInfo.arrRepSkill[i].imgEmptry = _GuildBriefInfo.arrRepSkill[i].imgIcon.transform.Find<Image>("Image_Empty");
				_GuildBriefInfo.arrRepSkill[i].txtLevel = _GuildBriefInfo.arrRepSkill[i].imgIcon.transform.Find<Text>("Text_Level");
			}
		}

		/// <summary>
		/// Resets the request screen: selections are cleared first, then both tabs are set up and
		/// the search box is emptied.
		/// </summary>
		void InitRequest()
		{
			SetGuildBriefInfo(eGuildBriefInfo.Clear);
			SetUp_Request(eGuildRequest.Request);
			SetUp_Request(eGuildRequest.Recommend);
			_RecommendData.inputSearch.text = string.Empty;
		}
        #endregion

    }
}
