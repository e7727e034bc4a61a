/*
 * Creates a costume's character model at a given position and rotation and returns it inactive
 * through a callback. Load looks up the costume in the table manager to get a prefab bundle URL
 * and a model name. It then reuses a bundle from _characterBundles or downloads one through the
 * Unity cache, instantiates the model, and adds a CharacterObject before handing it over. clear
 * unloads every held bundle and empties the cache.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	/// <summary>
	/// Loads character models from bundles and caches opened bundles by bundle URL.
	/// </summary>
	public class CharacterLoader : MonoBehaviour 
	{
		/// <summary>
		/// Load fills this in three places: when it adopts a bundle the asset manager holds, after
		/// a successful download, and after a download whose model was missing. Only clear empties
		/// it.
		/// </summary>
		private Dictionary<int, AssetBundleRef> _characterBundles = new Dictionary<int, AssetBundleRef> ();
		private List<characterloadData> _characterLoadList = new List<characterloadData> ();
		
		/// <summary>
		/// Pairs an opened bundle with its URL and version; clear calls Unload(true), which in
		/// Unity also unloads assets already loaded from the bundle.
		/// </summary>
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
		
		public enum CHARACTER_LOAD_PROCESS { 
			READY,
			PROCESS,
			END,
			COUNT,
		};
		
		public class characterloadData
		{
			private CHARACTER_TYPE _charType;
			private int _custum_index;
			private Vector3 _pos;
			private Quaternion _rot;
			public CHARACTER_LOAD_PROCESS      Process;
			public characterloadData(CHARACTER_TYPE charType, int custum_index,Vector3 pos,Quaternion rot)
			{
				_charType = charType;
				_custum_index = custum_index;
				_pos = pos;
				_rot = rot;
			}
			
			/// <summary>
			/// Advances only from READY to PROCESS; a record at END stays at END.
			/// </summary>
			public void LoadStart()
			{
				if (Process < CHARACTER_LOAD_PROCESS.PROCESS) {
					Process = CHARACTER_LOAD_PROCESS.PROCESS;
				}
			}
			
			public void LoadEnd()
			{
				Process = CHARACTER_LOAD_PROCESS.END;
			}
		};
		/// <summary>
		/// The callback is skipped when the costume, its bundle data or the model named by
		/// costumeData.Modeling cannot be found.
		/// </summary>
		public IEnumerator Load(Action<GameObject> returnGameObject, int custum_index, Vector3 startpos, Quaternion quat, bool isMyCharacter = true)
		{
			var costumeData = MonoSingleton<TableManager,DontDestroyable>.inst.GetCostumeInfoData (custum_index);
			if(costumeData == null) yield break;

			string url = MonoSingleton<AssetManager,DontDestroyable>.inst.GetCharacterPrefabUrl (costumeData.CharacterTarget);;
			string subAssetName = costumeData.Modeling;
			
			var bundleData = MonoSingleton<AssetManager,DontDestroyable>.inst.FindAssetData(url) as cBundleData;
			if (bundleData == null) yield break;
			
			GameObject baseMap = null;
			GameObject resultMap = null;
			
			// Keyed by bundle URL, so costumes sharing one URL share a single cache entry.
			int ResourceHash = bundleData.Url.GetHashCode();
			
			// Adopts a bundle the asset manager already opened, so the lookup below finds it and
			// no download happens.
			if (null != bundleData.AssetBundle && _characterBundles.ContainsKey(ResourceHash) == false)
			{
				AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
				inputRef.assetBundle = bundleData.AssetBundle;
				
				_characterBundles.Add(ResourceHash, inputRef);
			}
			
			AssetBundleRef bundleRef;
			if (_characterBundles.TryGetValue (ResourceHash, out bundleRef)) {
				baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(GameObject)) as GameObject;

				if(baseMap == null)
				{
					yield break;
				}

				resultMap  = (GameObject)Instantiate (baseMap, startpos, quat);
			}
			else
			{
				// LoadFromCacheOrDownload needs the Unity cache to be ready, so this waits one
				// frame at a time until it is.
				while (!Caching.ready)
					yield return null;
			
				using(WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url+Const.BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
				{
					yield return www;
					if (www.error != null)
					{
						// Recovers only if this bundle URL already has a cache entry; otherwise
						// nothing comes back.
						if(Const.ERROR_BUNDLE_DUPLICATE_LOAD.GetHashCode() == www.error.GetHashCode())
						{
							if (_characterBundles.TryGetValue (ResourceHash, out bundleRef)) {
								baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(GameObject)) as GameObject;
								if(baseMap == null)
								yield break;
								
								resultMap  = (GameObject)Instantiate (baseMap,startpos,quat);
							}
						}
					}
					else
					{
						AssetBundle bundle = www.assetBundle;
						
						baseMap = bundle.Load(subAssetName, typeof(GameObject)) as GameObject;

						// The opened bundle is kept even when the model is missing, so a later
						// call for another costume on this URL reuses it instead of downloading.
						if(baseMap == null) 
						{
							AssetBundleRef keepRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
							keepRef.assetBundle = bundle;
							_characterBundles.Add(ResourceHash, keepRef);
							yield break;
						}

						resultMap = (GameObject)Instantiate(baseMap,startpos,quat);
						
						AssetBundleRef inputRef  = new AssetBundleRef(bundleData.Url, bundleData.Version);
						inputRef.assetBundle = bundle;
						
						_characterBundles.Add(ResourceHash, inputRef);
						
						www.Dispose();
					}
				}
			}
			if(resultMap == null) yield break;
			
			// UpdateState runs only when isMyCharacter is true, which is the default;
			// CHARACTER_TARGET is set on every result.
			CharacterObject inputCharacterObject = resultMap.AddComponent<CharacterObject>();

			if(isMyCharacter) inputCharacterObject.UpdateState();
			inputCharacterObject.CHARACTER_TARGET = costumeData.CharacterTarget;
			// The object is returned inactive, so the caller must activate it before it appears.
			resultMap.SetActive(false);
			returnGameObject (GameUtil.NameRecoverReturn(resultMap));
		}
		public void clear() 
		{ 
			foreach (KeyValuePair<int, AssetBundleRef> ab in _characterBundles) 
			{ 
				if (ab.Value.assetBundle != null) 
					ab.Value.clear(); 
			}
			_characterBundles.Clear ();
		}
	}
}
