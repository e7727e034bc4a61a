/*
 * When executed, finds the input's BaseObject and calls ChangeWeapon on its WEAPON with
 * weaponType; a null input or no BaseObject changes nothing.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionSwapWeapon : IGameAction
    {
        public WEAPON_TYPE weaponType;

        public GameActionSwapWeapon()
        {
            
        }

        public override void Excute(GameObject input)
        {
            if (input == null)
                return;

            BaseObject baseObject = input.GetComponent<BaseObject>();
            if (baseObject != null)
            {
                baseObject.WEAPON.ChangeWeapon( weaponType );               
            }

        }

    }
}
