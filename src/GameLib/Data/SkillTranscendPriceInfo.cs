namespace GameLib.Data
{
    /// <summary>
    /// Transcending is priced by the current max level; Change_MaxLv is the new cap it raises to.
    /// </summary>
    public class SkillTranscendPriceInfo
    {
        public SkillTranscendPriceInfo(int maxLv, int price, int changeMaxLv)
        {
            this.MaxLv = maxLv;
            this.Price = price;
            this.Change_MaxLv = changeMaxLv;
        }

        /// <summary>
        /// 초월 MaxLevel
        /// </summary>
        public int MaxLv { get; private set; }

        /// <summary>
        /// 초월 가격
        /// </summary>
        public int Price { get; private set; }

        /// <summary>
        /// 변경 최대 Lv
        /// </summary>
        public int Change_MaxLv { get; private set; }
    }
}
