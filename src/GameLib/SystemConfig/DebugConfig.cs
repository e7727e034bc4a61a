/*
 * Keeps two static debug switches that only Initialize sets; both read false until it is called,
 * and each call replaces both.
 */
namespace GameLib.SystemConfig
{
    public static class DebugConfig
    {
        public static bool PacketDataOutput { get; private set; }
        public static bool ErrorLogOutputToDatabase { get; private set; }

        public static void Initialize(ref GameLib.Data.ContentsConfig_DebugStruct rhs)
        {
            DebugConfig.PacketDataOutput = rhs.PacketDataOutput;
            DebugConfig.ErrorLogOutputToDatabase = rhs.ErrorLogOutputToDatabase;
        }
    }
}
