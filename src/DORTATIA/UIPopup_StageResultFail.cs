/*
 * A stage-failure popup that offers revival for cash. Init takes an int from its first argument
 * and fills in the revival price and current cash. Confirm checks cash and sends a revival
 * request; on success it updates gold and cash, reopens the battle, closes the popup and revives
 * the player's character. Cancel zeroes the collected EXP and gold, marks the stage as quit with a
 * failure, and sends the stop request that matches the stage type. Every revival reply ends by
 * calling SetAdvancedTime(false).
 */
using Packet;
using Packet.Base;
using Packet.DataType;
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UIPopup_StageResultFail : UIPopup {
		private Text _txtRequiredCash;
		private Text _txtPossesionCash;

		protected override void Awake() {
			base.Awake();
			_txtRequiredCash = Find("Text_RevivalCostValue").GetComponent<Text>();
			_txtPossesionCash = Find("Text_CashValue").GetComponent<Text>();
			Find<Button>("Button_Cancle").AddEvent(OnClick_BtnCancel);
			Find<Button>("Button_Enter").AddEvent(OnClick_BtnRevival);
		}

		public override void Init(params object[] args_) {
			base.Init(args_);

			if (args_.IsNullOrEmpty() == false) {
				// The first argument must be a boxed int; the unboxing cast throws on any other
				// type.
				int deathCount = (int)args_[0];
				Setup(deathCount);
			}
		}

		public override void Show() {
			base.Show();
			SetSizeDeltaToOne();
		}

		private void Setup(int deathCount_) {
			_txtRequiredCash.text = MonoSingleton<DataManager>.inst.CurStageInfoData.Revival_Price.ToStringMoney();
			_txtPossesionCash.text = MonoSingleton<DataManager>.inst.CurCash.ToStringMoney();
		}

		private void Clear() {
			MonoSingleton<DataManager>.inst.Stage_Collect_EXP = 0;
			MonoSingleton<DataManager>.inst.Stage_Collect_GOLD = 0;
		}

		private void SendLogPacket() {
			// The controller may be null; every case checks it first, so without a controller
			// Cancel sends no stop request.
			StageController stageCtrl = MonoSingleton<UIManager>.inst.CanvasBattle.StageController;

			switch (MonoSingleton<DataManager>.inst.CurStageInfoData.Stage_Type) {
				case STAGE_TYPE.Adventure:
					if (null != stageCtrl) {
						stageCtrl.SendPkt_AdventureStop(false, 1);
					}
					break;
				case STAGE_TYPE.StoryDungeon:
					if (null != stageCtrl) {
						stageCtrl.SendPkt_StoryDungeonStop(false, 1);
					}
					break;
				case STAGE_TYPE.TabooTower:
					if (null != stageCtrl) {
						stageCtrl.SendPkt_TabooTowerStop(false, 1);
					}
					break;
				case STAGE_TYPE.CollectingDungeon:
					if (null != stageCtrl) {
						stageCtrl.SendPkt_CollectingStop(false, 1);
					}
					break;
				default:
					break;
			}
		}

		private bool CheckRevival() {
			// Only a price strictly above the held cash is refused; for example, a price of 100
			// with 100 cash passes. A refusal shows the not-enough-cash popup, built from an empty
			// result packet, and sends nothing.
			if (MonoSingleton<DataManager>.inst.CurStageInfoData.Revival_Price > MonoSingleton<DataManager>.inst.CurCash) {
				MonoSingleton<UIManager>.inst.CanvasBattle.ShowOneButtonPopup(new PKTCharacterRevivalResult(),
					PKTCharacterRevivalResult.eResultCode.NOT_ENOUGH_CASH);

				return false;
			}

			return true;
		}

		public void OnClick_BtnCancel() {
			Clear();

			MonoSingleton<GameManager>.inst.HideStageChatting();
			MonoSingleton<DataManager>.inst.CurStageQuit = eStageQuit.Quit;
			MonoSingleton<DataManager>.inst.CurStageStopType = eStageStopType.Failure;

			SendLogPacket();
		}

		public void OnClick_BtnRevival() {
			// The sound reset runs before the cash check, so it also happens when revival is
			// refused.
			MonoSingleton<SoundManager>.inst.StopSFX();
			MonoSingleton<SoundManager>.inst.StartBGM();

			if (CheckRevival()) {
				SendPkt_CharacterRevival();
			}
		}

		private void SendPkt_CharacterRevival() {
			PKTCharacterRevival pkt = new PKTCharacterRevival();

			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			pkt.CharacterSN = MonoSingleton<DataManager>.inst.CharacterSN;
			pkt.StageIndex = MonoSingleton<DataManager>.inst.STAGE_INDEX;
			pkt.SelectedSkillDeckId = MonoSingleton<DataManager>.inst.CurDeckIndex;

			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_CharacterRevival);
		}

		private void RecvPkt_CharacterRevival(IPacket pkt_) {
			PKTCharacterRevivalResult recvPkt = (PKTCharacterRevivalResult)pkt_;

			switch (recvPkt.ResultCode) {
				case PKTCharacterRevivalResult.eResultCode.SUCCEED: {
					GameObject myObject = MonoSingleton<GameObjectManager>.inst.MY_CHARACTER;

					// If the character object or its CharacterObject component is missing, a
					// successful reply changes nothing apart from the final SetAdvancedTime call.
					if (myObject != null) {
						CharacterObject myChar = myObject.GetComponent<CharacterObject>();

						if (myChar != null) {
							MonoSingleton<GameManager>.inst.UpdateGold(recvPkt.MoneyData.Gold);
							MonoSingleton<GameManager>.inst.UpdateCash(recvPkt.MoneyData.GetTotalCash());
							// Clearing this flag before the popup closes and the character revives
							// lets the battle continue.
							MonoSingleton<UIManager>.inst.CanvasBattle.IsEndBattle = false;
							MonoSingleton<UIManager>.inst.ClosePopup();

							if (MonoSingleton<UIManager>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.StageResultClear)) {
								MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.AllUnSetSpell(eTargetType.Player);
							}

							myChar.SetRebirth();
							// The revival count rises only after a rebirth on a successful reply.
							MonoSingleton<UIManager>.inst.CanvasBattle.PanelStageHUD.CharRevivalCount++;
						}
					}
				}
				break;
				default: {
					MonoSingleton<UIManager>.inst.CanvasBattle.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
				}
				break;
			}

			// Sits outside the switch, so it runs after every reply, whether the revival succeeded
			// or failed.
			MonoSingleton<UIManager>.inst.CanvasBattle.SetAdvancedTime(false);
		}
	}
}
