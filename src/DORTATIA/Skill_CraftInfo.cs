namespace DORTATIA
{
    using System.Collections.Generic;

    /// @ 스킬 제조 가격 정보
    public class Skill_CraftInfoData
    {
        public int Material_Skill_Index;    /// @ 재료 스킬 인덱스
        public int Material_Count; /// @ 재료 개수
        public int Craft_Price; /// @ 제조 가격
        public int Create_Skill_Index; /// @ 생성 스킬 인덱스
        public int Create_Count; /// @ 생성 개수
    }

    /// <summary>
    /// Keyed by the material skill index, so each material skill can have only one crafting recipe.
    /// </summary>
    public class Skill_CraftInfo : CSVLoader<Skill_CraftInfoData>
    {
        public Skill_CraftInfo() : base("Skill_CraftInfo", "Data/BaseLoadInfo") { }

        /// <summary>
        /// All five columns must be integers, because int.Parse throws on blanks.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            Skill_CraftInfoData data = new Skill_CraftInfoData();
            data.Material_Skill_Index = int.Parse(_stat[nIndex++]); /// @ 재료 스킬 인덱스
            data.Material_Count = int.Parse(_stat[nIndex++]); /// @ 재료 개수
            data.Craft_Price = int.Parse(_stat[nIndex++]); /// @ 제조 가격
            data.Create_Skill_Index = int.Parse(_stat[nIndex++]); /// @ 생성 스킬 인덱스
            data.Create_Count = int.Parse(_stat[nIndex++]); /// @ 생성 개수
            _dictionary.Add(data.Material_Skill_Index, data);
        }
    }

    /// @ 스킬 선택상자 정보
    public class SkillSelectBoxInfoData
    {
        public int index;    /// @ 선물상자 종류
        public int SkillIndex; /// @ 스킬 인덱스
    }

    /// <summary>
    /// Multi-key: one box index maps to every skill row listed under it, in table order.
    /// </summary>
    public class Skill_SelectBoxInfo : CSVLoaderMultiKey<SkillSelectBoxInfoData>
    {
        public Skill_SelectBoxInfo() : base("Skill_SelectBoxInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int nIndex = 0;
            SkillSelectBoxInfoData data = new SkillSelectBoxInfoData();
            data.index = ParseInt(columns_[nIndex++]); /// @ 선물상자 종류
            data.SkillIndex = ParseInt(columns_[nIndex++]); /// @ 스킬 인덱스

            // Repeated box indexes are collected into that box's list.
            _dictionary.Add(data.index, data);
        }

        /// <summary>
        /// Converts an empty list into null, so callers only need to check for null.
        /// </summary>
        public List<SkillSelectBoxInfoData> GetSkillSelectBoxInfoData(int index_)
        {
            List<SkillSelectBoxInfoData> data_ = GetData(index_);
            if (data_.IsNullOrEmpty()) return null;

            return data_;
        }
    }
}
