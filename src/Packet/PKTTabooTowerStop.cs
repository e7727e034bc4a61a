/*
 * Request that ends a taboo tower stage. It reports how the stage stopped, the experience and gold
 * gained, kills, clear time, death and revive counts and the market type, sent as JSON through
 * JsonFx.
 */
using Packet.Base;
using Packet.Data;
using Packet.DataType;
using Packet.Define;

namespace Packet
{
	public class PKTTabooTowerStop : JSONWebPacketBase
	{
		public eStageStopType StageStopType
		{
			get;
			set;
		}

		public int AcquiredExp
		{
			get;
			set;
		}

		public int AcquiredGold
		{
			get;
			set;
		}

		public KillDataList KillDataList
		{
			get;
			set;
		}

		public int StageClearTime
		{
			get;
			set;
		}

		public short DeadCount
		{
			get;
			set;
		}

		public short ReviveCount
		{
			get;
			set;
		}

		public eMarketType MarketType
		{
			get;
			set;
		}

		/// <summary>
		/// Both enum properties start at their Max members and the kill list starts empty but
		/// allocated. A packet sent without setting them carries exactly these values.
		/// </summary>
		public PKTTabooTowerStop()
		{
			this.StageStopType = eStageStopType.Max;
			this.AcquiredExp = 0;
			this.AcquiredGold = 0;
			this.KillDataList = new KillDataList();
			this.StageClearTime = 0;
			this.DeadCount = 0;
			this.ReviveCount = 0;
			this.MarketType = eMarketType.Max;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTTabooTowerStop;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTTabooTowerStop>(data);
		}
	}
}
