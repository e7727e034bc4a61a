/*
 * Sends a billing transaction request to the server as JSON, carrying a shop index, custom group
 * and goods serial numbers, and a market type, with JsonFx writing and reading the object.
 */
namespace Packet
{
    public class PKTBillingTransactionRequest : Base.JSONWebPacketBase
    {
        public PKTBillingTransactionRequest()
        {
            ShopIndex = 0;
            CustomGroupSN = 0;
            CustomGoodsSN = 0;
            // MarketType starts at the Max member, so a request sent without setting it carries
            // Max.
            MarketType = DataType.eMarketType.Max;
        }        

        public int ShopIndex
        {
            get;
            set;
        }

        public int CustomGroupSN
        {
            get;
            set;
        }

        public int CustomGoodsSN
        {
            get;
            set;
        }

        public DataType.eMarketType MarketType
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTBillingTransactionRequest;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a new packet parsed from the JSON and leaves the instance it is called on
            // unchanged.
            return JsonFx.Json.JsonReader.Deserialize<PKTBillingTransactionRequest>(data);
        }
    }
}
