/*
 * Request packet that starts an honor tower stage by its index, converted to and from JSON with
 * JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
	public class PKTHonorTowerStart : JSONWebPacketBase
	{
		public PKTHonorTowerStart()
		{
            StageIndex = 0;
		}

		public int            StageIndex  { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTHonorTowerStart;
		}

		public override string Marshal()
		{
            return JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal( string data )
		{
			// Returns a new deserialized instance; this one is not filled in.
			return JsonReader.Deserialize<PKTHonorTowerStart>( data );
		}

	}
}
