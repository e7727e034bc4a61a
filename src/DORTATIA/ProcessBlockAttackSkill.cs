/*
 * Drives a character's active skill. Begin switches from the pre-skill animation to the skill
 * animation, aims at the target, can turn collision off, halts navigation, and for heroes starts
 * the UI cooldown and records a skill-use trace. Run, called each frame, restores the object's
 * layer after a timed point, defers to base.Run, then keeps the caster facing the target and
 * standing still in range, or speeding up out of range for melee skills. End undoes the animation,
 * weapon, collider and speed changes and notifies the AI. The IsSkill helpers detect the end as a
 * return-to-idle transition followed by a delayTime countdown.
 */
using UnityEngine;

/// -------------------- 모션 진행 과정 ------------
///
///# ProcessBlockAttackSkill
/// 
/// 타겟 쪽으로 회전 -> 애니메이션 실행
/// 
/// 애니메이션 끝
/// 

namespace DORTATIA
{
    public class ProcessBlockAttackSkill : ProcessBlock
    {
        GameObject _baseGameObject;
        BaseObject _baseObject;
        ObjectAnimation _anim;
        ObjectSkill _skill;
        BaseObject _base;
        BaseObject _baseTarget;
        ObjectSkillSlot _skillSlot;
        ObjectProcess _processe;

        AnimatorStateInfo currentAniState;
        AnimatorTransitionInfo currentTransition;
        NavMeshAgent navMeshAgent;
        CharacterObject _charObject;
        float currentSpeed;
        Vector3 _currentforward;
        Vector3 _targetforward;

        /// <summary>
        /// Records that a SkillX-to-Idle transition has been seen; Begin clears it so each use
        /// starts out waiting for the transition.
        /// </summary>
        bool IsSkillTransitionEnd;
       public SKILL_SLOT SLOT;


        // Collider Active = No일 때 flag 제어
        float fAnimationLength;
        /// <summary>
        /// Set only in Begin when there is a target and the skill has COLLIDER_ACTIVE.No; otherwise
        /// it keeps its last value, which is 0 on the first use.
        /// </summary>
        float fDestAniTime;

        public float GetSpeedValue()
        {
            return currentSpeed;
        }

        void Awake()
        {
        }

        public override void Begin()
        {
            _skill.StartSkillPreAnimation(false);
            _skill.StartSkillAnimation(true);

            if (_base.TARGET != null)
            {
                _baseTarget = _base.TARGET.GetComponent<BaseObject>();

                Transform trans = _baseGameObject.transform;
                Transform trans_target = _base.TARGET_TRANS;
                Vector3 forward = trans.forward;
                BaseObject targetObject = _base.TARGET.GetComponent<BaseObject>();

                _targetforward = Vector3.Normalize(trans_target.position - trans.position);
                _currentforward = _targetforward;
                _currentforward.y = 0;
                forward = Vector3.Normalize(_currentforward);
                trans.forward = forward;

                // 스킬이 벽을 통과하는 경우에 충돌로 겹치지 않게 취급.
                if (_skill.GetColliderActive() == COLLIDER_ACTIVE.No)
                {
                    fAnimationLength = delayTime;
                    // The layer switch in Run is scheduled at 83% of delayTime: with delayTime 1.2
                    // s it fires about 1.0 s after Begin.
                    fDestAniTime = Time.time + fAnimationLength * 0.83f;
                    _baseObject.SetColliderActive(false);
                }
            }

            IsSkillTransitionEnd = false;
            _skill.CURRENT_PROCESS = SKILL_PROCESS.MAIN;

            if (navMeshAgent.enabled)
            {
                navMeshAgent.Stop();
                navMeshAgent.enabled = false;
            }

            // CharacterObject may be missing on objects that are not characters, which End allows
            // for by checking it before calling the AI.
            _charObject = _baseGameObject.GetComponent<CharacterObject>();

            // Cooldown 스킬을 사용 했다는 것을 알린다.
            if (_baseObject.OBJECTKIND == OBJECT_KIND.HERO)
            {
                // The slot enum is cast to int to choose the cooldown on the battle canvas; the
                // trace gets the skill index only when the slot lookup succeeds.
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetSkillCoolTime((int)SLOT);

                PlayTraceInfo trace = new PlayTraceInfo();
                trace.Kind = GAMEPLAY_KIND.HERO_SKILL_USE;

                SkillSlot getSlot = _skillSlot.GetSkillSlot(SLOT);
                if (getSlot != null)
                    trace.U_Index = (int)getSlot.Skillindex;

                MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(trace);
            }
        }

        public override void End()
        {
            _skill.StartSkillAnimation(false);
            _base.WEAPON.RestoreWeapon();

            // Colliders are switched back on in every End, whether or not Begin turned them off.
            _baseObject.SetColliderActive(true);
            _anim.SetAnim(ANIMATION.Speed, 0f);

            // 3. 캐릭터일 경우에만
            if (_charObject != null)
            {
                _charObject.AI.Set_Attack_End();
            }

            base.End();
        }

        public override void Init(BaseObject inputBaseObject)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;
            _anim = _baseGameObject.GetComponent<ObjectAnimation>();
            _skill = _baseGameObject.GetComponent<ObjectSkill>();
            _base = _baseGameObject.GetComponent<BaseObject>();
            _skillSlot = _baseGameObject.GetComponent<ObjectSkillSlot>();
            _processe = _baseGameObject.GetComponent<ObjectProcess>();

