/*
 * Loads battlefield object placements into a multi-key table under BattleField_Index, so one
 * battlefield can hold several rows. The rows come back either for one battlefield or for all
 * battlefields at once.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

namespace DORTATIA
{
	public class BattleFieldInfoData
	{
		public int			BattleField_Index;
		public string		Object_Type;
		public float		Position_X;
		public float		Position_Y;
		public float		Position_Z;
		public float		Object_Scale;
	}

	public class BattleFieldInfo : CSVLoaderMultiKey<BattleFieldInfoData>
	{
		public BattleFieldInfo()
			: base()
		{
		}

		/// <summary>
		/// Lets the caller choose the file name and base path instead of a fixed table.
		/// </summary>
		public BattleFieldInfo(string name, string basePath)
			: base(name, basePath)
		{
		}

		#region override function
		public override void SetData (ref string[] _stat)
		{
			int idx = 0;

			BattleFieldInfoData info = new BattleFieldInfoData ();
			info.BattleField_Index	= int.Parse (_stat [idx++]);
			info.Object_Type		= _stat [idx++];
			info.Position_X = float.Parse (_stat [idx++], CultureInfo.InvariantCulture);
			info.Position_Y = float.Parse (_stat [idx++], CultureInfo.InvariantCulture);
			info.Position_Z = float.Parse (_stat [idx++], CultureInfo.InvariantCulture);
			info.Object_Scale = float.Parse (_stat [idx++], CultureInfo.InvariantCulture);

			_dictionary.Add (info.BattleField_Index, info);
		}
		#endregion


		/// <summary>
		/// Returns GetData's list for the index as it is, or null when GetData returns null.
		/// </summary>
		public List<BattleFieldInfoData> GetBattleFieldInfoData( int _battleField_Index )
		{
			List<BattleFieldInfoData> data_temp = GetData( _battleField_Index );
			if( data_temp != null )			return data_temp;

			return null;
		}

		/// <summary>
		/// Walks the sorted table in ascending BattleField_Index order and adds each stored list
		/// object, not a copy. Position n in the result is therefore the n-th smallest index, not
		/// the index value: with keys 3 and 7, key 7's list sits at position 1.
		/// </summary>
		public List<List<BattleFieldInfoData>> GetBattleFieldInfoData()
		{
			List<List<BattleFieldInfoData>> battleFieldInfoData_temp = new List<List<BattleFieldInfoData>>();
			SortedDictionary<int, List<BattleFieldInfoData>> sortDictionary_temp = _dictionary.GetListAllForTool();

			foreach ( KeyValuePair<int, List<BattleFieldInfoData>> entry in sortDictionary_temp)
			{
				List<BattleFieldInfoData> list_temp = new List<BattleFieldInfoData>();
				list_temp = entry.Value;
				battleFieldInfoData_temp.Add( list_temp );
			}		

			return battleFieldInfoData_temp;
		}

	}
}
