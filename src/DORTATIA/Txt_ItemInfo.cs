/*
 * Reads item rows of index, icon name and item name into records keyed by index, keeping the two
 * text columns exactly as split.
 */
namespace DORTATIA
{
    public class Txt_ItemInfoData
    {
        public int index;
        public string Item_Icon;
        public string Item_Name;
    }

    public class Txt_ItemInfo : CSVLoader<Txt_ItemInfoData>
    {
        public Txt_ItemInfo()
            : base("Txt_ItemInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int index = 0;

            Txt_ItemInfoData data = new Txt_ItemInfoData();
            // int.Parse throws FormatException for a non-integer index.
            data.index = int.Parse(_stat[index++]);
            data.Item_Icon = _stat[index++];
            data.Item_Name = _stat[index++];

            _dictionary.Add(data.index, data);
        }
    }
}
