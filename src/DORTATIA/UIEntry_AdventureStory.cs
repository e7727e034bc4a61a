/*
 * Shows one story chapter entry in the adventure lobby. Awake binds the icon button, the number
 * text and the new badge under Group_Story. Setup stores the chapter data, writes its chapter
 * number and applies the state. A click asks the adventure main panel to deselect the current
 * chapter, makes this chapter the current one in DataManager, refreshes the chapter info and
 * switches this icon to the open book sprite.
 */
namespace DORTATIA {
	using UnityEngine;
	using UnityEngine.UI;

	public class UIEntry_AdventureStory : UIControl
	{
		[SerializeField] private Transform _tmRoot;
		[SerializeField] private Image _imgIcon;
		[SerializeField] private Text _txtNum;
		[SerializeField] private Button _btnEnter;

		[SerializeField] private Transform _tmBadge;

		//스테이지 정보
		[SerializeField] private cStoryChapterData _chapterData; //엔트리의 챕터 정보

		public cStoryChapterData ChapterData {
			get {
				return _chapterData;
			}
		}

		protected override void Awake() {
			base.Awake();

			_tmRoot = Find( "Group_Story" ); //컴포넌트 초기화
			// The icon image and the enter button both come from the same Button child, so sprite
			// swaps change the clickable graphic.
			_imgIcon = _tmRoot.Find<Image>( "Button" ); //컴포넌트 초기화
			_txtNum = _tmRoot.Find<Text>( "Image_Number/Text_Number" ); //컴포넌트 초기화
			_btnEnter = _tmRoot.Find<Button>( "Button" ); //컴포넌트 초기화
			_btnEnter.AddEvent( OnClick_BtnSelectChapter ); //이벤트 초기화
			_tmBadge = _tmRoot.Find( "Image_New" ); //컴포넌트 초기화
		}

		/// <summary>
		/// UI 초기 셋팅
		/// </summary>
		/// <param name="chapterData_"></param>
		public void Setup( cStoryChapterData chapterData_ ) {
			//초기 데이터 셋
			if ( _chapterData != chapterData_ ) {
				_chapterData = chapterData_;
			}

			// This line reads through the stored data, so a null argument is stored as it is and
			// then dereferenced here.
			_txtNum.text = _chapterData.StoryInfoData.Chapter.ToString();

			//값 적용
			UpdateState();
		}

		/// <summary>
		/// Puts back the closed book sprite, using the material of the same lobby frame atlas that
		/// SelectChpter uses.
		/// </summary>
		public void DeselectChpter() {
			//이미지 그대로 사용
			Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>( Const.PATH_IMG_STORY_BOOK_OFF, eUIAtlasType.Frame_Lobby );
			Material material = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAtlasMaterial( eUIAtlasType.Frame_Lobby );
			_imgIcon.SetSource( new sImageData( sprite, material ) );
		}

		public void SelectChpter() {
			Sprite sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>( Const.PATH_IMG_STORY_BOOK_OPEN, eUIAtlasType.Frame_Lobby );
			Material material = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAtlasMaterial( eUIAtlasType.Frame_Lobby );
			_imgIcon.SetSource( new sImageData( sprite, material ) );
		}

		/// <summary>
		/// 현재 상태에 따른 갱신
		/// </summary>
		public void UpdateState() {
			//상태에 따른 갱신
			switch ( _chapterData.ChapterState ) {
				case eStoryChapterState.Disable:
					_tmRoot.Hide();
					break;
				case eStoryChapterState.Reward:
					_tmRoot.Show();

					break;
				case eStoryChapterState.Story:
					_tmRoot.Show();
					break;
				case eStoryChapterState.Replay:
					_tmRoot.Show();

					break;
			}

			//배지 비활성화
			_tmBadge.Hide();
		}

		public void OnClick_BtnSelectChapter() {
			// Deselection runs before the current chapter changes, so it gets the data of the
			// previously selected chapter.
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelAdventureMain.DeselectStoryChapter( MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapterData );
			MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapter = _chapterData.StoryInfoData.Chapter;
			MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelAdventureMain.UpdateChapterInfo();
			// The open sprite is applied last, after the panel has refreshed for the new current
			// chapter.
			SelectChpter();
		}
	}
}
