/*
 * Stage kinds for opening by clear, 0 to 5; Max is 6.
 */
namespace Packet.Define
{
    public enum eClearOpenStageType
    {
		Adventure = 0,
		StoryDungeon = 1,
		TabooTower = 2,
		ExamTower = 3,
		OrdealTower = 4,
		HonorTower = 5,
        Max
    }
}
