/*
 * Defines the result packet for the friend-info request and moves it to and from JSON. Its only
 * payload is a FriendInfo. ResultCode views the base class's integer code through this packet's
 * enum, and the overrides classify or set that code for shared handling. Restart, force-close and
 * the two auth checks follow the same pattern as the other result packets, applied to this enum's
 * integers.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendInfoResult : JSONResultPacketBase
  {
    /// <summary>
    /// Implicit numbering gives FRIEND_DATA_LOAD_FAILURE 8, SYSTEM_ERROR 13 and MAX 14. Adding a
    /// member before SYSTEM_ERROR shifts SYSTEM_ERROR and MAX, and every later code, on the wire.
    /// </summary>
    public enum eResultCode : int
    {
      SUCCEED = 0,
      CANNOT_FIND_DB_DISTRIBUTION_DATA,
      INVALID_AUTH_KEY,
      DATABASE_ERROR,
      CANNOT_LOAD_GAME_DATA,
      ACCOUNT_DATA_SAVE_FAILURE,
      NOT_DEFINED_DB_RESULT_CODE,
      UNKNOWN,
      FRIEND_DATA_LOAD_FAILURE,
      CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
      INVALID_RESEND_RESULT_PACKET_ID,
      INVALID_PACKET_SEQUENCE_NO,
      EXPIRED_AUTH_KEY_UPDATE_TIME,
      SYSTEM_ERROR,
      MAX
    }

    public eResultCode ResultCode
    {
      get
      {
        // Converts the base integer to this enum, with MAX (14) as the second argument.
        return EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX );
      }
      set
      {
        PacketResultCode = ( int )value;
      }
    }
    
    
    /// <summary>
    /// Not null on a newly built packet, because the constructor creates an empty instance.
    /// </summary>
    public FriendInfo FriendInfo 
    { 
      get;
      set;
    }
    
    
    /// <summary>
    /// MAX (14) goes to the base, and FriendInfo starts as a new empty object.
    /// </summary>
    public PKTFriendInfoResult() : base( ( int )eResultCode.MAX )
    {
      FriendInfo = new FriendInfo();
    }
    
    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendInfoResult;
    }

    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Builds and returns a separate packet from the JSON string.
      return JsonReader.Deserialize<PKTFriendInfoResult>(data);
    }


    
    public override bool IsRestart()
    {
      // The restart set is codes 9 to 12: validation data update, resend id, sequence number and
      // expired auth key time.
      if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
           ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID || 
           ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
           ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME
      )
      {
        return true;
      }
      
      return false;
    }
    
    
    public override bool IsForceClose()
    {
      // Forces a close only for INVALID_AUTH_KEY, which is 2 in this enum.
      if ( ResultCode == eResultCode.INVALID_AUTH_KEY )
      {
        return true;
      }
      
      return false;
    }
    
    
    public override bool IsInvalidAuthKey()
    {
      if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
      {
        return false;
      }
      
      return true;
    }
    
    
    public override bool IsExpiredAuthKeyUpdateTime()
    {
      if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
      {
        return false;
      }
      
      return true;
    }
    
    
    /// <summary>
    /// Maps the base class's generic condition onto this enum's member, stored here as 1.
    /// </summary>
    public override void SetResultCodeToCannotFindGameDBDistributionData()
    {
      ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
    }
    
    
    public override void SetResultCodeToExpiredAuthKeyUpdateTime()
    {
      ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
    }
    
    
    public override void SetResultCodeToInvalidAuthKey()
    {
      ResultCode = eResultCode.INVALID_AUTH_KEY;
    }
    
    
    public override void SetResultCodeToUnknown()
    {
      ResultCode = eResultCode.UNKNOWN;
    }
    
    
    public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
    {
      ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
    }
    
    
    public override void SetResultCodeToInvalidResendResultPacketId()
    {
      ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
    }
    
    
    public override void SetResultCodeToInvalidPacketSequenceNo()
    {
      ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
    }   
    
    
    public override void SetSystemError()
    {
      ResultCode = eResultCode.SYSTEM_ERROR;
    }
  }
}
