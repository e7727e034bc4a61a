/*
 * Request to buy a shop entry for one character, carrying a shop index, a transaction id and a
 * market receipt. Unmarshal builds a new instance from JSON without touching the current one.
 */
using Packet.Base;
using JsonFx.Json;

namespace Packet
{
    public class PKTGoodsBuy : JSONWebPacketBase
    {
        public PKTGoodsBuy()
        {
            ShopIndex = 0;
            CharacterSN = 0;
            TransactionId = 0;
            // MarketType starts at Max rather than a real market, and the receipt starts empty,
            // until the caller fills them.
            MarketType = DataType.eMarketType.Max;
            MarketReceipt = string.Empty;
        }

        public int ShopIndex { get; set; }
        public long CharacterSN { get; set; }
        public decimal TransactionId { get; set; }
        public DataType.eMarketType MarketType { get; set; }
        public string MarketReceipt { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGoodsBuy;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTGoodsBuy>(data);
        }
    }
}
