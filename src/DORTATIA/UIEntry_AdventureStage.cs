/*
 * Shows one adventure stage entry. Awake binds the title, the number, three grade checkmarks, the
 * enter button and the lock panel by child path, and Setup fills them from stage data. Setup needs
 * Awake to have run first. It skips blank data, rewrites the texts only when a different data
 * object is passed, and then refreshes the stars and the lock. The enter button loads skill
 * storage, then item storage, and only then opens the stage start panel.
 */
namespace DORTATIA {
	using UnityEngine;
	using UnityEngine.UI;

	public class UIEntry_AdventureStage : UIControl {
		[SerializeField] Text _txtStageName = null;
		[SerializeField] Text _txtStageNum = null;
		[SerializeField] Image[] _imgGradeStar = null;
		[SerializeField] Button _btnEnter = null;
		[SerializeField] GameObject _goLock = null;

		[SerializeField] cAdventureStageData _stageData = null;


		protected override void Awake() {
			base.Awake();

			_txtStageName = this.Find<Text>( "Text_StageTitle" ); //컴포넌트 초기화
			_txtStageNum = this.Find<Text>( "Image_StageNum/Text_StageNum" ); //컴포넌트 초기화

			//컴포넌트 초기화
			_imgGradeStar = new Image[3];
			for ( int i = 0; i < _imgGradeStar.Length; i++ ) {
				// The index runs in reverse: i = 0 binds Image_Grade_03 and i = 2 binds
				// Image_Grade_01.
				_imgGradeStar[i] = this.Find<Image>( "Panel_Star/Image_Grade_" + ( _imgGradeStar.Length - i ).ToString( "00" ) + "/Checkmark" );
			}

			_btnEnter = this.Find<Button>( "Button_PopupInfo" ); //컴포넌트 초기화
			_btnEnter.AddEvent( OnClick_BtnEnterStage );
			_goLock = Find( "Panel_Lock" ).gameObject; //값 초기화
		}

		public void Setup( cAdventureStageData stageData_ ) {
			// Blank data returns before anything is stored, so the entry keeps showing its
			// previous stage.
			if ( stageData_.IsBlank ) {
				return;
			}

			if ( _stageData != stageData_ ) {
				_stageData = stageData_; //값 초기화
				_txtStageName.text = stageData_.StageTxtInfoData.Stage_Name; //stage txt 에서 가져옴
				_txtStageNum.text = stageData_.StageTxtInfoData.Info_Name; //stage txt 에서 가져옴
			}

			//lock 갱신
			UpdateClearGrade();
			UpdateLock();
		}

		private void UpdateClearGrade() {
			for ( int i = 0; i < _imgGradeStar.Length; i++ ) {
				// A checkmark is on when its index is at or above the grade value. With grade 1, i
				// = 0 is off and i = 1 and 2 are on.
				_imgGradeStar[i].enabled = i >= (int)_stageData.StageClearTimeGrade;
			}
		}

		private void UpdateLock() {
			if ( _stageData.IsOpen ) {
				_goLock.Hide();
			} else {
				_goLock.Show();
			}
		}

		/// <summary>
		/// 홈 화면에서 다른 씬의 선택
		/// </summary>
		public void OnClick_BtnEnterStage() {
			//필요한 packet 요청 후 panel 이동
			MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad( ePacketDataLoad.SkillStorage, () => {
				// The item storage load starts only in the skill storage callback, and the panel
				// opens only after both loads finish.
				MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad( ePacketDataLoad.ItemStorage, () => {
					//arrInit[0] : 스테이지 번호
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx( eUIPanelType.StageStart, _stageData.StageInfoData );
				} );
			} );
		}
	}
}
