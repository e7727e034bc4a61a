/*
 * Loads guild race grade rows of eight columns into a dictionary keyed by GuildRaceIndex. Callers
 * can look up a row by that index, by race grade, or read the whole table. A grade lookup first
 * maps S, A, B, C and D to indexes 1 to 5 and then uses the ordinary index lookup. The grade rows
 * must therefore be stored under exactly those indexes for grade lookups to find them.
 */
using UnityEngine;
using System.Collections.Generic;
using Packet.DataType;


namespace DORTATIA
{
    public class GuildRaceInfoData
    {
        public int GuildRaceIndex;          //1
        public string Ranking_Icon;         //2
        public int RankTxtIndex;            //3
        public int RaceScore_Min;           //4
        public int RaceScore_Max;           //5
        public int GuildRaceReward_Index;   //6
        public string Reward_Icon_Name;     //7
        public string Des;                  //8

    }

    public class GuildRaceInfo : CSVLoader<GuildRaceInfoData>
    {
        public GuildRaceInfo() : base("GuildRaceInfo", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Columns are read in the order index, ranking icon, rank text index, score minimum, score
        /// maximum, reward index, reward icon and description. The icon names and description are
        /// kept as raw text.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildRaceInfoData _pData = new GuildRaceInfoData();
            _pData.GuildRaceIndex = int.Parse(_stat[iIndex++]);
            _pData.Ranking_Icon = _stat[iIndex++];
            _pData.RankTxtIndex = int.Parse(_stat[iIndex++]);
            _pData.RaceScore_Min = int.Parse(_stat[iIndex++]);
            _pData.RaceScore_Max = int.Parse(_stat[iIndex++]);
            _pData.GuildRaceReward_Index = int.Parse(_stat[iIndex++]);
            _pData.Reward_Icon_Name = _stat[iIndex++];
            _pData.Des = _stat[iIndex++];

            // A repeated GuildRaceIndex makes Add throw while the table is loading.
            _dictionary.Add(_pData.GuildRaceIndex, _pData);
        }

        /// <summary>
        /// Returns null for an index that has no row.
        /// </summary>
        public GuildRaceInfoData Get_GuildRaceData(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }

        /// <summary>
        /// Guild Rank(S,A,B,C,D 에 대한 값을 반환한다.
        /// </summary>
        public GuildRaceInfoData Get_GuildRaceInfo_ByRank(eGuildRaceGrade Rank)
        {
            // For example, grade B converts to 3, and the row stored under GuildRaceIndex 3 is
            // returned. Any grade outside S to D converts to -1, which returns null unless a row
            // uses index -1.
            int iIndex = Convert_eGuildRaceGrade_To_Index(Rank);
            return Get_GuildRaceData(iIndex);
        }

        /// <summary>
        /// Guild eGuildRaceGrade 에 따른 Index 로 변환해서 반환
        /// </summary>
        private int Convert_eGuildRaceGrade_To_Index(eGuildRaceGrade _gradeType)
        {
            // -1 is kept as the result for any enum value that no case below matches.
            int iIndex = -1;
            switch (_gradeType)
            {
                case eGuildRaceGrade.S:
                    iIndex = 1;
                    break;
                case eGuildRaceGrade.A:
                    iIndex = 2;
                    break;
                case eGuildRaceGrade.B:
                    iIndex = 3;
                    break;
                case eGuildRaceGrade.C:
                    iIndex = 4;
                    break;
                case eGuildRaceGrade.D:
                    iIndex = 5;
                    break;
               default:break;
            }
            return iIndex;
        }

        /// <summary>
        /// 모든 정보 그랴
        /// </summary>
        public Dictionary<int, GuildRaceInfoData> GetAllData()
        {
            // Returns the loader's own dictionary rather than a new collection, so changes made by
            // a caller alter the loaded table.
            return _dictionary;
        }
    }
}
