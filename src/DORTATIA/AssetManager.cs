// AssetManager: the asset manager that the first commit's callers use but that it lacks. It reads the
// patch, client config and bundle URL tables from the CDN named by the update check, keeps the
// asset bundles by name, and loads assets from a loaded bundle or else from Resources.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Packet.Data;
using Packet.DataType;
using Packet.Define;

namespace DORTATIA
{
	/// <summary>
	/// The manager's coroutines start one another through this component's StartCoroutine. A caller
	/// yields on the outer coroutine, so the nested download or load has finished by the time the
	/// caller resumes.
	/// </summary>
	public class AssetManager : MonoManager<AssetManager, DontDestroyable>
	{
		#region Variables
		/// <summary>
		/// Tables are read from CdnUrl + "/Cdn/" + file name + Const.XML_EXTENSION.
		/// </summary>
		private static readonly string CDN_PATH_TABLE = "/Cdn/";
		/// <summary>
		/// Bundle URLs are CdnUrl + "/Bundles/" + the name in the table, so the record for
		/// "Data/BaseLoadInfo" has a Url ending in "/Bundles/Data/BaseLoadInfo".
		/// </summary>
		private static readonly string CDN_PATH_BUNDLE = "/Bundles/";
		/// <summary>
		/// Added only when a download starts, so cBundleData.Url keeps the bare name and the
		/// extension is written in this one place.
		/// </summary>
		private static readonly string CDN_BUNDLE_EXTENSION = ".zip";

		/// <summary>
		/// The CurrentClientPatch of the last patch table read. DownloadBundleFile and
		/// UpdateBundleFile write it into GameConfig once they finish.
		/// </summary>
		private int _clientPatchVersion = 0;
		/// <summary>
		/// The sum of PatchSize over the patches still to fetch; each read of the patch table
		/// rebuilds it.
		/// </summary>
		private long _downloadPatchSize = 0;

		/// <summary>
		/// Bundles named in the bundle URL table, key: bundle name ("Data/BaseLoadInfo").
		/// </summary>
		private Dictionary<string, cBundleData> _dictBundleUrl = new Dictionary<string, cBundleData>();
		/// <summary>
		/// File sizes under the same keys as _dictBundleUrl, filled in the same loop.
		/// DownloadBundleFile sums them for its progress totals.
		/// </summary>
		private Dictionary<string, long> _dictBundleSize = new Dictionary<string, long>();

		/// <summary>
		/// Asset data kept by bundle name; FindAssetData hands these out.
		/// </summary>
		private Dictionary<string, cAssetData> _dictAsset = new Dictionary<string, cAssetData>();

		/// <summary>
		/// Assets read from Resources, key: Resources path and asset type.
		/// </summary>
		private Dictionary<string, Object> _dictResource = new Dictionary<string, Object>();

		/// <summary>
		/// Entry prefabs keyed by component type. A null value may be stored, and GetEntry looks
		/// such a prefab up again.
		/// </summary>
		private Dictionary<System.Type, Component> _dictEntry = new Dictionary<System.Type, Component>();
		/// <summary>
		/// Atlases keyed by atlas type, filled by LoadSpriteAtlas. GetSprite searches these before
		/// it falls back to Resources.
		/// </summary>
		private Dictionary<eUIAtlasType, SpriteAtlas> _dictAtlas = new Dictionary<eUIAtlasType, SpriteAtlas>();
		#endregion

		#region Base Method
		/// <summary>
		/// The dictionaries are made together with the object, so nothing else has to happen before
		/// use.
		/// </summary>
		public override void Initialize()
		{
		}

		/// <summary>
		/// Records in _dictAsset hold bundles, so each gets Unload first. The other three
		/// dictionaries only hold references and are just emptied.
		/// </summary>
		public override void Terminate()
		{
			foreach (var pair in _dictAsset)
			{
				pair.Value.Unload();
			}
			_dictAsset.Clear();
			_dictResource.Clear();
			_dictEntry.Clear();
			_dictAtlas.Clear();
		}
		#endregion

		#region Patch / Bundle download
		public int ClientPatchVersion
		{
			get { return _clientPatchVersion; }
		}

		public long DownloadPatchSize
		{
			get { return _downloadPatchSize; }
		}

		/// <summary>
		/// Read at each use, so table and bundle URLs follow whatever CDN GameMain's connection
		/// data holds at that moment.
		/// </summary>
		private string CdnUrl
		{
			get { return MonoSingleton<GameMain, DontDestroyable>.inst.UDW_CONNET.CDN; }
		}

		/// <summary>
		/// "UI/Font" loads as a bundle when the bundle URL table lists it and it is not loaded yet;
		/// otherwise LoadAsync falls back to the Resources lookup.
		/// </summary>
		public IEnumerator LoadFontBundle()
		{
			yield return StartCoroutine(LoadAsync<Object>("UI/Font"));
		}

