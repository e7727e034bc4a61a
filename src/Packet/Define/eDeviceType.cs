namespace Packet.Define 
{
	/// <summary>
	/// Client platforms; the value is exchanged with the server.
	/// </summary>
	public enum eDeviceType
	{
		PC = 0,
		AOS = 1, // AOS (Android)
		IOS = 2, // IOS (iPhone + iPad)
		MAX
	}
}
