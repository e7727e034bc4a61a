/*
 * Defines the request packet that sends a friend request to the account given by FriendAccountSN,
 * and moves it to and from JSON.
 */
using System;
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendRequest : JSONWebPacketBase
  {
    public Int64 FriendAccountSN
    {
      get;
      set;
    }
  
    public PKTFriendRequest()
    {
      // Starts at 0 until the sender sets the target account.
      FriendAccountSN = 0;
    }

    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendRequest;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendRequest>(data);
    }
  }
}
