/*
 * Shows one skill card from a gamble, either with a retry button tied to shop data or, when no
 * shop data is passed, with only a centered confirm button after updating tutorial progress. Awake
 * caches the buttons and card root and clears leftover card clones. Load must finish before Show,
 * because it creates the card entry and the sound that ProcessPlay uses. Init picks the state from
 * its second argument and fills the shared skill data from the first slot of its first argument.
 * Show then runs ProcessPlay, which loads and reveals the card and plays the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA {
    public class UIPopup_GambleSkillOne : UIControl {
        private Transform _tmSkillCardGroupRoot;
        private Transform _tmSkillCardRoot;

        private UIEntry_SkillCard _entrySkillCard;

        private Animation _animPlay;
        private WM_SimpleSound _sfxPlay;

        private Button _btnTryAgain;
        private Button _btnConfirm;
        private RectTransform _rectConfirm;
        private Vector3 _confirmPos;

        private cSkillData _curSkillData;
        private cShopData _curShopData;

        /// <summary>
        /// True when Init received no shop data; ProcessPlay then leaves the retry button hidden.
        /// </summary>
        private bool _isPostState;

        protected override void Awake() {
            base.Awake();

            _tmSkillCardGroupRoot = Find("Group_GambleEvent");
            _animPlay = _tmSkillCardGroupRoot.animation;

            _btnTryAgain = _tmSkillCardGroupRoot.Find<Button>("Button_TryAgain");
            _btnConfirm = _tmSkillCardGroupRoot.Find<Button>("Button_Confirm");
            _rectConfirm = _btnConfirm.GetComponent<RectTransform>();
            // The confirm button's starting position is kept so Init can restore it after a run
            // that moved it to x = 0.
            _confirmPos = _rectConfirm.anchoredPosition3D;

            _tmSkillCardGroupRoot.Find<Button>("Button_TryAgain").AddEvent(OnClick_BtnAgain);
            _tmSkillCardGroupRoot.Find<Button>("Button_Confirm").AddEvent(OnClick_BtnConfirm);

            _tmSkillCardRoot = _tmSkillCardGroupRoot.Find("Root_SkillCard");
            // Removes card instances left under the root, matched by entry name plus "(Clone)", so
            // the instance made in Load is the only card there.
            _tmSkillCardRoot.DestroyChildren(MonoSingleton<AssetManager, DontDestroyable>.inst.GetEntryName<UIEntry_SkillCard>() + "(Clone)");

            _animPlay.GetComponent<PlaySound>().InitSound();

            _curSkillData = new cSkillData();
        }

        public override IEnumerator Load(params object[] args_) {
            yield return null;

            yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_SkillCard>(null));
            _entrySkillCard = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_SkillCard>();
            _entrySkillCard.ResetTM(_tmSkillCardRoot);
            _entrySkillCard.SetAsFirstSibling();
            _entrySkillCard.Show();

            _sfxPlay = _animPlay.GetComponent<PlaySound>().SimpleSound;
        }

        public override void Init(params object[] args_) {
            base.Init(args_);

            // args_[1] is the optional shop data, and args_[0] must be a slot list with at least
            // one element.
            if (args_[1] != null) {
                _isPostState = false;
                _curShopData = (cShopData)args_[1];
                _btnTryAgain.Show();
                _rectConfirm.anchoredPosition3D = _confirmPos;
            }
            else {
				MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
                _isPostState = true;
                _btnTryAgain.Hide();
                // With no retry button, the confirm button is centered horizontally and keeps its
                // original y and z.
                _rectConfirm.anchoredPosition3D = new Vector3(0.0f, _confirmPos.y, _confirmPos.z);
            }

            Packet.Data.SkillStorageSlotDataList skillStorageSlotList = (Packet.Data.SkillStorageSlotDataList)args_[0];
            _curSkillData.Init();
            // Only slot 0 of the list is shown; any further slots are ignored.
            _curSkillData.Setup(skillStorageSlotList[0].SkillData, skillStorageSlotList[0].SkillStorageSlotId);
        }

        public override void Show() {
            base.Show();

            SetSizeDeltaToOne();
            MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.ShowSkillIllustCamera();
            StartCoroutine(ProcessPlay());
        }

        public override void Hide() {
            MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.HideSkillIllustCamera();
            base.Hide();
        }

        public override void Final(params object[] args_) {
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
        }

        private IEnumerator ProcessPlay() {
            // The card is made invisible and both buttons hidden while the card data loads, so
            // nothing can be pressed before the card appears.
            _tmSkillCardRoot.GetComponent<CanvasGroup>().alpha = 0.0f;
            _btnTryAgain.Hide();
            _btnConfirm.Hide();

            yield return StartCoroutine(_entrySkillCard.Load(_curSkillData));
            _entrySkillCard.Setup(_curSkillData);
            yield return null;

            _tmSkillCardRoot.GetComponent<CanvasGroup>().alpha = 1.0f;
            if (!_isPostState) {
                _btnTryAgain.Show();
            }
            _btnConfirm.Show();

            _animPlay.Play();
            _sfxPlay.PlaySound(string.Empty);
            // The back button is enabled only after the full clip length has passed.
            yield return new WaitForSeconds(_animPlay.clip.length);
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }

        public void OnClick_BtnAgain() {
            // Reopens the shop purchase popup with the same shop data and a true flag, which lets
            // the player gamble again.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ShopBuy, new object[] { _curShopData, true });
        }

        public void OnClick_BtnConfirm() {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
            // Re-enables the back button here too, in case the popup is closed before the
            // animation wait finishes.
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }
    }
}
