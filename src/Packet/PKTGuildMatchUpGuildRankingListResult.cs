/*
 * Carries the reply to a guild ranking page request: a list of guild summaries and a top-ranker
 * list update time, plus a result code held as an integer in the base class. The typed ResultCode
 * property converts that integer both ways, and every classifier and setter override goes through
 * it. JsonFx handles the JSON round trip in Marshal and Unmarshal.
 */
using System;
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTGuildMatchUpGuildRankingListResult : JSONResultPacketBase
    {
        #region constructor
        public PKTGuildMatchUpGuildRankingListResult() : base((int)eResultCode.MAX)
        {
            // The list starts non-null and the time starts at DateTime.MinValue, the same default
            // the request uses for its TopRankerListUpdateDateTime.
            this.GuildSummaryDataList = new GuildMatchUpOpponentGuildSummaryDataList();
            this.TopRankerListUpdateDateTime = DateTime.MinValue;
        }
        #endregion //constructor
        /// <summary>
        /// The paging state comes back as a result code: LAST_PAGE is 16, just below MAX at 17.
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
            INACTIVE_SERVICE = 12,
            BREAK_TIME = 13,
            CLOSE_SEASON = 14,
            SYSTEM_ERROR = 15,
            LAST_PAGE = 16,
            MAX = 17,
        }

        public eResultCode ResultCode
        {
            get
            {
                // EnumUtility.ParseEnum turns the stored integer back into eResultCode, with MAX
                // as the second argument; a stored 16 reads as LAST_PAGE.
                return EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Writes the integer, so CLOSE_SEASON, for example, is stored as 14.
                this.PacketResultCode = (int)value;
            }
        }


        public GuildMatchUpOpponentGuildSummaryDataList GuildSummaryDataList { get; set; }
        public DateTime TopRankerListUpdateDateTime { get; set; }


        #region override


        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpGuildRankingListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new instance from the JSON and leaves this one unchanged.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpGuildRankingListResult>(data);
        }



        public override bool IsRestart()
        {
            // True for the stored values 10, 9, 8 and 11. LAST_PAGE and the season and service
            // codes fall through to false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY, value 2, returns true, the same test IsInvalidAuthKey makes.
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
            // Code 11 also satisfies IsRestart, so an expired key answers true to both methods.
            if (this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Writes 1, the only distribution-data code this reply has.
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
            // SYSTEM_ERROR is stored as 15 in this packet.
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion //override
    }
}
