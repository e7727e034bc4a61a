namespace Packet.Data
{
	/// <summary>
	/// 처치 데이터
	/// </summary>
	public class KillData
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public KillData()
		{
			// A new record counts as a boss kill unless IsBoss is set to false.
			IsBoss			= true;				// 보스 여부
			MonsterIndex	= 0;				// 몬스터 인덱스
			Count			= 0;				// 몬스터 처치 개수
		}

		/// <summary>
		/// 보스 여부
		/// </summary>
		public bool IsBoss { get; set; }

		/// <summary>
		/// 몬스터 인덱스
		/// </summary>
		public uint MonsterIndex { get; set; }

		/// <summary>
		/// 몬스터 처치 개수
		/// </summary>
		public int Count { get; set; }
	}
}
