/*
 * Shows one tutorial step as a popup with an NPC portrait, a name, a line of text, an optional
 * guide icon, a way-point button and a skip button, and reports the player's reaction to the
 * server. Init or SetUp check a cTutorialData and fill every widget from its TutorialInfoData and
 * Txt_TutorialInfoData. Pressing way-point, or leaving by skip, back or hide, marks the data as
 * FuncReaction or CloseReaction. Steps below Const.TUTORIAL_STEP_CHECK_COUNT go to the server
 * first and continue in RecvPkt_TutorialDataUpdate, while later steps are handled at once. The
 * way-point action then closes the popup and moves to a web link, a cut scene, a lobby panel, the
 * next tutorial step or the lobby, depending on the scene and the data's move and button types.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Define = Packet.Define;
using Packet.Base;
using Packet.Data;
using Packet.DataType;

namespace DORTATIA
{
	public class UIPopup_TutorialMain : UIPopup
	{
		//------------------------------------------------------------------------
		// <Define>
		//------------------------------------------------------------------------
		private enum eTutorial_NPC
		{
			/// <summary>
			/// Values double as indexes into _tutorialUI._arrImgPicture, and Max sizes that array
			/// and bounds the loop in SetTutorialShow.
			/// </summary>
			Left	= 0,
			Right	= 1,

			Max,
		}

		private enum eTutorial_NPCAni
		{
			/// <summary>
			/// Each value indexes NPC_ANIMATION_NAME, so the order here must match the order of the
			/// names in that array.
			/// </summary>
			Open			= 0,
			Right_To_Left	= 1,
			Left_To_Right	= 2,

			Max,
		}

		/// <summary>
		/// The array size is the constant eTutorial_NPCAni.Max, so C# requires exactly that many
		/// names in the initializer; adding an enum value without adding a name here does not
		/// compile.
		/// </summary>
		private static readonly string[] NPC_ANIMATION_NAME = new string[((int)eTutorial_NPCAni.Max)]
		{
			"Anim_Popup_Tutorial_Open",
			"Anim_Popup_Tutorial_RtoL",
			"Anim_Popup_Tutorial_LtoR",
		};
		
		//------------------------------------------------------------------------
		// <Struct>
		//------------------------------------------------------------------------
		private struct sTutorialUI
		{
			/// <summary>
			/// _tmGuide is the group that SetFXResource shows or hides, and _imgGuidePicture inside
			/// it receives the guide icon.
			/// </summary>
			public Transform								_tmGuide;
			public Image									_imgGuidePicture;
			/// <summary>
			/// Holds one portrait per eTutorial_NPC side; only the side in _curTutorialType is
			/// active and receives a sprite.
			/// </summary>
			public Image[]									_arrImgPicture;
			public Text										_txtName;
			public Text										_txtContent;
			public Text										_txtWayPoint;
			public Button									_btnWayPoint;

			public Button									_btnSkip;
		}

		//------------------------------------------------------------------------
		// <Variable>
		//------------------------------------------------------------------------
		private bool									_isCurBattleScene;
		/// <summary>
		/// Set by SetNPCType; any resource type other than UI_Popup_Tutorial_Right falls back to
		/// Left.
		/// </summary>
		private eTutorial_NPC							_curTutorialType;
		/// <summary>
		/// Assigned only after SetData accepts the data; the click handlers and packet callbacks
		/// read it without a null check, so they depend on SetUp having succeeded.
		/// </summary>
		private cTutorialData 							_tutorialData;
		
		private sTutorialUI								_tutorialUI;

		/// <summary>
		/// True once a way-point or exit reaction has been handled; Show resets it, and Hide treats
		/// false as an implicit exit, so every shown popup reports a reaction.
		/// </summary>
		private bool									_isClosePopup;
		/// <summary>
		/// Set by Back before the base back handling runs; while it is true, Quit returns without
		/// asking the UIManager to close a popup.
		/// </summary>
		private bool									_isBackBtn;

		//------------------------------------------------------------------------
		// <UnityBase>
		//------------------------------------------------------------------------
		protected override void Awake()
		{
			base.Awake();

			// UI
			_tutorialUI._tmGuide					= Find("Group_Popup");
			_tutorialUI._imgGuidePicture			= Find<Image>("Group_Popup/Group_Icon/Image_Icon");
			// Sized by eTutorial_NPC.Max, so indexes Left (0) and Right (1) fill it exactly.
			_tutorialUI._arrImgPicture				= new Image[(int)eTutorial_NPC.Max];
			_tutorialUI._arrImgPicture[(int)eTutorial_NPC.Left]		= Find<Image>("Group_Message/Image_Character_Left");
			_tutorialUI._arrImgPicture[(int)eTutorial_NPC.Right]	= Find<Image>("Group_Message/Image_Character_Right");
			_tutorialUI._txtName					= Find<Text>("Group_Message/Group_Messege/Text_CharacterName");
			_tutorialUI._txtContent					= Find<Text>("Group_Message/Group_Messege/Text_Tutorial");
			_tutorialUI._txtWayPoint				= Find<Text>("Group_Message/Button_WayPoint/Text_WayPoint");

			_tutorialUI._btnSkip					= Find<Button>("Group_Message/Button_Skip");
			// Skip shares its handler with the implicit close in Hide, so skipping is reported as
			// a CloseReaction.
			_tutorialUI._btnSkip.AddEvent(OnClick_BtnExit);

			_tutorialUI._btnWayPoint				= Find<Button>("Group_Message/Button_WayPoint");
			_tutorialUI._btnWayPoint.AddEvent(OnClick_BtnWayPoint);
		}

		//------------------------------------------------------------------------
		// <Public>
		//------------------------------------------------------------------------
		public override void Init(params object[] args_)
		{
			// Only the first argument is read; a null or empty array, or a first item that is not
			// a cTutorialData, leaves the popup unfilled.
			base.Init(args_);

			if( args_.IsNullOrEmpty() == false )
			{
				cTutorialData p_tutorialData = args_[0] as cTutorialData;
				if( p_tutorialData != null )
				{
					// Init always starts in non-battle mode; ProcessWayPointBtn_Battle is the only
					// place that sets this flag to true, and the flag later decides how
					// RecvPkt_TutorialDataUpdate finishes.
					_isCurBattleScene = false;
					SetUp(p_tutorialData);
				}
			}
		}

		public override void Show()
		{
			base.Show();

			SetSizeDeltaToOne();

			// Resetting both flags lets a reused popup instance report a fresh reaction each time
			// it is shown.
			_isClosePopup = false;
			_isBackBtn = false;

			// BackButton 활성화
			if( null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle )
			{
				// Enabled while the popup is up and cleared again in Hide; the CanvasBattle check
				// skips both steps when no battle canvas exists.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEnableBackButton_WhenEndBattle = true;
			}
		}

		public override void Hide()
		{
			// BackButton 비활성화
			if( null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsEnableBackButton_WhenEndBattle = false;
			}

			// A popup hidden without either button being pressed reports the close as if Skip had
			// been pressed. OnClick_BtnExit sets _isClosePopup first, so a Hide reached again from
			// inside it will not repeat the report.
			if( _isClosePopup == false )
			{
				OnClick_BtnExit();
			}

			base.Hide();
		}
		
		public override void Back()
		{
			// The flag is set before base.Back, so a Quit reached during the back handling skips
			// its own ClosePopup call.
			_isBackBtn = true;
			base.Back();
		}

		public void SetUp( cTutorialData tutorialData_ )
		{
			// When SetData rejects the data nothing is updated, so the widgets keep whatever the
			// previous step showed.
			if( SetData(tutorialData_) == true )
			{
				// Must run first, because the show, animation and picture steps all read
				// _curTutorialType.
				SetNPCType();

				SetTutorialShow();
				SetAnimation();
				SetNPCPicture();
				SetNPCName();
				SetNPCContent();

				SetFXResource();
				SetWayPointBtn();
				SetWayPointTxt();
				SetSkipBtn();

				// In a battle scene, chat popups are hidden and the condition popup is requested
				// with the id stored in DataManager.
				if( MonoSingleton<UIManager, DontDestroyable>.inst.IsInstantScene(eSceneType.Battle) == true )
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.HidePopupChatAll();
					MonoSingleton<GameManager, DontDestroyable>.inst.ShowConditionPopup(MonoSingleton<DataManager, DontDestroyable>.inst.ConditionPopupUniqueId);
				}
			}
		}
		
		//------------------------------------------------------------------------
		// <Private>
		//------------------------------------------------------------------------
		private bool SetData( cTutorialData tutorialData_ )
		{
			// Check Null
			if( tutorialData_ == null )
				return false;

			// Both parts are required, because later steps read TutorialInfoData (types, flags)
			// and Txt_TutorialInfoData (step, name, talk) without further checks.
			if( tutorialData_.TutorialInfoData == null )
				return false;
			
			if( tutorialData_.Txt_TutorialInfoData == null )
				return false;

			// Init Variable
			_tutorialData				= tutorialData_;
			
			return true;
		}

		private void SetNPCType()
		{
			if( _tutorialData.TutorialInfoData.eResourceType == eTutorial_Resource.UI_Popup_Tutorial_Right )
			{
				_curTutorialType = eTutorial_NPC.Right;
			}
			else
			{
				_curTutorialType = eTutorial_NPC.Left;
			}
		}

		private void SetTutorialShow()
		{
			// Exactly one portrait stays active: with _curTutorialType Right (1), index 0 is
			// hidden and index 1 shown.
			for( int i=0; i<(int)eTutorial_NPC.Max; ++i )
			{
				if( i == (int)_curTutorialType )
					_tutorialUI._arrImgPicture[i].gameObject.Show();
				else
					_tutorialUI._arrImgPicture[i].gameObject.Hide();
			}
		}

		private void SetAnimation()
		{
			// Steps below Const.TUTORIAL_STEP_CHECK_COUNT play the open animation; from that step
			// on, Left plays Right_To_Left and Right plays Left_To_Right.
			if( _tutorialData.Txt_TutorialInfoData.step < Const.TUTORIAL_STEP_CHECK_COUNT )
			{
				_transform.animation.Play(NPC_ANIMATION_NAME[(int)eTutorial_NPCAni.Open]);
			}
			else
			{
				eTutorial_NPCAni animType = (_curTutorialType == eTutorial_NPC.Left) ? eTutorial_NPCAni.Right_To_Left : eTutorial_NPCAni.Left_To_Right;
				_transform.animation.Play(NPC_ANIMATION_NAME[(int)animType]);
			}
		}

		private void SetNPCPicture()
		{
			// 캐릭터 이미지
			_tutorialUI._arrImgPicture[(int)_curTutorialType].sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSprite_TutorialNPC(_tutorialData.Txt_TutorialInfoData);
		}

		private void SetNPCName()
		{
			// 캐릭터 이름
			_tutorialUI._txtName.text = _tutorialData.Txt_TutorialInfoData.NPCName;
		}

		/// <summary>
		/// Only the first NPCTalk entry is shown, so the text data needs at least one line.
		/// </summary>
		private void SetNPCContent()
		{
			// 튜토리얼 내용
			_tutorialUI._txtContent.text = _tutorialData.Txt_TutorialInfoData.NPCTalk[0];
		}

		private void SetFXResource()
		{
			// The guide group is shown only when the asset lookup yields a sprite, and the image
			// is sized to that sprite's rect; a 64 by 80 sprite gives a 64 by 80 sizeDelta.
			sImageData pointImgData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindImage_TutorialGuideIcon(_tutorialData.Txt_TutorialInfoData);
			if( null != pointImgData.Sprite )
			{
				// 손가락 버튼
				_tutorialUI._imgGuidePicture.rectTransform.sizeDelta = new Vector2(pointImgData.Sprite.rect.width, pointImgData.Sprite.rect.height);
				_tutorialUI._imgGuidePicture.SetSource(pointImgData);
				_tutorialUI._tmGuide.gameObject.Show();
			}
			else
			{
				_tutorialUI._tmGuide.gameObject.Hide();
			}
		}

		private void SetWayPointBtn()
		{
			// eTutorial_FuncBtn.Max marks data with no way-point action, so the button is hidden.
			if( _tutorialData.TutorialInfoData.eFuncBtnType == eTutorial_FuncBtn.Max )
			{
				_tutorialUI._btnWayPoint.gameObject.Hide();
			}
			else
			{
				_tutorialUI._btnWayPoint.gameObject.Show();
			}
		}

		private void SetWayPointTxt()
		{
			// Each label is a fixed message table id; every type without its own case, including
			// Web_Move, uses the default id.
			switch( _tutorialData.TutorialInfoData.eFuncBtnType )
			{
			case eTutorial_FuncBtn.Help_Page:		_tutorialUI._txtWayPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20762);	break;
			case eTutorial_FuncBtn.Next_Step:		_tutorialUI._txtWayPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20810);	break;
			case eTutorial_FuncBtn.End_Step:		_tutorialUI._txtWayPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20811);	break;
			default:								_tutorialUI._txtWayPoint.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(20761);	break;
			}
		}

		private void SetSkipBtn()
		{
			// The skip button is active exactly when the data's isSkip flag is set.
			_tutorialUI._btnSkip.gameObject.SetActive(_tutorialData.TutorialInfoData.isSkip);
		}

		/// <summary>
		/// Records a Failure stop type and sends the stop packet that matches the current stage
		/// type, through the stage or arena controller. Stage types without a case send nothing,
		/// and each send is skipped when its controller is absent.
		/// </summary>
		private void SendPacketLog()
		{
			if( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle != null )
			{
				if( MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData != null )
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType = Define.eStageStopType.Failure;
					StageController p_stageController = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageController;
					ArenaController p_arena = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ArenaController;
					switch( MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type )
					{
					case STAGE_TYPE.Adventure:				{ if(p_stageController != null){	 p_stageController.SendPkt_AdventureStop		(false, 1);	} }	break;
					case STAGE_TYPE.StoryDungeon:			{ if(p_stageController != null){	 p_stageController.SendPkt_StoryDungeonStop		(false, 1);	} }	break;
					case STAGE_TYPE.TabooTower:				{ if(p_stageController != null){	 p_stageController.SendPkt_TabooTowerStop		(false, 1);	} }	break;
					case STAGE_TYPE.CollectingDungeon:		{ if(p_stageController != null){	 p_stageController.SendPkt_CollectingStop		(false, 1);	} }	break;
					case STAGE_TYPE.GuildRace:				{ if(p_stageController != null){	 p_stageController.SendPkt_GuildRaceStop		();			} }	break;
					case STAGE_TYPE.ExamTower:				{ if(p_arena != null){				 p_arena.SendPkt_ExamTowerStop					();			} }	break;
					case STAGE_TYPE.OrdealTower:			{ if(p_arena != null){				 p_arena.SendPkt_OrdealTowerStop				();			} }	break;
					case STAGE_TYPE.Arena:					{ if(p_arena != null){				 p_arena.SendPkt_ArenaStop						(false);	} }	break;
					case STAGE_TYPE.GuildMatchUpWeekdays:	{ if(p_arena != null){				 p_arena.SendPkt_GuildMatchUpStop				();			} }	break;
					}
				}
			}
		}

		/// <summary>
		/// Web_Move opens the data's webLink outside the app. Every other type is routed by the
		/// scene that is loading next: Lobby goes to ProcessWayPointBtn_Lobby, and any other scene
		/// to the battle branch.
		/// </summary>
		private void ProcessWayPointBtn()
		{
			// Web
			if( _tutorialData.TutorialInfoData.eFuncBtnType == eTutorial_FuncBtn.Web_Move )
			{
				Application.OpenURL(_tutorialData.TutorialInfoData.webLink);
			}
			// In App
			else
			{
				// Lobby Scene -------------------------------------------------------
				if( MonoSingleton<SceneManager, DontDestroyable>.inst.NextSceneType == eSceneType.Lobby )
				{
					ProcessWayPointBtn_Lobby();
				}
				// Battle Scene ------------------------------------------------------
				else
				{
					// 스테이지 1-1 전투 종료후 튜토리얼 진행 완료 후 메인 메뉴에 표시됨.
					if( null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle )
					{
						// Once the battle has ended and the stage-clear result panel exists, its
						// equipped skill data is refreshed before the battle way-point action
						// runs.
						if( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsBattleSceneEnd == true )
						{
							if( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.IsExistPanel(eUIPanelType.StageResultClear) == true )
							{
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageResultClear.UpdateEquipSkillData();
							}
						}
					}

					ProcessWayPointBtn_Battle();
				}
			}
		}

		/// <summary>
		/// Cut scenes are handled first. With no move panel (Max), only the button type decides:
		/// Help_Page opens the help panel with this data, Next_Step advances the tutorial in
		/// DataManager, and End_Step or any other type does nothing.
		/// </summary>
		private void ProcessWayPointBtn_Lobby()
		{
			eTutorial_MovePanel	eMovePanelType = _tutorialData.TutorialInfoData.eMovePanelType;

			// Cut Scene Move
			if( eMovePanelType == eTutorial_MovePanel.CutScene )
			{
				MonoSingleton<GameManager, DontDestroyable>.inst.MoveToCutScene(_tutorialData.TutorialInfoData.movePanelIndex);
			}
			// Panel Move
			else
			{
				if( eMovePanelType == eTutorial_MovePanel.Max )
				{
					switch( _tutorialData.TutorialInfoData.eFuncBtnType )
					{
					// Help Page
					case eTutorial_FuncBtn.Help_Page:
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(eUIPanelType.HelpMain, _tutorialData, false);
						}
						break;

					// Step Next - 상점(빈도수-확률업), 결투장
					case eTutorial_FuncBtn.Next_Step:
						{
							MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
						}
						break;

					// Step End
					case eTutorial_FuncBtn.End_Step:
						{
						}
						break;
					}

					return ;
				}
				
				// Move Panel
				// 1.Init Panel
				eUIPanelType	ePanelUIType	= MonoSingleton<DataManager, DontDestroyable>.inst.GetMovePanelType(eMovePanelType);

				//Update None Panel
				if( ePanelUIType == eUIPanelType.LobbyMain )
				{
					// A move type that maps to LobbyMain needs no panel change, so no move data is
					// stored and no panel is opened.
					return ;
				}

				// 2. 이동 패널 네이밍 설정
				MonoSingleton<DataManager, DontDestroyable>.inst.SetTutorialPanelMoveData(_tutorialData);

				// 3. 인터페이스 패킷 요청 및 생성
				SetPanelMove(ePanelUIType);
			}
		}

		/// <summary>
		/// Unlike the lobby path, any real move panel or a Help_Page button leaves the battle.
		/// Without a move panel and with another button type, Next_Step advances the tutorial and
		/// End_Step does nothing.
		/// </summary>
		private void ProcessWayPointBtn_Battle()
		{
			eTutorial_MovePanel	eMovePanelType = _tutorialData.TutorialInfoData.eMovePanelType;

			// Cut Scene Move
			if( eMovePanelType == eTutorial_MovePanel.CutScene )
			{
				MonoSingleton<GameManager, DontDestroyable>.inst.MoveToCutScene(_tutorialData.TutorialInfoData.movePanelIndex);
			}
			// Help Page
			else if( eMovePanelType != eTutorial_MovePanel.Max || _tutorialData.TutorialInfoData.eFuncBtnType == eTutorial_FuncBtn.Help_Page )
			{
				_isCurBattleScene								= true;	
				MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialFirstLobbyPanel	= true;

				if( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle != null )
				{
					// IsStageStopPacket tells whether a stop packet was already sent. If it was
					// not, the quit reason is set to Tutorial and SendPacketLog sends one;
					// otherwise the result screen's Lobby button action runs.
					if( MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket == false )
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit = eStageQuit.Tutorial;
						SendPacketLog();
					}
					else
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Lobby);
					}
				}
			}
			else
			{
				switch( _tutorialData.TutorialInfoData.eFuncBtnType )
				{
				// Step Next - 상점(빈도수-확률업), 결투장
				case eTutorial_FuncBtn.Next_Step:
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
					}
					break;


				// Step End
				case eTutorial_FuncBtn.End_Step:
					{
					}
					break;
				}
			}
		}

		/// <summary>
		/// Opens the requested lobby panel by one of three routes. Mail goes through the top menu.
		/// Skill, item and talent panels open directly, with skill and item panels waiting for
		/// their storage data. Every other panel goes through the lobby main buttons, after
		/// DataManager has resolved dungeon and PvP types.
		/// </summary>
		private void SetPanelMove( eUIPanelType checkLobbyPanelType_ )
		{
			// 메일
			if( checkLobbyPanelType_ == eUIPanelType.MailMain )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

				eTopMenuButton eButtonType = MonoSingleton<DataManager, DontDestroyable>.inst.GetTopMainBtnType(checkLobbyPanelType_);
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.OnClick_BtnTopMenu(eButtonType, false);
			}
			// 스킬, 아이템, 특성(보관함)
			else if( checkLobbyPanelType_ == eUIPanelType.SkillMain || 
					 checkLobbyPanelType_ == eUIPanelType.SkillUpgrade ||
					 checkLobbyPanelType_ == eUIPanelType.ItemMain ||
					 checkLobbyPanelType_ == eUIPanelType.ItemUpgrade ||
					 checkLobbyPanelType_ == eUIPanelType.CharacterTalent )
			{
				// The hero category tab is reinitialised only when coming from outside the skill,
				// item and talent panels, so moving between those panels keeps the current tab.
				if( (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.SkillMain) && 
					(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.ItemMain) &&
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.CharacterTalent )
				{
					MonoSingleton<DataManager, DontDestroyable>.inst.InitHeroCategoryTab();
				}

				switch( checkLobbyPanelType_ )
				{
				// Skill
				case eUIPanelType.SkillMain:
				case eUIPanelType.SkillUpgrade:
					{
						// The panel opens in the load callback, after the skill storage data
						// arrives; the captured checkLobbyPanelType_ lets SkillMain and
						// SkillUpgrade each open their own panel.
						MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.SkillStorage, delegate
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(checkLobbyPanelType_);
						});
					}
					break;

				// Item
				case eUIPanelType.ItemMain:
				case eUIPanelType.ItemUpgrade:
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.StartPacketDataLoad(ePacketDataLoad.ItemStorage, delegate
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(checkLobbyPanelType_);
						});
					}
					break;

				// Reached only by CharacterTalent, which needs no storage load.
				default:
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx(checkLobbyPanelType_);
					}
					break;
				}
			}
			else
			{
				if( checkLobbyPanelType_ == eUIPanelType.StoryDungeon || 
					checkLobbyPanelType_ == eUIPanelType.TabooTower || 
					checkLobbyPanelType_ == eUIPanelType.CollectingDungeon || 
					checkLobbyPanelType_ == eUIPanelType.ExamTower )
				{
					// StackDungeonMain may rewrite the panel type through ref, and a false result
					// cancels the move; StackPvPMain below works the same way for Arena.
					if( MonoSingleton<DataManager, DontDestroyable>.inst.StackDungeonMain(ref checkLobbyPanelType_) == false )
						return ;
				}
				else if( checkLobbyPanelType_ == eUIPanelType.Arena )
				{
					if( MonoSingleton<DataManager, DontDestroyable>.inst.StackPvPMain(ref checkLobbyPanelType_) == false )
						return ;
				}
				else if( checkLobbyPanelType_ == eUIPanelType.AdventureMain )
				{
					// When the adventure panel is already open, the tutorial is completed and the
					// panel is refreshed in place, and the return skips the lobby button click.
					if( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType == eUIPanelType.AdventureMain )
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.ProcessTutorialComplete();

						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelAdventureMain.UpdateTutorial();

						// Panel 이동 요청 끝 -> 개척 상태 메세지 나오게 하기 위해(방어코드)
						MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetPanelMoveState(false);
						
						return ;
					}
				}

				// 컨텐츠, 기타 일반
				eLobbyMainButton eButtonType = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyMainBtnType(checkLobbyPanelType_);
				// The resolved panel type is mapped to a lobby main button, whose click handler is
				// called with false as its second argument.
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.OnClick_BtnLobbyMain(eButtonType, false);
			}
		}

		/// <summary>
		/// Looks up the tutorials stored under this data's index and checks only the first one. If
		/// its step has reached Const.TUTORIAL_STEP_CHECK_COUNT, it is queued as a FuncReaction
		/// update, the popup is closed, the way-point action runs and true is returned. A missing
		/// key, an empty list or a lower step returns false and changes nothing.
		/// </summary>
		private bool CheckTutorialStep()
		{
			if( MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData.ContainsKey(_tutorialData.TutorialInfoData.index) == true )
			{
				List<cTutorialData> tutorialList = MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData[_tutorialData.TutorialInfoData.index]; 
				if( tutorialList.Count > 0 )
				{
					cTutorialData tutorialData = tutorialList[0];
					if( tutorialData.TutorialInfoData.step >= Const.TUTORIAL_STEP_CHECK_COUNT )
					{
						tutorialData.SetUpdateType(eTutorialUpdateType.FuncReaction);
						MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialUpdateDataList(tutorialData);

						// The close request comes before the way-point action, and callers must
						// not repeat either call when this returns true.
						Quit();
						ProcessWayPointBtn();

						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Every tutorial under this index whose step is at or above the check count is marked
		/// AchieveHide and passed to AddTutorialCompleteData. Cut-scene entries with a
		/// movePanelIndex above zero also request their story reward. Lower steps are skipped.
		/// </summary>
		private void TutorialStepCompleteAll()
		{
			// 데이터 갱신
			if( MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData.ContainsKey(_tutorialData.TutorialInfoData.index) == true )
			{
				List<cTutorialData> tutorialList = MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData[_tutorialData.TutorialInfoData.index]; 
				if( tutorialList.Count > 0 )
				{
					for( int i=0; i<tutorialList.Count; ++i )
					{
						cTutorialData tutorialData = tutorialList[i];

						if( tutorialData.TutorialInfoData.step >= Const.TUTORIAL_STEP_CHECK_COUNT )
						{
							if( tutorialData.TutorialInfoData.eMovePanelType == eTutorial_MovePanel.CutScene &&
								tutorialData.TutorialInfoData.movePanelIndex > 0 )
							{
								// 튜토리얼 컷신 보상(인벤토리에 직접추가 - 보관함X?) Packet
								SendPkt_StoryGridRewardReceive(tutorialData.TutorialInfoData.movePanelIndex);
							}

							tutorialData.SetUpdateType(eTutorialUpdateType.AchieveHide);
							MonoSingleton<DataManager, DontDestroyable>.inst.AddTutorialCompleteData(tutorialData);
						}
					}

					// For Once tutorials the list is cleared and its key removed, so later lookups
					// under this index find nothing; other count types keep their entries.
					if( _tutorialData.TutorialInfoData.eCountType == eTutorial_Count.Once )
					{
						MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData[_tutorialData.TutorialInfoData.index].Clear();
						MonoSingleton<DataManager, DontDestroyable>.inst.DicTutorialData.Remove(_tutorialData.TutorialInfoData.index);
					}
				}
			}
		}

		private void Quit()
		{
			if( _isBackBtn == true )
				return;

			MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
		}

		/// <summary>
		/// Builds a one-item list from the data's tutorial index, skill index, storage slot and
		/// current UpdateType, so SetUpdateType must run before this.
		/// </summary>
		public List<TutorialUpdateData> GetTutorialUpdateDataList( cTutorialData tutorialData_ )
		{
			List<TutorialUpdateData> list		= new List<TutorialUpdateData>();
			TutorialUpdateData updateData		= new TutorialUpdateData();
			updateData.TutorialIndex			= tutorialData_.TutorialInfoData.index;
			updateData.SkillIndex				= tutorialData_.SkillData.SkillIndex;
			updateData.SkillStorageSlotId		= tutorialData_.SkillData.StorageSlotId;
			updateData.UpdateType				= tutorialData_.UpdateType;
			list.Add(updateData);
			
			return list;
		}

		//------------------------------------------------------------------------
		// <UI>
		//------------------------------------------------------------------------
		private void OnClick_BtnWayPoint()
		{
			// Setting the flag first stops a later Hide from also reporting an exit.
			_isClosePopup = true;
			_tutorialData.SetUpdateType(eTutorialUpdateType.FuncReaction);

			// Below the check step, the server is told first and the flow continues in
			// RecvPkt_TutorialDataUpdate. At or above it, CheckTutorialStep may hand off to a
			// queued step; otherwise the popup closes and the way-point action runs right away.
			if( _tutorialData.TutorialInfoData.step < Const.TUTORIAL_STEP_CHECK_COUNT )
			{
				// 다음 단계 진행 서버 요청
				SendPkt_TutorialDataUpdate();
			}
			else
			{
				// 다음 단계 검사 후 다음 튜토리얼 체크
				if( CheckTutorialStep() == false )
				{
					// 튜토리얼 종료
					Quit();
					ProcessWayPointBtn();
				}
			}
		}

		private void OnClick_BtnExit()
		{
			_isClosePopup = true;
			_tutorialData.SetUpdateType(eTutorialUpdateType.CloseReaction);

			// Below the check step, the close also goes through the server first. At or above it,
			// the popup closes and every finished step under this index is completed locally.
			if( _tutorialData.TutorialInfoData.step < Const.TUTORIAL_STEP_CHECK_COUNT )
			{
				// 다음 단계 진행 서버 요청
				SendPkt_TutorialDataUpdate();
			}
			else
			{
				// 튜토리얼 종료
				Quit();
				TutorialStepCompleteAll();
			}
		}

		//------------------------------------------------------------------------
		// <Packet Send/Recv>
		//------------------------------------------------------------------------
		private void SendPkt_TutorialDataUpdate()
		{
			// Sends the account credentials with the list from GetTutorialUpdateDataList; the
			// reply handler branches on the UpdateType that the click handler set.
			PKTTutorialDataUpdate pktTutorialDataUpdate = new PKTTutorialDataUpdate();
			pktTutorialDataUpdate.AccountSN		= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktTutorialDataUpdate.AuthKey		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;

			pktTutorialDataUpdate.UpdateDataList.DataList	= GetTutorialUpdateDataList(_tutorialData);

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktTutorialDataUpdate, RecvPkt_TutorialDataUpdate);
		}

		private void RecvPkt_TutorialDataUpdate( IPacket pkt_ )
		{
			// The cast result is used unchecked, so the reply must be a
			// PKTTutorialDataUpdateResult.
			PKTTutorialDataUpdateResult pktTutorialDataUpdateResult = pkt_ as PKTTutorialDataUpdateResult;
			PKTTutorialDataUpdateResult.eResultCode eResult = pktTutorialDataUpdateResult.ResultCode;

			switch( eResult )
			{
			case PKTTutorialDataUpdateResult.eResultCode.SUCCEED:
				{
					// If no queued step takes over: in battle mode, the first-lobby-panel flag is
					// set, and the result screen's Lobby button runs only when the stop packet was
					// already sent; otherwise the popup closes and the way-point action runs.
					if( _tutorialData.UpdateType == eTutorialUpdateType.FuncReaction )
					{
						// 다음 단계 검사 후 다음 튜토리얼 체크
						if( CheckTutorialStep() == false )
						{
							// 다음 튜토리얼 없으면 스킵
							if( _isCurBattleScene == true )
							{
								// 스테이지 정보 출력 확인 버튼 출력
								MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialFirstLobbyPanel = true;
								if( MonoSingleton<DataManager, DontDestroyable>.inst.IsStageStopPacket == true )
								{
									// 버튼으로 로비 이동
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessResultStateBtn_Stage(eStageResultClearStateBtn.Lobby);
								}
							}
							// 튜토리얼 종료
							else
							{
								Quit();
								ProcessWayPointBtn();
							}
						}
					}
					else if( _tutorialData.UpdateType == eTutorialUpdateType.CloseReaction )
					{
						// 튜토리얼 종료
						Quit();
						// A close reaction ends the tutorial and completes all finished steps
						// under this index.
						TutorialStepCompleteAll();
					}
				}
				break;

			default:
				{
					// A failed code only shows a one-button popup with the result; no close or
					// way-point action is run from here.
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktTutorialDataUpdateResult, eResult);
				}
				return;
			}
		}

		/// <summary>
		/// Requests the story reward for the given index, answered by
		/// RecvPkt_StoryGridRewardReceive.
		/// </summary>
		private void SendPkt_StoryGridRewardReceive( int storyIndex_ )
		{
			PKTStoryGridRewardReceive pktStoryGridRewardReceive = new PKTStoryGridRewardReceive();
			pktStoryGridRewardReceive.AccountSN		= MonoSingleton<DataManager, DontDestroyable>.inst.AccountSN;
			pktStoryGridRewardReceive.AuthKey		= MonoSingleton<DataManager, DontDestroyable>.inst.AuthKey;
			pktStoryGridRewardReceive.StoryIndex	= storyIndex_;

			MonoSingleton<NetworkManager, DontDestroyable>.inst.SendPacket(pktStoryGridRewardReceive, RecvPkt_StoryGridRewardReceive);
		}

		private void RecvPkt_StoryGridRewardReceive( IPacket pkt_ )
		{
			PKTStoryGridRewardReceiveResult pktStoryGridRewardReceiveResult = pkt_ as PKTStoryGridRewardReceiveResult;
			PKTStoryGridRewardReceiveResult.eResultCode eResult = pktStoryGridRewardReceiveResult.ResultCode;
			
			switch( eResult )
			{
			// On success, the reply's added mails and mission data are handed to DataManager; any
			// other code shows the result in a one-button popup.
			case PKTStoryGridRewardReceiveResult.eResultCode.SUCCEED:
				{
					// Update
					MonoSingleton<DataManager, DontDestroyable>.inst.InitMailDataList(true, pktStoryGridRewardReceiveResult.addMailDataList, false);
					MonoSingleton<DataManager, DontDestroyable>.inst.SetMissionData(pktStoryGridRewardReceiveResult.MissionDataList);
				}
				break;
				
			default:
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CurCanvas.ShowOneButtonPopup(pktStoryGridRewardReceiveResult, eResult);
				}
				return;
			}
		}
	}
}
