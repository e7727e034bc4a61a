// The start: prefab content of the battle's effects that the code finds in them (prefabs are not written; the
// engine stand-in makes them blank placeholders, shaped here).
using System.Reflection;
using DORTATIA;
using UnityEngine;

namespace Dortatia.Start
{
	// The shapes of the battle effects' prefabs that their code counts on, as the editor made them.
	public static class BattlePrefabs
	{
		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}

		public static void Register()
		{
			// a skill's bullet (SkillDirectionInfo's Bullet rows): the effect plays for 2 s; its "Gen" child launches the
			// one projectile it holds, a kinematic trigger sphere that flies 0.1 a physics step for 1.5 s once fired,
			// turning towards a target (a roaming bullet's) by a fifth of the way a physics step
			Player.RegisterPrefab("Bullet_01", prefab =>
			{
				prefab.AddComponent<ParticleSystem>().duration = 2f;
				ProjectileTriggerTest trigger = prefab.transform.Find("Gen").gameObject.AddComponent<ProjectileTriggerTest>();
				GameObject bullet = prefab.transform.Find("Gen/Bullet").gameObject;
				bullet.AddComponent<ProjectileTest>();
				bullet.AddComponent<SphereCollider>().isTrigger = true;
				bullet.AddComponent<Rigidbody>().isKinematic = true;
				Set(trigger, "fLifeTime", 1.5f);
				Set(trigger, "fSpeed", 0.1f);
				Set(trigger, "fRotSpeed", 10f);
				Set(trigger, "aTriggerSet", new[] { new CProjTrigger { GInstProj = bullet, FDelayReady = 0.1f, FDelayFire = 0.1f } });
			});
		}
	}
}
