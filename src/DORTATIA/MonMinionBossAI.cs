/*
 * Runs one monster's AI as a per-frame state machine. InitAI looks up the monster and skill-slot
 * components. Update then runs four steps in order: the HP-phase passive check, reaction
 * detection, the handler for the current status, and the timed extended-AI trigger. The HP
 * percentage picks one of three phases, and each phase has its own AI pattern. The current step of
 * that pattern names up to three candidate skill slots, and GetMonsterSkillSlotInfo picks one at
 * random unless it is cooling down. On eligible stages, table-driven conditions (elapsed time, own
 * skill uses, hits taken, other deaths) cast spells and then move on to the next entry of their
 * kind.
 */
using UnityEngine;
using System.Collections.Generic;
using Packet.DataType;

namespace DORTATIA
{
    /// <summary>
    /// Update here is not a Unity callback, because this is a ScriptableObject, so it must be
    /// called from outside. SetBaseObject must come before InitAI, because InitAI returns at once
    /// without a base object. StartAttack, EndAttack and Recieve_PlayInfo_From_Mng are the other
    /// public entry points.
    /// </summary>
    public class MonMinionBossAI : ScriptableObject
    {
        /// <summary>
        /// Statuses are kept as ints cast from MINION_AI_STATUS. SetMonsterAI writes both fields,
        /// and SwitchCondition reads them right after.
        /// </summary>
        private int prevAIStatus;
        private int currentAIStatus;
        private BaseObject baseObject;
        private MonsterObject monObject;
        private ObjectSkillSlotMonster monSkillSlot;

        /// <summary>
        /// Starts as NONE, which the HP check never produces. So the first
        /// Monster_PassiveSkill_Process call always sees a phase change and applies the passive
        /// rules.
        /// </summary>
        private MONSTER_PHASE currentMonsterPhase = MONSTER_PHASE.NONE;
        private MONSTER_PHASE preMonsterPhase = MONSTER_PHASE.NONE;
        /// <summary>
        /// Time of the last tracing evaluation; zero means tracing has not stamped a time yet, so
        /// the next call only records the time.
        /// </summary>
        private float startTraceTargetTime;
        /// <summary>
        /// Step index within the current phase's AI pattern. A phase change resets it to 0, and
        /// StartAttack and Increase_CurrentAIStep advance it, wrapping at the pattern's step count.
        /// </summary>
        private int currentMonsterPhaseAIStep;

        // Test
        private bool bAIStop;

        /// <summary>
        /// Copied from the monster data in InitAI.
        /// </summary>
        private MONSTER_MOVE_TYPE moveType = MONSTER_MOVE_TYPE.Max;

        // Extend AI
        private List<MonConditionAIInfo> monConditionInfo = new List<MonConditionAIInfo>();
        /// <summary>
        /// Set only when the stage qualifies and the condition table returns at least one entry.
        /// Both the timed trigger and the play-event handler return early while it is false.
        /// </summary>
        private bool bExtendAI;

        /// <summary>
        /// Condition entries sorted by type, in table order. Each list is cycled round-robin by its
        /// Set_*_Info method, one entry active at a time.
        /// </summary>
        private List<MonConditionAIInfo> timeappointList = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> actionEachTimeList = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> beHitEachTimeList = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> friendlyDeathEachTimeList = new List<MonConditionAIInfo>();

        private StageInfoData stageInfo;

        /// <summary>
        /// The three arrays are indexed by (int)MONSTER_AI_CONDITION_TYPE. This one holds the
        /// active entry for each type.
        /// </summary>
        private MonConditionAIInfo[] current_Extend_AI_Info = new MonConditionAIInfo[(int)MONSTER_AI_CONDITION_TYPE.Max];
        /// <summary>
        /// A slot equals its own type while that condition is armed, and none after release, so
        /// checks here decide whether events are counted at all.
        /// </summary>
        private MONSTER_AI_CONDITION_TYPE[] current_AI_Type = new MONSTER_AI_CONDITION_TYPE[(int)MONSTER_AI_CONDITION_TYPE.Max];
        /// <summary>
        /// Position of the active entry in its typed list; -1 before any entry has been chosen.
        /// </summary>
        private int[] ai_ArrayNum = new int[(int)MONSTER_AI_CONDITION_TYPE.Max];

        /// <summary>
        /// When the current Time_Appoint countdown began; 0 means it has not started, and releasing
        /// that condition sets it back to 0.
        /// </summary>
        private float fStartTime;

        /// <summary>
        /// Events counted since the current Action_EachTime entry was armed; zeroed when it is
        /// released.
        /// </summary>
        private int nActionEacthTimeCount;

        private int nBeHitEachTimeCount;

        private int nFriendlyDeathEachTimeCount;

        /// <summary>
        /// Without a base object nothing is initialised, monObject stays null, and Update then
        /// returns on every call.
        /// </summary>
        public void InitAI()
        {
            if (baseObject == null)
                return;

            // Both components are read from the base object's GameObject; later code uses them
            // without null checks.
            monObject = baseObject.gameObject.GetComponent<MonsterObject>();

            monSkillSlot = baseObject.gameObject.GetComponent<ObjectSkillSlotMonster>();

            moveType = monObject.Monster.monsterMoveType;

            // Clears any leftover target so tracing starts from the player-character fallback
            // until a target is assigned.
            if (monObject.TARGET != null)
                monObject.TARGET = null;

            // 몬스터 패시브 체크
            Monster_PassiveSkill_Process();

            // 몬스터 추적 동작 
            SetMonsterAI((int)MINION_AI_STATUS.TRACING);

            // Runs last because it reads monObject.MONSTER_INFO and registers baseObject, both of
            // which must already be set.
            Check_Enable_ExtendAI_Condition();

        }

        /// <summary>
        /// Order matters: the phase is refreshed first, so skill choice uses the current HP phase,
        /// and the reaction check runs before the status handler, so a reaction is seen in the same
        /// frame.
        /// </summary>
        public void Update()
        {
            if (monObject == null)
                return;

            // While stopped, nothing runs, but Time.time keeps advancing, so on resume a running
            // Time_Appoint countdown includes the paused time.
            if (GetAIStopFlag())
                return;

            // 몬스터 패시브 체크
            Monster_PassiveSkill_Process();  

            // ReAction 같은 비 정상 상태인지 체크 
            Check_UnNormal_Status();

            // AI 관련 체크
            Mon_Minion_AI_Process();

            
            // AI 확장 처리!
            Extend_AI_TimeAppoint_Process();
        }

