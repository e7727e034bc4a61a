/*
 * Raises a target's block total by a percentage of its current value, and refreshes a running
 * Spell_4406 instance instead of stacking a second one. Init and ReInit both recalculate the two
 * sides and then hand off to an overlap routine. OverlapTest, used by Init, recomputes the bonus
 * from Act_Value and moves it onto the running buff. OverlapTest2, used by ReInit, keeps whichever
 * of the two stored bonuses is larger. The AttackValue stored on the buff is the amount that sits
 * on the BLK_SUM, and FinalSteal and Excute each take back AttackValue.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameACtionBuff_INCBLK_Per : GameActionBuffBase
    {
        public GameACtionBuff_INCBLK_Per()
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
            // Unlike the evasion and control buffs, this one has no immunity or accuracy check.
            // Both effects play before the battle data is even checked.
            Play_StartFX();

            // 이제 이팩트를 발생시킨다.
            Play_KeepFX();

            ObjectBattle myBattle = _baseObject.BATTLE;
            if (myBattle == null) { return BUFF_RETURN.Fail; }
            myBattle.ReCalculate();

            ObjectBattle TargetBattle = _TargetObject.BATTLE;
            if (TargetBattle == null) { return BUFF_RETURN.Fail; }
            TargetBattle.ReCalculate();

            return OverlapTest(SPELL_TYPE_INDEX.Spell_4406, inputTarget, TargetBattle);
        }

        public override BUFF_RETURN OverlapTest(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleTarget)
        {


            // The lookup always uses Spell_4406. A found instance is refreshed in place instead of
            // a second bonus being added.
            GameActionBuffBase buff = ((GameActionBuffBase)(objectBattleTarget.GetBuff(SPELL_TYPE_INDEX.Spell_4406)));
            if (buff != null)
            {
                buff.delayTime = buff.TotalTime = TotalTime;
                _TargetObject.StartSpell(SPELL_INDEX, TotalTime, buffKey);

                BLK_SUM blk = objectBattleTarget.GetBLK_SUM();

                if (blk != null)
                {
                    // The old bonus comes off before Calculate, so the new percentage is taken
                    // from the total without it. With a base of 100 and Act_Value 20, the first
                    // cast adds 20. A recast removes 20, reads 100 again and re-adds 20 rather
                    // than 24.
                    blk.DelincreaseValue(buff.AttackValue);
                }

                blk.Calculate();
                float blk_value = blk.GetValue();

                if (Act_Value != 0.0f)
                {
                    AttackValue = blk_value * (Act_Value * 0.01f);
                }

                // Storing the value on the running buff keeps its later removal in step with what
                // is now added.
                buff.AttackValue = AttackValue;
                blk.AddincreaseValue(AttackValue);

                return BUFF_RETURN.Already;
            }

            BLK_SUM firstBlk = objectBattleTarget.GetBLK_SUM();
            if (firstBlk == null) { return BUFF_RETURN.Fail; }

            firstBlk.Calculate();
            float firstBlkValue = firstBlk.GetValue();

            if (Act_Value != 0.0f)
            {
                AttackValue = firstBlkValue * (Act_Value * 0.01f);
            }

            firstBlk.AddincreaseValue(AttackValue);
            return BUFF_RETURN.Success;
        }

        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle myBattle = _baseObject.BATTLE;
            if (myBattle == null) { return BUFF_RETURN.Fail; }
            myBattle.ReCalculate();

            ObjectBattle TargetBattle = _TargetObject.BATTLE;
            if (TargetBattle == null) { return BUFF_RETURN.Fail; }
            TargetBattle.ReCalculate();

            return OverlapTest2(SPELL_TYPE_INDEX.Spell_4406, inputTarget, TargetBattle);
        }
        /// <summary>
        /// Refreshes the running buff's times but, unlike OverlapTest, does not restart the spell
        /// display or recompute AttackValue from Act_Value. It keeps the larger stored bonus, so an
        /// old 20 and a new 15 leave 20 on the block total.
        /// </summary>
        public BUFF_RETURN OverlapTest2(SPELL_TYPE_INDEX inputSpellTypeINdex, BaseObject inputTarget, ObjectBattle objectBattleTarget)
        {
            GameActionBuffBase buff = ((GameActionBuffBase)(objectBattleTarget.GetBuff(SPELL_TYPE_INDEX.Spell_4406)));
            if (buff != null)
            {
                buff.delayTime = buff.TotalTime = TotalTime;
                BLK_SUM blk = objectBattleTarget.GetBLK_SUM();

                if (blk != null)
                {
                    blk.DelincreaseValue(buff.AttackValue);
                }

                blk.Calculate();
                float blk_Value = blk.GetValue();

                if (buff.AttackValue < AttackValue)
                {
                    buff.AttackValue = AttackValue;
                }

                blk.AddincreaseValue(buff.AttackValue);

                return BUFF_RETURN.Already;
            }

            BLK_SUM firstBlk = objectBattleTarget.GetBLK_SUM();
            if (firstBlk == null) { return BUFF_RETURN.Fail; }

            firstBlk.Calculate();
            float firstBlkValue = firstBlk.GetValue();
            // A first application through ReInit adds AttackValue as it stands, without deriving
            // it from the block total.
            firstBlk.AddincreaseValue(AttackValue);
            return BUFF_RETURN.Success;
        }

        /// <summary>
        /// Takes the bonus back without playing the end effect that Excute plays.
        /// </summary>
        public override void FinalSteal()
        {

            if (_TargetObject != null)
            {
                ObjectBattle TargetBattle = _TargetObject.BATTLE;
                if (TargetBattle != null)
                {
                    BLK_SUM firstBlk = TargetBattle.GetBLK_SUM();
                    if (firstBlk != null)
                    {
                        firstBlk.DelincreaseValue(AttackValue);
                    }
                }
            }
        }

        public override void Excute(GameObject input)
        {
            if (_TargetObject != null)
            {
                ObjectBattle TargetBattle = _TargetObject.BATTLE;
                if (TargetBattle != null)
                {
                    BLK_SUM firstBlk = TargetBattle.GetBLK_SUM();
                    if (firstBlk != null)
                    {
                        firstBlk.DelincreaseValue(AttackValue);
                    }
                }
            }
            Play_EndFX();
        }
    }
}
