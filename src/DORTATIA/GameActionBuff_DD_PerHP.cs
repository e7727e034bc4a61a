/*
 * Resolves a hit whose base damage comes from the caster's current HP instead of weapon damage.
 * After recalculation and the hit roll, Act_Value percent of the caster's HP plus
 * GetAttackValuePassive becomes the raw value. That value then goes through defense, resistances,
 * critical, block, shield, the target's SetClearSleepDeBuff, resilience and reflection.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_PerHP : GameActionBuffBase
	{
		public GameActionBuff_DD_PerHP()
		{

		}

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

			myBattle.ReCalculate();
			targetBattle.ReCalculate();

			if (GetAcc(myBattle, _TargetObject, targetBattle) == false) //회피가 되었으면...
			{
                return BUFF_RETURN.Block;
			}

            BaseObject myBaseObject = myBattle.gameObject.GetComponent<BaseObject>();
            
            // A caster without a BaseObject makes Init return Fail even though the hit roll has
            // already passed.
            if (myBaseObject == null)
            {
                return BUFF_RETURN.Fail;
            }
            
            // HP 2000 with Act_Value 10 gives 200 plus the passive bonus. With Act_Value 0 neither
            // is set, and AttackValue keeps whatever it already held.
            if (Act_Value != 0)
            {
                AttackValue = myBaseObject.HP* (Act_Value*0.01f);
                AttackValue += myBattle.GetAttackValuePassive(weaponGroup);
            }
            
            DMG_DEF R_DMG_DEF = myBattle.GetDamageFinal(AttackValue, targetBattle.GetDEf_SUM(), targetBattle.GetResist(weaponGroup), targetBattle.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio R_CRI_DMG_Ratio = myBattle.GetDamageFinalCri(R_DMG_DEF);
			AttackValue = myBattle.GetDamageFinalCriBLK(R_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

			GetBlk(myBattle);

			IsCritical(R_CRI_DMG_Ratio);
            
			AttackValue = BattleShiledTypeProcess(AttackValue, myBattle, targetBattle);
            targetBattle.SetClearSleepDeBuff();
			AttackValue = Resilience(AttackValue, myBattle, targetBattle);

            BattleReflectDamage(AttackValue, myBattle, targetBattle);

            return BUFF_RETURN.Success;
		}
	}
}
