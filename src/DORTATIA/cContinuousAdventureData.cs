/*
 * Tracks whether consecutive stage play is active and how many runs have started in a row. SetUp
 * starts a run only when play is requested and Check passes, and each start increments the count.
 * Otherwise it stops, which zeroes the count and clears DataManager's IsStageChat flag. Check
 * reads DataManager's stage data and gold and shows a popup on the failures it reports.
 */
using System;
using UnityEngine; 

namespace DORTATIA
{
	[System.Serializable]
	public class cContinuousAdventureData
	{
		[SerializeField] private bool _isPlay;
		[SerializeField] private int _playCount;
		public bool IsPlay
		{
			get { return _isPlay; }
			private set { }
		}

		public int PlayCount
		{
			get { return _playCount; }
			private set { }
		}
		
		public bool SetUp(bool isPlay_, StageInfoData curStageInfoData_ = null)
		{
			// Because of short-circuiting, Check and its popups run only when isPlay_ is true.
			if (isPlay_ && Check(curStageInfoData_))
			{
				Start();
				return true;
			}

			Stop();
			return false;
		}

		private void Start()
		{
			_isPlay = true;
			// Three successful SetUp calls in a row give PlayCount 3, and any failed call returns
			// it to 0.
			_playCount++;
		}

		private void Stop()
		{
			_isPlay = false;
			_playCount = 0;
			MonoSingleton<DataManager, DontDestroyable>.inst.IsStageChat = false;
		}
		
		private bool Check(StageInfoData curStageInfoData_)
		{
			if (null == MonoSingleton<DataManager, DontDestroyable>.inst.StageData ||
			    null == MonoSingleton<DataManager, DontDestroyable>.inst.StageData.DataMap)
			{
				// No stage data at all fails silently, with no popup.
				return false;
			}

			// Stage map keys are stage indices as strings, so stage 1203 is looked up as "1203"; a
			// missing stage shows a one-button error popup.
			if (!MonoSingleton<DataManager, DontDestroyable>.inst.StageData.DataMap.ContainsKey(curStageInfoData_.Stage_Index.ToString()))
			{
				var text =
					MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int) eTxtMessage_Index.Common_Error_ServiceExceed);
				MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(text, null, null, null);
				
				return false;
			}

			// The gold required is the stage's Need_Gold after DataManager applies any active
			// continuous-play discount event.
			var needGold = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(
				Packet.Define.eRealTimeEventType.CostChange_ContinuousPlayDiscount, curStageInfoData_.Need_Gold);
			if (MonoSingleton<DataManager, DontDestroyable>.inst.CurGold < needGold)
			{
				var cost = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int) eTxtMessage_Index.Shortage_Gold_Desc);
				var goShop = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage((int) eTxtMessage_Index.Shortage_Go_Shop_Desc);

				var desc = cost + "\n" + goShop;
				// The last callback opens the shop's gold category, and only does so when the
				// lobby canvas exists.
				MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_TwoButton(desc, null, null, null, null,
					() =>
					{
						if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby)
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ShopMain, Packet.Define.eShopCategory.Gold);
						}
					});

				return false;
			}

			return true;
		}
	}
}