        /// <summary>
        /// Switches to DEATH and reports true once the monster's HP is zero or less.
        /// </summary>
        private bool Check_Death_Status()
        {
            if (monObject != null && monObject.aspBase.HP <= 0)
            {
                SetMonsterAI((int)MINION_AI_STATUS.DEATH);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps HP to a phase by integer percentage and, only on a phase change, resets the AI step
        /// and starts or ends passive skills.
        /// </summary>
        private void Monster_PassiveSkill_Process()
        {
            int current_HP =  monObject.aspBase.HP;
            int maxHP = monObject.aspBase.MAXHP;
            // Integer division truncates: 609 of 1000 HP gives 60900 / 1000 = 60, which is
            // PHASE_1. 610 gives 61, which is PHASE_0, and 300 gives 30, which is PHASE_2.
            int temp = (current_HP * 100) / maxHP;

            MONSTER_PHASE phase = MONSTER_PHASE.NONE;
            if (temp >= 61)
                phase = MONSTER_PHASE.PHASE_0;
            else if (temp >= 31)
                phase = MONSTER_PHASE.PHASE_1;
            else
                phase = MONSTER_PHASE.PHASE_2;


            // Called every frame, so this early return keeps passives from being restarted or
            // stopped again while the phase holds.
            if (phase == currentMonsterPhase)
                return;

            preMonsterPhase = currentMonsterPhase;
            currentMonsterPhase = phase;

            // A new phase starts its own pattern from step 0.
            currentMonsterPhaseAIStep = 0;

            if (monObject.MONSTER_INFO != null)
            {
                MONSTER_PHASE enablePhase = MONSTER_PHASE.NONE;
                MONSTER_PHASE disablePhase = MONSTER_PHASE.NONE;

                // Each passive with a positive skill index has its own enable and disable phase. A
                // "MAX" or unrecognised value maps to MAX, which never matches a computed phase,
                // so that side never triggers.
                if (monObject.MONSTER_INFO.Passive01_SkillIndex > 0)
                {
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive01_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive01_Disable_HP);

                    ControlMonsterPassiveSkill(phase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_0);
                }

                if (monObject.MONSTER_INFO.Passive02_SkillIndex > 0)
                {
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive02_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive02_Disable_HP);

                    ControlMonsterPassiveSkill(phase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_1);
                }
                if (monObject.MONSTER_INFO.Passive03_SkillIndex > 0)
                {
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive03_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive03_Disable_HP);
                       
                    ControlMonsterPassiveSkill(phase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_2);
                }
            }
        }

        /// <summary>
        /// Maps the table's HP threshold labels to phases. Any other text becomes MAX, and the
        /// input must not be null because Equals is called on it.
        /// </summary>
        private MONSTER_PHASE Convert_String_To_MonsterPhase(string inputString)
        {
            if (inputString.Equals("AI_100"))
                return MONSTER_PHASE.PHASE_0;
            else if (inputString.Equals("AI_60"))
                return MONSTER_PHASE.PHASE_1;
            else if (inputString.Equals("AI_30"))
                return MONSTER_PHASE.PHASE_2;
            else if (inputString.Equals("MAX"))
                return MONSTER_PHASE.MAX;

            return MONSTER_PHASE.MAX;
        }

        /// <summary>
        /// Maps action names from an AI pattern step to skill slots. Unknown or empty names give
        /// NONE, which slot selection treats as no action.
        /// </summary>
        private MON_SKILL_SLOT Convert_String_to_MonSkillSlot(string inputString)
        {
            if (inputString.Equals("NormalAttack_01"))
                return MON_SKILL_SLOT.NORMAL_0;
            else if (inputString.Equals("NormalAttack_02"))
                return MON_SKILL_SLOT.NORMAL_1;
            else if (inputString.Equals("ActiveSkill_01"))
                return MON_SKILL_SLOT.SLOT_0;
            else if (inputString.Equals("ActiveSkill_02"))
                return MON_SKILL_SLOT.SLOT_1;
            else if (inputString.Equals("ActiveSkill_03"))
                return MON_SKILL_SLOT.SLOT_2;
            else if (inputString.Equals("ActiveSkill_04"))
                return MON_SKILL_SLOT.SLOT_3;
            else if (inputString.Equals("ActiveSkill_05"))
                return MON_SKILL_SLOT.SLOT_4;
            else if (inputString.Equals("ActiveSkill_06"))
                return MON_SKILL_SLOT.SLOT_5;
            else if (inputString.Equals("ActiveSkill_07"))
                return MON_SKILL_SLOT.SLOT_6;

            return MON_SKILL_SLOT.NONE;
        }

        /// <summary>
        /// The two checks are independent. If both phases are the same, the passive is started and
        /// then ended in the same call. Nothing happens when the monster has no skill in that slot.
        /// </summary>
        private void ControlMonsterPassiveSkill(MONSTER_PHASE CurrentPhase, MONSTER_PHASE EnablePhase, MONSTER_PHASE DisablePhase, MON_SKILL_SLOT SlotInfo)
        {
            if (CurrentPhase == EnablePhase)
            {
                MonsterAttackSlot slot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
                if (slot != null)
                {
                    monObject.StartPassiveSkill(SlotInfo);
                }                
            }
            
            if (CurrentPhase == DisablePhase)
            {
                MonsterAttackSlot slot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
                if (slot != null)
                {
                    monObject.EndPassiveSkill(SlotInfo);
                }
            }
        }

        /// <summary>
        /// Switches to REACTION_WAIT once per reaction. The status guard keeps SwitchCondition from
        /// running again and keeps prevAIStatus as the status from before the reaction.
        /// </summary>
        private void Check_UnNormal_Status()
        {
            OBJECT_STATE currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (currentState == OBJECT_STATE.ReAction && currentAIStatus != (int)MINION_AI_STATUS.REACTION_WAIT)
            {
                SetMonsterAI((int)MINION_AI_STATUS.REACTION_WAIT);
            }
        }

