/*
 * One owned item: SequenceNumber, ItemIndex, reinforcement level and experience, stack count,
 * attack, defence and health values, sub-options and lock flag. Both constructors create the
 * sub-option list before initializing, since both Initialize overloads call Clear on it. The copy
 * constructor and Initialize(rhs) build a new list filled with new sub-option objects.
 */
using System;
using System.Collections.Generic;

namespace Packet.Data
{
    public class ItemData
    {
        public ItemData() { ItemSubOptionList = new List<ItemSubOptionData>() ; Initialize(); }

        public ItemData( ItemData rhs ) { ItemSubOptionList = new List<ItemSubOptionData>(); Initialize( rhs ); }

        public Int64 SequenceNumber { get; set; }
        public Int32 ItemIndex { get; set; }
        public Int32 ReinforcementLevel { get; set; }
        public Int32 ReinforcementExp { get; set; }
        public Int32 Count { get; set; }
        public Int32 WeaponAttackPoint { get; set; }
        public Int32 DefencePoint { get; set; }
        public Int32 HealthPoint { get; set; }
        public List<ItemSubOptionData> ItemSubOptionList {get; set;}
        public Boolean Locked { get; set; }

        public void Initialize()
        {
            SequenceNumber = 0;
            ItemIndex = 0;
            ReinforcementLevel = 0;
            ReinforcementExp = 0;
            // Count starts at 1, not 0.
            Count = 1;
            WeaponAttackPoint = 0;
            DefencePoint = 0;
            HealthPoint = 0;
            ItemSubOptionList.Clear();
            Locked = false;
        }

        public void Initialize( ItemData rhs )
        {
            SequenceNumber = rhs.SequenceNumber;
            ItemIndex = rhs.ItemIndex;
            ReinforcementLevel = rhs.ReinforcementLevel;
            ReinforcementExp = rhs.ReinforcementExp;
            Count = rhs.Count;
            WeaponAttackPoint = rhs.WeaponAttackPoint;
            DefencePoint = rhs.DefencePoint;
            HealthPoint = rhs.HealthPoint;
            ItemSubOptionList.Clear();
            // Each source element is passed to ItemSubOptionData's constructor, so adding or
            // removing entries here later leaves rhs's list untouched; an empty source leaves this
            // list empty.
            for (int i = 0; i < rhs.ItemSubOptionList.Count; ++i)
            {
                ItemSubOptionList.Add(new ItemSubOptionData(rhs.ItemSubOptionList[i]));
            }
            Locked = rhs.Locked;
        }
    }
}
