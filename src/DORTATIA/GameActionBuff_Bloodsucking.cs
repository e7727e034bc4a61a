/*
 * Heals the caster by a share of the damage it would deal to the target. Init needs battle data on
 * both sides, recalculates them, and returns Block when the hit roll fails. The damage then runs
 * through defense, resistance, critical and block. It is scaled by Act_MainValue and reduced by
 * the target's absolution, protection and shield effects. Act_Value percent of the result,
 * adjusted by HealResilience, becomes the heal.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameActionBuff_Bloodsucking : GameActionBuffBase
	{
		public override BUFF_RETURN Init (BaseObject inputBaseObject, BaseObject inputTarget)
		{
			_baseObject = inputBaseObject;
			_TargetObject = inputTarget;
			if (_TargetObject == null) {
                return BUFF_RETURN.Fail;
			}

            Play_StartFX ();
			Play_KeepFX ();
            ObjectBattle ObjectBattleMonster = _baseObject.BATTLE;
            if (ObjectBattleMonster == null) {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle ObjectBattlePlayer = inputTarget.BATTLE;
            if (ObjectBattlePlayer == null) {
                return BUFF_RETURN.Fail;
            }
            ObjectBattleMonster.ReCalculate ();
            ObjectBattlePlayer.ReCalculate ();
			if (!GetAcc (ObjectBattleMonster, _TargetObject, ObjectBattlePlayer)) {
				return BUFF_RETURN.Block;
			}

            AttackValue = ObjectBattleMonster.GetDamage (weaponGroup);
            // Each step feeds the next: raw damage, then damage after defense and resistance, then
            // the critical ratio, then the value after block.
            DMG_DEF Result_DMG = ObjectBattleMonster.GetDamageFinal (AttackValue, ObjectBattlePlayer.GetDEf_SUM (), ObjectBattlePlayer.GetResist (weaponGroup),ObjectBattlePlayer.GetResistPassive(weaponGroup));
            CRI_DMG_Ratio ResultDMGCri = ObjectBattleMonster.GetDamageFinalCri (Result_DMG);

            AttackValue = ObjectBattleMonster.GetDamageFinalCriBLK (ResultDMGCri, ObjectBattlePlayer.GetBLK_SUM ());
            GetBlk(ObjectBattleMonster);

			// An Act_MainValue of 0 means no scaling. For example, 150 turns 200 damage into 300.
			if (Act_MainValue != 0) {
				AttackValue = AttackValue * (Act_MainValue * 0.01f);
			}
            AttackValue = ObjectBattleMonster.GetAbsolutionKeep(AttackValue, ObjectBattlePlayer);
            // A target whose absolution absorbs everything gives no heal, and neither does damage
            // cut to 1 or less by protection.
            if (AttackValue <= 0) {
				return BUFF_RETURN.Fail;
			}
            AttackValue = ObjectBattleMonster.GetProtectionKeep (AttackValue, ObjectBattlePlayer);
			if (AttackValue <= 1) {
				return BUFF_RETURN.Fail;
			}
            AttackValue = ObjectBattleMonster.GetShieldKeep(AttackValue, ObjectBattlePlayer);
            // Continuing the example, 300 damage and Act_Value 20 give a base heal of 60 before
            // resilience.
            AttackValue = AttackValue * (Act_Value * 0.01f);
            AttackValue = HealResilience(AttackValue, ObjectBattleMonster, ObjectBattlePlayer);
			// The cast to int drops the fraction, and the result is capped at the caster's MAXHP.
			int iresult = (int)AttackValue;
			if (iresult > _baseObject.MAXHP) {
				iresult = _baseObject.MAXHP;
			}
            // While the caster has Spell_1501, the heal is always 1, whatever was computed.
            if (ObjectBattleMonster.IsBuff(SPELL_TYPE_INDEX.Spell_1501))
            {
                _baseObject.SetHeal(1, false);
			} else {
				_baseObject.SetHeal(iresult,false);
			}

			return BUFF_RETURN.Success;
		}

		void Awake()
		{

		}

		public override void Final()
		{

		}

		public override void Excute (GameObject input)
		{
			Play_EndFX ();
		}
	}
}
