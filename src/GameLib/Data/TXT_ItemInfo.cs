/*
 * Holds an item index with its icon and name strings, set once by the constructor; the parameter
 * order is index, then icon, then name.
 */
namespace GameLib.Data
{
    /// <summary>
    /// 아이템 정보를 담은 구조체
    /// </summary>
    public class TXT_ItemInfo
    {
        public TXT_ItemInfo(int itemIndex, string itemIcon, string itemName)
        {
            this.Item_Index = itemIndex;
            this.Item_Icon = itemIcon;
            this.Item_Name = itemName;
        }

        public int Item_Index { get; private set; }
        public string Item_Icon { get; private set; }
        public string Item_Name { get; private set; }
    }
}
