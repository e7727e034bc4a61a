/*
 * Parses story rows into StoryInfoData records keyed by Story_Index, reading eight columns in
 * order.
 */
using System;

namespace DORTATIA
{
	[System.Serializable]
	public class StoryInfoData
	{
		public int Story_Index;
		public eStoryActType Story_Act;
		public int Chapter;
		public Packet.Define.eActiveType Active_Type;
		public int Active_Value;
		public string CutScene_Act;
		public string CutScene_Resource;
		public int Reward_Mail_Index;
	}
	public class StoryInfo : CSVLoader<StoryInfoData>
	{
		public StoryInfo() : base("StoryInfo", "Data/BaseLoadInfo") { }

		public override void SetData(ref string[] column_)
		{
			int index = 0;
			StoryInfoData storyInfoData		= new StoryInfoData();
			storyInfoData.Story_Index		= ParseInt(column_[index++]);
			// Story_Act is a plain integer cast, so any number in the column becomes an
			// eStoryActType value even if no enum member has it. Active_Type, by contrast, goes
			// through ParseEnum.
			storyInfoData.Story_Act			= (eStoryActType)ParseInt(column_[index++]);
			storyInfoData.Chapter			= ParseInt(column_[index++]);
			storyInfoData.Active_Type		= ParseEnum<Packet.Define.eActiveType>(column_[index++]);
			storyInfoData.Active_Value		= ParseInt(column_[index++]);			
			storyInfoData.CutScene_Act		= ParseString(column_[index++]);
			storyInfoData.CutScene_Resource = ParseString(column_[index++]);
			storyInfoData.Reward_Mail_Index = ParseInt(column_[index++]);
			// Two rows with the same Story_Index make Dictionary.Add throw ArgumentException.
			_dictionary.Add(storyInfoData.Story_Index, storyInfoData);
		}
	}
}
