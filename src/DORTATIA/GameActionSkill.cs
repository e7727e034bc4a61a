/*
 * Holds one skill's settings and the actions it sets off: identifiers, action, rotation,
 * projectile and collider modes, values copied from the skill table, and six lists of effects,
 * target effects, monster-target effects, sounds, damage sounds and bullets. Callers fill the
 * lists with the Add methods and read them back through the Get methods.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
    public class GameActionSkill : IGameAction
    {
        public int uniqueKey
        {
            get;
            set;
        }
        public int TargetKey
        {
            get;
            set;
        }

        /// <summary>
        /// All six lists stay null until Awake runs, so an Add before then throws and a Get returns
        /// null. Add appends without checks, so the same item can appear more than once.
        /// </summary>
        List<GameActionEffectTarget> _EffectTarget;
        List<GameActionEffectTargetMonster> _EffectTargetMonster;
        List<GameActionEffect> _EffectList;
        List<GameActionSound> _SoundList;
        List<GameActionSound> _SoundListDamage;
        List<GameActionBullet> _BulletEffect;

        public int SkillID
        {
            get;set; 
        }

        public ACTION_TYPE ActionType
        {
            get;
            set;
        }
        public ROTATE_FIX RotateFix
        {
            get;
            set;
        }

        public PROJECTILE_TYPE ProjectTileType
        {
            get;
            set;
        }
        public COLLIDER_ACTIVE ColliderActive
        {
            get;
            set;
        }

        // Skill table values that ObjectSkillSlot.SetSkillSlot copies in.
        public int side;
        public TARGET_TYPE Act_Target;
        public SKILL_ATTRIBUTE SkillAttribute;
        public SKILL_GROUP SkillGroup;
        public float Action_Distance;
        public float Action_Duration;
        public float Action_Tick_Time;
        public int Spell_index;
        public float Speed;
        public string SKILL_ICON;
        public string preTargetEffect;
        public string skillEffect;
        public string skillTargetEffect;
        public string skillSoundDamage;
        public string skillTargetSound;

        public GameActionSkill()
        {
        }
        void Awake()
        {
            _EffectTarget = new List<GameActionEffectTarget>();
            _EffectList = new List<GameActionEffect>();
            _SoundList = new List<GameActionSound>();
            _SoundListDamage = new List<GameActionSound>();
            _EffectTargetMonster = new List<GameActionEffectTargetMonster>();
            _BulletEffect = new List<GameActionBullet>();
            // ProjectTileType starts at PROJECTILE_TYPE.Max rather than the enum's zero member, so
            // it reads as Max until a caller sets it.
            ProjectTileType = PROJECTILE_TYPE.Max;
        }
        void Start()
        {

        }

        public void AddEffect(GameActionEffect effect)
        {
            _EffectList.Add(effect);
        }

        public void AddSound(GameActionSound sound)
        {
            _SoundList.Add(sound);
        }

        // 대미지에 관련된 사운드만. 
        public void AddSoundDamage(GameActionSound sound)
        {
            _SoundListDamage.Add(sound);
        }

        public void AddEffectTarget(GameActionEffectTarget effecttarget)
        {
            _EffectTarget.Add(effecttarget);
        }

        public void AddEffectTargetMonster(GameActionEffectTargetMonster effecttarget)
        {
            _EffectTargetMonster.Add(effecttarget);
        }

        public void AddEffectBullet(GameActionBullet effect)
        {
            _BulletEffect.Add(effect);
        }

        /// <summary>
        /// Each getter returns the stored list itself, not a copy, so a caller that adds or removes
        /// items changes this skill's contents.
        /// </summary>
        public List<GameActionEffect> GetEffectList()
        {
            return _EffectList;
        }

        public List<GameActionEffectTarget> GetEffectTargetList()
        {
            return _EffectTarget;
        }

        public List<GameActionEffectTargetMonster> GetEffectTargetListMonster()
        {
            return _EffectTargetMonster;
        }

        public List<GameActionSound> GetSoundList()
        {
            return _SoundList;
        }

        public List<GameActionSound> GetDamageSoundList()
        {
            return _SoundListDamage;
        }

        public List<GameActionBullet> GetEffectBullet()
        {
            return _BulletEffect;
        }

    }
}
