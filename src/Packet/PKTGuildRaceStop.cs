/*
 * Request packet that ends a guild race stage. It reports the stage index, score, play time and
 * the way the stage stopped, and is converted to and from JSON with JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
	public class PKTGuildRaceStop : JSONWebPacketBase
	{
		public PKTGuildRaceStop()
		{
            StageIndex		= 0;
            Score			= 0;
            PlayTime		= 0;
            // StageStopType starts at the enum's Max member rather than a real stop type, so an
            // unset value does not look like the first member.
            StageStopType	= Packet.Define.eStageStopType.Max;
		}

		public int						StageIndex		{ get; set; }
		public long						Score			{ get; set; }
		public int						PlayTime		{ get; set; }
		public Packet.Define.eStageStopType	StageStopType	{ get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildRaceStop;
		}

		public override string Marshal()
		{
            return JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal( string data )
		{
			return JsonReader.Deserialize<PKTGuildRaceStop>( data );
		}

	}
}
