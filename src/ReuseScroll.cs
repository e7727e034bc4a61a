using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Rows are recycled from a fixed pool instead of one object per item. Update moves whole lines of
/// _lineCount entries between head and tail as Content scrolls.
/// </summary>
[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
[RequireComponent(typeof(Mask))]
[RequireComponent(typeof(ScrollRectEx))]
public class ReuseScroll : MonoBehaviour
{
    //--------------------------------------------------------------
    //  Value
    //--------------------------------------------------------------

    static private readonly bool CHECK_SCROLL_EVENT = false;        // Scroll Event 체크 유무

    [SerializeField]
    private int _lineCount;

    [SerializeField]
    private Transform _tmEntryPoolRoot;

    [SerializeField]
    private List<RectTransform> _listEntryPool;

    [SerializeField]
    private List<RectTransform> _listEntryRectTM;

    private List<int> _listEntryIndex;

    private ScrollRectEx _scrollRect;

    private GameObject _entryPrefab;

    private float _entryWidth;

    private float _entryHeight;

    private int _entryCount;

    private int _showCountMax;

    private int _showCount;

    static private readonly int ADD_SHOW_COUNT = 4;

    private int _showCountRemove;

    private int _totalHeightIndex;

    private bool _isRefreshPosY_WhenRemove;

    private bool _isOutOfRange;

    private Vector2 _entryMovePos;

    private System.Func<RectTransform, int, bool> _funcCheckEntry;

    private System.Func<RectTransform, int, bool> _funcSetupEntry;

    private System.Action<RectTransform, int> _actFinishEntry;

    [SerializeField]
    private Vector2 _cellSize = Vector2.zero;

    [SerializeField]
    private Vector2 _spacing = Vector2.zero;


    //--------------------------------------------------------------
    //  Method
    //--------------------------------------------------------------

    public Transform TmEntryPoolRoot
    {
        // Pooled entries are parented under an inactive object, so they stay hidden whatever their
        // own active state is.
        get
        {
            if (null == _tmEntryPoolRoot)
            {
                var go = new GameObject("NotUsed");
                go.SetActive(false);

                _tmEntryPoolRoot = go.transform;
                _tmEntryPoolRoot.SetParent(transform);
            }
            return _tmEntryPoolRoot;
        }
    }

    public List<RectTransform> ListEntryRectTM { get { return _listEntryRectTM; } }

    public Vector2 Velocity { get { return _scrollRect.velocity; } set { _scrollRect.velocity = value; } }
    public RectTransform Content { get { return _scrollRect.content; } set { _scrollRect.content = value; } }

    public bool IsAllowUpdate { get; set; }

    void Awake()
    {
        _listEntryPool = new List<RectTransform>();
        _listEntryRectTM = new List<RectTransform>();
        _listEntryIndex = new List<int>();

        // A zero line count becomes 1, because the row math divides by _lineCount. SetupContent
        // and the Move methods would otherwise divide by zero.
        _lineCount = (0 == _lineCount) ? 1 : _lineCount;
        _scrollRect = GetComponent<ScrollRectEx>();

        Content.DestroyChildren();
        if ((null != _scrollRect.verticalScrollbar))
        {
            _scrollRect.verticalScrollbar.interactable = CHECK_SCROLL_EVENT;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (false == IsAllowUpdate)
        {
            return;
        }

        // The trigger band is one row pitch (row plus spacing) tall. Content above _entryMovePos.y
        // + 2 rows + spacing recycles the top line, and Content below _entryMovePos.y + 1 row
        // recycles the bottom line. Between the two, nothing moves, which keeps it from swapping
        // back and forth.
        if (0 < _entryCount)
        {
            if (Content.localPosition.y > _entryMovePos.y + (_entryHeight * 2) + _spacing.y)
            {
                MoveHeadToTail();
            }
            else if (Content.localPosition.y < _entryMovePos.y + _entryHeight)
            {
                MoveTailToHead();
            }
        }
    }

    /// <summary>
    /// This reuses the prefab and callbacks stored by the last Setup, so Setup must have run once
    /// first.
    /// </summary>
    public void Reset(int entryCount_)
    {
        _entryCount = entryCount_;
        Setup(_entryPrefab, _entryCount, _funcCheckEntry, _funcSetupEntry, _actFinishEntry);
    }

    public void Setup(
        GameObject goEntryPrefab_,
        int entryCount_,
        System.Func<RectTransform, int, bool> funcCheckEntry_ = null,
        System.Func<RectTransform, int, bool> funcSetupEntry_ = null,
        System.Action<RectTransform, int> actFinishEntry_ = null)
    {
        // GridLayout의 CellSize에 따라서 Width/Height 변경
        // 이유 : Entry의 Width/Height를 가변적으로 설정하는 사례 있음
        _entryPrefab = goEntryPrefab_;
        _entryCount = entryCount_;
        _funcCheckEntry = funcCheckEntry_;
        _funcSetupEntry = funcSetupEntry_;
        _actFinishEntry = actFinishEntry_;

        // Entry size comes from _cellSize when Content has a GridLayoutGroup, and from the prefab
        // rect otherwise. The grid's cellSize is overwritten so both agree.
        var rtm = _entryPrefab.GetComponent<RectTransform>();
        var glg = Content.GetComponent<GridLayoutGroup>();
        if (null != glg)
        {
            _entryWidth = _cellSize.x;
            _entryHeight = _cellSize.y;
            glg.cellSize = _cellSize;
        }
        else
        {
            _entryWidth = rtm.rect.width;
            _entryHeight = rtm.rect.height;
        }


        // 스크롤뷰 높이 / Entry높이(열단위) = 보여줄 개수
        _showCountRemove = Mathf.RoundToInt(GetComponent<RectTransform>().rect.height / _entryHeight);

        // (따로 만들 Entry 수량) = (보여줄 개수 + ADD_SHOW_COUNT) * 열
        // 추가분은 Scroll시 Rect밖으로 벗어나는 Entry 우려 방지용
        _showCount = (_showCountRemove + ADD_SHOW_COUNT) * _lineCount;
        // Example: a 600-high view with 100-high entries gives 6 visible rows. With 2 per line
        // this makes (6 + 4) * 2 = 20 pooled entries, and 4 spare rows cover the ones partly
        // outside the view.
        _showCountMax = _showCount;

        // 리스트 시작 또는 끝에서 Entry가 늘어나 있는 상태 판단
        int defaultShowCountIndex = _showCount - ADD_SHOW_COUNT;
        // When every item fits in the pool, Content is pivoted at the top. Otherwise it is pivoted
        // at the centre, and entry Y values are measured from Content's middle (_isOutOfRange).
        if (defaultShowCountIndex >= _entryCount)
        {
            Content.pivot = new Vector2(0.5f, 1);
            _isOutOfRange = false;
        }
        else
        {
            Content.pivot = new Vector2(0.5f, 0.5f);
            _isOutOfRange = true;
        }

        // (최초 Entry 개수) < (따로 만든 Entry 개수)면 전체 표시
        if (_showCount >= _entryCount)
        {
            // The pool is never larger than the item count, so short lists create only what they
            // show.
            _showCount = _entryCount;
        }

        // Content Size 설정 및 Entry 개수에 따른 Index 계산
        _totalHeightIndex = SetupContent();

        // Scroll을 제일 위쪽으로 설정
        _scrollRect.verticalNormalizedPosition = 1;

        // Scroll 변경시 갱신 시점
        var posY = Content.localPosition.y + (_entryHeight - _spacing.y);
        // This is the first recycle reference point, about one row below the top position set just
        // above.
        _entryMovePos = new Vector3(Content.localPosition.x, posY, Content.localPosition.z);


        // 데이터 설정
        Clear();
        // Clear must come before CreateEntryList so old rows return to the pool and are reused
        // rather than instantiated again.
        CreateEntryList(defaultShowCountIndex);
        UpdateEntryList();

        // IDEA 갱신 허용
        IsAllowUpdate = true;
    }

    /// <summary>
    /// Every live entry goes back to the pool hidden and renamed, and both live lists end empty.
    /// Calling this on empty lists does nothing.
    /// </summary>
    public void Clear()
    {
        if (true == _listEntryRectTM.IsNullOrEmpty())
        {
            // Empty
        }
        else
        {
            for (int i = 0; i < _listEntryRectTM.Count; i++)
            {
                // EntryPool 설정
                var rectTM = _listEntryRectTM[i];

                // 빈 Entry 접두사 붙여서 비활성화
                rectTM.name = (DORTATIA.Const.NAME_ENTRY_EMPTY + "_" + (i + 1).ToString("000"));
                rectTM.gameObject.Hide();

                rectTM.SetParent(TmEntryPoolRoot);
                _listEntryPool.Add(rectTM);
            }
            _listEntryRectTM.Clear();
        }

        if (true == _listEntryIndex.IsNullOrEmpty())
        {
            // Empty
        }
        else
        {
            _listEntryIndex.Clear();
        }
    }

    public void Apply(int entryCount_)
    {
        Reset(entryCount_);
    }

    public void Add(
        int entryCount_,
        bool isScrollEnd_ = true)
    {
        // Nothing changes unless the caller says the list is scrolled to the end, not even
        // _entryCount. Only that case is handled here.
        if(false == isScrollEnd_)
        {
            // 그대로 리턴
            return;
        }

        // Note 맨 아래까지 Scroll이 진행된 경우 ////////////////////////////////////////////

        // 이전 개수와 차이값 만큼의 높이 조절 필요
        var addDiff = entryCount_ - _entryCount;

        // Move시 갱신되는 Content 최대치 설정
        _entryCount = entryCount_;

        // Content Size 설정 및 Entry 개수에 따른 Index 계산
        var totalHeightIndex = SetupContent();
        // Repositioning is needed only when the row count changed. Adding items that still fit in
        // the last partial line keeps the old layout.
        _isRefreshPosY_WhenRemove = (_totalHeightIndex == totalHeightIndex) ? false : true;
        _totalHeightIndex = totalHeightIndex;


        //=============================================================
        //  Scroll 위치 조절
        //=============================================================
        var height = (_entryHeight + _spacing.y) * (_entryCount - addDiff);
        var scrollpivotY = Content.rect.height * 0.5f;
        var rangeY = _entryHeight * _showCountRemove;
        // The offset puts the old last row at the bottom of the view after Content grows. It uses
        // the count before the add, which is _entryCount - addDiff.
        var addY = height - (scrollpivotY + rangeY);

        // Content Offset가 변경됨에 따른 영역 재설정(GridLayout의 Spacing 값 Offset 조절 적용)
        Content.anchoredPosition3D = new Vector3(Content.anchoredPosition3D.x, addY - _spacing.y, Content.anchoredPosition3D.z);
        if (_isRefreshPosY_WhenRemove)
        {
            // 절반 이상 Scroll 진행 후의 Content Move 시작 지점 조절하기의 위해서 기록
            addY += (_entryHeight + _spacing.y) / 2;

            // This shifts the recycle point by half a row, to match the half-row-centred entry
            // positions set in the loop below.
            _entryMovePos.Set(_entryMovePos.x, addY);
        }

        //=============================================================
        //  Entry 설정
        //=============================================================
        for (int i = 0; i < _showCount; i++)
        {
            // This assumes _showCount entries exist from the last Setup. _showCount is not
            // recomputed here.
            SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);

            // 절반 이상 Scroll을 진행 한 다음, Revert 방지용으로 실시간 위치 조절
            if (true == _isRefreshPosY_WhenRemove)
            {
                height = Content.rect.height * 0.5f;
                scrollpivotY = (_entryHeight + _spacing.y) * (_listEntryIndex[i] / _lineCount);
                rangeY = _entryHeight * 0.5f;

                addY = height - (scrollpivotY + rangeY);
                _listEntryRectTM[i].localPosition = new Vector3(_listEntryRectTM[i].localPosition.x, addY, _listEntryRectTM[i].localPosition.z);
            }
        }
    }

    public void Remove(int entryCount_)
    {
        // IDEA 삭제의 경우 Add()와 차이
        //  - Scroll Value가 1일 때는 괜찮지만 0.5일 때 (마지막 Entry가 Active된 상태)에서 Index 설정이 안되는 문제 발생
        //  - 다 보여줄 수 있는 Entry가 Show Count보다 작을 경우 Setup 안됨
        if (1 == _scrollRect.verticalScrollbar.value || 1 == _scrollRect.verticalScrollbar.size || _showCountRemove > entryCount_)
        {
            Reset(entryCount_);
            return;
        }

        // Move시 갱신되는 Content 최대치 설정
        _entryCount = entryCount_;

        // Content Size 설정 및 Entry 개수에 따른 Index 계산
        var totalHeightIndex = SetupContent();
        _isRefreshPosY_WhenRemove = (_totalHeightIndex == totalHeightIndex) ? false : true;
        _totalHeightIndex = totalHeightIndex;

        // 절반 이상 Scroll 진행 후의 Content Move 시작 지점 조절하기의 위해서 기록
        if (true == _isRefreshPosY_WhenRemove)
        {
            // This is the mirror of Add: the recycle point moves by half a row when the row count
            // changed.
            var addY = _entryMovePos.y + (_entryHeight + _spacing.y) / 2;
            _entryMovePos.Set(_entryMovePos.x, addY);
        }

        //=============================================================
        //  Entry 설정
        //=============================================================
        for (int i = 0; i < _showCount; i++)
        {
            SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);

            // BUG2718 수정사항 : 
            // 원인 : Revert 현상시 위치 변경은 하기 위해서 실시간으로 Entry 위치 조절하는 구문이 있음.
            // 조치 : 위치 조절했던 것 다시 돌려 놓기
            if (true == _isRefreshPosY_WhenRemove)
            {
                // This undoes the half-row shift applied to entry positions in Add, so they return
                // to their grid row.
                var addY = _listEntryRectTM[i].localPosition.y - (_entryHeight + _spacing.y) / 2;
                _listEntryRectTM[i].localPosition = new Vector3(_listEntryRectTM[i].localPosition.x, addY, _listEntryRectTM[i].localPosition.z);
            }
        }
    }

    /// <summary>
    /// 스크롤바 아래 끝까지 내려왔는지 여부.
    /// </summary>
    /// <returns></returns>
    public bool GetScrollEnd()
    {
        // This is true only when the list is longer than one view and the scrollbar value is at 0,
        // its bottom.
        if (_showCountRemove < _entryCount && 0 == _scrollRect.verticalScrollbar.value)
        {
            return true;
        }

        return false;
    }

    // IDEA 하이라이트 되어 있을 때는 ScrolBar의 값을 1로 조절하여 처음부터 보여질 때까지 기다림

    public void ScrollBarValueClear()
    {
        // A value of 1 moves the vertical scrollbar to the top of the list.
        _scrollRect.verticalScrollbar.value = 1;
    }


    //--------------------------------------------------------------
    //  Internal Method
    //--------------------------------------------------------------

    // 초기 Entry 설정
    private int SetupContent()
    {
        // 개수÷열
        var entryCount = _entryCount / _lineCount;

        // 개수%열
        var totalMod = _entryCount % _lineCount;

        // 짜투리가 존재하면 +1 설정 
        entryCount = (0 < totalMod) ? (entryCount + 1) : (entryCount);

        // 0 이하일 경우 방지
        entryCount = (0 == entryCount) ? (1) : (entryCount);
        
        // (Entry 가로 * 열) + (Spacing)
        var sizeXY = new Vector2(_spacing.x * _lineCount, _spacing.y * entryCount - _spacing.y);

        // Content의 스크롤 영역 설정
        Content.sizeDelta = new Vector3(_entryWidth * _lineCount + sizeXY.x, _entryHeight * entryCount + sizeXY.y);

        // Returns the row count: entries divided by _lineCount, rounded up, and at least 1.
        // Example: 7 entries, 3 per line gives 3 rows and a content height of 3h + 2 spacing.y.
        return entryCount;
    }

    // Entry 새로 생성
    private void CreateEntryList(int showIndex_)
    {
        RectTransform rtmEntry = null;
        for (int i = 0; i < _showCount; i++)
        {
            // 생성
            rtmEntry = CreateEntry(i, showIndex_);

            // List 정보 전달
            _listEntryRectTM.Add(rtmEntry);
            // Each entry starts bound to item index i, and the two lists stay parallel. Every move
            // or insert below keeps them the same length and order.
            _listEntryIndex.Add(i);
        }
    }

    private RectTransform CreateEntry(int showIndex_, int showCount_)
    {
        // Pool에 저장된 객체 유무 체크
        RectTransform rtm = null;
        // The first pooled entry is taken if any exist. Otherwise a new instance of the prefab is
        // created.
        if (_listEntryPool.IsNullOrEmpty())
        {
            // 새로 생성
            GameObject go = UnityEngine.Object.Instantiate(_entryPrefab) as GameObject;
            rtm = go.GetComponent<RectTransform>();

        }
        else
        {
            // 이전에 생성되어 있던 객체 사용
            rtm = _listEntryPool[0];
            _listEntryPool.Remove(rtm);
        }

        // 최종 Entry선 까지 왔을 경우 Pivot 최초 상태 변경
        if (showCount_ >= _entryCount)
        {
            // A top pivot is used when the compared count reaches the item total, matching
            // Content's top pivot in the small-list case.
            rtm.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            rtm.pivot = new Vector2(0.5f, 0.5f);
        }


        // 이름 붙이는 작업
        rtm.name = (DORTATIA.Const.NAME_ENTRY_EMPTY + "_" + (showIndex_ + 1).ToString("000"));

        // Parent 연결
        rtm.SetParent(Content.transform);

        // Scale/Vector 초기화
        rtm.ResetScale();
        // Scale and position are reset because pooled objects keep whatever transform they had
        // when they were released.
        rtm.ResetPosition();

        return rtm;
    }

    private void UpdateEntryList()
    {
        //--------------------------------------------------------------
        //
        //  1st. Entry 위치 정보 목록 생성
        //
        //--------------------------------------------------------------
        if (0 >= _entryCount)
        {
            // With no items, entries stay where CreateEntry put them and no callbacks run.
            return;
        }


        int nX = 0;
        var entryPos = new Vector2(0, 0);
        for (int i = 0; i < _showCount; i++)
        {
            // n열 단위로 체크해서 높이 계산
            if (0 == i % _lineCount)
            {
                // IDEA 리스트 시작 또는 끝에서 Entry가 늘어나 있는 상태 판단
                if (false == _isOutOfRange)
                {
                    // Scroll 상단 Y값
                    //  - 중앙 Y값
                    //  - 해당 Entry의 간격 Y값
                    //  - 해당 Entry의 개수 Y값 : 전체 Entry의 Y간격 보정
                    var commonPosY = _entryHeight * (i / _lineCount);
                    entryPos.y = -commonPosY;
                }
                else if (true == _isOutOfRange)
                {
                    // Scroll 상단(지역) Y값
                    //  - 중앙 Y값
                    //  - 해당 Entry의 간격 Y값
                    //  - 해당 Entry의 개수 Y값 : 전체 Entry의 Y간격 보정
                    var commonPosY = Content.rect.height * 0.5f;
                    var rangePosY = _entryHeight * (i / _lineCount);
                    var halfPosY = _entryHeight * 0.5f;

                    // Example: content height 1000, entry height 100, row 2 gives 500 - (200 + 50)
                    // = 250, the centre of row 2 measured from Content's middle.
                    entryPos.y = commonPosY - (rangePosY + halfPosY);
                }

                if (0 < i)
                {
                    // Spacing builds up once per preceding row.
                    entryPos.y -= _spacing.y * (i / _lineCount);
                }


                // 첫 열이니까 초기화
                nX = 0;
            }

            // Scroll 좌측 X값
            //  - 중앙 X값
            //  - 해당 Entry의 간격 X값
            //  - 해당 Entry의 개수 X값 : 전체 Entry의 X간격 보정
            var posX = Content.rect.width * 0.5f;
            var rangeX = _entryWidth * nX;
            var halfX = _entryWidth * 0.5f;

            entryPos.x = posX - (rangeX + halfX);
            nX++;

            if (0 < nX)
            {
                entryPos.x -= _spacing.x * nX;
            }

            // X is negated because posX - offset counts from the right edge. Example: width 300,
            // entry 100, column 0 gives -(150 - 50 - spacing.x).
            _listEntryRectTM[i].localPosition = new Vector3(-entryPos.x, entryPos.y, _listEntryRectTM[i].localPosition.z);


            //--------------------------------------------------------------
            //
            //  2nd. Entry 리스트 생성 여부 체크하기
            //
            //--------------------------------------------------------------
            SetupEntry(_listEntryRectTM[i], _listEntryIndex[i]);
        }
    }

    /// <summary>
    /// Up to _lineCount entries leave the front and are bound to the next indexes after the last
    /// one. Moving stops at the last item, so a final partial line moves fewer.
    /// </summary>
    private void MoveHeadToTail()
    {
        // IDEA
        // 이동하는 코드 : 맨 앞 떼네서 맨 끝에 붙이기
        //  - 맨 앞 RTM의 y좌표 + (Spacing * Line개수)
        // 나머지 코드들

        //--------------------------------------------------------------
        //  1st : Entry 이동 처리 (행/열 모두 해당)
        //--------------------------------------------------------------
        float listEntryRectY = 0;
        bool isMove = false;
        for (int i = 0; i < _lineCount; i++)
        {
            // 다음 Entry Index가 전체 개수 이상이면 끝
            var nextIndex = _listEntryIndex[_listEntryIndex.Count - 1] + 1;
            if (_entryCount <= nextIndex)
            {
                break;
            }


            // 하나 위로 이동시키기
            _listEntryRectTM.Add(_listEntryRectTM[0]);
            _listEntryRectTM.RemoveAt(0);

            _listEntryIndex.Add(nextIndex);
            _listEntryIndex.RemoveAt(0);

            var listLastIndex = _listEntryRectTM.Count - 1;
            SetupEntry(_listEntryRectTM[listLastIndex], _listEntryIndex[listLastIndex]);

            // 해당 라인의 높이
            if (0 == i)
            {
                var height = Content.rect.height * 0.5f;
                var scrollpivotY = (_entryHeight + _spacing.y) * (_listEntryIndex[listLastIndex] / _lineCount);
                var rangeY = _entryHeight * 0.5f;

                listEntryRectY = height - (scrollpivotY + rangeY);
            }
            // Every entry in the moved line takes the Y computed for its first entry, so the whole
            // line sits on one row.
            _listEntryRectTM[listLastIndex].localPosition = new Vector3(_listEntryRectTM[listLastIndex].localPosition.x, listEntryRectY, _listEntryRectTM[listLastIndex].localPosition.z);

            isMove = true;
        }


        //--------------------------------------------------------------
        //  2nd : 갱신 지점 설정(Content Pos)
        //--------------------------------------------------------------
        if (true == isMove)
        {
            // The recycle point moves by one row pitch only if something moved. This keeps the
            // next trigger one row further on.
            _entryMovePos.Set(_entryMovePos.x, _entryMovePos.y + (_entryHeight + _spacing.y));
        }
    }

    private void MoveTailToHead()
    {
        // IDEA
        // 이동하는 코드 : 맨 뒤 떼네서 맨 앞에 붙이기
        //  - 맨 뒤 RTM의 y좌표 - (Spacing * Line개수)
        // 나머지 코드들

        //--------------------------------------------------------------
        //  1st : Entry 이동 처리 (행/열 모두 해당)
        //--------------------------------------------------------------
        float listEntryY = _listEntryRectTM[_listEntryRectTM.Count - 1].localPosition.y;
        float listEntryRectY = 0;
        bool isMove = false;
        for (int i = 0; i < _lineCount; i++)
        {
            // Entry Index가 0이면 끝
            if (0 >= _listEntryIndex[0])
            {
                // Index 0 is already at the head, so nothing above it can be recycled and the
                // recycle point stays put.
                return;
            }


            // 기준이 되는 y좌표에 도달했을 때 멈춤
            if (listEntryY != _listEntryRectTM[_listEntryRectTM.Count - 1].localPosition.y)
            {
                continue;
            }


            // 맨 밑 밑에 붙이기
            _listEntryRectTM.Insert(0, _listEntryRectTM[_listEntryRectTM.Count - 1]);
            _listEntryRectTM.RemoveAt(_listEntryRectTM.Count - 1);

            _listEntryIndex.Insert(0, _listEntryIndex[0] - 1);
            _listEntryIndex.RemoveAt(_listEntryIndex.Count - 1);

            SetupEntry(_listEntryRectTM[0], _listEntryIndex[0]);


            // 해당 라인의 높이
            if (0 == i)
            {
                var height = Content.rect.height * 0.5f;
                var scrollpivotY = (_entryHeight + _spacing.y) * (_listEntryIndex[0] / _lineCount);
                var rangeY = _entryHeight * 0.5f;

                listEntryRectY = height - (scrollpivotY + rangeY);
            }
            _listEntryRectTM[0].localPosition = new Vector3(_listEntryRectTM[0].localPosition.x, listEntryRectY, _listEntryRectTM[0].localPosition.z);

            isMove = true;
        }


        //--------------------------------------------------------------
        //  2nd : 갱신 지점 설정(Content Pos)
        //--------------------------------------------------------------
        if (true == isMove)
        {
            _entryMovePos.Set(_entryMovePos.x, _entryMovePos.y - (_entryHeight + _spacing.y));
        }
    }

    private void SetupEntry(RectTransform rtmEntry_, int entryIndex_)
    {
        // Note 상황에 따른 Active 처리 //////////////////////////////////////////////////
        //  - 팩토리 중인지
        if (null != _funcCheckEntry)
        {
            // A false result leaves the entry untouched: no rename, no active change, no finish
            // callback.
            if (false == _funcCheckEntry(rtmEntry_, entryIndex_))
            {
                return;
            }
        }

        // Note Entry 연결 ///////////////////////////////////////////////////////////////
        //  - 공급되는 Entry값 유무 설정
        rtmEntry_.name = (_entryPrefab.name + "(Reuse)_" + (entryIndex_ + 1).ToString("000"));
        // An entry is shown only for a valid index whose setup callback returns true. With no
        // setup callback, every entry is hidden.
        if (entryIndex_ < _entryCount &&
            null != _funcSetupEntry &&
            true == _funcSetupEntry(rtmEntry_, entryIndex_))
        {
            if (false == rtmEntry_.gameObject.activeSelf)
            {
                rtmEntry_.gameObject.SetActive(true);
            }
        }
        else
        {
            if (true == rtmEntry_.gameObject.activeSelf)
            {
                rtmEntry_.gameObject.SetActive(false);
            }
        }


        // Note 이벤트 처리 ///////////////////////////////////////////////////////////////
        if(null != _actFinishEntry)
        {
            _actFinishEntry(rtmEntry_, entryIndex_);
        }
    }
}
