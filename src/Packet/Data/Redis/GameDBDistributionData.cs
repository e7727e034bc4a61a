/*
 * Holds an account serial, a Redis index, account, game and game log database indexes, and an
 * account status.
 */
using System;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class GameDBDistributionData
    {
        public Int64 AccountSN { get; set; }
        public Int32 GameRedisIndex { get; set; }
        public Int32 AccountDBIndex { get; set; }
        public Int32 GameDBIndex { get; set; }
        public Int32 GameLogDBIndex { get; set; }
        public eAccountStatus AccountStatus { get; set; }

        public GameDBDistributionData()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.AccountSN = 0;
            // Each index resets to -1 and the status to eAccountStatus.Max, so a reset record
            // differs from one that was assigned index 0.
            this.GameRedisIndex = -1;
            this.AccountDBIndex = -1;
            this.GameDBIndex = -1;
            this.GameLogDBIndex = -1;
            this.AccountStatus = eAccountStatus.Max;
        }
    }
}
