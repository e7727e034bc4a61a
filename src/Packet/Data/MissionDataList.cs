using System.Collections.Generic;

namespace Packet.Data
{
	/// <summary>
	/// 임무 목록
	/// </summary>
	public class MissionDataList : List<MissionData>
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public MissionDataList()
		{
			Initialize();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			Clear();
		}

		/// <summary>
		/// 목록을 깊은 복사
		/// </summary>
		/// <param name="newMissionDataList">New quest data.</param>
		public void DeepCopy(MissionDataList newMissionDataList)
		{
			// The list is cleared first, then every element is rebuilt through the MissionData
			// copy constructor.
			Clear();

			foreach(MissionData data in newMissionDataList)
			{
				Add( new MissionData(data) );
			}
		}
	}
}
