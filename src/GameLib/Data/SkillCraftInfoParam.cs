using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// Skill craft recipe: material skills and gold in, created skills out.
    /// </summary>
    public class SkillCraftInfoParam
    {
        public SkillCraftInfoParam()
        {
            Initialize();
        }

        public int MaterialSkillIndex { get; set; }        // 재료 스킬 인덱스

        public int MaterialCount { get; set; }             // 재료 스킬 개수

        public int CraftPrice { get; set; }                // 스킬 조합에 필요한 재회 (골드)

        public int CreateSkillIndex { get; set; }          // 생성하는 스킬 인덱스

        public int CreateCount { get; set; }               // 생성 스킬 개수

        public string Des { get; set; }                    // 설명

        /// <summary>
        /// Zero counts and indexes mean an empty recipe.
        /// </summary>
        public void Initialize()
        {
            MaterialSkillIndex = 0;

            MaterialCount = 0;

            CraftPrice = 0;

            CreateSkillIndex = 0;

            CreateCount = 0;

            Des = string.Empty;
        }
    }
}
