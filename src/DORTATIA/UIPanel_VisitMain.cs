/*
 * Drives the lobby panel for viewing another player's character. On Show it finds the visited
 * player's friend record, shows their costume model, and fills the active and passive skill slots
 * from the visit data's deck and storage. It also sets up the hero and friendship-point buttons.
 * Most state is read from DataManager's VisitData, and Hide resets the visit type and recomputes
 * the character stats. Button handlers send network requests whose callbacks update shared data
 * and open the skill or item panels. For sanctioned targets, the callbacks step back out of the
 * visit screens instead.
 */
using UnityEngine;
using Packet;

namespace DORTATIA
{
	public class UIPanel_VisitMain : UIPanel
	{
		private UIEntry_CharacterInfo _entryCharacterInfo = null;
		private UIEntry_SkillSlot[] _arrActiveSkillView;
		private UIEntry_SkillSlot[] _arrPassiveSkillView;
		private ButtonEx _btnHero = null;
		private ButtonEx _btnFriendShipPoint = null;

		private cFriendData _friendData = null;
		/// <summary>
		/// Returns true for a Friend visit. Otherwise it is true only when a friend record is
		/// cached and some game friend has the same account number. With no cached record the
		/// lambda matches nothing, so the result is false.
		/// </summary>
		public bool IsMyFriend
		{
			get
			{
				if (eVisitType.Friend == MonoSingleton<DataManager>.inst.VisitData.VisitType)
					return true;
				return -1 != MonoSingleton<DataManager>.inst.ListGameFriend.FindIndex((data) => _friendData != null && data != null && data.FRIEND_SUMMARY_DATA.AccountSN == _friendData.FRIEND_SUMMARY_DATA.AccountSN);
			}
		}

		protected override void Awake()
		{
			base.Awake();

			SetSizeDeltaToOne();

			_entryCharacterInfo = Find<UIEntry_CharacterInfo>("UI_Entry_CharacterInfo");

			// Six active slots. Child names end in 0 to 5, so each array index equals the deck
			// slot key that SetSkillSlot looks up.
			_arrActiveSkillView = new UIEntry_SkillSlot[6];
			for ( int i = 0; i < _arrActiveSkillView.Length; i++ )
			{
				string path = "Panel_AttackSkill/Mask_AttackSkill/Scroll_AttackSkill/UI_Entry_SkillSlot_" + i.ToString();
				_arrActiveSkillView[i] = Find<UIEntry_SkillSlot>(path);
			}

			// Three passive slots, with child names ending in 0 to 2 and the same index-to-key
			// rule.
			_arrPassiveSkillView = new UIEntry_SkillSlot[3];
			for ( int i = 0; i < _arrPassiveSkillView.Length; i++ )
			{
				string path = "Panel_PassiveSkill/Mask_PassiveSkill/Scroll_PassiveSkill/UI_Entry_SkillSlot_" + i.ToString();
				_arrPassiveSkillView[i] = Find<UIEntry_SkillSlot>(path);
			}

			_btnHero = Find<ButtonEx>("Group_VisitBtn/Button_Hero");
			_btnHero.AddEvent(OnClick_BtnVisitHero);

			_btnFriendShipPoint = Find<ButtonEx>("Group_VisitBtn/Button_Point");
			_btnFriendShipPoint.AddEvent(OnClick_BtnFriendShipPoint);
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();

			// Friend and skill data are set up before the character info entry updates and the
			// camera moves.
			InitFriendUI();

			_entryCharacterInfo.UpdateAll();

			MonoSingleton<WorldManager>.inst.CanvasLobby.UpdateMainLobbyCameraPosition(-1f,eUIPanelType.VisitMain);
		}

		public override void Hide()
		{
			// Visit state is cleared only when this panel is the current one; when another panel
			// is current, VisitData is left as it is.
			if (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType == eUIPanelType.VisitMain)
			{
				MonoSingleton<DataManager>.inst.VisitData.VisitType = eVisitType.None;
				MonoSingleton<DataManager>.inst.UpdateCharacterStatAll();

				// The lobby character is removed only when the visited costume differs from the
				// player's own; it is hidden in every case below.
				if (MonoSingleton<DataManager>.inst.VisitData.CostumeIndex != MonoSingleton<DataManager>.inst.CostumeIndex)
					MonoSingleton<WorldManager>.inst.CanvasLobby.RemoveLobbyCharacter();
			}

			MonoSingleton<WorldManager>.inst.CanvasLobby.HideLobbyCharacter();

			base.Hide();
		}

