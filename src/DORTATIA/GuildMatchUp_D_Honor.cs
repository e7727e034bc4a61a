/*
 * Loads honor rows into a dictionary keyed by Honor_Index. Each row has five integer columns and a
 * free-text description. The getter returns null for an unknown index.
 */
using UnityEngine;

namespace DORTATIA
{
    public class GuildMatchUp_D_HonorData
    {
        public int Honor_Index;     //1
        public int Min_Time;        //2     //단위 분
        public int Max_Time;        //3     //단위 분
        public int Win_Honor;       //4
        public int Loss_Honor;      //5
        public string Des;          //6

    }

    public class GuildMatchUp_D_Honor : CSVLoader<GuildMatchUp_D_HonorData>
    {
        public GuildMatchUp_D_Honor() : base("GuildMatchUp_D_Honor", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Des is taken verbatim without parsing. The five columns before it must be integers, or
        /// int.Parse throws.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            GuildMatchUp_D_HonorData _pData = new GuildMatchUp_D_HonorData();
            _pData.Honor_Index = int.Parse(_stat[iIndex++]);
            _pData.Min_Time = int.Parse(_stat[iIndex++]);
            _pData.Max_Time = int.Parse(_stat[iIndex++]);
            _pData.Win_Honor = int.Parse(_stat[iIndex++]);
            _pData.Loss_Honor = int.Parse(_stat[iIndex++]);
            _pData.Des = _stat[iIndex++];

            _dictionary.Add(_pData.Honor_Index, _pData);
        }

        /// <summary>
        /// The ContainsKey check guards the indexer, so a missing index returns null instead of
        /// throwing KeyNotFoundException.
        /// </summary>
        public GuildMatchUp_D_HonorData Get_GuildMatchUp_D_HonorData(int Index)
        {
            if (_dictionary.ContainsKey(Index))
                return _dictionary[Index];
            else
                return null;
        }

    }
}
