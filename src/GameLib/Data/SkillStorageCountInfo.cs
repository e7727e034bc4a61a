/*
 * Holds one skill storage size step: a maximum, an added amount, and the price type and value for
 * it.
 */
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
    public class SkillStorageCountInfo
    {
        public SkillStorageCountInfo(int maxSkillStorage, int addSkillStorage, ePriceType priceType, int priceValue)
        {
            this.MaxSkillStorage = maxSkillStorage;
            this.AddSkillStorage = addSkillStorage;
            this.Price_Type = priceType;
            this.Price_Value = priceValue;
        }

        public int MaxSkillStorage { get; private set; }

        public int AddSkillStorage { get; private set; }

        public ePriceType Price_Type { get; private set; }

        public int Price_Value { get; private set; }


        /// <summary>
        /// Resets every property to zero and Price_Type to ePriceType.Max. The constructor never
        /// calls it, so it only affects an instance that is reused after construction.
        /// </summary>
        public void Initialize()
        {
            this.MaxSkillStorage = 0;
            this.AddSkillStorage = 0;
            this.Price_Type = ePriceType.Max;
            this.Price_Value = 0;
        }

    }
}
