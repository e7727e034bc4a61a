/*
 * Loads guild skill rows of nine columns into a dictionary keyed by index. While each row loads, a
 * row whose Type_Level is 1 is also reported to DataManager.inst together with its skill type. A
 * lookup finds the row index for a given skill type and level. Because of the reporting step,
 * DataManager.inst must exist before this table is loaded.
 */
using UnityEngine;
using Packet.DataType;
namespace DORTATIA
{
    public class GuildInfo_SkillInfoData
    {

            public int index;
            public eGuildSkill SkillType;
            public int Value;
            public int Type_Level;
            public int Active_GuildLevel;
            public int Active_Point;
            public int Next_Talent_Index;
            public string Resource;
            public string Des;
    }

    public class Guildinfo_Skill : CSVLoader<GuildInfo_SkillInfoData>
    {
        public Guildinfo_Skill() : base("GuildInfo_Skill", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int iInx = 0;
            GuildInfo_SkillInfoData _guildInfoData = new GuildInfo_SkillInfoData();

            _guildInfoData.index = int.Parse(columns_[iInx++]);
            // The skill type cell is converted through Util.ParseEnum with the flags false and
            // true.
            _guildInfoData.SkillType = Util.ParseEnum<eGuildSkill>(columns_[iInx++], false, true);
            _guildInfoData.Value = int.Parse(columns_[iInx++]);
            _guildInfoData.Type_Level = int.Parse(columns_[iInx++]);
            _guildInfoData.Active_GuildLevel = int.Parse(columns_[iInx++]);
            _guildInfoData.Active_Point = int.Parse(columns_[iInx++]);
            _guildInfoData.Next_Talent_Index = int.Parse(columns_[iInx++]);
            _guildInfoData.Resource = columns_[iInx++];
            _guildInfoData.Des = columns_[iInx++];

            // Only level-1 rows are passed to SetGuildSkillMinData, paired with that row's index.
            if (_guildInfoData.Type_Level == 1)
                DataManager.inst.SetGuildSkillMinData(_guildInfoData.SkillType, _guildInfoData.index);

            _dictionary.Add(_guildInfoData.index, _guildInfoData);
        }

        /// <summary>
        /// Walks every row and returns the key of the first row whose skill type and level both
        /// match. If none matches, it returns 0, so a row keyed 0 could not be told apart from a
        /// missing one.
        /// </summary>
        public int GetGuildSkillIndex(eGuildSkill skillType_, int skillLevel_)
        {
            int iIndex = 0;
            var _e = _dictionary.GetEnumerator();

            while (_e.MoveNext() == true)
            {
                var _element = _e.Current.Value;
                if (_element == null)
                    continue;

                if (_element.SkillType == skillType_ &&
                    _element.Type_Level == skillLevel_)
                {
                    // The loop returns as soon as a match is found; the order in which rows are
                    // checked follows dictionary enumeration.
                    return _e.Current.Key;
                }
            }
            return iIndex;
        }
    }
}
