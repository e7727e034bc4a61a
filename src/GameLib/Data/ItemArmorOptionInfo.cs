/*
 * Holds armor option settings: a grade, a check rate and seven DrawData slots.
 */
namespace GameLib.Data
{
    public class ItemArmorOptionInfo
    {
        public ItemArmorOptionInfo()
        {
            // The array must exist before Initialize runs, since Initialize fills all seven
            // entries with new DrawData objects.
            DrawDatas = new Packet.Data.DrawData[7];

            Initialize();
        }

        public byte Item_Grade { get; set; }
        public ushort Check_Rate { get; set; }
        public Packet.Data.DrawData[] DrawDatas { get; set; }

        public void Initialize()
        {
            Item_Grade = 0;
            Check_Rate = 0;

            for (int i = 0; i < 7; i++)
            {
                DrawDatas[i] = new Packet.Data.DrawData();
            }
        }
    }
}
