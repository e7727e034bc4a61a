/*
 * Talent request for one character. It names the talent, the talent kind, and whether cash or mass
 * points are used. It writes and reads itself as JSON with JsonFx.
 */
using Packet.Base;
using Packet.DataType;

namespace Packet
{
	public class PKTCharacterTalent : JSONWebPacketBase
	{
		public long CharacterSN
		{
			get;
			set;
		}

		public bool PurchaseCash
		{
			get;
			set;
		}

		public eCharacterTalent CharacterTalentType
		{
			get;
			set;
		}

		public bool IsUseMassPoint
		{
			get;
			set;
		}

		public eTalentType TalentType
		{
			get;
			set;
		}

		/// <summary>
		/// Both payment flags start false and TalentType starts at NormalTalent.
		/// </summary>
		public PKTCharacterTalent()
		{
			CharacterSN = 0L;
			PurchaseCash = false;
			TalentType = eTalentType.NormalTalent;
			IsUseMassPoint = false;
			// Starts at the Max member of eCharacterTalent, not at any particular talent chosen by
			// the caller.
			CharacterTalentType = eCharacterTalent.Max;
		}

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTCharacterTalent;
		}

		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTCharacterTalent>(data);
		}
	}
}
