/*
 * Result packet for the previous-season hall of fame, carrying the high-ranker list and the
 * calculation time. Its outcome is an enum code stored as an integer in the inherited
 * PacketResultCode and read through ResultCode. The Is... checks classify that code, and the
 * SetResultCodeTo... overrides write shared outcomes in this enum's numbering. JsonFx converts it
 * to and from JSON.
 */
namespace Packet
{
    using System;
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTArenaHOFPreviousSeasonListResult : JSONResultPacketBase
    {
        #region enumeration
        /// <summary>
        /// Each member's position is its wire value. INVALID_AUTH_KEY is 2, UNKNOWN is 4,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 12, SYSTEM_ERROR is 14 and MAX is 15. Inserting members
        /// before MAX renumbers later ones.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            CANNOT_LOAD_GAME_DATA,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            CANNOT_FIND_SEASON_DATA,
            CLOSE_SEASON,
            CANNOT_FIND_PREV_SEASON_HIGH_RANKER_LIST,
            INVALID_PAGE_ROW_COUNT,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            LAST_PAGE,
            SYSTEM_ERROR,
            MAX
        };
        #endregion enumeration

        #region public constructor

        /// <summary>
        /// MAX goes to the base constructor; the list and time get non-null defaults so a fresh
        /// result serializes cleanly.
        /// </summary>
        public PKTArenaHOFPreviousSeasonListResult() 
            : base((Int32)eResultCode.MAX)
        {
            HighRankerList = new ArenaOpponentSummaryDataList();
            CalculateDateTime = DateTime.MinValue;
        }
        #endregion public constructor

        #region public property

        /// <summary>
        /// Converts PacketResultCode with MAX as the fallback; the setter stores the member's
        /// number.
        /// </summary>
        public eResultCode ResultCode
        {
            get
            {
                return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (Int32) value;
            }
        }

        public ArenaOpponentSummaryDataList HighRankerList { get; set; }

        public DateTime CalculateDateTime { get; set; }

        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaHOFPreviousSeasonListResult;
        }

        public override string Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(string data)
        {
            var result = JsonReader.Deserialize<PKTArenaHOFPreviousSeasonListResult>(data);
            return result;
        }

        /// <summary>
        /// Restart codes in this enum are 7, 6, 5 and 12.
        /// </summary>
        public override Boolean IsRestart()
        {
            return ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// Identical to IsInvalidAuthKey for this packet.
        /// </summary>
        public override Boolean IsForceClose()
        {
            return ResultCode == eResultCode.INVALID_AUTH_KEY;
        }
        public override Boolean IsInvalidAuthKey()
        {
            return ResultCode == eResultCode.INVALID_AUTH_KEY;
        }
        public override Boolean IsExpiredAuthKeyUpdateTime()
        {
            return ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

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

        /// <summary>
        /// UNKNOWN is 4 here, lower than in the other result packets, because this enum lists fewer
        /// codes before it.
        /// </summary>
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

        /// <summary>
        /// SYSTEM_ERROR is 14 in this enum.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
        #endregion public method
    }
}