		public override string GetPanelName()
		{
			// Visit types not listed here, including None, return the empty string.
			string s = string.Empty;
			switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
			{
				case eVisitType.Friend:
				case eVisitType.GuildMember:
					s = MonoSingleton<TableManager>.inst.GetTxtMessage(20231);
					break;
				case eVisitType.ArenaOpponent:
				case eVisitType.GuildMatchUpOpponent:
				case eVisitType.Somebody:
					s = MonoSingleton<TableManager>.inst.GetTxtMessage(20518);
					break;
				case eVisitType.GuildMatchUpHistory:
					s = MonoSingleton<TableManager>.inst.GetTxtMessage(12180);
					break;
			}
			return s;
		}

		private void InitFriendUI()
		{
			// A Friend visit indexes the friend list directly. Any other visit searches by account
			// number, which yields null when no friend matches; a null record later disables the
			// point button.
			if (eVisitType.Friend == MonoSingleton<DataManager>.inst.VisitData.VisitType)
			{
				int friendIndex = MonoSingleton<DataManager>.inst.VisitData.FriendIndex;
				_friendData = MonoSingleton<DataManager>.inst.ListGameFriend[friendIndex];
			}
			else
			{
				_friendData = MonoSingleton<DataManager>.inst.ListGameFriend.Find((data) => { return data.FRIEND_SUMMARY_DATA.AccountSN == MonoSingleton<DataManager>.inst.VisitData.AccountSN; });
			}

			SetCharModel();
			SetSkillSlot();
			SetFriendShipPoint();

			SetButton();
		}

		private void SetCharModel()
		{
			MonoSingleton<WorldManager>.inst.CanvasLobby.ShowLobbyCharacter(MonoSingleton<DataManager>.inst.VisitData.CostumeIndex);
		}

		/// <summary>
		/// Both decks follow the same rules. Slot keys are the slot numbers as strings, and a
		/// disabled slot shows Lock. A storage id of -1 shows Empty. Otherwise the skill is set up
		/// only when storage holds that id and the skill table has a row for its index and
		/// reinforcement level; failing that, the view gets a default cSkillData.
		/// </summary>
		private void SetSkillSlot()
		{
			Packet.Data.SkillStorageData skillStorageData = MonoSingleton<DataManager>.inst.VisitData.SkillStorageData;
			Packet.Data.SkillDeckData skillDeckData = MonoSingleton<DataManager>.inst.VisitData.SkillDeckData;

			if (null != skillDeckData && null != skillStorageData)
			{
				if (null != skillDeckData.ActiveSkillSlotData)
				{
					Packet.Data.SkillDeckSlotData skillSlotData = skillDeckData.ActiveSkillSlotData;
					for (int i = 0; i < _arrActiveSkillView.Length; i++)
					{
						// A slot missing from the deck is skipped, so that view keeps whatever it
						// showed before.
						if (skillSlotData.Slot.ContainsKey(i.ToString()))
						{
							cSkillData skillData = new cSkillData();
							bool isEnabled = skillSlotData.Slot[i.ToString()].IsEnabled;
							if (false == isEnabled)
							{
								skillData.SlotState = eSkillSlotState.Lock;
							}
							else
							{
								int storageSlotId = skillSlotData.Slot[i.ToString()].StorageSlotId;
								if (storageSlotId == -1)
								{
									skillData.SlotState = eSkillSlotState.Empty;
								}
								else if (skillStorageData.Slot.ContainsKey(storageSlotId.ToString()))
								{
									Packet.Data.SkillData skill = skillStorageData.Slot[storageSlotId.ToString()];
									SkillInfoData skillInfoData = MonoSingleton<TableManager>.inst.GetSkillInfoData(skill.SkillIndex, skill.ReinforcementLevel);
									if (null != skillInfoData)
										skillData.Setup(skill, storageSlotId);
								}
							}
							_arrActiveSkillView[i].Setup(skillData);
						}
					}
				}

				// The passive deck follows exactly the same slot rules as the active deck above.
				if (null != skillDeckData.PassiveSkillSlotData)
				{
					Packet.Data.SkillDeckSlotData skillSlotData = skillDeckData.PassiveSkillSlotData;
					for (int i = 0; i < _arrPassiveSkillView.Length; i++)
					{
						if (skillSlotData.Slot.ContainsKey(i.ToString()))
						{
							cSkillData skillData = new cSkillData();
							bool isEnabled = skillSlotData.Slot[i.ToString()].IsEnabled;
							if (false == isEnabled)
							{
								skillData.SlotState = eSkillSlotState.Lock;
							}
							else
							{
								int storageSlotId = skillSlotData.Slot[i.ToString()].StorageSlotId;
								if (storageSlotId == -1)
								{
									skillData.SlotState = eSkillSlotState.Empty;
								}
								else if (skillStorageData.Slot.ContainsKey(storageSlotId.ToString()))
								{
									Packet.Data.SkillData skill = skillStorageData.Slot[storageSlotId.ToString()];

									SkillInfoData skillInfoData = MonoSingleton<TableManager>.inst.GetSkillInfoData(skill.SkillIndex, skill.ReinforcementLevel);
									if (null != skillInfoData)
										skillData.Setup(skill, storageSlotId);
								}
							}

							_arrPassiveSkillView[i].Setup(skillData);
						}
					}
				}
			}
		}

