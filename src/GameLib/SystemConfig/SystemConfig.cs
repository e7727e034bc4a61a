/*
 * Stores one process-wide flag that Initialize copies from a SystemStruct; it reads false until
 * that runs.
 */
using GameLib.Data;
using Packet.Data;

namespace GameLib.SystemConfig
{
    public static class SystemConfig
    {
        public static bool AutoCSVUpdateEnabled { get; private set; }

        public static void Initialize(ref SystemStruct rhs)
        {
            AutoCSVUpdateEnabled = rhs.AutoCSVUpdateEnabled;
        }
    }
}
