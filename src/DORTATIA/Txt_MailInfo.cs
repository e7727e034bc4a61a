/*
 * Reads mail text rows, index, icon, name and message, into records keyed by index; the message is
 * the only column parsed with true.
 */
namespace DORTATIA
{
    public class Txt_MailInfoData
    {
        public int index;               //번호.
        public string Icon;
        public string Name;
        public string Message;          //내용.
    }

    public class Txt_MailInfo : CSVLoader<Txt_MailInfoData>
    {
        public Txt_MailInfo()
            : base("Txt_MailInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            int column = 0;

            Txt_MailInfoData data = new Txt_MailInfoData();
            data.index = ParseInt(column_[column++]);
            data.Icon = ParseString(column_[column++], false);
            data.Name = ParseString(column_[column++], false);
            data.Message = ParseString(column_[column++], true);

            // A repeated index makes this Add throw ArgumentException.
            _dictionary.Add(data.index, data);
        }
    }
}
