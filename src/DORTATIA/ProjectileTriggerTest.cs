/*
 * Launches a group of pooled projectiles for one skill action. SetGameActionBullet copies the
 * bullet's target effects, monster effects and damage sounds into this component's lists and calls
 * StartProjectile, which picks the target's FX_DMG point from the attacker, re-totals the damage
 * weights and configures every ProjectileTest child. Each projectile then gets its own timers for
 * appearing, firing and resetting. Start hides all projectiles and records their local poses
 * first.
 */
using UnityEngine;
using System.Collections;

namespace DORTATIA {
	/// <summary>
	/// Settings for one projectile of the volley; IDamageRate is its weight in the damage split.
	/// </summary>
	[System.Serializable] public class CProjTrigger 
	{
		public GameObject GInstProj;
		public float FDelayReady;
		public float FDelayFire;
		public Vector3 VInitLocalPos;
		public Quaternion QInitLocalRot;
		public int IDamageRate = 1;
	}

	public class ProjectileTriggerTest : MonoBehaviour 
	{
		[SerializeField] private bool bStart;
		[SerializeField] private Transform tTarget;
		[SerializeField] private float fLifeTime;
		[SerializeField] private float fSpeed;
		[SerializeField] private float fAcceleration;
		[SerializeField] private float fRotSpeed;
		[SerializeField] private float fRotAcceleration;
		[SerializeField] private PROJECTILE_TYPE eProjType;
		[SerializeField] private CProjTrigger[] aTriggerSet;
		[SerializeField] private GameObject _AttackerObject;
		private ProjectileTest cProjComp;

		private GameActionBullet _SkillActionBullet;
		private System.Collections.Generic.List<GameActionEffectTarget> _gameActionEffectTargetList;
		private System.Collections.Generic.List<GameActionEffectTargetMonster> _gameActionEffectTargetListMonster;

		public System.Collections.Generic.List<GameActionSound> _SoundListDamage;

		private void Awake()
		{
			_gameActionEffectTargetList = new System.Collections.Generic.List<GameActionEffectTarget> ();
			_gameActionEffectTargetListMonster = new System.Collections.Generic.List<GameActionEffectTargetMonster> ();
		}

		private void Start() 
		{
			for (int i = 0; i < aTriggerSet.Length; ++i) 
			{
				aTriggerSet[i].GInstProj.SetActive(false);
				aTriggerSet[i].VInitLocalPos = aTriggerSet[i].GInstProj.transform.localPosition;
				aTriggerSet[i].QInitLocalRot = aTriggerSet[i].GInstProj.transform.localRotation;
				ITotalDamageRate += aTriggerSet[i].IDamageRate;
			}
		}



		private void StartProjectile() 
		{
			bStart = true;

			if (_AttackerObject != null)
			{
				CharacterObject chact = _AttackerObject.GetComponent<CharacterObject>();
				if(chact != null)
				{
					if(chact.TARGET_TRANS != null)
					{
						// Character attackers take the FX_DMG child of TARGET_TRANS; otherwise a
						// MonsterObject's TARGET is used. If neither yields one, tTarget keeps its
						// previous value.
						tTarget = chact.TARGET_TRANS.FindChild("FX_DMG");
					}
				}
				else
				{
					MonsterObject mobAct = _AttackerObject.GetComponent<MonsterObject>();
					if(mobAct != null)
					{
						if(mobAct.TARGET != null)
						{
							tTarget = mobAct.TARGET.transform.FindChild("FX_DMG");
						}
					}
				}
			}

			ITotalDamageRate = 0;
			for (int i = 0; i < aTriggerSet.Length; ++i) 
			{
				aTriggerSet[i].GInstProj.SetActive(false);				
				// The total is recomputed from zero for each launch, so
				// ITotalDamageRate always equals the sum of the current rates.
				ITotalDamageRate += aTriggerSet[i].IDamageRate;
			}
			Set_ProjectTileTriggerTest ();
		}

		private void OnDestroy()
		{
			_gameActionEffectTargetList.Clear();
			_gameActionEffectTargetListMonster.Clear();

			Destroy (_SkillActionBullet);
		}

		public void SetAttackerObject(GameObject inputAttacker)
		{
			_AttackerObject = inputAttacker;			
		}

		public Transform GetTarget() 
		{
			return tTarget;
		}

		public void SetTarget(Transform tMonTarget)
		{
			tTarget = tMonTarget;
		}

		[SerializeField] private int iDamageVal = 100;
		public void SetDamageVal(int iDamage)
		{
			iDamageVal = iDamage;
		}
		/// <summary>
		/// Sum of all IDamageRate weights, the divisor of each projectile's damage share.
		/// </summary>
		private int ITotalDamageRate = 1;

