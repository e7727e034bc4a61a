/*
 * As soon as this object starts, it loads the scene named by DataManager's NEXT_MAP_NAME.
 */
using UnityEngine;

namespace DORTATIA
{
    public class EmptySceneLoad : MonoBehaviour {

        // Use this for initialization
        void Start()
        {
            Application.LoadLevel(MonoSingleton<DataManager, DontDestroyable>.inst.NEXT_MAP_NAME);
        }
    }

}
