/*
 * One item's stats: index, reinforcement level and experience, count, attack, defence and health,
 * plus a list of sub-options. The constructor creates the sub-option list before calling
 * Initialize, which relies on it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemXMLData
    {
        public Int32 ItemIndex { get; set; }
        public Int32 ReinforcementLevel { get; set; }
        public Int32 ReinforcementExp { get; set; }
        public Int32 Count { get; set; }
        public Int32 WeaponAttackPoint { get; set; }
        public Int32 DefencePoint { get; set; }
        public Int32 HealthPoint { get; set; }
        public List<ItemSubOptionXMLData> ItemSubOptionXMLList { get; set; }


        public ItemXMLData()
        {
            ItemSubOptionXMLList = new List<ItemSubOptionXMLData>();

            Initialize();
        }

        public void Initialize()
        {
            ItemIndex = 0;
            ReinforcementLevel = 0;
            ReinforcementExp = 0;
            // Count resets to 1, while the other numbers reset to zero.
            Count = 1;
            WeaponAttackPoint = 0;
            DefencePoint = 0;
            HealthPoint = 0;

            // Empties the existing sub-option list in place instead of allocating a new one, so
            // any other reference to that list sees it emptied too.
            ItemSubOptionXMLList.Clear();
        }
    }
}
