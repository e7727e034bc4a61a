/*
 * Five goods mail slots, 0 to 4; Max is 5.
 */
namespace Packet.Define
{
	public enum eGoodsMail
	{
		Mail_01 = 0,
		Mail_02 = 1,
		Mail_03 = 2,
		Mail_04 = 3,
		Mail_05 = 4,
		Max
	}
}
