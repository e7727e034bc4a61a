/*
 * Carries the server's reply to a nickname creation, made of only a result code. ResultCode maps
 * this packet's enum onto the integer PacketResultCode held by JSONResultPacketBase. The Is...
 * queries and SetResultCodeTo... setters work on that one stored integer. Unlike the other result
 * packets here, the constructor also assigns ResultCode itself, and JsonFx handles the JSON text.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTNickNameCreateResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTNickNameCreateResult() :
            base((int)eResultCode.MAX)
        {
            // Besides passing MAX, 21, to the base constructor, this stores 21 in PacketResultCode
            // directly. A freshly built reply therefore reads as MAX through ResultCode until a
            // real code is set.
            ResultCode = eResultCode.MAX;
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // Reads the stored integer through EnumUtility.ParseEnum with MAX as the second
            // argument. Writing stores the enum's integer value.
            get => EnumUtility.ParseEnum(PacketResultCode, eResultCode.MAX);
            set => PacketResultCode = (int)value;
        }

        //-------------------------------------------------------------------------------------------------------
        public enum eResultCode : int
        {
            // 기본적인 처리 결과 코드는 1번 부터 시작.
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,

            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,

            /// <summary>
            /// The creation failures take 6 to 8, and the name validation codes follow at 10 to 14.
            /// This differs from PKTNickNameCheckResult, where NICK_NAME_LENGTH_IS_TOO_SHORT is 6,
            /// so each integer must be read with its own packet's enum.
            /// </summary>
            CANNNOT_ADD_NICK_NAME = 6,
            ALREAD_EXIST_NICK_NAME = 7,
            CANNOT_UPDATE_NICK_NAME = 8,

            NOT_DEFINED_DB_RESULT_CODE = 9,

            NICK_NAME_LENGTH_IS_TOO_SHORT = 10,
            NICK_NAME_LENGTH_IS_OVER = 11,
            NICK_NAME_IS_SAME = 12,
            NICK_NAME_IS_PROFANITY = 13,
            NICK_NAME_IS_SPECIAL_WORD = 14,

            UNKNOWN = 15,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 16,
            INVALID_RESEND_RESULT_PACKET_ID = 17,
            INVALID_PACKET_SEQUENCE_NO = 18,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 19,

            SYSTEM_ERROR = 20,



            /// <summary>
            /// SYSTEM_ERROR is the highest real code at 20, so MAX is 21.
            /// </summary>
            MAX = 21      // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTNickNameCreateResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Returns a new reply object from the JSON text; this instance keeps its code.
            return JsonReader.Deserialize<PKTNickNameCreateResult>(data);
        }

        /// <summary>
        /// True only for codes 16, 17, 18 and 19 in this enum: the packet-validation failures and
        /// the expired auth key update time.
        /// </summary>
        public override bool IsRestart()
        {
            // 무조건 초기 로그인 정보 요청으로 가도록 한다.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME
                )
            {
                return true;
            }
            return false;
        }
        public override bool IsForceClose()
        {
            // Only INVALID_AUTH_KEY, value 2, forces a close here.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }
            return true;
        }
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        //---------------------------------------------------------------------------------------------------
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            // Each setter assigns one fixed member through ResultCode. For example,
            // SetResultCodeToUnknown stores 15 and SetSystemError stores 20 in this packet.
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
