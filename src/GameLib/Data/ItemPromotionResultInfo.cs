using Packet.DataType;

namespace GameLib.Data {
        /// <summary>
        /// Result row of an item promotion check: the slot, grade and index chosen, with the rate
        /// adjusted for the proper max level.
        /// </summary>
        public class ItemPromotionResultInfo {
            /// <summary>
            /// Values are stored as given; Rate_Verify and Grade_Verify carry the error found
            /// against the proper max level.
            /// </summary>
            public ItemPromotionResultInfo(eItemDeckSlotType slotPosition, int itemGrade, int itemIndex, int rate, string itemName, int itemInfoGrade, string gradeVerify, float rateVerify) {
                Slot_Position = slotPosition;
                Item_Grade = itemGrade;
                Item_Index = itemIndex;
                Rate = rate;
                Item_Name = itemName;
                ItemInfo_Grade = itemInfoGrade;
                Grade_Verify = gradeVerify;
                Rate_Verify = rateVerify;
            }

            #region BaseData

            public eItemDeckSlotType Slot_Position { get; private set; }    // 아이템 슬롯 포지션
            public int Item_Grade { get; private set; }                     // 아이템 등급
            public int Item_Index { get; private set; }                     // 아이템 인덱스
            /// <summary>
            /// Integer rate after the max-level correction; Rate_Verify holds the error ratio as a
            /// float.
            /// </summary>
            public int Rate { get; private set; }                           // 적정 만렙을 보정한 실제 확률 값

            public string Item_Name { get; private set; }                   // 아이템 이름
            public int ItemInfo_Grade { get; private set; }                 // 아이템 등급
            public string Grade_Verify { get; private set; }                // 적정 만렙 수치에 따른 오차 검증 메시지
            public float Rate_Verify { get; private set; }                  // 적정 만렙 수치에 따른 오차 비율

            #endregion
        }
    }
