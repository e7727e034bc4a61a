/*
 * Request packet for a game data check: it carries one ArenaAbusingCheck flag and round-trips
 * itself through JsonFx JSON.
 */
using System.Xml.Serialization;

using Packet.Base;
using Packet.Data;

using JsonFx.Json;

namespace Packet
{
	public class PKTGameDataCheck : JSONWebPacketBase
	{
		public bool ArenaAbusingCheck {
			get;
			set;
		}
		
		public PKTGameDataCheck() : base()
		{
			// The flag stays off unless the sender sets it.
			ArenaAbusingCheck = false;
		}	
		
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTGameDataCheck;
		}
		
		public override string Marshal()
		{
			return JsonWriter.Serialize( this );
		}
		
		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize<PKTGameDataCheck>( data );
		}
	}
}
