/*
 * Goods effects such as daily mail, exp and gold boosts; Max is 6.
 */
namespace Packet.Define
{
	public enum eGoodsFunc
	{
		DailyMail = 0,
		AddExp_50 = 1,
		AddExp_100 = 2,
		AddGold_50 = 3,
		AddGold_100 = 4,
		GachaDiscount = 5,
		Max
	}
}
