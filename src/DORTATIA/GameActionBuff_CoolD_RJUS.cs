/*
 * Resets cooldowns of Justice-group skills on the target, after both battle components are
 * recalculated. The count and slot come from Act_Value and slot, unless slot is SKILL_SLOT.Max.
 * Init returns Fail if the target or a battle component is null, and Success otherwise. Excute
 * only plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    //지정한 개수만큼 지정한속성에 쿨타임을 리셋한다.
    public class GameActionBuff_CoolD_RJUS : GameActionBuffBase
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

            // A chosen slot uses Act_Value, cast down to int, as the count, so 3.5 gives 3.
            // SKILL_SLOT.Max falls back to a count of 1 with SKILL_SLOT.NONE.
            if (slot != SKILL_SLOT.Max)
            {
                _TargetObject.Reset_All_Skill_CoolTime(Packet.DataType.eWeaponGroup.Justice, (int)Act_Value, slot);
            }
            else
            {
                _TargetObject.Reset_All_Skill_CoolTime(Packet.DataType.eWeaponGroup.Justice, 1, SKILL_SLOT.NONE);
            }

            return BUFF_RETURN.Success;
        }
        
        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
