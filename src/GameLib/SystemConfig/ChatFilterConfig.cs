/*
 * Keeps four static chat filter switches, one for chat and one each for guild notice, introduction
 * and history text; only Initialize can set them.
 */
namespace GameLib.SystemConfig
{
    public static class ChatFilterConfig
    {
        public static bool IsChatFilter { get; private set; }
        public static bool IsGuildNoticeFilter { get; private set; }
        public static bool IsGuildIntroductionFilter { get; private set; }
        public static bool IsGuildHistoryFilter { get; private set; }

        /// <summary>
        /// Until this runs, each switch reads false, the bool default; each call overwrites all
        /// four.
        /// </summary>
        public static void Initialize(ref GameLib.Data.ChatFilterStruct rhs)
        {
            ChatFilterConfig.IsChatFilter = rhs.IsChatFilter;  
            ChatFilterConfig.IsGuildNoticeFilter = rhs.IsGuildNoticeFilter;
            ChatFilterConfig.IsGuildIntroductionFilter = rhs.IsGuildIntroductionFilter;
            ChatFilterConfig.IsGuildHistoryFilter = rhs.IsGuildHistoryFilter;
        }
    }
}
