/*
 * Defines the friend-request-list request packet, which has no fields of its own, and moves it to
 * and from JSON.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendRequestList : JSONWebPacketBase
  {
    public PKTFriendRequestList()
    {
    }

    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendRequestList;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendRequestList>(data);
    }
  }
}
