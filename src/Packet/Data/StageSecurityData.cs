/*
 * Holds the details of a started stage: character, start stage, difficulty, start time, skill
 * deck, friend, cash-play flag, GamePlaySN and a list of equipped skill indexes. Initialize,
 * called from the constructor, resets every field to zero, -1, empty, false, Max or the minimum
 * time.
 */
using System;
using System.Collections.Generic;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data
{
	public class StageSecurityData
	{
		public StageSecurityData()
		{
			StageStartDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
			// The list must exist before Initialize runs, because Initialize clears it.
			EquipSkillIndexList = new List<int>();

			Initialize();
		}

		public long CharacterSN { get; set; }
		public eCharacterTarget CharacterTarget { get; set; }
		public int StartStageIndex { get; set; }
		public int ServerCommandSN { get; set; }
		public eStageDifficulty StageDifficulty { get; set; }
		public DateTime StageStartDateTime { get; set; }
		public int SelectedSkillDeckId { get; set; }
		public long FriendAccountSN { get; set; }
		public bool IsCashPlay { get; set; }
		public string FriendNickName { get; set; }
		public long GamePlaySN { get; set; }

		public List<int> EquipSkillIndexList { get;set; } 

		public void Initialize()
		{
			CharacterSN = 0;
			StartStageIndex = 0;
			CharacterTarget = eCharacterTarget.Max;
			ServerCommandSN = 0;
			StageDifficulty = eStageDifficulty.Max;
			SelectedSkillDeckId = -1;
			FriendAccountSN = 0;
			FriendNickName = string.Empty;
			StageStartDateTime = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, DateTime.MinValue.Hour, DateTime.MinValue.Minute, DateTime.MinValue.Second);
			GamePlaySN = 0;
			IsCashPlay = false;
			
			// Clear keeps the same list object, so any other holder of that list sees it emptied.
			EquipSkillIndexList.Clear();
		}
	}
}
