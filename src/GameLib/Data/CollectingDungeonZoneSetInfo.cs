/*
 * Holds a collecting dungeon zone with its description, use type and one stage index per
 * difficulty, in a four-slot array.
 */
using Packet.DataType;

namespace GameLib.Data
{
    public class CollectingDungeonZoneSetInfo
    {
        public CollectingDungeonZoneSetInfo()
        {
            StageIndexByDifficulty = new int[4];
        }

        public int Zone_Index { get; set; }
        public string Des { get; set; }
        public Packet.Define.eDungeonUseType Use_Type { get; set; }
        public int[] StageIndexByDifficulty { get; set; }

        /// <summary>
        /// Resets the scalars but not StageIndexByDifficulty, whose four entries keep their values.
        /// </summary>
        public void Initialize()
        {
            Zone_Index = 0;
            Des = string.Empty;
            Use_Type = Packet.Define.eDungeonUseType.Max;
        }
    }
}
