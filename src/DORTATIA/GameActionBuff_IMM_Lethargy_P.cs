using System.Xml.Serialization;
using System.Reflection.Emit;

using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// Passive form with no checks or overlap test; it always reports Success.
    /// </summary>
    public class GameActionBuff_IMM_Lethargy_P : GameActionBuffBase
    {
        GameObject _baseGameObject;
        BaseObject _baseObject;

        public GameActionBuff_IMM_Lethargy_P()
        {

        }
        // Buff 를 시전 한 object 와 이를 적용 받는 target 2가지의 정보가 온다

        //객체가 생성 될때 한번 호출 된다.
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            _baseObject = inputBaseObject;
            _baseGameObject = _baseObject.gameObject;
            _TargetObject = inputTarget;

            //시작할때 1회 출력
            Play_StartFX();

            //지속되는 이펙트 출력
            Play_KeepFX();


            return BUFF_RETURN.Success;
        }


        // 소멸 될때 한번만 호출 된다.
        // Buff object가 Destory 되기전 효과를 위해서 추가 함.(컴파일러에 의해 처리가 틀림.)
        private void Awake()
        {
        }

        public override void Final()
        {
        }

        /// <summary>
        /// Unlike the other immunity buffs, no end effect plays here.
        /// </summary>
        public override void Excute(GameObject input)
        {
        }


    }
}
