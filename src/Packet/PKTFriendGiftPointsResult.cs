/*
 * Defines the result packet for a single friendship-point gift and moves it to and from JSON.
 * ResultCode gives a typed view of the base class's integer code, and the overrides classify that
 * code or set it for shared handling. Besides the code, the packet carries the gift time, a
 * MissionDataList and a FriendshipPoint count. All three are set to defaults on construction and
 * are filled in by whoever builds the response.
 */
using System;
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendGiftPointsResult : JSONResultPacketBase
  {
    /// <summary>
    /// Implicit numbering puts INTERVAL_ERROR at 10, the three TARGET_ codes at 20 to 22,
    /// SYSTEM_ERROR at 23 and MAX at 24. This enum has its own numbering, so a shared name can map
    /// to a different integer in another packet's enum.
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
      TARGET_IS_NOT_FRIEND,
      INTERVAL_ERROR,    
      FRIEND_DATA_SAVE_FAILURE,
      CANNOT_FIND_FRIEND_ACCOUNT_DATA,
      INVALID_FRIEND_ACCOUNT_DATA_TO_REDIS,
      CANNOT_UPATE_FRIEND_SHIP_POINT_SEND_DATETIME,
      CANNOT_UPDATE_MY_FRIEND_SHIP_POINT,
      CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
      INVALID_RESEND_RESULT_PACKET_ID,
      INVALID_PACKET_SEQUENCE_NO,
      EXPIRED_AUTH_KEY_UPDATE_TIME,
      TARGET_SANCTIONS,
      TARGET_PERMANENT_EXPULSION,
      TARGET_TERMINATE_MEMBERSHIP,
      SYSTEM_ERROR,
      MAX
    }

    public eResultCode ResultCode
    {
      get
      {
        // Reads the stored integer as this enum, with MAX (24) passed as the second argument.
        return EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX );
      }
      set
      {
        // The cast writes the member's position; for example, EXPIRED_AUTH_KEY_UPDATE_TIME is
        // stored as 19.
        PacketResultCode = ( int )value;
      }
    }
    
    
    /// <summary>
    /// Stays at the default DateTime of zero ticks unless a value is assigned.
    /// </summary>
    public DateTime GiftDateTime 
    { 
      get;
      set;
    }

    
    public MissionDataList MissionDataList 
    { 
      get;
      set;
    }
    
    
    /// <summary>
    /// Plain int, starting at 0 from the constructor.
    /// </summary>
    public int FriendshipPoint
    {
      get;
      set;
    }
    
    
    /// <summary>
    /// Gives the base MAX (24) and sets every payload member to a default, so no property is null
    /// on a newly built packet.
    /// </summary>
    public PKTFriendGiftPointsResult() : base( ( int )eResultCode.MAX )
    {
      GiftDateTime = new DateTime();
      MissionDataList = new MissionDataList();
      FriendshipPoint = 0;
    }
    
    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendGiftPointsResult;
    }

    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a new instance built from the JSON and does not fill in this one.
      return JsonReader.Deserialize<PKTFriendGiftPointsResult>(data);
    }


    
    public override bool IsRestart()
    {
      // Restart is requested for codes 16, 17, 18 and 19; none of the TARGET_ codes or
      // SYSTEM_ERROR (23) are included.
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
      // Only code 2, INVALID_AUTH_KEY, forces a close.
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
    /// Each setter stores this enum's member for the condition, so the integer written depends on
    /// this enum's numbering.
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
