/*
 * Records one owned costume: its index, the character target it belongs to and when it expires.
 * Initialize repeats the constructor's MinValue assignment, and CostumeDataList is a list emptied
 * on construction and by Initialize.
 */
using System;
using System.Collections.Generic;
using Packet.DataType;

namespace Packet.Data
{
    public class CostumeData
    {
        public CostumeData ()
        {
            ExpirationDateTime = DateTime.MinValue;
            Initialize();
        }

        public int CostumeIndex { get; set; }
        public eCharacterTarget CharacterTarget { get; set; }
        public DateTime ExpirationDateTime { get; set; }

        public void Initialize()
        {
            CostumeIndex = 0;
            CharacterTarget = eCharacterTarget.Max;
            ExpirationDateTime = DateTime.MinValue;
        }
    }

    public class CostumeDataList : List<CostumeData>
    {
        public CostumeDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            Clear();
        }
    }
}
