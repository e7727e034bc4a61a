/*
 * Holds a guild mark index with its resource name and description; Initialize, run by the
 * constructor, zeroes the index and sets both strings to empty rather than null.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class GuildMarkInfoParam
    {
        public GuildMarkInfoParam()
        {
            Initialize();
        }

        public int GuildMarkIndex { get; set; }

        public string GuildMarkResource { get; set; }

        public string Des { get; set; }

        public void Initialize()
        {
            GuildMarkIndex = 0;

            GuildMarkResource = string.Empty;

            Des = string.Empty;
        }
    }
}
