/*
 * Carries the server's answer to an item record load request: a total count, a last paging index
 * and a map of item record data, plus a result code kept as an integer in the base class. The
 * typed ResultCode property converts that integer to and from the nested enum, and every query and
 * setter below reads or writes it through that property, so they all share one stored value.
 * Marshal and Unmarshal turn the packet into JSON text and back with JsonFx, and GetPacketId
 * returns its fixed packet id.
 */
using Packet.Data;
using Packet.Base;

namespace Packet
{
    public class PKTItemRecordDataLoadResult : JSONResultPacketBase
    {
        /// <summary>
        /// Members take implicit values in declaration order, SUCCEED being 0 and MAX 14, and that
        /// integer is what gets stored; inserting or reordering members changes the number every
        /// later code is sent as.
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
            INVALID_LAST_INDEX,
            UNKNOWN,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,
            MAX,
        }
        // 기록 총개수
        public int TotalIndex { get; set; }
        // 마지막 페이징 인덱스
        public int LastIndex { get; set; }
        // 기록 데이터
        public ItemRecordDataMap ItemRecordDataMap { get; set; }

        /// <summary>
        /// Passes MAX (14 here, one past SYSTEM_ERROR) to the base constructor, and sets both
        /// counters to 0 and the map to an empty instance so a freshly built packet has no null
        /// property to serialize.
        /// </summary>
        public PKTItemRecordDataLoadResult() : base( (int)eResultCode.MAX )
        {
            TotalIndex = 0;
            LastIndex = 0;

            ItemRecordDataMap = new ItemRecordDataMap();
        }

        /// <summary>
        /// The getter reads the base's integer PacketResultCode through
        /// VELDANIA.EnumUtility.ParseEnum, with MAX as the second argument; the setter stores the
        /// enum's integer, so INVALID_LAST_INDEX is written as 7.
        /// </summary>
        public eResultCode ResultCode { get { return VELDANIA.EnumUtility.ParseEnum<eResultCode>( PacketResultCode, eResultCode.MAX ); } set { PacketResultCode = (int)value; } }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTItemRecordDataLoadResult;
        }

        public override string Marshal()
        {
            // Serializes the whole object, so every public property, the record map included,
            // becomes part of the JSON text.
            return JsonFx.Json.JsonWriter.Serialize( this );
        }

        public override IPacket Unmarshal(string data)
        {
            // Builds a new packet from the text and returns it; the current instance is left
            // unchanged, so callers must use the returned object.
            return JsonFx.Json.JsonReader.Deserialize<PKTItemRecordDataLoadResult>( data );
        }

        public override bool IsRestart()
        {
            // Here an expired auth key update time counts as a restart case along with the three
            // packet-validation codes, whereas the ordeal tower results treat it as a forced
            // close.
            if ( ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return true;
            }

            return false;
        }

        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY, value 2 in this enum, forces a close.
            if ( ResultCode == eResultCode.INVALID_AUTH_KEY )
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if ( ResultCode != eResultCode.INVALID_AUTH_KEY )
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if ( ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each setter below overwrites the single stored result code, so whichever is called last
        /// decides what IsRestart, IsForceClose and the two auth checks report.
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