		/// <summary>
		/// The patch size counts the patches of this client version newer than the one downloaded.
		/// </summary>
		public IEnumerator DownloadPatchVersionTable()
		{
			XmlElement root = null;
			// DownloadTable hands over null both for a failed request and for a wrong root tag;
			// the lambda stores whichever arrives.
			yield return StartCoroutine(DownloadTable(Const.PATCH_VERSION_TABLE_FILE_NAME, Const.PATCH_VERSION_TABLE_TAG_XML_ROOT, (root_) => root = root_));
			// On failure the previous version and patch size are kept.
			if (null == root)
				yield break;

			_clientPatchVersion = ReadInt(root, ePatchVersionTableTag.CurrentClientPatch.ToString());
			// Reset before summing, so a second read of the table does not add to the first read's
			// total.
			_downloadPatchSize = 0;

			// If the recorded download is from a different client version, none of this version's
			// patches have been fetched, so -1 lets every patch number from 0 up count. Example:
			// downloaded patch 3, current 5, and patches 3, 4 and 5 of sizes 10, 20 and 30: only 4
			// and 5 pass, so the size is 50.
			int downloadedPatch = IsMatchDownloadClientVersion() ? GameConfig.GameSystem_DownloadPatchVersion : -1;
			foreach (XmlElement patch in root.GetElementsByTagName(Const.PATCH_VERSION_TABLE_TAG_XML_PATCH_VERSION))
			{
				// Patches for other major, middle or minor client versions are skipped. A missing
				// tag passes null to the version checks.
				if (!GameVersion.IsMatchMajorVersion(ReadText(patch, ePatchVersionTableTag_PatchVersion.ClientMajor.ToString())) ||
					!GameVersion.IsMatchMiddleVersion(ReadText(patch, ePatchVersionTableTag_PatchVersion.ClientMiddle.ToString())) ||
					!GameVersion.IsMatchMinorVersion(ReadText(patch, ePatchVersionTableTag_PatchVersion.ClientMinor.ToString())))
					continue;

				int patchVersion = ReadInt(patch, ePatchVersionTableTag_PatchVersion.ClientPatch.ToString());
				// Counts the patches above the downloaded one, up to and including the current
				// one.
				if (patchVersion > downloadedPatch && patchVersion <= _clientPatchVersion)
					_downloadPatchSize += ReadLong(patch, ePatchVersionTableTag_PatchVersion.PatchSize.ToString());
			}
		}

		/// <summary>
		/// True while the bundles of this client and patch version have not been downloaded yet.
		/// </summary>
		public bool IsCheckDownloadVersion(int patchVersion_)
		{
			// Example: with patch 4 of this client version downloaded, patchVersion_ 4 gives
			// false. Patch 3, or any patch recorded under an older client version, gives true.
			return !IsMatchDownloadClientVersion() || GameConfig.GameSystem_DownloadPatchVersion != patchVersion_;
		}

		public IEnumerator DownloadClientConfigTable()
		{
			XmlElement root = null;
			yield return StartCoroutine(DownloadTable(Const.CLIENT_CONFIG_TABLE_FILE_NAME, Const.CLIENT_CONFIG_TABLE_TAG_XML_ROOT, (root_) => root = root_));
			if (null == root)
				yield break;

			// Every ClientConfig element is read in document order, so a tag repeated in a later
			// element overrides the earlier value.
			foreach (XmlElement config in root.GetElementsByTagName(Const.CLIENT_CONFIG_TABLE_TAG_XML_CLIENT_CONFIG))
			{
				// Walks every tag value from 0 up to Max and reads the child element with the same
				// name.
				for (var tag = (eClientConfigTableTag_ClientConfig)0; tag < eClientConfigTableTag_ClientConfig.Max; ++tag)
				{
					string value = ReadText(config, tag.ToString());
					// A missing tag leaves that setting as it was. "1" sets true, and any other
					// text sets false.
					if (null != value)
						GameConfig.SetBool(tag, value == "1");
				}
			}
		}

		public IEnumerator DownloadBundleUrlTable()
		{
			XmlElement root = null;
			yield return StartCoroutine(DownloadTable(Const.BUNDLE_URL_TABLE_FILE_NAME, Const.BUNDLE_URL_TABLE_TAG_XML_ROOT, (root_) => root = root_));
			if (null == root)
				yield break;

			// A ClearCaching value of 1 empties Unity's bundle cache before the new table is read,
			// so the next LoadFromCacheOrDownload fetches every bundle again.
			if (ReadInt(root, eBundleUrlTableTag.ClearCaching.ToString()) == 1)
				Caching.CleanCache();

			// Both dictionaries are emptied, so a bundle dropped from the table is no longer
			// downloaded or counted toward the size. _dictAsset is left as it is.
			_dictBundleUrl.Clear();
			_dictBundleSize.Clear();
			foreach (XmlElement file in root.GetElementsByTagName(Const.BUNDLE_URL_TABLE_TAG_XML_BUNDLE_FILE))
			{
				// The Url text is the bundle name. It serves as the dictionary key and as the tail
				// of the full URL.
				string name = ReadText(file, eBundleUrlTableTag_BundleFile.Url.ToString());
				var bundleData = new cBundleData(CdnUrl + CDN_PATH_BUNDLE + name,
					ReadInt(file, eBundleUrlTableTag_BundleFile.Version.ToString()),
					(uint)ReadLong(file, eBundleUrlTableTag_BundleFile.Crc.ToString()));
				// A name listed twice keeps its last entry in both dictionaries.
				_dictBundleUrl[name] = bundleData;
				_dictBundleSize[name] = ReadLong(file, eBundleUrlTableTag_BundleFile.FileSize.ToString());
			}
		}