        /// <summary>
        /// Per-frame work only happens for TRACING, FOLLOW, ATTACKING and the three wait statuses;
        /// the other cases leave the monster as it is.
        /// </summary>
        private void Mon_Minion_AI_Process()
        {        
            switch (currentAIStatus)
            {               
                case (int)MINION_AI_STATUS.IDLE_DECIDE:
                    break;

                case (int)MINION_AI_STATUS.CLOSESEST_WAIT:
                    break;

                case (int)MINION_AI_STATUS.WANDERING_WAIT:
                    break;

                case (int)MINION_AI_STATUS.TRACING_BOSS:
                    break;

                case (int)MINION_AI_STATUS.TRACING:
                    Trace_Dest_Position();
                    break;

                case (int)MINION_AI_STATUS.FOLLOW:
                    Trace_Dest_Position();
                    break;

                case (int)MINION_AI_STATUS.ATTACKING:
                    Attack_Target_Process();
                    break;

                case (int)MINION_AI_STATUS.DEATH:
                    break;

                case (int)MINION_AI_STATUS.SLAVE_DETECT:
                    break;

                case (int)MINION_AI_STATUS.SEDUCE:
                    break;

                case (int)MINION_AI_STATUS.THREATED:
                    break;

                case (int)MINION_AI_STATUS.TRACING_LEADER:
                    break;

                case (int)MINION_AI_STATUS.BERSERK:
                    break;

                case (int)MINION_AI_STATUS.TRACING_ATTACK:
                    break;

                case (int)MINION_AI_STATUS.ISOLATE:
                    break;

                // 리액션 같은 행동으로 인해서 대기 중
                case (int)MINION_AI_STATUS.IDLE_WAIT:
                // The wait statuses poll the sequence block. They keep waiting during a reaction,
                // move to DEATH when the block is Death, and otherwise go back to TRACING.
                case (int)MINION_AI_STATUS.REACTION_WAIT:
                case (int)MINION_AI_STATUS.SKILL_ATTACKING:
                    OBJECT_STATE currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
                    switch (currentState)
                    {
                        case OBJECT_STATE.ReAction:
                            break;
                        case OBJECT_STATE.Death:
                            SetMonsterAI((int)MINION_AI_STATUS.DEATH);
                            break;
                        default:
                            // While a disabling buff is present, the wait status is kept and
                            // checked again next frame.
                            if (monObject.PROCESS.Found_Disable_Buff())
                                return;

                            SetMonsterAI((int)MINION_AI_STATUS.TRACING);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// All gates must pass before the Time_Appoint countdown may start or fire: extended AI is
        /// on, there is a stage, the monster is alive, a Time_Appoint entry is armed, no boss is
        /// incoming, and the current target, if any, is alive.
        /// </summary>
        private bool Check_TimeAppoint_Condition()
        {
            if (bExtendAI == false)
                return false;

            if (stageInfo == null)
                return false;

            if (baseObject.HP <= 0)
                return false;

            // Never null after InitAI, because every slot is filled with a new object. The
            // armed-type check below is the gate that actually matters.
            if (current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] == null)
                return false;

            if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] != MONSTER_AI_CONDITION_TYPE.Time_Appoint)
                return false;

            StageController stageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if (stageController != null)
            {
                if (stageController.Is_Incomming_Boss_Status())
                    return false;
            }

            // A null target passes; only a target whose BaseObject has zero or less HP blocks the
            // countdown.
            if (monObject.TARGET != null)
            {
                BaseObject target = monObject.TARGET.GetComponent<BaseObject>();
                if (target != null && target.HP <= 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The first frame that passes the gates stamps the start time, and later frames compare
        /// the elapsed seconds with Condition_Value. Example: with Condition_Value 10 and a stamp
        /// at 100.0, it fires on the first frame at or after 110.0.
        /// </summary>
        private void Extend_AI_TimeAppoint_Process()
        {
            if (!Check_TimeAppoint_Condition())
                return;

            // Frames that fail the gates leave the stamp untouched, so blocked time still counts
            // toward the delay.
            if (fStartTime <= 0.0f)
            {
                fStartTime = Time.time;
            }
            else
            {
                float gap = Time.time - fStartTime;
                if (gap >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint].Condition_Value)
                {
                    // On success the condition is released, which zeroes fStartTime so the next
                    // entry starts its own countdown. If the launch is skipped during a reaction,
                    // the stamp stays and it retries every frame.
                    Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Time_Appoint);
                }
            }
        }        

        /// <summary>
        /// Throttled to one evaluation per 0.2 seconds. The first call only records the time, so
        /// movement begins at least 0.2 seconds after tracing starts.
        /// </summary>
        private void Trace_Dest_Position()
        {
            if (startTraceTargetTime <= 0.0f)
            {
                startTraceTargetTime = Time.time;
            }
            else
            {
                float gap = Time.time - startTraceTargetTime;
                if (gap > 0.2f)
                {
                    OBJECT_STATE state = monObject.PROCESS.GetCurrentSequenceBlockType();
                    switch (state)
                    {
                        // Busy states return before the stamp is refreshed, so evaluation is
                        // retried on the very next frame instead of 0.2 seconds later.
                        case OBJECT_STATE.SkillBattle:
                        case OBJECT_STATE.Battle:
                        case OBJECT_STATE.ReAction:
                            return;
                    }

                    GameObject Target;
                    if (monObject.TARGET != null)
                    {
                        Target = monObject.TARGET;
                    }
                    else
                    {
                        // Falls back to the player character without assigning it to TARGET, so
                        // Check_Target_Live still sees no target later.
                        Target = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                    }

                    // With no usable skill (none configured for this step, or the chosen one
                    // cooling down), the monster neither moves nor attacks, and the check repeats
                    // next frame.
                    MonsterAttackSlot slot = GetMonsterSkillSlotInfo();
                    if (slot == null)
                    {
                        return;
                    }

                    // Each call to GetMonsterSkillSlotInfo rolls again, so the skill whose range
                    // is checked here may differ from the one SwitchCondition fires after
                    // switching to ATTACKING.
                    monObject.DEST_POS = Target.transform.position;

                    float distance = Vector3.Distance(monObject.transform.position, Target.transform.position);
                    // In range of the chosen skill, the status becomes ATTACKING, and its entry
                    // action in SwitchCondition may fire a skill right away.
                    if (distance <= (float)slot.MaxRange)
                    {
                        SetMonsterAI((int)MINION_AI_STATUS.ATTACKING);
                    }
                    else
                    {
                        // Out of range, a move starts only from state none; in Normal the current
                        // state is left alone.
                        switch (state)
                        {
                            case OBJECT_STATE.none:
                                monObject.StartMove(Target.transform.position, false);
                                break;
                            case OBJECT_STATE.Normal:
                                break;
                        }
                    }
                    // Restamps only after a full evaluation, so the next one comes at least 0.2
                    // seconds later.
                    startTraceTargetTime = Time.time;
                }
            }            
        }

        /// <summary>
        /// Called every frame while ATTACKING. It fires, keeps or abandons the attack by comparing
        /// the target distance with the chosen skill's MaxRange.
        /// </summary>
        private void Attack_Target_Process()
        {
            OBJECT_STATE state = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (state == OBJECT_STATE.ReAction)
                return;

            // No target, or a dead one, moves to IDLE_DECIDE. No per-frame handler here leaves
            // that status, so it changes only on a reaction or through an outside call such as
            // EndAttack.
            if (Check_Target_Live() == false)
            {
                SetMonsterAI((int)MINION_AI_STATUS.IDLE_DECIDE);
                return;
            }

            MonsterAttackSlot slot = GetMonsterSkillSlotInfo();
            if (slot == null)
            {
                return;
            }

            float distance = Vector3.Distance(monObject.transform.position, monObject.TARGET.transform.position);

            // In state none: attack when in range, otherwise trace again. In Normal: attack only
            // when in range. While a skill is preparing or running, leave for tracing once the
            // target moves out of range. Other states do nothing.
            switch (state)
            {
                case OBJECT_STATE.none:
                    if (distance <= (float)slot.MaxRange)
                    {
                        monObject.StartSkill(slot.Slot);
                    }
                    else
                    {
                        SetMonsterAI((int)MINION_AI_STATUS.TRACING);
                    }
                    break;

                case OBJECT_STATE.Normal:
                    if (distance <= (float)slot.MaxRange)
                    {
                        monObject.StartSkill(slot.Slot);                        
                    }
                    break;

                case OBJECT_STATE.SkillPre:
                case OBJECT_STATE.SkillBattle:
                    if (distance > (float)slot.MaxRange)
                    {
                        SetMonsterAI((int)MINION_AI_STATUS.TRACING);
                    }
                    break;

            }
        }

        public void SetBaseObject(BaseObject Obj)
        {
            baseObject = Obj;
        }

        /// <summary>
        /// Values at or beyond NONE and MAX are ignored. Setting the status it already has still
        /// runs SwitchCondition again and overwrites prevAIStatus with that same value.
        /// </summary>
        public void SetMonsterAI(int Status)
        {
            if (Status <= (int)MINION_AI_STATUS.NONE
               || Status >= (int)MINION_AI_STATUS.MAX)
                return;

            if (Check_Mon_Minion_Enable_Status(Status) == false)
                return;

            prevAIStatus = currentAIStatus;
            currentAIStatus = Status;
            SwitchCondition();
        }

        /// <summary>
        /// Returns the attack slot to use now, or null when the phase has no pattern, the step has
        /// no info, no action is valid, or the chosen slot is missing or cooling down.
        /// </summary>
        private MonsterAttackSlot GetMonsterSkillSlotInfo()
        {
            Mon_AI_PatternInfo temp = null;
            // PHASE_0, PHASE_1 and PHASE_2 use pattern entries 0, 1 and 2. The NONE phase leaves
            // temp null, so the method returns null.
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;

                case MONSTER_PHASE.PHASE_1:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;

                case MONSTER_PHASE.PHASE_2:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (temp == null)
            {
                return null;
            }

            AIStepInfo info = temp.Get_AIStepInfo(currentMonsterPhaseAIStep);

            if(info != null)
            {
                int count = 0;
                MON_SKILL_SLOT first_Info = MON_SKILL_SLOT.NONE;
                first_Info = Convert_String_to_MonSkillSlot(info.Action_01);
                // An action counts when its slot lies strictly between NONE and PSV_0, which
                // leaves out passive slots.
                if ((int)first_Info > (int)MON_SKILL_SLOT.NONE
                    && (int)first_Info < (int)MON_SKILL_SLOT.PSV_0)
                {
                    count++;
                }

                MON_SKILL_SLOT second_Info = MON_SKILL_SLOT.NONE;
                second_Info = Convert_String_to_MonSkillSlot(info.Action_02);
                if ((int)second_Info > (int)MON_SKILL_SLOT.NONE
                    && (int)second_Info < (int)MON_SKILL_SLOT.PSV_0)
                {
                    count++;
                }

                MON_SKILL_SLOT third_Info = MON_SKILL_SLOT.NONE;
                third_Info = Convert_String_to_MonSkillSlot(info.Action_03);
                if ((int)third_Info > (int)MON_SKILL_SLOT.NONE
                    && (int)third_Info < (int)MON_SKILL_SLOT.PSV_0)
                {
                    count++;
                }


                MonsterAttackSlot targetSkillSlot = null;
                MON_SKILL_SLOT selected_skill = MON_SKILL_SLOT.NONE;
                // Selection goes by the count alone, so valid entries must fill Action_01 first.
                // For example, with only Action_02 valid, count is 1, first_Info is NONE, and no
                // slot is returned.
                switch (count)
                {
                    case 1:
                        selected_skill = first_Info;
                        break;
                    case 2:
                        // Random.Range over -10 to 10 splits at zero, so the first and second
                        // actions each have about half the chance.
                        float rand1 = Random.Range(-10.0f, 10.0f);
                        if (rand1 > 0)
                        {
                            selected_skill = first_Info;
                        }
                        else
                        {
                            selected_skill = second_Info;
                        }
                        break;
                    case 3:
                        // Over the 30-wide range, values of 5 and above (10 of 30) pick the first
                        // action, -5 up to 5 (10 of 30) the second, and the rest the third: about
                        // a third each.
                        float rand2 = Random.Range(-15.0f, 15.0f);
                        if(rand2 >= 5)
                        {
                            selected_skill = first_Info;
                        }
                        else if (rand2 >= -5)
                        {
                            selected_skill = second_Info;
                        }
                        else
                        {
                            selected_skill = third_Info;
                        }
                        break;
                }


                // 이 부분에서 Cooltime 체크가 들어 가면 되겠다.
                if ((int)selected_skill > (int)MON_SKILL_SLOT.NONE
                    && (int)selected_skill < (int)MON_SKILL_SLOT.PSV_0)
                {   
                    targetSkillSlot = monSkillSlot.GetMonsterSkillSlot(selected_skill);
                                       
                    // Cooltime is in milliseconds, and only cooldowns above 1000 (one second) are
                    // checked. Shorter ones never block selection here.
                    if (targetSkillSlot != null && (int)targetSkillSlot.Cooltime > 1000)
                    {
                        float currentGap = Time.time - (float)targetSkillSlot.fStartSkilltime;
                        
                        float cooltime = (int)targetSkillSlot.Cooltime * 0.001f;
                        float add_time = 0.0f;

                        // Extra seconds from AddTimeList entries are added, skipping null entries
                        // and those whose SpellIndex is Max. Example: Cooltime 3000 plus entries
                        // totalling 0.5 gives 3.5 seconds after fStartSkilltime.
                        for (int i = 0; i < targetSkillSlot.AddTimeList.Count; i++)
                        {
                            if (targetSkillSlot.AddTimeList[i] == null)
                                continue;

                            if (targetSkillSlot.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                                continue;

                            add_time += targetSkillSlot.AddTimeList[i].fValue;
                        }

                        // The comparison is inclusive, so at exactly the cooldown boundary the
                        // slot still counts as unavailable.
                        if (currentGap <= (cooltime + add_time))
                            targetSkillSlot = null;
                    }
                }

                if (targetSkillSlot != null)
                {
                    return targetSkillSlot;
                }
            }

            return null;
        }

        /// <summary>
        /// Advances to the next step of the current phase's pattern and wraps to 0. Example: with 3
        /// steps, step 2 becomes 3 and wraps to 0.
        /// </summary>
        public void Increase_CurrentAIStep()
        {
            currentMonsterPhaseAIStep++;

            Mon_AI_PatternInfo pattern = null;
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    pattern = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;

                case MONSTER_PHASE.PHASE_1:
                    pattern = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;

                case MONSTER_PHASE.PHASE_2:
                    pattern = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (pattern != null && currentMonsterPhaseAIStep >= pattern.Get_AIStepInfo_Count())
                currentMonsterPhaseAIStep = 0;
        }

        /// <summary>
        /// Accepts every status.
        /// </summary>
        private bool Check_Mon_Minion_Enable_Status(int Status)
        {
            return true;
        }

        /// <summary>
        /// A null target counts as dead. A target without a BaseObject component counts as alive.
        /// </summary>
        private bool Check_Target_Live()
        {
            if (monObject.TARGET == null)
                return false;

            BaseObject target = monObject.TARGET.GetComponent<BaseObject>();
            if (target != null && target.aspBase.HP <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Entry actions for the status just set. They use the sequence state read once at the
        /// start, so a StartMove or StartSkill issued here does not change which branch is taken.
        /// </summary>
        private void SwitchCondition()
        {
            OBJECT_STATE state = monObject.PROCESS.GetCurrentSequenceBlockType();

            switch (prevAIStatus)
            {
                case (int)MINION_AI_STATUS.DEATH:
                case (int)MINION_AI_STATUS.SKILL_ATTACKING:
                case (int)MINION_AI_STATUS.REACTION_WAIT:
                case (int)MINION_AI_STATUS.IDLE_WAIT:
                    break;
            }

            switch (currentAIStatus)
            {
                case (int)MINION_AI_STATUS.IDLE_DECIDE:
                    break;
                // Tracing has no entry action; Trace_Dest_Position does the work over the
                // following frames.
                case (int)MINION_AI_STATUS.TRACING:
                    break;
                // FOLLOW assigns the player character as TARGET when none is set, unlike tracing.
                // If no GameMain instance exists, it gives up before moving.
                case (int)MINION_AI_STATUS.FOLLOW:
                    GameObject targetObj;
                    if (monObject.TARGET != null)
                    {
                        targetObj = monObject.TARGET;
                    }
                    else
                    {
                        GameMain gameMain = MonoSingleton<GameMain, DontDestroyable>.inst;

                        if (gameMain == null)
                            return;

                        monObject.TARGET = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                        targetObj = monObject.TARGET;
                    }


                    MonsterAttackSlot slot = GetMonsterSkillSlotInfo();
                    if (slot == null)
                    {
                        return;
                    }

                    if (monObject == null)
                        return;

                    monObject.DEST_POS = targetObj.transform.position;

                    float distance = Vector3.Distance(monObject.transform.position, targetObj.transform.position);
                    // Only closes distance, and only from state none. Reaching range does not
                    // switch to ATTACKING here.
                    if (distance > (float)slot.MaxRange)
                    {
                        switch (state)
                        {
                            case OBJECT_STATE.none:
                                monObject.StartMove(targetObj.transform.position, false);
                                break;
                            case OBJECT_STATE.Normal:
                                break;
                        }
                    }
                    break;
                // Entering ATTACKING tries to act at once: fire the chosen skill when in range,
                // otherwise move from state none. In a reaction or any other state it waits for
                // Attack_Target_Process on later frames.
                case (int)MINION_AI_STATUS.ATTACKING:
                    switch (state)
                    {
                        case OBJECT_STATE.none:
                        case OBJECT_STATE.Normal:
                            GameObject targetObject;
                            if (monObject.TARGET != null)
                            {
                                targetObject = monObject.TARGET;
                            }
                            else
                            {
                                GameMain gameMain = MonoSingleton<GameMain, DontDestroyable>.inst;

                                if (gameMain == null)
                                    return;

                                // Assigns the player character as TARGET so that Check_Target_Live
                                // in Attack_Target_Process finds a live target.
                                monObject.TARGET = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                                targetObject = monObject.TARGET;
                            }

                            MonsterAttackSlot slot1 = GetMonsterSkillSlotInfo();
                            if (slot1 == null)
                            {
                                return;
                            }

                            monObject.DEST_POS = targetObject.transform.position;

                            float distance1 = Vector3.Distance(monObject.transform.position, targetObject.transform.position);
                            if (distance1 <= (float)slot1.MaxRange)
                            {
                                monObject.StartSkill(slot1.Slot);
                            }
                            else
                            {                                
                                switch (state)
                                {
                                    case OBJECT_STATE.none:
                                        monObject.StartMove(targetObject.transform.position, false);
                                        break;
                                    case OBJECT_STATE.Normal:
                                        break;
                                }
                            }
                            break;

                        case OBJECT_STATE.ReAction:
                            break;
                    }
                    break;

                case (int)MINION_AI_STATUS.DEATH:
                case (int)MINION_AI_STATUS.SKILL_ATTACKING:
                case (int)MINION_AI_STATUS.REACTION_WAIT:
                case (int)MINION_AI_STATUS.IDLE_WAIT:
                    break;
            }
        }

        /// <summary>
        /// Advancing the step when an attack starts makes the next skill choice use the pattern's
        /// following step, wrapping at the step count.
        /// </summary>
        public void StartAttack()
        {
            currentMonsterPhaseAIStep++;
            Mon_AI_PatternInfo temp = null;
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;

                case MONSTER_PHASE.PHASE_1:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;

                case MONSTER_PHASE.PHASE_2:
                    temp = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (temp != null)
            {
                if (currentMonsterPhaseAIStep >= temp.Get_AIStepInfo_Count())
                {
                    currentMonsterPhaseAIStep = 0;
                }
            }
        }

        /// <summary>
        /// After an attack, the monster goes back to tracing, and tracing re-checks range before
        /// attacking again.
        /// </summary>
        public void EndAttack()
        {
            SetMonsterAI((int)MINION_AI_STATUS.TRACING);
        }

        public int GetCurrentStatus()
        {
            return currentAIStatus;
        }        

        /// <summary>
        /// Update returns immediately while this flag is set.
        /// </summary>
        public void SetAIStopFlag(bool bCheck)
        {
            bAIStop = bCheck;
        }

        public bool GetAIStopFlag()
        {
            return bAIStop;
        }

        #region extend AI
        /// <summary>
        /// Resets all condition slots, then enables extended AI only for guild races or
        /// sufficiently difficult stages that have table entries for this monster. It files the
        /// entries by type and arms the first entry of each type.
        /// </summary>
        private void Check_Enable_ExtendAI_Condition()
        {
            for (int i = 0; i < (int)MONSTER_AI_CONDITION_TYPE.Max; i++)
            {
                // Each slot gets a fresh empty entry while its type is set to none, so nothing is
                // armed until SetMonConditionInfo runs.
                current_Extend_AI_Info[i] = new MonConditionAIInfo();

                current_AI_Type[i] = MONSTER_AI_CONDITION_TYPE.none;

                // -1 marks that no entry of this type has been used, so the first Set_*_Info call
                // starts at index 0.
                ai_ArrayNum[i] = -1;
            }


            bool bEnable = false;

            StageController control = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();

            if (control != null)
            {
                // Kept in a field because the trigger and event handlers return early while it is
                // null.
                stageInfo = control.STAGE_INFO_DATA;
                if (stageInfo != null)
                {
                    STAGE_TYPE c_StageType = stageInfo.Stage_Type;

                    switch (c_StageType)
                    {
                        case STAGE_TYPE.GuildRace:
                            bEnable = true;                    
                            break;

                        default:
                            // Outside guild races, extended AI needs difficulty Hard or higher.
                            if ((int)stageInfo.Stage_Difficult >= (int)STAGE_DIFFICULTY.Hard)
                                bEnable = true;

                            break;
                    }
                }
            }

            if (bEnable == true)
            {
                // Entries are looked up by the monster's ConditionAI value from the condition
                // table.
                monConditionInfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_CONDITION_AI_INFO.GetMonsterConditionAI(monObject.MONSTER_INFO.ConditionAI);

                // Releasing every type disarms all slots and zeroes the timer and all three
                // counters before the new entries are armed.
                Release_Current_MonCondition();

                if (monConditionInfo != null)
                {
                    if (monConditionInfo.Count > 0)
                    {
                        bExtendAI = true;

                        // Registers the base object with StatisticManager. Skill-use, hit and
                        // death conditions are counted in Recieve_PlayInfo_From_Mng.
                        MonoSingleton<StatisticManager, DontDestroyable>.inst.Add_RecieveMsgObject(baseObject);

                        for (int i = 0; i < monConditionInfo.Count; i++)
                        {
                            if (monConditionInfo[i] == null)
                                continue;

                            // Each list keeps table order; null entries and types outside these
                            // four are dropped.
                            switch (monConditionInfo[i].Condition_Type)
                            {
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

                        // Arms the first entry of every non-empty list; types with no entries stay
                        // disarmed.
                        SetMonConditionInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Disarms one condition type, or all of them for Max, and zeroes its timer or counter. The
        /// active entry and ai_ArrayNum are kept, so the next Set_*_Info call moves on to the
        /// following entry.
        /// </summary>
        private void Release_Current_MonCondition(MONSTER_AI_CONDITION_TYPE Type = MONSTER_AI_CONDITION_TYPE.Max)
        {
            switch (Type)
            {
                case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
                    current_AI_Type[(int)Type] = MONSTER_AI_CONDITION_TYPE.none;
                    fStartTime = 0.0f;
                    break;

                case MONSTER_AI_CONDITION_TYPE.Action_EachTime:                
                    current_AI_Type[(int)Type] = MONSTER_AI_CONDITION_TYPE.none;
                    nActionEacthTimeCount = 0;
                    break;

                case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:                
                    current_AI_Type[(int)Type] = MONSTER_AI_CONDITION_TYPE.none;
                    nBeHitEachTimeCount = 0;
                    break;

                case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
                    current_AI_Type[(int)Type] = MONSTER_AI_CONDITION_TYPE.none;
                    nFriendlyDeathEachTimeCount = 0;
                    break;

                case MONSTER_AI_CONDITION_TYPE.Max:
                    for (int i = 0; i < (int)MONSTER_AI_CONDITION_TYPE.Max; i++)
                        current_AI_Type[i] = MONSTER_AI_CONDITION_TYPE.none;

                    fStartTime = 0.0f;

                    nActionEacthTimeCount = 0;

                    nBeHitEachTimeCount = 0;

                    nFriendlyDeathEachTimeCount = 0;
                    break;
            }
        }

        /// <summary>
        /// Arms the next entry of one type, or of all four for Max. Launch_Extend_AI calls it right
        /// after the matching release.
        /// </summary>
        private void SetMonConditionInfo(MONSTER_AI_CONDITION_TYPE Type = MONSTER_AI_CONDITION_TYPE.Max)
        {
            switch (Type)
            {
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

        /// <summary>
        /// Picks the next Time_Appoint entry round-robin and arms it. Example: with 3 entries and
        /// ai_ArrayNum at 2, the index becomes 3, wraps to 0, and entry 0 is armed. An empty list
        /// leaves the type disarmed.
        /// </summary>
        private void Set_TimeAppoint_Info()
        {
            int find_index = -1;
            int current_index = -1;

            if (timeappointList != null && timeappointList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] < 0)
                {
                    find_index = 0;
                }
                else
                {
                    current_index = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint];
                    current_index++;

                    if (current_index < timeappointList.Count)
                    {
                        find_index = current_index;
                    }
                    else
                    {
                        find_index = 0;
                        // The -1 is overwritten with find_index 0 a few lines below, so after
                        // wrapping the stored position is 0.
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = -1;
                    }
                }

                if (find_index > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = timeappointList[find_index];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = find_index;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = MONSTER_AI_CONDITION_TYPE.Time_Appoint;
                }
            }
        }

        /// <summary>
        /// Same round-robin as Set_TimeAppoint_Info, applied to the Action_EachTime entries.
        /// </summary>
        private void Set_ActionEachtime_Info()
        {
            int find_index = -1;
            int current_index = -1;

            if (actionEachTimeList != null && actionEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] < 0)
                {
                    find_index = 0;
                }
                else
                {
                    current_index = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime];
                    current_index++;

                    if (current_index < actionEachTimeList.Count)
                    {
                        find_index = current_index;
                    }
                    else
                    {
                        find_index = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = -1;
                    }
                }

                if (find_index > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = actionEachTimeList[find_index];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = find_index;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = MONSTER_AI_CONDITION_TYPE.Action_EachTime;
                }
            }
        }

        /// <summary>
        /// Same round-robin as Set_TimeAppoint_Info, applied to the BeHit_EachTime entries.
        /// </summary>
        private void Set_BeHitEachTime_Info()
        {
            int find_index = -1;
            int current_index = -1;

            if (beHitEachTimeList != null && beHitEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] < 0)
                {
                    find_index = 0;
                }
                else
                {
                    current_index = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime];
                    current_index++;

                    if (current_index < beHitEachTimeList.Count)
                    {
                        find_index = current_index;
                    }
                    else
                    {
                        find_index = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = -1;
                    }
                }

                if (find_index > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = beHitEachTimeList[find_index];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = find_index;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = MONSTER_AI_CONDITION_TYPE.BeHit_EachTime;
                }
            }
        }

        /// <summary>
        /// Same round-robin as Set_TimeAppoint_Info, applied to the Friendly_Death_EachTime
        /// entries.
        /// </summary>
        private void Set_FriendlyDeathEachTime_Info()
        {
            int find_index = -1;
            int current_index = -1;
            if (friendlyDeathEachTimeList != null && friendlyDeathEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] < 0)
                {
                    find_index = 0;
                }
                else
                {
                    current_index = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime];
                    current_index++;

                    if (current_index < friendlyDeathEachTimeList.Count)
                    {
                        find_index = current_index;
                    }
                    else
                    {
                        find_index = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = -1;
                    }
                }

                if (find_index > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = friendlyDeathEachTimeList[find_index];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = find_index;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime;
                }
            }
        }

