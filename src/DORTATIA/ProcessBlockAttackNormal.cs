/*
 * Runs one normal attack for a character: it turns the character toward its target, plays the
 * attack animation chosen by NormalAttackIndex, and advances an attack phase kept on the
 * BaseObject over time. Init caches components and primes the animator. Begin halts navigation,
 * aims and sets PHASE_0. Run is called each frame until it returns false. End clears the phase,
 * stops the animation and tells the AI the attack is over. Because the phase lives in
 * BaseObject.normalAttackPhase, other code can read it while this block runs.
 */
using UnityEngine;


/// -------------------- 모션 진행 과정 ------------
///
/// #. ProcessBlockAttackNormal
/// 
/// 타겟 방향으로 회전 -> AttackID 만큼 애니메이션 실행
/// 

namespace DORTATIA
{
    /// <summary>
    /// Process 관여해서는 안되고 최소한의 처리를 한다.
    /// </summary>
    public class ProcessBlockAttackNormal : ProcessBlock
    {
        // 1. Normal Attack에 필요한 정보들을 정리
         GameObject _baseGameObject;
         ObjectAnimation _anim;
         ObjectSkill _skill;
         BaseObject _base;
         ObjectSkillSlot _skillSlot;

        AnimatorStateInfo currentAniState;
        AnimatorTransitionInfo currentTransition;
        NavMeshAgent navMeshAgent;
        CharacterObject _charObject;
        float currentSpeed;
        Vector3 _currentforward;
        Vector3 _targetforward;

        // [ Normal ATTack에 사용되는 시간.]
        
        public float fFirst_NormalAttack_Time;
        /// <summary>
        /// These times are compared directly with Time.time, so they are absolute timestamps, not
        /// durations measured from Begin.
        /// </summary>
        public float fSecond_NormalAttack_Time;
        public float fThird_NormalAttack_Time;

        // 어떤 타입의 NormalAttackIndex를 받을 것인가?
        public int NormalAttackIndex;

        public float GetSpeedValue()
        {
            return currentSpeed;
        }

        public override void Begin()
        {
            _anim.SetAnim(ANIMATION.Attack, true);

            // The agent is stopped and disabled so that it does not move the transform while the
            // attack aims it by hand.
            if( navMeshAgent.enabled )
            {
                navMeshAgent.Stop();
                navMeshAgent.enabled = false;
            }



            // 방향 보정
            Transform trans = _baseGameObject.transform;
            // Begin reads the target through CharacterObject.TARGET, so it needs a CharacterObject
            // with a non-null target.
            Transform trans_target = _charObject.TARGET.transform;
            Vector3 forward = trans.forward;
            _targetforward = Vector3.Normalize(trans_target.position - trans.position);
            _currentforward = _targetforward;
            _currentforward.y = 0;            
            forward = Vector3.Normalize(_currentforward);
            trans.forward = forward;

            _base.normalAttackPhase = NORMAL_ATTACK_PHASE.PHASE_0;
        }

        public override void End()
        {
            // End resets the shared phase before stopping the animation, and records Time.time as
            // the moment the normal attack finished.
            _base.normalAttackPhase = NORMAL_ATTACK_PHASE.NONE;

            _anim.SetAnim(ANIMATION.Speed, 0f);
            _anim.SetAnim(ANIMATION.Attack, false);

            _charObject.AI.Set_Attack_End();
            _charObject.NORMALATTACK_END_RECORDTIME = Time.time;

            base.End();

        }

        public override void Init(BaseObject inputBaseObject)
        {
            base.Init(inputBaseObject);

            _baseGameObject = inputBaseObject.gameObject;
            _currentforward = new Vector3();

            _anim = _baseGameObject.GetComponent<ObjectAnimation>();
            _skill = _baseGameObject.GetComponent<ObjectSkill>();
            _base = _baseGameObject.GetComponent<BaseObject>();
            _skillSlot = _baseGameObject.GetComponent<ObjectSkillSlot>();
            
            NormalAttackIndex = inputBaseObject.NORMAL_ATTACK_INDEX;
            _anim.SetAnim(ANIMATION.Attack, true);
            // AttackID is one-based in the animator: NormalAttackIndex 0 selects AttackID 1.
            _anim.SetAnim(ANIMATION.AttackID, NormalAttackIndex+1);
            
            navMeshAgent = _baseGameObject.GetComponent<NavMeshAgent>();
            _charObject = inputBaseObject.GetComponent<CharacterObject>();
        }

