/*
 * Result packet for an arena rank-list request. It carries the opponent summaries and the
 * top-ranker update time, plus a result code from its own enum. That code is stored as an integer
 * in the base class's PacketResultCode and read through the typed ResultCode property. The Is...
 * overrides classify the code, and the SetResultCodeTo... overrides let shared code record common
 * failures without knowing this enum's numbering. Serialization is JSON through JsonFx.
 */
namespace Packet
{
    using System;
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTArenaBattleRankListResult : JSONResultPacketBase
    {
        #region enumeration
        /// <summary>
        /// Members take their position as their number, for example INVALID_AUTH_KEY 2 and
        /// SYSTEM_ERROR 15. That number is what travels in PacketResultCode, so inserting or
        /// reordering members changes the meaning of codes decoded on the other side. MAX, 16,
        /// marks the end.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,
            CANNOT_FIND_SEASON_DATA,
            INVALID_PAGE_ROW_COUNT,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            LAST_PAGE,
            SYSTEM_ERROR,
            MAX
        };
        #endregion enumeration

        #region public constructor

        /// <summary>
        /// Hands MAX, the end of this enum, to the base constructor.
        /// </summary>
        public PKTArenaBattleRankListResult()
            : base((Int32) eResultCode.MAX)
        {
            // Created here so a new result serializes with an empty list rather than null.
            ArenaOpponentSummaryDataList = new ArenaOpponentSummaryDataList();
            this.TopRankerListUpdateDateTime = DateTime.MinValue;
        }
        #endregion public constructor

        #region public property

        /// <summary>
        /// Typed view over the inherited integer PacketResultCode. Reading converts it with MAX as
        /// ParseEnum's fallback, and writing stores the member's number.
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

        public ArenaOpponentSummaryDataList ArenaOpponentSummaryDataList { get; set; }

        public DateTime TopRankerListUpdateDateTime { get; set; }

        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaBattleRankListResult;
        }

        public override string Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(string data)
        {
            var result = JsonReader.Deserialize<PKTArenaBattleRankListResult>(data);
            return result;
        }

        /// <summary>
        /// True for the four codes that concern packet sequence, resend or validation state and
        /// auth-key update time: 12, 11, 10 and 13 in this enum.
        /// </summary>
        public override Boolean IsRestart()
        {
            return ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// IsForceClose and IsInvalidAuthKey test the same code, so for this packet they always
        /// agree.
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

        /// <summary>
        /// Each setter stores this packet's own member. The shared calls therefore produce
        /// enum-specific numbers; for example, the invalid-auth-key setter writes 2 here.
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
        #endregion public method
    }
}
