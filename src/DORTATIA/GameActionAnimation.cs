using UnityEngine;

namespace DORTATIA
{
	public class GameActionAnimation : IGameAction 
	{
		public ANIMATION animation;
		// The clip and play settings that ObjectSkillSlot.SetSkillSlot reads from the direction table.
		public ANIMAION_CLIP AniClip;
		public string effectName;
		public bool bLoop;
		public bool bLoopSkef;
		public bool bAnimationUse;
		public float time;
		public float speed;
		private BaseObject baseobject;

		public GameActionAnimation() {}
		
		public override void Excute(GameObject input)
		{
			if (input == null) { return; }
			
			baseobject = input.GetComponent<BaseObject>();
			if (baseobject != null)
			{
				// 특정 모션은 예약큐는 보존한체 진행되도록
				baseobject.ANI.SetAnim(animation, true);
			}
		}
	}
	
	public class GameActionAnimationEnd : IGameAction
	{
		public GameActionAnimationEnd()
		{}
		
		public int uniqueKey { get; set; }
		public ANIMATION animation { get; set; }
	}
	

}
