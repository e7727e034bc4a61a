/*
 * Switches which weapon models a character shows. Each cWeapon entry, set in the Inspector, links
 * a WEAPON_TYPE to node sets holding the weapon object and its effect objects. InitWeapon picks
 * the base weapon, records it as both the base and the current type, and hides every other type's
 * weapons. ChangeWeapon hides the current type's nodes, shows the requested type's nodes with
 * their effects and updates the current type, while RestoreWeapon returns to the base type.
 */
using UnityEngine;

namespace DORTATIA
{
    [System.Serializable]
    public class cWeaponSet
    {
        public GameObject NodeParent;
        public GameObject NodeWeapon;
        public GameObject NodeWeaponIconFX;
        public GameObject NodeEnableFX;
        public GameObject NodeDisableFX;
    }

    [System.Serializable]
    public class cWeapon
    {
        public WEAPON_TYPE WeaponType;
        public cWeaponSet[] WeaponSet;
    }

    public class ObjectWeapon : MonoBehaviour {
        [SerializeField]
        cWeapon[] weaponSetting;

        private WEAPON_TYPE currentWeaponType;

        public WEAPON_TYPE BaseWeaponType
        {
            get;
            set;
        }

	    void Awake () {
	    }

	    void Start () {
	    }	

        public void InitWeapon(OBJECT_KIND ObjKind, WEAPON_TYPE BaseWeapon = default(WEAPON_TYPE))
        {
            // Heroes ignore the BaseWeapon argument: their weapon comes from the costume selected
            // in DataManager, falling back to DataManager's BaseWeapon when the table has no entry
            // for that costume.
            if (ObjKind == OBJECT_KIND.HERO)
            {
                CostumeInfoData infoData
                    = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex);
                if (infoData != null)
                {
                    BaseWeaponType = currentWeaponType
                        = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBaseWeapon(infoData.CharacterTarget);
                }
                else
                {
                    BaseWeaponType = currentWeaponType
                        = MonoSingleton<DataManager, DontDestroyable>.inst.BaseWeapon;
                }
            }
            else
            {
                BaseWeaponType = currentWeaponType 
                    = BaseWeapon;
            }

            // Only other types' weapon nodes are hidden; the base type's nodes keep whatever
            // active state they already have, and no effect node is touched.
            foreach (cWeapon weapon in weaponSetting)
            {
                if (weapon.WeaponType != BaseWeaponType)
                {
                    foreach (cWeaponSet weaponSet in weapon.WeaponSet)
                    {
                        weaponSet.NodeWeapon.SetActive(false);
                    }
                }
            }
        }

        public cWeaponSet[] GetWeapon(WEAPON_TYPE weaponType)
        {
            for (int i = 0; i < weaponSetting.Length; i++)
            {
                if (weaponSetting[i].WeaponType == weaponType)
                {
                    return weaponSetting[i].WeaponSet;
                }
            }

            return null;
        }

        public void ChangeWeapon(WEAPON_TYPE weaponType)
        {
            // Requesting the type already shown returns at once, so no effect is replayed.
            if (weaponType == currentWeaponType)
                return;

            // GetWeapon returns null for a type without an entry, so both the current and the
            // requested type need an entry in weaponSetting. NodeDisableFX and NodeEnableFX must
            // be set on each set, while NodeWeaponIconFX is checked and may be left empty.
            foreach (cWeaponSet weaponSet in GetWeapon(currentWeaponType))
            {
                if (weaponSet != null)
                {
                    weaponSet.NodeWeapon.SetActive(false);
                    weaponSet.NodeDisableFX.particleSystem.Clear();
                    weaponSet.NodeDisableFX.particleSystem.Play();
                }
            }

            foreach (cWeaponSet weaponSet in GetWeapon(weaponType))
            {
                if (weaponSet != null)
                {
                    weaponSet.NodeWeapon.SetActive(true);
                    if (weaponSet.NodeWeaponIconFX)
                    {
                        weaponSet.NodeWeaponIconFX.particleSystem.Clear();
                        weaponSet.NodeWeaponIconFX.particleSystem.Play();
                    }
                    weaponSet.NodeEnableFX.particleSystem.Clear();
                    weaponSet.NodeEnableFX.particleSystem.Play();
                }
            }

            currentWeaponType = weaponType;
        }

        public void RestoreWeapon()
        {
            ChangeWeapon(BaseWeaponType);
        }
    }
}
