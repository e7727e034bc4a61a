/*
 * Copies a death count and the revival price for it from a RevivalPriceStruct into a read-only
 * record.
 */
namespace GameLib.Data
{
    public class CharacterRevivalPriceInfo
    {
        public CharacterRevivalPriceInfo(ref RevivalPriceStruct rhs)
        {
            Death_Count = rhs.Death_Count;
            Revival_Price = rhs.Revival_Price;
        }

        public int Death_Count { get; private set; }
        public int Revival_Price { get; private set; }
    }
}
