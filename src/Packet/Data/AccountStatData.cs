/*
 * Holds one account counter, TotalDeadCount, which Initialize resets to zero and the constructor
 * calls Initialize.
 */
namespace Packet.Data
{ 
    public class AccountStatData
    {
        public AccountStatData()
        {
            Initialize();
        }

        public int TotalDeadCount { get; set; }

        public void Initialize()
        {
            TotalDeadCount = 0;
        }
    }
}
