namespace Packet.Define
{
	/// <summary>
	/// Whether a popup is shown again after it has been shown once.
	/// </summary>
	public enum eRepeatType
	{
		Unlimited = 0, // 제한없이 노출
		Once = 1, // 노출되었다면 이후 노출되지 않는다.
		Max
	}
}
