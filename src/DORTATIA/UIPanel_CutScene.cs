/*
 * Drives the cut scene story panel, which shows chapter text next to a page-flipping book held by
 * the world manager's cut scene canvas. Awake fills the text from the current story chapter and
 * wires the exit, previous and next buttons; previous and next pass the page turn to the book's
 * page flipper. Update watches the book and swaps the text once a flip settles toward its target
 * page. Exit returns to the lobby and unloads the chapter's cut scene asset.
 */
namespace DORTATIA {
	using UnityEngine;
	using UnityEngine.UI;
	using System.Collections;

	public class UIPanel_CutScene : UIPanel
	{
		private Text _txtStoryDesc; //컴포넌트 초기화

		protected override void Awake() {
			base.Awake();

			_txtStoryDesc = this.Find<Text>( "Panel_Text/Text_Body" ); //컴포넌트 초기화
			// The text is read from the current chapter in Awake, before any page flip.
			_txtStoryDesc.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapterData.StoryTxtInfoData.Story_Description; //값 초기화

			//버튼 이벤트 설정
			Extension.SetEvent( this.Find<Button>( "Button_Exit" ), OnClick_BtnExit );
			Extension.SetEvent( this.Find<Button>( "Button_Prev" ), OnClick_BtnPrevPage );
			Extension.SetEvent( this.Find<Button>( "Button_Next" ), OnClick_BtnNextPage );
        }

        protected override void Start() {
            base.Start();

            MonoSingleton<DataManager, DontDestroyable>.inst.ClearTutorialData();
        }

        private void Update() {
			float currentPage = MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCutScene.NodeCutSceneBook.MegaBook.Flip;
			float toPage = MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCutScene.NodeCutSceneBook.MegaBook.page;

            // The text changes only while the flip value is not exactly at the target but rounds
            // to it, for example flip 2.6 with page 3. At flip 3.0 the first test fails.
            if (currentPage != toPage && Mathf.Round(currentPage) == toPage) {
                // The chapter index is 1-based, so chapter 1 reads list entry 0.
                int pageNum = MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCutScene.NodeCutSceneBook.EntryPageFlip.CurChapterIndex;

                // Enabled chapters show their story description, and other chapters show only the
                // chapter name.
                if (MonoSingleton<DataManager, DontDestroyable>.inst.CurListStoryChapterData[(int)pageNum - 1 ].IsEnabled){
                    _txtStoryDesc.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurListStoryChapterData[(int)pageNum - 1 ].StoryTxtInfoData.Story_Description;
                } else {
                    _txtStoryDesc.text = MonoSingleton<DataManager, DontDestroyable>.inst.CurListStoryChapterData[(int)pageNum - 1].StoryTxtInfoData.Chapter_Name;
                }
            }
		}

		/// <summary>
		/// Waits until the end of the frame and then unloads the path built from the cut scene root
		/// plus the current chapter's act name.
		/// </summary>
		private IEnumerator UnloadPageTexture() {
			yield return new WaitForEndOfFrame();

			string url = Const.PATH_ROOT_CUTSCENE + MonoSingleton<DataManager, DontDestroyable>.inst.CurStoryChapterData.StoryInfoData.CutScene_Act;
			MonoSingleton<AssetManager, DontDestroyable>.inst.Unload( url );
		}

		/// <summary>
		/// CutScene Panel Exit 버튼
		/// </summary>
		public void OnClick_BtnExit() {
			if ( MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialCutScene ) {
				// For a tutorial cut scene, the game manager advances to the next stage info
				// before leaving.
				MonoSingleton<GameManager, DontDestroyable>.inst.SetNextStageInfoData();
			}

			// This sets the adventure main panel as the first panel the lobby opens.
			MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel = eUIPanelType.AdventureMain;
			MonoSingleton<SceneManager, DontDestroyable>.inst.LoadScene( eSceneType.Lobby, null );

			StartCoroutine( UnloadPageTexture() );
		}

		/// <summary>
		/// CutScene Panel Prev 버튼
		/// </summary>
		public void OnClick_BtnPrevPage() {
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCutScene.NodeCutSceneBook.EntryPageFlip.ProcessPrevPage( true );
		}

		/// <summary>
		/// CutScene Panel Next 버튼
		/// </summary>
		public void OnClick_BtnNextPage() {
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasCutScene.NodeCutSceneBook.EntryPageFlip.ProcessNextPage( true );
		}
	}
}
