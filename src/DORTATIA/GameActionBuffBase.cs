/*
 * Runs timed spell effects (buffs and debuffs) on a target object and the damage reactions they
 * cause. Play_StartFX, Play_KeepFX and Play_EndFX load effects at resource nodes on _TargetObject.
 * They report the spell to the target through StartSpell, UpdateSpell and EndSpell, using the
 * remaining delayTime and buffKey. Play_EndFX finishes by handing the action to
 * GameObjectManager.Collect_Action. Protected helpers give subclasses hit, effect-resistance,
 * shield-absorption, arena-resilience and reflect-damage steps, plus OverlapTest for stacking with
 * an existing instance. Excute applies AttackValue to the target and picks a hit reaction and
 * camera shake from ReAction and the attacker's kind.
 */
using System.Collections;
using UnityEngine;
using Packet;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

namespace DORTATIA
{
    public class GameActionBuffBase : IGameAction
    {
        /// <summary>
        /// Holds the start effect only when it was loaded while delayTime was above zero; EndKeepFX
        /// later deactivates it through EndEffect.
        /// </summary>
        public GameObjectEffectPoolData effectStartFX;
        /// <summary>
        /// Set by the Play_KeepFX load callback; EndKeepFX stops its particles, deactivates it and
        /// calls SetEndDuration on it.
        /// </summary>
        public GameObjectEffectPoolData effectKeepFX;

        /// <summary>
        /// Effect resource names handed to the GameObjectManager loaders: StartFX and KeepFX go
        /// through the pooled loader, EndFX through ShowLoadEffect, which yields a plain
        /// GameObject.
        /// </summary>
        public string StartFX = string.Empty;
        public string KeepFX = string.Empty;
        public string EndFX = string.Empty;

        public string spellName = string.Empty;

        /// <summary>
        /// Node positions on the target, resolved to transforms by GameUtil.GetNodeTransform when
        /// each effect plays.
        /// </summary>
        public RESOURCE_POSITION ResourcePosition_StartFX = RESOURCE_POSITION.Max;
        public RESOURCE_POSITION ResourcePosition_KeepFX = RESOURCE_POSITION.Max;
        public RESOURCE_POSITION ResourcePosition_EndFX = RESOURCE_POSITION.Max;

        /// <summary>
        /// These enum fields stay at their Max member until something assigns them.
        /// </summary>
        public SPELL_DAMAGE_TYPE _spellDamageType = SPELL_DAMAGE_TYPE.Max;
        public SPELL_CALCULATE_TYPE _spellCalculateType = SPELL_CALCULATE_TYPE.Max;
        /// <summary>
        /// Excute can overwrite this with Hitted_R (immune targets, hero against PvP player), and
        /// the change stays on the field for later calls.
        /// </summary>
        public REACTION_TYPE ReAction = REACTION_TYPE.Max;    
        public Packet.DataType.eWeaponGroup weaponGroup = Packet.DataType.eWeaponGroup.Max;

        public SPELL_EFFECT_TYPE SpellEffectType = SPELL_EFFECT_TYPE.Max;
        public SPELL_CATEGORY_TYPE SpellCategoryType = SPELL_CATEGORY_TYPE.Max;
        public SKILL_ATTRIBUTE SkillAttribute = SKILL_ATTRIBUTE.Max;
        /// <summary>
        /// A value above 1 sends OverlapTest down the stacking path; when the existing stack count
        /// reaches it, the existing instance is expired.
        /// </summary>
        public int Overlap_Count = 1;
        public SKILL_SLOT slot = SKILL_SLOT.Max;
        public float tickTime = 1.0f;

        /// <summary>
        /// Effects attach here and damage lands here; Excute replaces it with the attacker's
        /// current TARGET when this one has no HP left.
        /// </summary>
        public BaseObject _TargetObject = null;
        public UIManager _uimanager = null;

        public float Spell_Value;
        /// <summary>
        /// Read as a percentage from other instances (reflect damage in BattleReflectDamage, a
        /// 1–100 roll in the blockade passive) and passed to SetDamage by Excute.
        /// </summary>
        public float Act_Value;
        public float Act_MainValue;
        /// <summary>
        /// Damage applied by Excute and recorded, truncated to int, by AddPoint_GuildRaceMode.
        /// </summary>
        public float AttackValue;

        int _iSpellIndex;

        public int Int_Value;
        /// <summary>
        /// Set by IsCritical and passed to the target's SetDamage in Excute.
        /// </summary>
        public bool isCritical;
        /// <summary>
        /// Chance value handed to GetEffAcc for the effect-accuracy roll.
        /// </summary>
        public int Rate;
        /// <summary>
        /// Scratch vectors reused by CharToMonKeepDistance; after it runs, _targetPos holds the
        /// flat offset from the target to the attacker, not a position.
        /// </summary>
        public Vector3 _targetPos = new Vector3();
        public Vector3 _myPos = new Vector3();


        /// <summary>
        /// Index shown in floating text and passed to StartSpell, UpdateSpell and EndSpell together
        /// with buffKey.
        /// </summary>
        public int SPELL_INDEX
        {
            get { return _iSpellIndex; }
            set { _iSpellIndex = value; }
        }
        public SPELL_TYPE_INDEX SPELL_INDEX_TYPE
        {
            get;
            set;
        }
        public float SHIELD_HP
        {
            get;
            set;
        }

