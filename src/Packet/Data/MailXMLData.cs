/*
 * One mail entry: index, reward type, value and count, expiry time, nickname, costume index,
 * character grade and sender account serial. The constructor calls Initialize to set the defaults.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class MailXMLData
    {
        public int MailIndex {get; set;}
        public sbyte RewardType {get; set;}
        public int Value {get; set;}
        public Int16 Count { get; set; }
        public DateTime ExpireDateTime {get; set;}
        public string NickName { get; set; }
        public int CostumeIndex { get; set; }
        public sbyte CharacterGrade { get; set; }
        public Int64 SenderAccountSN { get; set; }


        public MailXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            MailIndex = 0;
            // Reward type and character grade reset to -1, and the other numbers reset to zero.
            RewardType = -1;
            Value = 0;
            Count = 0;
            ExpireDateTime = DateTime.MinValue;
            NickName = String.Empty;
            CostumeIndex = 0;
            CharacterGrade = -1;
            SenderAccountSN = 0;
        }
    }
}