		public GameActionBullet GetGameActionBullet()
		{
			return _SkillActionBullet;
		}

		/// <summary>
		/// A null action is stored and returns without clearing the lists or launching. Otherwise
		/// each list is emptied before copying, so repeated calls don't accumulate entries, and the
		/// launch starts at once.
		/// </summary>
		public void SetGameActionBullet(GameActionBullet inputAction)
		{
			_SkillActionBullet = inputAction;
			
			if (_SkillActionBullet == null)
			return;
			
			_gameActionEffectTargetList.Clear ();
			_gameActionEffectTargetListMonster.Clear ();
			_SoundListDamage.Clear ();
			
			for(int i = 0 ; i < _SkillActionBullet._GameActionSkillEffectTarget.Count; ++i)
			{
				_gameActionEffectTargetList.Add(_SkillActionBullet._GameActionSkillEffectTarget[i]);
			}
			
			for(int i = 0; i < _SkillActionBullet._GameActionSkillEffectTargetMonster.Count; ++i)
			{
				_gameActionEffectTargetListMonster.Add(_SkillActionBullet._GameActionSkillEffectTargetMonster[i]);
			}
			
			for(int i = 0; i < _SkillActionBullet._SoundListDamage.Count; ++i)
			{
				_SoundListDamage.Add(_SkillActionBullet._SoundListDamage[i]);
			}
			
			StartProjectile ();
		}

		public void SetProjectileType(PROJECTILE_TYPE type)
		{
			eProjType = type;
		}

		private IEnumerator projReady(GameObject gInst, float fDelay) 
		{
			yield return new WaitForSeconds(fDelay);
			gInst.SetActive(true);			
		}

		private IEnumerator projFire(ProjectileTest compPT, float fDelay) 
		{
			yield return new WaitForSeconds(fDelay);
			compPT.BFire = true;
		}

		private void Set_ProjectTileTriggerTest()
		{
			GameActionEffectTarget HitCollision = null;
			GameActionEffectTargetMonster HitCollisionMob = null;
			GameActionSound Audio_HitCollision = null;

			// Audio_HitCollision carries over between iterations: projectile i gets sound i when
			// present and non-null, else the last one found; sounds [A, null] with three
			// projectiles give A to all three.
			for (int i = 0; i < aTriggerSet.Length; ++i)
			{
				if(_SoundListDamage.Count > i)
				{
					if(_SoundListDamage[i] != null)
						Audio_HitCollision = _SoundListDamage[i];
				}

				cProjComp = aTriggerSet[i].GInstProj.GetComponent<ProjectileTest>();
				if (cProjComp == null) 
				{
					continue;
				}
				cProjComp.ReStart();
				cProjComp.TTarget = tTarget;
				cProjComp.FLifeTime = fLifeTime;
				cProjComp.FSpeed = fSpeed;
				cProjComp.FAcceleration = fAcceleration;
				cProjComp.FRotSpeed = fRotSpeed;
				cProjComp.FRotAcceleration = fRotAcceleration;
				cProjComp.EProjType = eProjType;
				// Damage share by weight: iDamageVal 100 with rates 1, 1, 2 (total 4) gives 25, 25
				// and 50; the result is truncated, so rates 1, 1, 1 give 33 each.
				cProjComp.IDamageVal = (int)(1.0f * iDamageVal * aTriggerSet[i].IDamageRate / ITotalDamageRate);
				cProjComp.SetAttacterObject(_AttackerObject);
				// Every projectile receives the same list instances, not copies.
				cProjComp.SetGameActionEffectTargetList(_gameActionEffectTargetList);
				cProjComp.SetGameActionEffectMonsterTargetList(_gameActionEffectTargetListMonster);
				cProjComp.SetGameActionEffectSoundList(Audio_HitCollision);

				// Three independent timers on this component: activate after FDelayReady, set
				// BFire after FDelayFire, and end the flight after FLifeTime, all counted from
				// this call.
				StartCoroutine(projReady(aTriggerSet[i].GInstProj, aTriggerSet[i].FDelayReady));
				StartCoroutine(projFire(cProjComp, aTriggerSet[i].FDelayFire));
				StartCoroutine(cProjComp.ResetProjDelay(cProjComp.FLifeTime));

				// Restores every projectile's recorded local pose before any timer activates it.
				for(int j = 0; j < aTriggerSet.Length; ++j) 
				{
					aTriggerSet[j].GInstProj.transform.localPosition = aTriggerSet[j].VInitLocalPos;
					aTriggerSet[j].GInstProj.transform.localRotation = aTriggerSet[j].QInitLocalRot;
				}
			}
		}
	}
}
