/*
 * Keeps the list of objects this character may attack, answers shape and nearest-target queries
 * over that list, and turns a normal attack or skill slot into process blocks of cloned game
 * actions queued on the character's ObjectProcess. Objects enter the list through
 * Add_Attackable_Object, which branches on this character's own OBJECTKIND. They leave through the
 * matching Remove methods or a 0.1 s cleanup coroutine. StartNormalSkill and StartSkill set the
 * current skill action, which steers the rotate-fix and collider checks in the target queries.
 * Passive skills and item effects come from TableManager rows and are queued as passive actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Packet.DataType;

using CodeStage.AntiCheat.ObscuredTypes;

namespace DORTATIA
{
	/// <summary>
	/// Needs ObjectSkillSlot, ObjectAnimation, ObjectProcess and BaseObject on the same GameObject.
	/// Start and InitPassiveSkill_Skill_Item fetch them with GetComponent, and the skill and target
	/// code reads them without null checks.
	/// </summary>
	public class ObjectSkill : MonoBehaviour 
	{
		// 공격 가능한 LIST
		List<GameObject> _attackableObject;
		/// <summary>
		/// One reused result list shared by every GetAttackAble* and GetAttackableObejctRect call.
		/// Each call clears it first, so a caller must use or copy a result before making the next
		/// query.
		/// </summary>
		List<GameObject> _attackableSelectObject;

		/// <summary>
		/// Only written by Set_BossGameObj and read back by Get_BossGameObj; no other code in this
		/// class looks at it.
		/// </summary>
		GameObject bossGameObj;

		// 현재 스킬
		GameActionSkill _skillActionSkill;

		/// <summary>
		/// Supplies the normal-attack slots, skill slots and passive indices that the attack
		/// builders and passive setup read.
		/// </summary>
		ObjectSkillSlot		_skillSlot;

		/// <summary>
		/// Fetched only in Start. StartNormalSkill and the animation methods therefore need Start
		/// to have run, even though InitPassiveSkill_Skill_Item may run first.
		/// </summary>
		ObjectAnimation		_ani;
		ObjectProcess		_processe;
		BaseObject			_baseObject;

		List< GameActionEffect >		_effectList;
		List< GameActionEffectTarget >	_effectTagetList;
		List < GameActionSound > _soundList;

		/// <summary>
		/// Filled from the slot's pre-skill template in StartSkill and kept from the previous call
		/// when the new slot has no pre-skill.
		/// </summary>
		GameActionAnimationPre _preAni;
		GameActionAnimation _SkillAni;
		/// <summary>
		/// Reset to null at the top of StartSkill, so a slot without a weapon swap or camera move
		/// never reuses the previous skill's clone.
		/// </summary>
		GameActionSwapWeapon _weapon;
		GameActionCameraMoveSkill _CameraMove;
		/// <summary>
		/// Group IDs of the bullets built by the last projectile skill. StartSkill uses it to tell
		/// which target effects ride on a bullet and which must be queued on their own.
		/// </summary>
		List<int> _bulletUserResourceID;

		/// <summary>
		/// Copy of _baseObject.NORMAL_ATTACK_INDEX taken in StartNormalSkill.
		/// GetNormalAttackMaxRange indexes with it, so before the first normal attack it is 0.
		/// </summary>
		int normalAttackIndex;


		/// <summary>
		/// Set to NONE in Start and to MAIN by StartSkillAnimation; no other line in this class
		/// writes it.
		/// </summary>
		public SKILL_PROCESS CURRENT_PROCESS { get; set; }
		/// <summary>
		/// Max means no slot is chosen. StartSkill and GetSkillMaxRange look up this slot, and
		/// IsSkillAttack treats NORMAL_ATTACK specially.
		/// </summary>
		public SKILL_SLOT CURRENT_SKILL_SLOT { get; set; }

		/// <summary>
		/// The lists are built in Awake rather than Start, so Add/Remove calls from other
		/// components made before this Start finds a non-null list.
		/// </summary>
		void Awake()
		{
			_attackableObject = new List<GameObject>();
			_attackableSelectObject = new List<GameObject>();

			_effectList = new List<GameActionEffect>();
			_effectTagetList = new List<GameActionEffectTarget>();
			_soundList = new List<GameActionSound>();

			_bulletUserResourceID = new List<int>();
		}

		// Use this for initialization
		void Start () 
		{
			_skillSlot 	=	gameObject.GetComponent<ObjectSkillSlot>();

			_ani 		= 	gameObject.GetComponent<ObjectAnimation>();
			_processe 	= 	gameObject.GetComponent<ObjectProcess>();

			_baseObject =	gameObject.GetComponent<BaseObject>();

			// Max here also makes GetSkillMaxRange fall back to its default when the slot table
			// has no entry for it.
			CURRENT_SKILL_SLOT = SKILL_SLOT.Max;
			CURRENT_PROCESS = SKILL_PROCESS.NONE;

			// The coroutine is started by name and starts a fresh copy of itself at its end, so
			// this single call keeps the cleanup running while the object stays active.
			StartCoroutine( "CheckAttakAbleMonsterList" );
		}

		public void InitPassiveSkill_Skill_Item()
		{
			// The skill slot's init calls this when its slots are built, which is before Start when
			// nothing had to be loaded: the components Start looks up are looked up here too.
			_skillSlot 	=	gameObject.GetComponent<ObjectSkillSlot>();
			_processe 	= 	gameObject.GetComponent<ObjectProcess>();
			_baseObject =	gameObject.GetComponent<BaseObject>();

			// The three passive slots are applied first, then the equipped item effects. Each
			// applied spell becomes a separate passive action on _processe.
			SetPassiveSkill( PASSIVE_SKILL_SLOT.SLOT_0 );
			SetPassiveSkill( PASSIVE_SKILL_SLOT.SLOT_1 );
			SetPassiveSkill( PASSIVE_SKILL_SLOT.SLOT_2 );

			SetPassiveSkillForItem();
		}

		/// <summary>
		/// Returns null only when _baseObject is missing. Otherwise it returns the shared list
		/// holding either nothing or the one lock-on TARGET, and only when that target is active in
		/// the hierarchy.
		/// </summary>
		public List<GameObject> GetAttackAbleObject()
		{	// 공격 할수 있는 오브젝트를 구한다.
			// The clear runs before the null check, so even a null return wipes the previous
			// query's result.
			_attackableSelectObject.Clear();

			if( _baseObject == null )
			{
				return null;
			}

			// LOCK ON 되어잇는 몬스터가 있는가?
			// 있다면 Monster를 돌려주고
			// 없다면 null을 돌려준다.
			if( _baseObject.TARGET != null && _baseObject.TARGET.activeInHierarchy )
			{
				_attackableSelectObject.Add(_baseObject.TARGET);
			}
	
			return _attackableSelectObject;
		}

		/// <summary>
		/// Same rule as the overload above but for a caller-given target, and it needs no
		/// BaseObject. A null or inactive target yields an empty list, not null.
		/// </summary>
		public List<GameObject> GetAttackAbleObject(GameObject targetObject)
		{	// 공격 할수 있는 오브젝트를 구한다.
			_attackableSelectObject.Clear();

			// LOCK ON 되어잇는 몬스터가 있는가?
			// 있다면 Monster를 돌려주고
			// 없다면 null을 돌려준다.
			if( targetObject != null && targetObject.activeInHierarchy )
			{
				_attackableSelectObject.Add(targetObject);
			}

			return _attackableSelectObject;
		}


		/// <summary>
		/// Filters the attackable list by a range and an angle measured from attackObject through
		/// MATH_HELPER. Null and inactive entries, and the attacker itself, are never included.
		/// </summary>
		public List<GameObject> GetAttackAbleObjectCircleForObject(GameObject attackObject, float range, float angle)
		{
			_attackableSelectObject.Clear();

			foreach( GameObject mon in _attackableObject )
			{
				if( mon == null )
				{
					continue;
				}

				// 액티브 상태가 아니라면 안넣는다.
				if( mon.activeInHierarchy == false )
				{
					continue;
				}
				// 나 스스로는 체크를 하지 않는다.
				if( attackObject == mon )
				{
					continue;
				}

				// 원형의 거리와 공격 각도를 넣는다.
				if( GameUtil.GetInstace.MATH_HELPER.IsActivateRange( attackObject, mon, range ) &&
					GameUtil.GetInstace.MATH_HELPER.IsActivateAngle( attackObject, mon, angle ) )
				{
					_attackableSelectObject.Add( mon );
				}
			}

			return _attackableSelectObject;
		}

		public List<GameObject> GetAttackAbleObjectGroundForObject(GameObject attackObject, float ground_distance, float range, float angle)
		{
			// 오브젝트의 전방 ground_distance 만큼 떨어진곳으로 이동
			Vector3 forward_pos = attackObject.transform.forward * ground_distance;
			// Example: an attacker at (0,0,0) facing +z with ground_distance 4 gives a centre of
			// (0,0,4). Range is measured from that point, and the angle from that point along the
			// attacker's own forward.
			forward_pos = attackObject.transform.position + forward_pos;
			
			_attackableSelectObject.Clear();
			
			foreach( GameObject mon in _attackableObject )
			{
				if( mon == null )
				{
					continue;
				}
				
				// 나 스스로는 체크를 하지 않는다.
				if( attackObject == mon )
				{
					continue;
				}
				
				// 액티브 상태가 아니라면 안넣는다.
				if( mon.activeInHierarchy == false )
				{
					continue;
				}
				
				// 원형의 거리와 공격 각도를 넣는다.
				if( GameUtil.GetInstace.MATH_HELPER.IsActivateRange( forward_pos, mon.transform.position, range ) &&
				   GameUtil.GetInstace.MATH_HELPER.IsActivateAngle( forward_pos, attackObject.transform.forward, mon.transform.position, angle ) )
				{
					_attackableSelectObject.Add( mon );
				}
			}			
			
			return _attackableSelectObject;
		}

		/// <summary>
		/// Centres the range and angle test on targetObject instead of the attacker. The target
		/// itself, if it is in the attackable list and active, is always included without any test.
		/// </summary>
		public List<GameObject> GetAttackAbleObjectCircleForTarget(GameObject targetObject, float range, float angle)
		{
			_attackableSelectObject.Clear();
			
			foreach( GameObject mon in _attackableObject )
			{
				if( mon == null )
				{
					continue;
				}
				
				// 액티브 상태가 아니라면 안넣는다.
				if( mon.activeInHierarchy == false )
				{
					continue;
				}
				
				// 타겟 잡힌 오브젝트는 원형 안에 이것 저것 검사할필요없이
				// 무조건 넣는다.
				if( targetObject == mon )
				{
					_attackableSelectObject.Add( mon );
					continue;
				}
				// 원형의 거리와 공격 각도를 넣는다.
				if( GameUtil.GetInstace.MATH_HELPER.IsActivateRange( targetObject, mon, range ) &&
				    GameUtil.GetInstace.MATH_HELPER.IsActivateAngle( targetObject, mon, angle ) )
				{
					_attackableSelectObject.Add( mon );
				}
			}
			
			return _attackableSelectObject;
		}

		/// <summary>
		/// Unlike the circle queries, the rectangle is tested from this character's own GameObject,
		/// and targetObject is only added unconditionally. The last flag is true only when the
		/// current skill's COLLIDER_ACTIVE is No; with no current skill GetColliderActive returns
		/// Max, so the flag is false.
		/// </summary>
		public List<GameObject> GetAttackableObejctRect(GameObject targetObject, float width, float height)
		{
			_attackableSelectObject.Clear();

			foreach( GameObject mon in _attackableObject )
			{
				if( mon == null )
				{
					continue;
				}
				
				// 액티브 상태가 아니라면 안넣는다.
				if( mon.activeInHierarchy == false )
				{
					continue;
				}
				
				// 타겟 잡힌 오브젝트는 원형 안에 이것 저것 검사할필요없이
				// 무조건 넣는다.
				if( targetObject == mon )
				{
					_attackableSelectObject.Add( mon );
					continue;
				}
				// 사각형 범위 안에 있는지 검사한다.
				bool activeRect = false;

				if (GetColliderActive() == COLLIDER_ACTIVE.No)
				{
					activeRect = GameUtil.GetInstace.MATH_HELPER.IsActiveRect( this.gameObject , mon, width, height, true);
				}
				else
				{
					activeRect = GameUtil.GetInstace.MATH_HELPER.IsActiveRect( this.gameObject , mon, width, height, false);
				}


				if( activeRect )
				{
					_attackableSelectObject.Add( mon );
				}
			}

			return _attackableSelectObject;
		}


		/// <summary>
		/// Assumes the object carries both a BaseObject and an Animator, since both are read
		/// without a null check. The object is rejected if it is inactive, has HP of 0 or less, or
		/// has its Death animator flag set.
		/// </summary>
		bool Is_Enable_AddObj(GameObject Obj)
		{
			if( Obj == null )
				return false;

			// 액티브 상태가 아니라면 안넣는다.
			if( Obj.activeInHierarchy == false )
			{
				return false;
			}
			
			if( Obj.GetComponent<BaseObject>().aspBase.HP <= 0 )
			{
				return false;
			}

			if( Obj.GetComponent<Animator>().GetBool("Death") )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Relies on _baseObject being set by Start or InitPassiveSkill_Skill_Item. A character
		/// whose kind is none of the three listed adds nothing.
		/// </summary>
		public void Add_Attackable_Object(GameObject Obj)
		{
			if( Obj == null )
				return;

			// 죽은 상태면 넣지 않음
			OBJECT_KIND myKind = _baseObject.OBJECTKIND;
			
			switch(myKind)
			{
			   case OBJECT_KIND.HERO:			Add_Attackable_Object_ForHero(Obj);			break;
			   case OBJECT_KIND.OTHER_PVP:		Add_Attackable_Object_ForOtherPVP(Obj);		break;
			   case OBJECT_KIND.OTHER_COOP:		Add_Attackable_Object_ForOtherCoop(Obj);	break;
			}
		}

		/// <summary>
		/// Monster-tagged objects need only pass Is_Enable_AddObj. Base-tagged ones also need a
		/// BaseObject whose key GameObjectManager reports as the other team. Nothing checks for an
		/// existing entry, so adding the same object twice lists it twice.
		/// </summary>
		void Add_Attackable_Object_ForHero(GameObject Obj)
		{
			// 추가할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;
			
			// 노말 어택 대상이면 저장한다.
			if( tag.Equals( GameBaseDefine.GetMonsterString() ) )
			{
				if( Is_Enable_AddObj(Obj) )
				{
					_attackableObject.Add( Obj );
				}
			}
			else if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{
				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				if( basebObj != null )
				{
					int teamKey = basebObj.OBJECTKEY.KEY;
					OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
					
					// 적으로 판단한다.
					// 주인공의 입장에서는 상대방의 주인공과 코옵 객체들이 적이다.
					if( MonoSingleton<GameObjectManager, DontDestroyable>.inst.IsOtherTeam(teamKey) )
					{
						if( Is_Enable_AddObj(Obj) )
						{
							_attackableObject.Add( Obj );
						}
					}	
				}
			}			
		}

		/// <summary>
		/// Monster-tagged objects are never added here. Only base-tagged HERO or OTHER_COOP objects
		/// whose key IsMyTeam accepts are added, after passing Is_Enable_AddObj.
		/// </summary>
		public void Add_Attackable_Object_ForOtherPVP(GameObject Obj)
		{
			// 추가할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;		
		
			if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{
				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				if( basebObj != null )
				{
					int teamKey = basebObj.OBJECTKEY.KEY;
					OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
					
	
					if( contactObjKind == OBJECT_KIND.HERO ||
					    contactObjKind == OBJECT_KIND.OTHER_COOP )
					{					
						// 적으로 판단한다.
						// PVP 땐 상대주인공만 적이다.
						if( MonoSingleton<GameObjectManager, DontDestroyable>.inst.IsMyTeam(teamKey) )
						{
							if( Is_Enable_AddObj(Obj) )
							{
								_attackableObject.Add( Obj );
							}
						}		
					}
				}
			}			
		}

		/// <summary>
		/// Applies the same tag and team rules as Add_Attackable_Object_ForHero.
		/// </summary>
		public void Add_Attackable_Object_ForOtherCoop(GameObject Obj)
		{
			// 추가할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;
			
			// 노말 어택 대상이면 저장한다.
			if( tag.Equals( GameBaseDefine.GetMonsterString() ) )
			{
				if( Is_Enable_AddObj(Obj) )
				{
					_attackableObject.Add( Obj );
				}
			}
			else if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{
				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				if( basebObj != null )
				{
					int teamKey = basebObj.OBJECTKEY.KEY;
					OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
					
					// 적으로 판단한다.
					// 주인공의 입장에서는 상대방의 주인공과 코옵 객체들이 적이다.
					if( MonoSingleton<GameObjectManager, DontDestroyable>.inst.IsOtherTeam(teamKey) )
					{
						if( Is_Enable_AddObj(Obj) )
						{
							_attackableObject.Add( Obj );
						}
					}	
				}
			}		
		}

		/// <summary>
		/// Dispatches on this character's own kind, mirroring Add_Attackable_Object. List.Remove
		/// takes out only the first matching entry.
		/// </summary>
		public void Remove_Attackable_Object(GameObject Obj)
		{
			if( Obj == null )
				return;

			OBJECT_KIND myKind = _baseObject.OBJECTKIND;
			
			switch(myKind)
			{
			   case OBJECT_KIND.HERO:			Remove_Attackable_Object_ForHero(Obj);			break;
			   case OBJECT_KIND.OTHER_PVP:		Remove_Attackable_Object_ForOtherPVP(Obj);		break;
			   case OBJECT_KIND.OTHER_COOP:		Remove_Attackable_Object_ForOtherCoop(Obj);		break;
			}
		}

		/// <summary>
		/// Monster-tagged objects are removed outright. A base-tagged object is removed only when
		/// its kind is OTHER_PVP. It must carry a BaseObject, because its key and kind are read
		/// without a check.
		/// </summary>
		void Remove_Attackable_Object_ForHero(GameObject Obj)
		{
			// 제거할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;	
			
			// 노말 어택 대상이면 제거한다.
			if( tag.Equals( GameBaseDefine.GetMonsterString() ) )
			{				
				_attackableObject.Remove( Obj );
			}
			else if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{

				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				int teamKey = basebObj.OBJECTKEY.KEY;
				OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
				
				// 상대 PC에 대해서만 처리한다.
				if( contactObjKind == OBJECT_KIND.OTHER_PVP )
				{
					_attackableObject.Remove( Obj );
				}
			}					
		}

		/// <summary>
		/// Base-tagged objects are removed here only when their kind is HERO.
		/// </summary>
		void Remove_Attackable_Object_ForOtherPVP(GameObject Obj)
		{
			// 제거할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;	
			
			// 노말 어택 대상이면 제거한다.
			if( tag.Equals( GameBaseDefine.GetMonsterString() ) )
			{				
				_attackableObject.Remove( Obj );
			}
			else if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{
				
				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				int teamKey = basebObj.OBJECTKEY.KEY;
				OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
				
				// 상대 HERO에 대해서만 처리한다.
				if( contactObjKind == OBJECT_KIND.HERO )
				{
					_attackableObject.Remove( Obj );
				}
			}					
		}

		/// <summary>
		/// Same removal rule as for a hero: monsters always, base-tagged objects only when
		/// OTHER_PVP.
		/// </summary>
		void Remove_Attackable_Object_ForOtherCoop(GameObject Obj)
		{
			// 제거할 오브젝트의 태크, obj_type을 구한다.
			string tag = Obj.tag;

			// 노말 어택 대상이면 제거한다.
			if( tag.Equals( GameBaseDefine.GetMonsterString() ) )
			{
				_attackableObject.Remove( Obj );
			}
			
			if( tag.Equals( GameBaseDefine.GetBaseTag() ) )
			{
				
				BaseObject basebObj = Obj.GetComponent<BaseObject>();
				int teamKey = basebObj.OBJECTKEY.KEY;
				OBJECT_KIND contactObjKind = basebObj.OBJECTKIND;
				
				if( contactObjKind == OBJECT_KIND.OTHER_PVP )
				{
					_attackableObject.Remove( Obj );
				}
			}		
		}


		// 공격 할수 있는 몬스터를 넣는다.
		public void AddAttackableMonster( GameObject mon )
		{
			// 추가할 오브젝트의 태크, obj_type을 구한다.
			string tag = mon.tag;
			
			// 노말 어택 대상이면 저장한다.
			if( tag.Equals( "Monster" ) )
			{
				// Matches the literal "Monster" tag rather than GameBaseDefine.GetMonsterString()
				// and ignores kinds and teams. All three checks run even after one fails, so the
				// object needs BaseObject and Animator components even when it is inactive.
				bool isAdd = true;
				
				// 액티브 상태가 아니라면 안넣는다.
				if( mon.activeInHierarchy == false )
				{
					isAdd = false;
				}
				
				if( mon.GetComponent<BaseObject>().aspBase.HP <= 0 )
				{
					isAdd = false;
				}
				
				if( mon.GetComponent<Animator>().GetBool("Death") )
				{
					isAdd = false;
				}
				
				if( isAdd == true )
				{
					_attackableObject.Add( mon );
				}
			}
		}

		// 몬스터를 하나 제거한다.
		public void RemoveAttackableMonster( GameObject mon )
		{
			// 제거할 오브젝트의 태크, obj_type을 구한다.
			string tag = mon.tag;
			
			// 노말 어택 대상이면 제거한다.
			if( tag.Equals( "Monster" ) )
			{				
				// Only Monster-tagged objects are removed; any other tag leaves the list
				// unchanged.
				_attackableObject.Remove( mon );
			}
		}
		
		public void RemoveAllAttackableMonster()
		{
			// Empties the list only; the objects themselves are left alone.
			_attackableObject.Clear();
		}

		public void RemoveAllAttackableMonsterForStageEnd()
		{
			// First kills every listed object that has a BaseObject via SetDeathDirect. The list
			// itself is not emptied afterwards.
			for(int i=0; i<_attackableObject.Count; ++i)
			{
				if( _attackableObject[i] != null)
				{
					BaseObject bbj = _attackableObject[i].GetComponent<BaseObject>();
					if( bbj != null )
					{
						bbj.SetDeathDirect();
					}				
				}
			}

			// FindGameObjectsWithTag returns only active objects, so this second pass reaches
			// Monster-tagged objects never added to the list. Each one is killed unless its AI
			// reports status 1.
			GameObject[] allmons = GameObject.FindGameObjectsWithTag("Monster");
			if( allmons.Length > 0 )
			{
				for( int i=0; i<allmons.Length; ++i)
				{
					GameObject monsc = allmons[i];
					if( monsc != null )
					{
						MonsterObject mBase = monsc.GetComponent<MonsterObject>();
						if( mBase != null )
						{
							if( mBase.AI.GetCurrentStatus() != 1 )
							{
								mBase.SetDeathDirect();
							}
						}
					}
				}
			}
		}


		public List<GameObject>  GetAttackalbeMonsters()
		{
			// Returns the live list, not a copy, so a caller's changes alter this component's
			// state.
			return _attackableObject;
		}

		public ACTION_TYPE GetActionType()
		{
			// Max is the "no current skill" value; it stays until StartNormalSkill or StartSkill
			// sets _skillActionSkill.
			if( _skillActionSkill == null )
			{
				return ACTION_TYPE.Max;
			}
			
			return _skillActionSkill.ActionType;
		}
		
		public ROTATE_FIX GetRotateFix()
		{
			// Any value other than Max makes both nearest-target methods skip the lock-on target
			// logic.
			if( _skillActionSkill == null )
			{
				return ROTATE_FIX.Max;
			}
			
			return _skillActionSkill.RotateFix;
		}

		public COLLIDER_ACTIVE GetColliderActive()
		{
			// GetAttackableObejctRect reads this to choose its last MATH_HELPER flag.
			if( _skillActionSkill == null )
			{
				return COLLIDER_ACTIVE.Max;
			}
			
			return _skillActionSkill.ColliderActive;
		}

		private IEnumerator CheckAttakAbleMonsterList()
		{
			if( _attackableObject == null )
			{
				yield break;
			}
			
			// Example: a list holding only destroyed objects, which Unity compares equal to null,
			// is cleared after this wait. A list with one live entry keeps its destroyed entries
			// too.
			yield return new WaitForSeconds( 0.1f );
			
			if( _attackableObject.Count > 0 )
			{
				bool bIsTargetFlag = false;
				for(int forint = 0; forint < _attackableObject.Count; forint++)
				{
					if(_attackableObject[forint] != null)
					{
						bIsTargetFlag = true;
					}
				}
				
				if(!bIsTargetFlag)
				{
					_attackableObject.Clear();
				}
			}
			
			// Starts a new copy of this coroutine and lets this one end, so each check runs in a
			// fresh coroutine every 0.1 s.
			StartCoroutine( "CheckAttakAbleMonsterList" );
		}

		// 기본 몬스터 공격 용
		public GameObject GetNearestDistanceAttackerObject( GameObject basepos )
		{
			// With a rotate-fix skill, returns the nearest candidate within 50 units. Otherwise a
			// lock-on TARGET is kept unless the nearest candidate is more than 3 units closer.
			// Example: target at 8 and nearest at 4 gives a gap of 4, so the nearest wins; nearest
			// at 6 gives a gap of 2, so the target stays. A target is also kept when no candidate
			// lies within 50 units.
			GameObject resultObj = null;

			// ROTATE_FIX가 있을경우 스킬 타겟을 체크하지 않고
			// 무조건 제일 가까운 몬스터를 타겟으로 잡는다.
			if( GetRotateFix() != ROTATE_FIX.Max )
			{
				resultObj = _GetNearestDistanceAttackerObject( basepos );
			}
			else
			{
				//  이곳으로 들어오는 모든 스킬은 방향회전 값이 MAX이다.
				BaseObject myBaesObj = basepos.GetComponent<BaseObject>();
				
				if( myBaesObj == null )
				{
					return null;
				}
				
				// 캐릭터의 타겟이 있는지 먼저 체크한다.
				if( myBaesObj.TARGET != null)
				{
					// 가까운 몬스터를 가져와서 체크해보고
					GameObject nearestMonster = _GetNearestDistanceAttackerObject( basepos );
				
					// 타겟이 없으면? 그냥 타겟을 사용
					if( nearestMonster != null )
					{
						// 먼 녀석이 타겟일때
						if( nearestMonster == myBaesObj.TARGET )
						{
							resultObj = myBaesObj.TARGET;
						}
						else
						{
							// 타겟이 없는 몬스터인가?
							// 있는 몬스터라면 가까운 몬스터를 타겟으로 잡는다.
							float targetdist   = Vector3.Distance( myBaesObj.transform.position, myBaesObj.TARGET.transform.position );
							float nearestdist  = Vector3.Distance( myBaesObj.transform.position, nearestMonster.transform.position );
	
							// 더 가까운 애가있다
							if(nearestdist < targetdist)
							{
								float gapDist = targetdist - nearestdist;
								if( gapDist > 3 )
								{
									resultObj = nearestMonster;
								}
								else
								{
									resultObj = myBaesObj.TARGET;
								}
							}
							else
							{
								resultObj = myBaesObj.TARGET;
							}
						}
					}
					else
					{
						resultObj = myBaesObj.TARGET;
					}
				}
				else
				{
					resultObj = _GetNearestDistanceAttackerObject( basepos );
				}
			}

			return resultObj;
		}

		// 공격 대상중 가장 가까운 공격번 타겟을 돌려준다.
		GameObject _GetNearestDistanceAttackerObject( GameObject basepos )
		{
			// 50 is the search radius. Entries without a BaseObject, or with HP of 0 or less, are
			// removed from the shared list during the scan.
			float nearestDist = 50;
			
			GameObject mon = null;
			
			for( int i=0; i<_attackableObject.Count; ++i )
			{
				GameObject monsc = _attackableObject[i];
				if( monsc == null )
				{
					continue;
				}
				
				if( monsc.GetComponent<BaseObject>() == null )
				{
					_attackableObject.Remove( monsc );
				}
				else
				{
					if( monsc.GetComponent<BaseObject>().aspBase.HP <= 0 )
					{
						_attackableObject.Remove( monsc );
					}
					else
					{
						float monDist = Vector3.Distance(	basepos.transform.position, monsc.transform.position );
						// The comparison is strict, so on equal distances the earlier entry wins,
						// and an object exactly 50 units away is never chosen.
						if( nearestDist > monDist )
						{
							mon = monsc;
							nearestDist = monDist;
						}
					}
				}
			}

			return mon;
		}

		// 현재 스킬에 대해 가장 긴 공격 거리 타겟을 돌려준다.
		public GameObject GetNearestMaxRangeAttackerObject( GameObject basepos )
		{
			// Unlike the distance version, a candidate inside the skill range replaces the lock-on
			// target with no 3-unit margin. With no target at all, it falls back to the 50-unit
			// nearest search rather than the range-limited one.
			GameObject resultObj = null;

			// ROTATE_FIX가 있을경우 스킬 타겟을 체크하지 않고
			// 무조건 제일 가까운 몬스터를 타겟으로 잡는다.
			if( GetRotateFix() != ROTATE_FIX.Max )
			{
				resultObj = _GetNearestMaxRangeAttackerObject( basepos );
			}
			else
			{
				//  이곳으로 들어오는 모든 스킬은 방향회전 값이 MAX이다.
				BaseObject myBaesObj = basepos.GetComponent<BaseObject>();
				
				if( myBaesObj == null )
				{
					return null;
				}
				
				// 캐릭터의 타겟이 있는지 먼저 체크한다.
				if( myBaesObj.TARGET != null)
				{
					// 가까운 몬스터를 가져와서 체크해보고
					GameObject nearestMonster = _GetNearestMaxRangeAttackerObject( basepos );
					
					// 타겟이 없으면? 그냥 타겟을 사용
					if( nearestMonster != null )
					{
						resultObj = nearestMonster;
					}
					else
					{
						resultObj = myBaesObj.TARGET;
					}
				}
				else
				{
					resultObj = _GetNearestDistanceAttackerObject( basepos );
				}
			}

			return resultObj;
		}
		
		// 공격 대상중 현재 스킬에서 가장 긴 타겟을 돌려준다.
		GameObject _GetNearestMaxRangeAttackerObject( GameObject basepos )
		{
			// Example: a skill MaxRange of 2 (also the default when there is no slot) is under 3,
			// so the normal attack range is used. If that is 5 the radius is 5; if it is 1 the
			// radius becomes 3.
			float nearestDist = GetSkillMaxRange();

			// 현재 스킬의 거리가 체크 불가능하다면 노말어택 거리를 사용한다.
			if( nearestDist < 3.0f )
			{
				nearestDist = GetNormalAttackMaxRange();
			}
			
			// 노말 어택도 체크가 불가능할 경우, 기본 탐색거리를 사용한다.
			if( nearestDist < 3.0f )
			{
				nearestDist = 3.0f;
			}

			GameObject mon = null;
			
			for( int i=0; i<_attackableObject.Count; ++i )
			{
				GameObject monsc = _attackableObject[i];
				if( monsc == null )
				{
					continue;
				}
				
				if( monsc.GetComponent<BaseObject>() == null )
				{
					_attackableObject.Remove( monsc );
				}
				else
				{
					if( monsc.GetComponent<BaseObject>().aspBase.HP <= 0 )
					{
						_attackableObject.Remove( monsc );
					}
					else
					{
						float monDist = Vector3.Distance(	basepos.transform.position, monsc.transform.position );
						if( nearestDist > monDist )
						{
							mon = monsc;
							nearestDist = monDist;
						}
					}
				}
			}
			
			return mon;
		}

		

		/// <summary>
		/// Advances the attack index on _baseObject and reads that slot's action. It makes the
		/// action current, builds one ProcessBlockAttackNormal from clones of its effects, sounds
		/// and bullets, and queues it on _processe.
		/// </summary>
		public void StartNormalSkill()
		{
			// 인덱스 구하고
			_baseObject.NORMAL_ATTACK_NEXT_INDEX();
			
			// 기본자식 공격 인덱스 설정.
			normalAttackIndex = _baseObject.NORMAL_ATTACK_INDEX;
			
			// 여러개의 일반공격이 있을수 있기 때문에
			// 인덱스에 맞는 스킬을 run 시킨다.
			NormalAttackSlot attackSLot = _skillSlot._normalAttackSlot[normalAttackIndex];
			
			// 일반공격시간 저장.
			attackSLot.fStartSkillTime = Time.time;
			
			// _ani must already be set by Start, because the delay below is read from it.
			GameActionSkill nomalAction = _skillSlot.GetNormalAttackAction( (NORMAL_ATTACK_SLOT)normalAttackIndex );
			
			List< GameActionEffect > 		effectList = nomalAction.GetEffectList();
			List< GameActionEffectTarget > 	effectTargetList = nomalAction.GetEffectTargetList();
			List< GameActionSound > 		soundList = nomalAction.GetSoundList();
			List< GameActionSound > 		soundDamageList = nomalAction.GetDamageSoundList();
			List< GameActionBullet > 		bulletList = nomalAction.GetEffectBullet();
			
			if( nomalAction.ProjectTileType != PROJECTILE_TYPE.Max )
			{
				// 현재 스킬
				_skillActionSkill = nomalAction;			
				ProcessBlockAttackNormal processNomalListInstance = ScriptableObject.CreateInstance< ProcessBlockAttackNormal >();

				// 넘겨주기 위한 인덱스 설정.
				processNomalListInstance.Init( _baseObject );
				

				processNomalListInstance.Type = OBJECT_STATE.Battle;
				processNomalListInstance.delayTime = _ani.GetNormalAttackTime();
					
				// 일반공격이 시작한 시점인지?
				processNomalListInstance.fFirst_NormalAttack_Time = Time.time + attackSLot.fFirst_NormalAttack_time;                    //클라 시간
				// The three hit times are cumulative. Example: at Time.time 10 with 0.2, 0.3 and
				// 0.4 in the slot, the times are 10.2, 10.5 and 10.9.
				processNomalListInstance.fSecond_NormalAttack_Time = processNomalListInstance.fFirst_NormalAttack_Time + attackSLot.fSecond_NormalAttack_time; // 클라시간
				processNomalListInstance.fThird_NormalAttack_Time = processNomalListInstance.fSecond_NormalAttack_Time + attackSLot.fThird_NormalAttack_time; // 클라시간
				
				// 이펙트 리스트 만들기
				foreach( GameActionEffect eff in effectList )
				{
					// Instantiate clones the ScriptableObject template, so changes made to the
					// clone do not touch the asset shared by later attacks.
					processNomalListInstance.AddGameAction( (GameActionEffect) Instantiate(eff) );
				}

				// 사운드 리스트 만들기
				foreach( GameActionSound sound in soundList )
				{
					processNomalListInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
				}

				// 투사체 리스트 만들기
				for( int i=0; i<bulletList.Count; ++i )
				{
					if( bulletList[i] == null )
					{
						continue;
					}

					// Reads effectTargetList at the bullet's index, so this branch needs at least
					// as many target effects as bullets.
					if( effectTargetList[i] == null )
					{
						continue;
					}

					GameActionBullet _bulletInstance = (GameActionBullet) Instantiate( bulletList[i] );
					_bulletInstance.ProjectileType = nomalAction.ProjectTileType;
				
					for( int j=0; j<effectTargetList.Count; ++j )
					{
						if( _bulletInstance.Resource_GroupID == effectTargetList[j].Resource_GroupID )
						{
							GameActionEffectTarget _effectTargetInstance = (GameActionEffectTarget) Instantiate( effectTargetList[j] );
							// TARGET is the character's target at the moment the attack block is
							// built.
							_effectTargetInstance.TARGET = _baseObject.TARGET;
							_bulletInstance._GameActionSkillEffectTarget.Add( _effectTargetInstance );
						}
					}

					for( int j=0; j<soundDamageList.Count; ++j )
					{
						if( _bulletInstance.Resource_GroupID == soundDamageList[j].Resource_GroupID )
						{
							// 데미지 타격음.
							_bulletInstance._SoundListDamage.Add( (GameActionSound) Instantiate( soundDamageList[j] ) );
							int lastIndex = _bulletInstance._SoundListDamage.Count - 1;
							if( _bulletInstance._SoundListDamage[lastIndex] != null )
							{
								// A damage sound moved onto a bullet gets zero delay, so its
								// timing follows the bullet's hit rather than the sound's own
								// delay.
								_bulletInstance._SoundListDamage[lastIndex].delayTime = 0.0f;
							}
						}
					}

					// In this projectile branch, target effects and damage sounds are only reached
					// through a bullet with the same Resource_GroupID; ones matching no bullet are
					// not queued.
					processNomalListInstance.AddGameAction( _bulletInstance );
				}

				
				_processe.AddSequenceGameAction( processNomalListInstance );
			}
			else
			{
				// 현재 스킬
				_skillActionSkill = nomalAction;			
				// Without projectiles, every target effect and damage sound is queued directly on
				// the block, each keeping its own delay.
				ProcessBlockAttackNormal processNomalListInstance = ScriptableObject.CreateInstance< ProcessBlockAttackNormal >();
				
				// 넘겨주기 위한 인덱스 설정.
				processNomalListInstance.Init( _baseObject );
				
				
				processNomalListInstance.Type = OBJECT_STATE.Battle;
				processNomalListInstance.delayTime = _ani.GetNormalAttackTime();
				
				// 일반공격이 시작한 시점인지?
				processNomalListInstance.fFirst_NormalAttack_Time = Time.time +attackSLot.fFirst_NormalAttack_time;
				processNomalListInstance.fSecond_NormalAttack_Time = processNomalListInstance.fFirst_NormalAttack_Time + attackSLot.fSecond_NormalAttack_time;
				processNomalListInstance.fThird_NormalAttack_Time = processNomalListInstance.fSecond_NormalAttack_Time + attackSLot.fThird_NormalAttack_time;
				
				// 이펙트 리스트 만들기
				foreach( GameActionEffect eff in effectList )
				{
					processNomalListInstance.AddGameAction( (GameActionEffect) Instantiate(eff) );
				}
				
				// 타겟이펙트 리스트 만들기
				foreach( GameActionEffectTarget targ in effectTargetList )
				{
					GameActionEffectTarget _targetInstance =  (GameActionEffectTarget)Instantiate(targ);
					_targetInstance.TARGET = _baseObject.TARGET;
					processNomalListInstance.AddGameAction(_targetInstance);
				}
				
				// 사운드 리스트 만들기
				foreach( GameActionSound sound in soundList )
				{
					processNomalListInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
				}

				// 데미지 타격음.
				foreach( GameActionSound sound in soundDamageList )
				{
					processNomalListInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
				}
				
				
				_processe.AddSequenceGameAction( processNomalListInstance );
			}
		}

		public void StartSkill()
		{
			// Reads the slot for CURRENT_SKILL_SLOT, so the caller must set that property first. A
			// missing slot ends the call before any state changes.
			SkillSlot skillSLot = _skillSlot.GetSkillSlot(CURRENT_SKILL_SLOT);

			if( skillSLot == null )
			{
				return;
			}

			// The start time and trigger are written before the action check, so a slot without an
			// action is still marked started.
			skillSLot.fStartSkillTime = Time.time;	
			skillSLot.bStartTrigger = true;
			GameActionSkill skillAction = skillSLot._skillAction;
		
			if( skillSLot == null )
			{
				return;
			}

			if( skillAction == null )
			{
				return;
			}

			_weapon = null;
			if( skillSLot.weapon != null)
			{
				_weapon = (GameActionSwapWeapon)Instantiate(skillSLot.weapon);
			}

			if( skillSLot.preSkill != null)
			{
				_preAni = (GameActionAnimationPre)Instantiate(skillSLot.preSkill);
			}

			if( skillSLot.skill != null)
			{
				_SkillAni = (GameActionAnimation)Instantiate(skillSLot.skill);
			}

			_CameraMove = null;
			if( skillSLot.cameraPos != null)
			{
				_CameraMove = (GameActionCameraMoveSkill)Instantiate(skillSLot.cameraPos);
			}

			// From here on, GetRotateFix, GetColliderActive and GetActionType report this skill.
			_skillActionSkill = skillAction;

			List< GameActionEffect > 		effectList = skillAction.GetEffectList();
			List< GameActionEffectTarget > 	effectTargetList = skillAction.GetEffectTargetList();
			List< GameActionSound > 		soundList = skillAction.GetSoundList();
			List< GameActionSound > 		soundDamageList = skillAction.GetDamageSoundList();
			List< GameActionBullet > 		bulletList = skillAction.GetEffectBullet();


			// 프리 스킬이 포함되어 있다.
			if ( skillAction.ActionType == ACTION_TYPE.Rush || skillSLot.preSkill != null )
			{
				GameActionSkillPre skillAction_Pre = skillSLot._skillAction_pre;

				List< GameActionEffect > 		effectList_pre = skillAction_Pre.GetEffectList();
				List< GameActionSound > 		soundList_pre = skillAction_Pre.GetSoundList();



				ProcessBlock preSkillList = ScriptableObject.CreateInstance< ProcessBlock >();
				preSkillList.Type = OBJECT_STATE.SkillPre;



				// A new animation action made by CreateInstance, separate from the _preAni field
				// filled above. Its slot is set so it plays the right pre animation.
				GameActionAnimationPre _preAni = ScriptableObject.CreateInstance< GameActionAnimationPre >();

				// 넘겨주기 위한 인덱스 설정.
				_preAni.Init( _baseObject );
				_preAni.SetUseSkillSlotInfo(CURRENT_SKILL_SLOT);
				preSkillList.AddGameAction( (GameActionAnimationPre) _preAni );

				// 이펙트 리스트 만들기
				foreach( GameActionEffect eff in effectList_pre )
				{
					preSkillList.AddGameAction( (GameActionEffect) Instantiate(eff) );
				}

				// 사운드 리스트 만들기
				foreach( GameActionSound sound in soundList_pre )
				{
					preSkillList.AddGameAction( (GameActionSound) Instantiate(sound) );
				}

				_processe.AddSequenceGameAction( preSkillList );



			}

			// 프로젝트 타일이 있는 스킬이다.
			if( skillAction.ProjectTileType != PROJECTILE_TYPE.Max )
			{
				// Cleared so group IDs from an earlier skill cannot mark this skill's target
				// effects as bullet-borne.
				_bulletUserResourceID.Clear();

				ProcessBlockAttackSkill skillInstance = ScriptableObject.CreateInstance< ProcessBlockAttackSkill >();
				skillInstance.Type = OBJECT_STATE.SkillBattle;

				// 넘겨주기 위한 인덱스 설정.
				skillInstance.Init( _baseObject );
				skillInstance.SLOT = CURRENT_SKILL_SLOT;

				// The block's delay comes straight from the slot's time value.
				skillInstance.delayTime = (float)skillSLot.time;

				// _weapon and _CameraMove are null when this slot has none, and a null action
				// would keep the block from ending.
				if (_weapon != null)
					skillInstance.AddGameAction(_weapon);

				if (_CameraMove != null)
					skillInstance.AddGameAction(_CameraMove);

				// A roll is made only if some sound is a Speech voice; otherwise voiceProb stays 0
				// and the else branch drops Speech voices and keeps Shout. With a roll of 1..100,
				// values 50..100 (51 of 100) keep Speech and drop Shout.
				float voiceProb = 0;
				foreach( GameActionSound sound in soundList )
				{
					if( sound._voiceType == VOICE_TYPE.Speech )
					{
						voiceProb = UnityEngine.Random.Range (1, 101);
						break;
					}
				}
				foreach( GameActionSound sound in soundList )
				{
					// For a tower clone, only sounds whose voice type is Max are queued, so both
					// Speech and Shout voices are dropped.
					if( Is_CloneCharacter_In_Tower() == false )
					{
						if( voiceProb >= 50.0f )
						{
							if( sound._voiceType != VOICE_TYPE.Shout )
							{
								skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );	
							}
						}
						else
						{
							if( sound._voiceType != VOICE_TYPE.Speech )
							{
								skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
							}
						}
					}
					else
					{
						if( sound._voiceType == VOICE_TYPE.Max )
						{
							skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
						}
					}
				}

				// 이펙트 리스트 만들기
				foreach( GameActionEffect eff in effectList )
				{
					skillInstance.AddGameAction( (GameActionEffect) Instantiate(eff) );
				}

				// Bullet과 동일ID를 가진 effecttarget은 skip... bullet 의 hit 처리에 넣어줘야 한다..
				for( int i=0; i<bulletList.Count; ++i )
				{
					if( bulletList[i] == null )
					{
						continue;
					}
					
					// The bounds check lets bullets past the end of effectTargetList still be
					// built.
					if( i < effectTargetList.Count && effectTargetList[i] == null )
					{
						continue;
					}
					
					GameActionBullet _bulletInstance = (GameActionBullet) Instantiate( bulletList[i] );
					_bulletInstance.ProjectileType = skillAction.ProjectTileType;
					
					for( int j=0; j<effectTargetList.Count; ++j )
					{

						if( _bulletInstance.Resource_GroupID == effectTargetList[j].Resource_GroupID )
						{
							 GameActionEffectTarget _effectTargetInstance = (GameActionEffectTarget) Instantiate( effectTargetList[j] );
							_effectTargetInstance.TARGET = _baseObject.TARGET;
							// 이펙트 리스트 만들기
							_effectTargetInstance.slot = CURRENT_SKILL_SLOT;
							_bulletInstance._GameActionSkillEffectTarget.Add( _effectTargetInstance );
						}
					}
					for( int j=0; j<soundDamageList.Count; ++j )
					{
						if( _bulletInstance.Resource_GroupID == soundDamageList[j].Resource_GroupID )
						{
							// 데미지 타격음.
							GameActionSound soundInstance = (GameActionSound) Instantiate( soundDamageList[j] );

							if(soundInstance != null)
							{
								soundInstance.delayTime = 0.0f;
								_bulletInstance._SoundListDamage.Add( soundInstance );
							}
						}
					}

					// Every built bullet's group ID is recorded for the pass below, even when no
					// target effect matched it.
					_bulletUserResourceID.Add(_bulletInstance.Resource_GroupID);

					skillInstance.AddGameAction( _bulletInstance );
				}

				// Bullet을 사용하지 않는 effecttarget의 경우 그냥 실행 시킨다.
				foreach( GameActionEffectTarget _pargetInstanceN in effectTargetList )
				{
					// Example: with bullets of group 7 and target effects of groups 7 and 9, the
					// group 7 effect rides on the bullet and the group 9 effect is queued here on
					// its own.
					bool bFlag = false;
					foreach (int basedata in _bulletUserResourceID) {
						if( _pargetInstanceN.Resource_GroupID == basedata)
						{
							bFlag = true;
						}
					}

					if(!bFlag)
					{
						// TARGET and slot are written on the list entry before cloning, so the
						// clone carries them.
						_pargetInstanceN.TARGET = _baseObject.TARGET;
						// 이펙트 리스트 만들기
						_pargetInstanceN.slot = CURRENT_SKILL_SLOT;
						skillInstance.AddGameAction( (GameActionEffectTarget)Instantiate(_pargetInstanceN) );
					}
					
				}



				_processe.AddSequenceGameAction( skillInstance );
			}
			else
			{
				// Without projectiles, the block holds weapon, camera, effects, every target
				// effect, filtered voice sounds and then damage sounds, all added directly in that
				// order.
				ProcessBlockAttackSkill skillInstance = ScriptableObject.CreateInstance< ProcessBlockAttackSkill >();
				skillInstance.Type = OBJECT_STATE.SkillBattle;

				// 넘겨주기 위한 인덱스 설정.
				skillInstance.Init( _baseObject );

				skillInstance.delayTime = (float)skillSLot.time;

				skillInstance.SLOT = CURRENT_SKILL_SLOT;


				if (_weapon != null)
					skillInstance.AddGameAction(_weapon);
				if (_CameraMove != null)
					skillInstance.AddGameAction(_CameraMove);
				
				// 이펙트 리스트 만들기
				foreach( GameActionEffect eff in effectList )
				{
					skillInstance.AddGameAction( (GameActionEffect) Instantiate(eff) );
				}
				
				// 타겟이펙트 리스트 만들기
				foreach( GameActionEffectTarget targ in effectTargetList )
				{
					GameActionEffectTarget _targetInstance =  (GameActionEffectTarget)Instantiate(targ);
					_targetInstance.TARGET = _baseObject.TARGET;
					// 이펙트 리스트 만들기
					_targetInstance.slot = CURRENT_SKILL_SLOT;
					skillInstance.AddGameAction(_targetInstance);
				}
				
				// Same voice roll as the projectile branch: 50..100 keeps Speech voices and drops
				// Shout, otherwise Speech is dropped.
				float voiceProb = 0;
				foreach( GameActionSound sound in soundList )
				{
					if( sound._voiceType == VOICE_TYPE.Speech )
					{
						voiceProb = UnityEngine.Random.Range (1, 101);
						break;
					}
				}
				foreach( GameActionSound sound in soundList )
				{
					if( Is_CloneCharacter_In_Tower() == false )
					{
						if( voiceProb >= 50.0f )
						{
							if( sound._voiceType != VOICE_TYPE.Shout )
							{
								skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );	
							}
						}
						else
						{
							if( sound._voiceType != VOICE_TYPE.Speech )
							{
								skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
							}
						}
					}
					else
					{
						if( sound._voiceType == VOICE_TYPE.Max )
						{
							skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
						}
					}
				}
				
				// 데미지 타격음.
				foreach( GameActionSound sound in soundDamageList )
				{
					skillInstance.AddGameAction( (GameActionSound) Instantiate(sound) );
				}
				
				
				_processe.AddSequenceGameAction( skillInstance );
			}
		}


		public void StartSkillPreAnimation( bool input = true )
		{
			// Maps the current slot to its pre animation and passes the flag to SetAnim. Unlike
			// StartSkillAnimation, it leaves CURRENT_PROCESS unchanged.
			ANIMATION ani = GameUtil.SlotToAnimation_Pre(CURRENT_SKILL_SLOT);
			_ani.SetAnim(ani, input );
		}

		public void StartSkillAnimation( bool input = true )
		{
			// The main animation is the only place in this class that sets the MAIN process.
			CURRENT_PROCESS = SKILL_PROCESS.MAIN;
			ANIMATION ani = GameUtil.SlotToAnimation_Skill(CURRENT_SKILL_SLOT);
			_ani.SetAnim(ani, input );
		}

		// 스킬 공격중인가?
		public bool IsSkillAttack()
		{
			// A normal attack never counts as a skill attack. For other slots the answer is the
			// animator bool of that slot's skill animation.
			if( CURRENT_SKILL_SLOT == SKILL_SLOT.NORMAL_ATTACK )
			{
				return false;
			}
			ANIMATION ani = GameUtil.SlotToAnimation_Skill(CURRENT_SKILL_SLOT);
			return _ani.GetAnimBool(ani);
		}

		// 가장 긴 스킬의 전문 공격 범위를 구한다.
		// 일반공격, 스킬 공격.
		public float GetSkillMaxRange()
		{
			SkillSlot skillSLot = _skillSlot.GetSkillSlot(CURRENT_SKILL_SLOT);
			 
			 if( skillSLot != null )
			 {
				return skillSLot.MaxRange;
			 }
			 
			 // This 2.0 default is below the 3.0 threshold in _GetNearestMaxRangeAttackerObject,
			 // so a missing slot makes that search use the normal attack range.
			 return 2.0f;
		}
		
		// 가장 긴 노말어택의 전문 공격 범위를 구한다.
		public float GetNormalAttackMaxRange()
		{
			// Uses the last normalAttackIndex, so the answer follows the most recent normal
			// attack; 3.0 is returned only when that entry is null.
			NormalAttackSlot attackSLot = _skillSlot._normalAttackSlot[normalAttackIndex];
			
			if( attackSLot != null )
			{
				return attackSLot.MaxRange;
			}
			
			return 3.0f;
		}
		
		// 스킬 스킬의 전문 공격 범위를 구한다.
		public float GetSkillSkillRunRange()
		{
			// Constant; it does not depend on the current skill.
			return 2.0f;
		}

		// 패시브 스킬 세팅
		public void SetPassiveSkill( PASSIVE_SKILL_SLOT slot )
		{
			if( MonoSingleton<TableManager, DontDestroyable>.inst.SKILL_INFO == null )
			{
				return;
			}

			// The base index and the reinforce index together select the SkillInfoData row.
			// Nothing happens if either table or the row is missing.
			int index = _skillSlot.GetPassiveSkillIndex( slot );

			int indexRe = _skillSlot.GetPassiveSkillIndexReinforce( slot );
			
			SkillInfoData sk = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(index, indexRe);

			if( sk == null )
			{
				return;
			}

			// Each of the three spell and value pairs goes through the overload below and may add
			// its own passive action.
			SetPassiveSkill( sk.Passive01_Spell_Index, sk.Passive01_Value );
			SetPassiveSkill( sk.Passive02_Spell_Index, sk.Passive02_Value );
			SetPassiveSkill( sk.Passive03_Spell_Index, sk.Passive03_Value );

			
		}

		// index =액트의 인덱스
		// value = 변수
		public void SetPassiveSkill( int Spellindex, int value )
		{
			if( MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO == null )
			{
				return;
			}

			// Turns one spell table row into a buff action from SpellFactory. String columns are
			// converted to enums with StringToEnum, and the caller's value is stored as Act_Value.
			// It does nothing when the table, the row or the factory action is missing.
			SpellInfoData sinfo = MonoSingleton<TableManager, DontDestroyable>.inst.SPELL_INFO.GetSpellInfoData(Spellindex);

			if( sinfo == null )
			{
				return;
			}

			SPELL_TYPE_INDEX spellIndex = SpellFactory.GetIntToSpellType( sinfo.Spell_Index );
			
			GameActionBuffBase act = SpellFactory.GetSpellAction( spellIndex );

			if( act != null)
			{
				act.ResourcePosition_StartFX = GameUtil.StringToEnum<RESOURCE_POSITION>( sinfo.Create_FX_Resource_Position );	
				act.StartFX = sinfo.Create_FX;
				
				act.ResourcePosition_KeepFX	 = GameUtil.StringToEnum<RESOURCE_POSITION>( sinfo.Keep_FX_Resource_Position );	
				act.KeepFX	 = sinfo.Keep_FX;
				
				act.ResourcePosition_EndFX	 = GameUtil.StringToEnum<RESOURCE_POSITION>( sinfo.Apply_FX_Resource_Position );
				act.EndFX	 = sinfo.Apply_FX;

				act.SPELL_INDEX_TYPE = spellIndex;
				act.SPELL_INDEX = sinfo.Spell_Index;
				
				// Every passive action built here gets the same fixed 0.5 delay.
				act.delayTime = 0.5f;

				act._spellDamageType = GameUtil.StringToEnum<SPELL_DAMAGE_TYPE>(sinfo.Damage_Type);
				
				act._spellCalculateType = GameUtil.StringToEnum<SPELL_CALCULATE_TYPE>(sinfo.Calculate_Type);

				act.ReAction = GameUtil.StringToEnum<REACTION_TYPE>(sinfo.Reaction_Ani);

				act.weaponGroup = GameUtil.StringToEnum<eWeaponGroup>(sinfo.WeaponGroup);
				
				act.Spell_Value = sinfo.Value;
				
				act.Act_Value = value;
				
				act.SpellEffectType = GameUtil.StringToEnum<SPELL_EFFECT_TYPE>(sinfo.Effect_Type);
				
				// Checked only after the action is filled, so with no BaseObject the built action
				// is dropped.
				if(_baseObject == null)
				{
					return;
				}
				
				// The character is passed as both arguments, so the passive applies to itself
				// before it is queued.
				act.Init(_baseObject, _baseObject );
				
				_processe.AddPassiveGameAction(act);
			}
		}
		public void SetPassiveSkillForItem()
		{
			// 플레이어가 착용했던 장비가 적용되어 있다.
			Dictionary<eItemSlotType, cItemData> slotitemData = MonoSingleton<DataManager, DontDestroyable>.inst.CurItemSlotData;

			cItemData equip = null;
			// 무기 부터한다.
			for(int i=0; i<13; ++i)
			{
				equip = slotitemData[(eItemSlotType)i];
				if( equip == null )
				{
					continue;
				}
				
				sItemSubOption[] subData = equip.SubOptionData;
				for(int j=0; j<subData.Length; ++j)
				{
					if( subData[j].Type == eItemSubOptionType.ItemEffect)
					{
						// An ItemEffect sub-option with index -1 is skipped; any other index is
						// looked up in ITEM_EFFECT_OPTION_INFO and applied when a row exists.
						if(subData[j].ItemEffectIndex != -1)
						{
							ItemEffectOptionInfoData sytemeffDic = MonoSingleton<TableManager, DontDestroyable>.inst.ITEM_EFFECT_OPTION_INFO.GetData( subData[j].ItemEffectIndex);
							// dic에서 아이템 이펙트 인덱스로 찾는다.
							if( sytemeffDic != null )
							{
								SetPassiveSkill( sytemeffDic.Spell_Index, sytemeffDic.Value );
							}
						}
						
					}
				}
			}
		}

		public bool Is_Exist_AttackableObj()
		{
			// Returns true at the first entry whose BaseObject has HP above 0. Unlike the add
			// filter, it does not check whether the entry is active or has its Death flag set.
			if( _attackableObject == null )
				return false;

			if( _attackableObject.Count <= 0 )
				return false;

			for( int i=0; i<_attackableObject.Count; ++i )
			{
				if( _attackableObject[i] != null )
				{
					BaseObject bChk = _attackableObject[i].GetComponent<BaseObject>();
					if( bChk != null && bChk.aspBase.HP > 0 )
					{
						return true;
					}
				}

			}

			return false;
		}

		public void Set_BossGameObj(GameObject BossObj)
		{
			bossGameObj = BossObj;
		}
		
		public GameObject Get_BossGameObj()
		{
			return bossGameObj;
		}

		public void Reset_AttackableObject()
		{
			// Same effect as RemoveAllAttackableMonster, but guarded against a null list.
			if( _attackableObject != null )
			{
				_attackableObject.Clear();
			}
		}


		public bool Is_CloneCharacter_In_Tower()
		{
			// True only when this character is OTHER_PVP and the stage type is ExamTower or
			// OrdealTower. A hero returns false at once, and so does an OTHER_COOP character or a
			// missing stage.
			if(_baseObject.OBJECTKIND == OBJECT_KIND.HERO)
			{
				return false;
			}
			
			StageController stageController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( stageController == null )
			{
				return false;
			}
			
			if( stageController.STAGE_INFO_DATA == null )
			{
				return false;
			}
			
			if( (stageController.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.ExamTower || 
				stageController.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.OrdealTower ) )
			{
				if(_baseObject.OBJECTKIND == OBJECT_KIND.OTHER_PVP)
				{
					return true;
				}
			}

			return false;
		}
	}

}
