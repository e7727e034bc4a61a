/*
 * One mission's progress: type, index, quest step, value, expiry time, reward-received flag and
 * update time.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class MissionXMLData
    {
        public SByte MissionType {get; set;}
        public int MissionIndex {get; set;}
        public SByte QuestStepId { get; set; } 
        public int Value {get; set;}
        public DateTime ExpirationDateTime { get; set; }
        /// <summary>
        /// The reward-received flag is a signed byte rather than a bool, and Initialize resets it
        /// to 0.
        /// </summary>
        public SByte IsReceivedReward { get; set; }
        public DateTime UpdateDateTime { get; set; }


        public MissionXMLData()
        {
            // new DateTime() already equals DateTime.MinValue, the same value Initialize assigns
            // next.
            ExpirationDateTime = new DateTime();
            UpdateDateTime = new DateTime();

            Initialize();
        }

        public void Initialize()
        {
            MissionType = 0;
            MissionIndex = 0;
            QuestStepId = 0;
            Value = 0;
            IsReceivedReward = 0;
            ExpirationDateTime = DateTime.MinValue;
            UpdateDateTime = DateTime.MinValue;
        }
    }
}
