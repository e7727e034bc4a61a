/*
 * Answers a chat room change with a result code and the room name. The code is stored as an
 * integer by the base and read through this packet's own eResultCode, which adds
 * CANNOT_CHANGE_CHAT_ROOM and shifts every later value by one compared with the ping result. The
 * Is checks split results into restart and forced-close cases, and the setters let common code
 * write failures by name.
 */
using VELDANIA;
using Packet.Base;
using Packet.DataType;
using JsonFx.Json;

namespace Packet
{
    public class PKTChatRoomChangeResult : JSONResultPacketBase
    {
        #region Inner Class

        /// <summary>
        /// INVALID_AUTH_KEY is 4 and SYSTEM_ERROR is 10 here. MAX (11) closes the range and serves
        /// as the constructor argument and the read fallback.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_CHANGE_CHAT_ROOM = 1,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 2,
            CANNOT_LOAD_GAME_DATA = 3,
            INVALID_AUTH_KEY = 4,
            UNKNOWN = 5,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 6,
            INVALID_RESEND_RESULT_PACKET_ID = 7,
            INVALID_PACKET_SEQUENCE_NO = 8,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 9,
            SYSTEM_ERROR = 10,
            MAX = 11,
        }

        #endregion Inner Class

        #region Field

        /// <summary>
        /// Sent back alongside the result code, and set to an empty string by the constructor.
        /// </summary>
        public string NewChatRoomName;

        #endregion Field

        #region Method

        /// <summary>
        /// Passes MAX (11) to the base, then clears the room name to "".
        /// </summary>
        public PKTChatRoomChangeResult() : base((int)eResultCode.MAX)
        {
            NewChatRoomName = string.Empty;
        }

        #endregion Method

        #region Property

        public eResultCode ResultCode
        {
            // Converts through EnumUtility.ParseEnum with MAX as the fallback, and writes the
            // enum's integer, so CANNOT_CHANGE_CHAT_ROOM stores 1.
            get { return EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX); }
            set { PacketResultCode = (int)value; }
        }

        #endregion Property

        #region Override Method

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTChatRoomChangeResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTChatRoomChangeResult>(data);
        }

        public override bool IsRestart()
        {
            // Four codes restart here: sequence number (8), resend packet id (7),
            // packet-validation Redis failure (6) and, unlike the ping result, an expired auth-key
            // update time (9).
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                        ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                        ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                        ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return true;
            return false;
        }

        public override bool IsForceClose()
        {
            // Only an invalid auth key (4) forces a close; an expired auth-key update time goes to
            // restart instead.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
                return true;
            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
                return false;
            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
                return false;
            return true;
        }

        /// <summary>
        /// Each setter writes one fixed member; this one stores 2 because the numbering here starts
        /// its failures with CANNOT_CHANGE_CHAT_ROOM.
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
            // Stores 10.
            ResultCode = eResultCode.SYSTEM_ERROR;
        }

        #endregion Override Method
    }
}
