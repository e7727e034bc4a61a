/*
 * Loads guild race score rows of six columns into a dictionary keyed by GuildRaceScore_Index. Rows
 * can be looked up directly by index or by elapsed battle time. The time lookup scans every row
 * and picks the one with the largest Battle_Timer that does not exceed the given time.
 */
using System.Globalization;
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    public class GuildRaceScore_Info
    {
        public int GuildRaceScore_Index;
        public int Battle_Timer;
        public float Damege_Score;
        public float TimeBonus_Add;
        public int Score_Check;
        public string Description;


    }

    /// <summary>
    /// The loader class is named GuildRaceScore, while its row type is GuildRaceScore_Info.
    /// </summary>
    public class GuildRaceScore : CSVLoader<GuildRaceScore_Info>
    {
        public GuildRaceScore() : base("GuildRaceScore", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Damege_Score and TimeBonus_Add are parsed with the invariant culture.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildRaceScore_Info _pData = new GuildRaceScore_Info();
            _pData.GuildRaceScore_Index = int.Parse(_stat[iIndex++]);
            _pData.Battle_Timer = int.Parse(_stat[iIndex++]);
            _pData.Damege_Score = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            _pData.TimeBonus_Add = float.Parse(_stat[iIndex++], CultureInfo.InvariantCulture);
            _pData.Score_Check = int.Parse(_stat[iIndex++]);
            _pData.Description = _stat[iIndex++];

            // A repeated GuildRaceScore_Index makes Add throw.
            _dictionary.Add(_pData.GuildRaceScore_Index, _pData);
        }

        public GuildRaceScore_Info Get_GuildRaceScore_Data(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }

        /// <summary>
        /// For example, with Battle_Timer values 0, 60 and 120 and a time of 90, the row with 60 is
        /// returned. A time of 30 picks the row with 0, and a negative time matches no row.
        /// </summary>
        public GuildRaceScore_Info Get_GuildRaceScore_Data_ByTime(int _time)
        {
            // -1 marks that no row has matched yet. iFind only becomes meaningful once the first
            // match is recorded.
            int iIndex = -1;
            int iFind = 0;
            foreach (var _data in _dictionary)
            {
                if(_data.Value != null)
                {
                    if (_data.Value.Battle_Timer <= _time)
                    {
                        if (iIndex < 0)
                        {
                            iIndex = _data.Key;
                            iFind = _data.Value.Battle_Timer;
                        }
                        else
                        {
                            // The comparison is strict, so when two rows share the best
                            // Battle_Timer, the one reached first in dictionary enumeration is
                            // kept.
                            if (_data.Value.Battle_Timer > iFind)
                            {
                                iIndex = _data.Key;
                                iFind = _data.Value.Battle_Timer;
                            }
                        }
                    }
                }
            }
            // When nothing matched, iIndex is still -1, so null is returned unless a row is keyed
            // -1.
            if (_dictionary.ContainsKey(iIndex))
                return _dictionary[iIndex];
            else
                return null;
        }
    }
}
