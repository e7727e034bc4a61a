/*
 * Silences a target after the same sequence of checks the paralysis buff uses: the immunity flag,
 * two blocking buffs, a chance-based passive and the effect-accuracy roll. It then runs the base
 * overlap test for Spell_1304.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameAcionBuffSilence : GameActionBuffBase
    {
        private GameObject _baseGameObject;
        private BaseObject _baseObject;

        public GameAcionBuffSilence()
        {

        }

        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;
            _TargetObject = inputTarget;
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

            // The start effect plays before the immunity checks, so an immune target still shows
            // it.
            Play_StartFX();
            // 침묵면역걸렷으면 이팩트를 발생시킴.
            if (_TargetObject.SlienceImmune == SILENCE_IMMUNE.Immune)
            {
                return BUFF_RETURN.Immune;
            }

            if(_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4306))
            {
                return BUFF_RETURN.Immune;
            }

            if(_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4312))
            {
                return BUFF_RETURN.Immune;
            }

            GameActionBuffBase passive_11104 = (GameActionBuffBase)_TargetObject.BATTLE.GetPassive(SPELL_TYPE_INDEX.Spell_11104);

            if (passive_11104 != null)
            {
                // Rolls an integer from 1 to 100. With Act_Value 25 the passive grants immunity on
                // rolls 1–25, about a one-in-four chance.
                float value = Random.Range(1, 101);
                if (passive_11104.Act_Value >= value)
                    return BUFF_RETURN.Immune;
            }

            // Checked last, after every immunity source, so an immune target never reaches the
            // accuracy roll.
            if (!GetEffAcc(Rate, myBattle, TargetBattle, weaponGroup))
                return BUFF_RETURN.Resist;
             

            return OverlapTest(SPELL_TYPE_INDEX.Spell_1304, inputTarget, TargetBattle);

        }

        void Awake()
        {
        }

        public override void Final()
        {
        }

        /// <summary>
        /// Silence changes no stat here, so ending it only plays the end effect.
        /// </summary>
        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }

}
