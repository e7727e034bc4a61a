/*
 * Request to equip the item in one storage slot into a slot of a chosen deck for one character,
 * converted to and from JSON by Marshal and Unmarshal.
 */
using JsonFx.Json;
using Packet.Base;
using VELDANIA;
using Packet.Data;

namespace Packet
{
	public class PKTItemEquip : JSONWebPacketBase
	{
		public PKTItemEquip()
		{
			CharacterSN = 0;
			SelectDeckId = 0;
			DeckSlotId = 0;
			ItemStorageSlotId = 0;
			// Every id starts at 0 and the deck type starts at NormalDeck until the caller sets
			// them.
			DeckType = Packet.DataType.eDeckType.NormalDeck;
		}

		public long CharacterSN { get; set; }
		public int SelectDeckId { get; set; }
		public int DeckSlotId { get; set; }
		public int ItemStorageSlotId { get; set; }
		public Packet.DataType.eDeckType DeckType { get; set; }

		public override ePacketId GetPacketId()
		{
			return ePacketId.PKTItemEquip;
		}

		public override string Marshal()
		{
			return JsonWriter.Serialize(this);
		}

		public override IPacket Unmarshal(string data)
		{
			return JsonReader.Deserialize< PKTItemEquip >(data);
		}
	}
}
