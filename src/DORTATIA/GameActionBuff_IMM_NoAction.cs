using System.Xml.Serialization;
using System.Reflection.Emit;

using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// Immunity buff tracked as Spell_4305; effects play before the overlap test.
    /// </summary>
    public class GameActionBuff_IMM_NoAction : GameActionBuffBase
    {
        GameObject _baseGameObject;
        BaseObject _baseObject;

        public GameActionBuff_IMM_NoAction()
        {

        }
        // Buff 를 시전 한 object 와 이를 적용 받는 target 2가지의 정보가 온다

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            // A null caster throws here before the target check.
            _baseGameObject = _baseObject.gameObject;
            _TargetObject = inputTarget;

            //대상이 없는 경우 처리 검토
            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataTarget = _TargetObject.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }

            //시작할때 1회 출력
            Play_StartFX();

            //지속되는 이펙트 출력
            Play_KeepFX();



            //이미 버프가 걸려 있는지 여부 체크
            return OverlapTest(SPELL_TYPE_INDEX.Spell_4305, inputTarget, dataTarget);
        }

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN ReInit(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _TargetObject = inputTarget;

            //대상이 없는 경우 처리 검토
            if (_TargetObject == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataAction = _baseObject.BATTLE;
            if (dataAction == null)
            {
                return BUFF_RETURN.Fail;
            }

            ObjectBattle dataTarget = _TargetObject.BATTLE;
            if (dataTarget == null)
            {
                return BUFF_RETURN.Fail;
            }

            // Only ReInit requires the caster's battle data and recalculates both sides.
            dataAction.ReCalculate();


            dataTarget.ReCalculate();

            //이미 버프가 걸려 있는지 여부 체크
            return OverlapTest(SPELL_TYPE_INDEX.Spell_4305, inputTarget, dataTarget);
        }


        // 소멸 될때 한번만 호출 된다.
        // Buff object가 Destory 되기전 효과를 위해서 추가 함.(컴파일러에 의해 처리가 틀림.)
        private void Awake()
        {
        }

        public override void Final()
        {
        }

        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }


    }
}
