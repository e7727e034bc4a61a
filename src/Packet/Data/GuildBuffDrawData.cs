/*
 * A Min and Max integer pair, both reset to 0 by Initialize.
 */
namespace Packet.Data
{
    public class GuildBuffDrawData
    {
        public GuildBuffDrawData() { Initialize(); }

        public int Min { get; set; }
        public int Max { get; set; }

        public void Initialize()
        {
            Min = 0;
            Max = 0;
        }
    }
}
