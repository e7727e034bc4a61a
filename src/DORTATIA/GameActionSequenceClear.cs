/*
 * When executed, calls ClearSequenceGameAction on the input object's ObjectProcess; a null input
 * or an object without that component is left unchanged.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionSequenceClear : IGameAction
    {
        public GameActionSequenceClear()
        {
        }

        public override void Excute(GameObject input)
        {
            if (input == null)
                return;

            ObjectProcess process = input.GetComponent<ObjectProcess>();
            if (process != null)
            {
                process.ClearSequenceGameAction();
            }

        }

    }
}
