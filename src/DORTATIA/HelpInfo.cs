/*
 * Loads help rows of four columns into a dictionary keyed by index. Each row holds a category
 * enum, a subcategory enum and a resource string, all read through the base class's ParseInt,
 * ParseEnum and ParseString helpers.
 */
using UnityEngine;


namespace DORTATIA
{
    public class HelpInfoData
    {
        public int index;
        public eHelp_Category eCategoryType;
        public eHelp_SubCategory eSubCategoryType;
        public string resource;
    }

    public class HelpInfo : CSVLoader<HelpInfoData>
    {
        public HelpInfo() : base("HelpInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int idx = 0;
            HelpInfoData _data = new HelpInfoData();

            _data.index = ParseInt(columns_[idx++]);
            _data.eCategoryType = ParseEnum<eHelp_Category>(columns_[idx++], true);
            _data.eSubCategoryType = ParseEnum<eHelp_SubCategory>(columns_[idx++], true);
            _data.resource = ParseString(columns_[idx++], false);

            // A repeated index makes Add throw.
            _dictionary.Add(_data.index, _data);
        }
    }
}
