/*
 * Shows a scrollable list of record rewards, filtered by a category toggle and an optional search
 * word, along with an earned-over-total reward count and a timed completion popup. Awake wires up
 * the widgets, shifts some layout elements, selects the All category and marks the panel dirty.
 * Show then rebuilds the list and count only while dirty. The category, search and reset handlers
 * all lead to UpdateRecordRewardList, which refilters, sorts and passes the new item count to the
 * scroll, whose bind callback reads the filtered list by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORTATIA;

namespace DORTATIA
{
	public class UIPanel_RecordReward : UIPanel
	{
		/// <summary>
		/// A struct field, so the assignments in Awake write into this field directly.
		/// </summary>
		private sCompleteMessage _completeMessage;
		/// <summary>
		/// Kept so a newer message can stop the previous hide timer.
		/// </summary>
		private Coroutine _coMissionCompleteMessage;

		private Text _txtRewardCount;
		private Toggle[] _arrTglCategory;
		private ReuseScroll _reuseScroll;
		private InputField _inputSearch;
		/// <summary>
		/// Null until a category change, reset or search sets it.
		/// </summary>
		private string _searchWord;

		private eRecordRewardCategory _categoryType;

		/// <summary>
		/// Replaced on each update; scroll entry N binds to element N of this list.
		/// </summary>
		private List<cRecordRewardData> _listRecordRewardData_CurCategory;
		
		protected override void Awake()
		{
			base.Awake();
			_completeMessage.TmRoot = Find("UI_Popup_Mission");
			_completeMessage.TxtMsg = Find<Text>("UI_Popup_Mission/Panel_Popup/Text_Body");
			_completeMessage.TmRoot.Hide();

			MonoSingleton<UIManager, DontDestroyable>.inst.InitToggleGroupEx(ref _arrTglCategory, Find("Panel_Popup/ToggleGroup_01"), OnValueChanged_TglRecordRewardCategory, false);

			_txtRewardCount = Find<Text>("Panel_Popup/Text_GroupReward");
			_reuseScroll = Find<ReuseScroll>("Panel_Popup/Panel_List/Mask");

			_inputSearch = Find<InputField>("Panel_Popup/InputField_Name");
			_inputSearch.onEndEdit.AddListener(OnEndEdit_InputSearch);
			Find<Button>("Panel_Popup/Button_Search").AddEvent(OnClick_BtnSearch);
			Find<Button>("Panel_Popup/Button_Reset").AddEvent(OnClick_BtnReset);
			Find<Button>("Panel_Popup/Button_Close").AddEvent(OnClick_BtnClose);

			Find<Button>("Panel_Popup/Button_GroupReward").Hide();

			// Each offset is added to the current position, so the shift is relative to the prefab
			// layout.
			var transformLeft = Find("Panel_Popup/Group_Background").GetChild(3).GetComponent<RectTransform>();
			transformLeft.anchoredPosition = new Vector2(transformLeft.anchoredPosition.x + 250f, transformLeft.anchoredPosition.y);
			var transforomRight = Find<RectTransform>("Panel_Popup/Text_Group");
			transforomRight.anchoredPosition = new Vector2(transforomRight.anchoredPosition.x + 290f, transforomRight.anchoredPosition.y);
			transforomRight = Find<RectTransform>("Panel_Popup/Text_GroupReward");
			transforomRight.anchoredPosition = new Vector2(transforomRight.anchoredPosition.x + 290f, transforomRight.anchoredPosition.y);

			_categoryType = eRecordRewardCategory.All;

			// The first Show then builds the list and count.
			SetDirty();
		}

		public override IEnumerator Load(params object[] args_)
		{
			// The slot entry is loaded with no callback; only the reward entry prefab is kept.
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_RecordRewardSlot>(null));
			UIEntry_RecordReward prfb = null;
			yield return StartCoroutine(MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEntryAsync<UIEntry_RecordReward>(asset_ => prfb = asset_));

			// The bind callback indexes the current list, so it must hold at least the count
			// passed to Apply.
			_reuseScroll.Setup(prfb.gameObject, 0, null, (rtmEntry_, entryIndex_) =>
				{
					var entry = rtmEntry_.GetComponent<UIEntry_RecordReward>();
					var data = _listRecordRewardData_CurCategory[entryIndex_];
					entry.Setup(data);

					return true;
				}, null);
		}

		public override void Show()
		{
			base.Show();
			SetSizeDeltaToOne();

			if (IsDirty)
			{
				UpdateRecordRewardList();
				UpdateRecordRewardCount();

				IsDirty = false;
			}
		}

		public override void Hide()
		{
			_completeMessage.TmRoot.Hide();
			base.Hide();
		}

		public void UpdateRecordRewardList()
		{
			// The category filter runs first and the search filter narrows it further, so an item
			// must pass both.
			_listRecordRewardData_CurCategory = MonoSingleton<DataManager, DontDestroyable>.inst.ListRecordRewardData.FindAll(data_ => data_.CheckCategory(_categoryType));
			if (!_searchWord.IsNullOrEmptyString())
			{
				_listRecordRewardData_CurCategory = _listRecordRewardData_CurCategory.FindAll(data_ => data_.CheckSearch(_searchWord));
			}

			// Sorts in place before Apply, so entry indices follow the descending order.
			MonoSingleton<DataManager, DontDestroyable>.inst.SortRecordRewardData(eSortOrderType.Desc, _listRecordRewardData_CurCategory);

			_reuseScroll.Apply(_listRecordRewardData_CurCategory.Count);
		}

		public void UpdateRecordRewardCount()
		{
			_txtRewardCount.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurRecordRewardCount + " / " + MonoSingleton<DataManager, DontDestroyable>.inst.TotalRecordRewardCount;
		}

		public void ShowMissionCompleteMsg(string msg_)
		{
			_completeMessage.TxtMsg.text = msg_;
			// Hiding before showing restarts the popup even when it is already visible.
			_completeMessage.TmRoot.Hide();
			_completeMessage.TmRoot.Show();

			// Stopping the old timer keeps it from hiding the new message early.
			if (_coMissionCompleteMessage != null)
				StopCoroutine(_coMissionCompleteMessage);
			_coMissionCompleteMessage = StartCoroutine(StartMissionCompleteMessage());
			MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(1209);
		}

		private IEnumerator StartMissionCompleteMessage()
		{
			// The popup stays up for exactly the length of its root animation clip.
			yield return new WaitForSeconds(_completeMessage.TmRoot.animation.clip.length);
			_completeMessage.TmRoot.Hide();
			_coMissionCompleteMessage = null;
		}

		public void OnClick_BtnClose()
		{
			Close();
		}

		public void OnClick_BtnRecordGroupReward()
		{
			MonoSingleton<UIManager, DontDestroyable>.inst.OpenPopup(eUIPopupType.RecordGroupReward);
		}

		public void OnValueChanged_TglRecordRewardCategory(bool isOn_, int idx_)
		{
			if (!isOn_)
			{
				return;
			}

			// The toggle index is cast straight to the category, so toggle order must match the
			// enum order.
			_categoryType = (eRecordRewardCategory)idx_;

			// Changing category also clears any active search.
			_searchWord = string.Empty;
			_inputSearch.text = string.Empty;
			UpdateRecordRewardList();
		}

		public void OnClick_BtnSearch()
		{
			if (_inputSearch.text.IsNullOrEmptyString())
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21011), null, null, null);
				return;
			}

			// At least two characters are required, so "a" shows message 21010 and empty input
			// shows 21011.
			if (_inputSearch.text.Length <= 1)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.ShowPopup_OneButton(MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21010), null, null, null);
				return;
			}

			_searchWord = _inputSearch.text;
			UpdateRecordRewardList();
		}

		public void OnClick_BtnReset()
		{
			_searchWord = string.Empty;
			_inputSearch.text = string.Empty;
			_categoryType = eRecordRewardCategory.All;
			_arrTglCategory[(int)_categoryType].TurnOn();
			// Rebuilds whenever All ends up on, so the cleared search applies even if that toggle
			// was already on.
			if (_arrTglCategory[(int) _categoryType].isOn)
				UpdateRecordRewardList();
		}

		private void OnEndEdit_InputSearch(string value_)
		{
			// Only rewrites the field text; _searchWord changes when the search button is pressed.
			_inputSearch.text = Util.emojiRegex.Replace(value_, Util.replaceEmoji);
		}

		private struct sCompleteMessage
		{
			public Transform TmRoot;
			public Text TxtMsg;
		}
	}
}