        public int PROTECT_COUNT
        {
            get;
            set;
        }

        GameObjectEffectPoolData returnGamebject;

        /// <summary>
        /// 넉백
        /// </summary>
        protected void PlayReactionKnockBack(Vector3 vDirection, float fStrength)
        {
            // 2015-10-25 눈물삼제....사망후 리액션 6000.0f로 적용되어서 평생 사라졌었다..ㅡㅡ;;
            if (_TargetObject.HP <= 0)
            {
                // A target at zero HP or below gets no knockback, so a dead body is never
                // launched.
                return;
            }

            // Navigation is switched off so the agent does not fight the forced movement.
            _TargetObject.SetNavAgent_ONOFF(false);

            ProcessBlock bomb_Process = ScriptableObject.CreateInstance<ProcessBlock>();
            bomb_Process.Type = OBJECT_STATE.ReAction;
                          
            GameActionKnockBack kb = ScriptableObject.CreateInstance<GameActionKnockBack>();
            kb.vDirection = vDirection;
            kb.fStrength = fStrength;
            kb.Init(_TargetObject);          
            // The block's duration comes from the target itself, not from the caller's strength.
            kb.delayTime = _TargetObject.GetKnockBackTime();
            bomb_Process.AddGameAction(kb);
            // The queued sequence is cleared first, so the knockback replaces whatever the target
            // was about to do instead of waiting behind it.
            _TargetObject.PROCESS.ClearSequenceGameAction();
            _TargetObject.PROCESS.AddSequenceGameAction(bomb_Process);
        }
        /// <summary>
        ///  맞을때
        /// </summary>
        protected void PlayReactionHitBack(Vector3 vDirection, float fStrength, float time)
        {
                    // Navigation is switched off before the kind check, so it stays off even when
                    // a skill-using hero-kind target returns early below.
                    _TargetObject.SetNavAgent_ONOFF(false);

            // TAG : 유저와 펫에 한하여, 
            switch (_TargetObject.OBJECTKIND)
            {
                // Player-side kinds are not pushed while using a skill; otherwise strength drops
                // to 7% and time to 10%, e.g. the Hitted_M call's 300 and 0.18 s become 21 and
                // 0.018 s.
                case OBJECT_KIND.HERO:
                case OBJECT_KIND.OTHER_PVP:
                case OBJECT_KIND.OTHER_COOP:
                    // 스킬을 쓰는 놈이면 hitback 동작을 취하지 않는다.
                    if (_TargetObject.SKILL.IsSkillAttack())
                        return;

                    // 강도값 낮추기
                    fStrength = fStrength * 0.07f;
                    time = time * 0.1f;
                    break;
            }

            // The block is filled but only the hit-back action itself is queued, as an immediate
            // action, so current sequence actions are not cleared as with knockback.
            ProcessBlock bomb_Process = ScriptableObject.CreateInstance<ProcessBlock>();
            bomb_Process.Type = OBJECT_STATE.ReAction;

            GameActionHitBack kb = ScriptableObject.CreateInstance<GameActionHitBack>();
            kb.delayTime = time;
            kb.vDirection = vDirection;
            kb.fStrength = fStrength;
            kb.Init(_TargetObject);
            bomb_Process.AddGameAction(kb);
            _TargetObject.PROCESS.AddImmediateGameAction(kb, true);
        }

        /// <summary>
        /// Same hit-back with an explicit target; CharToMonKeepDistance uses it to push the
        /// attacker rather than _TargetObject.
        /// </summary>
        protected void PlayReactionHitBack(BaseObject target, Vector3 vDirection, float fStrength, float time)
        {
            target.SetNavAgent_ONOFF(false);

            // TAG : 유저와 펫에 한하여, 
            switch (target.OBJECTKIND)
            {
                case OBJECT_KIND.HERO:
                case OBJECT_KIND.OTHER_PVP:
                case OBJECT_KIND.OTHER_COOP:
                    // 스킬을 쓰는 놈이면 hitback 동작을 취하지 않는다.
                    if (target.SKILL.IsSkillAttack())
                        return;

                    // 강도값 낮추기
                    fStrength = fStrength * 0.07f;
                    time = time * 0.1f;
                    break;
            }

            ProcessBlock bomb_Process = ScriptableObject.CreateInstance<ProcessBlock>();
            bomb_Process.Type = OBJECT_STATE.ReAction;

            GameActionHitBack kb = ScriptableObject.CreateInstance<GameActionHitBack>();
            kb.delayTime = time;
            kb.vDirection = vDirection;
            kb.fStrength = fStrength;
            kb.Init(target);
            bomb_Process.AddGameAction(kb);
            target.PROCESS.AddImmediateGameAction(kb, true);
        }

