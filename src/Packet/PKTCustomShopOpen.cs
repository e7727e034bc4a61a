/*
 * Asks the server to open the custom shop, sending a market type and a shop-open type as JSON
 * through JsonFx. Both enums start at their Max member until the caller sets them.
 */
namespace Packet
{
    public class PKTCustomShopOpen : Base.JSONWebPacketBase
    {
        public PKTCustomShopOpen()
        {
            MarketType = DataType.eMarketType.Max;
            ShopOpenType = Define.eShopOpenType.Max;
        }

        public DataType.eMarketType MarketType
        {
            get;
            set;
        }

        public Define.eShopOpenType ShopOpenType
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomShopOpen;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCustomShopOpen>(data);
        }
    }
}
