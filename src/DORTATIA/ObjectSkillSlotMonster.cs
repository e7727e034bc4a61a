/*
 * Builds and holds a monster's per-slot skill data and cooldown timing on a Unity GameObject.
 * SetMonsterSkillSlot reads a skill row and its direction rows from the tables passed in, creates
 * a MonsterAttackSlot with its own GameActionSkill, and hands each row to private helpers that
 * write effects, sounds, bullets, animations and spell lists into the slot already stored in
 * _monsterAttackSlotList. The remaining public methods read or adjust that dictionary: cooldown
 * start stamps, a live time, passive active flags, and lists of added (AddTimeList) and reduced
 * (ReduceTimeList) cooldown time, each entry tagged by spell index. Insert_* methods add entries
 * through Push_*_Slot, Release_* methods remove them, and Call_UsedSkill_CoolTime_End drops
 * entries whose buff MonsterObject.PROCESS.GetBuff no longer returns. Start caches components and
 * table references, but SetMonsterSkillSlot fetches the animation component itself in case it runs
 * before Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Packet;
using Packet.DataType;

namespace DORTATIA
{
    /// <summary>
    /// All state lives in _monsterAttackSlotList plus a few cached references. No method here
    /// removes a slot once it is added, so a slot's contents can only be overwritten or its time
    /// lists edited.
    /// </summary>
    public class ObjectSkillSlotMonster : MonoBehaviour {
       
        /// <summary>
        /// Animation component on the same GameObject. It is looked up in Start, or by the first
        /// SetMonsterSkillSlot call that finds it null.
        /// </summary>
        ObjectAnimationMonster _ani;

        /// <summary>
        /// Table references cached in Start from TableManager.inst. SetMonsterSkillSlot works from
        /// the tables passed to it as arguments, not from these fields.
        /// </summary>
        MonsterSkillInfo _monsterskillinfo;
        MonsterSkillDirectionInfo _monsterskilldirection;
        /// <summary>
        /// One MonsterAttackSlot per slot value, added only by SetMonsterSkillSlot. The field is
        /// public, so other code can read or edit entries directly. Every method here checks
        /// ContainsKey before indexing, because indexing a missing key throws KeyNotFoundException.
        /// </summary>
        public Dictionary<MON_SKILL_SLOT, MonsterAttackSlot> _monsterAttackSlotList = new Dictionary<MON_SKILL_SLOT, MonsterAttackSlot>();

        /// <summary>
        /// Needed by Call_UsedSkill_CoolTime_End to ask for live buffs. While it is null, before
        /// Start has run, that method purges nothing.
        /// </summary>
        MonsterObject _monsterObject;
        /// <summary>
        /// Set through Set_MonsterSkillSlot_Init and read in Update.
        /// </summary>
        bool bInitSkillSlot;
        
        void Awake() {

        }
        // Use this for initialization
        void Start() {
            _ani = gameObject.GetComponent<ObjectAnimationMonster>();
            _monsterskillinfo = TableManager.inst.MONSTER_SKILL_INFO;
            _monsterskilldirection = TableManager.inst.MONSTER_SKILL_DIRECTION_INFO;

            _monsterObject = this.gameObject.GetComponent<MonsterObject>();

        }
        /// <summary>
        /// Registers one skill into Slot. The guards run in order, and any failure returns silently
        /// with nothing added: a non-positive index, an out-of-range slot, a null skillInfo, no
        /// skill row, no direction list, or a slot that is already filled. The first successful
        /// call for a slot wins; later calls for the same slot are ignored, even with a different
        /// skillindex.
        /// </summary>
        public void SetMonsterSkillSlot(MON_SKILL_SLOT Slot, int skillindex,
                                        MonsterSkillInfo skillInfo, MonsterSkillDirectionInfo skilldirection) {
            if (skillindex <= 0)
                return;
            // NONE and MAX are bounds, not real slots. Only values strictly between them are
            // accepted.
            if (Slot <= MON_SKILL_SLOT.NONE || Slot >= MON_SKILL_SLOT.MAX)
                return;

            if (skillInfo == null)
                return;

            // Slots may be set up before Start has cached the component, so it is fetched here as
            // well.
            if (_ani == null) {
                _ani = gameObject.GetComponent<ObjectAnimationMonster>();
            }

            var pSkillInfoData = skillInfo.GetMonsterSkillInfoData(skillindex);
            if (pSkillInfoData == null) return;
            // Direction rows for the skill. Each row describes one resource (animation, FX, sound
            // or bullet), when it plays and where it is placed.
            var listSkillDirectionInfoData = skilldirection.GetSkillDirectionInfoData(skillindex);
            if (listSkillDirectionInfoData == null) return;

            if (_monsterAttackSlotList.ContainsKey(Slot))
                return;

            // skill slot
            MonsterAttackSlot pMonsterAttackSlot = new MonsterAttackSlot();
            // Slot and Skillindex are stored on the slot so the loops over the dictionary's values
            // can find their own key and skip entries without a positive index.
            pMonsterAttackSlot.Slot = Slot;
            pMonsterAttackSlot.Skillindex = skillindex;
            pMonsterAttackSlot.MaxRange = pSkillInfoData.MaxRange;
            // Each slot owns a new GameActionSkill instance. The helpers below add their effect,
            // sound and bullet actions to it.
            pMonsterAttackSlot._skillAction = ScriptableObject.CreateInstance<GameActionSkill>();

            // skill setting
            pMonsterAttackSlot._skillAction.ActionType = GameUtil.StringToEnum<ACTION_TYPE>(pSkillInfoData.ActionType);
            pMonsterAttackSlot._skillAction.RotateFix = GameUtil.StringToEnum<ROTATE_FIX>(pSkillInfoData.Rotate_Fix);
            pMonsterAttackSlot._skillAction.ColliderActive = GameUtil.StringToEnum<COLLIDER_ACTIVE>(pSkillInfoData.Collider_Active);
            // Default live time of 10; Set_MonsterSkillSlot_LiveTime overwrites it.
            pMonsterAttackSlot.time = 10.0f;
            // Cooltime keeps the table's CoolDown unscaled. Cooldown checks multiply it by
            // MONSTER_VALUE.REVERSE_TIME_VALUE before comparing it with elapsed Time.time.
            pMonsterAttackSlot.Cooltime = pSkillInfoData.CoolDown;
            pMonsterAttackSlot.weaponGroup = pSkillInfoData.eWeaponGroup;
            // The slot must be in the dictionary before the loop runs, because every helper below
            // returns without doing anything when ContainsKey(slot) is false.
            _monsterAttackSlotList.Add(Slot, pMonsterAttackSlot);
     
            // Rows split by Play_Timing. Damaged rows are attached straight to the skill action.
            // All other rows are read only when they are FX rows at DIRECTION_POSITION.Skill,
            // which act as heads of a resource group.
            foreach (var tempDirectionInfo in listSkillDirectionInfoData) {
                if (tempDirectionInfo == null)
                    continue;
                
                int Resource_GroupID = tempDirectionInfo.Resource_GroupID;
                // Play_Timing, Resource_Type and Direction_Position are table strings, turned into
                // enums with GameUtil.StringToEnum.
                if (GameUtil.StringToEnum<PLAY_TIMING>(tempDirectionInfo.Play_Timing) == PLAY_TIMING.Damaged) {
                    switch (GameUtil.StringToEnum<RESOURCE_TYPE>(tempDirectionInfo.Resource_Type)) {
                        case RESOURCE_TYPE.FX:
                            DIRECTION_POSITION DirectionPos = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
                            // The FX row's Direction_Position chooses which Act blocks of the
                            // skill row become spells. For example, Act0103 yields two spells,
                            // Act01 then Act03. A position not handled in SetGameActionSpell2
                            // yields an empty list.
                            SetGameActionEffectTarget(Resource_GroupID, Slot, tempDirectionInfo, SetGameActionSpell2(DirectionPos, pSkillInfoData));
                            break;
                        case RESOURCE_TYPE.Sound:
                            SetGameActionSoundDamage(Resource_GroupID, Slot, tempDirectionInfo);
                            break;
                        case RESOURCE_TYPE.Bullet:
                            // Bullet rows also set the skill action's projectile type from the
                            // skill row's BulletType.
                            SetGameActionBulletEffect(Resource_GroupID, Slot, pSkillInfoData, tempDirectionInfo);
                            break;
                    }
                }
                else {
                    // Non-Damaged rows of type Ani, Sound or Bullet are not used directly here.
                    // They reach the slot only as members of a group fetched below.
                    if (GameUtil.StringToEnum<RESOURCE_TYPE>(tempDirectionInfo.Resource_Type) == RESOURCE_TYPE.FX) {
                        DIRECTION_POSITION DirectionPos = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
                        if (DirectionPos == DIRECTION_POSITION.Skill) {
                            // Rows of this skill that share the head row's Resource_GroupID, taken
                            // from the skilldirection table passed in. Each fetched row is
                            // dispatched by its own Resource_Type.
                            var listResourceGroup = skilldirection.GetSkillDirectionResourceGroupID(skillindex, tempDirectionInfo.Resource_GroupID);
                            for (int i = 0; i < listResourceGroup.Count; i++) {
                                var tempSkillDirectionInfo = listResourceGroup[i];
                                switch (GameUtil.StringToEnum<RESOURCE_TYPE>(tempSkillDirectionInfo.Resource_Type)) {
                                    case RESOURCE_TYPE.Ani:
                                        // The animation name, the pre-delay and the skill
                                        // animation all come from the grouped row being
                                        // examined (tempSkillDirectionInfo).
                                        SetMonsterAniName(Slot, tempSkillDirectionInfo);
                                        DIRECTION_POSITION Direction_Position = GameUtil.StringToEnum<DIRECTION_POSITION>(tempSkillDirectionInfo.Direction_Position);
                                        // Within a group, an Ani row at Pre gives the slot a
                                        // pre-animation whose delay is the row's Time converted by
                                        // MathHelper.MilliSecond2Float. An Ani row at Skill gives
                                        // the slot a GameActionAnimation. When a skill has several
                                        // such rows, the last one processed replaces the earlier
                                        // ones, because both setters overwrite.
                                        if (Direction_Position == DIRECTION_POSITION.Pre) {
                                            GameActionAnimationPre pPreAction = ScriptableObject.CreateInstance<GameActionAnimationPre>();
                                            pPreAction.delayTime = MathHelper.MilliSecond2Float(tempSkillDirectionInfo.Time);
                                            SetMonsterPreSkill(Slot, pPreAction);
                                        }
                                        else if (Direction_Position == DIRECTION_POSITION.Skill) {
                                            GameActionAnimation pAnimation = ScriptableObject.CreateInstance<GameActionAnimation>();
                                            SetMonsterSkillInfo(Slot, pAnimation);
                                        }
                                        break;
                                    case RESOURCE_TYPE.FX:
                                        // The group id passed here is the head row's, which is the
                                        // same group being iterated.
                                        SetGameActionEffect(Resource_GroupID, Slot, tempSkillDirectionInfo);
                                        break;
                                    case RESOURCE_TYPE.Sound:
                                        SetGameActionSound(Resource_GroupID, Slot, tempSkillDirectionInfo);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only a registered slot is changed; an unknown slot is ignored.
        /// </summary>
        public void Set_MonsterSkillSlot_LiveTime(MON_SKILL_SLOT Slot, float fTime) {
            if (_monsterAttackSlotList.ContainsKey(Slot)) {
                _monsterAttackSlotList[Slot].time = fTime;
            }
            else {
            }
        }

        /// <summary>
        /// Builds the on-damage FX action. It carries the spell list the effect applies and the
        /// reaction type read from Reaction_Ani.
        /// </summary>
        void SetGameActionEffectTarget(int Resource_GroupID, MON_SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo, List<GameActionSpell> spellList) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            GameActionEffectTargetMonster pGameActionEffectTarget = ScriptableObject.CreateInstance<GameActionEffectTargetMonster>();
            pGameActionEffectTarget.Resource_GroupID = Resource_GroupID;
            // Every action builder here takes its delay from the row's Time through
            // MathHelper.MilliSecond2Float.
            pGameActionEffectTarget.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
            pGameActionEffectTarget.effectName = tempDirectionInfo.Resource_Name;
            pGameActionEffectTarget.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
            pGameActionEffectTarget.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
            // The list is stored as given, so its entries are the objects SetGameActionSpell2
            // built.
            pGameActionEffectTarget.GAME_ACTION_SPELL_LIST = spellList;
            pGameActionEffectTarget.ReAction = GameUtil.StringToEnum<REACTION_TYPE>(tempDirectionInfo.Reaction_Ani);
            _monsterAttackSlotList[slot]._skillAction.AddEffectTargetMonster(pGameActionEffectTarget);
        }
        /// <summary>
        /// Builds a grouped FX action for the skill. Unlike the target variant, it records its
        /// Direction_Position and has no spell list or reaction.
        /// </summary>
        void SetGameActionEffect(int Resource_GroupID, MON_SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            GameActionEffect pGameActionEffect = ScriptableObject.CreateInstance<GameActionEffect>();
            pGameActionEffect.Resource_GroupID = Resource_GroupID;
            pGameActionEffect.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
            pGameActionEffect.effectName = tempDirectionInfo.Resource_Name;
            pGameActionEffect.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
            pGameActionEffect.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
            pGameActionEffect.DirectionPosition = GameUtil.StringToEnum<DIRECTION_POSITION>(tempDirectionInfo.Direction_Position);
            _monsterAttackSlotList[slot]._skillAction.AddEffect(pGameActionEffect);
        }
        /// <summary>
        /// Builds the bullet action for a Damaged-timing bullet row.
        /// </summary>
        void SetGameActionBulletEffect(int Resource_GroupID, MON_SKILL_SLOT slot, MonsterSkillInfoData skillinfidata, SkillDrectionInfoData tempDirectionInfo) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            GameActionBullet pGameActionBullet = ScriptableObject.CreateInstance<GameActionBullet>();
            pGameActionBullet.Resource_GroupID = Resource_GroupID;
            pGameActionBullet.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
            pGameActionBullet.effectName = tempDirectionInfo.Resource_Name;
            pGameActionBullet.ResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(tempDirectionInfo.Resource_Position);
            pGameActionBullet.ResourceLock = GameUtil.StringToEnum<RESOURCE_LOCK>(tempDirectionInfo.Resource_Lock);
            // Written once per bullet row. Every write reads the same skill row, so several bullet
            // rows all leave the same value.
            _monsterAttackSlotList[slot]._skillAction.ProjectTileType = GameUtil.StringToEnum<PROJECTILE_TYPE>(skillinfidata.BulletType);
            _monsterAttackSlotList[slot]._skillAction.AddEffectBullet(pGameActionBullet);
        }
        /// <summary>
        /// Sound action for grouped rows. It is added through AddSound, while the Damaged-timing
        /// variant below uses AddSoundDamage; the objects they create are otherwise identical.
        /// </summary>
        void SetGameActionSound(int Resource_GroupID, MON_SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            GameActionSound pGameActionSound = ScriptableObject.CreateInstance<GameActionSound>();
            pGameActionSound.Resource_GroupID = Resource_GroupID;
            pGameActionSound.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
            pGameActionSound.soundName = tempDirectionInfo.Resource_Name;
            _monsterAttackSlotList[slot]._skillAction.AddSound(pGameActionSound);
        }
        /// <summary>
        /// Sound action for Damaged-timing rows, added through AddSoundDamage.
        /// </summary>
        void SetGameActionSoundDamage(int Resource_GroupID, MON_SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            GameActionSound pGameActionSound = ScriptableObject.CreateInstance<GameActionSound>();
            pGameActionSound.Resource_GroupID = Resource_GroupID;
            pGameActionSound.delayTime = MathHelper.MilliSecond2Float(tempDirectionInfo.Time);
            pGameActionSound.soundName = tempDirectionInfo.Resource_Name;
            _monsterAttackSlotList[slot]._skillAction.AddSoundDamage(pGameActionSound);
        }
        /// <summary>
        /// Records the animation name for the slot from a grouped Ani row.
        /// </summary>
        void SetMonsterAniName(MON_SKILL_SLOT slot, SkillDrectionInfoData tempDirectionInfo) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            // A null or empty name leaves the previous stAniName in place. A later row that has a
            // name overwrites it, but an empty one does not.
            if (tempDirectionInfo.Resource_Name != null && tempDirectionInfo.Resource_Name.Length > 0) {
                _monsterAttackSlotList[slot].stAniName = tempDirectionInfo.Resource_Name;
            }
        }

        /// <summary>
        /// Overwrites the slot's pre-animation; the last call for a slot wins.
        /// </summary>
        void SetMonsterPreSkill(MON_SKILL_SLOT slot, GameActionAnimationPre pre) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            _monsterAttackSlotList[slot].preSkill = pre;
        }
        /// <summary>
        /// Overwrites the slot's skill animation; the last call for a slot wins.
        /// </summary>
        void SetMonsterSkillInfo(MON_SKILL_SLOT slot, GameActionAnimation skill) {
            if (!_monsterAttackSlotList.ContainsKey(slot))
                return;

            _monsterAttackSlotList[slot].skill = skill;
        }
       
        #region AddSellInfo
        /// <summary>
        /// Copies one Act block of the skill row into a new spell. For any position other than
        /// Act01, Act02 or Act03, the spell comes back with default field values. Unlike the
        /// per-Act builders below, it sets no duration, weapon group, attribute or main value.
        /// </summary>
        GameActionSpell SetGameActionSpell(DIRECTION_POSITION DirectPos, MonsterSkillInfoData skillData) {
            GameActionSpell spell = ScriptableObject.CreateInstance<GameActionSpell>();
            switch (DirectPos) {
                case DIRECTION_POSITION.Act01:
                    spell.SpellIndex = skillData.Act01_Spell_Index;
                    spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act01_ApplyTarget);
                    spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act01_AreaType);
                    spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act01_AreaTarget);
                    spell.RadiusMax = skillData.Act01_Radius_Max;
                    spell.RadiusAngle = skillData.Act01_Radius_Angle;
                    spell.BoxWidth = skillData.Act01_Box_Width;
                    spell.BoxHeight = skillData.Act01_Box_Height;
                    spell.Act_Value = skillData.Act01_Value;
                    spell.GroundDistance = skillData.Act01_GroundDistance;
                    spell.TickTime = skillData.Act01_TickTime;
                    spell.Rate = skillData.Act01_Rate;
                    break;
                case DIRECTION_POSITION.Act02:
                    spell.SpellIndex = skillData.Act02_Spell_Index;
                    spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act02_ApplyTarget);
                    spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act02_AreaType);
                    spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act02_AreaTarget);
                    spell.RadiusMax = skillData.Act02_Radius_Max;
                    spell.RadiusAngle = skillData.Act02_Radius_Angle;
                    spell.BoxWidth = skillData.Act02_Box_Width;
                    spell.BoxHeight = skillData.Act02_Box_Height;
                    spell.Act_Value = skillData.Act02_Value;
                    spell.GroundDistance = skillData.Act02_GroundDistance;
                    spell.TickTime = skillData.Act02_TickTime;
                    spell.Rate = skillData.Act02_Rate;
                    break;
                case DIRECTION_POSITION.Act03:
                    spell.SpellIndex = skillData.Act03_Spell_Index;
                    spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act03_ApplyTarget);
                    spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act03_AreaType);
                    spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act03_AreaTarget);
                    spell.RadiusMax = skillData.Act03_Radius_Max;
                    spell.RadiusAngle = skillData.Act03_Radius_Angle;
                    spell.BoxWidth = skillData.Act03_Box_Width;
                    spell.BoxHeight = skillData.Act03_Box_Height;
                    spell.Act_Value = skillData.Act03_Value;
                    spell.GroundDistance = skillData.Act03_GroundDistance;
                    spell.TickTime = skillData.Act03_TickTime;
                    spell.Rate = skillData.Act03_Rate;
                    break;
            }
            return spell;
        }
        /// <summary>
        /// Adds the spell table's data to a spell that already carries its SpellIndex, changing and
        /// returning the same object. If the table has no row for that index, it returns null.
        /// </summary>
        GameActionSpell SetGameActionSpellInfo(GameActionSpell spell) {
            var spellInfo = TableManager.inst.SPELL_INFO.GetSpellInfoData(spell.SpellIndex);
            if (spellInfo == null) return null;
            spell.CreateResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Create_FX_Resource_Position);
            spell.KeepResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Keep_FX_Resource_Position);
            spell.ApplyResourcePosition = GameUtil.StringToEnum<RESOURCE_POSITION>(spellInfo.Apply_FX_Resource_Position);
            spell.StartFX = spellInfo.Create_FX;
            spell.KeepFX = spellInfo.Keep_FX;
            spell.EndFX = spellInfo.Apply_FX;
            // The resource lock is fixed to Yes for every spell rather than read from the table.
            spell.ResourceLock = RESOURCE_LOCK.Yes;
            spell.SpellCategoryType = GameUtil.StringToEnum<SPELL_CATEGORY_TYPE>(spellInfo.Category_Type);
            spell.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(spellInfo.Effect_Type);
            spell.SpellApplyType = GameUtil.StringToEnum<SPELL_APPLY_TYPE>(spellInfo.Apply_Type);
            spell.SpellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(spellInfo.Calculate_Type);
            spell.SpellReleaseType = GameUtil.StringToEnum<SPELL_RELEASE_TYPE>(spellInfo.ReleaseType);
            spell.SpellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(spellInfo.Damage_Type);
            spell.Spell_Value = spellInfo.Value;
            spell.Overlap_Count = spellInfo.Overlap_Count;
            return spell;
        }

        /// <summary>
        /// Act01 builder. It is the only per-Act builder that sets SkillAttribute.
        /// </summary>
        GameActionSpell SetGameActionSepllDirection_Act01(MonsterSkillInfoData skillData) {
            GameActionSpell spell = ScriptableObject.CreateInstance<GameActionSpell>();
            spell.SpellIndex = skillData.Act01_Spell_Index;
            spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act01_ApplyTarget);
            spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act01_AreaType);
            spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act01_AreaTarget);
            spell.RadiusMax = skillData.Act01_Radius_Max;
            spell.RadiusAngle = skillData.Act01_Radius_Angle;
            spell.BoxWidth = skillData.Act01_Box_Width;
            spell.BoxHeight = skillData.Act01_Box_Height;
            spell.Act_Value = skillData.Act01_Value;
            spell.GroundDistance = skillData.Act01_GroundDistance;

            spell.duration = skillData.Act01_Duration;
            spell.SkillAttribute = GameUtil.StringToEnum<SKILL_ATTRIBUTE>(skillData.SkillAttribute);
            spell.SpellWeaponGroup = GameUtil.StringToEnum<eWeaponGroup>(skillData.WeaponGroup);

            spell.TickTime = skillData.Act01_TickTime;
            spell.Rate = skillData.Act01_Rate;
            return spell;
        }
        /// <summary>
        /// Act02 builder. It reads the same fields as Act01 from the Act02 columns, but sets no
        /// SkillAttribute.
        /// </summary>
        GameActionSpell SetGameActionSepllDirection_Act02(MonsterSkillInfoData skillData) {
            GameActionSpell spell = ScriptableObject.CreateInstance<GameActionSpell>();
            spell.SpellIndex = skillData.Act02_Spell_Index;
            spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act02_ApplyTarget);
            spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act02_AreaType);
            spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act02_AreaTarget);
            spell.RadiusMax = skillData.Act02_Radius_Max;
            spell.RadiusAngle = skillData.Act02_Radius_Angle;
            spell.BoxWidth = skillData.Act02_Box_Width;
            spell.BoxHeight = skillData.Act02_Box_Height;
            spell.Act_Value = skillData.Act02_Value;
            spell.GroundDistance = skillData.Act02_GroundDistance;

            spell.duration = skillData.Act02_Duration;
            spell.SpellWeaponGroup = GameUtil.StringToEnum<eWeaponGroup>(skillData.WeaponGroup);

            spell.TickTime = skillData.Act02_TickTime;
            spell.Rate = skillData.Act02_Rate;

            // When Act02 is marked Sub, the spell also carries Act01's value as its main value.
            // For example, Act01_Value 300 and Act02_Value 20 give Act_Value 20 and Act_MainValue
            // 300. Otherwise Act_MainValue keeps its default.
            if (GameUtil.StringToEnum<SPELL_ACT_USE>(skillData.Act02_Use) == SPELL_ACT_USE.Sub) {
                spell.Act_MainValue = skillData.Act01_Value;
            }
            return spell;
        }
        /// <summary>
        /// Act03 builder, mirroring Act02. A Sub marking here also copies Act01_Value, not Act02's,
        /// into Act_MainValue.
        /// </summary>
        GameActionSpell SetGameActionSepllDirection_Act03(MonsterSkillInfoData skillData) {
            GameActionSpell spell = ScriptableObject.CreateInstance<GameActionSpell>();
            spell.SpellIndex = skillData.Act03_Spell_Index;
            spell.ApplyType = GameUtil.StringToEnum<TARGET_APPLY_TYPE>(skillData.Act03_ApplyTarget);
            spell.AreaType = GameUtil.StringToEnum<TARGET_AREA_TYPE>(skillData.Act03_AreaType);
            spell.TargetType = GameUtil.StringToEnum<TARGET_TYPE>(skillData.Act03_AreaTarget);
            spell.RadiusMax = skillData.Act03_Radius_Max;
            spell.RadiusAngle = skillData.Act03_Radius_Angle;
            spell.BoxWidth = skillData.Act03_Box_Width;
            spell.BoxHeight = skillData.Act03_Box_Height;
            spell.Act_Value = skillData.Act03_Value;
            spell.GroundDistance = skillData.Act03_GroundDistance;

            spell.duration = skillData.Act03_Duration;
            spell.SpellWeaponGroup = GameUtil.StringToEnum<eWeaponGroup>(skillData.WeaponGroup);

            spell.TickTime = skillData.Act03_TickTime;
            spell.Rate = skillData.Act03_Rate;

            if (GameUtil.StringToEnum<SPELL_ACT_USE>(skillData.Act03_Use) == SPELL_ACT_USE.Sub) {
                spell.Act_MainValue = skillData.Act01_Value;
            }
            return spell;
        }

        /// <summary>
        /// Returns the spells for one direction position, in Act order. Each entry is the object
        /// SetGameActionSpellInfo returns for the spell built from that Act block.
        /// </summary>
        List<GameActionSpell> SetGameActionSpell2(DIRECTION_POSITION DirectPos, MonsterSkillInfoData skillData) {
            List<GameActionSpell> SpellList = new List<GameActionSpell>();
            switch (DirectPos) {
                case DIRECTION_POSITION.Act01:
                    var spell01 = SetGameActionSepllDirection_Act01(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell01));
                    break;
                case DIRECTION_POSITION.Act02:
                    var spell02 = SetGameActionSepllDirection_Act02(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell02));
                    break;
                case DIRECTION_POSITION.Act03:
                    var spell03 = SetGameActionSepllDirection_Act03(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell03));
                    break;
                // Combined positions build each Act block separately, so Act0102 gives a two-entry
                // list with the Act01 spell first.
                case DIRECTION_POSITION.Act0102:
                    var spell0102_1 = SetGameActionSepllDirection_Act01(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0102_1));
                    var spell0102_2 = SetGameActionSepllDirection_Act02(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0102_2));
                    break;
                case DIRECTION_POSITION.Act0103:
                    var spell0103_1 = SetGameActionSepllDirection_Act01(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0103_1));
                    var spell0103_2 = SetGameActionSepllDirection_Act03(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0103_2));
                    break;
                case DIRECTION_POSITION.Act0203:
                    var spell0203_1 = SetGameActionSepllDirection_Act02(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0203_1));
                    var spell0203_2 = SetGameActionSepllDirection_Act03(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell0203_2));
                    break;
                // Act010203 builds all three blocks, giving three entries in the order 01, 02, 03.
                case DIRECTION_POSITION.Act010203:
                    var spell010203_1 = SetGameActionSepllDirection_Act01(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell010203_1));
                    var spell010203_2 = SetGameActionSepllDirection_Act02(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell010203_2));
                    var spell010203_3 = SetGameActionSepllDirection_Act03(skillData);
                    SpellList.Add(SetGameActionSpellInfo(spell010203_3));
                    break;
            }
            return SpellList;
        }
        #endregion
        #region AddFunction
        /// <summary>
        /// Returns the stored slot object itself, so changes made through it change this
        /// component's state. Returns null for an unregistered slot.
        /// </summary>
        public MonsterAttackSlot GetMonsterSkillSlot(MON_SKILL_SLOT Index) {
            if (_monsterAttackSlotList.ContainsKey(Index)) {
                return _monsterAttackSlotList[Index];
            }
            return null;
        }

        /// <summary>
        /// Shortcut to the slot's skill action. Returns null for an unregistered slot.
        /// </summary>
        public GameActionSkill GetMonsterSkillAction(MON_SKILL_SLOT Index) {
            if (_monsterAttackSlotList.ContainsKey(Index)) {
                return _monsterAttackSlotList[Index]._skillAction;
            }
            return null;
        }

        /// <summary>
        /// Turning a slot on stamps the current Time.time as its start time, and turning it off
        /// zeroes the start time. Out-of-range or unregistered slots are ignored.
        /// </summary>
        public void Set_Monster_Passive_Skill(MON_SKILL_SLOT SlotInfo, bool bActive) {
            if (SlotInfo <= MON_SKILL_SLOT.NONE || SlotInfo >= MON_SKILL_SLOT.MAX)
                return;

            if (_monsterAttackSlotList.ContainsKey(SlotInfo)) {
                _monsterAttackSlotList[SlotInfo].bSkillActiveStatus = bActive;
                if (bActive) {
                    _monsterAttackSlotList[SlotInfo].fStartSkilltime = UnityEngine.Time.time;
                }
                else {
                    _monsterAttackSlotList[SlotInfo].fStartSkilltime = 0.0f;
                }
            }
        }
        /// <summary>
        /// Sets every start time to zero. Measured from zero, elapsed time equals Time.time, so the
        /// elapsed-time checks below see the cooldown as run out once Time.time passes it.
        /// </summary>
        public void Reset_All_Skill_CoolTime() {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                pMonsterAttackSlot.Value.fStartSkilltime = 0.0f;
            }
        }

        /// <summary>
        /// Starts the cooldown now for every slot of the given weapon group, except the slot whose
        /// integer value equals SkillSlot. The default of -2 is compared in the same way.
        /// </summary>
        public void Reset_All_Skill_CoolTime(eWeaponGroup WeaponGroup, int SkillSlot = -2) {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.weaponGroup == WeaponGroup) {
                    // The key, not the slot object's Slot field, is compared with SkillSlot.
                    int iSlotInfo = (int)pMonsterAttackSlot.Key;
                    if (iSlotInfo != SkillSlot) {
                        pMonsterAttackSlot.Value.fStartSkilltime = UnityEngine.Time.time;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the overload above, but stops after Count slots have been stamped, in the
        /// dictionary's enumeration order. For example, Count 2 with three matching slots stamps
        /// the first two and returns.
        /// </summary>
        public void Reset_All_Skill_CoolTime(eWeaponGroup WeaponGroup, int Count = 1, int SkillSlot = -2) {
            int iCount = Count;
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.weaponGroup == WeaponGroup) {
                    int iSlotInfo = (int)pMonsterAttackSlot.Key;
                    if (iSlotInfo != SkillSlot) {
                        pMonsterAttackSlot.Value.fStartSkilltime = UnityEngine.Time.time;
                        // Count is decremented before the test, so a Count of 0 or below still
                        // stamps one matching slot before returning.
                        iCount--;
                        if (iCount <= 0) {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts every slot's cooldown at the current Time.time.
        /// </summary>
        public void Set_All_Skill_CoolTime() {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                pMonsterAttackSlot.Value.fStartSkilltime = UnityEngine.Time.time;
            }
        }

        /// <summary>
        /// Returns the raw table CoolDown, not scaled by REVERSE_TIME_VALUE and ignoring the add
        /// and reduce lists. Returns 0 for an unregistered slot.
        /// </summary>
        public float GetSkillCoolTime(MON_SKILL_SLOT SlotIndex) {
            if (_monsterAttackSlotList.ContainsKey(SlotIndex)) {
                return (float)_monsterAttackSlotList[SlotIndex].Cooltime;
            }
            return 0.0f;
        }
        #endregion

        /// <summary>
        /// Adds a cooldown extension from one spell to each eligible slot. A slot is skipped if it
        /// has no positive skill index or already holds an entry for this spell. bRunningSkill
        /// selects which slots qualify: true means slots whose cooldown is still running with
        /// bStartTrigger set, and false means slots whose cooldown has run out with bStartTrigger
        /// clear. The extension is PercentValue percent of the slot's Cooltime.
        /// </summary>
        public void Insert_AddTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill) {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.Skillindex <= 0) continue;

                // This check only examines slots whose integer value is from 2 through 8 and
                // reports false for all others. For those other slots, the bAlreadyAdd loop below
                // is what stops a spell from being added twice.
                if (Is_Spell_In_AddCooltimeList(pMonsterAttackSlot.Value.Slot, SpellIndex)) {
                    continue;
                }

                float fCurrentTime = 0.0f;
                float fBaseCoolTime = 0.0f;
                float fAddTime = 0.0f;
                float fReduceTime = 0.0f;

                // Seconds since the slot's recorded start, in Time.time units.
                fCurrentTime = UnityEngine.Time.time - pMonsterAttackSlot.Value.fStartSkilltime;
                fBaseCoolTime = (float)pMonsterAttackSlot.Value.Cooltime * MONSTER_VALUE.REVERSE_TIME_VALUE;

                // Null entries and entries tagged SPELL_TYPE_INDEX.Max are left out of both sums.
                for (int i = 0; i < pMonsterAttackSlot.Value.AddTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.AddTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fAddTime += pMonsterAttackSlot.Value.AddTimeList[i].fValue;
                }

                for (int i = 0; i < pMonsterAttackSlot.Value.ReduceTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fReduceTime += pMonsterAttackSlot.Value.ReduceTimeList[i].fValue;
                }

                bool bAverage = false;
                // Example: a start of 100 and Time.time of 103 give an elapsed time of 3. If
                // scaled cooldown plus adds minus reductions is 5, the cooldown is still running,
                // so only a bRunningSkill call with bStartTrigger set applies. At Time.time 106,
                // the elapsed time of 6 is at least 5, so only a non-running call with
                // bStartTrigger clear applies.
                if (bRunningSkill) {
                     if (fCurrentTime < fBaseCoolTime + fAddTime - fReduceTime
                        && pMonsterAttackSlot.Value.bStartTrigger ) {
                        bAverage = true;
                    }
                }
                else {
                    if (fCurrentTime >= fBaseCoolTime + fAddTime - fReduceTime
                    && pMonsterAttackSlot.Value.bStartTrigger == false) {
                        bAverage = true;
                    }
                }

                if (bAverage) {
                    float fMilliTime = 0.0f;
                    // PercentValue is a percentage. Cooltime 5000 with PercentValue 20 gives 5000
                    // * 0.2 = 1000, which is then scaled by REVERSE_TIME_VALUE so it sums in the
                    // same units as fBaseCoolTime.
                    fMilliTime = (float)pMonsterAttackSlot.Value.Cooltime * (PercentValue * 0.01f);

                    bool bAlreadyAdd = false;
                    for (int i = 0; i < pMonsterAttackSlot.Value.AddTimeList.Count; i++) {
                        if (pMonsterAttackSlot.Value.AddTimeList[i] == null)
                            continue;
                        if (pMonsterAttackSlot.Value.AddTimeList[i].SpellIndex == SpellIndex) {
                            bAlreadyAdd = true;
                        }
                    }
                    if (bAlreadyAdd == false) {
                        // Push_AddTime_Slot would append a duplicate entry, so the check above is
                        // what limits this insert to once per spell per slot.
                        Push_AddTime_Slot(pMonsterAttackSlot.Value.Slot, SpellIndex, (fMilliTime * MONSTER_VALUE.REVERSE_TIME_VALUE));
                    }
                }
            } // foreach
        }
        /// <summary>
        /// Empties each registered slot's add list in one go, whatever the spell. Slots whose
        /// Skillindex is 0 or below keep theirs.
        /// </summary>
        public void Release_AddTime_InSkillInfo() {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.Skillindex <= 0) continue;

                pMonsterAttackSlot.Value.AddTimeList.Clear();
            }
        }

        /// <summary>
        /// Mirror of Insert_AddTime_To_SkillInfo for shortening cooldowns. It uses the same
        /// eligibility test and percentage, but the entry goes to ReduceTimeList and duplicates are
        /// checked there.
        /// </summary>
        public void Insert_ReduceTime_To_SkillInfo(SPELL_TYPE_INDEX SpellIndex, float PercentValue, bool bRunningSkill) {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.Skillindex <= 0) continue;
                
                // As with the add list, this check only applies to slot values from 2 through 8;
                // the loop below also guards against duplicates.
                if (Is_Spell_In_ReduceCooltimeList(pMonsterAttackSlot.Value.Slot, SpellIndex)) {
                    continue;
                }
                float fCurrentTime = 0.0f;
                float fBaseCoolTime = 0.0f;
                float fAddTime = 0.0f;
                float fReduceTime = 0.0f;

                fCurrentTime = UnityEngine.Time.time - pMonsterAttackSlot.Value.fStartSkilltime;
                fBaseCoolTime = (float)pMonsterAttackSlot.Value.Cooltime * MONSTER_VALUE.REVERSE_TIME_VALUE;

                for (int i = 0; i < pMonsterAttackSlot.Value.AddTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.AddTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fAddTime += pMonsterAttackSlot.Value.AddTimeList[i].fValue;
                }

                for (int i = 0; i < pMonsterAttackSlot.Value.ReduceTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fReduceTime += pMonsterAttackSlot.Value.ReduceTimeList[i].fValue;
                }

                bool bAverage = false;
                if (bRunningSkill) {
                    if (fCurrentTime < fBaseCoolTime + fAddTime - fReduceTime 
                        && pMonsterAttackSlot.Value.bStartTrigger) {
                        bAverage = true;
                    }
                }
                else {
                    if (fCurrentTime >= fBaseCoolTime + fAddTime - fReduceTime 
                        && pMonsterAttackSlot.Value.bStartTrigger == false) {
                        bAverage = true;
                    }
                }

                if (bAverage) {
                    float fMilliTime = 0.0f;
                    // The same percentage arithmetic as the add path: Cooltime times PercentValue
                    // / 100, later scaled by REVERSE_TIME_VALUE.
                    fMilliTime = (float)pMonsterAttackSlot.Value.Cooltime * (PercentValue * 0.01f);

                    bool bAlreadyAdd = false;
                    for (int i = 0; i < pMonsterAttackSlot.Value.ReduceTimeList.Count; i++) {
                        if (pMonsterAttackSlot.Value.ReduceTimeList[i] == null)
                            continue;
                        if (pMonsterAttackSlot.Value.ReduceTimeList[i].SpellIndex == SpellIndex) {
                            bAlreadyAdd = true;
                        }
                    }
                    if (bAlreadyAdd == false) {
                        // The reduction is stored as a positive value; the cooldown sums subtract
                        // it.
                        Push_ReduceTime_Slot(pMonsterAttackSlot.Value.Slot, SpellIndex, (fMilliTime * MONSTER_VALUE.REVERSE_TIME_VALUE));
                    }
                }
            } // foreach
        }
        /// <summary>
        /// Empties each registered slot's reduce list, skipping slots without a positive
        /// Skillindex.
        /// </summary>
        public void Release_ReduceTime_InSkillInfo() {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.Skillindex <= 0) continue;

                pMonsterAttackSlot.Value.ReduceTimeList.Clear();
            }
        }

        /// <summary>
        /// Always appends a new entry for a registered slot, even when that spell is already
        /// listed. Returns false only for an unregistered slot.
        /// </summary>
        public bool Push_AddTime_Slot(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex, float fValue) {
            if (!_monsterAttackSlotList.ContainsKey(Slot)) return false;

            int i = 0;
            bool bIsFirst = true;
            for (i = 0; i < _monsterAttackSlotList[Slot].AddTimeList.Count; i++) {
                if (_monsterAttackSlotList[Slot].AddTimeList[i] == null)
                    continue;
                if (_monsterAttackSlotList[Slot].AddTimeList[i].SpellIndex == SpellIndex) {
                    bIsFirst = false;
                }
            }

            FlexibleCoolTime pFlexibleCoolTime = new FlexibleCoolTime();
            pFlexibleCoolTime.SpellIndex = SpellIndex;
            pFlexibleCoolTime.fValue = fValue;
            // bFirstAdd is true only when no non-null entry for the same spell existed before this
            // push.
            pFlexibleCoolTime.bFirstAdd = bIsFirst;
            _monsterAttackSlotList[Slot].AddTimeList.Add(pFlexibleCoolTime);

            return true;
        }
        /// <summary>
        /// Rebuilds the add list, keeping only entries for other spells.
        /// </summary>
        public void Release_AddTime_Slot(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex) {
            if (!_monsterAttackSlotList.ContainsKey(Slot)) return;

            List<FlexibleCoolTime> templist = new List<FlexibleCoolTime>();
            for (int i = 0; i < _monsterAttackSlotList[Slot].AddTimeList.Count; i++) {
                if (_monsterAttackSlotList[Slot].AddTimeList[i] == null)
                    continue;
                if (_monsterAttackSlotList[Slot].AddTimeList[i].SpellIndex != SpellIndex) {
                    templist.Add(_monsterAttackSlotList[Slot].AddTimeList[i]);
                }
                else {
                }
            }
            // Null entries are left out of the rebuilt list. The slot gets a new list object, so
            // any reference kept to the old list no longer reflects the slot.
            _monsterAttackSlotList[Slot].AddTimeList = templist;
        }

        /// <summary>
        /// Same as Push_AddTime_Slot, but appends to ReduceTimeList.
        /// </summary>
        public bool Push_ReduceTime_Slot(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex, float fValue) {
            if (!_monsterAttackSlotList.ContainsKey(Slot)) return false;

            int i = 0;
            bool bIsFirst = true;
            for (i = 0; i < _monsterAttackSlotList[Slot].ReduceTimeList.Count; i++) {
                if (_monsterAttackSlotList[Slot].ReduceTimeList[i] == null) continue;
                if (_monsterAttackSlotList[Slot].ReduceTimeList[i].SpellIndex == SpellIndex) {
                    bIsFirst = false;
                }
            }

            FlexibleCoolTime pFlexibleCoolTime = new FlexibleCoolTime();
            pFlexibleCoolTime.SpellIndex = SpellIndex;
            pFlexibleCoolTime.fValue = fValue;
            pFlexibleCoolTime.bFirstAdd = bIsFirst;
            _monsterAttackSlotList[Slot].ReduceTimeList.Add(pFlexibleCoolTime);

            return true;
        }
        /// <summary>
        /// Same as Release_AddTime_Slot, but for ReduceTimeList, including dropping nulls and
        /// replacing the list object.
        /// </summary>
        public void Release_ReduceTime_Slot(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex) {
            if (!_monsterAttackSlotList.ContainsKey(Slot)) return;

            List<FlexibleCoolTime> templist = new List<FlexibleCoolTime>();
            for (int i = 0; i < _monsterAttackSlotList[Slot].ReduceTimeList.Count; i++) {
                if (_monsterAttackSlotList[Slot].ReduceTimeList[i] == null) continue;
                if (_monsterAttackSlotList[Slot].ReduceTimeList[i].SpellIndex != SpellIndex) {
                    templist.Add(_monsterAttackSlotList[Slot].ReduceTimeList[i]);
                }
                else {
                }
            }
            _monsterAttackSlotList[Slot].ReduceTimeList = templist;
        }

        /// <summary>
        /// Call_UsedSkill_CoolTime_End
        /// 해당 스킬 Slot을 사용할때 쿨타임 조정을 사용했을 경우에 사용된 스킬의 버프가 현재 없는지를 판단하여 다시한번 체크하여 없다면 
        /// AddTimeList 또는 ReduceTimeList 에서 Purge 시킨다.
        /// </summary>
        public void Call_UsedSkill_CoolTime_End(MON_SKILL_SLOT Slot) {
            // An unregistered slot or a missing MonsterObject ends the call with nothing purged.
            if (!_monsterAttackSlotList.ContainsKey(Slot)) return;
            if( _monsterObject == null)
                return;
            // Spell indices are gathered first and released afterwards. Release_* replaces the
            // slot's list, and the gathering loops re-read the slot's list on every step, so
            // releasing inside them would switch to a different list partway through.
            List<SPELL_TYPE_INDEX> pAddCooltimeSpellList = new List<SPELL_TYPE_INDEX>();
            List<SPELL_TYPE_INDEX> pReduceCooltimeSpellList = new List<SPELL_TYPE_INDEX>();
            
            int i = 0;
            if (_monsterAttackSlotList[Slot].AddTimeList.Count > 0) {
                for (i = 0; i < _monsterAttackSlotList[Slot].AddTimeList.Count; i++) {
                    if (_monsterAttackSlotList[Slot].AddTimeList[i] == null)
                        continue;
                    if (_monsterAttackSlotList[Slot].AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    pAddCooltimeSpellList.Add(_monsterAttackSlotList[Slot].AddTimeList[i].SpellIndex);
                }
            }

            if (_monsterAttackSlotList[Slot].ReduceTimeList.Count > 0) {
                for (i = 0; i < _monsterAttackSlotList[Slot].ReduceTimeList.Count; i++) {
                    if (_monsterAttackSlotList[Slot].ReduceTimeList[i] == null)
                        continue;
                    if (_monsterAttackSlotList[Slot].ReduceTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    pReduceCooltimeSpellList.Add(_monsterAttackSlotList[Slot].ReduceTimeList[i].SpellIndex);
                }
            }

            List<SPELL_TYPE_INDEX> pAddCooltimeSpellReleaseList = new List<SPELL_TYPE_INDEX>();
            List<SPELL_TYPE_INDEX> pReduceCooltimeSpellReleaseList = new List<SPELL_TYPE_INDEX>();

            // A spell counts as ended when PROCESS.GetBuff returns null for it. Spells that still
            // return a buff keep their entries.
            if (pAddCooltimeSpellList.Count > 0) {
                for (i = 0; i < pAddCooltimeSpellList.Count; i++) {
                    IGameAction pBuffAction = _monsterObject.PROCESS.GetBuff(pAddCooltimeSpellList[i]);
                    if (pBuffAction == null) {
                        pAddCooltimeSpellReleaseList.Add(pAddCooltimeSpellList[i]);
                    }
                }
            }

            if (pReduceCooltimeSpellList.Count > 0) {
                for (i = 0; i < pReduceCooltimeSpellList.Count; i++) {
                    IGameAction pBuffAction = _monsterObject.PROCESS.GetBuff(pReduceCooltimeSpellList[i]);
                    if (pBuffAction == null) {
                        pReduceCooltimeSpellReleaseList.Add(pReduceCooltimeSpellList[i]);
                    }
                }
            }

            // A spell listed twice is released twice; the second call finds nothing left to
            // remove.
            if (pAddCooltimeSpellReleaseList.Count > 0) {
                for (i = 0; i < pAddCooltimeSpellReleaseList.Count; i++) {
                    Release_AddTime_Slot(Slot, pAddCooltimeSpellReleaseList[i]);
                }
            }

            if (pReduceCooltimeSpellReleaseList.Count > 0) {
                for (i = 0; i < pReduceCooltimeSpellReleaseList.Count; i++) {
                    Release_ReduceTime_Slot(Slot, pReduceCooltimeSpellReleaseList[i]);
                }
            }

            pAddCooltimeSpellList.Clear();
            pReduceCooltimeSpellList.Clear();
            pAddCooltimeSpellReleaseList.Clear();
            pReduceCooltimeSpellReleaseList.Clear();
        }
        /// <summary>
        /// Stores the flag that Update reads.
        /// </summary>
        public void Set_MonsterSkillSlot_Init(bool bFlag) {
            bInitSkillSlot = bFlag;
        }

        void Update () {
            if (bInitSkillSlot) {
            }
        }

        /// <summary>
        /// Handles slots whose cooldown was started with bStartTrigger set. Once Time.time reaches
        /// the end of the adjusted cooldown, it purges ended buffs from that slot's time lists
        /// through Call_UsedSkill_CoolTime_End. It then clears bStartTrigger, so the slot is
        /// skipped until the trigger is set again.
        /// </summary>
        private void CoolTimeEnd_Condition_Process() {
            foreach (var pMonsterAttackSlot in _monsterAttackSlotList) {
                if (pMonsterAttackSlot.Value == null) continue;
                if (pMonsterAttackSlot.Value.Skillindex <= 0) continue;
                // Slots without a running trigger have nothing to end and are skipped.
                if (pMonsterAttackSlot.Value.bStartTrigger == false) continue;
            
                float fStartTime = 0.0f;
                float fCoolTime = 0.0f;
                float fAddTime = 0.0f;
                float fReduceTime = 0.0f;
                float fTime = 0.0f;
                float fEndTime = 0.0f;

                fTime = UnityEngine.Time.time;
                fStartTime = (float)pMonsterAttackSlot.Value.fStartSkilltime;
                // Cooltime is scaled by REVERSE_TIME_VALUE to compare with Time.time. The add and
                // reduce sums below are already stored in that scale by the Insert_* methods.
                fCoolTime = (float)pMonsterAttackSlot.Value.Cooltime * MONSTER_VALUE.REVERSE_TIME_VALUE;

                for (int i = 0; i < pMonsterAttackSlot.Value.AddTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.AddTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fAddTime += pMonsterAttackSlot.Value.AddTimeList[i].fValue;
                }

                for (int i = 0; i < pMonsterAttackSlot.Value.ReduceTimeList.Count; i++) {
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i] == null)
                        continue;
                    if (pMonsterAttackSlot.Value.ReduceTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Max)
                        continue;
                    fReduceTime += pMonsterAttackSlot.Value.ReduceTimeList[i].fValue;
                }

                fEndTime = fStartTime + fCoolTime + fAddTime - fReduceTime - fReduceTime;

                // The purge runs before the trigger is cleared, and both happen in the same pass.
                if (fTime >= fEndTime) {
                    Call_UsedSkill_CoolTime_End(pMonsterAttackSlot.Value.Slot);
                    pMonsterAttackSlot.Value.bStartTrigger = false;
                }
            }
        }
        /// <summary>
        /// Reports whether the slot's add list has an entry for SpellIndex. Slot values below 2 or
        /// above 8 return false without a lookup, as do unregistered slots.
        /// </summary>
        public bool Is_Spell_In_AddCooltimeList(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex) {
            if ((int)Slot < 2 || (int)Slot > 8) return false;

            var pMonSkillSlot = GetMonsterSkillSlot(Slot);
            if (pMonSkillSlot != null) {
                for (int i = 0; i < pMonSkillSlot.AddTimeList.Count; i++) {
                    if (pMonSkillSlot.AddTimeList[i] == null)
                        continue;
                    if (pMonSkillSlot.AddTimeList[i].SpellIndex == SpellIndex) {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// The same test against ReduceTimeList, with the same slot-range and unregistered-slot
        /// behavior.
        /// </summary>
        public bool Is_Spell_In_ReduceCooltimeList(MON_SKILL_SLOT Slot, SPELL_TYPE_INDEX SpellIndex) {
            if ((int)Slot < 2 || (int)Slot > 8) return false;

            var pMonSkillSlot = GetMonsterSkillSlot(Slot);
            if (pMonSkillSlot != null) {
                for (int i = 0; i < pMonSkillSlot.ReduceTimeList.Count; i++) {
                    if (pMonSkillSlot.ReduceTimeList[i] == null)
                        continue;
                    if (pMonSkillSlot.ReduceTimeList[i].SpellIndex == SpellIndex) {
                        return true;
                    }
                }
            }
            return false;
        }
    } //end of class
}
