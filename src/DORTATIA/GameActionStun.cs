/*
 * Puts an object into a stun animation as a game action: Init sets the Stun animator flag, Final
 * clears it, and Excute does nothing.
 */
using UnityEngine;

namespace DORTATIA {
public class GameActionStun : IGameAction 
{
	private GameObject _baseGameObject;
	private BaseObject _baseObject;
	private ObjectAnimationMonster _animMonster;
	private ObjectAnimation _anim;
	
	private AnimatorStateInfo currentAniState;
	private AnimatorTransitionInfo currentTransition;
	
	public override bool Init (BaseObject inputBaseObject)
	{
		_baseObject = inputBaseObject;
		_baseGameObject = inputBaseObject.gameObject;
		_animMonster = _baseGameObject.GetComponent<ObjectAnimationMonster>() as ObjectAnimationMonster;
		
		// The monster animator is set by the enum name as a string; ObjectAnimation is fetched and
		// used only when no ObjectAnimationMonster exists, so at most one of the two fields is
		// set.
		if(_animMonster != null)
			_animMonster.anim.SetBool(ANIMATION.Stun.ToString(), true);
		
		else {
			_anim = _baseGameObject.GetComponent<ObjectAnimation>() as ObjectAnimation;
			if(_anim != null)
				_anim.SetAnim(ANIMATION.Stun, true);
		}
		
		return true;
	}
	
	public override void Final()
	{
		if(_animMonster != null)
			_animMonster.anim.SetBool(ANIMATION.Stun.ToString(), false);
		
		if(_anim != null)
			_anim.SetAnim(ANIMATION.Stun, false);
	}
	
	public override void Excute(GameObject input)
	{
	}
}

}
