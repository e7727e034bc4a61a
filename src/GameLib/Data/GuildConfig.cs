using Packet.DataType;
using Packet.Define;

namespace GameLib.Data
{
    /// <summary>
    /// Sits in the Data namespace rather than SystemConfig, unlike the other static configs.
    /// </summary>
    public static class GuildConfig
    {
        /// <summary>
        /// 공헌도 누적 여부(False 덮어쓰기, True 누적)
        /// </summary>
        public static bool Accumulate_Contributiveness { get; private set; }

        /// <summary>
        /// 개인별 탈퇴 가능 길드 가입 수
        /// </summary>
        public static int Limit_GuildJoin_Count { get; private set; }

        /// <summary>
        /// 길마 자동 위임 접속 주기
        /// </summary>
        public static int Auto_Delegation_GuildMaster_Day { get; private set; }

        /// <summary>
        /// 강제 길마 위임 여부
        /// </summary>
        public static bool Force_Delegation_GuildMaster { get; private set; }

        /// <summary>
        /// 강제 길마 위임 길드 레벨
        /// </summary>
        public static int Delegation_GuildMaster_Level { get; private set; }

        /// <summary>
        /// 강제 길마 위임 길드 멤버 일수
        /// </summary>
        public static int Delegation_GuildMaster_Member_Day { get; private set; }

        /// <summary>
        ///  (클라로딩, 서버로딩시 초기화)
        /// </summary>
        public static void Initialize(GuildConfigStruct parameter)
        {
            GuildConfig.Accumulate_Contributiveness = parameter.AccumulateContributiveness;
            GuildConfig.Limit_GuildJoin_Count = parameter.Limit_GuildJoin_Count;
            GuildConfig.Auto_Delegation_GuildMaster_Day = parameter.Auto_Delegation_GuildMaster_Day;
            GuildConfig.Force_Delegation_GuildMaster = parameter.Force_Delegation_GuildMaster;
            GuildConfig.Delegation_GuildMaster_Level = parameter.Delegation_GuildMaster_Level;
            GuildConfig.Delegation_GuildMaster_Member_Day = parameter.Delegation_GuildMaster_Member_Day;
        }
    }
}
