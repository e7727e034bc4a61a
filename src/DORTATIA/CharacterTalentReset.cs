/*
 * Loads talent reset costs, one row per reset count keyed by ResetCount, with the payment kind
 * parsed as an enum, and reports how many rows exist.
 */
using Packet.DataType;

namespace DORTATIA
{
    //' ==================================================
    //' class : CharTalentResetInfoData
    //' date   : 2015.04.10
    //' 캐릭터 탤런트 재설정 클래스
    //' ==================================================
    public class CharTalentResetInfoData
    {
        public int			    ResetCount;				// 재설정 횟수
        
        public ePriceType       PriceType;              // 지불방법[캐쉬or골드]
        
        public int			    PriceValue;	            // 재설정 비용
        
    }

    //' ==================================================
    //' class : Character_Talent_Reset
    //' date   : 2015.04.10
    //' 캐릭터 탤런트 재설정 Loader
    //' ==================================================
    public class Character_Talent_Reset : CSVLoader<CharTalentResetInfoData>
    {
        public Character_Talent_Reset()
            : base("Character_Talent_Reset", "Data/BaseLoadInfo")
        {
        }

        #region override function
        public override void SetData(ref string[] columns_)
        {
            int idx = 0;

            CharTalentResetInfoData info    = new CharTalentResetInfoData ();
            info.ResetCount                 = ParseInt( columns_[idx++] );
            info.PriceType                  = ParseEnum<ePriceType> ( columns_[idx++], true );
            info.PriceValue                 = ParseInt( columns_[idx++] );

            // A repeated ResetCount makes Add throw, so each count has one price.
            _dictionary.Add (info.ResetCount, info);
        }
        #endregion

        /// <summary>
        /// Returns the row count, which matches the highest ResetCount only when counts run from 1
        /// without gaps; with counts 1, 2, 3 and 10 it returns 4.
        /// </summary>
        public int GetMaxCount()
        {
            return _dictionary.Count;
        }
    }
}
