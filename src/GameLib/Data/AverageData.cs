/*
 * Holds a rate with a min and max bound as unsigned 16-bit values, all zero after construction or
 * Initialize.
 */
namespace GameLib.Data
{
    public class AverageData
    {
        public AverageData()
        {
            Initialize();
        }

        public ushort Rate { get; set; }
        public ushort Min { get; set; }
        public ushort Max { get; set; }

        public void Initialize()
        {
            Rate = 0;
            Min = 0;
            Max = 0;
        }
    }
}
