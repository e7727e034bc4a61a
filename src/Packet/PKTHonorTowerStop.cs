/*
 * Request packet that ends an honor tower run. It declares no fields of its own and is converted
 * to and from JSON with JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
	public class PKTHonorTowerStop : JSONWebPacketBase
	{
		public PKTHonorTowerStop()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTHonorTowerStop;
		}

		public override string Marshal()
		{
            return JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal( string data )
		{
			// Returns a new deserialized instance instead of filling this one.
			return JsonReader.Deserialize<PKTHonorTowerStop>( data );
		}

	}
}