		/// <summary>
		/// Downloads every bundle of the bundle URL table into the cache, then records the version.
		/// </summary>
		public IEnumerator DownloadBundleFile(string msg_, System.Action<string, long, long, int, int, string> actProgress_)
		{
			// Total bytes of the table. curSize rises by each bundle's size after that bundle's
			// download.
			long totalSize = 0;
			foreach (var pair in _dictBundleSize)
				totalSize += pair.Value;

			long curSize = 0;
			int curIndex = 0;
			foreach (var pair in _dictBundleUrl)
			{
				var bundleData = pair.Value;
				// Reported before each download, with that bundle's URL. The call after the loop
				// reports curIndex equal to the count and an empty URL.
				actProgress_(msg_, totalSize, curSize, _dictBundleUrl.Count, curIndex, bundleData.Url);

				// Uses the same URL, version and CRC as LoadAsync, so the bundle fetched here is
				// the one LoadAsync later finds in the cache.
				using (WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url + CDN_BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
				{
					yield return www;
					if (!string.IsNullOrEmpty(www.error))
					{
						Debug.LogError("AssetManager DownloadBundleFile error: " + www.error + " // " + bundleData.Url);
						// Leaves before the versions are written, so IsCheckDownloadVersion stays
						// true and the whole table is walked again next time. Bundles already
						// cached at the same version are not fetched again.
						yield break;
					}
					// Only the cache entry is wanted here. Unload(false) drops the bundle at once;
					// none of its assets were loaded.
					if (null != www.assetBundle)
						www.assetBundle.Unload(false);
				}

				// Looked up by key, since _dictBundleUrl and _dictBundleSize share their keys.
				curSize += _dictBundleSize[pair.Key];
				++curIndex;
			}
			actProgress_(msg_, totalSize, curSize, _dictBundleUrl.Count, curIndex, string.Empty);

			// Written only after every bundle has succeeded.
			GameConfig.GameSystem_DownloadMajorVersion = GameVersion.CLIENT_MAJOR;
			GameConfig.GameSystem_DownloadMiddleVersion = GameVersion.CLIENT_MIDDLE;
			GameConfig.GameSystem_DownloadMinorVersion = GameVersion.CLIENT_MINOR;
			GameConfig.GameSystem_DownloadPatchVersion = _clientPatchVersion;
		}

		/// <summary>
		/// Makes the bundles of the bundle URL table known by name; each loads on its first use.
		/// </summary>
		public IEnumerator UpdateBundleFile(string msg_, System.Action<string, long, long, int, int, string> actProgress_)
		{
			int curIndex = 0;
			// Each table record replaces the kept record of the same name. The old record is
			// unloaded first, even when it is the same object that is already in place.
			foreach (var pair in _dictBundleUrl)
			{
				cAssetData oldData;
				if (_dictAsset.TryGetValue(pair.Key, out oldData))
					oldData.Unload();
				_dictAsset[pair.Key] = pair.Value;

				++curIndex;
				// The bundle count serves as both the size total and the size done, so the
				// progress bar moves one step per bundle.
				actProgress_(msg_, _dictBundleUrl.Count, curIndex, _dictBundleUrl.Count, curIndex, pair.Value.Url);
				// Handling one bundle per frame keeps the progress display updating.
				yield return null;
			}

			GameConfig.GameSystem_UpdateMajorVersion = GameVersion.CLIENT_MAJOR;
			GameConfig.GameSystem_UpdateMiddleVersion = GameVersion.CLIENT_MIDDLE;
			GameConfig.GameSystem_UpdateMinorVersion = GameVersion.CLIENT_MINOR;
			GameConfig.GameSystem_UpdatePatchVersion = _clientPatchVersion;
		}

		public IEnumerator DownloadPopupPackageImage(string url_, System.Action<WWW> actDone_)
		{
			using (WWW www = new WWW(url_))
			{
				yield return www;
				// The callback runs inside the using block and the request is disposed right after
				// it returns, so any texture or text must be taken during the call.
				actDone_(www);
			}
		}
		#endregion

		#region Asset access
		/// <summary>
		/// The bundle's asset data, kept by name; a name that no table lists gets an empty record.
		/// </summary>
		public cAssetData FindAssetData(string url_)
		{
			cAssetData assetData;
			// A name that no table lists gets a record pointing at where its bundle would sit on
			// the CDN. The record is kept, so later calls return the same one.
			if (!_dictAsset.TryGetValue(url_, out assetData))
			{
				assetData = new cBundleData(CdnUrl + CDN_PATH_BUNDLE + url_);
				_dictAsset.Add(url_, assetData);
			}
			return assetData;
		}

		/// <summary>
		/// Loads the bundle url_ when the bundle URL table lists it, then hands over its asset
		/// subAssetName_ (the main asset for null); other assets come from Resources.
		/// </summary>
		public IEnumerator LoadAsync<T>(string url_, System.Action<T> actDone_ = null, string subAssetName_ = null, System.Action<float> actProgress_ = null) where T : Object
		{
			cBundleData bundleData;
			// Loads only a listed bundle that is not loaded yet. A later call for a loaded bundle
			// goes straight to FindAsset.
			if (_dictBundleUrl.TryGetValue(url_, out bundleData) && null == bundleData.AssetBundle)
			{
				// The table record goes into _dictAsset before the download, so once Setup runs,
				// IsLoadedBundle finds it under this name.
				_dictAsset[url_] = bundleData;
				using (WWW www = WWW.LoadFromCacheOrDownload(bundleData.Url + CDN_BUNDLE_EXTENSION, bundleData.Version, bundleData.Crc))
				{
					while (!www.isDone)
					{
						if (null != actProgress_)
							actProgress_(www.progress);
						yield return null;
					}

					if (!string.IsNullOrEmpty(www.error))
						Debug.LogError("AssetManager LoadAsync error: " + www.error + " // " + bundleData.Url);
					else if (null == bundleData.AssetBundle)
						bundleData.Setup<T>(www.assetBundle);
				}
			}

			// Runs on error too, so a failed bundle falls back to Resources and actDone_ may
			// receive null.
			T asset = FindAsset<T>(url_, subAssetName_);
			if (null != actDone_)
				actDone_(asset);
		}

		/// <summary>
		/// path_ names a loaded bundle's main asset, or an asset by its folder and name.
		/// </summary>
		public T Load<T>(string path_) where T : Object
		{
			// A path naming a loaded bundle gets that bundle's main asset.
			if (IsLoadedBundle(path_))
				return FindAsset<T>(path_, null);

			// Example: "UI/Prefab/Popup" splits into the bundle "UI/Prefab" and the asset "Popup".
			// If no such bundle is loaded, FindAsset joins them back into the Resources path
			// "UI/Prefab/Popup".
			return FindAsset<T>(Path.GetDirectoryName(path_), Path.GetFileName(path_));
		}

		public T LoadResource<T>(string path_, string extension_) where T : Object
		{
			// Goes through the same per-type Resources cache as every bundle fallback.
			return LoadFromResources<T>(path_);
		}

		public T Instant<T>(string url_, string subAssetName_ = null) where T : Object
		{
			// Without a sub asset, Load lets url_ name either a bundle's main asset or a folder
			// plus an asset. With a sub asset, the named asset is taken from the url_ bundle.
			T prfb = (null == subAssetName_) ? Load<T>(url_) : FindAsset<T>(url_, subAssetName_);
			if (null == prfb)
				return null;

			// Instantiate returns a copy. The prefab itself stays cached and shared.
			return Object.Instantiate(prfb) as T;
		}

		public void Unload(string url_)
		{
			cAssetData assetData;
			// Records listed in the bundle URL table stay in _dictAsset after unloading, so their
			// URL, version and CRC are kept. Any other record is dropped.
			if (_dictAsset.TryGetValue(url_, out assetData))
			{
				assetData.Unload();
				if (!_dictBundleUrl.ContainsKey(url_))
					_dictAsset.Remove(url_);
			}
			// The keys are copied first, because a Dictionary throws when it is changed during
			// enumeration.
			foreach (string key in new List<string>(_dictResource.Keys))
			{
				// Matches the exact path with any type ("UI/Icon|Sprite") and every path under it
				// ("UI/Icon/Gold|Sprite"), but not "UI/IconSet|Sprite".
				if (key.StartsWith(url_ + "|") || key.StartsWith(url_ + "/"))
					_dictResource.Remove(key);
			}
		}

		private bool IsLoadedBundle(string url_)
		{
			cAssetData assetData;
			if (!_dictAsset.TryGetValue(url_, out assetData))
				return false;

			var bundleData = assetData as cBundleData;
			// A record that is not a cBundleData, or whose bundle is not loaded, counts as not
			// loaded.
			return null != bundleData && null != bundleData.AssetBundle;
		}

		private T FindAsset<T>(string url_, string subAssetName_) where T : Object
		{
			// A loaded bundle is tried first; Resources comes second.
			if (IsLoadedBundle(url_))
				return _dictAsset[url_].GetAsset<T>(subAssetName_);

			// An empty url_ makes subAssetName_ the whole Resources path.
			if (string.IsNullOrEmpty(url_))
				return LoadFromResources<T>(subAssetName_);

			// Example: url_ "Sound/Hero" with no sub asset reads Resources "Sound/Hero"; with the
			// sub asset "Attack" it reads "Sound/Hero/Attack".
			return LoadFromResources<T>(null == subAssetName_ ? url_ : url_ + "/" + subAssetName_);
		}

		/// <summary>
		/// A component type is taken from the prefab's root object, as a bundle's main asset is.
		/// </summary>
		private T LoadFromResources<T>(string path_) where T : Object
		{
			Object asset;
			// The type name is part of the key, so one path cached as Sprite and as Texture2D
			// gives two separate entries.
			string key = path_ + "|" + typeof(T).Name;
			// A cached miss, or an object Unity has destroyed, compares equal to null and is
			// loaded again.
			if (!_dictResource.TryGetValue(key, out asset) || null == asset)
			{
				if (typeof(Component).IsAssignableFrom(typeof(T)))
				{
					// Only the prefab's root object is searched; a component that sits on a child
					// is not found.
					var go = Resources.Load(path_, typeof(GameObject)) as GameObject;
					asset = (null == go) ? null : go.GetComponent(typeof(T));
				}
				else
				{
					asset = Resources.Load(path_, typeof(T));
				}
				// Stored even when null; the null check above then retries it on the next call.
				_dictResource[key] = asset;
			}
			return asset as T;
		}
		#endregion

		#region UI entries
		public IEnumerator LoadEntryAsync<T>(System.Action<T> actDone_ = null) where T : Component
		{
			// The type must be listed in URL_ENTRY_PREFAB, or the indexer throws
			// KeyNotFoundException.
			string path = Const.URL_ENTRY_PREFAB[typeof(T)];
			T prfb = null;
			// The first path segment names the bundle under PATH_ROOT_UI_PREFAB, and the file name
			// without extension names the asset. Example: "Popup/X.prefab" gives the bundle
			// PATH_ROOT_UI_PREFAB + "Popup" and the asset "X".
			yield return StartCoroutine(LoadAsync<T>(Const.PATH_ROOT_UI_PREFAB + path.Split('/')[0], (asset_) => prfb = asset_, GetEntryName<T>()));

			// Cached even when null; GetEntry then tries again without a download.
			_dictEntry[typeof(T)] = prfb;
			if (null != actDone_)
				actDone_(prfb);
		}

		public T GetEntry<T>() where T : Component
		{
			Component prfb;
			if (!_dictEntry.TryGetValue(typeof(T), out prfb) || null == prfb)
			{
				string path = Const.URL_ENTRY_PREFAB[typeof(T)];
				// Synchronous, so it finds the prefab only in an already loaded bundle or in
				// Resources.
				prfb = FindAsset<T>(Const.PATH_ROOT_UI_PREFAB + path.Split('/')[0], GetEntryName<T>());
				_dictEntry[typeof(T)] = prfb;
			}
			return prfb as T;
		}

		public T InstantEntry<T>() where T : Component
		{
			T prfb = GetEntry<T>();
			if (null == prfb)
				return null;

			return Object.Instantiate(prfb) as T;
		}

		public string GetEntryName<T>()
		{
			// Strips both the folders and the extension from the listed path.
			return Path.GetFileNameWithoutExtension(Const.URL_ENTRY_PREFAB[typeof(T)]);
		}
		#endregion

		#region Atlas / Sprite
		public IEnumerator LoadSpriteAtlas()
		{
			foreach (var pair in Const.URL_ATLAS_PREFAB)
			{
				// Atlases already loaded are skipped, so a repeat call loads only those still
				// missing.
				if (_dictAtlas.ContainsKey(pair.Key) && null != _dictAtlas[pair.Key])
					continue;

				SpriteAtlas atlas = null;
				// The folder part of the path names the bundle and the file name names the atlas
				// asset. The loads run one after another.
				yield return StartCoroutine(LoadAsync<SpriteAtlas>(Path.GetDirectoryName(pair.Value), (asset_) => atlas = asset_, Path.GetFileName(pair.Value)));
				// Stored even when null, so a later call tries that atlas again.
				_dictAtlas[pair.Key] = atlas;
			}
		}

		/// <summary>
		/// eUIAtlasType.Max searches every atlas. A sprite that no loaded atlas lists is read by its
		/// name from the atlas folder, or from the image folder for Max.
		/// </summary>
		public T GetSprite<T>(string name_, eUIAtlasType atlasType_) where T : Object
		{
			if (string.IsNullOrEmpty(name_))
				return null;

			foreach (var pair in _dictAtlas)
			{
				// A specific type searches only its own atlas. Max searches every loaded atlas in
				// dictionary order and returns the first match.
				if (atlasType_ != eUIAtlasType.Max && atlasType_ != pair.Key)
					continue;

				// Atlases that failed to load, or that hold no sprite list, are skipped.
				if (null != pair.Value && null != pair.Value.ListSpriteData)
				{
					Sprite sprite = pair.Value.GetSprite(name_);
					if (null != sprite)
						return sprite as T;
				}
			}

			// None and Max read from the image folder. Any other type reads from its own folder
			// under the atlas root.
			if (atlasType_ == eUIAtlasType.Max || atlasType_ == eUIAtlasType.None)
				return LoadFromResources<T>(Const.PATH_ROOT_UI_IMAGE + name_);

			// Example: Icon_Shop with the name "Tag" reads PATH_ROOT_UI_ATLAS + "Icon_Shop/Tag".
			return LoadFromResources<T>(Const.PATH_ROOT_UI_ATLAS + atlasType_ + "/" + name_);
		}

		public Material FindAtlasMaterial(eUIAtlasType atlasType_)
		{
			SpriteAtlas atlas;
			// Null while that atlas is not loaded.
			if (!_dictAtlas.TryGetValue(atlasType_, out atlas) || null == atlas)
				return null;

			return atlas.Material;
		}

		private Sprite FindSprite(string name_, eUIAtlasType atlasType_)
		{
			return GetSprite<Sprite>(name_, atlasType_);
		}

		private sImageData FindImage(string name_, eUIAtlasType atlasType_)
		{
			// The material comes from the named atlas, even when the sprite itself came from a
			// Resources fallback.
			return new sImageData(FindSprite(name_, atlasType_), FindAtlasMaterial(atlasType_));
		}

		public IEnumerator LoadSprite_LoadingImage(int index_, System.Action<Sprite> actDone_)
		{
			// index_ must lie inside PATH_IMG_LOADING.
			yield return StartCoroutine(LoadAsync<Sprite>(Const.PATH_IMG_LOADING[index_], actDone_));
		}
		#endregion

		#region Icons
		public Sprite LoadIcon_Reward(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Icon_Reward);
		}

