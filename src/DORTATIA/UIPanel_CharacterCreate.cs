/*
 * Runs the character-creation screen. Portrait toggles pick a character and costume toggles pick a
 * costume; each change runs the world canvas's show coroutine, then refreshes the name, story and
 * costume icons and plays a voice line. _isDoneShowSelected gates the toggle handlers, so a new
 * pick is ignored while a show is still running. The confirm button starts three requests in a
 * chain (create character, load account data, load record data), each sent only from the previous
 * request's success callback. The last success loads the lobby, and any failure shows a one-button
 * popup that ends the chain.
 */
using System.Collections;
using System.Collections.Generic;
using Packet;
using Packet.Base;
using Packet.DataType;
using UnityEngine;
using UnityEngine.UI;


namespace DORTATIA
{
	public class UIPanel_CharacterCreate : UIPanel {
		private eCharacterType _curCharacterType;
		private eCharacterCreateCostume _curCostumeType;

		private Text _txtCharacterName;
		private Text _txtCharacterStory;
		private Text _txtCharacterStoryBody;
		private Button _btnGameStart;
		/// <summary>
		/// Filled in costume-enum order in Awake. UpdateCharacterInfo walks both dictionaries in
		/// step and gives the nth entry the costume icon at the character's start index plus n.
		/// </summary>
		private Dictionary<eCharacterCreateCostume, Image> _dictCostumeIconOff;
		private Dictionary<eCharacterCreateCostume, Image> _dictCostumeIconOn;

		/// <summary>
		/// False only while ShowSelectCharacter or ShowSelectCostume is running; toggle changes
		/// made during that time are dropped, not queued.
		/// </summary>
		private bool _isDoneShowSelected;

		private int CurCharacterIndex {
			get { return MonoSingleton<DataManager>.inst.GetCharacterIndex(_curCharacterType); }
		}
		/// <summary>
		/// The costume's offset within its character is added to that character's start index; for
		/// example, a start index of 8 and a costume value of 1 give 9.
		/// </summary>
		private int CurCostumeIndex {
			get { return MonoSingleton<DataManager>.inst.GetCostumeStartIndex(_curCharacterType) + (int)_curCostumeType; }
		}

		/// <summary>
		/// Kept so that starting a new voice line can stop the one still playing.
		/// </summary>
		private Coroutine _curVoiceCoroutine;

		protected override void Awake() {
			base.Awake();

			Transform panelCharInfo = null;

			panelCharInfo = Find("Panel_CharacterInformation");
			{
				Transform tglGroupCharPortrait = panelCharInfo.Find("Panel_CharacterPortrait/ToggleGroup_CharacterPortrait");
				Toggle[] arrTglPortrait = null;
				MonoSingleton<UIManager>.inst.InitToggleGroup(ref arrTglPortrait, tglGroupCharPortrait);
				// Exactly four portrait toggles are wired, toggle i selecting character type i, so
				// the group must have at least four toggles.
				for (int i = 0; i < 4; ++i) {
					// Copied into a local because a for loop shares its variable across
					// iterations; without the copy, every lambda would see the final value.
					eCharacterType saveIdx = (eCharacterType)i;
					arrTglPortrait[i].AddEvent((isResult_) => {
						OnValueChanged_TglCharacterPortrait(isResult_, arrTglPortrait[(int)saveIdx], saveIdx);
					});
				}
				// Ed starts as the current type, so picking Ed's portrait first returns early and
				// triggers no show.
				_curCharacterType = eCharacterType.Ed;

				_dictCostumeIconOff = new Dictionary<eCharacterCreateCostume, Image>();
				_dictCostumeIconOn = new Dictionary<eCharacterCreateCostume, Image>();

				Transform tglGroupCharCostume = panelCharInfo.Find("Panel_CharacterCostume/ToggleGroup_CharacterCostume");
				Toggle[] arrTglCostume = null;
				MonoSingleton<UIManager>.inst.InitToggleGroup(ref arrTglCostume, tglGroupCharCostume);
				for (eCharacterCreateCostume e = eCharacterCreateCostume.Kingdom; e < eCharacterCreateCostume.Max; ++e) {
					eCharacterCreateCostume saveIdx = e;
					arrTglCostume[(int)e].AddEvent((isResult_) => {
						OnValueChanged_TglCharacterCostume(isResult_, arrTglCostume[(int)saveIdx], saveIdx);
					});

					var imgOff = arrTglCostume[(int)e].transform.Find<Image>("Background");
					_dictCostumeIconOff.Add(e, imgOff);
					var imgOn = arrTglCostume[(int)e].transform.Find<Image>("Background/Checkmark");
					_dictCostumeIconOn.Add(e, imgOn);
				}

			}
			// Set only here, so switching character keeps the costume offset and applies it to the
			// new character's start index.
			_curCostumeType = eCharacterCreateCostume.Kingdom;

			_txtCharacterName = panelCharInfo.Find<Text>("Panel_CharacterName/Text_CharacterName");
			_txtCharacterName.text = string.Empty;
			_txtCharacterStory = panelCharInfo.Find<Text>("Panel_CharacterName/Text_CharacterStory");
			_txtCharacterStory.text = string.Empty;
			_txtCharacterStoryBody = panelCharInfo.Find<Text>("Panel_CharacterName/Text_CharacterStory_Body");
			_txtCharacterStoryBody.text = string.Empty;

			_btnGameStart = panelCharInfo.Find<Button>("Button_ConfirmSelect");
			_btnGameStart.AddEvent(OnClick_BtnGameStart);

			_isDoneShowSelected = true;
		}

