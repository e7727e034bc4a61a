/*
 * Request packet that starts a story dungeon run for a character and stage, with a chosen skill
 * deck, a selected friend account and a replay price. JsonFx serializes its public properties, and
 * Unmarshal returns a new instance.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using Packet.Base;

    public class PKTStoryDungeonStart : Packet.Base.JSONWebPacketBase
    {
        public PKTStoryDungeonStart() : base()
        {
            CharacterSN = 0;
            StageIndex = 0;
            // Starts at -1 while every other field starts at 0, so the default differs from a deck
            // id of 0.
            SelectedSkillDeckId = -1;
            SelectFriendAccountSN = 0;
            RePlayPrice = 0;
        }

        public long CharacterSN { get; set; }
        public int StageIndex { get; set; }
        public int SelectedSkillDeckId { get; set; }
        public long SelectFriendAccountSN { get; set; }
        public int RePlayPrice { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTStoryDungeonStart;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTStoryDungeonStart>(data);
        }
    }
}
