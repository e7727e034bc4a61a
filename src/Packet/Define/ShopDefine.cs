namespace Packet.Define
{
    /// <summary>
    /// Shop values for gacha counts, discounts and list limits.
    /// </summary>
    public static class ShopDefine
    {

        /// <summary>
        /// The discounted price is price * 0.9, so 1000 becomes 900.
        /// </summary>
        public const double GachaDiscountPrice = 0.9;  // 뽑기 할인 상품 추가 계산값
        public const int COUNT_ONE = 1; // 1개 상품
        public const int COUNT_ELEVEN = 11; // 11개 상품

        private const int MAX_GOODS_CONTENS_COUNT = 5; //별도 컨텐츠 보상 최대 갯수
        public const int MAX_ADD_MAIL_COUNT_TO_SHOP = 6;

        public const int MAX_POPUP_CHILD_COUNT = 7; // 팝업 자식 리스트 최대 갯수

        public const int MAX_SALE_TARGET_POPUP_LINK_COUNT = 5; // 타겟세일 팝업 링크 리스트 최대 갯수

        public const int DIRT_SPOON_GRADE = 0;


        /// <summary>
        /// String keys for single and 11-pull skill and item draws.
        /// </summary>
        public const string SKILL_ONE = "SkillOne";
        public const string SKILL_ELEVEN = "SkillEleven";

        public const string ITEM_ONE = "ItemOne";
        public const string ITEM_ELEVEN = "ItemEleven";
    }
}
