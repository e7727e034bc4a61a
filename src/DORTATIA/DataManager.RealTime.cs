/*
 * Holds the server's real-time event list and last sync time, and answers whether an event type is
 * running now and what a cost becomes under it. An event counts as running only when its
 * StartDateTime to EndDateTime window and the first section's parsed start and end strings all
 * include the current local time. SendPkt_RealTimeEventSyncCheck sends the stored sync time.
 * RecvPkt_RealTimeEventSyncCheck replaces the cache through MakeRealTimeEventData when the server
 * reports that a sync is required.
 */
using UnityEngine;
using System;
using Packet;
using Define = Packet.Define;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
	public partial class DataManager : MonoManager<DataManager, DontDestroyable>
	{
		// 실시간 이벤트 데이터 구성
		public void MakeRealTimeEventData(RealTimeEventSystemDataList realTimeEventList_, DateTime realTimeEventLastSyncDateTime_)
		{
			// A null list keeps the cached list, but the sync time is replaced either way.
			if (null != realTimeEventList_)
			{
				_realTimeEventList = realTimeEventList_;
			}

			_realTimeEventLastSyncDateTime = realTimeEventLastSyncDateTime_;
		}

		// 실시간 이벤트 기간 검사
		public bool CheckRealTimeEventPeriod(Define.eRealTimeEventType realTimeEventType_)
		{
			for (int i = 0; i < _realTimeEventList.Count; ++i)
			{
				RealTimeEventSystemData data = _realTimeEventList[i];

				if (data.EventCommandType == realTimeEventType_
					&& 0 < data.SectionDateTimeFormat.Count)
				{
					DateTime _StartDateTime;
					DateTime _EndDateTime = DateTime.MinValue;

					// Only the first section is checked, and an event whose section strings
					// DateTime.TryParse cannot read is skipped.
					if (DateTime.TryParse(data.SectionDateTimeFormat[0].StartFormat, out _StartDateTime)
						&& DateTime.TryParse(data.SectionDateTimeFormat[0].EndFormat, out _EndDateTime)
						&& data.StartDateTime <= System.DateTime.Now
						&& data.EndDateTime >= System.DateTime.Now)
					{
						// Returns true for the first matching event whose section is also active;
						// otherwise later events of the same type are checked.
						if (_StartDateTime <= System.DateTime.Now && _EndDateTime >= System.DateTime.Now)
							return true;
					}
				}
			}

			return false;
		}

		// 이벤트 연속 플레이 적용된 비용 계산
		public int GetEventDiscountCost(Define.eRealTimeEventType realTimeEventType_, int OriginalCost_)
		{
			for (int i = 0; i < _realTimeEventList.Count; ++i)
			{
				RealTimeEventSystemData data = _realTimeEventList[i];

				if (data.EventCommandType == realTimeEventType_
					&& 0 < data.SectionDateTimeFormat.Count)
				{
					DateTime _StartDateTime;
					DateTime _EndDateTime = DateTime.MinValue;

					if (DateTime.TryParse(data.SectionDateTimeFormat[0].StartFormat, out _StartDateTime)
						&& DateTime.TryParse(data.SectionDateTimeFormat[0].EndFormat, out _EndDateTime)
						&& data.StartDateTime <= System.DateTime.Now
						&& data.EndDateTime >= System.DateTime.Now
						&& _StartDateTime <= System.DateTime.Now
						&& _EndDateTime >= System.DateTime.Now)
					{
						// The first active event of the type decides the cost. For the two
						// discount types a Rate equal to ONE_HUNDRED_PERCENT returns 0 directly;
						// otherwise the cost minus cost times Rate is rounded, so a Rate of 0.2
						// turns 300 into 240.
						if (Define.eRealTimeEventType.CostChange_ContinuousPlayDiscount == data.EventCommandType
							|| Define.eRealTimeEventType.CostChange_GUildBuffDiscount == data.EventCommandType)
						{
							if (data.Rate == Const.ONE_HUNDRED_PERCENT)
							{
								return 0;
							}
						}

						return Mathf.RoundToInt(OriginalCost_ - (OriginalCost_ * data.Rate));
					}
				}
			}

			return OriginalCost_;
		}

		// 실시간 이벤트 동기화
		void SendPkt_RealTimeEventSyncCheck()
		{
			PKTRealTimeEventSyncCheck packet = new PKTRealTimeEventSyncCheck();
			packet.AccountSN = _accountSN;
			packet.AuthKey = _authKey;
			// Carries the last sync time stored by MakeRealTimeEventData;
			// RecvPkt_RealTimeEventSyncCheck handles the reply.
			packet.LastSyncDateTime = _realTimeEventLastSyncDateTime;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(packet, RecvPkt_RealTimeEventSyncCheck);

			if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.HideWaitingPopup(false);
			}
		}
		void RecvPkt_RealTimeEventSyncCheck(IPacket pkt_)
		{
			PKTRealTimeEventSyncCheckResult recvPacket = pkt_ as PKTRealTimeEventSyncCheckResult;
			if (null == recvPacket)
				return;

			// A reply of another packet type is dropped, and result codes other than
			// SYNCHRONIZATION_IS_REQUIRED leave the cache unchanged.
			switch (recvPacket.ResultCode)
			{
				case PKTRealTimeEventSyncCheckResult.eResultCode.SYNCHRONIZATION_IS_REQUIRED:
					{
						MakeRealTimeEventData
							(recvPacket.RealTimeEventSystemDataList, recvPacket.LastSyncDateTime);
					}
					break;
			}
		}
	}
}
