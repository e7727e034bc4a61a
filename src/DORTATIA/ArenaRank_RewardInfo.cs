/*
 * Turns each CSV row of arena rank rewards into a record keyed by its index column, and exposes
 * the loaded rows for enumeration and counting. SetData receives one row's columns as a string
 * array and fills _dictionary, which GetEnumerator and GetMaxCount then read.
 */
using System.Globalization;
using System.Collections.Generic;

namespace DORTATIA
{
	public class ArenaRank_RewardInfo : CSVLoader<ArenaRank_RewardInfoData>
    {
		public ArenaRank_RewardInfo()
			: base("ArenaRank_RewardInfo", "Data/BaseLoadInfo")
		{
		}

		public override void SetData (ref string[] _stat)
		{
			int idx = 0;
			ArenaRank_RewardInfoData rankingInfo = new ArenaRank_RewardInfoData ();
			rankingInfo.index = int.Parse ( _stat[idx++] );
			rankingInfo.RankIcon = _stat[idx++];
			rankingInfo.ArenaRankType = Util.ParseEnum<eArenaRankType>(_stat [idx++], false, true);
			// More and Less use the invariant culture, so a value such as 0.5 reads the same on
			// devices whose locale writes decimals with a comma.
			rankingInfo.More = double.Parse ( _stat[idx++], CultureInfo.InvariantCulture );
			rankingInfo.Less = double.Parse ( _stat[idx++], CultureInfo.InvariantCulture );
			rankingInfo.MailIndex_1 = int.Parse ( _stat[idx++] );
			rankingInfo.MailIndex_2 = int.Parse ( _stat[idx++] );
			rankingInfo.RewardIcon = _stat[idx++];
			rankingInfo.Des = _stat[idx++];

			_dictionary.Add (rankingInfo.index, rankingInfo);
		}

		public System.Collections.Generic.Dictionary<int, ArenaRank_RewardInfoData>.Enumerator GetEnumerator ()
		{
			return _dictionary.GetEnumerator ();
		}

		public int GetMaxCount()
		{
			return _dictionary.Count;
		}
    }
}
