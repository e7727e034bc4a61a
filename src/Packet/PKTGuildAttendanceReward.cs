/*
 * Request that sends a guild's total attendance count in TotalAttendanceCount, which starts at 0.
 * It converts to and from JsonFx JSON under its own packet id.
 */
using Packet.Base;

namespace Packet
{
	public class PKTGuildAttendanceReward : JSONWebPacketBase
	{
		public int TotalAttendanceCount
		{
			get;
			set;
		}

		public PKTGuildAttendanceReward()
		{
			this.TotalAttendanceCount = 0;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildAttendanceReward;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTGuildAttendanceReward>(data);
		}
	}
}
