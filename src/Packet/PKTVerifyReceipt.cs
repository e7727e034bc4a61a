/*
 * Request to verify a market purchase, carrying a transaction id, the market type, the receipt
 * text and the purchase data text. Marshal and Unmarshal convert it to and from JSON.
 */
using JsonFx.Json;
using Packet.Base;
namespace Packet
{
    public class PKTVerifyReceipt : JSONWebPacketBase
    {
        public PKTVerifyReceipt()
        {
            TransactionId = 0;
            MarketType = DataType.eMarketType.Max;
            MarketReceipt = string.Empty;
            // Both text fields start empty rather than null, and MarketType starts at Max.
            MarketPurchaseData = string.Empty;
        }
        public decimal TransactionId { get; set; }
        public DataType.eMarketType MarketType { get; set; }
        public string MarketReceipt { get; set; }
        public string MarketPurchaseData { get; set; }
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTVerifyReceipt;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTVerifyReceipt>(data);
        }
    }
}
