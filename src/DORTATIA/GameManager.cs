/*
 * Runs the lobby and keeps running across scene changes. It writes currency, point, stage and
 * storage changes into DataManager and refreshes whichever UIManager panels are open. It also
 * drives the sequence of work done after entering the lobby. That sequence is a step counter over
 * eLobbyFirstWork: ProcessLobbyFirstWork advances it, runs the step through StartLobbyFirstWork,
 * then asks CheckLobbyFirstWorkEscape whether to move on at once or wait. A waiting step resumes
 * when a packet receive handler, a shop popup close or the wait-popup button calls
 * ProcessLobbyFirstWork again. The attendance flag array and DataManager's shop popup flags are
 * the shared state these paths set and clear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORTATIA;
using VELDANIA;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml;
using System.Linq;
using Packet;

namespace DORTATIA
{
	public class GameManager : MonoManager<GameManager, DontDestroyable>
	{
		#region property
		/// <summary> stage mode; ObjectSkillSlot gives the Defence mode its own attack sound </summary>
		public eStageMode StageMode { get; set; }

		/// <summary>
		/// Set to false when the GroupPopup step is checked and to true when the TutorialProcess
		/// step is checked, so it reads true only after the sequence has reached its tutorial step.
		/// </summary>
		public bool IsProcessLobbyFirstWork
		{
			get { return _isProcessLobbyFirstWork; }
			private set { }
		}

		public bool IsStageClear
		{
			get { return _isStageClear; }
			set { _isStageClear = value; }
		}

		/// <summary>
		/// True while any lobby popup flag or pending attendance flag is set.
		/// ContinuousAdventureProcess uses it to abort an automatic run rather than open stage
		/// panels over a popup.
		/// </summary>
		public bool IsPopupShow
		{
			get
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) ||
					MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.TargetSale) ||
					_arrIsAttendancePacket[0] ||
					_arrIsAttendancePacket[1] ||
					_arrIsAttendancePacket[2] ||
					_arrIsAttendancePacket[3])
				{
					return true;
				}
				return false;
			}
			private set { }
		}
		#endregion
		#region private valrable
		/// <summary>
		/// Current step of the lobby sequence. Initialize sets it to None, so the first
		/// ProcessLobbyFirstWork call runs the enum value right after None.
		/// </summary>
		private eLobbyFirstWork _curLobbyFirstWorkType;
		/// <summary>
		/// Backing field for IsProcessLobbyFirstWork. It is written only inside
		/// CheckLobbyFirstWorkEscape.
		/// </summary>
		private bool _isProcessLobbyFirstWork;
		private bool _isStageClear;
		/// <summary>
		/// Set when the event attendance packet is sent during the current pass.
		/// ShowEventDailyRewardPopup opens nothing while it is false.
		/// </summary>
		private bool _isEventDailyRewardPacket;
		/// <summary>
		/// Set by a successful daily reward response and consumed by the DailyRewardShow step,
		/// which opens the attendance popup once and clears it.
		/// </summary>
		private bool _isAttendanceSucceed;
		/// <summary>
		/// Pending-work flags read by IsPopupShow and CheckLobbyFirstWorkEscape: [0] event
		/// attendance request in flight, [1] consecutive attendance popup open, [2] accrued
		/// attendance popup open, [3] daily reward request in flight.
		/// </summary>
		private bool[] _arrIsAttendancePacket = new bool[4];

		#endregion
		#region method

		/// <summary>
		/// Resets the step counter and the stage-clear and attendance flags so the next
		/// ProcessLobbyFirstWork starts from the first step after None.
		/// </summary>
		public override void Initialize()
		{
			_curLobbyFirstWorkType = eLobbyFirstWork.None;
			_isStageClear = false;
			_isEventDailyRewardPacket = false;
			for (int i = 0; i < _arrIsAttendancePacket.Length; ++i)
			{
				_arrIsAttendancePacket[i] = false;
			}
		}

		public override void Terminate()
		{
		}
		#region Update Data
		/// <summary>
		/// A null MoneyData_ is ignored. Cash is applied before gold, and each call refreshes the
		/// top menu on its own.
		/// </summary>
		public void UpdateMoney(Packet.Data.MoneyData MoneyData_)
		{
			if (MoneyData_ != null)
			{
				this.UpdateCash(MoneyData_.GetTotalCash());
				this.UpdateGold(MoneyData_.Gold);
			}
		}

		/// <summary>
		/// Returns the raw difference between the requested amount and the current amount, computed
		/// before clamping. The stored value is held to 0..100,000,000. Example: current 99,999,000
		/// and gold_ 100,002,000 return 3,000 but store 100,000,000.
		/// </summary>
		public int UpdateGold(int gold_)
		{
			int addGold = gold_ - MonoSingleton<DataManager, DontDestroyable>.inst.CurGold;

			MonoSingleton<DataManager, DontDestroyable>.inst.CurGold = gold_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurGold > 100000000)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurGold = 100000000;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurGold < 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurGold = 0;
			}
			// The top menu shows the clamped value, not gold_.
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupGold_Main(MonoSingleton<DataManager, DontDestroyable>.inst.CurGold);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupGold_Sub(MonoSingleton<DataManager, DontDestroyable>.inst.CurGold);
			}
			return addGold;
		}

		/// <summary>
		/// Same scheme as UpdateGold: the delta is taken against the old CurCash before the
		/// 0..100,000,000 clamp. Example: current 300 and cash_ 250 return -50.
		/// </summary>
		public int UpdateCash(int cash_)
		{
			int addCash = cash_ - MonoSingleton<DataManager, DontDestroyable>.inst.CurCash;

			MonoSingleton<DataManager, DontDestroyable>.inst.CurCash = cash_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurCash > 100000000)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurCash = 100000000;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurCash < 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurCash = 0;
			}
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupCash_Main(MonoSingleton<DataManager, DontDestroyable>.inst.CurCash);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupCash_Sub(MonoSingleton<DataManager, DontDestroyable>.inst.CurCash);
			}

			return addCash;
		}

		/// <summary>
		/// Stores the value held to 0..500. Example: 620 is stored and shown as 500, and -3 as 0.
		/// No delta is returned.
		/// </summary>
		public void UpdateFriendShipPoint(int Point_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint = Point_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint > 500)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint = 500;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint < 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint = 0;
			}
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupFriendShipPoint_Main(MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupFriendShipPoint_Sub(MonoSingleton<DataManager, DontDestroyable>.inst.CurFriendShipPoint);
			}
		}

		/// <summary>
		/// Held to 0..100,000,000. The top menu re-reads its own point display instead of being
		/// handed the value.
		/// </summary>
		public void UpdateGuildPoint(int Point_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = Point_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint > 100000000)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = 100000000;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint < 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = 0;
			}
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.UpdatePoint_Sub();
			}
		}

		/// <summary>
		/// Held to 0..500 like friendship points. No panel is refreshed here.
		/// </summary>
		public void UpdateArenaPoint(int Point_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.CurArenaPoint = Point_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurArenaPoint > 500)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurArenaPoint = 500;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurArenaPoint < 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurArenaPoint = 0;
			}
		}

		/// <summary>
		/// Both the stored list and the incoming list must have at least one entry, because only
		/// element [0] is compared. Example: stored count 5 and new count 8 return 3. The whole
		/// incoming list then replaces the stored one by reference.
		/// </summary>
		public int UpdateStagePower(Packet.Data.StagePowerDataList StagePowerDataList_)
		{
			int curPower = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.AccountInfoData.StagePowerDataList.DataList[0].StagePowerCount;
			int newPower = StagePowerDataList_.DataList[0].StagePowerCount;
			int addPower = newPower - curPower;

			MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.AccountInfoData.StagePowerDataList = StagePowerDataList_;
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupStagePower_Main();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetupStagePower_Sub(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType);
			}
			return addPower;
		}

		public void UpdateCharacterLevel(int level_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel = level_;
		}

		public void UpdateCharacterExp(int exp_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp = exp_;
		}

		// 다음 진행할 스테이지 Lock 해제
		public void SetNextStageInfoData()
		{
			bool IsStoryChapterReset = false;

			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Clear_Open_AdventureStage_Index != 0)
			{
				int zoneIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Clear_Open_AdventureZone_Index;
				// A zero unlock zone means the unlocked stage is in the current zone, so the
				// current Zone_Index is used to look up the zone table row.
				zoneIndex = (zoneIndex == 0 ? MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Zone_Index : MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Clear_Open_AdventureZone_Index);
				// If either table lookup returns null, the current stage and zone selection are
				// left as they were.
				ZoneInfoData_Adventure zoneInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfoData_Adventure(zoneIndex);
				if (zoneInfoData != null)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CurAdventureZoneType = zoneInfoData.Show_Index;
					MonoSingleton<DataManager, DontDestroyable>.inst.CurAdventureZoneDifficulty = zoneInfoData.Zone_Difficulty;
					MonoSingleton<DataManager, DontDestroyable>.inst.CurAdventureStoryAct = zoneInfoData.Show_Act;

					StageInfoData newStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Clear_Open_AdventureStage_Index);
					if (newStageInfoData != null)
					{
						// 존이 달라지면 IsStoryChapterReset = true
						if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Zone_Index < newStageInfoData.Zone_Index)
							IsStoryChapterReset = true;

						MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = newStageInfoData;
					}
				}
			}

			// Resets the story chapter only when the unlocked stage's zone index is greater than
			// the old stage's. A move within the same zone keeps the chapter.
			if (IsStoryChapterReset)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter = 0;
			}
		}

		/// <summary>
		/// Counts one more mail without fetching mail data and lights the top-menu mail badge if
		/// that panel exists.
		/// </summary>
		public void UpdateMail()
		{
			DataManager.inst.CurMailCount++;
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
			}
		}
		#endregion

		#region Lobby First Login Packet
		/// <summary>
		/// Advances one step, then runs it after the SkillStorage packet data load reports
		/// completion. If the step does not have to wait, the callback calls this method again, so
		/// the steps that need no wait run one after another. Once the counter reaches Max, every
		/// later call returns without doing anything.
		/// </summary>
		public void ProcessLobbyFirstWork(bool isGroupPopupStart_ = false)
		{
			_curLobbyFirstWorkType = (eLobbyFirstWork)((int)_curLobbyFirstWorkType + 1);

			// After a stage clear, a call that asks for the group popup pass clears the attendance
			// state and jumps the counter to EventDailyRewardPacket. That step and the ones after
			// it then run again.
			if (_isStageClear && isGroupPopupStart_)
			{
				_isEventDailyRewardPacket = false;
				for (int i = 0; i < _arrIsAttendancePacket.Length; ++i)
				{
					_arrIsAttendancePacket[i] = false;
				}
				_curLobbyFirstWorkType = eLobbyFirstWork.EventDailyRewardPacket;
			}

			if (_curLobbyFirstWorkType >= eLobbyFirstWork.Max)
				return;

			MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate ()
			{
				// The step is read from the field inside the callback, not captured when the load
				// starts.
				this.StartLobbyFirstWork(this._curLobbyFirstWorkType);

				if (CheckLobbyFirstWorkEscape(_curLobbyFirstWorkType) == false)
					ProcessLobbyFirstWork();
			});
		}

		/// <summary>
		/// Only starts each step's work. Requests started here resume the sequence from their
		/// receive handlers, and CheckLobbyFirstWorkEscape decides whether the caller continues at
		/// once.
		/// </summary>
		private void StartLobbyFirstWork(eLobbyFirstWork lobbyFirstWorkType_)
		{
			switch (lobbyFirstWorkType_)
			{
				// Both the friend info request and the game data check are sent. Only
				// RecvPkt_FriendInfo resumes the sequence.
				case eLobbyFirstWork.FriendInfoPacket:
					SendPkt_FriendInfo();
					MonoSingleton<GameMain, DontDestroyable>.inst.SendGameDataCheck();
					break;
				case eLobbyFirstWork.CustomShopOpenPacket:
					SendPkt_CustomShopOpen();
					break;
				// The stored attendance day is compared with DateTime.Now.Day, which is only the
				// day of the month. The request is sent only when that day differs and the lobby
				// main panel exists.
				case eLobbyFirstWork.EventDailyRewardPacket:
					_isEventDailyRewardPacket = false;
					if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain) == true)
					{
						if (MonoSingleton<DataManager, DontDestroyable>.inst.GetDailyRewardDay(eAttendanceEvent.Consecutive) == DateTime.Now.Day)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.AttendanceConsecutive, false);
						}
						else
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.AttendanceConsecutive, true);
							_isEventDailyRewardPacket = true;
							_arrIsAttendancePacket[0] = true;

							// The event attendance list is emptied before the request, so nothing
							// from the previous list can be shown before the response arrives.
							MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.Clear();
							SendPkt_EventDailyRewardCheck();
						}
					}
					break;
				// Same day-of-month check as the event step, for normal attendance.
				// _isAttendanceSucceed is cleared first so that only this request's response can
				// set it.
				case eLobbyFirstWork.DailyRewardPacket:
					if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain) == true)
					{
						if (MonoSingleton<DataManager, DontDestroyable>.inst.GetDailyRewardDay(eAttendanceEvent.Normal) == DateTime.Now.Day)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Attendance, false);
						}
						else
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Attendance, true);
							_isAttendanceSucceed = false;
							_arrIsAttendancePacket[3] = true;

							SendPkt_DailyRewardCheck();
						}
					}
					break;
				// The skip-record reset in CheckLobbyShopPopup runs only after a stage clear. The
				// target sale cursor is rewound in every case, so the next step scans the list
				// from its start index.
				case eLobbyFirstWork.GroupPopup:
					if (_isStageClear)
					{
						CheckLobbyShopPopup();
					}
					MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx = Const.TARGET_SALE_POPUP_START_INDEX;
					break;
				case eLobbyFirstWork.TargetSalePopup:
					ShowTargetSalePopup();
					break;
				case eLobbyFirstWork.ConsecutiveAttendance:
					ShowEventDailyRewardPopup(Packet.DataType.eEventAttendanceType.Continuity);
					break;
				case eLobbyFirstWork.AccrueAttendance:
					ShowEventDailyRewardPopup(Packet.DataType.eEventAttendanceType.Accrue);
					break;
				// Opens the attendance popup in one of two cases: this session's request
				// succeeded, or the per-account saved flag says the popup has not been shown yet.
				// Both cases save the flag so it is not shown again.
				case eLobbyFirstWork.DailyRewardShow:
					if (_isAttendanceSucceed)
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.Attendance);
						_isAttendanceSucceed = false;
						SaveAttendanceActive(eAttendance.Normal, true);
					}
					else if (CheckAttendanceActive(eAttendance.Normal) == false)
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.Attendance);
						MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardShow(eAttendanceEvent.Normal, true);
						SaveAttendanceActive(eAttendance.Normal, true);
					}
					break;
				// The tutorial update is skipped while the first-lobby tutorial flag is set or the
				// normal daily reward popup is still marked as showing.
				case eLobbyFirstWork.TutorialProcess:
					if (MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialFirstLobbyPanel == false &&
						MonoSingleton<DataManager, DontDestroyable>.inst.GetDailyRewardShow(eAttendanceEvent.Normal) == false)
					{	
						MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					}
					break;
			}
		}

		/// <summary>
		/// Returns false to continue to the next step at once, or true to stop and wait for an
		/// outside call to ProcessLobbyFirstWork. Any step not listed here returns true, which
		/// includes the two request steps whose receive handlers resume the sequence.
		/// </summary>
		private bool CheckLobbyFirstWorkEscape(eLobbyFirstWork lobbyFirstWorkType_)
		{
			switch (lobbyFirstWorkType_)
			{
				// Waits only if a request was actually sent. RecvPkt_EventDailyRewardCheck clears
				// [0] and resumes.
				case eLobbyFirstWork.EventDailyRewardPacket:
					if (_arrIsAttendancePacket[0] == false)
						return false;
					else
						break;
				case eLobbyFirstWork.DailyRewardPacket:
					if (_arrIsAttendancePacket[3] == false)
						return false;
					else
						break;
				// Waits while a lobby shop popup is marked as showing. CloseShopPopup or the
				// wait-popup button clears that mark and resumes.
				case eLobbyFirstWork.GroupPopup:
					{
						_isProcessLobbyFirstWork = false;
						if (MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) == false)
						{
							return false;
						}
					}
					break;
				// ShowTargetSalePopup clears the TargetSale mark before scanning, so this waits
				// only if that scan opened a popup.
				case eLobbyFirstWork.TargetSalePopup:
					{
						if (MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.TargetSale) == false)
							return false;
					}
					break;
				case eLobbyFirstWork.ConsecutiveAttendance:
					if (_arrIsAttendancePacket[1] == false)
						return false;
					break;
				// Reaching this step means the consecutive popup step is over, so [1] is cleared
				// here. Each attendance step clears the flag of the step before it.
				case eLobbyFirstWork.AccrueAttendance:
					_arrIsAttendancePacket[1] = false;
					if (_arrIsAttendancePacket[2] == false)
						return false;
					break;
				// Waits while the normal daily reward popup is marked as showing.
				case eLobbyFirstWork.DailyRewardShow:
					_arrIsAttendancePacket[2] = false;
					if (MonoSingleton<DataManager, DontDestroyable>.inst.GetDailyRewardShow(eAttendanceEvent.Normal) == false)
					{
						return false;
					}
					break;
				// Last handled step: it marks the sequence as done and always stops.
				case eLobbyFirstWork.TutorialProcess:
					_isProcessLobbyFirstWork = true;
					break;
			}

			return true;
		}

		#region Skill Storage
		/// <summary>
		/// DataManager applies the slot data. The open skill panel is only marked dirty, so it
		/// rebuilds on its own schedule.
		/// </summary>
		public void UpdateSkillStorage(Packet.Data.SkillStorageSlotData rawSkillStorageSlotData_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.ApplySkillEntityData(rawSkillStorageSlotData_);
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.SkillMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetDirty();
			}
		}

		/// <summary>
		/// Builds the entity, marks it new, appends it to storage, increments the storage count and
		/// records its skill index in that order. The index record uses SkillIndex after Setup has
		/// filled it.
		/// </summary>
		public cSkillData CreateSkillEntity(Packet.Data.SkillData rawSkillData_, int storageIdx_)
		{
			cSkillData skillData = new cSkillData();
			skillData.Setup(rawSkillData_, storageIdx_);
			skillData.IsNew = true;
			MonoSingleton<DataManager, DontDestroyable>.inst.ListSkillStorageData.Add(skillData);
			MonoSingleton<DataManager, DontDestroyable>.inst.CurSkillStorageCount++;
			MonoSingleton<DataManager, DontDestroyable>.inst.AddRecordSkillData(skillData.SkillIndex);

			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.SkillMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetDirty();
				// Clearing IsSkillMainCreate together with SetDirty makes the open skill panel
				// treat its contents as not yet built.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.IsSkillMainCreate = false;
			}
			return skillData;
		}

		/// <summary>
		/// Removal and its bookkeeping are left to DataManager. Only the panel refresh happens
		/// here.
		/// </summary>
		public void RemoveSkillEntity(int storageId_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.RemoveSkillEntityData(storageId_);
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.SkillMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SetDirty();
			}
		}
		#endregion
		#region Item Storage
		/// <summary>
		/// Mirrors UpdateSkillStorage for items.
		/// </summary>
		public void UpdateItemStorage(Packet.Data.ItemStorageSlotData rawItemStorageSlotData_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.ApplyItemEntityData(rawItemStorageSlotData_);
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.ItemMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetDirty();
			}
		}

		/// <summary>
		/// Mirrors CreateSkillEntity: new mark, storage list, storage count, then the item index
		/// record, followed by a panel rebuild if the item panel is open.
		/// </summary>
		public cItemData CreateItemEntity(Packet.Data.ItemData rawItemData_, int storageIdx_)
		{
			cItemData itemData = new cItemData();
			itemData.Setup(rawItemData_, storageIdx_);
			itemData.IsNew = true;
			MonoSingleton<DataManager, DontDestroyable>.inst.ListItemStorageData.Add(itemData);
			MonoSingleton<DataManager, DontDestroyable>.inst.CurItemStorageCount++;
			MonoSingleton<DataManager, DontDestroyable>.inst.AddRecordItemData(itemData.ItemIndex);

			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.ItemMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetDirty();
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.IsItemMainCreate = false;
			}
			return itemData;
		}

		/// <summary>
		/// curCount_ is passed through to DataManager unchanged, and the open item panel is marked
		/// dirty.
		/// </summary>
		public void RemoveItemEntity(int storageId_, int curCount_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.RemoveItemEntityData(storageId_, curCount_);
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.ItemMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.SetDirty();
			}
		}
		#endregion
		#region Talent
		/// <summary>
		/// A rise above the stored points turns on the lobby hero and talent new marks. A value of
		/// zero turns the talent mark off. The guild match-up points are written only when the
		/// argument is 0 or more, since the default -1 means leave them unchanged.
		/// </summary>
		public void UpdateCharacterTalentPoint(int talentPoint_, int GuildMatchUpTalentPoint = -1)
		{
			if (talentPoint_ > MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.TalentPoint)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Lobby(eNewMark_Lobby.Hero, true);
				MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero(eNewMark_Hero.Talent, true);
			}

			if (talentPoint_ == 0)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Hero(eNewMark_Hero.Talent, false);
			}
			MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.TalentPoint = talentPoint_;

			if (GuildMatchUpTalentPoint > -1)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.GuildMatchUp_TalentPoint = GuildMatchUpTalentPoint;
			}
		}
		#endregion
		/// <summary>
		/// The tutorial cut-scene flag and story index are set before the lookup. If the story row
		/// is missing they stay set and no scene is loaded.
		/// </summary>
		public void MoveToCutScene(int storyIndex_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialCutScene = true;
			MonoSingleton<DataManager, DontDestroyable>.inst.TutorialCutSceneStoryIndex = storyIndex_;
			StoryInfoData storyInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStoryInfoData(storyIndex_);
			if (storyInfoData != null)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter = storyInfoData.Chapter;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.CutScene);
			}
			else
				return;
		}

		/// <summary>
		/// The stored condition popup id is cleared on every call. It returns true only when the
		/// entry exists, has started and not ended, passes the buy-limit and today-skip checks, and
		/// ShowShopPopup accepts its popup type. An entry that has not started yet returns false.
		/// </summary>
		public bool ShowConditionPopup(Guid popupGuid_)
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId = Guid.Empty;
			if (popupGuid_ != Guid.Empty &&
				MonoSingleton<DataManager, DontDestroyable>.inst.DicTargetPopupList.ContainsKey(popupGuid_) == true)
			{
				cGroupShopData goodsShopData = MonoSingleton<DataManager, DontDestroyable>.inst.DicTargetPopupList[popupGuid_];
				if (goodsShopData.EndDateTime < DateTime.Now)
				{
					return false;
				}
				else if (goodsShopData.StartDateTime < DateTime.Now &&
					MonoSingleton<DataManager, DontDestroyable>.inst.CheckBuyLimit(goodsShopData) == true &&
					MonoSingleton<DataManager, DontDestroyable>.inst.CheckTodaySkipPopup(goodsShopData.UniqueId) == true &&
					ShowShopPopup(goodsShopData.PopupType, ePopupPacakge.Condition, goodsShopData) == true)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Scans target sale entries from TargetSalePopupIdx and advances the index past each entry
		/// it checks, so a later call resumes after the popup that was shown. If nothing is shown,
		/// it advances the lobby sequence itself.
		/// </summary>
		public void ShowTargetSalePopup()
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.TargetSale, false);
			int idx = MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx;
			List<cGroupShopData> targetSalePopupList = MonoSingleton<DataManager, DontDestroyable>.inst.ListTargetSalePopupData;
			if (idx < targetSalePopupList.Count)
			{
				// Example: with index 2 and five entries, entries 2..4 are tried. If entry 3
				// opens, the index ends at 4 and the method returns.
				for (int i = idx; i < targetSalePopupList.Count; ++i)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.TargetSalePopupIdx++;
					cGroupShopData goodsShopData = targetSalePopupList[i];
					if (goodsShopData.EndDateTime < DateTime.Now)
					{
						continue;
					}
					else if (goodsShopData.StartDateTime < DateTime.Now)
					{
						// After a stage clear, an entry is tried only when its saved skip record
						// is from an earlier day. That check also resets the record.
						if (this._isStageClear == true && CheckTodaySkipTargetSalePopup(goodsShopData) == false)
						{
							continue;
						}
						else if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckBuyLimit(goodsShopData) == true &&
							MonoSingleton<DataManager, DontDestroyable>.inst.CheckTodaySkipPopup(goodsShopData.UniqueId) == true &&
							ShowShopPopup(goodsShopData.PopupType, ePopupPacakge.TargetSale, goodsShopData) == true)
						{
							return;
						}
					}
				}
			}
			ProcessLobbyFirstWork();
		}

		/// <summary>
		/// Returns true only when a skip record exists under the popup key plus the package Guid,
		/// has at least two comma-separated fields and a parsable time in the first, and that time
		/// falls on a different day than now. In that case the record is reset before returning. A
		/// missing, malformed or same-day record returns false.
		/// </summary>
		public bool CheckTodaySkipTargetSalePopup(cGroupShopData groupShopData_)
		{
			Guid packageUniqueId = groupShopData_.UniqueId;
			string keystring = Const.KEY_TODAY_SKIP_POPUP + packageUniqueId.ToString();
			string strsaved = ObscuredPrefs.GetString(keystring);
			if (strsaved.IsNullOrEmptyString() == false)
			{
				string[] arrSaved = strsaved.Split(',');
				if (arrSaved.Length >= 2)
				{
					string strTime = arrSaved[0];
					string strSkip = arrSaved[1];
					DateTime savedDateTime = DateTime.MinValue;
					if (DateTime.TryParse(strTime, out savedDateTime) == true)
					{
						if (DateUtility.IsSameDay(savedDateTime, DateTime.Now) == false)
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.SaveTodaySkipPopup(packageUniqueId, false);
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// For every non-target-sale group popup, resets skip records saved on an earlier day. If
		/// any were reset, it clears the first-login shown flags for package indices 0 to
		/// MAX_LOBBY_POPUP_PACAKGE-1 so those packages can show again, and it refreshes the lobby
		/// shop package display.
		/// </summary>
		public bool CheckLobbyShopPopup()
		{
			bool isReset = false;
			foreach (var data in MonoSingleton<DataManager, DontDestroyable>.inst.DicShowGroupPopupList)
			{
				cGroupShopData groupShopData = data.Value;
				if (groupShopData == null)
				{
					continue;
				}
				if (groupShopData.TargetSale == true)
				{
					continue;
				}
				else
				{
					Guid packageUniqueId = groupShopData.UniqueId;
					string keystring = Const.KEY_TODAY_SKIP_POPUP + packageUniqueId.ToString();
					string strsaved = ObscuredPrefs.GetString(keystring);
					if (strsaved.IsNullOrEmptyString() == false)
					{
						string[] arrSaved = strsaved.Split(',');
						if (arrSaved.Length >= 2)
						{
							string strTime = arrSaved[0];
							string strSkip = arrSaved[1];
							DateTime savedDateTime = DateTime.MinValue;
							if (DateTime.TryParse(strTime, out savedDateTime) == true)
							{
								if (DateUtility.IsSameDay(savedDateTime, DateTime.Now) == false)
								{
									MonoSingleton<DataManager, DontDestroyable>.inst.SaveTodaySkipPopup(packageUniqueId, false);
									isReset = true;
								}
							}
						}
					}
				}
			}
			if (isReset == true)
			{
				for (int i = 0; i < Const.MAX_LOBBY_POPUP_PACAKGE; ++i)
				{
					ePopupPacakge popupPackageType = (ePopupPacakge)i;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetPopupFirstLogin(popupPackageType, false);
				}
				if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain) == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetShopPackage();
				}
			}
			// Callers use true to know that SetShopPackage has already run when the lobby main
			// panel exists.
			return isReset;
		}

		/// <summary>
		/// The package is marked as shown on first login before any display condition is checked. A
		/// package that fails its conditions is not retried until CheckLobbyShopPopup clears the
		/// mark. isSpecialShop_ lets a call go ahead while another lobby popup is open.
		/// </summary>
		public bool ShowFirstLoginPopup(ePopupPacakge shopPackageType_, bool isSpecialShop_)
		{
			if (isSpecialShop_ == false && MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) == true)
			{
				return false;
			}
			else if (MonoSingleton<DataManager, DontDestroyable>.inst.GetPopupFirstLogin(shopPackageType_) == true)
			{
				return false;
			}
			else
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetPopupFirstLogin(shopPackageType_, true);
			}

			// Package_2 is held back when at most one group popup exists and a lobby popup is
			// already showing.
			if (shopPackageType_ == ePopupPacakge.Package_2)
			{
				int showCount = MonoSingleton<DataManager, DontDestroyable>.inst.DicShowGroupPopupList.Count;
				if (showCount <= 1 && MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) == true)
				{
					return false;
				}
			}

			// The package enum value is used directly as the index into ListGroupPopupList.
			// Example: a package with value 1 reads the second entry, and nothing is shown if the
			// list is shorter.
			int poupIndex = (int)shopPackageType_;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList.Count > poupIndex)
			{
				cGroupShopData groupShopData = MonoSingleton<DataManager, DontDestroyable>.inst.ListGroupPopupList[poupIndex];
				// When a buy-limit record exists, the package must be unlimited or have purchases
				// left, and it must pass both daily popup checks, before the skip, window and show
				// checks run.
				if (MonoSingleton<DataManager, DontDestroyable>.inst.IsExistBuyLimit(Packet.Define.eConstraintType.Group, groupShopData.UniqueId) == true)
				{
					cBuyLimitData buyLimitData = MonoSingleton<DataManager, DontDestroyable>.inst.DicBuyLimitList[groupShopData.UniqueId];
					if (buyLimitData != null)
					{
						if (groupShopData.BuyLimit == Const.INFINITE_BUY_LIMIT_VALUE || groupShopData.BuyLimit > buyLimitData.Count)
						{
							if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckDailyPopupToday(groupShopData) == true &&
								MonoSingleton<DataManager, DontDestroyable>.inst.CheckDailyPopupLastShop(groupShopData) == true)
							{
								if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTodaySkipPopup(groupShopData.UniqueId) == true &&
									MonoSingleton<DataManager, DontDestroyable>.inst.CheckShowDailyPopup(groupShopData) == true &&
									groupShopData.EndDateTime > DateTime.Now &&
									groupShopData.StartDateTime < DateTime.Now &&
									ShowShopPopup(groupShopData.PopupType, shopPackageType_) == true)
								{
									return true;
								}
							};
						}
					}
				}
				else if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTodaySkipPopup(groupShopData.UniqueId) == true &&
					MonoSingleton<DataManager, DontDestroyable>.inst.CheckDailyPopupLastShop(groupShopData) == true &&
					MonoSingleton<DataManager, DontDestroyable>.inst.CheckShowDailyPopup(groupShopData) == true &&
					groupShopData.EndDateTime > DateTime.Now &&
					groupShopData.StartDateTime < DateTime.Now &&
					ShowShopPopup(groupShopData.PopupType, shopPackageType_) == true)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The one-button popup is opened first and the LobbyPopup mark is set afterwards. The
		/// button callback checks the mark, clears it and resumes the lobby sequence, which the
		/// GroupPopup step may be waiting on.
		/// </summary>
		public void ShowShopWaitPopup()
		{
			string textMessage = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20966);
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(textMessage, null, null, delegate ()
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) == true)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.LobbyPopup, false);
					ProcessLobbyFirstWork();
				}
			});

			MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.LobbyPopup, true);
		}

		/// <summary>
		/// Returns false without opening anything for popup types other than the five handled.
		/// Target sale data always opens with the TargetSale package type, whatever
		/// popupPackageType_ is passed.
		/// </summary>
		public bool ShowShopPopup(Packet.Define.ePopupType popupType_, ePopupPacakge popupPackageType_, cGroupShopData groupShopData_ = null)
		{
			if (popupType_ == Packet.Define.ePopupType.Single ||
				popupType_ == Packet.Define.ePopupType.Queue ||
				popupType_ == Packet.Define.ePopupType.Daily ||
				popupType_ == Packet.Define.ePopupType.Condition)
			{
				if (groupShopData_ != null && groupShopData_.TargetSale == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.PopupPackage, ePopupPacakge.TargetSale, groupShopData_);
				}
				else
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.PopupPackage, popupPackageType_, groupShopData_);
				}
			}
			else if (popupType_ == Packet.Define.ePopupType.Group)
			{
				if (groupShopData_ != null && groupShopData_.TargetSale == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.PopupPackageGroup, ePopupPacakge.TargetSale, groupShopData_);
				}
				else
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.PopupPackageGroup, popupPackageType_, groupShopData_);
				}
			}
			else
			{
				return false;
			}

			// The mark set here is the one CheckLobbyFirstWorkEscape waits on: TargetSale for
			// target sale data, otherwise LobbyPopup.
			if (groupShopData_ != null && groupShopData_.TargetSale == true)
				MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.TargetSale, true);
			else
			{
				if (popupType_ == Packet.Define.ePopupType.Condition)
				{
					// 조건형의 경우 LobbyPopup 체크를 하지 않는다.
				}
				else
					MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.LobbyPopup, true);
			}
			return true;
		}

		/// <summary>
		/// After closing, Package_2 is offered once. If it does not show, and both first-login
		/// packages have already been marked while a lobby popup is still marked showing, the mark
		/// is cleared and the sequence resumes.
		/// </summary>
		public void CloseShopPopup()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.LobbyMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.CheckShopPackage();
			}

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();

			if (ShowFirstLoginPopup(ePopupPacakge.Package_2, true) == false)
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetPopupFirstLogin(ePopupPacakge.Package_1) == true &&
					MonoSingleton<DataManager, DontDestroyable>.inst.GetPopupFirstLogin(ePopupPacakge.Package_2) == true &&
					MonoSingleton<DataManager, DontDestroyable>.inst.GetShowPopup(eShopPopupShow.LobbyPopup) == true)
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetShowPopup(eShopPopupShow.LobbyPopup, false);
					ProcessLobbyFirstWork();
				}
			}
		}

		/// <summary>
		/// Returns true for every call and does not invoke actBuyInappItem_.
		/// </summary>
		public bool CheckGuestPayment(System.Action actBuyInappItem_)
		{
			return true;
		}

		/// <summary>
		/// The waiting popup is hidden whether or not sign-in succeeded. On success the platform
		/// link request is sent before the platform ID is set to an empty string.
		/// </summary>
		private void RecvAccountSignIn(bool success)
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.HidePopup_Waiting();
			if (success)
			{
				MonoSingleton<NativeManager, DontDestroyable>.inst.SendPkt_PlatformLinking(Packet.DataType.ePlatformType.GooglePlus, LinkSuccess);
				MonoSingleton<NativeManager, DontDestroyable>.inst.SetPlatformID(Packet.DataType.ePlatformType.GooglePlus, string.Empty);
			}
		}

		private void LinkSuccess()
		{
		}

		/// <summary>
		/// Returns at once outside battle. Otherwise it steps back out of the chat panel only when
		/// it exists and is active, clearing the stage chat flag first.
		/// </summary>
		public void HideStageChatting()
		{
			if (null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
				return;

			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.ChatMain) && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.gameObject.activeSelf)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.IsStageChat = false;
				MonoSingleton<UIManager, DontDestroyable>.inst.BackwardPanel();
			}
		}

		/// <summary>
		/// Looks up the chat panel on the canvas of the scene being loaded next. Scene types other
		/// than lobby and battle report false.
		/// </summary>
		public bool ShowPanelChatting()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType, eUIPanelType.ChatMain))
			{
				if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
				{
					return MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelChatMain.gameObject.activeSelf;
				}
				else if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
				{
					return MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.gameObject.activeSelf;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the first entry whose type matches is considered, because the loop breaks after it.
		/// With isTimeCheck_ that entry must also be inside its start and end times, or nothing
		/// opens and false is returned.
		/// </summary>
		public bool ShowEventAttendance(Packet.DataType.eEventAttendanceType eventAttendanceType_, bool isTimeCheck_)
		{
			if (!MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.IsNullOrEmpty())
			{
				for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.Count; ++i)
				{
					cEventAttendanceData eventAttendanceData = MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData[i];
					if (eventAttendanceData != null && eventAttendanceData.Type == eventAttendanceType_)
					{
						// 연속 출석/누적 출석이 병합됬기 때문에 필터 삽입
						if (isTimeCheck_ == true)
						{
							if (eventAttendanceData.StartDateTime <= DateTime.Now && eventAttendanceData.EndDateTime >= DateTime.Now)
							{
								if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Continuity)
								{
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceConsecutive, eventAttendanceData);
									return true;
								}
								else if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Accrue)
								{
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceAccrue, eventAttendanceData);
									return true;
								}
							}
						}
						else
						{
							if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Continuity)
							{
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceConsecutive, eventAttendanceData);
								return true;
							}
							else if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Accrue)
							{
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceAccrue, eventAttendanceData);
								return true;
							}
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A coroutine that opens the adventure main panel and then the stage start panel one after
		/// another, waiting for each async open to finish. It then starts the automatic run on the
		/// stage start panel. It does nothing when the lobby canvas is missing.
		/// </summary>
		public IEnumerator ContinuousAdventureProcess()
		{
			// 팝업이 열린상태라면 연속모험을 종료시킨다.
			if (IsPopupShow == true)
			{
				// Any pending popup or attendance work ends the automatic run instead of opening
				// stage panels.
				MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false);
				yield break;
			}

			if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby)
			{
				// 모험 스테이지가 보여질때 열려있는 팝업들을 닫는다.

				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
				yield return StartCoroutine(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelAsync(eUIPanelType.AdventureMain, false));

				// 스테이지 팝업을 띄운다.
				// 가상실행시 OpenPopupEx 실행하면 카메라가 검은화면으로 보이는 현상 때문에 수정
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup(false);
				MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
				yield return StartCoroutine(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelAsync(eUIPanelType.StageStart, MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData));
				// The stage start panel may not exist after its async open, so its existence is
				// checked before starting the run.
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.IsExistPanel(eUIPanelType.StageStart) == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelStageStart.ContinuousAdventureStart();
				}
			}
		}

		/// <summary>
		/// Returns at once unless an automatic run is playing. It then turns the run off and resets
		/// the auto controls on the battle HUD and the clear-result panel when either is present.
		/// </summary>
		public void ContinuousAdventureStop()
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay == false)
				return;

			MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false);

			if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
			{
				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.StageHUD) == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetAutoStart();
				}

				if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.StageResultClear) == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageResultClear.SetAutoStart();
				}
			}
		}

		/// <summary>
		/// Compares against the last row the table returns for the start position. It is true when
		/// that row's zone is at or below the start zone and its floor stage index is below the
		/// start stage. Example: last row zone 3 floor 10 with start zone 3, stage 11 gives true,
		/// and start stage 10 gives false.
		/// </summary>
		public bool IsLastOrdealTowerFloor(int startZoneIndex_, int startStageIndex_)
		{
			List<ZoneInfo_OrdealTowerData> listZoneInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfo_OrdealTowerData(startZoneIndex_, startStageIndex_);
			if (listZoneInfo.IsNullOrEmpty() == false)
			{
				ZoneInfo_OrdealTowerData zoneInfoData = listZoneInfo[listZoneInfo.Count - 1];
				if (zoneInfoData.Zone_Index <= startZoneIndex_ && zoneInfoData.Floor_Stage_Index < startStageIndex_)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same test as IsLastOrdealTowerFloor. The last row's zone and floor stage index are
		/// written to the ref arguments only when it returns true, and left unchanged otherwise.
		/// </summary>
		public bool GetLastOrdealTowerFloor(int startZoneIndex_, int startStageIndex_, ref int lastZoneIndex_, ref int lastStartIndex_)
		{
			List<ZoneInfo_OrdealTowerData> listZoneInfo = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfo_OrdealTowerData(startZoneIndex_, startStageIndex_);
			if (listZoneInfo.IsNullOrEmpty() == false)
			{
				ZoneInfo_OrdealTowerData zoneInfoData = listZoneInfo[listZoneInfo.Count - 1];
				if (zoneInfoData.Zone_Index <= startZoneIndex_ && zoneInfoData.Floor_Stage_Index < startStageIndex_)
				{
					lastZoneIndex_ = zoneInfoData.Zone_Index;
					lastStartIndex_ = zoneInfoData.Floor_Stage_Index;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// true requests today's attack history and false requests yesterday's. The result opens
		/// the history popup in RecvPkt_GuildMatchUpHistory.
		/// </summary>
		public void ProcessGuildMatchUpHistory(bool isGuildMatchUpStart_)
		{
			SendPkt_GuildMatchUpHistory(isGuildMatchUpStart_ == true ? Packet.DataType.eGuildMatchUpHistoryTime.Today : Packet.DataType.eGuildMatchUpHistoryTime.Yesterday);
		}
		#endregion
		#endregion
		#region event

		#endregion

		#region private method
		#region Lobby Packet
		#region Attendance
		/// <summary>
		/// Does nothing unless the event attendance request was sent in this pass. It uses the
		/// first entry of the requested type and only while that entry is inside its time window.
		/// It opens the matching popup and sets flag [1] or [2], which makes the next escape check
		/// wait.
		/// </summary>
		private void ShowEventDailyRewardPopup(Packet.DataType.eEventAttendanceType eventAttendanceType_)
		{
			if (_isEventDailyRewardPacket == false)
				return;

			if (!MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.IsNullOrEmpty())
			{
				for (int i = 0; i < MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.Count; ++i)
				{
					if (MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData[i].Type == eventAttendanceType_)
					{
						cEventAttendanceData eventAttendanceData = MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData[i];
						if (eventAttendanceData != null &&
							eventAttendanceData.StartDateTime <= DateTime.Now &&
							eventAttendanceData.EndDateTime >= DateTime.Now)
						{
							eAttendance attendanceType = eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Continuity ? eAttendance.Consecutive : eAttendance.Accrue;
							// A successful check-in counts one new mail, lights the mail badge and
							// enables the consecutive attendance button before opening the popup.
							if (eventAttendanceData.isSucceed == true)
							{	// 출석 체크
								MonoSingleton<DataManager, DontDestroyable>.inst.CurMailCount++;
								if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
								{
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
								}
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.ActiveConsecutiveAttendance(true);

								if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Accrue)
								{
									_arrIsAttendancePacket[2] = true;
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceAccrue, eventAttendanceData);
								}
								else
								{
									_arrIsAttendancePacket[1] = true;
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceConsecutive, eventAttendanceData);
								}

								SaveAttendanceActive(attendanceType, true);
							}
							else if (CheckAttendanceActive(attendanceType) == false)
							{
								if (eventAttendanceType_ == Packet.DataType.eEventAttendanceType.Accrue)
								{
									_arrIsAttendancePacket[2] = true;
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceAccrue, eventAttendanceData);
								}
								else
								{
									_arrIsAttendancePacket[1] = true;
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.AttendanceConsecutive, eventAttendanceData);
								}

								SaveAttendanceActive(attendanceType, true);
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// The key is the account serial followed by the enum name. Example: account 1234 with
		/// Normal uses "1234Normal", so each account keeps its own flags. It is saved to disk at
		/// once.
		/// </summary>
		private void SaveAttendanceActive(eAttendance attendanceType_, bool isActive_)
		{
			string keystring = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN.ToString() + attendanceType_.ToString();
			ObscuredPrefs.SetBool(keystring, isActive_);
			ObscuredPrefs.Save();
		}

		/// <summary>
		/// Returns false when no value has been saved under the account's key.
		/// </summary>
		private bool CheckAttendanceActive(eAttendance attendanceType_)
		{
			string keystring = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN.ToString() + attendanceType_.ToString();
			return ObscuredPrefs.GetBool(keystring, false);
		}
		#endregion
		#region Packet
		#region FriendInfo Packet
		/// <summary>
		/// Carries only the account serial and auth key. The reply goes to RecvPkt_FriendInfo.
		/// </summary>
		private void SendPkt_FriendInfo()
		{
			Packet.PKTFriendInfo pktSend = new Packet.PKTFriendInfo();
			pktSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktSend, RecvPkt_FriendInfo);
		}

		/// <summary>
		/// The friend info step resumes even after an error popup, so one failed request does not
		/// halt the lobby sequence.
		/// </summary>
		private void RecvPkt_FriendInfo(Packet.Base.IPacket pkt_)
		{
			Packet.PKTFriendInfoResult pktRecv = (Packet.PKTFriendInfoResult)pkt_;
			switch (pktRecv.ResultCode)
			{
				case Packet.PKTFriendInfoResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.InitFriendInfo(pktRecv.FriendInfo);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
					break;
			}

			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain) == true)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetNewMark();
			}

			ProcessLobbyFirstWork();
		}
		#endregion

		#region CustomShopOpenPakcet Packet
		/// <summary>
		/// Requests every shop open type. The reply goes to RecvPkt_CustomShopOpen.
		/// </summary>
		private void SendPkt_CustomShopOpen()
		{
			Packet.PKTCustomShopOpen pktSend = new Packet.PKTCustomShopOpen();
			pktSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktSend.ShopOpenType = Packet.Define.eShopOpenType.All;
			// Market 변경가능성 있으므로 반환하여 처리
			pktSend.MarketType = Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktSend, RecvPkt_CustomShopOpen);
		}

		/// <summary>
		/// On success the VIP grade, the shop, popup, group popup and target sale lists, and the
		/// last sync time are stored. The shop package refresh and the resume of the sequence
		/// happen whatever the result code.
		/// </summary>
		private void RecvPkt_CustomShopOpen(Packet.Base.IPacket pkt_)
		{
			Packet.PKTCustomShopOpenResult pktRecv = (Packet.PKTCustomShopOpenResult)pkt_;
			switch (pktRecv.ResultCode)
			{
				case Packet.PKTCustomShopOpenResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.VIPGrade = pktRecv.MyVIPGrade;
					MonoSingleton<DataManager, DontDestroyable>.inst.InitShopList(pktRecv.GoodsList);
					MonoSingleton<DataManager, DontDestroyable>.inst.InitPopupShopList(pktRecv.GoodsList);
					MonoSingleton<DataManager, DontDestroyable>.inst.InitGroupPopupList(pktRecv.GroupList);
					MonoSingleton<DataManager, DontDestroyable>.inst.InitTargetSalePopupList(pktRecv.SaleTargetList, pktRecv.GroupList);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetShopLastSyncDateTime(pktRecv.LastSyncDateTime);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
					break;
			}
			// CheckLobbyShopPopup already refreshes the shop package display when it resets
			// anything, so the refresh here covers only the case where nothing was reset.
			if (CheckLobbyShopPopup() == false)
			{
				if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain) == true)
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetShopPackage();
				}
			}

			ProcessLobbyFirstWork();
		}
		#endregion

		#region EventDailyRewardCheck Packet
		/// <summary>
		/// Carries only the account serial and auth key. The reply goes to
		/// RecvPkt_EventDailyRewardCheck.
		/// </summary>
		private void SendPkt_EventDailyRewardCheck()
		{
			Packet.PKTEventAttendance pktSend = new Packet.PKTEventAttendance();
			pktSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktSend, RecvPkt_EventDailyRewardCheck);
		}

		private void RecvPkt_EventDailyRewardCheck(Packet.Base.IPacket pkt_)
		{
			Packet.PKTEventAttendanceResult pktRecv = pkt_ as Packet.PKTEventAttendanceResult;
			if (pktRecv == null)
			{
				return;
			}

			switch (pktRecv.ResultCode)
			{
				// A fresh check-in marks the event popup as showing, stores today's day of month,
				// loads the attendance list and saves both the consecutive and accrued flags as
				// not shown. ShowEventDailyRewardPopup can then open both popups.
				case Packet.PKTEventAttendanceResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardShow(eAttendanceEvent.Consecutive, true);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
					MonoSingleton<DataManager, DontDestroyable>.inst.InitEventAttendanceList(pktRecv.AttendanceDateList, pktRecv.ResultCode);
					if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.AttendanceConsecutive, false);
					}
					SaveAttendanceActive(eAttendance.Consecutive, false);
					SaveAttendanceActive(eAttendance.Accrue, false);
					break;
				// Already checked in today: the list is loaded without setting the show mark, and
				// the consecutive attendance button is enabled only if the list is not empty.
				case Packet.PKTEventAttendanceResult.eResultCode.RECEIVED_TODAY:
					MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
					MonoSingleton<DataManager, DontDestroyable>.inst.InitEventAttendanceList(pktRecv.AttendanceDateList, pktRecv.ResultCode);
					if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.AttendanceConsecutive, false);
						if (MonoSingleton<DataManager, DontDestroyable>.inst.ListEventAttendanceData.IsNullOrEmpty() == false)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.ActiveConsecutiveAttendance(true);
						}
					}
					break;
				// For an inactive or finished event only today's day is stored, so the request is
				// not sent again until the day of the month changes.
				case Packet.PKTEventAttendanceResult.eResultCode.INACTIVE_EVENT:
				case Packet.PKTEventAttendanceResult.eResultCode.COMPLETE_ALL:
					MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardDay(eAttendanceEvent.Consecutive, DateTime.Now.Day);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
					break;
			}
			// Flag [0] is cleared for every result code, so the EventDailyRewardPacket step stops
			// waiting and the sequence moves on.
			_arrIsAttendancePacket[0] = false;
			ProcessLobbyFirstWork();
		}
		#endregion

		#region DailyRewardPacket
		/// <summary>
		/// Carries only the account serial and auth key. The reply goes to
		/// RecvPkt_DailyRewardCheck.
		/// </summary>
		private void SendPkt_DailyRewardCheck()
		{
			Packet.PKTDailyRewardCheck pktSend = new Packet.PKTDailyRewardCheck();
			pktSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktSend, RecvPkt_DailyRewardCheck);
		}

		private void RecvPkt_DailyRewardCheck(Packet.Base.IPacket pkt_)
		{
			Packet.PKTDailyRewardCheckResult pktRecv = (Packet.PKTDailyRewardCheckResult)pkt_;
			switch (pktRecv.ResultCode)
			{
				// A success is applied only while the lobby canvas exists. It counts one mail,
				// stores the attendance data, marks the normal popup as showing, sets
				// _isAttendanceSucceed for the DailyRewardShow step and saves the normal flag as
				// not shown.
				case Packet.PKTDailyRewardCheckResult.eResultCode.SUCCEED:
					if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurMailCount++;
						if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.TopMenu))
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.SetBadge(eTopMenuButton.Mail, true);
						}
						if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Attendance, false);
						}
						MonoSingleton<DataManager, DontDestroyable>.inst.SetAttendance(pktRecv);
						MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardShow(eAttendanceEvent.Normal, true);
						MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardDay(eAttendanceEvent.Normal, DateTime.Now.Day);
						_isAttendanceSucceed = true;
						SaveAttendanceActive(eAttendance.Normal, false);
					}
					break;
				case Packet.PKTDailyRewardCheckResult.eResultCode.RECEIVED_TODAY:
					if (MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eUIPanelType.LobbyMain))
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.SetBadge(eLobbyMainButton.Attendance, false);
					}
					MonoSingleton<DataManager, DontDestroyable>.inst.SetDailyRewardDay(eAttendanceEvent.Normal, DateTime.Now.Day);
					break;
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
					break;
			}
			// Flag [3] is cleared for every result code, including errors, and then the sequence
			// resumes past the DailyRewardPacket step.
			_arrIsAttendancePacket[3] = false;
			ProcessLobbyFirstWork();
		}
		#endregion

		#region GuildMatchUpHistory
		/// <summary>
		/// Always requests attack history for the given day, with start index and max count both 0.
		/// </summary>
		private void SendPkt_GuildMatchUpHistory(Packet.DataType.eGuildMatchUpHistoryTime guildMatchUpHistoryTimeType_)
		{
			Packet.PKTGuildMatchUpHistory pktSend = new Packet.PKTGuildMatchUpHistory();
			pktSend.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktSend.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktSend.GuildMatchUpHistoryType = Packet.DataType.eGuildMatchUpHistoryType.Atteck;
			pktSend.GuildMatchUpHistoryTime = guildMatchUpHistoryTimeType_;
			pktSend.FindStartIndx = 0;
			pktSend.MaxCount = 0;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktSend, RecvPkt_GuildMatchUpHistory);
		}

		private void RecvPkt_GuildMatchUpHistory(Packet.Base.IPacket pkt_)
		{
			Packet.PKTGuildMatchUpHistoryResult pktRecv = pkt_ as Packet.PKTGuildMatchUpHistoryResult;
			if (pktRecv == null)
			{
				return;
			}

			switch (pktRecv.ResultCode)
			{
				// A missing opponent is handled like success: the history popup opens with the
				// result packet.
				case Packet.PKTGuildMatchUpHistoryResult.eResultCode.CANNOT_FIND_OPPONENT:
				case Packet.PKTGuildMatchUpHistoryResult.eResultCode.SUCCEED:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.GuildMatchUpHistory, pktRecv);
					break;
				case Packet.PKTGuildMatchUpHistoryResult.eResultCode.NOT_GUILD_MEMBER:
					// 듀얼길드전 탈퇴 시 전투력 반영을 위해 강제 초기화 후 Lobby 로 이동
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode, null, null, () =>
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear();
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.MoveToLobbyMain();
					});
					break;
				// Any other code only shows the error popup. This handler never advances the lobby
				// sequence.
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktRecv, pktRecv.ResultCode);
					break;
			}
		}
		#endregion
		#endregion
		#endregion
		#endregion
	}
}
