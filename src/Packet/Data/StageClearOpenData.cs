/*
 * Holds a clear-open zone index and a stage index, both reset to zero by Initialize.
 */
using Packet.Define;

namespace Packet.Data
{
	public class StageClearOpenData
	{
		public StageClearOpenData()
		{
			Initialize();
		}

		public int ClearOpenZoneIndex { get; set; }
		public int ClearOpenStageIndex { get; set; }

		public void Initialize()
		{
			ClearOpenZoneIndex = 0;
			ClearOpenStageIndex = 0;

		}
	}
}
