/*
 * Holds one guild mark: its index, resource name and description, copied from a GuildMarkInfoParam
 * and fixed after construction.
 */
namespace GameLib.Data
{
    public class GuildMarkInfo
    {
        public GuildMarkInfo(GuildMarkInfoParam guildMarkInfoParam)
        {
            GuildMark_Index = guildMarkInfoParam.GuildMarkIndex;
            GuildMark_Resource = guildMarkInfoParam.GuildMarkResource;
            Des = guildMarkInfoParam.Des;
        }

        public int GuildMark_Index { get; private set; }
        public string GuildMark_Resource { get; private set; }
        public string Des { get; private set; }
    }
}
