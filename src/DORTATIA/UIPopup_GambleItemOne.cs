/*
 * Shows the result of a single item purchase, or of a tutorial reward when no shop entry is
 * passed. Init picks the mode and stores the item. Show starts a coroutine that loads the item
 * display while it is transparent, reveals it, and shows the buttons. The coroutine then plays the
 * intro animation and sound and enables the back button again once the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using Packet;
using Packet.Data;

namespace DORTATIA
{
	public class UIPopup_GambleItemOne : UIControl
	{
		private Transform	_tmItemNewGroupRoot = null;
		private Transform	_tmItemNewRoot = null;
		private UIEntry_ItemNew		_entryItemNew = null;
		private UIEntry_ShopGoods	_entryShopGoods = null;

		private Animation	_animPlay = null;
		private WM_SimpleSound _sfxPlay = null;

		private Button _btnTryAgain = null;
		private Button _btnConfirm = null;

		private RectTransform _rectConfirm = null;
		/// <summary>
		/// Confirm's laid-out position, captured in Awake so that a normal purchase can restore it
		/// after a tutorial reward has centred the button.
		/// </summary>
		private Vector3 _ConfirmPos = Vector3.zero;

		private cItemData	_curItemData = null;
		private cShopData	_curShopData = null;

		/// <summary>
		/// True on the tutorial path, where the try-again button must stay hidden.
		/// </summary>
		private bool _isPostState = false;

		protected override void Awake()
		{
			base.Awake();

			// Init Root
			this._tmItemNewGroupRoot = this.Find("Group_GambleEvent");

			this._animPlay = this._tmItemNewGroupRoot.animation;

			this._btnTryAgain = this._tmItemNewGroupRoot.Find<Button>("Button_TryAgain");
			this._btnConfirm = this._tmItemNewGroupRoot.Find<Button>("Button_Confirm");
			this._rectConfirm = this._btnConfirm.GetComponent<RectTransform>();
			this._ConfirmPos = this._rectConfirm.anchoredPosition3D;

			this._tmItemNewGroupRoot.Find<Button>("Button_TryAgain").AddEvent(this.OnClick_BtnAgain);
			this._tmItemNewGroupRoot.Find<Button>("Button_Confirm").AddEvent(this.OnClick_BtnConfirm);
			
			this._tmItemNewRoot = this._tmItemNewGroupRoot.Find("Root_ItemNew");
			this._tmItemNewRoot.DestroyChildren(AssetManager.inst.GetEntryName<UIEntry_ItemNew>() + "(Clone)");

			this._animPlay.GetComponent<PlaySound>().InitSound();

			// Created once and reused; Init clears and refills it for each result.
			this._curItemData = new cItemData();
		}

		public override IEnumerator Load(params object[] args_)
		{
			yield return null;

			yield return StartCoroutine(AssetManager.inst.LoadEntryAsync<UIEntry_ItemNew>());
			this._entryItemNew = AssetManager.inst.InstantEntry<UIEntry_ItemNew>();
			this._entryItemNew.ResetTM(this._tmItemNewRoot);
			this._entryItemNew.SetAsFirstSibling();
			this._entryItemNew.Show();

			this._sfxPlay = this._animPlay.GetComponent<PlaySound>().SimpleSound;
		}

		public override void Init(params object[] args_)
		{
			base.Init(args_);

			// A shop entry in args_[1] means a normal purchase with try-again. A null entry means
			// the tutorial path, which updates tutorial progress and centres Confirm by zeroing
			// its x while keeping y and z.
			if(args_[1] != null)
			{
				this._isPostState = false;

				this._curShopData = (cShopData)args_[1];

				this._btnTryAgain.gameObject.Show();

				this._rectConfirm.anchoredPosition3D = this._ConfirmPos;
			}
			else
			{
				DataManager.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);

				this._isPostState = true;

				this._btnTryAgain.gameObject.Hide();

				this._rectConfirm.anchoredPosition3D = new Vector3(0.0f, this._ConfirmPos.y, this._ConfirmPos.z);
			}

			ItemStorageSlotDataList resultList = (ItemStorageSlotDataList)args_[0];

			this._curItemData.Init();
			// Only the first result slot is read, so args_[0] must hold at least one entry.
			this._curItemData.Setup(resultList[0].ItemData, resultList[0].ItemStorageSlotId);
		}

		public override void Show()
		{
			base.Show();

			this.SetSizeDeltaToOne();

			this.StartCoroutine(this.ProcessPlay());
		}

		public override void Hide()
		{
			base.Hide();
		}

		public override void Final(params object[] args_)
		{
			UIManager.inst.DisableBackButton();
		}

		private IEnumerator	ProcessPlay()
		{
			// The display is made transparent and the buttons are hidden so that nothing shows
			// while the new item loads.
			this._tmItemNewRoot.GetComponentInChildren<UIEntry_ItemNew>().GetComponent<CanvasGroup>().alpha = 0.0f;
			this._btnTryAgain.gameObject.Hide();
			this._btnConfirm.gameObject.Hide();

			yield return StartCoroutine(this._entryItemNew.Load(this._curItemData));

			this._entryItemNew.Setup(this._curItemData);
			// One frame passes after Setup before the display becomes visible.
			yield return null;
			this._tmItemNewRoot.GetComponentInChildren<UIEntry_ItemNew>().GetComponent<CanvasGroup>().alpha = 1.0f;


			if(!this._isPostState)
				this._btnTryAgain.gameObject.Show();

			this._btnConfirm.gameObject.Show();

			this._animPlay.Play();
			this._sfxPlay.PlaySound(string.Empty);

			// The back button comes back only after the intro animation's full clip length.
			yield return new WaitForSeconds(this._animPlay.clip.length);

			UIManager.inst.EnableBackButton();
		}

		public void OnClick_BtnAgain()
		{
			// Reopens the shop purchase popup with the stored shop entry; on the tutorial path
			// this button is hidden.
			UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ShopBuy, this._curShopData, true);
		}

		public void OnClick_BtnConfirm()
		{
			UIManager.inst.CanvasLobby.ClosePopup();
			UIManager.inst.EnableBackButton();
		}
	}
}
