/*
 * Pairs a mission completion request, naming a mission type, a mission index and a quest step id,
 * with a result carrying the outcome code plus mail and mission data lists. Each type writes
 * itself with JsonWriter and reads back by deserializing a fresh instance of its own type. The
 * result's code lives as an int in the inherited PacketResultCode. The ResultCode property
 * converts it to and from this packet's enum, and every overridden predicate and setter goes
 * through that property.
 */
using VELDANIA;
using JsonFx.Json;
using Packet.Base;
using Packet.DataType;
using Packet.Data;

namespace Packet
{
    public class PKTMissionComplete : JSONWebPacketBase
    {
        public eMissionType MissionType { get; set; }
        public int MissionIndex { get; set; }
        public int QuestStepId { get; set; }

        /// <summary>
        /// MissionType starts at the enum's MAX member and both ints at 0 until the sender fills
        /// them in.
        /// </summary>
        public PKTMissionComplete()
        {
            MissionType = eMissionType.MAX;
            MissionIndex = 0;
            QuestStepId = 0;
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMissionComplete;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMissionComplete>(data);
        }
    }

    public class PKTMissionCompleteResult : JSONResultPacketBase
    {
        /// <summary>
        /// Implicit values run from 0 to MAX = 24: for example, CANNOT_FIND_REQUEST_MISSION is 12,
        /// QUEST_STEP_ID_MISMATCH is 14 and RECEIVED_REWARD is 15. Only the int is stored, so
        /// inserting a member shifts every later number.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA,	
            INVALID_AUTH_KEY,
            DATABASE_ERROR,
            CANNOT_LOAD_GAME_DATA,
            ACCOUNT_DATA_SAVE_FAILURE,				
            NOT_DEFINED_DB_RESULT_CODE,
            UNKNOWN,	                        	        		
            MAIL_DATA_SAVE_FAILURE,
            CANNOT_LOAD_MAIL,	                        	
            OVERFLOW_MAIL, // 메일 정원 초과							
            FAILED_ADD_MAIL, // 메일 추가 실패												
            CANNOT_FIND_REQUEST_MISSION, 			
            CANNOT_FIND_QUEST_INFO, // 퀘스트 정보를 찾을 수 없음					            			
            QUEST_STEP_ID_MISMATCH,  // 퀘스트 스탭 아이디 불일치		
            RECEIVED_REWARD, // 보상 받은 상태														
            CANNOT_UPDATE_MISSION,									
            CANNOT_COMPLETE,														    
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA,		
            INVALID_RESEND_RESULT_PACKET_ID,
            INVALID_PACKET_SEQUENCE_NO,
            MISSION_REDIS_CONNECTION_FAILED,
            EXPIRED_AUTH_KEY_UPDATE_TIME,
            SYSTEM_ERROR,

            MAX,
        }

        public eResultCode ResultCode
        {
            // EnumUtility.ParseEnum receives the stored int and MAX; the setter writes, for
            // example, 22 for EXPIRED_AUTH_KEY_UPDATE_TIME.
            get { return EnumUtility.ParseEnum(this.PacketResultCode, eResultCode.MAX); }
            set { this.PacketResultCode = (int)value; }
        }

        public MailDataList MailDataList { get; set; }

        public MissionDataList MissionDataList { get; set; }

        /// <summary>
        /// Passes 24 to the base constructor and starts both lists empty, so a result from this
        /// constructor never serializes with null lists.
        /// </summary>
        public PKTMissionCompleteResult()
            : base((int)eResultCode.MAX)
        {
            MailDataList = new MailDataList();
            MissionDataList = new MissionDataList();
        }

        public override ePacketId GetPacketId()
        {
            return ePacketId.PKTMissionCompleteResult;
        }

        public override string Marshal()
        {
            return JsonWriter.Serialize(this);
        }

        public override IPacket Unmarshal(string data)
        {
            return JsonReader.Deserialize<PKTMissionCompleteResult>(data);
        }

        /// <summary>
        /// Restart covers exactly four codes: 18, 19, 20 and 22. MISSION_REDIS_CONNECTION_FAILED
        /// (21) sits between them numerically but is not one of them.
        /// </summary>
        public override bool IsRestart()
        {
            if (this.ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                this.ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                this.ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                this.ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY (2) forces a close; every mission-specific failure returns false
        /// here.
        /// </summary>
        public override bool IsForceClose()
        {
            if (this.ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }

            return false;
        }

        public override bool IsInvalidAuthKey()
        {
            if (this.ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }

            return true;
        }

        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (this.ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each SetResultCodeTo... override writes one fixed member through ResultCode, so the
        /// stored int is this enum's number, 1 for this call.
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
        /// SYSTEM_ERROR is 23, the last value before MAX.
        /// </summary>
        public override void SetSystemError()
        {
            this.ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }
}
