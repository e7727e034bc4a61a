/*
 * Load fetches the prefab at the Resources path Prefab/Projectile, instantiates it at the given
 * position with no rotation, and returns the copy after GameUtil.NameRecoverReturn; Excute does
 * nothing.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GameActionProjectile : IGameAction
    {
        private GameObject _Target;

        private string bastPath = "Prefab/";
        private string battleFieldName = "Projectile";

        public GameActionProjectile()
        {

        }
        private GameObject Load(Vector3 pos)
        {
            GameObject obj = (GameObject)Resources.Load(bastPath + battleFieldName);
            GameObject newAttackField = (GameObject)GameObject.Instantiate(obj, pos, Quaternion.identity);

            return GameUtil.NameRecoverReturn(newAttackField);
        }

        public override void Excute(GameObject input)
        {
            
        }
    }
}
