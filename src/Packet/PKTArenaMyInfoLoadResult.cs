/*
 * Result packet answering PKTArenaMyInfoLoad. It carries arena score, victory and play counts, two
 * ranks, a player count, two reward flags and the season start and end times, plus a result code
 * stored as an int in the base class. The typed ResultCode property converts that int to and from
 * eResultCode. The Is... checks and SetResultCodeTo... overrides all go through ResultCode, so a
 * generic condition raised by shared code lands on this packet's own numbering.
 */
using System;

namespace Packet
{
    public class PKTArenaMyInfoLoadResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Codes 0 to 7 match the sibling arena result packets, and 8 upward are specific to this
        /// one. For example, 13 means CANNOT_CONVERT_OPPONENT_DATA here but
        /// EXPIRED_AUTH_KEY_UPDATE_TIME in PKTArenaPlayRankListResult, so values must not be
        /// renumbered or read with another packet's enum.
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
            CANNOT_FIND_ARENA_SEASON_INFO = 8,
            CANNOT_UPDATE_MY_ARENA_OPPONENT_DATA = 9,
            CANNOT_LOAD_SEASON_PLAYERS_LENGTH = 10,
            CANNOT_LOAD_SEASON_BATTLE_RANKING = 11,
            CANNOT_LOAD_SEASON_PLAY_RANKING = 12,
            CANNOT_CONVERT_OPPONENT_DATA = 13,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 14,
            INVALID_RESEND_RESULT_PACKET_ID = 15,
            INVALID_PACKET_SEQUENCE_NO = 16,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 17,
            INACTIVE_SERVICE = 18,
            SYSTEM_ERROR = 19,
            MAX = 20,
        }

        public eResultCode ResultCode
        {
            // Reads go through VELDANIA.EnumUtility.ParseEnum with MAX as its second argument;
            // writes cast the enum straight to int, e.g. INVALID_PACKET_SEQUENCE_NO stores 16.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public int Score { get; set; }
        public int VictoryCount { get; set; }
        public int SuccessiveVictoryCount { get; set; }
        public int PlayCount { get; set; }

        public long BattleRank { get; set; }
        public long PlayRank { get; set; }
        public long PlayerCount { get; set; }

        public bool ActiveBattleReward { get; set; }
        public bool ActivePlayReward { get; set; }

        public DateTime SeasonStartDateTime { get; set; }
        public DateTime SeasonEndDateTime { get; set; }

        /// <summary>
        /// Passes 20, the int value of MAX, to the base constructor and zeroes every stat and flag;
        /// both season times start at DateTime.MinValue until they are set.
        /// </summary>
        public PKTArenaMyInfoLoadResult()
            : base((int)eResultCode.MAX)
        {
            Score = 0;
            VictoryCount = 0;
            SuccessiveVictoryCount = 0;
            PlayCount = 0;
            BattleRank = 0;
            PlayRank = 0;
            PlayerCount = 0;
            ActiveBattleReward = false;
            ActivePlayReward = false;
            SeasonStartDateTime = DateTime.MinValue;
            SeasonEndDateTime = DateTime.MinValue;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaMyInfoLoadResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Deserialize builds and returns a new instance; the object this is called on is left
        /// unchanged.
        /// </summary>
        public override Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaMyInfoLoadResult>(data);
        }

        /// <summary>
        /// Four codes ask for a restart, among them EXPIRED_AUTH_KEY_UPDATE_TIME, which
        /// IsExpiredAuthKeyUpdateTime also reports; any other code, SUCCEED included, gives false.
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
        /// Only INVALID_AUTH_KEY forces a close, the same single code IsInvalidAuthKey tests, so
        /// the two return true together.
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
        /// The setters below let shared handling code report generic failures without knowing this
        /// enum; each stores one fixed code, here 1.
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
        /// Stores 19 in this packet; the same call stores a different int in each sibling result
        /// packet.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