		private void SetFriendShipPoint()
		{
			// Enabled only when there is a friend record whose last point send was not on the same
			// day as the local clock now. A null record or a send earlier today disables it.
			if (null != _friendData && !VELDANIA.DateUtility.IsSameDay(_friendData.PointSendDateTime, System.DateTime.Now))
				_btnFriendShipPoint.Enable();
			else
				_btnFriendShipPoint.Disable();
		}

		private void SetButton()
		{
			// Both buttons are hidden for a match-history view and shown for every other visit
			// type.
			_btnHero.SetActive(eVisitType.GuildMatchUpHistory != MonoSingleton<DataManager>.inst.VisitData.VisitType);
			_btnFriendShipPoint.SetActive(eVisitType.GuildMatchUpHistory != MonoSingleton<DataManager>.inst.VisitData.VisitType);
		}

		public void OnClick_BtnVisitHero()
		{
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket) return;

			// When the visit's skill data is marked dirty, the skill list is fetched first, and
			// its reply opens SkillMain. Otherwise SkillMain opens straight away with the data
			// already held.
			if (MonoSingleton<DataManager>.inst.VisitData.IsDirty_VisitSkill)
			{
				switch (MonoSingleton<DataManager>.inst.VisitData.VisitType)
				{
					case eVisitType.Friend:
						{
							// Friend visits take the account number from the friend-list entry;
							// every other type uses the account number stored in VisitData.
							int friendIndex = MonoSingleton<DataManager>.inst.VisitData.FriendIndex;
							cFriendData friendData = MonoSingleton<DataManager>.inst.ListGameFriend[friendIndex];
							long accountSN = friendData.FRIEND_SUMMARY_DATA.AccountSN;
							MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(accountSN);
						}
						break;
					default:
						long accountSN_ = MonoSingleton<DataManager>.inst.VisitData.AccountSN;
						MonoSingleton<UIManager>.inst.CanvasLobby.PanelVisitMain.SendPkt_FriendSkillList(accountSN_);
						break;
				}
			}
			else
			{
				MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillMain);
			}
		}

		public void OnClick_BtnFriendShipPoint()
		{
			if (MonoSingleton<NetworkManager>.inst.IsSendingPacket) return;

			SendPkt_FriendShipPoint();
		}

		public void OnClick_BtnActiveSkillSlot(UIEntry_SkillSlot activeSkillSlot_)
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, activeSkillSlot_.SkillData, true);
		}
		public void OnClick_BtnPassiveSkillSlot(UIEntry_SkillSlot passiveSkillSlot_)
		{
			MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillSpec, passiveSkillSlot_.SkillData, true);
		}

		private void SendPkt_FriendShipPoint()
		{
			PKTFriendGiftPoints packet = new PKTFriendGiftPoints();
			packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			// Uses the friend record found in InitFriendUI during Show.
			packet.FriendAccountSN = _friendData.FRIEND_SUMMARY_DATA.AccountSN;

			MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_FriendShipPoint);
		}
		private void RecvPkt_FriendShipPoint(Packet.Base.IPacket pkt_)
		{
			PKTFriendGiftPointsResult result = (PKTFriendGiftPointsResult)pkt_;
			switch (result.ResultCode)
			{
				case PKTFriendGiftPointsResult.eResultCode.SUCCEED:
					{
						MonoSingleton<GameManager>.inst.UpdateFriendShipPoint(result.FriendshipPoint);
						// Storing the reply's gift time on the friend record lets the
						// SetFriendShipPoint call below disable the button for the rest of that
						// day.
						_friendData.PointSendDateTime = result.GiftDateTime;

						SetFriendShipPoint();

						MonoSingleton<DataManager>.inst.SetMissionData(result.MissionDataList);
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(MonoSingleton<TableManager>.inst.GetTxtMessage(20538));

						// Scans all game friends. The Game friend new-mark is cleared only when
						// every friend has already been sent points today. For example, with three
						// friends of whom one has not been sent points yet, the scan stops with
						// the flag true and the mark stays.
						bool bExistNewQuest = false;
						for (int i = 0; i < MonoSingleton<DataManager>.inst.ListGameFriend.Count; i++)
						{
							var fd = MonoSingleton<DataManager>.inst.ListGameFriend[i];
							if (!VELDANIA.DateUtility.IsSameDay(fd.PointSendDateTime, System.DateTime.Now))
							{
								bExistNewQuest = true;
								break;
							}
						}

						if (!bExistNewQuest)
							MonoSingleton<DataManager>.inst.SetNewMark_Friend(eNewMark_Friend.Game, false);

					}
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
					break;
			}
		}

		public void SendPkt_FriendSkillList(long AccountSN_)
		{
			Packet.PKTFriendSkillList packet = new Packet.PKTFriendSkillList();
			packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			packet.FriendAccountSN = AccountSN_;

			MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_FriendSkillList);
		}
		private void RecvPkt_FriendSkillList(Packet.Base.IPacket pkt_)
		{
			Packet.PKTFriendSkillListResult result = (Packet.PKTFriendSkillListResult)pkt_;
			switch (result.ResultCode)
			{
				case PKTFriendSkillListResult.eResultCode.SUCCEED:
					// The fetched skill storage is stored as visit data before SkillMain opens, so
					// that panel shows the visited player's skills.
					MonoSingleton<DataManager>.inst.UpdateSkillData_Visit(result.SkillStorageData);
					MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.SkillMain);
					break;
				case PKTFriendSkillListResult.eResultCode.TARGET_SANCTIONS:
				case PKTFriendSkillListResult.eResultCode.TARGET_PERMANENT_EXPULSION:
				case PKTFriendSkillListResult.eResultCode.TARGET_TERMINATE_MEMBERSHIP:
					{
						// Shows a fixed message. On confirm, VisitMain steps back once, while
						// SkillMain or ItemMain steps back twice, leaving both the sub-panel and
						// the visit panel.
						string str = "제재된 유저라서 유저의 정보를 볼 수가 없습니다.\n이 전 화면으로 이동하겠습니다.";
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(str, null, null, () =>
						{
							switch (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType)
							{
								case eUIPanelType.VisitMain:
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									break;
								case eUIPanelType.SkillMain:
								case eUIPanelType.ItemMain:
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									break;
								default:
									break;
							}
						});
					}
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
					break;
			}
		}

		/// <summary>
		/// Builds the same kind of request as the skill list, asking for the given player's items
		/// and costumes.
		/// </summary>
		public void SendPkt_FriendItemList(long AccountSN_)
		{
			Packet.PKTFriendItemList packet = new Packet.PKTFriendItemList();
			packet.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			packet.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			packet.FriendAccountSN = AccountSN_;

			MonoSingleton<NetworkManager>.inst.SendPacket(packet, RecvPkt_FriendItemList);
		}
		private void RecvPkt_FriendItemList(Packet.Base.IPacket pkt_)
		{
			Packet.PKTFriendItemListResult result = (Packet.PKTFriendItemListResult)pkt_;
			switch (result.ResultCode)
			{
				case Packet.PKTFriendItemListResult.eResultCode.SUCCEED:
					{
						MonoSingleton<DataManager>.inst.UpdateItemData_Visit(result.ItemStorageData);
						MonoSingleton<DataManager>.inst.UpdateCostumeData_Visit(result.CostumeDataList);

						// The current top panel is popped before ItemMain opens, so the item view
						// replaces it instead of stacking on top.
						MonoSingleton<UIManager>.inst.CanvasLobby.PopPanel();
						MonoSingleton<UIManager>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.ItemMain);
					}
					break;
				case PKTFriendItemListResult.eResultCode.TARGET_SANCTIONS:
				case PKTFriendItemListResult.eResultCode.TARGET_PERMANENT_EXPULSION:
				case PKTFriendItemListResult.eResultCode.TARGET_TERMINATE_MEMBERSHIP:
					{
						// Same fixed message and back-out rules as the skill-list reply: one step
						// back from VisitMain, two from SkillMain or ItemMain.
						string str = "제재된 유저라서 유저의 정보를 볼 수가 없습니다.\n이 전 화면으로 이동하겠습니다.";
						MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(str, null, null, () =>
						{
							switch (MonoSingleton<UIManager>.inst.CanvasLobby.CurPanelType)
							{
								case eUIPanelType.VisitMain:
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									break;
								case eUIPanelType.SkillMain:
								case eUIPanelType.ItemMain:
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									MonoSingleton<UIManager>.inst.CanvasLobby.BackwardPanel();
									break;
								default:
									break;
							}
						});
					}
					break;
				default:
					MonoSingleton<UIManager>.inst.CanvasLobby.ShowOneButtonPopup(result, result.ResultCode);
					break;
			}
		}
	}
}
