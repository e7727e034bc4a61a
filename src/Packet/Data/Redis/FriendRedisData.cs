/*
 * Holds two timestamps, a point send time and a use time. A list type and a string-keyed
 * dictionary type hold collections of them, and both start empty.
 */
using System;
using System.Collections.Generic;

using Packet;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data.Redis
{
    public class FriendRedisData
    {
        public DateTime PointSendDateTime { get; set; }
        public DateTime UseDateTime { get; set; }

        public FriendRedisData()
        {
            Initialize();
        }

        public void Initialize()
        {
            PointSendDateTime = DateTime.MinValue;
            UseDateTime = DateTime.MinValue;
        }
    }

    public class FriendRedisDataList : List<FriendRedisData>
    {
        public FriendRedisDataList()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }

    /// <summary>
    /// Maps string keys to FriendRedisData. Dictionary keeps one entry per key and throws if Add is
    /// given a key already present.
    /// </summary>
    public class FriendRedisInfo : Dictionary<string, FriendRedisData>
    {
        public FriendRedisInfo()
        {
            Initialize();
        }

        public void Initialize()
        {
            this.Clear();
        }
    }

}
