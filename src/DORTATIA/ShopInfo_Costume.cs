/*
 * Reads rows of the costume shop table into ShopInfo_CostumeData, groups them under their
 * character target, and lets callers find a row by costume index across every group.
 */
using UnityEngine;

namespace DORTATIA
{
    /// @ 캐릭터 코스튬 정보
    public class ShopInfo_Costume : CSVLoaderMultiKey<ShopInfo_CostumeData>
    {
        public ShopInfo_Costume() : base("ShopInfo_Costume", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            int nIndex = 0;
            ShopInfo_CostumeData data = new ShopInfo_CostumeData();
            data.CharacterTarget = ParseEnum<Packet.DataType.eCharacterTarget>(column_[nIndex++]); /// @ 캐릭터 타겟
            data.ShopIndex = ParseInt(column_[nIndex++]);    /// @ 상점 인덱스
            data.SellType = ParseEnum<Packet.Define.eCostumeSellType>(column_[nIndex++]); /// @ 판매 유형
            data.MoneyType = ParseEnum<Packet.Define.eCostumeMoneyType>(column_[nIndex++]); /// @ 재화 종류
            data.Price = ParseInt(column_[nIndex++]);     /// @ 판매 금액
            data.CostumeIndex = ParseInt(column_[nIndex++]); /// @ 코스튬 인덱스
            // The target enum is cast to int to serve as the group key, so costumes for the same
            // character target share one list.
            _dictionary.Add((int)data.CharacterTarget, data);
        }

        /// <summary>
        /// Walks the groups in enumerator order and returns the first row whose CostumeIndex
        /// matches. It returns null when no group holds that costume index.
        /// </summary>
        public ShopInfo_CostumeData GetData(int costumeIndex_)
        {
            var enumetr = _dictionary.GetEnumerator();
            while (enumetr.MoveNext())
            {
                var findData = enumetr.Current.Value.Find(data => data.CostumeIndex == costumeIndex_);
                if (findData != null)
                {
                    return findData;
                }
            }
            return null;
        }
    }
}
