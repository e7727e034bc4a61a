/*
 * Loads the MonsterInfo table from Data/BattleLoadInfo into MonsterInfoData records keyed by
 * monster index. For each monster it also builds up to three AI pattern tables named in its AI
 * columns. SetData reads the 72 cells of a row strictly in order, converting numbers with
 * int.Parse or invariant float.Parse and enum cells with GameUtil.StringToEnum. It builds the AI
 * list before storing the record, and GetMonsterInfoData returns null for an unknown index.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Holds one monster row. Death_Flag, the passive HP thresholds and the immunity columns are
    /// kept as raw strings, so any reading of them happens in the code that uses these fields.
    /// </summary>
    public class MonsterInfoData
    {
        public int Monster_Index;
        public string Grade;
        public int Level;
        public string Name;
        public string Resource;
        public float FX_Scale;
        public MONSTER_MOVE_TYPE Move_Type;
        public float Move_Speed;
        public string Spawn_FX;
        public string Spawn_Sound;
        public string Death_FX;
        public string Death_Sound;
        public string Delete_FX;
        public string Reaction_FX;
        public string Reaction_Sound;
        public int DropGold_Min;
        public int DropGold_Max;
        public int Dead_EXP;
        public int HealthPoint;
        public int AttackPoint;
        public int DefencePoint;
        public int Accuracy;
        public int Critical;
        public int Critical_Damage;
        public int Effect_Accuracy;
        public int Evasion;
        public int Block;
        public int Effect_Resist;
        public int Justice_Resist;
        public int Proprieties_Resist;
        public int Benevolence_Resist;
        public int Wisdom_Resist;
        public string Death_Flag;
        public int Search_Area;
        public float Battle_Distance;
        public int Battle_Rate;
        public int ATK_Speed;
        public string AI_100;
        public string AI_60;
        public string AI_30;
        public int ConditionAI;
        public string Passive01_Enable_HP;
        public string Passive01_Disable_HP;
        public string Passive02_Enable_HP;
        public string Passive02_Disable_HP;
        public string Passive03_Enable_HP;
        public string Passive03_Disable_HP;
        public int Normal_Attack_01;
        public int Normal_Attack_02;
        public int Active01_SkillIndex;
        public int Active02_SkillIndex;
        public int Active03_SkillIndex;
        public int Active04_SkillIndex;
        public int Active05_SkillIndex;
        public int Active06_SkillIndex;
        public int Active07_SkillIndex;
        public int Passive01_SkillIndex;
        public int Passive02_SkillIndex;
        public int Passive03_SkillIndex;
        public string Push_Immune;
        public string Pull_Immune;
        public string KnockBack_Immune;
        public string KnockDown_Immune;
        public string AirBone_Immune;
        public string AllDebuff_Immune;
        public string Stun_Immune;
        public string Paralysis_Immune;
        public string Sleep_Immune;
        public string Slience_Immune;
        public string Blockade_Immune;
        public string Lethargy_Immune;
        public MONSTER_SHADER_TYPE Shader_Type;

        /// <summary>
        /// Filled by SetData from AI_100, AI_60 and AI_30 in that order, skipping empty names, so a
        /// list position does not always match a column.
        /// </summary>
        public List<Mon_AI_PatternInfo> Mon_AI_Pattern;
    }

    public class MonsterInfo : CSVLoader<MonsterInfoData>
    {
        public MonsterInfo()
            : base("MonsterInfo", "Data/BattleLoadInfo")
        {
        }

        /// <summary>
        /// Cells are consumed by a zero-based running index, and Shader_Type is cell 71. A row
        /// therefore needs at least 72 cells, or the array access throws IndexOutOfRangeException.
        /// Inserting a column in the file means inserting a read at the same position here.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            MonsterInfoData TempData = new MonsterInfoData();

            TempData.Monster_Index = int.Parse(_stat[idx++]);
            TempData.Grade = _stat[idx++];
            TempData.Level = int.Parse(_stat[idx++]);
            TempData.Name = _stat[idx++];
            TempData.Resource = _stat[idx++];
            // FX_Scale, Move_Speed and Battle_Distance use float.Parse with the invariant culture,
            // so the decimal separator does not depend on the device locale.
            TempData.FX_Scale = float.Parse(_stat[idx++], CultureInfo.InvariantCulture);
            // Move_Type and Shader_Type are the only enum cells, and both go through
            // GameUtil.StringToEnum instead of the base loader's ParseEnum.
            TempData.Move_Type = GameUtil.StringToEnum<MONSTER_MOVE_TYPE>(_stat[idx++]);
            TempData.Move_Speed = float.Parse(_stat[idx++], CultureInfo.InvariantCulture);
            TempData.Spawn_FX = _stat[idx++];
            TempData.Spawn_Sound = _stat[idx++];
            TempData.Death_FX = _stat[idx++];
            TempData.Death_Sound = _stat[idx++];
            TempData.Delete_FX = _stat[idx++];

            TempData.Reaction_FX = _stat[idx++];
            TempData.Reaction_Sound = _stat[idx++];

            // Gold and experience rewards. The min and max are separate cells, and nothing here
            // checks that the min does not exceed the max.
            TempData.DropGold_Min = int.Parse(_stat[idx++]);
            TempData.DropGold_Max = int.Parse(_stat[idx++]);
            TempData.Dead_EXP = int.Parse(_stat[idx++]);

            TempData.HealthPoint = int.Parse(_stat[idx++]);
            TempData.AttackPoint = int.Parse(_stat[idx++]);
            TempData.DefencePoint = int.Parse(_stat[idx++]);

            TempData.Accuracy = int.Parse(_stat[idx++]);
            TempData.Critical = int.Parse(_stat[idx++]);
            TempData.Critical_Damage = int.Parse(_stat[idx++]);
            TempData.Effect_Accuracy = int.Parse(_stat[idx++]);
            TempData.Evasion = int.Parse(_stat[idx++]);
            TempData.Block = int.Parse(_stat[idx++]);
            TempData.Effect_Resist = int.Parse(_stat[idx++]);
            TempData.Justice_Resist = int.Parse(_stat[idx++]);
            TempData.Proprieties_Resist = int.Parse(_stat[idx++]);
            TempData.Benevolence_Resist = int.Parse(_stat[idx++]);
            TempData.Wisdom_Resist = int.Parse(_stat[idx++]);
            TempData.Death_Flag = _stat[idx++];
            TempData.Search_Area = int.Parse(_stat[idx++]);
            TempData.Battle_Distance = float.Parse(_stat[idx++], CultureInfo.InvariantCulture);
            TempData.Battle_Rate = int.Parse(_stat[idx++]);
            TempData.ATK_Speed = int.Parse(_stat[idx++]);
			// Cells 37 to 39 hold the AI pattern table names used by the loop below. An empty cell
			// means that step has no table.
			TempData.AI_100 = _stat[idx++];
			TempData.AI_60 = _stat[idx++];
			TempData.AI_30 = _stat[idx++];
			TempData.ConditionAI = int.Parse(_stat[idx++]);
            // The passive HP enable and disable values stay as text, so an empty cell is accepted
            // here, where an int.Parse column would throw.
            TempData.Passive01_Enable_HP = _stat[idx++];
            TempData.Passive01_Disable_HP = _stat[idx++];
			TempData.Passive02_Enable_HP = _stat[idx++];
			TempData.Passive02_Disable_HP = _stat[idx++];
			TempData.Passive03_Enable_HP = _stat[idx++];
			TempData.Passive03_Disable_HP = _stat[idx++];
            // Two normal attacks, seven active skill indices and three passive skill indices fill
            // cells 47 to 58. They are all parsed as integers, so blank cells are not accepted.
            TempData.Normal_Attack_01 = int.Parse(_stat[idx++]);
            TempData.Normal_Attack_02 = int.Parse(_stat[idx++]);
            TempData.Active01_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active02_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active03_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active04_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active05_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active06_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Active07_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Passive01_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Passive02_SkillIndex = int.Parse(_stat[idx++]);
            TempData.Passive03_SkillIndex = int.Parse(_stat[idx++]);
            // Twelve immunity columns, cells 59 to 70, stored as raw text.
            TempData.Push_Immune = _stat[idx++];
            TempData.Pull_Immune = _stat[idx++];
            TempData.KnockBack_Immune = _stat[idx++];
            TempData.KnockDown_Immune = _stat[idx++];
            TempData.AirBone_Immune = _stat[idx++];
            TempData.AllDebuff_Immune = _stat[idx++];
            TempData.Stun_Immune = _stat[idx++];
            TempData.Paralysis_Immune = _stat[idx++];
            TempData.Sleep_Immune = _stat[idx++];
            TempData.Slience_Immune = _stat[idx++];
            TempData.Blockade_Immune = _stat[idx++];
            TempData.Lethargy_Immune = _stat[idx++];
            TempData.Shader_Type = GameUtil.StringToEnum<MONSTER_SHADER_TYPE>(_stat[idx++]);

			// A new list is made per monster, so records never share AI pattern objects, even when
			// they name the same file.
			TempData.Mon_AI_Pattern = new List<Mon_AI_PatternInfo>();
			
			int stepCount = 0;
			string aiFileName = string.Empty;
			// Steps 0, 1 and 2 pick AI_100, AI_60 and AI_30. With AI_100 empty, AI_60 "A" and
			// AI_30 "B", the list ends as [A, B], so A sits at position 0.
			for(stepCount = 0; stepCount < 3; stepCount++)
			{
				switch( stepCount )
				{
				case 0:
					aiFileName = TempData.AI_100;
					break;
				case 1:
					aiFileName = TempData.AI_60;
					break;
				case 2:
					aiFileName = TempData.AI_30;
					break;
				}
				
				if(aiFileName.Length > 0)
				{
					// Each non-empty name constructs its own Mon_AI_PatternInfo for that table
					// under Data/Monster_AI.
					Mon_AI_PatternInfo newAI = new Mon_AI_PatternInfo(aiFileName, "Data/Monster_AI");
					if(newAI != null)
						TempData.Mon_AI_Pattern.Add(newAI);	
				}
			}

            // The record is stored only after its AI list is built, so an exception while building
            // a pattern leaves this monster out of the table.
            _dictionary.Add(TempData.Monster_Index, TempData);
        }

        /// <summary>
        /// Returns the record for the index, or null when none was loaded, so callers must check
        /// for null.
        /// </summary>
        public MonsterInfoData GetMonsterInfoData(int Monster_Index)
        {
            MonsterInfoData monsterInfoData;
            if (_dictionary.TryGetValue(Monster_Index, out monsterInfoData))
            {
                return monsterInfoData;
            }

            return null;
        }
    }
}
