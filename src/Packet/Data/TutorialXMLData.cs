/*
 * Holds tutorial progress indices, all zeroed by Initialize from the constructor;
 * SkillStorageSlotId starts at 0 here, not at the -1 used by SkillStorageSlotXMLData.
 */
namespace Packet.Data
{
    public class TutorialXMLData
    {
        public TutorialXMLData()
        {
            Initialize();
        }

        public int TutorialIndex { get; set; }
        public int TutorialSkillIndex { get; set; }
        public int SkillStorageSlotId { get; set; }
        public void Initialize()
        {
            TutorialIndex = 0;
            TutorialSkillIndex = 0;
            SkillStorageSlotId = 0;
        }
    }
}
