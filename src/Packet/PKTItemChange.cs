/*
 * Request packet with CharacterSN, SelectDeckId, DeckSlotId, ItemStorageSlotId and DeckType,
 * converted to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTItemChange : JSONWebPacketBase
    {
        public PKTItemChange()
        {
            CharacterSN = 0L;
            SelectDeckId = 0;
            DeckSlotId = 0;
            ItemStorageSlotId = 0;
            // DeckType defaults to eDeckType.NormalDeck, so a caller that never sets it sends that
            // value; all the integer fields start at zero.
            DeckType = eDeckType.NormalDeck;
        }
        
        public long CharacterSN { get; set; }
        public int SelectDeckId { get; set; }
        public int DeckSlotId { get; set; }
        public int ItemStorageSlotId { get; set; }
        public eDeckType DeckType { get; set; }

        // JSONWebPacketBase에서 상속
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTItemChange;
        }

        // JSONWebPacketBase에서 상속
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        // JSONWebPacketBase에서 상속
        public override IPacket Unmarshal(string data)
        {
            // Returns a newly deserialized instance and leaves this one untouched.
            return JsonReader.Deserialize<PKTItemChange>(data);
        }
    }
}
