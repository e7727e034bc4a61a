/*
 * Runs a one-on-one fight between the player's hero and a single loaded opponent, then reports how
 * it ended. Awake registers the controller with GameObjectManager only for the five arena-like
 * stage types. Init_Async takes the opponent from DataManager, or builds it from the dungeon enemy
 * tables for towers. It loads and registers the opponent with both AIs held, fills the UI, plays
 * the camera intro and then enables Update. Update releases the AIs once something else sets
 * START_FIGHT, and polls both HPs until one side falls. EndFight then sends at most one stop
 * packet, and its callback opens a result panel or quits the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	/// <summary>
	/// Arena counterpart of StageController, on the StageSceneLoader object: one-on-one stages
	/// (arena, weekday guild match-up, exam, ordeal and honor towers) against the opponent that
	/// DataManager.ArenaOpponentDataRaw holds. Init_Async brings the opponent in, the phase goes
	/// INTRO, GOTO_ARENA, START_FIGHT (BattleField, when the hero enters it), FIGHT, END_FIGHT and
	/// SHOW_RESULT, and the end of the fight sends the stage's stop packet.
	/// </summary>
	public class ArenaController : MonoBehaviour
	{
		#region View-only
		/// <summary>
		/// Set in Awake and never changed afterwards; while false the controller is not registered
		/// with GameObjectManager.
		/// </summary>
		public bool bActiveArena { get; private set; }
		#endregion

		#region local members
		/// <summary>
		/// Update does nothing until this is true. Init_Async sets it only as its last step, so any
		/// early yield break leaves the phases unattended.
		/// </summary>
		bool bArenaStatus = false;
		/// <summary>
		/// Update acts only on START_FIGHT and FIGHT. The other values are set here and read
		/// through GetArenaPhase.
		/// </summary>
		ARENA_PHASE arenaPhase = ARENA_PHASE.NONE;
		CharacterObject heroCharObject = null;
		CharacterObject opponentCharObject = null;
		/// <summary>
		/// Set by the first successful CheckStopPacketOverlap and never cleared, so each controller
		/// instance sends at most one stop packet.
		/// </summary>
		bool bStopPacketSent = false;
		#endregion

		void Awake()
		{
			// With no current stage info, bActiveArena stays false and the controller is not
			// registered.
			StageInfoData stageInfo = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			if (stageInfo != null)
			{
				switch (stageInfo.Stage_Type)
				{
				case STAGE_TYPE.Arena:
				case STAGE_TYPE.GuildMatchUpWeekdays:
				case STAGE_TYPE.ExamTower:
				case STAGE_TYPE.OrdealTower:
				case STAGE_TYPE.HonorTower:
					bActiveArena = true;
					break;
				}
			}
			// only an arena stage registers it: a hero's death elsewhere (a guild race's stop) takes the stage's own way
			if (bActiveArena)
			{
				MonoSingleton<GameObjectManager, DontDestroyable>.inst.SetArenaContrl(this);
			}
		}

		public bool GetArenaStatus()
		{
			return bArenaStatus;
		}

		public ARENA_PHASE GetArenaPhase()
		{
			return arenaPhase;
		}

		/// <summary>
		/// Used by others to drive the phase. Setting START_FIGHT is what makes Update release both
		/// AIs.
		/// </summary>
		public void SetArenaPhase(ARENA_PHASE phase_)
		{
			arenaPhase = phase_;
		}

		/// <summary>
		/// Runs after the hero and the battle fields exist: the opponent is loaded at the far end
		/// of the current battle field and the intro starts.
		/// </summary>
		public IEnumerator Init_Async()
		{
			// The phase is set before any yield, so it reads INTRO while loading and stays INTRO
			// if the set-up exits early.
			arenaPhase = ARENA_PHASE.INTRO;

			// The hero object must already exist here: GetComponent is called on it without a null
			// check.
			GameObject heroObject = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
			heroCharObject = heroObject.GetComponent<CharacterObject>();

			Packet.Data.ArenaOpponentData opponentData = MonoSingleton<DataManager, DontDestroyable>.inst.ArenaOpponentDataRaw;
			StageInfoData stageInfo = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			// For the three tower types, the opponent data stored in DataManager is replaced by
			// one built from the stage's table row.
			bool isTower = stageInfo.Stage_Type == STAGE_TYPE.ExamTower || stageInfo.Stage_Type == STAGE_TYPE.OrdealTower || stageInfo.Stage_Type == STAGE_TYPE.HonorTower;
			if (isTower)
			{
				opponentData = TowerOpponent(stageInfo.Stage_Index);
			}
			// Without an opponent or its summary, set-up stops here, leaving bArenaStatus false.
			if (opponentData == null || opponentData.ArenaOpponentSummaryData == null)
			{
				yield break;
			}
			Packet.Data.ArenaOpponentSummaryData summary = opponentData.ArenaOpponentSummaryData;

			// The opponent's totals come from the same visit computation the start panels show.
			Packet.PKTFriendVisitResult tempVisit = new Packet.PKTFriendVisitResult();
			// These fields make up a friend-visit result. SetupVisitData turns it into VisitData
			// of type ArenaOpponent, and ShowTowerResult later resets that type to None.
			tempVisit.CharacterTarget = summary.CharacterTarget;
			tempVisit.CharacterGrade = summary.CharacterGrade;
			tempVisit.CharacterLevel = summary.CharacterLevel;
			tempVisit.CostumeIndex = summary.CostumeIndex;
			tempVisit.SkillDeckData = opponentData.SkillDeckData;
			tempVisit.SkillStorageData = opponentData.SkillStorageData;
			tempVisit.ItemDeckData = opponentData.ItemDeckData;
			tempVisit.ItemStorageData = opponentData.ItemStorageData;
			tempVisit.CharacterTalentDataMap = opponentData.CharacterTalentDataMap;
			MonoSingleton<DataManager, DontDestroyable>.inst.SetupVisitData(eVisitType.ArenaOpponent, summary.AccountSN, summary.Nickname, tempVisit);
			cVisitData visitData = MonoSingleton<DataManager, DontDestroyable>.inst.VisitData;

			// The opponent spawns at the hero's position unless the current battle field has
			// waypoints. With three waypoints, it spawns at index 2, the last one.
			Vector3 startPos = heroObject.transform.position;
			StageController stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if (stageContrl != null && stageContrl.GetCurrentBattleField() != null)
			{
				List<GameObject> wayPoints = stageContrl.GetCurrentBattleField().GetWayPoint();
				if (wayPoints != null && wayPoints.Count > 0 && wayPoints[wayPoints.Count - 1] != null)
				{
					startPos = wayPoints[wayPoints.Count - 1].transform.position;
				}
			}

			GameObject opponentObject = null;
			// The loader coroutine is awaited, so opponentObject is either set by the callback or
			// still null when the next check runs.
			yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.CHARACTER_LOADER.Load((GameObject returnTempObject) =>
			{
				opponentObject = returnTempObject;
			}, summary.CostumeIndex, startPos, Quaternion.identity, false));

			if (opponentObject == null)
			{
				yield break;
			}
			opponentCharObject = opponentObject.GetComponent<CharacterObject>();
			if (opponentCharObject == null)
			{
				yield break;
			}

			// From here the opponent gets its kind, level, weapon, navigation and process state.
			// Its base stats come from the visit totals.
			WEAPON_TYPE weapon = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBaseWeapon(summary.CharacterTarget);
			opponentCharObject.InitShaderSetting(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type, false);
			opponentCharObject.OBJECTKEY.Init();
			opponentCharObject.OBJECTKIND = OBJECT_KIND.OTHER_PVP;
			opponentCharObject.Level = summary.CharacterLevel;
			opponentCharObject.ENABLE_DEATH = true;
			opponentCharObject.WEAPON.InitWeapon(opponentCharObject.OBJECTKIND, weapon);
			opponentCharObject.InitCharNavMeshAgent();
			opponentCharObject.PROCESS.Init();
			opponentCharObject.HealthPoint = visitData.TotalHealth;
			opponentCharObject.AttackPoint = visitData.TotalAttack;
			opponentCharObject.DefencePoint = visitData.TotalDefence;
			// the resilience scales the hits and heals the opponent takes, as for the friend helper
			opponentCharObject.Dmg_Resilience = MonoSingleton<DataManager, DontDestroyable>.inst.Dmg_Resilience;
			opponentCharObject.Heal_Dmg_Resilience = MonoSingleton<DataManager, DontDestroyable>.inst.Heal_Dmg_Resilience;
			// Tower stats replace the visit totals just assigned, so this call must come before HP
			// is derived below.
			if (isTower)
			{
				SetTowerStats(opponentCharObject, stageInfo.Stage_Index, opponentData);
			}
			// MAXHP and HP both start at the final HealthPoint; SetupUI shows them later, so it
			// must run after this.
			opponentCharObject.MAXHP = opponentCharObject.HP = opponentCharObject.HealthPoint;

			CharObjectInfo opponentInfo = new CharObjectInfo();
			// The key is read after OBJECTKEY.Init above, and the same key is used for
			// Add_OtherTeamInfo and Insert_CharacterObj.
			opponentInfo.KeyNum = opponentCharObject.OBJECTKEY.KEY;
			opponentInfo.CharObj = opponentCharObject;
			opponentInfo.NickName = summary.Nickname;
			opponentInfo.ObjKind = opponentCharObject.OBJECTKIND;
			opponentInfo.CharType = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetCharType(summary.CharacterTarget);
			opponentInfo.CharGrade = summary.CharacterGrade;
			opponentInfo.CharGender = eCharacterGender.Max;
			opponentInfo.BaseWeapon = weapon;
			opponentInfo.CostumeIndex = summary.CostumeIndex;
			opponentInfo.CharLv = summary.CharacterLevel;
			opponentInfo.TeamCode = 2;
			// Fills the opponent's active and passive skill arrays from its deck and storage
			// before the info is registered.
			SetSkillInfo(opponentInfo, opponentData);
			MonoSingleton<GameObjectManager, DontDestroyable>.inst.Add_OtherTeamInfo(opponentInfo.KeyNum, opponentInfo);

			// The opponent's slots are initialised and awaited before the character object is
			// inserted and its AI set up.
			yield return StartCoroutine(opponentCharObject.SLOT.Init_Async(opponentCharObject.OBJECTKIND));
			MonoSingleton<GameObjectManager, DontDestroyable>.inst.Insert_CharacterObj(opponentInfo.KeyNum, opponentCharObject);

			// The AI and its skill slot info are created here, then both sides are stopped until
			// Update sees START_FIGHT.
			opponentCharObject.SetObjectAI();
			opponentCharObject.Set_AI_SkillSlotInfo();
			opponentCharObject.AI.SetAIStop(true);
			if (heroCharObject != null)
			{
				heroCharObject.AI.SetAIStop(true);
			}

			SetupUI(summary);

			// With no CameraMove on the main camera's root, the intro is skipped and the phase
			// goes straight to GOTO_ARENA.
			CameraMove cameraMove = Camera.main.transform.root.gameObject.GetComponent<CameraMove>();
			if (cameraMove != null)
			{
				cameraMove.SetEnemy(opponentObject.transform);
				// the intro plays out first: the fight starts only once the hero goes to the arena after it
				yield return cameraMove.StartArenaEvent();
			}

			bArenaStatus = true;
			arenaPhase = ARENA_PHASE.GOTO_ARENA;
		}

		/// <summary>
		/// A tower's opponent is its stage's row of the dungeon enemy table: its skills stand in
		/// storage slots in the row's order, equipped in that order.
		/// </summary>
		Packet.Data.ArenaOpponentData TowerOpponent(int stageIndex_)
		{
			// Returns null if either table row for the stage is missing, and Init_Async then
			// stops.
			Dungeon_EnemyInfoData enemy = MonoSingleton<TableManager, DontDestroyable>.inst.Get_Dungeon_EnemyData(stageIndex_);
			Txt_Dungeon_EnemyInfoData txtEnemy = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_Dungeon_EnemyData(stageIndex_);
			if (enemy == null || txtEnemy == null)
			{
				return null;
			}
			Packet.Data.ArenaOpponentData data = new Packet.Data.ArenaOpponentData();
			// The table's Character value is shifted down by one to get the target; a value of 1
			// becomes target 0.
			data.ArenaOpponentSummaryData.CharacterTarget = (Packet.DataType.eCharacterTarget)(enemy.Character - 1);
			data.ArenaOpponentSummaryData.CharacterLevel = txtEnemy.Character_Level;
			data.ArenaOpponentSummaryData.Nickname = txtEnemy.Character_Name;
			data.ArenaOpponentSummaryData.CostumeIndex = enemy.Default_Costume;
			// Active skills take storage ids from 0 and passives continue after them. With 3
			// actives and 2 passives, the passives get storage ids 3 and 4 but deck slots "0" and
			// "1".
			AddTowerSkills(data, enemy.arrActiveSkill, data.SkillDeckData.ActiveSkillSlotData, 0);
			AddTowerSkills(data, enemy.arrPassiveSkill, data.SkillDeckData.PassiveSkillSlotData, enemy.arrActiveSkill.Length);
			return data;
		}

		/// <summary>
		/// Runs up to the shorter of the skill array and the deck's slot count. It relies on the
		/// deck's slot keys being "0" to Count-1. An entry at or below SKILL_EMPTY_INDEX is skipped
		/// but still uses up its index, so later skills keep their row positions. Each added skill
		/// has level 1.
		/// </summary>
		void AddTowerSkills(Packet.Data.ArenaOpponentData data_, int[] skills_, Packet.Data.SkillDeckSlotData deck_, int firstSlotId_)
		{
			for (int i = 0; i < skills_.Length && i < deck_.Slot.Count; i++)
			{
				if (skills_[i] <= Const.SKILL_EMPTY_INDEX)
				{
					continue;
				}
				Packet.Data.SkillData skill = new Packet.Data.SkillData();
				skill.SkillIndex = skills_[i];
				skill.Level = 1;
				data_.SkillStorageData.Slot[(firstSlotId_ + i).ToString()] = skill;
				deck_.Slot[i.ToString()].StorageSlotId = firstSlotId_ + i;
				deck_.Slot[i.ToString()].IsEnabled = true;
			}
		}

		/// <summary>
		/// A tower's opponent has the row's health, attack and defence with what its skills and
		/// costume add, as the tower screen shows them, and the row's resilience.
		/// </summary>
		void SetTowerStats(CharacterObject opponent_, int stageIndex_, Packet.Data.ArenaOpponentData opponentData_)
		{
			// Runs only after TowerOpponent returned data, so the row exists here. A missing
			// costume row adds 0 to each stat.
			Dungeon_EnemyInfoData enemy = MonoSingleton<TableManager, DontDestroyable>.inst.Get_Dungeon_EnemyData(stageIndex_);
			CostumeInfoData costume = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(enemy.Default_Costume);
			// The indices are 0 health, 1 attack and 2 defence. They sum over every stored skill,
			// and any skill without table info adds nothing.
			float[] skillStat = new float[3];
			foreach (Packet.Data.SkillData skill in opponentData_.SkillStorageData.Slot.Values)
			{
				cSkillData skillData = new cSkillData();
				skillData.Init();
				skillData.Setup(MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(skill.SkillIndex, 0));
				if (skillData.SkillInfoData != null)
				{
					skillStat[0] += skillData.CalcHealth;
					skillStat[1] += skillData.CalcAttack;
					skillStat[2] += skillData.CalcDefence;
				}
			}
			DataManager data = MonoSingleton<DataManager, DontDestroyable>.inst;
			// Each total combines the row's base value, the skill sum and the costume value, with
			// the other three inputs at 0.
			opponent_.HealthPoint = data.CalcTotalStat(enemy.HealthPoint, skillStat[0], 0f, 0f, costume != null ? (float)costume.HealthPoint : 0f, 0f);
			opponent_.AttackPoint = data.CalcTotalStat(enemy.AttackPoint, skillStat[1], 0f, 0f, costume != null ? (float)costume.AttackPoint : 0f, 0f);
			opponent_.DefencePoint = data.CalcTotalStat(enemy.DefencePoint, skillStat[2], 0f, 0f, costume != null ? (float)costume.DefencePoint : 0f, 0f);
			// Replaces the DataManager resilience values set in Init_Async.
			opponent_.Dmg_Resilience = enemy.Dmg_Resilience;
			opponent_.Heal_Dmg_Resilience = enemy.Heal_Resilience;
		}

		/// <summary>
		/// Deck slots are counted in deck order, disabled or empty ones included, as for the
		/// friend helper in StageSceneLoader.
		/// </summary>
		void SetSkillInfo(CharObjectInfo info_, Packet.Data.ArenaOpponentData opponentData_)
		{
			Packet.Data.SkillDeckData deck = opponentData_.SkillDeckData;
			Packet.Data.SkillStorageData storage = opponentData_.SkillStorageData;
			if (deck == null || storage == null)
			{
				return;
			}

			// The index advances for every deck entry in enumeration order. If slot 1 is disabled,
			// SkillIndex[1] keeps its default and the next enabled skill goes to [2]. The loop
			// stops once the info arrays are full.
			int slotIndex = 0;
			if (deck.ActiveSkillSlotData != null && deck.ActiveSkillSlotData.Slot != null)
			{
				foreach (KeyValuePair<string, Packet.Data.DeckSlotData> slot in deck.ActiveSkillSlotData.Slot)
				{
					if (slotIndex >= info_.SkillIndex.Length)
						break;
					// A skill is copied only if its slot is enabled, its storage id is not
					// negative and storage holds that id.
					if (slot.Value.IsEnabled && slot.Value.StorageSlotId >= 0 && storage.Slot.ContainsKey(slot.Value.StorageSlotId.ToString()))
					{
						Packet.Data.SkillData skill = storage.Slot[slot.Value.StorageSlotId.ToString()];
						info_.SkillIndex[slotIndex] = skill.SkillIndex;
						info_.SkillReinforce[slotIndex] = skill.ReinforcementLevel;
						info_.SkillIndexLV[slotIndex] = skill.Level;
					}
					++slotIndex;
				}
			}

			// Passives are counted from 0 again into their own arrays.
			slotIndex = 0;
			if (deck.PassiveSkillSlotData != null && deck.PassiveSkillSlotData.Slot != null)
			{
				foreach (KeyValuePair<string, Packet.Data.DeckSlotData> slot in deck.PassiveSkillSlotData.Slot)
				{
					if (slotIndex >= info_.PassiveIndex.Length)
						break;
					if (slot.Value.IsEnabled && slot.Value.StorageSlotId >= 0 && storage.Slot.ContainsKey(slot.Value.StorageSlotId.ToString()))
					{
						Packet.Data.SkillData skill = storage.Slot[slot.Value.StorageSlotId.ToString()];
						info_.PassiveIndex[slotIndex] = skill.SkillIndex;
						info_.PassiveReinforce[slotIndex] = skill.ReinforcementLevel;
						info_.PassiveIndexLV[slotIndex] = skill.Level;
					}
					++slotIndex;
				}
			}
		}

		/// <summary>
		/// Does nothing without a battle canvas. The begin panel hides guild info, and shows points
		/// and rank only for the Arena stage type.
		/// </summary>
		void SetupUI(Packet.Data.ArenaOpponentSummaryData summary_)
		{
			UICanvas_Battle canvasBattle = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle;
			if (canvasBattle == null)
			{
				return;
			}
			DataManager data = MonoSingleton<DataManager, DontDestroyable>.inst;
			bool isArena = data.CurStageInfoData.Stage_Type == STAGE_TYPE.Arena;

			if (canvasBattle.IsExistPanel(eUIPanelType.ArenaBegin))
			{
				UIPanel_ArenaBegin begin = canvasBattle.PanelArenaBegin;
				begin.SetHeroName(data.NickName);
				begin.SetHeroLevel(data.CharacterLevel);
				begin.SetEnemyName(summary_.Nickname);
				begin.SetEnemyLevel(summary_.CharacterLevel);
				begin.SetActivePoint(isArena);
				begin.SetActiveRankIcon(isArena);
				begin.SetActiveGuildInfo(false);
				if (isArena)
				{
					// The hero's score is shown only if the arena info result was loaded; the
					// opponent's score is always set for Arena.
					if (data.PktArenaMyInfoLoadResult != null)
					{
						begin.SetHeroArenaPoint(data.PktArenaMyInfoLoadResult.Score);
					}
					begin.SetEnemyArenaPoint(summary_.Score);
				}
			}

			if (canvasBattle.IsExistPanel_ArenaHUD)
			{
				canvasBattle.PanelArenaHUD.SetCharIcon(eTargetType.Player, data.CostumeIndex);
				canvasBattle.PanelArenaHUD.SetCharInfo(eTargetType.Player, data.NickName, data.CharacterLevel);
				canvasBattle.PanelArenaHUD.SetCharIcon(eTargetType.Opponent, summary_.CostumeIndex);
				canvasBattle.PanelArenaHUD.SetCharGrade(eTargetType.Opponent, summary_.CharacterGrade);
				canvasBattle.PanelArenaHUD.SetCharInfo(eTargetType.Opponent, summary_.Nickname, summary_.CharacterLevel);
				// Reads opponentCharObject's HP, so it needs the opponent set up in Init_Async.
				canvasBattle.PanelArenaHUD.SetCharHP(eTargetType.Opponent, opponentCharObject.HP, opponentCharObject.MAXHP);
			}
		}

		void Update()
		{
			if (bArenaStatus == false)
			{
				return;
			}

			switch (arenaPhase)
			{
			// Handled for one frame only: both AIs are released, then the phase moves on to FIGHT.
			case ARENA_PHASE.START_FIGHT:
				{
					// Both AIs are let go together, and the HUD comes up with the fight.
					if (heroCharObject != null)
					{
						heroCharObject.AI.SetAIStop(false);
						// Both statuses are the int 4. The hero's comes from AI_STATUS, the
						// opponent's from eCharAI for its pvp AI.
						heroCharObject.AI.SetActiveAIStatus((int)AI_STATUS.SEARCH_N_SKILL_ATTACK);
						// the hero's auto battle and auto skill, as the stage type sets them: an arena skips the game
						// start that sets them in other stages
						heroCharObject.AI.SetCombatAutoFlag_ForPlay();
					}
					opponentCharObject.AI.SetAIStop(false);
					opponentCharObject.AI.SetActiveAIStatus((int)eCharAI.SEARCH);

					UICanvas_Battle canvasBattle = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle;
					if (canvasBattle != null && canvasBattle.IsExistPanel_ArenaHUD)
					{
						canvasBattle.PanelArenaHUD.PanelActive(true);
						// Advanced time is switched off here and back on in EndFight, and
						// GetClearTime reads it for the stop packet.
						canvasBattle.SetAdvancedTime(false);
					}
					arenaPhase = ARENA_PHASE.FIGHT;
				}
				break;

			case ARENA_PHASE.FIGHT:
				{
					// A missing hero counts as dead. It is a win only if the opponent fell and the
					// hero did not, so if both reach 0 HP in the same frame the player loses.
					bool heroDead = heroCharObject == null || heroCharObject.aspBase.HP <= 0;
					bool opponentDead = opponentCharObject.aspBase.HP <= 0;
					if (heroDead || opponentDead)
					{
						// The phase is set before EndFight, so later frames skip the HP check.
						arenaPhase = ARENA_PHASE.END_FIGHT;
						EndFight(opponentDead && !heroDead);
					}
				}
				break;
			}
		}

		/// <summary>
		/// Stops both sides and reports the result with the content's stop packet; the honor tower,
		/// which has none, quits the stage.
		/// </summary>
		void EndFight(bool isWin_)
		{
			if (heroCharObject != null)
			{
				heroCharObject.AI.SetAIStop(true);
			}
			opponentCharObject.AI.SetAIStop(true);

			UICanvas_Battle canvasBattle = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle;
			canvasBattle.SetAdvancedTime(true);
			canvasBattle.IsEndBattle = true;

			DataManager data = MonoSingleton<DataManager, DontDestroyable>.inst;
			data.CurStageStopType = isWin_ ? Packet.Define.eStageStopType.Succeed : Packet.Define.eStageStopType.Failure;
			if (isWin_ == false)
			{
				// a lost tower run leaves the stage as the stage fail screen's cancel does
				data.CurStageQuit = eStageQuit.Quit;
			}

			// Other stage types send nothing. HonorTower quits directly without using
			// CheckStopPacketOverlap, so bStopPacketSent stays false.
			switch (data.CurStageInfoData.Stage_Type)
			{
			case STAGE_TYPE.Arena:
				SendPkt_ArenaStop(isWin_);
				break;
			case STAGE_TYPE.GuildMatchUpWeekdays:
				SendPkt_GuildMatchUpStop();
				break;
			case STAGE_TYPE.ExamTower:
				SendPkt_ExamTowerStop();
				break;
			case STAGE_TYPE.OrdealTower:
				SendPkt_OrdealTowerStop();
				break;
			case STAGE_TYPE.HonorTower:
				canvasBattle.ProcessStageQuit();
				break;
			}
		}

		/// <summary>
		/// A second stop for the same fight (a pause quit after the end) is not sent.
		/// </summary>
		bool CheckStopPacketOverlap()
		{
			if (bStopPacketSent)
			{
				return false;
			}
			bStopPacketSent = true;
			arenaPhase = ARENA_PHASE.END_FIGHT;
			return true;
		}

		int GetClearTime()
		{
			// The int cast drops any fraction of the advanced time.
			return (int)MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.GetAdvancedTime();
		}

		#region Packet
		/// <summary>
		/// Public, so it can be called outside EndFight; the overlap check makes every call after
		/// the first do nothing.
		/// </summary>
		public void SendPkt_ArenaStop(bool isWin_)
		{
			if (CheckStopPacketOverlap() == false)
			{
				return;
			}

			Packet.PKTArenaStop packet = new Packet.PKTArenaStop();
			packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.StageStopType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
			packet.StageClearTime = GetClearTime();

			// The callback captures isWin_, so the result panel uses the outcome known when the
			// packet was sent.
			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con => RecvPkt_ArenaStop(con, isWin_));
		}

		void RecvPkt_ArenaStop(Packet.Base.IPacket pkt_, bool isWin_)
		{
			Packet.PKTArenaStopResult recv = pkt_ as Packet.PKTArenaStopResult;
			// A reply of another type is ignored, with no result shown.
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
			case Packet.PKTArenaStopResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
				// The panel shows the score before the fight and the score gained.
				ShowResult(isWin_, recv.BeforeScore, recv.AcquiredScore);
				break;
			default:
				ShowStopFailed(pkt_, recv.ResultCode);
				break;
			}
		}

		public void SendPkt_GuildMatchUpStop()
		{
			if (CheckStopPacketOverlap() == false)
			{
				return;
			}

			Packet.PKTGuildMatchUpStop packet = new Packet.PKTGuildMatchUpStop();
			packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.StageStopType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
			packet.StageClearTime = GetClearTime();

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con => RecvPkt_GuildMatchUpStop(con));
		}

		void RecvPkt_GuildMatchUpStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTGuildMatchUpStopResult recv = pkt_ as Packet.PKTGuildMatchUpStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
			case Packet.PKTGuildMatchUpStopResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
				// Unlike the arena stop, the outcome here is read back from CurStageStopType when
				// the reply arrives, not captured at send time.
				ShowResult(MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType == Packet.Define.eStageStopType.Succeed,
					recv.BeforeHonorPoint, recv.AcquiredHonorPoint);
				break;
			default:
				ShowStopFailed(pkt_, recv.ResultCode);
				break;
			}
		}

		public void SendPkt_ExamTowerStop()
		{
			if (CheckStopPacketOverlap() == false)
			{
				return;
			}

			Packet.PKTExamTowerStop packet = new Packet.PKTExamTowerStop();
			packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.StageStopType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
			packet.StageClearTime = GetClearTime();
			// The market type is fixed for both tower stops.
			packet.MarketType = Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con => RecvPkt_ExamTowerStop(con));
		}

		void RecvPkt_ExamTowerStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTExamTowerStopResult recv = pkt_ as Packet.PKTExamTowerStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
			case Packet.PKTExamTowerStopResult.eResultCode.SUCCEED:
				// The exam tower goes straight to the tower result without applying mission data;
				// the ordeal tower applies it first.
				ShowTowerResult(eStageStopPacket.ExamTower, pkt_);
				break;
			default:
				ShowStopFailed(pkt_, recv.ResultCode);
				break;
			}
		}

		public void SendPkt_OrdealTowerStop()
		{
			if (CheckStopPacketOverlap() == false)
			{
				return;
			}

			Packet.PKTOrdealTowerStop packet = new Packet.PKTOrdealTowerStop();
			packet.AccountSN = MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			packet.StageStopType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
			packet.StageClearTime = GetClearTime();
			packet.MarketType = Packet.DataType.eMarketType.GoogleStore;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, con => RecvPkt_OrdealTowerStop(con));
		}

		void RecvPkt_OrdealTowerStop(Packet.Base.IPacket pkt_)
		{
			Packet.PKTOrdealTowerStopResult recv = pkt_ as Packet.PKTOrdealTowerStopResult;
			if (recv == null)
			{
				return;
			}

			switch (recv.ResultCode)
			{
			case Packet.PKTOrdealTowerStopResult.eResultCode.SUCCEED:
				MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(recv.MissionDataList);
				ShowTowerResult(eStageStopPacket.OrdealTower, pkt_);
				break;
			default:
				ShowStopFailed(pkt_, recv.ResultCode);
				break;
			}
		}
		#endregion

		/// <summary>
		/// A stop other than Succeed or Failure (a quit from the pause popup) leaves the battle with
		/// the character as it was before, like StageController's stops.
		/// </summary>
		void ShowResult(bool isWin_, int beforeScore_, int acquiredScore_)
		{
			// SHOW_RESULT is set even when this quits instead of opening a panel. Succeed opens
			// the win panel and Failure the lose panel; any other stop type quits.
			arenaPhase = ARENA_PHASE.SHOW_RESULT;
			UICanvas_Battle canvasBattle = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle;
			Packet.Define.eStageStopType stopType = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType;
			if (stopType != Packet.Define.eStageStopType.Succeed && stopType != Packet.Define.eStageStopType.Failure)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
				canvasBattle.ProcessStageQuit();
				return;
			}
			canvasBattle.OpenPanelEx(isWin_ ? eUIPanelType.ArenaResultWin : eUIPanelType.ArenaResultLose, beforeScore_, acquiredScore_);
		}

		void ShowTowerResult(eStageStopPacket stopPacket_, Packet.Base.IPacket pkt_)
		{
			// Unlike ShowResult, a Failure here also quits the stage; only Succeed opens the clear
			// panel.
			arenaPhase = ARENA_PHASE.SHOW_RESULT;
			// The opponent was set up as a visit for the fight: the screens after the result show the player's own data.
			MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType = eVisitType.None;
			UICanvas_Battle canvasBattle = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle;
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType != Packet.Define.eStageStopType.Succeed)
			{
				MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
				canvasBattle.ProcessStageQuit();
				return;
			}
			// The clear panel gets both the stop packet kind and the raw result packet.
			canvasBattle.OpenPanelEx(eUIPanelType.StageResultClear, new object[] { stopPacket_, pkt_ });
		}

		void ShowStopFailed<T>(Packet.Base.IPacket pkt_, T resultCode_)
		{
			// Restores the previous character data and shows the failure code. The button returns
			// to the lobby's main panel.
			MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowOneButtonPopup(pkt_, resultCode_, null, null, () =>
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
				MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene(eSceneType.Lobby);
			});
			// Cleared as soon as the popup is shown, before its button is pressed, so anything
			// reading the stage info meanwhile sees null.
			MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
		}
	}
}
