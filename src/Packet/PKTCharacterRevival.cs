/*
 * Revival request for a character at a stage, carrying the chosen skill deck id. It writes and
 * reads itself as JSON with JsonFx.
 */
using Packet.Base;

namespace Packet
{
	public class PKTCharacterRevival : JSONWebPacketBase
	{
		public long CharacterSN
		{
			get;
			set;
		}

		public int StageIndex
		{
			get;
			set;
		}

		public int SelectedSkillDeckId
		{
			get;
			set;
		}

		public PKTCharacterRevival()
		{
			CharacterSN = 0L;
			StageIndex = 0;
			// Defaults to -1 rather than 0, so an unset deck id is distinct from deck 0.
			SelectedSkillDeckId = -1;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterRevival;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterRevival>(data);
		}
	}
}
