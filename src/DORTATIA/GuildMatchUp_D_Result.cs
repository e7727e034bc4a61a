/*
 * Loads matchup result rows of six columns into a dictionary keyed by Result_Index. The outcome is
 * read as a WINDRAWLOSE value through the base class's ParseEnum. The point and honor ratio are
 * plain integers, and the icon name and description are raw text. The getter returns null for an
 * unknown index.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    public class GuildMatchUp_D_ResultData
    {
        public int Result_Index;            //1
        public WINDRAWLOSE Result;          //2
        public int GuildMatchUp_Point;      //3
        /// <summary>
        /// Honor_Ratio is stored as an integer exactly as it appears in the table; this loader does
        /// no scaling or division on it.
        /// </summary>
        public int Honor_Ratio;             //4
        public string Reward_Icon;          //5
        public string Des;                  //6

    }

    public class GuildMatchUp_D_Result : CSVLoader<GuildMatchUp_D_ResultData>
    {
        public GuildMatchUp_D_Result() : base("GuildMatchUp_D_Result", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildMatchUp_D_ResultData _pData = new GuildMatchUp_D_ResultData();
            _pData.Result_Index = int.Parse(_stat[iIndex++]);
            _pData.Result = ParseEnum<WINDRAWLOSE>(_stat[iIndex++], true);
            _pData.GuildMatchUp_Point = int.Parse(_stat[iIndex++]);
            _pData.Honor_Ratio = int.Parse(_stat[iIndex++]);
            _pData.Reward_Icon = _stat[iIndex++];
            _pData.Des = _stat[iIndex++];

            // A repeated Result_Index makes Add throw.
            _dictionary.Add(_pData.Result_Index, _pData);
        }

        /// <summary>
        /// Any index without a row yields null.
        /// </summary>
        public GuildMatchUp_D_ResultData Get_GuildMatchUp_D_ResultData(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }

    }
}
