/*
 * Rolls an effect check against the target and, on success, plays the keep effect and sets all of
 * the target's skill cooldowns from Act_Value. Init returns Fail on a null target or battle
 * component, Resist when the roll fails, and Success otherwise. Excute only plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //지정한 시간만큼 쿨타임적용이 멈춤
    public class GameActionBuff_CoolD_Wait : GameActionBuffBase
    {
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            Play_StartFX();

            ObjectBattle objectBattle = _baseObject.BATTLE;
            if (objectBattle == null)
                return BUFF_RETURN.Fail;

            ObjectBattle objectBattleMonster = inputTarget.BATTLE;
            if (objectBattleMonster == null)
                return BUFF_RETURN.Fail;

            objectBattle.ReCalculate();
            objectBattleMonster.ReCalculate();

            // The roll uses Rate and weaponGroup with both recalculated components. On Resist only
            // the start effect has been requested, and the cooldowns stay unchanged.
            if (!GetEffAcc(Rate, objectBattle, objectBattleMonster, weaponGroup))
                return BUFF_RETURN.Resist;

            Play_KeepFX();

            // Act_Value is truncated to int before being passed, so 5.8 becomes 5.
            _TargetObject.Set_All_Skill_CoolTime((int)Act_Value);

            return BUFF_RETURN.Success;
        }

        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