		public override void Show() {
			base.Show();

			SetSizeDeltaToOne();
		}

		/// <summary>
		/// Yields on the inner coroutine, so a caller waiting on this waits for the whole show,
		/// including the info refresh.
		/// </summary>
		public IEnumerator ShowSelectCharacter() {
			yield return StartCoroutine(ShowSelectCharacter(_curCharacterType));
		}
		private IEnumerator ShowSelectCharacter(eCharacterType charType_) {
			_isDoneShowSelected = false;
			_curCharacterType = charType_;

			// _curCharacterType is assigned before this call, so CurCostumeIndex is already
			// computed for the new character.
			yield return StartCoroutine(MonoSingleton<WorldManager>.inst.CanvasCharacterCreate.ShowSelectCharacter(CurCostumeIndex, charType_));
			UpdateCharacterInfo();
			// Input reopens only after one more end of frame.
			yield return new WaitForEndOfFrame();

			_isDoneShowSelected = true;
		}
		private void UpdateCharacterInfo() {
			int index = CurCharacterIndex;
			Txt_CharacterSetInfoData tableData = MonoSingleton<TableManager>.inst.GetTxt_CharacterSetInfoData(index);
			_txtCharacterName.text = tableData.Character_Name;
			_txtCharacterStory.text = tableData.Character_Nick;
			_txtCharacterStoryBody.text = tableData.Character_Des;

			var iterIconOff = _dictCostumeIconOff.GetEnumerator();
			var iterIconOn = _dictCostumeIconOn.GetEnumerator();
			var costumeCnt = 0;
			var costumeStart = MonoSingleton<DataManager>.inst.GetCostumeStartIndex(_curCharacterType);
			// Both dictionaries hold the same keys, so the two enumerators advance together and
			// stop at the same time.
			while (iterIconOff.MoveNext() && iterIconOn.MoveNext()) {
				iterIconOff.Current.Value.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(costumeStart + costumeCnt);
				iterIconOn.Current.Value.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(costumeStart + costumeCnt);
				costumeCnt++;
			}

			PlayVoiceSelect(_curCharacterType);
		}

