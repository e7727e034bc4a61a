/*
 * Wraps a Unity AssetBundle with its URL, version and CRC, and caches sub-assets by name the first
 * time each one is requested. Setup must receive the loaded bundle before GetAsset or FindSubAsset
 * return anything. Unload calls AssetBundle.Unload(true), which releases the bundle and the
 * objects loaded from it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
#region cBundleData - Derived from cAssetData and Represents a Data Struct For Bundled Asset
	[System.Serializable]
	public class cBundleData : cAssetData
	{
		protected AssetBundle _assetBundle;
		protected string _url;
		protected int _version;
		protected uint _crc;
		protected Dictionary<string, Object> _dictSubAsset;  // key: Each Asset Name, value: Each Asset 

		public cBundleData(string url_ = null, int version_ = 0, uint crc_ = 0)
		{
			_mainAsset = null;
			_assetBundle = null;

			_url = url_;
			_version = version_;
			_crc = crc_;

			_dictSubAsset = new Dictionary<string, Object>();
		}

		public string Url
		{
			get { return _url; }
		}

		public int Version
		{
			get { return _version; }
		}

		public uint Crc
		{
			get { return _crc; }
		}

		public AssetBundle AssetBundle
		{
			get { return _assetBundle; }
		}

		public void Setup<T>(AssetBundle assetBundle_) where T : Object
		{
			_assetBundle = assetBundle_;

			// The bundle field is stored even when null, but the main asset is then left as it
			// was.
			if (null == assetBundle_)
			{
				return;
			}

			// For a GameObject main asset, the stored main asset is its component of type T rather
			// than the GameObject; if that component is missing, it is null.
			if (assetBundle_.mainAsset is GameObject)
			{
				_mainAsset = (assetBundle_.mainAsset as GameObject).GetComponent(typeof(T)) as T;
			}
			else
			{
				_mainAsset = assetBundle_.mainAsset as T;
			}
		}

		public override T FindSubAsset<T>(string subAssetName_ = null)
		{
			if (null == _assetBundle)
			{
				return null;
			}

			// 아직 Load되지 않은 Sub Asset일 경우 Load
			if (!_dictSubAsset.ContainsKey(subAssetName_) || null == _dictSubAsset[subAssetName_])
			{
				// A cached null also leads here, so a name that fails to load is retried on every
				// call instead of being remembered as absent.
				T t = _assetBundle.Load(subAssetName_, typeof(T)) as T;
				_dictSubAsset[subAssetName_] = t;
			}

			return _dictSubAsset[subAssetName_] as T;
		}

		public override void Unload()
		{
			if (null != _assetBundle)
			{
				_assetBundle.Unload(true);
				// Clearing the field makes later FindSubAsset calls return null at the first
				// check.
				_assetBundle = null;
			}
		}
    }
#endregion // cBundleData - Derived from cAssetData and Represents a Data Struct For Bundled Asset
}
