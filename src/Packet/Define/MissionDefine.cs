namespace Packet.Define
{
	/// <summary>
	/// Mission caps and progress defaults.
	/// </summary>
	public static class MissionDefine
	{
		/// <summary>
		/// Kept just below int.MaxValue, which is 2147483647.
		/// </summary>
		public const int MAX_MISSION_VALUE = 2000000000; // 미션 최대값

		public const uint PROGRESS_TARGET_NULL = 0; // 목표 설정이 없는 미션 값에 인식할 번호
		public const int PROGRESS_DEFAULT_COUNT = 1; // 기본 진행 횟수
	}
}
