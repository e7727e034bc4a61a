/*
 * Supplies particle effects by name from a shared effect pool and loads a new copy from the
 * effects bundle when no pooled copy is available. pop scans the idle list for a matching key,
 * moves a hit to the running list and returns it. Otherwise, if the idle and running lists
 * together are under TOTAL_POOL_COUNT, it runs EffectLoad and registers the new object as running.
 * pop_Lock and pop_UnLock wrap pop, then place the effect, activate it and restart its particles.
 * Start must fetch the pool first, or pop returns nothing.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public class GameFxLoader : MonoBehaviour 
	{
		/// <summary>
		/// Set in Start from the GameObjectManager singleton; pop exits without a result while it
		/// is null.
		/// </summary>
		GameObjectPoolForEffect _effectPool;

		/// <summary>
		/// EffectLoad always keys by the hash of the same fixed effects URL, so this map holds at
		/// most one entry.
		/// </summary>
		private Dictionary<int, AssetBundleRef> _effectBundles = new Dictionary<int, AssetBundleRef> ();
		/// <summary>
		/// pop adds a record here before loading an effect and removes it after registering the
		/// result.
		/// </summary>
		private List<effectloadData> _effectLoadList = new List<effectloadData> ();
		
		public class AssetBundleRef
		{
			public AssetBundle assetBundle = null; 
			public int version = 0;				
			public String url = "";												
			
			public AssetBundleRef (string strUrlIn, int intVersionIn) { 
				url = strUrlIn; 
				version = intVersionIn;
			} 
			public void clear()
			{
				if (assetBundle != null)
					assetBundle.Unload (true);
			}
		};
		
		
		public enum EFFECT_LOAD_PROCESS { 
			READY,
			PROCESS,
			END,
			COUNT,
		};
		
		public class effectloadData
		{
			private string _effectName;
			private Vector3 _pos;
			private Quaternion _rot;
			public EFFECT_LOAD_PROCESS      Process;
			public effectloadData(string inputInfo,Vector3 pos,Quaternion rot)
			{
				_effectName = inputInfo;
				_pos = pos;
				_rot = rot;
			}
			
			public void LoadStart()
			{
				// Advances only from READY to PROCESS; a record at END is not moved back.
				if (Process < EFFECT_LOAD_PROCESS.PROCESS) {
					Process = EFFECT_LOAD_PROCESS.PROCESS;
				}
			}
			
			public void LoadEnd()
			{
				Process = EFFECT_LOAD_PROCESS.END;
			}
		};

		void Start()
		{
			_effectPool = MonoSingleton<GameObjectManager,DontDestroyable>.inst.EFFECT_POOL;
		}
		
		/// <summary>
		/// The callback runs at most once, with either a pooled entry or a newly loaded one. It
		/// does not run when the pool is missing, the pool is full or loading fails.
		/// </summary>
		public IEnumerator pop(Action<GameObjectEffectPoolData> returnGameObject, string inputString, Vector3 pos, Quaternion rot)
		{
			if(_effectPool == null) yield break;
			
			List<GameObjectEffectPoolData> objectPoolData = _effectPool.OBJECT_POOL_DATA;
			List<GameObjectEffectPoolData> objectRunData = _effectPool.OBJECT_RUN_DATA;

			int poolCount 	= objectPoolData.Count;
			int forcount 	= 0;
			// Linear scan of the idle list, comparing each entry's key with the UniqueKey of
			// inputString.
			for(; forcount<poolCount; forcount++)
			{
				GameObjectEffectPoolData tempData = objectPoolData[forcount];
				if(tempData == null) continue;

				if(tempData.DataKeyByname==GameUtil.GetInstace.UniqueKey(inputString))
				{
					// A matching entry whose object is gone is passed to MoveToPool and the scan
					// stops, so a fresh copy is loaded below if capacity allows.
					if(tempData._gameObject==null)
					{
						_effectPool.MoveToPool(tempData);
						break;
					}
					else
					{
						tempData.SetPos(pos);
						tempData.SetRot(rot);
						_effectPool.MoveToRun(tempData);
						returnGameObject(tempData);
						yield break;
					}
				}
			}
			
			// Capacity counts idle and running entries together. For example, with
			// TOTAL_POOL_COUNT 20, 12 idle entries and 8 running ones, 12 + 8 is not below 20, so
			// nothing loads and the callback never runs.
			if(objectPoolData.Count + objectRunData.Count < _effectPool.TOTAL_POOL_COUNT)
			{
				effectloadData tempEffectLoadData = new effectloadData( inputString,pos,rot );
				if(tempEffectLoadData == null) yield break;
				_effectLoadList.Add(tempEffectLoadData);
				// LoadStart and LoadEnd below act on the first record in the list.
				if(_effectLoadList[0] == null) yield break;
				
				_effectLoadList[0].LoadStart();
				
				GameObject effect = null;
				
				// Waits for EffectLoad to finish; the lambda copies its result into effect, which
				// stays null on any failure.
				yield return StartCoroutine(EffectLoad((GameObject returnGamebject)=>
				{
					effect = returnGamebject;
				}, inputString, pos, rot));
				
				if(effect == null) yield break;

				GameObjectEffectPoolData inputData = new GameObjectEffectPoolData();
				inputData.DataKeyByname = GameUtil.GetInstace.UniqueKey(inputString);
				inputData._gameObject = effect;
				inputData.name = inputString;
				// time takes the particle system's duration when the effect's root has one;
				// otherwise it keeps its default.
				if(effect.particleSystem != null) inputData.time = effect.particleSystem.duration;

				// A new effect is registered as running, the same state a pooled hit is moved to
				// above.
				_effectPool.MoveToRun(inputData);
				_effectLoadList[0].LoadEnd();
				_effectLoadList.Remove(tempEffectLoadData);
				returnGameObject(inputData);
			}
		}

		/// <summary>
		/// Uses the same bundle handling as the other loaders, but for one fixed effects bundle URL
		/// and the prefab named inputString, created at pos and rot.
		/// </summary>
		IEnumerator EffectLoad(Action<GameObject> returnGameObject, string inputString, Vector3 pos, Quaternion rot)
		{
			// The name "Max" is rejected before any lookup, so no effect is loaded for it.
			if(inputString == "Max") yield break;

			string url = Const.PATH_ROOT_FX + Const.PATH_PRFB_FX_PREFAB;
			string subAssetName = inputString;
			
			
			var bundleData = MonoSingleton<AssetManager,DontDestroyable>.inst.FindAssetData(url) as cBundleData;
			if (bundleData == null) yield break;
			
			GameObject baseMap = null;
			GameObject resultMap = null;
			
			int ResourceHash = url.GetHashCode ();
			
			if (null != bundleData.AssetBundle && _effectBundles.ContainsKey(ResourceHash) == false)
			{
				AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
				inputRef.assetBundle = bundleData.AssetBundle;
				
				_effectBundles.Add(ResourceHash, inputRef);
			}
			
			AssetBundleRef bundleRef;
			if (_effectBundles.TryGetValue (ResourceHash, out bundleRef)) {
				baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(GameObject)) as GameObject;

				if(baseMap == null)
				{
					yield break;
				}

				resultMap  = (GameObject)Instantiate (baseMap, pos, rot);
			}
			else
			{
				while (!Caching.ready)
					yield return null;
			
				using(WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url+Const.BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
				{
					yield return www;
					if (www.error != null)
					{
						// On a duplicate-load error, the prefab comes from the cached bundle if
						// one is present; otherwise nothing is returned.
						if(Const.ERROR_BUNDLE_DUPLICATE_LOAD.GetHashCode() == www.error.GetHashCode())
						{
							if (_effectBundles.TryGetValue (ResourceHash, out bundleRef)) {
								baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(GameObject)) as GameObject;
								if(baseMap == null)
								yield break;
								
								resultMap  = (GameObject)Instantiate (baseMap, pos, rot);
							}
						}
					}
					else
					{
						AssetBundle bundle = www.assetBundle;
						
						baseMap = bundle.Load(subAssetName, typeof(GameObject)) as GameObject;

						// The opened bundle is stored even when this prefab is missing, so later
						// effect names reuse it without downloading.
						if(baseMap == null) 
						{
							AssetBundleRef keepRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
							keepRef.assetBundle = bundle;
							_effectBundles.Add(ResourceHash, keepRef);
							yield break;
						}

						resultMap = (GameObject)Instantiate(baseMap, pos, rot);
						
						AssetBundleRef inputRef  = new AssetBundleRef(bundleData.Url, bundleData.Version);
						inputRef.assetBundle = bundle;
						
						_effectBundles.Add(ResourceHash, inputRef);
						
						www.Dispose();
					}
				}
			}
			if(resultMap == null) yield break;
			
			returnGameObject (GameUtil.NameRecoverReturn(resultMap));
		}
		
		
		/// <summary>
		/// Fetches an effect through pop, moves it to tran's position with rotation rot, activates
		/// it, restarts its particles, and finally parents it to tran so it follows that transform.
		/// </summary>
		public IEnumerator pop_Lock(string inputString, Transform tran, Quaternion rot)
		{
			GameObjectEffectPoolData effectPoolData = null;
			yield return StartCoroutine(pop((GameObjectEffectPoolData returnEffectPoolData)=>
			{
				effectPoolData = returnEffectPoolData;
			}, inputString, tran.position, rot));
			if(effectPoolData==null) yield break;
			
			if(effectPoolData._gameObject == null) yield break;

			effectPoolData._gameObject.transform.position = tran.position;
			effectPoolData._gameObject.transform.rotation = rot;
			effectPoolData._gameObject.SetActive(true);
			// Stopping before Play(true) makes a reused pooled effect start over, together with
			// its child systems, instead of carrying on from where it was.
			effectPoolData._gameObject.particleSystem.Stop();
			effectPoolData._gameObject.particleSystem.Play(true);
			effectPoolData._gameObject.transform.parent   = tran;
		}
		
		/// <summary>
		/// Works like pop_Lock, but the effect stays unparented at pos with identity rotation.
		/// </summary>
		public IEnumerator pop_UnLock(string inputString, Vector3 pos)
		{
			GameObjectEffectPoolData effectPoolData = null;
			yield return StartCoroutine(pop((GameObjectEffectPoolData returnEffectPoolData)=>
			{
				effectPoolData = returnEffectPoolData;
			}, inputString, pos, Quaternion.identity));
			if(effectPoolData==null) yield break;
			if(effectPoolData._gameObject == null) yield break;
			
			effectPoolData._gameObject.transform.position = pos;
			effectPoolData._gameObject.transform.rotation = Quaternion.identity;
			effectPoolData._gameObject.SetActive(true);
			effectPoolData._gameObject.particleSystem.Stop();
			effectPoolData._gameObject.particleSystem.Play(true);
		}
		
		/// <summary>
		/// Unloads every held effects bundle and empties the map, so the next EffectLoad adopts or
		/// downloads the bundle again.
		/// </summary>
		public void clear() 
		{ 
			foreach (KeyValuePair<int, AssetBundleRef> effectab in _effectBundles) 
			{ 
				if (effectab.Value.assetBundle != null) 
					effectab.Value.clear(); 
			}
			_effectBundles.Clear ();
		}
	}
}
