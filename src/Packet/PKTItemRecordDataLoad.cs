/*
 * Request packet for loading item record data. It carries LastIndex, which the constructor sets to
 * 0, and is converted to and from JSON with JsonFx.
 */
using Packet.Base;
using JsonFx.Json;


namespace Packet
{
	public class PKTItemRecordDataLoad : JSONWebPacketBase
	{
		public PKTItemRecordDataLoad()
		{
            LastIndex = 0;
		}

		public int            LastIndex  { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemRecordDataLoad;
		}

		public override string Marshal()
		{
            return JsonWriter.Serialize(this);
		}

		public override Packet.Base.IPacket Unmarshal( string data )
		{
			// Returns a new deserialized instance; this object keeps its own LastIndex.
			return JsonReader.Deserialize<PKTItemRecordDataLoad>( data );
		}

	}
}
