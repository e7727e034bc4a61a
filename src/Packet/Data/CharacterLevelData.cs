/*
 * Pairs a character serial with experience and level; Initialize sets level 1 and experience 0 and
 * leaves CharacterSN untouched.
 */
namespace Packet.Data
{
    public class CharacterLevelData
    {
        public CharacterLevelData()
        {
            Initialize();
        }

        public long CharacterSN { get; set; }
        public int Exp { get; set; }
        public int Level { get; set; }

        public void Initialize()
        {
            Exp = 0;
            Level = 1;
        }
    }
}
