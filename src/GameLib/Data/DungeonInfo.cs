/*
 * Immutable placement entries, each a group type, a Spawn_Monster_01 value and a spawn count,
 * gathered in PlacementInfoList, which adds nothing to List<PlacementInfo>.
 */
using System.Collections.Generic;
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
	public class PlacementInfo
	{
		public PlacementInfo(ePlacementInfoGroupType groupType, int spawnMonster01, int spawnCount)
		{
			Group_Type = groupType;
			Spawn_Monster_01 = spawnMonster01;
			Spawn_Count = spawnCount;
		}
		
		public ePlacementInfoGroupType Group_Type{ get; private set; }
		public int Spawn_Monster_01{ get; private set; }
		public int Spawn_Count{ get; private set; }
	}
	
	public class PlacementInfoList : List<PlacementInfo>
	{
		public PlacementInfoList() : base()
		{
		}
	}
}
