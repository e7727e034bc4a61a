/*
 * Holds an attendance count, two mail indexes and a description; the constructor runs Initialize,
 * which zeroes the numbers and empties the description so none of them start null.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class GuildAttendanceRewardInfoParam
    {
        public GuildAttendanceRewardInfoParam()
        {
            Initialize();
        }

        public int AttendacneCount { get; set; }

        public int Reward01MailIndex { get; set; }

        public int Reward02MailIndex { get; set; }

        public string Des{ get; set; }

        
        public void Initialize()
        {
            AttendacneCount = 0;

            Reward01MailIndex = 0;

            Reward02MailIndex = 0;

            Des = string.Empty;
        }
        
    }
}
