/*
 * Shop price kinds 0 to 4; Max is 5.
 */
namespace Packet.Define
{
	public enum eShopMoneyType
	{
		Payment = 0, 
		Cash = 1, 
		Gold = 2, 
		FriendshipPoint = 3, 
		ContributePoint = 4,
		Max
	}
}
