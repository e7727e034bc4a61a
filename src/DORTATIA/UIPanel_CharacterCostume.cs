/*
 * Runs the lobby costume screen. Character toggles pick whose costumes are listed, category
 * toggles switch between the full catalogue and owned costumes, and clicking an entry selects a
 * costume. The selected costume's model, stat bonuses and buy or equip buttons are then refreshed.
 * The `_cur*` fields hold the selection: each handler updates them first and then calls the
 * `Update*` methods, which only read them. `Show` rebuilds everything only while the panel is
 * dirty, and `Hide` decides whether the next `Show` rebuilds. Equipping sends a costume-change
 * packet and refreshes on success; buying goes through a popup whose success handler calls back
 * into `ResultCostumeBuy`.
 */
using Packet;
using Packet.Base;
using Packet.DataType;
using Packet.Define;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
	public class UIPanel_CharacterCostume : UIPanel
	{
		private Transform					_tmCostumeRoot			= null;
		/// <summary>
		/// Entries created under `_tmCostumeRoot` by `UIManager.UpdateEntryList`. Entries for other
		/// characters stay in this list but hidden, so loops over it must skip hidden ones.
		/// </summary>
		private List<UIEntry_CharacterCostume>	_listCostumeEntry		= null;

		private Text						_txtAddHealth			= null;
		private Text						_txtAddAttack			= null;
		private Text						_txtAddDefence			= null;

		private Image						_imgMoney				= null;
		private Text						_txtPrice				= null;

		private Button						_btnBuy					= null;
		private Button						_btnEquip				= null;
		/// <summary>
		/// Label on the owned-costume button, switched by `UpdateButton` between two table messages
		/// depending on whether the selection is the equipped costume.
		/// </summary>
		private Text						_txtEquip				= null;
		private Button						_btnEnd					= null;

		/// <summary>
		/// Visible whenever the current character target owns no costume at all.
		/// </summary>
		private Text						_txtNotice				= null;


		private Text						_txtCharacterName		= null;

		// 캐릭터 선택
		private Toggle[]					_arrTglCharacterTab		= null;
		// 인벤토리 분류
		private Toggle[]					_arrTglCategoryTab		= null;


		// 마지막으로 클릭한 코스튬의 view
		private UIEntry_CharacterCostume	_curCostumeView			= null;
		// 마지막으로 클릭한 코스튬의 데이터
		private cCostumeData				_curCostumeData			= null;
		// 마지막으로 클릭한 코스튬의 인덱스
		private int							_curCostumeIndex		= 0;

		// 현재 선택된 캐릭터 타겟
		private eCharacterTarget			_curCharacterTarget		= eCharacterTarget.Max;
		// 현재 탭 상태
		private eCharacterCostumeTab		_curCostumeTab;

		protected override void Awake ()
		{
			base.Awake();

			Transform tmRoot;

			Transform tmRootPortrait = Find("Panel_CharacterPortrait/ToggleGroup_CharacterPortrait");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroup(ref _arrTglCharacterTab, tmRootPortrait, null);
			// Wires the first four character toggles to `eCharacterTarget` values 0 to 3.
			for(int i = 0; i < 4; i++)
			{
				// Copied into a per-iteration local because a C# `for` variable is shared by every
				// closure; capturing `i` would hand each handler the value it has after the loop,
				// 4.
				eCharacterTarget	saveIdx	= (eCharacterTarget)i;
				_arrTglCharacterTab[i].AddEvent((bool isOn_) => OnValueChanged_TglCharacterTab(isOn_, saveIdx));
			}
			// Placeholder target until `InitViewData` replaces it with the equipped costume's
			// target on the first dirty `Show`.
			_curCharacterTarget = eCharacterTarget.Ed;

			// 코스튬 선택요!
			_txtNotice					= this.Find<Text>("Text_Notice");
			_txtNotice.Hide();

			// 캐릭터 이름
			_txtCharacterName				= this.Find<Text>("Panel_CharacterName/Text_CharacterName");



			tmRoot	= Find("Panel_List");
			Transform tmRootCategory	= tmRoot.Find("ToggleGroup_Costume");
			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglCategoryTab, tmRootCategory, OnValueChanged_TglCategoryTab);

			_tmCostumeRoot				= tmRoot.Find("Mask_List/Grid");
			// Clears whatever children the grid holds in the layout so that only entries made by
			// `UpdateEntryList` remain.
			_tmCostumeRoot.DestroyChildren();

			_listCostumeEntry			= new List<UIEntry_CharacterCostume>();


			_txtAddHealth				= tmRoot.Find<Text>("Image_Life/Text");
			_txtAddAttack				= tmRoot.Find<Text>("Image_Attack/Text");
			_txtAddDefence				= tmRoot.Find<Text>("Image_Defense/Text");

			_imgMoney					= tmRoot.Find<Image>("Button_Buy/Image_Icon");
			_txtPrice					= tmRoot.Find<Text>("Button_Buy/Text_Cost");

			_btnBuy						= tmRoot.Find<Button>("Button_Buy");
			_btnBuy.AddEvent(OnClick_BtnBuy);

			_btnEquip					= tmRoot.Find<Button>("Button_Possession");
			_btnEquip.AddEvent(OnClick_BtnEquip);

			_txtEquip					= tmRoot.Find<Text>("Button_Possession/Text_Possession");

			_btnEnd						= tmRoot.Find<Button>("Button_End");

			// Selection starts empty, and `SetDirty` makes the first `Show` run the full rebuild
			// that fills it.
			_curCostumeIndex	= 0;
			_curCostumeData		= null;

			SetDirty();
		}
		
		/// <summary>
		/// Preloads the entry prefab that `UpdateCostumeList` later fetches with `GetEntry`.
		/// </summary>
		public override IEnumerator Load (params object[] args_)
		{
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_CharacterCostume>());
		}

		public override void Init (params object[] args_)
		{
			base.Init(args_);
		}

		public override void Show ()
		{
			base.Show();

			SetSizeDeltaToOne();

			// `InitViewData` must run first because it sets the costume, target and tab that every
			// following `Update*` call reads. `UpdateButton` dereferences `_curCostumeData` and
			// would fail on the null left by `Awake`.
			if(IsDirty)
			{
				MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.UpdateLobbyCharacter();
				MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.UpdateMainLobbyCameraPosition(1.0f, eUIPanelType.CharacterCostume);

				InitViewData();
				UpdateCharacterTab();
				UpdateCostumeList();
				UpdateCostumeModel();
				UpdateStat();
				UpdateButton();

				IsDirty				= false;
			}
		}

		public override void Hide ()
		{
			// When the lobby's current panel is the shop or help screen, the selection is kept by
			// clearing the dirty flag. Any other panel marks it dirty so the next `Show` reseeds
			// from the equipped costume, and the lobby character is refreshed.
			if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.ShopMain ||
			   MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.HelpMain)
			{
				IsDirty = false;
			}
			else
			{
				SetDirty();

				MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.UpdateLobbyCharacter();
			}

			base.Hide();
		}

		/// <summary>
		/// Called with a clicked entry's data. Highlights only the visible entry with that costume
		/// index and unhighlights the others. It stores the selection looked up from DataManager by
		/// index rather than the passed object, then refreshes model, stats and buttons.
		/// </summary>
		public void ProcessSelectCharacter(cCostumeData costumeData_, UIEntry_CharacterCostume costumeView_)
		{
			for(int i = 0; i < _listCostumeEntry.Count; i++)
			{
				UIEntry_CharacterCostume	view	= _listCostumeEntry[i];
				if(view.IsHide == true) continue;

				if(view.CostumeData.CostumeIndex != costumeData_.CostumeIndex)
				{
					view.SetHighlight(false);
				}
				else
				{
					view.SetHighlight(true);
				}
			}

			cCostumeData	haveData	= MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData.Find((data) => data.CharTarget == _curCharacterTarget);
			if(haveData == null)
			{
				_txtNotice.Show();
			}
			else
			{
				_txtNotice.Hide();
			}



			_curCostumeIndex	= costumeData_.CostumeIndex;
			_curCostumeData		= MonoSingleton<DataManager, DontDestroyable>.inst.FindCostumeData(costumeData_.CostumeIndex);
			_curCostumeView		= costumeView_;



			UpdateCostumeModel();
			UpdateStat();
			UpdateButton();

		}



		/// <summary>
		/// Called by the purchase popup after a successful buy. The costume may be the character's
		/// first owned one, so the notice, the tab tint and the list are re-evaluated. Model and
		/// stats stay as they are because the selection did not change.
		/// </summary>
		public void ResultCostumeBuy()
		{
			_curCostumeView.CostumeData.IsHaving = true;

			cCostumeData	haveData	= MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData.Find((data) => data.CharTarget == _curCharacterTarget);
			if(haveData == null)
			{
				_txtNotice.Show();
			}
			else
			{
				_txtNotice.Hide();
			}

			UpdateCharacterTab();
			UpdateCostumeList();
			UpdateButton();
		}



		/// <summary>
		/// Seeds the selection from the equipped costume and forces the All category.
		/// `_curCostumeTab` is set before `TurnOn`, so if turning the toggle on raises
		/// `OnValueChanged_TglCategoryTab`, its same-tab check returns early.
		/// </summary>
		private void InitViewData()
		{
			_curCostumeData		= MonoSingleton<DataManager, DontDestroyable>.inst.CurCostumeData;
			_curCostumeIndex	= _curCostumeData.CostumeIndex;
			_curCharacterTarget	= _curCostumeData.CharTarget;

			// 캐릭터 선택
			_arrTglCharacterTab[(int)_curCharacterTarget].TurnOn();

			// 전체를 기본으로
			_curCostumeTab		= eCharacterCostumeTab.All;
			_arrTglCategoryTab[(int)_curCostumeTab].TurnOn();
		}

		/// <summary>
		/// Tints each character toggle white if that target owns at least one costume, otherwise
		/// opaque grey (0x51 per channel). For example, with owned costumes only for targets 0 and
		/// 2, toggles 1 and 3 are greyed.
		/// </summary>
		private void UpdateCharacterTab()
		{
			List<cCostumeData>	list	= MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData;

			for(int i = 0; i < _arrTglCharacterTab.Length; i++)
			{
				cCostumeData	find	= list.Find((data) => (int)data.CharTarget == i);
				if(find != null)
				{
					_arrTglCharacterTab[i].targetGraphic.color = Color.white;
				}
				else
				{
					_arrTglCharacterTab[i].targetGraphic.color = new Color32(0x51, 0x51, 0x51, 0xFF);
				}
			}
		}

		/// <summary>
		/// The whole given list is always bound, and filtering is visual only: entries for the
		/// current target are shown and the rest hidden. Each entry is named with the constant
		/// prefix plus a 1-based three-digit number (index 0 gives "001"), and the entry matching
		/// `_curCostumeIndex` is highlighted.
		/// </summary>
		private void UpdateCostumeList(List<cCostumeData> listCostumeData_)
		{
			UIEntry_CharacterCostume	entryPrefab	= MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntry<UIEntry_CharacterCostume>();


			MonoSingleton<UIManager, DontDestroyable>.inst.UpdateEntryList<UIEntry_CharacterCostume, cCostumeData>(entryPrefab, _tmCostumeRoot, _listCostumeEntry, listCostumeData_,
				(UIEntry_CharacterCostume entry_, cCostumeData data_, int idx_) =>
			   {
					entry_.name			= Const.NAME_ENTRY_CHARACTER_COSTUME + (idx_ + 1).ToString("000");
					entry_.Setup(data_);

					if(entry_.CostumeData.CostumeIndex == _curCostumeIndex)
					{
						entry_.SetHighlight(true);
					}

					if(entry_.CostumeData.CharTarget == _curCharacterTarget)
					{
						if(entry_.IsHide == true)
						{
							entry_.Show();
						}
					}
					else
					{
						if(entry_.IsShow == true)
						{
							entry_.Hide();
						}
					}
				});
		}

		private void UpdateCostumeList()
		{
			// The first call sorts DataManager's storage in place of its own. The second sorts the
			// owned list and stores the returned list back, so later lookups see the descending
			// order.
			MonoSingleton<DataManager, DontDestroyable>.inst.SortCostumeStorageData(eSortOrderType.Desc);

			MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData = MonoSingleton<DataManager, DontDestroyable>.inst.SortCostumeStorageData(eSortOrderType.Desc, MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData);

			// Only the All and Having tabs bind a list; any other tab value leaves the entries
			// untouched.
			if(_curCostumeTab == eCharacterCostumeTab.All)
			{
				UpdateCostumeList(MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeData);
			}
			else if(_curCostumeTab == eCharacterCostumeTab.Having)
			{
				UpdateCostumeList(MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData);
			}
		}

		private void UpdateCostumeModel()
		{
			MonoSingleton<WorldManager,DontDestroyable>.inst.CanvasLobby.ShowLobbyCharacter(_curCostumeIndex);
		}

		/// <summary>
		/// Reads bonuses from the costume table by index and prefixes a plus sign, so a health
		/// bonus of 50 shows "+50" without money formatting.
		/// </summary>
		private void UpdateStat()
		{
			CostumeInfoData	costumeInfoData	= MonoSingleton<TableManager, DontDestroyable>.inst.GetCostumeInfoData(_curCostumeIndex);
			_txtAddHealth.text	= "+" + costumeInfoData.HealthPoint;
			_txtAddAttack.text	= "+" + costumeInfoData.AttackPoint;
			_txtAddDefence.text	= "+" + costumeInfoData.DefencePoint;
		}

		/// <summary>
		/// Leaves at most one of the three buttons visible. Owned costumes get the equip button,
		/// whose label shows whether the costume is the one equipped. Unowned costumes marked
		/// `EndOfSell` get the end button. Other unowned costumes get the buy button with their
		/// currency icon and price.
		/// </summary>
		private void UpdateButton()
		{
			if(_curCostumeData.IsHaving == true)
			{
				_btnBuy.gameObject.Hide();
				_btnEquip.gameObject.Show();
				_btnEnd.gameObject.Hide();

				if(_curCostumeData.CostumeIndex == MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex)
				{
					_txtEquip.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20288);
				}
				else
				{
					_txtEquip.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20511);
				}
			}
			else
			{
				if(_curCostumeData.CostumeShopIndoData.SellType == eCostumeSellType.EndOfSell)
				{
					_btnBuy.gameObject.Hide();
					_btnEquip.gameObject.Hide();
					_btnEnd.gameObject.Show();
				}
				else
				{
					_btnBuy.gameObject.Show();
					_imgMoney.sprite	= MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CostumeMoneyType(_curCostumeData.CostumeShopIndoData.MoneyType);
					_txtPrice.text		= _curCostumeData.Price.ToStringMoney();
					_btnEquip.gameObject.Hide();
					_btnEnd.gameObject.Hide();
				}
			}
		}

		public void OnValueChanged_TglCharacterTab(bool isOn_, eCharacterTarget charTarget_)
		{
			// Toggle groups also report the toggle switching off; only the newly selected one is
			// handled.
			if(isOn_ == false) return;

			_curCharacterTarget	= charTarget_;
			int	charIdx	= MonoSingleton<DataManager, DontDestroyable>.inst.GetCharacterIndex(_curCharacterTarget);

			Txt_CharacterSetInfoData	txtCharacterSetInfoData	= MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterSetInfoData(charIdx);

			// 캐릭터 이름
			_txtCharacterName.text				= txtCharacterSetInfoData.Character_Name;


			// 가지고 있는지 체크하자
			cCostumeData	findData	= MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData.Find((data) => data.CharTarget == _curCharacterTarget);

			// 없으면 All로 옮겨버려!
			if(findData == null)
			{
				// With nothing owned, falls back to the first catalogue costume for the target and
				// forces the All tab, since Having would list nothing for this character.
				findData			= MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeData.Find((data) => data.CharTarget == _curCharacterTarget);

				_curCostumeTab		= eCharacterCostumeTab.All;
				_arrTglCategoryTab[(int)_curCostumeTab].TurnOn();


				_txtNotice.Show();
			}
			else
			{
				_txtNotice.Hide();
			}

			_curCostumeIndex	= findData.CostumeIndex;
			_curCostumeData		= findData;

			UpdateCostumeList();
			UpdateCostumeModel();
			UpdateStat();
			UpdateButton();


			// Looked up after the list rebuild so it refers to the entry currently bound to the
			// selected costume.
			UIEntry_CharacterCostume	view	= _listCostumeEntry.Find((data) => data.CostumeData.CostumeIndex == findData.CostumeIndex);
			_curCostumeView = view;
		}



		/// <summary>
		/// Only rebinds the list for the new tab; the selection is kept, and model, stats and
		/// buttons are redrawn from it.
		/// </summary>
		public void OnValueChanged_TglCategoryTab(bool isOn_, int idx_)
		{
			if(isOn_ == false) return;

			eCharacterCostumeTab	newTab	= (eCharacterCostumeTab)idx_;

			// 이미 보고 있는 곳에 대한 갱신요청이라면 무시
			if(_curCostumeTab == newTab) return;

			_curCostumeTab		= newTab;

			if(newTab == eCharacterCostumeTab.All)
			{
				UpdateCostumeList(MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeData);
			}
			else if(newTab == eCharacterCostumeTab.Having)
			{
				UpdateCostumeList(MonoSingleton<DataManager, DontDestroyable>.inst.ListCostumeHaveData);
			}

			UpdateCostumeModel();
			UpdateStat();
			UpdateButton();
		}



		public void OnClick_BtnEquip()
		{
			// Already equipped, so no packet is sent.
			if(_curCostumeData.CostumeIndex == MonoSingleton<DataManager, DontDestroyable>.inst.CostumeIndex)
			{
				return;
			}

			SendPkt_CostumeChange();
		}

		public void OnClick_BtnBuy()
		{
			// Opens the purchase popup with the selected costume only if `CheckMoney` passes for
			// the matching currency. Money types other than gold and cash do nothing.
			if(_curCostumeData.CostumeShopIndoData.MoneyType == eCostumeMoneyType.Gold)
			{
				if(MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Gold, _curCostumeData.CostumeShopIndoData.Price))
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterCostumeBuy, _curCostumeData);
				}
			}
			else if(_curCostumeData.CostumeShopIndoData.MoneyType == eCostumeMoneyType.Cash)
			{
				if(MonoSingleton<UIManager, DontDestroyable>.inst.CheckMoney(eMoneyType.Cash, _curCostumeData.CostumeShopIndoData.Price))
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.CharacterCostumeBuy, _curCostumeData);
				}
			}
		}

		/// <summary>
		/// Identifies the account, auth key, character and selected costume. The reply is routed to
		/// `RecvPkt_CostumeChange`.
		/// </summary>
		private void SendPkt_CostumeChange()
		{
			PKTCostumeChange	pkt	= new PKTCostumeChange();
			pkt.AccountSN			= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pkt.AuthKey				= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pkt.CharacterSN			= MonoSingleton<DataManager, DontDestroyable>.inst.CharacterSN;
			pkt.CharacterIndex		= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterIndex;
			pkt.CostumeIndex		= _curCostumeData.CostumeIndex;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pkt, RecvPkt_CostumeChange);
		}
		/// <summary>
		/// Any result other than `SUCCEED` shows the code in a one-button popup. On success the
		/// selection is handed to `DataManager.UpdateCostumeData` before the refresh, so the equip
		/// label compares against the new equipped index; chat member info is then resent.
		/// </summary>
		private void RecvPkt_CostumeChange(IPacket pkt_)
		{
			PKTCostumeChangeResult		result		= (PKTCostumeChangeResult)pkt_;

			PKTCostumeChangeResult.eResultCode errCode = result.ResultCode;
			switch(errCode)
			{
				#region 실패
				default:
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowOneButtonPopup<PKTCostumeChangeResult.eResultCode>(result, result.ResultCode);
					break;
				#endregion
				#region 성공
				case PKTCostumeChangeResult.eResultCode.SUCCEED:
					MonoSingleton<DataManager, DontDestroyable>.inst.UpdateCostumeData(_curCostumeData);
					UpdateCostumeModel();
					UpdateButton();
					UpdateCostumeList();

					MonoSingleton<DataManager, DontDestroyable>.inst.SendPkt_ChatMemberInfomationChange();
					break;
				#endregion
			}
		}
	}
}
