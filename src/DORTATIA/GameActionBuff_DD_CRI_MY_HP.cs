/*
 * Resolves a damage hit whose critical is forced when the caster's own health is low. It first
 * recalculates, rolls to hit and runs weapon damage through defense and resistances into a rolled
 * critical ratio. If the caster's HP as a percent of MAXHP is at or below Spell_Value, the
 * critical rate becomes 100 and isCritical is set directly; otherwise the roll stands. Shield, the
 * target's SetClearSleepDeBuff, resilience and reflection then run on every hit that lands,
 * whichever branch was taken.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_CRI_MY_HP : GameActionBuffBase
	{
		public GameActionBuff_DD_CRI_MY_HP()
		{
		}

		public override BUFF_RETURN Init(BaseObject inputBaseObject,BaseObject inputTarget)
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

            //여기서 추가 처리를 한다. 내 HP를 검사한다.
            BaseObject myBaseObject = myBattle.gameObject.GetComponent<BaseObject>();

            // When the caster has no BaseObject, this whole block is skipped
            // and AttackValue stays the raw GetDamage result with no crit or block applied.
            if(myBaseObject != null)
            {
                // The ratio is a percent of max health. HP 300 of MAXHP 1000 gives 30, so with
                // Spell_Value 30 the forced-critical branch runs, because the test uses <=.
                float ratio_HP = (float)myBaseObject.HP / (float)myBaseObject.MAXHP * 100.0f;

                if (ratio_HP <= Spell_Value)
                {
                    // Only the critical rate is replaced; the base damage and critical bonus come
                    // from the rolled ratio.
                    CRI_DMG_Ratio SLEEP_CRI_DMG_Ratio = new CRI_DMG_Ratio();
                    SLEEP_CRI_DMG_Ratio.damage_def = R_CRI_DMG_Ratio.damage_def;
                    SLEEP_CRI_DMG_Ratio.cri_ratio = 100.0f;
                    SLEEP_CRI_DMG_Ratio.cri_damage_sum = R_CRI_DMG_Ratio.cri_damage_sum;
                    SLEEP_CRI_DMG_Ratio.Calculate();

                    //블록
                    AttackValue = myBattle.GetDamageFinalCriBLK(SLEEP_CRI_DMG_Ratio, targetBattle.GetBLK_SUM());

                    GetBlk(myBattle);

                    // Set directly because the critical is forced here; the other branch takes
                    // the roll's result through IsCritical.
                    isCritical = true;

                    // Act_Value is a percent: 120 scales the result by 1.2, and 0 skips scaling.
                    if (Act_Value != 0)
                    {
                        //데미지 배율이 있다면 적용 시킨다.
                        AttackValue = AttackValue * (Act_Value * 0.01f);
                    }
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
            }
            
			AttackValue = BattleShiledTypeProcess(AttackValue, myBattle, targetBattle);
            // The target's clear runs after shield processing and before resilience, on every
            // landed hit, not only the forced-critical one.
            targetBattle.SetClearSleepDeBuff();
			AttackValue = Resilience(AttackValue, myBattle, targetBattle);
            BattleReflectDamage(AttackValue, myBattle, targetBattle);

            return BUFF_RETURN.Success;
		}
	}
}
