/*
 * Shows the result of an eleven-draw item purchase as face-down cards that the player turns over
 * one at a time or all at once. Awake binds the card transforms and buttons. Load creates the card
 * entries and the detail entry. Init deals the purchased items onto the cards, and Show starts the
 * intro, so Load and Init must run before Show. A list of still-closed card indexes is shared by
 * the per-card open buttons and the open-all coroutine. When that list empties, the button bar
 * animates in and the back button is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using Packet;
using Packet.Data;

namespace DORTATIA
{
	public class UIPopup_GambleItemEleven : UIControl
	{
		/// <summary>
		/// Sets the length of every per-card array and the capacity of the closed-index list; Init
		/// refills that list up to its Capacity, so both stay tied to this value.
		/// </summary>
		public static readonly int COUNT_GAMBLE = 11;

		private Transform		_tmItemEntityGroupRoot = null;
		private Transform[]		_arrTmItemEntityRoot = null;
		private UIEntry_ItemEntity[]	_arrEntryItemEntity = null;
		private Image[]			_arrImgCover = null;
		private GameObject[]	_arrSpecialFX = null;

		private Transform		_tmItemNewGroupRoot = null;
		private Transform		_tmItemNewRoot = null;
		private UIEntry_ItemNew	_entryItemNew = null;

		private cShopData		_curShopData = null;

		private Animation	_animPlay = null;
		private Animation	_animButton = null;

		/// <summary>
		/// Set while the open-all coroutine runs, so a second press of the open-all button does not
		/// start another run.
		/// </summary>
		private bool _isPlayingButtonAnim = false;

		private WM_SimpleSound _sfxPlay = null;
		private WM_SimpleSound	_sfxEntity = null;

		/// <summary>
		/// Indexes of cards still face down; each card's open button removes its own index, and the
		/// open-all coroutine flips whatever remains.
		/// </summary>
		private List<int> _listCloseIndex = null;

		protected override void Awake()
		{
			base.Awake();

			// Init Root
			this._tmItemEntityGroupRoot = this.Find("Group_GambleEvent");
			this._tmItemEntityGroupRoot.gameObject.Show();

			this._animPlay = this._tmItemEntityGroupRoot.animation;
			this._animPlay.GetComponent<PlaySound>().InitSound();

			this._listCloseIndex = new List<int>(UIPopup_GambleItemEleven.COUNT_GAMBLE);

			// Init Button_Open Event
			this._arrTmItemEntityRoot = new Transform[UIPopup_GambleItemEleven.COUNT_GAMBLE];
			this._arrEntryItemEntity = new UIEntry_ItemEntity[UIPopup_GambleItemEleven.COUNT_GAMBLE];
			this._arrImgCover = new Image[UIPopup_GambleItemEleven.COUNT_GAMBLE];
			this._arrSpecialFX = new GameObject[UIPopup_GambleItemEleven.COUNT_GAMBLE];

			for(int idx = 0; idx < UIPopup_GambleItemEleven.COUNT_GAMBLE; ++idx)
			{
				// Child names are numbered from 01, so card 0 maps to Root_ItemEntity_01 and card
				// 10 to Root_ItemEntity_11.
				this._arrTmItemEntityRoot[idx] = this._tmItemEntityGroupRoot.Find("Group_SkillIconSet/Root_ItemEntity_" + (idx + 1).ToString("00"));

				// Copy of the loop index, so each button's closure keeps its own card number
				// rather than the shared loop variable.
				int saveIdx = idx;
				this._arrTmItemEntityRoot[idx].Find<Button>("Group_FX/Button_Open").AddEvent(() => {
					this._listCloseIndex.Remove(saveIdx);
					this._arrTmItemEntityRoot[saveIdx].animation.Play();

					this._sfxEntity = this._arrTmItemEntityRoot[saveIdx].GetComponent<PlaySound>().SimpleSound;
					this._sfxEntity.PlaySound(string.Empty);

					// Only when this was the last closed card does the button bar animate in and
					// the back button come back.
					if(this._listCloseIndex.IsNullOrEmpty())
					{
						this._animButton.Play();
						UIManager.inst.EnableBackButton();
					}
				});

				// Removes any leftover entry clones under this card root before Load places a
				// fresh instance there.
				this._arrTmItemEntityRoot[idx].DestroyChildren(AssetManager.inst.GetEntryName<UIEntry_ItemEntity>() + "(Clone)");

				this._arrImgCover[idx] = this._arrTmItemEntityRoot[idx].Find<Image>("Group_FX/Image_CardCover");
				this._arrSpecialFX[idx] = this._arrTmItemEntityRoot[idx].Find("Group_FX/FX/FX_CardSpecial_01").gameObject;
			}

			this._animButton = this._tmItemEntityGroupRoot.Find("Group_Button").animation;

			this._tmItemEntityGroupRoot.Find<Button>("Group_Button/Button_ConfirmAllSkill").AddEvent(this.OnClick_BtnOpenAll);
			this._tmItemEntityGroupRoot.Find<Button>("Group_Button/Button_TryAgain").AddEvent(this.OnClick_BtnOpenAgain);
			this._tmItemEntityGroupRoot.Find<Button>("Group_Button/Button_Confirm").AddEvent(this.OnClick_BtnConfirm);

			// The card group starts hidden; ProcessPlay shows it a frame after Show.
			this._tmItemEntityGroupRoot.Hide();

			this._tmItemNewGroupRoot = this.Find("Group_ItemDetailPopup");
			this._tmItemNewGroupRoot.gameObject.Show();

			this._tmItemNewRoot = this._tmItemNewGroupRoot.Find("Panel_ItemDetailPopup/Root_ItemNew");
			this._tmItemNewRoot.DestroyChildren(AssetManager.inst.GetEntryName<UIEntry_ItemNew>() + "(Clone)");

			this._tmItemNewGroupRoot.Hide();
		}

		public override IEnumerator Load(params object[] args_)
		{
			yield return null;

			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ItemNew>());
			this._entryItemNew = AssetManager.inst.InstantEntry<UIEntry_ItemNew>();
			this._entryItemNew.ResetTM(this._tmItemNewRoot);
			this._entryItemNew.SetAsFirstSibling();
			this._entryItemNew.Show();

			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ItemEntity>());
			for(int idx = 0; idx < UIPopup_GambleItemEleven.COUNT_GAMBLE; ++idx)
			{
				this._arrEntryItemEntity[idx] = AssetManager.inst.InstantEntry<UIEntry_ItemEntity>();
				this._arrEntryItemEntity[idx].ResetTM(this._arrTmItemEntityRoot[idx]);
				// First sibling, so the entry draws beneath the card's cover and FX children.
				this._arrEntryItemEntity[idx].SetAsFirstSibling();
				this._arrEntryItemEntity[idx].Show();
			}

			// The intro sound is cached here and played by ProcessPlay, so Show must not run
			// before Load has finished.
			this._sfxPlay = this._animPlay.GetComponent<PlaySound>().SimpleSound;
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// args_[0] carries the purchased items, and args_[1] carries the shop entry that the
			// try-again button reopens.
			ItemStorageSlotDataList resultList = (ItemStorageSlotDataList)args_[0];
			this._curShopData = (cShopData)args_[1];

			this._listCloseIndex.Clear();
			// Refills the list with 0 to 10, because the list was built with a capacity of
			// COUNT_GAMBLE and never grows past it.
			for(int idx = 0; idx < this._listCloseIndex.Capacity; ++idx) this._listCloseIndex.Add(idx);

			bool haveSpecialItem = false;
			int specialItemIdx = 0;
			int dataIdx = 0;

			// The first rare item found before the last card is held back and dealt onto the last
			// card, and the card where it turned up takes the next item instead. For example, with
			// 11 items and item 3 rare, cards 0-2 get items 0-2, card 3 gets item 4, cards 4-9 get
			// items 5-10, and card 10 gets item 3.
			int lastEntryIdx = this._arrEntryItemEntity.Length - 1;
			for(int entryIdx = 0; entryIdx < this._arrEntryItemEntity.Length; ++entryIdx)
			{
				// A new object on every pass, so each card's click closure captures its own item;
				// when setupIdx is past the end of the list, the card keeps this empty item.
				cItemData itemData = new cItemData();
				
				int setupIdx = 0;
				if(entryIdx < lastEntryIdx)		setupIdx = dataIdx;
				else if(!haveSpecialItem)		setupIdx = dataIdx;
				else							setupIdx = specialItemIdx;
				
				if(setupIdx < resultList.Count)
				{
					ItemStorageSlotData tempData =	resultList[setupIdx];
					
					// A null slot ends Init at once, leaving this card and all later cards with
					// whatever they held before.
					if(tempData == null) return;
					
					itemData.Setup(tempData.ItemData, tempData.ItemStorageSlotId);
				}
				
				if(this.CheckSpecialItem(itemData.ItemInfoData))
				{
					// Before the first hold-back, dataIdx still equals entryIdx, so entryIdx is
					// also the list index of the held-back item.
					if(!haveSpecialItem && entryIdx < lastEntryIdx)
					{
						haveSpecialItem = true;
						specialItemIdx = entryIdx;
						
						++dataIdx;
						if(dataIdx < resultList.Count)
						{
							ItemStorageSlotData tempData =	resultList[dataIdx];
							if(tempData == null) return;
							
							itemData.Setup(tempData.ItemData, tempData.ItemStorageSlotId);
						}
					}

					// Checked again because this card may now hold the replacement; a rare
					// replacement, or the rare item dealt onto the last card, gets the special
					// cover and effect.
					if(this.CheckSpecialItem(itemData.ItemInfoData))
					{
						this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_ItemCover(eItemCoverType.Special);
						this._arrSpecialFX[entryIdx].Show();
					}
					else
					{
						this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_ItemCover(eItemCoverType.Normal);
						this._arrSpecialFX[entryIdx].Hide();
					}
				}
				else
				{
					this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_ItemCover(eItemCoverType.Normal);
					this._arrSpecialFX[entryIdx].Hide();
				}

				// Clicking a card's entry opens the detail panel for the item shown on that card.
				this._arrEntryItemEntity[entryIdx].Setup(itemData, () => {
					this.OnClick_BtnOpenItemEntity(itemData);
				});

				// Advances once per card, plus once more in the hold-back step, so the skipped
				// item is never dealt twice.
				++dataIdx;
			}
		}

		public override void Show()
		{
			base.Show();

			this.SetSizeDeltaToOne();

			this._tmItemEntityGroupRoot.Hide();
			this._tmItemNewGroupRoot.Hide();

			this.StartCoroutine(this.ProcessPlay());
		}

		public override void Hide()
		{
			base.Hide();
		}

		public override void Final(params object[] args_)
		{
			// Turns the back button off; it comes back on only once every card is open or when
			// Confirm is pressed.
			UIManager.inst.DisableBackButton();
		}

		private IEnumerator ProcessPlay()
		{
			// Waits until the frame in which Show ran has ended before the cards are revealed.
			yield return new WaitForEndOfFrame();

			this._tmItemEntityGroupRoot.Show();
			this._tmItemNewGroupRoot.Hide();

			this._animPlay.Play();
			this._sfxPlay.PlaySound(string.Empty);
		}

		private IEnumerator ProcessOpenAll()
		{
			// Fisher-Yates shuffle of the closed indexes; the int overload of Random.Range
			// excludes its upper bound, so randomIndex falls between idx and Count - 1.
			for(int idx = 0; idx < this._listCloseIndex.Count; ++idx)
			{
				int temp = this._listCloseIndex[idx];

				int randomIndex = UnityEngine.Random.Range(idx, this._listCloseIndex.Count);
				this._listCloseIndex[idx] = this._listCloseIndex[randomIndex];
				this._listCloseIndex[randomIndex] = temp;
			}

			// Flips the remaining cards 0.1 s apart, so with 4 closed cards the last one starts
			// 0.3 s after the first; the indexes are not removed from the list here.
			for(int idx = 0; idx < this._listCloseIndex.Count; ++idx)
			{
				int closeIdx = this._listCloseIndex[idx];

				this._arrTmItemEntityRoot[closeIdx].animation.Play();

				this._sfxEntity = this._arrTmItemEntityRoot[closeIdx].GetComponent<PlaySound>().SimpleSound;
				this._sfxEntity.PlaySound(string.Empty);

				yield return new WaitForSeconds(0.1f);
			}

			// On an empty list both loops are skipped, and the button bar still animates after
			// this pause.
			yield return new WaitForSeconds(0.2f);

			this._animButton.Play();

			// Open-all stays locked and the back button stays off until the button bar animation
			// has played for its full clip length.
			yield return new WaitForSeconds(this._animButton.clip.length);

			this._isPlayingButtonAnim = false;
			UIManager.inst.EnableBackButton();
		}

		private IEnumerator ProcessShowItemNew(cItemData itemData_)
		{
			yield return StartCoroutine(this._entryItemNew.Load(itemData_));
			this._entryItemNew.Setup(itemData_);
		}

		// Util
		private bool CheckSpecialItem(ItemInfoData itemInfoData_)
		{
			// Grade 4 or above, or any character rank other than Norank, Normal and Max, counts as
			// rare.
			if(itemInfoData_.Item_Grade >= 4 ||
				(itemInfoData_.CharacterRank != eItemCharacterRank.Norank &&
				itemInfoData_.CharacterRank != eItemCharacterRank.Normal &&
				itemInfoData_.CharacterRank != eItemCharacterRank.Max))
			{
				return true;
			}

			return false;
		}

		// Event
		public void OnClick_BtnOpenItemEntity(cItemData itemData_)
		{
			// The detail panel appears straight away; its content is filled in once the load
			// coroutine finishes.
			this._tmItemNewGroupRoot.gameObject.Show();
			this.StartCoroutine(this.ProcessShowItemNew(itemData_));
		}

		public void OnClick_BtnOpenAll()
		{
			// Ignores presses while a previous open-all run is still in progress.
			if(!this._isPlayingButtonAnim)
			{
				this._isPlayingButtonAnim = true;
				this.StartCoroutine(this.ProcessOpenAll());
			}
		}

		public void OnClick_BtnOpenAgain()
		{
			// Reopens the shop purchase popup for the same shop entry so the player can draw
			// again.
			UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ShopBuy, this._curShopData, true);
		}

		public void OnClick_BtnConfirm()
		{
			// Closes this popup and re-enables the back button that Final turns off.
			UIManager.inst.CanvasLobby.ClosePopup();
			UIManager.inst.EnableBackButton();
		}
	}
}
