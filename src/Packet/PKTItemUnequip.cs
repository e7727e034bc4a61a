/*
 * Asks the server to unequip an item, naming a character serial, a selected deck id, a deck slot
 * id and a deck type. The constructor sets each of these to the default given in the message
 * definition, and JsonFx converts the packet to and from JSON.
 */
using Packet.DataType;
using Packet.Base;

namespace Packet
{
	//------------------------------------------------
	public class PKTItemUnequip : JSONWebPacketBase
	{
		// message PKTItemUnequip : IPacket
		//{
	    //     optional int64 characterSN = 1 [default = 0]; 	// default 값이 중요하다.
	    //     optional int selectDeckId  = 2 [default = -1];
	    //     optional int deckSlotId    = 3 [default = -1];
	    //     optional eDeckType   deckType    = 4 [default = NORMAL_DECK];
		//}

		//----------------------------------------------
		public PKTItemUnequip()
		{
			CharacterSN = 0;
			// The -1 defaults for deck id and slot id follow the message definition, so an unset
			// request sends -1 rather than 0, which may be a real id.
			SelectDeckId = -1;
			DeckSlotId = -1;
			// NormalDeck stands for the NORMAL_DECK default named in the message definition.
			DeckType = DataType.eDeckType.NormalDeck;
		}

		//----------------------------------------------
		public long CharacterSN
		{
			get; set;
		}

		//----------------------------------------------
		public int SelectDeckId
		{
			get; set;
		}


		//----------------------------------------------
		public int DeckSlotId
		{
			get; set;
		}

		//----------------------------------------------
		public eDeckType DeckType
		{
			get; set;
		}

		//----------------------------------------------
		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemUnequip;
		}

		//----------------------------------------------
		public override string Marshal()
		{
			return JsonFx.Json.JsonWriter.Serialize(this);
		}

		//----------------------------------------------
		public override IPacket Unmarshal(string data)
		{
			return JsonFx.Json.JsonReader.Deserialize<PKTItemUnequip>(data);
		}
	}
}
