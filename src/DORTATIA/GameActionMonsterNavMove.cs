/*
 * Moves a monster toward its DEST_POS with a NavMeshAgent as a process block. Begin enables the
 * agent and makes the rigidbody kinematic, Run re-sends the destination at most every 0.1 seconds
 * and ramps the animator's Speed parameter, and End stops and disables the agent, restores the
 * rigidbody and zeroes Speed. Run returns false to end the move when components are missing, the
 * agent is off, HP is zero or below, the destination is zero, or the monster is within 1 unit.
 */
using UnityEngine;

namespace DORTATIA {
public class GameActionMonsterNavMove : ProcessBlock {
	private GameObject _baseGameObject;
	private MonsterObject _monsterContorller;
	private ObjectAnimationMonster _anim;
	private BaseObject _baseObject;
	
	private NavMeshAgent navMeshAgent;
	
	private float currentSpeed;
	
	/// <summary>
	/// Time of the last SetDestination; the starting 0 forces a send on the first Run.
	/// </summary>
	private float fDestCheckTime = 0;
	
	private AnimatorStateInfo currentAniState;
	private AnimatorTransitionInfo currentTransition;
	
	private Rigidbody _rigidbody;
	
	public override void Init (BaseObject inputBaseObject)
	{
		base.Init(inputBaseObject);
		
		_baseGameObject = inputBaseObject.gameObject;
		_baseObject = inputBaseObject;
		_anim = _baseGameObject.GetComponent<ObjectAnimationMonster>() as ObjectAnimationMonster;
		_monsterContorller = _baseGameObject.GetComponent<MonsterObject>() as MonsterObject;
		navMeshAgent = _baseGameObject.GetComponent<NavMeshAgent>() as NavMeshAgent;
		
		_rigidbody = inputBaseObject.RIGID_BODY;
	}
	
	private void Awake()
	{
	}
	
	void Start () 
	{
		_anim.anim.SetBool("Attack_A", false);
	}
	
	public float GetSpeedValue(){
		return currentSpeed;
	}
	
	public override void Begin()
	{
		if(navMeshAgent != null && navMeshAgent.enabled == false)
			navMeshAgent.enabled = true;
		
		if(_rigidbody != null){
			_rigidbody.isKinematic = true;
		}
		
		Vector3 DestPos = _baseObject.DEST_POS;
		
		if(DestPos != Vector3.zero)
		{
			navMeshAgent.enabled = true;
			navMeshAgent.SetDestination(DestPos);
		}
		else
		{
			navMeshAgent.enabled = true;
			navMeshAgent.Stop();
		}
	}
	
	public override void End()
	{
		if(navMeshAgent != null && navMeshAgent.enabled)
		{
			navMeshAgent.Stop();
			navMeshAgent.enabled = false;
		}
		
		if(_rigidbody != null){
			_rigidbody.isKinematic = false;
		}
		
		currentSpeed = 0.0f;
		_anim.anim.SetFloat("Speed", 0.0f);
	}
	
	public override bool Run (GameObject inputObject, float deltaTime)
	{
		if (_anim == null)
			return false;
		
		if (_monsterContorller == null)
			return false;
		
		if(!navMeshAgent.enabled)
			return false;
		
		// While a path is still being computed the block keeps running without touching speed or
		// checking HP.
		if (navMeshAgent.pathPending) return true;
		
		currentAniState = _anim.currentBaseState;		
		currentTransition = _anim.currentTransition;
		
		if(_monsterContorller.aspBase.HP <= 0)
			return false;
		
		Vector3 DestPos = _monsterContorller.DEST_POS;
		
		// A zero destination means there is nowhere to go, so the move ends.
		if(DestPos == Vector3.zero)
			return false;
		
		//每0.1秒更新一次位置
		if(fDestCheckTime <= 0){
			fDestCheckTime = Time.time;
			if(!navMeshAgent.enabled)
				navMeshAgent.enabled = true;
			
			navMeshAgent.enabled = true;
			navMeshAgent.SetDestination(DestPos);
		}
		else {
			// Example: after a send at Time.time 5.00, a Run at 5.08 skips (0.08 elapsed) and one
			// at 5.12 sends again (0.12 > 0.1).
			float fTime = Time.time - fDestCheckTime;
			if(fTime > 0.1f){
				fDestCheckTime = Time.time;
				if(!navMeshAgent.enabled)
					navMeshAgent.enabled = true;
				navMeshAgent.enabled = true;
				navMeshAgent.SetDestination(DestPos);
			}
		}
		
		currentSpeed = _anim.anim.GetFloat("Speed");
		float fDistance = Vector3.Distance(DestPos, _baseGameObject.transform.position);
		// On arrival DEST_POS is cleared and the agent disabled here, so a later Begin without a
		// new destination stops the agent instead of moving.
		if(fDistance < 1)
		{
			_anim.anim.SetBool("Attack_A", false);
			
			_anim.anim.SetFloat("Speed", 0.0f);
			
			_baseObject.DEST_POS = Vector3.zero;
				
			if(navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
				navMeshAgent.enabled = false;
			}
	
			return false;
		}
		else
		{
			// Speed rises by 0.05 per Run up to 1.0, so from 0 it takes about twenty calls to
			// reach full speed.
			_anim.anim.SetFloat("Speed", Mathf.Min(1.0f, currentSpeed+0.05f));
		}
			
		return true;
	}
}

}
