namespace Packet
{
	public class PKTAdventureStop : Base.JSONWebPacketBase
	{
		public PKTAdventureStop()
		{
			// Both enum fields start at their Max member rather than a real stop or market value,
			// and every counter starts at zero.
			StageStopType = Define.eStageStopType.Max;
			AcquiredExp = 0;
			AcquiredGold = 0;
			KillDataList = new Data.KillDataList();
			StageClearTime = 0;
			DeadCount = 0;
			ReviveCount = 0;
			IsUsedFriend = false;
			MarketType = DataType.eMarketType.Max;
		}

		public Define.eStageStopType StageStopType { get; set; }
		public int AcquiredExp { get; set; }
		public int AcquiredGold { get; set; }
		public Data.KillDataList KillDataList { get; set; }
		public int StageClearTime { get; set; }
		public short DeadCount { get; set; }
		public short ReviveCount { get; set; }
		public bool IsUsedFriend { get; set; }
		public DataType.eMarketType MarketType { get; set; }

		override public ePacketId GetPacketId()
		{
			return ePacketId.PKTAdventureStop;
		}

		override public string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		override public Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTAdventureStop>(data);
		}	
	}
}
