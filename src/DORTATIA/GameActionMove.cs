/*
 * Moves an object toward the point held in its BaseObject TARGET_POS by steering the animator's
 * Speed float and stepping the transform on each Run. Init caches the object and its
 * ObjectAnimation. Run returns true while the object is moving or slowing down, and false once
 * Speed reaches zero; when the object reaches the target, TARGET_POS is also cleared. Final forces
 * Speed back to zero. The animator float is the only speed state: each Run reads it, changes it,
 * then reads it back to size the step.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionMove : IGameAction
    {
        GameObject _baseGameObject;
        ObjectAnimation _anim;
        ObjectSkill _skill;

        AnimatorStateInfo currentAniState;
        AnimatorTransitionInfo currentTransition;
        float currentSpeed;
        Vector3 _currentforward;
        Vector3 _targetforward;
        Vector3 _oldPos;

        public GameActionMove()
        {
        }

        public override bool Init(BaseObject inputBaseObject)
        {
            base.Init(inputBaseObject);
            
            _baseGameObject = inputBaseObject.gameObject;
            _currentforward = new Vector3();


            _oldPos = Vector3.zero;

            _anim = _baseGameObject.GetComponent<ObjectAnimation>();
            _skill = _baseGameObject.GetComponent<ObjectSkill>();
            _oldPos = _baseGameObject.transform.position;

            return true;

        }

        void Awake()
        {
        }
        void Start()
        {
        }

        public override void Final()
        {
            currentSpeed = 0f;
            
            _anim.SetAnim(ANIMATION.Speed, 0f);
        }

        public float GetSpeedValue()
        {
            return currentSpeed;
        }

        public override bool Run(GameObject inputObject, float deltaTime)        
        {
            // Without an ObjectAnimation the action ends at once, since every step reads and
            // writes the animator's Speed.
            if (_anim == null)
            {
                return false;
            }
            
            currentAniState = _anim.GetAniStateInfo(0);
            currentTransition = _anim.GetTransitionInfo(0);
            currentSpeed = _anim.GetAnimFloat(ANIMATION.Speed);

            // 목표지점이있다면.
            if( _baseObject.TARGET_POS != null ) 
            {
                Transform trans = _baseGameObject.transform;
                Transform trans_target = _baseObject.TARGET_POS_TRANS;
                Vector3 forward = trans.forward;

                // Within 1 unit the object brakes by 0.05 per Run, so from Speed 1 it takes about
                // 20 Runs to stop, and it keeps sliding along its current facing meanwhile.
                if( Vector3.Distance(trans_target.position, trans.position) < 1.0f )
                {                
                    _anim.SetAnim(ANIMATION.Speed, currentSpeed - 0.05f);
                    if (_anim.GetAnimFloat(ANIMATION.Speed) <= 0.0f)
                    {
                        _anim.SetAnim(ANIMATION.Speed, 0f);
                        _baseObject.TARGET_POS = null;
                        return false;
                    }
                }
                else
                {
                    // Height is ignored when aiming: y is zeroed and the direction renormalized,
                    // so the object only turns about the vertical axis.
                    _targetforward = Vector3.Normalize(trans_target.position - trans.position);
                    _currentforward = _targetforward;
                    _currentforward.y = 0;
                    forward = Vector3.Normalize(_currentforward);
                        
                    // Speed climbs 0.2 per Run and is capped at 1, so from rest it reaches full
                    // speed after five Runs.
                    _anim.SetAnim(ANIMATION.Speed, Mathf.Min(currentSpeed + 0.2f, 1f));
                    trans.forward = forward;

                }
                // The step length is Speed × Time.deltaTime × 6.2; at Speed 1 and a 0.016 s frame
                // the object advances about 0.1 units.
                trans.position += (forward * _anim.GetAnimFloat(ANIMATION.Speed) * (Time.deltaTime * 6.2f));

                
            }
            else
            {
                _anim.SetAnim(ANIMATION.Speed, currentSpeed - 0.05f);
                if (_anim.GetAnimFloat(ANIMATION.Speed) <= 0.0f)
                {
                    _anim.SetAnim(ANIMATION.Speed, 0f);
                    return false;
                }
            }
            return true;
        } 
    }
}
