/*
 * Request carrying a skill change for one character: the selected deck, a deck slot and a skill
 * storage slot, plus the skill use type, character grade and deck type. Marshal and Unmarshal
 * convert it to and from JSON.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTSkillChange : JSONWebPacketBase
    {
        public PKTSkillChange()
        {
            CharacterSN = 0;
            SelectDeckId = 0;
            SkillUseType = DataType.eSkillUseType.Max;
            DeckSlotId = 0;
            SkillStorageSlotId = 0;
            CharacterGrade = DataType.eCharacterGrade.Max;
            // DeckType is the only field with a concrete default, NormalDeck; the use type and
            // grade start at Max and the ids at 0.
            DeckType = DataType.eDeckType.NormalDeck;
        }

        public long CharacterSN { get; set; }
        public int SelectDeckId { get; set; }
        public DataType.eSkillUseType SkillUseType { get; set; }
        public int DeckSlotId { get; set; }
        public int SkillStorageSlotId { get; set; }
        public DataType.eCharacterGrade CharacterGrade { get; set; }
        public DataType.eDeckType DeckType { get; set; }

        override public ePacketId GetPacketId()
        {
            return ePacketId.PKTSkillChange;
        }

        override public string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        override public IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTSkillChange>(data);
        }
    }
}
