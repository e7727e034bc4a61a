/*
 * Holds account starting values (gold, cash, a stage-power array and two storage counts) that only
 * its constructors and Initialize can change, since every setter is private.
 */
namespace GameLib.Data
{
    public class AccountSetInfo
    {
        public AccountSetInfo()
        {
            Def_Gold = 0;
            Def_Cash = 0;
            Def_SkillStorageCount = 0;
            Def_ItemStorageCount = 0;
        }

        public AccountSetInfo(
            int defGold,
            int defCash,
            int[] defStagePower,
            int defSkillStorageCount,
            int defItemStorageCount)
        {
            Def_Gold = defGold;
            Def_Cash = defCash;
            Def_StagePower = defStagePower;
            Def_SkillStorageCount = defSkillStorageCount;
            Def_ItemStorageCount = defItemStorageCount;
        }

        public int Def_Gold { get; private set; }
        public int Def_Cash { get; private set; }
        public int[] Def_StagePower { get; private set; }
        public int Def_SkillStorageCount { get; private set; }
        public int Def_ItemStorageCount { get; private set; }

        /// <summary>
        /// Resets the four integer defaults to zero but leaves Def_StagePower as it was, so an
        /// array set by the full constructor survives a reset; the parameterless constructor leaves
        /// it null.
        /// </summary>
        public void Initialize()
        {
            Def_Gold = 0;
            Def_Cash = 0;
            Def_SkillStorageCount = 0;
            Def_ItemStorageCount = 0;
        }
    }
}
