using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class WorldEntry_CutScenePageFlip : MonoBehaviour
	{
		#region Variables		
		[SerializeField] private float xPos;
		[SerializeField] private float xOffset;
		[SerializeField] private bool bDrag;

		// Drag 이벤트 처리시 실제로 드래그 한것인지 체크 하기 위해서 클릭 했을 때의 위치를 체크
		// 슬라이드 조작의 경우 Click이 발생하지 않으면 책효과가 뒤죽박죽으로 출력 되므로 처리해줌
		[SerializeField] private Vector2 clickPos;
		[SerializeField] private Vector2 dragDistance;

		[SerializeField] private MegaBookBuilder _megaBook = null;
		/// <summary>
		/// Number of pages in each chapter, indexed by chapter minus one.
		/// </summary>
		[SerializeField] private int[] _arrChapterPageCount = null;

		// 현재 챕터
		[SerializeField] private int _curChapterIndex;
		// 현재 해당 챕터에서 페이지
		[SerializeField] private int _curChapterPageIndex;
		// 현재 책에서 페이지
		[SerializeField] private float _curBookPageIndex;

		// 스크립트나 책에 전체 페이지 수
		[SerializeField] private int _totalPages;

		/// <summary>
		/// Bounds of the page range from the last flip; ActivePages keeps pages within 2 of this
		/// range active.
		/// </summary>
		[SerializeField] private int _minActivePage;
		[SerializeField] private int _maxActivePage;

		// 각 리스트에서 index는 책에 페이지 num이고 value는 챕터 num
		[SerializeField] private List<int> _listChapterNum = new List<int>();
		/// <summary>
		/// For each book slot, the book page number when the chapter is unlocked, or -1 when it is
		/// locked. Slot 0 holds 0.
		/// </summary>
		[SerializeField] private List<int> _listBookPageNum = new List<int>();
		#endregion

		#region Property
		public int CurChapterIndex
		{
			get { return _curChapterIndex; }
			set { _curChapterIndex = value; }
		}

		// 현재 페이지에 해당되는 본문 페이지 num
		public int CurBookPageNum
		{
			// Truncates the float page index; if it is out of range the list throws.
			get { return _listBookPageNum[(int)_curBookPageIndex]; }
			set { _listBookPageNum[(int)_curBookPageIndex] = value; }
		}
		#endregion
		#region MonoBehaviour functions
		private void OnMouseDown()
		{
			clickPos.x = Input.mousePosition.x;
			clickPos.y = Input.mousePosition.y;

			// Rounded so drag and release are compared against a whole page, never against a
			// half-turned one.
			_curBookPageIndex = Mathf.Round( _megaBook.page );
		}

		//-----------------------------------------------------------------------------------
		private void OnMouseDrag()
		{	
			// Only true on the frame the button goes down, so xPos is reset at the start of each
			// drag.
			if( Input.GetMouseButtonDown(0) )
			{
				xPos = Input.mousePosition.x;
			}
			
			if( bDrag )
			{
				xOffset = -(xPos - Input.mousePosition.x);
			}
			else
			{
				xOffset = 0f;
			}
			
			// The drag is limited to ±100 px and scaled by 0.002. Example: a 250 px move becomes
			// 100*0.002 = 0.2 page in one frame.
			xOffset = Mathf.Clamp( xOffset, -100f, 100f ) * 0.002f;

			// xMouse가 도중에 끊길 경우에 대비하여 차이가 크면 0으로 만든다.
			if( _megaBook.page > _curBookPageIndex + 1 || _megaBook.page < _curBookPageIndex - 1 )
			{
				xOffset = 0f;
			}

			// 위 아래로 0.2씩 여유를 주는 것은 책 양 사이로 책갈피가 보이는 이슈 때문
			float page = Mathf.Clamp( _megaBook.page - xOffset, 0.8f, _totalPages + 0.2f );

			if( xOffset < 0 )
			{
				// Dragging toward later pages past the last page or locked final chapter shows the
				// message and does not move the book.
				if( IsLastChapter() || page >= _totalPages - 1 )
				{
					ShowPopup( 20780 );
					return;
				}
				
				// 드래그 시 팝업이 중복으로 출력되지 않기 위해 아래와 같이 처리
				int pageFindIndex = _listBookPageNum.FindIndex( data => data > 0 && data > (int)_curBookPageIndex );
				int chapterFindIndex = _listChapterNum.FindIndex( data => data > 0 && data > _curChapterIndex );
				if( -1 == pageFindIndex && -1 == chapterFindIndex )
				{
					ShowPopup( 20782 );
					return;
				}
			}
			else if( xOffset > 0 )
			{
				// Dragging toward earlier pages from chapter 1, page 1 is refused once the book
				// goes below page 1.
				if( page < 1f && (1 == _curChapterIndex && 1 == _curChapterPageIndex) )
				{
					ShowPopup( 20779 );
					return;
				}

				// 드래그 시 팝업이 중복으로 출력되지 않기 위해 아래와 같이 처리
				int pageFindIndex = _listBookPageNum.FindLastIndex( data => data > 0 && data < (int)_curBookPageIndex );
				int chapterFindIndex = _listChapterNum.FindLastIndex( data => data > 0 && data < _curChapterIndex );
				if( -1 == pageFindIndex && -1 == chapterFindIndex )
				{
					ShowPopup( 20781 );
					return;
				}
			}

			_megaBook.page = page;
			// xPos is updated only after a drag that was accepted, so a refused frame does not add
			// to the offset.
			xPos = Input.mousePosition.x;
			
			bDrag = true;
		}

		//-----------------------------------------------------------------------------------
		private void OnMouseUp()
		{
			dragDistance.x = clickPos.x - Input.mousePosition.x;
			dragDistance.y = clickPos.y - Input.mousePosition.y;

			// 드래그를 안했다면 OnMouseDown, Up만 각각 한번씩 발생하므로 아래 조건대로 처리
			// 5 정도의 여유를 준 것은 실제 드래그와 클릭의 동시 처리를 막기 위함
			// 특히 Up이벤트 시 반올림이 계속 일어나서 1페이지 왔다갔다 하던 이슈 때문

			if( Mathf.Abs(dragDistance.x) < 5 && Mathf.Abs(dragDistance.y) < 5 )
			{
				ProcessNextPage( false );				
			}
			// 다음 페이지에 놓으면 다음 페이지로
			else if( Mathf.Round( _megaBook.page ) > _curBookPageIndex )
			{
				ProcessNextPage( false );
			}
			// 이전 페이지에 놓으면 이전 페이지로
			else if( Mathf.Round( _megaBook.page ) < _curBookPageIndex )
			{
				ProcessPrevPage( false );
			}
			// 현재 페이지에 놓으면 다시 현페이지로
			else
			{
				// Released near the start page, so the book snaps back to it.
				_megaBook.page = _curBookPageIndex;
			}
			
			bDrag = false;			
		}		
		#endregion

		#region Public functions		
		public void Setup( WorldNode_CutSceneBook nodeCutSceneBook_ )
		{
			_megaBook = nodeCutSceneBook_.MegaBook;
			
			// Holds one page count for each loaded chapter.
			_arrChapterPageCount = new int[nodeCutSceneBook_.ArrChapterPageTex.Length];			
			for( int i = 0; i < _arrChapterPageCount.Length; ++i )
			{
				_arrChapterPageCount[i] = nodeCutSceneBook_.ArrChapterPageTex[i].Length;
			}

			// These are the book node's own list instances, shared by reference, not copies.
			_listChapterNum		= nodeCutSceneBook_.ListChapterNum;
			_listBookPageNum	= nodeCutSceneBook_.ListBookPageNum;		

			_totalPages = _listBookPageNum.Count;
			_curChapterIndex = MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter;
			_curChapterPageIndex = 1;
			// Read after the book node's SetPage, so it starts on the current chapter's first
			// page.
			_curBookPageIndex = _megaBook.GetCurrentPage();

			// 기본 페이지 활성화
			ActivePages( (int)_curBookPageIndex, (int)_curBookPageIndex );
		}

		public void ProcessPrevPage( bool isCheckFlipping_ )
		{
			// The busy check is skipped when isCheckFlipping_ is false, which is how the mouse
			// handlers call this.
			if( IsFlipping() && isCheckFlipping_ )
				return;

			// 1페이지에서 이전 페이지로 이동시 예외처리
			if( _megaBook.page <= 1 && (1 == _curChapterIndex && 1 == _curChapterPageIndex) )
			{
				ShowPopup( 20779 );
				return;
			}
			
			// Looks for the nearest unlocked page before the current one, or an earlier unlocked
			// chapter; if neither exists the turn is refused.
			int pageFindIndex = _listBookPageNum.FindLastIndex( data => data > 0 && data < (int)_curBookPageIndex );
			int chapterFindIndex = _listChapterNum.FindLastIndex( data => data > 0 && data < _curChapterIndex );

			if( -1 == pageFindIndex && -1 == chapterFindIndex )
			{
				ShowPopup( 20781 );
				return;
			}

			FlipPrevPage( pageFindIndex, chapterFindIndex );
		}

		public void ProcessNextPage( bool isCheckFlipping_ )
		{
			if( IsFlipping() && isCheckFlipping_ )
				return;

			// The final slot is not a page that can be turned to, so the limit is _totalPages - 1.
			if( _megaBook.page >= _totalPages - 1 )
			{
				ShowPopup( 20780 );
				return;
			}

			int pageFindIndex = _listBookPageNum.FindIndex( data => data > 0 && data > (int)_curBookPageIndex );
			int chapterFindIndex = _listChapterNum.FindIndex( data => data > 0 && data > _curChapterIndex );

			if( -1 == pageFindIndex && -1 == chapterFindIndex )
			{
				ShowPopup( 20782 );
				return;
			}

			FlipNextPage( pageFindIndex, chapterFindIndex );
		}
		#endregion
		
		#region Private functions
		//-----------------------------------------------------------------------------------
		private void ShowPopup( int msgIndex )
		{
			// Turns off page input while the popup is open; the popup's button callback turns it
			// back on.
			this.collider.enabled = false;
			MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup( 
				MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( msgIndex ),
				null,
				MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12069 ),
				()=>
				{
					this.collider.enabled = true;
				});
		}
		
		//-----------------------------------------------------------------------------------
		private void ActivePages( int fromPage_, int toPage_ )
		{
			if( fromPage_ > toPage_ )
			{
				_minActivePage = toPage_;
				_maxActivePage = fromPage_;
			}
			else
			{
				_minActivePage = fromPage_;
				_maxActivePage = toPage_;
			}

			for( int i = 0; i < _megaBook.pages.Count; i++ )
			{
				// 3의 여유는 넘기고 난 이후에 사라지면서 보여지는 페이지가 있기 때문에 여유를 준다.
				if( i < _maxActivePage + 3 && i > _minActivePage - 3 )
				{
					_megaBook.pages[i].obj.SetActive(true);
				}
				else
				{
					_megaBook.pages[i].obj.SetActive(false);
				}
			}
		}
		
		//-----------------------------------------------------------------------------------
		private void FlipNextPage( int nextOpenPageNum_ = -1, int nextOpenChapterNum_ = -1 )
		{
			StartCoroutine( MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX( 1008, 0f ) );
			// No turn happens when the current chapter's entry is -1.
			if( _listChapterNum[_curChapterIndex] != -1 )
			{
				// 다음 페이지가 들어 있지 않다면 다음으로 넘어간다.
				int nextOpenIndex = _curChapterPageIndex + 1;
				// Turns within the chapter while pages remain; otherwise it jumps to the page and
				// chapter the caller found.
				if( nextOpenIndex <= _arrChapterPageCount[_curChapterIndex - 1] )
				{
					ActivePages( (int)_megaBook.page, (int)_curBookPageIndex+1 );

					_megaBook.page = _curBookPageIndex+1;
					_curBookPageIndex = _megaBook.page;
					_curChapterPageIndex = nextOpenIndex;
				}
				else
				{
					ActivePages( (int)_megaBook.page, nextOpenPageNum_ );

					_megaBook.page = nextOpenPageNum_;
					_curBookPageIndex = _megaBook.page;
					_curChapterIndex = nextOpenChapterNum_;
					_curChapterPageIndex = 1;
				}
			}
		}
		
		//-----------------------------------------------------------------------------------
		private void FlipPrevPage( int prevOpenPageNum_ = -1, int prevOpenChapterNum_ = -1 )
		{
			StartCoroutine( MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX( 1008, 0f ) );
			int prevChapter = _curChapterIndex - 1;

			// 1페이지에서 이전 페이지로 넘어가려 할때는 예외 처리
			if( 1 == _curChapterPageIndex && prevChapter <= 0 )
				return;

			if( _listChapterNum[_curChapterIndex] != -1 )
			{
				// 이전 페이지가 들어 있지 않다면 이전 챕터로 넘어간다.				
				int prevOpenIndex = _curChapterPageIndex - 1;
				if( prevOpenIndex > 0 )
				{
					ActivePages( (int)_megaBook.page, (int)_curBookPageIndex - 1 );

					_megaBook.page = _curBookPageIndex-1;
					_curBookPageIndex = _megaBook.page;
					_curChapterPageIndex = prevOpenIndex;
				}
				else if( _listChapterNum[prevChapter] != -1 )
				{
					ActivePages( (int)_megaBook.page, (int)_curBookPageIndex - 1 );

					_megaBook.page = _curBookPageIndex-1;
					_curBookPageIndex = _megaBook.page;
					_curChapterIndex = prevChapter;
					// Goes to the last page of the previous chapter; _arrChapterPageCount is
					// zero-based by chapter, hence the minus one.
					_curChapterPageIndex = _arrChapterPageCount[prevChapter - 1];
				}
				else
				{
					ActivePages( (int)_megaBook.page, prevOpenPageNum_ );

					_megaBook.page = prevOpenPageNum_;
					_curBookPageIndex = _megaBook.page;
					_curChapterIndex = prevOpenChapterNum_;
					_curChapterPageIndex = _arrChapterPageCount[prevOpenChapterNum_ - 1];
				}
			}
		}
		
		private bool IsLastChapter()
		{
			// True only when the current chapter is locked and is the last entry in the list.
			if( _listChapterNum[_curChapterIndex] == -1 )
			{
				if( _curChapterIndex >= _listChapterNum.Count - 1 )
				{
					return true;
				}

				return false;
			}

			return false;
		}

		private bool IsFlipping()
		{
			// Busy while the rounded flip value differs from the target page.
			return (Mathf.Round( _megaBook.Flip ) != _megaBook.page);
		}
		#endregion		
	}
}
