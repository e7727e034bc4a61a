// Stand-in for the game server's table data: reads the tables that a new account is built from
// (data/Bundles/Data/BaseLoadInfo/*.csv, the client's own tables) by column name into GameLib's
// table classes. A missing file gives no rows, a missing or unreadable cell zero.
using System;
using System.Collections.Generic;
using System.IO;

using GameLib.Data;
using Packet.DataType;
using VELDANIA;

namespace GameServer
{
	/// <summary>
	/// Builds a new account's starting data from the client's CSV tables: the constructor reads
	/// each table through Read, which maps every non-blank line after the header to column name and
	/// cell, and Text and Int then pick cells by name, so an absent column reads as an empty string
	/// or zero. Cells split at every comma with no quoting, and cells past the header's width are
	/// dropped. A repeated index keeps its last row, AccountSetInfo and GuildInfo take the last row
	/// of their file, and a table with no file keeps the value set before its loop.
	/// </summary>
	public class Tables
	{
		public AccountSetInfo AccountSetInfo { get; private set; }
		public Dictionary<int, CharacterSetInfo> CharacterSetInfos { get; private set; }
		public Dictionary<int, ItemInfo> ItemInfos { get; private set; }
		public Dictionary<int, SkillInfo> SkillInfos { get; private set; }
		public List<MailInfo> MailInfos { get; private set; }
		public Dictionary<int, RewardInfo> RewardInfos { get; private set; }
		public GuildInfo GuildInfo { get; private set; }

