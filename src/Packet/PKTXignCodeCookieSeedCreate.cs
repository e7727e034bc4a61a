/*
 * Request asking for a new XignCode cookie seed. It adds no fields beyond the web request base and
 * uses JsonFx for JSON.
 */
using Packet.Base;

namespace Packet
{
	public class PKTXignCodeCookieSeedCreate : JSONWebPacketBase
	{
		public PKTXignCodeCookieSeedCreate()
		{
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTXignCodeCookieSeedCreate;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTXignCodeCookieSeedCreate>(data);
		}
	}
}
