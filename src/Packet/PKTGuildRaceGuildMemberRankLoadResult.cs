/*
 * Reply to the member-ranking request: a result code, TotalIndex and LastIndex counters, a list of
 * member summaries, stage power data and the guild serial number. ResultCode is a typed view over
 * the base's integer PacketResultCode. The Is* and SetResultCodeTo* overrides map between that
 * code and the shared restart, close and failure decisions.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGuildRaceGuildMemberRankLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Here UNKNOWN is 5 and NOT_GUILD_MEMBER (12) comes after SYSTEM_ERROR. The numbers
        /// therefore differ from the castellan reply even where the names match. MAX is 13.
        /// </summary>
        public   enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_FIND_GUILD_DISTRIBUTION_DATA = 2,
            INVALID_AUTH_KEY = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,
            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,
            CANNOT_GUILD_RACE_GUILD_MEMBER_RANK_LOAD = 9,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
            SYSTEM_ERROR = 11,
            NOT_GUILD_MEMBER = 12,
            MAX = 13,
        }

        public   PKTGuildRaceGuildMemberRankLoadResult() : base((int)eResultCode.MAX)
        {
            // Stores 13 in PacketResultCode, so it holds MAX whatever the base constructor did
            // with the value.
            ResultCode = eResultCode.MAX;
            TotalIndex = 0;
            LastIndex = 0;
            // Payload objects are allocated so a reply built on a failure path serializes empty
            // objects, not nulls.
            GuildMemberSummaryDataList = new GuildMemberSummaryDataList();
            StagePowerData = new StagePowerData();
            Guild_SN = 0;
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public int TotalIndex { get; set; }
        public int LastIndex { get; set; }
        public GuildMemberSummaryDataList GuildMemberSummaryDataList { get; set; }
        public StagePowerData StagePowerData { get; set; }
        public long Guild_SN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceGuildMemberRankLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a fresh instance from the JSON; the receiver keeps its own values.
            return JsonReader.Deserialize<PKTGuildRaceGuildMemberRankLoadResult>(data);
        }



        
        public override bool IsRestart()
        {
            // Restart codes are 8, 7, 6 and 10. CANNOT_GUILD_RACE_GUILD_MEMBER_RANK_LOAD (9) and
            // NOT_GUILD_MEMBER (12) are neither restart nor force-close.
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
            // Maps to CANNOT_FIND_DB_DISTRIBUTION_DATA (1); none of these overrides sets
            // CANNOT_FIND_GUILD_DISTRIBUTION_DATA (2).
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