        /// <summary>
        /// 몬스터 회피 적용
        /// </summary>
        protected bool GetAcc(ObjectBattle objectBattle, BaseObject _TargetObject, ObjectBattle objectBattleMonster)
        {
            // Misses against the defender's summed evasion show the miss text; the parameter
            // _TargetObject hides the field here, so the text goes to the passed object.
            if (objectBattle.IsACC(objectBattleMonster.GetEVA_SUM()) == false)
            {
                _TargetObject.playSpellTextUI_ACC(SPELL_INDEX, GameBaseDefine.accString ); // 적어보일 수 있음
                return false;
            }
            // A Spell_4301 buff on the defender also fails the hit, but with no text.
            if (objectBattleMonster.IsBuff(SPELL_TYPE_INDEX.Spell_4301))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///  몬스터 막기
        /// </summary>
        /// <param name="objectBattle"></param>
        protected void GetBlk(ObjectBattle objectBattle)
        {
            // Only shows the block text; damage is not changed here, and a null result shows
            // nothing.
            BLK_BLK isBlk = objectBattle.Get_BLK_BLK();
            if (isBlk != null && isBlk.bIsBLK)
            {
                _TargetObject.playSpellTextUI_ACC(SPELL_INDEX, GameBaseDefine.blkString ); // 적어보일 수 있음
            }
        }

        /// <summary>
        /// 몬스터에 대한 확률
        /// </summary>
        protected bool GetEffAcc(int Rate, ObjectBattle objectBattle, ObjectBattle targetObjectBattle, Packet.DataType.eWeaponGroup inputWeaponType)
        {
            // Missing battle components fail the check silently, without any floating text.
            if (objectBattle == null)
                return false;

            if (targetObjectBattle == null)
                return false;

            // The target's resistance depends on the weapon group given, which comes from
            // weaponGroup in subclasses.
            float effAcc = objectBattle.GetEffectACC(targetObjectBattle, inputWeaponType); // 상대방의 저항
            
            // The roll is tested before the immunity buff, so a failed roll shows the resist text
            // even on an immune target.
            if (objectBattle.IsGetEffectAcc(Rate, effAcc) == false)
            {
                _TargetObject.playSpellTextUI_Resist(SPELL_INDEX, GameBaseDefine.effaccString); // 적어보일 수 있음
                return false;
            }

            // A Spell_4301 buff makes the target immune, shown with the immune text instead of the
            // resist text.
            if (targetObjectBattle.IsBuff(SPELL_TYPE_INDEX.Spell_4301))
            {
                _TargetObject.playSpellTextUI_Resist( SPELL_INDEX, GameBaseDefine.ImmuneString ); // 저항 저항
                return false;
            }

            return true;
        }


        /// <summary>
        /// 시전 이펙트 및 시전자 스킬 모션
        /// </summary>
        public override IEnumerator Play_StartFX()
        {
            // Without a target nothing plays, no text is shown and StartSpell is not called.
            if (_TargetObject == null)
                yield break;

            // Key read before the load wait; if it differs afterwards, the text and StartSpell
            // below are skipped.
            int TargetKey = _TargetObject.OBJECTKEY.KEY;


            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
            Transform trans = GameUtil.GetNodeTransform(_TargetObject.gameObject, ResourcePosition_StartFX);
            GameObjectEffectPoolData effectObject = null;
            // The manager runs the loader coroutine and this one waits for it; the callback stores
            // the pooled effect, which stays null if nothing loads.
            yield return Manager.StartCoroutine(Manager.ShowLoadEffectPoolData(
                (returnGamebject) =>
                {
                    effectObject = returnGamebject;
                }
                , StartFX, trans, trans.rotation));

            if (effectObject != null)
            {
                // A spell with no remaining duration ends its start effect at once; otherwise it
                // is kept so EndKeepFX can end it.
                if (delayTime <= 0.0f)
                {
                    EndEffect(effectObject);
                }
                else
                {
                    effectStartFX = effectObject;
                    effectStartFX._gameObject.transform.parent = trans;
                    effectStartFX._gameObject.transform.localPosition.Set(0, 0, 0);

                }
            }

            // Passive spells stop here: no floating text and no StartSpell.
            if (SpellCategoryType == SPELL_CATEGORY_TYPE.Passive)
                yield break;

            if (TargetKey != _TargetObject.OBJECTKEY.KEY)
                yield break;
            string showstr = spellName;
            if (SpellEffectType == SPELL_EFFECT_TYPE.Beneficial)
            {
                _TargetObject.playSpellTextUI_ForBeneficial(_iSpellIndex, showstr);
            }
            else
            {
                // An all-debuff-immune target gets a zero duration, so StartSpell below receives 0
                // for this harmful spell.
                if (_TargetObject.AllDebuffImmune == ALL_DEBUFF_IMMUNE.Immune)
                {
                    delayTime = 0.0f;
                }
                _TargetObject.playSpellTextUI_ForHarm(_iSpellIndex, showstr);
            }
            // Receives delayTime after the immunity change, together with buffKey so the target
            // can tell instances apart.
            _TargetObject.StartSpell(_iSpellIndex, delayTime, buffKey);
        }

        /// <summary>
        /// 지속 이펙트
        /// </summary>
        public override IEnumerator Play_KeepFX()
        {
            if (_TargetObject == null)
                yield break;

            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
            Transform trans = GameUtil.GetNodeTransform(_TargetObject.gameObject, ResourcePosition_KeepFX);
            // Cleared first so a failed load does not leave the previous keep effect in the field.
            effectKeepFX = null;
            yield return Manager.StartCoroutine(Manager.ShowLoadEffectPoolData(
                (returnGamebject) =>
                {
                    effectKeepFX = returnGamebject;
                }
                , KeepFX, trans.position, trans.rotation));

            if (effectKeepFX != null)
            {
                // With no remaining duration the keep effect is ended through EndKeepFX, which
                // also ends the start effect.
                if (delayTime <= 0.0f)
                {
                    EndKeepFX();
                }
                else
                {
                    effectKeepFX._gameObject.transform.parent = trans;
                    effectKeepFX._gameObject.transform.localPosition.Set(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// 종료 이펙트
        /// </summary>
        public override IEnumerator Play_EndFX()
        {
            // Start and keep effects are ended before the target check, so they stop even when the
            // target is gone.
            EndKeepFX();

            if (_TargetObject == null)
                yield break;

            // The target is told the spell ended before the end effect loads.
            _TargetObject.EndSpell(_iSpellIndex, buffKey);

            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
            Transform trans = GameUtil.GetNodeTransform(_TargetObject.gameObject, ResourcePosition_EndFX);
            GameObject effectObject = null;
            // The end effect uses the non-pooled loader and is not stored, so nothing here ends it
            // later.
            yield return Manager.StartCoroutine(Manager.ShowLoadEffect(
                (returnGamebject) =>
                {
                    effectObject = returnGamebject;
                }
                , EndFX, trans.position, trans.rotation));

            if (effectObject != null)
            {
                effectObject.transform.parent = trans;
                effectObject.transform.localPosition.Set(0, 0, 0);
            }

            // Only reached when _TargetObject is set; the early exit above skips handing the
            // action to Collect_Action.
            MonoSingleton<GameObjectManager, DontDestroyable>.inst.Collect_Action(this);
        }
        public override void Update_SpellFX()
        {
            if (_TargetObject == null)
                return;

            // Passes the current delayTime each call so the target can track the remaining time of
            // this buffKey.
            _TargetObject.UpdateSpell(_iSpellIndex, delayTime, buffKey);
        }


        /// <summary>
        /// 지속 이펙트 끝내기(함수 포인터 할당을 위해 boss에서 대변해서 해줍니다.)
        /// </summary>
        public override void EndKeepFX()
        {
            // The start effect is ended here too, so one call ends both persistent effects.
            EndEffect(effectStartFX);

            if (effectKeepFX != null)
            {
                if (effectKeepFX._gameObject != null)
                {
                    // The root and every child particle system are stopped and cleared before
                    // deactivating, so no particles remain visible.
                    effectKeepFX._gameObject.particleSystem.Stop();
                    effectKeepFX._gameObject.particleSystem.Clear();
                    ParticleSystem[] m_particle = effectKeepFX._gameObject.transform.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < m_particle.Length; i++)
                    {
                        m_particle[i].Stop();
                        m_particle[i].Clear();
                    }
                    effectKeepFX._gameObject.SetActive(false);
                }
                // Called even when the effect's GameObject is already null.
                effectKeepFX.SetEndDuration();
            }
        }

        /// <summary>
        /// Pooled version: stops and clears particles and deactivates, but does not call
        /// SetEndDuration as EndKeepFX does.
        /// </summary>
        public override void EndEffect(GameObjectEffectPoolData inputFX)
        {
            if (inputFX == null)
                return;
            if (inputFX._gameObject == null)
                return;

            inputFX._gameObject.particleSystem.Stop();
            inputFX._gameObject.particleSystem.Clear();
            // GetComponentsInChildren also returns the root's own component, so the root system is
            // stopped again in the loop.
            ParticleSystem[] m_particle = inputFX._gameObject.transform.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < m_particle.Length; i++)
            {
                m_particle[i].Stop();
                m_particle[i].Clear();
            }
            inputFX._gameObject.SetActive(false);
        }

        /// <summary>
        /// Same stop, clear and deactivate for a plain GameObject, such as one from ShowLoadEffect.
        /// </summary>
        public void EndEffect(GameObject inputFX)
        {
            if (inputFX == null)
                return;
            if (inputFX == null)
                return;

            inputFX.particleSystem.Stop();
            inputFX.particleSystem.Clear();
            ParticleSystem[] m_particle = inputFX.transform.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < m_particle.Length; i++)
            {
                m_particle[i].Stop();
                m_particle[i].Clear();
            }
            inputFX.SetActive(false);
        }


        // 크리인지 아닌지 판별
        protected void IsCritical(CRI_DMG_Ratio input ) 
        {
            // A missing critical result counts as not critical.
            if (input == null)
            {
                isCritical = false;
                return;
            }
            isCritical = input.bCritical;
        }

        // 블락인지 아닌지 판별
        // Atk_Value 41% 값 계산.
        protected bool IsBLK(BLK_BLK input ) 
        {
            // A missing block result counts as not blocked.
            if (input == null)
            {
                return false;
            }
            return input.bIsBLK;
        }

        protected float BattleShiledTypeProcess(float AttackValue, ObjectBattle objectBattle, ObjectBattle objectBattleMonster )
        {
            // A Spell_1502 buff on the defender skips all absorption and returns the damage
            // unchanged.
            if(objectBattleMonster.IsBuff( SPELL_TYPE_INDEX.Spell_1502) == false )
            {
                // Shields apply in order absolution, protection, hard shield, HP shield, stopping
                // once damage falls to 0 (first step) or 1 or less; e.g. if protection leaves 0.8,
                // the later two never run.
                AttackValue = objectBattle.GetAbsolutionKeep(AttackValue, objectBattleMonster);  // 앱솔실드가 있는지 체크
                if (AttackValue <= 0.0f)
                    return AttackValue;

                AttackValue = objectBattle.GetProtectionKeep(AttackValue, objectBattleMonster);  // 보호실드가 있는지 체크
                if (AttackValue <= 1.0f)
                    return AttackValue;

                AttackValue = objectBattle.GetShieldKeep(AttackValue, objectBattleMonster);  // 강체실드가 있는지 체크
                if (AttackValue <= 1.0f)
                    return AttackValue;

                AttackValue = objectBattle.GetShieldKeep2(AttackValue, objectBattleMonster);  // 체력실드가 있는지 체크
            }
            return AttackValue;
        }


        /// <summary>
        /// Same as BattleShiledTypeProcess but stops after the protection shield, so hard and HP
        /// shields are left untouched.
        /// </summary>
        protected float BattleShiledTypeProcessWithOutHPShield(float AttackValue, ObjectBattle objectBattle, ObjectBattle objectBattleMonster)
        {
            if (objectBattleMonster.IsBuff(SPELL_TYPE_INDEX.Spell_1502) == false)
            {
                AttackValue = objectBattle.GetAbsolutionKeep(AttackValue, objectBattleMonster);  // 앱솔실드가 있는지 체크
                if (AttackValue <= 0.0f)
                    return AttackValue;

                AttackValue = objectBattle.GetProtectionKeep(AttackValue, objectBattleMonster);  // 보호실드가 있는지 체크
                if (AttackValue <= 1.0f)
                    return AttackValue;
            }
            return AttackValue;
        }


        protected void BattleReflectDamage(float AttackValue, ObjectBattle objectBattle, ObjectBattle objectBattleMonster )
        {
            // 반사 Buff를 체크해서 추가데미지를 때려준다.
            GameActionBuffBase actReflectDamage = (GameActionBuffBase)objectBattleMonster.GetBuff(SPELL_TYPE_INDEX.Spell_4501);
            if (actReflectDamage != null)
            {                                                
                // Reflected damage is a percentage of the hit; e.g. 200 damage with Act_Value 15
                // reflects 200 × 0.15 = 30.
                float ReflectDamage = AttackValue * (actReflectDamage.Act_Value * 0.01f);               

                // 반사 대미지도 공격받는 쪽의 보호 버프를 체크한다.
                // 보호 버프가 있으면 계산을 하지마라...
                // 2016-05-04
                if (objectBattle.IsBuff(SPELL_TYPE_INDEX.Spell_1502) == false)
                {
                    // The attacker's own shields absorb the reflection, all four in a row with no
                    // early exit; a Spell_1502 buff on the attacker skips them.
                    ReflectDamage = objectBattle.GetAbsolutionKeep(ReflectDamage, objectBattle);  // 앱솔실드가 있는지 체크
                    ReflectDamage = objectBattle.GetProtectionKeep(ReflectDamage, objectBattle);  // 보호실드가 있는지 체크
                    ReflectDamage = objectBattle.GetShieldKeep(ReflectDamage, objectBattle);  // 강체실드가 있는지 체크
                    ReflectDamage = objectBattle.GetShieldKeep2(ReflectDamage, objectBattle);  // 체력실드가 있는지 체크
                }


                BaseObject targetObject = objectBattleMonster.GetComponent<BaseObject>();
                if (targetObject != null)
                {
                    // The reflection hits _baseObject, with the reflecting defender as the source
                    // and no critical.
                    _baseObject.SetDamage(ReflectDamage, 0.0f, targetObject, false);

                    // A trace is recorded only when the reflecting defender is the hero and the
                    // stage is a guild race.
                    switch (targetObject.OBJECTKIND)
                    {
                        case OBJECT_KIND.HERO:
                            StageController stageController = GameObjectManager.inst.GetStageContrl();
                            if (       stageController     != null
                                && stageController.STAGE_INFO_DATA    != null
                                && stageController.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.GuildRace
                                )
                            {
                                PlayTraceInfo item = new PlayTraceInfo();

                                OBJECT_KIND kind = targetObject.OBJECTKIND;
                                OBJECT_KIND target_Kind = _baseObject.OBJECTKIND;
                                bool is_target_monster = false;

                                // Elite counts as a monster for the trace kind along with the
                                // three monster kinds.
                                if ((target_Kind == OBJECT_KIND.MON_BOSS) ||
                                    (target_Kind == OBJECT_KIND.MON_MINION) ||
                                    (target_Kind == OBJECT_KIND.MON_ISOLATE) ||
                                    (target_Kind == OBJECT_KIND.ELITE))
                                {
                                    is_target_monster = true;
                                }

                                // Roles are swapped: the reflecting defender is logged as attacker
                                // and _baseObject as target.
                                item.Atk_Key = targetObject.OBJECTKEY.KEY;
                                item.Tgt_Key = _baseObject.OBJECTKEY.KEY;

                                item.Atk_Value  = (int)ReflectDamage;
                                item.Tgt_HP     = _baseObject.aspBase.HP;

                                item.Kind = GamePlayTraceManager.inst.Get_GamePlayKind_ByHitDamage(kind, is_target_monster);
                                GamePlayTraceManager.inst.Make_PlayTraceInfo(item);
                            }
                            break;
                    }
                }
            }
        }
        protected float Resilience(float AttackValue, ObjectBattle objectBattle, ObjectBattle targetObjectBattle )
        {
            // 스테이지 컨트롤 체크
            StageController stageController = GameObjectManager.inst.GetStageContrl();
            
            // null 체크
            if( stageController == null )
            {
                // With no stage controller the value passes through unchanged.
                return AttackValue;
            }

            // 아레나 상태 체크 
            // 어쨋든 아레나 상태이면 탄성에 대한 감열 수치 진행
            // 아레나가 아니면 무시
            if( stageController.IsArenaStatus() == true )
            {
                // Resilience reduction applies only while the stage reports arena status;
                // elsewhere damage is unchanged.
                return objectBattle.GetResilience(AttackValue, targetObjectBattle);
            }
            return AttackValue;        
        }

        protected float HealResilience(float AttackValue, ObjectBattle objectBattle, ObjectBattle targetObjectBattle)
        {
            // 스테이지 컨트롤 체크
            StageController stageController = GameObjectManager.inst.GetStageContrl();

            // null 체크
            if (stageController == null)
            {
                return AttackValue;
            }

            // 아레나 상태 체크 
            // 어쨋든 아레나 상태이면 탄성에 대한 감열 수치 진행
            // 아레나가 아니면 무시
            if (stageController.IsArenaStatus() == true)
            {
                // Heal counterpart of Resilience with the same arena-only and missing-controller
                // rules.
                return objectBattle.GetHealResilience(AttackValue, targetObjectBattle);
            }
            return AttackValue;
        }
   

        protected void SleepBuffCheck(ObjectBattle objectBattle)
        {
            // 공격을 받았을때 인게임 수면 상태를 깨지게 해줌.
            if (objectBattle != null)
            {
                // Being hit clears the sleep debuff on the given battle component; the slot field
                // is passed along. A null component does nothing.
                objectBattle.SetClearSleepDeBuff(slot);
            }
        }

        public override BUFF_RETURN OverlapTest(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster )
        { 
            // 몬스터에게 중복 가능한 버프 처리
            if (Overlap_Count > 1)
            {
                int overlapCount = 0;
                // 중첩 가능한 버프 및 디버프 동일 버프가 있는지 검색
                IGameAction passive = objectBattleMonster.GetBuff(out overlapCount, inputSpellTypeINdex);

                // 적용중인 스펠이 있는경우.
                if (passive != null)
                {
                    if (Overlap_Count <= overlapCount)
                    {
                        passive.delayTime = 0.0f;
                    }
                }
                else
                {
                    // No existing instance, so this one starts its keep effect.
                    Play_KeepFX();
                }

                return BUFF_RETURN.Success;
            }

            {
                // Non-stackable: an existing instance is refreshed to this instance's TotalTime
                // and restarted on the target with its own buffKey, and Already is returned.
                IGameAction passive = objectBattleMonster.GetBuff(inputSpellTypeINdex);
                if (passive != null)
                {
                    passive.delayTime = TotalTime;

                    inputTarget.StartSpell(SPELL_INDEX, passive.delayTime, passive.buffKey);
                    return BUFF_RETURN.Already;
                }
            }

            // No existing instance: the keep effect starts and the buff counts as applied.
            Play_KeepFX();
            return BUFF_RETURN.Success;
        }

        public override void Excute(GameObject input)
        {
            if (input == null)
                return;

            //***************************************************************
            // TAG : 장판 처리 문제
            //

            if (_TargetObject == null)
                return;

            // If the target is dead, damage moves to the attacker's current TARGET, and the field
            // keeps the new object.
            if (_TargetObject.HP <= 0)
            {
                if (_baseObject != null && _baseObject.TARGET != null)
                    _TargetObject = _baseObject.TARGET.GetComponent<BaseObject>();
            }
            
            // 타겟의 상태이펙트 중 에어본, 넉백, 넉다운 면역 체크하도록 조건식 추가 [2017-01-03]
            // baseObject가 넉백면역, 에어본면역, 넉다운면역일경우 히트백으로 나오게해준다.
            if (_TargetObject.AirboneImmune == AIR_BORN_IMMUNE.Immune
                    || _TargetObject.KnockBackImmune == KNOCKBACK_IMMUNE.Immune
                    || _TargetObject.KnockDownImmune == KNOCKDOWN_IMMUNE.Immune)
            {
                ReAction = REACTION_TYPE.Hitted_R;
            }
            //
            //***************************************************************
           

           
            if (_baseObject == null) return;

            // 데미지
            bool isDamage = _TargetObject.SetDamage(AttackValue, Act_Value, _baseObject, isCritical);

            // For player-side attackers, SetDamage returning false plays the full reaction and
            // true plays only a camera shake; monster and other attackers react only on false.
            switch (_baseObject.OBJECTKIND)
            {
                //  유저
                case OBJECT_KIND.HERO:
                    {
                        // Heroes hitting PvP players, and the reverse below, get only the light
                        // reaction.
                        if (_TargetObject.OBJECTKIND == OBJECT_KIND.OTHER_PVP)
                        {
                            ReAction = REACTION_TYPE.Hitted_R;
                        }

                        if (!isDamage)
                        {
                            CharacterToMonsterAttackReaction(ReAction);
                        }
                        else
                        {
                            CharacterToMonsterAttack_CamShake(ReAction);
                        }
                    }
                    break;

                // 다른 유저
                case OBJECT_KIND.OTHER_PVP:
                    {
                        if (_TargetObject.OBJECTKIND == OBJECT_KIND.HERO)
                        {
                            ReAction = REACTION_TYPE.Hitted_R;
                        }

                        if (!isDamage)
                        {
                            CharacterToMonsterAttackReaction(ReAction);
                        }
                        else
                        {
                            CharacterToMonsterAttack_CamShake(ReAction);
                        }
                    }
                    break;

                case OBJECT_KIND.MON_BOSS:
                case OBJECT_KIND.MON_MINION:
                case OBJECT_KIND.MON_ISOLATE:
                    {
                        if (!isDamage)
                        {
                            MonsterToCharacterAttackReaction(ReAction);
                        }
                    }
                    break;
                default:
                    if (!isDamage)
                    {
                        MonsterToCharacterAttackReaction(ReAction);
                    }
                    break;
            }
        }

        private void CharacterToMonsterAttackReaction(REACTION_TYPE Reaction)
        {
            // Flat direction from attacker to target, with y zeroed; knockback and airborne add
            // the target's up vector for lift.
            Vector3 temp = _TargetObject.gameObject.transform.position - _baseObject.transform.position;
            temp.y = 0.0f;

            // The switch reads the ReAction field; both callers pass that same field as the
            // argument.
            switch (ReAction)
            {
                // 몬스터가 일반 평타를 맞으면 
                case REACTION_TYPE.Hitted_R:
                    {
                        // Shake strength rises with the reaction: 1 for hits and knockdown, 2 for
                        // knockbacks, 3 for airborne.
                        _baseObject.PlayCameraShake(1,0.0f);
                    }
                    break;
                // 몬스터가 일반 평타를 맞으면
                case REACTION_TYPE.Hitted_M:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                        // 2016-02-16 바람, 2016-04-25 불, 얼음  (두번째수치 (강도)를 2500 -> 300)
                        PlayReactionHitBack(Vector3.Normalize(temp) * 1800.0f, 300.0f, 0.18f);
                    }
                    break;

                // 넉 다운
                case REACTION_TYPE.KnockDown:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                        // TAG : 강도 값 조절.(리액션이 안돼....)
                        PlayReactionKnockBack(Vector3.Normalize(temp) * 800.0f, 6000.0f );
                    }
                    break;
                // 넉 백
                case REACTION_TYPE.KnockBack:
                    {
                        _baseObject.PlayCameraShake(2, 0.0f);
                        PlayReactionKnockBack(Vector3.Normalize(temp) * 5800.0f + _TargetObject.gameObject.transform.up * 5000.0f, 1500.0f);
                    }
                    break;
                // 에어본
                case REACTION_TYPE.AirBorne:
                    {
                        _baseObject.PlayCameraShake(3, 0.0f);
                        PlayReactionKnockBack(Vector3.Normalize(temp) * 700.0f + _TargetObject.gameObject.transform.up * 5250.0f, 7500.0f );
                    }
                    break;

                // 몬스터가 일반 평타를 맞으면 [큰것]
                case REACTION_TYPE.Hitted_M_L:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                        PlayReactionHitBack(Vector3.Normalize(temp) * 7500.0f, 9000.0f,0.21f );
                    }
                    break;

                // 넉백 [큰것]
                case REACTION_TYPE.KnockBack_L:
                    {
                        _baseObject.PlayCameraShake(2, 0.0f);
                        PlayReactionKnockBack(Vector3.Normalize(temp) * 7500.0f + _TargetObject.gameObject.transform.up * 5000.0f, 12500.0f);
                    }
                    break;

                // 에어본 [큰것]
                case REACTION_TYPE.AirBorne_L:
                    {
                        _baseObject.PlayCameraShake(3, 0.0f);
                        PlayReactionKnockBack(Vector3.Normalize(temp) * 1300.0f + _TargetObject.gameObject.transform.up * 5500.0f, 8000.0f );
                    }
                    break;
            }
        }

