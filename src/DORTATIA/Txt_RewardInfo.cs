/*
 * Reads reward text rows of index, mail icon, description and reward icon into records keyed by
 * RewardIndex, parsing every text column with false.
 */
namespace DORTATIA
{
    public class Txt_RewardInfoData
    {
        public int RewardIndex;
        public string MailIcon;
        public string RewardDes;
        public string RewardIcon;
    }

    public class Txt_RewardInfo : CSVLoader<Txt_RewardInfoData>
    {
        public Txt_RewardInfo()
            : base("Txt_RewardInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] columns_)
        {
            int column = 0;

            Txt_RewardInfoData data = new Txt_RewardInfoData();
            data.RewardIndex = ParseInt(columns_[column++]);
            data.MailIcon = ParseString(columns_[column++], false);
            data.RewardDes = ParseString(columns_[column++], false);
            data.RewardIcon = ParseString(columns_[column++], false);

            // The key is RewardIndex, so two rows sharing it make this Add throw
            // ArgumentException.
            _dictionary.Add(data.RewardIndex, data);
        }
    }
}
