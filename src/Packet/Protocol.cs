/*
 * Declares JSON packet classes for starting and stopping cut scenes, exam tower stages and
 * collecting dungeon stages, plus a weekend guild match-up stop request. Each class reports its
 * own ePacketId, turns itself into JSON text with JsonFx's JsonWriter and turns such text back
 * into a new instance with JsonReader. Request classes are plain data holders whose constructors
 * set defaults. Result classes keep an integer result code in their base class, read it through a
 * nested eResultCode enum, and answer the base class's restart, force-close and auth-key questions
 * by comparing against that enum. The enums number their codes differently, so a raw code only has
 * meaning together with the packet type that carried it.
 */
using System;
using VELDANIA;
namespace Packet
{
    /// <summary>
    /// Stop request for an exam tower stage: how the stage ended, its clear time and a market type,
    /// all sent as JSON through the overrides below.
    /// </summary>
    public class PKTExamTowerStop : Packet.Base.JSONWebPacketBase
    {
        public PKTExamTowerStop()
        {
            // Both enum fields start at their Max member rather than the enum's zero value, so a
            // sender that never sets them sends Max.
            StageStopType = Packet.Define.eStageStopType.Max;
            StageClearTime = 0;
            MarketType = Packet.DataType.eMarketType.Max;
        }
        public Packet.Define.eStageStopType StageStopType { get; set; }
        public int StageClearTime { get; set; }
        public Packet.DataType.eMarketType MarketType { get; set; }
        /// <summary>
        /// The id returned here and the type passed to Deserialize in Unmarshal must name the same
        /// class, or text marshalled as one packet would be read back as another.
        /// </summary>
        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTExamTowerStop;
        }

