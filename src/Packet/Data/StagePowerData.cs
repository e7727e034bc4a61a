/*
 * Tracks a count, an update time and a remaining time for one stage power. StagePowerDataList
 * keeps one such entry for each eStagePowerType value before Max. Both types can be built from
 * another instance, which creates new objects instead of sharing the source's. CopyListCount reads
 * the counts back in enum order.
 */
using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
	public class StagePowerData
	{
		public StagePowerData()
		{
			Initialize();
		}

		/// <summary>
		/// Copies the three values from stagePowerData, which must not be null.
		/// </summary>
		public StagePowerData(StagePowerData stagePowerData)
		{
			StagePowerCount = stagePowerData.StagePowerCount;
			// Rebuilding the time from its parts drops fractions of a second and sets Kind to
			// Unspecified. For example, 12:30:45.678 becomes 12:30:45.000.
			StagePowerUpdateDateTime = new DateTime(stagePowerData.StagePowerUpdateDateTime.Year, stagePowerData.StagePowerUpdateDateTime.Month, stagePowerData.StagePowerUpdateDateTime.Day, stagePowerData.StagePowerUpdateDateTime.Hour, stagePowerData.StagePowerUpdateDateTime.Minute, stagePowerData.StagePowerUpdateDateTime.Second);
			StagePowerRemainedTime = stagePowerData.StagePowerRemainedTime;
		}

		public int StagePowerCount { get; set; }
		public DateTime StagePowerUpdateDateTime { get; set; }
		public int StagePowerRemainedTime { get; set; }

		public void Initialize()
		{
			StagePowerCount = 0;
			StagePowerUpdateDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
			StagePowerRemainedTime = 0;
		}

		/// <summary>
		/// Performs the same copy as the copy constructor, but on an existing object.
		/// </summary>
		public void Initialize(StagePowerData stagePowerData)
		{
			StagePowerCount = stagePowerData.StagePowerCount;
			StagePowerUpdateDateTime = new DateTime(stagePowerData.StagePowerUpdateDateTime.Year, stagePowerData.StagePowerUpdateDateTime.Month, stagePowerData.StagePowerUpdateDateTime.Day, stagePowerData.StagePowerUpdateDateTime.Hour, stagePowerData.StagePowerUpdateDateTime.Minute, stagePowerData.StagePowerUpdateDateTime.Second);
			StagePowerRemainedTime = stagePowerData.StagePowerRemainedTime;
		}
	}

	public class StagePowerDataList
	{
		public StagePowerDataList()
		{
			DataList = new List<StagePowerData>();

			foreach (eStagePowerType stagePowerType in Enum.GetValues(typeof (eStagePowerType)))
			{
				if (eStagePowerType.Max == stagePowerType)
					break;

				DataList.Add(new StagePowerData());
			}
		}

		public StagePowerDataList(StagePowerDataList stagePowerDataList)
		{
			DataList = new List<StagePowerData>();

			foreach (StagePowerData stagePowerData in stagePowerDataList.DataList)
			{
				// This copy keeps StagePowerUpdateDateTime as it is, fractions of a second
				// included, unlike StagePowerData's own copy. The initializer values overwrite
				// what the default constructor's Initialize set.
				DataList.Add(new StagePowerData
				{
					StagePowerCount = stagePowerData.StagePowerCount,
					StagePowerUpdateDateTime = stagePowerData.StagePowerUpdateDateTime,
					StagePowerRemainedTime = stagePowerData.StagePowerRemainedTime
				});
			}
		}

		public List<StagePowerData> DataList { get; set; }

		/// <summary>
		/// Resets each entry but keeps the list length.
		/// </summary>
		public void Initialize()
		{
			foreach (StagePowerData stagePowerData in DataList)
			{
				stagePowerData.Initialize();
			}
		}

		/// <summary>
		/// Each enum value before Max is used as an index into DataList. The values must therefore
		/// run 0, 1, 2 without gaps and stay within DataList's length, or the List indexer throws
		/// ArgumentOutOfRangeException. For example, value 1 reads DataList[1].StagePowerCount.
		/// </summary>
		public List<int> CopyListCount()
		{
			var countList = new List<int>();

			foreach (eStagePowerType stagePowerType in Enum.GetValues(typeof (eStagePowerType)))
			{
				if (eStagePowerType.Max == stagePowerType)
					break;

				countList.Add(DataList[(int) stagePowerType].StagePowerCount);
			}

			return countList;
		}
	}
}