		private IEnumerator ShowSelectCostume(eCharacterCreateCostume costumeType_) {
			_isDoneShowSelected = false;
			_curCostumeType = costumeType_;

			yield return StartCoroutine(MonoSingleton<WorldManager>.inst.CanvasCharacterCreate.ShowSelectCostume(CurCostumeIndex));
			UpdateCharacterInfo();
			yield return new WaitForEndOfFrame();

			_isDoneShowSelected = true;
		}
		public void PlayVoiceSelect(eCharacterType target) {
			if (_curVoiceCoroutine != null) {
				StopCoroutine(_curVoiceCoroutine);
			}

			// The integer overload of Random.Range excludes its maximum, so this yields 0 or 1 and
			// picks one of each character's two clips.
			int random = Random.Range(0, 2);

			switch (target) {
				case eCharacterType.Ed:
					_curVoiceCoroutine = StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((random == 0) ? 3001 : 3002, 1.8f));
					break;
				case eCharacterType.Siren:
					_curVoiceCoroutine = StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((random == 0) ? 3007 : 3008, 1.8f));
					break;
				case eCharacterType.Cain:
					_curVoiceCoroutine = StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((random == 0) ? 3013 : 3014, 1.8f));
					break;
				case eCharacterType.Rena:
					_curVoiceCoroutine = StartCoroutine(MonoSingleton<SoundManager>.inst.PlaySFX((random == 0) ? 3019 : 3020, 1.8f));
					break;
				default:
					break;
			}
		}

		public void OnValueChanged_TglCharacterPortrait(bool isOn_, Toggle tgl_, eCharacterType charType_) {
			// A toggle group also reports the toggle turning off; only the toggle turning on acts.
			if (!isOn_) {
				return;
			}

			// Re-selecting the current choice does nothing, which avoids replaying the show and
			// the voice line.
			if (_curCharacterType == charType_) {
				return;
			}

			if (_isDoneShowSelected) {
				StartCoroutine(ShowSelectCharacter(charType_));
			}
		}
		public void OnValueChanged_TglCharacterCostume(bool isOn_, Toggle tgl_, eCharacterCreateCostume costumeType_) {
			if (!isOn_) {
				return;
			}

			if (_curCostumeType == costumeType_) {
				return;
			}

			if (_isDoneShowSelected) {
				StartCoroutine(ShowSelectCostume(costumeType_));
			}
		}

		public void OnClick_BtnGameStart() {
			SendPkt_CharacterCreate();
		}

		private void SendPkt_CharacterCreate() {
			PKTCharacterCreate pkt = new PKTCharacterCreate();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			pkt.CharacterIndex = CurCharacterIndex;
			pkt.CostumeIndex = CurCostumeIndex;
			pkt.ResultEnabled = false;

			// The create result is handled in the callback; the chain continues only on SUCCEED.
			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_CharacterCreate);
		}
		private void RecvPkt_CharacterCreate(IPacket pkt_) {
			// The callback casts the reply directly, so it must be the create-character result
			// type.
			PKTCharacterCreateResult recvPkt = (PKTCharacterCreateResult)pkt_;
			switch (recvPkt.ResultCode) {
				case PKTCharacterCreateResult.eResultCode.SUCCEED: {
					SendPkt_AccountDataLoad();
				}
				break;
				default: {
					MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
				}
				break;
			}
		}

		private void SendPkt_AccountDataLoad() {
			PKTAccountDataLoad pkt = new PKTAccountDataLoad();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;
			pkt.MarketType = eMarketType.GoogleStore;

			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_AccountDataLoad);
		}
		private void RecvPkt_AccountDataLoad(IPacket pkt_) {
			PKTAccountDataLoadResult recvPkt = (PKTAccountDataLoadResult)pkt_;
			switch (recvPkt.ResultCode) {
				case PKTAccountDataLoadResult.eResultCode.SUCCEED: {
					// DataManager is filled from the account data before the record request is
					// sent.
					MonoSingleton<DataManager>.inst.MakeDataAll(recvPkt);
					SendPkt_RecordAllDataLoad();
				}
				break;
				default: {
					MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
				}
				break;
			}
		}

		private void SendPkt_RecordAllDataLoad() {
			PKTRecordAllDataLoad pkt = new PKTRecordAllDataLoad();
			pkt.AccountSN = MonoSingleton<DataManager>.inst.AccountSN;
			pkt.AuthKey = MonoSingleton<DataManager>.inst.AuthKey;

			MonoSingleton<NetworkManager>.inst.SendPacket(pkt, RecvPkt_RecordAllDataLoad);
		}

		private void RecvPkt_RecordAllDataLoad(IPacket pkt_) {
			PKTRecordAllDataLoadResult recvPkt = (PKTRecordAllDataLoadResult)pkt_;
			switch (recvPkt.ResultCode) {
				case PKTRecordAllDataLoadResult.eResultCode.SUCCEED: {
					MonoSingleton<DataManager>.inst.MakeRecordRewardData(recvPkt);
					MonoSingleton<NetworkManager>.inst.ActivateChatPeer();
					// The lobby's first panel is set before the scene load starts, so the lobby
					// opens on its main panel.
					MonoSingleton<UIManager>.inst.FirstLobbyPanel = eUIPanelType.LobbyMain;
					MonoSingleton<SceneManager>.inst.LoadScene(eSceneType.Lobby);
				}
				break;
				default: {
					MonoSingleton<UIManager>.inst.CurCanvas.ShowOneButtonPopup(recvPkt, recvPkt.ResultCode);
				}
				break;
			}
		}
	}
}
