/*
 * Request packet that selects an opponent by account SN and ranking, together with a
 * DailyCalculateSequence and an IsTargetMaster flag; all four start at zero or false. Marshal
 * writes the packet as JSON with JsonFx. Unmarshal returns a new instance parsed from a string.
 */
namespace Packet {

    public class PKTGuildMatchUpBattleOpponentSelect
        : Base.JSONWebPacketBase {

        public PKTGuildMatchUpBattleOpponentSelect() {

            this.SelectOpponentAccountSN    = 0;
            this.SelectOpponentRanking      = 0;
            this.DailyCalculateSequence     = 0;
            this.IsTargetMaster             = false;
        }

        public long SelectOpponentAccountSN { get; set; }
        public int SelectOpponentRanking { get; set; }
        public int DailyCalculateSequence { get; set; }
        public bool IsTargetMaster { get; set; }

        public override ePacketId GetPacketId() {
            return ePacketId.PKTGuildMatchUpBattleOpponentSelect;
        }

        public override string Marshal() {
            return JsonFx.Json.JsonWriter.Serialize (this);
        }

        public override Base.IPacket Unmarshal(string data) {
            // Ignores this instance's field values and returns a new packet built from data.
            return JsonFx.Json.JsonReader.Deserialize <PKTGuildMatchUpBattleOpponentSelect> (data);
        }
    }
}
