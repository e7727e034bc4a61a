/*
 * Defines the friend-recommend-list request packet, which has no fields of its own, and moves it
 * to and from JSON.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendRecommendList : JSONWebPacketBase
  {
    public PKTFriendRecommendList()
    {
    }

    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendRecommendList;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendRecommendList>(data);
    }
  }
}
