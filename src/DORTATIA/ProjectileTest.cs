/*
 * Moves a projectile each physics step once BFire is set, either straight ahead or steering toward
 * TTarget, and applies hit effects when its trigger touches a new target. ProjectileTriggerTest
 * calls ReStart, assigns speeds, target and effect lists, then later sets BFire and schedules
 * ResetProjDelay. ReStart arms bSetFromProjectileTrigger and empties the per-launch hit record;
 * OnDisable disarms it. resetProj ends a flight and deactivates the object, and OnEnable restores
 * the local pose captured in Awake.
 */
using UnityEngine;
using System.Collections;

namespace DORTATIA {
	public class ProjectileTest : MonoBehaviour {
		#region test trigger
		public bool BFire;
		public Transform TTarget;
		public float FLifeTime;
		public float FSpeed;
		public float FAcceleration;
		public float FRotSpeed;
		public float FRotAcceleration;
		public PROJECTILE_TYPE EProjType;
		public int IDamageVal;	
		/// <summary>
		/// Local pose captured in Awake and restored in OnEnable, so each reactivation starts the
		/// flight from the same spot under the parent.
		/// </summary>
		private Vector3 vPosInit = new Vector3();
		private Quaternion qRotInit = new Quaternion();
		private Vector3 vPosDest = new Vector3();
		private float fInitTotalTime;
		private Vector3 vInitTargetPos;		
		/// <summary>
		/// Speed snapshots taken in Start and ReStart; FixedUpdate keeps adding acceleration to
		/// FSpeed and FRotSpeed, and resetProj copies these back.
		/// </summary>
		private float fSpeedInit;
		private float fRotSpeedInit;
		private ParticleSystem[] aParticle;
		private GameObject _AttackerObject;

		private System.Collections.Generic.List<GameActionEffectTarget> _effectBullet = new System.Collections.Generic.List<GameActionEffectTarget>();		
		private System.Collections.Generic.List<GameActionEffectTargetMonster> _effectBulletMonster = new System.Collections.Generic.List<GameActionEffectTargetMonster>();
		private GameActionSound _effectSoundDamage;
		/// <summary>
		/// Hash of the string "AttackRange", set in Start; OnTriggerEnter ignores any collider
		/// whose object name hashes to it.
		/// </summary>
		private int AttackRangeKEY {get; set;}

		/// <summary>
		/// Hit gate: set by Reset_EffectTargetInfo, cleared by OnDisable; while false,
		/// OnTriggerEnter applies nothing.
		/// </summary>
		private bool bSetFromProjectileTrigger;
		#endregion

		#region native
		private void Awake() 
		{
			vPosInit = transform.localPosition;
			qRotInit = transform.localRotation;
		}

		private void Start() 
		{
			if (null != TTarget) 
			{
				vInitTargetPos = TTarget.position;
			}

			fSpeedInit = FSpeed;
			fRotSpeedInit = FRotSpeed;
			StopAllCoroutines();

			AttackRangeKEY = "AttackRange".GetHashCode();
		}
		#endregion
		
		public void ReStart() 
		{
			fSpeedInit = FSpeed;
			fRotSpeedInit = FRotSpeed;
			BFire = false;
			Reset_EffectTargetInfo ();			
			StopAllCoroutines();
		}
		
		#region GameAction ProcessAction
		/// <summary>
		/// Destroys every effect held in both lists; the lists are the instances passed to the
		/// setters, so the caller's lists are emptied here too.
		/// </summary>
		private void OnDestroy()
		{			
			for (int i = 0; i < _effectBullet.Count; ++i) 
			{
				Destroy(_effectBullet[i]);
			}

			for (int i = 0; i < _effectBulletMonster.Count; ++i) 
			{
				Destroy(_effectBulletMonster[i]);
			}
		
			_effectBullet.Clear ();
			_effectBulletMonster.Clear ();
		}

		private void OnEnable()
		{
			transform.localPosition = vPosInit;
			transform.localRotation = qRotInit;
		}

		private void OnDisable()
		{
			bSetFromProjectileTrigger = false;
		}

		public void SetAttacterObject (GameObject attacker)
		{
			_AttackerObject = attacker;
		}

