/*
 * Holds the two reward mail indexes and description tied to one guild attendance count, copied
 * from a GuildAttendanceRewardInfoParam into read-only properties. No value is checked.
 */
namespace GameLib.Data
{
    public class GuildAttendanceRewardInfo
    {
        public GuildAttendanceRewardInfo(GuildAttendanceRewardInfoParam guildAttendanceRewardInfoParam)
        {
            Attendance_Count = guildAttendanceRewardInfoParam.AttendacneCount;
            Reward01_Mail_Index = guildAttendanceRewardInfoParam.Reward01MailIndex;
            Reward02_Mail_Index = guildAttendanceRewardInfoParam.Reward02MailIndex;
            Des = guildAttendanceRewardInfoParam.Des;
        }

        public int Attendance_Count { get; private set; }
        public int Reward01_Mail_Index { get; private set; }
        public int Reward02_Mail_Index { get; private set; }
        public string Des { get; private set; }
    }
}