        private void CharacterToMonsterAttack_CamShake(REACTION_TYPE Reaction)
        {
            // Same shake levels as CharacterToMonsterAttackReaction without any push.
            switch (ReAction)
            {
                // 몬스터가 일반 평타를 맞으면 
                case REACTION_TYPE.Hitted_R:
                    {
                        _baseObject.PlayCameraShake(1,0.0f);
                    }
                    break;
                // 몬스터가 일반 평타를 맞으면
                case REACTION_TYPE.Hitted_M:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                    }
                    break;

                // 넉 다운
                case REACTION_TYPE.KnockDown:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                    }
                    break;
                // 넉 백
                case REACTION_TYPE.KnockBack:
                    {
                        _baseObject.PlayCameraShake(2, 0.0f);
                    }
                    break;
                // 에어본
                case REACTION_TYPE.AirBorne:
                    {
                        _baseObject.PlayCameraShake(3, 0.0f);
                    }
                    break;

                // 몬스터가 일반 평타를 맞으면 [큰것]
                case REACTION_TYPE.Hitted_M_L:
                    {
                        _baseObject.PlayCameraShake(1, 0.0f);
                    }
                    break;

                // 넉백 [큰것]
                case REACTION_TYPE.KnockBack_L:
                    {
                        _baseObject.PlayCameraShake(2, 0.0f);
                    }
                    break;

