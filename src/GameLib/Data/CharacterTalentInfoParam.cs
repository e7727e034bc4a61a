/*
 * Holds one talent row as mutable properties: an index, a talent type with its value and level, a
 * point cost, a linked index, a cash-purchase flag with its price, and icon and description
 * strings. The constructor runs Initialize, and callers can run Initialize again to clear a reused
 * instance before refilling it.
 */
using Packet.DataType;
using System;

namespace GameLib.Data
{
    public class CharacterTalentInfoParam
    {
        public CharacterTalentInfoParam()
        {
            Initialize();
        }
        

        #region BaseData

        public int TalentIndex { get; set; }                   // 직군 특성 인덱스          

        public eCharacterTalent Type { get; set; }             // 직군 특성 이름

        public int TypeValue { get; set; }                     // 특성 실제 값

        public int TypeLevel { get; set; }                     // 특성 레벨

        public int ActivePoint { get; set; }                   // 특성 포인트

        public int NextTalentIndex { get; set; }               // 선행 인덱스

        public bool PurchaseCash { get; set; }                 // 캐쉬를 사용하여 구매할지 여부 

        public int CashPirce { get; set; }                     // 캐쉬 가격

        public string IconResource { get; set; }               // 아이콘 리소스

        public string Des { get; set; }                        // 설명

        #endregion


        public void Initialize()
        {
            TalentIndex = 0;

            Type = eCharacterTalent.Max;

            TypeLevel = 0;

            TypeLevel = 0;

            ActivePoint = 0;

            NextTalentIndex = 0;

            PurchaseCash = false;

            CashPirce = 0;

            // Both strings start empty rather than null, so display code can read them without a
            // null check.
            IconResource = string.Empty;

            Des = string.Empty;
        }
    }
}
