/*
 * Runs one spawn point through a series of spawn steps, each a list of SpawnInfo candidates added
 * with AddSpawnStep after Awake creates the list. Each Spwan call waits SPAWN_DELAY seconds and
 * then runs the spawn coroutine for the step at currentSpawnStep. That coroutine waits until the
 * stage allows spawning and picks a reserved entry. It then either loads and configures a pooled
 * monster through MONSTER_LOADER or finishes setting up a preloaded one, reports the outcome to
 * the play-trace manager and hands the monster to STAGE_CONTROLLER. Boss summons and preloading
 * use separate MonsterLoad variants that share the same table lookups and pooled loader, and
 * Check_SpawnEnd reports completion once EndSpawn has run and the steps are used up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.AI;
using DORTATIA;

namespace DORTATIA
{
    /// <summary>
    /// The properties below are assigned from outside and read by the spawn coroutines at run time,
    /// so they need values before Spwan is called.
    /// </summary>
    public class Spawn : MonoBehaviour
    {
		/// <summary>
		/// Set by EndSpawn and by the exhausted-step branch of spawn. Check_SpawnEnd needs it true
		/// together with currentSpawnStep having reached the step count.
		/// </summary>
		[SerializeField]
		public bool IsSpawnEnd;

		/// <summary>
		/// Receives StartSpawn before each step's monster loads and AddSpawnObject after it
		/// succeeds. The boss checks instead read the stage controller from GameObjectManager.
		/// </summary>
		public StageController STAGE_CONTROLLER
		{
			get; set;	}

		/// <summary>
		/// Copied onto every monster configured here and sent as the third index of each spawn
		/// trace record.
		/// </summary>
		public int SPAWN_GROUP_ID
		{
			get; set;
		}

		/// <summary>
		/// Copied onto configured monsters and sent as the fourth index of each spawn trace record.
		/// </summary>
		public int SPAWN_ID
		{
			get; set;
		}

		/// <summary>
		/// Pool loader whose Load and Load_preLoadPool coroutines report a
		/// GameObjectMonsterPoolData through a callback. A null result makes the MonsterLoad
		/// variants stop without invoking their own callback.
		/// </summary>
		public MonsterLoader	MONSTER_LOADER
		{
			get; set;
		}

		/// <summary>
		/// Its BATTLE_FIELD_INFO.BattleField_Index identifies the battlefield in StartSpawn and in
		/// trace records, and the object itself is stored on each configured monster.
		/// </summary>
		public BattleField 	BATTLE_FILED
		{
			get; set;
		}

		/// <summary>
		/// Seconds that _spawnCoroutineAsync waits before running each step.
		/// </summary>
		public float SPAWN_DELAY
		{
			get; set;
		}

		//===>스텝 시스템 도입을 위해 수정 (새로운 몬스터 리스트 생성 대신 기존 리스트 활용)
		private int currentSpawnStep = 0;
		/// <summary>
		/// _spawnStep[n] holds the candidates for step n. currentSpawnStep is the index of the next
		/// step that spawn will use.
		/// </summary>
		public List<List<SpawnInfo>> _spawnStep;

		//Monster Spawn, Monster Death FX
		private string MonsterSpawnFXname = "Monster_Spawn_01";
		private string MonsterDeathFXname = "Monster_Death_01";
		private GameObject returnTempObject = null;
		private GameObject returnMonObject = null;
		private bool returnBool = false;

		// Use this for initialization
		void Awake()
		{
			// Created here so that AddSpawnStep and the spawn coroutines have a list to work on.
			_spawnStep = new List<List<SpawnInfo>>();
		}

		// Use this for initialization
		void Start()
		{
		}

		/// <summary>
		/// 해당 스텝에서 몬스터 스폰되지 않았고, 조건에 맞는 몬스터 중 제일 첫번째에 있는 몬스터 리턴
		/// </summary>
		public SpawnInfo GetFirstSpawnMonsterIndex()
		{
			// Reads step 0 whatever the value of currentSpawnStep, so indexing throws if no step
			// has been added yet. The scan returns the earliest non-null entry with bReserveSpawn
			// set; an empty step, or a step with no such entry, gives null.
			var _list = _spawnStep[0];
			if (_list.Count > 0)
			{
				for (int i = 0; i < _list.Count; ++i)
				{
					if (_list[i] != null && _list[i].bReserveSpawn)
					{
						return _list[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// 스폰 리스트 추가
		/// </summary>
		public void AddSpawnStep(List<SpawnInfo> inputMonsterIndex)
		{
			// Adds the caller's list by reference, so later changes the caller makes to that list
			// show up in the step. Steps run in the order they are added.
			_spawnStep.Add(inputMonsterIndex);
		}

		public void Spwan()
		{
			// Started by name, so it can also be stopped by name with StopCoroutine. Each call
			// handles at most one step, so the next step needs another call.
			StartCoroutine("_spawnCoroutineAsync");
		}

		public void SpawnBossSummon(int monsterindex, Vector3 pos, Quaternion rot)
		{
			// Loads the monster at pos through the position overload of MonsterLoad. The result is
			// not registered with STAGE_CONTROLLER or reported as a trace here.
			StartCoroutine(spawnBossSummmon(monsterindex, pos, rot));
		}

		public void EndSpawn()
		{
			// Only sets the flag. Check_SpawnEnd also needs currentSpawnStep to be at or past the
			// step count.
			IsSpawnEnd = true;
		}

		private bool IsEnable_Spawn()
		{
			// A missing stage controller counts as allowed. Spawning is blocked only by an
			// existing controller whose ENABLE_SPAWN is false.
			StageController mStageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if (mStageController != null && mStageController.ENABLE_SPAWN == false)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// Spawns the monster for the step at currentSpawnStep and reports through returnBool: true
        /// after a handled step, false when the load failed or no step remains. The success path
        /// and the exhausted path advance currentSpawnStep. The yield break exits in the preloaded
        /// branch return without invoking returnBool or advancing the step.
        /// </summary>
        IEnumerator spawn(System.Action<bool> returnBool)
        {
			//스테이지가 전투가능한지 여부 체크
			while (!IsEnable_Spawn())
			{
				// Polls once per frame until IsEnable_Spawn allows spawning, so a step can wait
				// here for any length of time.
				yield return null;
			}

			// Fetched after the wait, so it is the controller that is current when spawning
			// actually begins.
			StageController _stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();

			if (currentSpawnStep < _spawnStep.Count)
			{
				List<SpawnInfo> _currentMonsters = _spawnStep[currentSpawnStep];
				// An empty step skips spawning but still reports true and advances the step.
				if (_currentMonsters.Count > 0)
				{
					int MonsterIndex = 0;
					string GroupType = string.Empty;
					GameObject Pre_Load_Monster = null;

					if (_currentMonsters.Count > 0)
					{
						// Each matching entry overwrites the three locals, so the last non-null
						// entry with bReserveSpawn wins. With no match, MonsterIndex stays 0,
						// GroupType stays empty and Pre_Load_Monster stays null, so index 0 is
						// sent to MonsterLoad.
						for (int i = 0; i < _currentMonsters.Count; ++i)
						{
							if (_currentMonsters[i] != null && _currentMonsters[i].bReserveSpawn)
							{
								MonsterIndex = _currentMonsters[i].MonsterIndex;
								GroupType = _currentMonsters[i].Group_Type;
								Pre_Load_Monster = _currentMonsters[i].preLoad_monster;
							}
						}
					}

					bool bIsBoss = false;
					GameObject Monster = null;
					// Announced before loading starts, so the controller hears of the spawn even
					// when loading then fails.
					STAGE_CONTROLLER.StartSpawn(this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, SPAWN_GROUP_ID, SPAWN_ID, MonsterIndex);
					//BOSS, MIDBOSS
					if (Pre_Load_Monster == null)
					{
						// With no preloaded object, MonsterLoad fetches, configures and activates
						// the monster and hands it back through the callback. If MonsterLoad stops
						// early the callback never runs and Monster stays null.
						yield return StartCoroutine(MonsterLoad((returnTempObject) => { Monster = returnTempObject; }, MonsterIndex, GroupType));
					}
					else
					{
						//미리 생성한 Boss, MidBoss
						Monster = Pre_Load_Monster;
						// Pre_Load_Monster was non-null when this branch was chosen, but Unity's
						// overloaded == also reports a destroyed object as null.
						if (Monster == null)
						{
							Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND.MON_SPAWN_FAIL, this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, MonsterIndex, SPAWN_GROUP_ID, SPAWN_ID, bIsBoss);
							yield break;
						}

						// Activated before configuration here. MonsterLoad does the reverse: it
						// configures first and activates after the spawn effect.
						Monster.SetActive(true);
						MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(MonsterIndex);
						if (monsterinfo == null)
						{
							// Failure traces sent from this branch always carry false for the boss
							// flag, because bIsBoss has not been set yet.
							Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND.MON_SPAWN_FAIL, this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, MonsterIndex, SPAWN_GROUP_ID, SPAWN_ID, bIsBoss);
							yield break;
						}

						MonsterObject monsterController = Monster.GetComponent<MonsterObject>();
						if (monsterController == null)
						{
							Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND.MON_SPAWN_FAIL, this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, MonsterIndex, SPAWN_GROUP_ID, SPAWN_ID, bIsBoss);
							yield break;
						}

						//보스,미드보스 종류 설정, 일반몬스터는 loader에서 설정
						if (GroupType.Equals("Boss"))
							monsterController.OBJECTKIND = OBJECT_KIND.MON_BOSS;
						else
							monsterController.OBJECTKIND = OBJECT_KIND.MON_ISOLATE;

						monsterController.SPAWN_GROUP_ID = SPAWN_GROUP_ID;
						monsterController.SPAWN_ID = SPAWN_ID;
						monsterController.BATTLE_FIELD = BATTLE_FILED;

						// HP and MAXHP both start from the table's HealthPoint, replacing any HP
						// left on the object from earlier use.
						monsterController.HP = monsterinfo.HealthPoint;
						monsterController.MAXHP = monsterinfo.HealthPoint;

						//인식사운드
						monsterController.reactionSound = ScriptableObject.CreateInstance<GameActionSound>();
						monsterController.reactionSound.soundName = monsterinfo.Reaction_Sound;

						//스킬정보 테이블 참조 가능하도록 전달
						MonsterSkillInfo skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_INFO;
						MonsterSkillDirectionInfo skillDirection = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_DIRECTION_INFO;

						monsterController.MONSTER_INDEX = monsterinfo.Monster_Index;
						monsterController.MONSTER_INFO = monsterinfo;
						monsterController.MONSTER_SKILLINFO = skillinfo;
						monsterController.MONSTER_SKILLDIRECTIONINFO = skillDirection;

						//=======================================================
						//INIT 전, 동적으로 SKILL 슬롯 셋팅 해줌
						int nSkillIndex = 0;
						MON_SKILL_SLOT MonSkillSlot = MON_SKILL_SLOT.NONE;

						//Normal Attack
						for (int ii = 0; ii < 2; ++ii)
						{
							switch (ii)
							{
								case 0:
									nSkillIndex = monsterinfo.Normal_Attack_01;
									MonSkillSlot = MON_SKILL_SLOT.NORMAL_0;
									break;
								case 1:
									nSkillIndex = monsterinfo.Normal_Attack_02;
									MonSkillSlot = MON_SKILL_SLOT.NORMAL_1;
									break;
							}

							monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot(MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
						}

						//Active Skill
						for (int ii = 0; ii < 7; ++ii)
						{
							switch (ii)
							{
								case 0:
									nSkillIndex = monsterinfo.Active01_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_0;
									break;
								case 1:
									nSkillIndex = monsterinfo.Active02_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_1;
									break;
								case 2:
									nSkillIndex = monsterinfo.Active03_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_2;
									break;
								case 3:
									nSkillIndex = monsterinfo.Active04_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_3;
									break;
								case 4:
									nSkillIndex = monsterinfo.Active05_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_4;
									break;
								case 5:
									nSkillIndex = monsterinfo.Active06_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_5;
									break;
								case 6:
									nSkillIndex = monsterinfo.Active07_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.SLOT_6;
									break;
							}

							monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot(MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
						}

						//Passive Skill
						for (int ii = 0; ii < 3; ++ii)
						{
							switch (ii)
							{
								case 0:
									nSkillIndex = monsterinfo.Passive01_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.PSV_0;
									break;
								case 1:
									nSkillIndex = monsterinfo.Passive02_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.PSV_1;
									break;
								case 2:
									nSkillIndex = monsterinfo.Passive03_SkillIndex;
									MonSkillSlot = MON_SKILL_SLOT.PSV_2;
									break;
							}

							monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot(MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
						}

						monsterController.MONSTER_SKILL_SLOT.Set_MonsterSkillSlot_Init(true);

						// Started without waiting, so the spawn effect plays while this coroutine
						// carries on. MonsterLoad instead waits for the effect before activating
						// the monster.
						StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((GameObject returnMonObject) => { returnMonObject = returnMonObject; }, MonsterSpawnFXname, Monster.transform.position, Monster.transform.rotation));

						// This is the same component as monsterController, fetched again. The
						// block below does the remaining runtime setup.
						MonsterObject MonObj = Monster.GetComponent<MonsterObject>();
						if (MonObj != null)
						{
							MonObj.OBJECTKEY.Init();

							MonObj.InitMonsterNavMeshAgent(monsterinfo.Move_Speed);

							// The table's ATK_Speed is scaled by 0.001, so a value of 1500 becomes
							// 1.5.
							MonObj.ATTACK_SPEED = monsterinfo.ATK_Speed * 0.001f;
							//=========================================================================
							//Ready Skill Reset
							MonObj.SKILL_USED_TIME = 0.0f;
							MonObj.PROCESS.Init();

							MonObj.Monster.monsterMoveType = monsterinfo.Move_Type;

							//=========================================================================
							//미드보스, 보스 등을 위해, 오브젝트가 AI 생성되기 전에 KIND 타입을 관리해야 함
							MonObj.SetObjectAI();

							//보스, 미드보스 배경화면 변경
							if (GroupType.Equals("Boss"))
							{
								//보스, 미드보스 배경화면 변경
								if (_stageContrl != null)
								{
									GameObject bossObj = _stageContrl.GetBossObject();
									// Make_BossMonster_Scale turns the object's x scale and the
									// table's FX_Scale into the boss height that is passed to
									// SetBossHeight.
									float bossScale = Make_BossMonster_Scale(Monster.transform.localScale, monsterinfo.FX_Scale);
									// Every Boss-group monster sets the boss name panel, even when
									// it is not the stage's clear target.
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageBoss.SetupBossName(MonsterIndex);
									// Only the clear target of a TargetKill stage becomes the
									// registered boss object and sets the boss height.
									if (_stageContrl.StageClearType == STAGE_CLEAR_TYPE.TargetKill && MonsterIndex == _stageContrl.STAGE_INFO_DATA.Clear_Target_Index)
									{
										bIsBoss = true;
										_stageContrl.SetBossHeight(bossScale);
										_stageContrl.SetBossObject(Monster);
									}

								}

							}
						}
					}

					// Reached with null only through the MonsterLoad path when it stopped early.
					// This reports false, ends the whole spawner with EndSpawn and leaves
					// currentSpawnStep where it was.
					if (Monster == null)
					{
						returnBool.Invoke(false);
						EndSpawn();
						Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND.MON_SPAWN_FAIL, this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, MonsterIndex, SPAWN_GROUP_ID, SPAWN_ID, bIsBoss);
						yield break;
					}

					// Recomputed here because MonsterLoad keeps its own boss flag local. The
					// preloaded branch has already set the flag with the same test.
					if (GroupType.Equals("Boss") && _stageContrl != null && _stageContrl.StageClearType == STAGE_CLEAR_TYPE.TargetKill && MonsterIndex == _stageContrl.STAGE_INFO_DATA.Clear_Target_Index)
					{
						bIsBoss = true;
					}

					// Success trace. The boss flag is true only for a Boss-group monster that is
					// the clear target of a TargetKill stage.
					Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND.MON_SPAWN, this.BATTLE_FILED.BATTLE_FIELD_INFO.BattleField_Index, MonsterIndex, SPAWN_GROUP_ID, SPAWN_ID, bIsBoss);

					//==>StageController에 저장해서, 몬스터가 죽었을 때 카운트 및 보상 지급을 하기 위함
					STAGE_CONTROLLER.AddSpawnObject( Monster );
				}

				// Also reached for an empty step, so true means the step was handled, not that a
				// monster appeared.
				returnBool.Invoke(true);

			}
			else
			{
				// No step is left. This sets IsSpawnEnd, still moves the index past the step
				// count, reports false and calls EndSpawn.
				IsSpawnEnd = true;
				currentSpawnStep++;

				returnBool.Invoke(false);
				EndSpawn();
				yield break;
			}

		    // Only paths that reach this line, plus the exhausted branch, advance the step.
		    currentSpawnStep++;
        }

		//====================================================
		//몬스터 생성 관련, 통계 정보 전송
		private void Send_SpawnInfo_StatisticMng(GAMEPLAY_KIND PlayKind, int BattleField, int MonsterIndex, int SpawnGroupID, int SpawnID, bool bBoss)
        {
            // Builds one trace record per call and hands it to GamePlayTraceManager. Callers pass
            // the battlefield before the monster index, and the assignments below place them in
            // U_Index_2nd and U_Index respectively.
            PlayTraceInfo playtraceinfo = new PlayTraceInfo();

            playtraceinfo.Kind = PlayKind;
            playtraceinfo.U_Index = MonsterIndex; //int InputIndex; 몬스터 인덱스
            playtraceinfo.U_Index_2nd = BattleField; //int InputIndex_2nd;
            playtraceinfo.U_Index_3rd = SpawnGroupID; //int InputIndex_3rd;
            playtraceinfo.U_Index_4th = SpawnID; //int InputIndex_4th;
            playtraceinfo.U_Boolean = bBoss;//bool InputBool;

            MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(playtraceinfo);
        }

		IEnumerator spawnBossSummmon(int monsterindex, Vector3 pos, Quaternion rot)
		{
			// Waits for the position overload of MonsterLoad, which both loads and places the
			// summon at pos.
			StageController _stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();

			GameObject Monster = null;

			yield return StartCoroutine(MonsterLoad((returnTempObject) => { Monster = returnTempObject; }, pos, monsterindex));

			if (Monster == null)
			{
				yield break;
			}
		}

		/// <summary>
		/// Runs one step. If a step remains it waits SPAWN_DELAY seconds; otherwise it ends
		/// spawning at once without waiting.
		/// </summary>
		IEnumerator _spawnCoroutineAsync()
		{
			if (currentSpawnStep < this._spawnStep.Count)
			{
				yield return new WaitForSeconds(this.SPAWN_DELAY);
			}
			else
			{
				EndSpawn();
				yield break;
			}
			bool spawnLoadFlag = false;
			// spawn is started without being awaited, so this coroutine finishes right away and
			// spawn runs on its own.
			StartCoroutine(spawn((returnBool) => { spawnLoadFlag = returnBool; }));

		}

		/// <summary>
		/// Loads and fully configures a pooled monster at this spawner for the non-preloaded path
		/// of spawn. A missing table row, pool result, object or MonsterObject ends the coroutine
		/// early without calling returnGameObject, which leaves the caller's variable null.
		/// </summary>
		IEnumerator MonsterLoad(System.Action<GameObject> returnGameObject, int monsterindex, string GroupType)
		{
			MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
			if (monsterinfo == null)
			{
				yield break;
			}

            Txt_MonsterInfoData txtMonster = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
            if (txtMonster == null)
			{
				yield break;
			}

			// Copies the name from the text table into the returned monster info object, so later
			// readers of monsterinfo see it.
			monsterinfo.Name = txtMonster.Name;

			GameObject monster = null;
			GameObjectMonsterPoolData monsterPoolData = null;
			// The loader places the monster at this spawner's position and rotation and reports
			// the pool entry through its callback.
			yield return StartCoroutine(MONSTER_LOADER.Load((returnMonObject) => { monsterPoolData = returnMonObject; }, monsterinfo, this.transform.position, this.transform.rotation));

			if (monsterPoolData == null)
			{
				yield break;
			}

			monster = monsterPoolData._gameObject;

			if (monster == null)
			{
				yield break;
			}

			MonsterObject monsterController = monster.GetComponent<MonsterObject>();

			if (monsterController == null)
			{
				yield break;
			}

			//보스,미드보스 종류 설정, 일반몬스터는 loader에서 설정
			if (GroupType.Equals("Boss"))
				monsterController.OBJECTKIND = OBJECT_KIND.MON_BOSS;
			else
				monsterController.OBJECTKIND = OBJECT_KIND.MON_ISOLATE;

			monsterController.SPAWN_GROUP_ID = SPAWN_GROUP_ID;
			monsterController.SPAWN_ID = SPAWN_ID;
			monsterController.BATTLE_FIELD = BATTLE_FILED;

			monsterController.HP = monsterinfo.HealthPoint;
			monsterController.MAXHP = monsterinfo.HealthPoint;

			//인식사운드
			monsterController.reactionSound = ScriptableObject.CreateInstance<GameActionSound>();
			monsterController.reactionSound.soundName = monsterinfo.Reaction_Sound;

			//스킬정보 테이블 참조 가능하도록 전달
			MonsterSkillInfo skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_INFO;
			MonsterSkillDirectionInfo skillDirection = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_DIRECTION_INFO;

			monsterController.MONSTER_INDEX = monsterinfo.Monster_Index;
			monsterController.MONSTER_INFO = monsterinfo;
			monsterController.MONSTER_SKILLINFO = skillinfo;
			monsterController.MONSTER_SKILLDIRECTIONINFO = skillDirection; 
			
			
			//=======================================================
			//INIT 전, 동적으로 SKILL 슬롯 셋팅 해줌
			int nSkillIndex = 0;
			MON_SKILL_SLOT MonSkillSlot = MON_SKILL_SLOT.NONE;

			//Normal Attack
			for (int ii = 0; ii < 2; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Normal_Attack_01;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Normal_Attack_02;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_1;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Active Skill
			for (int ii = 0; ii < 7; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Active01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Active02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Active03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_2;
						break;
					case 3:
						nSkillIndex = monsterinfo.Active04_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_3;
						break;
					case 4:
						nSkillIndex = monsterinfo.Active05_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_4;
						break;
					case 5:
						nSkillIndex = monsterinfo.Active06_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_5;
						break;
					case 6:
						nSkillIndex = monsterinfo.Active07_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_6;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Passive Skill
			for (int ii = 0; ii < 3; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Passive01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Passive02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Passive03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_2;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			monsterController.MONSTER_SKILL_SLOT.Set_MonsterSkillSlot_Init(true);

			// Waits for the spawn effect coroutine to finish before the monster is activated and
			// moved, so the monster appears only after the effect.
			yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((GameObject returnMonObject) => { returnMonObject = returnMonObject; }, MonsterSpawnFXname, monster.transform.position, monster.transform.rotation));
			monster.SetActive(true);
			// Set back to the spawner's position after activation.
			monster.transform.position = this.transform.position;

			MonsterObject MonObj = monster.GetComponent<MonsterObject>();
			if (MonObj != null)
			{
				MonObj.OBJECTKEY.Init();
				MonObj.InitMonsterNavMeshAgent(monsterinfo.Move_Speed);

				MonObj.ATTACK_SPEED = monsterinfo.ATK_Speed * 0.001f;
				//=========================================================================
				//Ready Skill Reset
				MonObj.SKILL_USED_TIME = 0.0f;
				MonObj.PROCESS.Init();

				MonObj.Monster.monsterMoveType = monsterinfo.Move_Type;

				//=========================================================================
				//미드보스, 보스 등을 위해, 오브젝트가 AI 생성되기 전에 KIND 타입을 관리해야 함
				MonObj.SetObjectAI();

				//보스, 미드보스 배경화면 변경
				bool bIsBoss = false;
				// bIsBoss stays local to this method. spawn recomputes its own flag with the same
				// test.
				if (GroupType.Equals("Boss"))
				{
					//보스, 미드보스 배경화면 변경
					StageController _stageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
					if (_stageContrl != null)
					{
						GameObject bossObj = _stageContrl.GetBossObject();
						float bossScale = Make_BossMonster_Scale(monster.transform.localScale, monsterinfo.FX_Scale);
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageBoss.SetupBossName(monsterindex);
						if(_stageContrl.StageClearType == STAGE_CLEAR_TYPE.TargetKill && monsterindex == _stageContrl.STAGE_INFO_DATA.Clear_Target_Index)
						{
							bIsBoss = true;
							_stageContrl.SetBossHeight(bossScale);
							_stageContrl.SetBossObject( monster );
						}
					}
				}
			}

			// Runs even when MonObj was null, so the caller still receives the configured object.
			returnGameObject.Invoke(monster);
		}

		IEnumerator MonsterLoad(System.Action<GameObject> returnGameObject, int monsterindex)
		{
			// Same setup as the GroupType overload but without boss handling. OBJECTKIND is always
			// MON_ISOLATE, set inside the MonObj block before SetObjectAI.
			MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
			if (monsterinfo == null)
			{
				yield break;
			}
			Txt_MonsterInfoData txtMonster = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
			if (txtMonster == null)
			{
				yield break;
			}

			monsterinfo.Name = txtMonster.Name;

			GameObject monster = null;
			GameObjectMonsterPoolData monsterPoolData = null;
			yield return StartCoroutine(MONSTER_LOADER.Load((returnMonObject) => { monsterPoolData = returnMonObject; }, monsterinfo, this.transform.position, this.transform.rotation));
			if (monsterPoolData == null)
			{
				yield break;
			}

			monster = monsterPoolData._gameObject;

			if (monster == null)
			{
				yield break;
			}

			MonsterObject monsterController = monster.GetComponent<MonsterObject>();

			if (monsterController == null)
			{
				yield break;
			}

			monsterController.SPAWN_GROUP_ID = SPAWN_GROUP_ID;
			monsterController.SPAWN_ID = SPAWN_ID;
			monsterController.BATTLE_FIELD = BATTLE_FILED;

			monsterController.HP = monsterinfo.HealthPoint;
			monsterController.MAXHP = monsterinfo.HealthPoint;

			//인식사운드
			monsterController.reactionSound = ScriptableObject.CreateInstance<GameActionSound>();
			monsterController.reactionSound.soundName = monsterinfo.Reaction_Sound;

			//스킬정보 테이블 참조 가능하도록 전달
			MonsterSkillInfo skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_INFO;
			MonsterSkillDirectionInfo skillDirection = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_DIRECTION_INFO;
			monsterController.MONSTER_INDEX = monsterinfo.Monster_Index;
			monsterController.MONSTER_INFO = monsterinfo;
			monsterController.MONSTER_SKILLINFO = skillinfo;
			monsterController.MONSTER_SKILLDIRECTIONINFO = skillDirection;

			//=======================================================
			//INIT 전, 동적으로 SKILL 슬롯 셋팅 해줌
			int nSkillIndex = 0;
			MON_SKILL_SLOT MonSkillSlot = MON_SKILL_SLOT.NONE;

			//Normal Attack
			for (int ii = 0; ii < 2; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Normal_Attack_01;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Normal_Attack_02;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_1;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Active Skill
			for (int ii = 0; ii < 7; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Active01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Active02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Active03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_2;
						break;
					case 3:
						nSkillIndex = monsterinfo.Active04_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_3;
						break;
					case 4:
						nSkillIndex = monsterinfo.Active05_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_4;
						break;
					case 5:
						nSkillIndex = monsterinfo.Active06_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_5;
						break;
					case 6:
						nSkillIndex = monsterinfo.Active07_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_6;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Passive Skill
			for (int ii = 0; ii < 3; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Passive01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Passive02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Passive03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_2;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			monsterController.MONSTER_SKILL_SLOT.Set_MonsterSkillSlot_Init(true);

			yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((GameObject returnMonObject) => { returnMonObject = returnMonObject; }, MonsterSpawnFXname, monster.transform.position, monster.transform.rotation));
			monster.SetActive(true);
			monster.transform.position = this.transform.position;

			MonsterObject MonObj = monster.GetComponent<MonsterObject>();
			if (MonObj != null)
			{
				MonObj.OBJECTKEY.Init();
				
				MonObj.InitMonsterNavMeshAgent(monsterinfo.Move_Speed);

				MonObj.ATTACK_SPEED = monsterinfo.ATK_Speed * 0.001f;
				//=========================================================================
				//Ready Skill Reset
				MonObj.SKILL_USED_TIME = 0.0f;
				MonObj.PROCESS.Init();

				MonObj.OBJECTKIND = OBJECT_KIND.MON_ISOLATE;

				MonObj.Monster.monsterMoveType = monsterinfo.Move_Type;

				//=========================================================================
				//미드보스, 보스 등을 위해, 오브젝트가 AI 생성되기 전에 KIND 타입을 관리해야 함
				MonObj.SetObjectAI();

				bool bIsBoss = false;
			}

			returnGameObject.Invoke(monster);
		}

		IEnumerator MonsterLoad(System.Action<GameObject> returnGameObject, Vector3 pos, int monsterindex)
		{
			// Variant used by boss summons. Both the loader and the final position use pos, while
			// the rotation still comes from this spawner, and the kind is forced to MON_ISOLATE.
			MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
			if (monsterinfo == null)
			{
				yield break;
			}
			Txt_MonsterInfoData txtMonster = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
			if (txtMonster == null)
			{
				yield break;
			}

			monsterinfo.Name = txtMonster.Name;

			GameObject monster = null;
			GameObjectMonsterPoolData monsterPoolData = null;
			yield return StartCoroutine(MONSTER_LOADER.Load((returnMonObject) => { monsterPoolData = returnMonObject; }, monsterinfo, pos, this.transform.rotation));
			if (monsterPoolData == null)
			{
				yield break;
			}

			monster = monsterPoolData._gameObject;

			if (monster == null)
			{
				yield break;
			}

			MonsterObject monsterController = monster.GetComponent<MonsterObject>();

			if (monsterController == null)
			{
				yield break;
			}

			monsterController.SPAWN_GROUP_ID = SPAWN_GROUP_ID;
			monsterController.SPAWN_ID = SPAWN_ID;
			monsterController.BATTLE_FIELD = BATTLE_FILED;

			monsterController.HP = monsterinfo.HealthPoint;
			monsterController.MAXHP = monsterinfo.HealthPoint;

			//인식사운드
			monsterController.reactionSound = ScriptableObject.CreateInstance<GameActionSound>();
			monsterController.reactionSound.soundName = monsterinfo.Reaction_Sound;

			//스킬정보 테이블 참조 가능하도록 전달
			MonsterSkillInfo skillinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_INFO;
			MonsterSkillDirectionInfo skillDirection = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_SKILL_DIRECTION_INFO;
			monsterController.MONSTER_INDEX = monsterinfo.Monster_Index;
			monsterController.MONSTER_INFO = monsterinfo;
			monsterController.MONSTER_SKILLINFO = skillinfo;
			monsterController.MONSTER_SKILLDIRECTIONINFO = skillDirection;

			//=======================================================
			//INIT 전, 동적으로 SKILL 슬롯 셋팅 해줌
			int nSkillIndex = 0;
			MON_SKILL_SLOT MonSkillSlot = MON_SKILL_SLOT.NONE;

			//Normal Attack
			for (int ii = 0; ii < 2; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Normal_Attack_01;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Normal_Attack_02;
						MonSkillSlot = MON_SKILL_SLOT.NORMAL_1;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Active Skill
			for (int ii = 0; ii < 7; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Active01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Active02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Active03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_2;
						break;
					case 3:
						nSkillIndex = monsterinfo.Active04_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_3;
						break;
					case 4:
						nSkillIndex = monsterinfo.Active05_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_4;
						break;
					case 5:
						nSkillIndex = monsterinfo.Active06_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_5;
						break;
					case 6:
						nSkillIndex = monsterinfo.Active07_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.SLOT_6;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			//Passive Skill
			for (int ii = 0; ii < 3; ++ii)
			{
				switch (ii)
				{
					case 0:
						nSkillIndex = monsterinfo.Passive01_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_0;
						break;
					case 1:
						nSkillIndex = monsterinfo.Passive02_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_1;
						break;
					case 2:
						nSkillIndex = monsterinfo.Passive03_SkillIndex;
						MonSkillSlot = MON_SKILL_SLOT.PSV_2;
						break;
				}

				monsterController.MONSTER_SKILL_SLOT.SetMonsterSkillSlot( MonSkillSlot, nSkillIndex, skillinfo, skillDirection);
			}

			monsterController.MONSTER_SKILL_SLOT.Set_MonsterSkillSlot_Init(true);

			yield return StartCoroutine(MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect((GameObject returnMonObject) => { returnMonObject = returnMonObject; }, MonsterSpawnFXname, monster.transform.position, monster.transform.rotation));
			monster.SetActive(true);
			// Moved to pos after activation, matching the position given to the loader.
			monster.transform.position = pos;

			MonsterObject MonObj = monster.GetComponent<MonsterObject>();
			if (MonObj != null)
			{
				MonObj.OBJECTKEY.Init();
				
				MonObj.InitMonsterNavMeshAgent(monsterinfo.Move_Speed);

				MonObj.ATTACK_SPEED = monsterinfo.ATK_Speed * 0.001f;
				//=========================================================================
				//Ready Skill Reset
				MonObj.SKILL_USED_TIME = 0.0f;
				MonObj.PROCESS.Init();

				MonObj.OBJECTKIND = OBJECT_KIND.MON_ISOLATE;

				MonObj.Monster.monsterMoveType = monsterinfo.Move_Type;

				//=========================================================================
				//미드보스, 보스 등을 위해, 오브젝트가 AI 생성되기 전에 KIND 타입을 관리해야 함
				MonObj.SetObjectAI();

				bool bIsBoss = false;
			}

			returnGameObject.Invoke(monster);
		}

		//Boss, MidBoss의 경우, Stage Script에서 Object 생성하여, 소환 시, Start 되도록 한다.
		public IEnumerator MonsterLoad_forPreLoad(System.Action<GameObject> returnGameObject, int monsterindex, string GroupType)
		{
			// Only fetches the pooled object; none of the per-spawn setup that MonsterLoad does
			// happens here. The preloaded branch of spawn does that setup when a SpawnInfo carries
			// an object in preLoad_monster.
			MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
			if (monsterinfo == null)
			{
				yield break;
			}

			Txt_MonsterInfoData txtMonster = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
			if (txtMonster == null)
			{
				yield break;
			}

			monsterinfo.Name = txtMonster.Name;

			GameObject monster = null;
			GameObjectMonsterPoolData monsterPoolData = null;
			yield return StartCoroutine(MONSTER_LOADER.Load((returnMonObject) => { monsterPoolData = returnMonObject; }, monsterinfo, this.transform.position, this.transform.rotation));
			if (monsterPoolData == null)
			{
				yield break;
			}

			monster = monsterPoolData._gameObject;

			if (monster == null)
			{
				yield break;
			}

			returnGameObject.Invoke(monster);
		}

		//Boss, MidBoss의 경우, Stage Script에서 Object 생성하여, 소환 시, Start 되도록 한다.
		public IEnumerator MonsterLoad_forPreLoadPool(System.Action<GameObject> returnGameObject, int monsterindex, string GroupType)
		{
			// Same as MonsterLoad_forPreLoad, but the object comes from
			// MONSTER_LOADER.Load_preLoadPool instead of Load.
			MonsterInfoData monsterinfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
			if (monsterinfo == null)
			{
				yield break;
			}

			Txt_MonsterInfoData txtMonster = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
			if (txtMonster == null)
			{
				yield break;
			}

			monsterinfo.Name = txtMonster.Name;

			GameObject monster = null;
			GameObjectMonsterPoolData monsterPoolData = null;
			yield return StartCoroutine(MONSTER_LOADER.Load_preLoadPool((returnMonObject) => { monsterPoolData = returnMonObject; }, monsterinfo, this.transform.position, this.transform.rotation));
			if (monsterPoolData == null)
			{
				yield break;
			}

			monster = monsterPoolData._gameObject;

			if (monster == null)
			{
				yield break;
			}

			returnGameObject.Invoke(monster);
		}
		/// <summary>
		/// Multiplies the x scale by TableScale, and when the result is above 1 enlarges it to nRes
		/// + nRes/2 + 0.5. For x 1 and TableScale 2, 2 becomes 3.5. For 0.8 and 1, 0.8 comes back
		/// unchanged, and exactly 1.0 also stays 1.0.
		/// </summary>
		private float Make_BossMonster_Scale(Vector3 Scale, float TableScale)
		{
			float nRes = 0.0f;
			nRes = Scale.x * 1.0f * TableScale;

			if (nRes > 1.0f)
			{
				nRes = nRes + (nRes / 2) + 0.5f;
			}

			return nRes;
		}
		/// <summary>
		/// Maps a group string to an object kind: Normal to MON_ISOLATE; MidBoss, LastBoss and
		/// Elite to MON_BOSS; any other string to NONE. Matching is case-sensitive, and a null
		/// input throws at the first Equals.
		/// </summary>
		private OBJECT_KIND Get_MonsterKind(string InputString)
		{
			OBJECT_KIND Res = OBJECT_KIND.NONE;
			//몬스터 타입
			//Normal, 
			if (InputString.Equals("Normal"))
			{
				Res = OBJECT_KIND.MON_ISOLATE;

				return Res;
			}
			else if (InputString.Equals("MidBoss"))
			{
				Res = OBJECT_KIND.MON_BOSS;

				return Res;
			}
			else if (InputString.Equals("LastBoss"))
			{
				Res = OBJECT_KIND.MON_BOSS;

				return Res;
			}
			else if (InputString.Equals("Elite"))
			{
				Res = OBJECT_KIND.MON_BOSS;

				return Res;
			}

			return Res;
		}

		/// <summary>
		/// Returns the index of the next step, which also counts the steps attempted. The exhausted
		/// branch of spawn can push it past _spawnStep.Count.
		/// </summary>
		public int GetCurrentSpawnStepCount()
		{
			return currentSpawnStep;
		}

		public bool Check_SpawnEnd()
		{
			// Both conditions are needed. A failed load calls EndSpawn without advancing the
			// index, so this stays false while steps remain.
			if (this.currentSpawnStep >= this._spawnStep.Count && this.IsSpawnEnd)
			{
				return true;
			}

			return false;
		}
	}
}
