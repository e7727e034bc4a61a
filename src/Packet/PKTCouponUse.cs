//쿠폰 사용
namespace Packet
{
    using Packet.Base;

    public class PKTCouponUse : JSONWebPacketBase
    {
        public PKTCouponUse() 
        {
            // Starts as an empty string, so a packet with no coupon set serializes with "" instead
            // of null.
            Coupon = string.Empty;
        }

        public string Coupon { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTCouponUse;
        }

        public override string Marshal()
        {
            // Writes this packet's public properties, including Coupon, as JSON.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance built from the JSON and does not fill in the object it is
            // called on.
            return JsonFx.Json.JsonReader.Deserialize<PKTCouponUse>(data);
        }
    }
}
