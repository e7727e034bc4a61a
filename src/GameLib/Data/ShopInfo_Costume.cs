/*
 * Immutable costume shop entry copied from a ShopInfo_CostumeStruct passed by ref: target
 * character, shop index, sell type, currency, price and costume index, each from the like-named
 * struct field.
 */
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
	public class ShopInfo_Costume
	{
		public ShopInfo_Costume(ref ShopInfo_CostumeStruct rhs)
		{
			CharacterTarget = rhs.CharacterTarget;
			Shop_Index = rhs.Shop_Index;
			Sell_Type = rhs.Sell_Type;
			Money_Type = rhs.Money_Type;
			Price = rhs.Price;
			Costume_Index = rhs.Costume_Index;
		}
		
		public eCharacterTarget CharacterTarget{ get; private set; }
		public int Shop_Index{ get; private set; }
		public eCostumeSellType Sell_Type{ get; private set; }
		public eCostumeMoneyType Money_Type{ get; private set; }
		public int Price{ get; private set; }
		public int Costume_Index{ get; private set; }
	}
}
