/*
 * One item storage slot with a slot id, item index, reinforcement level and experience, count,
 * attack, defence and health points, and a sub-option list. The constructor creates the sub-option
 * list and then calls Initialize.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Packet.DataType;

namespace Packet.Data
{
    public class ItemStorageXMLData
    {
        public Int32 SlotId { get; set; }
        public Int32 ItemIndex { get; set; }
        /// <summary>
        /// Reinforcement level and experience are byte and UInt16 here, narrower than the Int32
        /// fields in ItemXMLData.
        /// </summary>
        public byte ReinforcementLevel { get; set; }
        public UInt16 ReinforcementExp { get; set; }
        public Int16 Count { get; set; }
        public Int32 WeaponAttackPoint { get; set; }
        public Int32 DefencePoint { get; set; }
        public Int32 HealthPoint { get; set; }
        public List<ItemSubOptionXMLData> ItemSubOptionList { get; set; }


        public ItemStorageXMLData()
        {
            ItemSubOptionList = new List<ItemSubOptionXMLData>();

            Initialize();
        }

        public void Initialize()
        {
            // The slot id resets to -1 and Count resets to 1.
            SlotId = -1;
            ItemIndex = 0;
            ReinforcementLevel = 0;
            ReinforcementExp = 0;
            Count = 1;
            WeaponAttackPoint = 0;
            DefencePoint = 0;
        }
    }
}
