/*
 * Per-account summary holding the id, gold and cash, a stage power list, skill and item storage
 * counts, and the last login time.
 */
using System;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class AccountInfoXMLData
    {
        public string AccountId { get; set; }
        public int Gold { get; set; }
        public int Cash { get; set; }
        public StagePowerXMLDataList StagePowerXMLDataList { get; set; }
        public Int16 SkillStorageCount { get; set; }
        public Int16 ItemStorageCount { get; set; }
        public DateTime LoginDateTime { get; set; }

        public AccountInfoXMLData()
        {
            // The list must exist before Initialize runs, because Initialize calls into it and
            // would throw on null.
            StagePowerXMLDataList = new StagePowerXMLDataList();
            LoginDateTime = new DateTime();

            Initialize();
        }

        /// <summary>
        /// Resets the id, both storage counts and the login time, and reinitializes the existing
        /// stage power list in place rather than replacing it.
        /// </summary>
        public void Initialize()
        {
            AccountId = String.Empty;
            SkillStorageCount = 0;
            ItemStorageCount = 0;

            StagePowerXMLDataList.Initialize();

            LoginDateTime = DateTime.MinValue;
        }
    }
}
