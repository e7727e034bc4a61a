/*
 * Request to reset one character's talents of a given kind, NormalTalent by default. It carries
 * the character serial and writes and reads itself as JSON with JsonFx.
 */
using Packet.Base;
using Packet.DataType;

namespace Packet
{
	public class PKTCharacterTalentReset : JSONWebPacketBase
	{
		public long CharacterSN
		{
			get;
			set;
		}

		public eTalentType TalentType
		{
			get;
			set;
		}

		public PKTCharacterTalentReset()
		{
			CharacterSN = 0L;
			TalentType = eTalentType.NormalTalent;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterTalentReset;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterTalentReset>(data);
		}
	}
}
