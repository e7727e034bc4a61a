/*
 * A costume shop row: target, shop index, sell and money type enums, int price, and costume index.
 */
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
    public struct ShopInfo_CostumeStruct
    {
        public eCharacterTarget CharacterTarget;
        public int Shop_Index;
        public eCostumeSellType Sell_Type;
        public eCostumeMoneyType Money_Type;
        public int Price;
        public int Costume_Index;
    }
}
