/*
 * Reply to the castellan data request. Alongside the result code it carries a castellan data list,
 * stage power data, a guild contribute point and the guild serial number. The result code sits in
 * the base's PacketResultCode behind the typed ResultCode property. The Is* and SetResultCodeTo*
 * overrides translate between that code and the decisions made by shared base code.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGuildRaceCastellanDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Two guild distribution codes exist, CANNOT_FIND_GUILD_DISTRIBUTION_DATA (10) and
        /// CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA (15), and none of the overrides below writes
        /// either one. Values 0 to 16 are contiguous, so MAX is 17.
        /// </summary>
        public   enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            CANNOT_LOAD_GAME_DATA = 3,
            NOT_DEFINED_DB_RESULT_CODE = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,
            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,
            NOT_GUILD_MEMBER = 9,
            CANNOT_FIND_GUILD_DISTRIBUTION_DATA = 10,
            CANNOT_FIND_GUILD_RACE_CASTELLAN_DATA_LIST = 11,
            CANNOT_FIND_GUILD_RACE_PREV_CASTELLAN_DATA = 12,
            INVALID_GUILD_RACE_CASTELLAN_DATA_FIND_KEY = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            SYSTEM_ERROR = 16,
            MAX = 17,
        }

        public   PKTGuildRaceCastellanDataLoadResult() : base((int)eResultCode.MAX)
        {
            // The list and stage data are allocated up front, so Marshal on a failure path writes
            // empty objects instead of nulls.
            GuildRaceCastellanDataList = new GuildRaceCastellanDataList();
            StagePowerData = new StagePowerData();
            GuildContributePoint = 0;
            Guild_SN = 0;
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }


        public GuildRaceCastellanDataList GuildRaceCastellanDataList { get; set; }
        public StagePowerData StagePowerData { get; set; }
        public int GuildContributePoint { get; set; }
        /// <summary>
        /// Guild_SN is a 64-bit long, unlike the int contribute point, so copying it into an int
        /// can truncate it.
        /// </summary>
        public long Guild_SN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceCastellanDataLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a new instance built from the JSON; this one is not filled in.
            return JsonReader.Deserialize<PKTGuildRaceCastellanDataLoadResult>(data);
        }


        
        public override bool IsRestart()
        {
            // Restart codes here are 8, 7, 6 and 14. NOT_GUILD_MEMBER (9) and the castellan lookup
            // failures (11 to 13) return false from both IsRestart and IsForceClose.
            if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                 || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                 || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                 || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            if ( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
                return false;

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
                return false;

            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Maps onto the generic CANNOT_FIND_DB_DISTRIBUTION_DATA (1), not onto the guild-DB
            // code 15.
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
