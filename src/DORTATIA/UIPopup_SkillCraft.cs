/*
 * Shows a skill chosen for crafting with its gold price from the craft table, and sends a craft
 * request when the player confirms. On a successful reply it updates gold and skill storage
 * locally, plays an animation and then shows the newly created skill card. Awake wires up both the
 * confirm and result groups, Load instantiates the card entry, and Init binds the target skill. A
 * confirm tap flows through OnClick_BtnConfirmStart, SendPkt_SkillCraft, RecvPkt_SkillCraft and
 * ProcessSkillCraft into the PlaySkillCraft coroutine, which needs Load to have finished because
 * it uses _entrySkillCard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
	public class UIPopup_SkillCraft : UIPopup
	{
		#region [Private Variables]
		private Transform _tmConfirmRoot;
		private UIEntry_SkillEntity _targetSkillView;
		private cSkillData _targetSkillData;
		private Text _txtCraftPrice;
		private Button _btnCancel;
		private Button _btnConfirm;
		private Animation _animCraft;
		/// <summary>
		/// Cached in Init from the craft table so the confirm tap can check gold without another
		/// lookup.
		/// </summary>
		private int _needPrice;

		private Transform _tmResultRoot;
		private Transform _tmSkillCardRoot;
		/// <summary>
		/// Stays null until Load completes, and PlaySkillCraft dereferences it.
		/// </summary>
		private UIEntry_SkillCard _entrySkillCard;
		#endregion
		protected override void Awake()
		{
			base.Awake();

			_tmConfirmRoot = Find("Group_Confirm");
			_tmConfirmRoot.Show();

			_targetSkillView = _tmConfirmRoot.Find<UIEntry_SkillEntity>("Item_SkillTarget");
			_targetSkillView.DisableButton();

			_txtCraftPrice = _tmConfirmRoot.Find<Text>("Text_GoldValue");

			_btnCancel = _tmConfirmRoot.Find<Button>("Button_Cancel");
			_btnCancel.AddEvent(OnClick_BtnCancel);

			_btnConfirm = _tmConfirmRoot.Find<Button>("Button_Confirm");
			_btnConfirm.AddEvent(OnClick_BtnConfirmStart);

			_animCraft = _tmConfirmRoot.animation;

			Button cacBtnHelp = _tmConfirmRoot.Find<Button>("Button_Help");
			cacBtnHelp.AddEvent(OnClick_BtnHelpMain);

			_tmResultRoot = Find("Group_Result");
			_tmResultRoot.Show();

			_tmSkillCardRoot = _tmResultRoot.Find("Panel_SkillCardIllust");

			Button cacBtnResult = _tmResultRoot.Find<Button>("Button_Close");
			cacBtnResult.AddEvent(OnClick_BtnConfirmResult);

			_entrySkillCard = null;
		}

		public override IEnumerator Load(params object[] args_)
		{
			yield return null;

			// The entry asset must finish loading before an instance can be made;
			// SetAsFirstSibling puts the card first under the illustration panel.
			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_SkillCard>());
			_entrySkillCard = AssetManager.inst.InstantEntry<UIEntry_SkillCard>();
			_entrySkillCard.ResetTM(_tmSkillCardRoot);
			_entrySkillCard.SetAsFirstSibling();
			_entrySkillCard.Show();
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// args_[1] must be a cSkillData or the cast throws.
			_targetSkillData = (cSkillData)args_[1];

			_targetSkillView.Setup(_targetSkillData);
			_targetSkillView.DisableButton();

			Skill_CraftInfoData cacSkillCraftInfo = TableManager.inst.SKILL_CRAFT.GetData(_targetSkillData.SkillIndex);

			_txtCraftPrice.text = cacSkillCraftInfo.Craft_Price.ToStringMoney();

			_needPrice = cacSkillCraftInfo.Craft_Price;

			// ProcessSkillCraft hides these buttons, so Init shows them again for the next use of
			// the popup.
			_btnCancel.Show();
			_btnConfirm.Show();
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			WorldManager.inst.CanvasLobby.ShowSkillIllustCamera();

			// Every Show starts on the confirm group with the result group hidden.
			_tmConfirmRoot.Show();
			_tmResultRoot.Hide();
		}

		public override void Hide()
		{
			WorldManager.inst.CanvasLobby.HideSkillIllustCamera();
			base.Hide();
		}

		public void ProcessSkillCraft(Packet.PKTSkillCraftResult pktRecv_)
		{
			// Hiding the buttons stops a second request from being sent while the result plays.
			_btnCancel.Hide();
			_btnConfirm.Hide();

			StartCoroutine(PlaySkillCraft(pktRecv_));
		}

		IEnumerator PlaySkillCraft(Packet.PKTSkillCraftResult pktRecv_)
		{
			SoundManager.inst.PlaySFX(1120);

			string animName = "Anim_Popup_SkillCraft_Event_01";
			// Once plus Stop before Play makes the clip restart from the beginning on every craft.
			_animCraft[animName].wrapMode = WrapMode.Once;
			_animCraft.Stop(animName);
			_animCraft.Play(animName);

			cSkillData cacData = null;

			GameManager.inst.UpdateGold(pktRecv_.Gold);
			// The storage entry is removed by the slot id that was sent to the server.
			GameManager.inst.RemoveSkillEntity(_targetSkillData.StorageSlotId);

			Skill_CraftInfoData cacSkillCraftInfo = TableManager.inst.SKILL_CRAFT.GetData(_targetSkillData.SkillIndex);
			// Deducts the table's material count from the in-memory target, e.g. Count 5 with
			// Material_Count 3 leaves 2.
			_targetSkillData.Count -= cacSkillCraftInfo.Material_Count;

			cacData = GameManager.inst.CreateSkillEntity(pktRecv_.newSkillData, pktRecv_.newSkillStorageSlotId);

            if(UIManager.inst.IsExistPanel(eUIPanelType.SkillMain) == true)
            {
                DataManager.inst.CurSkillCraftBadgeCount -= 1;
                // Clamped so the badge count never drops below zero, e.g. 0 becomes -1 and then 0.
                if (DataManager.inst.CurSkillCraftBadgeCount < 0)
                    DataManager.inst.CurSkillCraftBadgeCount = 0;
                UIManager.inst.CanvasLobby.PanelSkillMain.ActiveCategoryMaterialBadge();
            }

			// The result group appears only after the clip's full length has elapsed.
			yield return new WaitForSeconds(_animCraft[animName].length);

			_tmConfirmRoot.Hide();
			_tmResultRoot.Show();

			yield return StartCoroutine(_entrySkillCard.Load(cacData));
			_entrySkillCard.Setup(cacData);
		}

		#region [UI_Events]
		public void OnClick_BtnCancel()
		{
			Close();
		}

		public void OnClick_BtnConfirmStart()
		{
			// Taps are ignored while a packet is in flight, so a double tap cannot send two
			// requests.
			if(NetworkManager.inst.IsSendingPacket == true)
				return;

			if(UIManager.inst.CheckMoney(eMoneyType.Gold, _needPrice) == false)
				return;

			SendPkt_SkillCraft();
		}

		void OnClick_BtnConfirmResult()
		{
			// Storage is sorted before the popup closes and the lobby steps back one panel.
			DataManager.inst.SortSkillStorageData();
			UIManager.inst.CanvasLobby.ClosePopup();
			UIManager.inst.CanvasLobby.BackwardPanel();
			UIManager.inst.CanvasLobby.PanelSkillMain.ResetSkillTask();
		}
		#endregion
		#region [Pkt Callback]
		void OnClick_BtnHelpMain()
		{
			UIManager.inst.CanvasLobby.ClosePopup();
			// The popup type is recorded after closing, just before the help panel opens.
			UIManager.inst.CanvasLobby.CurPopupType = eUIPopupType.SkillCraft;
			UIManager.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, 2200, true);
		}

		void SendPkt_SkillCraft()
		{
			Packet.PKTSkillCraft cacPktSend = new Packet.PKTSkillCraft();

			cacPktSend.AccountSN = DataManager.inst.AccountSN;
			cacPktSend.AuthKey = DataManager.inst.AuthKey;
			// The server identifies the skill to craft only by its storage slot id.
			cacPktSend.SkillCraftStorageSlotId = _targetSkillData.StorageSlotId;

			NetworkManager.inst.SendPacket(cacPktSend, RecvPkt_SkillCraft);
		}

		void RecvPkt_SkillCraft(Packet.Base.IPacket pkt_)
		{
			Packet.PKTSkillCraftResult cacPktRecv = (Packet.PKTSkillCraftResult)pkt_;

			switch (cacPktRecv.ResultCode)
			{
				case Packet.PKTSkillCraftResult.eResultCode.SUCCEED:
					{
						ProcessSkillCraft(cacPktRecv);
						DataManager.inst.SetLinkMsg(eChatSystemMsg.Skill_Craft, eChatInfo.Skill, cacPktRecv.newSkillData.SkillIndex);
						break;
					}
				default:
					{
						// On any non-success code the confirm buttons stay visible, so the player
						// can try again.
						UIManager.inst.CanvasLobby.ShowOneButtonPopup<Packet.PKTSkillCraftResult.eResultCode>(cacPktRecv, cacPktRecv.ResultCode);
						break;
					}
			}
		}
		#endregion
	}
}
