/*
 * A story row: index, active type and value, and a reward mail index.
 */
using Packet.Define;

namespace GameLib.Data
{
    public struct StoryInfoStruct
    {
        public int Story_Index;
        public eActiveType Active_Type;
        public int Active_Value;
        public int Reward_Mail_Index;
    }
}
