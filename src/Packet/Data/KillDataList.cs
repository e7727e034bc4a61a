using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 처치 리스트
	/// </summary>
	public class KillDataList : List<KillData>
	{
	}
}
