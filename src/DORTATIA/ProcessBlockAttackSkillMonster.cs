/*
 * The monster version of the skill block, working through ObjectAnimationMonster,
 * ObjectSkillMonster and MonsterObject and reading the animator's Speed by name. Begin starts the
 * skill animation, halts the NAVIAGENT agent, turns to the monster's target and turns collision
 * off for skills with COLLIDER_ACTIVE.No. Run, called each frame, keeps aiming, stops in range,
 * drops dead targets and looks for a new one. End restores collision, stops the animation and
 * notifies the AI. OnDestroy calls End, so destroying the component also undoes these changes.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ProcessBlockAttackSkillMonster : ProcessBlock
    {
        GameObject _baseGameObject;
        BaseObject _baseObject;
        ObjectAnimationMonster _anim;
        ObjectSkillMonster _skill;
        MonsterObject _monObject;
        BaseObject _baseTarget;
        ObjectSkillSlotMonster _skillSlot;

        AnimatorStateInfo currentAniState;
        AnimatorTransitionInfo currentTransition;

        float currentSpeed;
        Vector3 _currentforward;
        Vector3 _targetforward;

        NavMeshAgent navAgent;


        bool IsSkillTransitionEnd;



        public float GetSpeedValue()
        {
            return currentSpeed;
        }

        void Awake()
        {
        }

        void OnDestroy()
        {
            // End checks _baseObject for null because OnDestroy can reach it on a block whose Init
            // never ran.
            End();
        }

        public override void Begin()
        {
            _skill.StartSkillAnimation(true);
            IsSkillTransitionEnd = false;

            if (navAgent.enabled)
            {
                navAgent.Stop();
                navAgent.enabled = false;
            }
            // 3. 방향 보정 한다
            Transform trans = _baseGameObject.transform;
            // Begin needs a non-null MonsterObject.TARGET; unlike Run, it does not look for one.
            Transform trans_target = _monObject.TARGET.transform;
            Vector3 forward = trans.forward;

            _targetforward = Vector3.Normalize(trans_target.position - trans.position);
            _currentforward = _targetforward;
            _currentforward.y = 0;
            forward = Vector3.Normalize(_currentforward);
            trans.forward = forward;

            // 스킬이 벽을 통과하는 경우에 충돌로 겹치지 않게 취급.
            if (_skill.GetColliderActive() == COLLIDER_ACTIVE.No)
            {
                _baseObject.SetColliderActive(false);
            }
        }

        public override void End()
        {
             if (_baseObject != null)
             {
                _baseObject.SetColliderActive(true);


                _skill.StartSkillAnimation(false);

                _monObject.AI.Set_Attack_End();
             }

            base.End();
        }

        public override void Init(BaseObject inputBaseObject)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;
            _anim = _baseGameObject.GetComponent<ObjectAnimationMonster>();
            _skill = _baseGameObject.GetComponent<ObjectSkillMonster>();
            _monObject = _baseGameObject.GetComponent<MonsterObject>();
            _skillSlot = _baseGameObject.GetComponent<ObjectSkillSlotMonster>();

            _currentforward = new Vector3();

            navAgent = _baseObject.NAVIAGENT;
        }

        // 끝난이벤트
        bool IsSkillEnd(int currenttransitionHash, float deltaTime)
        {
            // The same two-stage end test as the hero block: wait for an attack A, B or C to idle
            // transition, then count delayTime down by deltaTime until it reaches zero. Unlike the
            // hero version, it changes no skill process state.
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
            delayTime -= deltaTime;
            if (delayTime <= 0.0f)
            {
                return true;
            }
            return false;
        }

        bool IsSkillEndtransition(int currenttransitionHash)
        {
            if (_anim.iTranHashAttAToIdle == currenttransitionHash
                 || _anim.iTranHashAttBToIdle == currenttransitionHash
                 || _anim.iTranHashAttCToIdle == currenttransitionHash)
            {
                return true;
            }

            return false;
        }




        public override bool Run(GameObject inputObject, float deltaTime)
        {
            // base.Run is checked here before any targeting, so a failing base.Run ends the block
            // without touching the target.
            currentAniState = _anim.currentBaseState;
            currentTransition = _anim.currentTransition;
            currentSpeed = _anim.anim.GetFloat("Speed");

            //검사.
            if (!base.Run(inputObject, deltaTime))
            {
                return false;
            }

            GameObject target = _monObject.TARGET;
            if (target != null)
            {
                //Target 방향으로 방위각 회전                
                Transform trans = _baseGameObject.transform;
                Transform trans_target = target.transform;
                Vector3 forward = trans.forward;
                BaseObject targetObject = target.GetComponent<BaseObject>();

                _targetforward = Vector3.Normalize(trans_target.position - trans.position);
                _currentforward = _targetforward;
                _currentforward.y = 0;
                forward = Vector3.Normalize(_currentforward);

                // As in the hero block, the monster turns unless RotateFix is No, and only for a
                // non-zero flattened direction.
                ROTATE_FIX fix = _skill.GetRotateFix();
                if (fix != ROTATE_FIX.No)   // NO일때만 Rotate 고정
                {
                    if (forward != Vector3.zero)
                    {
                        trans.forward = forward;

                    }
                }

                // A live target strictly inside range stops the monster. A target at 0 HP or below
                // is dropped and deselected whatever its distance: one 2 units away with range 3
                // and HP 0 takes the else-if branch. A live target out of range leaves Speed
                // unchanged.
                if (Vector3.Distance(trans_target.position, trans.position) < _skill.GetSkillMaxRange() && targetObject.aspBase.HP > 0 )
                {
                    targetObject.ShowSelectFX(true);
                    currentSpeed = 0f;
                    _anim.anim.SetFloat("Speed", 0f);
                }
                else if(targetObject.aspBase.HP <= 0)
                {
                    _monObject.TARGET = null;
                    targetObject.ShowSelectFX( false );
                }

            }
            else
            {
                // With no target the nearest attacker is taken; if there is none, the block ends.
                _monObject.TARGET = _monObject.GetNearestDistanceAttackerObject(inputObject);
                if (_monObject.TARGET == null)
                {
                    return false;
                }
            }

            return true;
        }

    }
}
