/*
 * Confirmation popup for buying one costume. `Init` takes the costume data as its first argument,
 * `Show` fills name, stat bonuses, currency icon and price from it, and Buy sends a purchase
 * packet. On success the popup closes, the costume is marked owned, and the server's costume
 * record and money totals are stored. The costume panel is then told to refresh; on failure the
 * result code is shown in a one-button popup.
 */
using Packet;
using Packet.Base;
using Packet.Define;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPopup_CharacterCostumeBuy : UIControl
	{
		private Text		_txtName				= null;
		private Text		_txtHealth				= null;
		private Text		_txtAttack				= null;
		private Text		_txtDefence				= null;
		private Image		_imgMoney				= null;
		private Text		_txtPrice				= null;



		private cCostumeData	_costumeData		= null;

		protected override void Awake ()
		{
			base.Awake();

			_txtName						= this.Find<Text>("Text_Name");
			_txtHealth						= this.Find<Text>("Text_LifeValue");
			_txtAttack						= this.Find<Text>("Text_AttackValue");
			_txtDefence						= this.Find<Text>("Text_DefenseValue");
			_imgMoney						= this.Find<Image>("Image_Icon");
			_txtPrice						= this.Find<Text>("Text_CostValue");

			this.Find<Button>("Button_Cancel").AddEvent(OnClick_BtnCancel);
			this.Find<Button>("Button_Buy").AddEvent(OnClick_BtnBuy);

			// Static labels are set once here from the message table with " : " appended; the
			// values beside them are filled on every `Show`.
			this.Find<Text>("Text_Life").text		= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20293) + " : ";
			this.Find<Text>("Text_Attack").text		= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20294) + " : ";
			this.Find<Text>("Text_Defense").text	= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20295) + " : ";
			this.Find<Text>("Text_Cost").text	= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20296) + " : ";
		}
		
		public override void Init (params object[] args_)
		{
			base.Init(args_);

			// `args_` must hold a `cCostumeData` first; the costume panel passes its selected
			// costume. An empty array or another type throws here.
			_costumeData	= (cCostumeData)args_[0];
		}

		public override void Show ()
		{
			base.Show();

			SetSizeDeltaToOne();

			UpdateAll();
		}




		private void UpdateAll()
		{
			_txtName.text						= _costumeData.CostumeTxtInfoData.Name;
			// Bonuses go through the same `ToStringMoney` formatting as the price, unlike the
			// costume panel's plain numbers.
			_txtHealth.text						= "+" + _costumeData.CostumeInfoData.HealthPoint.ToStringMoney();
			_txtAttack.text						= "+" + _costumeData.CostumeInfoData.AttackPoint.ToStringMoney();
			_txtDefence.text					= "+" + _costumeData.CostumeInfoData.DefencePoint.ToStringMoney();

			_imgMoney.sprite					= MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CostumeMoneyType(_costumeData.CostumeShopIndoData.MoneyType);
			_txtPrice.text						= _costumeData.Price.ToStringMoney();
		}



		private void OnClick_BtnCancel()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
		}

		private void OnClick_BtnBuy()
		{
			SendPkt_CostumeBuy();
		}

		private void SendPkt_CostumeBuy()
		{
			PKTCostumeBuy	pkt	= new PKTCostumeBuy();
			pkt.AccountSN		= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey			= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN		= MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.CostumeIndex	= _costumeData.CostumeIndex;
			pkt.CharacterIndex	= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterIndex;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_CostumeBuy);
		}
		/// <summary>
		/// Any result other than `SUCCEED` leaves the popup open and shows the code in a one-button
		/// popup.
		/// </summary>
		private void RecvPkt_CostumeBuy(IPacket pkt_)
		{
			PKTCostumeBuyResult		result		= (PKTCostumeBuyResult)pkt_;

			PKTCostumeBuyResult.eResultCode errCode = result.ResultCode;
			switch(errCode)
			{
				#region 실패
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTCostumeBuyResult.eResultCode>(result, result.ResultCode);
					break;
				#endregion
				#region 성공
				case PKTCostumeBuyResult.eResultCode.SUCCEED:
					// 팝업을 닫고
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();

					// 가지고 있게 하고
					_costumeData.IsHaving	= true;
					// The server's record is added before the panel callback so that the
					// owned-list lookups in `ResultCostumeBuy` already include the new costume.
					MonoSingleton<DataManager, DontDestroyable>.inst.AddCostumeData(result.CostumeData);
					// 재화 갱신
					MonoSingleton<GameManager, DontDestroyable>.inst.UpdateGold(result.MoneyData.Gold);
					// Cash is replaced with the total that `GetTotalCash` derives from the
					// returned money data.
					MonoSingleton<GameManager, DontDestroyable>.inst.UpdateCash(result.MoneyData.GetTotalCash());


					// Lets the costume panel redraw its notice, tab tints, list and buttons for
					// the newly owned costume.
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelCharCostume.ResultCostumeBuy();

					MonoSingleton<DataManager, DontDestroyable>.inst.SetNewMark_Lobby(eNewMark_Lobby.Hero, true);
					break;
				#endregion
			}
		}
	}
}
