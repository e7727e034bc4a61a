/*
 * Wraps one shop entry copied from a ShopInfoStruct: category, buy count, currency and price,
 * normal and extra reward index and count pairs, a goods function with its day and mail index, and
 * five GoodsMail entries, all read-only outside the class.
 */
using System;
using Packet.Define;

namespace GameLib.Data
{
	public class ShopInfo
	{
		public ShopInfo(ref ShopInfoStruct rhs)
		{
			RewardMail = new GoodsMail[5];
			Shop_Index = rhs.Shop_Index;
			Shop_Category = rhs.Shop_Category;
			Category_Index = rhs.Category_Index;
			Buy_Count = rhs.Buy_Count;
			Money_Type = rhs.Money_Type;
			Price = rhs.Price;
			Normal_Reward_Index = rhs.Normal_Reward_Index;
			Normal_Reward_Count = rhs.Normal_Reward_Count;
			EX_Reward_Index = rhs.EX_Reward_Index;
			EX_Reward_Count = rhs.EX_Reward_Count;
			Goods_Func = rhs.Goods_Func;
			Goods_Func_Day = rhs.Goods_Func_Day;
			Goods_Func_MailIndex = rhs.Goods_Func_MailIndex;
			Des = rhs.Des;
			// Always reads exactly five elements of rhs.RewardMail, so a shorter array there
			// throws IndexOutOfRangeException; each GoodsMail is built from its element by ref.
			for(int Index = 0; Index < 5; ++Index)
				RewardMail[Index] = new GoodsMail(ref rhs.RewardMail[Index]);
		}
		
		public int Shop_Index{ get; private set; }
		public eShopCategory Shop_Category{ get; private set; }
		public int Category_Index{ get; private set; }
		public int Buy_Count{ get; private set; }
		public eShopMoneyType Money_Type{ get; private set; }
		public int Price{ get; private set; }
		public int Normal_Reward_Index{ get; private set; }
		public int Normal_Reward_Count{ get; private set; }
		public int EX_Reward_Index{ get; private set; }
		public int EX_Reward_Count{ get; private set; }
		public eGoodsFunc Goods_Func{ get; private set; }
		public int Goods_Func_Day{ get; private set; }
		public int Goods_Func_MailIndex{ get; private set; }
		public GoodsMail[] RewardMail{ get; private set; } 
		public string Des{ get; private set; }
	}
}
