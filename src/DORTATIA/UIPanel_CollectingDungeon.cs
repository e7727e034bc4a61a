/*
 * Lists collecting-dungeon stages for a chosen weekday tab and difficulty tab. Init hands the
 * server's collecting-dungeon list to SetSeverDaily, which copies it into _listServerDaily, and
 * SetUIDisPlay then picks a difficulty and builds the rows. Rows come from the zone table (Always
 * zones and zones for the selected weekday) and from server Season zones inside their start and
 * stop times. They are drawn into a pool of entry objects that is hidden and refilled on every
 * rebuild. Update ticks the server countdowns and every row once per real-time second, and
 * DataManager.IsCollectingCheck records whether today's zone already has a countdown record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_CollectingDungeon : UIPanel
	{
		/// <summary>
		/// Per-zone server record. RemainedTime is in seconds and is lowered by Update, and
		/// SetUpEntryDaily passes it and ServerCommandSN to the row.
		/// </summary>
		public class sServerDaily
		{
			public int ServerCommandSN;
			public int ZoneIndex;
			public int RemainedTime;
			public System.DateTime dtStartTime;
			public System.DateTime dtStopTime;
		}

		/// <summary>
		/// Each slot holds the tab whose eWeekType value equals its index, as assigned in Awake.
		/// </summary>
		private Toggle[] _tgTabWeek = new Toggle[7];
		private Toggle[] _tgTabDifficulty = new Toggle[5];
		private Transform _tmContent;

		private eWeekType _CurWeekType;
		private STAGE_DIFFICULTY _CurDifficultyType;

		/// <summary>
		/// Real-time baseline. Update counts whole seconds from it, so ticks do not depend on
		/// Time.timeScale.
		/// </summary>
		private float _fBeforeTime;
		private int _NextTime;
		/// <summary>
		/// Becomes true after the first SetUIDisPlay; from then on the difficulty is no longer
		/// re-derived.
		/// </summary>
		private bool _IsUIDisPlay;

		private static readonly int ONE_SECOND = 1;
		private static readonly int EMPTY_SECOND = 0;
		private List<sServerDaily> _listServerDaily = new List<sServerDaily>();
		private List<UIEntry_CollectingDungeonStage> _listEntryDaily = new List<UIEntry_CollectingDungeonStage>();

		/// <summary>
		/// The zone whose weekday is today, set when SetTableEntryDaily creates a local countdown;
		/// it is 0 until then.
		/// </summary>
		private int _TodayZoneIndex = 0;

		protected override void Awake ()
		{
			base.Awake ();

			// Week Tab
			var tmWeekGroup = Find ("ToggleGroup_DailyTab");
			// Child order defines the value, so child i becomes eWeekType i. The per-iteration
			// copy eCurType gives each listener its own value rather than the shared loop
			// variable.
			for (int i = 0; i < tmWeekGroup.childCount; i++) 
			{
				var tm = tmWeekGroup.GetChild (i);
				_tgTabWeek [i] = tm.GetComponent<Toggle> ();

				eWeekType eCurType = (eWeekType)i;
				_tgTabWeek [i].onValueChanged.AddListener ((bool IsSelect_) => OnValueChanged_TabWeek (IsSelect_, eCurType));
			}
				
			// Difficultry Tab
			var tmDiffucultyGroup = Find ("ToggleGroup_Diffuculty");
			for (int i = 0; i < tmDiffucultyGroup.childCount; i++) 
			{					
				var tm = tmDiffucultyGroup.GetChild (i);
				_tgTabDifficulty [i] = tm.GetComponent<Toggle> ();

				STAGE_DIFFICULTY eCurType = (STAGE_DIFFICULTY)i;
				_tgTabDifficulty [i].onValueChanged.AddListener ((bool IsSelect_) => OnValueChanged_TabDifficulty (IsSelect_, eCurType));
			}
				
			// List
			_tmContent = Find ("Panel_List/Mask_DailyDungeonList/Grid");

			// Help
			Find<Button> ("Button_Help").AddEvent (OnClick_BtnHelpMain);

			// GM Tool
			_fBeforeTime = Time.realtimeSinceStartup;

			// Difficulty tab 3 is visible only when this config flag is on.
			if (GameConfig.OpenContents_CollectingDungeon) 
			{
				_tgTabDifficulty [3].gameObject.Show ();
			} 
			else 
			{
				_tgTabDifficulty [3].gameObject.Hide ();
			}
		}

		void Update()
		{
			// Whole seconds since Awake. A change from the previous frame's value counts as one
			// tick.
			int nowTime = (int)(Time.realtimeSinceStartup - _fBeforeTime);
			if (nowTime != _NextTime) 
			{
				for (int i = 0; i < _listServerDaily.Count; ++i) 
				{
					// An expired record is held at zero. If it belongs to today's zone, clearing
					// IsCollectingCheck lets the next SetTableEntryDaily add a fresh countdown.
					if (_listServerDaily[i].RemainedTime <= EMPTY_SECOND) 
					{
						_listServerDaily[i].RemainedTime = EMPTY_SECOND;
						if (_listServerDaily [i].ZoneIndex == _TodayZoneIndex) 
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.IsCollectingCheck = false;
						}
					} 
					else 
					{
						_listServerDaily[i].RemainedTime -= ONE_SECOND;
					}
				}

				for (int i = 0; i < _listEntryDaily.Count; ++i) 
				{
					_listEntryDaily [i].update ();
				}
			}

			_NextTime = nowTime;
		}

		/// <summary>
		/// Preloads the row prefab so that SetUpEntryDaily can instantiate it.
		/// </summary>
		public override IEnumerator Load (params object[] args_)
		{
			yield return StartCoroutine (MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_CollectingDungeonStage> ());
		}

		public override void Init (params object[] args_)
		{
			base.Init (args_);
			
			// args_[0] must be the server's CollectingDungeonDataList; a null list skips the whole
			// setup.
			SetUp((Packet.Data.CollectingDungeonDataList)args_[0]);
		}

		public override void Show ()
		{
			base.Show ();	
			SetSizeDeltaToOne ();

			SetNewMark ();
		}

		public override void Final (params object[] args_)
		{
			// Not used Final

			base.Final (args_);
		}
			
		/// <summary>
		/// Consumes the UIManager constraint flag once, resetting it and clearing the count display
		/// of each row.
		/// </summary>
		public void update()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.IsCollectingDungeonConstraint) 
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.IsCollectingDungeonConstraint = false;
				for (int i = 0 ; i < _listEntryDaily.Count ; ++i) 
				{
					_listEntryDaily [i].ClearPlayCount ();
				}
			}
		}

		private void SetUp(Packet.Data.CollectingDungeonDataList CollectingDungeonList_)
		{
			if (CollectingDungeonList_ != null) 
			{
				SetSeverDaily (CollectingDungeonList_);
				SetUIDisPlay ();
			}
		}

		private void SetSeverDaily(Packet.Data.CollectingDungeonDataList CollectingDungeonList_)
		{
			// Rebuilds the records from scratch. The flag is raised only when a record matches the
			// _TodayZoneIndex left by the last table pass.
			_listServerDaily.Clear ();
			MonoSingleton<DataManager, DontDestroyable>.inst.IsCollectingCheck = false;
			for (int i = 0; i < CollectingDungeonList_.DataList.Count; ++i) 
			{
				sServerDaily sTempServerDaily = new sServerDaily ();
				sTempServerDaily.ZoneIndex = CollectingDungeonList_.DataList[i].ZoneIndex;

				if (_TodayZoneIndex == sTempServerDaily.ZoneIndex) 
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.IsCollectingCheck = true;
				}
				sTempServerDaily.ServerCommandSN = CollectingDungeonList_.DataList[i].ServerCommandSN;
				sTempServerDaily.RemainedTime = CollectingDungeonList_.DataList[i].RemainedTime;
				sTempServerDaily.dtStartTime = CollectingDungeonList_.DataList[i].StartDateTime;
				sTempServerDaily.dtStopTime = CollectingDungeonList_.DataList [i].StopDateTime;
				_listServerDaily.Add (sTempServerDaily);
			}
		}

		/// <summary>
		/// The difficulty is derived only on the first call. If the last-play flag for this dungeon
		/// is set and the current stage is a collecting-dungeon stage, that stage's difficulty is
		/// reused; otherwise the stored last-played index is used and the flag is set. Later calls
		/// keep _CurDifficultyType and rebuild on today's weekday.
		/// </summary>
		private void SetUIDisPlay()
		{
			if (!_IsUIDisPlay) 
			{
				if (MonoSingleton<DataManager, DontDestroyable>.inst.GetLastPlayStage(Packet.Define.eLastPlayStageType.CollectingDungeon))
				{
					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData != null && MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.CollectingDungeon)
					{
						SetStageDifficulty (false);
					} 
					else 
					{
						SetStageDifficulty (true);
					}
				} 
				else 
				{
					SetStageDifficulty (true);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetLastPlayStage (Packet.Define.eLastPlayStageType.CollectingDungeon, true);
				}
			}

			// _CurDifficultyType is already set, so the isOn changes raise
			// OnValueChanged_TabDifficulty without causing a second rebuild.
			SetTglBtnDifficulty((int)_CurDifficultyType);		
			SetDailyDungeon (_CurDifficultyType, true);

			_IsUIDisPlay = true;
		}

		private void SetStageDifficulty(bool IsLoginState_)
		{
			if (IsLoginState_) 
			{
				int preStageIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.LastPlayStageIndex [3];

				// -1 means no stored stage. In that case, or when the table row is missing, the
				// difficulty stays unchanged.
				if (preStageIndex != -1) 
				{
					StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData (preStageIndex);

					if (stageInfoData != null) 
					{
						_CurDifficultyType = stageInfoData.Stage_Difficult;
					}
				}
			}
			else 
			{			
				// Relies on CurStageInfoData being non-null, which SetUIDisPlay checks before
				// choosing this path.
				_CurDifficultyType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Difficult;
			}
		}

		private void SetTglBtnDifficulty(int StageDifficultyType_)
		{
			for (int i = 0; i < _tgTabDifficulty.Length; ++i) 
			{
				// Tab 4 is never switched here and keeps its own state.
				if (i == 4) 
				{
					continue;
				}
				
				if (i == StageDifficultyType_) 
				{
					_tgTabDifficulty [i].isOn = true;
				} 
				else 
				{
					_tgTabDifficulty [i].isOn = false;
				}
			}
		}

		/// <summary>
		/// IsWeek_ true resets the week tab to today; false keeps the selected week.
		/// </summary>
		private void SetDailyDungeon(STAGE_DIFFICULTY eDifficultyType_, bool IsWeek_)
		{
			// Tab 설정
			if (IsWeek_) 
			{
				_CurWeekType = GetWeek ();
			}
			_CurDifficultyType = eDifficultyType_;

			// List 설정
			SetEntryDaily (((int)_CurWeekType), (int)eDifficultyType_);
		}

		private eWeekType GetWeek()
		{
			// Setting isOn raises OnValueChanged_TabWeek, which rebuilds the list at once if today
			// differs from _CurWeekType.
			eWeekType eCurType = Util.ParseEnum<eWeekType>(System.DateTime.Now.DayOfWeek.ToString(), false, true);

			for (int i = 0; i < _tgTabWeek.Length; ++i) 
			{
				if (i == (int)eCurType) 
				{
					_tgTabWeek [i].isOn = true;
				} 
				else 
				{
					_tgTabWeek [i].isOn = false;
				}
			}


			return eCurType;
		}

		/// <summary>
		/// All pooled rows are hidden, then filled from index 0, so rows beyond the new count stay
		/// hidden. Table rows come first, then Season rows.
		/// </summary>
		private void SetEntryDaily(int WeekIndex_, int DifficultyIndex_)
		{
			for (int i = 0; i < _listEntryDaily.Count; ++i) 
			{
				_listEntryDaily [i].gameObject.Hide ();
			}

			int EntryDailyIndex = 0;

			SetTableEntryDaily (WeekIndex_, DifficultyIndex_, ref EntryDailyIndex);
			SetGMToolEntryDaily (DifficultyIndex_, ref EntryDailyIndex);
		}

		private void SetTableEntryDaily(int WeekIndex_, int DifficultyIndex_, ref int EntryDailyIndex_)
		{
			var enumerator = MonoSingleton<TableManager, DontDestroyable>.inst.ZONE_INFO_COLLECTING_DUNGEON.GetEnumerator ();

			while (enumerator.MoveNext ()) 
			{
				var stageData = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneCollecting (enumerator.Current.Key);

				if (stageData != null) 
				{
					// Disable zones are skipped. StageIndex is indexed by the difficulty value.
					if (stageData.UseType == eUseType.Disable)
					{
						continue;
					}

					int stageIndex = stageData.StageIndex [DifficultyIndex_];

					Txt_StageInfoData txt_STAGE_INFO_DATA = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(stageIndex);

					if (txt_STAGE_INFO_DATA != null) 
					{
						// Always zones appear on every week tab; weekday zones appear only when
						// their use type value equals the selected tab.
						if (stageData.UseType == eUseType.Always) 
						{
							SetUpEntryDaily(EntryDailyIndex_, enumerator.Current.Key, stageIndex, txt_STAGE_INFO_DATA, stageData.UseType);
							EntryDailyIndex_++;
						} 

						else if ((int)stageData.UseType == WeekIndex_) 
						{
							// When no record covers today's zone, a local record counting down to
							// the next midnight is added. At 22:30:00, ts is 1.5 hours, giving
							// 5400 seconds. Raising the flag stops this from being added again on
							// later rebuilds.
							if (!MonoSingleton<DataManager, DontDestroyable>.inst.IsCollectingCheck) 
							{
								eWeekType eCurType = Util.ParseEnum<eWeekType>(System.DateTime.Now.DayOfWeek.ToString(), false, true);
								if ((int)stageData.UseType == (int)eCurType) 
								{
									sServerDaily sTempDaily = new sServerDaily ();
									sTempDaily.ZoneIndex = stageData.ZoneIndex;
									_TodayZoneIndex = stageData.ZoneIndex;
									System.DateTime ModifyStopTime = new System.DateTime (System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
									ModifyStopTime = ModifyStopTime.AddDays(1);
									System.TimeSpan ts = ModifyStopTime - System.DateTime.Now;
									sTempDaily.RemainedTime = (int)ts.TotalSeconds;
									_listServerDaily.Add(sTempDaily);
									MonoSingleton<DataManager, DontDestroyable>.inst.IsCollectingCheck = true;
								}
							}

							SetUpEntryDaily(EntryDailyIndex_, enumerator.Current.Key, stageIndex, txt_STAGE_INFO_DATA, stageData.UseType);
							EntryDailyIndex_++;
						}
					}
				}
			}
		}

		private void SetGMToolEntryDaily(int DifficultyIndex_, ref int EntryDailyIndex_)
		{
			// Only Season zones are added, and only when now is after dtStartTime and not past
			// dtStopTime. Records created from the table belong to weekday zones and drop out
			// here.
			for (int i = 0; i < _listServerDaily.Count; ++i) 
			{
				int zoneIdx = _listServerDaily [i].ZoneIndex;

				var stageData = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneCollecting (zoneIdx);

				if (stageData != null) 
				{
					int stageIndex = stageData.StageIndex [DifficultyIndex_];

					Txt_StageInfoData txt_STAGE_INFO_DATA = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(stageIndex);

					if (txt_STAGE_INFO_DATA != null && stageData.UseType == eUseType.Season) 
					{
						if (_listServerDaily [i].dtStopTime < System.DateTime.Now) 
						{
							continue;
						}

						if (_listServerDaily [i].dtStartTime < System.DateTime.Now) 
						{
							SetUpEntryDaily(EntryDailyIndex_, zoneIdx, stageIndex, txt_STAGE_INFO_DATA, stageData.UseType);
							EntryDailyIndex_++;
						}
					}
				}
			}
		}

		private void SetUpEntryDaily(int idx_, int ZoneIndex_, int StageIndex_, Txt_StageInfoData txt_StageInfoData_, eUseType UseType_)
		{
			// The pool grows one row at a time; callers pass indices consecutively from 0, so idx_
			// never exceeds the count.
			if (idx_ >= _listEntryDaily.Count) 
			{
				var entryDaily = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_CollectingDungeonStage> ();
				entryDaily.transform.SetParent (_tmContent);
				entryDaily.transform.ResetRotation();
				entryDaily.transform.ResetScale();
				_listEntryDaily.Add (entryDaily);
			}

			int ServerRemainTime = 0;
			int ServerCommandSN = 0;

			// The first record for the zone supplies the countdown and command number. With no
			// record, both are 0, so a non-Always row shows its lock.
			for (int i = 0; i < _listServerDaily.Count; ++i) 
			{
				if (_listServerDaily [i].ZoneIndex == ZoneIndex_) 
				{
					ServerRemainTime = _listServerDaily [i].RemainedTime;
					ServerCommandSN = _listServerDaily [i].ServerCommandSN;
					break;
				}
			}
				
			_listEntryDaily[idx_].Show ();
			_listEntryDaily [idx_].SetUp (ZoneIndex_, StageIndex_, txt_StageInfoData_, UseType_, ServerRemainTime, ServerCommandSN);
		}

		private void SetNewMark ()
		{
			// new 마크 삭제
			MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Dungeon (eDungeonMain.CollectingDungeon, false);
		}

		/// <summary>
		/// Deselect events are ignored. Only a change of week rebuilds, and the difficulty is kept.
		/// </summary>
		public void OnValueChanged_TabWeek (bool IsSelect_, eWeekType WeekType_)
		{
			if (!IsSelect_)
				return;

			if (_CurWeekType != WeekType_) 
			{
				_CurWeekType = WeekType_;
				SetEntryDaily (((int)_CurWeekType), (int)_CurDifficultyType);
			}
		}

		/// <summary>
		/// Calls SetDailyDungeon with false so that the selected week is kept.
		/// </summary>
		public void OnValueChanged_TabDifficulty (bool IsSelect_, STAGE_DIFFICULTY eDifficulty_)
		{
			if (!IsSelect_)
				return;

			if (_CurDifficultyType != eDifficulty_) 
			{
				_CurDifficultyType = eDifficulty_;
				SetDailyDungeon (_CurDifficultyType, false);
			}
		}

		private void OnClick_BtnHelpMain(){
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx (eUIPanelType.HelpMain, 5300, true);
		}
	}
}
