/*
 * Loads enemy stat rows for dungeons keyed by Index, reading a fixed sequence of stats, resilience
 * factors and skill slots.
 */
using UnityEngine;
using Packet.DataType;
using System;

namespace DORTATIA
{
	//' ==================================================
	//' class : Dungeon_EnemyInfoData
	//' date   : 2015.03.30
	//' 던전 적 정보 클래스
	//' ==================================================
	public class Dungeon_EnemyInfoData
	{
		public int				Index;					//Index

		public int				Character;				//Character

		public int				HealthPoint;			//HealthPoint

		public int				AttackPoint;			//AttackPoint

		public int				DefencePoint;			//DefencePoint

		public int				Accuracy;				//Accuracy

		public int				Critical;				//Critical

		public int				Critical_Damage;		//Critical_Damage

		public int				Effect_Accuracy;		//Effect_Accuracy

		public int				Evasion;				//Evasion

		public int				Block;					//Block

		public int				Effect_Resist;			//Effect_Resist

		public int				Justice_Resist;			//Justice_Resist

		public int				Proprieties_Resist;		//Proprieties_Resist

		public int				Benevolence_Resist;		//Benevolence_Resist

		public int				Wisdom_Resist;			//Wisdom_Resist

		public float			Dmg_Resilience;			//Dmg_Resilience

		public float			Heal_Resilience;		//Heal_Resilience

		public float			HP_Resilience;			//HP_Resilience

		public float			DEF_Resilience;			//DEF_Resilience

		public int 				NormalAttack_Skill_Index;//NormalAttack_Skill_Index

		/// <summary>
		/// The length of this array sets how many active skill columns SetData reads, so resizing
		/// it shifts every later column.
		/// </summary>
		public int[]			arrActiveSkill = new int[6]; //Arr ActiveSkill

		/// <summary>
		/// Likewise its three entries consume three columns right after the active skills.
		/// </summary>
		public int[]			arrPassiveSkill = new int[3]; //Arr PassiveSkill

		public int				Default_Costume;	//Default_Costume
	}

	//' ==================================================
	//' class : Dungeon_EnemyInfo
	//' date   : 2015.03.30
	//' 던전 적 정보 Loader
	//' ==================================================
	public class Dungeon_EnemyInfo : CSVLoader<Dungeon_EnemyInfoData>
	{
		public Dungeon_EnemyInfo()
			: base("Dungeon_EnemyInfo", "Data/BaseLoadInfo")
		{
		}
		
		#region override function
		/// <summary>
		/// Needs at least 31 columns: index, character, fourteen integer stats, four resilience
		/// floats, the normal attack skill, six active skills, three passive skills and the default
		/// costume. A shorter row runs past the end of fields_.
		/// </summary>
		public override void SetData (ref string[] fields_)
		{
			int idx = 0;
			
			Dungeon_EnemyInfoData info = new Dungeon_EnemyInfoData ();

			info.Index = ParseInt( fields_[idx++] );

			info.Character = ParseInt( fields_[idx++] );

			info.HealthPoint = ParseInt( fields_[idx++] );

		 	info.AttackPoint = ParseInt( fields_[idx++] );

			info.DefencePoint = ParseInt( fields_[idx++] );

			info.Accuracy = ParseInt( fields_[idx++] );

			info.Critical = ParseInt( fields_[idx++] );

			info.Critical_Damage = ParseInt( fields_[idx++] );

			info.Effect_Accuracy = ParseInt( fields_[idx++] );

			info.Evasion = ParseInt( fields_[idx++] );

			info.Block = ParseInt( fields_[idx++] );

			info.Effect_Resist = ParseInt( fields_[idx++] );

			info.Justice_Resist = ParseInt( fields_[idx++] );

			info.Proprieties_Resist = ParseInt( fields_[idx++] );

			info.Benevolence_Resist = ParseInt( fields_[idx++] );

			info.Wisdom_Resist = ParseInt( fields_[idx++] );

			info.Dmg_Resilience = ParseFloat( fields_[idx++]);

			info.Heal_Resilience = ParseFloat( fields_[idx++]);

			info.HP_Resilience = ParseFloat( fields_[idx++]);

			info.DEF_Resilience = ParseFloat( fields_[idx++]);

			info.NormalAttack_Skill_Index =ParseInt(fields_[idx++]);

			// With the arrays as declared, active skills come from columns 21 to 26, counting from
			// 0, and passive skills from columns 27 to 29.
			for (int i = 0; i < info.arrActiveSkill.Length; i++) 
			{
				info.arrActiveSkill[i] = ParseInt( fields_[idx++] );
			}
			
			for (int i = 0; i < info.arrPassiveSkill.Length; i++) 
			{
				info.arrPassiveSkill[i] = ParseInt( fields_[idx++] );
			}

			// Read from column 30, right after the last passive skill.
			info.Default_Costume = ParseInt(fields_[idx++]);

			// Index is the key, so two rows with one Index make Add throw.
			_dictionary.Add (info.Index, info);
		}
		#endregion
	}
}
