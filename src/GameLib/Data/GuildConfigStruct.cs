/*
 * Guild settings: join limit and master delegation day and level counts as ints, with two bool
 * switches.
 */
namespace GameLib.Data
{
    public struct GuildConfigStruct
    {
        public bool AccumulateContributiveness;
        public int Limit_GuildJoin_Count;
        public int Auto_Delegation_GuildMaster_Day;
        public bool Force_Delegation_GuildMaster;
        public int Delegation_GuildMaster_Level;
        public int Delegation_GuildMaster_Member_Day;
    }
}
