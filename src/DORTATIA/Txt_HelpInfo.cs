/*
 * Loads help texts keyed by index and returns the des text for an index through GetMessage.
 */
namespace DORTATIA
{
    public class Txt_HelpInfoData
    {
        public int index;               //번호.
        public string des;              //내용.
    }

    public class Txt_HelpInfo : CSVLoader<Txt_HelpInfoData>
    {
        public Txt_HelpInfo() : base("Txt_HelpInfo", "Data/BaseLoadInfo")
        {
        }

        public override void SetData(ref string[] columns_)
        {
            int column = 0;

            Txt_HelpInfoData data = new Txt_HelpInfoData();
            data.index = ParseInt(columns_[column++]);
            data.des = ParseString(columns_[column++], true);
            _dictionary.Add(data.index, data);
        }

        public string GetMessage(int index_)
        {
            // When GetData yields no row, null is returned instead of a text, so callers must
            // check for null before using the result.
            Txt_HelpInfoData data = GetData(index_);
            if (data == null)
                return null;

            return data.des;
        }
    }
}
