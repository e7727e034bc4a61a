using UnityEngine;
using System.Collections.Generic;
using Facebook;
using JsonFx;
using System.Linq;
using Packet.DataType;

namespace DORTATIA
{
	public class MonBossAI : ScriptableObject
	{
        /// <summary>
        /// Recorded by SetMonsterAI before each status change and read by SwitchCondition.
        /// </summary>
        int prevAIStatus; // to check the status transition
		int currentAIStatus;
		BaseObject baseObject;
		MonsterObject monObject;
		ObjectSkillSlotMonster monSkillSlot;
		float startTraceTargetTime;
		MONSTER_PHASE currentMonsterPhase = MONSTER_PHASE.NONE;
		MONSTER_PHASE preMonsterPhase = MONSTER_PHASE.NONE;
		int currentMonsterPhaseAIStep;
		MONSTER_MOVE_TYPE moveType = MONSTER_MOVE_TYPE.Max;
		bool bAIStop = false;

		///////////////////////////////////////////////////////////////////////////////////////////////
		// 확장 AI : 시간 경과, 행동 횟수, 피격 횟수, 아군 사망 횟수 조건을 만족하면
		// 테이블에 설정된 스펠을 발동하고 해당 조건을 다음 항목으로 로테이션한다.
		///////////////////////////////////////////////////////////////////////////////////////////////
		List<MonConditionAIInfo> monConditionInfo = new List<MonConditionAIInfo>(); // 이 리스트에 몬스터별로 설정된 몬스터의 정보를 가져온다.
		List<MonConditionAIInfo> timeappointList = new List<MonConditionAIInfo>();
		List<MonConditionAIInfo> actionEachTimeList = new List<MonConditionAIInfo>();
		List<MonConditionAIInfo> beHitEachTimeList = new List<MonConditionAIInfo>();
		List<MonConditionAIInfo> friendlyDeathEachTimeList = new List<MonConditionAIInfo>();
		/// <summary>
		/// Indexed by the GS.Extend_*_Index constants, with one entry per condition type.
		/// </summary>
		MonConditionAIInfo[] current_Extend_AI_Info = new MonConditionAIInfo[5]; // [0]은 Max로 초기화에 사용되고 나머지의 경우 각각 해당하는 Condition으로 사용된다.

		MONSTER_AI_CONDITION_TYPE[] current_AI_Type = new MONSTER_AI_CONDITION_TYPE	[5]; // 각각의 조건에 어떤 종류의 것이 배정되어 있는지에 대한 정보

		int[] ai_ArrayNum = new int[5]; // 각각의 조건별 배정된 인덱스 정보

		StageInfoData stageInfo;
		bool bExtendAI = false; // 확장 AI 설정 유무
		float fStartTime = 0; // 시간경과형 AI의 경우 시간을 저장
		int nActionEacthTimeCount = 0; // 특정적 횟수 발동의 횟수 설정
		int nBeHitEachTimeCount = 0; // 특정적 횟수 발동의 횟수 설정
		int nFriendlyDeathEachTimeCount = 0; // 특정적 횟수 발동의 횟수 설정

		public MonBossAI ()
		{
		}
        
		// 기본 정보 구성
        public void InitAI() {
            if( baseObject == null ) {
                return;
            }
			monObject = baseObject.gameObject.GetComponent<MonsterObject>();
			if( monObject == null ) {
			}
			monSkillSlot = baseObject.gameObject.GetComponent<ObjectSkillSlotMonster>();
			moveType = monObject.Monster.monsterMoveType;

			// A target left from earlier use is cleared, so each start begins by chasing with no
			// target set.
			if( monObject.TARGET != null ) {
				monObject.TARGET = null;
			}
			Monster_PassiveSkill_Process();
            SetMonsterAI(GS.AI_TRACE);
            Check_Enable_ExtendAI_Condition(); // 확장 AI 조건에 해당하는 조건이 부합되는 경우 패시브 처리
		}

		// Update 내용을 업데이트 한다.
		public void Update () {
			if( monObject == null ) {
				return;
			}
			// While stopped, phase checks, passives and extended-AI timers are all frozen as well.
			if( GetAIStopFlag() ) {
				return;
			}
			
            Monster_PassiveSkill_Process();
            Check_UnNormal_Status();
			// Phase and passives update first, so a skill chosen this frame uses the current
			// health phase.
			Mon_Boss_AI_Process();

            Extend_AI_TimeAppoint_Process(); // 시간 경과에 따른 정해진 조건의 경우 시간경과에 따른 actioneachTime으로 넘어가도록 한다.
		}

		// 죽음상태 체크
		bool Check_Death_Status() {
            if (( monObject != null) && ( monObject.aspBase.HP <= 0 ) ) {
                SetMonsterAI(GS.AI_DEAD);
                return true;
			}
            return false;
		}

