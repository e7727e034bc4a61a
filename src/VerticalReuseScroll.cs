/*
 * Recycles a fixed pool of item objects inside a masked scroll view, so a list of any length uses
 * only enough objects for the visible rows plus spare rows. SetUp sizes the content from the item
 * count, builds the pool and lays it out. Update then compares the content's local y against a
 * moving checkpoint and calls HeadToTail or TailToHead to move one row of pool objects. Those
 * methods shift the checkpoint by one row pitch. The pool list and the index list stay in step,
 * and each object is filled through the caller's callback. Refresh and Add change the count after
 * SetUp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
[RequireComponent(typeof(Mask), typeof(CustomScrollRect))]
public class VerticalReuseScroll : MonoBehaviour {

	private static readonly bool CHECK_SCROLL_EVENT = false;
	/// <summary>
	/// Spare rows added to the rows that fit in the viewport, so a recycled row moves while it is
	/// off-screen.
	/// </summary>
	private static readonly int ADD_SHOW_COUNT = 4;
	[SerializeField] private int _LineCount;
	[SerializeField] private Vector2 _Spacing = Vector2.zero;
	private CustomScrollRect _ScrollRect;
	private RectTransform _Content;
	private GameObject _itemPrefab;
	private float _itemWidth;
	private float _itemHeight;
	private int _itemCount;
	private int _ShowCount;
	private int _ShowCountRemove;
	/// <summary>
	/// Runs parallel to _itemIndexList: _ObjectPoolList[i] shows item _itemIndexList[i], and the
	/// indices ascend from head to tail.
	/// </summary>
	private List<RectTransform> _ObjectPoolList = new List<RectTransform>();
	private List<int> _itemIndexList = new List<int>();
	private int _TotalHeightIndex;
	private bool _IsPosYRefresh;
	private bool _IsOutOfRange;
	/// <summary>
	/// Checkpoint y; once the content passes half an item height beyond it, a row is recycled.
	/// </summary>
	private Vector3 _itemMoveCheck;
	public delegate void itemChangeDelegate(RectTransform rect_, int index_);
	private itemChangeDelegate _itemChangeCallBack;

	public List<RectTransform> ObjectPoolList {
		get {return _ObjectPoolList;}
		private set{}
	}

	public Vector2 Velocity {
		get {return _ScrollRect.velocity;}
		private set{}
	}

	public bool DragState {
		get {return _ScrollRect.dragging;}
		private set{}
	}

	private void Awake() {
		// A column count of 0 is treated as 1, so the row divisions below never divide by zero.
		_LineCount = (_LineCount == 0) ? 1 : _LineCount;
		_ScrollRect = GetComponent<CustomScrollRect>();
		_Content = _ScrollRect.content;
		if (null != _ScrollRect.verticalScrollbar) {
			// Always false here, so the scrollbar only reflects position and cannot be dragged.
			_ScrollRect.verticalScrollbar.interactable = CHECK_SCROLL_EVENT;
		}
	}

	private void Update () {
		if (0 < _itemCount) {
			// Example: item height 100 gives an offset of 50, so recycling starts after the
			// content moves 50 past the checkpoint.
			float check_offset = _itemHeight * 0.5f;
			if (_Content.localPosition.y > _itemMoveCheck.y + check_offset) {
				HeadToTail();
			} else if (_Content.localPosition.y < _itemMoveCheck.y - check_offset) {
				TailToHead();
			}
		}
	}

	public void SetUp(GameObject itemPrefab_, int itemCount_, itemChangeDelegate itemChangeCallBack_) {
		if (null == itemPrefab_) {
			return;
		}
		_itemPrefab = itemPrefab_;
		_itemCount = itemCount_;
		_itemChangeCallBack = itemChangeCallBack_;
		RectTransform itemPrefab_rect = _itemPrefab.GetComponent<RectTransform>();
		_itemWidth = itemPrefab_rect.rect.width;
		_itemHeight = itemPrefab_rect.rect.height;

		// Example: viewport height 500, item height 100 and 2 columns give 5 visible rows,
		// _ShowCount (5+4)*2 = 18 and showCount 14.
		_ShowCountRemove = Mathf.RoundToInt(gameObject.GetComponent<RectTransform>().rect.height / _itemHeight);
		_ShowCount = (_ShowCountRemove + ADD_SHOW_COUNT)*_LineCount;
		int showCount = _ShowCount - ADD_SHOW_COUNT;

		// When every item fits, items hang from a top pivot; otherwise rows are placed relative to
		// the content centre.
		if (showCount >= _itemCount) {
			_Content.pivot = new Vector2(0.5f,1f);
			_IsOutOfRange = false;
		} else {
			_Content.pivot = new Vector2(0.5f,0.5f);
			_IsOutOfRange = true;
		}
		// The pool never holds more objects than there are items.
		if (_ShowCount >= _itemCount) {
			_ShowCount = _itemCount;
		}
		_TotalHeightIndex = SetContent();
		_ScrollRect.verticalNormalizedPosition = 1f;
		float moveCheck_PosY = _Content.localPosition.y + (_itemHeight - _Spacing.y);
		_itemMoveCheck = new Vector3(_Content.localPosition.x, moveCheck_PosY, _Content.localPosition.z);
		// Destroys any earlier pool, so SetUp can run again on the same component.
		Clear();
		if (0 < _itemCount) {
			InitObjectPool(showCount);
			AllItemReset();
		}
	}

	public void Refresh(int itemCount_) {
		// Rebuilds fully when scrolled to the top, when the content fits, or when fewer items
		// remain than visible rows; otherwise it keeps the scroll position. A vertical scrollbar
		// must be assigned.
		if (_ScrollRect.verticalScrollbar.value == 1f || _ScrollRect.verticalScrollbar.size == 1f || _ShowCountRemove > itemCount_) {
			SetUp(_itemPrefab, itemCount_, _itemChangeCallBack);
		} else {
			_itemCount = itemCount_;
			int TotalHeightIndex = SetContent();
			// A changed row count grows the centred content by one pitch, half of it above, so the
			// checkpoint and items move up half a pitch. Example: item 100, spacing 10 gives 55.
			_IsPosYRefresh = (_TotalHeightIndex == TotalHeightIndex) ? false : true;
			_TotalHeightIndex = TotalHeightIndex;

			if (_IsPosYRefresh) {
				float moveCheck_PosY = _itemMoveCheck.y + (_itemHeight + _Spacing.y) / 2;
				_itemMoveCheck.Set(_itemMoveCheck.x, moveCheck_PosY, _itemMoveCheck.z);
			}
			//畫面內的物件資訊刷新
			for (int i = 0; i < _ShowCount; i++) {
				SetItem(_ObjectPoolList[i], _itemIndexList[i]);
				if (_IsPosYRefresh) {
					float PosY = _ObjectPoolList[i].localPosition.y + (_itemHeight + _Spacing.y) / 2;
					_ObjectPoolList[i].localPosition = new Vector3(_ObjectPoolList[i].localPosition.x, PosY, _ObjectPoolList[i].localPosition.z);
				}
			}
		}
	}
		
	public void Add(int AddItemCount_) {
		_itemCount += AddItemCount_;
		int TotalHeightIndex = SetContent();
		_IsPosYRefresh = (_TotalHeightIndex == TotalHeightIndex) ? false : true;
		_TotalHeightIndex = TotalHeightIndex;


		// Anchors the content using the item count before the addition, minus half the content
		// height and the visible rows' height.
		float half_content_height = (_itemHeight + _Spacing.y) * (_itemCount - AddItemCount_);//算content長度
		float center = _Content.rect.height * 0.5f;//content的中間位置
		float height = _itemHeight * _ShowCountRemove;
		float PosY = half_content_height - (center + height);
		_Content.anchoredPosition3D = new Vector3(_Content.anchoredPosition3D.x, PosY - _Spacing.y, _Content.anchoredPosition3D.z);

		//檢查點的位置修正
		if (_IsPosYRefresh) {
			float moveCheck_PosY = PosY + (_itemHeight + _Spacing.y) / 2;
			_itemMoveCheck.Set(_itemMoveCheck.x, moveCheck_PosY, _itemMoveCheck.z);
		}
		//畫面內的物件資訊刷新
		for (int i = 0; i < _ShowCount; i++) {
			SetItem(_ObjectPoolList[i], _itemIndexList[i]);
			if (_IsPosYRefresh) {
				// Each object's y comes from its row. Example: content height 1090, item 100,
				// spacing 10, row 3 gives 545 - (330 + 50) = 165.
				half_content_height = _Content.rect.height * 0.5f;
				float tempHeight = (_itemHeight + _Spacing.y) * (_itemIndexList[i] / _LineCount);
				float halfHeight = _itemHeight * 0.5f;
				float itemPosY = half_content_height - (tempHeight + halfHeight);
				_ObjectPoolList[i].localPosition = new Vector3(_ObjectPoolList[i].localPosition.x, itemPosY, _ObjectPoolList[i].localPosition.z);
			}
		}
	}

	public void Clear() {
		for(int i = 0; i < _ObjectPoolList.Count; i++) {
			// Immediate destruction removes the old objects before SetUp instantiates their
			// replacements in the same call.
			DestroyImmediate(_ObjectPoolList[i].gameObject);
		}
		_itemIndexList.Clear();
		_ObjectPoolList.Clear();
	}

	public bool GetScrollTop() {
		if (_ScrollRect.verticalScrollbar.value == 1f) {
			return true;
		}
		return false;
	}

	public bool GetScrollEnd() {
		// True only when items outnumber the visible rows and the scrollbar is at the bottom.
		if (_ShowCountRemove < _itemCount && _ScrollRect.verticalScrollbar.value == 0f) {
			return true;
		}
		return false;
	}

	public void ClearScrollBarValue() {
		_ScrollRect.verticalScrollbar.value = 1f;
	}

	public void ClearScrollVelocity() {
		_ScrollRect.velocity = Vector2.zero;
	}
		
	/// <summary>
	/// Rows are the item count divided by columns, rounded up, with at least one row. Example: 7
	/// items in 2 columns give 4 rows, so the height is 4 items plus 3 spacings. Returns the row
	/// count.
	/// </summary>
	private int SetContent() {
		int tempCount = _itemCount / _LineCount;
		int mod = _itemCount % _LineCount;
		if (0 < mod) {
			tempCount++;
		}
		tempCount = (tempCount == 0) ? 1 : tempCount;
		Vector2 tempSpacing = new Vector2(_Spacing.x * _LineCount, (_Spacing.y * tempCount) - _Spacing.y);
		_Content.sizeDelta = new Vector3(_itemWidth * _LineCount + tempSpacing.x, _itemHeight * tempCount + tempSpacing.y);
		return tempCount;
	}

	/// <summary>
	/// The parameter only chooses the pivot. The loop creates _ShowCount objects, and the index
	/// list starts at 0 in pool order.
	/// </summary>
	private void InitObjectPool(int ShowCount_) {
		for (int i = 0; i < _ShowCount; i++) {
			GameObject obj = Instantiate(_itemPrefab) as GameObject;
			RectTransform objRect = obj.GetComponent<RectTransform>();
			if (ShowCount_ >= _itemCount) {
				objRect.pivot = new Vector2(0.5f,1f);
			} else {
				objRect.pivot = new Vector2(0.5f,0.5f);
			}
			objRect.name = "item_" + i;
			objRect.transform.SetParent(_Content.transform);
			objRect.transform.localScale = Vector3.one;
			objRect.transform.localPosition = Vector3.zero;
			_ObjectPoolList.Add(objRect);
			_itemIndexList.Add(i);
		}
	}

	/// <summary>
	/// At each row start, y is set from the row number. A top pivot uses -row*height; a centred one
	/// uses half the content height minus row*height minus half an item. Row spacing is then
	/// subtracted.
	/// </summary>
	private void AllItemReset() {
		int count = 0;
		Vector2 itemPos = Vector2.zero;
		for (int row = 0; row < _ShowCount; row++) {
			if (0 == row % _LineCount) {
				if (!_IsOutOfRange) {
					float tempHeight = _itemHeight * (row/_LineCount);
					itemPos.y = -tempHeight;
				} else {
					float half_content_height = _Content.rect.height * 0.5f;
					float tempHeight = _itemHeight * (row/_LineCount);
					float halfHeight = _itemHeight * 0.5f;
					itemPos.y = half_content_height - (tempHeight + halfHeight);
				}
				if (0 < row) {
					itemPos.y -= _Spacing.y * (row/_LineCount);
				}
				count = 0;
			}
			float half_content_width = _Content.rect.width * 0.5f;
			float tempWidth = _itemWidth * count;
			float halfWidth = _itemWidth * 0.5f;
			// The column offset from the content centre is negated below. Because count is
			// incremented first, spacing is subtracted column+1 times.
			itemPos.x = half_content_width - (tempWidth + halfWidth);
			count++;
			if (0 < count) {
				itemPos.x -= _Spacing.x * count;
			}

			_ObjectPoolList[row].localPosition = new Vector3(-itemPos.x,itemPos.y,_ObjectPoolList[row].localPosition.z);
			SetItem(_ObjectPoolList[row], _itemIndexList[row]);
		}
	}

	private void SetItem(RectTransform rect_, int index_) {
		rect_.name = "item_" + index_;
		// Indices past the item count hide the object instead of calling the callback, which must
		// be non-null.
		if (index_ < _itemCount) {
			rect_.gameObject.SetActive(true);
			_itemChangeCallBack.Invoke(rect_, index_);
		} else {
			rect_.gameObject.SetActive(false);
		}
	}

	private void HeadToTail() {
		float PosY = 0;
		bool goChange = false;
		// Moves up to one object per column from head to tail, each taking the next index. It
		// stops at the last item.
		for (int i = 0; i < _LineCount; i++) {
			int nextIndex = (_itemIndexList[_itemIndexList.Count - 1]) + 1;
			if (_itemCount <= nextIndex) {
				break;
			}
			RectTransform swapObj = _ObjectPoolList[0];
			_ObjectPoolList.Add(swapObj);
			_ObjectPoolList.RemoveAt(0);
			_itemIndexList.Add(nextIndex);
			_itemIndexList.RemoveAt(0);
			int lastIndex = _ObjectPoolList.Count - 1;
			SetItem(_ObjectPoolList[lastIndex], _itemIndexList[lastIndex]);
			// The y is computed once from the first moved object's row and reused for the rest of
			// that row.
			if (0 == i) {
				float half_content_height = _Content.rect.height * 0.5f;
				float tempHeight = (_itemHeight + _Spacing.y) * (_itemIndexList[lastIndex] / _LineCount);
				float halfHeight = _itemHeight * 0.5f;
				PosY = half_content_height - (tempHeight + halfHeight);
			}
			_ObjectPoolList[lastIndex].localPosition = new Vector3(_ObjectPoolList[lastIndex].localPosition.x, PosY, _ObjectPoolList[lastIndex].localPosition.z);
			goChange = true;
		}
		if(goChange){
			// The checkpoint advances one pitch only when at least one object moved, so Update
			// does not recycle repeatedly at the end.
			_itemMoveCheck.Set(_itemMoveCheck.x, _itemMoveCheck.y + (_itemHeight + _Spacing.y), _itemMoveCheck.z);
		}
	}
		
	private void TailToHead() {
		float tail_posY = _ObjectPoolList[_ObjectPoolList.Count-1].localPosition.y;
		float PosY = 0;
		bool goChange = false;
		for (int i = 0; i < _LineCount; i++) {
			// Stops once the head already shows item 0.
			if (0 >= _itemIndexList[0]) {
				return;
			}
			// Only objects still sitting on the original tail row move. After the tail row is used
			// up, the remaining passes are skipped.
			if (tail_posY != _ObjectPoolList[_ObjectPoolList.Count-1].localPosition.y) {
				continue;
			}
			RectTransform swapObj = _ObjectPoolList[_ObjectPoolList.Count-1];
			_ObjectPoolList.Insert(0, swapObj);
			_ObjectPoolList.RemoveAt(_ObjectPoolList.Count-1);
			_itemIndexList.Insert(0, _itemIndexList[0] - 1);
			_itemIndexList.RemoveAt(_itemIndexList.Count-1);
			SetItem(_ObjectPoolList[0], _itemIndexList[0]);
			if (0 == i) {
				float half_content_height = _Content.rect.height * 0.5f;
				float tempHeight = (_itemHeight + _Spacing.y) * (_itemIndexList[0] / _LineCount);
				float halfHeight = _itemHeight * 0.5f;
				PosY = half_content_height - (tempHeight + halfHeight);
			}
			_ObjectPoolList[0].localPosition = new Vector3(_ObjectPoolList[0].localPosition.x, PosY, _ObjectPoolList[0].localPosition.z);
			goChange = true;
		}
		if(goChange){
			// The checkpoint moves down one pitch, mirroring HeadToTail.
			_itemMoveCheck.Set(_itemMoveCheck.x, _itemMoveCheck.y - (_itemHeight + _Spacing.y), _itemMoveCheck.z);
		}
	}
}
