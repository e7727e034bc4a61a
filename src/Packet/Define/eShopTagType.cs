/*
 * Shop badge tags Hot, New and Event; Max is 3.
 */
namespace Packet.Define
{
	public enum eShopTagType
    {
		Hot = 0,
		New = 1,
		Event = 2,
		Max
    }
}
