/*
 * Paralyses a target with a stun, after a chain of checks that can each turn the cast into Fail,
 * Immune or Resist. Init validates the target and the battle data first. It then tests the
 * immunity flag, two blocking buffs and a chance-based passive before the effect-accuracy roll.
 * Only after that does OverlapTest either extend a running Spell_1302 stun or start a new one.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameAcionBuffParalysis : GameActionBuffBase
    {
        private GameObject _baseGameObject;
        private BaseObject _baseObject;

        public GameAcionBuffParalysis()
        {

        }

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;
            _baseGameObject = inputBaseObject.gameObject;

            // A target already at zero HP or below cannot be paralysed.
            if (inputTarget.HP <= 0)
            {
                return BUFF_RETURN.Fail;
            }
            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }
            ObjectBattle myBattle = _baseObject.BATTLE;
            if (myBattle == null) { return BUFF_RETURN.Fail; }

            ObjectBattle TargetBattle = inputTarget.BATTLE;
            if (TargetBattle == null) { return BUFF_RETURN.Fail; }
            myBattle.ReCalculate();
            TargetBattle.ReCalculate();
            Play_StartFX();
            // 마비 면역 걸리지 않는다.
            if (_TargetObject.BATTLE == null)
            {
                return BUFF_RETURN.Fail;
            }
            if (_TargetObject.ParalsysImmune == PARALYSIS_IMMUNE.Immune)
            {
                return BUFF_RETURN.Immune;
            }

            if(_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4305))
            {
                return BUFF_RETURN.Immune;
            }

            if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4310))
            {
                return BUFF_RETURN.Immune;
            }

            GameActionBuffBase passive_11102 = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive(SPELL_TYPE_INDEX.Spell_11102);

            

            if (passive_11102 != null)
            {
                // With integer arguments Random.Range returns 1 to 100 inclusive, so Act_Value
                // works as a percent chance. At 30, rolls 1–30 make the target immune. At 100 or
                // more it always is, and at 0 or less it never is.
                float value = Random.Range(1, 101);
                if(passive_11102.Act_Value >= value )
                    return BUFF_RETURN.Immune;
            }

            if (!GetEffAcc(Rate, myBattle, TargetBattle, weaponGroup))
                return BUFF_RETURN.Resist;

            return OverlapTest(SPELL_TYPE_INDEX.Spell_1302, inputTarget, TargetBattle);

        }

        public override BUFF_RETURN OverlapTest(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleMonster)
        {
            GameActionBuffBase buff = ((GameActionBuffBase)(objectBattleMonster.GetBuff(SPELL_TYPE_INDEX.Spell_1302)));
            if (buff != null)
            {
                // A recast sets the running buff's delayTime to this cast's TotalTime and re-stuns
                // with the true flag. The keep effect is not played again.
                buff.delayTime = TotalTime;
                inputTarget.StartStun(delayTime, true);
                _TargetObject.StartSpell(SPELL_INDEX, buff.delayTime, buff.buffKey);
                return BUFF_RETURN.Already;
            }
            else
            {
                // 이제 이팩트를 발생시킨다.
                Play_KeepFX();

                _TargetObject.StartStun(delayTime, false);
                return BUFF_RETURN.Success;
            }
        }

        void Awake()
        {
        }

        public override void Final()
        {

        }

        /// <summary>
        /// Only the keep effect is ended here. Init changed no stat, so none is restored.
        /// </summary>
        public override void Excute(GameObject input)
        {

            EndKeepFX();
        }
    }

}
