/*
 * Costume sale states, implicitly 0 to 3; Max is 4.
 */
namespace Packet.Define
{
	public enum eCostumeSellType
	{
		Normal,
		New,
		Season,
		EndOfSell,
		Max,
	}
}
