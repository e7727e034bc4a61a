/*
 * Reads stage text rows into records keyed by Stage_Index; the row's second column is skipped, so
 * the six texts come from columns two through seven.
 */
namespace DORTATIA
{
    public class Txt_StageInfoData
    {
        public int Stage_Index;                //스테이지 인덱스.
        public string Stage_Name;              //스테이지 명.
        public string Stage_SubName;           //스테이지 설명.
        public string Stage_Des;          //스테이지 명.
        public string Info_Name;               //던젼 이동 이미지.
        public string Stage_Icon;              //미니맵 이미지.
        public string Stage_TitleName;               //타이틀명.
    }

    public class Txt_StageInfo : CSVLoader<Txt_StageInfoData>
    {
        public Txt_StageInfo()
            : base("Txt_StageInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            int column = 0;

            Txt_StageInfoData data = new Txt_StageInfoData();
            data.Stage_Index = ParseInt(column_[column++]);
            // Skipping this column is why Stage_Name reads column 2; removing the skip shifts
            // every later field by one column.
            column++;
            data.Stage_Name = ParseString(column_[column++], true);
            data.Stage_SubName = ParseString(column_[column++], true);
            data.Stage_Des = ParseString(column_[column++], true);
            data.Info_Name = ParseString(column_[column++], true);
            // Stage_Icon is the only text here parsed with false.
            data.Stage_Icon = ParseString(column_[column++], false);
            data.Stage_TitleName = ParseString(column_[column++], true);

            _dictionary.Add(data.Stage_Index, data);
        }
    }
}
