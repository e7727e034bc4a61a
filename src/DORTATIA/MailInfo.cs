using Packet;

namespace DORTATIA
{
    public class MailInfoData
    {
        public int index;
        public Packet.DataType.eMailType MailType;
        public string Des;
        public int RewardIndex;
        public string RewardIcon;
        public float Time;
    }

    public class MailInfo : CSVLoader<MailInfoData>
    {
        public MailInfo()
            : base("MailInfo", "Data/BaseLoadInfo")
        {
        }

        /// <summary>
        /// Time is parsed with float.Parse and follows the current culture, so the decimal
        /// separator in the CSV must match it.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            MailInfoData TempData = new MailInfoData();

            TempData.index = int.Parse(_stat[idx++]);
            TempData.MailType = ParseEnum<Packet.DataType.eMailType>(_stat[idx++], true);
            TempData.Des = _stat[idx++];
            TempData.RewardIndex = int.Parse(_stat[idx++]);
            TempData.RewardIcon = _stat[idx++];
            TempData.Time = float.Parse(_stat[idx++]);

            // Keyed by the mail index; duplicates make Dictionary.Add throw.
            _dictionary.Add(TempData.index, TempData);
        }
    }
}
