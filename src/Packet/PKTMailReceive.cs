/*
 * Pairs a request to receive one mail, identified by a long serial and a skill index, with its
 * result. The result reports the outcome code and the mission, property, skill storage, item
 * storage and guild serial data that came back. Both types round-trip through JsonFx by
 * serializing themselves and deserializing into a fresh instance of their own type. The result
 * keeps its code as an int in the inherited PacketResultCode and maps it to its own eResultCode
 * through ResultCode, so every predicate and setter it overrides works on that one stored int.
 */
using VELDANIA;
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTMailReceive : JSONWebPacketBase
    {
        public long MailSN { get; set; }
        public int SelectSkillIndex { get; set; }

        public PKTMailReceive()
        {
            this.MailSN = 0;
            this.SelectSkillIndex = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMailReceive;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Unmarshal leaves this object unchanged and hands back the newly deserialized packet, so
        /// callers must use the return value.
        /// </summary>
        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMailReceive>(data);
        }
    }

    public class PKTMailReceiveResult : JSONResultPacketBase
    {
        /// <summary>
        /// Values run from SUCCEED = 0 to MAX = 31 in declaration order, so INVALID_AUTH_KEY is 2
        /// and EXPIRED_AUTH_KEY_UPDATE_TIME is 26. These numbers differ from the mail list
        /// result's, so a raw int must be read against this packet's enum, and adding a member
        /// mid-list shifts every later value.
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
            INVALID_MAIL,																
            GOLD_MAX,			
            CASH_MAX,																		
            FRIENDSHIP_POINT_MAX,																
            NOT_ENOUGH_SKILL_STORAGE,																
            NOT_ENOUGH_ITEM_STORAGE,																    
            NOT_DEFINED_REWARD_TYPE, 
            CANNOT_RECEIVE_MAIL,  // 받을 수 없는        							
            CANNOT_FIND_MAIL_DATA_TO_DATABASE,				
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,			      	
            INVALID_RESEND_RESULT_PACKET_ID,	                   	
            INVALID_PACKET_SEQUENCE_NO,
            ERROR_REQUEST_CATEGORY,
            ADVENTURE_POWER_MAX,
            DUNGEON_POWER_MAX,
            ARENA_POWER_MAX,
            GUILDRACE_POWER_MAX,
            GUILDMATCHUP_POWER_MAX,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            INVALID_CONTRIBUTE_POINT,
            NOT_GUILD_MEMBER,
            CONTRIBUTE_POINT_MAX,
            SYSTEM_ERROR,

            MAX,
        }

        public eResultCode ResultCode
        {
            // Reading passes the stored int and MAX to EnumUtility.ParseEnum; writing stores the
            // cast int, so GOLD_MAX becomes 9.
            get { return EnumUtility.ParseEnum(this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public MissionDataList MissionDataList { get; set; }
        public PropertyData PropertyData { get; set; }
        public SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }
        public ItemStorageSlotDataList ItemStorageSlotDataList { get; set; }
        public long GuildSN { get; set; }

        /// <summary>
        /// MAX's int value, 31, goes to the base constructor. Every reference-typed member is
        /// created empty, so a new result holds no nulls, and GuildSN starts at 0.
        /// </summary>
        public PKTMailReceiveResult()
            : base((int)eResultCode.MAX)
        {
            this.MissionDataList = new MissionDataList();
            this.PropertyData = new PropertyData();
            this.SkillStorageSlotDataList = new SkillStorageSlotDataList();
            this.ItemStorageSlotDataList = new ItemStorageSlotDataList();
            this.GuildSN = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMailReceiveResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMailReceiveResult>(data);
        }

        /// <summary>
        /// Sequence, resend, validation-data and expired-key codes ask for a restart; every other
        /// code, success included, returns false.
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
        /// Only INVALID_AUTH_KEY forces a close, so this set and the restart set never overlap.
        /// </summary>
        public override bool IsForceClose()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Currently gives the same answer as IsForceClose, since both test only INVALID_AUTH_KEY.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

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