		public Tables(string dataRoot)
		{
			var folder = Path.Combine(dataRoot, "Bundles", "Data", "BaseLoadInfo");
			AccountSetInfo = new AccountSetInfo(0, 0, new int[(int)Packet.Define.eStagePowerType.Max], 0, 0);
			foreach (var row in Read(folder, "AccountSetInfo"))
			{
				var stagePower = new int[] { Int(row, "Def_AdventurePower"), Int(row, "Def_DungeonPower"), Int(row, "Def_ArenaPower"), Int(row, "Def_GuildRacePower"), Int(row, "Def_GuildMatchUpPower") };
				AccountSetInfo = new AccountSetInfo(Int(row, "Def_Gold"), Int(row, "Def_Cash"), stagePower, Int(row, "Def_SkillStorageCount"), Int(row, "Def_ItemStorageCount"));
			}
			CharacterSetInfos = new Dictionary<int, CharacterSetInfo>();
			foreach (var row in Read(folder, "CharacterSetInfo"))
			{
				var equipment = new int[] { Int(row, "ArcaneSword_Item_Index"), Int(row, "DualBlade_Item_Index"), Int(row, "PsychicBow_Item_Index"), Int(row, "MentalStaff_Item_Index"), Int(row, "BlazePistol_Item_Index"), Int(row, "EnergyGauntlet_Item_Index") };
				var activeSkills = new int[] { Int(row, "Default_ActiveSkill1_Index"), Int(row, "Default_ActiveSkill2_Index"), Int(row, "Default_ActiveSkill3_Index") };
				var costumes = new int[] { Int(row, "Default_Costume01"), Int(row, "Default_Costume02"), Int(row, "Default_Costume03") };
				CharacterSetInfos[Int(row, "Character_Index")] = new CharacterSetInfo(Int(row, "Character_Index"), Text(row, "Desc"), EnumUtility.ParseEnum(Text(row, "Main_Weapon"), eMainWeapon.Max), Int(row, "MaxLv"),
					equipment, Int(row, "NormalAttack_Skill_Index"), activeSkills, Int(row, "Default_PassiveSkill_Index"),
					Int(row, "HealthPoint"), Int(row, "AttackPoint"), Int(row, "DefencePoint"), Int(row, "Accuracy"), Int(row, "Critical"), Int(row, "Critical_Damage"), Int(row, "Effect_Accuracy"), Int(row, "Evasion"), Int(row, "Block"),
					Int(row, "Effect_Resist"), Int(row, "Justice_Resist"), Int(row, "Proprieties_Resist"), Int(row, "Benevolence_Resist"), Int(row, "Wisdom_Resist"), costumes);
			}
			ItemInfos = new Dictionary<int, ItemInfo>();
			foreach (var row in Read(folder, "ItemInfo"))
			{
				ItemInfos[Int(row, "index")] = new ItemInfo(new ItemInfoParam
				{
					ItemIndex = Int(row, "index"),
					ItemName = Text(row, "Desc"),
					ItemGrade = Int(row, "Item_Grade"),
					ItemType = EnumUtility.ParseEnum(Text(row, "eItem_Type"), eItemType.Max),
					SlotPosition = EnumUtility.ParseEnum(Text(row, "eSlot_Position"), eItemDeckSlotType.Max),
					MaterialType = EnumUtility.ParseEnum(Text(row, "Material_Type"), eItemMaterialType.Max),
					MaxStackCount = Int(row, "Max_StackCount"),
					MinWeaponAttackPoint = Int(row, "Min_WeaponAttackPoint"), MaxWeaponAttackPoint = Int(row, "Max_WeaponAttackPoint"),
					MinDefencePoint = Int(row, "Min_DefencePoint"), MaxDefencePoint = Int(row, "Max_DefencePoint"),
					MinHealthPoint = Int(row, "Min_HealthPoint"), MaxHealthPoint = Int(row, "Max_HealthPoint"),
				});
			}
			SkillInfos = new Dictionary<int, SkillInfo>();
			foreach (var row in Read(folder, "SkillInfo"))
			{
				SkillInfos[Int(row, "Skill_Index")] = new SkillInfo(new SkillInfoParam
				{
					SkillIndex = Int(row, "Skill_Index"),
					IndexGroup = Int(row, "Index_Group"),
					Name = Text(row, "Desc"),
					CharacterRank = EnumUtility.ParseEnum(Text(row, "CharacterRank"), eCharacterRank.Max),
					Grade = Int(row, "Grade"),
					MaxLevel = Int(row, "MaxLevel"),
					UseType = EnumUtility.ParseEnum(Text(row, "UseType"), eSkillUseType.Max),
					MaterialType = EnumUtility.ParseEnum(Text(row, "Material_Type"), eMaterialType.Max),
					MaxStackCount = Int(row, "Max_StackCount"),
				});
			}
			MailInfos = new List<MailInfo>();
			foreach (var row in Read(folder, "MailInfo"))
			{
				var mailInfo = new MailInfoStruct() { Mail_Index = Int(row, "index"), Mail_Type = EnumUtility.ParseEnum(Text(row, "MailType"), eMailType.Max), Reward_Index = Int(row, "RewardIndex"), Expire_Time = Int(row, "Time"), Reward_Icon = Text(row, "RewardIcon"), Des = Text(row, "Des") };
				MailInfos.Add(new MailInfo(ref mailInfo));
			}
			RewardInfos = new Dictionary<int, RewardInfo>();
			foreach (var row in Read(folder, "RewardInfo"))
			{
				var rewardInfo = new RewardInfoStruct()
				{
					Reward_Index = Int(row, "RewardIndex"), Des = Text(row, "Des"),
					Gold_Rate = Int(row, "Gold_Rate"), Gold_Min = Int(row, "Gold_Min"), Gold_Max = Int(row, "Gold_Max"),
					Cash_Rate = Int(row, "Cash_Rate"), Cash_Min = Int(row, "Cash_Min"), Cash_Max = Int(row, "Cash_Max"),
					FriendshipPoint_Rate = Int(row, "FriendshipPoint_Rate"), FriendshipPoint_Min = Int(row, "FriendshipPoint_Min"), FriendshipPoint_Max = Int(row, "FriendshipPoint_Max"),
					Skill_Rate = Int(row, "Skill_Rate"), Skill_Index = Int(row, "Skill_Index"),
					Item_Rate = Int(row, "Item_Rate"), Item_Index = Int(row, "Item_Index"), Item_CountMin = Int(row, "Item_CountMin"), Item_CountMax = Int(row, "Item_CountMax"),
				};
				RewardInfos[rewardInfo.Reward_Index] = new RewardInfo(ref rewardInfo);
			}
			GuildInfo = new GuildInfo(new GuildInfoParam());
			foreach (var row in Read(folder, "GuildInfo"))
			{
				var guildInfo = new GuildInfoParam() { MaxCount = Int(row, "MaxCount"), ReJoinTime = Int(row, "Rejoin_Time"), CreatePrice = Int(row, "Create_Price"), AttendanceResetTime = Int(row, "Attendance_ResetTime"), DefGuildBuffLevel = Int(row, "Def_GuildBuff_Level") };
				for (int i = 0; i < (int)eGuildSkill.Max; i++)
				{
					guildInfo.DefGuildSkills[i] = Int(row, string.Format("Def_GuildSkill{0:00}_Index", i + 1));
				}
				GuildInfo = new GuildInfo(guildInfo);
			}
		}

		/// <summary>
		/// The rows of data/Bundles/Data/BaseLoadInfo/NAME.csv, each as column name to cell.
		/// </summary>
		private static List<Dictionary<string, string>> Read(string folder, string name)
		{
			var rows = new List<Dictionary<string, string>>();
			var path = Path.Combine(folder, name + ".csv");
			if (File.Exists(path) == false)
			{
				return rows;
			}
			var lines = File.ReadAllLines(path);
			var header = lines.Length > 0 ? lines[0].Split(',') : new string[0];
			for (int i = 1; i < lines.Length; i++)
			{
				var cells = lines[i].Split(',');
				if (lines[i].Trim().Length == 0)
				{
					continue;
				}
				var row = new Dictionary<string, string>();
				for (int j = 0; j < header.Length && j < cells.Length; j++)
				{
					row[header[j].Trim()] = cells[j].Trim();
				}
				rows.Add(row);
			}
			return rows;
		}

		private static string Text(Dictionary<string, string> row, string column)
		{
			string value;
			return row.TryGetValue(column, out value) ? value : string.Empty;
		}

		private static int Int(Dictionary<string, string> row, string column)
		{
			int value;
			int.TryParse(Text(row, column), out value);
			return value;
		}
	}
}
