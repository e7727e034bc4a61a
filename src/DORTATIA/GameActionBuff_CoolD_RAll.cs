/*
 * Recalculates caster and target battle stats, then resets the target's skill cooldowns. It passes
 * the chosen slot index when slot is set, and calls the no-argument overload when slot is
 * SKILL_SLOT.Max. Init returns Fail when the target or either battle component is null, and
 * Success otherwise. Excute only plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //지정한 속성 쿨타임을 전체 리셋
    public class GameActionBuff_CoolD_RAll : GameActionBuffBase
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

            // SKILL_SLOT.Max stands for no particular slot here. Any other value is cast to its
            // int index before the reset.
            if (slot != SKILL_SLOT.Max)
            {
                int tmpSlotNum = (int)slot;
                _TargetObject.Reset_All_Skill_CoolTime(tmpSlotNum);
            }
            else
            {
                _TargetObject.Reset_All_Skill_CoolTime();
            }
            
            return BUFF_RETURN.Success;
        }
        
        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
