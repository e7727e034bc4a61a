using Packet.Data;

namespace GameLib.Data
{
    /// <summary>
    /// One possible result in a random box list; settable so a loader can fill it field by field.
    /// </summary>
    public class Item_RandomBoxListInfo
    {
        /// <summary>
        /// All fields start at zero or an empty string until the loader fills them.
        /// </summary>
        public Item_RandomBoxListInfo()
        { 
            Item_RandomBoxList_Index = 0;
            Des = string.Empty;
            Create_Rate = 0;
            Create_Item_Index = 0;
            Create_Item_Count_Min = 0;
            Create_Item_Count_Max = 0;
        }

        public int Item_RandomBoxList_Index { get; set; }   // 아이템 랜덤박스 리스트 인덱스

        public string Des { get; set; }                     // 설명

        public int Create_Rate { get; set; }                // 획득 확률

        public int Create_Item_Index { get; set; }          // 획득할 생성될 아이템 인덱스

        /// <summary>
        /// The count range runs from Min to Max; with both at zero the result gives no items.
        /// </summary>
        public int Create_Item_Count_Min { get; set; }      // 획득할 아이템 개수 최소값

        public int Create_Item_Count_Max { get; set; }      // 획득할 아이템 개수 최대값
    }
}
