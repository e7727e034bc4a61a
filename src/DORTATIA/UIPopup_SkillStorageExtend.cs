/*
 * Popup for buying more skill storage slots. Show reads the current maximum storage count, looks
 * up the table row keyed by it, and displays the current and resulting counts, the price and the
 * currency icon. It also stores the add count, price and currency for the buy click. Buy sends the
 * extend request only when no packet is in flight and the player has enough gold or cash. On
 * success the handler closes the popup, shows a message with the added count, syncs gold and cash
 * from the server, raises the local maximum and refreshes the skill panel's count.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using DataType = Packet.DataType;
using Packet.Base;

namespace DORTATIA
{
	public class UIPopup_SkillStorageExtend : UIControl
	{
		private Text _txtCurCount;
		private Text _txtExtendCount;
		private Text _txtExtendPrice;
		private Image _imgMoney;

		/// <summary>
		/// Set by UpdateSkillCount and read later by the buy click and the reply handler.
		/// </summary>
		private DataType.ePriceType _priceType;
		private int _needMoney;
		private int _addStorageExtendCount;

		protected override void Awake()
		{
			base.Awake();

			Transform root = Find("Panel_ExtendSkillCount");
			root.Find("Button_No").GetComponent<Button>().onClick.AddListener(OnClick_BtnCancel);
			root.Find("Button_Yes").GetComponent<Button>().onClick.AddListener(OnClick_BtnBuy);

			_txtCurCount = root.Find("Text_PresentSkillCountValue").GetComponent<Text>();
			_txtExtendCount = root.Find("Text_ExtendSkillCountValue").GetComponent<Text>();
			_txtExtendPrice = root.Find("Text_PriceValue").GetComponent<Text>();
			_imgMoney = root.Find("Image_IconGoods").GetComponent<Image>();
		}

		public override void Show()
		{
			base.Show();

			_rectTransform.sizeDelta = Vector2.zero;

			UpdateSkillCount();
		}

		/// <summary>
		/// 스킬 개수 갱신
		/// </summary>
		private void UpdateSkillCount()
		{
			// The table is keyed by the current maximum. For example, a maximum of 50 with a row
			// adding 10 shows 50 and 60.
			int curCount = MonoSingleton<DataManager>.inst.MaxSkillStorageCount;
			SkillStorageCountData data = MonoSingleton<TableManager>.inst.GetSkillStorageCountData(curCount);

			// With no row, nothing is updated, so the texts and stored price keep what an earlier
			// call set, or their defaults.
			if (data == null)
				return;

			_addStorageExtendCount = data.AddSkillStorage;

			_txtCurCount.text = curCount.ToString();
			_txtExtendCount.text = (curCount + _addStorageExtendCount).ToString();
			_txtExtendPrice.text = data.Price_Value.ToStringMoney();
			_imgMoney.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_PriceType(data.Price_Type);

			_needMoney = data.Price_Value;
			_priceType = data.Price_Type;
		}

		#region Event Methods

		public void OnClick_BtnCancel()
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();
		}

		public void OnClick_BtnBuy()
		{
			// A click while another packet is in flight is ignored, so repeated taps cannot send a
			// second request.
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket)
				return;

			// A price type that is neither Gold nor Cash makes the click do nothing.
			if (_priceType == DataType.ePriceType.Gold)
			{
				// CheckMoney receives ClosePopup as its callback, and only its true result sends
				// the request.
				if (MonoSingleton<UIManager>.inst.CheckMoney(eMoneyType.Gold, _needMoney, MonoSingleton<UIManager>.inst.ClosePopup))
					SendPkt_SkillStorageSlotCountExtend();
			}
			else if (_priceType == DataType.ePriceType.Cash)
			{
				if (MonoSingleton<UIManager>.inst.CheckMoney(eMoneyType.Cash, _needMoney, MonoSingleton<UIManager>.inst.ClosePopup))
					SendPkt_SkillStorageSlotCountExtend();
			}
		}

		#endregion Event Methods

		#region Network Send, Recv

		private void SendPkt_SkillStorageSlotCountExtend()
		{
			PKTSkillStorageSlotCountExtend send = new PKTSkillStorageSlotCountExtend();
			send.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			send.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

            MonoSingleton<NetworkManager>.inst.SendPacket(send, RecvPkt_SkillStorageSlotCountExtend);
		}

		private void RecvPkt_SkillStorageSlotCountExtend(IPacket pkt_)
		{
			PKTSkillStorageSlotCountExtendResult recv = (PKTSkillStorageSlotCountExtendResult)pkt_;
            StringBuilder sb;

			switch (recv.ResultCode)
			{
				case PKTSkillStorageSlotCountExtendResult.eResultCode.SUCCEED:
					MonoSingleton<UIManager>.inst.CanvasLobby.ClosePopup();

					sb = new StringBuilder();
					// The message is text 20040, a space, the added slot count, then text 20620.
					sb.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20040) + " ");
					sb.Append(_addStorageExtendCount);
					sb.Append(MonoSingleton<TableManager>.inst.GetTxtMessage(20620));
					((UICanvas)MonoSingleton<UIManager>.inst.CanvasLobby).ShowOneButtonPopup(sb.ToString(), MonoSingleton<TableManager>.inst.GetTxtMessage(20039), MonoSingleton<TableManager>.inst.GetTxtMessage(12069), null);

					MonoSingleton<GameManager>.inst.UpdateGold(recv.MoneyData.Gold);
					MonoSingleton<GameManager>.inst.UpdateCash(recv.MoneyData.GetTotalCash());
					// The maximum is raised locally by the same count shown in the message, so the
					// next Show looks up the row for the new maximum.
					MonoSingleton<DataManager>.inst.MaxSkillStorageCount += _addStorageExtendCount;
					MonoSingleton<UIManager>.inst.CanvasLobby.PanelSkillMain.UpdateSkillEntityCountView();
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(recv, recv.ResultCode);
					break;
			}
		}

		#endregion Network Send, Recv
	}
}
