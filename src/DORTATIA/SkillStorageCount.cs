namespace DORTATIA
{
    using Packet.DataType;

    /// @ 스킬저장소 정보
    public class SkillStorageCountData
    {
        public int MaxSkillStorage;    /// @ 최대 스킬 저장소
        public int AddSkillStorage; /// @ 추가 스킬 저장소
        public ePriceType Price_Type;    /// @ 구매 비용 타입
        public int Price_Value; /// @ 구매 비용
    }

    /// <summary>
    /// Keyed by the maximum storage value. Each row gives the next expansion amount and its cost.
    /// </summary>
    public class SkillStorageCount : CSVLoader<SkillStorageCountData>
    {
        public SkillStorageCount() : base("SkillStorageCount", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] _stat)
        {
            int nIndex = 0;
            SkillStorageCountData data = new SkillStorageCountData();
            data.MaxSkillStorage = int.Parse(_stat[nIndex++]); /// @ 최대 스킬 저장소
            data.AddSkillStorage = int.Parse(_stat[nIndex++]); /// @ 추가 스킬 저장소
            // Price type is parsed through Util, unlike the other columns, which use int.Parse.
            data.Price_Type = Util.ParseEnum<ePriceType>(_stat[nIndex++], false, true);
            data.Price_Value = int.Parse(_stat[nIndex++]); /// @ 구매 비용

            // The maximum storage value must be unique across rows, since it is the key.
            _dictionary.Add(data.MaxSkillStorage, data);
        }
    }
}
