/*
 * An IGameAction whose constructor, Start and Update all have empty bodies.
 */
using UnityEngine;


namespace DORTATIA
{
    public class GameActionRange : IGameAction
    {
        public GameActionRange()
        {
        }

        void Start()
        {
        }
        void Update()
        {

        }
    }
}
