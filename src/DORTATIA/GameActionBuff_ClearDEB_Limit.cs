/*
 * Clears a time-limited debuff on the target: both battle components are recalculated, then
 * Act_Value as an int and spellName go to the target's SetClearDeBuffLimit. Init returns Fail when
 * the target or either battle component is null, and Success otherwise. Play_StartFX is a
 * coroutine. It loads the start effect at the target's StartFX node through the GameObjectManager
 * singleton, then ends the effect at once or keeps it attached. It then starts the spell on the
 * target with delayTime. Excute only plays the end effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
    //deBuff기간제한 클리어
    public class GameActionBuff_ClearDEB_Limit : GameActionBuffBase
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

            // Act_Value is a float cast to int, which truncates toward zero, so 2.9 is passed as
            // 2.
            objectBattleMonster.SetClearDeBuffLimit((int)Act_Value, spellName);
     
            return BUFF_RETURN.Success;
        }

        public override IEnumerator Play_StartFX()
        {
            if (_TargetObject == null)
                yield break;

            // The key is read before the asynchronous load, so a change of key during the wait can
            // be detected afterwards.
            int TargetKey = _TargetObject.OBJECTKEY.KEY;

            GameObjectManager Manager = MonoSingleton<GameObjectManager, DontDestroyable>.inst;
            Transform trans = GameUtil.GetNodeTransform(_TargetObject.gameObject, ResourcePosition_StartFX);

            GameObjectEffectPoolData effectObject = null;
            // Waits for the pooled effect to load; the callback stores the result, and
            // effectObject stays null if nothing is returned.
            yield return Manager.StartCoroutine(Manager.ShowLoadEffectPoolData(
                delegate (GameObjectEffectPoolData returnGamebject)
                {
                    effectObject = returnGamebject;
                }
                , StartFX, trans, trans.rotation));

            if (effectObject != null) 
            {
                // With no delay the effect is ended at once. Otherwise it is kept in effectStartFX
                // and parented to the node with zero local offset, so it moves with the target.
                if (delayTime <= 0)
                {
                    EndEffect(effectObject);
                }
                else 
                {
                    effectStartFX = effectObject;
                    effectStartFX._gameObject.transform.parent = trans;
                    effectStartFX._gameObject.transform.localPosition = Vector3.zero;
                }
            }

            // A changed key means the object now stands for another target, so no spell is started
            // on it.
            if (TargetKey != _TargetObject.OBJECTKEY.KEY)
                yield break;

            // A non-beneficial spell on a target immune to all debuffs starts with zero delay.
            if (SpellEffectType != SPELL_EFFECT_TYPE.Beneficial && _TargetObject.AllDebuffImmune == ALL_DEBUFF_IMMUNE.Immune)
            {
                delayTime = 0f;
            }

            _TargetObject.StartSpell(SPELL_INDEX, delayTime, buffKey);
        }

        public override void Excute(GameObject input)
        {
            // The input object is not used; only the end effect is played.
            Play_EndFX();
        }
    }
}
