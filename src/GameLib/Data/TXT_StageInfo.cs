/*
 * Copies one stage's text row from a TXTStageInfoStruct into read-only properties: a stage index
 * and seven strings for description, names, sub-name, info name, icon and title.
 */
namespace GameLib.Data
{
    public class TXT_StageInfo
    {
        /// <summary>
        /// Passed by reference, so the caller's variable is read in place rather than copied into
        /// the parameter.
        /// </summary>
        public TXT_StageInfo(ref TXTStageInfoStruct rhs)
        {
            this.Stage_Index = rhs.Stage_Index;
            this.Des = rhs.Des;
            this.Stage_Name = rhs.Stage_Name;
            this.Stage_SubName = rhs.Stage_SubName;
            this.Stage_Des = rhs.Stage_Des;
            this.Info_Name = rhs.Info_Name;
            this.Stage_Icon = rhs.Stage_Icon;
            this.Stage_TitleName = rhs.Stage_TitleName;
        }

        public int Stage_Index { get; private set; }
        public string Des { get; private set; }
        public string Stage_Name { get; private set; }
        public string Stage_SubName { get; private set; }
        public string Stage_Des { get; private set; }
        public string Info_Name { get; private set; }
        public string Stage_Icon { get; private set; }
        public string Stage_TitleName { get; private set; }
    }
}
