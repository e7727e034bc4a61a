/*
 * Immutable copy of one quest step taken from a QuestInfoStruct, which the constructor receives by
 * ref and only reads.
 */
using Packet.Define;
using Packet.DataType;

namespace GameLib.Data
{
	public class QuestInfo
	{
		public QuestInfo(ref QuestInfoStruct rhs)
		{
			Quest_Index = rhs.Quest_Index;
			Quest_Step_ID = rhs.Quest_Step_ID;
			Repeat_Type = rhs.Repeat_Type;
			// Progress_Type and Progress_Group come from the struct's Progress_Type_Enum and
			// Progress_Type_Group fields, so the names differ between the two types.
			Progress_Type = rhs.Progress_Type_Enum;
			Progress_Group = rhs.Progress_Type_Group;
			Progress_Target = rhs.Progress_Target;
			Progress_Count = rhs.Progress_Count;
			Mail_Index = rhs.Mail_Index;
			Des = rhs.Des;
		}
		
		public int Quest_Index{ get; private set; }
		public int Quest_Step_ID{ get; private set; }
		public eQuestRepeatType Repeat_Type{ get; private set; }
		public eQuestProgressType Progress_Type{ get; private set; }
		public eQuestProgressGroup Progress_Group{ get; private set; }
		public int Progress_Target{ get; private set; }
		public int Progress_Count{ get; private set; }
		public int Mail_Index{ get; private set; }
		public string Des{ get; private set; }
	}
}
