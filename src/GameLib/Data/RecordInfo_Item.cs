/*
 * Immutable record entry tying a record index and description to an item index under a category,
 * subcategory and subcategory index, all set once by the constructor in parameter order.
 */
using Packet.Define;

namespace GameLib.Data
{
	public class RecordInfo_Item
	{
		public RecordInfo_Item(int recordIndex, string des, eItemRecordCategory category, eItemRecordSubCategory subCategory, int subCategoryIndex, int itemIndex)
		{
			Record_Index = recordIndex;
			Des = des;
			Category = category;
			Sub_Category = subCategory;
			Sub_Category_Index = subCategoryIndex;
			Item_Index = itemIndex;
		}
		
		public int Record_Index{ get; private set; }
		public string Des{ get; private set; }
		public eItemRecordCategory Category{ get; private set; }
		public eItemRecordSubCategory Sub_Category{ get; private set; }
		public int Sub_Category_Index{ get; private set; }
		public int Item_Index{ get; private set; }
	}
}
