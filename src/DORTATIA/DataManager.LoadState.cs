/*
 * Decides when to send a periodic real-time event sync. Each new whole second of run time adds one
 * to a counter, and a send is reported once the player is logged in, no packet is in flight, the
 * post-send wait has passed, sixty seconds have been counted and the clock minute matches one of
 * two randomized minutes. The partial also builds event attendance entries and the current
 * character from received packets.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;
using Packet.Data;
using Packet;


namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>
	{
		/// <summary>
		/// リアルタイムイベントの送信状態を記録する。
		/// </summary>
		private class cRealTimeEventInfo
		{
			public bool _isPacket;					// パケット送信中かどうか。
			public float _curSecond;				// 現在の秒。
			public float _nextSecond;				// 次の秒。
			public int[] _arrCheckMinute = new int[2];	// イベントパケットを送る分(XX分に送る)

			public cRealTimeEventInfo( )
			{
				_isPacket = false;
				_curSecond = DateTime.Now.Second;
				_nextSecond = 0;

				// XX分をランダムで決める。
				RefreshCheckMinute( );
			}

			// リアルタイム後に開くパケットを判定する。
			public bool CheckRealTimeEventSyncPacket()
			{
				// 1秒に複数回走った時の防御。
				if (_nextSecond != (int)Time.realtimeSinceStartup)
				{
					// Seeded from the wall-clock second, so 60 is reached near a minute boundary:
					// started at second 45, fifteen ticks reach 60.
					_curSecond++;
					// 1分経ったかどうか?(REALTIME_EVENT_SEND_MINUTE[0], REALTIME_EVENT_SEND_MINUTE[1], ...)
					// 送る。
					if (MonoSingleton<DataManager, DontDestroyable>.inst.CheckLogin() && 
						MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket == false &&
						CheckUpdate() &&
						CheckOneMinute() &&
						CheckTimer())
					{
						// Blocks further sends through CheckUpdate until the counter reaches
						// REALTIME_EVENT_UPDATE_CHECK_SECOND.
						_isPacket = true;

						RefreshCheckMinute();

						return true;
					}
				}
				// 前時を記録する。
				_nextSecond = (int)Time.realtimeSinceStartup;

				return false;
			}

			private bool CheckUpdate()
			{
				if (_isPacket == true)
				{
					if (_curSecond >= Const.REALTIME_EVENT_UPDATE_CHECK_SECOND)
					{
						// The tick that clears the flag still returns false, so sending resumes on
						// a later tick.
						_isPacket = false;
					}

					return false;
				}

				return true;
			}

			private bool CheckOneMinute()
			{
				if (_curSecond >= 60)
				{
					// Reset to the wall-clock second, not zero, to stay aligned with real minutes.
					_curSecond = DateTime.Now.Second;
					return true;
				}

				return false;
			}

			private bool CheckTimer()
			{
				if (DateTime.Now.Minute == _arrCheckMinute[0] || DateTime.Now.Minute == _arrCheckMinute[1])
				{
					return true;
				}

				return false;
			}

			private void RefreshCheckMinute()
			{
				for (int i = 0; i < 2; i++)
				{
					// Range with int bounds excludes the maximum, so a base of 10 gives 10 to 13.
					_arrCheckMinute[i] = Const.REALTIME_EVENT_SEND_MINUTE[i] + UnityEngine.Random.Range(0, 4);
				}
			}

		}

		//------------------------------------------------------------------------------
		//	cPacketDataLoadInfo
		/// <summary>
		/// パケットデータの状態を記録する。
		/// </summary>
		private class cPacketDataLoadInfo
		{
			public int  _totalIndex;        // パケットの全取得数。
			public int  _lastIndex;         // パケットの最新の集計数。
			public bool _isDataLoadEnd;     // パケットロードが全部終わったかどうか。
			public cPacketDataLoadInfo()
			{
				// -1 means no packet has been counted yet.
				_totalIndex = -1;
				_lastIndex = -1;
				_isDataLoadEnd = false;
			}
		}


		#region Download
		public delegate void MovePanel();

		/// <summary>
		/// イベントログイン用リストを初期化する
		/// </summary>
		public void InitEventAttendanceList(List<Packet.Data.AttendanceData> listEventAttendanceData_, PKTEventAttendanceResult.eResultCode resultCode_)
		{
			if (false == listEventAttendanceData_.IsNullOrEmpty())
			{
				for (int i = 0; i < listEventAttendanceData_.Count; ++i)
				{
					var data = new cEventAttendanceData();
					data.SetUp(listEventAttendanceData_[i], resultCode_ == PKTEventAttendanceResult.eResultCode.SUCCEED ? true : false);
					_listEventAttendanceData.Add(data);
				}
			}
		}
		#endregion

		void MakeCharacterData(Packet.Data.AccountData accountData_)
		{
			// Requires at least one character in the list and uses only the first.
			_curCharacterDataRaw = accountData_.CharacterDataList[0];
			_curCharacterData.Setup(_curCharacterDataRaw);
		}
	}
}
