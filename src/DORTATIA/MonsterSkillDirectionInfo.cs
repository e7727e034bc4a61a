/*
 * Loads monster skill direction rows into a multi-key table, where one skill index can hold
 * several SkillDrectionInfoData rows. Lookups return the whole list for a skill, a list filtered
 * by resource group, or, for a tool, one index-and-name entry per skill.
 */
using System.Collections.Generic;

namespace DORTATIA
{
    public class MonsterSkillDirectionInfo : CSVLoaderMultiKey<SkillDrectionInfoData>
    {
        //전투연출 CSV
        public MonsterSkillDirectionInfo()
            : base("Monster_SkillDirectionInfo", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Each row has thirteen cells. Skill_Index, Time and Resource_GroupID are parsed as
        /// integers and the rest are kept as text. Rows that share a Skill_Index are added under
        /// the same key.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            SkillDrectionInfoData TempData = new SkillDrectionInfoData();

            TempData.Skill_Index = int.Parse(_stat[idx++]);
            TempData.Skill_Name = _stat[idx++];
            TempData.Time = int.Parse(_stat[idx++]);
            TempData.Direction_Position = _stat[idx++];
            TempData.Play_Timing = _stat[idx++];
            TempData.Resource_Type = _stat[idx++];
            TempData.Loop_Type = _stat[idx++];
            TempData.Resource_GroupID = int.Parse(_stat[idx++]);
            TempData.Resource_Position = _stat[idx++];
            TempData.Resource_Lock = _stat[idx++];
            TempData.Resource_Name = _stat[idx++];
            TempData.Camera_Position = _stat[idx++];
            TempData.Reaction_Ani = _stat[idx++];

            _dictionary.Add(TempData.Skill_Index, TempData);
        }

        /// <summary>
        /// Returns the list GetData gives for the skill, or null when GetData gives null.
        /// </summary>
        public List<SkillDrectionInfoData> GetSkillDirectionInfoData(int Skill_ID)
        {
            List<SkillDrectionInfoData> list = GetData(Skill_ID);

            if (list != null)
            {
                return list;
            }

            return null;
        }

        /// <summary>
        /// Never returns null: an unknown skill yields an empty list. Matching keeps list order, so
        /// for a skill with rows in groups 1, 2, 1, asking for group 1 returns the first and third
        /// rows.
        /// </summary>
        public List<SkillDrectionInfoData> GetSkillDirectionResourceGroupID(int Skill_ID, int Resource_GroupID)
        {
            List<SkillDrectionInfoData> DirectionList = GetSkillDirectionInfoData(Skill_ID);
            List<SkillDrectionInfoData> retData = new List<SkillDrectionInfoData>();
            if (DirectionList == null)
            {
                return retData;
            }
            for (int i = 0; i < DirectionList.Count; i++)
            {
                SkillDrectionInfoData data = DirectionList[i];
                if (data.Resource_GroupID == Resource_GroupID)
                {
                    retData.Add(data);
                }
            }

            return retData;
        }


        // 툴에서 불러오기 위한 함수
        public List<SkillDrectionInfoData_Level> GetSkillDirectionLevelList()
        {
            List<SkillDrectionInfoData_Level> retlist = new List<SkillDrectionInfoData_Level>();

            // Walks the sorted table, so entries come out in ascending skill index. Index and name
            // are taken from only the first row of each list, so every stored list must hold at
            // least one row.
            System.Collections.Generic.SortedDictionary<int, List<SkillDrectionInfoData>> dicData = _dictionary.GetListAllForTool();
            foreach (System.Collections.Generic.KeyValuePair<int, List<SkillDrectionInfoData>> item in dicData)
            {
                SkillDrectionInfoData_Level SkillDrectionInfoData_Level = new SkillDrectionInfoData_Level();

                SkillDrectionInfoData itemTemp = item.Value[0];
                SkillDrectionInfoData_Level.Skill_Index = itemTemp.Skill_Index;
                SkillDrectionInfoData_Level.Skill_Name = itemTemp.Skill_Name;

                retlist.Add(SkillDrectionInfoData_Level);
            }

            return retlist;
        }
    }
}
