/*
 * Holds one random box entry: its index, description, creation rate and a list index, all four
 * taken from the constructor and kept read-only by private setters afterward.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class Item_RandomBoxInfo
    {
        public Item_RandomBoxInfo(int itemRandomBoxIndex, string des, int createRate, int itemRandomBoxListIndex)
        {
            Item_RandomBox_Index = itemRandomBoxIndex;
            Des = des;
            Create_Rate = createRate;
            Item_RandomBoxList_Index = itemRandomBoxListIndex;
        }

        public int Item_RandomBox_Index { get; private set; }       // 아이템 랜덤박스 인덱스

        public string Des { get; private set; }                     // 설명

        public int Create_Rate { get; private set; }                // 획득 확률

        public int Item_RandomBoxList_Index { get; private set; }
    }
}
