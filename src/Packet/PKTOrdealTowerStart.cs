/*
 * Describes the client's request to start an ordeal tower stage (character serial number, stage
 * index, chosen skill deck and reset group) and converts it to and from JSON with JsonFx.
 */
using Packet.Base;
using Packet.Define;
using Packet.Data;

namespace Packet
{
    public class PKTOrdealTowerStart : JSONWebPacketBase
    {
        public long CharacterSN { get; set; }
        public int StageIndex { get; set; }
        public int SelectedSkillDeckId { get; set; }
        public int OrdealTowerResetGroup { get; set; }

        public PKTOrdealTowerStart()
        {
            CharacterSN = 0;
            StageIndex = 0;
            // Defaults to -1 while the other fields start at 0, so a request built without
            // choosing a deck sends -1 rather than 0.
            SelectedSkillDeckId = -1;
            OrdealTowerResetGroup = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTOrdealTowerStart;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal( string data )
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTOrdealTowerStart>( data );
        }
    }
}
