/*
 * Describes a timed dungeon event by command serial, zone, and start and stop times, with a
 * remaining time in seconds. The four-argument constructor sets the times first and then derives
 * RemainedTime, and CalculateRemainedTime refreshes that value later from the current clock.
 * Equals and GetHashCode treat two events as equal when the serial, zone and both times match,
 * ignoring RemainedTime. CollectingDungeonDataList wraps a list of these events.
 */
using System;
using System.Collections.Generic;
using VELDANIA;

namespace Packet.Data
{
    public class CollectingDungeonData
    {
        public CollectingDungeonData()
        {
            Initialize();
        }

        public CollectingDungeonData(int serverCommandSN, int zoneIndex, DateTime startDateTime, DateTime stopDateTime)
        {
            ServerCommandSN = serverCommandSN;
            ZoneIndex = zoneIndex;
            StartDateTime = startDateTime;
            StopDateTime = stopDateTime;
            // This must come after the StartDateTime and StopDateTime assignments, because
            // GetRemainedTime reads those properties.
            RemainedTime = GetRemainedTime(startDateTime, stopDateTime);
        }
        
        public int ServerCommandSN { get; private set; }
        public int ZoneIndex { get; private set; }
        public DateTime StartDateTime { get; private set; }
        public DateTime StopDateTime { get; private set; }
        public int RemainedTime { get; private set; }

        public void Initialize()
        {
            ServerCommandSN = 0;
            ZoneIndex = 0;
            StartDateTime = DateUtility.XMLSafeConvertToDateTime(DateTime.MinValue, false);
            StopDateTime = DateUtility.XMLSafeConvertToDateTime(DateTime.MinValue, false);
            RemainedTime = 0;
        }

        public override bool Equals(object rhs)
        {
            if (rhs == null)
                return false;

            // An exact type match also guarantees that the as-cast below yields a non-null value.
            if (this.GetType() != rhs.GetType())
                return false;

            CollectingDungeonData data = rhs as CollectingDungeonData;
            if (this.ServerCommandSN == data.ServerCommandSN 
                && this.ZoneIndex == data.ZoneIndex 
                && this.StartDateTime == data.StartDateTime
                && this.StopDateTime == data.StopDateTime)
                return true;

            return false;
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, so equal events hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ServerCommandSN ^ ZoneIndex ^ StartDateTime.GetHashCode() ^ StopDateTime.GetHashCode();
        }

        private int GetRemainedTime(DateTime startDateTime, DateTime stopDateTime)
        {
            TimeSpan span;
            // Before the start, the full length counts: a start of 10:00 and a stop of 12:00 give
            // 7200 seconds. Once started, it counts down from now: at 11:30 it gives 1800, and
            // after the stop it turns negative.
            if (DateTime.Now < StartDateTime)
                span = StopDateTime - StartDateTime;
            else
                span = StopDateTime - DateTime.Now;
            // The cast drops fractional seconds toward zero.
            return (int)span.TotalSeconds;
        }

        public void CalculateRemainedTime()
        {
            RemainedTime = GetRemainedTime(StartDateTime, StopDateTime);
        }
    }

    public class CollectingDungeonDataList
    {
        public CollectingDungeonDataList()
        {
            DataList = new List<CollectingDungeonData>();
            Initialize();
        }

        public List<CollectingDungeonData> DataList { get; set; }

        public void Initialize()
        {
            DataList.Clear();
        }
    }
}
