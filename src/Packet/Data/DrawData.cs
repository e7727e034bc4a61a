/*
 * Holds a rate with minimum and maximum bounds, all integers, which Initialize sets to zero.
 */
namespace Packet.Data
{
    public class DrawData
    {
        public DrawData()
        {
            Initialize();
        }
        public int Rate { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }

        public void Initialize()
        {
            Rate = 0;
            Min = 0;
            Max = 0;
        }
    }
}