                // 에어본 [큰것]
                case REACTION_TYPE.AirBorne_L:
                    {
                        _baseObject.PlayCameraShake(3, 0.0f);
                    }
                    break;
            }
        }


        private void CharToMonKeepDistance(BaseObject inputobject)
        {
            // Pushes the attacker away when it overlaps its target; nothing happens without a
            // target or without a capsule collider on both.
            if (inputobject == null)
                return;
            if (inputobject.TARGET != null)
            {
                _targetPos = inputobject.TARGET.transform.position;
                _myPos = inputobject.transform.position;
                CapsuleCollider _targetCol = inputobject.TARGET.GetComponent<CapsuleCollider>();
                CapsuleCollider _myCol = inputobject.GetComponent<CapsuleCollider>();

                if (_targetCol == null || _myCol == null)
                    return;

                // Overlap means the flat distance is below the sum of the radii; e.g. radii 0.5
                // and 0.7 give 1.2, so a 0.9 distance triggers a push.
                float dist = _targetCol.radius + _myCol.radius;
                _targetPos.y = 0;
                _myPos.y = 0;

                // Turns _targetPos into the offset from target to attacker, which is the push
                // direction.
                _targetPos = _myPos - _targetPos;
                float currentDist = Vector3.Magnitude(_targetPos);

                if (dist > currentDist)
                {
                    // 수치가 잘못된거 같은데 몬스터는 첨에 넉백으로 되어있어가지고
                    // 지금 큰수치를 받고있네요.
                    //ai가 최초 공격받으면 넉백됨으로써 이동되어 우측아래처럼 뒤로 밀리는 이상한 형태로 나옴.
                    if (currentDist > 0.1f)
                    {
                        // Pushed along the offset at 1800 with strength 600 for 0.18 s; hero-kind
                        // objects get these values scaled down by PlayReactionHitBack.
                        PlayReactionHitBack(inputobject, Vector3.Normalize(_targetPos) * 1800.0f, 600.0f, 0.18f);
                    }
                    else
                    {
                        //이렇게 중첩되서 나오면 저절로 움직이긴해도 어느방향으로 가는지 알수없을때가 있으니까 강제로 가야할 방향을 임시로 만들어줍니다.
                        PlayReactionHitBack(inputobject, Vector3.Normalize(-inputobject.transform.forward) * 1800.0f, 300.0f, 0.18f);
                    }
                }
            }
        }
        private void MonsterToCharacterAttackReaction(REACTION_TYPE Reaction)
        {
            Vector3 temp = _TargetObject.transform.position - _baseObject.transform.position;
            temp.y = 0.0f;

            // Only light hits push the attacker back out of the target; heavier reactions do
            // nothing here.
            switch (ReAction)
            {
                // 몬스터가 일반 평타를 맞으면 
                case REACTION_TYPE.Hitted_R:
                    {
                        CharToMonKeepDistance(_baseObject);

                    }
                    break;
                // 몬스터가 일반 평타를 맞으면
                case REACTION_TYPE.Hitted_M:
                    {
                        CharToMonKeepDistance(_baseObject);
                    }
                    break;

                // 넉 다운
                case REACTION_TYPE.KnockDown:
                    break;
                // 넉 백
                case REACTION_TYPE.KnockBack:
                    break;

                // 에어본
                case REACTION_TYPE.AirBorne:
                    break;


                // 몬스터가 일반 평타를 맞으면 [큰것]
                case REACTION_TYPE.Hitted_M_L:
                    break;

                // 넉백 [큰것]
                case REACTION_TYPE.KnockBack_L:
                    break;

                // 에어본  [큰것]
                case REACTION_TYPE.AirBorne_L:
                    break;
            }
        }

        public void AddPoint_GuildRaceMode()
        {
            // Only hero attacks on a guild-race stage are recorded.
            OBJECT_KIND kind = _baseObject.OBJECTKIND;
            if (kind == OBJECT_KIND.HERO)
            {
                StageController stageController = GameObjectManager.inst.GetStageContrl();
                if (stageController     != null                                 &&
                    stageController.STAGE_INFO_DATA    != null                                 &&
                    stageController.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.GuildRace         
                    )
                {
                    PlayTraceInfo item = new PlayTraceInfo();


                          kind = _baseObject.OBJECTKIND;
                    
                    OBJECT_KIND target_Kind      = _TargetObject.OBJECTKIND;
                    bool        is_target_monster = false;

                    // Elite counts as a monster along with boss, minion and isolate kinds.
                    if ((target_Kind == OBJECT_KIND.MON_BOSS)       ||
                        (target_Kind == OBJECT_KIND.MON_MINION)     ||
                        (target_Kind == OBJECT_KIND.MON_ISOLATE)    ||
                        (target_Kind == OBJECT_KIND.ELITE))
                    {
                        is_target_monster = true;
                    }

                    item.Atk_Key    = _baseObject.OBJECTKEY.KEY;
                    item.Tgt_Key    = _TargetObject.OBJECTKEY.KEY;
                    // Damage is truncated, e.g. 123.9 is recorded as 123; Tgt_HP is the target's
                    // HP at the moment of the call.
                    item.Atk_Value  = (int)AttackValue;
                    item.Tgt_HP     = _TargetObject.aspBase.HP;

                    item.Kind       = GamePlayTraceManager.inst.Get_GamePlayKind_ByHitDamage(kind, is_target_monster);
                    GamePlayTraceManager.inst.Make_PlayTraceInfo(item);
                }
            }
        }

    }


}
