/// 몬스터 정보 수집.

namespace DORTATIA
{
    public class MonStatistic
    {
        public int MonIndex;
        public int KillCount;
        public bool bIsBoss;

        /// <summary>
        /// A new record starts at monster index 0, with no kills, and not marked as a boss.
        /// </summary>
        public MonStatistic()
        {
            MonIndex = 0;
            KillCount = 0;
            bIsBoss = false;
        }
    }
}
