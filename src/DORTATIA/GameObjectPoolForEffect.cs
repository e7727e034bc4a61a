/*
 * Pools particle effect objects. The pool moves each entry between a running list and an idle
 * list, activating the object on run and deactivating it on return. Each Update checks every
 * running entry for its end, by time or by its particle system stopping, stops and clears all
 * particles under it, and returns it to the idle list. Idle objects go to GameObjectManager for
 * removal, a few at a time in PoolCleaner or all at once in ReleaseEffectPool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	// -------------------------------------
	// Effect 실행/정지를 위한 데이터
	// -------------------------------------
	public class GameObjectEffectPoolData
	{
		public string name;
		public int DataKeyByname;
		public GameObject _gameObject;
		public EFFECT_POOL_DATA_TYPE _type;
		public float time = 1.0f;

		private float tempDurationTime = 0.0f;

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
		/// Puts the elapsed time ten seconds past the lifetime so that the next IsEnd reports the
		/// end; with time 1.0 the counter becomes 11.0.
		/// </summary>
		public void SetEndDuration()
		{
			tempDurationTime = time + 10.0f;
		}

		/// <summary>
		/// Ends at once when the object is gone or its root particle system is not playing.
		/// Otherwise it adds this frame's delta and ends once the total reaches time: with time 1.0
		/// at 60 frames per second that takes about 60 calls. Each true result resets the counter
		/// so the entry can be reused.
		/// </summary>
		public bool IsEnd()
		{
			if (_gameObject != null)
			{
				if (_gameObject.particleSystem != null)
				{
					if (_gameObject.particleSystem.isPlaying == false)
					{
						_gameObject.particleSystem.Stop();
						_gameObject.particleSystem.Clear();
						tempDurationTime = 0;
						return true;
					}
				}

				tempDurationTime += Time.deltaTime;

				if (tempDurationTime < time)
					return false;

				tempDurationTime = 0;

				return true;
			}

			tempDurationTime = 0;

			return true;
		}
	}

	// -------------------------------------
	// Effect 데이터를 관리하는 Pooling
	// -------------------------------------
	public class GameObjectPoolForEffect : GamePool<GameObjectEffectPoolData>
	{
		private GameFxLoader _effectLoader;

		public GameObjectPoolForEffect(int TotalObjectCount, GameFxLoader EffectLoader)
			: base(TotalObjectCount)
		{
			_effectLoader = EffectLoader;
		}

		public override void MoveToPool(GameObjectEffectPoolData inputData)
		{
			if (inputData._gameObject == null)
				return;

			inputData._gameObject.SetActive(false);

			objectsPoolData.Add(inputData);
			objectsRunData.Remove(inputData);
		}

		public override void MoveToRun(GameObjectEffectPoolData inputData)
		{
			if (inputData._gameObject == null)
				return;

			objectsRunData.Add(inputData);
			objectsPoolData.Remove(inputData);


			inputData._gameObject.SetActive(true);
		}

		private float _poolclearTimer = 0.0f;
		private const float _poolClearInterval = 10.0f;

		public override void Update()
		{
			// 이펙트 종료처리
			for (int i = 0; i < RunCount; i++)
			{
				GameObjectEffectPoolData data = objectsRunData[i];

				if (data == null)
					continue;

				if (data.IsEnd() == true)
				{
					if (data._gameObject != null)
					{
						// GetComponentsInChildren includes the root, so the root's particles are
						// stopped as well.
						ParticleSystem[] ps = data._gameObject.transform.GetComponentsInChildren<ParticleSystem>();
						for (int j = 0; j < ps.Length; j++)
						{
							ps[j].Stop();
							ps[j].Clear();
						}

					}

					if (data._gameObject != null)
					{
						MoveToPool(data);
					}
				}
			}
		}

		/// <summary>
		/// Once the timer exceeds 10 seconds, removes the two oldest idle entries when more than
		/// 350 are idle, or one entry when more than one is idle. The timer resets only after such
		/// a removal. Oldest means index 0, since MoveToPool appends.
		/// </summary>
		private void PoolCleaner()
		{
			_poolclearTimer += Time.deltaTime;

			if (_poolclearTimer > _poolClearInterval)
			{
				if (objectsPoolData.Count > 350)
				{
					GameObjectEffectPoolData data = objectsPoolData[0];

					if (data != null)
					{
						MonoSingleton<GameObjectManager, DontDestroyable>.inst.RemoveGameObject(data._gameObject);
						objectsPoolData.Remove(data);
					}

					data = objectsPoolData[0];

					if (data != null)
					{
						MonoSingleton<GameObjectManager, DontDestroyable>.inst.RemoveGameObject(data._gameObject);
						objectsPoolData.Remove(data);
					}

					_poolclearTimer = 0.0f;
				}
				else if (objectsPoolData.Count > 1)
				{
					GameObjectEffectPoolData data = objectsPoolData[0];

					if (data != null)
					{
						MonoSingleton<GameObjectManager, DontDestroyable>.inst.RemoveGameObject(data._gameObject);
						objectsPoolData.Remove(data);
					}

					_poolclearTimer = 0.0f;
				}
			}
		}

		/// <summary>
		/// Only idle entries are removed, and running ones stay in objectsRunData; the string-keyed
		/// dictionary is cleared too.
		/// </summary>
		public void ReleaseEffectPool()
		{
			if (OBJECT_POOL_DATA.Count > 0)
			{
				for (int i = 0; i < OBJECT_POOL_DATA.Count; i++)
				{
					GameObjectEffectPoolData poolData = OBJECT_POOL_DATA[i];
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
