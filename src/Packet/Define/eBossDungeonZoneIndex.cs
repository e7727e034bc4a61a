/*
 * Boss dungeon zones numbered from 1, so the implicit Max is 8.
 */
namespace Packet.Define
{
    public enum eBossDungeonZoneIndex
    {
		Boss_Zone_1 = 1,
		Boss_Zone_2 = 2,
		Boss_Zone_3 = 3,
		Boss_Zone_4 = 4,
		Boss_Zone_5 = 5,
		Boss_Zone_6 = 6,
		Boss_Zone_7 = 7,

        Max
    }
}
