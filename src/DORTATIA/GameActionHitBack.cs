/*
 * Applies a hit reaction to one object as a game action: Init starts it with StartHitted, Final
 * ends it with EndHitted, and Run decides when to stop.
 */
using UnityEngine;

namespace DORTATIA {
/// <summary>
/// Game action hit back.
/// </summary>
public class GameActionHitBack : IGameAction {
	public Vector3 vDirection;
	public float fStrength;
	
	private GameObject _baseGameObject;
	private BaseObject _baseObject;
	
	private ObjectAnimationMonster _animMonster;
	private AnimatorStateInfo currentAniState;
	private AnimatorTransitionInfo currentTransition;
	
	public override bool Init (BaseObject inputBaseObject)
	{
		_baseObject = inputBaseObject;
		_baseGameObject = inputBaseObject.gameObject;
		_animMonster = _baseGameObject.GetComponent<ObjectAnimationMonster>() as ObjectAnimationMonster;
		
		// vDirection and fStrength are read here, so the caller must set them before Init.
		_baseObject.StartHitted(vDirection, fStrength);
		
		return true;
	}
	
	private void Awake()
	{
	}
	
	public override void Final()
	{
		_baseObject.EndHitted();
	}
	
	public override bool Run (GameObject inputObject, float deltaTime)
	{
		// Final runs as soon as the base Run reports false, which pairs EndHitted with the
		// StartHitted from Init.
		if(base.Run(inputObject, deltaTime) == false) 
		{
			Final();
			return false;
		}
			
		return true;
	}
}

}
