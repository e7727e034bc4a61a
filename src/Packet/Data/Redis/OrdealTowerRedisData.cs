/*
 * Holds a reset group number and an update time, which Initialize sets to zero and
 * DateTime.MinValue when the constructor calls it.
 */
using System;

using Packet;
using Packet.Define;
using Packet.DataType;

namespace Packet.Data.Redis
{
    public class OrdealTowerRedisData
    {
        public Int32 ResetGroup {get; set;}
        public DateTime UpdateDateTime {get; set;}


        public OrdealTowerRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            ResetGroup = 0;
            UpdateDateTime = DateTime.MinValue;
        }

    }
}
