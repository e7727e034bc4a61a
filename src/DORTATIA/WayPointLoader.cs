/*
 * Instantiates the WayPoint prefab from the Resources folder PreFab at a given position with no
 * rotation and returns the new object.
 */
using UnityEngine;

namespace DORTATIA
{
    public class WayPointLoader : MonoBehaviour
    {
        string bastPath = "PreFab/";
        string waypointname = "WayPoint";

        public GameObject Load(Vector3 pos)
        {

            GameObject baseMap = Resources.Load(bastPath + waypointname) as GameObject;
            GameObject resultMap = Instantiate(baseMap, pos, Quaternion.identity) as GameObject;
            return GameUtil.NameRecoverReturn(resultMap);
        }
    }
}
