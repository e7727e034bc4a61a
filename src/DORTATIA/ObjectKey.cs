/*
 * Registers this GameObject with the shared GameObjectManager under a key built from its name and
 * x and z position; KEY stays 0 until Init runs.
 */
using UnityEngine;
namespace DORTATIA
{
    public class ObjectKey : MonoBehaviour
    {
        public int KEY { get; set; }
        // Use this for initialization
        void Start()
        {

        }

        public void Init()
        {
            string name = gameObject.name.ToString();
            Vector3 pos = gameObject.transform.position;
            KEY = GameUtil.GetInstace.UniqueKey3(gameObject.name.ToString(), pos.x, pos.z);
            MonoSingleton<GameObjectManager, DontDestroyable>.inst.AddGameObject(KEY, gameObject);
        }
    }
}
