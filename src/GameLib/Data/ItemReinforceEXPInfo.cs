/*
 * Holds a material grade, per-target-grade values and a description set once by the constructor;
 * the array is kept by reference, so caller edits to its elements stay visible.
 */
using Packet.Data;

namespace GameLib.Data
{
    public class ItemReinforceEXPInfo
    {
        public ItemReinforceEXPInfo(int materialItemGrade, int[] targetItemGrades, string des)
        {
            MaterialItem_Grade = materialItemGrade;
            TargetItem_Grades = targetItemGrades;
            Des = des;
        }

        #region BaseData

        public int MaterialItem_Grade { get; private set; }     // 재료 아이템 등급

        public int[] TargetItem_Grades { get; private set; }    // 강화 대상 아이템 등급에 따른 경험치 정보

        public string Des { get; private set; }                 // 설명

        #endregion
    }
}
