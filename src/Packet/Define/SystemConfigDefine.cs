/*
 * String constants giving the INI file name of the contents configuration and the section names
 * within it; some carry a Section suffix and some do not, so a constant's name does not tell you
 * its text.
 */
namespace Packet.Define
{
    public static class SystemConfigDefine
    {
		public const string ContentsConfigFileName = "ContentsConfig.ini";

		public const string DailyRewardSection = "DailyRewardConfig";
		public const string StageInfoSection = "StageConfig";
		public const string GuildConfigSection = "GuildConfig";
		public const string GuildMatchUpConfigSection = "GuildMatchUpConfig";
		public const string ChatFilterConfig = "ChatFilterConfig";
		public const string FriendConfig = "FriendConfig";
		public const string GuildRaceConfigSection = "GuildRaceConfig";
		public const string EventConfig = "EventConfig";
		public const string ServiceConfig = "ServiceConfig";
		public const string DebugConfig = "DebugConfig";
		public const string SystemConfig = "SystemConfig";
    }
}