            navMeshAgent = _baseGameObject.GetComponent<NavMeshAgent>();
            _currentforward = new Vector3();

        }

        // 끝난이벤트
        bool IsSkillEnd(int currenttransitionHash, float deltaTime)
        {
            // Two stages: until a SkillX-to-Idle transition is seen the result is false; after
            // that, each call subtracts deltaTime from delayTime and returns true once it reaches
            // zero. With delayTime 0.5 and deltaTime 0.25, the second call after the transition
            // returns true.
            if (IsSkillTransitionEnd)
            {
                return IsSkillEndAniTime(deltaTime);
            }
            else
            {
                if (IsSkillEndtransition(currenttransitionHash))
                    IsSkillTransitionEnd = true;
            }
            return false;
        }

        bool IsSkillEndAniTime(float deltaTime)
        {
            // This countdown uses the same delayTime that Begin copies into fAnimationLength, so
            // afterwards delayTime holds zero or less until something else sets it.
            delayTime -= deltaTime;
            if (delayTime <= 0.0f)
            {
                return true;
            }
            return false;
        }

        bool IsSkillEndtransition(int currenttransitionHash)
        {
            // A match on any of the six skill-to-idle transitions also marks the skill process as
            // END, which IsSkillEndState requires together with the IdleMove state.
            if (_anim.GetTransitionHash(ANIMATION_TRANSITION.SkillA__Idle) == currenttransitionHash
                || _anim.GetTransitionHash(ANIMATION_TRANSITION.SkillB__Idle) == currenttransitionHash
                || _anim.GetTransitionHash(ANIMATION_TRANSITION.SkillC__Idle) == currenttransitionHash
                || _anim.GetTransitionHash(ANIMATION_TRANSITION.SkillD__Idle) == currenttransitionHash
                || _anim.GetTransitionHash(ANIMATION_TRANSITION.SkillE__Idle) == currenttransitionHash
                || _anim.GetTransitionHash(ANIMATION_TRANSITION.SkillF__Idle) == currenttransitionHash )
            {
                _skill.CURRENT_PROCESS = SKILL_PROCESS.END;
                return true;
            }

            return false;
        }

        bool IsSkillEndState(int currentAniState)
        {
            if (_anim.GetStateHash(ANIMAION_CLIP.IdleMove) == currentAniState
                && _skill.CURRENT_PROCESS == SKILL_PROCESS.END)
            {
                return true;
            }

            return false;
        }


        public override bool Run(GameObject inputObject, float deltaTime)
        {
            // The layer check runs before base.Run, so the layer goes from 12 to 8 even on a frame
            // where base.Run ends the block; it happens only once, because afterwards the layer is
            // no longer 12.
            currentAniState = _anim.GetAniStateInfo(0);
            currentTransition = _anim.GetTransitionInfo(0);
            currentSpeed = _anim.GetAnimFloat(ANIMATION.Speed);

            // 스킬이 벽을 통과하는 경우에 충돌로 겹치지 않게 취급.
            if (_skill.GetColliderActive() == COLLIDER_ACTIVE.No && Time.time >= fDestAniTime && ((Component)_baseObject).gameObject.layer == 12)
            {
                ((Component)_baseObject).gameObject.layer = 8;
            }

            if (!base.Run(inputObject, deltaTime))
            {
                return false;
            }

            //검사.
            if (_base.TARGET != null)
            {
                //Target 방향으로 방위각 회전                
                Transform trans = _baseGameObject.transform;
                Transform trans_target = _base.TARGET_TRANS;
                Vector3 forward = trans.forward;
                BaseObject targetObject = _base.TARGET.GetComponent<BaseObject>();

                _targetforward = Vector3.Normalize(trans_target.position - trans.position);
                _currentforward = _targetforward;
                _currentforward.y = 0;
                forward = Vector3.Normalize(_currentforward);

                // Turning is skipped when RotateFix is No, or when the flattened direction is
                // zero, as it is for a target straight above or below.
                ROTATE_FIX fix = _skill.GetRotateFix();
                if (fix != ROTATE_FIX.No)   // NO일때만 Rotate 고정
                {
                    if (forward != Vector3.zero)
                    {
                        trans.forward = forward;

                    }
                }
                

                // Strictly inside GetSkillMaxRange the caster holds still, with Speed at 0 and the
                // agent off; outside it, the action type decides.
                if (Vector3.Distance(trans_target.position, trans.position) < _skill.GetSkillMaxRange())
                {
                    targetObject.ShowSelectFX(true);
                    currentSpeed = 0f;
                    _anim.SetAnim(ANIMATION.Speed, 0f);
                    if (navMeshAgent.enabled)
                    {
                        navMeshAgent.enabled = false;
                    }

                }
                else
                {
                    // 이동 스킬 타입이라면 굳이 끊지 안아도 된다고 생각함.
                    ACTION_TYPE type = _skill.GetActionType();
                    // Outside range, only Melee action-type skills raise Speed by 0.3 per frame
                    // up to 1; other types leave Speed as it is.
                    if (type == ACTION_TYPE.Melee)
                    {
                        _anim.SetAnim(ANIMATION.Speed, Mathf.Min(currentSpeed + 0.3f, 1f));
                    }
                }
            }
            else
            {

                // A missing target is replaced by the nearest attacker, if there is one; Run
                // returns false only when base.Run does.
                _base.TARGET = _base.GetNearestDistanceAttackerObject(inputObject);
            }

            return true;
        }

    }
}
