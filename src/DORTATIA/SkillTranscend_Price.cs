namespace DORTATIA
{
    /// @ 스킬 초월 가격 정보
    public class SkillTranscend_PriceData
    {
        public int MaxLv;    /// @ 초월 레벨
        public int Price; /// @ 초월 가격
        public int Change_MaxLv; /// @ 변경 후 초월 레벨
    }

    /// <summary>
    /// Keyed by the current transcend level. Each row gives the price and the level after
    /// transcending.
    /// </summary>
    public class SkillTranscend_Price : CSVLoader<SkillTranscend_PriceData>
    {
        public SkillTranscend_Price() : base("SkillTranscend_Price", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillTranscend_PriceData data = new SkillTranscend_PriceData();
            data.MaxLv = int.Parse(_stat[nIndex++]); /// @ 초월 레벨
            data.Price = int.Parse(_stat[nIndex++]); /// @ 초월 가격
            data.Change_MaxLv = int.Parse(_stat[nIndex++]); /// @ 변경 후 초월 레벨 업데이트
            _dictionary.Add(data.MaxLv, data);
        }
    }


}
