/*
 * Reply to the guild-ranking request. It carries a result code, TotalIndex and LastIndex, a list
 * of guild summaries, stage power data, a flag named like the request's IsPrevGuildRanking, and
 * the guild serial number. ResultCode wraps the base's integer PacketResultCode. The Is* overrides
 * let the caller choose between restarting and closing, and the SetResultCodeTo* overrides place
 * shared base failures on this packet's numbering.
 */
using JsonFx.Json;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGuildRaceGuildRankLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Three separate lookup failures (11, 12 and 13) cover the previous ranking, today's
        /// ranking and the previous calculation time ranking. Values run from 0 to 15, so MAX is
        /// 16.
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
            NOT_GUILD_MEMBER = 9,
            CANNOT_FIND_GUILD_RACE_ZONE_INFO = 10,
            CANNOT_FIND_GUILD_RACE_PREV_GUILD_RANK = 11,
            CANNOT_FIND_GUILD_RACE_TODAY_GUILD_RANK = 12,
            CANNOT_FIND_GUILD_RACE_PREV_CALCULATE_TIME_GUILD_RANK = 13,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 14,
            SYSTEM_ERROR = 15,
            MAX = 16,
        }

        public   PKTGuildRaceGuildRankLoadResult() : base((int)eResultCode.MAX)
        {
            // Writes 16 into PacketResultCode explicitly, after the base constructor has run.
            ResultCode = eResultCode.MAX;
            TotalIndex = 0;
            LastIndex = 0;
            // Allocated so that Marshal on an early failure writes empty objects rather than null.
            GuildSummaryDataList = new GuildSummaryDataList();
            StagePowerData = new StagePowerData();
            IsPrevGuildRanking = false;
            Guild_SN = 0;
        }

        public eResultCode ResultCode
        {
            get { return VELDANIA.EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public int TotalIndex { get; set; }
        public int LastIndex { get; set; }
        public GuildSummaryDataList GuildSummaryDataList { get; set; }
        public StagePowerData StagePowerData { get; set; }
        public bool IsPrevGuildRanking { get; set; }
        public long Guild_SN { get; set; }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildRaceGuildRankLoadResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal( string data )
        {
            // Returns a new instance from the JSON and leaves this object as it was.
            return JsonReader.Deserialize<PKTGuildRaceGuildRankLoadResult>(data);
        }


        
        public override bool IsRestart()
        {
            // Restart codes are 8, 7, 6 and 14. The ranking lookup failures 10 to 13 fall through
            // to false.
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
            // Uses the generic code 1; no override here sets CANNOT_FIND_GUILD_DISTRIBUTION_DATA
            // (2).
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
