/*
 * Holds stage limits and flags as static state shared by the whole process. Initialize fills this
 * state from a StageStruct and must run before anything reads it, because until then every int is
 * 0 and every bool is false. CopyToStageOpenData then copies the six zone and stage index limits
 * into a StageOpenData, leaving out the three constraint flags and ArenaLowestPlayLevel.
 */
using GameLib.Data;

namespace GameLib.SystemConfig
{
    using Packet.Data;

    public static class StageConfig
    {
        public static int Max_Adventure_Zone_Index { get; private set; }
        public static int Max_Adventure_Stage_Index { get; private set; }

        public static int Max_Taboo_Tower_Zone_Index { get; private set; }
        public static int Max_Taboo_Tower_Stage_Index { get; private set; }

        public static int Max_Story_Dungeon_Zone_Index { get; private set; }
        public static int Max_Story_Dungeon_Stage_Index { get; private set; }

        public static bool Story_Dungeon_Constraint { get; private set; }
        public static bool Collecting_Dungeon_Constraint { get; private set; }
        public static bool TabooTower_Constraint { get; private set; }
        public static int ArenaLowestPlayLevel { get; private set; }

        /// <summary>
        /// Each call replaces all ten values at once; the struct is passed by ref only to avoid
        /// copying it.
        /// </summary>
        public static void Initialize(ref StageStruct rhs)
        {
            Max_Adventure_Zone_Index = rhs.Max_Adventure_Zone_Index;
            Max_Adventure_Stage_Index = rhs.Max_Adventure_Stage_Index;

            Max_Taboo_Tower_Zone_Index = rhs.Max_Taboo_Tower_Zone_Index;
            Max_Taboo_Tower_Stage_Index = rhs.Max_Taboo_Tower_Stage_Index;

            Max_Story_Dungeon_Zone_Index = rhs.Max_Story_Dungeon_Zone_Index;
            Max_Story_Dungeon_Stage_Index = rhs.Max_Story_Dungeon_Stage_Index;
            Story_Dungeon_Constraint = rhs.Story_Dungeon_Constraint;
            Collecting_Dungeon_Constraint = rhs.Collecting_Dungeon_Constraint;
            TabooTower_Constraint = rhs.TabooTower_Constraint;
            ArenaLowestPlayLevel = rhs.ArenaLowestPlayLevel;
        }

        /// <summary>
        /// Because dist is passed by ref, the writes reach the caller's own variable even when
        /// StageOpenData is a value type. Any member of dist not written here keeps its value.
        /// </summary>
        public static void CopyToStageOpenData(ref StageOpenData dist)
        {
            dist.MaxAdventureZoneIndex = Max_Adventure_Zone_Index;
            dist.MaxAdventureStageIndex = Max_Adventure_Stage_Index;
            dist.MaxTabooTowerZoneIndex = Max_Taboo_Tower_Zone_Index;
            dist.MaxTabooTowerStageIndex = Max_Taboo_Tower_Stage_Index;
            dist.MaxStoryDungeonZoneIndex = Max_Story_Dungeon_Zone_Index;
            dist.MaxStoryDungeonStageIndex = Max_Story_Dungeon_Stage_Index;
        }
    }
}
