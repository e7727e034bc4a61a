/*
 * Instantiates the Spawn prefab from Resources at a given position with no rotation, returning it
 * directly or through a coroutine callback.
 */
using UnityEngine;
using System;
using System.Collections;

namespace DORTATIA
{
    public class SpawnLoader : MonoBehaviour
    {
        string bastPath = "Prefab/";
        string waypointname = "Spawn";

        /// <summary>
        /// When the prefab is not found, Resources.Load gives null and Instantiate throws.
        /// </summary>
        public GameObject Load(Vector3 pos)
        {

            GameObject baseMap = Resources.Load(bastPath + waypointname) as GameObject;
            GameObject resultMap = Instantiate(baseMap, pos, Quaternion.identity) as GameObject;
            return GameUtil.NameRecoverReturn(resultMap);
        }
        public IEnumerator Load(Action<GameObject> returnGameObject, Vector3 pos)
        {
            GameObject baseMap = Resources.Load(bastPath + waypointname) as GameObject;
            GameObject resultMap = Instantiate(baseMap, pos, Quaternion.identity) as GameObject;

            returnGameObject(GameUtil.NameRecoverReturn(resultMap));
            yield return null;
        }

    }
}
