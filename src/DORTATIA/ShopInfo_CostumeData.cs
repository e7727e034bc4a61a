/*
 * Holds one costume shop entry: the character it targets, its shop index, its sell and money
 * types, its price and its costume index.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ShopInfo_CostumeData
    {
        public Packet.DataType.eCharacterTarget              CharacterTarget;
        public int              ShopIndex;
        public Packet.Define.eCostumeSellType            SellType;
        public Packet.Define.eCostumeMoneyType           MoneyType;
        public int              Price;
        public int              CostumeIndex;
    }    
}
