/*
 * Displays one group reward row. Setup looks up the row's data by index in the data manager's
 * group reward list, puts its trade cost in the title text, and fills a grid with one slot per
 * reward entry. Slot objects are kept across Setup calls, so the pool only grows: new ones are
 * created under the grid when needed, and unused ones are hidden. UpdateButton passes the call to
 * every slot so each one checks again whether the current reward points cover its cost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DORTATIA
{
	public class UIEntry_RecordGroupReward : UIControl
	{
		Text	_txtTradeCost		= null;
        RectTransform _rtmGridRoot = null;

        /// <summary>
        /// Pool of slot entries. Index i shows reward entry i of the current data, and entries past
        /// the current data's count stay hidden.
        /// </summary>
        List<UIEntry_RecordGroupRewardSlot> _listRecordGroupRewardSlot = null;

        cRecordGroupRewardData  _recordGroupRewardData = null;

        protected override void Awake()
		{
			base.Awake();

			_txtTradeCost = Find<Text>("Text_Title");
            _rtmGridRoot = Find<RectTransform>("Mask/Grid");

            _listRecordGroupRewardSlot = new List<UIEntry_RecordGroupRewardSlot>();
            for(int i = 0; i < _listRecordGroupRewardSlot.Count; ++i)
            {
                var entry = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_RecordGroupRewardSlot>();
                entry.transform.SetParent(_rtmGridRoot);
                entry.transform.ResetRotation();
                entry.transform.ResetScale();
                _listRecordGroupRewardSlot.Add(entry);
                _listRecordGroupRewardSlot[i].Hide();
            }

            _recordGroupRewardData = null;
        }

        public void Setup(int entryIndex_)
        {
            // entryIndex_ indexes the data manager's list directly, so it must be within that
            // list's range.
            _recordGroupRewardData = MonoSingleton<DataManager, DontDestroyable>.inst.ListRecordGroupRewardData[entryIndex_];

            // 초기화
            for(int i = 0; i < _listRecordGroupRewardSlot.Count; ++i)
            {
                _listRecordGroupRewardSlot[i].Hide();
            }
            // Resets the grid's anchored position to zero so each Setup starts from the same
            // scroll offset.
            _rtmGridRoot.anchoredPosition = Vector2.zero;

            // 슬롯 추가
            for (int i = 0; i < _recordGroupRewardData.ListRecordRewardGroupInfoData.Count; ++i)
            {
                // Grows the pool only when the data has more entries than existing slots. For
                // example, 3 pooled slots and 5 entries create two new slots, for i = 3 and i = 4.
                if(_listRecordGroupRewardSlot.Count <= i)
                {
                    var entry = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEntry<UIEntry_RecordGroupRewardSlot>();
                    entry.transform.SetParent(_rtmGridRoot);
                    entry.transform.ResetRotation();
                    entry.transform.ResetScale();
                    _listRecordGroupRewardSlot.Add(entry);
                }
                _listRecordGroupRewardSlot[i].Setup(_recordGroupRewardData.ListRecordRewardGroupInfoData[i]);
                _listRecordGroupRewardSlot[i].Show();
            }

            // The title text shows the group's trade cost as a plain number.
            _txtTradeCost.text = _recordGroupRewardData.TradeCost.ToString();
        }

        public void UpdateButton()
        {
            for(int i = 0; i < _listRecordGroupRewardSlot.Count; ++i)
            {
                _listRecordGroupRewardSlot[i].UpdateButton();
            }
        }
    }
}
