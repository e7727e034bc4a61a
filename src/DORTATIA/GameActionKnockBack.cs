/*
 * Drives a knockback as a game action: Init starts the knockback on the object and plays its drop
 * action, Run watches the animator each frame, and Final restores drag and closes the knockback.
 * The action ends either when the animator enters the transition from knockback back to idle or
 * when the base Run reports false, and both paths go through Final.
 */
using UnityEngine;

namespace DORTATIA {
/// <summary>
/// Game action knock back.
/// </summary>
public class GameActionKnockBack : IGameAction {
	public Vector3 vDirection;
	public float fStrength;
	
	private GameObject _baseGameObject;
	private BaseObject _baseObject;
	
	private ObjectAnimationMonster _animMonster;
	ObjectAnimation _animCharacter;
	private AnimatorStateInfo currentAniState;
	private AnimatorTransitionInfo currentTransition;
	
	public override bool Init (BaseObject inputBaseObject)
	{
		_baseObject = inputBaseObject;
		_baseGameObject = inputBaseObject.gameObject;
		// Both animation components are looked up; which one is used later depends on OBJECTKIND,
		// with heroes and other players using ObjectAnimation and monsters using
		// ObjectAnimationMonster.
		_animMonster = _baseGameObject.GetComponent<ObjectAnimationMonster>() as ObjectAnimationMonster;
		_animCharacter = _baseGameObject.GetComponent<ObjectAnimation>() as ObjectAnimation;
		
		_baseObject.StartKnockBack(vDirection, fStrength);
		_baseObject.PlayDropAction();
		
		return true;
	}
	
	private void Awake()
	{
	}
	
	public override void Final()
	{
		if(null != _baseObject) {
			
			if(null != _baseObject.RIGID_BODY) {
				_baseObject.RIGID_BODY.drag = 1.5f;
			}
			
			_baseObject.MidKnockBack();
			_baseObject.EndKnockBack();
		}
	}
	
	private bool IsKnockBackEnd(int currenttransitionHash)
	{
		bool bRet = false;
		
		// For kinds outside the six listed, no hash is checked and the result stays false, so only
		// the base Run can end the action.
		switch(_baseObject.OBJECTKIND)
		{
			case OBJECT_KIND.HERO:
			case OBJECT_KIND.OTHER_PVP:
			case OBJECT_KIND.OTHER_COOP:
				if(_animCharacter.GetTransitionHash(ANIMATION_TRANSITION.KBStand__Idle) == currenttransitionHash)
					bRet = true;
				break;
			case OBJECT_KIND.MON_BOSS:
			case OBJECT_KIND.MON_MINION:
			case OBJECT_KIND.MON_ISOLATE:
				if(_animMonster.iTranHashKnockbackToIdle == currenttransitionHash)
					bRet = true;
				break;
				
			default:
				break;
		}
		
		return bRet;
	}
		
	public override bool Run (GameObject inputObject, float deltaTime)
	{	
		// 動畫狀態檢查
		switch(_baseObject.OBJECTKIND)
		{
			case OBJECT_KIND.HERO:
			case OBJECT_KIND.OTHER_PVP:
			case OBJECT_KIND.OTHER_COOP:
				currentAniState = _animCharacter.GetAniStateInfo(0);
				currentTransition = _animCharacter.GetTransitionInfo(0);
				break;
			
			case OBJECT_KIND.MON_BOSS:
			case OBJECT_KIND.MON_MINION:
			case OBJECT_KIND.MON_ISOLATE:
				currentAniState = _animMonster.GetAniStateInfo(0);
				currentTransition = _animMonster.GetTransitionInfo(0);
				break;
				
			default:
				break;
		}	
		// Only layer 0's transition is compared; for an unlisted kind currentTransition keeps
		// whatever it held before.
		if(IsKnockBackEnd(currentTransition.nameHash)){
			Final();
			return false;
		}
		
		if(base.Run(inputObject, deltaTime) == false) 
		{
			Final();
			return false;
		}
			
		return true;
	}
}

}
