/*
 * Steers the owning object toward its target by a fixed step per Run call until it is inside its
 * skill's maximum range. Init caches the BaseObject, ObjectAnimation and ObjectSkill components
 * that Run and Final use, so Init must run first. Run returns true while still approaching. It
 * returns false when there is no target, or when range is reached after Final has zeroed the speed
 * animation.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionDash : IGameAction
    {
        private GameObject _baseGameObject;

        private BaseObject _baseObject;
        private BaseObject _base;
        private ObjectAnimation _anim;
        private ObjectSkill _skill;
        
        private float currentSpeed;

        Vector3 _currentforward;
        Vector3 _targetforward;
        public float GetSpeedValue()
        {
            return currentSpeed;
        }

        void Awake()
        {
        }

        public override bool Init(BaseObject inputBaseObject)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;
            _base = _baseGameObject.GetComponent<BaseObject>();
			_anim = _baseGameObject.GetComponent<ObjectAnimation>();
			_skill = _baseGameObject.GetComponent<ObjectSkill>();
            _currentforward = new Vector3();
            return true;
        }

        public override void Final()
        {
            currentSpeed = 0;
			_anim.SetAnim (ANIMATION.Speed, 0.0f);
        }

		public override bool Run(GameObject inputObject, float deltaTime)
        {
			if(_base.TARGET != null)
			{
				Transform baseTransform = _baseGameObject.transform;
				Transform targetTranform = _base.TARGET_TRANS;
				Vector3 oldDirection = baseTransform.forward;
				BaseObject target = _base.TARGET.GetComponent<BaseObject>();
				{
					_targetforward = Vector3.Normalize(_base.TARGET_TRANS.position - baseTransform.position);
				}
				_currentforward = _targetforward;
				// Clearing y before normalising keeps the object upright: a direction of (0.6,
				// 0.8, 0) becomes (1, 0, 0), so it only turns about the vertical axis.
				_currentforward.y = 0.0f;
				oldDirection = Vector3.Normalize(_currentforward);
				baseTransform.forward = oldDirection;
				{
					if (Vector3.Distance(targetTranform.position, baseTransform.position) < _skill.GetSkillMaxRange())
					{
						Final();
						return false;
					}
					if (Vector3.Distance(targetTranform.position, baseTransform.position) >= _skill.GetSkillMaxRange())
					{
						// Each call moves 0.3 units. On level ground, from 5 units out with a
						// range of 2, eleven steps bring it to 1.7 and the next call stops the
						// dash.
						baseTransform.position += oldDirection * 0.3f;
						_anim.SetAnim (ANIMATION.Speed, 1.0f);
					}
				}
			}
			else
			{
				return false;
			}
            return true;
        }


    }
}
