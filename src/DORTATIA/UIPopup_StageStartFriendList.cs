/*
 * Friend list popup for stage start. Each Show reorders the shared DataManager.inst.ListGameFriend
 * so challengeable friends come first, then binds a reusable vertical scroll to that list by
 * index. Close just closes the popup; help closes it and opens the help panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	/****** UIPopup ******/
	public class UIPopup_StageStartFriendList : UIControl
	{
		#region Variable
		private VerticalReuseScroll _reuseScroll;
		#endregion
		
		#region Behavior Event
		protected override void Awake()
		{
			base.Awake();
			
			_reuseScroll = Find<VerticalReuseScroll>("Group_FriendList/Mask_FriendList");
			
			Find<Button>("Group_FriendList/Button_Close").AddEvent(OnClick_BtnClose);
			Find<Button>("Group_FriendList/Button_Help").AddEvent(OnClick_BtnHelp);
		}
		#endregion
		
		#region Override
		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();
			
			SetUp();
		}
		#endregion
		
		#region SetUp
		private void SetUp()
		{
			SortFriendList();
			SetFriendList();
		}
		
		private void SortFriendList()
		{
			// * 도전가능한 친구와 도전불가능한 친구로 나눔
			List<cFriendData> challengeList = new List<cFriendData>();
			List<cFriendData> challengeDisableList = new List<cFriendData>();
			for(int i = 0; i < DataManager.inst.ListGameFriend.Count; i ++) {
				cFriendData data = DataManager.inst.ListGameFriend[i];
				// A friend becomes challengeable at the first local midnight after UseDateTime.
				// Used at 23:00 or at 01:00 on the same day, both give 00:00 the next day.
				DateTime tempDate = data.UseDateTime.AddDays(1);
				tempDate = new DateTime(tempDate.Year, tempDate.Month, tempDate.Day, 0, 0, 0);
				if(tempDate <= DateTime.Now) {
					challengeList.Add(DataManager.inst.ListGameFriend[i]);
				}
				else {
					challengeDisableList.Add(DataManager.inst.ListGameFriend[i]);
				}
			}
			// * 도전가능 친구는 레벨 높은 순으로 정렬
			challengeList.Sort(DataManager.inst.FriendLevelReverse);
			// * 도전불가능 친구는 주기상 도전가능 시간(UseTime)이 빠른 순으로 정렬
			challengeDisableList.Sort(DataManager.inst.FriendUseTimeSort);
			// * 정렬시킴
			DataManager.inst.ListGameFriend.Clear();
			// The shared list is cleared and refilled in place. Rows built from it by index
			// therefore see challengeable friends sorted by FriendLevelReverse, followed by the
			// rest sorted by FriendUseTimeSort.
			for(int i = 0; i < challengeList.Count; i ++) {
				DataManager.inst.ListGameFriend.Add(challengeList[i]);
			}
			for(int i = 0; i < challengeDisableList.Count; i ++) {
				DataManager.inst.ListGameFriend.Add(challengeDisableList[i]);
			}
		}
		
		#region Temp Scroll
		private void SetFriendList()
		{
			int totalCount = DataManager.inst.ListGameFriend.Count;
			UIEntry_StageStartFriend entry = AssetManager.inst.GetEntry<UIEntry_StageStartFriend>();
			// The scroll gets the entry template and the total count, and each recycled row is
			// bound by calling SetUp with its RectTransform and list index.
			_reuseScroll.SetUp(entry.GameObject, totalCount, (RectTransform rect_, int index_) => {
				rect_.GetComponent<UIEntry_StageStartFriend>().SetUp(rect_, index_);
			});
		}
		#endregion
		#endregion
		
		#region Event
		private void OnClick_BtnClose()
		{
			UIManager.inst.CanvasLobby.ClosePopup();
		}
		
		private void OnClick_BtnHelp()
		{
			UIManager.inst.CanvasLobby.ClosePopup();
			UIManager.inst.CanvasLobby.CurPopupType = eUIPopupType.StageStartFriendList;
			UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 4300, true);
		}
		#endregion
	}
}
