/*
 * Spawns a projectile effect for an attacker and links its trigger back to this action.
 * ExcuteEffect, run as a coroutine, loads effectName at the node chosen by ResourcePosition. With
 * ResourceLock Yes, the effect is parented to that node at zero local offset so it follows the
 * node; otherwise it stays where it was created. SetProjectileInfo then gives the effect's Gen
 * child trigger the attacker, the projectile type and this action. Play_EndFX is overridden, so
 * the base Destroy does not run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
	
	public class GameActionBullet : IGameAction
	{

		public string effectName = null;
		public List<GameActionEffectTarget> _GameActionSkillEffectTarget = null;
		public List<GameActionEffectTargetMonster> _GameActionSkillEffectTargetMonster = null;
		public List<GameActionSound> _SoundListDamage = null;
		public RESOURCE_POSITION ResourcePosition;
		public RESOURCE_LOCK ResourceLock;
		public PROJECTILE_TYPE ProjectileType;
		
		public GameActionBullet()
		{
		}
		
		private void Awake()
		{
			// Awake, a Unity message, creates the target-effect and damage-sound lists, which are
			// null until it runs.
			_GameActionSkillEffectTarget = new List<GameActionEffectTarget>();
			_GameActionSkillEffectTargetMonster = new List<GameActionEffectTargetMonster>();
			_SoundListDamage = new List<GameActionSound>();
		}
		
		public override void Excute(GameObject input)
		{
		}
		
		public override IEnumerator ExcuteEffect(GameObject input)
		{
			if ( input == null )
			{
				yield break;
			}
			
			BaseObject attackObject = input.GetComponent<BaseObject>();
			var Manager  = GameObjectManager.inst;
			
			if( ResourceLock == RESOURCE_LOCK.Yes)
			{
				Transform trans = GameUtil.GetNodeTransform(input, ResourcePosition);
				GameObject effectObject = null;
				yield return Manager.StartCoroutine(Manager.ShowLoadEffect((GameObject returnGamebject) =>
				{
					effectObject = returnGamebject;
					
					
				}, effectName, trans.position, trans.rotation));
				if (effectObject != null )
				{
					effectObject.transform.parent = trans;
					effectObject.transform.localPosition = UnityEngine.Vector3.zero;
					SetProjectileInfo(input, effectObject);
				}
			}
			else
			{
				Transform trans = GameUtil.GetNodeTransform(input, ResourcePosition);
				GameObject effectObject = null;
				
				yield return Manager.StartCoroutine(Manager.ShowLoadEffect((GameObject returnGamebject) =>
				{
					effectObject = returnGamebject;
				}, effectName, trans.position, trans.rotation));
				if (effectObject != null )
				{
					SetProjectileInfo(input, effectObject);
				}
			}
			yield return null;
		}
		
		private void SetProjectileInfo(GameObject Attacker, GameObject ProjectileObject)
		{
			if( ProjectileObject != null )
			{
				// Transform.Find looks only under the effect root; without a Gen child or its
				// trigger component, the projectile gets no attacker.
				Transform TriggerTrans = ProjectileObject.transform.FindChild("Gen");
				if( TriggerTrans != null )
				{
					ProjectileTriggerTest TriggerTest = TriggerTrans.GetComponent<ProjectileTriggerTest>();
					if( TriggerTest != null )
					{
						TriggerTest.SetAttackerObject( Attacker );
						TriggerTest.SetProjectileType(ProjectileType);
						TriggerTest.SetGameActionBullet(this);
					}
				}
			}
		}
		
		public override System.Collections.IEnumerator Play_EndFX()
		{
			yield return null;
		}
	}
	
	
}
