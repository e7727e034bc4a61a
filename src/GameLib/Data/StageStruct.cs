/*
 * Stage limits: highest zone and stage indexes for three content kinds, three bool constraint
 * switches, and an arena level floor.
 */
namespace GameLib.Data
{
    public struct StageStruct
    {
        public int Max_Adventure_Zone_Index;
        public int Max_Adventure_Stage_Index;
        public int Max_Taboo_Tower_Zone_Index;
        public int Max_Taboo_Tower_Stage_Index;
        public int Max_Story_Dungeon_Zone_Index;
        public int Max_Story_Dungeon_Stage_Index;
        public bool Story_Dungeon_Constraint;
        public bool Collecting_Dungeon_Constraint;
        public bool TabooTower_Constraint;
        public int ArenaLowestPlayLevel;
    }
}
