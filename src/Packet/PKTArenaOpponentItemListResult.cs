/*
 * Result packet answering PKTArenaOpponentItemList with the opponent's item storage and costume
 * list, plus a result code held as an int in the base class. ResultCode converts that int to this
 * packet's eResultCode. The restart, close and auth checks and the SetResultCodeTo... hooks all
 * work through ResultCode, so shared code can set and test outcomes without knowing these numbers.
 */
namespace Packet
{
    public class PKTArenaOpponentItemListResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// From 8 upward the numbering differs from the sibling packets; 13 is
        /// EXPIRED_AUTH_KEY_UPDATE_TIME here but CANNOT_CONVERT_OPPONENT_DATA in
        /// PKTArenaMyInfoLoadResult.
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
            CANNOT_FIND_OPPONENT_DB_DISTRIBUTION_DATA = 8,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 9,
            INVALID_RESEND_RESULT_PACKET_ID = 10,
            INVALID_PACKET_SEQUENCE_NO = 11,
            CANNOT_FIND_OPPONENT_PLAYER_DATA = 12,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 13,
            SYSTEM_ERROR = 14,
            MAX = 15,
        }

        public eResultCode ResultCode
        {
            // Reads parse the stored int with MAX, 15 here, as ParseEnum's second argument; writes
            // cast straight to int.
            get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        public Data.ItemStorageData ItemStorageData { get; set; }
        public Data.CostumeDataList CostumeDataList { get; set; }

        /// <summary>
        /// Both containers are created up front, so a new result starts with non-null containers
        /// even if a failure path fills nothing.
        /// </summary>
        public PKTArenaOpponentItemListResult()
            : base((int)eResultCode.MAX)
        {
            ItemStorageData = new Data.ItemStorageData();
            CostumeDataList = new Data.CostumeDataList();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTArenaOpponentItemListResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Base.IPacket Unmarshal(string data)
        {
            // Returns a fresh deserialized object rather than filling this one.
            return JsonFx.Json.JsonReader.Deserialize<PKTArenaOpponentItemListResult>(data);
        }

        /// <summary>
        /// True for the sequence, resend, validation and expired-auth-key codes. For example, a
        /// PacketResultCode of 11 maps to INVALID_PACKET_SEQUENCE_NO and returns true, while 12
        /// (CANNOT_FIND_OPPONENT_PLAYER_DATA) returns false.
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
        /// Only INVALID_AUTH_KEY, code 2, forces a close; IsInvalidAuthKey tests the same code.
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
        /// Each setter stores one fixed code for a generic condition raised elsewhere;
        /// SetSystemError, for instance, stores 14 here.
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
