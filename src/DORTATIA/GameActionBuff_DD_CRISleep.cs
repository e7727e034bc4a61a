/*
 * Resolves one damage hit from the caster to the target. After both battle stats are recalculated
 * and the hit roll succeeds, the caster's weapon damage goes through defense and resistances. It
 * then passes a critical and block step, an optional percent multiplier, shield, resilience and
 * reflection. When the target carries Spell_1303, the critical rate is forced to 100, isCritical
 * is set directly and the target's SetClearSleepDeBuff is called; otherwise the rolled critical
 * ratio stands. Init returns Fail for a missing target or battle component, Block on a miss, and
 * Success once damage is computed.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_CRISleep : GameActionBuffBase
	{
		public GameActionBuff_DD_CRISleep()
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

			// Both FX play before the battle components are checked, so they still play when Init
			// later returns Fail or Block.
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

			AttackValue = myBattle.GetDamage(weaponGroup);

            DMG_DEF R_DMG_DEF = myBattle.GetDamageFinal(AttackValue, targetBattle.GetDEf_SUM(), targetBattle.GetResist(weaponGroup), targetBattle.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio R_CRI_DMG_Ratio = myBattle.GetDamageFinalCri(R_DMG_DEF);


            if (targetBattle.IsBuff(SPELL_TYPE_INDEX.Spell_1303))
            {
                // Only cri_ratio is replaced. damage_def and cri_damage_sum are copied from the
                // rolled result, so the forced critical uses the same base damage and critical
                // bonus.
                CRI_DMG_Ratio SLEEP_CRI_DMG_Ratio = new CRI_DMG_Ratio();
                SLEEP_CRI_DMG_Ratio.damage_def = R_CRI_DMG_Ratio.damage_def;
                SLEEP_CRI_DMG_Ratio.cri_ratio = 100.0f;
                SLEEP_CRI_DMG_Ratio.cri_damage_sum = R_CRI_DMG_Ratio.cri_damage_sum;
                SLEEP_CRI_DMG_Ratio.Calculate();

                //블록
                AttackValue = myBattle.GetDamageFinalCriBLK(SLEEP_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

                GetBlk(myBattle);

                isCritical = true;

                // Act_Value is a percentage: 150 multiplies the blocked damage by 1.5, and 0
                // leaves it unchanged.
                if (Act_Value != 0)
                {
                    //데미지 배율이 있다면 적용 시킨다.
                    AttackValue = AttackValue * (Act_Value*0.01f);
                }

                targetBattle.SetClearSleepDeBuff();
            }
            else
            {
                R_CRI_DMG_Ratio.Calculate();

                //블록
                AttackValue = myBattle.GetDamageFinalCriBLK(R_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

                GetBlk(myBattle);

                IsCritical(R_CRI_DMG_Ratio);

                if (Act_Value != 0)
                {
                    //데미지 배율이 있다면 적용 시킨다.
                    AttackValue = AttackValue * (Act_Value*0.01f);
                }
            }
            
			AttackValue = BattleShiledTypeProcess(AttackValue, myBattle, targetBattle);
			AttackValue = Resilience(AttackValue, myBattle, targetBattle);
            BattleReflectDamage(AttackValue, myBattle, targetBattle);

            return BUFF_RETURN.Success;
		}
	}
}
