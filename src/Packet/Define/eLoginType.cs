namespace Packet.Define 
{
	/// <summary>
	/// Normal drops auth only on a duplicate login; Strict also drops it on timeout.
	/// </summary>
	public enum eLoginType
	{
		Normal = 0, // 일반 로그인, 인증 끊김이 계정 중복만 해당됨
		Strict = 1, // 엄격 로그인, 타임아웃이나 강제 로그 아웃도 인증이 끊긴 것으로 판단
		Max
	}
}
