/*
 * Loads item effect rows of ten columns into a dictionary keyed by ItemEffect_Index. The name and
 * description are raw text, the activation type and apply target go through Util.ParseEnum, and
 * the remaining columns are integers.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
    /// <summary>
    /// The row type is marked Serializable so its fields can be serialized, for example by the
    /// engine's serializer.
    /// </summary>
    [System.Serializable]
    public class ItemEffectOptionInfoData
    {
        public int ItemEffect_Index;
        public string ItemEffect_Name;
        public string Des;
        public eItemEffectActiveType Effect_ActiveType;
        public int Effect_Rate;
        public eSpellApplyTarget ApplyTarget;
        public int TargetCount;
        public int Spell_Index;
        public int Value;
        public int Effect_Duration;
    }

    public class ItemEffectOption : CSVLoader<ItemEffectOptionInfoData>
    {
        public ItemEffectOption() : base("ItemEffectOption", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] _stat)
        {
            int iIndex = 0;
            ItemEffectOptionInfoData _pData = new ItemEffectOptionInfoData();
            _pData.ItemEffect_Index = int.Parse(_stat[iIndex++]);
            _pData.ItemEffect_Name = _stat[iIndex++];
            // The description is the third column here, not the last as in most other tables in
            // this namespace.
            _pData.Des = _stat[iIndex++];
            _pData.Effect_ActiveType = Util.ParseEnum<eItemEffectActiveType>(_stat[iIndex++], false, true);
            _pData.Effect_Rate = int.Parse(_stat[iIndex++]);
            _pData.ApplyTarget = Util.ParseEnum<eSpellApplyTarget>(_stat[iIndex++], false, true);
            _pData.TargetCount = int.Parse(_stat[iIndex++]);
            _pData.Spell_Index = int.Parse(_stat[iIndex++]);
            _pData.Value= int.Parse(_stat[iIndex++]);
            _pData.Effect_Duration = int.Parse(_stat[iIndex++]);

            // A repeated ItemEffect_Index makes Add throw.
            _dictionary.Add(_pData.ItemEffect_Index, _pData);
        }
    }
}
