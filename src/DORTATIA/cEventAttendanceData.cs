/*
 * Snapshot of one attendance event: serial, attended-day count, type, update, start and end times,
 * and a success flag given by the caller. SN stays -1 until SetUp gets a non-null packet, and a
 * null packet leaves every field unchanged. The public setters are private and have empty bodies,
 * so values change only through SetUp.
 */
using System;
using Packet.DataType;
using Packet.Data;

namespace DORTATIA
{
	[System.Serializable]
	public class cEventAttendanceData
	{
		private int _sn;

		public int SN
		{
			get { return _sn; }
			private set { }
		}
		
		private int _day;

		public int Day
		{
			get { return _day; }
			private set { }
		}

		private eEventAttendanceType _type;

		public eEventAttendanceType Type
		{
			get { return _type; }
			private set { }
		}

		private DateTime _updateDateTime;

		public DateTime UpdateDateTime
		{
			get { return _updateDateTime; }
			private set { }
		}

		private DateTime _startDateTime;

		public DateTime StartDateTime
		{
			get { return _startDateTime; }
			private set { }
		}

		private DateTime _endDateTime;

		public DateTime EndDateTime
		{
			get { return _endDateTime; }
			private set { }
		}

		private bool _isSucceed;

		public bool isSucceed
		{
			get { return _isSucceed; }
			private set { }
		}


		public cEventAttendanceData()
		{
			_sn = -1;
		}

		public void SetUp(AttendanceData attendanceData_, bool isSucceed_)
		{
			if (null == attendanceData_)
			{
				return;
			}

			_sn = attendanceData_.AttendanceInfoSN;
			// Day holds the packet's AttendanceCount.
			_day = attendanceData_.AttendanceCount;
			_type = attendanceData_.AttendanceType;
			_updateDateTime = attendanceData_.UpdateDateTime;
			_startDateTime = attendanceData_.StartDateTime;
			_endDateTime = attendanceData_.EndDateTime;
			// The success flag comes from the caller, not from the packet.
			_isSucceed = isSucceed_;
		}
	}
}
