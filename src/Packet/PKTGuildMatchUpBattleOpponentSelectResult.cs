/*
 * Carries the reply to a guild match-up opponent selection: the requesting guild's SN and battle
 * data for both sides. The result code is kept as an integer in the base class and read through
 * the typed ResultCode property. Marshal and Unmarshal handle the JSON round trip. IsRestart,
 * IsForceClose, IsInvalidAuthKey and IsExpiredAuthKeyUpdateTime classify the current code, and the
 * SetResultCodeTo and SetSystemError overrides write fixed codes into it. Every classifier and
 * setter goes through ResultCode, so they all share one stored integer.
 */
using VELDANIA;
using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTGuildMatchUpBattleOpponentSelectResult : JSONResultPacketBase
    {
        #region constructor

        /// <summary>
        /// MAX, value 20 here, is passed to the base constructor as an int, the highest member of
        /// the code table.
        /// </summary>
        public PKTGuildMatchUpBattleOpponentSelectResult() : base((int)eResultCode.MAX)
        {
            this.GuildSN = 0;
            this.MyBattleData = new GuildMatchUpOpponentBattleData();
            this.OpponentBattleData = new GuildMatchUpOpponentBattleData();
            // The item and skill decks on both sides are tagged GuildMatchUpDeck right after
            // creation, so all four decks in a new reply carry that type before any data is filled
            // in.
            this.MyBattleData.ItemDeckData.DeckType = DataType.eDeckType.GuildMatchUpDeck;
            this.MyBattleData.SkillDeckData.DeckType = DataType.eDeckType.GuildMatchUpDeck;
            this.OpponentBattleData.ItemDeckData.DeckType = DataType.eDeckType.GuildMatchUpDeck;
            this.OpponentBattleData.SkillDeckData.DeckType = DataType.eDeckType.GuildMatchUpDeck;
        }
        #endregion //constructor
        /// <summary>
        /// The numbers belong to this packet only, and the same name can have another value in
        /// another reply. For example, INACTIVE_SERVICE is 13 here and 17 in the daily reward
        /// reply.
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
            NOT_GUILD_MEMBER = 12,
            INACTIVE_SERVICE = 13,
            BREAK_TIME = 14,
            CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA = 15,
            CLOSE_SEASON = 16,
            INVALID_MATCH_UP_SEQUENCE_NO = 17,
            CANNOT_CHALLENGED = 18,
            SYSTEM_ERROR = 19,
            MAX = 20,
        }


        public eResultCode ResultCode
        {
            get
            {
                // Converts the base integer through EnumUtility.ParseEnum, with eResultCode.MAX as
                // the second argument; a stored 11 reads as EXPIRED_AUTH_KEY_UPDATE_TIME.
                return EnumUtility.ParseEnum<eResultCode>(this.PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Stores only the enum's integer, so CLOSE_SEASON, for example, is held as 16.
                this.PacketResultCode = (int)value;
            }
        }


        /// <summary>
        /// 요청자 길드 SN.
        /// </summary>
        public long GuildSN { get; set; }
        /// <summary>
        /// Both battle data properties share one type and are created non-null in the constructor,
        /// but the setters accept any replacement.
        /// </summary>
        public GuildMatchUpOpponentBattleData MyBattleData { get; set; }
        public GuildMatchUpOpponentBattleData OpponentBattleData { get; set; }

        #region override

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTGuildMatchUpBattleOpponentSelectResult;
        }

        public override string Marshal()
        {
            // Serializes this instance to a JSON string with JsonFx's JsonWriter.
            return JsonFx.Json.JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Builds and returns a new instance from the JSON text and leaves the object it is
            // called on unchanged, so callers must use the returned packet.
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpBattleOpponentSelectResult>(data);
        }

        public override bool IsRestart()
        {
            // Four codes ask for a restart: the packet sequence, resend id, Redis validation
            // update and expired auth key failures. A stored 10 matches INVALID_PACKET_SEQUENCE_NO
            // and returns true, while a stored 2 falls through to false.
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY returns true, which makes this the same test as
            // IsInvalidAuthKey.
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
            // EXPIRED_AUTH_KEY_UPDATE_TIME is also in the IsRestart set, so a reply with code 11
            // answers true to both checks.
            if (this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;

            return false;
        }

        /// <summary>
        /// Writes CANNOT_FIND_DB_DISTRIBUTION_DATA, value 1, and not the guild code
        /// CANNOT_FIND_GUILD_DB_DISTRIBUTION_DATA at 15.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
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

        /// <summary>
        /// SYSTEM_ERROR is 19 here. Because numbering differs by packet, compare codes across
        /// replies by enum name, not by integer.
        /// </summary>
        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion //override
    }
}
