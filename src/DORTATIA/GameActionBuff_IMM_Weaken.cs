/*
 * Weaken buff that changes no stat in the code shown. Init and ReInit record the caster and
 * target, fail when the target has no BATTLE, and return whatever OverlapTest decides for
 * Spell_4307. Excute only plays the end effect.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_IMM_Weaken : GameActionBuffBase
    {
        /// <summary>
        /// Init sets this along with _baseObject, but ReInit refreshes only _baseObject, so this
        /// keeps the GameObject from the first Init.
        /// </summary>
        GameObject _baseGameObject = null;
        BaseObject _baseObject = null;

        public GameActionBuff_IMM_Weaken()
        { }


        //최초 사용시 인잇을 불릴 것임 
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = inputBaseObject.gameObject;

            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;


            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;


            //버프 같은게 팟팟 나오는 류의 것들이 필요할 것임 아래는 예시임 다른 버프에서는 지워도됨
            //==========
            Play_StartFX();
            // Start and keep effects play before OverlapTest runs, so they appear whatever it
            // returns.
            Play_KeepFX();
            return OverlapTest(SPELL_TYPE_INDEX.Spell_4307, inputTarget, ob);
        }


        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;

            _TargetObject = inputTarget;
            if (_TargetObject == null)
                return BUFF_RETURN.Fail;

            ObjectBattle ob_Base = _baseObject.BATTLE;
            if (ob_Base == null)
                return BUFF_RETURN.Fail;

            ObjectBattle ob = _TargetObject.BATTLE;
            if (ob == null)
                return BUFF_RETURN.Fail;

            // Unlike Init, a refresh makes both caster and target recalculate their battle stats
            // before the overlap check.
            ob_Base.ReCalculate();
            ob.ReCalculate();
            return OverlapTest(SPELL_TYPE_INDEX.Spell_4307, inputTarget, ob);
        }



        void Awake()
        {
        }

        public override void Final()
        { }

        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
