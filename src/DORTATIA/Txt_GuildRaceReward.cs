/*
 * Reads guild race reward rows into records keyed by Index and looks them up by that key; SetData
 * fills the base loader's dictionary, and GetGuildRaceRewardInfo reads from it.
 */
using System;

namespace DORTATIA
{
    public class Txt_GuildRaceReward : CSVLoader<Txt_GuildRaceRewardInfo>
    {
        public Txt_GuildRaceReward()
            : base("Txt_GuildRaceReward", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            Txt_GuildRaceRewardInfo data = new Txt_GuildRaceRewardInfo();
            // int.Parse throws FormatException when the first column is not an integer, and the
            // Add below throws ArgumentException if the same Index appears twice.
            data.Index = int.Parse(_stat[index++]);
            data.Reward_Icon = _stat[index++];
            data.Reward_Txt = ParseString(_stat[index++], true);
            data.Des = _stat[index++];

            _dictionary.Add(data.Index, data);
        }

        /// ////////////////////////////////////////////////////////////
        /// 길드전 보상 인덱스 읽어오기
        /// //////////////////////////////////////////////////////////

        public Txt_GuildRaceRewardInfo GetGuildRaceRewardInfo(int Index)
        {
            if (_dictionary.ContainsKey(Index))
            {
                return _dictionary[Index];
            }

            return null;
        }
    }
}
