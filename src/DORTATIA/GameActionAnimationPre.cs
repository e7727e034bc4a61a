/*
 * Drives the approach before a skill, one Run call at a time. Init must be called first, because
 * it caches the owner's animation, skill, base and skill-slot components, which Run and Final use.
 * On each Run the owner turns toward its target on the horizontal plane. The action ends once the
 * owner is within 2 units of the target. Inside the chosen slot's rush range, Run starts the
 * pre-animation once and moves the owner 0.3 units forward. SetUseSkillSlotInfo picks the slot
 * whose RushRange applies.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionAnimationPre : IGameAction
	{
		private GameObject _baseGameObject = null;
		private BaseObject _baseObject = null;
		private ObjectAnimation _anim = null;
		private ObjectSkill _skill = null;
		private BaseObject _base = null;
		private ObjectSkillSlot _skillSlot = null;
		private AnimatorStateInfo currentAniState;
		private AnimatorTransitionInfo currentTransition;
		private float currentSpeed = 0;
		private Vector3 _currentforward = new Vector3();
		private Vector3 _targetforward = new Vector3();
		/// <summary>
		/// Set on the first Run step inside rush range, so StartSkillPreAnimation(true) is called
		/// only once during the approach.
		/// </summary>
		private bool bActivePreAni = false;
		
		private SKILL_SLOT useSkillSlot = SKILL_SLOT.NONE;
		
		public GameActionAnimationPre()
		{}
		
		public ANIMATION animation { get; set; }

		// The animation and camera moves that ObjectSkillSlot.SetSkillSlot builds from the skill's
		// direction rows.
		public GameActionAnimation Action;
		public System.Collections.Generic.List<GameActionCameraMoveSkill> CameraMoveList = new System.Collections.Generic.List<GameActionCameraMoveSkill>();

		public void AddCameraMove(GameActionCameraMoveSkill cameraMove_)
		{
			CameraMoveList.Add(cameraMove_);
		}

		
		//속도 전송
		public float GetSpeedValue()
		{
			return currentSpeed;
		}

		
		private void Awake()
		{
		}
		public override bool Init(BaseObject inputBaseObject) 
		{
			_baseObject = inputBaseObject;
			_baseGameObject = inputBaseObject.gameObject;
			_anim = _baseGameObject.GetComponent<ObjectAnimation>();
			_skill = _baseGameObject.GetComponent<ObjectSkill>();
			_base = _baseGameObject.GetComponent<BaseObject>();
			_skillSlot = _baseGameObject.GetComponent<ObjectSkillSlot>();
			_currentforward = new Vector3();
			return true;
		}
		public override void Final()
		{
			if (_skill != null)
			{
				_skill.StartSkillPreAnimation(false);
			}
			currentSpeed = 0;
		}
		public override bool Run(GameObject inputObject, float deltaTime) 
		{
			currentAniState = _anim.GetAniStateInfo(0);
			currentTransition = _anim.GetTransitionInfo(0);
			if( _base.TARGET != null)
			{
				Transform MyTrans = _baseGameObject.transform;
				Transform TargetTrans = _base.TARGET_TRANS;
				
				Vector3 CurrScale = MyTrans.forward;
				BaseObject _targetObject = _base.TARGET.GetComponent<BaseObject>();
				
				_targetforward = Vector3.Normalize(TargetTrans.position-MyTrans.position);
				_currentforward = _targetforward;
				
				// The direction is flattened, then normalized again so forward stays unit length:
				// an offset of (3, 4, 0) normalizes to (0.6, 0.8, 0), flattens to (0.6, 0, 0),
				// then becomes (1, 0, 0).
				_currentforward.y = 0;
				CurrScale = Vector3.Normalize(_currentforward);
				
				MyTrans.forward = CurrScale;
				
				float SkillMaxRange = _skill.GetSkillMaxRange();
				float SkillRushRange = 0;
				float distance = Vector3.Distance(TargetTrans.position,MyTrans.position);
				SkillSlot skillSlot = _skillSlot.GetSkillSlot(useSkillSlot);
				if(skillSlot != null )
					SkillRushRange = skillSlot.RushRange;
				
				if( distance <= 2)
				{
					// Final is called here directly, so the pre-animation stops as soon as the
					// owner is close enough.
					Final();
					return false;
				}
				else if(distance <= SkillRushRange )
				{
					if( bActivePreAni == false )
					{
						_skill.StartSkillPreAnimation(true);
						bActivePreAni = true;
					}
					
					// The step is 0.3 units per Run call and is not scaled by deltaTime.
					MyTrans.position += (CurrScale * 0.3f);
				}
			}
			else
			{
				// Without a target, Run returns false at once.
				return false;
			}
			
			return true;
		}
		
		public void SetUseSkillSlotInfo(SKILL_SLOT SlotInfo)
		{
			useSkillSlot = SlotInfo;
		}
	}
}
