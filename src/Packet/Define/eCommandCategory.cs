/*
 * Command categories 0 to 8, with no Max member, unlike the neighbouring enums.
 */
namespace Packet.Define
{
	public enum eCommandCategory
	{
		Open = 0,
		CostChange = 1,
		PayBack = 2,
		PlayCount = 3,
		FirstBuyBonus = 4,
		CongratulationPackage = 5,
		ConditionGroupPopup = 6,
		PowerBonus = 7,
		GuildBuffMax = 8,
	}
}
