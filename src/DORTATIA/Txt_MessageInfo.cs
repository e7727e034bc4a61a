/*
 * Loads message texts keyed by Msg_Index and returns the text for an index; SetData steps over
 * three columns but keeps only the first two.
 */
namespace DORTATIA
{
    public class Txt_MessageInfoData
    {
        public int Msg_Index;               //번호.
        public string Message;          //내용.
    }

    public class Txt_MessageInfo : CSVLoader<Txt_MessageInfoData>
    {
        public Txt_MessageInfo()
            : base("Txt_MessageInfo", "Data/BaseLoadInfo") { }


        public override void SetData(ref string[] column_)
        {
            int column = 0;

            Txt_MessageInfoData data = new Txt_MessageInfoData();
            data.Msg_Index = ParseInt(column_[column++]);
            data.Message = ParseString(column_[column++], true);

            //분류: PC/Mobile 구분 필드, 임시로 사용하고 있지 않으므로 패스.
            column++;

            _dictionary.Add(data.Msg_Index, data);
        }


        /// <summary>
        /// 인덱스에 해당되는 문구를 반환합니다.
        /// </summary>
        /// <param name="index_"></param>
        /// <returns></returns>
        public string GetMessage(int index_)
        {
            Txt_MessageInfoData data = GetData(index_);
            // When GetData yields no row, null comes back here rather than an empty string, so
            // callers must test for null before using the text.
            if (data == null)
                return null;

            return data.Message;
        }
    }
}
