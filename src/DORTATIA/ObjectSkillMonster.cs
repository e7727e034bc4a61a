/*
 * Starts monster skills and picks their targets for one monster object. Init must run first,
 * because StartSkill, GetAttackAbleObject and GetSkillMaxRange read the sibling ObjectProcess,
 * ObjectAnimationMonster, ObjectSkillSlotMonster and BaseObject components that it fetches.
 * StartSkill copies a skill's effect, sound and bullet templates into a
 * ProcessBlockAttackSkillMonster and queues it on ObjectProcess; it also records the current slot
 * and skill, which StartSkillAnimation and the GetActionType/GetRotateFix/GetColliderActive
 * getters then read. Every target-selection method fills the same _attackableSelectObject list.
 * The methods that return it clear it first, while the two Get...Circle/Rect methods that take a
 * single target only append to it.
 */
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Monster가 가지고있는 스킬 VO
    /// </summary>
    public class ObjectSkillMonster : MonoBehaviour
    {
        /// <summary>
        /// 스킬액션.. 돌려가면서 사용..
        /// </summary>
        GameActionSkill _skillActionSkill = null;

        /// <summary>
        /// 슬롯
        /// </summary>
        ObjectSkillSlotMonster _skillSlot = null;

        /// <summary>
        /// ani
        /// </summary>
        ObjectAnimationMonster _ani = null;

        /// <summary>
        /// process
        /// </summary>
        ObjectProcess _processe = null;
        /// <summary>
        /// baseObject
        /// </summary>
        BaseObject _monsterObject = null;

        /// <summary>
        /// 어택이 가능한 오브젝트
        /// </summary>
        System.Collections.Generic.List<GameObject> _attackableObject = null;

        /// <summary>
        /// 어택이 가능한 오브젝트
        /// </summary>
        System.Collections.Generic.List<GameObject> _attackableSelectObject = null;

        /// <summary>
        /// 이펙트 리스트
        /// </summary>
        System.Collections.Generic.List<GameActionEffect> _effectList = null;
        /// <summary>
        /// 이펙트 타겟 리스트
        /// </summary>
        System.Collections.Generic.List<GameActionEffectTargetMonster> _effectTagetList = null;
        /// <summary>
        /// 사운드 리스트
        /// </summary>
        System.Collections.Generic.List<GameActionSound> _soundList = null;

        /// <summary>
        /// 현재 스킬 슬롯
        /// </summary>
        public MON_SKILL_SLOT CURRENT_SKILL_SLOT { get; set; }

        /// <summary>
        /// local Variable
        /// </summary>
        private void Awake()
        {
            // These lists are created in Awake, so they exist before Start or any selection call
            // runs. _attackableSelectObject is the single list instance that every selection
            // method fills and returns.
            _effectList = new System.Collections.Generic.List<GameActionEffect>();
            _effectTagetList = new System.Collections.Generic.List<GameActionEffectTargetMonster>();
            _soundList = new System.Collections.Generic.List<GameActionSound>();
            _attackableSelectObject = new System.Collections.Generic.List<GameObject>();
        }

        // Use this for initialization
        void Start()
        {
            // Reads the player character's ObjectSkill through the GameObjectManager singleton.
            // GetFriendlyObject... iterates the list obtained here as its candidate set.
            ObjectSkill skill = MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER.GetComponent<ObjectSkill>();

            // If the character has no ObjectSkill, _attackableObject stays null.
            if (skill != null)
            {
                _attackableObject = skill.GetAttackalbeMonsters();
            }
        }

        /// <summary>
        /// Caches the sibling components that the skill and target methods depend on. Until this
        /// runs, _monsterObject is null, so GetAttackAbleObject returns null.
        /// </summary>
        public void Init()
        {
            _processe = this.gameObject.GetComponent<ObjectProcess>();
            _ani = this.gameObject.GetComponent<ObjectAnimationMonster>();
            _skillSlot = this.gameObject.GetComponent<ObjectSkillSlotMonster>();
            _monsterObject = this.gameObject.GetComponent<BaseObject>();
        }

        /// <summary>
        /// Collects candidates that lie within range and angle of attackObject. Null entries and
        /// attackObject itself are skipped. The result is the shared list, cleared first, so a
        /// later call on any selection method overwrites what an earlier caller received.
        /// </summary>
        public System.Collections.Generic.List<GameObject> GetFriendlyObjectCircleForObject(GameObject attackObject, float range, float angle)
        {
            _attackableSelectObject.Clear();

            foreach (var item in _attackableObject)
            {
                if (item == null)
                    continue;

                if (attackObject == item)
                    continue;

                // The range test comes first, and the angle test runs only on objects already in
                // range.
                if (GameUtil.GetInstace.MATH_HELPER.IsActivateRange(attackObject, item, range))
                {
                    if (GameUtil.GetInstace.MATH_HELPER.IsActivateAngle(attackObject, item, angle))
                    {
                        _attackableSelectObject.Add(item);
                    }
                }
            }

            return _attackableSelectObject;
        }

        /// <summary>
        /// Works like the circle version but with a rectangle test. It passes false as the last
        /// IsActiveRect argument, where GetAttackableObejctRect passes true.
        /// </summary>
        public System.Collections.Generic.List<GameObject> GetFriendlyObjectRectForObject(GameObject attackObject, float width, float height)
        {
            _attackableSelectObject.Clear();

            foreach (var item in _attackableObject)
            {
                if (item == null)
                    continue;

                if (attackObject == item)
                    continue;

                if (GameUtil.GetInstace.MATH_HELPER.IsActiveRect(attackObject, item, width, height, false))
                {
                    _attackableSelectObject.Add(item);
                }
            }

            return _attackableSelectObject;
        }

        /// <summary>
        /// Appends targetObject to the shared list without clearing it first. A caller therefore
        /// accumulates several targets by calling this repeatedly after a clearing call.
        /// </summary>
        public void GetAttackableObjectCircle(GameObject targetObject, float range, float angle)
        {
            if (this.gameObject == null)
                return;

            // The monster never selects itself.
            if (this.gameObject == targetObject)
                return;

            if (GameUtil.GetInstace.MATH_HELPER.IsActivateRange(this.gameObject, targetObject, range))
            {
                if (GameUtil.GetInstace.MATH_HELPER.IsActivateAngle(this.gameObject, targetObject, angle))
                {
                    _attackableSelectObject.Add(targetObject);
                }
            }
        }

        /// <summary>
        /// Appends targetObject to the shared list, without clearing it, when the target passes the
        /// rectangle test around this monster.
        /// </summary>
        public void GetAttackableObejctRect(GameObject targetObject, float width, float height)
        {
            if (targetObject == null)
                return;

            // Targets that are inactive in the hierarchy are skipped even if they are in range.
            if(!targetObject.activeInHierarchy)
                return;

            bool bActive = false;

            if (GetColliderActive() == COLLIDER_ACTIVE.No)
	            bActive = GameUtil.GetInstace.MATH_HELPER.IsActiveRect(this.gameObject, targetObject, width, height, true);
            else
                bActive = GameUtil.GetInstace.MATH_HELPER.IsActiveRect(this.gameObject, targetObject, width, height, true);

            if(bActive)
            {
                _attackableSelectObject.Add(targetObject);
            }
        }

        /// <summary>
        /// Returns the shared list holding only the monster's current TARGET, which is added as-is
        /// even when it is null. When Init has not found a BaseObject, the list is cleared and null
        /// is returned.
        /// </summary>
        public System.Collections.Generic.List<GameObject> GetAttackAbleObject()
        {
            _attackableSelectObject.Clear();

            if (_monsterObject == null)
                return null;

            _attackableSelectObject.Add(_monsterObject.TARGET);

            return _attackableSelectObject;
        }

        /// <summary>
        /// Returns the Max sentinel until StartSkill has stored a skill. After that it reports the
        /// most recently started skill.
        /// </summary>
        public ACTION_TYPE GetActionType()
        {
            if (_skillActionSkill == null)
                return ACTION_TYPE.Max;

            return _skillActionSkill.ActionType;
        }

        public ROTATE_FIX GetRotateFix()
        {
            if (_skillActionSkill == null)
                return ROTATE_FIX.Max;

            return _skillActionSkill.RotateFix;
        }

        public COLLIDER_ACTIVE GetColliderActive()
        {
            if (_skillActionSkill == null)
                return COLLIDER_ACTIVE.Max;

            return _skillActionSkill.ColliderActive;
        }

        /// <summary>
        /// Falls back to 3.0 when there is no slot component or no slot for CURRENT_SKILL_SLOT.
        /// CURRENT_SKILL_SLOT changes only through its setter, which StartSkill calls.
        /// </summary>
        public float GetSkillMaxRange()
        {
            if (_skillSlot != null)
            {
                MonsterAttackSlot slot = _skillSlot.GetMonsterSkillSlot(CURRENT_SKILL_SLOT);

                if (slot == null)
                    return 3.0f;

                return slot.MaxRange;
            }

            return 3.0f;
        }

        /// <summary>
        /// 슬롯 시작
        /// </summary>
        /// <param name="SkillSlot"></param>
        public void StartSkill(MON_SKILL_SLOT SkillSlot)
        {
            // Only slot values from 0 to MAX-1 are accepted.
            if ((int)SkillSlot <= -1 || (int)SkillSlot >= (int)MON_SKILL_SLOT.MAX)
                return;

            MonsterAttackSlot _playerSkill = null;

            if (_skillSlot != null)
            {
                _playerSkill = _skillSlot.GetMonsterSkillSlot(SkillSlot);

                if (_playerSkill == null)
                    return;
            }
            else
            {
                return;
            }

            // 쿨타임이 돌고있으면 리턴
            if (_playerSkill.bSkillActiveStatus)
                return;

            // A slot with no configured GameActionSkill cannot start, and the monster's state is
            // left untouched.
            GameActionSkill skillInfo = _playerSkill._skillAction;

            if (skillInfo == null)
                return;

            // The slot's animation length is looked up by stAniName. A non-positive length aborts
            // before any timing or slot state is written.
            float time = _ani.Get_SkillAnimation_Time(_playerSkill.stAniName);

            if (time <= 0.0f)
                return;

            // The start time and trigger are recorded only after every check has passed, so a
            // rejected call never leaves the slot half-started.
            _playerSkill.time = time;
            _playerSkill.fStartSkilltime = Time.time;
            _playerSkill.bStartTrigger = true;

            // Set before the process block is built, so StartSkillAnimation and GetSkillMaxRange
            // refer to this slot.
            CURRENT_SKILL_SLOT = SkillSlot;

            System.Collections.Generic.List<GameActionEffect> effect_list = skillInfo.GetEffectList();
            System.Collections.Generic.List<GameActionEffectTargetMonster> effect_target_list = skillInfo.GetEffectTargetListMonster();
            System.Collections.Generic.List<GameActionSound> sound_list = skillInfo.GetSoundList();
            System.Collections.Generic.List<GameActionSound> sound_list_damage = skillInfo.GetDamageSoundList();
            System.Collections.Generic.List<GameActionBullet> bullet_list = skillInfo.GetEffectBullet();

            // Stored so that the ActionType, RotateFix and ColliderActive getters describe this
            // skill.
            _skillActionSkill = skillInfo;

            // Any projectile type other than Max takes the bullet path. Max takes the path that
            // sets delayTime from the animation length.
            if (skillInfo.ProjectTileType != PROJECTILE_TYPE.Max)
            {
                // A fresh block is created for each cast. It is typed SkillBattle and bound to
                // this monster.
                ProcessBlockAttackSkillMonster process_block = ScriptableObject.CreateInstance<ProcessBlockAttackSkillMonster>();
                process_block.Type = OBJECT_STATE.SkillBattle;
                process_block.Init(_monsterObject);

                foreach (var item in effect_list)
                {
                    // Each template is cloned with Object.Instantiate, so the queued block works
                    // on its own copies instead of the skill's asset objects.
                    process_block.AddGameAction((GameActionEffect)Object.Instantiate(item));
                }

                foreach (var item in sound_list)
                {
                    process_block.AddGameAction((GameActionSound)Object.Instantiate(item));
                }

                for (int i = 0; i < bullet_list.Count; ++i)
                {
                    if (bullet_list[i] == null)
                        continue;

                    // effect_target_list is indexed with the bullet index i; when it is shorter
                    // than bullet_list the bullet is still fired.
                    if (i < effect_target_list.Count && effect_target_list[i] == null)
                        continue;

                    // The cloned bullet takes its projectile type from the skill, overriding
                    // whatever the bullet template holds.
                    GameActionBullet bulletInfo = (GameActionBullet)Object.Instantiate(bullet_list[i]);
                    bulletInfo.ProjectileType = skillInfo.ProjectTileType; // <- skillInfo

                    // Attaches a clone of every effect target whose Resource_GroupID equals the
                    // bullet's, each aimed at the monster's current TARGET. For example, a bullet
                    // in group 2 with target groups [1,2,2] receives two target effects. Targets
                    // with no matching bullet are not queued on this path.
                    for (int j = 0; j < effect_target_list.Count; ++j)
                    {
                        if (bulletInfo.Resource_GroupID == effect_target_list[j].Resource_GroupID)
                        {
                            GameActionEffectTargetMonster target_monster = ((GameActionEffectTargetMonster)Object.Instantiate(effect_target_list[j]));
                            target_monster.TARGET = this._monsterObject.TARGET;
                            bulletInfo._GameActionSkillEffectTargetMonster.Add(target_monster);
                        }
                    }

                    // Damage sounds are matched to the bullet by Resource_GroupID in the same way.
                    // Each clone's delayTime is reset to 0.
                    for (int j = 0; j < sound_list_damage.Count; ++j)
                    {
                        if (bulletInfo.Resource_GroupID == sound_list_damage[j].Resource_GroupID)
                        {
                            GameActionSound soundInfo = (GameActionSound)Object.Instantiate(sound_list_damage[j]);

                            if (soundInfo != null)
                            {
                                soundInfo.delayTime = 0.0f;
                                bulletInfo._SoundListDamage.Add(soundInfo);
                            }
                        }
                    }

                    // Bullets are added after all effects and sounds, so the block holds effects,
                    // then sounds, then bullets. No delayTime is set on this path.
                    process_block.AddGameAction(bulletInfo);
                }

                // The block is handed to ObjectProcess as a sequence action.
                _processe.AddSequenceGameAction(process_block);
            }
            else
            {
                ProcessBlockAttackSkillMonster process_block = ScriptableObject.CreateInstance<ProcessBlockAttackSkillMonster>();
                process_block.Type = OBJECT_STATE.SkillBattle;
                process_block.Init(_monsterObject);
                // The block's delayTime is the animation length measured above. For example, a 1.2
                // second animation gives delayTime 1.2.
                process_block.delayTime = _playerSkill.time;

                foreach (var item in effect_list)
                {
                    process_block.AddGameAction((GameActionEffect)Object.Instantiate(item));
                }

                // Effect targets are added straight to the block with no group matching, each
                // cloned and aimed at the current TARGET.
                foreach (var item in effect_target_list)
                {
                    GameActionEffectTargetMonster target_monster = ((GameActionEffectTargetMonster)Object.Instantiate(item));
                    target_monster.TARGET = this._monsterObject.TARGET;
                    process_block.AddGameAction(target_monster);
                }

                foreach (var item in sound_list)
                {
                    process_block.AddGameAction((GameActionSound)Object.Instantiate(item));
                }

                // Damage sounds are queued directly here, keeping their own delayTime.
                foreach (var item in sound_list_damage)
                {
                    process_block.AddGameAction((GameActionSound)Object.Instantiate(item));
                }

                _processe.AddSequenceGameAction(process_block);
            }
        }

        /// <summary>
        /// Turns a passive on only when the slot's bSkillActiveStatus is false. Repeated start
        /// calls on an active slot therefore do nothing.
        /// </summary>
        public void StartPassiveSkill(MON_SKILL_SLOT SkillSlot)
        {
            if ((int)SkillSlot <= -1 || (int)SkillSlot >= (int)MON_SKILL_SLOT.MAX)
                return;

            MonsterAttackSlot _playerSkill = _skillSlot.GetMonsterSkillSlot(SkillSlot);

            if (_playerSkill == null)
                return;

            // 쿨타임이 돌고있으면 리턴
            if (_playerSkill.bSkillActiveStatus)
                return;

            _skillSlot.Set_Monster_Passive_Skill(SkillSlot, true);
        }

        /// <summary>
        /// The mirror of StartPassiveSkill: it turns the passive off only when bSkillActiveStatus
        /// is true.
        /// </summary>
        public void EndPassiveSkill(MON_SKILL_SLOT SkillSlot)
        {
            if ((int)SkillSlot <= -1 || (int)SkillSlot >= (int)MON_SKILL_SLOT.MAX)
                return;

            MonsterAttackSlot _playerSkill = _skillSlot.GetMonsterSkillSlot(SkillSlot);

            if (_playerSkill == null)
                return;

            if (!_playerSkill.bSkillActiveStatus)
                return;

            _skillSlot.Set_Monster_Passive_Skill(SkillSlot, false);
        }

        /// <summary>
        /// 애니메이션 변경
        /// </summary>
        /// <param name="input"></param>
        public void StartSkillAnimation(bool input = true)
        {
            // Speed is zeroed first, then the animator bool for CURRENT_SKILL_SLOT is set to
            // input, and passing false clears it. Slots outside the switch get only the Speed
            // change.
            if (_ani != null && _ani.anim != null)
            {
                _ani.anim.SetFloat("Speed", 0.0f);
                switch (CURRENT_SKILL_SLOT)
                {
                    case MON_SKILL_SLOT.NORMAL_0:
                        _ani.anim.SetBool("Attack_A", input);
                        break;
                    case MON_SKILL_SLOT.NORMAL_1:
                        _ani.anim.SetBool("Attack_B", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_0:
                        _ani.anim.SetBool("Skill_A", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_1:
                        _ani.anim.SetBool("Skill_B", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_2:
                        _ani.anim.SetBool("Skill_C", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_3:
                        _ani.anim.SetBool("Skill_D", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_4:
                        _ani.anim.SetBool("Skill_E", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_5:
                        _ani.anim.SetBool("Skill_F", input);
                        break;
                    case MON_SKILL_SLOT.SLOT_6:
                        _ani.anim.SetBool("Skill_G", input);
                        break;
                }
            }
        }

        /// <summary>
        /// Empties the effect, target-effect and sound lists. The null checks let this run even
        /// before Awake has created them.
        /// </summary>
        public void RemoveAllAction()
        {
            if (_effectList != null)
            {
                _effectList.Clear();
            }

            if (_effectTagetList != null)
            {
                _effectTagetList.Clear();
            }

            if (_soundList != null)
            {
                _soundList.Clear();
            }
        }
    }
}
