/*
 * Four independent bool flags; a default ChatFilterStruct has all of them false.
 */
namespace GameLib.Data
{
    public struct ChatFilterStruct
    {
        public bool IsChatFilter;
        public bool IsGuildNoticeFilter;
        public bool IsGuildIntroductionFilter;
        public bool IsGuildHistoryFilter;
    }
}
