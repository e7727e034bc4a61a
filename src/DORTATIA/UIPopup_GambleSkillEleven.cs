/*
 * Shows the result of an eleven-draw skill purchase as face-down cards that are flipped one at a
 * time or all together, with a skill card detail panel for any opened card. Awake binds the cards
 * and buttons, Load creates the skill entries and the detail card, and Init deals the drawn
 * skills. Show turns on the skill illustration camera and starts the intro. A shared list of
 * closed card indexes links the per-card buttons and the open-all coroutine; once it empties, the
 * button bar animates in and the back button returns. Hide turns the camera off and may show a
 * pending condition popup.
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
	public class UIPopup_GambleSkillEleven : UIControl
	{
		/// <summary>
		/// Sets the length of every per-card array and the capacity of the closed-index list, which
		/// Init refills up to its Capacity.
		/// </summary>
		public static readonly int COUNT_GAMBLE = 11;

		private Transform		_tmSkillEntityGroupRoot = null;
		private Transform[]		_arrTmSkillEntityRoot = null;
		private UIEntry_SkillEntity[]	_arrEntrySkillEntity = null;
		private Image[]			_arrImgCover = null;
		private GameObject[]	_arrSpecialFX = null;

		private Transform		_tmSkillCardGroupRoot = null;
		private Transform		_tmSkillCardRoot = null;
		private UIEntry_SkillCard	_entrySkillCard = null;

		private cShopData		_curShopData = null;

		private Animation	_animPlay = null;
		private Animation	_animButton = null;

		/// <summary>
		/// Set while the open-all coroutine runs, so repeated presses start only one run.
		/// </summary>
		private bool _isPlayingButtonAnim = false;

		private WM_SimpleSound _sfxPlay = null;
		private WM_SimpleSound	_sfxEntity = null;

		/// <summary>
		/// Indexes of cards still face down; each card's button removes its own index, and open-all
		/// flips whatever remains.
		/// </summary>
		private List<int> _listCloseIndex = null;

		protected override void Awake()
		{
			base.Awake();

			// Init Root
			this._tmSkillEntityGroupRoot = this.Find("Group_GambleEvent");
			this._tmSkillEntityGroupRoot.Show();

			this._animPlay = this._tmSkillEntityGroupRoot.animation;
			this._animPlay.GetComponent<PlaySound>().InitSound();

			this._listCloseIndex = new List<int>(UIPopup_GambleSkillEleven.COUNT_GAMBLE);

			// Init Button_Open Event
			this._arrTmSkillEntityRoot = new Transform[UIPopup_GambleSkillEleven.COUNT_GAMBLE];
			this._arrEntrySkillEntity = new UIEntry_SkillEntity[UIPopup_GambleSkillEleven.COUNT_GAMBLE];
			this._arrImgCover = new Image[UIPopup_GambleSkillEleven.COUNT_GAMBLE];
			this._arrSpecialFX = new GameObject[UIPopup_GambleSkillEleven.COUNT_GAMBLE];

			for(int idx = 0; idx < UIPopup_GambleSkillEleven.COUNT_GAMBLE; ++idx)
			{
				// Names are numbered from 01, so card 0 maps to Root_SkillEntity_01 and card 10 to
				// Root_SkillEntity_11.
				this._arrTmSkillEntityRoot[idx] = this._tmSkillEntityGroupRoot.Find("Group_SkillIconSet/Root_SkillEntity_" + (idx + 1).ToString("00"));
				// Prepares each card's own flip sound, which both the open button and open-all
				// play.
				this._arrTmSkillEntityRoot[idx].GetComponent<PlaySound>().InitSound();

				// Per-iteration copy, so each closure removes and flips its own card.
				int saveIdx = idx;
				this._arrTmSkillEntityRoot[idx].Find<Button>("Group_FX/Button_Open").AddEvent(() => {
					this._listCloseIndex.Remove(saveIdx);
					this._arrTmSkillEntityRoot[saveIdx].animation.Play();

					this._sfxEntity = this._arrTmSkillEntityRoot[saveIdx].GetComponent<PlaySound>().SimpleSound;
					this._sfxEntity.PlaySound(string.Empty);

					// Flipping the last closed card brings in the button bar and enables the back
					// button.
					if(this._listCloseIndex.IsNullOrEmpty())
					{
						this._animButton.Play();
						UIManager.inst.EnableBackButton();
					}
				});

				// Clears leftover entry clones under this card root before Load adds a fresh one.
				this._arrTmSkillEntityRoot[idx].DestroyChildren(AssetManager.inst.GetEntryName<UIEntry_SkillEntity>() + "(Clone)");

				this._arrImgCover[idx] = this._arrTmSkillEntityRoot[idx].Find<Image>("Group_FX/Image_CardCover");
				this._arrSpecialFX[idx] = this._arrTmSkillEntityRoot[idx].Find("Group_FX/FX/FX_CardSpecial_01").gameObject;
			}

			this._animButton = this._tmSkillEntityGroupRoot.Find("Group_Button").animation;

			this._tmSkillEntityGroupRoot.Find<Button>("Group_Button/Button_ConfirmAllSkill").AddEvent(this.OnClick_BtnOpenAll);
			this._tmSkillEntityGroupRoot.Find<Button>("Group_Button/Button_TryAgain").AddEvent(this.OnClick_BtnOpenAgain);
			this._tmSkillEntityGroupRoot.Find<Button>("Group_Button/Button_Confirm").AddEvent(this.OnClick_BtnConfirm);

			// Starts hidden; ProcessPlay shows the cards a frame after Show.
			this._tmSkillEntityGroupRoot.Hide();

			this._tmSkillCardGroupRoot = this.Find("Group_SkillCardDetailPopup");
			this._tmSkillCardGroupRoot.Show();

			this._tmSkillCardRoot = this._tmSkillCardGroupRoot.Find("Root_SkillCard");

			this._tmSkillCardGroupRoot.Hide();
		}

		public override IEnumerator Load(params object[] args_)
		{
			yield return null;

			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_SkillCard>());
			this._entrySkillCard = AssetManager.inst.InstantEntry<UIEntry_SkillCard>();
			this._entrySkillCard.ResetTM(this._tmSkillCardRoot);
			this._entrySkillCard.SetAsFirstSibling();
			this._entrySkillCard.Show();

			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_SkillEntity>());
			for(int idx = 0; idx < UIPopup_GambleSkillEleven.COUNT_GAMBLE; ++idx)
			{
				this._arrEntrySkillEntity[idx] = AssetManager.inst.InstantEntry<UIEntry_SkillEntity>();
				// Placed as the first child, so the entry draws beneath the card's cover and FX.
				this._arrEntrySkillEntity[idx].ResetTM(this._arrTmSkillEntityRoot[idx]);
				this._arrEntrySkillEntity[idx].SetAsFirstSibling();
				this._arrEntrySkillEntity[idx].Show();
			}

			// Cached for ProcessPlay, so Show must come after Load.
			this._sfxPlay = this._animPlay.GetComponent<PlaySound>().SimpleSound;
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// args_[0] carries the drawn skills, and args_[1] carries the shop entry reopened by
			// try-again.
			SkillStorageSlotDataList resultList = (SkillStorageSlotDataList)args_[0];
			this._curShopData = (cShopData)args_[1];

			this._listCloseIndex.Clear();
			// Adds 0 to 10, because the list's capacity is COUNT_GAMBLE and Clear keeps it.
			for(int idx = 0; idx < this._listCloseIndex.Capacity; ++idx) this._listCloseIndex.Add(idx);

			bool haveSpecialSkill = false;
			int specialSkillIdx = 0;
			int dataIdx = 0;

			// The first rare skill found before the last card moves to the last card, and its own
			// card takes the next skill. For example, with 11 skills and skill 0 rare, card 0 gets
			// skill 1, cards 1-9 get skills 2-10, and card 10 gets skill 0.
			int lastEntryIdx = this._arrEntrySkillEntity.Length - 1;
			for(int entryIdx = 0; entryIdx < this._arrEntrySkillEntity.Length; ++entryIdx)
			{
				// A new object on every pass, so each click closure keeps its own skill; it stays
				// empty when setupIdx is past the end of the list.
				cSkillData skillData = new cSkillData();

				int setupIdx = 0;
				if(entryIdx < lastEntryIdx)			setupIdx = dataIdx;
				else if(!haveSpecialSkill)			setupIdx = dataIdx;
				else								setupIdx = specialSkillIdx;

				if(setupIdx < resultList.Count)
				{
					SkillStorageSlotData tempData =	resultList[setupIdx];

					// A null slot ends Init at once, leaving this card and all later cards
					// unchanged.
					if(tempData == null) return;

					skillData.Setup(tempData.SkillData, tempData.SkillStorageSlotId);
				}

				// Passive skills count as rare here as well as high grade or rank.
				if(this.CheckSpecialSkill(skillData))
				{
					if(!haveSpecialSkill && entryIdx < lastEntryIdx)
					{
						haveSpecialSkill = true;
						// Until the first hold-back, dataIdx equals entryIdx, so this is also the
						// skill's list index.
						specialSkillIdx = entryIdx;

						++dataIdx;
						if(dataIdx < resultList.Count)
						{
							SkillStorageSlotData tempData =	resultList[dataIdx];
							if(tempData == null) return;

							skillData.Setup(tempData.SkillData, tempData.SkillStorageSlotId);
						}
					}

					// Checked again because the card may now hold the replacement skill or, on the
					// last card, the held-back one.
					if(this.CheckSpecialSkill(skillData))
					{
						this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_SkillCover(eSkillCoverType.Special);
						this._arrSpecialFX[entryIdx].Show();
					}
					else
					{
						this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_SkillCover(eSkillCoverType.Normal);
						this._arrSpecialFX[entryIdx].Hide();
					}
				}
				else
				{
					this._arrImgCover[entryIdx].sprite = AssetManager.inst.LoadSprite_SkillCover(eSkillCoverType.Normal);
					this._arrSpecialFX[entryIdx].Hide();
				}

				// Clicking a card's entry opens the skill card detail for the skill on that card.
				this._arrEntrySkillEntity[entryIdx].Setup(skillData, () => {
					this.OnClick_BtnOpenSkillEntity(skillData);
				});

				// Advances once per card, plus once in the hold-back step, so no skill is dealt
				// twice.
				++dataIdx;
			}
		}

		public override void Show()
		{
			base.Show();

			this.SetSizeDeltaToOne();

			this._tmSkillEntityGroupRoot.Hide();
			this._tmSkillCardGroupRoot.Hide();

			// Turns on the illustration camera for this popup; Hide turns it off again.
			WorldManager.inst.CanvasLobby.ShowSkillIllustCamera();

			this.StartCoroutine(this.ProcessPlay());
		}

		public override void Hide()
		{
			WorldManager.inst.CanvasLobby.HideSkillIllustCamera();

			// The condition popup is shown only while no packet is being sent.
			if(!NetworkManager.inst.IsSendingPacket)
				GameManager.inst.ShowConditionPopup(DataManager.inst.ConditionPopupUniqueId);

			base.Hide();
		}

		public override void Final(params object[] args_)
		{
			UIManager.inst.DisableBackButton();
		}

		private IEnumerator ProcessPlay()
		{
			// Waits until the frame in which Show ran has ended before revealing the cards.
			yield return new WaitForEndOfFrame();

			this._tmSkillEntityGroupRoot.Show();
			this._tmSkillCardGroupRoot.Hide();

			this._animPlay.Play();
			this._sfxPlay.PlaySound(string.Empty);
		}

		private IEnumerator ProcessOpenAll()
		{
			// Fisher-Yates shuffle; the int overload of Random.Range excludes its upper bound, so
			// randomIndex is between idx and Count - 1.
			for(int idx = 0; idx < this._listCloseIndex.Count; ++idx)
			{
				int temp = this._listCloseIndex[idx];

				int randomIndex = UnityEngine.Random.Range(idx, this._listCloseIndex.Count);
				this._listCloseIndex[idx] = this._listCloseIndex[randomIndex];
				this._listCloseIndex[randomIndex] = temp;
			}

			// Flips the remaining cards 0.1 s apart, for example 0.4 s from first to last for 5
			// cards; the list keeps its indexes.
			for(int idx = 0; idx < this._listCloseIndex.Count; ++idx)
			{
				int closeIdx = this._listCloseIndex[idx];

				this._arrTmSkillEntityRoot[closeIdx].animation.Play();

				this._sfxEntity = this._arrTmSkillEntityRoot[closeIdx].GetComponent<PlaySound>().SimpleSound;
				this._sfxEntity.PlaySound(string.Empty);

				yield return new WaitForSeconds(0.1f);
			}

			// With no closed cards, both loops are skipped and the button bar still animates after
			// this pause.
			yield return new WaitForSeconds(0.2f);

			this._animButton.Play();

			// Open-all stays locked and the back button stays off until the clip has finished.
			yield return new WaitForSeconds(this._animButton.clip.length);

			this._isPlayingButtonAnim = false;
			UIManager.inst.EnableBackButton();
		}

		private IEnumerator ProcessShowSkillCard(cSkillData skillData_)
		{
			// Loads the card's assets for this skill before filling it in.
			yield return StartCoroutine(this._entrySkillCard.Load(skillData_));
			this._entrySkillCard.Setup(skillData_);
		}

		// Util
		private bool CheckSpecialSkill(cSkillData skillData_)
		{
			// Any passive skill, grade 4 or above, or a character rank other than Norank, Normal and
			// Max counts as rare.
			if(	skillData_.UseType == Packet.DataType.eSkillUseType.Passive ||
				skillData_.SkillInfoData.Grade >= 4 ||
				(skillData_.SkillInfoData.CharacterRank != eSkillCharacterRank.Norank &&
				skillData_.SkillInfoData.CharacterRank != eSkillCharacterRank.Normal &&
				skillData_.SkillInfoData.CharacterRank != eSkillCharacterRank.Max))
			{
				return true;
			}

			return false;
		}

		// Event
		public void OnClick_BtnOpenSkillEntity(cSkillData skillData_)
		{
			// Shows the detail panel at once; its content appears when the load coroutine
			// completes.
			this._tmSkillCardGroupRoot.Show();
			this.StartCoroutine(this.ProcessShowSkillCard(skillData_));
		}

		public void OnClick_BtnOpenAll()
		{
			// Ignores presses while an open-all run is still in progress.
			if(!this._isPlayingButtonAnim)
			{
				this._isPlayingButtonAnim = true;
				this.StartCoroutine(this.ProcessOpenAll());
			}
		}

		public void OnClick_BtnOpenAgain()
		{
			// Reopens the shop purchase popup for the stored shop entry so the player can draw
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
