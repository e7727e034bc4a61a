/*
 * Copies an ItemReleaseInfoParam's grade, release price array and description into a new object;
 * the array is shared with the param rather than cloned, and Des alone keeps a public setter.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class ItemReleaseInfo
    {
        public ItemReleaseInfo(ItemReleaseInfoParam itemReleaseInfoParam)
        {
            Item_Grade = itemReleaseInfoParam.ItemGrade;
            Item_Release_Prices = itemReleaseInfoParam.ItemReleasePrices;
            Des = itemReleaseInfoParam.Des;
        }

        #region BaseData

        public int Item_Grade { get; private set; }             // 아이템 등급

        public int[] Item_Release_Prices { get; private set; }  // 아이템 장착 해제 비용

        public string Des { get; set; }                         // 설명

        #endregion
    }
}
