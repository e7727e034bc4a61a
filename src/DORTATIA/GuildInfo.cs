/*
 * Loads a row of guild settings into one record stored under a fixed key, covering timings,
 * prices, guild point and contribution gains, default guild skills and a default buff level.
 */
using UnityEngine;
using Packet.DataType;

namespace DORTATIA
{
	/// <summary>
	/// One field per column, in the same order SetData reads them.
	/// </summary>
	public class GuildInfo_InfoData
	{
		public int MaxCount;

		public int Rejoin_Time;

		public int Create_Price;

		public int Attendance_ResetTime;

		public int AddGuildPoint_Adventure;

		public int AddGuildPoint_TabooTower;

		public int AddGuildPoint_StoryDungeon;

		public int AddGuildPoint_CollectingDungeon;

		public int AddGuildPoint_Arena;

		public int AddGuildPoint_GuildRace;

		public int AddGuildPoint_GuildMatchUpWeekdays;

		public int AddGuildPoint_GuildMatchUpWeekend;

		public int AddGuildPoint_ExamTower;

		public int AddGuildPoint_OrdealTower;

		public int AddGuildPoint_HonorTower;

		/// <summary>
		/// The only float among these settings; every other field is an integer.
		/// </summary>
		public float AddContributePoint_Ratio;

		public int AddContributePoint_GuildRace;

		public int AddContributePoint_GuildMatchUpWeekdays;

		public int AddContributePoint_GuildMatchUpWeekend;

		public int Def_GuildSkill01_Index;

		public int Def_GuildSkill02_Index;

		public int Def_GuildSkill03_Index;

		public int Def_GuildSkill04_Index;

		public int Def_GuildBuff_Level;
	}

	public class GuildInfo : CSVLoader<GuildInfo_InfoData>
	{
		public GuildInfo()
			: base("GuildInfo", "Data/BaseLoadInfo")
		{
		}

		public override void SetData (ref string[] columns_)
		{
			int idx = 0;

			GuildInfo_InfoData info = new GuildInfo_InfoData ();

			// Reads 24 columns in a fixed order: four general settings, eleven guild point values,
			// a ratio, three contribution values, four default skill indexes and the buff level.
			info.MaxCount = int.Parse( columns_[idx++] );

			info.Rejoin_Time = int.Parse( columns_[idx++] );

			info.Create_Price = int.Parse( columns_[idx++] );

			info.Attendance_ResetTime = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_Adventure = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_TabooTower = int.Parse( columns_[idx++] );

			info.AddGuildPoint_StoryDungeon = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_CollectingDungeon = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_Arena = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_GuildRace = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_GuildMatchUpWeekdays = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_GuildMatchUpWeekend = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_ExamTower = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_OrdealTower = int.Parse ( columns_[idx++] );

			info.AddGuildPoint_HonorTower = int.Parse ( columns_[idx++] );

			// The invariant culture makes a ratio such as 0.5 read correctly under locales that
			// use a comma.
			info.AddContributePoint_Ratio = float.Parse ( columns_[idx++], System.Globalization.CultureInfo.InvariantCulture );

			info.AddContributePoint_GuildRace = int.Parse ( columns_[idx++] );

			info.AddContributePoint_GuildMatchUpWeekdays = int.Parse ( columns_[idx++] );

			info.AddContributePoint_GuildMatchUpWeekend = int.Parse ( columns_[idx++] );

			info.Def_GuildSkill01_Index = int.Parse ( columns_[idx++] );

			info.Def_GuildSkill02_Index = int.Parse ( columns_[idx++] );

			info.Def_GuildSkill03_Index = int.Parse ( columns_[idx++] );

			info.Def_GuildSkill04_Index = int.Parse ( columns_[idx++] );

			// After this column the record is complete, and a second row would reach the same key
			// below and make Add throw.
			info.Def_GuildBuff_Level = int.Parse(columns_[idx++] );

			// The one row is the guild setting that GetGuildInfo_InfoData looks up.
			_dictionary.Add ((int)eGuild_Info.Guild_Setting, info );
		}
	}
}
