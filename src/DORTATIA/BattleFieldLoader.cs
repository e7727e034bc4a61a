/*
 * Creates the battlefield from the prefab at the Resources path "Prefab/BattleField", placed at a
 * given position with no rotation, either returned directly or passed to a callback from a
 * coroutine. The coroutine form also turns off any SphereCollider on the copy before handing it
 * over.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public class BattleFieldLoader : MonoBehaviour 
	{
		string bastPath = "Prefab/";
		string battleFieldName = "BattleField";
		
		public BattleFieldLoader()
		{
		}
		
		public GameObject Load(Vector3 pos)
		{
			GameObject obj = (GameObject)Resources.Load(bastPath+battleFieldName);
			GameObject	newObj = (GameObject)Instantiate(obj, pos,Quaternion.identity);
			
			return GameUtil.NameRecoverReturn(newObj);
		}
		
		/// <summary>
		/// The callback runs before the single yield, so the caller receives the object in the same
		/// frame the coroutine starts.
		/// </summary>
		public IEnumerator Load(Action<GameObject> returnGameObject, Vector3 pos)
		{
			GameObject baseMap = (GameObject)Resources.Load(bastPath+battleFieldName);
			GameObject resultMap = (GameObject)Instantiate(baseMap, pos,Quaternion.identity);
			SphereCollider collider = resultMap.GetComponent<SphereCollider>();
			if(collider) {
				collider.isTrigger = false;
				collider.enabled = false;
			}

			returnGameObject (GameUtil.NameRecoverReturn(resultMap));

			yield return null;
		}
		
	}
}
