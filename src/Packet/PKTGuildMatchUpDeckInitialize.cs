/*
 * Request packet with no fields of its own, tagged with the PKTGuildMatchUpDeckInitialize id;
 * JsonFx converts it to and from JSON.
 */
using Packet.Base;

namespace Packet
{
    public class PKTGuildMatchUpDeckInitialize : JSONWebPacketBase
    {
        #region constructor

        public PKTGuildMatchUpDeckInitialize()
        {
        }
        #endregion //constructor

        #region override
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpDeckInitialize;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Deserializing returns a new instance rather than filling this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpDeckInitialize>(data);
        }
        
        

        #endregion //override
    }
}
