using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// Evolution recipe: the target item, the materials it consumes and the item it yields.
    /// </summary>
    public class ItemEvolutionInfoParam
    {
        public ItemEvolutionInfoParam()
        {
            Initialize();
        }

        public int TargetItemIndex { get; set; }            // 진화 대상 아이템 인덱스

        public int TargetItemGrade { get; set; }            // 진화 대상 아이템 등급

        public int MaterialItemIndex { get; set; }          // 재료 아이템 인덱스

        public int MaterialItemGrade { get; set; }          // 재료 아이템 등급

        public int MaterialCount { get; set; }              // 재료 아이템 개수

        /// <summary>
        /// Always zero unless the table sets a value.
        /// </summary>
        public int EvolutionPrice { get; set; }             // 진화에 필요한 재화 (골드) (현재 시스템상 불필요)

        public int CreateItemIndex {get;set;}               // 생성하는 아이템 인덱스

        public int CreateCount {get;set;}                   // 생성 아이템 개수

        public string Des {get;set;}                        // 설명

        /// <summary>
        /// Zero counts and indexes mean an empty recipe.
        /// </summary>
        public void Initialize()
        {
            TargetItemIndex = 0;

            TargetItemGrade = 0;

            MaterialItemIndex = 0;

            MaterialItemGrade = 0;

            MaterialCount = 0;

            EvolutionPrice = 0;

            CreateItemIndex = 0;

            CreateCount = 0;

            Des = string.Empty;
        }
    }
}
