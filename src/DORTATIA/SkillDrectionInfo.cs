namespace DORTATIA
{
    using System.Collections.Generic;
    
    /// @ 스킬 명령 정보
    public class SkillDrectionInfoData
    {
        /// @ 스킬 연출 정보
        public int Skill_Index; /// @ 스킬 연출 인덱스
        public string Skill_Name; /// @ 스킬 명칭
        public int Time; /// @ 지속 시간
        public string Direction_Position; /// @ 연출 위치
        public string Play_Timing; /// @ 실행 시간 
        public string Resource_Type; /// @ 리소스 종류 
        public string Voice_Type; /// @ 음성 종류 
        public string Loop_Type; /// @ 순환 종류 
        public int Resource_GroupID; /// @ 리소스 그룹 ID 
        public string Resource_Position; /// @ 리소스 위치 
        public string Resource_Lock; /// @ 리소스 잠금 
        public string Resource_Name; /// @ 리소스 이름 
        public string Camera_Position; /// @ 카메라 좌표 
        public string Reaction_Ani; /// @ 반응 동작 이름
        // Columns of the other version's sheet (ObjectSkillSlot); SetData leaves them empty.
        public string Loop;
        public string Loop_Skef;
    }

    /// <summary>
    /// Holds a list that nothing here reads or writes.
    /// </summary>
    public class SkillDirectionInfoDataList
    {
        private List<SkillDrectionInfoData> _skillDirectionInfoList;
    }

    /// <summary>
    /// One entry per skill index, used to list the skills that have presentation rows.
    /// </summary>
    public class SkillDrectionInfoData_Level
    {
        public int Skill_Index; /// @ 스킬 인덱스
        public string Skill_Name; /// @ 스킬 명칭
    }

    /// <summary>
    /// Several presentation rows can share one skill index, and each is kept in that skill's list.
    /// </summary>
    public class SkillDirectionInfo : CSVLoaderMultiKey<SkillDrectionInfoData>
    {
        public SkillDirectionInfo() : base("SkillDirectionInfo", "Data/BaseLoadInfo") { }

        /// <summary>
        /// Integer columns use int.Parse directly, so a blank or non-numeric cell throws here
        /// instead of falling back to a default.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            
            SkillDrectionInfoData data = new SkillDrectionInfoData();
            data.Skill_Index = int.Parse(_stat[nIndex++]); /// @ 스킬연출 인덱스
            data.Skill_Name = _stat[nIndex++]; /// @ 스킬 명칭
            data.Time = int.Parse(_stat[nIndex++]); /// @ 지속 시간
            data.Direction_Position = _stat[nIndex++]; /// @ 연출 위치
            data.Play_Timing = _stat[nIndex++]; /// @ 실행 시간
            data.Resource_Type = _stat[nIndex++]; /// @ 리소스 종류
            data.Voice_Type = _stat[nIndex++]; /// @ 음성종류
            data.Loop_Type = _stat[nIndex++]; /// @ 순환 종류
            data.Resource_GroupID = int.Parse(_stat[nIndex++]); /// @ 리소스 그룹 ID
            data.Resource_Position = _stat[nIndex++]; /// @ 리소스 위치
            data.Resource_Lock = _stat[nIndex++]; /// @ 리소스 잠금
            data.Resource_Name = _stat[nIndex++]; /// @ 리소스 이름
            data.Camera_Position = _stat[nIndex++]; /// @ 카메라 좌표
            data.Reaction_Ani = _stat[nIndex++]; /// @ 반응 동작 이름

            // Keyed by skill index. Rows with the same index are appended to one list rather than
            // replacing each other.
            _dictionary.Add(data.Skill_Index, data);
        }

        /// @ 스킬 인덱스 스킬 정보 가져오기
        public List<SkillDrectionInfoData> GetSkillDirectionInfoData(int Skill_ID)
        {
            // Null when the skill has no presentation rows.
            List<SkillDrectionInfoData> pSkillDirectionInfoData = GetData(Skill_ID);

            if (pSkillDirectionInfoData != null)
            {
                // 스킬 테이블 확인
                return pSkillDirectionInfoData;
            }
            return null;
        }

        /// @ 스킬 인덱스 스킬 정보 가져오기
        public List<SkillDrectionInfoData> GetSkillDirectionResourceGroupID(int Skill_ID, int Resource_GroupID)
        {
            // Null when the skill index has no rows; the loop then adds nothing.
            List<SkillDrectionInfoData> pSkillDirectionResourceGroup = GetSkillDirectionInfoData(Skill_ID);
            List<SkillDrectionInfoData> resourceGroupList = new List<SkillDrectionInfoData>();
            // Keeps the table order of the matching rows. Returns an empty list when no row has
            // the group ID.
            for(int i = 0; pSkillDirectionResourceGroup != null && i< pSkillDirectionResourceGroup.Count; i++)
            {
                SkillDrectionInfoData info = pSkillDirectionResourceGroup[i];
                if (info.Resource_GroupID == Resource_GroupID)
                {
                    resourceGroupList.Add(info);
                }
            }
            return resourceGroupList;
        }

        /// @ 스킬 인덱스 스킬 정보 중에 발사체인 지 확인
        public SkillDrectionInfoData IsGetSkillDirectionResourceGroupIDForBulletType(int Skill_ID, int Resource_GroupID)
        {
            // Null when the skill index has no rows, which yields null below.
            List<SkillDrectionInfoData> pSkillDirectionResourceGroup = GetSkillDirectionInfoData(Skill_ID);
            List<SkillDrectionInfoData> resourceGroupList = new List<SkillDrectionInfoData>();
            for (int i = 0; pSkillDirectionResourceGroup != null && i < pSkillDirectionResourceGroup.Count; i++)
            {
                SkillDrectionInfoData info = pSkillDirectionResourceGroup[i];
                if (info.Resource_GroupID == Resource_GroupID)
                {
                    // Returns the first row in the group whose resource type parses as Bullet, or
                    // null if there is none.
                    if(GameUtil.StringToEnum<RESOURCE_TYPE>(info.Resource_Type) == RESOURCE_TYPE.Bullet)
                        return info;
                }
            }
            return null;
        }
        /// @ 스킬 연출 레벨 리스트 가져오기
        public List<SkillDrectionInfoData_Level> GetSkillDirectionLevelList()
        {
            List<SkillDrectionInfoData_Level> pSkillDirectionLevelList = new List<SkillDrectionInfoData_Level>();
            // The sorted dictionary yields skills in ascending index order, so the returned list
            // follows that order.
            SortedDictionary<int, List<SkillDrectionInfoData>> all = _dictionary.GetListAllForTool();
            foreach(var listData in all)
            {
                SkillDrectionInfoData_Level level = new SkillDrectionInfoData_Level();
                // Takes the name from the first row of each skill. Assumes no skill list is empty.
                SkillDrectionInfoData data = listData.Value[0];
                level.Skill_Index = data.Skill_Index;
                level.Skill_Name = data.Skill_Name;
                pSkillDirectionLevelList.Add(level);
            }
            return pSkillDirectionLevelList;
        }

    }

}
