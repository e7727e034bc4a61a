/*
 * Holds a stage index, which starts at 0, and its clear-time grade, which Initialize sets to -1.
 */
namespace Packet.Data
{
    public class StageXMLData
    {
        public StageXMLData()
        {
            Initialize();
        }

        public int StageIndex { get; set; }
        public sbyte StageClearTimeGrade { get; set; }

        public void Initialize()
        {
            StageIndex = 0;
            StageClearTimeGrade = -1;
        }
    }
}
