/*
 * Holds one item evolution recipe copied from an ItemEvolutionInfoParam: the target item and
 * grade, the material item, grade and count, a price, and the item and count it creates, plus a
 * description. The record is read-only after construction.
 */
namespace GameLib.Data
{
    public class ItemEvolutionInfo
    {
        /// <summary>
        /// Values are copied without validation, so a zero Material_Count or Create_Count is kept
        /// as given.
        /// </summary>
        public ItemEvolutionInfo(ItemEvolutionInfoParam itemEvolutionInfoParam )
        {
            Target_Item_Index = itemEvolutionInfoParam.TargetItemIndex;
            Target_Item_Grade = itemEvolutionInfoParam.TargetItemGrade;
            Material_Item_Index = itemEvolutionInfoParam.MaterialItemIndex;
            Material_Item_Grade = itemEvolutionInfoParam.MaterialItemGrade;
            Material_Count = itemEvolutionInfoParam.MaterialCount;
            Evolution_Price = itemEvolutionInfoParam.EvolutionPrice;
            Create_Item_Index = itemEvolutionInfoParam.CreateItemIndex;
            Create_Count = itemEvolutionInfoParam.CreateCount;
            Des = itemEvolutionInfoParam.Des;
        }

        public int Target_Item_Index { get; private set; }
        public int Target_Item_Grade { get; private set; }
        public int Material_Item_Index { get; private set; }
        public int Material_Item_Grade { get; private set; }
        public int Material_Count { get; private set; }
        public int Evolution_Price { get; private set; }
        public int Create_Item_Index { get; private set; }
        public int Create_Count { get; private set; }
        public string Des { get; private set; }
    }
}
