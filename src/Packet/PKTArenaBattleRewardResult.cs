/*
 * Result packet for an arena battle reward, carrying the mail list and the previous-season
 * ranking. Its outcome is an enum code kept as an integer in the inherited PacketResultCode and
 * read through ResultCode. The Is... overrides classify that code, and the SetResultCodeTo...
 * overrides map common failures onto this enum. JsonFx converts it to and from JSON.
 */
namespace Packet
{
    using System;
    using VELDANIA;
    using Packet.Base;
    using Packet.Data;
    using JsonFx.Json;

    public class PKTArenaBattleRewardResult : JSONResultPacketBase
    {
        #region enumeration
        /// <summary>
        /// The position of each member is its wire number. INVALID_AUTH_KEY is 2, UNKNOWN is 6,
        /// EXPIRED_AUTH_KEY_UPDATE_TIME is 19, SYSTEM_ERROR is 21, CLOSE_TIME is 22 and MAX is 23.
        /// Adding members anywhere but just before MAX renumbers later codes.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,
            UNKNOWN,
            CANNOT_FIND_SEASON_DATA,
            CANNOT_FIND_BEFORE_SEASON_PLAY_DATA,
            ALREADY_RECEIVED_REWARD,
            CANNOT_FIND_REWARD_INFO,
            FAILED_ADD_MAIL,
            MAIL_DATA_SAVE_FAILURE,
            CANNOT_FIND_RANING,
            CANNOT_SAVE_ARENA_DATA_TE_REDIS,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            MAILBOX_FULL,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            INACTIVE_SERVICE,
            SYSTEM_ERROR,
            CLOSE_TIME,
            MAX
        };
        #endregion enumeration

        #region public constructor

        /// <summary>
        /// MAX goes to the base constructor; the mail list starts empty rather than null.
        /// </summary>
        public PKTArenaBattleRewardResult() 
            : base((Int32) eResultCode.MAX)
        {
            MailDataList = new MailDataList();
            // -1 is the starting value until a ranking is assigned.
            prevSeasonBattleRanking = -1;
        }
        #endregion public constructor

        #region public property

        /// <summary>
        /// Reads the inherited integer back with MAX as ParseEnum's fallback; writing stores the
        /// member's number.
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

        /// <summary>
        /// 우편 데이터 리스트
        /// </summary>
        public MailDataList MailDataList { get; set; }
        public long prevSeasonBattleRanking { get; set; }

        #endregion public property

        #region public method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaBattleRewardResult;
        }

        public override string Marshal()
        {
            var result = JsonWriter.Serialize(this);
            return result;
        }

        public override IPacket Unmarshal(string data)
        {
            var result = JsonReader.Deserialize<PKTArenaBattleRewardResult>(data);
            return result;
        }

        /// <summary>
        /// Restart codes here are 17, 16, 15 and 19: sequence number, resend id, validation data
        /// and expired auth-key update time.
        /// </summary>
        public override Boolean IsRestart()
        {
            return ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO
                || ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID
                || ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA
                || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// Same test as IsInvalidAuthKey, so an invalid auth key always also means force close for
        /// this packet.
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
        /// These setters let shared code set common outcomes. UNKNOWN, for example, becomes 6 here
        /// but 7 in the rank-list result, because each packet has its own numbering.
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
        /// Stores SYSTEM_ERROR, 21 in this enum.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
        #endregion public method
    }
}
