/*
 * Request packet holding a character serial, deck and slot ids, skill use type, character grade
 * and deck type; Marshal serializes the whole object to JSON.
 */
namespace Packet
{
	public class PKTSkillUnequip : Packet.Base.JSONWebPacketBase
	{
		public long									CharacterSN { get; set; }
		public int									SelectDeckId { get; set; }
		public int									DeckSlotId { get; set; }
		public Packet.DataType.eSkillUseType		SkillUseType { get; set; }
		public Packet.DataType.eCharacterGrade		CharacterGrade { get; set; }
		public Packet.DataType.eDeckType			DeckType { get; set; }		

		/// <summary>
		/// Both ids start at -1 and the two grade and use-type enums at Max; DeckType alone
		/// defaults to a named type, NormalDeck.
		/// </summary>
		public PKTSkillUnequip()
		{
			CharacterSN = 0L;
			SelectDeckId = -1;
			DeckSlotId = -1;
			SkillUseType = Packet.DataType.eSkillUseType.Max;
			CharacterGrade = Packet.DataType.eCharacterGrade.Max;
			DeckType = Packet.DataType.eDeckType.NormalDeck;
		}

		public override  ePacketId GetPacketId() { return ePacketId.PKTSkillUnequip; }
		public override string	Marshal()		{ return JsonFx.Json.JsonWriter.Serialize( this ); }
		public override Packet.Base.IPacket Unmarshal( string data ) { return JsonFx.Json.JsonReader.Deserialize<PKTSkillUnequip>( data ); }		
	}
}