		/// <summary>
		/// Keeps the caller's list instance rather than a copy, and points each effect's
		/// _TargetTypeEffectPosionObject at this projectile.
		/// </summary>
		public void SetGameActionEffectTargetList(System.Collections.Generic.List<GameActionEffectTarget> effectTarget)
		{
			_effectBullet = effectTarget;

			foreach (GameActionEffectTarget effect in _effectBullet) 
			{
				effect._TargetTypeEffectPosionObject = this.gameObject;
			}			
		}

		public void SetGameActionEffectMonsterTargetList(System.Collections.Generic.List<GameActionEffectTargetMonster> effectTarget)
		{
			_effectBulletMonster = effectTarget;

			foreach (GameActionEffectTargetMonster effect in _effectBulletMonster) 
			{
				effect._TargetTypeEffectPosionObject = this.gameObject;
			}
		}

		public void SetGameActionEffectSoundList(GameActionSound effectTarget)
		{
			_effectSoundDamage = effectTarget;
		}

		/// <summary>
		/// Runs every non-null effect of both kinds without changing their TARGET, then plays the
		/// damage sound on the GameObjectManager singleton, so this object's StopAllCoroutines and
		/// deactivation in resetProj do not stop it.
		/// </summary>
		private void ProcessGameActionOnTarget()
		{			
			for (int i = 0; i < _effectBullet.Count; ++i) 
			{
				if(_effectBullet[i] != null)
					_effectBullet[i].Excute(_AttackerObject);
			}

			for (int i = 0; i < _effectBulletMonster.Count; ++i) 
			{
				if(_effectBulletMonster[i] != null)
					_effectBulletMonster[i].Excute(_AttackerObject);
			}

			if (_effectSoundDamage != null) 
			{
				GameObjectManager pManager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
				if(pManager != null)
					pManager.StartCoroutine(_effectSoundDamage.ExcuteEffect(_AttackerObject));
			}
		}

		private void ProcessGameActionOnTarget(GameActionEffectTarget _effectBullet, GameActionEffectTargetMonster _effectBulletMonster)
		{
			if(_effectBullet != null)
				_effectBullet.Excute(_AttackerObject);
			
			if(_effectBulletMonster != null)
				_effectBulletMonster.Excute(_AttackerObject);
		}

		private void ProcessGameActionOnSound()
		{
			if (_effectSoundDamage != null) 
			{
				GameObjectManager pManager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
				if(pManager != null)
					pManager.StartCoroutine(_effectSoundDamage.ExcuteEffect(_AttackerObject));
			}
		}
		#endregion
		

		/// <summary>
		/// Lifetime timer: waits fDelay seconds, then ends the flight; it runs on whichever
		/// component starts it, and the launcher starts it on itself.
		/// </summary>
		public IEnumerator ResetProjDelay(float fDelay) 
		{
			yield return new WaitForSeconds(fDelay);
			resetProj();
		}
		private void resetProj() 
		{
			// Particles are stopped and cleared so no trail shows when the pooled object is next
			// enabled; BFire false halts FixedUpdate movement before deactivation.
			aParticle = transform.GetComponentsInChildren<ParticleSystem>();
			FSpeed = fSpeedInit;
			FRotSpeed = fRotSpeedInit;
			for (int i = 0; i < aParticle.Length; ++i) 
			{
				aParticle[i].Stop();
				aParticle[i].Clear();
			}
			BFire = false;
			StopAllCoroutines();
			gameObject.SetActive(false);
		}

		public void Reset_EffectTargetInfo()
		{
			effectTargetKeyList.Clear ();

			bSetFromProjectileTrigger = true;
		}



		


		/// <summary>
		/// Returns the FX_DMG child of the target of the first Player-tagged BaseObject that has a
		/// TARGET, or null when none qualifies.
		/// </summary>
		private Transform resetTarget() 
		{
			GameObject[] tars = GameObject.FindGameObjectsWithTag("Player");
			for (int i = 0; i < tars.Length; ++i) 
			{
				if (tars[i].GetComponent<BaseObject>() != null) 
				{
					if (null != tars[i].GetComponent<BaseObject>().TARGET) 
					{
						return tars[i].GetComponent<BaseObject>().TARGET_TRANS.FindChild("FX_DMG").transform;
					} 
				}
			}
			return null;
		}

