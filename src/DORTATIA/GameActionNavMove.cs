/*
 * Moves a character with a NavMeshAgent toward a target point as a process block. The point is
 * CLICK_POS while the current sequence block is SuperNormal and DEST_POS otherwise, and a zero
 * vector means no target. Begin enables the agent, may make the rigidbody kinematic and shrink the
 * collider, Run re-sends the destination at most every 0.1 seconds and drives the Speed animation
 * value, and End restores collider, rigidbody and agent. Begin must run before Run, because
 * ObjSkill, which Run's rigidbody check needs, is only fetched there.
 */
using UnityEngine;

namespace DORTATIA {
public class GameActionNavMove : ProcessBlock 
{
	private BaseObject _baseObject;
	private CharacterObject _charObject;
	
	private GameObject _baseGameObject;
	private ObjectAnimation _anim;
	private ObjectSkill ObjSkill;
	
	private NavMeshAgent navMeshAgent;
	
	/// <summary>
	/// Radius that End writes back; Init changes it to 0.8 whenever a CapsuleCollider exists.
	/// </summary>
	private float originalRadius = 0.5f;
	
	private float currentSpeed;
		
	private float fDestCheckTime = 0;
	
	private CapsuleCollider _collider;
	
	/// <summary>
	/// Set through SetTowardBattleField; when true, Begin narrows the collider radius to 0.3 for
	/// the move.
	/// </summary>
	private bool bTowardBattleField = false;
	
	private Rigidbody _rigidbody;
	
	public override void Init (BaseObject inputBaseObject)
	{
		base.Init(inputBaseObject);
		
		_baseGameObject = inputBaseObject.gameObject;
		_baseObject = inputBaseObject;
		_charObject = inputBaseObject.gameObject.GetComponent<CharacterObject>() as CharacterObject;
		_anim = _baseGameObject.GetComponent<ObjectAnimation>() as ObjectAnimation;
		navMeshAgent = _baseGameObject.GetComponent<NavMeshAgent>() as NavMeshAgent;
		_collider = _baseGameObject.GetComponent<CapsuleCollider>() as CapsuleCollider;
		_rigidbody = inputBaseObject.RIGID_BODY;
		
		if(_collider != null)
			originalRadius = 0.8f;
	}
	
	private void Awake()
	{
	}
	
	void Start () 
	{
        _anim.SetAnim(ANIMATION.Attack, false);
	}
	
	public float GetSpeedValue(){
		return currentSpeed;
	}
	
	public void SetTowardBattleField(bool bCheck)
	{
		bTowardBattleField = bCheck;
	}
	
	/// <summary>
	/// True only when a stage controller and a current battlefield exist and that battlefield
	/// reports IsFirstLoad.
	/// </summary>
	bool Is_Current_BattleField_FirstLoad()
	{
		StageController psStageCtrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
		if( null != psStageCtrl ) {
			BattleField psBattleField = psStageCtrl.GetCurrentBattleField();
			if( (null != psBattleField) && (psBattleField.IsFirstLoad) ) {
				return true;
			}
		}
		return false;
	}
	
	public override void Begin ()
	{
		if(navMeshAgent != null && navMeshAgent.enabled == false) {
			navMeshAgent.enabled = true;
		}
		
		if(_rigidbody != null) {
			ObjSkill = _charObject.GetComponent<ObjectSkill>();
			if(null != ObjSkill) {
				// The rigidbody goes kinematic only when the battlefield is not on its first load
				// and ObjSkill finds no attackable object; otherwise it keeps its physics.
				if(false == Is_Current_BattleField_FirstLoad()) {
					if(!ObjSkill.Is_Exist_AttackableObj()) {
						_rigidbody.isKinematic = true;
					}
				}
			}
		}
		
		Vector3 DestPos = Vector3.zero;
		if( _baseObject.PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SuperNormal ) {
			DestPos = _baseObject.CLICK_POS;
		}
		else {
			DestPos = _baseObject.DEST_POS;
		}
        
		if(DestPos != Vector3.zero)
		{
			navMeshAgent.SetDestination(DestPos);
		}
		else
		{
			navMeshAgent.Stop();
		}
		
		// If the Attack flag is set, it is cleared and Speed zeroed before the move starts.
		if(_anim.GetAnimBool(ANIMATION.Attack))
		{
            _anim.SetAnim(ANIMATION.Speed, 0);
			_anim.SetAnim(ANIMATION.Attack, false);
		}
		
		if(_collider != null && bTowardBattleField)
			_collider.radius = 0.3f;
	}
	
