/*
 * Client copy of a friend's profile summary from a server FriendSummaryData record. SetUp copies
 * the account, nickname and login time, then resolves the character target through the costume
 * table; the remaining fields are copied only when that lookup succeeds.
 */
using System;
using Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
	public class cFriendSummaryData
	{
		public cFriendSummaryData()
		{
			
		}
		
		public long AccountSN { get; set; }

		public string NickName { get; set; }

		public DateTime LoginDateTime { get; set; }

		public eCharacterTarget CharacterTarget { get; set; }

		public eCharacterGrade CharacterGrade { get; set; }

		public int CostumeIndex { get; set; }

		public int Level { get; set; }

		public int TowerStageIndex { get; set; }

		public void SetUp(FriendSummaryData friendSummaryData_)
		{
			if (null == friendSummaryData_)
			{
				return;
			}

			AccountSN = friendSummaryData_.AccountSN;
			NickName = friendSummaryData_.NickName;
			LoginDateTime = friendSummaryData_.LoginDateTime;
			// Set from the packet first, then replaced by the costume's own target when the
			// costume row exists.
			CharacterTarget = friendSummaryData_.CharacterTarget;

			var costumeInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(friendSummaryData_.CostumeIndex);
			// With no costume row, SetUp stops here and leaves grade, costume, level and tower
			// stage at their earlier values.
			if (null != costumeInfoData)
				CharacterTarget = costumeInfoData.CharacterTarget;
			else
				return;
				
			CharacterGrade = friendSummaryData_.CharacterGrade;
			CostumeIndex = friendSummaryData_.CostumeIndex;
			Level = friendSummaryData_.Level;
			TowerStageIndex = friendSummaryData_.TabooTowerStageIndex;
		}
	}
}
