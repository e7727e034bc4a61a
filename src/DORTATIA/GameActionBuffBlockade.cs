/*
 * Applies a blockade debuff. Init records attacker and target, refreshes both battle components
 * and plays the start effect. It then returns Immune for a blockade-immune target, a Spell_4306 or
 * Spell_4313 buff, or a successful Spell_11105 passive roll, and Resist for a failed
 * effect-accuracy roll. Otherwise it plays the keep effect and lets OverlapTest report Success or
 * Already. Excute only runs the end effects.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuffBlockade : GameActionBuffBase
    {
        GameObject _baseGameObject;
        BaseObject _baseObject;

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null) return BUFF_RETURN.Fail;
            ObjectBattle objectBattle = _baseObject.BATTLE;
            if (objectBattle == null) return BUFF_RETURN.Fail;
            ObjectBattle objectBattleMonster = inputTarget.BATTLE;
            if (objectBattleMonster == null) return BUFF_RETURN.Fail;

            // Both components are recalculated before any check so the rolls use current stats.
            objectBattle.ReCalculate();
            objectBattleMonster.ReCalculate();

            Play_StartFX();

            if (_TargetObject.BlockadeImmune == BLOCKADE_IMMUNE.Immune)
            {
                return BUFF_RETURN.Immune;
            }

            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4306))
            {
                return BUFF_RETURN.Immune;
            }

            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4313))
            {
                return BUFF_RETURN.Immune;
            }

            GameActionBuffBase _buff = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive(SPELL_TYPE_INDEX.Spell_11105);
            if (_buff != null)
            {
                // The integer Random.Range excludes the upper bound, so the roll is 1–100;
                // Act_Value 25 makes the target immune on 25 of the 100 outcomes.
                float confirmValue = Random.Range(1, 101);

                if (_buff.Act_Value >= confirmValue)
                {
                    return BUFF_RETURN.Immune;
                }
            }

            if (!this.GetEffAcc(this.Rate,  objectBattle, objectBattleMonster, this.weaponGroup))  // 2016-06-08 : eWeaponGroup.Max 들어감 [진화무기타입제거]
            {
                return BUFF_RETURN.Resist;
            }

            Play_KeepFX();
                                         
            // The overlap check uses Spell_1305, and its result becomes the return value of Init.
            return OverlapTest(SPELL_TYPE_INDEX.Spell_1305, inputTarget, objectBattleMonster);
        }


        void Awake()
        {
        }

        public override void Final()
        {
        }

        public override void Excute(GameObject input)
        {            
            // Execution only ends the blockade: keep effect stopped, EndSpell sent and the action
            // handed to the manager.
            Play_EndFX();
        }

    }
}
