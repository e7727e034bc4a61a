/*
 * Holds one int for each eStagePowerType value that comes before Max, each starting at -1, behind
 * a range-checked indexer.
 */
using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
	public class StagePowerCountList
	{
		private readonly List<int> PowerList;

		public StagePowerCountList()
		{
			PowerList = new List<int>();

			foreach (eStagePowerType type in Enum.GetValues(typeof(eStagePowerType)))
			{
				if (eStagePowerType.Max == type)
					break;

				PowerList.Add(-1);
			}
		}

		public int this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1. For example, with three slots, index 3 or
				// -1 throws ArgumentOutOfRangeException.
				if ((index < 0) || (PowerList.Count <= index))
					throw new ArgumentOutOfRangeException("index");

				return PowerList[index];
			}
			set
			{
				if ((index < 0) || (PowerList.Count <= index))
					throw new ArgumentOutOfRangeException("index");

				PowerList[index] = value;
			}
		}

		/// <summary>
		/// Resets every slot to -1 without changing the count.
		/// </summary>
		public void Initialize()
		{
			for (int i = 0; i < PowerList.Count; i++)
			{
				PowerList[i] = -1;
			}
		}
	}
}
