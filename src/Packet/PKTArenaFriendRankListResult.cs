/*
 * Result packet for the friends' arena ranking, carrying opponent summaries. Its result code is an
 * enum stored as an integer in the inherited PacketResultCode and read through ResultCode. The
 * Is... checks classify that code, and the SetResultCodeTo... overrides translate shared outcomes
 * into this enum. JsonFx converts it to and from JSON.
 */
namespace Packet
{
    using System;
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTArenaFriendRankListResult : JSONResultPacketBase
    {
        #region enumeration
        /// <summary>
        /// Numbering differs from the other result packets. CANNOT_LOAD_GAME_DATA comes before
        /// INVALID_AUTH_KEY, so INVALID_AUTH_KEY is 3 here, not 2. SYSTEM_ERROR is 13 and MAX is
        /// 14. Any reorder changes what peers decode.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            CANNOT_LOAD_GAME_DATA,
            INVALID_AUTH_KEY,
            ACCOUNT_DATA_SAVE_FAILURE,
            UNKNOWN,
            CANNOT_FIND_MY_FRIEND_DATA,
            EMPTY_FRIEND_LIST,
            CANNOT_FIND_SEASON_DATA,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            MAX
        };
        #endregion enumeration

        #region public constructor

        /// <summary>
        /// MAX goes to the base constructor, and the list is created so a new result never
        /// serializes a null list.
        /// </summary>
        public PKTArenaFriendRankListResult() : base((Int32)eResultCode.MAX)
        {
            ArenaOpponentSummaryDataList = new ArenaOpponentSummaryDataList();
        }
        #endregion public constructor

        #region public property

        /// <summary>
        /// The getter converts PacketResultCode with MAX as the fallback; the setter stores the
        /// member's integer.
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

        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaFriendRankListResult;
        }

        public override string Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(string data)
        {
            var result = JsonReader.Deserialize<PKTArenaFriendRankListResult>(data);
            return result;
        }

        /// <summary>
        /// Restart codes in this enum are 11, 10, 9 and 12.
        /// </summary>
        public override Boolean IsRestart()
        {
            return ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// Tests the same code as IsInvalidAuthKey, number 3 here.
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
        /// Shared code calls these setters without knowing this enum. Each one writes this packet's
        /// own member; for example, the invalid-auth-key setter writes 3.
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

        /// <summary>
        /// SYSTEM_ERROR is 13 in this enum.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
        #endregion public method
    }
}
