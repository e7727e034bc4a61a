/*
 * A quest step row: quest and step ids, repeat and progress enums, target and count ints, a mail
 * index and a description.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public struct QuestInfoStruct
    {
        public int Quest_Index;
        public int Quest_Step_ID;
        public eQuestRepeatType Repeat_Type;
        public eQuestProgressType Progress_Type_Enum;
        public eQuestProgressGroup Progress_Type_Group;
        public int Progress_Target;
        public int Progress_Count;
        public int Mail_Index;
        public string Des;
    }
}
