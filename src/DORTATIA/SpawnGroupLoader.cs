/*
 * Instantiates the SpawnGroup prefab from Resources at a given position with no rotation, either
 * returning it directly or passing it to a callback from a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;

namespace DORTATIA
{
    public class SpawnGroupLoader : MonoBehaviour
    {
        string bastPath = "Prefab/";
        string SpawnGroupname = "SpawnGroup";

        public GameObject Load(Vector3 pos)
        {

            GameObject baseMap = Resources.Load(bastPath + SpawnGroupname) as GameObject;
            GameObject resultMap = Instantiate(baseMap, pos, Quaternion.identity) as GameObject;
            return GameUtil.NameRecoverReturn(resultMap);
        }
        /// <summary>
        /// The callback runs in the coroutine's first step, before its only yield, so the object
        /// exists in the same frame the coroutine starts.
        /// </summary>
        public IEnumerator Load(Action<GameObject> returnGameObject, Vector3 pos)
        {
            GameObject baseMap = Resources.Load(bastPath + SpawnGroupname) as GameObject;
            GameObject resultMap = Instantiate(baseMap, pos, Quaternion.identity) as GameObject;

            returnGameObject(GameUtil.NameRecoverReturn(resultMap));
            yield return null;
        }
    }
}