	public override void End()
	{
		if(_collider != null)
			_collider.radius = originalRadius;
		
		if(_rigidbody != null) {
			_rigidbody.isKinematic = false;
		}
		
		// A hero leaving a SuperNormal move looks for a new AI target.
		if(_baseObject.OBJECTKIND == OBJECT_KIND.HERO &&
			_baseObject.PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SuperNormal) {
			_charObject.Search_AI_Target();
		}
		
		if(navMeshAgent.enabled)
		{
			navMeshAgent.Stop();
			navMeshAgent.enabled = false;
		}
		
		currentSpeed = 0.0f;
		
		_anim.SetAnim(ANIMATION.Speed, 0.0f);
	}
	
	public override bool Run (GameObject inputObject, float deltaTime)
	{
		if (_anim == null)
			return false;
		
		if(!navMeshAgent.enabled)
			return false;
		
		if (navMeshAgent.pathPending) return true;
		
		if(_charObject.aspBase.HP <= 0)
			return false;
		
		if(RECIEVE_DESTORY_MSG)
			return false;
		
		if(_rigidbody != null && null != ObjSkill) {
			bool bFirstLoad = false;
			if(true == Is_Current_BattleField_FirstLoad()) {
				bFirstLoad = true;
			}
			
			if(ObjSkill.Is_Exist_AttackableObj()) {
				bFirstLoad = true;
			}
			
			// Reverses Begin's kinematic setting as soon as the battlefield is on its first load
			// or an attackable object appears.
			if(bFirstLoad && _rigidbody.isKinematic) {
				_rigidbody.isKinematic = false;
			}
		}
		
		currentSpeed = _anim.GetAnimFloat(ANIMATION.Speed);
		
		Vector3 DestPos = Vector3.zero;
		if( _baseObject.PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SuperNormal ) {
			DestPos = _baseObject.CLICK_POS;
		}
		else {
			DestPos = _baseObject.DEST_POS;
		}
		
		if(DestPos == Vector3.zero)
			return false;
		
		//每0.1秒更新一次位置
		if(fDestCheckTime <= 0){
			fDestCheckTime = Time.time;
			if(!navMeshAgent.enabled)
				navMeshAgent.enabled = true;
			navMeshAgent.SetDestination(DestPos);
		}
		else {
			float fTime = Time.time - fDestCheckTime;
			if(fTime > 0.1f){
				fDestCheckTime = Time.time;
				if(!navMeshAgent.enabled)
					navMeshAgent.enabled = true;
				navMeshAgent.SetDestination(DestPos);
			}
		}
		
		float fDistance = Vector3.Distance(DestPos, _baseGameObject.transform.position);
		// Within 1.0 units the move counts as arrived: TARGET_POS is cleared, CLICK_POS too in
		// SuperNormal, and the agent is stopped but left enabled until End disables it.
		if(fDistance <= 1.0f)
		{
			_anim.SetAnim(ANIMATION.Speed, 0.0f);
			
			_baseObject.TARGET_POS = null;
			if( _baseObject.PROCESS.GetCurrentSequenceBlockType() == OBJECT_STATE.SuperNormal ) {
				_baseObject.CLICK_POS = Vector3.zero;
			}
				
			if(navMeshAgent != null && navMeshAgent.enabled)
			{
				navMeshAgent.Stop();
			}
			return false;
		}
		else
		{
			// Unlike the monster move, Speed jumps straight to 1.0 instead of ramping.
			_anim.SetAnim(ANIMATION.Speed, 1.0f);
		}

		return true;
	}
}

}
