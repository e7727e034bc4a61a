/*
 * Turns play-trace events into battle statistics, stage-flow signals and tutorial progress.
 * Analysis_GamePlayTraceInfo asks GamePlayTraceManager for the current play cluster and passes
 * only battle clusters to Battle_PlayTrace_Process. That method updates the death counters and
 * per-monster kill records, tells the StageController which dungeon-play state to enter, and then
 * forwards the event to every registered BaseObject's AI. Tutorial_PlayTrace_Process reads the
 * hero death count and queues matching tutorial entries in DataManager, then lets DataManager
 * complete them. Counters and listeners persist between events until Engage_StatisticMng or
 * Release_StatisticMng clears them, so listeners must be registered after a reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	/// <summary>
	/// Singleton that owns the counters for the current play session; only Release_StatisticMng
	/// zeroes them.
	/// </summary>
	public class StatisticManager : MonoManager<StatisticManager, DontDestroyable>
	{
		/// <summary>
		/// Incremented on every HERO_DEATH event. The tutorial checks read it:
		/// First_Death_StoryDungeon requires exactly 1 and Character_Death_Count requires more than
		/// 0.
		/// </summary>
		private int heroKillCount;

		private int coopKillCount;

		private int pvpKillCount;

		private int targetKillIndex;

		/// <summary>
		/// Keyed by the monster index carried in PlayTraceInfo.U_Index, so each monster index has
		/// at most one entry that accumulates its deaths.
		/// </summary>
		private Dictionary<int, MonStatistic> monKillInfo = new Dictionary<int, MonStatistic>();

		/// <summary>
		/// Objects whose AI receives every battle event after it is processed. Duplicates are not
		/// filtered, so an object added twice is notified twice per event.
		/// </summary>
		private List<BaseObject> recieveMsgObjList = new List<BaseObject>();

		/// <summary>
		/// The private setter has an empty body, so this property only mirrors heroKillCount and
		/// cannot change it.
		/// </summary>
		public int HeroKillCount
		{
			get
			{
				return this.heroKillCount;
			}
			private set
			{
			}
		}

		public override void Initialize()
		{
		}

		public override void Terminate()
		{
		}

		/// <summary>
		/// Starts a session by wiping all counters, kill records and listeners. Objects that
		/// registered before this call will stop receiving messages.
		/// </summary>
		public void Engage_StatisticMng()
		{
			this.Release_StatisticMng();
		}

		/// <summary>
		/// A null Info or a missing current cluster drops the event silently. Cluster kinds not
		/// listed in the switch also do nothing.
		/// </summary>
		public void Analysis_GamePlayTraceInfo(PlayTraceInfo Info)
		{
			if (Info == null)
			{
				return;
			}
			GamePlayTraceClusterInfo currentTraceClusterInfo = MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.GetCurrentTraceClusterInfo();
			if (currentTraceClusterInfo == null)
			{
				return;
			}
			PLAYCLUSTER_KIND clustKind = currentTraceClusterInfo.GetClustKind();
			// Only the battle-type clusters reach Battle_PlayTrace_Process. As a result, counters,
			// stage signals and listener broadcasts happen only there.
			switch (clustKind)
			{
			case PLAYCLUSTER_KIND.ADVENTURE:
			case PLAYCLUSTER_KIND.STORY_DUNGEON:
			case PLAYCLUSTER_KIND.UNLIMITE_DUNGEON:
			case PLAYCLUSTER_KIND.ARENA:
			case PLAYCLUSTER_KIND.GUILD_WARS:
			case PLAYCLUSTER_KIND.GUILD_WARS_WEEKDAYS:
			case PLAYCLUSTER_KIND.GUILD_WARS_WEEKEND:
			case PLAYCLUSTER_KIND.WEEKLYMAZE:
			case PLAYCLUSTER_KIND.COLLECTING_DUNGEON:
			case PLAYCLUSTER_KIND.RAID:
			case PLAYCLUSTER_KIND.SIEGE_CASTLE:
				this.Battle_PlayTrace_Process(Info);
				break;
			// Non-battle clusters are deliberately ignored, so listeners are not notified during
			// auth, character creation, lobby or cutscenes.
			case PLAYCLUSTER_KIND.AUTH:
			case PLAYCLUSTER_KIND.CHARACTER_CREATE:
			case PLAYCLUSTER_KIND.LOBBY:
			case PLAYCLUSTER_KIND.CUTSCENE:
				break;
			}
		}

		/// <summary>
		/// Clears the listener list as well as the statistics, so every registered object must
		/// register again afterwards.
		/// </summary>
		public void Release_StatisticMng()
		{
			this.heroKillCount = 0;
			this.coopKillCount = 0;
			this.pvpKillCount = 0;
			this.targetKillIndex = 0;
			this.monKillInfo.Clear();
			this.recieveMsgObjList.Clear();
		}

		/// <summary>
		/// Evaluates every tutorial entry's trigger condition against the current scene, panel and
		/// statistics, queues the satisfied ones in DataManager, and then calls
		/// ProcessTutorialComplete.
		/// </summary>
		public void Tutorial_PlayTrace_Process(PlayTraceInfo Info)
		{
			// Gate: if the first pending update's tutorial has a first entry whose step is below
			// TUTORIAL_STEP_CHECK_COUNT, the method returns at once. In that case
			// ProcessTutorialComplete is skipped too. This assumes the tutorial's list is
			// non-empty.
			if (0 < MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialUpdateData.Count)
			{
				int tutorialIndex = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialUpdateData[0].TutorialIndex;
				if (MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData.ContainsKey(tutorialIndex))
				{
					List<cTutorialData> list = MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData[tutorialIndex];
					if (list[0].TutorialInfoData.step < Const.TUTORIAL_STEP_CHECK_COUNT)
					{
						return;
					}
				}
			}
			// Only Tutorial-kind events evaluate triggers; any other kind goes straight to
			// ProcessTutorialComplete.
			if (Info.Kind == GAMEPLAY_KIND.Tutorial)
			{
				Dictionary<int, List<cTutorialData>>.Enumerator dicTutorialData = MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData.GetEnumerator();
				while (dicTutorialData.MoveNext())
				{
					KeyValuePair<int, List<cTutorialData>> current = dicTutorialData.Current;
					List<cTutorialData> value = current.Value;
					for (int i = 0; i < value.Count; i++)
					{
						cTutorialData data = value[i];
						// Every entry is tagged AchieveHide before its checks, whether or not it
						// ends up queued.
						data.SetUpdateType(Packet.DataType.eTutorialUpdateType.AchieveHide);
						// A force-complete entry is queued without any trigger check. Entries for
						// which CheckTutorialStep returns true are skipped entirely.
						if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialForceComplete(data))
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
						}
						else if (!MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialStep(data))
						{
							// An entry continues when its step is below TUTORIAL_STEP_CHECK_COUNT
							// or when CheckTutorialPrevStep accepts it. Otherwise its trigger is
							// never examined.
							if (data.TutorialInfoData.step < Const.TUTORIAL_STEP_CHECK_COUNT || MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialPrevStep(data))
							{
								eTutorial_Active eActiveType = data.TutorialInfoData.eActiveType;
								switch (eActiveType)
								{
								case eTutorial_Active.First_Visit_Lobby:
								case eTutorial_Active.First_Visit_Adventure_Main:
								case eTutorial_Active.First_Visit_StoryDungeon_Main:
								case eTutorial_Active.First_Visit_TabooTower_Main:
								case eTutorial_Active.First_Visit_CollectingDungeon_Main:
								case eTutorial_Active.First_Visit_Arena_Main:
								case eTutorial_Active.First_Visit_GuildRace_Main:
								case eTutorial_Active.First_Visit_GuildMatchUpWeekdays_Main:
								case eTutorial_Active.First_Visit_CharacterTalent_Main:
								case eTutorial_Active.First_Visit_Mission_Main:
									// Visit triggers fire only while the next scene is the lobby
									// and the lobby panel that DataManager maps to this active
									// type is the one currently shown.
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
									{
										eUIPanelType lobbyPanelType = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyPanelType(eActiveType);
										if (lobbyPanelType == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType)
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								case eTutorial_Active.First_Visit_SkillSynthetic_Main:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
									{
										eUIPanelType lobbyPanelType2 = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyPanelType(eActiveType);
										if (lobbyPanelType2 == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType)
										{
											// Besides the panel match, the skill panel's task
											// state must equal the state DataManager maps to this
											// active type.
											eSkillTaskState skillTaskStateType = MonoSingleton<DataManager, DontDestroyable>.inst.GetSkillTaskStateType(eActiveType);
											if (skillTaskStateType == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelSkillMain.SkillTaskState)
											{
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
											}
										}
									}
									break;
								case eTutorial_Active.First_Get_Skill:
								{
									cSkillData tutorialSkillData = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialSkillData;
									// A negative SkillIndex means no tutorial skill is set, and
									// then the trigger is skipped.
									if (0 <= tutorialSkillData.SkillIndex)
									{
										// In the lobby the mail panel must be open. For any other
										// next scene the trigger counts only if the current stage
										// is an Adventure stage.
										if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
										{
											if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.MailMain)
											{
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
											}
										}
										else if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.Adventure)
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.First_Get_Skill_MakingMaterial:
								case eTutorial_Active.First_Get_Skill_EvolvementMaterial:
								{
									cSkillData tutorialSkillData2 = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialSkillData;
									if (0 <= tutorialSkillData2.SkillIndex)
									{
										// Fires when the tutorial skill's material type matches
										// the material type mapped from the active type (making or
										// evolvement).
										Packet.DataType.eMaterialType skillMaterialType = MonoSingleton<DataManager, DontDestroyable>.inst.GetSkillMaterialType(eActiveType);
										if (skillMaterialType == tutorialSkillData2.SkillInfoData.Material_Type)
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.First_Death_StoryDungeon:
									// Requires exactly one hero death this session, so it fires on
									// the first death only. After a second death heroKillCount is
									// 2 and the check fails.
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle && MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.StoryDungeon && this.heroKillCount == 1)
									{
										MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
									}
									break;
								case eTutorial_Active.Visit_Lobby_Stage_Clear:
								case eTutorial_Active.Target_Stage_BattleStart:
									// Panel match plus CheckTutorialActiveValue, which compares
									// the entry against the value category DataManager maps to
									// this active type.
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
									{
										eUIPanelType lobbyPanelType3 = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyPanelType(eActiveType);
										if (lobbyPanelType3 == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType)
										{
											eTutorial_ActiveValue activeValueType = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
											if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType))
											{
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
											}
										}
									}
									break;
								case eTutorial_Active.Visit_Lobby_Quest_Complete_Count:
								case eTutorial_Active.Visit_Lobby_Get_Mail_Count:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
									{
										eUIPanelType lobbyPanelType4 = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyPanelType(eActiveType);
										if (lobbyPanelType4 == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType)
										{
											eTutorial_ActiveValue activeValueType2 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
											if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType2))
											{
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
											}
										}
									}
									break;
								case eTutorial_Active.Target_Stage_Clear:
								case eTutorial_Active.Character_Lv_Arrive:
									// These triggers are checked only while heading to a battle
									// scene.
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
									{
										eTutorial_ActiveValue activeValueType3 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType3))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								case eTutorial_Active.Target_Quest_Complete:
								{
									// Unlike the other value triggers, this one has no scene or
									// panel condition.
									eTutorial_ActiveValue activeValueType4 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
									if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType4))
									{
										MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
									}
									break;
								}
								case eTutorial_Active.Get_Skill_MaxReinforce_Count:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby)
									{
										eTutorial_ActiveValue activeValueType5 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType5))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								case eTutorial_Active.Mail_Reward_Target_Skill:
								{
									cSkillData tutorialSkillData3 = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialSkillData;
									// All three conditions must hold: a tutorial skill is set, the
									// next scene is the lobby and the mail panel is open. Only
									// then is the active value checked.
									if (0 <= tutorialSkillData3.SkillIndex && MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.MailMain)
									{
										eTutorial_ActiveValue activeValueType6 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType6))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.Mail_Reward_Target_Item:
								{
									cItemData tutorialItemData = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialItemData;
									if (0 <= tutorialItemData.ItemIndex && MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.MailMain)
									{
										eTutorial_ActiveValue activeValueType7 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType7))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.Insert_Target_Skill:
								{
									cSkillData tutorialEquipSkillData = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialEquipSkillData;
									// Uses the equip-skill data rather than TutorialSkillData, and
									// requires the skill panel to be open.
									if (0 <= tutorialEquipSkillData.SkillIndex && MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.SkillMain)
									{
										eTutorial_ActiveValue activeValueType8 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType8))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.Insert_Target_Skill_A1:
								case eTutorial_Active.Insert_Target_Skill_A2:
								case eTutorial_Active.Insert_Target_Skill_A3:
								case eTutorial_Active.Insert_Target_Skill_A4:
								case eTutorial_Active.Insert_Target_Skill_A5:
								case eTutorial_Active.Insert_Target_Skill_A6:
								case eTutorial_Active.Insert_Target_Skill_P1:
								case eTutorial_Active.Insert_Target_Skill_P2:
								case eTutorial_Active.Insert_Target_Skill_P3:
								{
									cSkillData tutorialEquipSkillData2 = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialEquipSkillData;
									if (0 <= tutorialEquipSkillData2.SkillIndex && MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.SkillMain)
									{
										eTutorial_ActiveValue activeValueType9 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										// The slot variants also need CheckTutorialSkillSlot to
										// accept the equip skill for the slot named by the active
										// type.
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType9) && MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialSkillSlot(eActiveType, tutorialEquipSkillData2))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
								case eTutorial_Active.StoryCutScene_Read_Out:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.AdventureMain)
									{
										eTutorial_ActiveValue activeValueType10 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
										if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType10))
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								case eTutorial_Active.Character_Death_Count:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
									{
										STAGE_TYPE stageType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type;
										// For PvP, guild and tower stages this break leaves only
										// the switch. Nothing is queued and the loop moves on to
										// the next entry.
										if (stageType == STAGE_TYPE.Arena || stageType == STAGE_TYPE.GuildRace || stageType == STAGE_TYPE.GuildMatchUpWeekdays || stageType == STAGE_TYPE.GuildMatchUpWeekend || stageType == STAGE_TYPE.ExamTower || stageType == STAGE_TYPE.OrdealTower || stageType == STAGE_TYPE.HonorTower)
										{
											break;
										}
										if (this.heroKillCount > 0)
										{
											eTutorial_ActiveValue activeValueType11 = MonoSingleton<DataManager, DontDestroyable>.inst.GetActiveValueType(eActiveType);
											if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckTutorialActiveValue(data, activeValueType11))
											{
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
											}
										}
									}
									break;
								case eTutorial_Active.Loop_First_Skill_MaxLv:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
									{
										List<cSkillData> listTutorialSkillMaxLevelData = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialSkillMaxLevelData;
										for (int j = 0; j < listTutorialSkillMaxLevelData.Count; j++)
										{
											cSkillData skillData = listTutorialSkillMaxLevelData[j];
											// List<int>.Find returns 0 when no element matches.
											// With an index list of {5, 7}, skill 7 yields 7 and
											// skill 3 yields 0, so a result of 0 means the skill
											// index is not listed yet.
											int num = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialSkillMaxLevelIndexData.Find((int x) => x == skillData.SkillIndex);
											if (num == 0)
											{
												// Each matching skill gets its own copy of the entry
												// with that skill attached. Several skills therefore
												// queue several updates from one tutorial entry.
												cTutorialData cTutorialData = new cTutorialData();
												cTutorialData.SetData(data);
												cTutorialData.SetSkillData(skillData);
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(cTutorialData);
											}
										}
									}
									break;
								case eTutorial_Active.Loop_Skill_MaxLv:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
									{
										List<cSkillData> listTutorialSkillMaxLevelData2 = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialSkillMaxLevelData;
										for (int k = 0; k < listTutorialSkillMaxLevelData2.Count; k++)
										{
											cSkillData skillData2 = listTutorialSkillMaxLevelData2[k];
											int num2 = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialSkillMaxLevelIndexData.Find((int x) => x == skillData2.SkillIndex);
											// The reverse of Loop_First_Skill_MaxLv: only skills
											// already present in the index list (non-zero Find
											// result) are queued.
											if (0 < num2)
											{
												cTutorialData cTutorialData2 = new cTutorialData();
												cTutorialData2.SetData(data);
												cTutorialData2.SetSkillData(skillData2);
												MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(cTutorialData2);
											}
										}
									}
									break;
								case eTutorial_Active.Loop_Skill_MaxLv_Multi:
									if (MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Battle)
									{
										int count = MonoSingleton<DataManager, DontDestroyable>.inst.ListTutorialSkillMaxLevelData.Count;
										// Fires once the max-level skill list holds at least
										// SKILL_MAX_LEVEL_MULTI_COUNT skills. For example, if the
										// constant is 3, a list of 3 or more qualifies.
										if (Const.SKILL_MAX_LEVEL_MULTI_COUNT <= count)
										{
											MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(data);
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			// Runs for every call that passes the initial gate, including calls that queued
			// nothing.
			MonoSingleton<DataManager, DontDestroyable>.inst.ProcessTutorialComplete();
		}

		/// <summary>
		/// Translates one battle event into counter updates and StageController signals, then
		/// broadcasts it. If stage data or the controller is missing, it returns early and
		/// listeners are not notified.
		/// </summary>
		private void Battle_PlayTrace_Process(PlayTraceInfo Info)
		{
			if (Info == null)
			{
				return;
			}
			StageInfoData curStageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			if (curStageInfoData == null)
			{
				return;
			}
			StageController stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if (stageContrl == null)
			{
				return;
			}
			// The clear type is read once per event; it decides both boss announcements and which
			// monster death counts as the target.
			STAGE_CLEAR_TYPE stageClearType = stageContrl.StageClearType;
			GAMEPLAY_KIND kind = Info.Kind;
			switch (kind)
			{
			case GAMEPLAY_KIND.GAME_START:
				stageContrl.SetDungeonPlay(DUNGEON_PLAY.PLAY_START, 0);
				break;
			case GAMEPLAY_KIND.CALL_FRIEND:
				stageContrl.SetDungeonPlay(DUNGEON_PLAY.CALL_FRIEND, 0);
				break;
			// A friend's death and its disappearance both send the same RETURN_HERO signal.
			case GAMEPLAY_KIND.FREIND_DEATH:
				stageContrl.SetDungeonPlay(DUNGEON_PLAY.RETURN_HERO, 0);
				break;
			case GAMEPLAY_KIND.DISAPPEAR_FRIEND:
				stageContrl.SetDungeonPlay(DUNGEON_PLAY.RETURN_HERO, 0);
				break;
			case GAMEPLAY_KIND.HERO_DEATH:
				this.heroKillCount++;
				// Also bumps DataManager's own death counter, which tutorial value checks can use
				// independently of this session counter.
				MonoSingleton<DataManager, DontDestroyable>.inst.TutorialCharacterDeathCount++;
				stageContrl.SetDungeonPlay(DUNGEON_PLAY.HERO_DEATH_STATUS, 0);
				break;
			case GAMEPLAY_KIND.COOP_DEATH:
				this.coopKillCount++;
				break;
			case GAMEPLAY_KIND.PVP_DEATH:
				this.pvpKillCount++;
				break;
			case GAMEPLAY_KIND.MON_SPAWN:
				// The boss-incoming signal is sent only on target-kill stages, and only when the
				// spawn event's U_Boolean flag is set.
				if (stageClearType == STAGE_CLEAR_TYPE.TargetKill && Info.U_Boolean)
				{
					stageContrl.SetDungeonPlay(DUNGEON_PLAY.INCOMING_BOSS, 0);
				}
				break;
			case GAMEPLAY_KIND.MON_DEATH:
			{
				// Marks whether this death is the stage's clear target; that controls both the
				// stage signal and how the kill record is updated.
				bool flag = false;
				switch (stageClearType)
				{
				case STAGE_CLEAR_TYPE.TargetKill:
					if (Info.U_Index == curStageInfoData.Clear_Target_Index)
					{
						// Raid bosses get their own death signal; every other target-kill stage
						// uses TARGET_DEATH_STATUS.
						if (curStageInfoData.Stage_Type == STAGE_TYPE.Raid)
						{
							stageContrl.SetDungeonPlay(DUNGEON_PLAY.RAID_BOSS_DEATH, 0);
						}
						else
						{
							stageContrl.SetDungeonPlay(DUNGEON_PLAY.TARGET_DEATH_STATUS, 0);
						}
						flag = true;
					}
					break;
				// AllKill stages send no signal here; only the kill record below is updated.
				case STAGE_CLEAR_TYPE.AllKill:
					break;
				}
				// Record update: a repeated non-target death adds 1 to KillCount, while a target
				// death leaves the count unchanged. For example, monster 12 killed twice as a
				// non-target gives KillCount 2. A new entry always starts at 1, even for the
				// target.
				if (this.monKillInfo.ContainsKey(Info.U_Index))
				{
					MonStatistic monStatistic = this.monKillInfo[Info.U_Index];
					if (monStatistic != null)
					{
						if (!flag)
						{
							monStatistic.KillCount++;
						}
						// bIsBoss reflects only the latest death for this index, so a later
						// non-target death of the same index resets it to false.
						monStatistic.bIsBoss = flag;
						this.monKillInfo[Info.U_Index] = monStatistic;
					}
				}
				else
				{
					this.monKillInfo.Add(Info.U_Index, new MonStatistic
					{
						bIsBoss = flag,
						MonIndex = Info.U_Index,
						KillCount = 1
					});
				}
				break;
			}
			case GAMEPLAY_KIND.HERO_NORMALSKILL_USE:
			case GAMEPLAY_KIND.HERO_SKILL_USE:
				break;
			case GAMEPLAY_KIND.MON_SKILL_USE:
				break;
			case GAMEPLAY_KIND.HERO_DAMAGE_TO_MON:
				switch (curStageInfoData.Stage_Type)
				{
				case STAGE_TYPE.Adventure:
				case STAGE_TYPE.StoryDungeon:
				case STAGE_TYPE.CollectingDungeon:
					// Finale starts on a target-kill stage when a hit on the clear target has
					// Atk_Value at least Tgt_HP. For example, 120 against 100 triggers it, while
					// 99 against 100 does not.
					if (stageClearType == STAGE_CLEAR_TYPE.TargetKill && Info.U_Index == curStageInfoData.Clear_Target_Index && Info.Atk_Value >= Info.Tgt_HP)
					{
						stageContrl.SetDungeonPlay(DUNGEON_PLAY.FINALE_STATUS, 0);
					}
					break;
				case STAGE_TYPE.GuildRace:
					// In guild races every hero hit adds its damage value to the score through the
					// controller.
					stageContrl.SetDungeonPlay(DUNGEON_PLAY.GUILDRACE_ADDSCORE, Info.Atk_Value);
					break;
				}
				break;
			case GAMEPLAY_KIND.HERO_DAMAGE_TO_CHAR:
			case GAMEPLAY_KIND.COOP_DAMAGE_TO_MON:
			case GAMEPLAY_KIND.COOP_DAMAGE_TO_CHAR:
			case GAMEPLAY_KIND.PVP_DAMAGE_TO_MON:
			case GAMEPLAY_KIND.PVP_DAMAGE_TO_CHAR:
				break;
			case GAMEPLAY_KIND.GUILD_RACE_TIMEOVER:
				switch (curStageInfoData.Stage_Type)
				{
				case STAGE_TYPE.GuildRace:
				{
					// On a guild-race timeout the local character is killed through its
					// CharacterObject; a missing character or component means nothing happens.
					GameObject mY_CHARACTER = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
					if (mY_CHARACTER != null)
					{
						CharacterObject component = mY_CHARACTER.GetComponent<CharacterObject>();
						if (component != null)
						{
							component.Hero_Death_By_GuildRaceTimeOver();
						}
					}
					break;
				}
				}
				break;
			}
			// Info is always non-null here because of the first check. Every event that got this
			// far is broadcast, including kinds that changed no state.
			if (Info != null)
			{
				this.AnnounceMsg_ToObject(Info);
			}
		}

		public int GetHeroKillCount()
		{
			return this.heroKillCount;
		}

		public int GetCoopKillCount()
		{
			return this.coopKillCount;
		}

		public int GetPvpKillCount()
		{
			return this.pvpKillCount;
		}

		public int GetTargetKillIndex()
		{
			return this.targetKillIndex;
		}

		/// <summary>
		/// Returns the live dictionary rather than a copy. Callers see later updates and any
		/// changes they make, and Release_StatisticMng empties it for them too.
		/// </summary>
		public Dictionary<int, MonStatistic> Get_MonKillInfo()
		{
			return this.monKillInfo;
		}

		/// <summary>
		/// A null object is ignored. There is no duplicate check, and the list is cleared only by
		/// Release_StatisticMng.
		/// </summary>
		public void Add_RecieveMsgObject(BaseObject baseObj)
		{
			if (baseObj == null)
			{
				return;
			}
			this.recieveMsgObjList.Add(baseObj);
		}

		/// <summary>
		/// Each listener's AI gets the event in registration order. Because the list is walked with
		/// foreach, a listener must not add or remove registrations during the callback; doing so
		/// makes the enumerator throw InvalidOperationException.
		/// </summary>
		public void AnnounceMsg_ToObject(PlayTraceInfo info)
		{
			if (this.recieveMsgObjList.Count > 0)
			{
				foreach (BaseObject current in this.recieveMsgObjList)
				{
					current.AI.RecieveMsgFromStatisticMng(info);
				}
			}
		}
	}
}
