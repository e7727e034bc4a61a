/*
 * Carries the server's reply to a nickname check, made of only a result code. ResultCode converts
 * between this packet's enum and the integer PacketResultCode kept in JSONResultPacketBase. The
 * Is... queries and SetResultCodeTo... setters read or write that same integer for shared packet
 * handling. JsonFx turns the packet into JSON text and back.
 */
using UnityEngine;
using JsonFx.Json;
using VELDANIA;

using Packet.Base;
using Packet.Data;

namespace Packet
{
    public class PKTNickNameCheckResult : JSONResultPacketBase
    {
        //-------------------------------------------------------------------------------------------------------
        public PKTNickNameCheckResult() :
            base((int)eResultCode.MAX)
        {
        }

        //-------------------------------------------------------------------------------------------------------
        public eResultCode ResultCode
        {
            // The getter goes through EnumUtility.ParseEnum with MAX as the second argument. The
            // setter stores the enum's integer, so SUCCEED is stored as 0.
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
            /// The nickname failures take 6 to 11 here. PKTNickNameCreateResult uses the same names
            /// at 10 to 14, so a value such as 9 reads as NICK_NAME_IS_PROFANITY here but as
            /// NOT_DEFINED_DB_RESULT_CODE there.
            /// </summary>
            NICK_NAME_LENGTH_IS_TOO_SHORT = 6,
            NICK_NAME_LENGTH_IS_OVER = 7,
            NICK_NAME_IS_SAME = 8,
            NICK_NAME_IS_PROFANITY = 9,
            NICK_NAME_IS_SPECIAL_WORD = 10,

            ALREADY_EXIST_NICK_NAME = 11,

            NOT_DEFINED_DB_RESULT_CODE = 12,

            UNKNOWN = 13,

            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 14,
            INVALID_RESEND_RESULT_PACKET_ID = 15,
            INVALID_PACKET_SEQUENCE_NO = 16,

            EXPIRED_AUTH_KEY_UPDATE_TIME = 17,

            SYSTEM_ERROR = 18,

            /// <summary>
            /// With SYSTEM_ERROR at 18, MAX is 19, the count of real codes from 0 to 18.
            /// </summary>
            MAX = 19       // 패킷 처리 결과 코드 범위 체크를 위하여, 항상 제일 아래에 위치 ( 맨 아래에 ',' 쉼표 붙이지 말것 )
        }

        //-------------------------------------------------------------------------------------------------------
        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTNickNameCheckResult;
        }
        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }
        public override IPacket Unmarshal(string data)
        {
            // Builds a new reply from the JSON text and returns it; this instance is unchanged.
            return JsonReader.Deserialize<PKTNickNameCheckResult>(data);
        }

        /// <summary>
        /// True only for codes 14, 15, 16 and 17 in this enum: the packet-validation failures and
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
            // Only INVALID_AUTH_KEY, value 2, forces a close. The expired-key case goes through
            // IsRestart.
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
            // Each setter writes one fixed member through ResultCode. For example,
            // SetResultCodeToUnknown stores 13 and SetSystemError stores 18 in this packet.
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
