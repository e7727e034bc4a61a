/*
 * Holds two process-wide guild race flags that Initialize copies from a GuildRaceConfigStruct.
 * Both read false until that runs, and any later call overwrites them.
 */
namespace GameLib.Data
{
    public static class GuildRaceConfig
    {
        public static bool DecreaseGuildRacePower { get; private set; }
        public static bool GuildRaceConstraint { get; private set; }
        public static void Initialize(GuildRaceConfigStruct parameter)
        {
            DecreaseGuildRacePower = parameter.DecreaseGuildRacePower;
            GuildRaceConstraint = parameter.GuildRaceConstraint;
        }
    }
}
