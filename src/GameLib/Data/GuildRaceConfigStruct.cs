/*
 * Two bool guild race switches, false in a default instance.
 */
namespace GameLib.Data
{
    public struct GuildRaceConfigStruct
    {
        public bool DecreaseGuildRacePower;
        public bool GuildRaceConstraint;
    }
}
