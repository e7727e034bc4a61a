/*
 * Defines the result packet for a friend item-list request and moves it to and from JSON. It
 * carries the friend's ItemStorageData and CostumeDataList, both created empty in the constructor.
 * ResultCode views the base integer through this enum, and the overrides classify or set it for
 * shared handling. This enum adds a code at position 2, so the integers for most shared names
 * differ from those in the other result packets.
 */
using JsonFx.Json;
using Packet.Data;
using Packet.Base;
using VELDANIA;
 
namespace Packet
{
  public class PKTFriendItemListResult : JSONResultPacketBase
  {
    /// <summary>
    /// Implicit numbering with CANNOT_FIND_FRIEND_DB_DISTRIBUTION_DATA at 2 pushes INVALID_AUTH_KEY
    /// to 3 and UNKNOWN to 8. SYSTEM_ERROR ends at 21 and MAX at 22.
    /// </summary>
    public enum eResultCode : int
    {
      SUCCEED = 0,
      CANNOT_FIND_DB_DISTRIBUTION_DATA,
      CANNOT_FIND_FRIEND_DB_DISTRIBUTION_DATA,
      INVALID_AUTH_KEY,
      DATABASE_ERROR,
      CANNOT_LOAD_GAME_DATA,
      ACCOUNT_DATA_SAVE_FAILURE,
      NOT_DEFINED_DB_RESULT_CODE,
      UNKNOWN,
      TARGET_IS_NOT_FRIEND,
      INVALID_FRIEND_ACCOUNT_DATA_TO_REDIS,
      CANNOT_FIND_FRIEND_ACCOUNT_DATA,
      CANNOT_FIND_FRIEND_DATA,
      CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
      INVALID_RESEND_RESULT_PACKET_ID,
      INVALID_PACKET_SEQUENCE_NO,
      CANNOT_FIND_FRIEND_ITEM_STORAGE_DATA,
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
        // Converts the stored integer to this enum, with MAX (22) as the second argument.
        return EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX );
      }
      set
      {
        // The cast stores the position; for example, INVALID_AUTH_KEY writes 3 here, whereas in
        // PKTFriendInfoResult it writes 2.
        PacketResultCode = ( int )value;
      }
    }
    
    
    public ItemStorageData ItemStorageData 
    { 
      get;
      set;
    }

    
    public CostumeDataList CostumeDataList 
    { 
      get;
      set;
    }
    
    
    /// <summary>
    /// MAX (22) goes to the base, and both payload lists start as new empty objects.
    /// </summary>
    public PKTFriendItemListResult() : base( ( int )eResultCode.MAX )
    {
      ItemStorageData = new ItemStorageData();
      CostumeDataList = new CostumeDataList();
    }
    
    public override ePacketId GetPacketId()
    {
      return ePacketId.PKTFriendItemListResult;
    }
    
    public override string Marshal()
    {
      return JsonWriter.Serialize( this );
    }

    public override IPacket Unmarshal(string data)
    {
      // Returns a freshly built packet from the JSON.
      return JsonReader.Deserialize<PKTFriendItemListResult>(data);
    }

    
    public override bool IsRestart()
    {
      // The restart codes here are 13, 14, 15 and 17. CANNOT_FIND_FRIEND_ITEM_STORAGE_DATA (16)
      // sits between them but does not trigger a restart.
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
      // Only INVALID_AUTH_KEY (3) forces a close.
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
    /// Each setter writes this enum's member, so the same condition is stored with this packet's
    /// integer.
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
