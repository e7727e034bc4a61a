/*
 * Holds one mail definition behind private setters, filled either by Initialize, which the
 * parameterless constructor runs and which sets zeros, empty strings and eMailType.Max, or by
 * copying each field of a MailInfoStruct.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class MailInfo
    {
        public MailInfo()
        {
            Initialize();
        }

        /// <summary>
        /// This path skips Initialize, so any property added to the class must also be copied here
        /// or it keeps its type default.
        /// </summary>
        public MailInfo( ref MailInfoStruct rhs)
        {
            Mail_Index = rhs.Mail_Index;

            Mail_Type = rhs.Mail_Type;

            Reward_Index = rhs.Reward_Index;

            Expire_Time = rhs.Expire_Time;

            Reward_Icon = rhs.Reward_Icon;

            Des = rhs.Des;
        }

        #region BaseData

        public int Mail_Index { get; private set; }         // 메일 인덱스

        public eMailType Mail_Type { get; private set; }    // 메일 타입

        public int Reward_Index { get; private set; }       // 보상 인덱스

        public int Expire_Time { get; private set; }        // 유효 시간

        public string Reward_Icon { get; private set; }     // 보상 아이콘

        public string Des { get; private set; }             // 설명

        #endregion

        public void Initialize()
        {
            Mail_Index = 0;

            Mail_Type = eMailType.Max;

            Reward_Index = 0;

            Expire_Time = 0;

            Reward_Icon = string.Empty;

            Des = string.Empty;
        }
    }
}
