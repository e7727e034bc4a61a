/*
 * Holds a reset count together with a price type and price value; Initialize, run by the
 * constructor, zeroes both numbers and sets the type to ePriceType.Max.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CharacterTalentResetInfoParam
    {
        public CharacterTalentResetInfoParam()
        {
            Initialize();
        }

        public int ResetCount { get; set; }

        public ePriceType PriceType { get; set; }

        public int PriceValue { get; set; }



        public void Initialize()
        {
            ResetCount = 0;

            PriceType = ePriceType.Max;

            PriceValue = 0;
        }
    }
}
