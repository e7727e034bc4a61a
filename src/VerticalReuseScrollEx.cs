/*
 * Recycles a small set of entry objects to show a long vertical list, optionally several entries
 * per row. Setup sizes Content for all entries but creates only enough objects for the visible
 * rows plus four extra rows, capped at the entry count, and places them. Update then compares
 * Content's y with a moving marker and shifts one row from top to bottom or back, rebinding it to
 * a new data index. _listEntryRectTM and _listEntryIndex are parallel lists kept in display order,
 * and callers fill entries through the check, setup and finish callbacks; Add, Remove and Reset
 * adjust the count after Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
[RequireComponent(typeof(Mask), typeof(CustomScrollRect))]
public class VerticalReuseScrollEx : MonoBehaviour
{
	/// <summary>
	/// Copied into the vertical scrollbar's interactable flag in Awake, so the scrollbar can't be
	/// dragged while this is false.
	/// </summary>
	private static readonly bool CHECK_SCROLL_EVENT = false;

	/// <summary>
	/// Entries per row; 0 is treated as 1 in Awake.
	/// </summary>
	[SerializeField]
	private int											_lineCount = 0;

	[SerializeField]
	private Transform									_tmEntryPoolRoot = null;	

	/// <summary>
	/// Hidden entries returned by Clear, reused by CreateEntry before any new prefab instance is
	/// made.
	/// </summary>
	[SerializeField]
	private List<RectTransform>							_listEntryPool = null;
	/// <summary>
	/// Entries currently placed in Content, top row first; the same position in _listEntryIndex
	/// holds the data index each one shows.
	/// </summary>
	[SerializeField]
	private List<RectTransform>							_listEntryRectTM = null;
	private List<int>									_listEntryIndex = null;
	private CustomScrollRect							_scrollRect = null;
	private GameObject									_entryPrefab = null;
	private float										_entryWidth = 0f;
	private float										_entryHeight = 0f;
	private int											_entryCount = 0;
	private static readonly int							ADD_SHOW_COUNT = 4;
	private int											_showCountMax = 0;
	private int											_showCount = 0;
	/// <summary>
	/// Rows that fit in the viewport, rounded from its height over the entry height.
	/// </summary>
	private int											_showCountRemove = 0;
	/// <summary>
	/// Row count from the last SetupContent, compared by Add and Remove to tell whether the number
	/// of rows changed.
	/// </summary>
	private int											_totalHeightIndex = 0;
	private bool										_isRefreshPosY_WhenRemove = false;
	/// <summary>
	/// True when there are more entries than Setup's threshold, which gives Content and entries a
	/// centred pivot and centre-based y positions.
	/// </summary>
	private bool										_isOutOfRange = false;
	/// <summary>
	/// Only its y is used: a threshold Update compares with Content's y, moved one row step each
	/// time a row is recycled.
	/// </summary>
	private Vector2										_entryMovePos = Vector2.zero;

	[SerializeField]
	private Vector2										_spacing = Vector2.zero;

	/// <summary>
	/// Optional callbacks given to Setup; SetupEntry calls them in the order check, setup, finish.
	/// </summary>
	private Func<RectTransform, int, bool>				_funcCheckEntry = null;
	private Func<RectTransform, int, bool>				_funcSetupEntry = null;
	private Action<RectTransform, int>					_actFinishEntry = null;

	/// <summary>
	/// Returns the live list, so changes made by a caller affect the recycling order.
	/// </summary>
	public List<RectTransform> ListEntryRectTM
	{
		get { return _listEntryRectTM; }
	}

	/// <summary>
	/// These forward to the CustomScrollRect fetched in Awake.
	/// </summary>
	public Vector2 Velocity
	{
		get { return _scrollRect.velocity; }
		set { _scrollRect.velocity = value; }
	}

	public RectTransform Content
	{
		get { return _scrollRect.content; }
		set { _scrollRect.content = value; }
	}

	/// <summary>
	/// Set true at the end of Setup; Update does nothing until then.
	/// </summary>
	public bool IsAllowUpdate
	{
		get;
		set;
	}

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		_listEntryPool = new List<RectTransform>();
		_listEntryRectTM = new List<RectTransform>();
		_listEntryIndex = new List<int>();

		_lineCount = (_lineCount == 0) ? 1 : _lineCount;

		_scrollRect = GetComponent<CustomScrollRect>();

		Content.DestroyChildren();

		if (null != _scrollRect.verticalScrollbar)
		{
			_scrollRect.verticalScrollbar.interactable = CHECK_SCROLL_EVENT;
		}
	}

	//---------------------------------------------------------------------------------------------------
	void Update()
	{
		if (IsAllowUpdate == false)
		{
			return;
		}

		if (0 < _entryCount)
		{
			// Content has moved up more than two entry heights plus one spacing past the marker, so
			// the top row is recycled to the bottom.
			if (Content.localPosition.y > (_entryMovePos.y + (_entryHeight * 2f) + _spacing.y))
			{
				MoveHeadToTail();
			}
			else if (Content.localPosition.y < (_entryMovePos.y + _entryHeight))
			{
				// Content has dropped below one entry height above the marker, so a bottom row is
				// brought back to the top; at most one row moves per frame either way.
				MoveTailToHead();
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void Reset(int entryCount_)
	{
		// Reuses the prefab and callbacks stored by the last Setup, so Setup must have been called
		// before.
		_entryCount = entryCount_;

		Setup(_entryPrefab, _entryCount, _funcCheckEntry, _funcSetupEntry, _actFinishEntry);
	}

	//---------------------------------------------------------------------------------------------------
	public void Setup(GameObject goEntryPrefab_, int entryCount_, Func<RectTransform, int, bool> funcCheckEntry_ = null, Func<RectTransform, int, bool> funcSetupEntry_ = null, Action<RectTransform, int> actFinishEntry_ = null)
	{
		_entryPrefab = goEntryPrefab_;

		_entryCount = entryCount_;

		_funcCheckEntry = funcCheckEntry_;
		_funcSetupEntry = funcSetupEntry_;
		_actFinishEntry = actFinishEntry_;

		RectTransform rtmEntry = _entryPrefab.GetComponent<RectTransform>();

		_entryWidth = rtmEntry.rect.width;
		_entryHeight = rtmEntry.rect.height;

		// E.g. a 500-high viewport with 100-high entries and two per row gives 5 visible rows, 18
		// entry objects and a threshold of 14 below.
		_showCountRemove = Mathf.RoundToInt(GetComponent<RectTransform>().rect.height / _entryHeight);
		_showCount = (_showCountRemove + ADD_SHOW_COUNT) * _lineCount;
		_showCountMax = _showCount;

		int entryCount = _showCount - ADD_SHOW_COUNT;	// 현재 ScrollBar의 기준이 되는 항목수
		// The threshold subtracts ADD_SHOW_COUNT once, not per row; with more entries than it,
		// Content is centred and _isOutOfRange is set.
		if (entryCount >= _entryCount)
		{
			Content.pivot = new Vector2(0.5f, 1);
			_isOutOfRange = false;
		}
		else
		{
			Content.pivot = new Vector2(0.5f, 0.5f);
			_isOutOfRange = true;
		}

		// With fewer entries than objects, only as many objects as entries are made.
		if (_showCount >= _entryCount)
		{
			_showCount = _entryCount;
		}

		_totalHeightIndex = SetupContent();

		// Scrolls to the top first, so the marker starts one entry height less spacing above
		// Content's top position.
		_scrollRect.verticalNormalizedPosition = 1f;

		float posY = Content.localPosition.y + (_entryHeight - _spacing.y);
		_entryMovePos = new Vector3(Content.localPosition.x, posY, Content.localPosition.z);

		// Clear must run before CreateEntryList so previous entries return to the pool and get
		// reused rather than instantiated.
		Clear();
		// Passes the threshold, not _showCount; CreateEntryList uses it only to pick each entry's
		// pivot.
		CreateEntryList(entryCount);
		UpdateEntryList();

		IsAllowUpdate = true;
	}

	//---------------------------------------------------------------------------------------------------
	public void Clear()
	{
		// Each entry is renamed, hidden, moved under the pool root and added to the pool for the
		// next Setup.
		if (false == _listEntryRectTM.IsNullOrEmpty())
		{
			for (int i = 0; i < _listEntryRectTM.Count; ++i)
			{
				RectTransform rtmEntry = _listEntryRectTM[i];
				rtmEntry.name = DORTATIA.Const.NAME_ENTRY_EMPTY + "_" + (i + 1).ToString("000");
				rtmEntry.gameObject.Hide();

				rtmEntry.SetParent(_tmEntryPoolRoot);

				_listEntryPool.Add(rtmEntry);
			}

			_listEntryRectTM.Clear();
		}

		if (false == _listEntryIndex.IsNullOrEmpty())
		{
			_listEntryIndex.Clear();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void Apply(int entryCount_)
	{
		Reset(entryCount_);
	}

	//---------------------------------------------------------------------------------------------------
	public void Add(int entryCount_, bool isScrollEnd_ = true)
	{
		// Nothing changes unless the caller reports that the list is scrolled to its end.
		if (false == isScrollEnd_)
		{
			return;
		}
		else
		{
			// remainCount is the number of new entries, so _entryCount - remainCount below is the
			// old count.
			int remainCount = entryCount_ - _entryCount;
			
			// 다음 항목 수
			_entryCount = entryCount_;

			// Content 높이 갱신
			int typeCount = SetupContent();

			_isRefreshPosY_WhenRemove = (_totalHeightIndex == typeCount) ? false : true;
			_totalHeightIndex = typeCount;

			// Content 위치 갱신
			float posContent = ((_entryHeight + _spacing.y) * (_entryCount - remainCount));
			float halfHeight = Content.rect.height * 0.5f;
			float offsetY = _entryHeight * _showCountRemove;

			float movePosY = posContent - (halfHeight + offsetY);

			Content.anchoredPosition3D = new Vector3(Content.anchoredPosition3D.x, movePosY - _spacing.y, Content.anchoredPosition3D.z);

			if (_isRefreshPosY_WhenRemove)
			{
				// Only when the row count changed is the marker moved, to half a row step above
				// the new Content y.
				float change = movePosY + ((_entryHeight + _spacing.y) / 2f);
				_entryMovePos.Set(_entryMovePos.x, change);
			}

			// Entry 다시 세팅하기
			for (int i = 0; i < _showCount; ++i)
			{
				// Existing objects are rebound to their current indices; _showCount is unchanged,
				// so no objects are added.
				SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);

				if (_isRefreshPosY_WhenRemove)
				{
					// With a changed row count each entry's y is recomputed from the Content
					// centre: half height minus its row times the row step minus half an entry
					// height.
					posContent = Content.rect.height * 0.5f;
					halfHeight = (_entryHeight + _spacing.y) * (_listEntryIndex[i] / _lineCount);
					offsetY = _entryHeight * 0.5f;
					movePosY = posContent - (halfHeight + offsetY);

					_listEntryRectTM[i].localPosition = new Vector3(_listEntryRectTM[i].localPosition.x, movePosY, _listEntryRectTM[i].localPosition.z);
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void Remove(int entryCount_)
	{
		// A full Reset happens when the scrollbar is at the top, the content fits the view, or
		// fewer entries remain than visible rows; otherwise entries keep their places and are
		// rebound.
		if ((_scrollRect.verticalScrollbar.value == 1f || _scrollRect.verticalScrollbar.size == 1f) || _showCountRemove > entryCount_)
		{
			Reset(entryCount_);
		}
		else
		{
			_entryCount = entryCount_;

			int totalHeightIndex = SetupContent();

			_isRefreshPosY_WhenRemove = (_totalHeightIndex == totalHeightIndex) ? false : true;
			_totalHeightIndex = totalHeightIndex;

			if (_isRefreshPosY_WhenRemove)
			{
				// A one-row shrink moves Content's half-height by half a row step, so when the row
				// count changes the marker rises and each entry is lowered by that half step.
				float change = _entryMovePos.y + ((_entryHeight + _spacing.y) / 2f);
				_entryMovePos.Set(_entryMovePos.x, change);
			}

			for (int i = 0; i < _showCount; ++i)
			{
				SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);

				if (_isRefreshPosY_WhenRemove)
				{
					float movePosY = _listEntryRectTM[i].localPosition.y - ((_entryHeight + _spacing.y) / 2f);
					_listEntryRectTM[i].localPosition = new Vector3(_listEntryRectTM[i].localPosition.x, movePosY, _listEntryRectTM[i].localPosition.z);
				}
			}
		}
	}

	//---------------------------------------------------------------------------------------------------
	public bool GetScrollEnd()
	{
		// True only at the bottom (scrollbar value 0) when there are more entries than visible
		// rows, so a short list never reports an end.
		if ((_showCountRemove < _entryCount) && (0f == _scrollRect.verticalScrollbar.value))
		{
			return true;
		}

		return false;
	}

	//---------------------------------------------------------------------------------------------------
	public void ScrollBarValueClear()
	{
		// A vertical scrollbar value of 1 is the top.
		_scrollRect.verticalScrollbar.value = 1f;
	}

	//---------------------------------------------------------------------------------------------------
	private int SetupContent()
	{
		// Rows are entries over _lineCount rounded up, at least one: 7 entries at 3 per row give 3
		// rows, and 0 entries give 1.
		int typeCount = _entryCount / _lineCount;
		int remainCount = _entryCount % _lineCount;

		typeCount = (0 < remainCount) ? typeCount + 1 : typeCount;
		typeCount = (typeCount == 0) ? 1 : typeCount;

		// Height has spacing only between rows, so 3 rows of 100 with spacing 10 give 320; width
		// adds spacing once per column.
		Vector2 spacingRect = new Vector2(_spacing.x * _lineCount, _spacing.y * typeCount - _spacing.y);
		Content.sizeDelta = new Vector3((_entryWidth * _lineCount) + spacingRect.x, (_entryHeight * typeCount) + spacingRect.y);

		return typeCount;
	}

	//---------------------------------------------------------------------------------------------------
	private void CreateEntryList(int showCount_)
	{
		RectTransform rtmEntry = null;
		// Creates _showCount objects with indices from 0; showCount_ only decides the pivot in
		// CreateEntry.
		for (int i = 0; i < _showCount; ++i)
		{
			rtmEntry = CreateEntry(i, showCount_);

			_listEntryRectTM.Add(rtmEntry);
			_listEntryIndex.Add(i);
		}
	}

	//---------------------------------------------------------------------------------------------------
	private RectTransform CreateEntry(int showIndex_, int showCount_)
	{
		RectTransform rtmEntry = null;

		// Pooled entries are taken from the front before any new prefab instance is made.
		if (_listEntryPool.IsNullOrEmpty())
		{
			GameObject goEntry = (GameObject)Instantiate(_entryPrefab);
			rtmEntry = goEntry.GetComponent<RectTransform>();
		}
		else
		{
			rtmEntry = _listEntryPool[0];
			_listEntryPool.Remove(rtmEntry);
		}

		// Same test as in Setup: top pivot when the threshold covers all entries, centred
		// otherwise, matching Content's pivot.
		if (showCount_ >= _entryCount)
		{
			rtmEntry.pivot = new Vector2(0.5f, 1);
		}
		else
		{
			rtmEntry.pivot = new Vector2(0.5f, 0.5f);
		}

		rtmEntry.name = DORTATIA.Const.NAME_ENTRY_EMPTY + "_" + (showIndex_ + 1).ToString("000");
		rtmEntry.SetParent(Content.transform);
		
		rtmEntry.ResetScale();
		rtmEntry.ResetPosition();
		return rtmEntry;
	}

	//---------------------------------------------------------------------------------------------------
	private void UpdateEntryList()
	{
		if (0 >= _entryCount)
		{
			return;
		}

		int increaseIndex = 0;
		Vector2 posTM = Vector2.zero;
		for (int i = 0; i < _showCount; ++i)
		{
			// Y is recomputed only at the start of each row, so entries in one row share it.
			if (i % _lineCount == 0)
			{
				if (false == _isOutOfRange)
				{
					// With a top pivot y is minus the row offset; centred, it is measured down
					// from Content's half height to the entry's centre.
					float halfPosY = _entryHeight * (i / _lineCount);
					posTM.y = -halfPosY;
				}
				else
				{
					float halfContentHeight = Content.rect.height * 0.5f;
					float halfHeight = _entryHeight * (i / _lineCount);
					float offsetY = _entryHeight * 0.5f;
					posTM.y = halfContentHeight - (halfHeight + offsetY);
				}

				if (0 < i)
				{
					posTM.y -= _spacing.y * (i / _lineCount);
				}

				increaseIndex = 0;
			}

			// X is measured from Content's half width and then negated: two 100-wide columns with
			// no spacing give half width 100 and x of -50 and 50.
			float halfWidthY = Content.rect.width * 0.5f;
			float halfPosX = _entryWidth * increaseIndex;
			float offsetX = _entryWidth * 0.5f;
			posTM.x = halfWidthY - (halfPosX + offsetX);

			increaseIndex++;

			if (0 < increaseIndex)
			{
				posTM.x -= _spacing.x * increaseIndex;
			}

			_listEntryRectTM[i].localPosition = new Vector3(-posTM.x, posTM.y, _listEntryRectTM[i].localPosition.z);

			SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);
		}
	}

	//---------------------------------------------------------------------------------------------------
	private void MoveHeadToTail()
	{
		// 1. Entry 한줄을 TopEntry의 위치로 이동
		float posY = 0f;
		bool isSet = false;
		for (int i = 0; i < _lineCount; ++i)
		{
			// The next index follows the last one shown; recycling stops once it would reach
			// _entryCount.
			int topIndex = _listEntryIndex[_listEntryIndex.Count - 1] + 1;
			if (_entryCount <= topIndex)
			{
				break;
			}

			_listEntryRectTM.Add(_listEntryRectTM[0]);
			_listEntryRectTM.RemoveAt(0);

			_listEntryIndex.Add(topIndex);
			_listEntryIndex.RemoveAt(0);


			int lastIdx = _listEntryRectTM.Count - 1;
			SetupEntry(_listEntryRectTM[lastIdx], _listEntryIndex[lastIdx]);

			// Y is computed once from the first moved entry's row and reused for the rest of that
			// row, which keep their x.
			if (0 == i)
			{
				float posContent = Content.rect.height * 0.5f;
				float halfHeight = (_entryHeight + _spacing.y) * (_listEntryIndex[lastIdx] / _lineCount);
				float offsetY = _entryHeight * 0.5f;
				// E.g. Content height 1090, entryHeight 100, spacing 10, index 12 at 2 per row
				// (row 6): 545 - (660 + 50) = -165.
				posY = posContent - (halfHeight + offsetY);
			}

			_listEntryRectTM[lastIdx].localPosition = new Vector3(_listEntryRectTM[lastIdx].localPosition.x, posY, _listEntryRectTM[lastIdx].localPosition.z);
			isSet = true;
		}

		if (isSet)
		{
			// Raising the marker one row step means Content must move another row before the next
			// recycle.
			_entryMovePos.Set(_entryMovePos.x, _entryMovePos.y + (_entryHeight + _spacing.y));
		}
	}

	//---------------------------------------------------------------------------------------------------
	private void MoveTailToHead()
	{
		// Only entries still at the bottom row's y are moved; once the last entry sits on another
		// row the remaining iterations are skipped.
		float lastPosY = _listEntryRectTM[_listEntryRectTM.Count - 1].localPosition.y;
		float posY = 0f;
		bool isSet = false;
		for (int i = 0; i < _lineCount; ++i)
		{
			// Stops at data index 0, with nothing above to show; this returns before the marker
			// update.
			if (0 >= _listEntryIndex[0])
			{
				return;
			}

			if (lastPosY != _listEntryRectTM[_listEntryRectTM.Count - 1].localPosition.y)
			{
				continue;
			}

			_listEntryRectTM.Insert(0, _listEntryRectTM[_listEntryRectTM.Count - 1]);
			_listEntryRectTM.RemoveAt(_listEntryRectTM.Count - 1);

			// The prepended entry takes the index just before the current first one.
			_listEntryIndex.Insert(0, _listEntryIndex[0] - 1);
			_listEntryIndex.RemoveAt(_listEntryIndex.Count - 1);
			
			SetupEntry(_listEntryRectTM[0], _listEntryIndex[0]);

			if (0 == i)
			{
				float posContent = Content.rect.height * 0.5f;
				float halfHeight = (_entryHeight + _spacing.y) * (_listEntryIndex[0] / _lineCount);
				float offsetY = _entryHeight * 0.5f;
				posY = posContent - (halfHeight + offsetY);
			}

			_listEntryRectTM[0].localPosition = new Vector3(_listEntryRectTM[0].localPosition.x, posY, _listEntryRectTM[0].localPosition.z);
			isSet = true;
		}

		if (isSet)
		{
			// Lowers the marker by one row step, mirroring MoveHeadToTail.
			_entryMovePos.Set(_entryMovePos.x, _entryMovePos.y - (_entryHeight + _spacing.y));
		}
	}

	//---------------------------------------------------------------------------------------------------
	private void SetupEntry(RectTransform rtmEntry_, int entryIndex_)
	{
		// A false from the check callback skips renaming, visibility changes and the finish
		// callback.
		if (null != _funcCheckEntry)
		{
			if (false == _funcCheckEntry(rtmEntry_, entryIndex_))
			{
				return;
			}
		}

		rtmEntry_.name = _entryPrefab.name + "(Reuse)_" + (entryIndex_ + 1).ToString("000");

		// Indices at or beyond _entryCount, such as those left when Remove lowers the count, are
		// hidden but still passed to the finish callback.
		if (entryIndex_ < _entryCount)
		{
			if ((null != _funcSetupEntry) && _funcSetupEntry(rtmEntry_, entryIndex_))
			{
				if (false == rtmEntry_.gameObject.activeSelf)
				{
					rtmEntry_.gameObject.SetActive(true);
				}
			}
			else
			{
				if (rtmEntry_.gameObject.activeSelf)
				{
					rtmEntry_.gameObject.SetActive(false);
				}
			}
			
		}
		else
		{
			if (rtmEntry_.gameObject.activeSelf)
			{
				rtmEntry_.gameObject.SetActive(false);
			}
		}

		if (null != _actFinishEntry)
		{
			_actFinishEntry(rtmEntry_, entryIndex_);
		}
	}
}