        /// <summary>
        /// Defers during a reaction without releasing anything. The counter or timer stays at or
        /// past its threshold, so the next qualifying event or frame tries again.
        /// </summary>
        private void Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE Type)
        {
            OBJECT_STATE state = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (state == OBJECT_STATE.ReAction)
                return;

            // Replaced by the active entry for any of the four types. For other types, the empty
            // placeholder is launched; its Condition_Type is then checked against none and Max.
            MonConditionAIInfo condition_AI_Info = new MonConditionAIInfo();

            switch (Type)
            {
                case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
                    condition_AI_Info = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint];
                    break;

                case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
                    condition_AI_Info = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime];
                    break;

                case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
                    condition_AI_Info = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime];
                    break;

                case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
                    condition_AI_Info = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime];
                    break;
            }

            Launch_Extend_AI(condition_AI_Info);
        }

        /// <summary>
        /// Casts the entry's spell on the chosen targets and plays its sound when the spell type is
        /// known. In every case past the early returns, it then releases the condition and arms the
        /// next entry of the same type.
        /// </summary>
        private void Launch_Extend_AI(MonConditionAIInfo MonAIInfo)
        {
            if (MonAIInfo == null)
                return;

            if (MonAIInfo.Condition_Type <= MONSTER_AI_CONDITION_TYPE.none ||
                MonAIInfo.Condition_Type >= MONSTER_AI_CONDITION_TYPE.Max)
                return;

            List<GameObject> m_targetObject = new List<GameObject>();

            // An unknown spell index gives Max, and then nothing is cast and no sound plays, but
            // the condition is still released and advanced below.
            SPELL_TYPE_INDEX spelltype = SpellFactory.GetIntToSpellType(MonAIInfo.Spell_Index);

            if (spelltype != SPELL_TYPE_INDEX.Max)
            {
                switch (MonAIInfo.Target_Type)
                {
                    // This target type puts the monster's own object in the list, and the spell is
                    // applied to the monster itself.
                    case MONSTER_AUTO_SPELL_TARGET.Player:
                        m_targetObject.Add(baseObject.gameObject);
                        break;
                    // Every object of the three monster kinds, including this monster, is gathered
                    // from the object manager.
                    case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
                        List<GameObject> list = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetObjectListValues();
                        if (list != null)
                        {
                            foreach (GameObject gg in list)
                            {
                                if (gg == null)
                                    continue;

                                BaseObject b_obj = gg.GetComponent<BaseObject>();
                                if (b_obj != null)
                                {
                                    if (b_obj.OBJECTKIND == OBJECT_KIND.MON_BOSS || b_obj.OBJECTKIND == OBJECT_KIND.MON_ISOLATE || b_obj.OBJECTKIND == OBJECT_KIND.MON_MINION)
                                    {
                                        m_targetObject.Add(gg);
                                    }
                                }
                            }
                        }
                        break;
                    // The current target, or the player character when none is set.
                    case MONSTER_AUTO_SPELL_TARGET.Target:
                        if (monObject.TARGET != null)
                        {
                            m_targetObject.Add(monObject.TARGET);
                        }
                        else
                        {
                            m_targetObject.Add(MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER);
                        }
                        break;
                    // Without this component the method returns before release, so the condition
                    // stays armed with its counter or timer at the threshold.
                    case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
                        ObjectSkillMonster expo = monObject.GetComponent<ObjectSkillMonster>();
                        if (expo == null)
                            return;

                        m_targetObject = expo.GetAttackAbleObject();
                        break;
                }

                if (m_targetObject.Count > 0)
                {
                    for (int i = 0; i < m_targetObject.Count; i++)
                    {
                        if (m_targetObject[i] != null)
                        {
                            // Both table rows are looked up again for each target and used without
                            // null checks, so both must exist for Spell_Index.
                            SpellInfoData spellinfo = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetSpellInfoData(MonAIInfo.Spell_Index);
                            Txt_SpellInfoData txtInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(MonAIInfo.Spell_Index);

                            // A spell action is requested for each target; a null result skips
                            // that target.
                            GameActionBuffBase ba = SpellFactory.GetSpellAction(spelltype);
                            if (ba != null)
                            {
                                ba.spellName = txtInfo.Name;
                                ba.ResourcePosition_StartFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellinfo.Create_FX_Resource_Position);
                                ba.StartFX = spellinfo.Create_FX;
                                ba.ResourcePosition_KeepFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellinfo.Keep_FX_Resource_Position);
                                ba.KeepFX = spellinfo.Keep_FX;
                                ba.ResourcePosition_EndFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellinfo.Apply_FX_Resource_Position);
                                ba.EndFX = spellinfo.Apply_FX;
                                ba.SPELL_INDEX_TYPE = spelltype;
                                ba.SPELL_INDEX = MonAIInfo.Spell_Index;
                                // Effect_Duration and TickTime come from the table in milliseconds
                                // and are converted to seconds.
                                ba.delayTime = MathHelper.MilliSecond2Float(MonAIInfo.Effect_Duration);

                                ba._spellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(spellinfo.Damage_Type);
                                ba._spellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellinfo.Calculate_Type);
                                // Act_Value and Int_Value both take the condition entry's Value,
                                // while Spell_Value comes from the spell table.
                                ba.Act_Value = MonAIInfo.Value;
                                ba.Spell_Value = spellinfo.Value;
                                ba.Int_Value = MonAIInfo.Value;
                                ba.tickTime = MathHelper.MilliSecond2Float(MonAIInfo.TickTime);
                                ba.weaponGroup = GameUtil.StringToEnum<eWeaponGroup>(MonAIInfo.WeaponGroup);
                                ba.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(spellinfo.Effect_Type);
                                ba.SpellCategoryType = GameUtil.StringToEnum<SPELL_CATEGORY_TYPE>(spellinfo.Category_Type);
                                ba.Overlap_Count = spellinfo.Overlap_Count;

                                BaseObject targetObj = m_targetObject[i].GetComponent<BaseObject>();
                                if (targetObj != null)
                                {
                                    BUFF_RETURN isPossible = BUFF_RETURN.Max;

                                    switch (MonAIInfo.Target_Type)
                                    {
                                        // For the Player target type, the spell is initialised and
                                        // applied with the monster as both caster and receiver.
                                        case MONSTER_AUTO_SPELL_TARGET.Player:
                                            isPossible = ba.Init(baseObject, baseObject);
                                            if (isPossible == BUFF_RETURN.Success)
                                                baseObject.AddImmediateGameAction(ba, true);
                                            break;
                                        case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
                                            isPossible = ba.Init(baseObject, targetObj);
                                            if (isPossible == BUFF_RETURN.Success)
                                                targetObj.AddImmediateGameAction(ba, true);
                                            break;

                                        // Only these target types show the immune text; other
                                        // failed inits are silent.
                                        case MONSTER_AUTO_SPELL_TARGET.Target:
                                        case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
                                            isPossible = ba.Init(baseObject, targetObj);
                                            if (isPossible == BUFF_RETURN.Success)
                                                targetObj.AddImmediateGameAction(ba, true);
                                            else if(isPossible == BUFF_RETURN.Immune)
                                                targetObj.playSpellTextUI_Immune(ba.SPELL_INDEX, GameBaseDefine.ImmuneString);
                                            break;
                                    }
                                }
                            }
                        }
                    }                    
                }

                // The sound plays once per launch, after the target loop, even when no target
                // received the spell.
                GameActionSound gObject = new GameActionSound();
                gObject.soundName = MonAIInfo.Active_Sound_Resource;
                monObject.AddImmediateGameAction(gObject, true);

                
            }

            // 성공 하던 실패 하건 실행 된건 매 한가지....
            // 여기서 하자!!!
            MONSTER_AI_CONDITION_TYPE types = MonAIInfo.Condition_Type;
            // Releasing first zeroes the counter or timer, and SetMonConditionInfo then arms the
            // following entry of the same type.
            Release_Current_MonCondition(types);
            SetMonConditionInfo(types);
        }

        /// <summary>
        /// Counts the play events that drive the event-based conditions and launches a condition
        /// once its count reaches Condition_Value. Example: with Condition_Value 3, the third
        /// qualifying hit launches it, and the release zeroes the count.
        /// </summary>
        public void Recieve_PlayInfo_From_Mng(PlayTraceInfo PlayInfo)
        {
            if (bExtendAI == false)
                return;

            if (PlayInfo == null)
                return;

            if (stageInfo == null)
                return;

            // Uses the same stage, life and boss-incoming gates as the Time_Appoint trigger, but
            // does not check the target.
            if (baseObject.HP <= 0)
                return;

            StageController control = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if (control != null)
            {
                if (control.Is_Incomming_Boss_Status())
                    return;
            }

            switch (PlayInfo.Kind)
            {

                // 나에게 잡히는 명령만 확인
                // 내가 스킬을 사용하였는지의 여부를 체크

                case GAMEPLAY_KIND.MON_SKILL_USE:
                    // Counts only skill uses whose U_Index_2nd equals this monster's object key.
                    if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] == MONSTER_AI_CONDITION_TYPE.Action_EachTime)
                    {                        
                        if (baseObject.OBJECTKEY.KEY == PlayInfo.U_Index_2nd)
                        {
                            nActionEacthTimeCount++;

                            if(nActionEacthTimeCount >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime].Condition_Value)
                            {
                                Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Action_EachTime);
                            }
                        }
                    }
                    break;

                // Damage from any of the four sources counts when Tgt_Key equals this monster's
                // object key.
                case GAMEPLAY_KIND.HERO_DAMAGE_TO_MON:
                case GAMEPLAY_KIND.COOP_DAMAGE_TO_MON:
                case GAMEPLAY_KIND.PVP_DAMAGE_TO_MON:
                case GAMEPLAY_KIND.MON_DAMAGE_TO_MON:
                    if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] == MONSTER_AI_CONDITION_TYPE.BeHit_EachTime)
                    {                        
                        if (baseObject.OBJECTKEY.KEY == PlayInfo.Tgt_Key)
                        {
                            nBeHitEachTimeCount++;

                            if (nBeHitEachTimeCount >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime].Condition_Value)
                            {
                                Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.BeHit_EachTime);
                            }
                        }
                    }
                    break;

                // Counts every MON_DEATH whose U_Index differs from this monster's own key; the
                // dead object's kind is not checked.
                case GAMEPLAY_KIND.MON_DEATH:
                    if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] == MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime)
                    {
                        if (baseObject.OBJECTKEY.KEY != PlayInfo.U_Index)
                        {
                            nFriendlyDeathEachTimeCount++;
                            if (nFriendlyDeathEachTimeCount >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime].Condition_Value)
                            {
                                Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime);
                            }
                        }
                    }
                    break;
            }
        }
        #endregion extend AI
    }
}
