/*
 * Wraps an item grade, a check rate and a DrawData array in read-only properties; the
 * parameterless constructor leaves DrawDatas null, while the other stores the given array by
 * reference, so the caller's later element changes show through.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class ItemOptionInfo
    {
        public ItemOptionInfo()
        {

        }

        public ItemOptionInfo(int itemGrade, int checkRate, DrawData[] drawDatas)
        {
            Item_Grade = itemGrade;
            Check_Rate = checkRate;
            DrawDatas = drawDatas;
        }

        #region BaseData

        public int Item_Grade { get; private set; }                 // 아이템 등급

        public int Check_Rate { get; private set; }                 // 주사위 비율 체크값
                                                                    
        public DrawData[] DrawDatas { get; private set; }           // 아이템 강화 정보

        #endregion
    }
}