		/// <summary>
		/// OBJECTKEY.KEY of every object already hit this launch, each mapped to itself and used
		/// only as a set, so no object takes effects twice before the next ReStart.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, int> effectTargetKeyList = new System.Collections.Generic.Dictionary<int, int>();
		/// <summary>
		/// Skips the attacker, colliders named AttackRange, and all hits while the gate is closed.
		/// A non-empty _effectBullet list selects the first branch, which accepts monster-tagged or
		/// character-layer colliders; only when it is empty do monster effects apply, and only to
		/// the character layer.
		/// </summary>
		private void OnTriggerEnter(Collider cHittedCol) 
		{
			if (_AttackerObject == cHittedCol.transform.gameObject)
				return;
			
			if (cHittedCol.transform.gameObject == null)
				return;

			if (cHittedCol.transform.gameObject.name.GetHashCode () == AttackRangeKEY)
				return;

			if (bSetFromProjectileTrigger == false)
				return;
			
			if (_effectBullet.Count > 0) 
			{
				if (cHittedCol.gameObject.CompareTag (GameBaseDefine.GetMonsterString ()) || cHittedCol.gameObject.layer == GameBaseDefine.GetCharacterLayerIndex ()) 
				{					
					switch (EProjType) 
					{
					// Reach: the first new BaseObject runs every effect once through the
					// parameterless overload, then the projectile ends.
					case PROJECTILE_TYPE.RoamingBulletReach:
					{
						BaseObject hittObject = cHittedCol.gameObject.GetComponent<BaseObject>();
						if(hittObject == null)
							return;

						if(effectTargetKeyList.ContainsKey(hittObject.OBJECTKEY.KEY))
							return;

						effectTargetKeyList.Add(hittObject.OBJECTKEY.KEY, hittObject.OBJECTKEY.KEY);

						ProcessGameActionOnTarget();


						resetProj();
					}
						break;
					// Each effect is aimed at the hit object, run, and pointed back at TTarget's
					// object when there is one; the projectile keeps flying, so several distinct
					// objects can each be hit once, with one sound per hit.
					case PROJECTILE_TYPE.Normal:
					case PROJECTILE_TYPE.DirectionBulletPiercing:
					{
						BaseObject hittObject2 = cHittedCol.gameObject.GetComponent<BaseObject>();
						if(hittObject2 == null)
							return;

						if(effectTargetKeyList.ContainsKey(hittObject2.OBJECTKEY.KEY))
							return;

						for (int i = 0; i < _effectBullet.Count; ++i) 
						{
							_effectBullet[i].TARGET = cHittedCol.transform.gameObject;
							ProcessGameActionOnTarget(_effectBullet[i], null);
							if(TTarget != null)
								_effectBullet[i].TARGET = TTarget.gameObject;
						}		

						effectTargetKeyList.Add(hittObject2.OBJECTKEY.KEY, hittObject2.OBJECTKEY.KEY);
						ProcessGameActionOnSound();
					}
						break;

					case PROJECTILE_TYPE.RoamingBulletPiercing:
					{
						BaseObject hittObject3 = cHittedCol.gameObject.GetComponent<BaseObject>();
						if(hittObject3 == null)
							return;
						
						if(effectTargetKeyList.ContainsKey(hittObject3.OBJECTKEY.KEY))
							return;

						for (int i = 0; i < _effectBullet.Count; ++i) 
						{
							_effectBullet[i].TARGET = cHittedCol.transform.gameObject;
							ProcessGameActionOnTarget(_effectBullet[i], null);
							if(TTarget != null)
								_effectBullet[i].TARGET = TTarget.gameObject;
						}	

						effectTargetKeyList.Add(hittObject3.OBJECTKEY.KEY, hittObject3.OBJECTKEY.KEY);

						ProcessGameActionOnSound();

						// A roaming piercer passes through other objects and ends only when the
						// hit is the object its target point (FX_DMG) belongs to.
						if (TTarget != null && TTarget.parent == cHittedCol.transform) 
						{
							resetProj();
						}
					}
						break;
					}
				}
			}
			else
			{
				// Same three behaviours as the branch above, using only the monster effects.
				if (_effectBulletMonster.Count > 0) 
				{
					if (cHittedCol.gameObject.layer == GameBaseDefine.GetCharacterLayerIndex ()) 
					{
						switch (EProjType) 
						{
						case PROJECTILE_TYPE.RoamingBulletReach:
						{
							BaseObject hittObject = cHittedCol.gameObject.GetComponent<BaseObject>();
							if(hittObject == null)
								return;
							
							if(effectTargetKeyList.ContainsKey(hittObject.OBJECTKEY.KEY))
								return;
							
							effectTargetKeyList.Add(hittObject.OBJECTKEY.KEY, hittObject.OBJECTKEY.KEY);
							
							ProcessGameActionOnTarget();
							
							resetProj();
						}
							break;
						case PROJECTILE_TYPE.Normal:
						case PROJECTILE_TYPE.DirectionBulletPiercing:
						{
							BaseObject hittObject2 = cHittedCol.gameObject.GetComponent<BaseObject>();
							if(hittObject2 == null)
								return;
							
							if(effectTargetKeyList.ContainsKey(hittObject2.OBJECTKEY.KEY))
								return;

							for(int i = 0; i < _effectBulletMonster.Count; ++i)
							{
								_effectBulletMonster[i].TARGET = cHittedCol.transform.gameObject;
								ProcessGameActionOnTarget(null, _effectBulletMonster[i]);
								if(TTarget != null)
									_effectBulletMonster[i].TARGET = TTarget.gameObject;					
							}

							effectTargetKeyList.Add(hittObject2.OBJECTKEY.KEY, hittObject2.OBJECTKEY.KEY);
							ProcessGameActionOnSound();
						}
							break;
							
						case PROJECTILE_TYPE.RoamingBulletPiercing:
						{
							BaseObject hittObject3 = cHittedCol.gameObject.GetComponent<BaseObject>();
							if(hittObject3 == null)
								return;
							
							if(effectTargetKeyList.ContainsKey(hittObject3.OBJECTKEY.KEY))
								return;

							for(int i = 0; i < _effectBulletMonster.Count; ++i)
							{
								_effectBulletMonster[i].TARGET = cHittedCol.transform.gameObject;
								ProcessGameActionOnTarget(null, _effectBulletMonster[i]);
								if(TTarget != null)
									_effectBulletMonster[i].TARGET = TTarget.gameObject;					
							}

							effectTargetKeyList.Add(hittObject3.OBJECTKEY.KEY, hittObject3.OBJECTKEY.KEY);
				
							ProcessGameActionOnSound();

							if (TTarget != null && TTarget.parent == cHittedCol.transform) 
							{
								resetProj();
							}
						}
							break;
						}
					}
				}
			}

			
		}
		/// <summary>
		/// FSpeed is a distance per physics step, not scaled by time, and grows by FAcceleration
		/// each step: FSpeed 0.2 with FAcceleration 0.01 moves 0.21, then 0.22 units. Without a
		/// target it retries resetTarget every step and flies straight only while none is found;
		/// the step that finds one does not move.
		/// </summary>
		private void FixedUpdate() 
		{			
			if (BFire == true) 
			{
				if (null == TTarget) 
				{
					TTarget = resetTarget();
					if (null == TTarget)
					{
						FSpeed += FAcceleration;
						transform.position += transform.forward * FSpeed;	
					}	
				}
				else
				{
					if(EProjType == PROJECTILE_TYPE.DirectionBulletPiercing
					   || EProjType == PROJECTILE_TYPE.Normal)
					{
						FSpeed += FAcceleration;
						transform.position += transform.forward * FSpeed;
					}
					else 
					{
						// Roaming types steer: Slerp covers the fraction fixedDeltaTime ×
						// FRotSpeed of the remaining angle, clamped to 1, so 0.02 × 5 turns 10%
						// per step, and the rising FRotSpeed tightens the turn over time.
						FSpeed += FAcceleration;
						FRotSpeed += FRotAcceleration;			
						vPosDest = TTarget.position;
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(TTarget.position - transform.position), Time.fixedDeltaTime * FRotSpeed);
						transform.position += transform.forward * FSpeed;
					}
				}
			}
		}
	}
}
