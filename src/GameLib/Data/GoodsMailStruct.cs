/*
 * An Index and Count pair, both zero in a default instance.
 */
namespace GameLib.Data
{
    public struct GoodsMailStruct
    {
        public int Index;
        public int Count;
    }
}
