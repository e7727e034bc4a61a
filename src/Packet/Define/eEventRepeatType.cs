namespace Packet.Define 
{
	/// <summary>
	/// Limits on how often event goods can be bought.
	/// </summary>
	public enum eEventRepeatType
	{
		Unlimited = 0, // 전면
		Onetime = 1, // 1회 구매로 제한
		Max
	}
}
