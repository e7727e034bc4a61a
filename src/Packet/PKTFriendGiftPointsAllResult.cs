/*
 * Defines the result packet for the gift-points-all request and moves it to and from JSON.
 * ResultCode reads and writes the base class's integer result code as this packet's own enum. The
 * predicate overrides turn that code into the decisions the shared packet handling asks for:
 * restart, force-close, invalid auth key or expired auth key time. The setter overrides let shared
 * code record a common failure without knowing this enum. The only payload is a MissionDataList.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendGiftPointsAllResult : JSONResultPacketBase
  {
    /// <summary>
    /// Values are implicit, so each member's integer is its position: SUCCEED is 0, SYSTEM_ERROR is
    /// 15 and MAX is 16. Inserting or reordering a member changes the integer sent for every code
    /// after it.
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
      CANNOT_FIND_FRIEND_DATA,
      EMPTY_TARGET,
      FRIEND_DATA_SAVE_FAILURE,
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
        // Converts the stored integer back to this enum and passes MAX as the second argument. MAX
        // is one past the last real code.
        return EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX );
      }
      set
      {
        // Stores the plain integer, so the wire value is the member's position; for example,
        // INVALID_AUTH_KEY writes 2.
        PacketResultCode = ( int )value;
      }
    }
    
    
    public MissionDataList MissionDataList 
    { 
      get;
      set;
    }
    
    
    /// <summary>
    /// The base receives MAX, here 16, which is the count of the codes below it. The mission list
    /// is not null on a newly built packet.
    /// </summary>
    public PKTFriendGiftPointsAllResult() : base( ( int )eResultCode.MAX )
    {
      MissionDataList = new MissionDataList();
    }
    
    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendGiftPointsAllResult;
    }

    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    /// <summary>
    /// Deserialize builds and returns a new packet from the JSON and leaves the instance it is
    /// called on unchanged.
    /// </summary>
    public override IPacket Unmarshal(string data)
    {
      return JsonReader.Deserialize<PKTFriendGiftPointsAllResult>(data);
    }


    
    public override bool IsRestart()
    {
      // Four codes ask for a restart: 11 (validation data update), 12 (resend id), 13 (sequence
      // number) and 14 (expired auth key time). Code 14 therefore also makes
      // IsExpiredAuthKeyUpdateTime true.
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
      // Only INVALID_AUTH_KEY forces a close, and it is the same single code that IsInvalidAuthKey
      // reports.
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
    /// These setters map the base class's generic failure requests onto this enum's members. The
    /// integer stored for a condition therefore depends on this packet type's numbering.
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
