/*
 * Request packet that starts a guild race stage, carrying the character serial, chosen deck, stage
 * index and an over-play flag, and turning itself into JSON and back with JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
	public class PKTGuildRaceStart : JSONWebPacketBase
	{
		public PKTGuildRaceStart()
		{
            CharacterSN		= 0;
            SelectDeckId	= 0;
            StageIndex		= 0;
			IsOverPlay		= ( bool )false;
		}

		public long		CharacterSN		{ get; set; }
		public int		SelectDeckId	{ get; set; }
		public int		StageIndex		{ get; set; }		
		public bool		IsOverPlay		{ get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGuildRaceStart;
		}

		public override string Marshal()
		{
            return JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal( string data )
		{
			// Returns a freshly deserialized instance; this object is not filled in.
			return JsonReader.Deserialize<PKTGuildRaceStart>( data );
		}

	}
}
