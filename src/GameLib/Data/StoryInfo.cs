using Packet.Define;

namespace GameLib.Data
{
    /// <summary>
    /// 클라 테이블 정보, 개시되어있는 모든 스토리 정보, 스토리 랭킹 정보
    /// </summary>
    public class StoryInfo
    {
        /// <summary>
        /// 클라이언트의 StoryInfoParser::MakeContainer 에서 만든다.
        /// </summary>
        public StoryInfo(ref StoryInfoStruct rhs)
        {
            // Takes the struct by ref only to avoid a copy; the struct is never modified.
            this.Story_Index = rhs.Story_Index;
            this.Active_Type = rhs.Active_Type;
            this.Active_Value = rhs.Active_Value;
            this.Reward_Mail_Index = rhs.Reward_Mail_Index;
        }

        public int Story_Index { get; private set; }

        public eActiveType Active_Type { get; private set; }

        public int Active_Value { get; private set; }

        public int Reward_Mail_Index { get; private set; }
    }
}
