/*
 * Describes one adventure zone as a read-only record: its index, difficulty, display order value,
 * name and the stage indexes for each step, all fixed by the single constructor.
 */
namespace GameLib.Data
{
    public class AdventureZoneSetInfo
    {
        public AdventureZoneSetInfo(int zoneIndex, 
            Packet.Define.eStageDifficulty zoneDifficulty,
            int showIndex,
            string zoneName,
            int[] stepStageIndex)
        {
            Zone_Index = zoneIndex;
            Zone_Difficult = zoneDifficulty;
            ShowIndex = showIndex;
            Zone_Name = zoneName;
            // Keeps the caller's array reference, so later changes to that array show through
            // StepStageIndex.
            StepStageIndex = stepStageIndex;
        }

        public int Zone_Index { get; private set; }
        public Packet.Define.eStageDifficulty Zone_Difficult { get; private set; }
        public int ShowIndex { get; private set; }
        public string Zone_Name { get; private set; }
        public int[] StepStageIndex { get; private set; }
    }
}