        // 개별 모션의 draw phase를 진행한다
        private void NormalAttackPhaseProcess()
        {
            // At most one phase step happens per call: PHASE_0 becomes PHASE_1 at
            // fFirst_NormalAttack_Time, PHASE_1 becomes PHASE_2 at fSecond_NormalAttack_Time, and
            // PHASE_2 stays until End sets NONE.
            switch( _base.normalAttackPhase )
            {
                case NORMAL_ATTACK_PHASE.PHASE_0:
                    if( Time.time  >= fFirst_NormalAttack_Time )
                    {
                        _base.normalAttackPhase = NORMAL_ATTACK_PHASE.PHASE_1;
                    }
                    break;
                case NORMAL_ATTACK_PHASE.PHASE_1:
                    if( Time.time  >= fSecond_NormalAttack_Time )
                    {
                        _base.normalAttackPhase = NORMAL_ATTACK_PHASE.PHASE_2;
                    }
                    break;
                case NORMAL_ATTACK_PHASE.PHASE_2:
                    break;
            }
        }

        // NormalAttackPhase를 판별하여 실행되는 시간을 정하여서 정해진 시간에만 실행하도록 한다.
        // 이 모션이 실행되는데에는 몹이 도망 갔어도 시간동안 실행 되어야 함.    
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            // 실행되는 친구의 phase를 업데이트를 통해서 처리를 한다.
            NormalAttackPhaseProcess();

            currentAniState = _anim.GetAniStateInfo(0);
            currentTransition = _anim.GetTransitionInfo(0);
            currentSpeed = _anim.GetAnimFloat(ANIMATION.Speed);

            // 리시브 메세지.
            if (RECIEVE_DESTORY_MSG)
            {
                // A pending destroy message ends the block at once, after clearing Speed and
                // Attack and before any targeting.
                _anim.SetAnim(ANIMATION.Speed, 0f);
                _anim.SetAnim(ANIMATION.Attack, false);
                return false;
            }

            if (_base.TARGET != null)
            {
                //Target 방향으로 방위각 회전                
                Transform trans = inputObject.transform;
                Transform trans_target = _base.TARGET_TRANS;
                Vector3 forward = trans.forward;
                BaseObject targetObject= _base.TARGET.GetComponent<BaseObject>();

                // Example: a target offset of (3, 5, 4) normalizes to about (0.42, 0.71, 0.57);
                // zeroing y and renormalizing gives (0.6, 0, 0.8), a level facing.
                _targetforward = Vector3.Normalize(trans_target.position - trans.position);
                _currentforward = _targetforward;
                _currentforward.y = 0;
                forward = Vector3.Normalize(_currentforward);
                trans.forward = forward;

                // 모션 동작 준비 시간
                if( !base.Run(inputObject, deltaTime) )
                {
                    return false;
                }

                // 범위 밖에 있으면 실행되면 안됨.
                if( Vector3.Distance(trans_target.position, trans.position) < _skillSlot._normalAttackSlot[NormalAttackIndex].MaxRange)
                {
                    // Only a target strictly closer than the MaxRange of the normal-attack slot at
                    // NormalAttackIndex gets its selection effect and re-sets Attack and AttackID;
                    // when the target is out of range, the block simply keeps running.
                    targetObject.ShowSelectFX(true);
                    currentSpeed = 0f;
                    _anim.SetAnim(ANIMATION.Speed, 0f);
                    _anim.SetAnim(ANIMATION.Attack, true);
                    _anim.SetAnim(ANIMATION.AttackID, NormalAttackIndex + 1);
                }
            }
            else
            {
               // With no target the attacker takes the nearest attacker object. If one is found,
               // Run returns true and aims at it on the next frame; otherwise the block ends once
               // base.Run fails or the animator's Attack flag is off.
               _base.TARGET = _base.GetNearestDistanceAttackerObject(inputObject);
               if( _base.TARGET == null )
               {
                    if( !base.Run(inputObject, deltaTime) )
                    {
                        return false;                                              
                    }

                    if(!_anim.GetAnimBool(ANIMATION.Attack))
                    {
                        return false;
                    }

               }
            }


            return true;
        }
    }    
}
