/*
 * A stage text row: an index and seven strings for names, descriptions, icon and title, all null
 * by default.
 */
namespace GameLib.Data
{
    public struct TXTStageInfoStruct
    {
        public int Stage_Index;
        public string Des;
        public string Stage_Name;
        public string Stage_SubName;
        public string Stage_Des;
        public string Info_Name;
        public string Stage_Icon;
        public string Stage_TitleName;
    }
}
