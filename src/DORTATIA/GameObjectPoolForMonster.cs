/*
 * Pools monster objects with the base pool's running and idle lists. Each Update returns a running
 * entry to the idle list once its monster is both dead and deactivated, and ReleaseMonsterPool
 * hands idle objects to GameObjectManager.
 */
using UnityEngine;

namespace DORTATIA
{
	public class GameObjectMonsterPoolData
	{
		public string name;
		public int DataKeyByname;
		public GameObject _gameObject;
		public MONSTER_POOL_DATA_TYPE _type;
		public float time = 1.0f;

		public void SetPos(Vector3 pos)
		{
			if (_gameObject != null)
			{
				_gameObject.transform.position = pos;
			}
		}

		public void SetRot(Quaternion rot)
		{
			if (_gameObject != null)
			{
				_gameObject.transform.rotation = rot;
			}
		}
		
		/// <summary>
		/// Ends only when the object has a MonsterObject with HP at or below zero and is inactive
		/// in the hierarchy; a dead monster that is still shown stays running.
		/// </summary>
		public bool IsEnd()
		{
			if (_gameObject != null)
			{
				var monsObject = _gameObject.GetComponent<MonsterObject>();
				if (monsObject && monsObject.HP <= 0)
				{
					if (!_gameObject.activeInHierarchy)
						return true;
				}
			}

			return false;
		}
	}

	public class GameObjectPoolForMonster : GamePool<GameObjectMonsterPoolData>
	{
		private MonsterLoader _monsterLoader;

		public GameObjectPoolForMonster(int TotalObjectCount, MonsterLoader monsterLoader)
			: base(TotalObjectCount)
		{
			_monsterLoader = monsterLoader;
		}

		private float _poolclearTimer = 0.0f;

		public override void Update()
		{
			for (int i = 0; i < RunCount; i++)
			{
				GameObjectMonsterPoolData data = objectsRunData[i];

				if (data == null)
					continue;

				if (data.IsEnd() == true)
				{
					// Uses the base MoveToPool, which leaves the object's active state unchanged.
					MoveToPool(data);
				}
			}
		}

		public void ReleaseMonsterPool()
		{
			if (OBJECT_POOL_DATA.Count > 0)
			{
				for (int i = 0; i < OBJECT_POOL_DATA.Count; i++)
				{
					GameObjectMonsterPoolData poolData = OBJECT_POOL_DATA[i];
					if (poolData == null)
						continue;

					MonoSingleton<GameObjectManager, DontDestroyable>.inst.RemoveGameObject(OBJECT_POOL_DATA[i]._gameObject);
				}

				OBJECT_POOL_DATA.Clear();
			}

			if (objectPoolList.Count > 0)
			{
				objectPoolList.Clear();
			}
		}
	}
}