		public Sprite LoadIcon_Costume(int costumeIndex_)
		{
			// A costume index that is missing from the table gives null.
			CostumeInfoData costumeData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(costumeIndex_);
			if (null == costumeData)
				return null;

			return FindSprite(costumeData.Icon, eUIAtlasType.Icon_Costume);
		}

		public Sprite LoadIcon_CharacterGrade(eCharacterGrade grade_)
		{
			// The grade enum's name is appended to the prefix.
			return FindSprite(Const.PATH_PREFIX_IMG_CHARACTER_GRADE + grade_, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_ArenaRank(int rankIndex_)
		{
			return FindSprite("Icon_ArenaRank_" + rankIndex_, eUIAtlasType.Icon_Rank);
		}

		public Sprite LoadIcon_ArenaJoin(int joinIndex_)
		{
			return FindSprite("Icon_ArenaJoin_" + joinIndex_, eUIAtlasType.Icon_Rank);
		}

		public Sprite LoadIcon_GuildMatchResult(eStageStopType stopType_)
		{
			return FindSprite(stopType_ == eStageStopType.Succeed ? Const.PATH_IMG_GUILDMATCH_HISTORY_WIN : Const.PATH_IMG_GUILDMATCH_HISTORY_LOSE, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_GuildRank_ForMatchUp(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Icon_Rank);
		}

		public Sprite LoadIcon_Spell(int spellIndex_)
		{
			return FindSprite("Icon_Spell_" + spellIndex_, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_TopMenuPoint(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_ShopGoods(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Icon_Shop);
		}

		public Sprite LoadIcon_ShopMoneyType(eShopMoneyType moneyType_)
		{
			switch (moneyType_)
			{
				case eShopMoneyType.Cash:				return FindSprite(Const.PATH_IMG_MONEY_CASH, eUIAtlasType.Max);
				case eShopMoneyType.Gold:				return FindSprite(Const.PATH_IMG_MONEY_GOLD, eUIAtlasType.Max);
				case eShopMoneyType.FriendshipPoint:	return FindSprite(Const.PATH_IMG_FRIENDSHIP_POINT, eUIAtlasType.Max);
				case eShopMoneyType.ContributePoint:	return FindSprite(Const.PATH_IMG_CONTRIBUTE_POINT, eUIAtlasType.Max);
			}
			// Any other money type shows the USD currency image.
			return FindSprite(Const.PATH_IMG_USD_CURRENCY, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_PriceType(ePriceType priceType_)
		{
			return FindSprite(priceType_ == ePriceType.Cash ? Const.PATH_IMG_MONEY_CASH : Const.PATH_IMG_MONEY_GOLD, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_CostumeMoneyType(eCostumeMoneyType moneyType_)
		{
			return FindSprite(moneyType_ == eCostumeMoneyType.Cash ? Const.PATH_IMG_MONEY_CASH : Const.PATH_IMG_MONEY_GOLD, eUIAtlasType.Max);
		}

		public Sprite LoadIcon_ShopTag(eShopTagType tagType_)
		{
			switch (tagType_)
			{
				case eShopTagType.Hot:		return FindSprite(Const.PATH_IMG_SHOP_TAG_HOT, eUIAtlasType.Icon_Shop);
				case eShopTagType.New:		return FindSprite(Const.PATH_IMG_SHOP_TAG_NEW, eUIAtlasType.Icon_Shop);
				case eShopTagType.Event:	return FindSprite(Const.PATH_IMG_SHOP_TAG_EVENT, eUIAtlasType.Icon_Shop);
			}
			// Other tag types have no image.
			return null;
		}

		public Sprite LoadIcon_ShopBuff(eShopBuff buffType_)
		{
			switch (buffType_)
			{
				case eShopBuff.AddExp_50:
				case eShopBuff.AddExp_100:		return FindSprite(Const.PATH_IMG_SHOP_BUFF_EXP_ICON, eUIAtlasType.Icon_Shop);
				case eShopBuff.AddGold_50:
				case eShopBuff.AddGold_100:		return FindSprite(Const.PATH_IMG_SHOP_BUFF_GOLD_ICON, eUIAtlasType.Icon_Shop);
			}
			// Every other buff shows the mail icon.
			return FindSprite(Const.PATH_IMG_SHOP_BUFF_MAIL_ICON, eUIAtlasType.Icon_Shop);
		}

		// the icon of the power pool that the top menu shows for that panel (UIPanel_TopMenu.SetupStagePower_Sub)
		public Sprite LoadIcon_StagePower(eUIPanelType panelType_)
		{
			switch (panelType_)
			{
				case eUIPanelType.PvpMain:
				case eUIPanelType.Arena:
					return FindSprite(Const.PATH_IMG_ARENA_POINT, eUIAtlasType.Max);
				case eUIPanelType.GuildRace:
				case eUIPanelType.GuildRaceDetail:
					return FindSprite(Const.PATH_IMG_GUILDRACE_POINT, eUIAtlasType.Max);
				case eUIPanelType.GuildMatchUp:
				case eUIPanelType.GuildMatchUpSelect:
				case eUIPanelType.GuildMatchUpStart:
					return FindSprite(Const.PATH_IMG_GUILDMATCHUP_POINT, eUIAtlasType.Max);
				case eUIPanelType.DungeonMain:
				case eUIPanelType.StoryDungeon:
				case eUIPanelType.TabooTower:
				case eUIPanelType.CollectingDungeon:
				case eUIPanelType.ExamTower:
					return FindSprite(Const.PATH_IMG_DUNGEON_POWER, eUIAtlasType.Max);
				default:
					return FindSprite(Const.PATH_IMG_ADVENTURE_POWER, eUIAtlasType.Max);
			}
		}

		public Sprite LoadIcon_StoryDungeonBoss(StageInfoData stageInfoData_)
		{
			// The stage index is appended to the boss prefix.
			return FindSprite(Const.PATH_PREFIX_IMG_STORY_DUNGEON_BOSS + stageInfoData_.Stage_Index, eUIAtlasType.Icon_StoryDungeonBoss);
		}

		public Sprite LoadIcon_CharacterTalent(CharacterTalentData talentData_)
		{
			return LoadIcon_CharacterTalent(talentData_.Icon_Resource);
		}

		public Sprite LoadIcon_CharacterTalent(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_WeaponIcon(WEAPON_TYPE weaponType_)
		{
			// The weapon enum's name is appended, for example "Icon_Weapon_DualBlade".
			return FindSprite("Icon_Weapon_" + weaponType_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_DungeonMainIcon(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_ExamTowerMainIcon(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_TowerMainIcon(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_TowerDoorIcon(string name_)
		{
			return FindSprite(name_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_ItemCover(eItemCoverType coverType_)
		{
			return FindSprite(coverType_ == eItemCoverType.Special ? Const.PATH_IMG_GAMBLE_ITEM_COVER_SPECIAL : Const.PATH_IMG_GAMBLE_ITEM_COVER_NORMAL, eUIAtlasType.Frame_Cover);
		}

		public Sprite LoadSprite_SkillCover(eSkillCoverType coverType_)
		{
			return FindSprite(coverType_ == eSkillCoverType.Special ? Const.PATH_IMG_GAMBLE_SKILL_COVER_SPECIAL : Const.PATH_IMG_GAMBLE_SKILL_COVER_NORMAL, eUIAtlasType.Frame_Cover);
		}

		public Sprite LoadSprite_SkillIcon(int skillIndex_, int slot_)
		{
			return FindSprite("Icon_Skill_" + skillIndex_, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_RewardGold(PropertyData propertyData_)
		{
			return FindSprite(Const.PATH_IMG_STAGECLEAR_GOLD_01, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_RewardCash(PropertyData propertyData_)
		{
			return FindSprite(Const.PATH_IMG_STAGECLEAR_CASH_01, eUIAtlasType.Max);
		}

		public Sprite LoadSprite_TutorialNPC(Txt_TutorialInfoData tutorialData_)
		{
			return FindSprite(tutorialData_.NPCResource, eUIAtlasType.Frame_NPC_01);
		}

		public sImageData LoadSprite_ButtonCommon(string name_)
		{
			return FindImage(name_, eUIAtlasType.Button_Common);
		}

		public sImageData FindImage_GuildMarkIcon(int markIndex_)
		{
			return FindImage("Icon_GuildMark_" + markIndex_, eUIAtlasType.Icon_Guild);
		}

		public sImageData FindImage_GuildBuffIcon(eGuildBuff buffType_)
		{
			return FindImage("Icon_GuildBuff_" + buffType_, eUIAtlasType.Icon_Guild);
		}

		public sImageData FindImage_RewardConfirmIcon(string name_)
		{
			return FindImage(name_, eUIAtlasType.Icon_Reward);
		}

		public sImageData FindImage_SkillIcon(cSkillData skillData_)
		{
			return FindImage("Icon_Skill_" + skillData_.SkillIndex, SkillAtlas(skillData_));
		}

		public sImageData FindImage_SkillEntityFrame(cSkillData skillData_)
		{
			return FindImage(Const.PATH_PREFIX_IMG_FRAME + "SkillEntity_" + skillData_.Grade, eUIAtlasType.Frame_Common);
		}

		public sImageData FindImage_SkillCardFrame(cSkillData skillData_)
		{
			return FindImage(Const.PATH_PREFIX_IMG_SKILL_CARD_FRAME + skillData_.Grade, eUIAtlasType.Frame_SkillCard_01);
		}

		public sImageData FindImage_ItemIcon(cItemData itemData_)
		{
			// Weapons use the weapon atlas; every other item type uses the armor and accessory
			// atlas.
			return FindImage("Icon_Item_" + itemData_.ItemIndex, itemData_.ItemType == eItemType.Weapon ? eUIAtlasType.Icon_ItemWeapon : eUIAtlasType.Icon_ItemArmorAcc);
		}

		public sImageData FindImage_MailIcon(cMailData mailData_)
		{
			return FindImage(Const.PATH_IMG_CUSTOM_MAIL_ICON, eUIAtlasType.Max);
		}

		public sImageData FindImage_SpellIcon(int spellIndex_)
		{
			return FindImage("Icon_Spell_" + spellIndex_, eUIAtlasType.Frame_Battle);
		}

		public sImageData FindImage_TutorialGuideIcon(Txt_TutorialInfoData tutorialData_)
		{
			return FindImage(tutorialData_.FxResource, eUIAtlasType.Frame_Tutorial_01);
		}

		private eUIAtlasType SkillAtlas(cSkillData skillData_)
		{
			// Material skills, and skills without table info, use the material atlas.
			if (null == skillData_.SkillInfoData || skillData_.IsUseType_Material)
				return eUIAtlasType.Icon_SkillMaterial;

			switch (skillData_.SkillInfoData.UsingWeapon)
			{
				case WEAPON_TYPE.ArcaneSword:		return eUIAtlasType.Icon_SkillSword;
				case WEAPON_TYPE.PsychicBow:		return eUIAtlasType.Icon_SkillBow;
				case WEAPON_TYPE.BlazePistol:		return eUIAtlasType.Icon_SkillPistol;
				case WEAPON_TYPE.MentalStaff:		return eUIAtlasType.Icon_SkillStaff;
				case WEAPON_TYPE.DualBlade:			return eUIAtlasType.Icon_SkillBlade;
				case WEAPON_TYPE.EnergyGauntlet:	return eUIAtlasType.Icon_SkillGauntlet;
			}
			// Other weapons give Max, so FindSprite searches every loaded atlas for the icon.
			return eUIAtlasType.Max;
		}
		#endregion

		#region World / Character / Sound
		public string GetCharacterPrefabUrl(eCharacterTarget characterTarget_)
		{
			// The character enum's name is appended to the character root.
			return Const.PATH_ROOT_CHARACTER + characterTarget_;
		}

		public string GetCharacterAnimUrl(eCharacterTarget characterTarget_)
		{
			return Const.PATH_ROOT_CHARACTER + characterTarget_ + "_Anim";
		}

		public string GetEnvironmentPrefabUrl(string sceneName_)
		{
			return Const.PATH_ROOT_ENVIRONMENT + sceneName_;
		}

		public string GetSoundPrefabUrl(string soundName_, eCharacterTarget characterTarget_)
		{
			return Const.PATH_ROOT_SOUND + characterTarget_;
		}

		public IEnumerator LoadEnvironment(string sceneName_)
		{
			// The bundle is named after the scene, and the asset name swaps "WM_" for "Env_", so
			// "WM_Forest" loads "Env_Forest".
			yield return StartCoroutine(LoadAsync<GameObject>(GetEnvironmentPrefabUrl(sceneName_), null, sceneName_.Replace("WM_", "Env_")));
		}

		public T InstantEnvironment<T>(string sceneName_) where T : Object
		{
			return Instant<T>(GetEnvironmentPrefabUrl(sceneName_), sceneName_.Replace("WM_", "Env_"));
		}

		public IEnumerator LoadCharacter_LobbyModel(int costumeIndex_)
		{
			CostumeInfoData costumeData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(costumeIndex_);
			// A missing costume row ends the coroutine without loading anything.
			if (null == costumeData)
				yield break;

			yield return StartCoroutine(LoadAsync<GameObject>(GetCharacterPrefabUrl(costumeData.CharacterTarget), null, costumeData.Modeling));
		}

		public GameObject InstantCharacter_LobbyModel(int costumeIndex_)
		{
			CostumeInfoData costumeData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(costumeIndex_);
			if (null == costumeData)
				return null;

			return Instant<GameObject>(GetCharacterPrefabUrl(costumeData.CharacterTarget), costumeData.Modeling);
		}

		public IEnumerator LoadSkillIllust(cSkillData skillData_, System.Action<Transform> actDone_)
		{
			GameObject prfb = null;
			yield return StartCoroutine(LoadAsync<GameObject>(Const.PATH_ROOT_UI_SKILLILLUST + skillData_.SkillIndex, (asset_) => prfb = asset_));
			// actDone_ is not called when nothing was found.
			if (null != prfb)
				actDone_(prfb.transform);
		}

		public IEnumerator LoadCutScene(System.Action<CutScene_ChapterPageData[]> actDone_)
		{
			// Reads the current story chapter. CurStoryChapterData is null when no chapter
			// matches, and this line then throws.
			string url = Const.PATH_ROOT_CUTSCENE + MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapterData.StoryInfoData.CutScene_Act;
			GameObject prfb = null;
			yield return StartCoroutine(LoadAsync<GameObject>(url, (asset_) => prfb = asset_));
			if (null != prfb)
				actDone_(prfb.GetComponentsInChildren<CutScene_ChapterPageData>());
		}

		/// <summary>
		/// Synchronous: SoundManager.Initialize uses the sound at once.
		/// </summary>
		public T InstantSound<T>(string path_) where T : Object
		{
			// Goes through Load, so path_ may name a sound bundle or a folder plus an asset.
			return Instant<T>(Const.PATH_ROOT_SOUND + path_);
		}

		public IEnumerator LoadSoundAsync<T>(string path_, System.Action<T> actDone_) where T : Object
		{
			yield return StartCoroutine(LoadAsync<T>(Const.PATH_ROOT_SOUND + path_, actDone_));
		}
		#endregion

		#region Private Method
		private bool IsMatchDownloadClientVersion()
		{
			// The patch number is not part of the match.
			return GameConfig.GameSystem_DownloadMajorVersion == GameVersion.CLIENT_MAJOR &&
				GameConfig.GameSystem_DownloadMiddleVersion == GameVersion.CLIENT_MIDDLE &&
				GameConfig.GameSystem_DownloadMinorVersion == GameVersion.CLIENT_MINOR;
		}

		/// <summary>
		/// Reads the XML table fileName_ from the CDN; actDone_ gets its root, or null on failure.
		/// </summary>
		private IEnumerator DownloadTable(string fileName_, string rootTag_, System.Action<XmlElement> actDone_)
		{
			// Example: file F gives CdnUrl + "/Cdn/F" + XML_EXTENSION.
			string url = CdnUrl + CDN_PATH_TABLE + fileName_ + Const.XML_EXTENSION;
			using (WWW www = new WWW(url))
			{
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					Debug.LogError("AssetManager DownloadTable error: " + www.error + " // " + url);
					actDone_(null);
					yield break;
				}

				var doc = new XmlDocument();
				doc.LoadXml(www.text);
				// A document with another root tag is treated like a failed download.
				actDone_(doc.DocumentElement.Name == rootTag_ ? doc.DocumentElement : null);
			}
		}

		private static string ReadText(XmlElement parent_, string tag_)
		{
			// The indexer returns the first direct child element with that name, or null.
			XmlElement element = parent_[tag_];
			// Trimmed, so whitespace around a value does not break the number parsing.
			return (null == element) ? null : element.InnerText.Trim();
		}

		private static int ReadInt(XmlElement parent_, string tag_)
		{
			int value;
			// A missing or unreadable value gives 0, since TryParse sets its result to 0 on
			// failure.
			int.TryParse(ReadText(parent_, tag_), out value);
			return value;
		}

		private static long ReadLong(XmlElement parent_, string tag_)
		{
			long value;
			long.TryParse(ReadText(parent_, tag_), out value);
			return value;
		}
		#endregion
	}
}
