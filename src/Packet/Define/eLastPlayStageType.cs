/*
 * Last played stage kinds 0 to 6; CollectingDungeon at 3 puts each tower one past its
 * eClearOpenStageType value.
 */
namespace Packet.Define
{
    public enum eLastPlayStageType
    {
        Adventure = 0,
        StoryDungeon = 1,
        TabooTower = 2,
        CollectingDungeon = 3,
		ExamTower = 4,
		OrdealTower = 5,
		HonorTower = 6,
        Max
    }
}
