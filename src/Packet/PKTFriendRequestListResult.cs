/*
 * Defines the result packet for a friend-request-list request and moves it to and from JSON. It
 * carries only the result code. ResultCode views the base integer through this enum, and the
 * overrides classify or set the code for shared handling. This enum is shorter than the others, so
 * the shared names map to smaller integers here.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendRequestListResult : JSONResultPacketBase
  {
    /// <summary>
    /// Implicit numbering puts UNKNOWN at 6 and SYSTEM_ERROR at 11 and ends with MAX at 12.
    /// </summary>
    public enum eResultCode : int
    {
      SUCCEED = 0,
      CANNOT_FIND_DB_DISTRIBUTION_DATA,
      INVALID_AUTH_KEY,
      DATABASE_ERROR,
      CANNOT_LOAD_GAME_DATA,
      PLAYER_DATA_SAVE_FAILURE,
      UNKNOWN,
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
        // Converts the stored integer to this enum, with MAX (12) as the second argument.
        return EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX );
      }
      set
      {
        PacketResultCode = ( int )value;
      }
    }
    
        
    
    /// <summary>
    /// Only passes MAX (12) to the base, because there is no payload to initialize.
    /// </summary>
    public PKTFriendRequestListResult() : base( ( int )eResultCode.MAX )
    {
    }
    
    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendRequestListResult;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new packet built from the JSON.
      return JsonReader.Deserialize<PKTFriendRequestListResult>(data);
    }

    
    public override bool IsRestart()
    {
      // The restart codes here are 7 to 10: validation data update, resend id, sequence number and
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
      // Only INVALID_AUTH_KEY (2) forces a close.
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
    
    
    /// <summary>
    /// Writes 6 here, while the other result packets store UNKNOWN as 7 or 8.
    /// </summary>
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
