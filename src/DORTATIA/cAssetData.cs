/*
 * Holds a loaded Unity asset: GetAsset returns the main asset when no sub-asset name is given, and
 * otherwise asks the subclass's FindSubAsset.
 */
using UnityEngine;

namespace DORTATIA
{
#region cAssetData - Abstract Class
	[System.Serializable]
	public abstract class cAssetData
	{
		protected Object _mainAsset = null;

		public Object MainAsset
		{
			get { return _mainAsset; }
		}

		public T GetAsset<T>(string subAssetName_ = null) where T : Object
		{
			// Main Asset 요청
			if (subAssetName_ == null)
			{
				// The as cast yields null when the main asset is not a T.
				return _mainAsset as T;
			}

			return FindSubAsset<T>(subAssetName_);
		}

		public abstract T FindSubAsset<T>(string subAssetName_ = null) where T : Object;

		public abstract void Unload();
    }
#endregion // cAssetData - Abstract Class
}
