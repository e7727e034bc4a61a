/*
 * Shop tabs 0 to 10; Max is 11, the count.
 */
namespace Packet.Define
{
	public enum eShopCategory
	{
		Special = 0,
		Skill = 1, 
		Cash = 2,
		Equipment = 3,		
		Power = 4,
		Gold = 5,
		ContributePoint = 6,
		Package = 7,
		TargetSale = 8,
		RealTimeEventSale = 9,
		GroupPopup = 10,
		Max
	}
}
