/*
 * Keeps one StageClearOpenData per eClearOpenStageType value, keyed by that value's integer
 * written as a decimal string.
 */
using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
	public class StageClearOpenDataMap
	{
		public StageClearOpenDataMap()
		{
			DataMap = new Dictionary<string, StageClearOpenData>();

			// Values come in Enum.GetValues order, and the loop stops at Max, so Max and any value
			// listed after it get no entry. For example, a value of 2 is stored under the key "2".
			foreach (eClearOpenStageType clearOpenStageType in Enum.GetValues(typeof(eClearOpenStageType)))
			{
				if (eClearOpenStageType.Max == clearOpenStageType)
					break;

				DataMap.Add(Convert.ToString((int) clearOpenStageType), new StageClearOpenData());
			}

			Initialize();
		}

		public Dictionary<string, StageClearOpenData> DataMap { get; set; }

		public void Initialize()
		{
			// Initialize resets each entry but keeps every key.
			foreach (KeyValuePair<string, StageClearOpenData> dataMap in DataMap)
			{
				dataMap.Value.Initialize();
			}
		}
	}
}
