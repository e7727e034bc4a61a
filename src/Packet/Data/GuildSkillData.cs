/*
 * A skill level plus a GuildSkillSlotData; the slot object exists before Initialize resets the
 * level and clears the slots.
 */
namespace Packet.Data
{
    public class GuildSkillData
    {
        public GuildSkillData() {
            GuildSkillSlotData = new GuildSkillSlotData();
            Initialize();
        }

        public int SkillLevel { get; set; }
        public GuildSkillSlotData GuildSkillSlotData { get; set; }

        public void Initialize()
        {
            SkillLevel = 0;
            GuildSkillSlotData.Initialize();
        }
    }
}
