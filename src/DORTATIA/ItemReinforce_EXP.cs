/*
 * Loads the ItemReinforce_EXP table. Each row holds a material grade followed by six
 * per-target-grade values, and is stored keyed by the material grade.
 */
namespace DORTATIA
{
    public class ItemReinforce_EXPData
    {
        public int MaterialItem_Grade;
        public int[] TargetItem_Grade;
    }

    public class ItemReinforce_EXP : CSVLoader<ItemReinforce_EXPData>
    {
        public ItemReinforce_EXP()
            : base("ItemReinforce_EXP", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] column_)
        {
            int i = 0;
            ItemReinforce_EXPData newData = new ItemReinforce_EXPData();
            newData.MaterialItem_Grade = ParseInt(column_[i++]);
            // The array is fixed at six entries, so each row needs seven cells. For example, the
            // row 3,10,20,30,40,50,60 gives key 3 and TargetItem_Grade values 10, 20, 30, 40, 50
            // and 60.
            newData.TargetItem_Grade = new int[6];
            for (int j = 0; j < newData.TargetItem_Grade.Length; j++)
            {
                newData.TargetItem_Grade[j] = ParseInt(column_[i++]);
            }
            _dictionary.Add(newData.MaterialItem_Grade, newData);
        }
    }
}
