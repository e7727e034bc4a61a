using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// Mutable loader form of an item row; it is passed to the ItemInfo constructor, which copies
    /// it.
    /// </summary>
    public class ItemInfoParam
    {
        public ItemInfoParam()
        {
            Initialize();
        }



        public int ItemIndex { get; set; }                          // 아이템 인덱스

        public string ItemName { get; set; }                        // 아이템 이름

        public int ItemGrade { get; set; }                          // 아이템 등급

        public eItemType ItemType { get; set; }                     // 아이템 타입

        public eItemDeckSlotType SlotPosition { get; set; }         // 아이템 슬롯 타입

        public eItemMaterialType MaterialType { get; set; }         // 아이템 재료 타입

        public int SellPrice { get; set; }                          // 아이템 판매 가격

        public int MaxStackCount { get; set; }                      // 아이템 최대 스택 가능 수

        public int MaxReinforce { get; set; }                       // 아이템 최대 강화 수치

        public int MaxUltimateReinforce { get; set; }               // 아이템 최대 궁극기 강화 수치

        public int ReinforceExpRatio { get; set; }                  // 강화 재료로 사용 될 때 경험치 비율

        public int MinWeaponAttackPoint { get; set; }               // 최소 무기 접두 옵션 : 공격력

        public int MaxWeaponAttackPoint { get; set; }               // 최대 무기 접두 옵션 : 공격력

        public int MinDefencePoint { get; set; }                    // 최소 방어구 접두 옵션 : 방어력

        public int MaxDefencePoint { get; set; }                    // 최대 방어구 접두 옵션 : 방어력

        public int MinHealthPoint { get; set; }                     // 최소 장신구 접두 옵션 : 체력

        public int MaxHealthPoint { get; set; }                     // 최대 장신구 접두 옵션 : 체력

        public int SubOptionCount { get; set; }                     // 보조 옵션 수

        /// <summary>
        /// Zero means the item has no set option.
        /// </summary>
        public int SetIndex { get; set; }                           // 세트 옵션 인덱스

        

        /// <summary>
        /// Max in each enum marks an unset value. Numbers and strings are zeroed or emptied so that
        /// an unfilled param still builds an ItemInfo without nulls in ItemName.
        /// </summary>
        public void Initialize()
        {
            ItemIndex = 0;

            ItemName = string.Empty;

            ItemGrade = 0;

            ItemType = eItemType.Max;

            SlotPosition = eItemDeckSlotType.Max;

            MaterialType = eItemMaterialType.Max;

            SellPrice = 0;

            MaxStackCount = 0;

            MaxReinforce = 0;

            MaxUltimateReinforce = 0;

            ReinforceExpRatio = 0;

            MinWeaponAttackPoint = 0;

            MaxWeaponAttackPoint = 0;

            MinDefencePoint = 0;

            MaxDefencePoint = 0;

            MinHealthPoint = 0;

            MaxHealthPoint = 0;

            SubOptionCount = 0;

            SetIndex = 0;
        }
    }
}
