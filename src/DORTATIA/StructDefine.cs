/*
 * Defines two serializable structs that carry an item's sub-option and set-option display data,
 * along with their linked info and text records. Each struct has an Init method that resets its
 * fields to a known state. Init has to be called explicitly, because a struct's default value
 * leaves the strings, and the Desc array, null.
 */
using UnityEngine;
using System;

namespace DORTATIA
{
    [Serializable]
    public struct sItemSubOption
    {
        public Packet.DataType.eItemSubOptionType Type;
        public string Name;
        public string Desc;
        public int Value;
        public int ItemEffectIndex;
        public ItemEffectOptionInfoData ItemEffectOptionInfoData;
        public Txt_ItemEffectOptionInfoData Txt_ItemEffectOptionInfoData;

        public void Init()
        {
            Type = Packet.DataType.eItemSubOptionType.Max;
            Name = string.Empty;
            Desc = string.Empty;
            Value = 0;
            ItemEffectIndex = 0;
            ItemEffectOptionInfoData = null;
            Txt_ItemEffectOptionInfoData = null;
        }
    }

    [Serializable]
    public struct sItemSetOption
    {
        public int ItemSetOptionIndex;
        public string Name;
        public string[] Desc;
        public ItemSetOptionInfoData ItemSetOptionInfoData;
        public Txt_ItemSetOptionInfoData Txt_ItemSetOptionInfoData;

        public void Init()
        {
            ItemSetOptionIndex = 0;
            Name = string.Empty;
            // Allocates a fresh array of Const.ITEM_SET_OPTION_MAX_COUNT entries, each null until
            // filled. Calling Init again discards the previous array.
            Desc = new string[Const.ITEM_SET_OPTION_MAX_COUNT];
            ItemSetOptionInfoData = null;
            Txt_ItemSetOptionInfoData = null;
        }
    }
}
