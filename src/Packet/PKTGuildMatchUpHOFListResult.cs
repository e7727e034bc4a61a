/*
 * Carries the reply to a HOF list request: a list of guild summaries and a result code kept as an
 * integer in the base class. The typed ResultCode property converts that integer both ways, and
 * all classifier and setter overrides go through it. Marshal and Unmarshal do the JSON round trip
 * with JsonFx.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTGuildMatchUpHOFListResult : JSONResultPacketBase
    {
        #region constructor

        public PKTGuildMatchUpHOFListResult() : base((int)eResultCode.MAX)
        {
            // The summary list is created here, so a new reply already has a list object before
            // any entries are added.
            this.GuildSummaryDataList = new GuildMatchUpOpponentGuildSummaryDataList();
        }
        #endregion //constructor
        
        /// <summary>
        /// EMPTY_HOF (12) and LAST_PAGE (13) report the list state as result codes; SYSTEM_ERROR is
        /// 14 and MAX is 15 here.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 8,
            INVALID_RESEND_RESULT_PACKET_ID = 9,
            INVALID_PACKET_SEQUENCE_NO = 10,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 11,
            EMPTY_HOF = 12,
            LAST_PAGE = 13,
            SYSTEM_ERROR = 14,
            MAX = 15,
        }

        public eResultCode ResultCode
        {
            get
            {
                // A stored 12 reads back as EMPTY_HOF through EnumUtility.ParseEnum, with MAX
                // given as the second argument.
                return EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Writes the integer, so LAST_PAGE, for example, is stored as 13.
                this.PacketResultCode = (int)value;
            }
        }



        /// <summary>
        /// 명예의 전당 요약 정보 리스트.
        /// </summary>
        public GuildMatchUpOpponentGuildSummaryDataList GuildSummaryDataList { get; set; }


        #region override


        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpHOFListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance from the JSON; the receiver is not filled in.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpHOFListResult>(data);
        }



        public override bool IsRestart()
        {
            // EMPTY_HOF and LAST_PAGE are not in this set, so they return false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // True only for INVALID_AUTH_KEY, the same test as IsInvalidAuthKey.
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;

            return false;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            // Code 11 returns true here and in IsRestart alike.
            if (this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Writes the general distribution code, 1.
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
            // SYSTEM_ERROR is stored as 14 in this packet.
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion //override
    }
}
