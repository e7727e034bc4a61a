using System;
using System.Linq;
using Packet.Define;

namespace Packet.Data
{
	/// <summary>
	/// 플레이 데이터
	/// </summary>
	public class PlayCountData
	{
		public PlayCountData()
		{
			// The arrays are indexed by (int)eStageType and are sized 14, so every stage value
			// below Max must be less than 14.
			PlayCount = new int[14];
			DailyPlayCount = new int[14];
		}

		/// <summary>
		/// 누적재도전수	
		/// </summary>
		/// <value>The play count.</value>
		public int[] PlayCount { get; set; }

		/// <summary>
		/// 일일재도전수
		/// </summary>
		public int[] DailyPlayCount { get; set; }

		/// <summary>
		/// 초기화
		/// </summary>
		public void Initialize()
		{
			var enumTypeArray = Enum.GetValues(typeof(eStageType));
			// Stops at Max, so only real stage types are reset. This assumes every value listed
			// before Max is a valid index into the arrays.
			foreach (eStageType stageType in enumTypeArray)
			{
				if (stageType == eStageType.Max)
				{
					break;
				}

				PlayCount[(int)stageType] = 0;
				DailyPlayCount[(int)stageType] = 0;
			}
		}
	}
}
