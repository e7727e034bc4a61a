namespace Packet.Define
{
	/// <summary>
	/// Purchase limit reset rules; Months resets on the first day of the month at 03:00.
	/// </summary>
	public enum eBuyLimitType
	{
		DoNotInit = 0,         // 초기화 안함
		Months = 1,            // 월초 1일 03시
		Max
	}
}
