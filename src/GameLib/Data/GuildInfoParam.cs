/*
 * Holds guild-wide settings: a member cap, rejoin and attendance reset times, a creation price,
 * point tables, a contribution ratio, default skills and a default buff level. The constructor
 * allocates the three arrays but does not call Initialize, so a caller that wants the explicit
 * reset runs it after construction.
 */
using Packet.DataType;
using System;

namespace GameLib.Data
{
    public class GuildInfoParam
    {
        public GuildInfoParam()
        {
            AddGuildPoints = new int[11];
            AddContributePoints = new int[3];
            DefGuildSkills = new int[10];
        }

        public int MaxCount { get; set; }

        public int ReJoinTime { get; set; }

        public int CreatePrice { get; set; }

        public int AttendanceResetTime { get; set; }

        public int[] AddGuildPoints { get; set; }

        public float AddContributePoint_Ratio { get; set; }

        public int[] AddContributePoints { get; set; }

        public int[] DefGuildSkills { get; set; }


        public int DefGuildBuffLevel { get; set; }



        public void Initialize()
        {
            MaxCount = 0;

            ReJoinTime = 0;

            CreatePrice = 0;

            AttendanceResetTime = 0;

            AddContributePoint_Ratio = 0;

            // No stop at a Max member here, so every eGuildPoint value becomes an index and must
            // lie in 0..10 to fit the eleven slots.
            foreach(eGuildPoint p in Enum.GetValues(typeof(eGuildPoint)))
            {
                AddGuildPoints[(int)p] = 0;
            }

            foreach (eContributePoint p in Enum.GetValues(typeof(eContributePoint)))
            {
                AddContributePoints[(int)p] = 0;
            }

            // The literal 10 matches the length set in the constructor; change both together.
            for (int i = 0; i < 10; ++i)
            {
                DefGuildSkills[i] = 0;
            }

            DefGuildBuffLevel = 0;
        }
    }
}
