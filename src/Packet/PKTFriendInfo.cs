/*
 * Defines the friend-info request packet, which adds no fields of its own, and moves it to and
 * from JSON.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendInfo : JSONWebPacketBase
  {
    public PKTFriendInfo()
    {
    }

    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendInfo;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendInfo>(data);
    }
  }
}
