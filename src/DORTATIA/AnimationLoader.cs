/*
 * Loads a named animation clip for a costume's character from an asset bundle and hands a fresh
 * copy to a callback. AniSkillLoad turns the costume index into a bundle URL through the table and
 * asset managers. It then either reuses a bundle already held in _charAnimBundles or downloads one
 * through the Unity cache, and stores the opened bundle under the URL's hash so later calls skip
 * the download. clear unloads every held bundle and empties the map, so the next call adopts or
 * downloads the bundle again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DORTATIA;

namespace DORTATIA
{
	public class AnimationLoader : MonoBehaviour 
	{
		/// <summary>
		/// Maps the hash of a character animation URL to the bundle opened for it; AniSkillLoad
		/// fills it and only clear empties it.
		/// </summary>
		private Dictionary<int, AssetBundleRef> _charAnimBundles = new Dictionary<int, AssetBundleRef> ();
		
		/// <summary>
		/// Pairs an opened bundle with the URL and version it came from; clear calls Unload(true),
		/// which in Unity also unloads assets already loaded from that bundle.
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
		
		/// <summary>
		/// The stages are compared with less-than in LoadStart, so their declaration order is part
		/// of the logic.
		/// </summary>
		public enum ANI_LOAD_PROCESS { 
			READY,
			PROCESS,
			END,
			COUNT,
		};
		
		public class aniloadData
		{
			private string AnimaionName;
			public ANI_LOAD_PROCESS      Process;
			public aniloadData(string inputInfo)
			{
				AnimaionName = inputInfo;
			}
			
			/// <summary>
			/// Advances only from READY to PROCESS; a record already at END is not moved back.
			/// </summary>
			public void LoadStart()
			{
				if (Process < ANI_LOAD_PROCESS.PROCESS) {
					Process = ANI_LOAD_PROCESS.PROCESS;
				}
			}
			
			public void LoadEnd()
			{
				Process = ANI_LOAD_PROCESS.END;
			}
		};

		/// <summary>
		/// The callback gets nothing when the costume, its bundle data or the named clip is
		/// missing; otherwise it gets an Instantiate copy rather than the asset held in the bundle.
		/// </summary>
		public IEnumerator AniSkillLoad(Action<AnimationClip> returnAnimaionClip, int CostumeIndex, string AnimaionName)
		{
			var costumeData = MonoSingleton<TableManager,DontDestroyable>.inst.GetCostumeInfoData (CostumeIndex);
			if(costumeData == null) yield break;

			string url = MonoSingleton<AssetManager,DontDestroyable>.inst.GetCharacterAnimUrl (costumeData.CharacterTarget);;
			string subAssetName = AnimaionName;
			
			var bundleData = MonoSingleton<AssetManager,DontDestroyable>.inst.FindAssetData(url) as cBundleData;
			if (bundleData == null) yield break;
			
			AnimationClip baseMap = null;
			AnimationClip resultMap = null;
			
			// Costumes whose characters resolve to the same animation URL share this key and so
			// share one map entry.
			int ResourceHash = url.GetHashCode ();
			
			// Adopts a bundle the asset manager already holds, so the cached branch below runs
			// instead of a download.
			if (null != bundleData.AssetBundle && _charAnimBundles.ContainsKey(ResourceHash) == false)
			{
				AssetBundleRef inputRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
				inputRef.assetBundle = bundleData.AssetBundle;
				
				_charAnimBundles.Add(ResourceHash, inputRef);
			}
			
			AssetBundleRef bundleRef;
			if (_charAnimBundles.TryGetValue (ResourceHash, out bundleRef)) {
				baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(AnimationClip)) as AnimationClip;

				if(baseMap == null)
				{
					yield break;
				}

				resultMap  = Instantiate (baseMap) as AnimationClip;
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
						// A duplicate-load error means the bundle is already open; the clip is
						// then taken from the map if this URL has an entry, and otherwise nothing
						// is returned.
						if(Const.ERROR_BUNDLE_DUPLICATE_LOAD.GetHashCode() == www.error.GetHashCode())
						{
							if (_charAnimBundles.TryGetValue (ResourceHash, out bundleRef)) {
								baseMap = bundleRef.assetBundle.Load (subAssetName, typeof(AnimationClip)) as AnimationClip;
								if(baseMap == null)
								{
									yield break;
								}
								
								resultMap  = Instantiate (baseMap) as AnimationClip;
							}
						}
					}
					else
					{
						AssetBundle bundle = www.assetBundle;
						
						baseMap = bundle.Load(subAssetName, typeof(AnimationClip)) as AnimationClip;

						// The opened bundle is stored even when the clip is missing, so the next
						// call for this URL takes the cached branch instead of downloading again.
						if(baseMap == null) 
						{
							AssetBundleRef keepRef = new AssetBundleRef(bundleData.Url, bundleData.Version);
							keepRef.assetBundle = bundle;
							_charAnimBundles.Add(ResourceHash, keepRef);
							yield break;
						}

						resultMap = Instantiate(baseMap) as AnimationClip;
						
						AssetBundleRef inputRef  = new AssetBundleRef(bundleData.Url, bundleData.Version);
						inputRef.assetBundle = bundle;
						
						_charAnimBundles.Add(ResourceHash, inputRef);
						
						www.Dispose();
					}
				}
			}
			// resultMap is still null here after any download error other than a recovered
			// duplicate load.
			if(resultMap == null) yield break;
			
			returnAnimaionClip (resultMap);
		}
		public void clear() 
		{ 
			foreach (KeyValuePair<int, AssetBundleRef> ab in _charAnimBundles) 
			{ 
				if (ab.Value.assetBundle != null) 
					ab.Value.clear(); 
			}
			_charAnimBundles.Clear ();
		}
	}
}
