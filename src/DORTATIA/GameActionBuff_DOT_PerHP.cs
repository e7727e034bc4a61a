/*
 * Deals damage over time scaled by the target's maximum HP. Init builds one per-tick damage figure
 * in AttackValue, Run applies it whenever the frame time gathered in tempTickTime passes tickTime,
 * and Excute plays the end effect. When Act_Value is 0 the caster's GetDamage is used as the base
 * instead. Either base then goes through the same defense, crit, block and Resilience steps before
 * the accuracy roll.
 */
using UnityEngine;

namespace DORTATIA
{
    // DOT: 持续性放电攻击
    public class GameActionBuff_DOT_PerHP : GameActionBuffBase
    {
        private float tempTickTime = 0.0f;

        //-------------------------------------------------
        public GameActionBuff_DOT_PerHP()
        {

        }
        //-------------------------------------------------
        // 1. 计算数值
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            if (_TargetObject == null) return BUFF_RETURN.Fail;

            Play_StartFX();

            Play_KeepFX();

            ObjectBattle baseObj = _baseObject.BATTLE;
            if (baseObj == null) return BUFF_RETURN.Fail;

            ObjectBattle target = inputTarget.BATTLE;
            if (target == null) return BUFF_RETURN.Fail;

            baseObj.ReCalculate();
            target.ReCalculate();

            // The target's BaseObject is fetched from the ObjectBattle's game object. Without one,
            // Init fails before any value is set.
            BaseObject _baseObject2 = target.gameObject.GetComponent<BaseObject>();
            if (_baseObject2 == null) return BUFF_RETURN.Fail;

            if (Act_Value != 0)
            {
                // The percent is taken before mitigation: MAXHP 10000 with Act_Value 5 gives 500,
                // plus the caster's passive attack value for the weapon group, and that sum then
                // enters GetDamageFinal.
                AttackValue = _baseObject2.MAXHP * (Act_Value * 0.01f);
                AttackValue += baseObj.GetAttackValuePassive(weaponGroup);
            }
            else
            {
                AttackValue = baseObj.GetDamage(weaponGroup);   // 行动力攻击力（武器）
            }

            DMG_DEF damageFinal = baseObj.GetDamageFinal(AttackValue, target.GetDEf_SUM(), target.GetResist(weaponGroup), target.GetResistPassive(weaponGroup));
            //暴击系数		
            CRI_DMG_Ratio ObratioFinal = baseObj.GetDamageFinalCri(damageFinal);
            // 伤害计算:附加所有仲裁结果最终的损伤-对象的[防挡系数]
            AttackValue = baseObj.GetDamageFinalCriBLK(ObratioFinal, target.GetBLK_SUM());

            GetBlk(baseObj);
            IsCritical(ObratioFinal);

            // 承受补正幅度=承受补正幅度/[1+抗性/100]	
            AttackValue = Resilience(AttackValue, baseObj, target);

            // A resisted roll returns before OverlapTest, though AttackValue is already set and
            // both start effects have played.
            if (!GetEffAcc(Rate, baseObj, target, weaponGroup))
                return BUFF_RETURN.Resist;

            return OverlapTest(SPELL_TYPE_INDEX.Spell_1102, inputTarget,target);
        }
        // 2. 实际执行
        public override bool Run(GameObject inputObject, float deltaTime)
        {
            tempTickTime += deltaTime;

            // The reset to 0 drops any overshoot: tickTime 0.5 with 0.2-second frames fires at 0.6
            // on the third frame and discards the extra 0.1.
            if (tempTickTime > tickTime)
            {
                tempTickTime = 0.0f;

                if (_TargetObject == null) return false;

                if (_baseObject == null)
                {
                    return false;
                }

                // Returning true here skips the damage and also base.Run for this frame.
                if (_TargetObject.BATTLE.IsBuff(SPELL_TYPE_INDEX.Spell_4308))
                {
                    return true;      // 散弹枪特殊效果免伤害效果
                }

                // Each tick shields the stored AttackValue anew, and reflection and SetDamage
                // receive the shielded value in temp.
                float temp = BattleShiledTypeProcess(AttackValue,_baseObject.BATTLE, _TargetObject.BATTLE);

                BattleReflectDamage(temp, _baseObject.BATTLE, _TargetObject.BATTLE);

                _TargetObject.SetDamage(temp,Act_Value, _baseObject,false);

                AddPoint_GuildRaceMode();

                _TargetObject.BATTLE.SetClearSleepDeBuff(SKILL_SLOT.Max);

            }

            if (!base.Run(inputObject, deltaTime)) return false;

            return true;
        }
        // 3. 结束处理
        public override void Excute(GameObject input)
        {
            if (input == null) return;
            if (_TargetObject == null) return;

            Play_EndFX();
        }
    }
}
