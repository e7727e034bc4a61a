/*
 * Applies a given amount of damage to a target. SetReflectDamage stores the amount in AttackValue,
 * and Init must run afterwards to pass it through the target's defense, resistances, critical,
 * block, shield and resilience.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_Reflect : GameActionBuffBase
	{
		public GameActionBuff_DD_Reflect()
		{

		}

        public void SetReflectDamage(float inputReflectDamage)
        {
            AttackValue = inputReflectDamage;
        }

		/// <summary>
		/// Init neither recalculates stats nor rolls to hit, and it does not call
		/// BattleReflectDamage. Whatever AttackValue holds when Init starts is processed in full,
		/// so without a prior SetReflectDamage call it is the field's earlier value.
		/// </summary>
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;

			if( _TargetObject == null)
			{
                return BUFF_RETURN.Fail;
			}

			Play_StartFX();

			Play_KeepFX();

			ObjectBattle myBattle = _baseObject.BATTLE;
			if (myBattle == null)
			{
                return BUFF_RETURN.Fail;
			}

			ObjectBattle targetBattle = inputTarget.BATTLE;
			if (targetBattle == null)
			{
                return BUFF_RETURN.Fail;
			}
            	
            DMG_DEF R_DMG_DEF = myBattle.GetDamageFinal(AttackValue, targetBattle.GetDEf_SUM(), targetBattle.GetResist(weaponGroup), targetBattle.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio R_CRI_DMG_Ratio = myBattle.GetDamageFinalCri(R_DMG_DEF);
			AttackValue = myBattle.GetDamageFinalCriBLK(R_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

			GetBlk(myBattle);

			IsCritical(R_CRI_DMG_Ratio);
            
			AttackValue = BattleShiledTypeProcess(AttackValue, myBattle, targetBattle);
			AttackValue = Resilience(AttackValue, myBattle, targetBattle);

            return BUFF_RETURN.Success;
		}
	}
}
