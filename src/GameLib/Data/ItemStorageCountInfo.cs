/*
 * Holds a maximum item count, an additional item count and the price type and value attached to
 * it; the constructor sets all four, and the private setters keep them fixed afterward.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class ItemStorageCountInfo
    {
        public ItemStorageCountInfo(int maxItemStorage, int addItemStorage, ePriceType priceType, int priceValue)
        {
            MaxItemStorage = maxItemStorage;
            AddItemStorage = addItemStorage;
            Price_Type = priceType;
            Price_Value = priceValue;
        }

        #region BaseData

        public int MaxItemStorage { get; private set; }     // 소유할 수 있는 최대 아이템 개수

        public int AddItemStorage { get; private set; }     // 추가 가능 아이템 개수

        public ePriceType Price_Type { get; private set; }  // 구매가격 타입

        public int Price_Value { get; private set; }        // 구매가격

        #endregion
    }
}
