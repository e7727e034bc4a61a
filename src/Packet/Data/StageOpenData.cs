/*
 * Holds six ints: the maximum stage and zone indexes for adventure, taboo tower and story dungeon
 * content. Initialize, called from the constructor, sets all six to zero.
 */
using Packet.Define;

namespace Packet.Data
{
	public class StageOpenData
	{
		public StageOpenData()
		{
			Initialize();
		}

		public int MaxAdventureStageIndex { get; set; }
		public int MaxAdventureZoneIndex { get; set; }
		public int MaxTabooTowerStageIndex { get; set; }
		public int MaxTabooTowerZoneIndex { get; set; }
		public int MaxStoryDungeonStageIndex { get; set; }
		public int MaxStoryDungeonZoneIndex { get; set; }

		public void Initialize()
		{
			MaxAdventureStageIndex = 0;
			MaxAdventureZoneIndex = 0;
			MaxTabooTowerStageIndex = 0;
			MaxTabooTowerZoneIndex = 0;
			MaxStoryDungeonStageIndex = 0;
			MaxStoryDungeonZoneIndex = 0;
		}
	}
}
