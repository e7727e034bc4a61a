/*
 * Request that sends the client's XignCode cookie string, empty by default. It writes and reads
 * itself as JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
	public class PKTXignCodeCookieCheck : JSONWebPacketBase
	{
		public string XignCodeClientCookie
		{
			get;
			set;
		}

		public PKTXignCodeCookieCheck()
		{
			XignCodeClientCookie = string.Empty;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTXignCodeCookieCheck;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a newly parsed object instead of filling this instance.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTXignCodeCookieCheck>(data);
		}
	}
}
