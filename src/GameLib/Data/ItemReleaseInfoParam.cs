/*
 * Holds an item grade, one release price per eItemUnequipPriceType value before Max, and a
 * description; after the constructor allocates three price slots, Initialize sets the grade and
 * each filled slot to 1, not 0.
 */
using Packet.DataType;
using System;

namespace GameLib.Data
{
    public class ItemReleaseInfoParam
    {
        public ItemReleaseInfoParam()
        {
            ItemReleasePrices = new int[3];
            Initialize();
        }

        public int ItemGrade { get; set; }

        public int[] ItemReleasePrices { get; set; }

        public string Des { get; set; }

        public void Initialize()
        {
            ItemGrade = 1;

            Des = string.Empty;

            foreach (eItemUnequipPriceType p in Enum.GetValues(typeof(eItemUnequipPriceType)))
            {
                if (p == eItemUnequipPriceType.Max)
                    break;
                ItemReleasePrices[(int)p] = 1;
            }
        }
    }
}
