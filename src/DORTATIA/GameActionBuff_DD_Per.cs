/*
 * Deals a single percent-scaled damage hit when the buff is initialized. Init recalculates both
 * sides' battle stats and rolls accuracy. It then derives AttackValue through base damage, defense
 * and resistance, critical (with a separate rule for normal attacks) and block. That value is
 * scaled by Act_Value percent, then passed through shield, resilience and reflect handling.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_DD_Per : GameActionBuffBase
	{

		public GameActionBuff_DD_Per()
		{ }
		
		public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			
			if (_TargetObject == null)
			{
				return BUFF_RETURN.Fail;	
			}
			 
			Play_StartFX();
			Play_KeepFX();
			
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
			
			// 명중체크
			if (!GetAcc(objectBattlePlayer, _TargetObject, objectBattleMonster))
			{
				// A missed hit returns Block before any damage is computed.
				return BUFF_RETURN.Block;
			}
			
			// 데미지 처리
			AttackValue = objectBattlePlayer.GetDamage(weaponGroup);
			
			DMG_DEF dmgDef = objectBattlePlayer.GetDamageFinal(AttackValue, objectBattleMonster.GetDEf_SUM(), objectBattleMonster.GetResist(weaponGroup), objectBattleMonster.GetResistPassive(weaponGroup));
			
			CRI_DMG_Ratio cri_dmg = null;
			if (SkillAttribute == SKILL_ATTRIBUTE.NormalAttack)
			{
				cri_dmg = objectBattlePlayer.GetDamageFinalCriForNormalAttack(dmgDef);
			}
			else
			{
				cri_dmg = objectBattlePlayer.GetDamageFinalCri(dmgDef);
			}
			
			AttackValue = objectBattlePlayer.GetDamageFinalCriBLK(cri_dmg, objectBattleMonster.GetBLK_SUM());
			
			GetBlk(objectBattlePlayer);
			IsCritical(cri_dmg);			
			
			if (Act_Value != 0)
			{
				// Act_Value is a percentage, and 0 leaves the damage unscaled; for example, 200
				// damage with Act_Value 150 becomes 200 * 1.5 = 300.
				AttackValue = AttackValue * (Act_Value * 0.01f);
			}
			
			// 쉴드타입처리
			AttackValue = BattleShiledTypeProcess(AttackValue, objectBattlePlayer, objectBattleMonster);
			
			// 수면, 졸음 해제
			objectBattleMonster.SetClearSleepDeBuff(slot);

			// 인내
			AttackValue = Resilience(AttackValue, objectBattlePlayer, objectBattleMonster);
			
			// 데미지 반사
			BattleReflectDamage(AttackValue, objectBattlePlayer, objectBattleMonster);

			return BUFF_RETURN.Success;
		}
	}

}
