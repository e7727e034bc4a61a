/*
 * Deals a one-shot damage hit rather than a lasting effect. After an accuracy check it runs the
 * attacker's damage through defence and resistance, critical and block stages, leaving the final
 * amount in AttackValue.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameAcionBuff_DD : GameActionBuffBase
    {
        public GameAcionBuff_DD()
        {

        }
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
            ObjectBattle myBattle = _baseObject.BATTLE;
            if (myBattle == null) { return BUFF_RETURN.Fail; }
            ObjectBattle TargetBattle = inputTarget.BATTLE;
            if (TargetBattle == null) { return BUFF_RETURN.Fail; }

            myBattle.ReCalculate();
            TargetBattle.ReCalculate();

            // A miss is reported as Block, not Resist.
            if (!GetAcc(myBattle, _TargetObject, TargetBattle))
            {
                return BUFF_RETURN.Block;
            }

            // Each stage feeds the next: raw damage for the weapon group, then defence and both
            // resistances, then the critical ratio, then the target's block total.
            AttackValue = myBattle.GetDamage(weaponGroup);

            DMG_DEF NormalValue = myBattle.GetDamageFinal(AttackValue, TargetBattle.GetDEf_SUM(), TargetBattle.GetResist(weaponGroup), TargetBattle.GetResistPassive(weaponGroup));

            CRI_DMG_Ratio ciriValue = myBattle.GetDamageFinalCri(NormalValue);

            AttackValue = myBattle.GetDamageFinalCriBLK(ciriValue, TargetBattle.GetBLK_SUM());

            GetBlk(myBattle);

            return BUFF_RETURN.Success;
        }
    }

}
