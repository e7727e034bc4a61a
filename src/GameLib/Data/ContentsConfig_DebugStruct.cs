/*
 * Two bool debug switches, both false in a default instance.
 */
namespace GameLib.Data
{
    public struct ContentsConfig_DebugStruct
    {
        public bool PacketDataOutput;
        public bool ErrorLogOutputToDatabase;
    }
}
