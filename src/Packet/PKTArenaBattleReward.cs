/*
 * Request packet for an arena battle reward. It defines no fields of its own, so its JSON carries
 * only what the base class exposes, and GetPacketId ties it to its ePacketId value.
 */
namespace Packet
{
    using System;
    using JsonFx.Json;
    using Packet.Base;

    public class PKTArenaBattleReward : JSONWebPacketBase
    {
        #region public constructor

        public PKTArenaBattleReward()
        {
        }
        #endregion public constructor

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaBattleReward;
        }

        public override String Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(String data)
        {
            // Deserializes into a new instance rather than filling this one.
            var result = JsonReader.Deserialize<PKTArenaBattleReward>(data);
            return result;
        }

        #endregion public method
    }
}
