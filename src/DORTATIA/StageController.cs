/*
 * Runs one battle stage on the client. It loads the stage and battle-field tables, walks the hero
 * through an ordered list of battle-field objects, drives the stage's states through coroutines,
 * and finally reports the result to the server and applies the reply. SetDungeonPlay is the only
 * writer of the current state. Each state's coroutine sets its slot in dungeonPlayFlagArray, so
 * repeated requests start it only once, and other methods read those slots to decide what may
 * happen next. Setup needs STAGE_INDEX, then InitStageInfoData, InitBattleFieldData and
 * InitBattleFieldList, in that order, because each reads what the previous one stored. A separate
 * spawn-integrity state machine watches for spawns that never finish and forces spawns, skips
 * battle fields or ends the stage when the hero is left with nothing to attack.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	/// <summary>
	/// Awake, Start and Update only reset flags, find the battle canvas and run the per-type stage
	/// process each frame. Everything else runs through the public methods and the coroutines
	/// started here.
	/// </summary>
	public class StageController : MonoBehaviour
	{
		#region View-only

		/// <summary>
		/// Table index of the stage. InitStageInfoData looks up STAGE_INFO_DATA with it, so it must
		/// be set before that call.
		/// </summary>
		public int 	STAGE_INDEX { get; set; }
		/// <summary>
		/// Null until InitStageInfoData finds a row. Most per-frame and integrity checks return
		/// early while it is null.
		/// </summary>
		public StageInfoData STAGE_INFO_DATA { get; set; }
		/// <summary>
		/// Parsed from the table's Clear_Type string. AllKill stages finish through NextBattleField
		/// and NextStage; TargetKill stages finish through PLAY_END_Process and
		/// NextStage_TargetKill.
		/// </summary>
		public STAGE_CLEAR_TYPE StageClearType { get; set; }
		/// <summary>
		/// Chosen at random for each stage. It only sets how many AllKill_Direction calls pass
		/// between camera effects: one in 21 for SKILL_USE and one in 11 for ENEMY_DOWN.
		/// </summary>
		public ALLKILL_DIRECTION ALLKILL { get; set; }
		/// <summary>
		/// Battle-field table rows grouped per battle field, filled by InitBattleFieldData.
		/// </summary>
		public List<List<BattleFieldInfoData>> BATTLE_FIELD_LIST { get; set; }
		/// <summary>
		/// Battle-field scene objects in play order. currentActiveBattleFieldIndex points into this
		/// list, and NextBattleField deactivates each entry it leaves.
		/// </summary>
		List<GameObject> BATTLE_FIELD_TRIGGER { get; set; }

		/// <summary>
		/// Found by name in Start.
		/// </summary>
		public UICanvas_Battle CANVAS_BATTLE_MAIN { get; set; }
		public StageSceneLoader stageSceneLoaderContrl { get; set; }

		/// <summary>
		/// Cleared while a TabooTower opening plays, while boss slow motion is active and once a
		/// target kill is reached. It is set back only by the end of the TabooTower opening and by
		/// the release of boss slow motion.
		/// </summary>
		public bool ENABLE_SPAWN { get; set; }

		/// <summary>
		/// Parent of preloaded monster objects; Release_Monster destroys its children.
		/// </summary>
		public GameObject PRE_LOAD_MONSTER_LOAD_NODE { get; set; }
		#endregion

		#region local members
		/// <summary>
		/// Cycle counter for AllKill_Direction; zero means the next call plays the camera effect.
		/// </summary>
		private int  allKill_Direction_Count 	= 0;
		/// <summary>
		/// Index into BATTLE_FIELD_TRIGGER of the battle field in play. It can reach Count, and
		/// from then on GetCurrentBattleField returns null.
		/// </summary>
		private int  currentActiveBattleFieldIndex 	= 0;
		/// <summary>
		/// When true, NextBattleField opens every battle gate as it enters a new field.
		/// </summary>
		private bool bBattleGateContrlFlag 			= false;
		/// <summary>
		/// Last state passed to SetDungeonPlay. Enable_Condition_Status pauses the integrity checks
		/// in several of these states.
		/// </summary>
		DUNGEON_PLAY dungeonPlayStatus				= DUNGEON_PLAY.NONE;
		
		/// <summary>
		/// Set through SetHeroCharacterObj. It must be set before PLAY_START and the raid states
		/// run, because those coroutines call into it directly.
		/// </summary>
		CharacterObject heroCharObject = null;
		/// <summary>
		/// Stored only after SetBossObject finds a camera. INCOMING_BOSS_Process and the
		/// slow-motion helper read it.
		/// </summary>
		GameObject bossObject				= null;

		/// <summary>
		/// Running totals from Add_GetEXP_Amount and Add_GetGold_Amount. The stop packets send
		/// these totals, not the acquiredExp_ argument.
		/// </summary>
		int GET_EXP_AMOUNT					= 0;
		int GET_GOLD_AMOUNT					= 0;

		/// <summary>
		/// Time.time when the guild race opening finished. Zero means the race clock has not
		/// started, which also makes Get_BattleFollow_Time return zero.
		/// </summary>
		float fStartDirectionTime			= 0.0f;
		/// <summary>
		/// Refreshed to Time.time on each frame the race runs and once more at time-over, so
		/// subtracting fStartDirectionTime gives the seconds played.
		/// </summary>
		float fBattleFollowTime				= 0.0f;
		/// <summary>
		/// Incremented once per score event to number the queued ScoreDirectionData entries.
		/// </summary>
		ulong directionIndicateIndex		= 0;
		/// <summary>
		/// Raised by Add_GuildRace_Score and cleared by Release_AddGameScore.
		/// </summary>
		bool bAddGameScore					= false;
		/// <summary>
		/// Queue of score animations. Only the first entry advances each frame, and it is removed
		/// when it finishes.
		/// </summary>
		List<ScoreDirectionData> addGameScoreList = new List<ScoreDirectionData>();

		/// <summary>
		/// How many times the integrity machine gave up on the last battle field. Once it exceeds
		/// LAST_BATTLEFIELD_CALL_COUNT the stage is ended, and GOTO_NEXT_BATTLEFIELD_PROCESS does
		/// nothing more on that field.
		/// </summary>
		int gotoBattleField_InLastBF		= 0;

		/// <summary>
		/// Indexed by (int)DUNGEON_PLAY. A true slot means that state's handler has started, and
		/// SetDungeonPlay will not start it again until Release_DungeonPlay_Flag runs. The slots
		/// one past SET_FRIEND_AI and SET_HERO_AI serve as completion marks for the friend swap.
		/// </summary>
		bool[] dungeonPlayFlagArray			= new bool[27];
		/// <summary>
		/// Completion marks; only the INCOMING_BOSS slot is written.
		/// </summary>
		bool[] dungeonPlayEndFlagArray		= new bool[27];
		/// <summary>
		/// Indexed by (int)STAGE_TYPE. Set_StageProcesFlag keeps at most one slot true, and Update
		/// runs a stage type's per-frame process only while its slot is set.
		/// </summary>
		bool[] stageProcessMngFlag			= new bool[14];
		/// <summary>
		/// Monsters frozen by Set_AllObj_AniSpeed_except_Boss, kept so the release pass can reach
		/// them again.
		/// </summary>
		List<GameObject> noDamageObjectList	= new List<GameObject>();
		#endregion

		#region Spawn Process Members
		
		/// <summary>
		/// Last time Enable_Condition_Status let a check through. Zero means unset, and the next
		/// call starts a new window.
		/// </summary>
		float fIntegrityTime												= 0.0f;
		/// <summary>
		/// Start of the no-target wait in FIND_SPAWN_DELAY_PROCESS; zero means no wait is running.
		/// </summary>
		float fNonAttackableTime										= 0.0f;
		/// <summary>
		/// Set when the remaining monsters are force-spawned. WAIT_ATTACKABLE_MONSTER_PROCESS gives
		/// up SPAWN_DELAY_TIME after it.
		/// </summary>
		float fWaitAttackableTime										= 0.0f;
		/// <summary>
		/// Start of the final wait before leaving a stuck battle field; zero means that wait has
		/// not started.
		/// </summary>
		float fGotoNextBattleFieldTime							= 0.0f;
		/// <summary>
		/// Current state of the spawn integrity machine run by Spawn_Integrity_Process. It starts
		/// by watching for spawn delays.
		/// </summary>
		SPAWN_INTEGTIRY_STATUS integrity_Status 		= SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY;
		List<SpawnObjInfo> spawnObjectList 					= new List<SpawnObjInfo>();
		/// <summary>
		/// One entry per placement row of every battle field, built by
		/// Make_PlacementInfo_For_Integrity and updated by StartSpawn and EndSpawn. bIntegrity
		/// marks a placement whose monsters have all arrived.
		/// </summary>
		List<PlacementIntegrityInfo> placementInfoList 	= new List<PlacementIntegrityInfo>();
		/// <summary>
		/// BattleField_Index of the final entry in BATTLE_FIELD_TRIGGER, used to tell a stuck last
		/// field from a stuck middle one. It stays -1 until InitBattleFieldList runs.
		/// </summary>
		int lastBattleFieldIndex 										= -1;
		/// <summary>
		/// BattleField_Index where a stall was detected. The later integrity states abandon their
		/// work when the current field no longer matches it.
		/// </summary>
		int spawnErrorBattleFieldIndex 							= -1;
		/// <summary>
		/// Seconds between integrity checks.
		/// </summary>
		float INTEGRITY_CHECK_TIME									= 0.2f;
		/// <summary>
		/// Seconds a placement may take to finish spawning. It is also the length of each no-target
		/// wait in the integrity machine.
		/// </summary>
		float SPAWN_DELAY_TIME 											= 10.0f;
		/// <summary>
		/// Retry limit for the last battle field. The comparison is &gt;, so the stage ends on the
		/// eighth stalled retry.
		/// </summary>
		float LAST_BATTLEFIELD_CALL_COUNT						= 7.0f;
		#endregion		

		#region Packet
		/// <summary>
		/// Reports the end of an Adventure stage. The acquiredExp_ argument only decides whether
		/// anything is sent. Experience and gold come from this controller's running totals, play
		/// time, friend use and revive count come from the stage HUD, and kill and death counts
		/// come from StatisticManager. The reply goes to RecvPkt_AdventureStop.
		/// </summary>
		public void SendPkt_AdventureStop(bool isSuccess_, int acquiredExp_)
		{
			// A zero amount sends nothing at all, so a stage with no collected experience never
			// reports a stop.
			if (CheckStageStopPacketOverlap(acquiredExp_) == false)
			{
				return;
			}

			Packet.PKTAdventureStop packet = new Packet.PKTAdventureStop();
			packet.AccountSN 			= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey 				= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.AcquiredExp 			= Get_Exp();
			packet.AcquiredGold 		= Get_Gold();
			// The HUD play time is truncated to whole seconds.
			packet.StageClearTime		= (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			packet.IsUsedFriend			= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetUseFriend();
			packet.DeadCount			= (short)MonoSingleton<StatisticManager, DontDestroyable>.inst.HeroKillCount;
			packet.ReviveCount			= (short)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.CharRevivalCount;
            packet.StageStopType		= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
            packet.KillDataList			= GetKillDataList();
            packet.MarketType			= Packet.DataType.eMarketType.GoogleStore;

			// The lambda routes the server reply back into this instance's handler.
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con=>RecvPkt_AdventureStop(con));
		}

		/// <summary>
		/// Applies the server's answer to an Adventure stop. A reply that is not a
		/// PKTAdventureStopResult is ignored.
		/// </summary>
		void RecvPkt_AdventureStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTAdventureStopResult recv = pkt_ as Packet.PKTAdventureStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
				// Friend cooldown, mission data and both stage power entries are applied before
				// the stop type is checked, so they are applied even when the stage was failed or
				// quit.
				case Packet.PKTAdventureStopResult.eResultCode.SUCCEED:
				{
					SetFriendCoolTime();

					MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
					// The list is read by position: entry 0 is stored as adventure power and entry
					// 1 as dungeon power, so the reply must carry at least two entries.
					List<Packet.Data.StagePowerData> stagePowerList = recv.PropertyData.StagePowerDataList.DataList;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.AdventurePower, stagePowerList[0]);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, stagePowerList[1]);

					// CurStageStopType is the client's record of how the stage ended. Anything
					// other than Succeed rolls the character back to the stored data and leaves
					// the stage without a result panel.
					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
					}
					else
					{
						// The character level, talent points and deck slots are updated before the
						// stage and character lookups. If either lookup fails, those updates stay
						// applied, but the grade, unlocks and result panel are skipped.
						MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket = true;
						SetCharacterData(recv.CharacterLevelData, recv.CharacterTalentPoint, recv.TalentPointGuildMatchUp, recv.CharacterGrade);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenSkillSlotData(recv.OpenSkillDeckDataList);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenItemSlotData(recv.OpenItemDeckDataList);

						StageInfoData curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
						if (curStageInfoData == null)
						{
							return;
						}

						Packet.Data.CharacterData selectCharacterData = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.CharacterDataList.Find(x => x.CharacterSN == recv.CharacterLevelData.CharacterSN);
						if (selectCharacterData == null)
						{
							return;
						}

                        // The new-dungeon mark, grade, unlock pointers, equipment and play trace
                        // all use the same cleared stage row, and only then does the result panel
                        // open.
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Dungeon(eDungeonMain.StoryDungeon, true, curStageInfoData);
						SetStageGrade(curStageInfoData, (Packet.Define.eStageClearTimeGrade)recv.StageClearTimeGrade);
						SetStageClearOpenDataMap_Adventure(curStageInfoData, selectCharacterData.StageClearOpenDataMap);
						SetEquipSkill(recv.SkillStorageSlotDataList, recv.RewardData);
						SetEquipItem(recv.ItemStorageSlotDataList, recv.RewardData);
						UpdateStatisticManager();

						// The result panel receives the mode tag and the whole reply object.
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageResultClear, new object[] { eStageStopPacket.Adventure, pkt_ });
                        MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					}
				}
				break;

				// Any other result code turns off auto adventure, rolls the character back and
				// shows a one-button popup that returns to the lobby main panel when confirmed.
				// CurStageInfoData is cleared at once, before the player presses the button.
				default:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false, null);

					MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
					
					MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
				}
				break;
			}
		}

		/// <summary>
		/// Follows the Adventure stop flow with a story dungeon packet; the reply goes to
		/// RecvPkt_StoryDungeonStop.
		/// </summary>
		public void SendPkt_StoryDungeonStop(bool isSuccess_, int acquiredExp_)
		{
			if (CheckStageStopPacketOverlap(acquiredExp_) == false)
			{
				return;
			}

			Packet.PKTStoryDungeonStop packet = new Packet.PKTStoryDungeonStop();
			packet.AccountSN 			= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey 				= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.AcquiredExp 			= Get_Exp();
			packet.AcquiredGold 		= Get_Gold();
			packet.StageClearTime		= (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			packet.IsUsedFriend			= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetUseFriend();
			packet.DeadCount			= (short)MonoSingleton<StatisticManager, DontDestroyable>.inst.HeroKillCount;
			packet.ReviveCount			= (short)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.CharRevivalCount;
            packet.StageStopType		= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
            packet.KillDataList			= GetKillDataList();
            packet.MarketType			= Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con=>RecvPkt_StoryDungeonStop(con));
		}

		/// <summary>
		/// Handles a story dungeon stop reply. Unlike the Adventure handler it looks up no
		/// character and sets no new-dungeon mark. Its unlock step uses the server's StagePlayCount
		/// to update play-count limits instead of the character's unlock map.
		/// </summary>
		void RecvPkt_StoryDungeonStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTStoryDungeonStopResult recv = pkt_ as Packet.PKTStoryDungeonStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
				case Packet.PKTStoryDungeonStopResult.eResultCode.SUCCEED:
				{
					SetFriendCoolTime();

					MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
					List<Packet.Data.StagePowerData> stagePowerList = recv.PropertyData.StagePowerDataList.DataList;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.AdventurePower, stagePowerList[0]);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, stagePowerList[1]);

					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
					}
					else
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket = true;
						SetCharacterData(recv.CharacterLevelData, recv.CharacterTalentPoint, recv.TalentPointGuildMatchUp, recv.CharacterGrade);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenSkillSlotData(recv.OpenSkillDeckDataList);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenItemSlotData(recv.OpenItemDeckDataList);

						StageInfoData curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
						if (curStageInfoData == null)
						{
							return;
						}

						SetStageGrade(curStageInfoData, (Packet.Define.eStageClearTimeGrade)recv.StageClearTimeGrade);
						// The server's StagePlayCount replaces the cached count for the stage's
						// play count group.
						SetStageClearOpenDataMap_StoryDungeon(curStageInfoData, recv.StagePlayCount);
						SetEquipSkill(recv.SkillStorageSlotDataList, recv.RewardData);
						SetEquipItem(recv.ItemStorageSlotDataList, recv.RewardData);
						UpdateStatisticManager();

						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageResultClear, new object[] { eStageStopPacket.StoryDungeon, pkt_ });
                        MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					}
				}
				break;

				// Unlike the Adventure handler, the failure path leaves the auto adventure
				// settings alone.
				default:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
					
					MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
				}
				break;
			}
		}

		/// <summary>
		/// TabooTower stop. It sends the same fields as the Adventure packet except the friend-use
		/// flag.
		/// </summary>
		public void SendPkt_TabooTowerStop(bool isSuccess_, int acquiredExp_)
		{
			if (CheckStageStopPacketOverlap(acquiredExp_) == false)
			{
				return;
			}

			Packet.PKTTabooTowerStop packet = new Packet.PKTTabooTowerStop();
			packet.AccountSN 			= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey 				= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.AcquiredExp 			= Get_Exp();
			packet.AcquiredGold 		= Get_Gold();
			packet.StageClearTime		= (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			packet.DeadCount			= (short)MonoSingleton<StatisticManager, DontDestroyable>.inst.HeroKillCount;
			packet.ReviveCount			= (short)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.CharRevivalCount;
            packet.StageStopType		= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
            packet.KillDataList			= GetKillDataList();
            packet.MarketType			= Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con=>RecvPkt_TabooTowerStop(con));
		}

		/// <summary>
		/// Handles a TabooTower stop reply. This mode skips the friend cooldown, grade and
		/// new-dungeon mark; on success only the TabooTower unlock pointer moves.
		/// </summary>
		void RecvPkt_TabooTowerStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTTabooTowerStopResult recv = pkt_ as Packet.PKTTabooTowerStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
				case Packet.PKTTabooTowerStopResult.eResultCode.SUCCEED:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
					List<Packet.Data.StagePowerData> stagePowerList = recv.PropertyData.StagePowerDataList.DataList;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.AdventurePower, stagePowerList[0]);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, stagePowerList[1]);

					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
					}
					else
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket = true;
						SetCharacterData(recv.CharacterLevelData, recv.CharacterTalentPoint, recv.TalentPointGuildMatchUp, recv.CharacterGrade);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenSkillSlotData(recv.OpenSkillDeckDataList);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenItemSlotData(recv.OpenItemDeckDataList);

						StageInfoData curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
						if (curStageInfoData == null)
						{
							return;
						}

						Packet.Data.CharacterData selectCharacterData = MonoSingleton<DataManager, DontDestroyable>.inst.AccountData.CharacterDataList.Find(x => x.CharacterSN == recv.CharacterLevelData.CharacterSN);
						if (selectCharacterData == null)
						{
							return;
						}

						// Uses the character's own unlock map, found by the serial number in the
						// reply.
						SetStageClearOpenDataMap_TabooTower(curStageInfoData, selectCharacterData.StageClearOpenDataMap);
						SetEquipSkill(recv.SkillStorageSlotDataList, recv.RewardData);
						SetEquipItem(recv.ItemStorageSlotDataList, recv.RewardData);
						UpdateStatisticManager();

						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageResultClear, new object[] { eStageStopPacket.TabooTower, pkt_ });
                        MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					}
				}
				break;

				default:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
					
					MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
				}
				break;
			}
		}

		/// <summary>
		/// CollectingDungeon stop. Its fields match the TabooTower packet.
		/// </summary>
		public void SendPkt_CollectingStop(bool isSuccess_, int acquiredExp_)
		{
			if (CheckStageStopPacketOverlap(acquiredExp_) == false)
			{
				return;
			}

			Packet.PKTCollectingDungeonStop packet = new Packet.PKTCollectingDungeonStop();
			packet.AccountSN 			= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey 				= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.AcquiredExp 			= Get_Exp();
			packet.AcquiredGold 		= Get_Gold();
			packet.StageClearTime		= (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			packet.DeadCount			= (short)MonoSingleton<StatisticManager, DontDestroyable>.inst.HeroKillCount;
			packet.ReviveCount			= (short)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.CharRevivalCount;
            packet.StageStopType		= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
            packet.KillDataList			= GetKillDataList();
            packet.MarketType			= Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con=>RecvPkt_CollectingStop(con));
		}

		/// <summary>
		/// Handles a collecting dungeon stop reply. On success it updates play-count limits the
		/// same way the story dungeon handler does.
		/// </summary>
		void RecvPkt_CollectingStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTCollectingDungeonStopResult recv = pkt_ as Packet.PKTCollectingDungeonStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
				case Packet.PKTCollectingDungeonStopResult.eResultCode.SUCCEED:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
					List<Packet.Data.StagePowerData> stagePowerList = recv.PropertyData.StagePowerDataList.DataList;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.AdventurePower, stagePowerList[0]);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.DungeonPower, stagePowerList[1]);

					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
					}
					else
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket = true;
						SetCharacterData(recv.CharacterLevelData, recv.CharacterTalentPoint, recv.TalentPointGuildMatchUp, recv.CharacterGrade);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenSkillSlotData(recv.OpenSkillDeckDataList);
						MonoSingleton<DataManager, DontDestroyable>.inst.OpenItemSlotData(recv.OpenItemDeckDataList);

						StageInfoData curStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
						if (curStageInfoData == null)
						{
							return;
						}

						SetStageClearOpenDataMap_CollectingDungeon(curStageInfoData, recv.StagePlayCount);
						SetEquipSkill(recv.SkillStorageSlotDataList, recv.RewardData);
						SetEquipItem(recv.ItemStorageSlotDataList, recv.RewardData);
						UpdateStatisticManager();

						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageResultClear, new object[] { eStageStopPacket.Collecting, pkt_ });  
                        MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					}
				}
				break;

				default:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(pkt_, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
					
					MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
				}
				break;
			}
		}

		/// <summary>
		/// Reports the end of a guild race. Unlike the other stop packets it is not gated on
		/// experience. It sends the HUD's own score, the castellan stage picked for the race and
		/// the play time measured by the stage controller registered with GameObjectManager. The
		/// stop type is always sent as Succeed.
		/// </summary>
		public void SendPkt_GuildRaceStop()
		{
			StageController stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if (null == stageContrl)
			{
				return;
			}

			Packet.PKTGuildRaceStop packet = new Packet.PKTGuildRaceStop();

			packet.AccountSN	= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			packet.StageIndex = MonoSingleton<DataManager, DontDestroyable>.inst.GUILD_RACE_INFO.SELECT_CASTELLAN_DATA.StageIndex;		
			packet.Score = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.MyScore);
			// Seconds between the end of the race opening and the last refresh of
			// fBattleFollowTime, truncated to int.
			packet.PlayTime = (int)stageContrl.Get_BattleFollow_Time();
			packet.StageStopType = Packet.Define.eStageStopType.Succeed;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con=>RecvPkt_GuildRaceStop(con));
		}

		/// <summary>
		/// Applies the guild race result; the reply is cast directly to PKTGuildRaceStopResult.
		/// </summary>
		void RecvPkt_GuildRaceStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTGuildRaceStopResult recv = (Packet.PKTGuildRaceStopResult)pkt_;

			switch (recv.ResultCode)
			{
				case Packet.PKTGuildRaceStopResult.eResultCode.SUCCEED:
				{
					// A negative contribution value leaves the stored point unchanged.
					if (recv.ContributePoint >= 0)
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurGuildContributePoint = recv.ContributePoint;
					}

					if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
					{
						// On a stop that did not succeed, guild race power is stored only when the
						// reply carries it. The character is then rolled back and the stage quits.
						if (recv.StagePowerData != null)
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.GuildRacePower, recv.StagePowerData);
						}

						MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
					
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
					}
					else
					{
						// A successful race adds a leaderboard score, stores the new guild race
						// power and opens the guild race result panel.
						MonoSingleton<NativeManager, DontDestroyable>.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Arena_Clear);

						MonoSingleton<DataManager, DontDestroyable>.inst.SetStagePowerDataList(Packet.Define.eStagePowerType.GuildRacePower, recv.StagePowerData);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.OpenPanelEx(eUIPanelType.GuildRaceResult);
					}
				}
				break;

				// Guild membership and guild data errors clear the cached guild data before the
				// popup that returns to the lobby.
				case Packet.PKTGuildRaceStopResult.eResultCode.CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA:
				case Packet.PKTGuildRaceStopResult.eResultCode.GUILD_DATABASE_ERROR:
				case Packet.PKTGuildRaceStopResult.eResultCode.NOT_GUILD_MEMBER:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.GuildDataClear(false);
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.IsGuildRaceStop = true;
				
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(recv, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
				}
				break;

				default:
				{
					// Other errors keep the guild data. Both error paths mark the HUD's guild race
					// as stopped.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.IsGuildRaceStop = true;
				
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(recv, recv.ResultCode, null, null, () =>
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
						MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
					});
				}
				break;
			}
		}

		#region Subroutine
		/// <summary>
		/// Returns false only when the amount is zero; every stop sender except the guild race one
		/// bails out on false.
		/// </summary>
		bool CheckStageStopPacketOverlap(int acquiredExp_)
		{
			if (acquiredExp_ == 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds the kill report from StatisticManager's per-monster dictionary. A null dictionary
		/// gives an empty list, and null entries are skipped, so the list can be shorter than the
		/// dictionary.
		/// </summary>
		Packet.Data.KillDataList GetKillDataList()
		{
			Packet.Data.KillDataList killDataList = new Packet.Data.KillDataList();
			Dictionary<int, MonStatistic> monKillInfo = MonoSingleton<StatisticManager, DontDestroyable>.inst.Get_MonKillInfo();
			if (monKillInfo != null)
			{
				foreach (var monStatistic in monKillInfo)
				{
					if (monStatistic.Value != null)
					{
						Packet.Data.KillData killData = new Packet.Data.KillData();
						killData.MonsterIndex 	= (uint)monStatistic.Value.MonIndex;
						killData.IsBoss 		= monStatistic.Value.bIsBoss;
						killData.Count 			= monStatistic.Value.KillCount;
						killDataList.Add(killData);
					}
				}
			}

			return killDataList;
		}

		/// <summary>
		/// Runs only when the HUD says a friend helped. The friend's use time is set to the local
		/// clock and passed to DataManager, and the chosen helper is released. An unknown
		/// FriendHelpIndex changes nothing.
		/// </summary>
		void SetFriendCoolTime()
		{
			if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetUseFriend())
			{
				cFriendData friendData = MonoSingleton<DataManager, DontDestroyable>.inst.GetFriendData(MonoSingleton<DataManager, DontDestroyable>.inst.FriendHelpIndex);
				if (friendData != null)
				{
					friendData.UseDateTime = DateTime.Now;
					MonoSingleton<DataManager, DontDestroyable>.inst.SetFriendHelpTime(friendData.UseDateTime);
					MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.ReleaseFriendData();
				}
			}
		}

		/// <summary>
		/// Copies the server's level, experience, talent points and grade into the live character;
		/// charLevelData_ must not be null.
		/// </summary>
		void SetCharacterData(Packet.Data.CharacterLevelData charLevelData_, int charTalentPoint_, int talentPointGuildMatchUp_, Packet.DataType.eCharacterGrade charGradeType_)
		{
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCharacterLevel(charLevelData_.Level);
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCharacterExp(charLevelData_.Exp);
			MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCharacterTalentPoint(charTalentPoint_, talentPointGuildMatchUp_);
			MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade = charGradeType_;
		}

		/// <summary>
		/// Keeps the best recorded clear-time grade per stage. An existing entry is lowered only
		/// when its stored value is greater than the new one, and a first clear adds an entry keyed
		/// by the stage index as a string. Example: stored value 2 and new value 1 give 1, while
		/// new value 3 leaves 2. Without StageData nothing happens, and only Adventure stages also
		/// update the cached adventure stage.
		/// </summary>
		void SetStageGrade(StageInfoData curStageInfoData_, Packet.Define.eStageClearTimeGrade stageClearGradeType_)
		{
			if (MonoSingleton<DataManager, DontDestroyable>.inst.StageData != null)
			{
				string key = curStageInfoData_.Stage_Index.ToString();
				if (MonoSingleton<DataManager, DontDestroyable>.inst.StageData.DataMap.ContainsKey(key) == true)
				{
					Packet.Data.StageData stageData = MonoSingleton<DataManager, DontDestroyable>.inst.StageData.DataMap[key];
					if (stageData.StageClearTimeGrade > stageClearGradeType_)
					{
						stageData.StageClearTimeGrade = stageClearGradeType_;
					}
				}
				else
				{
					Packet.Data.StageData stageData = new Packet.Data.StageData();
					stageData.StageIndex = curStageInfoData_.Stage_Index;
					stageData.StageClearTimeGrade = stageClearGradeType_;
					MonoSingleton<DataManager, DontDestroyable>.inst.StageData.DataMap.Add(key, stageData);
				}
			}
			else
			{
				return;
			}

			if (curStageInfoData_.Stage_Type == STAGE_TYPE.Adventure)
			{
				cAdventureStageData stageData = MonoSingleton<DataManager, DontDestroyable>.inst.FindAdventureStageData(curStageInfoData_.Zone_Index, curStageInfoData_.Stage_Index);
				if (stageData == null)
				{
					return;
				}

				stageData.UpdateStageClearTimeGrade(stageClearGradeType_);
			}
		}

		/// <summary>
		/// Moves the unlock pointers in the character's StageClearOpenDataMap after an Adventure
		/// clear, keyed by a type integer as a string, then refreshes the cached adventure and
		/// story progress. A missing Adventure key, or a missing StoryDungeon or TabooTower key
		/// when that unlock applies, ends the whole method and skips the cache update. Missing
		/// ExamTower or OrdealTower keys are only passed over.
		/// </summary>
		void SetStageClearOpenDataMap_Adventure(StageInfoData curStageInfoData_, Packet.Data.StageClearOpenDataMap stageClearOpenDataMap_)
		{
			string key = Convert.ToString((int)Packet.Define.eStageType.Adventure);
			if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
			{
				Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
				// The adventure pointer moves only while it still points at the cleared stage, so
				// replaying an earlier stage leaves it alone.
				if (clearOpenData.ClearOpenStageIndex == curStageInfoData_.Stage_Index)
				{
					clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_AdventureStage_Index;
					clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_AdventureZone_Index;
				}
			}
			else
			{
				return;
			}

			// A positive Clear_Open index means this stage unlocks something in that mode; zero
			// means it unlocks nothing there.
			if (curStageInfoData_.Clear_Open_StoryDungeonStage_Index > 0)
			{
				key = Convert.ToString((int)Packet.Define.eStageType.StoryDungeon);
				if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
				{
					Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
					// Zero in the stored entry means nothing is unlocked yet, so the new stage is
					// taken as it is.
					if (clearOpenData.ClearOpenStageIndex == 0)
					{
						clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_StoryDungeonStage_Index;
						clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_StoryDungeonZone_Index;
					}
					else
					{
						StageInfoData beforeStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(clearOpenData.ClearOpenStageIndex);
						StageInfoData afterStageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetStageInfoData(curStageInfoData_.Clear_Open_StoryDungeonStage_Index);
						if (beforeStageInfoData != null && afterStageInfoData != null)
						{
							STAGE_DIFFICULTY beforeStageDifficulty = MonoSingleton<UIManager, DontDestroyable>.inst.GetStageDifficulty(beforeStageInfoData.Stage_Difficult);
							STAGE_DIFFICULTY afterStageDifficulty = MonoSingleton<UIManager, DontDestroyable>.inst.GetStageDifficulty(afterStageInfoData.Stage_Difficult);
							
							// For unlock targets in zones below 7, a greater STAGE_DIFFICULTY wins
							// regardless of index, and an equal difficulty wins only with a higher
							// stage index. Example: stored difficulty 1 with index 30 and new
							// difficulty 2 with index 20 gives 20; equal difficulties with new
							// index 31 gives 31; a smaller new difficulty keeps the stored entry.
							if (afterStageInfoData.Zone_Index < 7)
							{
								if (beforeStageDifficulty < afterStageDifficulty)
								{
									clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_StoryDungeonStage_Index;
									clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_StoryDungeonZone_Index;
								}
								else if ((beforeStageDifficulty == afterStageDifficulty) && (clearOpenData.ClearOpenStageIndex < curStageInfoData_.Clear_Open_StoryDungeonStage_Index))
								{
									clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_StoryDungeonStage_Index;
									clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_StoryDungeonZone_Index;
								}
							}
							else
							{
								// From zone 7 upward, only the stage index decides.
								if (clearOpenData.ClearOpenStageIndex < curStageInfoData_.Clear_Open_StoryDungeonStage_Index)
								{
									clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_StoryDungeonStage_Index;
									clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_StoryDungeonZone_Index;
								}
							}
						}
					}
				}
				else
				{
					return;
				}
			}
		
			if (curStageInfoData_.Clear_Open_TabooTowerStage_Index > 0)
			{
				key = Convert.ToString((int)Packet.Define.eStageType.TabooTower);
				if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
				{
					Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
					// The TabooTower, ExamTower and OrdealTower pointers only ever move forward by
					// index.
					if (clearOpenData.ClearOpenStageIndex < curStageInfoData_.Clear_Open_TabooTowerStage_Index)
					{
						clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_TabooTowerStage_Index;
						clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_TabooTowerZone_Index;
					}
				}
				else
				{
					return;
				}
			}
		
			if (curStageInfoData_.Clear_Open_ExamTowerStage_Index > 0)
			{
				// These two keys use eClearOpenStageType values, not eStageType.
				key = Convert.ToString((int)Packet.Define.eClearOpenStageType.ExamTower);
				if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
				{
					Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
					if (clearOpenData.ClearOpenStageIndex < curStageInfoData_.Clear_Open_ExamTowerStage_Index)
					{
						clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_ExamTowerStage_Index;
						clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_ExamTowerZone_Index;
					}
				}
			}

			if (curStageInfoData_.Clear_Open_OrdealTowerStage_Index > 0)
			{
				key = Convert.ToString((int)Packet.Define.eClearOpenStageType.OrdealTower);
				if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
				{
					Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
					if (clearOpenData.ClearOpenStageIndex < curStageInfoData_.Clear_Open_OrdealTowerStage_Index)
					{
						clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_OrdealTowerStage_Index;
						clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_OrdealTowerZone_Index;
					}
				}
			}

			
			#region Update cached data

			// Updates the cached progress. The cleared stage is flagged and its successor is
			// opened. A last stage counts as its own successor, so the current-stage pointer stays
			// on it.
			cAdventureStageData adventureStageData = MonoSingleton<DataManager, DontDestroyable>.inst.FindAdventureStageData(curStageInfoData_.Zone_Index, curStageInfoData_.Stage_Index);
			if (adventureStageData == null)
			{
				return;
			}
			adventureStageData.IsClear = true;

			cAdventureStageData nextAdventureStageData = null;

			if (adventureStageData.IsLastStage == true)
			{
				nextAdventureStageData = adventureStageData;
			}
			else
			{
				int clearOpenZoneIndex = adventureStageData.StageInfoData.Clear_Open_AdventureZone_Index;
				int clearOpenStageIndex = adventureStageData.StageInfoData.Clear_Open_AdventureStage_Index;

				nextAdventureStageData = MonoSingleton<DataManager, DontDestroyable>.inst.FindAdventureStageData(clearOpenZoneIndex, clearOpenStageIndex);
				if (nextAdventureStageData == null)
				{
					return;
				}
				nextAdventureStageData.IsOpen = true;
			}
			
			// The current adventure pointer advances only if it was on the cleared stage.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_Adventure.StageIndex == adventureStageData.StageIndex)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_Adventure.Assign(nextAdventureStageData);
			}

			// The story dungeon pointer only moves to a higher stage index.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_StoryDungeon.StageIndex < adventureStageData.StageInfoData.Clear_Open_StoryDungeonStage_Index)
			{
				int zoneIndex = adventureStageData.StageInfoData.Clear_Open_StoryDungeonZone_Index;
				int stageIndex = adventureStageData.StageInfoData.Clear_Open_StoryDungeonStage_Index;
				MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_StoryDungeon.Setup(zoneIndex, stageIndex, STAGE_TYPE.StoryDungeon);
			}

			ZoneInfoData_Adventure adventureZoneInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetZoneInfoData_Adventure(adventureStageData.ZoneIndex);
			
			if (adventureZoneInfoData == null)
			{
				return;
			}

			// Marks this stage's chapter as ready for reward in the act the zone shows. A zone
			// without act data ends the method here.
			if (MonoSingleton<DataManager, DontDestroyable>.inst.DictStoryActData.ContainsKey(adventureZoneInfoData.Show_Act))
			{
				cStoryActData storyActData = MonoSingleton<DataManager, DontDestroyable>.inst.DictStoryActData[adventureZoneInfoData.Show_Act];
				if (storyActData == null)
				{
					return;
				}
				storyActData.UpdateChapterState(adventureStageData.StageIndex, eStoryChapterState.Reward);
			}
			else
			{
				return;
			}
			#endregion
		}

		/// <summary>
		/// Tracks per-group play limits after a story dungeon clear. If the stored count had
		/// already reached Play_Count, this clear counts as a paid replay, capped at RePlay_Count;
		/// then PlayCount is replaced by the server's value. Example: Play_Count 3, RePlay_Count 2,
		/// stored PlayCount 3 and CashReplayCount 2 raise the replay count to 3, which is capped
		/// back to 2. A new group gets an entry holding only PlayCount and the group id.
		/// </summary>
		void SetStageClearOpenDataMap_StoryDungeon(StageInfoData curStageInfoData_, int stagePlayCount_)
		{
			Packet.Data.StageConstraintDataMap stageConstraintMap = MonoSingleton<DataManager, DontDestroyable>.inst.StageConstraintData;
			if (stageConstraintMap != null)
			{
				if (stageConstraintMap.DataMap.ContainsKey(curStageInfoData_.Play_CountGroup.ToString()) == true)
				{
					Packet.Data.StageConstraintData stageConstraint = stageConstraintMap.DataMap[curStageInfoData_.Play_CountGroup.ToString()];
					if (stageConstraint.PlayCount >= curStageInfoData_.Play_Count)
					{
						stageConstraint.CashReplayCount++;
						if (stageConstraint.CashReplayCount > curStageInfoData_.RePlay_Count)
						{
							stageConstraint.CashReplayCount = curStageInfoData_.RePlay_Count;
						}
					}

					stageConstraint.PlayCount = stagePlayCount_;
					stageConstraint.PlayCountGroupId = curStageInfoData_.Play_CountGroup;
				}
				else
				{
					Packet.Data.StageConstraintData stageConstraint = new Packet.Data.StageConstraintData();
					stageConstraint.PlayCount = stagePlayCount_;
					stageConstraint.PlayCountGroupId = curStageInfoData_.Play_CountGroup;
					stageConstraintMap.DataMap.Add(stageConstraint.PlayCountGroupId.ToString(), stageConstraint);
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Advances the TabooTower unlock pointer only when it points at the cleared floor. A
		/// missing TabooTower key does nothing.
		/// </summary>
		void SetStageClearOpenDataMap_TabooTower(StageInfoData curStageInfoData_, Packet.Data.StageClearOpenDataMap stageClearOpenDataMap_)
		{
			string key = Convert.ToString((int)Packet.Define.eStageType.TabooTower);
			if (stageClearOpenDataMap_.DataMap.ContainsKey(key) == true)
			{
				Packet.Data.StageClearOpenData clearOpenData = stageClearOpenDataMap_.DataMap[key];
				if (clearOpenData.ClearOpenStageIndex == curStageInfoData_.Stage_Index)
				{
					clearOpenData.ClearOpenStageIndex = curStageInfoData_.Clear_Open_TabooTowerStage_Index;
					clearOpenData.ClearOpenZoneIndex = curStageInfoData_.Clear_Open_TabooTowerZone_Index;
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Applies the story dungeon play-count bookkeeping to collecting dungeons.
		/// </summary>
		void SetStageClearOpenDataMap_CollectingDungeon(StageInfoData curStageInfoData_, int stagePlayCount_)
		{
			Packet.Data.StageConstraintDataMap stageConstraintMap = MonoSingleton<DataManager, DontDestroyable>.inst.StageConstraintData;
			if (stageConstraintMap != null)
			{
				if (stageConstraintMap.DataMap.ContainsKey(curStageInfoData_.Play_CountGroup.ToString()) == true)
				{
					Packet.Data.StageConstraintData stageConstraint = stageConstraintMap.DataMap[curStageInfoData_.Play_CountGroup.ToString()];
					if (stageConstraint.PlayCount >= curStageInfoData_.Play_Count)
					{
						stageConstraint.CashReplayCount++;
						if (stageConstraint.CashReplayCount > curStageInfoData_.RePlay_Count)
						{
							stageConstraint.CashReplayCount = curStageInfoData_.RePlay_Count;
						}
					}

					stageConstraint.PlayCount = stagePlayCount_;
					stageConstraint.PlayCountGroupId = curStageInfoData_.Play_CountGroup;
				}
				else
				{
					Packet.Data.StageConstraintData stageConstraint = new Packet.Data.StageConstraintData();
					stageConstraint.PlayCount = stagePlayCount_;
					stageConstraint.PlayCountGroupId = curStageInfoData_.Play_CountGroup;
					stageConstraintMap.DataMap.Add(stageConstraint.PlayCountGroupId.ToString(), stageConstraint);
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Applies only the skill storage slots the server marked Updated. A null or empty list
		/// does nothing.
		/// </summary>
		void SetEquipSkill(Packet.Data.SkillStorageSlotDataList skillStorageSlotDataList_, Packet.Data.RewardData rewardData_)
		{
			if (skillStorageSlotDataList_.IsNullOrEmpty() == false)
			{
				for (int i = 0; i < skillStorageSlotDataList_.Count; ++i)
				{
					if (skillStorageSlotDataList_[i].SlotUpdateType == Packet.DataType.eSlotUpdateType.Updated)
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateSkillStorage(skillStorageSlotDataList_[i]);
					}
				}
			}
		}

		/// <summary>
		/// Applies every item slot whose item index differs from the reward's Value, so the slot
		/// holding the reward item is not passed to UpdateItemStorage here.
		/// </summary>
		void SetEquipItem(Packet.Data.ItemStorageSlotDataList itemStorageSlotDataList_, Packet.Data.RewardData rewardData_)
		{
			if (itemStorageSlotDataList_.IsNullOrEmpty() == false)
			{
				for (int i = 0; i < itemStorageSlotDataList_.Count; ++i)
				{
					if (itemStorageSlotDataList_[i].ItemData.ItemIndex != rewardData_.Value)
					{
						MonoSingleton<GameManager, DontDestroyable>.inst.UpdateItemStorage(itemStorageSlotDataList_[i]);
					}
				}
			}
		}

		/// <summary>
		/// Records a successful battle-result trace, tagged with the current stage's resource name
		/// when a stage is set.
		/// </summary>
		void UpdateStatisticManager()
		{
			PlayTraceInfo traceInfo		= new PlayTraceInfo();
			traceInfo.Kind 				= GAMEPLAY_KIND.BATTLE_RESULT;
			traceInfo.bResult 			= true;
			StageInfoData st_data 		= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			if (st_data != null)
			{
				traceInfo.U_String 		= st_data.Stage_Resource;
			}
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(traceInfo);
		}
		#endregion
		#endregion

		/// <summary>
		/// Starts with spawning allowed and every stage process flag cleared. The friend is marked
		/// inactive only once a GameMain instance exists.
		/// </summary>
		void Awake()
		{
			ENABLE_SPAWN = true;

			for (int i = 0; i < stageProcessMngFlag.Length; i++)
			{
				stageProcessMngFlag[i] = false;
			}

			if (null != MonoSingleton<GameMain, DontDestroyable>.inst)
			{
				MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND = false;
			}
		}

		void Start()
		{
			// Needs an object named UI_Canvas_Battle in the scene. Without it, Find returns null
			// and the GetComponent call throws.
			CANVAS_BATTLE_MAIN = GameObject.Find("UI_Canvas_Battle").GetComponent<UICanvas_Battle>();
		}

		void Update()
		{
			// Only the stage-type process runs per frame; the integrity machine below is entered
			// through BattleField_Integrity_Process.
			Update_Stage_ProcessFlag();
		}

		#region Load_BattleField_Integrity


		/// <summary>
		/// Entry point for the spawn integrity check. It runs at most one state step every
		/// INTEGRITY_CHECK_TIME seconds, and only while Enable_Condition_Status holds.
		/// </summary>
		void BattleField_Integrity_Process()
		{
			if (Enable_Condition_Status() == false)
			{
				return;
			}

			Spawn_Integrity_Process();
		}

		/// <summary>
		/// Runs one step of the integrity machine. The normal path is FIND_SPAWN_DELAY, then
		/// REQUEST_SPAWN_REMAIN_MONSTER, WAIT_ATTACKABLE_MONSTER and GOTO_NEXT_BATTLEFIELD. The
		/// later states drop back to FIND_SPAWN_DELAY when the current battle field changes.
		/// </summary>
		void Spawn_Integrity_Process()
		{

			switch (integrity_Status)
			{
				case SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY:
				{
					FIND_SPAWN_DELAY_PROCESS();
				}
				break;

				case SPAWN_INTEGTIRY_STATUS.REQUEST_SPAWN_REMAIN_MONSTER:
				{
					REQUEST_SPAWN_REMAIN_MONSTER_PROCESS();
				}
				break;

				case SPAWN_INTEGTIRY_STATUS.WAIT_ATTACKABLE_MONSTER:
				{
					WAIT_ATTACKABLE_MONSTER_PROCESS();
				}
				break;

				case SPAWN_INTEGTIRY_STATUS.GOTO_NEXT_BATTLEFIELD:
				{
					GOTO_NEXT_BATTLEFIELD_PROCESS();
				}
				break;
			}
		}

		/// <summary>
		/// Looks for a stall on the current battle field in three ways, each leading to
		/// REQUEST_SPAWN_REMAIN_MONSTER with spawnErrorBattleFieldIndex set. The first is a
		/// placement that began spawning at least SPAWN_DELAY_TIME ago and has not finished. The
		/// second is a first spawn group whose start time is zero or less. The third is the hero
		/// having no attackable object and no target for SPAWN_DELAY_TIME.
		/// </summary>
		void FIND_SPAWN_DELAY_PROCESS()
		{
			BattleField _bf = GetCurrentBattleField();
			if (_bf == null)
			{
				return;
			}

			int BFIndex = _bf.BATTLE_FIELD_INFO.BattleField_Index;
			List<GameObject> _spawnList = _bf.GetMonsterSpawnGroupList();
			// A battle field with no spawn groups is never treated as stalled.
			if (_spawnList.Count <= 0)
			{
				return;
			}

			for (int i = 0; i < placementInfoList.Count; i++)
			{
				if (placementInfoList[i] != null && placementInfoList[i].BattleFieldIndex == BFIndex &&
					placementInfoList[i].bIntegrity == false && placementInfoList[i].fSpawn_StartTime > 0.0f)
				{
					// Example: spawning started at 40.0 s and it is now 50.5 s, so 10.5 >= 10 and
					// the field is flagged.
					float fCurrentTime = Time.time - placementInfoList[i].fSpawn_StartTime;
					if (fCurrentTime >= SPAWN_DELAY_TIME)
					{
						spawnErrorBattleFieldIndex = BFIndex;
						Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.REQUEST_SPAWN_REMAIN_MONSTER);
						return;
					}
				}
			}
			
			if (_spawnList.Count > 0 && _spawnList[0] != null)
			{
				SpawnGroup spawnGroup = _spawnList[0].GetComponent<SpawnGroup>();
				if (spawnGroup != null)
				{
					float fSpawnDelay = spawnGroup.Get_SpawnGroup_StartTime();  
					if (fSpawnDelay <= 0.0f)
					{
						spawnErrorBattleFieldIndex = BFIndex;
						Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.REQUEST_SPAWN_REMAIN_MONSTER);
						return;
					}
				}
			}

			// heroCharObject is non-null here because Enable_Condition_Status checked it before
			// this step ran.
			List<GameObject> attackableObj = heroCharObject.SKILL.GetAttackAbleObject();
			if (attackableObj.Count <= 0)
			{
				if (heroCharObject.TARGET == null)
				{
					// The first frame without a target stamps the time; later frames measure from
					// it.
					if (fNonAttackableTime <= 0.0f)
					{
						fNonAttackableTime = Time.time;
					}

					float fCurrentTime = Time.time - fNonAttackableTime;
					if (fCurrentTime >= SPAWN_DELAY_TIME)
					{
						fNonAttackableTime = 0.0f;
						spawnErrorBattleFieldIndex = BFIndex;
						Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.REQUEST_SPAWN_REMAIN_MONSTER);
						return;
					}
				}
				else
				{
					// Any target or attackable object resets the wait.
					fNonAttackableTime = 0.0f;
				}
			}
			else
			{
				fNonAttackableTime = 0.0f;
			}
		}

		/// <summary>
		/// Forces every remaining spawn on the flagged battle field, then waits for the hero to see
		/// an attackable monster. If the hero has already moved to another field the flag is
		/// dropped. A field with no spawn groups goes straight to leaving it.
		/// </summary>
		void REQUEST_SPAWN_REMAIN_MONSTER_PROCESS()
		{
			BattleField _bf = GetCurrentBattleField();
			if (_bf == null)
			{
				Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY);
				return;
			}

			if (_bf.BATTLE_FIELD_INFO.BattleField_Index != spawnErrorBattleFieldIndex)
			{
				spawnErrorBattleFieldIndex = -1;
				Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY);
				return;
			}

			List<GameObject> _spawnList = _bf.GetMonsterSpawnGroupList();
			if (_spawnList.Count <= 0)
			{
				Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.GOTO_NEXT_BATTLEFIELD);
				return;
			}

			_bf.All_Spawn_In_BattleField();
			fWaitAttackableTime = Time.time;

			Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.WAIT_ATTACKABLE_MONSTER);
		}

		/// <summary>
		/// Leaves this state as soon as the hero has an attackable object, or after
		/// SPAWN_DELAY_TIME in any case. Both exits lead to GOTO_NEXT_BATTLEFIELD, which decides
		/// whether to move on.
		/// </summary>
		void WAIT_ATTACKABLE_MONSTER_PROCESS()
		{
			if (heroCharObject != null)
			{
				List<GameObject> attackableObj = heroCharObject.SKILL.GetAttackAbleObject();
				if (attackableObj.Count > 0)
				{
					fWaitAttackableTime = 0.0f;
					Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.GOTO_NEXT_BATTLEFIELD);
					return;
				}
			}

			// Without a hero the wait simply runs out on time.
			float fCurrentTime = Time.time - fWaitAttackableTime;
			if (fCurrentTime >= SPAWN_DELAY_TIME)
			{
				fWaitAttackableTime = 0.0f;
				Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.GOTO_NEXT_BATTLEFIELD);
				return;
			}
		}

		/// <summary>
		/// Moves past a battle field that stays empty. The hero must have had nothing to attack for
		/// more than SPAWN_DELAY_TIME, counted from the first empty check in this state. A middle
		/// field is then skipped with NextBattleField. The last field is retried until
		/// gotoBattleField_InLastBF passes the limit, and then GotoNextStage ends the stage.
		/// </summary>
		void GOTO_NEXT_BATTLEFIELD_PROCESS()
		{
			BattleField _bf = GetCurrentBattleField();
			if (_bf == null)
			{
				return;
			}

			if (_bf.BATTLE_FIELD_INFO.BattleField_Index != spawnErrorBattleFieldIndex)
			{
				Reset_Spawn_Error_Values();
				Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY);
				return;
			}

			// Once the last-field retries are used up, this state does nothing further on that
			// field.
			if (gotoBattleField_InLastBF > LAST_BATTLEFIELD_CALL_COUNT)
			{
				return;
			}

			if (heroCharObject != null)
			{
				List<GameObject> attackableObj = heroCharObject.SKILL.GetAttackAbleObject();
				if (attackableObj.Count <= 0)
				{
					// The first empty check only stamps the start of the wait.
					if (fGotoNextBattleFieldTime <= 0.0f)
					{
						fGotoNextBattleFieldTime = Time.time;
					}
					else
					{
						float fCurrentTime = Time.time - fGotoNextBattleFieldTime;
						if (fCurrentTime > SPAWN_DELAY_TIME)
						{
							Reset_Spawn_Error_Values();

							if (_bf.BATTLE_FIELD_INFO.BattleField_Index != lastBattleFieldIndex)
							{
								Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY);
								NextBattleField();
							}
							else
							{
								gotoBattleField_InLastBF++;

								if (gotoBattleField_InLastBF > LAST_BATTLEFIELD_CALL_COUNT)
								{
									GotoNextStage();
								}
								else
								{
									Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS.FIND_SPAWN_DELAY);
								}
							}
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the flagged field and all four timers so the next detection starts fresh;
		/// gotoBattleField_InLastBF is kept.
		/// </summary>
		void Reset_Spawn_Error_Values()
		{
			spawnErrorBattleFieldIndex = -1;
			fIntegrityTime = 0.0f;
			fNonAttackableTime = 0.0f;
			fWaitAttackableTime = 0.0f;
			fGotoNextBattleFieldTime = 0.0f;
		}

		/// <summary>
		/// Ends a stage the integrity machine could not finish. TabooTower goes through the
		/// NextStage coroutine, which also sends the stop packet. Every other type goes straight to
		/// the win direction.
		/// </summary>
		void GotoNextStage()
		{
			switch (STAGE_INFO_DATA.Stage_Type)
			{
				case STAGE_TYPE.Adventure:
				case STAGE_TYPE.StoryDungeon:
				case STAGE_TYPE.GuildRace:
				case STAGE_TYPE.CollectingDungeon:
				{
					SetDungeonPlay(DUNGEON_PLAY.HERO_WIN_DIRECTION);
				}
				break;

				case STAGE_TYPE.TabooTower:
					StartCoroutine(NextStage());
					break;

				default:
					SetDungeonPlay(DUNGEON_PLAY.HERO_WIN_DIRECTION);
					break;
			}
		}

		public void Set_Integrity_Status(SPAWN_INTEGTIRY_STATUS Status)
		{
			integrity_Status = Status;
		}

		public SPAWN_INTEGTIRY_STATUS Get_Integrity_Status()
		{
			return integrity_Status;
		}

		/// <summary>
		/// Gate for the integrity checks. It refuses Arena and GuildMatchUpWeekdays stages; the
		/// idle, death, win, boss-intro and end states; a missing or dead hero; and a battle field
		/// whose IsFirstLoad is still false. Otherwise it allows one check per window: the first
		/// call stamps the time and returns false, and a call more than 0.2 s later returns true
		/// and starts a new window.
		/// </summary>
		bool Enable_Condition_Status()
		{
			if (STAGE_INFO_DATA == null)
			{
				return false;
			}
			STAGE_TYPE stageType = STAGE_INFO_DATA.Stage_Type;
			if (stageType == STAGE_TYPE.Arena ||
				stageType == STAGE_TYPE.GuildMatchUpWeekdays)
			{
				return false;
			}

			if (dungeonPlayStatus == DUNGEON_PLAY.NONE ||
				dungeonPlayStatus == DUNGEON_PLAY.HERO_DEATH_STATUS ||
				dungeonPlayStatus == DUNGEON_PLAY.HERO_WIN_DIRECTION ||
				dungeonPlayStatus == DUNGEON_PLAY.INCOMING_BOSS ||
				dungeonPlayStatus == DUNGEON_PLAY.PLAY_END)
			{
				return false;
			}

			if (heroCharObject == null)
			{
				return false;
			}

			if (heroCharObject.aspBase.HP <= 0)
			{
				return false;
			}

			BattleField _bf = GetCurrentBattleField();
			if (_bf == null)
			{
				return false;
			}

			if (_bf.IsFirstLoad == false)
			{
				return false;
			}

			if (fIntegrityTime <= 0.0f)
			{
				fIntegrityTime = Time.time;
			}

			float fCurrent_Time = Time.time - fIntegrityTime;
			if (fCurrent_Time <= INTEGRITY_CHECK_TIME)
			{
				return false;
			}

			fIntegrityTime = Time.time;

			return true;
		}

		/// <summary>
		/// Stamps the spawn start time on every unfinished placement that matches all four keys and
		/// has no start time yet. A placement that already started keeps its first time.
		/// </summary>
		public void StartSpawn(int BattleFieldIndex, int SpawnGroupIndex, int SpawnIndex, int MonsterIndex)
		{
			for (int i = 0; i < placementInfoList.Count; i++)
			{
				if (placementInfoList[i] != null && placementInfoList[i].BattleFieldIndex == BattleFieldIndex &&
					placementInfoList[i].SpawnGroupIndex == SpawnGroupIndex &&
					placementInfoList[i].SpawnIndex == SpawnIndex &&
					placementInfoList[i].MonsterIndex == MonsterIndex &&
					placementInfoList[i].bIntegrity == false &&
					placementInfoList[i].fSpawn_StartTime <= 0.0f)
				{
					// Spawn Start Time 설정
					placementInfoList[i].fSpawn_StartTime = Time.time;
				}
			}
		}

		/// <summary>
		/// Counts arrivals for the matching unfinished placement. With SpawnCount above one it
		/// finishes on the SpawnCount-th call; for example, SpawnCount 3 sets bIntegrity on the
		/// third arrival. With one or less, the first call finishes it. Later calls ignore finished
		/// placements.
		/// </summary>
		public void EndSpawn(int BattleFieldIndex, int SpawnGroupIndex, int SpawnIndex, int MonsterIndex)
		{
			for (int i = 0; i < placementInfoList.Count; i++)
			{
				if (placementInfoList[i] != null && placementInfoList[i].BattleFieldIndex == BattleFieldIndex &&
					placementInfoList[i].SpawnGroupIndex == SpawnGroupIndex &&
					placementInfoList[i].SpawnIndex == SpawnIndex &&
					placementInfoList[i].MonsterIndex == MonsterIndex &&
					placementInfoList[i].bIntegrity == false)
				{
					if (placementInfoList[i].SpawnCount > 1)
					{
						placementInfoList[i].SpawnCheckCount++;
						if (placementInfoList[i].SpawnCheckCount >= placementInfoList[i].SpawnCount)
						{
							// Spawn End Time 설정
							placementInfoList[i].fSpawn_EndTime = Time.time;
							placementInfoList[i].bIntegrity = true;
						}
					}
					else
					{
						if (placementInfoList[i].SpawnCheckCount <= 0)
						{
							placementInfoList[i].SpawnCheckCount++;

							// Spawn End Time 설정
							placementInfoList[i].fSpawn_EndTime = Time.time;
							placementInfoList[i].bIntegrity = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Called for each spawned object. Monsters with a battle field, group or spawn id of zero
		/// or less are not tracked. The navmesh agent is switched back on, and a monster that has
		/// no complete path to the current battle field's centre is moved onto it before its
		/// arrival is counted through EndSpawn.
		/// </summary>
		public void AddSpawnObject(GameObject SpawnObject)
		{
			if (SpawnObject != null)
			{
				MonsterObject monster_Object = SpawnObject.GetComponent<MonsterObject>();
				if (monster_Object != null)
				{
					if (monster_Object.BATTLE_FIELD.BATTLE_FIELD_INFO.BattleField_Index <= 0 ||
						monster_Object.SPAWN_GROUP_ID <= 0 ||
						monster_Object.SPAWN_ID <= 0)
					{
						return;
					}

					// 네브메시 시스템 다시 활성화 한다.
					if (monster_Object.NAVIAGENT.enabled == false)
					{
						monster_Object.NAVIAGENT.enabled = true;
					}

					// Spawn된 상태에서 Battle Field 위치에 도달 할 수 있는지 Check 한다.
					BattleField _bf = GetCurrentBattleField();
					// Without a current battle field the arrival is not counted at all.
					if (_bf == null)
					{
						return;
					}

					Vector3 vTargetPos = _bf.CENTER_POS;
					NavMeshPath _naviMeshPath = new NavMeshPath();
					monster_Object.NAVIAGENT.CalculatePath(vTargetPos, _naviMeshPath);
					if (_naviMeshPath.status != NavMeshPathStatus.PathComplete)
					{
						// 도달 할 수 없는 상태라면, Battle Field 위치로 Spawn 시킨다.
						monster_Object.gameObject.transform.position = vTargetPos;
					}

					EndSpawn(monster_Object.BATTLE_FIELD.BATTLE_FIELD_INFO.BattleField_Index,
							 monster_Object.SPAWN_GROUP_ID,
							 monster_Object.SPAWN_ID,
							 monster_Object.MONSTER_INDEX);
				}
			}
		}

		public void DeathSpawnObject(GameObject DeathObject)
		{
		}

		/// <summary>
		/// Runs the current stage type's per-frame process only while its slot in
		/// stageProcessMngFlag is set. Only GuildRace has work here, and PLAY_START_Process enables
		/// it after the opening.
		/// </summary>
		private void Update_Stage_ProcessFlag()
		{
			if (STAGE_INFO_DATA == null)
			{
				return;
			}
			
			STAGE_TYPE _StageType = STAGE_INFO_DATA.Stage_Type;
			bool bResult = Get_StageProcesFlag(_StageType);
			if (bResult == false)
			{
				return;
			}
			switch (_StageType)
			{
				case STAGE_TYPE.GuildRace:
				{
					GuildRace_TimeFlow_Process();
					Score_Increase_Direction_Process();
				}
				break;

				case STAGE_TYPE.GuildMatchUpWeekdays:
				case STAGE_TYPE.GuildMatchUpWeekend:
				case STAGE_TYPE.WeeklyMaze:
				{

				}
				break;
			}
		}

		/// <summary>
		/// Guild race clock. While the hero is alive and the opening has finished, it ends the race
		/// once 300 seconds have passed since fStartDirectionTime; until then it refreshes
		/// fBattleFollowTime. After time-over the check fires again each frame, but SetDungeonPlay
		/// runs the time-over handler only once because of its flag.
		/// </summary>
		private void GuildRace_TimeFlow_Process()
		{
			CharacterObject hero_CharObj	= GetHeroCharacterObj();
			if (hero_CharObj == null)
			{
				return;
			}

			if (hero_CharObj.aspBase.HP <= 0)
			{
				return;
			}

			if (fStartDirectionTime <= 0.0f)
			{
				return;
			}

			float fCur_Time = Time.time - fStartDirectionTime;
			if (fCur_Time >= 300.0f)
			{
				SetDungeonPlay(DUNGEON_PLAY.GUILDRACE_TIMEOVER, 0);
				return;
			}

			fBattleFollowTime = Time.time;
		}

		/// <summary>
		/// Animates the first queued guild race score gain. Each frame the shown increase grows by
		/// a step from Get_Direction_AddValue, clamped to AddScore. The HUD shows StartScore plus
		/// the increase, capped at the HUD's damage score. The entry is removed when the full gain
		/// is shown or the cap is hit; for example, AddScore 40 shows 25 and then 40, finishing on
		/// the second frame.
		/// </summary>
		private void Score_Increase_Direction_Process()
		{
			if (addGameScoreList.Count > 0)
			{	
				ScoreDirectionData _CurDirObj = addGameScoreList[0];
				if (_CurDirObj != null)
				{
					int iAddValue = 0;
					if (_CurDirObj.AddScore != _CurDirObj.IncreaseValue)
					{
						iAddValue = Get_Direction_AddValue(_CurDirObj.AddScore);
					
						_CurDirObj.IncreaseValue += iAddValue;
						if (_CurDirObj.IncreaseValue >= _CurDirObj.AddScore)
						{
							_CurDirObj.IncreaseValue = _CurDirObj.AddScore;
						}
					}

					bool bEnd = false;
					if (_CurDirObj.AddScore == _CurDirObj.IncreaseValue)
					{
						bEnd = true;
					}

					if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.StageHUD))
					{
						int iStartValue = _CurDirObj.StartScore + _CurDirObj.IncreaseValue;
						int iDestValue= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.DamageScore);
						if (iStartValue >= iDestValue)
						{
							bEnd = true;
							iStartValue = iDestValue;
						}

						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetGuildRaceMyScore(iStartValue, bEnd, _CurDirObj.TimeScore);
					}

					if (bEnd == true)
					{
						addGameScoreList.Remove(_CurDirObj);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Loads the stage row for STAGE_INDEX and derives the clear type and the all-kill effect
		/// style. Random.Range with ints returns 0 to 99, so 0 to 49 picks SKILL_USE, about half
		/// the time. For the four reward modes the current experience is backed up; NextStage and
		/// NextStage_TargetKill zero that backup when the stage is won.
		/// </summary>
		public void InitStageInfoData()
		{
			STAGE_INFO_DATA 		= MonoSingleton<TableManager, DontDestroyable>.inst.STAGE_INFO.GetStageInfoData(STAGE_INDEX);
			if (STAGE_INFO_DATA == null)
			{
				return;
			}

			StageClearType			= GameUtil.StringToEnum<STAGE_CLEAR_TYPE>(STAGE_INFO_DATA.Clear_Type);

			int randValue = UnityEngine.Random.Range(0, 100);
			if (randValue < 50.0f)
			{
				ALLKILL = ALLKILL_DIRECTION.SKILL_USE;
			}
			else
			{
				ALLKILL = ALLKILL_DIRECTION.ENEMY_DOWN;
			}

			switch (STAGE_INFO_DATA.Stage_Type)
			{
				case STAGE_TYPE.Adventure:
				case STAGE_TYPE.StoryDungeon:
				case STAGE_TYPE.TabooTower:
				case STAGE_TYPE.CollectingDungeon:
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp = MonoSingleton<DataManager, DontDestroyable>.inst.CharacterExp;
				}
				break;
			}
		}

		/// <summary>
		/// Needs STAGE_INFO_DATA from InitStageInfoData.
		/// </summary>
		public void InitBattleFieldData()
		{
			BATTLE_FIELD_LIST 	= STAGE_INFO_DATA._BattleFieldInfo.GetBattleFieldInfoData();
		}
		
		/// <summary>
		/// Takes the battle-field objects in play order. It resets their first-load flag, activates
		/// all of them, remembers the last one's BattleField_Index and builds the placement list
		/// for the integrity checks.
		/// </summary>
		public void InitBattleFieldList (List<GameObject> inputBattleFieldList) 
		{
			BATTLE_FIELD_TRIGGER = inputBattleFieldList;
			if (BATTLE_FIELD_TRIGGER == null)
			{
				return;
			}
			for (int i = 0; i < BATTLE_FIELD_TRIGGER.Count; i++)
			{
				BattleField _bf = BATTLE_FIELD_TRIGGER[i].GetComponent<BattleField>();
				if (_bf != null)
				{
					_bf.IsFirstLoad = false;
				}
				BATTLE_FIELD_TRIGGER[i].SetActive(true);

				if (i == BATTLE_FIELD_TRIGGER.Count - 1)
				{
					lastBattleFieldIndex = _bf.BATTLE_FIELD_INFO.BattleField_Index;
				}
			}

			Make_PlacementInfo_For_Integrity();
		}

		/// <summary>
		/// Adds one PlacementIntegrityInfo per placement row of each battle field, copying its keys
		/// and Spawn_Count. Only Spawn_Monster_01 is stored as the monster key, and StartSpawn and
		/// EndSpawn match against it.
		/// </summary>
		void Make_PlacementInfo_For_Integrity()
		{
			if (BATTLE_FIELD_TRIGGER == null)
			{
				return;
			}

			if (BATTLE_FIELD_TRIGGER.Count <= 0)
			{
				return;
			}

			for ( int i = 0;i < BATTLE_FIELD_TRIGGER.Count;i ++)
			{
				if ( BATTLE_FIELD_TRIGGER[i] != null )
				{
					BattleField bf = BATTLE_FIELD_TRIGGER[i].GetComponent<BattleField>();
					if ( bf != null )
					{
						List<PlacementInfoData> _infoList = GetMonsterPlacementData(bf.BATTLE_FIELD_INFO.BattleField_Index);
						for ( int j = 0;j < _infoList.Count;j ++)
						{
							if ( _infoList[j] != null )
							{
								PlacementIntegrityInfo _NewInfo = new PlacementIntegrityInfo();
								_NewInfo.bIntegrity				= false;
								_NewInfo.BattleFieldIndex		= _infoList[j].BattleField_Index;
								_NewInfo.SpawnGroupIndex		= _infoList[j].Spawn_Group;
								_NewInfo.SpawnIndex				= _infoList[j].Spawn_Index;
								_NewInfo.SpawnCount				= _infoList[j].Spawn_Count;
								_NewInfo.MonsterIndex			= _infoList[j].Spawn_Monster_01;

								placementInfoList.Add(_NewInfo);
							}
						}
					}
				}
			}
		}

		public List<BattleFieldInfoData> GetBattleFieldData (int BattleFieldindex)
		{						
			return STAGE_INFO_DATA._BattleFieldInfo.GetBattleFieldInfoData(BattleFieldindex);
		}
		
		public List<PlacementInfoData> GetMonsterPlacementData (int BattleFieldindex) 
		{
			return STAGE_INFO_DATA._PlacmentInfo.GetPlacementInfoData(BattleFieldindex);
		}

		/// <summary>
		/// Returns null when there is no list, when the index has run past the last field, or when
		/// the slot is empty.
		/// </summary>
		public BattleField GetCurrentBattleField()
		{
			if (BATTLE_FIELD_TRIGGER == null)
			{
				return null;
			}
			if (BATTLE_FIELD_TRIGGER.Count <= 0)
			{
				return null;
			}

			int		iTriggerSize = BATTLE_FIELD_TRIGGER.Count;
			if (currentActiveBattleFieldIndex >= iTriggerSize)
			{
				return null;
			}

			if (BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex] != null)
			{
				return BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex].GetComponent<BattleField>();
			}
			return null;
		}

		/// <summary>
		/// Deactivates the current battle field and moves to the next one. Inside the list it
		/// activates the new field, gives the hero that field's waypoint and opens every gate when
		/// the gate flag is set. Stepping past the last field starts NextStage, but only for
		/// AllKill stages; other clear types stay at the end index.
		/// </summary>
		public void NextBattleField () 
		{
			if (BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex] != null)
			{
				BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex].SetActive(false);
				currentActiveBattleFieldIndex ++;

				if (currentActiveBattleFieldIndex < BATTLE_FIELD_TRIGGER.Count)
				{
					if (BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex] != null)
					{
						BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex].SetActive(true);
					}

					GameObject hero_Character = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
					if (hero_Character != null)
					{
						BaseObject baseObject	= hero_Character.GetComponent<BaseObject>();
						BattleField	_bf			= BATTLE_FIELD_TRIGGER[currentActiveBattleFieldIndex].GetComponent<BattleField>();
						baseObject.SetInitWayPoint(_bf.GetWayPoint());
					}
					
					StageController stageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
					if (stageContrl != null)
					{
						if (stageContrl.GetBattleGateFlag() == true)
						{
							BattleGateController gateControl	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBattleGateContrl();
							if (gateControl != null)
							{
								if (gateControl.GetAllOpenFlag() == false)
								{
									gateControl.OpenAllGate();
								}
							}
						}
					}
				}
				else
				{
					if (StageClearType == STAGE_CLEAR_TYPE.AllKill)
					{
						StartCoroutine(NextStage());
					}
				}
			}
		}
		

		/// <summary>
		/// The table gives only X and Z, so the height is sampled from the ground at that point.
		/// Without stage data the origin is returned.
		/// </summary>
		public Vector3 GetStartPos () 
		{
			if (STAGE_INFO_DATA != null)
			{
				float	fHeight = GameUtil.GetYPosNoMask(STAGE_INFO_DATA.StartPoint_X, STAGE_INFO_DATA.StartPoint_Z);
				Vector3 _pos = new Vector3(STAGE_INFO_DATA.StartPoint_X, fHeight, STAGE_INFO_DATA.StartPoint_Z);
				return _pos;
			}
			Vector3 vec3Pos = new Vector3(0f, 0f, 0f);
			return vec3Pos;
		}

		/// <summary>
		/// Calls StartBattleField on every battle field, not only the active one.
		/// InitBattleFieldList must have run first.
		/// </summary>
		public void StartStage ()
		{
			foreach(GameObject battlefieldInfo in BATTLE_FIELD_TRIGGER)
			{
				if (battlefieldInfo != null)
				{
					BattleField _bf = battlefieldInfo.GetComponent<BattleField>();
					if (_bf != null)
					{
						_bf.StartBattleField();
					}
				}
			}
		}
		public void SetHeroCharacterObj(CharacterObject Obj)
		{
			heroCharObject = Obj;
		}
		public CharacterObject GetHeroCharacterObj()
		{
			return heroCharObject;
		}
		public void Init_BattleGateFlag(bool bFlag)
		{
			bBattleGateContrlFlag = bFlag;
		}
		public void SetBattleGateFlag(bool bFlag)
		{
			bBattleGateContrlFlag = bFlag;
		}
		public bool GetBattleGateFlag()
		{
			return bBattleGateContrlFlag;
		}

		/// <summary>
		/// Records the state even when its handler does not start again. Each handler sets its own
		/// flag slot at its start, which blocks a second run until Release_DungeonPlay_Flag.
		/// ALLKILL_DIRECTION and GUILDRACE_ADDSCORE have no such guard and run on every call.
		/// GameValue is read only by GUILDRACE_ADDSCORE.
		/// </summary>
		public void SetDungeonPlay(DUNGEON_PLAY PlayStatus, int GameValue = 0)
		{
			dungeonPlayStatus = PlayStatus;

			switch (dungeonPlayStatus)
			{
				case DUNGEON_PLAY.PLAY_START:
				{
					// StartCoroutine runs a handler synchronously up to its first yield, and each
					// handler sets its flag before that, so a second call in the same frame is
					// already blocked.
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.PLAY_START] == false)
					{
						StartCoroutine(PLAY_START_Process());
					}
				}
				break;

				case DUNGEON_PLAY.CALL_FRIEND:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.CALL_FRIEND] == false)
					{
						StartCoroutine(CALL_FRIEND_Process());
					}
				}
				break;

				case DUNGEON_PLAY.SET_FRIEND_AI:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_FRIEND_AI] == false)
					{
						StartCoroutine(SET_FRIEND_AI_Process());
					}
				}
				break;

				case DUNGEON_PLAY.RETURN_HERO:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RETURN_HERO] == false)
					{
						StartCoroutine(RETURN_HERO_Process());
					}
				}
				break;

				case DUNGEON_PLAY.SET_HERO_AI:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_HERO_AI] == false)
					{
						StartCoroutine(SET_HERO_AI_Process());
					}
				}
				break;

				case DUNGEON_PLAY.INCOMING_BOSS:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] == false)
					{
						StartCoroutine(INCOMING_BOSS_Process());
					}
				}
				break;

				case DUNGEON_PLAY.FINALE_STATUS:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.FINALE_STATUS] == false)
					{
						StartCoroutine(FINALE_STATUS_Process());
					}
				}
				break;

				case DUNGEON_PLAY.HERO_DEATH_STATUS:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_DEATH_STATUS] == false)
					{
						StartCoroutine(HERO_DEATH_STATUS_Process());
					}
				}
				break;

				case DUNGEON_PLAY.TARGET_DEATH_STATUS:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.TARGET_DEATH_STATUS] == false)
					{
						StartCoroutine(TARGET_DEATH_STATUS_Process());
					}
				}
				break;

				case DUNGEON_PLAY.ALLKILL_DEATH_STATUS:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.ALLKILL_DEATH_STATUS] == false)
					{
						StartCoroutine(ALLKILL_DEATH_STATUS_Process());
					}
				}
				break;

				case DUNGEON_PLAY.HERO_WIN_DIRECTION:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_WIN_DIRECTION] == false)
					{
						StartCoroutine(HERO_WIN_DIRECTION_Process());
					}
				}
				break;

				case DUNGEON_PLAY.PLAY_END:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.PLAY_END] == false)
					{
						StartCoroutine(PLAY_END_Process());
					}
				}
				break;

				case DUNGEON_PLAY.ALLKILL_DIRECTION:
				{
					AllKill_Direction();
				}
				break;

				case DUNGEON_PLAY.GUILDRACE_ADDSCORE:
				{
					Add_GuildRace_Score(GameValue);
				}
				break;

				case DUNGEON_PLAY.GUILDRACE_TIMEOVER:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.GUILDRACE_TIMEOVER] == false)
					{
						CALL_GUILDRACE_TIMEOVER_PROCESS();
					}
				}
				break;

				case DUNGEON_PLAY.RAID_OPENING:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_OPENING] == false)
					{
						StartCoroutine(RAID_OPENING_PROCESS());
					}
				}
				break;

				case DUNGEON_PLAY.RAID_PHASE_0:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_0] == false)
					{
						StartCoroutine(RAID_PHASE_0_PROCESS());
					}
				}
				break;

				case DUNGEON_PLAY.RAID_PHASE_1:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_1] == false)
					{
						StartCoroutine(RAID_PHASE_1_PROCESS());
					}
				}
				break;

				case DUNGEON_PLAY.RAID_PHASE_2:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_2] == false)
					{
						StartCoroutine(RAID_PHASE_2_PROCESS());
					}
				}
				break;

				case DUNGEON_PLAY.RAID_BOSS_DEATH:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_BOSS_DEATH] == false)
					{
						StartCoroutine(RAID_BOSS_DEATH_PROCESS());
					}
				}
				break;

				case DUNGEON_PLAY.RAID_CLOSING:
				{
					if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_CLOSING] == false)
					{
						StartCoroutine(RAID_BOSS_CLOSING());
					}
				}
				break;
			}
		}

		public DUNGEON_PLAY GetDungeonPlay()
		{
			return dungeonPlayStatus;
		}

		/// <summary>
		/// Clears only the start flags; the completion marks in dungeonPlayEndFlagArray keep their
		/// values.
		/// </summary>
		public void Release_DungeonPlay_Flag()
		{
			for (int i = 0;i < dungeonPlayFlagArray.Length;i ++)
			{
				dungeonPlayFlagArray[i] = false;
			}
		}

		/// <summary>
		/// Destroy takes effect at the end of the frame, so destroying children while iterating the
		/// transform does not disturb the loop.
		/// </summary>
		public void Release_Monster()
		{
			if (PRE_LOAD_MONSTER_LOAD_NODE == null)
			{
				return;
			}
			
			foreach (Transform child in PRE_LOAD_MONSTER_LOAD_NODE.transform)
			{
				if (null != child)
				{
					Destroy(child.gameObject);
				}
			}
		}

		/// <summary>
		/// True when there is no hero or the hero has nothing left to attack; NextStage waits on
		/// this.
		/// </summary>
		bool Check_AllKill_Conditions()
		{
			GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroGameObj != null)
			{
				CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
				if (HeroObj != null)
				{		
					// 다음 스테이지로 넘어가기전에, 공격가능 객체가 있는지 체크해 봐서, 있다면 대기
					if (HeroObj.SKILL.Is_Exist_AttackableObj() == true)
					{
						return false;					
					}
				}
			}
			return true;
		}

		public void Release_Hero_State()
		{
			GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroGameObj != null)
			{
				CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
				if (HeroObj != null)
				{
					// 다음 스테이지로 넘어가기전에, 공격 불가능한 상태로 만들어 놓는다
					HeroObj.AI.SetAIStop(true);
					HeroObj.PROCESS.ClearSequenceGameAction();
				}
			}
		}

		/// <summary>
		/// Finishes an AllKill stage, or a TabooTower stage the integrity machine gave up on. It
		/// calls SetAdvancedTime(true), waits 3 seconds, then waits until nothing is left to
		/// attack. It then stops the hero, starts the win direction and sends the mode's stop
		/// packet with Stage_Collect_EXP as the gate value, and zeroes that value. GuildRace and
		/// other types send nothing here.
		/// </summary>
		IEnumerator NextStage()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);

			yield return new WaitForSeconds(3.0f);
			
			// The stage index comes from DataManager here, not from this controller's STAGE_INDEX.
			StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.STAGE_INFO.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
			if (stageInfoData == null)
			{
				yield return null;
			}

			// 다음 스테이지로 넘어가기전에, 공격가능 객체가 있는지 체크해 봐서, 있다면 대기
			while (Check_AllKill_Conditions() == false)
			{
				yield return null;
			}

			Release_Hero_State();
			yield return null;

			GameUtil.Playvibrate ();
			
			SetDungeonPlay(DUNGEON_PLAY.HERO_WIN_DIRECTION, 0);
			MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp = 0;

			switch (stageInfoData.Stage_Type)
			{
				case STAGE_TYPE.Adventure:
				{
					SendPkt_AdventureStop(true, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.StoryDungeon:
				{
					SendPkt_StoryDungeonStop(true, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.TabooTower:
				{
					SendPkt_TabooTowerStop(true, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.CollectingDungeon:
				{
					SendPkt_CollectingStop(true, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;
			}

			MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP = 0;
		}

		/// <summary>
		/// Finishes a TargetKill stage. It sends nothing once the hero death state has started or
		/// the hero's HP is zero or less. Otherwise it sends the mode's stop packet gated on
		/// Stage_Collect_EXP and then zeroes that value.
		/// </summary>
		public void NextStage_TargetKill()
		{
			StageInfoData stageInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.STAGE_INFO.GetStageInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.STAGE_INDEX);
			if (stageInfoData == null)
			{
				return;
			}

			bool isSuccess = true;
			if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_DEATH_STATUS] == true)
			{
				isSuccess = false;
			}
			else
			{
				GameObject hero_Character = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
				if (hero_Character != null)
				{
					CharacterObject hero_CharObj = hero_Character.GetComponent<CharacterObject>();
					if (hero_CharObj != null)
					{
						if (hero_CharObj.aspBase.HP <= 0)
						{
							isSuccess = false;
						}
					}
				}
			}

			if (isSuccess == false)
			{
				return;
			}

			GameUtil.Playvibrate ();
			MonoSingleton<DataManager, DontDestroyable>.inst.BackUpCharacterExp = 0;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);

			switch (stageInfoData.Stage_Type)
			{
				case STAGE_TYPE.Adventure:
				{
					SendPkt_AdventureStop(isSuccess, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.StoryDungeon:
				{
					SendPkt_StoryDungeonStop(isSuccess, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.TabooTower:
				{
					SendPkt_TabooTowerStop(isSuccess, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;

				case STAGE_TYPE.CollectingDungeon:
				{
					SendPkt_CollectingStop(isSuccess, MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP);
				}
				break;
			}

			MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP = 0;
		}

		/// <summary>
		/// Clears attackable monsters after 1 s and waits 3 s more. It then jumps to the last
		/// battle field and steps past it, and NextBattleField starts NextStage only if the clear
		/// type is AllKill.
		/// </summary>
		public void StageClearTargetKill ()
		{
			StartCoroutine(_stageClearTargetKill());
		}

		IEnumerator _stageClearTargetKill()
		{
			yield return new WaitForSeconds(1.0f);

			if (MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER != null)
			{
				ObjectSkill objectSkill = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER.GetComponent<ObjectSkill>();
				if (objectSkill != null)
				{
					objectSkill.RemoveAllAttackableMonsterForStageEnd();
				}
			}

			yield return new WaitForSeconds(3.0f);

			if (BATTLE_FIELD_TRIGGER.Count == 0)
			{
				currentActiveBattleFieldIndex = 0;
			}
			else
			{
				currentActiveBattleFieldIndex = BATTLE_FIELD_TRIGGER.Count - 1;
			}

			NextBattleField();
		}
		#region Dungeon Process

		/// <summary>
		/// Plays the stage opening. TabooTower, GuildRace and the default branch wait for the begin
		/// and HUD panel animations, plus the guild buff panel when any guild buff exists (except
		/// in GuildRace), then turn on auto combat. Raid stops the hero and moves straight to
		/// RAID_OPENING. Each branch records a play trace.
		/// </summary>
		IEnumerator PLAY_START_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.PLAY_START] = true;

			bool bEnableMakePlayTrace = false;
			// stageSceneLoaderContrl must be set before PLAY_START is requested.
			CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();

			if (STAGE_INFO_DATA != null)
			{
				switch (STAGE_INFO_DATA.Stage_Type)
				{
					case STAGE_TYPE.TabooTower:
					{
						// TabooTower also holds back spawning and the hero's AI for the whole
						// opening.
						ENABLE_SPAWN = false;
						heroCharObject.AI.SetAIStop(true);

						if (stageSceneLoaderContrl != null && CamMove != null)
						{
							CamMove.AdventureStartEvent();
						}

						// Example: clips of 1.5 s and 0.5 s, plus a 1.0 s guild buff clip, give a
						// 3.0 s wait.
						float fPlayTime = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageBegin.animation.clip.length + MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.animation.clip.length;
						if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.Count > 0)
						{
							fPlayTime += MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageGuildBuff.animation.clip.length;
						}

						heroCharObject.PlayVoiceBattleStart();
						yield return new WaitForSeconds(fPlayTime);

						heroCharObject.AI.SetCombatAutoFlag_ForPlay();
						bEnableMakePlayTrace = true;
						ENABLE_SPAWN = true;

						// 이동 정지, Autobot 설정
						heroCharObject.AI.SetAIStop(false);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(false);
					}
					break;

					case STAGE_TYPE.GuildRace:
					{
						if (stageSceneLoaderContrl != null && CamMove != null)
						{
							CamMove.AdventureStartEvent();
						}

						float fPlayTime = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageBegin.animation.clip.length + MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.animation.clip.length;
						
						heroCharObject.PlayVoiceBattleStart();
						yield return new WaitForSeconds(fPlayTime);

						heroCharObject.AI.SetCombatAutoFlag_ForPlay();						
						bEnableMakePlayTrace = true;
						// The guild race per-frame process and its 300-second clock start only
						// here, once the opening has finished.
						Set_StageProcesFlag(STAGE_TYPE.GuildRace, true);
						fStartDirectionTime = Time.time;
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(false);
						if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel_StageHUD == true)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetAdvancedReverseTime();
						}
					}
					break;

					case STAGE_TYPE.Raid:
					{
						heroCharObject.AI.SetAIStop(true);
						Set_StageProcesFlag(STAGE_TYPE.Raid, true);
						bEnableMakePlayTrace = true;

						SetDungeonPlay(DUNGEON_PLAY.RAID_OPENING);
					}
					break;

					default:
					{
						if (stageSceneLoaderContrl != null && CamMove != null)
						{
							CamMove.AdventureStartEvent();
						}

						float fPlayTime = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageBegin.animation.clip.length + MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.animation.clip.length;
						if (MonoSingleton<DataManager, DontDestroyable>.inst.DIC_GUILD_BUFF_DATA.Count > 0)
						{
							fPlayTime += MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageGuildBuff.animation.clip.length;
						}

						heroCharObject.PlayVoiceBattleStart();
						yield return new WaitForSeconds(fPlayTime);

						heroCharObject.AI.SetCombatAutoFlag_ForPlay();						
						bEnableMakePlayTrace = true;
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(false);
					}
					break;
				}
			}

			if (bEnableMakePlayTrace == true)
			{
				PlayTraceInfo TraceInfo = new PlayTraceInfo();
				TraceInfo.Kind = MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Get_GamePlayKind_By_StageType(false);
				StageInfoData ST_Data = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
				if (ST_Data != null)
				{
					TraceInfo.U_String = ST_Data.Stage_Resource;
				}
				MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(TraceInfo);
			}
			yield return null;
		}

		/// <summary>
		/// Hands control to the helper friend. It waits until a swap is allowed, then strips the
		/// hero's target, reserved skills, cooldowns and actions, clears every monster's target and
		/// hides the hero. The friend then appears as the HERO at the hero's spot raised by 0.5,
		/// with input and camera moved to it. After the friend button cooldown starts and the
		/// change effect plays, SET_FRIEND_AI follows.
		/// </summary>
		IEnumerator CALL_FRIEND_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.CALL_FRIEND] = true;

			while (IsEnable_Call_Friend() == false)
			{
				yield return null;
			}

			PlayTraceInfo TraceInfo = new PlayTraceInfo();
			TraceInfo.Kind = GAMEPLAY_KIND.CALL_FRIEND;
			TraceInfo.U_String = string.Empty;
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(TraceInfo);

			// Check Hero GameObject
			GameObject HeroObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroObject != null)
			{
				// Ai 비활성
				ObjectAI HeroAI = HeroObject.GetComponent<ObjectAI>();
				if (HeroAI != null)
				{
					HeroAI.SetAIStop(true);
					HeroAI.SetActiveAIStatus(0);
				}

				// 타겟 및 예약 스킬 삭제
				CharacterObject HeroCharObj = HeroObject.GetComponent<CharacterObject>();
				if (HeroCharObj != null)
				{
					HeroCharObj.TARGET = null;
					HeroCharObj.Release_SkillReserve_Info();

					// 모두 쿨타임 돌기 시작
					HeroCharObj.SLOT.Reset_All_Skill_CoolTime();
					
					// 프로세스 제거
					HeroCharObj.PROCESS.ClearSequenceGameAction();
				}
			
				// Monsters lose their target here so none keeps chasing the hidden hero;
				// SET_FRIEND_AI_Process points them at the friend afterwards.
				GameObject[] MonObj = GameObject.FindGameObjectsWithTag("Monster");
				if ( MonObj != null )
				{
					int nCount = 0;
					for (nCount = 0;nCount < MonObj.Length;nCount ++)
					{
						if (MonObj[nCount] != null)
						{
							MonsterObject monsterObj = MonObj[nCount].GetComponent<MonsterObject>();
							if ( monsterObj != null )
							{
								monsterObj.TARGET = null;
							}
						}
					}
				}

				ObjectSkill HeroObjSkill = HeroObject.GetComponent<ObjectSkill>();
				if ( HeroObjSkill != null )
				{
					HeroObjSkill.Reset_AttackableObject();
				}

				HeroObject.SetActive(false);
 
				CharObjectInfo FriendInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_Friend_TeamInfo();
				if ( FriendInfo != null )
				{
					GameObject FriendGameObj = FriendInfo.CharObj.gameObject;
					if ( FriendGameObj != null )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetUseFriend(true);

						// 친구 객체 OBJECTKIND 변경
						FriendInfo.CharObj.OBJECTKIND = OBJECT_KIND.HERO;
						MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND = true;
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.ClearSkill();
						FriendInfo.CharObj.SLOT.Set_SkillBtnUI_For_Trans(FriendInfo.CharObj.gameObject);

						// 친구 얼굴 변경!
						FriendInfo.CharObj.SLOT.Set_FaceUI_For_Trans(FriendInfo.CostumeIndex);

						FriendInfo.CharObj.SetObjectAI();
						FriendInfo.CharObj.Set_AI_SkillSlotInfo();

						Vector3 NewPos = new Vector3(HeroObject.transform.position.x, HeroObject.transform.position.y + 0.5f, HeroObject.transform.position.z);
						FriendInfo.CharObj.gameObject.transform.position		= NewPos;
						FriendInfo.CharObj.gameObject.transform.rotation		= (HeroObject.transform.rotation);
						FriendInfo.CharObj.gameObject.SetActive(true);

						//모드변경
						WM_TouchTarget WMTarget = stageSceneLoaderContrl.Get_TouchTarget();
						if (WMTarget != null)
						{
							WMTarget.Change_Target_Object(FriendInfo.CharObj.gameObject);
						}

						// 카메라 타겟 변겅
						CameraMove CamMove = stageSceneLoaderContrl.Get_CamearaMove();
						if (CamMove != null)
						{
							CamMove.Set_Camera_Target(FriendInfo.CharObj.gameObject);
						}

						// 체력바 출력
						FriendInfo.CharObj.SetCharacterHPBar(0);

						// 소환 이펙트
						Active_FriendBtn_CoolTime();

						if(FriendInfo.CharObj != null)
						{
							// Waits for the load effect coroutine before AI is handed over.
							yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((returnMonObject)=>
							{
								return;
							},  "MateChange_01", FriendInfo.CharObj.gameObject.transform.position, FriendInfo.CharObj.gameObject.transform.rotation));
						}
						yield return null;

						SetDungeonPlay(DUNGEON_PLAY.SET_FRIEND_AI, 0);
					}
				}
			}
		}

		/// <summary>
		/// Starts the friend's AI and applies the player's auto-combat choices for this stage type.
		/// A friend without skill slots gets skill auto turned off first. The HUD shows the
		/// friend's name, level and grade with experience hidden, and every monster targets the
		/// friend. One frame later the slot after SET_FRIEND_AI is set, which ends the swap window
		/// that Is_Trans_Hero_Friend_Status reports.
		/// </summary>
		IEnumerator SET_FRIEND_AI_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_FRIEND_AI] = true;
			
			CharObjectInfo FriendInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_Friend_TeamInfo();
			if ( FriendInfo != null )
			{
				FriendInfo.CharObj.AI.SetAIStop(false);
				FriendInfo.CharObj.AI.SetActiveAIStatus(4);

				// 친구 객체 전투상태로 설정!!!
				if  (STAGE_INFO_DATA != null)
				{
					bool bCombatAuto				= MonoSingleton<DataManager,DontDestroyable>.inst.GetCombatAuto(STAGE_INFO_DATA.Stage_Type);
					bool bCombatAutoWithSkill		= MonoSingleton<DataManager,DontDestroyable>.inst.GetCombatAutoWithSkill(STAGE_INFO_DATA.Stage_Type);
					WM_TouchTarget WMTarget			= stageSceneLoaderContrl.Get_TouchTarget();
					if (FriendInfo.CharObj.IS_SKILLSLOT_EXIST == true)
					{
						WMTarget.SetCombatAuto_ByFunc(bCombatAuto);
						WMTarget.SetCombatAutoWithSkill_ByFunc(bCombatAutoWithSkill);
					}
					else
					{
						WMTarget.SetCombatAutoWithSkill_ByFunc(false);
						WMTarget.SetCombatAuto_ByFunc(bCombatAuto);
					}
				}

				//이름 및 레벨
				string NickName				= MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.NickName;
				int Lv						= MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.Level;
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetCharInfo(NickName, Lv);
				
				// Exp 숨김
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.ShowCharExp(false);
				// 친구 등급 설정
				Packet.DataType.eCharacterGrade friendGradeType	= MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CharacterGrade;
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetCharGrade(friendGradeType);

				// 몬스터 목표 Target변경
				GameObject[] MonObj = GameObject.FindGameObjectsWithTag("Monster");
				if ( MonObj != null )
				{
					int nCount = 0;
					for (nCount = 0;nCount < MonObj.Length;nCount ++)
					{
						if (MonObj[nCount] != null)
						{
							MonsterObject monsterObj = MonObj[nCount].GetComponent<MonsterObject>();
							if ( monsterObj != null )
							{
								monsterObj.TARGET = FriendInfo.CharObj.gameObject;
							}
						}
					}
				}
			}

			yield return null;

			dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_FRIEND_AI + 1] = true;
		}

		/// <summary>
		/// Hands control back from the friend to the hero once neither the finale nor the boss
		/// intro is running. The object MY_CHARACTER returns at this point is treated as the
		/// friend: its AI, target, reserved skills and actions are cleared, and it is hidden and
		/// set back to OTHER_COOP. The hero then reappears at its spot raised by 0.5, with input
		/// and camera moved to it.
		/// </summary>
		IEnumerator RETURN_HERO_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RETURN_HERO] = true;
			while (Is_Finale_Status() == true)
			{
				yield return null;
			}

			while (Is_Incomming_Boss_Status() == true)
			{
				yield return null;
			}

			PlayTraceInfo TraceInfo = new PlayTraceInfo();
			TraceInfo.Kind = GAMEPLAY_KIND.DISAPPEAR_FRIEND;
			TraceInfo.U_String = string.Empty;
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(TraceInfo);

			// Check Friend GameObject
			GameObject FriendGameObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;  
			if ( FriendGameObject != null )
			{
				ObjectAI FriendAI = FriendGameObject.GetComponent<ObjectAI>();
				if ( FriendAI != null )
				{
					FriendAI.SetAIStop(true);
					FriendAI.SetActiveAIStatus(0);
				}
				
				CharacterObject FriendCharObj = FriendGameObject.GetComponent<CharacterObject>();
				if ( FriendCharObj != null )
				{
					// 타겟 및 예약 스킬 삭제
					FriendCharObj.TARGET = null;
					FriendCharObj.Release_SkillReserve_Info();
				}

				FriendCharObj.PROCESS.ClearSequenceGameAction();

				GameObject[] MonObj = GameObject.FindGameObjectsWithTag("Monster");
				int nCount = 0;
				for (nCount = 0;nCount < MonObj.Length;nCount ++)
				{
					if (MonObj[nCount] != null)
					{
						MonsterObject monsterObj = MonObj[nCount].GetComponent<MonsterObject>();
						if ( monsterObj != null )
						{
							monsterObj.TARGET = null;
						}
					}
				}

				ObjectSkill FriendObjSkill = FriendGameObject.GetComponent<ObjectSkill>();
				if ( FriendObjSkill != null )
				{
					FriendObjSkill.Reset_AttackableObject();
				}

				FriendGameObject.SetActive(false);
				FriendCharObj.OBJECTKIND = OBJECT_KIND.OTHER_COOP;

				CharObjectInfo HeroInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_Hero_TeamInfo();
				if ( HeroInfo != null )
				{
					GameObject HeroGameObject = HeroInfo.CharObj.gameObject;
					if ( HeroGameObject != null )
					{
						// 히어로 객체 OBJECTKIND 변경
						HeroInfo.CharObj.OBJECTKIND = OBJECT_KIND.HERO;
						MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND = false;
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.ClearSkill();
						HeroInfo.CharObj.SLOT.Set_SkillBtnUI_For_Trans(HeroInfo.CharObj.gameObject);

						// 히어로 얼굴 변경!
						HeroInfo.CharObj.SLOT.Set_FaceUI_For_Trans(HeroInfo.CostumeIndex);

						Vector3 NewPos = new Vector3(FriendGameObject.transform.position.x, FriendGameObject.transform.position.y + 0.5f, FriendGameObject.transform.position.z);
						HeroInfo.CharObj.gameObject.transform.position		= NewPos;
						HeroInfo.CharObj.gameObject.transform.rotation		= (FriendGameObject.transform.rotation);
						HeroInfo.CharObj.gameObject.SetActive(true);

						// 돌아온 히어로 GameObject 출력
						//모드변경
						WM_TouchTarget WMTarget = stageSceneLoaderContrl.Get_TouchTarget();
						if (WMTarget != null)
						{
							WMTarget.Change_Target_Object(HeroInfo.CharObj.gameObject);
						}

						// 카메라 타겟 변겅
						CameraMove CamMove = stageSceneLoaderContrl.Get_CamearaMove();
						if (CamMove != null)
						{
							CamMove.Set_Camera_Target(HeroInfo.CharObj.gameObject);
						}

						// 체력바 출력
						HeroInfo.CharObj.SetCharacterHPBar(0);
					}
				}
			}

			yield return null;
			SetDungeonPlay(DUNGEON_PLAY.SET_HERO_AI, 0);
		}

		/// <summary>
		/// Rebuilds the hero's AI and combat settings after the friend leaves and plays the change
		/// effect. It restores the hero's name, level and grade, credits the experience earned
		/// while the friend fought and shows experience again. Every monster then targets the hero,
		/// and the completion slot after SET_HERO_AI is set last.
		/// </summary>
		IEnumerator SET_HERO_AI_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_HERO_AI] = true;
			
			CharObjectInfo HeroInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_Hero_TeamInfo();
			if ( HeroInfo != null )
			{
				HeroInfo.CharObj.SetObjectAI();
				HeroInfo.CharObj.Set_AI_SkillSlotInfo();
				HeroInfo.CharObj.AI.SetAICombat_ReturnHero();

				// 캐릭터 객체 전투상태로 설정!!!
				bool bCombatAuto				= MonoSingleton<DataManager,DontDestroyable>.inst.GetCombatAuto(STAGE_INFO_DATA.Stage_Type);
				bool bCombatAutoWithSkill		= MonoSingleton<DataManager,DontDestroyable>.inst.GetCombatAutoWithSkill(STAGE_INFO_DATA.Stage_Type);
				WM_TouchTarget WMTarget			= stageSceneLoaderContrl.Get_TouchTarget();
				if (HeroInfo.CharObj.IS_SKILLSLOT_EXIST == true)
				{
					WMTarget.SetCombatAuto_ByFunc(bCombatAuto);
					WMTarget.SetCombatAutoWithSkill_ByFunc(bCombatAutoWithSkill);
				}
				else
				{
					WMTarget.SetCombatAutoWithSkill_ByFunc(false);
					WMTarget.SetCombatAuto_ByFunc(bCombatAuto);
				}

				if(HeroInfo.CharObj != null)
				{
					yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((returnMonObject)=>
					{
						return;
					},  "MateChange_01", HeroInfo.CharObj.gameObject.transform.position, HeroInfo.CharObj.gameObject.transform.rotation));
				}

				//이름 및 레벨
				string NickName		= MonoSingleton<DataManager, DontDestroyable>.inst.NickName;
				int Lv				= MonoSingleton<DataManager, DontDestroyable>.inst.CharacterLevel;
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetCharInfo(NickName, Lv);
				// 캐릭터 등급 설정
				Packet.DataType.eCharacterGrade heroGradeType = MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterGrade;
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetCharGrade(heroGradeType);

				// 친구 EXP 획득
				yield return StartCoroutine(MonoSingleton<DataManager, DontDestroyable>.inst.Add_FriendEarn_Exp());
				// EXP 출력
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.ShowCharExp(true);

				// 몬스터 목표 Target변경
				GameObject[] MonObj = GameObject.FindGameObjectsWithTag("Monster");
				if ( MonObj != null )
				{
					int nCount = 0;
					for (nCount = 0;nCount < MonObj.Length;nCount ++)
					{
						if (MonObj[nCount] != null)
						{
							MonsterObject monsterObj = MonObj[nCount].GetComponent<MonsterObject>();
							if ( monsterObj != null )
							{
								monsterObj.TARGET = HeroInfo.CharObj.gameObject;
							}
						}
					}
				}
			}

			yield return null;

			dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_HERO_AI + 1] = true;
		}

		/// <summary>
		/// Boss introduction. Everything except the boss is frozen for 3 seconds while the camera
		/// shows it, then every team member's skill component is given the boss. The end mark is
		/// set when the coroutine finishes, or at once if there is no camera, which closes the
		/// window Is_Incomming_Boss_Status reports.
		/// </summary>
		IEnumerator INCOMING_BOSS_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] = true;
			if (stageSceneLoaderContrl != null)
			{
				CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
				if (CamMove != null)
				{
					if (bossObject != null)
					{
						CamMove.SetBossObj(bossObject);
					}

					Set_AllObj_AniSpeed_except_Boss(true);

					CamMove.StartBossEvent();

					yield return new WaitForSeconds(3.0f);

					Set_AllObj_AniSpeed_except_Boss(false);

					Dictionary<int, CharObjectInfo> MyTeamInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_MyTeamInfo();
					if (MyTeamInfo != null)
					{
						foreach (KeyValuePair<int, CharObjectInfo> TeamInfo in MyTeamInfo)
						{
							if (TeamInfo.Value != null && TeamInfo.Value.CharObj != null)
							{
								ObjectSkill TeamObjSkill = TeamInfo.Value.CharObj.GetComponent<ObjectSkill>();
								if (TeamObjSkill != null)
								{
									TeamObjSkill.Set_BossGameObj(bossObject);
								}
							}
						}
					}
				}
			}

			dungeonPlayEndFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] = true;
			yield return null;
		}

		/// <summary>
		/// Only marks the finale as started.
		/// </summary>
		IEnumerator FINALE_STATUS_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.FINALE_STATUS] = true;
			yield return null;
		}

		/// <summary>
		/// Hero death. Popups and music stop and the death sound is scheduled, 1.0 s late in
		/// TabooTower and 2.7 s elsewhere. After one frame the game runs at 0.3 speed while the
		/// hero stops and plays its death voice. WaitForSeconds uses scaled time, so the 0.9 s wait
		/// lasts about 3 real seconds before normal speed returns.
		/// </summary>
		IEnumerator HERO_DEATH_STATUS_Process()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupAll();
			MonoSingleton<SoundManager, DontDestroyable>.inst.StopBGM();

			float delay = 0;

			if(STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.TabooTower)
				delay = 1.0f;
			else
				delay = 2.7f;

			StartCoroutine (MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX (1110, delay));

			dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_DEATH_STATUS] = true;

			yield return null;

			Time.timeScale = 0.3f;

			GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroGameObj != null)
			{
				CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
				if ( HeroObj != null )
				{
					HeroObj.AI.SetAIStop(true);
					if (HeroObj.PROCESS != null)
					{	
						HeroObj.PROCESS.Release_ProcessInfo_For_GameResult();
					}
					HeroObj.PlayVoiceDeath();
				}
			}
			yield return new WaitForSeconds(0.9f); // 죽음 보이스 출력후 끄기위해 딜레이

			Time.timeScale = 1f;
		}
		
		/// <summary>
		/// Target killed. It plays the clear sound and music, calls SetAdvancedTime(true) and runs
		/// the finish camera on the hero at 0.3 speed, with the hero unable to die and spawning
		/// stopped. The 1.6 s scaled wait is about 5.3 real seconds, after which speed returns and
		/// the win direction starts.
		/// </summary>
		IEnumerator TARGET_DEATH_STATUS_Process()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupAll();
			MonoSingleton<SoundManager, DontDestroyable>.inst.StopBGM();
			StartCoroutine (MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX (1111, 1.0f));
			MonoSingleton<SoundManager, DontDestroyable>.inst.StartBGM (Const.PATH_SND_AMB_STAGE_CLEAR, 13f);

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);

			dungeonPlayFlagArray[(int)DUNGEON_PLAY.TARGET_DEATH_STATUS] = true;

			Time.timeScale = 0.3f;
			if (stageSceneLoaderContrl != null)
			{
				CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
				if (CamMove != null)
				{
					GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
					if (HeroGameObj != null)
					{
						CamMove.SetBossObj(HeroGameObj);

						CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
						if ( HeroObj != null )
						{
							HeroObj.ENABLE_DEATH = false;
							HeroObj.AI.SetAIStop(true);
							ENABLE_SPAWN = false; // 클리어전 몬스터가 스폰되므로 멈춘다...

							// 모션을 Ignore시킴
							if (HeroObj.PROCESS != null)
							{	
								HeroObj.PROCESS.Release_ProcessInfo_For_GameResult();
							}
						}
					}

					CamMove.Start_Finish_Event();
				}
			}
			yield return new WaitForSeconds(1.6f);
			
			Time.timeScale = 1f;

			SetDungeonPlay(DUNGEON_PLAY.HERO_WIN_DIRECTION, 0);
		}

		/// <summary>
		/// All enemies killed. The hero is made unable to die and its reserved skills are dropped,
		/// and one frame later the win direction starts.
		/// </summary>
		IEnumerator ALLKILL_DEATH_STATUS_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.ALLKILL_DEATH_STATUS] = true; 
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);

			GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroGameObj != null)
			{
				CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
				if ( HeroObj != null )
				{
					HeroObj.ENABLE_DEATH = false;
					HeroObj.Release_SkillReserve_Info();
				}
			}
			yield return null;

			SetDungeonPlay(DUNGEON_PLAY.HERO_WIN_DIRECTION, 0);
		}

		/// <summary>
		/// Win direction. AllKill stages switch to the clear music at once; other types wait 1.5 s
		/// first. It then waits for any skill block the hero is in to finish, plays the win camera
		/// and voice, stops the hero and removes leftover monsters without death animations. 0.5 s
		/// later it moves to PLAY_END.
		/// </summary>
		IEnumerator HERO_WIN_DIRECTION_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_WIN_DIRECTION] = true;
			if (StageClearType == STAGE_CLEAR_TYPE.AllKill)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupAll();
				MonoSingleton<SoundManager, DontDestroyable>.inst.StopBGM();
				StartCoroutine (MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX (1111, 0.1f));
				MonoSingleton<SoundManager, DontDestroyable>.inst.StartBGM(Const.PATH_SND_AMB_STAGE_CLEAR, 13f);
			}

			else
			{
				yield return new WaitForSeconds(1.5f);
			}

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.BackwardPanel();
			if (stageSceneLoaderContrl != null)
			{
				CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
				if (CamMove != null)
				{
					GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;

					if (HeroGameObj != null)
					{
						CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
						if ( HeroObj != null )
						{
							// Skill을 쓰고 있는 중일 수 있으므로 Skill이 끝나길 기다린다...
							while( HeroObj.PROCESS.Is_CurrentProcBlock_BattleStatus() == true )
							{
								yield return null;
							}

							CamMove.StartWinEvent();
							HeroObj.AI.SetAIStop(true);
							HeroObj.Release_SkillReserve_Info();
							HeroObj.PlayVoiceBattleClear();

							// 모션을 Ignore시킴
							if (HeroObj.PROCESS != null)
							{	
								HeroObj.PROCESS.Release_ProcessInfo_For_GameResult();
							}

							Erase_Remain_Monster_GameOjbect();
						}
					}
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			SetDungeonPlay(DUNGEON_PLAY.PLAY_END, 0);
		}
		
		/// <summary>
		/// For TargetKill stages this is where the stop packet goes out, 3 seconds after the end.
		/// AllKill stages have already sent it from NextStage and do nothing more here.
		/// </summary>
		public IEnumerator PLAY_END_Process()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.PLAY_END] = true;
			GameObject HeroGameObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if (HeroGameObj != null)
			{
				CharacterObject HeroObj = HeroGameObj.GetComponent<CharacterObject>();
				if ( HeroObj != null )
				{
					HeroObj.Release_SkillReserve_Info();
				}
			}

			yield return null;

			if (StageClearType == STAGE_CLEAR_TYPE.TargetKill)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);
				yield return new WaitForSeconds(3.0f);

				Release_Hero_State();
				yield return null;

				NextStage_TargetKill ();
			}
		}

		/// <summary>
		/// Plays the all-kill camera effect on the first call of each cycle, and the counter
		/// advances even when the effect is blocked. With SKILL_USE, call 1 sets the count to 1 and
		/// plays, calls 2 to 20 raise it to 20, and call 21 resets it to 0, so call 22 plays again,
		/// once every 21 calls. ENEMY_DOWN works the same way with 10, once every 11 calls.
		/// </summary>
		void AllKill_Direction()
		{
			bool bStart = false;
			if (allKill_Direction_Count != 0)
			{ 
				if (ALLKILL == ALLKILL_DIRECTION.SKILL_USE)
				{
					if (allKill_Direction_Count >= 20)
					{
						allKill_Direction_Count = 0;
					}
					else
					{
						allKill_Direction_Count++;
					}
				}
				else
				{
					if (allKill_Direction_Count >= 10)
					{
						allKill_Direction_Count = 0;
					}
					else
					{
						allKill_Direction_Count++;
					}
				}
			}
			else
			{
				allKill_Direction_Count++;
				bStart = true;
			}

			if (Check_Enable_AllKillDirection() == false)
			{
				return;
			}

			if (bStart == true)
			{
				StartCoroutine(ALLKILL_DIRECTION_PROCESS());
			}
		}

		/// <summary>
		/// Blocked once the death, win or boss-intro handler has started.
		/// </summary>
		bool Check_Enable_AllKillDirection()
		{          
			if (dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_DEATH_STATUS] == true ||
				dungeonPlayFlagArray[(int)DUNGEON_PLAY.HERO_WIN_DIRECTION] == true ||
				dungeonPlayFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] == true)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// A short slow-motion snap: 0.3 scaled seconds at time scale 0.3 is about one real second.
		/// </summary>
		public IEnumerator ALLKILL_DIRECTION_PROCESS()
		{
			CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
			if (CamMove != null)
			{
				CamMove.Set_AllKill_Cam(true);
			}

			Time.timeScale = 0.3f;
			yield return new WaitForSeconds(0.3f);

			if (CamMove != null)
			{
				CamMove.Set_AllKill_Cam(false);
			}
			Time.timeScale = 1f;
		}

		/// <summary>
		/// Stamping fBattleFollowTime here fixes the measured race time at time-over, because
		/// GuildRace_TimeFlow_Process stops refreshing it once the limit has passed.
		/// </summary>
		void CALL_GUILDRACE_TIMEOVER_PROCESS()
		{
			fBattleFollowTime = Time.time;

			dungeonPlayFlagArray[(int)DUNGEON_PLAY.GUILDRACE_TIMEOVER] = true;

			PlayTraceInfo TraceInfo = new PlayTraceInfo();
			TraceInfo.Kind = GAMEPLAY_KIND.GUILD_RACE_TIMEOVER;
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(TraceInfo);
		}

		/// <summary>
		/// The raid states chain themselves one frame apart: opening, phase 0 (which restarts the
		/// hero's auto combat), phase 1, then phase 2. Boss death stops the hero and leads to
		/// closing two frames later.
		/// </summary>
		IEnumerator RAID_OPENING_PROCESS()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_OPENING] = true;
			yield return null;

			SetDungeonPlay(DUNGEON_PLAY.RAID_PHASE_0);
		}

		IEnumerator RAID_PHASE_0_PROCESS()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_0] = true;

			heroCharObject.AI.SetAIStop(false);
			heroCharObject.AI.SetCombatAutoFlag_ForPlay();

			yield return null;
			SetDungeonPlay(DUNGEON_PLAY.RAID_PHASE_1);
		}

		IEnumerator RAID_PHASE_1_PROCESS()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_1] = true;

			yield return null;
			SetDungeonPlay(DUNGEON_PLAY.RAID_PHASE_2);
		}

		IEnumerator RAID_PHASE_2_PROCESS()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_PHASE_2] = true;


			yield return null;
		}

		IEnumerator RAID_BOSS_DEATH_PROCESS()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_BOSS_DEATH] = true;

			heroCharObject.AI.SetAIStop(true);

			yield return null;
			yield return null;


			SetDungeonPlay(DUNGEON_PLAY.RAID_CLOSING);
		}

		IEnumerator RAID_BOSS_CLOSING()
		{
			dungeonPlayFlagArray[(int)DUNGEON_PLAY.RAID_CLOSING] = true;


			yield return null;
		}
		#endregion
		#region Score Direction

		/// <summary>
		/// Turns damage into guild race points using the score row for the current whole second of
		/// play. Damage points are AddValue times Damege_Score, the time bonus is that value
		/// truncated and multiplied by TimeBonus_Add, and both are added to the HUD's current
		/// score. Example: AddValue 100, Damege_Score 1.5 and TimeBonus_Add 0.2 give 150 damage
		/// points and a 30 bonus, raising the total by 180. An animation entry is queued for the
		/// damage part.
		/// </summary>
		private void Add_GuildRace_Score(int AddValue)
		{
			float fCurrentTime					= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.AdvancedPlayTime;
			
			GuildRaceScore_Info ScoreInfo		= MonoSingleton<TableManager, DontDestroyable>.inst.GUILD_RACE_SCORE.Get_GuildRaceScore_Data_ByTime((int)fCurrentTime);
			if ( ScoreInfo == null )
			{
				return;
			}

			int iMyCur_CurrentScore				= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.MyScore);
			int iMyCur_DamageScore				= MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetGuildRaceScore(eGuildRaceScore.DamageScore);

			float fAddDamageScore				= AddValue * ScoreInfo.Damege_Score;
			int iAddTimeScore					= (int)((int)fAddDamageScore * ScoreInfo.TimeBonus_Add);
			
			int iTotal_CurrentScore				= iMyCur_CurrentScore + (int)fAddDamageScore + iAddTimeScore;

			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetGuildRaceScore((int)fAddDamageScore, iAddTimeScore, iTotal_CurrentScore);

			directionIndicateIndex++;
			ScoreDirectionData _NewDir			= new ScoreDirectionData();
			_NewDir.bStart						= false;
			_NewDir.DirectionIndex				= directionIndicateIndex;
			_NewDir.StartScore					= iMyCur_DamageScore;
			_NewDir.DestScore					= iMyCur_DamageScore + (int)fAddDamageScore;
			_NewDir.AddScore					= (int)fAddDamageScore;
			_NewDir.TimeScore					= iAddTimeScore;
			_NewDir.IncreaseValue				= 0;

			addGameScoreList.Add(_NewDir);

			bAddGameScore						= true;
		}
		
		public bool Get_AddGameScore()
		{
			return bAddGameScore;
		}

		public void Release_AddGameScore()
		{
			bAddGameScore						= false;
		}

		/// <summary>
		/// Per-frame step for the score animation, chosen by the size of the gain: 25 up to 50, 33
		/// up to 100, 285 up to 1000, 4000 up to 10000 and 15000 above. Example: a gain of 120
		/// steps by 285 and completes in one frame. A gain of zero or less still gets 25.
		/// </summary>
		private int Get_Direction_AddValue(int RealAddValue)
		{
			int iDirValue = 0;
			if (RealAddValue <= 50)
			{
				iDirValue = 25;
			}
			else if (RealAddValue > 50 && RealAddValue <= 100)
			{
				iDirValue = 33;
			}
			else if (RealAddValue > 100 && RealAddValue <= 1000)
			{
				iDirValue = 285;
			}
			else if (RealAddValue > 1000 && RealAddValue <= 10000)
			{
				iDirValue = 4000;
			}
			else if (RealAddValue > 10000)
			{
				iDirValue = 15000;
			}
			return iDirValue;
		}
		#endregion

		#region CamearaMove Event Function

		/// <summary>
		/// A null argument is ignored, and the boss is stored only when a camera is available.
		/// </summary>
		public void SetBossObject(GameObject BossObj)
		{
			if ( BossObj == null )
			{
				return;
			}

			if ( stageSceneLoaderContrl != null )
			{
				CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
				if (CamMove != null)
				{
					bossObject = BossObj;
					CamMove.SetBossObj(BossObj);
				}
			}
		}

		public GameObject GetBossObject()
		{
			return bossObject;
		}

		public void SetBossHeight(float Height)
		{
			if ( stageSceneLoaderContrl != null )
			{
				CameraMove CamMove = stageSceneLoaderContrl.GetCamMove();
				if (CamMove != null)
				{
					CamMove.SetBossHeight(Height);
				}
			}
		}

		/// <summary>
		/// Freezes (true) or releases (false) every monster and player except the boss, which is
		/// matched by its object key. On freeze the boss drops to animator speed 0.05 and navmesh
		/// speed 0.10; the others back up their speed and drop to animator 0.05 and navmesh 0. All
		/// of them stop their AI and get NO_DAMAGE set, and spawning is disabled. On release,
		/// speeds come back only from positive backups.
		/// </summary>
		public void Set_AllObj_AniSpeed_except_Boss( bool bActive )
		{
			if ( bossObject == null )
			{
				return;
			}

			int iBossKey							= 0;
			MonsterObject BossMonObj				= null;
			BossMonObj								= bossObject.GetComponent<MonsterObject>();
			if ( BossMonObj == null )
			{
				return;
			}

			iBossKey								= BossMonObj.OBJECTKEY.KEY;
			BossMonObj.Monster.NO_DAMAGE			= bActive;
			if ( bActive == true )
			{
				BossMonObj.NAVMESH_SPEED_BACKUP			= BossMonObj.NAVIAGENT.speed;
				BossMonObj.MONSTER_ANI.SetAnimatorSpeed(0.05f);
				BossMonObj.NAVIAGENT.speed				= 0.10f;
			}
			else
			{
				BossMonObj.MONSTER_ANI.SetAnimatorSpeed(1.0f);
				BossMonObj.NAVIAGENT.speed				= BossMonObj.NAVMESH_SPEED_BACKUP;
			}

			ENABLE_SPAWN							= !bActive;

			int nCount								= 0;
			GameObject[] MonObj						= GameObject.FindGameObjectsWithTag("Monster");
			GameObject[] PlayerObj					= GameObject.FindGameObjectsWithTag("Player");
			//Monster Object
			///////////////////////////////////////////////////////////////
			if ( bActive == false )
			{
				for (nCount = 0;nCount < MonObj.Length;nCount ++)
				{
					if ( MonObj[nCount] != null )
					{
						noDamageObjectList.Add(MonObj[nCount]);
					}
				}

				MonObj								= noDamageObjectList.ToArray();
			}

			for (nCount = 0;nCount < MonObj.Length;nCount ++)
			{
				if ( MonObj[nCount] != null )
				{
					MonsterObject monsterObj = MonObj[nCount].GetComponent<MonsterObject>();
					if ( monsterObj != null )
					{
						if ( monsterObj.OBJECTKEY.KEY != iBossKey )
						{
							if ( bActive == true )
							{
								monsterObj.MONSTER_ANI.SetAnimatorSpeed(0.05f);
								monsterObj.NAVMESH_SPEED_BACKUP			= monsterObj.NAVIAGENT.speed;
								monsterObj.NAVIAGENT.speed				= 0.0f;
								noDamageObjectList.Add(MonObj[nCount]);
							}
							else
							{
								monsterObj.MONSTER_ANI.SetAnimatorSpeed(1.0f);
								if ( monsterObj.NAVMESH_SPEED_BACKUP > 0.0f )
								{
									monsterObj.NAVIAGENT.speed				= monsterObj.NAVMESH_SPEED_BACKUP;
								}
							}

							monsterObj.AI.SetAIStop(bActive);
							monsterObj.Monster.NO_DAMAGE = bActive;
						}
					}
				}
			}		
			///////////////////////////////////////////////////////////////
			// end of monster Object

			// Player Object
			///////////////////////////////////////////////////////////////
			for (nCount = 0;nCount < PlayerObj.Length;nCount ++)
			{
				if ( PlayerObj[nCount] != null )
				{
					CharacterObject playerObj = PlayerObj[nCount].GetComponent<CharacterObject>();
					if ( playerObj != null )
					{
						if ( bActive == true )
						{
							playerObj.ANI.SetAnimatorSpeed(0.05f);
							playerObj.NAVMESH_SPEED_BACKUP			= playerObj.NAVIAGENT.speed;
							playerObj.NAVIAGENT.speed				= 0.0f;
						}
						else
						{
							playerObj.ANI.SetAnimatorSpeed(1.0f);
							if ( playerObj.NAVMESH_SPEED_BACKUP > 0.0f )
							{
								playerObj.NAVIAGENT.speed				= playerObj.NAVMESH_SPEED_BACKUP;
							}
						}

						playerObj.AI.SetAIStop(bActive);
						playerObj.Character.NO_DAMAGE = bActive;
					}
				}
			}		
			///////////////////////////////////////////////////////////////
			// end of Player Object
		}
		#endregion

		#region Extra Function

		/// <summary>
		/// Swap gate. It needs a living hero that is not in a skill pre or battle block, with no
		/// finale or boss intro in progress.
		/// </summary>
		bool IsEnable_Call_Friend()
		{
			GameObject HeroGameObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			if ( HeroGameObject == null )
			{
				return false;
			}

			CharacterObject HeroObject = HeroGameObject.GetComponent<CharacterObject>();
			if ( HeroObject == null )
			{
				return false;
			}

			if (HeroObject.aspBase.HP <= 0)
			{
				return false;
			}

			ProcessBlock CurrentBlock = HeroObject.PROCESS.GetCurrentProcessBlock();
			if ( CurrentBlock != null )
			{
				if ( CurrentBlock.Type == OBJECT_STATE.SkillPre ||
					 CurrentBlock.Type == OBJECT_STATE.SkillBattle )
				{
					return false;
				}
			}

			if ( Is_Finale_Status() == true )
			{
				return false;
			}

			if ( Is_Incomming_Boss_Status() == true )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gives the friend cooldown button the keys of the hero and the friend and shows the
		/// button. Without friend info the button stays hidden.
		/// </summary>
		public void Set_Friend_Button()
		{
			FriendBtnCoolTime FriendCoolTime =  MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetFriendCoolTime();
			if ( FriendCoolTime != null )
			{
				// 주인객체 Key 셋팅
				GameObject HeroObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;    
				ObjectKey myObjectKey = HeroObject.GetComponent<ObjectKey>();
				if (myObjectKey != null)
				{
					FriendCoolTime.SetHeroKey(myObjectKey.KEY);
				}

				// 친구객체 Key 셋팅
				CharObjectInfo FriendInfo = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_Friend_TeamInfo();
				if ( FriendInfo == null )
				{
					return;
				}

				FriendCoolTime.SetFriendKey(FriendInfo.KeyNum);
				// 버튼 Visible
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetFriendActive(true);
			}
		}

		public void Active_FriendBtn_CoolTime()
		{
			FriendBtnCoolTime FriendCoolTime =  MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.GetFriendCoolTime();
			if ( FriendCoolTime != null )
			{
				FriendCoolTime.Active_CallFriend_CoolTime();
			}
		}

		public bool Is_Trans_Hero_Friend_Status()
		{
			// 친구가 소환 되어 있거나, 히어로가 친구에서 돌아오는 처리 과정일 경우 _delay된다
			if ( dungeonPlayFlagArray[(int)DUNGEON_PLAY.CALL_FRIEND] == true && 
				 dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_FRIEND_AI + 1] == false )
			{
				return true;
			}

			if ( dungeonPlayFlagArray[(int)DUNGEON_PLAY.RETURN_HERO] == true &&
				 dungeonPlayFlagArray[(int)DUNGEON_PLAY.SET_HERO_AI + 1] == false )
			{
				return true;
			}
			return false;
		}

		public bool Is_Incomming_Boss_Status()
		{
			// 보스 Incoming Start & End
			if ( dungeonPlayFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] == true && 
				 dungeonPlayEndFlagArray[(int)DUNGEON_PLAY.INCOMING_BOSS] == false )
			{
				return true;
			}

			return false;
		}

		// 던전 스테이지 종류와 던전모드 종류를 가지고 던전 플레이 종류에 대한 로그 값을 만들어 준다.
		public void Call_Game_End()
		{
			// 종료 타입을 체크
			StageInfoData Cur_StageInfoData	= MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			// Arena stages record no end trace; every other type records one tagged with the stage
			// resource.
			if ( Cur_StageInfoData != null )
			{
				STAGE_TYPE CurST		= Cur_StageInfoData.Stage_Type;
				switch ( CurST )
				{
					case STAGE_TYPE.Arena:
					{
	
					}
					break;

					default:
					{
						PlayTraceInfo TraceInfo = new PlayTraceInfo();
						TraceInfo.Kind			= MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Get_GamePlayKind_By_StageType(true);
						TraceInfo.U_String		= Cur_StageInfoData.Stage_Resource;
						MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(TraceInfo);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Only the four reward modes can be in the finale, and only after the target-death or
		/// all-kill-death handler has started.
		/// </summary>
		public bool Is_Finale_Status()
		{
			// 최종 공략 체크
			bool Result					= false;
			if ( STAGE_INFO_DATA != null )
			{
				switch ( STAGE_INFO_DATA.Stage_Type )
				{
					case STAGE_TYPE.Adventure:
					case STAGE_TYPE.StoryDungeon:
					case STAGE_TYPE.TabooTower:
					case STAGE_TYPE.CollectingDungeon:
					{
						if ( dungeonPlayFlagArray[(int)DUNGEON_PLAY.TARGET_DEATH_STATUS] == true || 
							 dungeonPlayFlagArray[(int)DUNGEON_PLAY.ALLKILL_DEATH_STATUS] == true )
						{
							Result = true;
						}
					}
					break;
				}
			}

			return Result;
		}

		/// <summary>
		/// Adds the reward for monsters that never spawned. Each Spawn under any battle field that
		/// has not finished all its steps contributes, for every step in its list, one randomly
		/// picked monster's Dead_EXP and one gold roll. Random.Range with ints excludes the
		/// maximum, so DropGold_Min 10 and DropGold_Max 20 roll 10 to 19. The totals go to
		/// DataManager.
		/// </summary>
		public void Gather_UnSpawnMonster_Reward()
		{
			if (BATTLE_FIELD_TRIGGER != null)
			{
				int iTotalEXPValue = 0;
				int iTotalGOLDValue = 0;

				List<Spawn> TotalSpawnList = new List<Spawn>();

				int nCount = 0;
				int nSubCount = 0;
				for (nCount = 0; nCount < BATTLE_FIELD_TRIGGER.Count; nCount++)
				{
					if (BATTLE_FIELD_TRIGGER[nCount] != null)
					{
						Spawn[] SpawnArray = BATTLE_FIELD_TRIGGER[nCount].GetComponentsInChildren<Spawn>();
						if (SpawnArray.Length > 0)
						{
							for (nSubCount = 0; nSubCount < SpawnArray.Length; nSubCount++)
							{
								TotalSpawnList.Add(SpawnArray[nSubCount]);
							}
						}
					}
				}

				for (nCount = 0; nCount < TotalSpawnList.Count; nCount++)
				{
					if (TotalSpawnList[nCount] != null)
					{
						if (TotalSpawnList[nCount]._spawnStep != null)
						{
							if (TotalSpawnList[nCount].GetCurrentSpawnStepCount() < TotalSpawnList[nCount]._spawnStep.Count)
							{
								for (nSubCount = 0; nSubCount < TotalSpawnList[nCount]._spawnStep.Count; nSubCount++)
								{
									List<SpawnInfo> SpawnStepInfo = TotalSpawnList[nCount]._spawnStep[nSubCount];
									int iMonValue = UnityEngine.Random.Range(0, SpawnStepInfo.Count);
									int iMonIndex = SpawnStepInfo[iMonValue].MonsterIndex;

									MonsterInfoData MonInfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(iMonIndex);
									if (MonInfo != null)
									{
										int iGoldSeed = UnityEngine.Random.Range(MonInfo.DropGold_Min, MonInfo.DropGold_Max);
										iTotalGOLDValue += iGoldSeed;
										iTotalEXPValue += MonInfo.Dead_EXP;
									}
								}
							}
						}
					}
				}

				MonoSingleton<DataManager, DontDestroyable>.inst.SetAddExp(iTotalEXPValue);
				MonoSingleton<DataManager, DontDestroyable>.inst.SetAddGold(iTotalGOLDValue);
			}
		}

		/// <summary>
		/// True only when a loader is set, it has an arena controller and that arena is active.
		/// </summary>
		public bool IsArenaStatus()
		{
			if ( stageSceneLoaderContrl != null )
			{
				ArenaController Arena = stageSceneLoaderContrl.GetArenaContrl();
				if ( Arena != null )
				{
					if ( Arena.bActiveArena == true )
					{
						return true;
					}
					return false;
				}
				return false;
			}
			return false;
		}

		public void Add_GetEXP_Amount(int AddValue)
		{
			GET_EXP_AMOUNT += AddValue;
		}

		public void Add_GetGold_Amount(int AddValue)
		{
			GET_GOLD_AMOUNT += AddValue;
		}

		/// <summary>
		/// Read by the stop packets as AcquiredExp.
		/// </summary>
		public int Get_Exp()
		{
			return GET_EXP_AMOUNT;
		}

		public int Get_Gold()
		{
			return GET_GOLD_AMOUNT;
		}

		/// <summary>
		/// Inactive monsters are left in place.
		/// </summary>
		public void Erase_Remain_Monster_GameOjbect()
		{
			GameObject[] MonObj = GameObject.FindGameObjectsWithTag("Monster");
			if (MonObj.Length > 0)
			{
				int nCount = 0;
				for (nCount = 0;nCount < MonObj.Length;nCount ++)
				{
					if ( MonObj[nCount] != null )
					{
						if ( MonObj[nCount].activeInHierarchy == false )
						{
							continue;
						}

						MonsterObject Obj = MonObj[nCount].GetComponent<MonsterObject>();
						if ( Obj != null )
						{
							// 죽는 모션 처리 없이 삭제
							Obj.Destory_For_Remain_Monster();
						}
					}
				}
			}
		}

		/// <summary>
		/// Setting a slot to true clears all the others, so at most one stage type's process runs.
		/// Out-of-range types are ignored.
		/// </summary>
		public void Set_StageProcesFlag( STAGE_TYPE Array, bool bCheck )
		{
			if ((int)Array < 0 || (int)Array >= stageProcessMngFlag.Length)
			{
				return;
			}

			stageProcessMngFlag[(int)Array]	= bCheck;

			if ( bCheck == true )
			{
				int nCount = 0;
				for (nCount = 0;nCount < stageProcessMngFlag.Length;nCount ++)
				{
					if ((int)Array != nCount)
					{
						stageProcessMngFlag[nCount]	= false;
					}
				}
			}
		}

		/// <summary>
		/// Out-of-range types read as false.
		/// </summary>
		public bool Get_StageProcesFlag( STAGE_TYPE Array )
		{
			if ((int)Array < 0 || (int)Array >= stageProcessMngFlag.Length)
			{
				return false;
			}

			return stageProcessMngFlag[(int)Array];		
		}

		/// <summary>
		/// Example: a start at 12.0 s and a last refresh at 192.5 s give 180.5. The result is zero
		/// before the race opening finishes.
		/// </summary>
		public float Get_BattleFollow_Time()
		{
			float fPlayTime					= 0.0f;
			if ( fStartDirectionTime > 0.0f )
			{
				fPlayTime					= fBattleFollowTime - fStartDirectionTime;
			}
			return fPlayTime;
		}
		#endregion
	}
}
