/*
 * Request packet asking for the player's reset-group tower info. It has no fields of its own, so
 * its JSON holds only the base class's properties, and Unmarshal returns a new instance.
 */
namespace Packet
{
    using JsonFx.Json;
    using Packet.Data;
    using VELDANIA;
    using Packet.Base;

    public class PKTResetGroupTowerMyInfoLoad : Packet.Base.JSONWebPacketBase
    {
        public PKTResetGroupTowerMyInfoLoad() : base()
        {
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTResetGroupTowerMyInfoLoad;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTResetGroupTowerMyInfoLoad>(data);
        }
    }
}
