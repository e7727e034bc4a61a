/*
 * Holds a quest index and step ID with title and description text; all have public setters, and
 * the constructor starts them at zero and empty strings.
 */
namespace GameLib.Data
{
    /// <summary>
    /// 퀘스트 정보를 담은 구조체
    /// </summary>
    public class TXT_QuestInfo
    {
        public TXT_QuestInfo()
        {
            this.Quest_Index = 0;
            this.Quest_Step_ID = 0;
            this.Quest_Title = string.Empty;
            this.Quest_Des = string.Empty;
        }

        public int Quest_Index { get; set; }
        public int Quest_Step_ID { get; set; }
        public string Quest_Title { get; set; }
        public string Quest_Des { get; set; }
    }
}
