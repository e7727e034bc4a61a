/*
 * Pairs a Death_Count with a Revival_Price, both ints.
 */
namespace GameLib.Data
{
    public struct RevivalPriceStruct
    {
        public int Death_Count;
        public int Revival_Price;
    }
}