        /// <summary>
        /// Serializes the whole object, so any public property added to this class becomes part of
        /// the JSON without further changes here.
        /// </summary>
        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        /// <summary>
        /// Returns a newly built PKTExamTowerStop and leaves the receiver untouched, so callers
        /// must use the returned object rather than the one they called this on.
        /// </summary>
        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTExamTowerStop>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Stop request for a cut scene that declares no data of its own; apart from anything the base
    /// class adds, its packet id is its whole content.
    /// </summary>
    public class PKTCutSceneStop : Packet.Base.JSONWebPacketBase
    {
        public PKTCutSceneStop()
        {
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCutSceneStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCutSceneStop>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Stop request for a collecting dungeon stage: how it ended, experience and gold gained,
    /// kills, clear time, death and revive counts, and a market type.
    /// </summary>
    public class PKTCollectingDungeonStop : Packet.Base.JSONWebPacketBase
    {
        public PKTCollectingDungeonStop()
        {
            StageStopType = Packet.Define.eStageStopType.Max;
            AcquiredExp = 0;
            AcquiredGold = 0;
            // Built here, so a freshly constructed request never holds a null kill list even if
            // the sender adds no entries.
            KillDataList = new Packet.Data.KillDataList();
            StageClearTime = 0;
            DeadCount = 0;
            ReviveCount = 0;
            MarketType = Packet.DataType.eMarketType.Max;
        }
        public Packet.Define.eStageStopType StageStopType { get; set; }
        public int AcquiredExp { get; set; }
        public int AcquiredGold { get; set; }
        public Packet.Data.KillDataList KillDataList { get; set; }
        public int StageClearTime { get; set; }
        /// <summary>
        /// DeadCount and ReviveCount are shorts, unlike the int fields around them, so each holds
        /// values only from -32768 to 32767.
        /// </summary>
        public short DeadCount { get; set; }
        public short ReviveCount { get; set; }
        public Packet.DataType.eMarketType MarketType { get; set; }
        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCollectingDungeonStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCollectingDungeonStop>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Stop request for a weekend guild match-up that, like the cut scene packets, carries no
    /// fields of its own.
    /// </summary>
    public class PKTGuildMatchUpWeekendStop : Packet.Base.JSONWebPacketBase
    {
        public PKTGuildMatchUpWeekendStop()
        {
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTGuildMatchUpWeekendStop;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTGuildMatchUpWeekendStop>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Start request for an exam tower stage, naming the character, the stage index and the chosen
    /// skill deck.
    /// </summary>
    public class PKTExamTowerStart : Packet.Base.JSONWebPacketBase
    {
        public PKTExamTowerStart()
        {
            CharacterSN = 0L;
            StageIndex = 0;
            // Starts at -1 while the other numeric fields start at 0; a sender that leaves it
            // alone sends -1, not 0.
            SelectedSkillDeckId = -1;
        }
        public long CharacterSN { get; set; }
        public int StageIndex { get; set; }
        public int SelectedSkillDeckId { get; set; }
        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTExamTowerStart;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTExamTowerStart>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Start request for a cut scene with no fields of its own; its reply is PKTCutSceneStartResult
    /// below.
    /// </summary>
    public class PKTCutSceneStart : Packet.Base.JSONWebPacketBase
    {
        public PKTCutSceneStart()
        {
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCutSceneStart;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCutSceneStart>(data);
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Reply to a cut scene start that carries only a result code; the overrides below map that
    /// code onto the base class's yes-or-no questions and setters.
    /// </summary>
    public class PKTCutSceneStartResult : Packet.Base.JSONResultPacketBase
    {
        /// <summary>
        /// Typed view over the base class's integer PacketResultCode; reading and writing go
        /// through the same stored int, so the two can never disagree.
        /// </summary>
        public eResultCode ResultCode
        {
            get
            {
                // Converts the stored int with EnumUtility.ParseEnum, passing MAX as the second
                // argument; MAX is also the value the constructor hands to the base class.
                return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                // Stores the enum's numeric value, so the explicit numbers in eResultCode below
                // are what the integer code holds; renumbering a member changes what an existing
                // code means.
                PacketResultCode = (int)value;
            }
        }
        /// <summary>
        /// Numbers are set explicitly from SUCCEED = 0 up to MAX = 13, and this numbering matches
        /// PKTCutSceneStopResult but not the exam tower or collecting dungeon results.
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
            SYSTEM_ERROR = 12,
            MAX = 13
        }
        /// <summary>
        /// Hands (int)eResultCode.MAX, here 13, to the base constructor; each result class passes
        /// its own enum's MAX, which differs from class to class.
        /// </summary>
        public PKTCutSceneStartResult() : base((int)eResultCode.MAX)
        {
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCutSceneStartResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCutSceneStartResult>(data);
        }

        /// <summary>
        /// True for four codes. Example: a stored code of 11 reads as EXPIRED_AUTH_KEY_UPDATE_TIME,
        /// so this returns true and IsForceClose returns false; in the exam tower results the same
        /// code 11 is SYSTEM_ERROR and neither returns true.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only INVALID_AUTH_KEY (2 here) gives true, so in this class it agrees exactly with
        /// IsInvalidAuthKey; an expired auth key is handled by IsRestart instead.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Separate override from IsForceClose even though both test the same code here; the exam
        /// tower results show the two can differ, since there IsForceClose also covers an expired
        /// key.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only for code 11 in this enum, a case IsRestart also returns true for, so a caller
        /// checking both sees two true answers for one code.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each SetResultCodeTo method below writes one fixed member through the ResultCode setter,
        /// so the stored integer depends on this class's numbering; here this one stores 1.
        /// </summary>
        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Stores 11 here; the exam tower results store 10 for the same member name.
        /// </summary>
        public override void SetResultCodeToExpiredAuthKeyUpdateTime()
        {
            ResultCode = eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME;
        }

        /// <summary>
        /// Stores 2 here, which makes both IsForceClose and IsInvalidAuthKey return true
        /// afterwards.
        /// </summary>
        public override void SetResultCodeToInvalidAuthKey()
        {
            ResultCode = eResultCode.INVALID_AUTH_KEY;
        }

        public override void SetResultCodeToUnknown()
        {
            ResultCode = eResultCode.UNKNOWN;
        }

        /// <summary>
        /// Stores 8 here, one of the codes IsRestart reports.
        /// </summary>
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
        /// Stores SYSTEM_ERROR, 12 in this enum, which none of the four Is methods above treat as
        /// special.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Reply to a cut scene stop; its enum numbering and its restart and force-close rules are the
    /// same as PKTCutSceneStartResult's.
    /// </summary>
    public class PKTCutSceneStopResult : Packet.Base.JSONResultPacketBase
    {
        public eResultCode ResultCode
        {
            get
            {
                return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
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
            SYSTEM_ERROR = 12,
            MAX = 13
        }
        /// <summary>
        /// Passes 13, this enum's MAX, to the base constructor.
        /// </summary>
        public PKTCutSceneStopResult() : base((int)eResultCode.MAX)
        {
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCutSceneStopResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCutSceneStopResult>(data);
        }

        /// <summary>
        /// Same four restart codes as the start result: 8, 9, 10 and 11 in this enum.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only code 2, INVALID_AUTH_KEY, forces a close here.
        /// </summary>
        public override bool IsForceClose()
        {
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
namespace Packet
{
    /// <summary>
    /// Reply to an exam tower start carrying stage power, missions and money besides the result
    /// code. Its enum inserts CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS at 2, so most shared member names
    /// sit one number off from the cut scene enums, and it adds CANNOT_PROCEED_STAGE and
    /// NOT_ENOUGH_MONEY.
    /// </summary>
    public class PKTExamTowerStartResult : Packet.Base.JSONResultPacketBase
    {
        public eResultCode ResultCode
        {
            get
            {
                // Same conversion as in the other result classes, but through this class's enum,
                // so a stored 2 reads as CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS rather than
                // INVALID_AUTH_KEY.
                return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS = 2,
            /// <summary>
            /// INVALID_AUTH_KEY is 3 here against 2 in the cut scene results; code that compares
            /// raw integers across packet types would confuse the two.
            /// </summary>
            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
            NOT_DEFINED_DB_RESULT_CODE = 5,
            UNKNOWN = 6,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
            INVALID_RESEND_RESULT_PACKET_ID = 8,
            INVALID_PACKET_SEQUENCE_NO = 9,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
            SYSTEM_ERROR = 11,
            CANNOT_PROCEED_STAGE = 12,
            NOT_ENOUGH_MONEY = 13,
            MAX = 14
        }
        public Packet.Data.StagePowerData StagePowerData { get; set; }
        public Packet.Data.MissionDataList MissionDataList { get; set; }
        public Packet.Data.MoneyData MoneyData { get; set; }
        /// <summary>
        /// Passes 14 to the base constructor and builds every data member, so a fresh result
        /// serializes with empty objects rather than nulls.
        /// </summary>
        public PKTExamTowerStartResult() : base((int)eResultCode.MAX)
        {
            StagePowerData = new Packet.Data.StagePowerData();
            MissionDataList = new Packet.Data.MissionDataList();
            MoneyData = new Packet.Data.MoneyData();
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTExamTowerStartResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTExamTowerStartResult>(data);
        }

        /// <summary>
        /// Only three codes restart here: 7, 8 and 9. EXPIRED_AUTH_KEY_UPDATE_TIME is left out,
        /// unlike in the cut scene and collecting dungeon results.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes on INVALID_AUTH_KEY (3) and also on EXPIRED_AUTH_KEY_UPDATE_TIME (10), so an
        /// expired key ends in a close here where the cut scene results restart.
        /// </summary>
        public override bool IsForceClose()
        {
            if (ResultCode == eResultCode.INVALID_AUTH_KEY || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Narrower than IsForceClose in this class: code 10 makes IsForceClose true but this
        /// false.
        /// </summary>
        public override bool IsInvalidAuthKey()
        {
            if (ResultCode != eResultCode.INVALID_AUTH_KEY)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only for code 10; for that code IsForceClose is also true and IsRestart is false.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Stores 10 here, which a caller then sees through IsForceClose rather than IsRestart.
        /// </summary>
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
        /// Stores 11, this enum's SYSTEM_ERROR.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

}
namespace Packet
{
    /// <summary>
    /// Reply to an exam tower stop with a clear-time grade, rewards, properties, missions, storage
    /// slots and a popup identifier. Its enum matches PKTExamTowerStartResult's numbering and adds
    /// PLAY_TIME_IS_TOO_SHORT = 14, which moves MAX to 15.
    /// </summary>
    public class PKTExamTowerStopResult : Packet.Base.JSONResultPacketBase
    {
        public eResultCode ResultCode
        {
            get
            {
                return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            CANNOT_UPDATE_ACCOUNT_DATA_TO_REDIS = 2,
            INVALID_AUTH_KEY = 3,
            DATABASE_ERROR = 4,
            NOT_DEFINED_DB_RESULT_CODE = 5,
            UNKNOWN = 6,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 7,
            INVALID_RESEND_RESULT_PACKET_ID = 8,
            INVALID_PACKET_SEQUENCE_NO = 9,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 10,
            SYSTEM_ERROR = 11,
            CANNOT_PROCEED_STAGE = 12,
            NOT_ENOUGH_MONEY = 13,
            PLAY_TIME_IS_TOO_SHORT = 14,
            MAX = 15
        }
        /// <summary>
        /// Plain int with no range check here; the constructor starts it at 3 rather than 0.
        /// </summary>
        public int StageClearTimeGrade { get; set; }
        public Packet.Data.RewardData RewardData { get; set; }
        public Packet.Data.PropertyData PropertyData { get; set; }
        public Packet.Data.MissionDataList MissionDataList { get; set; }
        public Packet.Data.ItemStorageSlotDataList ItemStorageSlotDataList { get; set; }
        public Packet.Data.SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }
        /// <summary>
        /// Starts as Guid.Empty, so a result that is never given a popup id sends the all-zero
        /// Guid.
        /// </summary>
        public System.Guid ActiveConditionPopup { get; set; }
        /// <summary>
        /// Passes 15 to the base constructor, one more than the start result because of the extra
        /// code.
        /// </summary>
        public PKTExamTowerStopResult() : base((int)eResultCode.MAX)
        {
            StageClearTimeGrade = 3;
            RewardData = new Packet.Data.RewardData();
            PropertyData = new Packet.Data.PropertyData();
            MissionDataList = new Packet.Data.MissionDataList();
            ItemStorageSlotDataList = new Packet.Data.ItemStorageSlotDataList();
            SkillStorageSlotDataList = new Packet.Data.SkillStorageSlotDataList();
            ActiveConditionPopup = System.Guid.Empty;
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTExamTowerStopResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTExamTowerStopResult>(data);
        }

        public override bool IsRestart()
        {
            // Same three restart codes as the exam tower start result; PLAY_TIME_IS_TOO_SHORT (14)
            // is neither a restart nor a close.
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA)
            {
                return true;
            }
            return false;
        }

        public override bool IsForceClose()
        {
            // Closes on codes 3 and 10, as in the start result.
            if (ResultCode == eResultCode.INVALID_AUTH_KEY || ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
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
namespace Packet
{
    /// <summary>
    /// Reply to a collecting dungeon stop and the largest packet here: stage power, level, clear
    /// grade, play count, total experience and gold, rewards, properties, missions, grade, talent
    /// points, storage slots, opened decks and a popup id.
    /// </summary>
    public class PKTCollectingDungeonStopResult : Packet.Base.JSONResultPacketBase
    {
        public eResultCode ResultCode
        {
            get
            {
                return VELDANIA.EnumUtility.ParseEnum<eResultCode>(PacketResultCode, eResultCode.MAX);
            }
            set
            {
                PacketResultCode = (int)value;
            }
        }
        /// <summary>
        /// Adds many validation and update failures between the shared codes, which pushes UNKNOWN
        /// to 19, the packet validation and auth codes to 20 to 23, SYSTEM_ERROR to 24 and MAX to
        /// 25.
        /// </summary>
        public enum eResultCode
        {
            SUCCEED = 0,
            CANNOT_FIND_DB_DISTRIBUTION_DATA = 1,
            /// <summary>
            /// INVALID_AUTH_KEY keeps the cut scene value 2 here, while
            /// EXPIRED_AUTH_KEY_UPDATE_TIME moves to 23; only the value in this enum counts when
            /// reading this packet's code.
            /// </summary>
            INVALID_AUTH_KEY = 2,
            DATABASE_ERROR = 3,
            CANNOT_LOAD_GAME_DATA = 4,
            ACCOUNT_DATA_SAVE_FAILURE = 5,
            INVALID_CHARACTER_SN = 6,
            INVALID_STAGE_INDEX = 7,
            INVALID_STAGE_TYPE = 8,
            INVALID_SELECTED_DECK_ID = 9,
            NOT_DEFINED_DB_RESULT_CODE = 10,
            CANNOT_PROCEED_STAGE_STOP = 11,
            CANNOT_UPDATE_CHARACTER_EXP = 12,
            CANNOT_EXTEND_DECK_SLOT = 13,
            CANNOT_UPDATE_STAGE = 14,
            CANNOT_UPDATE_SKILL_EXP = 15,
            CANNOT_FIND_STAGE_CONSTRAINT_DATA = 16,
            CANNOT_ACQUIRE_REWARD = 17,
            PLAY_TIME_IS_TOO_SHORT = 18,
            UNKNOWN = 19,
            CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA = 20,
            INVALID_RESEND_RESULT_PACKET_ID = 21,
            INVALID_PACKET_SEQUENCE_NO = 22,
            EXPIRED_AUTH_KEY_UPDATE_TIME = 23,
            SYSTEM_ERROR = 24,
            MAX = 25
        }
        public Packet.Data.StagePowerDataList StagePowerDataList { get; set; }
        public Packet.Data.CharacterLevelData CharacterLevelData { get; set; }
        public int StageClearTimeGrade { get; set; }
        public int StagePlayCount { get; set; }
        public int AcquiredTotalExp { get; set; }
        public int AcquiredTotalGold { get; set; }
        public Packet.Data.RewardData RewardData { get; set; }
        public Packet.Data.PropertyData PropertyData { get; set; }
        public Packet.Data.MissionDataList MissionDataList { get; set; }
        public Packet.DataType.eCharacterGrade CharacterGrade { get; set; }
        public int CharacterTalentPoint { get; set; }
        public int TalentPointGuildMatchUp { get; set; }
        public Packet.Data.ItemStorageSlotDataList ItemStorageSlotDataList { get; set; }
        public Packet.Data.SkillStorageSlotDataList SkillStorageSlotDataList { get; set; }
        public Packet.Data.OpenSkillDeckDataList OpenSkillDeckDataList { get; set; }
        public Packet.Data.OpenItemDeckDataList OpenItemDeckDataList { get; set; }
        public System.Guid ActiveConditionPopup { get; set; }
        /// <summary>
        /// Passes 25 to the base constructor and fills every object member, so a fresh result never
        /// holds nulls even where the sender fills nothing in.
        /// </summary>
        public PKTCollectingDungeonStopResult() : base((int)eResultCode.MAX)
        {
            StagePowerDataList = new Packet.Data.StagePowerDataList();
            CharacterLevelData = new Packet.Data.CharacterLevelData();
            // Starts at 3, the same starting grade as the exam tower stop result.
            StageClearTimeGrade = 3;
            StagePlayCount = 0;
            AcquiredTotalExp = 0;
            AcquiredTotalGold = 0;
            RewardData = new Packet.Data.RewardData();
            PropertyData = new Packet.Data.PropertyData();
            MissionDataList = new Packet.Data.MissionDataList();
            // Starts at Max, like the enum defaults in the request classes, so an unset grade is
            // sent as Max.
            CharacterGrade = Packet.DataType.eCharacterGrade.Max;
            CharacterTalentPoint = 0;
            TalentPointGuildMatchUp = 0;
            ItemStorageSlotDataList = new Packet.Data.ItemStorageSlotDataList();
            SkillStorageSlotDataList = new Packet.Data.SkillStorageSlotDataList();
            OpenSkillDeckDataList = new Packet.Data.OpenSkillDeckDataList();
            OpenItemDeckDataList = new Packet.Data.OpenItemDeckDataList();
            // Starts as the all-zero Guid, the same default as the exam tower stop result.
            ActiveConditionPopup = System.Guid.Empty;
        }

        public override Packet.ePacketId GetPacketId()
        {
            return Packet.ePacketId.PKTCollectingDungeonStopResult;
        }

        public override string Marshal()
        {
            return JsonFx.Json.JsonWriter.Serialize(this);
        }

        public override Packet.Base.IPacket Unmarshal(string data)
        {
            return JsonFx.Json.JsonReader.Deserialize<PKTCollectingDungeonStopResult>(data);
        }

        /// <summary>
        /// Restarts on four codes, 20 to 23, including EXPIRED_AUTH_KEY_UPDATE_TIME, as the cut
        /// scene results do.
        /// </summary>
        public override bool IsRestart()
        {
            if (ResultCode == eResultCode.INVALID_PACKET_SEQUENCE_NO ||
                ResultCode == eResultCode.INVALID_RESEND_RESULT_PACKET_ID ||
                ResultCode == eResultCode.CANNOT_UPDATE_PACKET_VALIDATION_REDIS_DATA ||
                ResultCode == eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only code 2 forces a close, so an expired key (23) restarts instead of closing.
        /// </summary>
        public override bool IsForceClose()
        {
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

        /// <summary>
        /// True only for 23; IsRestart is also true for it and IsForceClose is not.
        /// </summary>
        public override bool IsExpiredAuthKeyUpdateTime()
        {
            if (ResultCode != eResultCode.EXPIRED_AUTH_KEY_UPDATE_TIME)
            {
                return false;
            }
            return true;
        }

        public override void SetResultCodeToCannotFindGameDBDistributionData()
        {
            ResultCode = eResultCode.CANNOT_FIND_DB_DISTRIBUTION_DATA;
        }

        /// <summary>
        /// Stores 23, the highest-numbered code IsRestart checks for in this class.
        /// </summary>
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
        /// Stores 24, this enum's SYSTEM_ERROR, the last member before MAX.
        /// </summary>
        public override void SetSystemError()
        {
            ResultCode = eResultCode.SYSTEM_ERROR;
        }
    }

}
