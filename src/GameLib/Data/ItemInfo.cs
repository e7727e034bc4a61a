using Packet.DataType;

namespace GameLib.Data
{
    /// <summary>
    /// Read-only item record; every value is copied once from an ItemInfoParam, so later edits to
    /// that param do not reach it.
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// Leaves every property at its type default: zero, null for Item_Name and the zero member
        /// of each enum.
        /// </summary>
        public ItemInfo()
        {

        }

        /// <summary>
        /// Copies field by field with no checks, so the min/max pairs and counts arrive exactly as
        /// the param holds them.
        /// </summary>
        public ItemInfo(ItemInfoParam itemInfoParam)
        {
            // Properties have private setters, so these constructor assignments are the only place
            // the values are set.
            Item_Index = itemInfoParam.ItemIndex;
            Item_Name = itemInfoParam.ItemName;
            Item_Grade = itemInfoParam.ItemGrade;
            Item_Type = itemInfoParam.ItemType;
            Slot_Position = itemInfoParam.SlotPosition;
            Sell_Price = itemInfoParam.SellPrice;
            Material_Type = itemInfoParam.MaterialType;
            Max_StackCount = itemInfoParam.MaxStackCount;
            Max_Reinforce = itemInfoParam.MaxReinforce;
            Max_UltimateReinforce = itemInfoParam.MaxUltimateReinforce;
            Reinforce_Exp_Ratio = itemInfoParam.ReinforceExpRatio;
            // Weapon attack, defence and health each come as a min/max pair; nothing here makes
            // sure min is at most max.
            Min_WeaponAttackPoint = itemInfoParam.MinWeaponAttackPoint;
            Max_WeaponAttackPoint = itemInfoParam.MaxWeaponAttackPoint;
            Min_HealthPoint = itemInfoParam.MinHealthPoint;
            Max_HealthPoint = itemInfoParam.MaxHealthPoint;
            Min_DefencePoint = itemInfoParam.MinDefencePoint;
            Max_DefencePoint = itemInfoParam.MaxDefencePoint;
            Sub_Option_Count = itemInfoParam.SubOptionCount;
            // Set_Index links to the set option table; zero is what ItemInfoParam.Initialize
            // leaves when no set is loaded.
            Set_Index = itemInfoParam.SetIndex;
        }

        #region BaseData

        public int Item_Index { get; private set; }                     // 아이템 인덱스
        public string Item_Name { get; private set; }                   // 아이템 이름
        public int Item_Grade { get; private set; }                     // 아이템 등급

        public eItemType Item_Type { get; private set; }                // 아이템 타입
        public eItemDeckSlotType Slot_Position { get; private set; }    // 아이템 슬롯 타입
        public eItemMaterialType Material_Type { get; private set; }   // 아이템 재료 타입

        public int Sell_Price { get; private set; }                     // 아이템 판매 가격
        public int Max_StackCount { get; private set; }                 // 아이템 최대 스택 가능 수

        public int Max_Reinforce { get; private set; }                  // 아이템 최대 강화 수치
        public int Max_UltimateReinforce { get; private set; }          // 아이템 최대 궁극기 강화 수치
        public int Reinforce_Exp_Ratio { get; private set; }            // 강화 재료로 사용 될 때 경험치 비율

        public int Min_WeaponAttackPoint { get; private set; }          // 최소 무기 접두 옵션 : 공격력
        public int Max_WeaponAttackPoint { get; private set; }          // 최대 무기 접두 옵션 : 공격력

        public int Min_DefencePoint { get; private set; }               // 최소 방어구 접두 옵션 : 방어력
        public int Max_DefencePoint { get; private set; }               // 최대 방어구 접두 옵션 : 방어력

        public int Min_HealthPoint { get; private set; }                // 최소 장신구 접두 옵션 : 체력
        public int Max_HealthPoint { get; private set; }                // 최대 장신구 접두 옵션 : 체력

        public int Sub_Option_Count { get; private set; }               // 보조 옵션 수

        public int Set_Index { get; private set; }                      // 세트 인덱스
        #endregion
    }
}
