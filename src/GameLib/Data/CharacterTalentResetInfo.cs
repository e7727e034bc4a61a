/*
 * Holds the price for a given talent reset count: the price type and amount, copied from a
 * CharacterTalentResetInfoParam into read-only properties.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CharacterTalentResetInfo
    {
        public CharacterTalentResetInfo(CharacterTalentResetInfoParam parameter)
        {
            Reset_Count = parameter.ResetCount;
            Price_Type = parameter.PriceType;
            Price_Value = parameter.PriceValue;
        }

        public int Reset_Count { get; private set; }
        public ePriceType Price_Type { get; private set; }
        public int Price_Value { get; private set; }
    }
}
