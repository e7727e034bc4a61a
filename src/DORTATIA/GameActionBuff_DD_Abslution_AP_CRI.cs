/*
 * Deals one weapon-group hit after a simple evasion check. When the target has Spell_4301, the
 * critical ratio is forced to 100 and isCritical is set. Otherwise the rolled ratio is used. The
 * hit then goes through Act_Value percent scaling, a custom shield chain, sleep clearing and
 * resilience, with no reflection step. Init returns Fail for a null target or component, Block on
 * a miss, and Success otherwise.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    //몹 버프 time_bonus_near (보석:치명타공격) 상시치명타 + 마지막껀 spell값이 클리어
    public class GameActionBuff_DD_Abslution_AP_CRI : GameActionBuffBase
    {
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            Play_StartFX();
            Play_KeepFX();

            ObjectBattle objectBattle = _baseObject.BATTLE;
            if (objectBattle == null)
                return BUFF_RETURN.Fail;

            ObjectBattle objectBattleMonster = inputTarget.BATTLE;
            if (objectBattleMonster == null)
                return BUFF_RETURN.Fail;

            objectBattle.ReCalculate();
            objectBattleMonster.ReCalculate();

            // GetAcc_2 is used instead of GetAcc; a miss shows the accuracy text and returns
            // Block.
            if (!GetAcc_2(objectBattle, _TargetObject, objectBattleMonster))
                return BUFF_RETURN.Block;

            //데미지를 계산
            AttackValue = objectBattle.GetDamage(weaponGroup);

            DMG_DEF resultDamageDef = objectBattle.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));

            CRI_DMG_Ratio tempCriDamageRatio = objectBattle.GetDamageFinalCri(resultDamageDef);
            // With Spell_4301, a fresh ratio copies damage_def and cri_damage_sum from the rolled
            // one, takes cri_ratio 100, and is calculated before block.
            if (objectBattleMonster.IsBuff(SPELL_TYPE_INDEX.Spell_4301) == true)
            {
                //치명타는 강제로 100%로 적용한다.
                CRI_DMG_Ratio resultCriDamageRatio = new CRI_DMG_Ratio();
                resultCriDamageRatio.damage_def = tempCriDamageRatio.damage_def;
                resultCriDamageRatio.cri_ratio = 100f;
                resultCriDamageRatio.cri_damage_sum = tempCriDamageRatio.cri_damage_sum;
                resultCriDamageRatio.Calculate();

                AttackValue = objectBattle.GetDamageFinalCriBLK(resultCriDamageRatio, objectBattleMonster.GetBLK_SUM());

                // 물리 명중치 시 블럭 사용
                GetBlk(objectBattle);

                //강제로 치명타 공격임..
                isCritical = true;

                if (Act_Value != 0)
                {
                    AttackValue = AttackValue * (Act_Value * 0.01f);
                }
            }
            else
            {
                // The rolled ratio is only calculated on this branch; the forced branch calculates
                // its own copy instead.
                tempCriDamageRatio.Calculate();
                AttackValue = objectBattle.GetDamageFinalCriBLK(tempCriDamageRatio, objectBattleMonster.GetBLK_SUM());

                // 물리 명중치 시 블럭 사용
                GetBlk(objectBattle);

                IsCritical(tempCriDamageRatio);

                if (Act_Value != 0)
                {
                    AttackValue = AttackValue * (Act_Value * 0.01f);
                }
            }
            
            // Uses the local shield chain below rather than the base class's.
            AttackValue = BattleShiledTypeProcess_2(AttackValue, objectBattle, objectBattleMonster);

            objectBattleMonster.SetClearSleepDeBuff(SKILL_SLOT.Max);

            // No BattleReflectDamage call follows, so this action never reflects damage.
            AttackValue = Resilience(AttackValue, objectBattle, objectBattleMonster);

            return BUFF_RETURN.Success;
        }

		/// <summary>
		/// Checks only IsACC against the target's total evasion. On failure it shows the accuracy
		/// text for SPELL_INDEX on the target and returns false. The parameter _TargetObject hides
		/// the field of the same name.
		/// </summary>
		private bool GetAcc_2(ObjectBattle objectBattle, BaseObject _TargetObject, ObjectBattle objectBattleMonster)
		{
			if (!objectBattle.IsACC(objectBattleMonster.GetEVA_SUM()))
			{
				_TargetObject.playSpellTextUI_ACC(SPELL_INDEX, GameBaseDefine.accString);
				return false;
			}
            
			return true;
		}

		/// <summary>
		/// The whole chain is skipped when the target has Spell_1502. Otherwise damage goes through
		/// protection, then the shield, then the second shield. Once it drops to 1 or less the
		/// later steps are skipped, so 0.8 after protection is returned as 0.8.
		/// </summary>
		protected float BattleShiledTypeProcess_2(float AttackValue, ObjectBattle objectBattle, ObjectBattle objectBattleMonster)
		{
            if (objectBattleMonster.IsBuff(SPELL_TYPE_INDEX.Spell_1502) == false)
            {
                AttackValue = objectBattle.GetProtectionKeep(AttackValue, objectBattleMonster);

                if (AttackValue <= 1f)
                {
                    return AttackValue;
                }

                AttackValue = objectBattle.GetShieldKeep(AttackValue, objectBattleMonster);

                if (AttackValue <= 1f)
                {
                    return AttackValue;
                }

                AttackValue = objectBattle.GetShieldKeep2(AttackValue, objectBattleMonster);
            }

			return AttackValue;
		}
	}
}
