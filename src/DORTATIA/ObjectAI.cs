/*
 * Routes AI calls for one game object to the AI object that matches its kind. InitAI records the
 * kind and the BaseObject, then creates a single AI with ScriptableObject.CreateInstance; only the
 * field for that kind is ever set. Every later method, and Unity's per-frame Update, switches on
 * objectKind and forwards to that one object, so InitAI has to run before any of them or the
 * forwarded call finds a null field. Kinds a method does not handle fall through silently and,
 * where a value is returned, get a fixed default.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ObjectAI  : MonoBehaviour  {

        /// <summary>
        /// The BaseObject passed to InitAI; Set_SkillSlotInfo writes its slot results here.
        /// </summary>
        BaseObject baseObj;
        /// <summary>
        /// Chooses which of the AI fields below every forwarding switch uses; it is set once in
        /// InitAI.
        /// </summary>
        OBJECT_KIND objectKind;
        /// <summary>
        /// One field per AI kind: after InitAI, only the field that matches objectKind is non-null,
        /// and the others stay null.
        /// </summary>
        CharHeroAI charHeroAI;
        CharCoopAI charCoopAI;
        CharPvpAI charPvpAI;

        MonBossAI monBossAI;
        MonMinionBossAI monMinionAI;
        MonIsolateAI monIsolateAI;
        PetAI petAI;


        public OBJECT_KIND GetObjectKind()
        {
            return objectKind;
        }

        /// <summary>
        /// Stores the kind and object first, so later switches see the new kind, then builds the
        /// matching AI. A kind with no case leaves every AI field null, and calling InitAI again
        /// creates a new AI without clearing the field from the earlier call.
        /// </summary>
        public void InitAI(OBJECT_KIND Kind , BaseObject Obj)
        {
            objectKind = Kind;
            baseObj = Obj;
            

            switch (Kind)
            {
                case OBJECT_KIND.HERO:
                    {
                        // The order is create, attach the BaseObject, then InitAI, so the AI has
                        // its object before it starts.
                        charHeroAI = ScriptableObject.CreateInstance<CharHeroAI>();
                        charHeroAI.SetBaseObject(Obj);
                        charHeroAI.InitAI();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI = ScriptableObject.CreateInstance<CharCoopAI>();
                        charCoopAI.SetBaseObject(Obj);
                        charCoopAI.InitAI(); 
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI = ScriptableObject.CreateInstance<CharPvpAI>();
                        charPvpAI.SetBaseObject(Obj);
                        charPvpAI.InitAI();
                    }
                    break;

                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI = ScriptableObject.CreateInstance<MonBossAI>();
                        monBossAI.SetBaseObject(Obj);
                        monBossAI.InitAI();
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI = ScriptableObject.CreateInstance<MonMinionBossAI>();
                        monMinionAI.SetBaseObject(Obj);
                        monMinionAI.InitAI();
                    }
                    break;
                case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI = ScriptableObject.CreateInstance<MonIsolateAI>();
                        monIsolateAI.SetBaseObject(Obj);
                        monIsolateAI.InitAI();
                    }
                    break;
                case OBJECT_KIND.PET:
                    {
                        // For pets the AI is created and attached but InitAI is not called;
                        // PetAI.InitAI has an empty body.
                        petAI = ScriptableObject.CreateInstance<PetAI>();
                        petAI.SetBaseObject(Obj);
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes ArrayNum on unchanged: the three character kinds use SetCharAI and the three
        /// monster kinds use SetMonsterAI.
        /// </summary>
        public void SetActiveAIStatus( int ArrayNum )
        {
             switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.SetCharAI(ArrayNum );
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.SetCharAI(ArrayNum);
                    }
                    break ;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI.SetCharAI(ArrayNum);
                    }
                    break;

                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.SetMonsterAI(ArrayNum);
                    }
                    break;
                case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI.SetMonsterAI(ArrayNum);
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI.SetMonsterAI(ArrayNum);
                    }
                    break;
                 // Pets take no status here, so the call does nothing.
                 case OBJECT_KIND.PET:
                    {
                        
                    }
                    break;
            }
        }

        /// <summary>
        /// Unity calls this once per frame and it drives the live AI's own Update. The AI objects
        /// are ScriptableObjects and get no Update from Unity, so this is their only tick.
        /// </summary>
        void Update()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.Update();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                         charCoopAI.Update(); 
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI.Update();
                    }
                    break;

                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.Update();
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                     {
                         monMinionAI.Update();
                     }
                    break;
                 case OBJECT_KIND.MON_ISOLATE:
                     {
                         monIsolateAI.Update();
                     }
                     break;
                 case OBJECT_KIND.PET:
                     {
                         petAI.Update();
                     }
                     break;
            }

        }

        /// <summary>
        /// Returns the live AI's status value, or -1 for pets and for kinds with no case.
        /// </summary>
        public int GetCurrentStatus()
        {
            // -1 is the "no status" result; it is kept when no case assigns a value.
            int nRetCment = -1;

             switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        nRetCment = charHeroAI.GetCurrentStatus();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        nRetCment = charCoopAI.GetCurrentStatus();
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        nRetCment = charPvpAI.GetCurrentStatus();
                    }
                    break;

                case OBJECT_KIND.MON_BOSS:
                    {
                        nRetCment = monBossAI.GetCurrentStatus();
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                        nRetCment = monMinionAI.GetCurrentStatus();
                    }
                    break;
                case OBJECT_KIND.MON_ISOLATE:
                    {
                        nRetCment = monIsolateAI.GetCurrentStatus();
                    }
                    break;

                 case OBJECT_KIND.PET:
                    {
                   
                    }
                    break;
            }

            
             return nRetCment;
        }



        /// <summary>
        /// Only heroes and co-op characters take the auto-combat setting; PvP, monsters and pets
        /// ignore it.
        /// </summary>
        public void SetAICombatAuto(bool bCheck)
        {
                 switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.SetCombatAuto(bCheck);
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.SetCombatAuto(bCheck);
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {

                    }
                    break;
            }
        }

        /// <summary>
        /// Same routing as SetAICombatAuto: only heroes and co-op characters forward bCheck, and
        /// bForce is not passed to either.
        /// </summary>
        public void SetAICombatAutoWithSkill(bool bCheck , bool bForce = false )
        {

            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.SetCombatAutoWithSkill(bCheck);
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.SetCombatAutoWithSkill(bCheck);
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {

                    }
                    break;
            }
        }

        /// <summary>
        /// Hero-only; for any other kind the call does nothing.
        /// </summary>
        public void SetAICombat_ReturnHero()
        {
            if (objectKind == OBJECT_KIND.HERO)
            {
                charHeroAI.SetCombatAuto_ReturnHero();
            }
        }

        /// <summary>
        /// Target search is forwarded for the three character kinds only; monsters and pets ignore
        /// it.
        /// </summary>
        public void Search_AI_Target()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.Search_AI_Target();
                        
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.Search_AI_Target();
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI.Search_AI_Target();
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the ObjectSkillSlot component on this same GameObject and records on baseObj
        /// whether any skill is set and the highest slot that holds one. Monsters, pets and objects
        /// without the component leave baseObj as it is.
        /// </summary>
        public void Set_SkillSlotInfo()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                case OBJECT_KIND.OTHER_PVP:
                case OBJECT_KIND.OTHER_COOP:
                    {
                        // GetComponent returns null when the component is missing; the check below
                        // then skips all the writes.
                        ObjectSkillSlot Slot =  gameObject.GetComponent<ObjectSkillSlot>();

                        if( Slot != null )
                        {
                            // Ends as the highest slot index holding a skill, or -1 if none does.
                            // It is the last filled position, not a count: with skills only in
                            // slots 0 and 3, it ends at 3.
                            int nLastIndex = -1 ;
                            for (int n = 0; n < Slot._skillSlotArray.Length; n++)
                            {
                                // An empty entry or a Skillindex of 0 or less counts as no skill,
                                // so a gap does not stop the scan.
                                if (Slot._skillSlotArray[n] != null && (int)Slot._skillSlotArray[n].Skillindex > 0)
                                {
                                    nLastIndex = n;
                                } 
                            }

                            // When no slot holds a skill, only the exists flag changes;
                            // MAX_SKILLSLOT_INDEX keeps its previous value because the switch
                            // below has no case for -1.
                            if (nLastIndex < 0)
                            {
                                baseObj.IS_SKILLSLOT_EXIST = false;
                            }
                            else
                            {
                                baseObj.IS_SKILLSLOT_EXIST = true;
                            }
                            // Turns the index into the enum for indexes 0 to 5, so the example
                            // above sets SLOT_3. A higher index matches no case and leaves
                            // MAX_SKILLSLOT_INDEX unchanged.
                            switch (nLastIndex)
                            {
                                case 0: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_0; break;
                                case 1: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_1; break;
                                case 2: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_2; break;
                                case 3: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_3; break;
                                case 4: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_4; break;
                                case 5: baseObj.MAX_SKILLSLOT_INDEX = SKILL_SLOT.SLOT_5; break;
                            }

                            // Clears the current slot every time a component is found, including
                            // when no skill exists.
                            baseObj.CURRENT_SKILLSLOT_INDEX = SKILL_SLOT.NONE;
                        }
                    }
                    break;
            }
        }



        /// <summary>
        /// Starts an attack for heroes and the three monster kinds; co-op, PvP and pets do nothing
        /// here.
        /// </summary>
        public void Set_Attack_Start()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.StartAttack();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {

                    }
                    break;
                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.StartAttack();
                    }
                    break;
                 case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI.StartAttack();
                    }
                    break;
                    case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI.StartAttack();
                    }
                    break;
            }
        }

        /// <summary>
        /// Unlike Set_Attack_Start, this also ends attacks for co-op and PvP characters; only pets
        /// are left out.
        /// </summary>
        public void Set_Attack_End()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.EndAttack();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                         charCoopAI.EndAttack();
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                          charPvpAI.EndAttack();
                    }
                    break;
                case OBJECT_KIND.MON_BOSS:
                    {
                         monBossAI.EndAttack();
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                         monMinionAI.EndAttack();
                    }
                    break;
                     case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI.EndAttack();
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the hero AI's result; every other kind returns false without doing anything.
        /// </summary>
        public bool Set_SkillSlot_Manual(SKILL_SLOT Slot)
        {
            if (objectKind == OBJECT_KIND.HERO)
            {
                return charHeroAI.Set_SkillSlot_Manual(Slot);
            }

            return false;
        }
        
        /// <summary>
        /// Hero-only; for any other kind the call does nothing.
        /// </summary>
        public void Call_AI_UserTarget_Select()
        {
            if (objectKind == OBJECT_KIND.HERO)
            {
                charHeroAI.Call_AI_UserTarget_Select();
            }
        }

        /// <summary>
        /// Sets the stop flag on every AI kind except pets.
        /// </summary>
        public void SetAIStop(bool bEnable)
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.SetAIStopFlag(bEnable);
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.SetAIStopFlag(bEnable);
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI.SetAIStopFlag(bEnable);
                    }
                    break;

                    case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI.SetAIStopFlag(bEnable);
                    }
                    break;
                    case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI.SetAIStopFlag(bEnable);
                    }
                    break;
                    case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.SetAIStopFlag(bEnable);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the stop flag from the live AI. Pets and kinds with no case report false, meaning
        /// not stopped.
        /// </summary>
        public bool GetAIStop()
        {
            bool bRetValue = false;
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        bRetValue = charHeroAI.GetAIStopFlag();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        bRetValue = charCoopAI.GetAIStopFlag();
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                        bRetValue = charPvpAI.GetAIStopFlag();
                    }
                    break;

                    case OBJECT_KIND.MON_ISOLATE:
                    {
                        bRetValue = monIsolateAI.GetAIStopFlag();
                    }
                    break;
                    case OBJECT_KIND.MON_BOSS:
                    {
                        bRetValue = monBossAI.GetAIStopFlag();
                    }
                    break;
                    case OBJECT_KIND.MON_MINION:
                    {
                        bRetValue = monMinionAI.GetAIStopFlag();
                    }
                    break;
            }

            return bRetValue;
        }


        /// <summary>
        /// Hero-only; it calls InitCombatAutoUI on the hero AI.
        /// </summary>
        public void SetCombatAutoFlag_ForPlay()
        {
            if (objectKind == OBJECT_KIND.HERO)
            {
                charHeroAI.InitCombatAutoUI();
            }
        }


        /// <summary>
        /// Advances the AI step for the three monster kinds only; characters and pets ignore the
        /// call.
        /// </summary>
        public void Increase_CurrentAIStep()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.MON_ISOLATE:
                    {
                        monIsolateAI.Increase_CurrentAIStep();
                    }
                    break;
                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.Increase_CurrentAIStep();
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI.Increase_CurrentAIStep();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the death state for the three character kinds; monsters and pets are not handled
        /// here.
        /// </summary>
        public void Release_DeathStatus()
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        charHeroAI.Release_Death();
                    }
                    break;
                case OBJECT_KIND.OTHER_COOP:
                    {
                        charCoopAI.Release_Death();
                    }
                    break; 
                case OBJECT_KIND.OTHER_PVP:
                    {
                        charPvpAI.Release_Death();
                    }
                    break; 
            }
        }

        /// <summary>
        /// Heroes and PvP characters ask their AI; every other kind falls through to true. Each
        /// case returns directly, so no break is needed.
        /// </summary>
        public bool Check_SkillSlot_CoolTime(SKILL_SLOT Slot)
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                        return charHeroAI.Check_SkillSlot_CoolTime(Slot);
                    }
                case OBJECT_KIND.OTHER_PVP:
                    {
                        return charPvpAI.Check_SkillSlot_CoolTime(Slot);
                           
                    }
            }

            // Default for kinds without a cooldown check, including co-op characters, monsters and
            // pets.
            return true;

        }

        /// <summary>
        /// Play information is passed only to the three monster AIs; the character cases are empty
        /// and pets have no case.
        /// </summary>
        public void RecieveMsgFromStatisticMng(PlayTraceInfo PlayInfo)
        {
            switch (objectKind)
            {
                case OBJECT_KIND.HERO:
                    {
                    }
                    break;  
                case OBJECT_KIND.OTHER_COOP:
                    {
                    }
                    break;
                case OBJECT_KIND.OTHER_PVP:
                    {
                    }
                    break;
                case OBJECT_KIND.MON_ISOLATE: 
                    {
                         monIsolateAI.Recieve_PlayInfo_From_Mng(PlayInfo);
                    }
                    break;               
                case OBJECT_KIND.MON_BOSS:
                    {
                        monBossAI.Recieve_PlayInfo_From_Mng(PlayInfo);
                    }
                    break;
                case OBJECT_KIND.MON_MINION:
                    {
                        monMinionAI.Recieve_PlayInfo_From_Mng(PlayInfo);
                    }
                    break;
                 
            }
        }
        

	}
}