		// 현재 몬스터 HP별 수행출력 조정
		void Monster_PassiveSkill_Process() {

			int tmpHP = monObject.aspBase.HP;
			int tmpMaxHP = monObject.aspBase.MAXHP;
			// Integer percentage that rounds down, so phases split at 61 and 31. Example: 610/1000
			// gives 61 (PHASE_0), 609/1000 gives 60 (PHASE_1), and 300/1000 gives 30 (PHASE_2).
			int tmpRate = (tmpHP * 100) / tmpMaxHP;

			MONSTER_PHASE nextMonsterPhase= MONSTER_PHASE.NONE;
			if ( tmpRate >= 61 ) {
				nextMonsterPhase = MONSTER_PHASE.PHASE_0; // 0번 단계
			} else if ( tmpRate >= 31 ) {
				nextMonsterPhase = MONSTER_PHASE.PHASE_1; // 1번 단계
			} else {
				nextMonsterPhase = MONSTER_PHASE.PHASE_2; // 2번 단계
			}
        
			// Passives are toggled and the AI step is reset only when the phase changes, not on
			// every frame at the same phase.
			if( nextMonsterPhase == this.currentMonsterPhase ) {
				return;
			}
            // 다음 단계로 이동한다.
			preMonsterPhase = currentMonsterPhase;
			currentMonsterPhase = nextMonsterPhase;
			// Each phase has its own pattern list, so the step must restart at 0 or it could index
			// past the new pattern's end.
			currentMonsterPhaseAIStep = 0;

			if( ( monObject.MONSTER_INFO != null ) ) {
				MONSTER_PHASE PassiveSkillEnablePhase = MONSTER_PHASE.NONE;
				MONSTER_PHASE PassiveSkillDisablePhase = MONSTER_PHASE.NONE;

                if ( (monObject.MONSTER_INFO.Passive01_SkillIndex > 0)  ) {
					PassiveSkillEnablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive01_Enable_HP );
					PassiveSkillDisablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive01_Disable_HP );
                    // A passive turns on when the current phase equals its enable phase and off
                    // when it equals its disable phase. "MAX", or any string not recognised, never
                    // matches a live phase, so that side of the toggle never happens.
                    ControlMonsterPassiveSkill( nextMonsterPhase, PassiveSkillEnablePhase, PassiveSkillDisablePhase,  MON_SKILL_SLOT.PSV_0 );
				}
				if ( (monObject.MONSTER_INFO.Passive02_SkillIndex > 0)  ) {
					PassiveSkillEnablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive02_Enable_HP );
					PassiveSkillDisablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive02_Disable_HP );
                    ControlMonsterPassiveSkill( nextMonsterPhase, PassiveSkillEnablePhase, PassiveSkillDisablePhase,  MON_SKILL_SLOT.PSV_1 );
				}
				if ( (monObject.MONSTER_INFO.Passive03_SkillIndex > 0)  ) {
					PassiveSkillEnablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive03_Enable_HP );
					PassiveSkillDisablePhase = Convert_String_To_MonsterPhase( monObject.MONSTER_INFO.Passive03_Disable_HP );
                    ControlMonsterPassiveSkill( nextMonsterPhase, PassiveSkillEnablePhase, PassiveSkillDisablePhase,  MON_SKILL_SLOT.PSV_2 );
				}
			}
		}

		// 문자열로 되어 있는 형태를 Enum형으로 전환하여 넘겨준다.
		MONSTER_PHASE Convert_String_To_MonsterPhase( string inputString) {
			if( inputString.Equals( "AI_100") ) {
				return MONSTER_PHASE.PHASE_0;
			} else if( inputString.Equals( "AI_60") ) {
				return MONSTER_PHASE.PHASE_1;
			} else if( inputString.Equals( "AI_30") ) {
				return MONSTER_PHASE.PHASE_2;
			} else if( inputString.Equals( "MAX") ) {
				return MONSTER_PHASE.MAX;
			}
			// Unknown strings fall back to MAX, the same as "MAX", so a typo in the table acts as
			// "never".
			return MONSTER_PHASE.MAX;
		}

		// 문자열로 되어 있는 무기슬롯을 Enum형으로 전환하여 넘겨준다.
		MON_SKILL_SLOT Convert_String_to_MonSkillSlot( string inputString) {
			if( inputString.Equals( "NormalAttack_01") ) {
				return MON_SKILL_SLOT.NORMAL_0;
			} else if( inputString.Equals( "NormalAttack_02") ) {
				return MON_SKILL_SLOT.NORMAL_1;
			} else if( inputString.Equals( "ActiveSkill_01") ) {
				return MON_SKILL_SLOT.SLOT_0;
			} else if( inputString.Equals( "ActiveSkill_02") ) {
				return MON_SKILL_SLOT.SLOT_1;
			} else if( inputString.Equals( "ActiveSkill_03") ) {
				return MON_SKILL_SLOT.SLOT_2;
			} else if( inputString.Equals( "ActiveSkill_04") ) {
				return MON_SKILL_SLOT.SLOT_3;
			} else if( inputString.Equals( "ActiveSkill_05") ) {
				return MON_SKILL_SLOT.SLOT_4;
			} else if( inputString.Equals( "ActiveSkill_06") ) {
				return MON_SKILL_SLOT.SLOT_5;
			} else if( inputString.Equals( "ActiveSkill_07") ) {
				return MON_SKILL_SLOT.SLOT_6;
			} else 
			{
				// NONE is outside the valid slot range, so an unknown action string is not counted
				// as an action in GetMonsterSkillSlotInfo.
				return MON_SKILL_SLOT.NONE;
			}
		}

		// 활성화 / 비활성화 Passive Skill
		void ControlMonsterPassiveSkill( MONSTER_PHASE CurrentPhase, MONSTER_PHASE EnablePhase, MONSTER_PHASE DisablePhase, MON_SKILL_SLOT SlotInfo ) {

			// Enable and disable are checked separately. If both name the same phase, the skill is
			// started and then ended on the same transition.
			if ( CurrentPhase == EnablePhase ) {
				MonsterAttackSlot mattackSlot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
				if ( mattackSlot != null ) {
                    monObject.StartPassiveSkill(SlotInfo);
				}
			}
			if ( CurrentPhase == DisablePhase ) {
				MonsterAttackSlot mattackSlot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
				if ( mattackSlot != null ) {
					monObject.EndPassiveSkill(SlotInfo);
				}
			}
		}

		// 현재 몬스터가 시전이나 무엇인가에 의해 멈춰 있는지에 대한 체크 사항
		void Check_UnNormal_Status() {
			OBJECT_STATE currOS = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (currOS == OBJECT_STATE.ReAction && currentAIStatus != GS.AI_REACTION) {
                SetMonsterAI(GS.AI_REACTION);  // AI체크
			}
		}

		// Monster & Boss AI를 처리한다.
		void Mon_Boss_AI_Process() {
			switch( currentAIStatus)
			{
			case GS.AI_NONE:
				break;
			case GS.AI_WAITING:
				break;
			case GS.AI_TRACE:
				Trace_Dest_Position();
				break;
			case GS.AI_INCOMMINGBATTLE:
				Trace_Dest_Position();
				break;
			case GS.AI_ATTACK:
				Attack_Target_Process();
				break;
			case GS.AI_DEAD:
				break;
			case GS.AI_UI_SPELL:
				break;
			case GS.AI_UI_CHAT:
				break;
			case GS.AI_SETTING:
				break;
			case GS.AI_SYSTEM_WAITING:
			case GS.AI_REACTION:
			case GS.AI_UNITTALK:
				OBJECT_STATE currOS = monObject.PROCESS.GetCurrentSequenceBlockType();
				switch( currOS ) {
					case OBJECT_STATE.ReAction:
						break;
					case OBJECT_STATE.Death:
						SetMonsterAI(GS.AI_DEAD);
						break;
					default:
                        // A disabling buff keeps the monster in its current non-combat status
                        // until the buff is gone.
                        if (monObject.PROCESS.Found_Disable_Buff())
                        {
                            return;
                        }
                        SetMonsterAI(GS.AI_TRACE);
						break;
				}
				break;
			}
        }

		// 시간대에 따른 보스 스킬의 적용 체크 가능 유무 정리
		// 조건 현재 보스가 활성화 될수 있는 상황
		// 기존의 확장 AI가 적용되어질 수 있는가 -> 보스가 살아 있고 시간 경과형 AI Index가 존재해야 한다. ( bExtendAI 값으로 체크 )
		// 보스가 살아 있고 현재 Stage 요소가 존재해야 한다. ( stageInfo != null, HP > 0)
		// 현재 시간체크가 들어가 있지 않아야 한다. ( StageIncommingBossStatus = false 여야 한다. )
		// Boss의 Target이 죽어 있지 않아야 한다. ( monObject.TARGET의 BaseObject HP가 살아 있어야 한다. )
		bool Check_TimeAppoint_Condition() {
			if( !bExtendAI ) {
				return false;
			}
			if( stageInfo == null ) {
				return false;
			}
			if( baseObject.HP <= 0 ) {
				return false;
			}
			if( current_Extend_AI_Info[GS.Extend_Time_Index] == null ) {
				return false;
			}
			if( current_AI_Type[GS.Extend_Time_Index] != MONSTER_AI_CONDITION_TYPE.Time_Appoint ) {
				return false;
			}
			StageController stageContrl = GameObjectManager.inst.GetStageContrl();
			if( stageContrl != null ) {
				if( stageContrl.Is_Incomming_Boss_Status() ) {
					return false;
				}
			}
			if( monObject.TARGET != null ) {
				BaseObject tmpBaseObj = monObject.TARGET.GetComponent<BaseObject>();
				if( tmpBaseObj != null ) {
					if( tmpBaseObj.HP <= 0) {
						return false;
					}
				}
			}
			return true;
		}

		// 조건에 해당하는 시간경과적인 AI 발동 처리 부분
		// 발동 조건은 항상 Time_Appoint 조건만 체크하도록 하는데
		// 이유는 다른 부분과 겹칠 가능성이 있기 때문임
		void Extend_AI_TimeAppoint_Process() {
			if( !Check_TimeAppoint_Condition() ) {
				return;
			}

			// A zero fStartTime means the timer has not started. The first frame that passes the
			// checks only records the time, and firing is possible only from a later frame.
			if( fStartTime <= 0 ) {
				fStartTime = Time.time;
			} else {
				float ellapsedTime = Time.time - fStartTime;
				// Condition_Value is compared in seconds against Time.time. Example: with a value
				// of 20, the spell fires on the first checked frame at least 20 s after the timer
				// started.
				if( ellapsedTime >= current_Extend_AI_Info[GS.Extend_Time_Index].Condition_Value ) {
					Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Time_Appoint);
				}
			}
		}

        // 목표를 추적한다.
        void Trace_Dest_Position() {
            if (startTraceTargetTime <= 0)
            {
                startTraceTargetTime = Time.time;
            } else
            {
                float ellapsedTime = Time.time - startTraceTargetTime;
                // Retargeting and move orders are throttled to one every 0.2 s rather than every
                // frame.
                if (ellapsedTime > 0.2f)
                {
                    OBJECT_STATE os = monObject.PROCESS.GetCurrentSequenceBlockType();
                    switch (os)
                    {
                        case OBJECT_STATE.SkillBattle:
                        case OBJECT_STATE.Battle:
                        case OBJECT_STATE.ReAction:
                            return;
                    }

                    GameObject targetObject;
                    if (monObject.TARGET != null)
                    {
                        targetObject = monObject.TARGET;
                    }
                    else
                    {
                        // With no target set, the monster chases the local player character.
                        targetObject = GameObjectManager.inst.MY_CHARACTER;
                    }

                    MonsterAttackSlot attackSlot = GetMonsterSkillSlotInfo();
                    // If no skill is usable this step (for example, all are on cooldown), the
                    // monster neither moves nor attacks until one becomes available.
                    if (attackSlot == null)
                    {
                        return;
                    }

                    monObject.DEST_POS = targetObject.transform.position;
                    float distance = Vector3.Distance(monObject.transform.position, targetObject.transform.position);
                    // The chosen skill's MaxRange decides when chasing stops. A new move is issued
                    // only when no other sequence is running.
                    if (distance <= attackSlot.MaxRange)
                    {
                        SetMonsterAI(GS.AI_ATTACK);
                    }
                    else if (os == OBJECT_STATE.none)
                    {
                        monObject.StartMove(targetObject.transform.position, false, false);
                    }
                    // Resetting the timestamp after a successful check restarts the 0.2 s wait.
                    startTraceTargetTime = Time.time;
                }
            }
        }

        // 공격 타겟
        void Attack_Target_Process() {

            OBJECT_STATE os = monObject.PROCESS.GetCurrentSequenceBlockType();
            // Attack decisions wait until the hit reaction ends.
            if (os == OBJECT_STATE.ReAction) return;

			if( !Check_Target_Live() ) {
                // With a dead or missing target, the target is dropped and the AI goes back to
                // tracing, which chases the local player character.
                monObject.TARGET = null;
                SetMonsterAI(GS.AI_TRACE);
				return;
			}
			MonsterAttackSlot attackSlot = GetMonsterSkillSlotInfo();
			if( attackSlot == null ) {
				return;
			}

			// TARGET is known to be non-null here because Check_Target_Live returned true.
			float distance = Vector3.Distance(monObject.transform.position, monObject.TARGET.transform.position);

			switch( os ) {
			case OBJECT_STATE.none:
				if( distance <= attackSlot.MaxRange ) {
                    monObject.StartSkill(attackSlot.Slot);
                } else {
                    SetMonsterAI(GS.AI_TRACE);
				}
				break;
			// In the Normal state the monster attacks if in range but does not switch back to
			// tracing when out of range.
			case OBJECT_STATE.Normal:
				if( distance <= attackSlot.MaxRange ) {
                    monObject.StartSkill(attackSlot.Slot);
                }
				break;
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
                // If the target moves beyond range during skill wind-up or the skill itself, the
                // AI switches back to tracing. The running sequence is not interrupted here.
                if ( distance > attackSlot.MaxRange ) {
                	SetMonsterAI(GS.AI_TRACE);
                }
                break;
			}
		}

        public void SetBaseObject(BaseObject Obj)
        {
            baseObject = Obj;
        }

        // AI Setting
        public void SetMonsterAI(int Status) {
            // Status must lie strictly between AI_NONE and MAX_AI_COUNT. SetMonsterAI(GS.AI_NONE)
            // is therefore ignored, so AI_NONE is reached only through the field's initial value.
            if (Status <= GS.AI_NONE || Status >= GS.MAX_AI_COUNT) {
                return;
            }
            if ( !Check_Mon_Boss_Enable_Status(Status) ) {
                return;
            }

            // The previous status is kept before overwriting so that SwitchCondition can react to
            // the transition.
            prevAIStatus = currentAIStatus;
            currentAIStatus = Status;
            
            SwitchCondition();
        }

		// 보스/엘리트/미니언 ==> Skill 찾기( AI Step에 의한 정보로 사용할 Skill 슬롯을 넘긴다 )
		MonsterAttackSlot GetMonsterSkillSlotInfo() {

			Mon_AI_PatternInfo tmpPatternInfo = null;
			switch( currentMonsterPhase ) {
			case MONSTER_PHASE.PHASE_0:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
				break;
			case MONSTER_PHASE.PHASE_1:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
				break;
			case MONSTER_PHASE.PHASE_2:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
				break;
			}
			if( tmpPatternInfo == null ) {
				return null;
			}


			AIStepInfo tmpAiStepInfo = tmpPatternInfo.Get_AIStepInfo(currentMonsterPhaseAIStep);
			if( tmpAiStepInfo != null ) {
				int tmpActionCount = 0;
				MON_SKILL_SLOT tmpSkillSlot_01 = MON_SKILL_SLOT.NONE;
				tmpSkillSlot_01 = Convert_String_to_MonSkillSlot(tmpAiStepInfo.Action_01);
				// Only actions that map to a real slot are counted. Selection then picks from
				// Action_01 upward, so the valid actions are expected to be filled in order
				// starting at Action_01.
				if( ( ( int )tmpSkillSlot_01 > -1 ) && ( ( int )tmpSkillSlot_01 < ( int )MON_SKILL_SLOT.MAX )) {
					tmpActionCount++;
				}
				MON_SKILL_SLOT tmpSkillSlot_02 = MON_SKILL_SLOT.NONE;
				tmpSkillSlot_02 = Convert_String_to_MonSkillSlot(tmpAiStepInfo.Action_02);
				if( ( ( int )tmpSkillSlot_02 > -1 ) && ( ( int )tmpSkillSlot_02 < ( int )MON_SKILL_SLOT.MAX )) {
					tmpActionCount++;
				}
				MON_SKILL_SLOT tmpSkillSlot_03 = MON_SKILL_SLOT.NONE;
				tmpSkillSlot_03 = Convert_String_to_MonSkillSlot(tmpAiStepInfo.Action_03);
				if( ( ( int )tmpSkillSlot_03 > -1 ) && ( ( int )tmpSkillSlot_03 < ( int )MON_SKILL_SLOT.MAX ) ) {
					tmpActionCount++;
				}
				MonsterAttackSlot attackSlot = null;
				MON_SKILL_SLOT tmpSelectSkillSlot = MON_SKILL_SLOT.NONE;
				switch( tmpActionCount ) {
				case 1:
					tmpSelectSkillSlot = tmpSkillSlot_01;
					break;
				case 2:
					// Two actions: Range(-10, 10) is split at 0, giving about an even chance for
					// each.
					float dice01 = UnityEngine.Random.Range( -10f ,  10f);
					if( dice01 > 0 ) {
						tmpSelectSkillSlot = tmpSkillSlot_01;
					} else {
						tmpSelectSkillSlot = tmpSkillSlot_02;
					}
					break;
				case 3:
					// Three actions: the 30-wide range is cut at 5 and -5 into three 10-wide
					// bands, giving about one third each.
					float dice02 = UnityEngine.Random.Range( -15f ,  15f);
					if( dice02 >= 5f ) {
						tmpSelectSkillSlot = tmpSkillSlot_01;
					} else if( dice02 >= -5f) {
						tmpSelectSkillSlot = tmpSkillSlot_02;
					} else {
						tmpSelectSkillSlot = tmpSkillSlot_03;
					}
					break;
				}
				// 선택된 슬롯 정보를 얻어 낸다.
				if( ( ( int )tmpSelectSkillSlot > -1 ) && ( ( int )tmpSelectSkillSlot < ( int )MON_SKILL_SLOT.MAX )) {
					attackSlot = monSkillSlot.GetMonsterSkillSlot(tmpSelectSkillSlot);

					// Cooldowns of 1000 ms or less are never checked here, so such slots are
					// always usable.
					if( ( attackSlot != null ) && ( ( int )attackSlot.Cooltime > 1000 ) ) {
						
						float curTime = Time.time - ( float )attackSlot.fStartSkilltime;
						// Cooltime is in milliseconds. Example: a Cooltime of 3000 with one
						// add-time entry of 1.5 means the slot is blocked until 4.5 s after
						// fStartSkilltime.
						float totalCoolTime = ( int )( attackSlot.Cooltime ) * 0.001f;
						float addTime = 0.0f;
						int i = 0;
						for( i = 0; i < attackSlot.AddTimeList.Count ; i++) {
							if( attackSlot.AddTimeList[i] != null ) {
								// Only add-time entries bound to a real spell extend the cooldown.
								if( attackSlot.AddTimeList[i].SpellIndex != SPELL_TYPE_INDEX.Max ) {
									addTime += attackSlot.AddTimeList[i].fValue;
								}
							}
						}

						// While still cooling down, the whole step returns null. No other action
						// of the step is tried as a fallback.
						if( curTime <= totalCoolTime + addTime ) {
							attackSlot = null;
						}
					}						
				}
				if( attackSlot != null ) {
                    return attackSlot;
				}
			}
			return null;
		}

		// 현재 보스의 phase상황에서 다음 step Attack phase로 넘기도록 한다.
		public void Increase_CurrentAIStep()
		{
			currentMonsterPhaseAIStep++;
			Mon_AI_PatternInfo tmpPatternInfo = null;
			switch( currentMonsterPhase ) {
			case MONSTER_PHASE.PHASE_0:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
				break;
			case MONSTER_PHASE.PHASE_1:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
				break;
			case MONSTER_PHASE.PHASE_2:
				tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
				break;
			}
			if( tmpPatternInfo != null)
			{
				// Steps wrap around. Example: with 3 steps the sequence is 0, 1, 2, 0. If the
				// phase has no pattern, the step keeps increasing without wrapping.
				if( currentMonsterPhaseAIStep >= tmpPatternInfo.Get_AIStepInfo_Count()) {
					currentMonsterPhaseAIStep = 0;
				}
			}
		}

		// 몬스터/보스 활성화 상태인지 체크한다.
		bool Check_Mon_Boss_Enable_Status(int Status) {
			
			return true;
		}

		// 대상이 존재하는지 체크하기
		bool Check_Target_Live() {

			if ( monObject.TARGET != null )
			{
				BaseObject baseObj = monObject.TARGET.GetComponent<BaseObject>();
				if( baseObj != null ) {
					if( baseObj.aspBase.HP <= 0) {
						return false;
					}
				}
				return true;
			}
			return false;
		}

		// 상태 스위칭별 무기 및 상태 전환
		void SwitchCondition() {
			OBJECT_STATE os = monObject.PROCESS.GetCurrentSequenceBlockType();
			switch( prevAIStatus )
			{
				case GS.AI_NONE:
				case GS.AI_WAITING:
				case GS.AI_TRACE:
				case GS.AI_INCOMMINGBATTLE:
				case GS.AI_ATTACK:
				case GS.AI_DEAD:
				case GS.AI_UI_SPELL:
				case GS.AI_UI_CHAT:
				case GS.AI_SETTING:
				case GS.AI_SYSTEM_WAITING:
				case GS.AI_REACTION:
				case GS.AI_UNITTALK:
					break;
			}

			switch(currentAIStatus)
			{
				case GS.AI_NONE:
					break;
				case GS.AI_WAITING:
					
					break;
				case GS.AI_TRACE:
					break;
				case GS.AI_INCOMMINGBATTLE:
					GameObject targettarget;
					if( monObject.TARGET != null ) {
						targettarget = monObject.TARGET;
					} else {
						GameMain gameMain = GameMain.inst;
						if ( gameMain == null ) {
							return;
						}
						// If there is no target, the local player character becomes the target
						// when entering the incoming-battle or attack state.
						monObject.TARGET = GameObjectManager.inst.MY_CHARACTER;
						targettarget = monObject.TARGET;
					}
					break;
				case GS.AI_ATTACK:
					switch ( os )
					{
						case OBJECT_STATE.none:
						case OBJECT_STATE.Normal:
							
							GameObject tmpTarget;
							if( monObject.TARGET != null ) {
								tmpTarget = monObject.TARGET;
							} else {
								GameMain gameMain = GameMain.inst;
								if ( gameMain == null ) {
									return;
								}
								monObject.TARGET = GameObjectManager.inst.MY_CHARACTER;
								tmpTarget = monObject.TARGET;
							}

                            break;
						case OBJECT_STATE.ReAction:
                            break;
					}
					break;
				case GS.AI_DEAD:
					break;
				case GS.AI_UI_SPELL:
				case GS.AI_UI_CHAT:
					break;
				case GS.AI_SETTING:
					break;
				case GS.AI_SYSTEM_WAITING:
				case GS.AI_REACTION:
				case GS.AI_UNITTALK:
					break;
			}			
		}
        
        public void StartAttack()
        {
            // This does the same step advance as Increase_CurrentAIStep, so a skill start moves
            // the pattern on to its next step.
            currentMonsterPhaseAIStep++;
            Mon_AI_PatternInfo tmpPatternInfo = null;
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;
                case MONSTER_PHASE.PHASE_1:
                    tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;
                case MONSTER_PHASE.PHASE_2:
                    tmpPatternInfo = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }
            if (tmpPatternInfo != null)
            {
                if (currentMonsterPhaseAIStep >= tmpPatternInfo.Get_AIStepInfo_Count())
                {
                    currentMonsterPhaseAIStep = 0;
                }
            }
        }
        
        public void EndAttack()
        {
            // After an attack ends, the monster always goes back to tracing, and the next skill is
            // chosen from the advanced step.
            SetMonsterAI(GS.AI_TRACE);
        }
        
		// 현재 AI상태를 WM으로 넘겨 야한다.
		public int GetCurrentStatus() {
			return currentAIStatus;
		}

		// 현재 AI의 작동을 멈추도록 하는 부분( Cutscene, Dialog popup )
		public void SetAIStopFlag( bool bCheck) {
			bAIStop = bCheck;
		}
		// 현재 AI가 멈춤 상태인지를 Monster가 체크하도록 한다.
		public bool GetAIStopFlag() {
			return bAIStop;
		}

		// 확장 AI에 대한 조건 충족 체크를 최초에만 체크하는 곳
		// 0) 현재 스테이지가 어려움 이상으로 진행되는 경우.( 길드레이드의 경우 강제로 체크 )
		// 1) 현재 몬스터가 확장 AI Condition을 가지고 있는지 체크
		// 2) 해당 테이블 값을 가지고 있는 조건(종류) 을 체크
		// 3) 해당 조건에 대한 계수 정보를 체크하도록 한다.( HP 감소 이벤트 날라오면 확인 / 몬스터 사망시 확인 / 캐릭터 HP 감소 이벤트 날라오면 확인 )
		// 타이머 부분은 Update에서 체크하고 나머지 부분은 메세지 날라오는 쪽에서 체크하도록한다.
		void Check_Enable_ExtendAI_Condition() {
			// 0) 참고로 monConditionInfo 는
			// 리스트에 넣어야 하는데 Condition_Type별 값이 존재해야 하기에
			// 표 상에서 위치한 순서대로 배치되어야 한다.
			// [0]의 경우는 초기화 시 값을 0으로 채워 놓는 부분이다.
			int i = 0;
			// Every slot is reset first. ai_ArrayNum of -1 means "nothing picked yet", so the
			// first rotation starts at entry 0.
			for( i = 0; i < GS.Extend_Array_Num; i++) {
				current_Extend_AI_Info[i] = new MonConditionAIInfo();
				current_AI_Type[i] = MONSTER_AI_CONDITION_TYPE.none;
				ai_ArrayNum[i] = -1;
			}

			bool tmpbHardMode = false; // HardMode 인지 체킹
			StageController stageContrl = GameObjectManager.inst.GetStageContrl();
			if( stageContrl != null ) {
				stageInfo = stageContrl.STAGE_INFO_DATA;
				if( stageInfo != null ) {
					STAGE_TYPE tmpdata = stageInfo.Stage_Type;
					// Guild raids always use the extended AI. Other stages use it only at Hard
					// difficulty or above, judged by the enum's integer order.
					if( tmpdata == STAGE_TYPE.GuildRace ) {
						tmpbHardMode = true; // 강제 HardMode로 가도록
					} else {
						if( ( int )stageInfo.Stage_Difficult >= ( int )STAGE_DIFFICULTY.Hard )	 {
							tmpbHardMode = true;
						}
					}
				}
			}

			if( tmpbHardMode ) {
				monConditionInfo = TableManager.inst.MONSTER_CONDITION_AI_INFO.GetMonsterConditionAI( monObject.MONSTER_INFO.ConditionAI );
				// Counters, timer and types are cleared before the lists are split, so a repeated
				// InitAI starts from zero counts.
				Release_Current_MonCondition();

				// 확장 AI가 가지고 있는지 체크
				if( monConditionInfo != null ) {
					if( monConditionInfo.Count > 0 ) {
						bExtendAI = true;
						// 각각에 대한 타입 체크를 수행하여 각각의 배열에 넣는 처리를 진행한다.
						StatisticManager.inst.Add_RecieveMsgObject(baseObject); // 각종 메세지를 받을 수 있도록한다.

                        // Table order is kept within each list, and the rotation follows that
                        // order.
                        for (i = 0 ; i < monConditionInfo.Count; i++) {
							if( monConditionInfo[i] != null) {
								switch( monConditionInfo[i].Condition_Type ) {
								case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
									timeappointList.Add(monConditionInfo[i]);
									break;
								case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
									actionEachTimeList.Add(monConditionInfo[i]);
									break;
								case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
									beHitEachTimeList.Add(monConditionInfo[i]);
									break;
								case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
									friendlyDeathEachTimeList.Add(monConditionInfo[i]);
									break;
								}
							}
						}

						SetMonConditionInfo();
					}
				}
			}
		}
		// 현재 몬스터에게 부여된 몬스터 캐릭터의 정보를 내부 배열 중 현재 배정이 안된 곳에 배열하는 형태로 처리되도록 하자..
		void Release_Current_MonCondition( MONSTER_AI_CONDITION_TYPE Type = MONSTER_AI_CONDITION_TYPE.Max ) {

			switch( Type ) {
			case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
				current_AI_Type[GS.Extend_Time_Index] = MONSTER_AI_CONDITION_TYPE.none;
				fStartTime = 0;
				break;
			case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
				current_AI_Type[GS.Extend_Action_Index] = MONSTER_AI_CONDITION_TYPE.none;
				nActionEacthTimeCount = 0;
				break;
			case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
				current_AI_Type[GS.Extend_BeHit_Index] = MONSTER_AI_CONDITION_TYPE.none;
				nBeHitEachTimeCount = 0;
				break;
			case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
				current_AI_Type[GS.Extend_Death_Index] = MONSTER_AI_CONDITION_TYPE.none;
				nFriendlyDeathEachTimeCount = 0;

				break;
			case MONSTER_AI_CONDITION_TYPE.Max:
				int i = 0;
				for( i = 0; i < GS.Extend_Array_Num; i++) {
					current_AI_Type[i] = MONSTER_AI_CONDITION_TYPE.none;
				}
				fStartTime = 0;
				nActionEacthTimeCount = 0;
				nBeHitEachTimeCount = 0;
				nFriendlyDeathEachTimeCount = 0;
				break;
			}
		}
		// 내부 배열에 배정된 정보는 다른 정보를 가지고 넘어오도록 한다. 우선 시간 체크 부분만 이렇게 표현하며
		// 돌려가면서 개별 정보를 가지고 있도록 하는 것은 다른 부분도 마찬가지 이다.( 각각 3개씩만 가능 ary[4] - 3~ary[1] )
		void SetMonConditionInfo( MONSTER_AI_CONDITION_TYPE Type = MONSTER_AI_CONDITION_TYPE.Max ) {
			// 4가지를 한번에 다 위치 변경하는 것이 아니라
			// 개별 체크하는일이 아이템 한개 획득했다고 해서 특정 기술 배달 조건이 되지 않지만
			// 개별적인 시간 구조의 경우 각자 따로 움직이는 형태를 가진고 로테이션 시킬 수 있도록 한다.
			switch( Type ) {
			case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
				Set_TimeAppoint_Info();
				break;
			case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
				Set_ActionEachtime_Info();
				break;
			case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
				Set_BeHitEachTime_Info();
				break;
			case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
				Set_FriendlyDeathEachTime_Info();
				break;
			case MONSTER_AI_CONDITION_TYPE.Max:
				Set_TimeAppoint_Info();
				Set_ActionEachtime_Info();
				Set_BeHitEachTime_Info();
				Set_FriendlyDeathEachTime_Info();
				break;
			}
		}


		// 시간대를 돌릴 수 있도록 로테이션을 돌리는 함수( 다른 부분도 마찬가지 )
		void Set_TimeAppoint_Info() {
			int checkCount = -1;
			int ary_Num = -1;
			if ( ( timeappointList != null ) && ( timeappointList.Count > 0 ) ) {
				// Rotation: -1 picks entry 0, otherwise the next entry is picked, and after the
				// last one it wraps to 0. Example: with 3 entries the order is 0, 1, 2, 0, 1.
				if( ai_ArrayNum[GS.Extend_Time_Index] < 0 ) {
					checkCount = 0;
				}
				else
				{
					ary_Num = ai_ArrayNum[GS.Extend_Time_Index];
					ary_Num = ary_Num + 1;
					if( ary_Num < timeappointList.Count ) {
						checkCount = ary_Num;
					} else {
						checkCount = 0;
						ai_ArrayNum[GS.Extend_Time_Index] = -1;
					}
				}
				// checkCount is always 0 or more once the list is non-empty. An empty list leaves
				// the slot's type at none, so that condition never fires.
				if( checkCount > -1 ) {
					current_Extend_AI_Info[GS.Extend_Time_Index] = timeappointList[checkCount];
					ai_ArrayNum[GS.Extend_Time_Index] = checkCount;
					current_AI_Type[GS.Extend_Time_Index] = MONSTER_AI_CONDITION_TYPE.Time_Appoint;
				}
			}
		}

		// 행동 적극 반응의 경우 로테이션
		void Set_ActionEachtime_Info() {
			int checkCount = -1;
			int ary_Num = -1;
			if ( ( actionEachTimeList != null ) && ( actionEachTimeList.Count > 0 ) ) {
				if( ai_ArrayNum[GS.Extend_Action_Index] < 0 ) {
					checkCount = 0;
				}
				else
				{
					ary_Num = ai_ArrayNum[GS.Extend_Action_Index];
					ary_Num = ary_Num + 1;
					if( ary_Num < actionEachTimeList.Count ) {
						checkCount = ary_Num;
					} else {
						checkCount = 0;
						ai_ArrayNum[GS.Extend_Action_Index] = -1;
					}
				}
				if( checkCount > -1 ) {
					current_Extend_AI_Info[GS.Extend_Action_Index] = actionEachTimeList[checkCount];
					ai_ArrayNum[GS.Extend_Action_Index] = checkCount;
					current_AI_Type[GS.Extend_Action_Index] = MONSTER_AI_CONDITION_TYPE.Action_EachTime;
				}
			}
		}


		// 피격당하기에 적극 반응의 경우 로테이션
		void Set_BeHitEachTime_Info() {
			int checkCount = -1;
			int ary_Num = -1;
			if ( ( beHitEachTimeList != null ) && ( beHitEachTimeList.Count > 0 ) ) {
				if( ai_ArrayNum[GS.Extend_BeHit_Index] < 0 ) {
					checkCount = 0;
				}
				else
				{
					ary_Num = ai_ArrayNum[GS.Extend_BeHit_Index];
					ary_Num = ary_Num + 1;
					if( ary_Num < beHitEachTimeList.Count ) {
						checkCount = ary_Num;
					} else {
						checkCount = 0;
						ai_ArrayNum[GS.Extend_BeHit_Index] = -1;
					}
				}
				if( checkCount > -1 ) {
					current_Extend_AI_Info[GS.Extend_BeHit_Index] = beHitEachTimeList[checkCount];
					ai_ArrayNum[GS.Extend_BeHit_Index] = checkCount;
					current_AI_Type[GS.Extend_BeHit_Index] = MONSTER_AI_CONDITION_TYPE.BeHit_EachTime;
				}
			}
		}
        
		// 아군 몬스터 죽음에 의한 적극 반응의 경우 로테이션
		void Set_FriendlyDeathEachTime_Info() {
			int checkCount = -1;
			int ary_Num = -1;
			if ( ( friendlyDeathEachTimeList != null ) && ( friendlyDeathEachTimeList.Count > 0 ) ) {
				if( ai_ArrayNum[GS.Extend_Death_Index] < 0 ) {
					checkCount = 0;
				}
				else
				{
					ary_Num = ai_ArrayNum[GS.Extend_Death_Index];
					ary_Num = ary_Num + 1;
					if( ary_Num < friendlyDeathEachTimeList.Count ) {
						checkCount = ary_Num;
					} else {
						checkCount = 0;
						ai_ArrayNum[GS.Extend_Death_Index] = -1;
					}
				}
				if( checkCount > -1 ) {
					current_Extend_AI_Info[GS.Extend_Death_Index] = friendlyDeathEachTimeList[checkCount];
					ai_ArrayNum[GS.Extend_Death_Index] = checkCount;
					current_AI_Type[GS.Extend_Death_Index] = MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime;
				}
			}
		}

		// 조건에 의한 조건 실행 실행
		void Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE Type ) {
			OBJECT_STATE os = monObject.PROCESS.GetCurrentSequenceBlockType();
			// During a reaction nothing fires and nothing rotates. A met timer or counter stays
			// met, so it fires on the next frame or the next event after the reaction ends.
			if( os == OBJECT_STATE.ReAction ) {
				return;
			}

			MonConditionAIInfo TmpAIInfo = new MonConditionAIInfo();
			switch( Type ) {
			case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
				TmpAIInfo = current_Extend_AI_Info[GS.Extend_Time_Index];
				break;
			case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
				TmpAIInfo = current_Extend_AI_Info[GS.Extend_Action_Index];
				break;
			case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
				TmpAIInfo = current_Extend_AI_Info[GS.Extend_BeHit_Index];
				break;
			case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
				TmpAIInfo = current_Extend_AI_Info[GS.Extend_Death_Index];
				break;
			}
			Launch_Extend_AI( TmpAIInfo);
		}
		// 조건에 의한 처리 수행 부분.( PlayTrace_Param 을 조틀하려고 했으나 Boss의 경우 몇개의 스킬을 가지고 있을지 모르므로
		// resource에 나와 있는 skill_spell을 참조하여 spell을 발동 시킨다.
		void Launch_Extend_AI( MonConditionAIInfo MonAIInfo )
		{
			if( MonAIInfo == null )
			{
				return;
			}
			// Condition_Type must lie strictly between none and Max. This also rejects the default
			// entries created in Check_Enable_ExtendAI_Condition.
			if( (MonAIInfo.Condition_Type <= MONSTER_AI_CONDITION_TYPE.none)
		   		|| (MonAIInfo.Condition_Type >= MONSTER_AI_CONDITION_TYPE.Max) )
			{
				return;
			}

			// 타입을 체크하여 스펠을 거는 타입을 체크하여 스펠을 적용시키도록 한다. ( 0:Player / 1 : friendly All ( Boss or Monster ) / 2: Target / 3: Enemy All )
			List <GameObject> spellList = new List <GameObject> ();

			// A spell index that does not map to a spell type skips both the buff and the sound,
			// but the condition still rotates below.
			SPELL_TYPE_INDEX SPELL_TYPEIndex_INT = SpellFactory.GetIntToSpellType( MonAIInfo.Spell_Index );
			if( SPELL_TYPEIndex_INT != SPELL_TYPE_INDEX.Max ) {
				switch( MonAIInfo.Target_Type ) {
				case MONSTER_AUTO_SPELL_TARGET.Player:
					// "Player" here means the boss itself: the buff is cast on and by baseObject.
					spellList.Add(baseObject.gameObject);
					break;
				case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
					List<GameObject> tmpMinionList = GameObjectManager.inst.GetObjectListValues();
					if( tmpMinionList != null ) {
						foreach (GameObject objVal in tmpMinionList)
						{
							if (objVal != null)
							{
								BaseObject baseObj = objVal.GetComponent<BaseObject>();
								if (baseObj != null)
								{
									// Friendly_All covers every boss, isolated monster and minion
									// in the object list, including this boss.
									if ((baseObj.OBJECTKIND == OBJECT_KIND.MON_BOSS) ||
										(baseObj.OBJECTKIND == OBJECT_KIND.MON_ISOLATE) ||
										(baseObj.OBJECTKIND == OBJECT_KIND.MON_MINION)
										)
									{
										spellList.Add(objVal);
									}
								}
							}
						}
					}
					break;
				case MONSTER_AUTO_SPELL_TARGET.Target:

                    if (monObject.TARGET != null)
                    {
                        spellList.Add(monObject.TARGET);
                    }
                    else
                    {                       
                        spellList.Add(GameObjectManager.inst.MY_CHARACTER);
                    }
					break;
				case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
					ObjectSkillMonster targetSkillMonster = monObject.GetComponent <ObjectSkillMonster> ();
					if (targetSkillMonster == null) {
						return;
					} 
					// Enemy_All replaces the list with whatever the skill component considers
					// attackable.
					spellList = targetSkillMonster.GetAttackAbleObject();
					break;
				}
				if( spellList.Count > 0 )
				{
					int i = 0;
					for( i = 0; i < spellList.Count; i++ ) {

						if( spellList[i] != null ) {
							// 각각의 대상으로하는 SpellAction을 만들어 낸다.
							SpellInfoData mSpellInfoData = TableManager.inst.SPELL_INFO.GetSpellInfoData(MonAIInfo.Spell_Index);
							Txt_SpellInfoData txtSpellInfoData = TableManager.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(MonAIInfo.Spell_Index);

							// A new action object is built for every recipient, so each target
							// owns its own buff instance.
							GameActionBuffBase buffaction = SpellFactory.GetSpellAction(SPELL_TYPEIndex_INT); // Action Type에 따른 작동 방식을 생성해 낸다.
							if( buffaction != null ) {
								buffaction.spellName = txtSpellInfoData.Name;
								buffaction.ResourcePosition_StartFX = GameUtil.StringToEnum<RESOURCE_POSITION>(mSpellInfoData.Create_FX_Resource_Position);
								buffaction.StartFX = mSpellInfoData.Create_FX;
								buffaction.ResourcePosition_KeepFX = GameUtil.StringToEnum<RESOURCE_POSITION>(mSpellInfoData.Keep_FX_Resource_Position);
								buffaction.KeepFX = mSpellInfoData.Keep_FX;
								buffaction.ResourcePosition_EndFX = GameUtil.StringToEnum<RESOURCE_POSITION>(mSpellInfoData.Apply_FX_Resource_Position);
								buffaction.EndFX = mSpellInfoData.Apply_FX;
								buffaction.SPELL_INDEX_TYPE = SPELL_TYPEIndex_INT;
								buffaction.SPELL_INDEX = MonAIInfo.Spell_Index;
								buffaction.delayTime = MathHelper.MilliSecond2Float(MonAIInfo.Effect_Duration);
								buffaction._spellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(mSpellInfoData.Damage_Type);
								buffaction._spellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(mSpellInfoData.Calculate_Type);
								buffaction.Act_Value = MonAIInfo.Value;
								buffaction.Spell_Value = mSpellInfoData.Value; // 도달치
								buffaction.Int_Value = MonAIInfo.Value;
								buffaction.tickTime = MathHelper.MilliSecond2Float(MonAIInfo.TickTime);
								buffaction.weaponGroup = GameUtil.StringToEnum<eWeaponGroup>(MonAIInfo.WeaponGroup);
								buffaction.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(mSpellInfoData.Effect_Type);
								buffaction.SpellCategoryType = GameUtil.StringToEnum<SPELL_CATEGORY_TYPE>(mSpellInfoData.Category_Type);
								buffaction.Overlap_Count = mSpellInfoData.Overlap_Count;

								BaseObject baseobj = spellList[i].GetComponent<BaseObject>();
								if( baseobj != null ) {
									BUFF_RETURN resultbuff = BUFF_RETURN.Max;
									switch( MonAIInfo.Target_Type ) {
									case MONSTER_AUTO_SPELL_TARGET.Player:
										resultbuff = buffaction.Init(baseObject, baseObject);
										if( resultbuff == BUFF_RETURN.Success ) {
											baseObject.AddImmediateGameAction(buffaction, true);
										}
										break;
									case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
										resultbuff = buffaction.Init(baseObject, baseobj);
										if( resultbuff == BUFF_RETURN.Success ) {
											baseobj.AddImmediateGameAction(buffaction, true);
										}
										break;
									case MONSTER_AUTO_SPELL_TARGET.Target:
									case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
										resultbuff = buffaction.Init(baseObject, baseobj);
										if( resultbuff == BUFF_RETURN.Success ) {
											baseobj.AddImmediateGameAction(buffaction, true);
										} else if( resultbuff == BUFF_RETURN.Immune ) {
											// Immune feedback is shown only for enemy-side
											// targets. Failed casts on allies are silent.
											baseobj.playSpellTextUI_Immune( buffaction.SPELL_INDEX, GameBaseDefine.ImmuneString);
										}
										break;
									}
								}
							}
						}
					}
				}
				// The sound plays once per firing for a valid spell, even when no recipient was
				// found.
				GameActionSound SoundAction = new GameActionSound();
				SoundAction.soundName = MonAIInfo.Active_Sound_Resource;
				monObject.AddImmediateGameAction(SoundAction, true);
			}
			// The fired condition's timer or counter is reset, and only that type then moves on to
			// its next table entry. The other condition types keep their progress.
			MONSTER_AI_CONDITION_TYPE TmpType = MonAIInfo.Condition_Type;
			Release_Current_MonCondition( TmpType );
			SetMonConditionInfo( TmpType );
		}

		// StatisticManager 에서 Inbound 값으로 계속 쏴주는 정보를 가져와 Boss가 섭취하도록 한다.
		// 계속 정보를 쏴주는 부분은 체크하지 않고 특정 조건에만 체크하도록 하는 방향( AI 확장 요건에 대한 항목만 체크 )
		// 1) Start time ( Boss가 살아있어야 하고, 내부 stage정보가 존재해야 하며, 시간대에 혜당하는 처리가 낡아 있지 않아야 한다. )
		public void Recieve_PlayInfo_From_Mng( PlayTraceInfo PlayInfo ) {
			if( !bExtendAI) {
				return;
			}
			if( PlayInfo == null ) {
				return;
			}
			if( stageInfo == null ) {
				return;
			}
			// Events are ignored once this monster is dead, and its counters stop.
			if( baseObject.HP <= 0) {
				return;
			}

			StageController stageContrl = GameObjectManager.inst.GetStageContrl();
			if( stageContrl != null ) {
				// While the stage is in its incoming-boss status, events are dropped instead of
				// being counted later.
				if( stageContrl.Is_Incomming_Boss_Status() ) { // 시간대에 해당하는 처리가 날아 있지 않는지
					return;
				}
			}

			switch( PlayInfo.Kind ) {
			case GAMEPLAY_KIND.MON_SKILL_USE:
				// Only skill uses by this monster count, matched on U_Index_2nd against its own
				// key.
				if( ( current_AI_Type[GS.Extend_Action_Index] == MONSTER_AI_CONDITION_TYPE.Action_EachTime )
			   	    && ( baseObject.OBJECTKEY.KEY == PlayInfo.U_Index_2nd ) ) {
					// 스킬사용에 대한 정보가 들어오도록 1회 체크 증가시킨다.
					nActionEacthTimeCount ++;
					// Condition_Value is a use count. Example: with 5, the fifth skill use fires,
					// and counting then restarts at 0.
					if( nActionEacthTimeCount >= current_Extend_AI_Info[GS.Extend_Action_Index].Condition_Value ) {						
						Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Action_EachTime);
					}
				}
				break;
			case GAMEPLAY_KIND.HERO_DAMAGE_TO_MON:
			case GAMEPLAY_KIND.COOP_DAMAGE_TO_MON:
			case GAMEPLAY_KIND.PVP_DAMAGE_TO_MON:
			case GAMEPLAY_KIND.MON_DAMAGE_TO_MON:
				if( ( current_AI_Type[GS.Extend_BeHit_Index] == MONSTER_AI_CONDITION_TYPE.BeHit_EachTime )
			   	    && ( baseObject.OBJECTKEY.KEY == PlayInfo.Tgt_Key ) ) { // 내부에서 맞은 경우
					nBeHitEachTimeCount ++;
					
					if( nBeHitEachTimeCount >= current_Extend_AI_Info[GS.Extend_BeHit_Index].Condition_Value ) {
						Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.BeHit_EachTime);
						// 발동 조건이 될 경우 Condition을 나둔다.( 이후 SetMonConditionInfo(); 를 통해 재설정 된다.)
					}
				}
				break;
			case GAMEPLAY_KIND.MON_DEATH:
				if( ( current_AI_Type[GS.Extend_Death_Index] == MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime )
			   		&& ( baseObject.OBJECTKEY.KEY != PlayInfo.U_Index) ) { // 내부에서 죽은 아군인 경우
					nFriendlyDeathEachTimeCount ++;
					if( nFriendlyDeathEachTimeCount >= current_Extend_AI_Info[GS.Extend_Death_Index].Condition_Value ) {
						Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime);
						// 발동 조건이 될 경우 Condition을 나둔다.( 이후 SetMonConditionInfo(); 를 통해 재설정 된다.)
					}
				}
				break;
			}
		}
    }
}
