/*
 * Tracks game actions in two lists, idle and running, moving entries between them and destroying
 * every entry in both on release. The lists are created in Awake, so calls made before the
 * component wakes find null lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class GameObjectPoolForAction : MonoBehaviour
	{
		protected List<IGameAction> objectsPoolData;
		protected List<IGameAction> objectsRunData;

		void Awake()
		{
			objectsPoolData = new List<IGameAction>();
			objectsRunData = new List<IGameAction>();
		}

		public void MoveToPool(IGameAction inputData)
		{
			objectsPoolData.Add(inputData);
			objectsRunData.Remove(inputData);
		}

		public void MoveToRun(IGameAction inputData)
		{
			objectsRunData.Add(inputData);
			objectsPoolData.Remove(inputData);
		}

		/// <summary>
		/// Destroys running entries first and then idle ones, and empties both lists so that no
		/// destroyed object stays referenced.
		/// </summary>
		public void Release_Action()
		{
			for (int i = 0; i < objectsRunData.Count; i++)
			{
				IGameAction action = objectsRunData[i];
				if (action != null)
				{
					Destroy(action);
				}
				action = null;
			}

			objectsRunData.Clear();

			for (int i = 0; i < objectsPoolData.Count; i++)
			{
				IGameAction action = objectsPoolData[i];
				if (action != null)
				{
					Destroy(action);
				}
				action = null;
			}

			objectsPoolData.Clear();
		}

		public List<IGameAction> OBJECT_POOL_DATA { get { return objectsPoolData; } }
	}
}
