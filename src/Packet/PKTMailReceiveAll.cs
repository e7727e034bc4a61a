/*
 * Pairs a receive-all-mail request with its result. The request names a mail category and a list
 * of long mail serials. The result carries the outcome code; updated mission, property, skill and
 * item storage data; a list of mail serials; and a guild serial. The request list is declared
 * deleteMailSNList and the result list DeleteMailSNList, and JsonFx writes members under their
 * declared names, so the two appear under different JSON keys. ResultCode is a typed view over the
 * inherited int PacketResultCode, which the overridden predicates and setters all read or write.
 */
using System.Collections.Generic;
using JsonFx.Json;
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTMailReceiveAll : JSONWebPacketBase
    {
        public eMailCategory MailCategory { get; set; }
        
        public List<long> deleteMailSNList { get; set; }

        public PKTMailReceiveAll()
        {
            // The category starts at the enum's Max member and the list starts empty, so an unset
            // packet serializes with Max and an empty array rather than null.
            this.MailCategory = eMailCategory.Max;
            this.deleteMailSNList = new List<long>();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMailReceiveAll;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMailReceiveAll>(data);
        }
    }

    public class PKTMailReceiveAllResult : JSONResultPacketBase
    {
        /// <summary>
        /// Codes count up from SUCCEED = 0 to MAX = 35. Here CASH_MAX is 24 and GOLD_MAX is 25, the
        /// reverse of their order in the single-mail result, so the same name maps to different
        /// ints in each packet. Members cannot be reordered without every reader of the int
        /// agreeing.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
	        ACCOUNT_DATA_SAVE_FAILURE,				        
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,	                        	        		
            CANNOT_FIND_MAIL_DATA_TO_DATABASE,											
            CANNOT_INSERT_ITEM,							
            CANNOT_INSERT_SKILL,								
            CANNOT_UPDATE_PROPERTY,									            
            CANNOT_DELETE_MAIL, 
            ERROR_REQUEST_CATEGORY,
            CANNOT_UPDATE_ITEM_RECORD,
            CANNOT_UPDATE_SKILL_RECORD,
            CANNOT_UPDATE_ITEM,
            CANNOT_DELETE_ITEM,
            CANNOT_UPDATE_SKILL,
            CANNOT_DELETE_SKILL,
            CANNOT_UPDATE_STAGE_POWER,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,	
            INVALID_RESEND_RESULT_PACKET_ID,	
            INVALID_PACKET_SEQUENCE_NO,
            CASH_MAX,			
            GOLD_MAX,			
            FRIENDSHIP_POINT_MAX,
            ADVENTURE_POWER_MAX,
            DUNGEON_POWER_MAX,
            ARENA_POWER_MAX,
            GUILDRACE_POWER_MAX,
            GUILDMATCHUP_POWER_MAX,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            NOT_GUILD_MEMBER,
            SYSTEM_ERROR,

            MAX,
        }

        public eResultCode ResultCode
        {
            // The getter hands PacketResultCode and MAX to EnumUtility.ParseEnum; the setter
            // stores the cast, for example NOT_GUILD_MEMBER as 33.
            get { return EnumUtility.ParseEnum(this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public MissionDataList MissionDataList { get; set; }

        public PropertyData PropertyData { get; set; }

        public SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }

        public ItemStorageSlotDataList ItemStorageSlotDataList { get; set; }

        public List<long> DeleteMailSNList { get; set; }

        public long GuildSN { get; set; }

        /// <summary>
        /// Passes 35, MAX as an int, to the base constructor and creates each list and data object
        /// empty, so a fresh result has no null members; GuildSN starts at 0.
        /// </summary>
        public PKTMailReceiveAllResult()
            : base((int)eResultCode.MAX)
        {
            this.MissionDataList = new MissionDataList();
            this.PropertyData = new PropertyData();
            this.SkillStorageSlotDataList = new SkillStorageSlotDataList();
            this.ItemStorageSlotDataList = new ItemStorageSlotDataList();
            this.DeleteMailSNList = new List<long>();
            this.GuildSN = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMailReceiveAllResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMailReceiveAllResult>(data);
        }

        /// <summary>
        /// Returns true for codes 21, 22, 23 and 32 in this enum (validation data, resend id,
        /// sequence number, expired key update time) and false for the rest.
        /// </summary>
        public override bool IsRestart()
        {
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// INVALID_AUTH_KEY, value 2 here, is the only code that forces a close.
        /// </summary>
        public override bool IsForceClose()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for EXPIRED_AUTH_KEY_UPDATE_TIME, which IsRestart also accepts, so a caller
        /// checking both gets true from each.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
               
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            this.ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            this.ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        public override void SetResultCodeToInvalidAuthKey()
        {
            this.ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            this.ResultCode = eResultCode.UNKNOWN;
        }

        public override void SetResultCodeToCannotUpdatePacketVaidationRedisData()
        {
            this.ResultCode = eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA;
        }

        public override void SetResultCodeToInvalidResendResultPacketId()
        {
            this.ResultCode = eResultCode.INVALID_RESEND_RESULT_PACKET_ID;
        }

        public override void SetResultCodeToInvalidPacketSequenceNo()
        {
            this.ResultCode = eResultCode.INVALID_PACKET_SEQUENCE_NO;
        }

        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
