/*
 * Init reports Success without storing the caster or target; Excute only calls Play_EndFX.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionBuff_CoolD_Per_WIS_P : GameActionBuffBase
    {
        public override BUFF_RETURN Init(BaseObject inputBaseObject, BaseObject inputTarget)
        {
            return BUFF_RETURN.Success;
        }

        public override void Excute(GameObject input)
        {
            Play_EndFX();
        }
    }
}
