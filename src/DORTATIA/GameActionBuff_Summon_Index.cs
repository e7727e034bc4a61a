/*
 * Summons monsters around the caster when initialized. After checking both battle components and
 * recalculating stats, Init looks up the StageSceneLoader object. Spell_Value times, it picks a
 * point offset by up to 5 units on x and z from the caster. It asks that object's Spawn component
 * to spawn a boss summon there with the caster's rotation. The number passed is Int_Value when
 * positive, otherwise Act_Value truncated to an int.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Summon_Index : GameActionBuffBase
	{
		private MonsterLoader monloader = null;
		
		public GameActionBuff_Summon_Index()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;	
			}
			
			ObjectBattle objectBattlePlayer = _baseObject.BATTLE;
			if (objectBattlePlayer == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			ObjectBattle objectBattleMonster = inputTarget.BATTLE;
			if (objectBattleMonster == null)
			{
				return BUFF_RETURN.Fail;
			}
			
			
			// 수치계산
			objectBattlePlayer.ReCalculate();
			objectBattleMonster.ReCalculate();
			
			////////////램덤으로 보스 소환해주기  sTartmonsterSummonSpawn
			GameObject StageSpawn = GameObject.Find("StageSceneLoader");
			
			if( StageSpawn == null )
			{
				return BUFF_RETURN.Fail;
			}
			
			monloader = StageSpawn.GetComponent<MonsterLoader>();
			
			//Create Prefab
			Vector3 Spawnpoint;
			Spawnpoint = new Vector3();
						
			float Radius = 0.5f;
			CapsuleCollider collider = _baseObject.gameObject.GetComponent<CapsuleCollider>();
			if( collider != null )
			{
				Radius = collider.radius;
			}
						
			Vector3 SourcePos = _baseObject.transform.position;
			
			for (int i = 0; i < Spell_Value; ++i)
			{
				// Integer Random.Range excludes 501, so the roll is -500 to 500; dividing by 100
				// gives -5.00 to 5.00, and a roll of 250 places the point 2.5 units along x.
				float Range = Random.Range( -500, 501 );
				Range = Range / 100f;
				
				float AngleRadius = Random.Range( -500, 501 );
				AngleRadius = AngleRadius / 100f;
				
				
				Spawnpoint.x = Range + SourcePos.x;
				Spawnpoint.y = SourcePos.y;
				Spawnpoint.z = AngleRadius + SourcePos.z;
				
				
				// Points are skipped when the caster stands at exactly y = 0.
				if( Spawnpoint.y != 0 )
				{
					Spawn SpawnClass = StageSpawn.GetComponent<Spawn>();
					if( SpawnClass != null )
					{
						if (Int_Value > 0)
						{
							SpawnClass.SpawnBossSummon(Int_Value, Spawnpoint , _baseObject.gameObject.transform.rotation);
						}
						else
						{
							SpawnClass.SpawnBossSummon((int)Act_Value,Spawnpoint , _baseObject.gameObject.transform.rotation);
						}
					}
				}
			}
			return BUFF_RETURN.Success;
		}
		
		
		public override void Excute(GameObject input)
		{
			Play_EndFX();
		}
	}
}
