/*
 * Resolves a damage hit that grows with the number of harmful effects on the target. After the
 * usual recalc, hit roll, defense, resistance, critical and block steps, the damage is multiplied
 * by the target's IsHarmBuffCount times Act_Value percent. It then goes through shield, the
 * target's SetClearSleepDeBuff, resilience and reflection.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_ConutDEB : GameActionBuffBase
	{
		public GameActionBuff_DD_ConutDEB()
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

			AttackValue = myBattle.GetDamage(weaponGroup);

            DMG_DEF R_DMG_DEF = myBattle.GetDamageFinal(AttackValue, targetBattle.GetDEf_SUM(), targetBattle.GetResist(weaponGroup), targetBattle.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio R_CRI_DMG_Ratio = myBattle.GetDamageFinalCri(R_DMG_DEF);

            //블록
			AttackValue = myBattle.GetDamageFinalCriBLK(R_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

			GetBlk(myBattle);
			
			IsCritical(R_CRI_DMG_Ratio);

            float harm_CNT = targetBattle.IsHarmBuffCount();

            // Three harmful effects with Act_Value 50 give 3 × 50 × 0.01 = 1.5 times damage. A
            // count of 0 drops the damage to 0, while Act_Value 0 skips the scaling and leaves the
            // count unused.
            if (Act_Value != 0)
            {
                //데미지 배율이 있다면 적용 시킨다.
                AttackValue = AttackValue * ( harm_CNT*Act_Value*0.01f);
            }
            
			AttackValue = BattleShiledTypeProcess(AttackValue, myBattle, targetBattle);
            targetBattle.SetClearSleepDeBuff();
			AttackValue = Resilience(AttackValue, myBattle, targetBattle);
            BattleReflectDamage(AttackValue, myBattle, targetBattle);

            return BUFF_RETURN.Success;
		}
	}
}
