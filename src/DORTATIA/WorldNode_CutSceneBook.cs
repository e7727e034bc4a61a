/*
 * Builds the cutscene book. Awake finds the book and its page-flip entry and disables the entry's
 * collider. The Start coroutine then loads every chapter's page textures, puts them on the book's
 * page materials and plays an ink fade-in before input is allowed. Setup fills two lists that the
 * entry receives by reference: one slot per chapter holding its number, or -1 when locked, and one
 * slot per content page holding its book page number, or -1 when locked, each after a leading
 * placeholder 0. The book is opened at the current chapter's first page before the entry reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DORTATIA
{
	public class WorldNode_CutSceneBook : WorldNode
	{
		#region Variables
		[SerializeField] private MegaBookBuilder _megaBook = null;
		[SerializeField] private WorldEntry_CutScenePageFlip _entryPageFlip = null;

		/// <summary>
		/// Filled by Load with one row per chapter and one texture per page; Awake clears it, so
		/// inspector values are not used.
		/// </summary>
		[SerializeField] private Texture2D[][] _arrChapterPageTex = null;
		/// <summary>
		/// The page the book opens at. It stays 0 when no chapter matches the current story chapter
		/// or that chapter has no pages.
		/// </summary>
		[SerializeField] private int _curPageIdx = 0;
		[SerializeField] private List<int> _listChapterNum = new List<int>();
		[SerializeField] private List<int> _listBookPageNum = new List<int>();

		/// <summary>
		/// Tiling and offset applied with the lock texture to locked pages. Unlocked pages only get
		/// their offset zeroed on odd page indexes, and their scale is not touched.
		/// </summary>
		private Vector2 vLockedTexTiling	= new Vector2( 4.0f, 2.3f );
		private Vector2 vLockedTexOffset	= new Vector2( -1.5f, -0.8f );
		#endregion
		#region Property
		public MegaBookBuilder MegaBook
		{
			get { return _megaBook; }
			set { _megaBook = value; }
		}

		public WorldEntry_CutScenePageFlip EntryPageFlip
		{
			get { return _entryPageFlip; }
			set { _entryPageFlip = value; }
		}

		public Texture2D[][] ArrChapterPageTex
		{ 
			get { return _arrChapterPageTex; }
		}

		public List<int> ListChapterNum
		{
			get { return _listChapterNum; }
			set { _listChapterNum = value; }
		}
		
		public List<int> ListBookPageNum
		{
			get { return _listBookPageNum; }
			set { _listBookPageNum = value; }
		}
		#endregion
		
		#region MonoBehaviour functions
		protected override void Awake()
		{
			base.Awake();

			_megaBook = this.Find<MegaBookBuilder>( "CutSceneBook" );
			_entryPageFlip = this.Find<WorldEntry_CutScenePageFlip>( "World_Entry_CutScenePageFlip" );			
			// Kept off until Play finishes, so clicks during loading and the fade-in never reach
			// the flip handler.
			_entryPageFlip.collider.enabled = false;

			// Setup only appends, and positions in these lists are read as chapter and page
			// numbers, so the lists must start empty.
			_arrChapterPageTex = null;
			_listChapterNum = new List<int>();
			_listBookPageNum = new List<int>();
		}
		
		//-----------------------------------------------------------------------------------
		protected IEnumerator Start()
		{			
			base.Start();

			// Load는 딜레이 발생 때문에 코루틴으로 작동 되도록 따로 추가해준다.
			yield return StartCoroutine( Load() );
			
			yield return null;

			// Runs only after the textures are loaded, since it reads _arrChapterPageTex.
			Setup();

			yield return StartCoroutine( Play() );
		}

		#endregion
		#region Public functions
		public void UnloadPageTexture()
		{
			// Needs Load to have run first; each slot is set to null after unloading.
			for( int i = 0; i < _arrChapterPageTex.Length; ++i )
			{
				for( int j = 0; j < _arrChapterPageTex[i].Length; ++j )
				{
					Resources.UnloadAsset( _arrChapterPageTex[i][j] );
					_arrChapterPageTex[i][j] = null;
				}
			}
		}
		#endregion

		#region Private functions		
		//-----------------------------------------------------------------------------------
		private IEnumerator Load()
		{
			// The callback copies each chapter's textures into its own row. For example, chapters
			// of 4, 6 and 2 pages give rows of those lengths.
			yield return StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadCutScene(data_ =>
				{
					_arrChapterPageTex = new Texture2D[data_.Length][];
					for( int i = 0; i < data_.Length; ++i )
					{
						_arrChapterPageTex[i] = new Texture2D[ data_[i].PageCount ];
						for( int j = 0; j < data_[i].PageCount; ++j )
						{
							_arrChapterPageTex[i][j] = data_[i].GetPageTexture( j );
						}
					}
				})
			);

			// 로드된 LockedTexture는 UnloadAsset을 따로 해주어야 하므로 _arrChapterPageTex에 추가해주지 않는다.
			MonoSingleton<AssetManager, DontDestroyable>.inst.Load<Texture2D>( "CutScene/Textures/CutScene_Locked" );			
		}

		//-----------------------------------------------------------------------------------
		private void Setup()
		{
			// 프롤로그
			// index는 책에 넣는 페이지 화수 value는 리스트에 넣는 페이지 화수, -1은 비어있는페이지 날라가면서 챕터 넘버 증가작업을 해줘서 +1또함			
			// 표지 - 빈페이지 - 목차 - 빈페이지 - 프롤로그 - 빈페이지
			// 1	2		3	4		5			6

			// 빈페이지
			_listChapterNum.Add( 0 );
			// Placeholder at index 0 in both lists, so chapter n sits at index n and book page p's
			// entry at index p.
			_listBookPageNum.Add( 0 );

			// 이미지 리소스 설정
			Texture2D lockedTex	= MonoSingleton<AssetManager, DontDestroyable>.inst.Load<Texture2D>( "CutScene/Textures/CutScene_Locked" );
			// Incremented before use, so the first content page is book page 1. For chapters of 4
			// and 6 pages, chapter 1 takes pages 1 to 4 and chapter 2 takes pages 5 to 10.
			int totalPageCount	= 0;
			Material tmpMat		= null;
			
			for( int i = 0; i < _arrChapterPageTex.Length; ++i )
			{				
				bool isLocked = true;
				// A chapter is unlocked when it is the current story chapter or its data is
				// enabled. The data list needs an entry for every other chapter index checked.
				if( i + 1 == MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter ||
					MonoSingleton<DataManager, DontDestroyable>.inst.CurListStoryChapterData[i].IsEnabled )
				{
					// 해금
					isLocked = false;
					
					// 화수별 페이지 시작지점
					_listChapterNum.Add( i + 1 );
				}
				else
				{
					// 잠김
					isLocked = true;

					// 잠긴 에피소드 시작지점은 -1로 설정
					_listChapterNum.Add( -1 );
				}
				
				for( int j = 0; j < _arrChapterPageTex[i].Length; ++j )
				{
					totalPageCount += 1;

					// Book page numbers index _megaBook.pages directly, so the book needs more
					// pages than all chapters hold together. Renderer.materials returns
					// per-renderer instances, so each page is textured on its own.
					tmpMat = _megaBook.pages[totalPageCount].obj.renderer.materials[0];
					if( isLocked )
					{
						tmpMat.SetTexture( "_MainTex", lockedTex );
						tmpMat.SetTextureOffset( "_MainTex", vLockedTexOffset );
						tmpMat.SetTextureScale( "_MainTex", vLockedTexTiling );

						// Locked pages are recorded as -1, which ShowPageInkEffect skips.
						_listBookPageNum.Add( -1 );
					}
					else
					{
						tmpMat.SetTexture( "_MainTex", _arrChapterPageTex[i][j] );
						if( 1 == j % 2 )
						{
							tmpMat.SetTextureOffset( "_MainTex", Vector2.zero );
						}

						// 화수 페이지 넘버 저장
						_listBookPageNum.Add( totalPageCount );

						if( i + 1 == MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter )
						{
							if( j == 0 )
							{
								// With chapter 2 current in the example above, this becomes 5.
								_curPageIdx = totalPageCount;
							}
						}
					}
				}
			}
			
			// Opening the page must come before the entry's Setup, which reads the book's current
			// page.
			_megaBook.SetPage( _curPageIdx, true );
			_entryPageFlip.Setup( this );
		}
		
		//-----------------------------------------------------------------------------------
		private IEnumerator Play()
		{
			// Calls ShowPageInkEffect by name on each update, with a value rising linearly from 0
			// to 1 over 1.5 seconds, so renaming that method stops the effect.
			iTween.ValueTo( this.gameObject, 
				iTween.Hash( 
				"from", 0.0f,
				"to", 1.0f,
				"onupdatetarget", this.gameObject,
				"onupdate", "ShowPageInkEffect",
				"easetype", iTween.EaseType.linear,
				"time", 1.5f,
				"oncompletetarget", this.gameObject ) );
			
			// 프레임 드랍 방지 처리
			yield return null;

			yield return StartCoroutine( MonoSingleton<SceneManager, DontDestroyable>.inst.DestroyLoadingScreen() );
			// The same 1.5 seconds as the tween, so input is enabled only once the fade has run.
			yield return new WaitForSeconds( 1.5f );

			this._entryPageFlip.collider.enabled = true;
 		}

		//-----------------------------------------------------------------------------------		
		private void ShowPageInkEffect( float transition_ )
		{
			for( int i = 0; i < _listBookPageNum.Count; i++ )
			{
				// Entry 0 holds 0, so book page 0 also receives the transition; locked pages do
				// not.
				if( -1 == _listBookPageNum[i] ) continue;

				_megaBook.pages[ _listBookPageNum[i] ].obj.renderer.materials[0].SetFloat("_Transition", transition_ );
			}
        }
		#endregion
	}
}
