/*
 * Tracks one attendance event entry: its serial, its type, how many check-ins were counted and its
 * update, start and end times. The constructor calls Initialize, which sets the type to its Max
 * member and every time to DateTime.MinValue.
 */
using System;
using Packet.DataType;

namespace Packet.Data
{
    public class AttendanceData
    {
        public AttendanceData()
        {
            Initialize();
        }

        public int AttendanceInfoSN { get; set; }
        public eEventAttendanceType AttendanceType { get; set; }
        public int AttendanceCount { get; set; }
        public DateTime UpdateDateTime { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }

        public void Initialize()
        {
            AttendanceInfoSN = 0;
            AttendanceType = eEventAttendanceType.Max;
            AttendanceCount = 0;
            UpdateDateTime = DateTime.MinValue;
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
        }
    }
}
