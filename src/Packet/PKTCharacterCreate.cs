/*
 * Character-creation request that carries a character index, a costume index and a ResultEnabled
 * flag on top of the web request fields. It writes itself as JSON and reads JSON back with JsonFx.
 */
using Packet.Base;

namespace Packet
{
	public class PKTCharacterCreate : JSONWebPacketBase
	{
		public int CharacterIndex
		{
			get;
			set;
		}

		public bool ResultEnabled
		{
			get;
			set;
		}

		public int CostumeIndex
		{
			get;
			set;
		}

		public PKTCharacterCreate()
		{
			CharacterIndex = 0;
			ResultEnabled = false;
			CostumeIndex = 0;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterCreate;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		/// <summary>
		/// Returns a newly parsed object; the instance this is called on is left unchanged.
		/// </summary>
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterCreate>(data);
		}
	}
}
