/*
 * Request reporting how an arena match ended: the stop type, the clear time and the finishing
 * skill index. StageStopType defaults to the enum's Max member, and the two ints default to 0. The
 * packet round-trips as JSON through JsonFx.
 */
namespace Packet
{
	public class PKTArenaStop : Packet.Base.JSONWebPacketBase
	{
		public Packet.Define.eStageStopType StageStopType
		{
			get;
			set;
		}

		public int StageClearTime
		{
			get;
			set;
		}

		public int FinishSkillIndex
		{
			get;
			set;
		}

		public PKTArenaStop()
		{
			this.StageStopType = Packet.Define.eStageStopType.Max;
			this.StageClearTime = 0;
			this.FinishSkillIndex = 0;
		}

		public override Packet.ePacketId GetPacketId()
		{
			return Packet.ePacketId.PKTArenaStop;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<Packet.PKTArenaStop>(data);
		}
	}
}
