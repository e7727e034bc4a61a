/*
 * Holds account-wide profile values: money, points, storage counts, nickname, daily-reward
 * attendance, login and update times, friend-deletion limits, appearance choices, guild info and
 * arena counters. The constructor creates the four reference members and sets the nickname to
 * empty, then calls Initialize. Initialize zeroes the numeric fields, resets the dates and resets
 * the nested MoneyData, StagePowerDataList and AccountGuildInfoData in place. NickName is assigned
 * only in the constructor, so a later Initialize call keeps the current nickname.
 */
namespace Packet.Data
{
    using Packet.DataType;
    using System;
    
    public class AccountInfoData
    {
        public AccountInfoData()
        {
            MoneyData = new MoneyData();
            StagePowerDataList = new StagePowerDataList();
            NickName = string.Empty;
            LoginDateTime = new DateTime();
            LastUpdateDateTime = new DateTime();
            FriendDeleteDateTime = new DateTime();
            AccountGuildInfoData = new AccountGuildInfoData();
            ArenaAbusingUpdateDateTime = new DateTime();
            // Runs after the nested objects exist, because Initialize calls their own Initialize
            // methods.
            Initialize();
        }

        public MoneyData        MoneyData { get; set; }
        public int              FriendshipPoint { get; set; }
        public int              ArenaPoint { get; set; }                        //아레나 포인트
        public StagePowerDataList StagePowerDataList { get; set; }              //스테이지 파워 데이터
        public short            SkillStorageCount { get; set; }
        public short            ItemStorageCount { get; set; }
        public string           NickName { get; set; }
        public eDailyRewardType DailyRewardType { get; set; }                   //오늘의 보급 보상 Type
        public byte             AttendanceDayCount { get; set; }                //출석일 수(오늘의 보급)
        public DateTime         AttendanceUpdateDateTime { get; set; }          //출석일 갱신 일시(오늘의 보급)

        public DateTime         LoginDateTime { get; set; }                     //로그인 일시
        public DateTime         LastUpdateDateTime { get; set; }                //마지막 업데이트 일시
        
        public sbyte            FriendDailyDeleteCount { get; set; }            //일일(새벽4시 갱신) 친구 삭제 카운트
        public DateTime         FriendDeleteDateTime { get; set; }              //친구 삭제 일시(스태미너 회복량만큼 제한을 풀어줄 때 사용)

        /// <summary>
        /// Unlike the int fields of the same names in AccountAppearanceInfoSnapshot, this serial is
        /// a long and the deck ids are bytes. Copying from the snapshot into these needs a cast,
        /// and an id above 255 does not fit a byte.
        /// </summary>
        public long             AppearanceCharacterSN { get; set; }             //마이룸 캐릭터 보이기 여부(SN으로 할래요)
        public byte             AppearanceItemDeckId { get; set; }              //외형표시용 아이템덱
        public byte             AppearanceSkillDeckId { get; set; }             //외형표시용 스킬덱

        public AccountGuildInfoData   AccountGuildInfoData { get; set; }
        public int              ArenaAbusingCount { get; set; }
        public DateTime         ArenaAbusingUpdateDateTime { get; set; }

        //############################################################################################################
        //Method :
        //############################################################################################################
        public void Initialize()
        {
            FriendshipPoint = 0;
            ArenaPoint = 0;
            SkillStorageCount = 0;
            ItemStorageCount = 0;

            FriendDailyDeleteCount = 0;

            AppearanceCharacterSN = 0;
            AppearanceItemDeckId = 0;
            AppearanceSkillDeckId = 0;

            // Set to the enum's Max member rather than to its zero value.
            DailyRewardType = eDailyRewardType.Max;
            AttendanceDayCount = 0;
            // new DateTime() is DateTime.MinValue, the same reset value AccountGuildInfoData uses.
            AttendanceUpdateDateTime = new DateTime();

            LoginDateTime = new DateTime();
            LastUpdateDateTime = new DateTime();

            FriendDeleteDateTime = new DateTime();

            // These nested objects are reset in place and must not be null, or Initialize throws
            // here.
            StagePowerDataList.Initialize();
            MoneyData.Initialize();
            
            AccountGuildInfoData.Initialize();

            ArenaAbusingCount = 0;
            // Each DateTime reset here gives a fresh instance and a reset one the same value,
            // because the constructor's own new DateTime() assignments are also MinValue.
            ArenaAbusingUpdateDateTime = new DateTime();
        }
    }
}
