/*
 * Requests the purchase of a custom-shop goods item. It carries the group and goods serial
 * numbers, an update sequence, the buying character, and the market transaction id, receipt and
 * purchase data, together with OS, platform, country and language. Marshal writes the object to
 * JSON through JsonFx, and Unmarshal returns a new instance parsed from a string.
 */
namespace Packet
{
    public class PKTCustomGoodsBuy : Base.JSONWebPacketBase
    {
        public PKTCustomGoodsBuy()
        {
            // Numbers start at zero and strings at string.Empty rather than null. The three enums
            // start at their Max member, so any the caller leaves unset are sent as Max.
            CustomGroupSN = 0;
            CustomGoodsSN = 0;
            CustomGoodsUpdateSequence = 0;
            CharacterSN = 0L;
            TransactionId = string.Empty;
            MarketType = DataType.eMarketType.Max;
            MarketReceipt = string.Empty;
            MarketPurchaseData = string.Empty;
            OSType = DataType.eOSType.Max;
            CountryType = string.Empty;
            LanguageType = string.Empty;
            PlatformType = DataType.ePlatformType.Max;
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

        public int CustomGoodsUpdateSequence
        {
            get;
            set;
        }

        public long CharacterSN
        {
            get;
            set;
        }

        public string TransactionId
        {
            get;
            set;
        }

        public DataType.eMarketType MarketType
        {
            get;
            set;
        }

        public string MarketReceipt
        {
            get;
            set;
        }

        public string MarketPurchaseData
        {
            get;
            set;
        }

        public DataType.eOSType OSType
        {
            get;
            set;
        }

        public string CountryType
        {
            get;
            set;
        }

        public string LanguageType
        {
            get;
            set;
        }

        public DataType.ePlatformType PlatformType
        {
            get;
            set;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCustomGoodsBuy;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a new packet, and the instance it is called on keeps its own values.
            return JsonFx.Json.JsonReader.Deserialize<PKTCustomGoodsBuy>(data);
        }
    }
}
