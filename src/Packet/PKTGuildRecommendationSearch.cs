
/*
 * Request packet whose only field is LastIndex, an int the constructor leaves at its default of 0;
 * it names its packet id and round-trips itself through JsonFx JSON.
 */
namespace Packet
{
    public class PKTGuildRecommendationSearch : Base.JSONWebPacketBase
    {
        public PKTGuildRecommendationSearch()
        {
        }

        public int LastIndex
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRecommendationSearch;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildRecommendationSearch>(data);
        }
    }
}
