/*
 * Defines the request packet for a friend's item list. It carries the friend's FriendAccountSN and
 * moves it to and from JSON.
 */
using System;
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendItemList : JSONWebPacketBase
  {
    /// <summary>
    /// 64-bit account number; it starts at 0 and the sender sets it.
    /// </summary>
    public Int64 FriendAccountSN
    {
      get;
      set;
    }
    
    
    public PKTFriendItemList()
    {
      FriendAccountSN = 0;
    }

    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendItemList;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendItemList>(data);
    }
  }
}
