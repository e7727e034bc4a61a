/*
 * Drives the main tab of the guild panel: the member list with attendance counts and the reward
 * button, plus the guild info block with its buff, notice and introduction tabs. Awake_Main finds
 * the UI objects once and wires the buttons, InitMain resets the sort state, and the SetGuildMain*
 * methods are called with server data to update DataManager and the matching labels. Attendance
 * runs as a round trip: UpdateGuildAttendance may send the attendance packet, the reply bumps
 * today's count, and Update_Main then re-checks each call whether the reward can be claimed. Most
 * click handlers do nothing while _isBuffDirectionStart is true, and several handlers share the
 * pending-join flag _isGuildJoin.
 */
using VELDANIA;
using Packet;
using Packet.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public partial class UIPanel_GuildMain : UIPanel
    {
		#region MAIN

		/// <summary>
		/// Every later member of this tab relies on these lookups, so it must run before any
		/// SetGuildMain* call; a missing child path leaves a field null and fails later rather than
		/// here.
		/// </summary>
		void Awake_Main()
		{
			#region GUILD_MEMBER

			_GuildMemberData.tmMember					= _EtcMainData.tmMain.Find("Panel_Guild_Main/Panel_Guild_Member");
			_GuildMemberData.tmRewardNew				= _GuildMemberData.tmMember.Find("Group_Attend/Button_Reward/Image_New");
			_GuildMemberData.ReuseScroll				= _GuildMemberData.tmMember.Find("Mask_GuildMemberList").GetComponent<VerticalReuseScroll>();
			_GuildMemberData.txtCurCount				= _GuildMemberData.tmMember.Find("Text_Guild_Value").GetComponent<Text>();
			_GuildMemberData.txtMaxCount				= _GuildMemberData.tmMember.Find("Text_Guild_ValueMAX").GetComponent<Text>();
			_GuildMemberData.txtYesterday				= _GuildMemberData.tmMember.Find("Group_Attend/Text_Guild_YesterdayValue").GetComponent<Text>();
			_GuildMemberData.txtToday					= _GuildMemberData.tmMember.Find("Group_Attend/Text_Guild_AttendValue").GetComponent<Text>();
			_GuildMemberData.imgSortLevel				= _GuildMemberData.tmMember.Find("Button_Name/Image_UpDown").GetComponent<Image>();
			_GuildMemberData.imgSortConnect				= _GuildMemberData.tmMember.Find("Button_Login/Image_UpDown").GetComponent<Image>();
			_GuildMemberData.btnSortLevel				= _GuildMemberData.tmMember.Find("Button_Name").GetComponent<UnityEngine.UI.Button>();
			_GuildMemberData.btnSortConnect				= _GuildMemberData.tmMember.Find("Button_Login").GetComponent<UnityEngine.UI.Button>();
			_GuildMemberData.btnReward					= _GuildMemberData.tmMember.Find("Group_Attend/Button_Reward").GetComponent<UnityEngine.UI.Button>();
			_GuildMemberData.btnRewardInfo				= _GuildMemberData.tmMember.Find("Group_Attend/Button_RewardInfo").GetComponent<UnityEngine.UI.Button>();

			_GuildMemberData.btnSortLevel.onClick.AddListener(OnClick_BtnMainSortLevel);
			_GuildMemberData.btnSortConnect.onClick.AddListener(OnClick_BtnMainSortConnect);
			_GuildMemberData.btnReward.onClick.AddListener(OnClick_BtnReward);
			_GuildMemberData.btnRewardInfo.onClick.AddListener( OnClick_BtnRewardInfo );

			#endregion

			#region GUILD_INFO

			_GuildInfoData.tmInfo						= _EtcMainData.tmMain.Find("Panel_Guild_Main/Panel_Guild_Info");
			// Two panels: slot 0 is the buff group and slot 1 is the shared notice/introduction
			// group; ShowGuildInfoTabPanel indexes this array by the panel enum's int value.
			_GuildInfoData.arrTmGuildInfoTabPanel		= new Transform[2];
			_GuildInfoData.arrTmGuildInfoTabPanel[0]	= _GuildInfoData.tmInfo.Find("Group_Buff");
			_GuildInfoData.arrTmGuildInfoTabPanel[1]	= _GuildInfoData.tmInfo.Find("Group_GuildInfo");
            _GuildInfoData.sbGuildInfoTabPanel          = _GuildInfoData.tmInfo.Find<Scrollbar>("Group_GuildInfo/Scrollbar");
            _GuildInfoData.imgEmblem					= _GuildInfoData.tmInfo.Find("Image_Guild_Symbol").GetComponent<Image>();
			_GuildInfoData.txtLevel						= _GuildInfoData.tmInfo.Find("Text_Guild_Level").GetComponent<Text>();
			_GuildInfoData.txtName						= _GuildInfoData.tmInfo.Find("Text_Guild_Name").GetComponent<Text>();
			_GuildInfoData.txtPoint						= _GuildInfoData.tmInfo.Find("Text_Guild_PointValue").GetComponent<Text>();
			_GuildInfoData.txtRank						= _GuildInfoData.tmInfo.Find("Text_Guild_RankValue").GetComponent<Text>();
			_GuildInfoData.txtNotice					= _GuildInfoData.tmInfo.Find("Group_GuildInfo/Grid/Text").GetComponent<Text>();
			_GuildInfoData.txtBuffLevel					= _GuildInfoData.tmInfo.Find("Group_Buff/Text_Title").GetComponent<Text>();
			_GuildInfoData.tmGuildMatchUpBadge			= _GuildInfoData.tmInfo.Find("Button_GuildArena/Image_New");
			_GuildInfoData.tmGuildRaceBadge				= _GuildInfoData.tmInfo.Find("Button_GuildBattle/Image_New");

			_GuildInfoData.btnGuildMatchUp				= _GuildInfoData.tmInfo.Find("Button_GuildArena").GetComponent<Button>();
			_GuildInfoData.btnGuildRace					= _GuildInfoData.tmInfo.Find("Button_GuildBattle").GetComponent<Button>();
			_GuildInfoData.btnGuildRace.onClick.AddListener(OnClick_BtnGuildRace);
			_GuildInfoData.btnGuildMatchUp.onClick.AddListener( OnClick_BtnGuildMatchUp );

			// Three toggles map onto only two panels, because the notice and introduction tabs
			// share one panel and one text label.
			_GuildInfoData.arrTglGuildInfoTab			= new Toggle[3];
			for (int i = 0; i < _GuildInfoData.arrTglGuildInfoTab.Length; i++)
			{
				var btn_transform = _GuildInfoData.tmInfo.Find( "ToggleGroup_Info" );
				// For i = 0, 1, 2 this builds Toggle_Tab_01, Toggle_Tab_02 and Toggle_Tab_03.
				string btn_name = "Toggle_Tab_0" + (1 + i);
				_GuildInfoData.arrTglGuildInfoTab[i] = btn_transform.Find<Toggle>(btn_name);

				// Copied into a fresh local each pass because a lambda capturing i itself would
				// see its final value 3 in every handler.
				var btn_type = (eGuildInfoTabBtn)i;
				_GuildInfoData.arrTglGuildInfoTab[i].AddEvent((bool IsSelect_) => { OnValueChanged_TabGuildInfo(IsSelect_, btn_type); });
			}
			ShowGuildInfoTabPanel(eGuildInfoTabBtnPanel.GuildBuff);

			#endregion

			// Starts disabled; only UpdateGuildAttendanceRewardCheck turns it back on once a
			// reward is claimable.
			_GuildMemberData.btnReward.DisableEx();

			// Race and match-up buttons follow the content switches in GameConfig, so a closed
			// mode shows a disabled button instead of being hidden.
			if( GameConfig.OpenContents_GuildRace == true )
			{
				_GuildInfoData.btnGuildRace.EnableEx();
			}
			else
			{
				_GuildInfoData.btnGuildRace.DisableEx();
			}

			if( GameConfig.OpenContents_GuildMatchUp == true )
			{
				_GuildInfoData.btnGuildMatchUp.EnableEx();
			}
			else
			{
				_GuildInfoData.btnGuildMatchUp.DisableEx();
			}
		}

		/// <summary>
		/// Clearing both flags means the next click on either sort button sorts descending, and the
		/// arrows are reset to match.
		/// </summary>
		void InitMain()
		{
			_GuildMemberData.imgSortLevel.transform.localRotation = new Quaternion(0f,0f,0f,0f);
			_GuildMemberData.IsSortDesc_Level = false;

			_GuildMemberData.imgSortConnect.transform.localRotation = new Quaternion(0f,0f,0f,0f);
			_GuildMemberData.IsSortDesc_Connect = false;

			_isGuildJoin = false;
		}

		/// <summary>
		/// The reward check is skipped until today's attendance is recorded, and then it repeats on
		/// every call so the button follows the date and counts.
		/// </summary>
		void Update_Main()
		{
			if (MonoSingleton<DataManager>.inst.MY_GUILD_MEMBER_DATA.ATTENDANCE == true)
			{
				UpdateGuildAttendanceRewardCheck();
			}
		}

		#endregion

		#region LOGIC

		void SetGuildMainEmblem(int EmblemIndex_)
		{
			sImageData EmblemImageData_ = MonoSingleton<AssetManager>.inst.FindImage_GuildMarkIcon( EmblemIndex_ );
			_GuildInfoData.imgEmblem.SetSource( EmblemImageData_ );
		}

		/// <summary>
		/// The label shows the value DataManager holds after Apply_Level, not the raw argument, so
		/// both always agree.
		/// </summary>
		void SetGuildMainLevel(int Level_)
		{
			MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.Apply_Level(Level_);
			_GuildInfoData.txtLevel.text = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_LEVEL.ToStringLevel();
		}

		void SetGuildMainName(string GuildName_)
		{
			MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildName(GuildName_);
			_GuildInfoData.txtName.text = GuildName_;
		}

		/// <summary>
		/// The "###,##0" format groups thousands and prints at least one digit: 0 gives "0",
		/// 1234567 gives "1,234,567".
		/// </summary>
		void SetGuildMainPoint(int Point_)
		{
			MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.Apply_Point(Point_);
			_GuildInfoData.txtPoint.text = MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.CUR_GUILD_POINT.ToString("###,##0");
		}

		/// <summary>
		/// Negative ranks are shown as 0: -1 prints "0", while 12345 prints "12,345".
		/// </summary>
		void SetGuildMainRank(int Rank_)
		{
			Rank_ = (Rank_ >= 0) ? Rank_ : 0;
			_GuildInfoData.txtRank.text = Rank_.ToString("###,##0");
		}

		/// <summary>
		/// The same count is written to both the member view and the admin view so they stay in
		/// sync; the reward check and the reward packet both read it.
		/// </summary>
		void SetGuildMainYesterday(int Day_)
		{
			_GuildMemberData.AttendanceYesterday = Day_;
			_GuildMemberData.txtYesterday.text = _GuildMemberData.AttendanceYesterday.ToString("###,##0");
			_GuildAdminData.txtYesterday.text = _GuildMemberData.AttendanceYesterday.ToString("###,##0");
		}

		/// <summary>
		/// RecvPkt_GuildAttendance calls this with the current value plus one, so the count goes up
		/// locally without a refetch.
		/// </summary>
		void SetGuildMainToday(int Day_)
		{
			_GuildMemberData.AttendanceToday = Day_;
			_GuildMemberData.txtToday.text = _GuildMemberData.AttendanceToday.ToString("###,##0");
			_GuildAdminData.txtToday.text = _GuildMemberData.AttendanceToday.ToString("###,##0");
		}

		/// <summary>
		/// The notice is always stored, but the shared text label is only overwritten while the
		/// notice toggle is on, so an open introduction is not replaced.
		/// </summary>
		void SetGuildMainNotice(string Notice_)
		{
			_GuildInfoData.Notice = Notice_;
			if (_GuildInfoData.arrTglGuildInfoTab[1].isOn)
			{
				_GuildInfoData.txtNotice.text = _GuildInfoData.Notice;
			}
			
			// 공지 채팅 등록
			MonoSingleton<DataManager>.inst.SetGuildNoticeChatMsg(_GuildInfoData.Notice, false);
		}

		/// <summary>
		/// Same rule as the notice: stored always, shown only while the introduction toggle is on.
		/// </summary>
		void SetGuildMainIntro(string Introduction_)
		{
			_GuildInfoData.Introduction = Introduction_;
			if( _GuildInfoData.arrTglGuildInfoTab[2].isOn )
			{
				_GuildInfoData.txtNotice.text = _GuildInfoData.Introduction;
			}
		}

		void SetGuildMainFreeJoin(bool IsFreeJoin_)
		{
			_GuildInfoData.IsFreeJoin = IsFreeJoin_;
		}

		void SetGuildMainBuffLevel(int GuildBuffLevel_)
		{
			MonoSingleton<DataManager>.inst.MY_GUILD_INFO_DATA.Apply_BuffLevel(GuildBuffLevel_);
			// The title is text message 20502 followed by the level string, joined by one space.
			_GuildInfoData.txtBuffLevel.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20502) + " " + GuildBuffLevel_.ToStringLevel();
		}

		void SetGuildMainBuffData(Packet.Data.GuildBuffDataMap GuildBuffDataMap_)
		{
			// Buff data is rebuilt first so that Clear_Buff and SetUp_Buff, run in that order,
			// work from the new map.
			MonoSingleton<DataManager>.inst.MakeGuildBuffData(GuildBuffDataMap_);

			Clear_Buff();
			SetUp_Buff();
		}

		/// <summary>
		/// All replaces the whole member list, Select merges in the given members, and any other
		/// value (the sort buttons pass None with no map) only redraws the current list.
		/// </summary>
		void SetGuildMainMemberData(eGuildRefresh eRefresh_, Packet.Data.GuildMemberDataMap GuildMemberDataMap_ = null)
		{
			if (eRefresh_ == eGuildRefresh.All)
			{
				MonoSingleton<DataManager>.inst.MakeGuildMemberData(GuildMemberDataMap_);
			}
			else if (eRefresh_ == eGuildRefresh.Select)
			{
				MonoSingleton<DataManager>.inst.MakeGuildMemberDataSelect(GuildMemberDataMap_);
			}

			int TotalCount_ = MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA.Count;

			var entry = MonoSingleton<AssetManager>.inst.GetEntry<UIEntry_GuildMember>();
			// The reuse scroll gets the row prefab, the row count and a callback that binds each
			// pooled row to the member at its index in LIST_GUILD_MEMBER_DATA.
			_GuildMemberData.ReuseScroll.SetUp(
				entry.GameObject, 
				TotalCount_,
				(rect_, index_ ) =>
				{
					cGuildMemberData Custom_ = MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA[index_];

					rect_.GetComponent<UIEntry_GuildMember>().SetUp(index_, Custom_);
				});
			_GuildMemberData.txtCurCount.text = TotalCount_.ToString();
			// The maximum comes from the guild info table rather than from server data.
			_GuildMemberData.txtMaxCount.text = MonoSingleton<TableManager>.inst.GetGuildInfo_InfoData().MaxCount.ToString();
		}

		/// <summary>
		/// Attendance is sent only for a player who is in a guild (GUILD_SN above 0), has not
		/// attended, and whose last attendance time is not today.
		/// </summary>
		void UpdateGuildAttendance()
		{
			bool IsSend_ = false;

			if (MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_SN > 0)
			{
				if (MonoSingleton<DataManager>.inst.MY_GUILD_MEMBER_DATA.ATTENDANCE == false)
				{
					DateTime AttendanceTime_ = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_ATTENDANCE_TIME;
					if (AttendanceTime_.IsSameDay(DateTime.Now) == false)
					{
						SendPkt_GuildAttendance();
						IsSend_ = true;
					}
				}
			}

			// When attendance is sent, the pending join history goes out from
			// RecvPkt_GuildAttendance instead, so it is sent only once on either path.
			if (IsSend_ == false)
			{				
				if( _isGuildJoin == true )
				{
					MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.GuildJoin );
					_isGuildJoin = false;						
				}				
			}
		}

		/// <summary>
		/// The reward can be claimed once per day, and only once yesterday's guild-wide attendance
		/// reaches MIN_GUILD_ATTENDANCE_REWARD.
		/// </summary>
		void UpdateGuildAttendanceRewardCheck()
		{
			DateTime X = MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.GUILD_ATTENDANCE_REWARD_TIME;
			DateTime Y = DateTime.Now;

			// 보상 시간이 오늘 날짜라면, 혹은, 출첵이 3회 미만일 때는, 길드 출석 보상 버튼 비활성화
			if (X.IsSameDay(Y) == true || _GuildMemberData.AttendanceYesterday < MIN_GUILD_ATTENDANCE_REWARD)
			{				
				// Both the member and admin reward buttons, the new marker and the first tab badge
				// are switched together so none of them disagrees with the others.
				_GuildMemberData.btnReward.DisableEx();
				_GuildAdminData.btnReward.DisableEx();
				_GuildMemberData.tmRewardNew.Hide();
				_EtcMainData.tgBadge[0].Hide();
				MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.AttendanceReward, false);
			}
			else
			{				
				_GuildMemberData.btnReward.EnableEx();
				_GuildAdminData.btnReward.EnableEx();
				_GuildMemberData.tmRewardNew.Show();
				_EtcMainData.tgBadge[0].Show();
				MonoSingleton<DataManager>.inst.SetNewMark_Lobby(eNewMark_Lobby.Guild, true);
				MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.AttendanceReward, true);
			}
		}

		/// <summary>
		/// Returns the reward tier for yesterday's attendance by walking adjacent pairs of table
		/// rows and taking the lower bound of the range that holds the count: with tiers 3, 5 and
		/// 10 and a count of 7, the pair (5, 10) matches and 5 is returned.
		/// </summary>
		int GetAttendanceCount()
		{
			//이번 출첵이 내일 출첵시 받을 수 있는 것보다 높다면, 이번 출첵이 가장 높은 출첵으로 대체   
			List<Txt_Guild_AttendanceRewardInfoData> Template_				= MonoSingleton<TableManager>.inst.TXT_GUILD_ATTENDANCE_REWARD.GetTxtGuildAttendanceList();
			Txt_Guild_AttendanceRewardInfoData Prev_						= null;
			Txt_Guild_AttendanceRewardInfoData Next_						= null;

			// With fewer than two table rows there is no pair to compare and the result is -1.
			int Count_ = Template_.Count - 1;
			if (Count_ <= 0)
				return -1;

			for (int i = 0; i < Count_; i++)
			{
				Prev_ = Template_[i];
				Next_ = Template_[i + 1];

				// A null row on either side skips that pair, so a gap can make a count fall
				// through to the final return.
				if (Prev_ == null || Next_ == null)
					continue;

				if (Prev_.TotalCount <= _GuildMemberData.AttendanceYesterday && _GuildMemberData.AttendanceYesterday < Next_.TotalCount)
				{
					return Prev_.TotalCount;
				}
			}

			// Reached when no pair matched, for example a count of 12 with tiers 3, 5 and 10,
			// which returns the top tier 10.
			return Template_[Count_].TotalCount;
		}

		/// <summary>
		/// Only the panel whose index equals the enum's int value stays active; all others are
		/// deactivated.
		/// </summary>
		void ShowGuildInfoTabPanel(eGuildInfoTabBtnPanel type_)
		{
			for (int i = 0; i < _GuildInfoData.arrTmGuildInfoTabPanel.Length; i++)
			{
				var Select_ = ((int)type_ == i) ? true : false;
                _GuildInfoData.arrTmGuildInfoTabPanel[i].gameObject.SetActive(Select_);
			}
		}

		/// <summary>
		/// Locks or unlocks every info tab toggle at once.
		/// </summary>
		void EventGuildInfoTabBtn(bool isActive_)
		{
			for (int i = 0; i < _GuildInfoData.arrTglGuildInfoTab.Length; i++)
			{
				_GuildInfoData.arrTglGuildInfoTab[i].interactable = isActive_;
			}
		}

		/// <summary>
		/// Each feature's badge is set from its own new marks, and the first tab badge shows if any
		/// of them is on, so it must run after the marks are updated.
		/// </summary>
		void UpdateNewMark()
		{
			bool Show = false;

			// 길드 출석 보상 수령 가능
			if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.AttendanceReward))
			{
				Show = true;
				_GuildMemberData.tmRewardNew.Show();
			}
			else
			{
				_GuildMemberData.tmRewardNew.Hide();
			}

			// 길드 습격전
			if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildRacePlayCount)
				|| MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildRaceReward))
			{
				Show = true;
				_GuildInfoData.tmGuildRaceBadge.Show();
			}
			else
			{
				_GuildInfoData.tmGuildRaceBadge.Hide();
			}

			// 길드 대표전
			if (MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchPlayCount)
				|| MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchTodayReward)
				|| MonoSingleton<DataManager>.inst.GetNewMark_Guild(eNewMark_Guild.GuildMatchSeasonReward) )
			{
				Show = true;
				_GuildInfoData.tmGuildMatchUpBadge.Show();
			}
			else
			{
				_GuildInfoData.tmGuildMatchUpBadge.Hide();
			}

			// 길드 배지 갱신
			if (Show == false)
			{
				_EtcMainData.tgBadge[0].Hide();
			}
			else
			{
				_EtcMainData.tgBadge[0].Show();
			}
		}

		#endregion

		#region BUTTON

		/// <summary>
		/// The list is sorted in place and redrawn with None, so sorting keeps the loaded data and
		/// only changes the order and the arrow's rotation.
		/// </summary>
		public void OnClick_BtnMainSortLevel()
		{
			if(_isBuffDirectionStart == true) return;

			if (_GuildMemberData.IsSortDesc_Level == false)
			{
				MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager>.inst.SortDesc_GuildMemberLevel);
				SetGuildMainMemberData(eGuildRefresh.None);
				_GuildMemberData.imgSortLevel.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
				_GuildMemberData.IsSortDesc_Level = true;
			}
			else
			{
				MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager>.inst.SortAsc_GuildMemberLevel);
				SetGuildMainMemberData(eGuildRefresh.None);
				_GuildMemberData.imgSortLevel.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				_GuildMemberData.IsSortDesc_Level = false;
			}
		}

		/// <summary>
		/// Same toggle pattern as the level sort, using the connection comparers and the login
		/// arrow.
		/// </summary>
		public void OnClick_BtnMainSortConnect()
		{
			if (_isBuffDirectionStart == true) return;

			if (_GuildMemberData.IsSortDesc_Connect == false)
			{
				MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager>.inst.SortDesc_GuildMemberConnect);
				SetGuildMainMemberData(eGuildRefresh.None);
				_GuildMemberData.imgSortConnect.transform.localRotation = new Quaternion(180f, 0f, 0f, 0f);
				_GuildMemberData.IsSortDesc_Connect = true;
			}
			else
			{
				MonoSingleton<DataManager>.inst.LIST_GUILD_MEMBER_DATA.Sort(MonoSingleton<DataManager>.inst.SortAsc_GuildMemberConnect);
				SetGuildMainMemberData(eGuildRefresh.None);
				_GuildMemberData.imgSortConnect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				_GuildMemberData.IsSortDesc_Connect = false;
			}
		}

		public void OnClick_BtnRewardInfo()
		{
			if (_isBuffDirectionStart == true) return;

			MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildAttendance);
		}

		/// <summary>
		/// The IsSendingPacket check stops a second reward request from going out while the first
		/// is still pending.
		/// </summary>
		public void OnClick_BtnReward()
		{
			//연속입력불가
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket == true) return;
			//안내중 입력불가
			if (_isBuffDirectionStart == true) return;
			//로직
			SendPkt_GuildAttendanceReward();
		}

		public void OnClick_BtnGuildRace()
		{
			if( _isBuffDirectionStart == true ) return;

			Send_GuildRace_Castlan_Data();
		}

		public void OnClick_BtnGuildMatchUp()
		{
			if( _isBuffDirectionStart == true ) return;
			SendPkt_GuildMatchUpMyInfoLoad();
		}


		///<summary> 길드 인포 탭 토글 이벤트 호출</summary>
		public void OnValueChanged_TabGuildInfo(bool IsSelect_, eGuildInfoTabBtn type_)
		{
			if (IsSelect_ == false) return;

			//리버스시 리턴
			if (_isBuffDirectionStart == true) return;

			// The scroll goes back to the top so a long notice does not open partway down after a
			// tab switch.
			_GuildInfoData.sbGuildInfoTabPanel.value = Const.TOPMOST_SCROLL_BAR_VALUE;

			switch (type_)
			{
				case eGuildInfoTabBtn.GuildBuff:
					ShowGuildInfoTabPanel(eGuildInfoTabBtnPanel.GuildBuff);
					break;
				case eGuildInfoTabBtn.Notice:
					_GuildInfoData.txtNotice.text = _GuildInfoData.Notice;
					ShowGuildInfoTabPanel(eGuildInfoTabBtnPanel.Notice);
					break;
				case eGuildInfoTabBtn.Introduction:
					_GuildInfoData.txtNotice.text = _GuildInfoData.Introduction;
					ShowGuildInfoTabPanel(eGuildInfoTabBtnPanel.Notice);
					break;
				default:
					// 잘못된 요청

					break;
			}
		}

		#endregion

		#region PACKET

		/// <summary>
		/// The reply is handled by RecvPkt_GuildAttendance through the callback passed to
		/// SendPacket.
		/// </summary>
		void SendPkt_GuildAttendance()
		{
			PKTGuildAttendance _SendPacket = new PKTGuildAttendance();
			_SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			_SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			MonoSingleton<NetworkManager>.inst.SendPacket(_SendPacket, RecvPkt_GuildAttendance);
		}

		void RecvPkt_GuildAttendance(IPacket pkt_)
		{
			PKTGuildAttendanceResult packet =(PKTGuildAttendanceResult)pkt_;
			
			switch (packet.ResultCode)
			{
				case PKTGuildAttendanceResult.eResultCode.SUCCEED:
					{
						MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN( packet.Guild_SN );
						// SetGuildAttendance gives the row index for the player, and the row is
						// marked only when that index is within the pooled rows.
						var Index_ = MonoSingleton<DataManager>.inst.SetGuildAttendance( packet );

						SetGuildMainToday(_GuildMemberData.AttendanceToday + 1);
						if (Index_ < _GuildMemberData.ReuseScroll.ObjectPoolList.Count)
						{
							RectTransform rect = _GuildMemberData.ReuseScroll.ObjectPoolList[Index_];

							rect.GetComponent<UIEntry_GuildMember>().SetAttendance(true);
						}

						// On the first attendance after joining, the join history message takes
						// the place of the attendance popup.
						if (_isGuildJoin == true)
						{							
							MonoSingleton<UIManager>.inst.CanvasLobby.PanelGuildMain.SendPktGuildHistory(Packet.DataType.eGuildHistory.System, eGuildSystemMessage.GuildJoin );
							_isGuildJoin = false;						
						}
						else
						{
							MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20557));	// 출석 하였습니다.
						}

						// 길드 출석
						MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.Attendance, false);
					}
					break;
				// Not being a member, or missing guild data on the server, clears the local guild
				// state in both the panel and DataManager, leaves the panel and shows the server's
				// result popup.
				case PKTGuildAttendanceResult.eResultCode.NOT_GUILD_MEMBER:
					{
						// 현지 정보만 정리
						GuildDataClear();
						MonoSingleton<DataManager>.inst.GuildDataClear(false);

						//로비창 제거
						MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
						//길드 팝업
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
				case PKTGuildAttendanceResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
					{
						// 현지 정보만 정리
						GuildDataClear();
						MonoSingleton<DataManager>.inst.GuildDataClear(false);

						//로비창 제거
						MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
						//길드 팝업
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
				default:
					{
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
			}
		}

		/// <summary>
		/// Sends yesterday's guild-wide attendance count as the total the reward is based on.
		/// </summary>
		void SendPkt_GuildAttendanceReward()
		{
			PKTGuildAttendanceReward _SendPacket = new PKTGuildAttendanceReward();
			_SendPacket.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			_SendPacket.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			_SendPacket.TotalAttendanceCount = _GuildMemberData.AttendanceYesterday;
			MonoSingleton<NetworkManager>.inst.SendPacket(_SendPacket, RecvPkt_GuildAttendanceReward);
		}

		void RecvPkt_GuildAttendanceReward(IPacket pkt_)
		{
			PKTGuildAttendanceRewardResult packet = (PKTGuildAttendanceRewardResult)pkt_;
			
			switch (packet.ResultCode)
			{
				case PKTGuildAttendanceRewardResult.eResultCode.SUCCEED:
					{
						UpdateNewMark();

						// 현지 갱신
						MonoSingleton<DataManager>.inst.SetNewMark_Guild(eNewMark_Guild.AttendanceReward, false);
						MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildSN( packet.Guild_SN );
						MonoSingleton<DataManager>.inst.InitMailDataList(true, packet.MailDataList, true);
						MonoSingleton<DataManager>.inst.ACCOUNT_GUILD_INFO_DATA.Apply_GuildAttendanceReward(packet.GuildAttendanceRewardDateTime);

						// The confirm popup receives the tier from GetAttendanceCount, which reads
						// the same yesterday count that was sent.
						MonoSingleton<UIManager>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.RewardConfirm, eRewardConfirmType.GuildAttendance, GetAttendanceCount());
					}
					break;
				// Handled the same way as the matching failure codes of the attendance reply.
				case PKTGuildAttendanceRewardResult.eResultCode.NOT_GUILD_MEMBER:
					{
						// 현지 정보만 정리
						GuildDataClear();
						MonoSingleton<DataManager>.inst.GuildDataClear(false);

						//로비창 제거
						MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
						//길드 팝업
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
				case PKTGuildAttendanceRewardResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
					{
						// 현지 정보만 정리
						GuildDataClear();
						MonoSingleton<DataManager>.inst.GuildDataClear(false);

						//로비창 제거
						MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
						//길드 팝업
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
				default:
					{
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(packet, packet.ResultCode);
					}
					break;
			}
		}

		#endregion
    }
}
