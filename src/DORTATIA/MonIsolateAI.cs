/*
 * Runs one monster's behaviour each time Update is called. It derives an HP phase that turns
 * passive skills on and off and chooses that phase's attack pattern. A small status machine then
 * moves the monster toward its target or the local character and starts a skill once that skill is
 * in range and off cooldown. On guild-race stages and Hard-or-higher stages it also loads
 * per-monster condition entries, counts elapsed time or reported game events, and casts each
 * entry's spell when a threshold is met. SetBaseObject must run before InitAI, and InitAI before
 * Update; StartAttack and EndAttack are called from outside to advance the pattern and end an
 * attack.
 */
using Packet;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Holds all AI state for a single monster, so each monster needs its own instance; nothing
    /// here is static or shared between monsters.
    /// </summary>
    public class MonIsolateAI : ScriptableObject
    {
        /// <summary>
        /// Phase values produced by Monster_PassiveSkill_Process. Starting at NONE makes the first
        /// HP check always count as a phase change.
        /// </summary>
        private MONSTER_PHASE currentMonsterPhase = MONSTER_PHASE.NONE;
        private MONSTER_PHASE preMonsterPhase = MONSTER_PHASE.NONE;

        private MONSTER_MOVE_TYPE moveType = MONSTER_MOVE_TYPE.Max;
        /// <summary>
        /// Status held before the last successful SetMonsterAI. It is overwritten on every accepted
        /// call, including one that sets the same status again.
        /// </summary>
        private int prevAIStatus;
        /// <summary>
        /// Stored as an int holding MON_ISOLATE_AI_STATUS_TYPE values; Mon_Isolate_AI_Process
        /// dispatches on it.
        /// </summary>
        private int currentAIStatus;
        private BaseObject baseObject;
        private MonsterObject monObject;
        private ObjectSkillSlotMonster monSkillSlot;

        /// <summary>
        /// A value of zero or less means the trace throttle has not started; Trace_Dest_Position
        /// stamps it with Time.time on its first call.
        /// </summary>
        private float startTraceTargetTime;
        
        /// <summary>
        /// Index into the current phase's AI step list. It is reset to 0 on every phase change and
        /// advanced with wrap-around by StartAttack or Increase_CurrentAIStep.
        /// </summary>
        private int currentMonsterPhaseAIStep = 0;
        /// <summary>
        /// While true, Update returns at once. No other state is reset, so the AI resumes where it
        /// left off when the flag is cleared.
        /// </summary>
        private bool bAIStop = false;
        // 몬스터 추가 AI 도입
        private bool bExtendAI                                 = false;
        /// <summary>
        /// Cached from the stage controller in Check_Enable_ExtendAI_Condition. While it stays
        /// null, the time and event triggers never fire.
        /// </summary>
        private StageInfoData stageInfo                        = null;

        /// <summary>
        /// All condition entries loaded for this monster; the four lists below hold the same
        /// entries split by Condition_Type.
        /// </summary>
        private List<MonConditionAIInfo> monConditionInfo      = new List<MonConditionAIInfo>();
        /// <summary>
        /// Each list is cycled in order by its Set_*_Info method. One entry per condition type is
        /// active at a time.
        /// </summary>
        private List<MonConditionAIInfo> timeappointList       = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> actionEachTimeList    = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> beHitEachTimeList     = new List<MonConditionAIInfo>();
        private List<MonConditionAIInfo> friendlyDeathEachTimeList = new List<MonConditionAIInfo>();

        /// <summary>
        /// These three arrays are indexed by the MONSTER_AI_CONDITION_TYPE integer value: the
        /// active entry, a marker equal to the type while that trigger is armed (none when
        /// disarmed), and the list index of the active entry.
        /// </summary>
        private MonConditionAIInfo[] current_Extend_AI_Info    = new MonConditionAIInfo[(int)MONSTER_AI_CONDITION_TYPE.Max];
        private MONSTER_AI_CONDITION_TYPE[] current_AI_Type    = new MONSTER_AI_CONDITION_TYPE[(int)MONSTER_AI_CONDITION_TYPE.Max];
        /// <summary>
        /// -1 means no entry has been picked yet for that type, so the next Set_*_Info call starts
        /// at index 0.
        /// </summary>
        private int[] ai_ArrayNum                              = new int[(int)MONSTER_AI_CONDITION_TYPE.Max];

        /// <summary>
        /// Time.time when the Time_Appoint countdown began. Zero means it has not started, and
        /// Release_Current_MonCondition resets it to zero after each launch.
        /// </summary>
        private float fStartTime                               = 0.0f;
        /// <summary>
        /// Event counters compared against Condition_Value in Recieve_PlayInfo_From_Mng; each one
        /// returns to zero when its trigger launches.
        /// </summary>
        private int nActionEacthTimeCount                      = 0;
        private int nBeHitEachTimeCount                        = 0;
        private int nFriendlyDeathEachTimeCount                = 0;

        // Init
        public void InitAI()
        {
            // Without a base object, InitAI leaves monObject null, and Update then does nothing.
            if (baseObject == null)
                return;

            // Both components are read from the base object's GameObject; later code uses them
            // without rechecking for null.
            monObject = this.baseObject.gameObject.GetComponent<MonsterObject>();
            if(monObject == null)
            {
            
            }

            monSkillSlot = this.baseObject.gameObject.GetComponent<ObjectSkillSlotMonster>();

            moveType = monObject.Monster.monsterMoveType;
            // Clearing the target makes the first ATTACK transition in SwitchCondition fill it
            // with the local character.
            if (monObject.TARGET != null)
                monObject.TARGET = null;

            // 패시브 스킬 
            Monster_PassiveSkill_Process();

            // AI 
            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);

            // 몬스터 추가 AI 도입
            Check_Enable_ExtendAI_Condition();
        }

        // Update
        public void Update()
        {
            // Returns early when InitAI has not run or found no MonsterObject.
            if (monObject == null)
                return;
            // The order below matters: the phase is refreshed before a skill is chosen, and a
            // ReAction state is caught before the status machine runs.
            if (GetAIStopFlag())
                return;

            // Passive_Process
            Monster_PassiveSkill_Process();

            // 비정상적 상태 체킹
            Check_UnNormal_Status();

            // 격리 몬스터 AI
            Mon_Isolate_AI_Process();
            // 몬스터 추가 AI 도입
            Extend_AI_TimeAppoint_Process();
        }

        /// <summary>
        /// Switches to DEATH and reports true once HP is zero or below; otherwise reports false.
        /// </summary>
        private bool Check_Death_Status()
        {
            if(monObject != null)
            {
                if (monObject.aspBase.HP <= 0)
                {
                    SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.DEATH);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recomputes the HP phase on every call, but only does work when the phase changes. On a
        /// change it resets the AI step and starts or ends each configured passive slot whose
        /// enable or disable phase matches.
        /// </summary>
        private void Monster_PassiveSkill_Process()
        {
            // Expects MAXHP above zero, since it is the divisor below.
            int nCurretn_Hp = monObject.aspBase.HP;
            int nMax_HP     = monObject.aspBase.MAXHP;

            // Integer division truncates. For example, HP 609 of 1000 gives 60909 / 1000 = 60,
            // which falls in PHASE_1.
            int nCurrentPercent = (nCurretn_Hp * 100) / nMax_HP;

            var currentPhase = MONSTER_PHASE.NONE;
            // Above 60 percent is PHASE_0, 31 to 60 percent is PHASE_1, and 30 percent or below is
            // PHASE_2. For example, 450 of 1000 HP gives 45, so PHASE_1.
            if (nCurrentPercent >= 61)
                currentPhase = MONSTER_PHASE.PHASE_0;
            else if (nCurrentPercent >= 31)
                currentPhase = MONSTER_PHASE.PHASE_1;
            else
                currentPhase = MONSTER_PHASE.PHASE_2;

            // With no phase change, passives are left as they are, so each start or end call
            // happens once per transition rather than once per Update.
            if (currentPhase == currentMonsterPhase)
                return;

            preMonsterPhase = currentMonsterPhase;
            currentMonsterPhase = currentPhase;
            // A new phase uses a different pattern from Mon_AI_Pattern, so its step counter starts
            // at that pattern's first step.
            currentMonsterPhaseAIStep = 0;

            // A slot is handled only when its skill index is above zero. Its enable and disable
            // strings are compared against the new phase.
            if (monObject.MONSTER_INFO != null)
            {
                MONSTER_PHASE enablePhase = MONSTER_PHASE.NONE;
                MONSTER_PHASE disablePhase = MONSTER_PHASE.NONE;
                // 0
                if (monObject.MONSTER_INFO.Passive01_SkillIndex > 0) 
                {
                    // enablePhase and disablePhase are reused for each slot, and each one is
                    // reassigned before use.
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive01_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive01_Disable_HP);
                    ControlMonsterPassiveSkill(currentPhase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_0);
                }
                else { }
                // 1
                if (monObject.MONSTER_INFO.Passive02_SkillIndex > 0)
                {
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive02_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive02_Disable_HP);
                    ControlMonsterPassiveSkill(currentPhase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_1);
                }
                else { }
                // 2
                if (monObject.MONSTER_INFO.Passive03_SkillIndex > 0) 
                {
                    enablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive03_Enable_HP);
                    disablePhase = Convert_String_To_MonsterPhase(monObject.MONSTER_INFO.Passive03_Disable_HP);
                    ControlMonsterPassiveSkill(currentPhase, enablePhase, disablePhase, MON_SKILL_SLOT.PSV_2);
                }
                else { }
            }
        }

        /// <summary>
        /// Maps table strings to phases by exact match: AI_100 gives PHASE_0, AI_60 gives PHASE_1
        /// and AI_30 gives PHASE_2. Anything else gives MAX, and MAX never equals a computed phase,
        /// so that passive is never toggled on that side.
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

            // Unrecognised strings share the MAX result with the explicit "MAX" string.
            return MONSTER_PHASE.MAX;
        }

        /// <summary>
        /// Maps the two normal-attack names and the seven active-skill names to their slots by
        /// exact match; any other string gives NONE.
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
        /// Acts only when the skill slot component has a slot for SlotInfo. If the enable and
        /// disable phases are equal, the passive is started and then ended in the same call.
        /// </summary>
        private void ControlMonsterPassiveSkill(MONSTER_PHASE CurrentPhase, MONSTER_PHASE EnablePhase, 
            MONSTER_PHASE DisablePhase, MON_SKILL_SLOT SlotInfo)
        {
            // The enable check runs before the disable check, so their order decides the final
            // state when both match.
            if (CurrentPhase == EnablePhase)
            {
                MonsterAttackSlot mon_attack_slot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
                if (mon_attack_slot != null)
                {
                    monObject.StartPassiveSkill(SlotInfo);
                }
            }

            if (CurrentPhase == DisablePhase)
            {
                MonsterAttackSlot mon_attack_slot = monSkillSlot.GetMonsterSkillSlot(SlotInfo);
                if (mon_attack_slot != null)
                {
                    monObject.EndPassiveSkill(SlotInfo);
                }
            }
        }

        //Check ReAction
        private void Check_UnNormal_Status()
        {
            // Moves the AI into REACTION whenever the process is in a ReAction sequence block, so
            // the recovery branch of Mon_Isolate_AI_Process takes over.
            var currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
            switch (currentState)
            {
                case OBJECT_STATE.ReAction:
                    // The guard avoids calling SetMonsterAI again on later Updates, which would
                    // copy REACTION into prevAIStatus.
                    if (currentAIStatus != (int)MON_ISOLATE_AI_STATUS_TYPE.REACTION)
                        SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.REACTION);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the handler for the current status. Statuses not listed in this switch do nothing.
        /// </summary>
        private void Mon_Isolate_AI_Process()
        {
            switch (currentAIStatus)
            {
                case (int)MON_ISOLATE_AI_STATUS_TYPE.SPAWN:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.IDLE:
                    break;
                // TRACE_DEST and TRACE_TARGET use the same routine. TRACE_TARGET differs only in
                // that SwitchCondition fills in the target when entering it.
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST:
                    Trace_Dest_Position();
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_TARGET:
                    Trace_Dest_Position();
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.ATTACK:
                    Attack_Target_Process();
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.COMBAT:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.DIE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.ONLIEN:
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REVIVE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REACTION:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.END:
                    // Recovery statuses wait until the sequence block leaves ReAction. A Death
                    // block moves to DEATH; any other block resumes tracing.
                    var currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
                    switch(currentState)
                    {
                        case OBJECT_STATE.ReAction:
                            break;
                        case OBJECT_STATE.Death:
                            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.DEATH);
                            break;
                        default:
                            // While a disabling buff is found, the status stays unchanged and this
                            // check repeats on the next Update.
                            if (monObject.PROCESS.Found_Disable_Buff())
                                return;
                            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);
                            break;
                    }
                    break;
            }
        }

        // 몬스터 추가 AI 도입
        //==========================================================================
        // Check!
        // 발동조건을 체크하는 것은 적절하지 않다.
        // Update 를 TimeAppoint Function으로 대처하자.
        //==========================================================================
        private bool Check_TimeAppoint_Condition()
        {
            // Gates the Time_Appoint countdown. Extended AI must be on, the stage known, the
            // monster alive, the trigger armed, no boss arriving, and any set target still alive.
            if (bExtendAI == false)
                return false;

            if (stageInfo == null)
                return false;

            // While this check fails, fStartTime is left as it is, so time spent paused still
            // counts toward the threshold.
            if (baseObject.HP <= 0)
                return false;

            // Entries are filled with fresh objects by Check_Enable_ExtendAI_Condition; before
            // that runs, this slot is null.
            if (current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] == null)
                return false;

            // The slot reads Time_Appoint only after Set_TimeAppoint_Info has picked an entry;
            // Release_Current_MonCondition sets it back to none.
            if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] != MONSTER_AI_CONDITION_TYPE.Time_Appoint)
                return false;

            // The stage controller may be absent; in that case the boss check is skipped, not
            // treated as failing.
            StageController stage_control = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if (stage_control != null && stage_control.Is_Incomming_Boss_Status())
                return false;

            // A target without a BaseObject does not block the timer; only a found BaseObject with
            // HP at zero or below does.
            if (monObject.TARGET !=  null)
            {
                BaseObject target_base_obj = monObject.TARGET.GetComponent<BaseObject>();
                if(target_base_obj != null && target_base_obj.HP <= 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The first call that passes the gate starts the clock; later calls compare the elapsed
        /// seconds against the entry's Condition_Value.
        /// </summary>
        private void Extend_AI_TimeAppoint_Process()
        {
            if (!Check_TimeAppoint_Condition())
                return;

            // Zero marks an unstarted timer, so a launch that resets fStartTime to zero makes the
            // next passing call start a new countdown.
            if (fStartTime <= 0.0f)
                fStartTime = Time.time;
            else
            {
                // For example, a start at 5.0 with Condition_Value 10 launches on the first call
                // at 15.0 or later. If the launch is deferred by a ReAction block, the timer is
                // not reset and the launch is retried on the next call.
                float fElapsedTime =  Time.time - fStartTime;
                if (fElapsedTime >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint].Condition_Value)
                {
                    Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Time_Appoint);
                }
            }
        }

        // 목적지 이동
        private void Trace_Dest_Position()
        {
            // Re-evaluates the chase at most every 0.2 seconds. The first call only records the
            // start time.
            if (startTraceTargetTime <= 0)
            {
                startTraceTargetTime = Time.time;
            }
            else
            {
                float pastTime = Time.time - startTraceTargetTime;

                // Early returns inside this branch leave the stamp unchanged, so the check is
                // retried on the very next call and not after another 0.2 seconds.
                if (pastTime > 0.2f)
                {
                    // Movement is not driven while a skill, battle or reaction sequence is in
                    // progress.
                    OBJECT_STATE currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
                    if (currentState == OBJECT_STATE.SkillBattle
                        || currentState == OBJECT_STATE.Battle
                        || currentState == OBJECT_STATE.ReAction)
                        return;

                    // With no target set, the local character is used for this check only; TARGET
                    // stays null until SwitchCondition fills it.
                    GameObject targetObj;
                    if(monObject.TARGET != null)
                    {
                        targetObj = monObject.TARGET;
                    }
                    else
                    {
                        GameMain singleton = MonoSingleton<GameMain, DontDestroyable>.inst;
                        if (singleton == null)
                            return;
                        // The GameMain check above only requires that singleton to exist; the
                        // position comes from GameObjectManager.
                        targetObj = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                    }

                    // A null result, for example because the chosen skill is still on cooldown,
                    // stops this check. The monster neither moves nor attacks until a usable skill
                    // comes up.
                    MonsterAttackSlot mon_attack_slot = GetMonsterSkillSlotInfo();
                    if (mon_attack_slot == null)
                        return;

                    // The destination is refreshed on every evaluation, even when the monster does
                    // not start a new move.
                    monObject.DEST_POS = targetObj.transform.position;
                    float AppDistancePass = Vector3.Distance(monObject.transform.position, targetObj.transform.position);

                    // Range comes from the skill picked for this step. For example, MaxRange 3 and
                    // a distance of 2.5 switch to ATTACK.
                    if (AppDistancePass <= (float)mon_attack_slot.MaxRange)
                    {
                        SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.ATTACK);
                    }
                    else
                    {
                        // A new move is started only from the none state; Normal and ReAction
                        // leave any current action alone.
                        switch (currentState)
                        {
                            case OBJECT_STATE.none:
                                monObject.StartMove(targetObj.transform.position);
                                break;
                            case OBJECT_STATE.Normal:
                                break;
                            case OBJECT_STATE.ReAction:
                                break;
                        }
                    }

                    // Restarting the throttle here means the next evaluation is at least 0.2
                    // seconds away.
                    startTraceTargetTime = Time.time;
                }
            }
        }

        // 공격
        private void Attack_Target_Process()
        {
            // Drives an attack each call. It starts the chosen skill when the target is in range
            // and returns to tracing when the target dies or moves out of range.
            OBJECT_STATE currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (currentState == OBJECT_STATE.ReAction)
                return;

            // A dead or missing target is cleared, and tracing resumes toward the local character.
            if (!Check_Target_Live())
            {
                monObject.TARGET = null;
                SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);
                return;
            }
            
            // The skill is chosen again on every call. With two or three valid actions the pick is
            // random, so it may differ from the skill whose range was checked while tracing.
            MonsterAttackSlot mon_attack_slot = GetMonsterSkillSlotInfo();
            if (mon_attack_slot == null)
            {
                return;
            }

            // TARGET is non-null here because Check_Target_Live returned true.
            float distance = Vector3.Distance(monObject.transform.position, monObject.TARGET.transform.position);
            switch (currentState)
            {
                // From the none state, an out-of-range target sends the AI back to tracing instead
                // of waiting.
                case OBJECT_STATE.none:
                    {
                        if (distance <= (float)mon_attack_slot.MaxRange)
                        {
                            monObject.StartSkill(mon_attack_slot.Slot);
                        }
                        else
                        {
                            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);
                        }
                    }
                    break;
                // From Normal, an out-of-range target leaves the status at ATTACK, and the range
                // is checked again on the next call.
                case OBJECT_STATE.Normal:
                    {
                        if (distance <= (float)mon_attack_slot.MaxRange)
                        {
                            monObject.StartSkill(mon_attack_slot.Slot);
                        }
                    }
                    break;
                // During skill wind-up or execution, the AI only watches the range. Once the
                // target exceeds it, the status returns to TRACE_DEST.
                case OBJECT_STATE.SkillPre:
                case OBJECT_STATE.SkillBattle:
                    {
                        if (distance > (float)mon_attack_slot.MaxRange)
                        {
                            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Must be called before InitAI, which returns immediately while the base object is null.
        /// </summary>
        public void SetBaseObject(BaseObject Obj)
        {
            this.baseObject = Obj;
        }

        /// <summary>
        /// Statuses at or below NONE and at or above MAX are ignored. An accepted status is
        /// recorded along with the previous one, and SwitchCondition then runs its entry actions.
        /// </summary>
        public void SetMonsterAI(int Status)
        {
            // Both bounds are exclusive, so NONE and MAX themselves are rejected.
            if (Status <= (int)MON_ISOLATE_AI_STATUS_TYPE.NONE||
                Status >= (int)MON_ISOLATE_AI_STATUS_TYPE.MAX)
                return;

            // Check Status
            if (!Check_Mon_Isolate_Enable_Status(Status))
                return;

            // prevAIStatus must be updated before SwitchCondition runs, because SwitchCondition
            // reads both fields.
            prevAIStatus = currentAIStatus;
            currentAIStatus = Status;
            SwitchCondition();
        }

        // 공격할 스킬을 정한다.
        private MonsterAttackSlot GetMonsterSkillSlotInfo()
        {
            // Picks the attack slot for the current step of the current phase's pattern. It
            // returns null when the phase has no pattern, the step is missing, no valid action is
            // chosen, or the chosen skill is on cooldown.
            Mon_AI_PatternInfo info = null;
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;
                case MONSTER_PHASE.PHASE_1:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;
                case MONSTER_PHASE.PHASE_2:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (info == null)
                return null;

            // The step index is read but not advanced here; StartAttack or Increase_CurrentAIStep
            // advance it.
            AIStepInfo curAIStepInfo = info.Get_AIStepInfo(currentMonsterPhaseAIStep);

            if (curAIStepInfo != null)
            {
                // Only actions whose slot value lies between 0 and 8 are counted as valid.
                int nValidActionCount = 0;

                MON_SKILL_SLOT enableAction01 = MON_SKILL_SLOT.NONE;
                enableAction01 = Convert_String_to_MonSkillSlot(curAIStepInfo.Action_01);
                // The count selects among the first N actions by position, so valid actions are
                // expected to fill Action_01 onward without gaps.
                if ((int)enableAction01 > -1 && (int)enableAction01 < 9)
                    nValidActionCount++;

                MON_SKILL_SLOT enableAction02 = MON_SKILL_SLOT.NONE;
                enableAction02 = Convert_String_to_MonSkillSlot(curAIStepInfo.Action_02);
                if ((int)enableAction02 > -1 && (int)enableAction02 < 9)
                    nValidActionCount++;

                MON_SKILL_SLOT enableAction03 = MON_SKILL_SLOT.NONE;
                enableAction03 = Convert_String_to_MonSkillSlot(curAIStepInfo.Action_03);
                if ((int)enableAction03 > -1 && (int)enableAction03 < 9)
                    nValidActionCount++;

                MonsterAttackSlot callSlotInfo = null;
                MON_SKILL_SLOT realSlotInfo = MON_SKILL_SLOT.NONE;

                // A count of zero leaves realSlotInfo at NONE, and the method returns null.
                switch (nValidActionCount)
                {
                    case 1:
                        realSlotInfo = enableAction01;
                        break;
                    case 2:
                        // With two actions, a roll above 0 in the range -10 to 10 picks Action_01;
                        // otherwise Action_02 is used, so each gets about half the picks.
                        float fProb = Random.Range(-10.0f, 10.0f);
                        if (fProb > 0.0f)
                            realSlotInfo = enableAction01;
                        else
                            realSlotInfo = enableAction02;
                        break;
                    case 3:
                        // With three actions over the range -15 to 15, a roll of 5 or more gives
                        // Action_01, -5 up to 5 gives Action_02, and the rest gives Action_03, so
                        // each covers one third of the range.
                        float fProb1 = Random.Range(-15.0f, 15.0f);
                        if (fProb1 >= 5.0f)
                            realSlotInfo = enableAction01;
                        else if (fProb1 >= -5.0f)
                            realSlotInfo = enableAction02;
                        else
                            realSlotInfo = enableAction03;
                        break;
                }

                // The same 0 to 8 validity check is applied to the chosen slot before it is looked
                // up.
                if ((int)realSlotInfo > -1 && (int)realSlotInfo < 9)
                {
                    callSlotInfo = monSkillSlot.GetMonsterSkillSlot(realSlotInfo);
                    if (callSlotInfo != null)
                    {
                        // Cool Time 체크
                        if ((int)callSlotInfo.Cooltime > 1000)
                        {
                            // The cooldown is checked only when Cooltime exceeds 1000; any
                            // cooldown of 1000 or less is never blocked here.
                            float fTimePast = (Time.time - (float)callSlotInfo.fStartSkilltime);
                            // Cooltime is in milliseconds. For example, 3000 becomes 3.0 seconds.
                            float fCooltime = ((int)callSlotInfo.Cooltime) * 0.001f;
                            float fAdjTime = 0.0f;
                            // Every AddTimeList entry that is non-null and has a known spell index
                            // adds its fValue seconds. For example, one entry of 0.5 makes the
                            // wait 3.5 seconds.
                            for (int ibe = 0; ibe < callSlotInfo.AddTimeList.Count; ibe++)
                            {
                                if (callSlotInfo.AddTimeList[ibe] != null && callSlotInfo.AddTimeList[ibe].SpellIndex != SPELL_TYPE_INDEX.Max)
                                {
                                    fAdjTime = fAdjTime + callSlotInfo.AddTimeList[ibe].fValue;
                                }
                            }

                            // If no more than the adjusted cooldown has passed since
                            // fStartSkilltime, the slot is treated as unusable and null is
                            // returned.
                            if (fTimePast <= (fCooltime + fAdjTime))
                                callSlotInfo = null;
                        }
                    }
                }

                if (callSlotInfo != null)
                    return callSlotInfo;
            }          

            return null;
        }

        /// <summary>
        /// Advances the pattern step by one and wraps it to 0 at the end of the current phase's
        /// step list. For example, with 3 steps, step 2 becomes 3 and then wraps to 0.
        /// </summary>
        public void Increase_CurrentAIStep()
        {
            // The step is incremented even when the phase has no pattern; it is wrapped only when
            // a pattern exists.
            currentMonsterPhaseAIStep = currentMonsterPhaseAIStep + 1;
            
            Mon_AI_PatternInfo info = null;
            switch(currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;
                case MONSTER_PHASE.PHASE_1:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;
                case MONSTER_PHASE.PHASE_2:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (info != null)
            {
                // The wrap uses the step count of the current phase's pattern.
                if (currentMonsterPhaseAIStep >= info.Get_AIStepInfo_Count())
                    currentMonsterPhaseAIStep = 0;
            }
        }

        /// <summary>
        /// Accepts every status.
        /// </summary>
        private bool Check_Mon_Isolate_Enable_Status(int Status)
        {
            return true;
        }

        // AI에 사용되는 조건들이 충족되는지 검사한다.
        private bool Check_Target_Live()
        {
            // A target with no BaseObject is treated as alive; a null target is treated as not
            // alive.
            if (monObject.TARGET != null)
            {
                BaseObject basObject = monObject.TARGET.GetComponent<BaseObject>();
                if (basObject != null && basObject.aspBase.HP <= 0)
                    return false;

                return true;
            }

            return false;
        }

        // 상태에 따른 조건 교체
        private void SwitchCondition()
        {
            // Runs entry actions for the new status. The switch on prevAIStatus selects no action.
            OBJECT_STATE curState = monObject.PROCESS.GetCurrentSequenceBlockType();
            switch (prevAIStatus)
            {
                case (int)MON_ISOLATE_AI_STATUS_TYPE.NONE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.SPAWN:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.IDLE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_TARGET:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.ATTACK:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.COMBAT:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.DIE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REVIVE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REACTION:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.END:
                    break;
            }

            switch (currentAIStatus)
            {
                case (int)MON_ISOLATE_AI_STATUS_TYPE.SPAWN:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.IDLE:
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST:
                    {
                    }
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_TARGET:
                    {
                        GameObject targetObj;
                        // Entering TRACE_TARGET fixes a missing target to the local character, so
                        // later checks see a real target.
                        if (monObject.TARGET != null)
                        {
                            targetObj = monObject.TARGET;
                        }
                        else
                        {
                            GameMain singleton = MonoSingleton<GameMain, DontDestroyable>.inst;
                            if (singleton == null)
                                return;
                            // Here the fallback is written into TARGET itself, unlike in
                            // Trace_Dest_Position.
                            monObject.TARGET = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                            targetObj = monObject.TARGET;
                        }
                    }
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.ATTACK:
                    // Entering ATTACK fills a missing target only from the none or Normal state.
                    // In other states TARGET may stay null, and Attack_Target_Process then sends
                    // the AI back to TRACE_DEST.
                    switch (curState)
                    {
                        case OBJECT_STATE.none:
                        case OBJECT_STATE.Normal:
                            GameObject targetObj;
                            if (monObject.TARGET != null)
                            {
                                targetObj = monObject.TARGET;
                            }
                            else
                            {
                                GameMain singleton = MonoSingleton<GameMain, DontDestroyable>.inst;
                                if (singleton == null)
                                    return;

                                monObject.TARGET = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER;
                                targetObj = monObject.TARGET;
                            }
                            break;
                        case OBJECT_STATE.ReAction:
                            break;
                    }
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.COMBAT:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.DIE:
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.ONLIEN:
                    break;
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REVIVE:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.REACTION:
                case (int)MON_ISOLATE_AI_STATUS_TYPE.END:
                    break;
            }
        }

        /// <summary>
        /// Advances the pattern step the same way as Increase_CurrentAIStep, wrapping to 0 at the
        /// end of the phase's step list. It does not change the AI status.
        /// </summary>
        public void StartAttack()
        {
            // Advancing here means the next GetMonsterSkillSlotInfo call reads the following step
            // of the pattern.
            currentMonsterPhaseAIStep = currentMonsterPhaseAIStep + 1;

            Mon_AI_PatternInfo info = null;
            switch (currentMonsterPhase)
            {
                case MONSTER_PHASE.PHASE_0:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[0];
                    break;
                case MONSTER_PHASE.PHASE_1:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[1];
                    break;
                case MONSTER_PHASE.PHASE_2:
                    info = monObject.MONSTER_INFO.Mon_AI_Pattern[2];
                    break;
            }

            if (info != null)
            {
                if (currentMonsterPhaseAIStep >= info.Get_AIStepInfo_Count())
                    currentMonsterPhaseAIStep = 0;
            }
        }

        /// <summary>
        /// Returns the status machine to tracing, so the next Update re-checks range with the next
        /// step's skill.
        /// </summary>
        public void EndAttack()
        {
            SetMonsterAI((int)MON_ISOLATE_AI_STATUS_TYPE.TRACE_DEST);
        }

        public int GetCurrentStatus()
        {
            return currentAIStatus;
        }

        /// <summary>
        /// Pausing only stops Update from running; status, timers and counters keep their values.
        /// </summary>
        public void SetAIStopFlag(bool bCheck)
        {
            bAIStop = bCheck;
        }

        public bool GetAIStopFlag()
        {
            return bAIStop;
        }
        // 몬스터 추가 AI 도입
        private void Check_Enable_ExtendAI_Condition()
        {
            // 초기화
            for (int i = 0; i < (int)MONSTER_AI_CONDITION_TYPE.Max; i++)
            {
                // Every slot gets a fresh entry, an unarmed type and index -1, so later null
                // checks on current_Extend_AI_Info do not reject it.
                current_Extend_AI_Info[i] = new MonConditionAIInfo();
                current_AI_Type[i]        = MONSTER_AI_CONDITION_TYPE.none;
                ai_ArrayNum[i]            = -1;
            }

            // 적용조건 확인
            // 길드 레이스 스테이지 또는 어려움 난이도 이상의 스테이지에서만 적용된다.
            bool bEnable = false;
            // Without a stage controller, bEnable stays false, and extended AI remains off without
            // an early return.
            StageController stage_control = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if(stage_control != null)
            {
                stageInfo = stage_control.STAGE_INFO_DATA;
                if(stageInfo != null)
            {
                    // Guild-race stages always qualify; other stages qualify when their difficulty
                    // value is at least that of Hard.
                    if(stageInfo.Stage_Type == STAGE_TYPE.GuildRace)
                    {
                        bEnable = true;
                    }
                    else if ((int)stageInfo.Stage_Difficult >= (int)STAGE_DIFFICULTY.Hard)
                {
                    bEnable = true;
                }
            }
                else 
            {
                    return;
            }
            }

            if(bEnable)
            {
                // Entries are looked up by the monster's ConditionAI key. A null or empty result
                // leaves bExtendAI false.
                monConditionInfo = MonoSingleton<TableManager, DontDestroyable>.inst.MONSTER_CONDITION_AI_INFO.GetMonsterConditionAI(monObject.MONSTER_INFO.ConditionAI);
                // With no argument, this disarms all condition types and zeroes the timer and
                // every counter.
                Release_Current_MonCondition();

                if(monConditionInfo != null)
                {
                    if(monConditionInfo.Count > 0)
                    {
                        // Extended AI is enabled only when at least one entry exists, which also
                        // enables Recieve_PlayInfo_From_Mng.
                        bExtendAI = true;

                        // Registers the base object with StatisticManager through
                        // Add_RecieveMsgObject.
                        MonoSingleton<StatisticManager, DontDestroyable>.inst.Add_RecieveMsgObject(baseObject);

                        // 각 조건별 최초값 설정
                        for (int j = 0; j < monConditionInfo.Count; j++)
                        {
                            if (monConditionInfo[j] != null)
                            {
                                // Entries are appended to the type lists in table order, which
                                // sets their cycling order. Entries of any other type are ignored.
                                switch (monConditionInfo[j].Condition_Type)
                                {
                                    case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
                                        timeappointList.Add(monConditionInfo[j]);
                                        break;
                                    case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
                                        actionEachTimeList.Add(monConditionInfo[j]);
                                        break;
                                    case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
                                        beHitEachTimeList.Add(monConditionInfo[j]);
                                        break;
                                    case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
                                        friendlyDeathEachTimeList.Add(monConditionInfo[j]);
                                        break;
                                }
                            }
                        }

                        // Arms the first entry of every non-empty type list.
                        SetMonConditionInfo();
                    }
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Disarms one trigger type and zeroes its timer or counter, or all of them when called
        /// with Max. The active entry and its list index are kept, so the next Set call moves on
        /// from there.
        /// </summary>
        private void Release_Current_MonCondition(MONSTER_AI_CONDITION_TYPE Type = MONSTER_AI_CONDITION_TYPE.Max)
        {
            switch(Type)
            {
                case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = MONSTER_AI_CONDITION_TYPE.none;
                    fStartTime = 0.0f;
                    break;
                case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = MONSTER_AI_CONDITION_TYPE.none;
                    nActionEacthTimeCount = 0;
                    break;
                case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = MONSTER_AI_CONDITION_TYPE.none;
                    nBeHitEachTimeCount = 0;
                    break;
                case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = MONSTER_AI_CONDITION_TYPE.none;
                    nFriendlyDeathEachTimeCount = 0;
                    break;
                // Max is the default, so a call with no argument resets everything.
                case MONSTER_AI_CONDITION_TYPE.Max:
                    for (int i = 0; i < (int)MONSTER_AI_CONDITION_TYPE.Max; i++)
                    {
                        current_AI_Type[i] = MONSTER_AI_CONDITION_TYPE.none;
                    }
                    fStartTime              =  0.0f;
                    nActionEacthTimeCount   =  0;
                    nBeHitEachTimeCount     =  0;
                    nFriendlyDeathEachTimeCount = 0;
                    break;
            }
        }

        /// <summary>
        /// Arms the next entry for one type, or for all four types when called with Max.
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
        /// Moves to the next Time_Appoint entry in a cycle and arms it. For example, with two
        /// entries the index goes -1 to 0, then 1, then back to 0.
        /// </summary>
        private void Set_TimeAppoint_Info()
        {
            int temp_Num                                         = -1;
            int prev_Num                                         = -1;

            if (timeappointList != null && timeappointList.Count > 0)
            {
                // An index of -1 means nothing has been picked yet, so the first entry is used.
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] < 0)
                    temp_Num = 0;
                else
                {
                    prev_Num = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint];
                    prev_Num++;

                    // Past the last entry the index wraps to 0; the following assignment then
                    // stores 0.
                    if (prev_Num < timeappointList.Count)
                        temp_Num = prev_Num;
                    else
                    {
                        temp_Num = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = -1;
                    }
                }

                // An empty list leaves this type unarmed, because this block never runs.
                if(temp_Num > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint] = timeappointList[temp_Num];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint]            = temp_Num;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint]        = MONSTER_AI_CONDITION_TYPE.Time_Appoint;
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Same cycling as Set_TimeAppoint_Info, applied to the Action_EachTime list.
        /// </summary>
        private void Set_ActionEachtime_Info()
        {
            int temp_Num = -1;
            int prev_Num = -1;

            if (actionEachTimeList != null && actionEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] < 0)
                    temp_Num = 0;
                else
                {
                    prev_Num = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime];
                    prev_Num++;

                    if (prev_Num < actionEachTimeList.Count)
                        temp_Num = prev_Num;
                    else
                    {
                        temp_Num = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = -1;
                    }
                }

                if (temp_Num > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] = actionEachTimeList[temp_Num];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime]            = temp_Num;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime]        = MONSTER_AI_CONDITION_TYPE.Action_EachTime;
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Same cycling as Set_TimeAppoint_Info, applied to the BeHit_EachTime list.
        /// </summary>
        private void Set_BeHitEachTime_Info()
        {
            int temp_Num = -1;
            int prev_Num = -1;

            if (beHitEachTimeList != null && beHitEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] < 0)
                    temp_Num = 0;
                else
                {
                    prev_Num = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime];
                    prev_Num++;

                    if (prev_Num < beHitEachTimeList.Count)
                        temp_Num = prev_Num;
                    else
                    {
                        temp_Num = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = -1;
                    }
                }

                if (temp_Num > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime] = beHitEachTimeList[temp_Num];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime]            = temp_Num;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime]        = MONSTER_AI_CONDITION_TYPE.BeHit_EachTime;
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Same cycling as Set_TimeAppoint_Info, applied to the Friendly_Death_EachTime list.
        /// </summary>
        private void Set_FriendlyDeathEachTime_Info()
        {
            int temp_Num = -1;
            int prev_Num = -1;

            if (friendlyDeathEachTimeList != null && friendlyDeathEachTimeList.Count > 0)
            {
                if (ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] < 0)
                    temp_Num = 0;
                else
                {
                    prev_Num = ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime];
                    prev_Num++;

                    if (prev_Num < friendlyDeathEachTimeList.Count)
                        temp_Num = prev_Num;
                    else
                    {
                        temp_Num = 0;
                        ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = -1;
                    }
                }

                if (temp_Num > -1)
                {
                    current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] = friendlyDeathEachTimeList[temp_Num];
                    ai_ArrayNum[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime]            = temp_Num;
                    current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime]        = MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime;
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Fires the active entry of the given type. While the monster is in a ReAction block, the
        /// launch is deferred.
        /// </summary>
        private void Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE Type)
        {
            // Returning here keeps the trigger armed with its counter or timer intact, so the next
            // event or timer call at or over the threshold tries again.
            OBJECT_STATE currentState = monObject.PROCESS.GetCurrentSequenceBlockType();
            if (currentState == OBJECT_STATE.ReAction)
                return;

          
            // An unknown type keeps this fresh entry, which Launch_Extend_AI then rejects by its
            // Condition_Type.
            MonConditionAIInfo SpellInfo = new MonConditionAIInfo();
            switch (Type)
            {
                case MONSTER_AI_CONDITION_TYPE.Time_Appoint:
                    SpellInfo = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Time_Appoint];
                    break;
                case MONSTER_AI_CONDITION_TYPE.Action_EachTime:
                    SpellInfo = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime];
                    break;
                case MONSTER_AI_CONDITION_TYPE.BeHit_EachTime:
                    SpellInfo = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.BeHit_EachTime];
                    break;
                case MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime:
                    SpellInfo = current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime];
                    break;
            }

            Launch_Extend_AI(SpellInfo);
        }

        /// <summary>
        /// Applies the entry's spell to its targets, plays its sound, and then re-arms the same
        /// condition type with its next entry.
        /// </summary>
        private void Launch_Extend_AI(MonConditionAIInfo MonAIInfo)
        {
            if (MonAIInfo == null)
                return;

            // Types at or below 0, or at or above Max, return before re-arming, so that trigger is
            // left unchanged.
            if ((int)MonAIInfo.Condition_Type <= 0 ||
                (int)MonAIInfo.Condition_Type >= (int)MONSTER_AI_CONDITION_TYPE.Max)
                return;

           
            // 타겟킹
            List<GameObject> targetobjList = new List<GameObject>();

            // 버프 ID
            SPELL_TYPE_INDEX spell_type_idx = SpellFactory.GetIntToSpellType(MonAIInfo.Spell_Index);
            // An unknown spell index skips the targets and the sound, but still rotates to the
            // next entry below.
            if (spell_type_idx != SPELL_TYPE_INDEX.Max)
            {
                switch (MonAIInfo.Target_Type)
                {
                    // Player adds the monster itself, not the player character.
                    case MONSTER_AUTO_SPELL_TARGET.Player:
                        targetobjList.Add(this.baseObject.gameObject);
                        break;
                    // Every managed object of boss, isolate or minion kind is targeted, including
                    // this monster.
                    case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
                        List<GameObject> objList = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetObjectListValues();
                        if (objList != null)
                        {
                            foreach (GameObject obj in objList)
                            {
                                if (obj != null)
                                {
                                    BaseObject objBase = obj.GetComponent<BaseObject>();
                                    if (objBase != null)
                                    {
                                        if (objBase.OBJECTKIND == OBJECT_KIND.MON_BOSS ||
                                            objBase.OBJECTKIND == OBJECT_KIND.MON_ISOLATE ||
                                            objBase.OBJECTKIND == OBJECT_KIND.MON_MINION)
                                        {
                                            targetobjList.Add(obj);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Uses the current target or, when none is set, the local character.
                    case MONSTER_AUTO_SPELL_TARGET.Target:
                        if (monObject.TARGET != null)
                            targetobjList.Add(monObject.TARGET);
                        else
                            targetobjList.Add(MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER);
                        break;
                    // If the monster lacks ObjectSkillMonster, the method returns before
                    // re-arming.
                    case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
                        ObjectSkillMonster skill_monster = monObject.GetComponent<ObjectSkillMonster>();
                        if (skill_monster == null)
                            return;
                        targetobjList = skill_monster.GetAttackAbleObject();
                        break;
                }

                // Each target gets its own spell action from SpellFactory, filled from the spell
                // tables and this entry.
                if(targetobjList.Count > 0)
                {
                    for(int targetnum = 0; targetnum < targetobjList.Count; targetnum++)
                    {
                        if(targetobjList[targetnum] != null)
                        {
                            SpellInfoData spellInfo = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetSpellInfoData(MonAIInfo.Spell_Index);
                            Txt_SpellInfoData txtSpellInfo = MonoSingleton<TableManager, DontDestroyable>.inst.TXT_SPELL_INFO.GetTxtSpellInfoData(MonAIInfo.Spell_Index);

                            // A null action skips only that target.
                            GameActionBuffBase moncond_spell = SpellFactory.GetSpellAction(spell_type_idx);
                            if (moncond_spell != null)
                            {
                                moncond_spell.spellName              = txtSpellInfo.Name;
                                moncond_spell.ResourcePosition_StartFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Create_FX_Resource_Position);
                                moncond_spell.StartFX                = spellInfo.Create_FX;
                                moncond_spell.ResourcePosition_KeepFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Keep_FX_Resource_Position);
                                moncond_spell.KeepFX                 = spellInfo.Keep_FX;
                                moncond_spell.ResourcePosition_EndFX = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Apply_FX_Resource_Position);
                                moncond_spell.EndFX                  = spellInfo.Apply_FX;
                                moncond_spell.SPELL_INDEX_TYPE       = spell_type_idx;
                                moncond_spell.SPELL_INDEX            = MonAIInfo.Spell_Index;
                                // Effect_Duration and TickTime are converted from milliseconds to
                                // float values through MathHelper.MilliSecond2Float.
                                moncond_spell.delayTime              = MathHelper.MilliSecond2Float(MonAIInfo.Effect_Duration);
                                moncond_spell._spellDamageType       = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(spellInfo.Damage_Type);
                                moncond_spell._spellCalculateType    = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfo.Calculate_Type);
                                moncond_spell.Act_Value              = MonAIInfo.Value;
                                moncond_spell.Spell_Value            = spellInfo.Value;
                                moncond_spell.Int_Value              = MonAIInfo.Value;
                                moncond_spell.tickTime               = MathHelper.MilliSecond2Float(MonAIInfo.TickTime);
                                moncond_spell.weaponGroup            = GameUtil.StringToEnum<Packet.DataType.eWeaponGroup>(MonAIInfo.WeaponGroup);
                                moncond_spell.SpellEffectType        = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(spellInfo.Effect_Type);
                                moncond_spell.SpellCategoryType      = GameUtil.StringToEnum<SPELL_CATEGORY_TYPE>(spellInfo.Category_Type);

                                moncond_spell.Overlap_Count          = spellInfo.Overlap_Count;

                                // Targets without a BaseObject are skipped after the action has
                                // been built.
                                BaseObject targetobjectBase = targetobjList[targetnum].GetComponent<BaseObject>();
                                if(targetobjectBase != null)
                                {
                                    BUFF_RETURN obrt = BUFF_RETURN.Max;
                                    // Init uses the monster as the caster. The Player case also
                                    // passes the monster as the target and queues the action on
                                    // it.
                                    switch (MonAIInfo.Target_Type)
                                    {
                                        case MONSTER_AUTO_SPELL_TARGET.Player:
                                            {
                                                obrt = moncond_spell.Init(this.baseObject, this.baseObject);
                                                if (obrt == BUFF_RETURN.Success)
                                                {
                                                    this.baseObject.AddImmediateGameAction(moncond_spell);
                                                }
                                            }
                                            break;
                                        case MONSTER_AUTO_SPELL_TARGET.Friendly_All:
                                            {
                                                obrt = moncond_spell.Init(this.baseObject, targetobjectBase);
                                                if (obrt == BUFF_RETURN.Success)
                                                {
                                                    targetobjectBase.AddImmediateGameAction(moncond_spell);
                                                }
                                            }
                                            break;
                                        case MONSTER_AUTO_SPELL_TARGET.Target:
                                        case MONSTER_AUTO_SPELL_TARGET.Enemy_All:
                                            {
                                                obrt = moncond_spell.Init(this.baseObject, targetobjectBase);
                                                if (obrt == BUFF_RETURN.Success)
                                                {
                                                    targetobjectBase.AddImmediateGameAction(moncond_spell);
                                                }
                                                else if (obrt == BUFF_RETURN.Immune)
                                                {
                                                    // Immune results show immune text only for Target
                                                    // and Enemy_All; other failures are silent.
                                                    targetobjectBase.playSpellTextUI_Immune(moncond_spell.SPELL_INDEX, GameBaseDefine.ImmuneString);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // 사운드 출력
                GameActionSound gasobj = new GameActionSound();
                // The sound is queued once per launch on the monster, whatever the number of
                // targets.
                gasobj.soundName = MonAIInfo.Active_Sound_Resource;
                // GameActionSound는 즉발 속성으로 데이터가 정의되어있음.
                monObject.AddImmediateGameAction(gasobj);
            }

            // Re-arming zeroes the counter or timer and moves to the next entry of this type, so
            // repeated triggers cycle through the list.
            MONSTER_AI_CONDITION_TYPE temp =  MonAIInfo.Condition_Type;
            Release_Current_MonCondition(temp);
            SetMonConditionInfo(temp);
        }

        /// <summary>
        /// Counts reported game events for the armed event triggers and launches one when its count
        /// reaches Condition_Value. The same stage, HP and boss gates as the timer apply here.
        /// </summary>
        public void Recieve_PlayInfo_From_Mng(PlayTraceInfo PlayInfo)
        {
            // Returns at once unless extended AI was enabled by Check_Enable_ExtendAI_Condition.
            if (!bExtendAI)
                return;
            if (PlayInfo == null)
                return;

            if (stageInfo == null)
                return;

            // A dead monster stops counting, so no spell fires after death.
            if (baseObject.HP <= 0)
                return;

            StageController stage_control = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
            if (stage_control != null && stage_control.Is_Incomming_Boss_Status())
                return;

            // Kinds not listed here are ignored.
            switch(PlayInfo.Kind)
            {
                // Skill uses count only when U_Index_2nd equals this monster's key.
                case GAMEPLAY_KIND.MON_SKILL_USE:
                    if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime] == MONSTER_AI_CONDITION_TYPE.Action_EachTime)
                    {
                        // For example, with Condition_Value 3, the third matching skill use
                        // launches, and the re-arming then zeroes the count.
                        if (baseObject.OBJECTKEY.KEY == PlayInfo.U_Index_2nd)
                        {
                            nActionEacthTimeCount++;
                            if (nActionEacthTimeCount >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Action_EachTime].Condition_Value)
                            {
                                Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Action_EachTime);
                            }
                        }
                    }
                    break;
                // All four damage kinds count as hits when Tgt_Key equals this monster's key.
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
                // Deaths count when U_Index differs from this monster's key; this check does not
                // look at the kind of the object that died.
                case GAMEPLAY_KIND.MON_DEATH:
                    if (current_AI_Type[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime] == MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime)
                    {
                        if (baseObject.OBJECTKEY.KEY != PlayInfo.U_Index)
                        {
                            nFriendlyDeathEachTimeCount++;
                            // The comparison uses at-or-above, so a count left above the threshold
                            // by a deferred launch still fires on the next matching event.
                            if (nFriendlyDeathEachTimeCount >= current_Extend_AI_Info[(int)MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime].Condition_Value)
                            {
                                Launch_Extend_AI_Condition(MONSTER_AI_CONDITION_TYPE.Friendly_Death_EachTime);
                            }
                        }
                    }
                    break;
            }
        }
    }
}
