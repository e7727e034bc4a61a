/*
 * Loads the MailInfo table into MailInfoData records keyed by the index column. Each row gives a
 * mail type, a description, a reward index, a reward icon name and a float time.
 */
using System.Globalization;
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
        /// Time is parsed with the invariant culture, so the decimal separator does not depend
        /// on the device locale.
        /// </summary>
        public override void SetData(ref string[] _stat)
        {
            int idx = 0;

            MailInfoData TempData = new MailInfoData();

            TempData.index = int.Parse(_stat[idx++]);
            // MailType goes through the base loader's ParseEnum, while the index and reward index
            // use int.Parse, so a malformed number cell throws a FormatException.
            TempData.MailType = ParseEnum<Packet.DataType.eMailType>(_stat[idx++], true);
            TempData.Des = _stat[idx++];
            TempData.RewardIndex = int.Parse(_stat[idx++]);
            TempData.RewardIcon = _stat[idx++];
            TempData.Time = float.Parse(_stat[idx++], CultureInfo.InvariantCulture);

            _dictionary.Add(TempData.index, TempData);
        }
    }
}
