/*
 * Asset holder for a single object with no sub-assets: Setup stores the object, FindSubAsset
 * always returns null, and Unload only drops the reference.
 */
using UnityEngine;

namespace DORTATIA
{
#region cResourceData - Derived from cAssetData and Represents a Data Struct For Resourced Asset
	[System.Serializable]
	public class cResourceData : cAssetData
	{
		public cResourceData() : base()
		{
		}

		public void Setup(Object obj_)
		{
			_mainAsset = obj_;
		}

		public override T FindSubAsset<T>(string subAssetName_ = null)
		{
			return null;
		}

		public override void Unload()
		{
			_mainAsset = null;
		}
    }
#endregion // cResourceData - Derived from cAssetData and Represents a Data Struct For Resourced Asset
}
