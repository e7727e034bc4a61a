/*
 * A mail row: index, mail type, reward index, int expire time, and icon and description strings.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public struct MailInfoStruct
    {
        public int Mail_Index;
        public eMailType Mail_Type;
        public int Reward_Index;
        public int Expire_Time;
        public string Reward_Icon;
        public string Des;
    }
}
