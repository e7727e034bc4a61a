/*
 * Result packet answering PKTArenaPlayRankList with a list of opponent summaries and a top-ranker
 * update time, plus a result code held as an int in the base class. ResultCode converts that int
 * to this packet's eResultCode. The checks and SetResultCodeTo... overrides go through ResultCode,
 * so shared code can report generic failures in this packet's numbering.
 */
using System;
namespace Packet
{
    public class PKTArenaPlayRankListResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Beyond the shared codes 0 to 7 this enum adds paging results; LAST_PAGE is 14 and
        /// SYSTEM_ERROR 15, so MAX is 16.
        /// </summary>
        public enum eResultCode : int
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            NOT_DEFINED_DB_RESULT_CODE = 6,
            UNKNOWN = 7,
            CANNOT_FIND_SEASON_DATA = 8,
            INVALID_PAGE_ROW_COUNT = 9,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 10,
            INVALID_RESEND_RESULT_PACKET_ID = 11,
            INVALID_PACKET_SEQUENCE_NO = 12,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 13,
            LAST_PAGE = 14,
            SYSTEM_ERROR = 15,
            MAX = 16,
        }

        public eResultCode ResultCode
        {
            // Reads pass MAX as ParseEnum's second argument; writes cast the enum to int.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public Data.ArenaOpponentSummaryDataList ArenaOpponentSummaryDataList { get; set; }
        /// <summary>
        /// Has the same name and type as the field in PKTArenaPlayRankList, and likewise starts at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime TopRankerListUpdateDateTime { get; set; }

        /// <summary>
        /// The summary list is created up front, so a new result starts non-null even if no rows
        /// are filled.
        /// </summary>
        public PKTArenaPlayRankListResult()
            : base((int)eResultCode.MAX)
        {
            ArenaOpponentSummaryDataList = new Data.ArenaOpponentSummaryDataList();
            TopRankerListUpdateDateTime = DateTime.MinValue;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaPlayRankListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a new object built from the JSON; this instance is left as is.
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaPlayRankListResult>(data);
        }

        /// <summary>
        /// Restart on codes 12, 11, 10 and 13; LAST_PAGE (14) and INVALID_PAGE_ROW_COUNT (9) fall
        /// to the default and return false.
        /// </summary>
        public override bool IsRestart()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_PACKET_SEQUENCE_NO:
                case eResultCode.INVALID_RESEND_RESULT_PACKET_ID:
                case eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA:
                case eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY forces a close, the same single code IsInvalidAuthKey checks.
        /// </summary>
        public override bool IsForceClose()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_AUTH_KEY:
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsInvalidAuthKey()
        {
            switch (ResultCode)
            {
                case eResultCode.INVALID_AUTH_KEY:
                    return true;
                default:
                    return false;
            }
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            switch (ResultCode)
            {
                case eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each setter stores one fixed code; SetSystemError below stores 15 in this packet, the
        /// same number as in PKTArenaOpponentSkillListResult.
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
