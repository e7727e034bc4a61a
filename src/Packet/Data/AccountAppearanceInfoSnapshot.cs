/*
 * Holds an account's appearance character serial and its item and skill deck ids, all ints. The
 * constructor calls Initialize, so a new instance starts with all three at zero.
 */
namespace Packet.Data
{
    public class AccountAppearanceInfoSnapshot
    {
        public AccountAppearanceInfoSnapshot()
        {
            Initialize();
        }

        public int AppearanceCharacterSN { get; set; }
        public int AppearanceItemDeckId { get; set; }
        public int AppearanceSkillDeckId { get; set; }

        public void Initialize()
        {
            AppearanceCharacterSN = 0;
            AppearanceItemDeckId = 0;
            AppearanceSkillDeckId = 0;
        }

    }
}
