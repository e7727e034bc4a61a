/*
 * Confirmation popup for selling a stored skill. Init receives the popup type and skill as
 * positional arguments, shows the skill entry with its button disabled, and shows the total sale
 * price. Confirm sends a sell packet only for the Sell type. On success the reply handler removes
 * the skill locally, closes the popup, steps back a panel, refreshes the skill list and updates
 * gold. Any other result shows a one-button popup for the result code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.Base;
using Packet.Data;

namespace DORTATIA
{
	public class UIPopup_SkillSell : UIControl
	{
		#region UI

		private Text _txtTitle;
		private Text _txtPrice;
		private Text _txtDesc;
		private Text _txtNoBtn;
		private Text _txtYesBtn;

		private UIEntry_SkillEntity _entrySkillItem;

		#endregion UI

		private eSkillConfirmPopup _curPopupType;
		private cSkillData _curSkillData;

		protected override void Awake()
		{
			base.Awake();

			_txtTitle = Find("Panel_Popup/Text_PanelName").GetComponent<Text>();
			_txtPrice = Find("Panel_Popup/Text_GoldValue").GetComponent<Text>();
			_txtDesc = Find("Panel_Popup/Text_Body").GetComponent<Text>();
			_txtNoBtn = Find("Panel_Popup/Button_Cancel/Text").GetComponent<Text>();
			_txtYesBtn = Find("Panel_Popup/Button_Enter/Text").GetComponent<Text>();
			_entrySkillItem = Find("Panel_Popup/Item_SkillTarget").GetComponent<UIEntry_SkillEntity>();

			Find("Panel_Popup/Button_Cancel").GetComponent<Button>().onClick.AddListener(OnClick_BtnCancel);
			Find("Panel_Popup/Button_Enter").GetComponent<Button>().onClick.AddListener(OnClick_BtnConfirm);
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// args_ must hold an eSkillConfirmPopup at index 0 and a cSkillData at index 1; the
			// casts throw on anything else.
			_curPopupType = (eSkillConfirmPopup)args_[0];
			_curSkillData = (cSkillData)args_[1];

			_entrySkillItem.Setup(_curSkillData, null);
			_entrySkillItem.DisableButton();

			// The total is unit sell price times stack count, so 150 × 4 shows 600.
			_txtPrice.text = (_curSkillData.SkillInfoData.Sell_Price * _curSkillData.Count).ToStringMoney();
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();
		}

		#region Event Methods

		public void OnClick_BtnCancel()
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
		}

		public void OnClick_BtnConfirm()
		{
			// Any other popup type makes confirm do nothing, and the popup stays open.
			if (_curPopupType == eSkillConfirmPopup.Sell)
				SendPkt_SkillSell();
		}

		#endregion Event Methods

		#region Network Send, Recv

		private void SendPkt_SkillSell()
		{
			PKTSkillSell send = new PKTSkillSell();
			send.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			send.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			// The request carries a list, but here it holds just this skill's one storage slot id.
			send.SkillStorageSlotIdList = new List<int>();
			send.SkillStorageSlotIdList.Add(_curSkillData.StorageSlotId);

            MonoSingleton<NetworkManager>.inst.SendPacket(send, RecvPkt_SkillSell);
		}

		private void RecvPkt_SkillSell(IPacket pkt_)
		{
			PKTSkillSellResult recv = (PKTSkillSellResult)pkt_;

			switch (recv.ResultCode)
			{
				case PKTSkillSellResult.eResultCode.SUCCEED:
					// The local skill is removed before the skill list is reset, so the refreshed
					// list no longer shows it. Gold is set from the server's value, and
					// UpdateGold's return value drives the top-menu gold effect.
					MonoSingleton<GameManager>.inst.RemoveSkillEntity(_curSkillData.StorageSlotId);
					MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
					MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
					MonoSingleton<UIManager>.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
					int GetGold = MonoSingleton<GameManager>.inst.UpdateGold(recv.Gold);
					MonoSingleton<UIManager>.inst.CanvasLobby.PanelTopMenu.SetGoodsEvent(eTopMenuEffect.Gold, GetGold);
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recv, recv.ResultCode);
					break;
			}
		}

		#endregion Network Send, Recv
	}
}
