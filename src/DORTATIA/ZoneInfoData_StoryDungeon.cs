/*
 * Plain record of a zone index, description and five stage indices.
 */
using UnityEngine;

namespace DORTATIA
{
    public class ZoneInfoData_StoryDungeon
    {
        public int Zone_Index;
        public string Des;
        public int[] StageIndex = new int[5];
    }
}
