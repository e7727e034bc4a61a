/*
 * Drives the lobby's 3D world. It loads the scene's lobby environment under itself, then finds the
 * main lobby, equipment and skill illustration nodes by fixed child paths and shows or hides them
 * to match the current UI panel. One lobby character model is kept per costume index and moved
 * under whichever character root the panel calls for. The lobby camera is eased between two anchor
 * transforms by a coroutine that can be restarted. Start finds the nodes only after the
 * environment has loaded, so the public methods that use them need Start to have finished; only
 * the character and camera coroutines wait for this themselves.
 */
using System.Collections;
using UnityEngine;

namespace DORTATIA
{
	//---------------------------------------------------------------------------------------
	public class WorldCanvas_Lobby : WorldCanvas
	{
		#region Variables

		// 로비
		private GameObject _goEnvLobby;
		private GameObject _goLobbyWorldNode;
		private Transform _tmLobbyCharacterRoot	= null;
		private Transform _tmLobbyCamera		= null;
		private Transform _tmLobbyCameraDefault		= null;
		private Transform _tmLobbyCameraCostumeShop	= null;
		/// <summary>
		/// Progress of the lobby camera from the default anchor (0) to the costume shop anchor (1).
		/// It outlives each coroutine, so a reversed move resumes from where the camera is.
		/// </summary>
		private float _mainLobbyCameraDelta			= 0.0f;
		/// <summary>
		/// Handle of the running camera coroutine, kept so a new request can stop it first.
		/// </summary>
		private Coroutine _coroutineMmainLobbyCameraDelta;

		// 장비창
		private GameObject _goEquipWorldNode;
		private Transform _tmEquipCharacterRoot	= null;
		private RenderTexture _rtexEquipCharacter;

		// 스킬 일러스트		
		private Camera _camSkillIllust;
		private RenderTexture _rtexSkillIllust;

		//===================================================================================
		// 로비에 출력할 캐릭터들은 하나만 을 로드해서 다르게 출력 해야 하므로
		// Assetmanager에서 캐릭터 리소스들을 로드/인스턴스 하지 않고 따로 관리 한다.
		private Transform _tmLobbyCharacter = null;
		/// <summary>
		/// Costume index of the loaded model. The value -1 means none is loaded, so any first
		/// request differs from it.
		/// </summary>
		private int _curLobbyCharCostumeIndex		= -1;
		/// <summary>
		/// Set while ProcessLobbyCharacter runs; requests that arrive meanwhile are dropped, not
		/// queued.
		/// </summary>
		private bool _isLoadingLobbyCharacter		= false;
		
		private AnimationCurve _animCurveLobbyCharacter;
		#endregion

		

		#region Property
		/// <summary>
		/// Null until Start has found the equipment camera; this is whatever texture that camera
		/// already targets.
		/// </summary>
		public RenderTexture RTexEquipCharacter
		{
			get { return _rtexEquipCharacter; }
		}

		public RenderTexture RTexSkillIllust
		{
			get { return _rtexSkillIllust; }
		}
		#endregion
		
		#region MonoBehaviour functions

		//-----------------------------------------------------------------------------------
		protected override void Awake()
		{
			base.Awake();
			
			// 로비 캔버스를 Awake에서 인식하기 위해 Manager에게 넘겨준다
			MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby = FindObjectOfType( typeof( WorldCanvas_Lobby ) ) as WorldCanvas_Lobby;

			_mainLobbyCameraDelta = 0.0f;
			_coroutineMmainLobbyCameraDelta = null;
			
			// Ease-in-out from (0,0) to (1,1). The camera delta is remapped through this curve, so
			// the move starts and ends slowly.
			_animCurveLobbyCharacter = AnimationCurve.EaseInOut( 0.0f, 0.0f, 1.0f, 1.0f );
		}

		//-----------------------------------------------------------------------------------
		private IEnumerator Start()
		{
			// Start runs as a coroutine, so every lookup below happens only after the environment
			// has been loaded, instantiated and parented here.
			yield return StartCoroutine( MonoSingleton<WorldManager, DontDestroyable>.inst.CanvasLobby.ShowEnvironment() );

			var tm = transform;

			_goEnvLobby					= tm.GetComponentInChildren<WorldEnv_Lobby>().gameObject;

			// 로비
			_goLobbyWorldNode			= tm.Find( "Node_MainLobby" ).gameObject;
			_tmLobbyCharacterRoot		= tm.Find( "Node_MainLobby/CharacterRoot" );
			// Setting this ends the wait in ProcessMainLobbyCameraPosition. The two anchors below
			// are transforms whose local pose the camera moves between.
			_tmLobbyCamera				= tm.Find( "Node_MainLobby/CameraRoot/Camera_Lobby" );
			_tmLobbyCameraDefault		= tm.Find( "Node_MainLobby/CameraRoot/Cam_Default" );
			_tmLobbyCameraCostumeShop	= tm.Find( "Node_MainLobby/CameraRoot/Cam_CostumeShop" );
			
			// 장비창
			_goEquipWorldNode			= tm.Find( "Node_EquipCharacter" ).gameObject;
			_tmEquipCharacterRoot		= tm.Find( "Node_EquipCharacter/CharacterRoot" );
			_rtexEquipCharacter			= tm.Find<Camera>( "Node_EquipCharacter/CameraRoot/Camera_EquipCharacter" ).targetTexture;
			
			_camSkillIllust				= tm.Find( "Node_SkillIllust/Camera_SkillIllust" ).camera;
			// Disabled right after lookup, so the illustration camera renders nothing until
			// ShowSkillIllustCamera; its target texture is still read on the next line.
			HideSkillIllustCamera();			
			_rtexSkillIllust			= tm.Find( "Node_SkillIllust/Camera_SkillIllust" ).camera.targetTexture;

			_tmLobbyCharacter			= null;
			_curLobbyCharCostumeIndex	= -1;
			_isLoadingLobbyCharacter	= false;
		}
		#endregion
		#region Public functions

		public IEnumerator ShowEnvironment()
		{
			// The environment is keyed by the loaded scene's name. It is loaded first and only
			// then instantiated.
			yield return StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadEnvironment( Application.loadedLevelName ) );

			var envLobby = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantEnvironment<WorldEnv_Lobby>( Application.loadedLevelName );			
			// Parenting under this canvas is what lets Start find WorldEnv_Lobby with
			// GetComponentInChildren.
			envLobby.SetParent( transform );
		}


		#region Lobby Character

		//-----------------------------------------------------------------------------------
		public void ShowLobbyCharacter( int costumeIndex_ )
		{
			// If a load is already running, this request is ignored, so the index last asked for
			// may not be the one shown.
			StartCoroutine( ProcessLobbyCharacter( costumeIndex_ ) );
		}

		//-----------------------------------------------------------------------------------
		public void RemoveLobbyCharacter()
		{
			// Clears only the main lobby character root, and only when a model exists. The field
			// keeps its reference, but Unity reports a destroyed object as null, so the next
			// ShowLobbyCharacter reloads.
			if( null != _tmLobbyCharacterRoot && null != _tmLobbyCharacter )
			{
				_tmLobbyCharacterRoot.DestroyChildren();
			}
		}

		//-----------------------------------------------------------------------------------
		public void HideLobbyCharacter()
		{
			// Hides all three world nodes, whatever the current panel is.
			_goLobbyWorldNode.Hide();
			_goEnvLobby.Hide();
			_goEquipWorldNode.Hide();
		}

		//-----------------------------------------------------------------------------------
		public void UpdateLobbyCharacter()
		{
			// Uses the same panel mapping as ProcessLobbyCharacter: ItemMain shows only the
			// equipment node; LobbyMain, VisitMain and CharacterCostume show the lobby node and
			// environment; any other panel hides all three. The character itself is not moved.
			if( eUIPanelType.ItemMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType )
			{
				_goLobbyWorldNode.Hide();
				_goEnvLobby.Hide();
				_goEquipWorldNode.Show();
			}
			else if( 
				eUIPanelType.LobbyMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType ||
				eUIPanelType.VisitMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType ||
				eUIPanelType.CharacterCostume == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType )
			{
				_goLobbyWorldNode.Show();
				_goEnvLobby.Show();
				_goEquipWorldNode.Hide();
			}
			else
			{
				_goLobbyWorldNode.Hide();
				_goEnvLobby.Hide();
				_goEquipWorldNode.Hide();
			}
		}

		//-----------------------------------------------------------------------------------
		public void UpdateMainLobbyCameraPosition( float speed_, eUIPanelType panelType_ )
		{
			// Each camera coroutine advances the shared delta, so the old one is stopped first; a
			// reversed speed then takes over mid-move.
			if( null != _coroutineMmainLobbyCameraDelta )
			{
				StopCoroutine( _coroutineMmainLobbyCameraDelta );
			}
			
			_coroutineMmainLobbyCameraDelta = StartCoroutine( ProcessMainLobbyCameraPosition( speed_, panelType_ ) );
		}

		#endregion

		//-----------------------------------------------------------------------------------
		public void UpdatePostBloom()
		{
			// 고품질 그래픽 O
			if( 0 == (int)MonoSingleton<GameOptions, DontDestroyable>.inst.GRAHPIC_QUALITY )
			{
				// Only a quality value of 0 enables bloom; any other value disables it. The lobby
				// camera must carry a WM_PostBloom component, or this throws.
				_tmLobbyCamera.GetComponent<WM_PostBloom>().enabled = true;
			}
			else
			{
				_tmLobbyCamera.GetComponent<WM_PostBloom>().enabled = false;
			}
		}

		#region Skill illustration

		//-----------------------------------------------------------------------------------
		public void ShowSkillIllustCamera()
		{
			_camSkillIllust.enabled = true;
		}

		//-----------------------------------------------------------------------------------
		public void HideSkillIllustCamera()
		{
			_camSkillIllust.enabled = false;
		}

		#endregion
		#endregion
		#region Private functions

		//-----------------------------------------------------------------------------------
		private IEnumerator ProcessLobbyCharacter( int costumeIndex_ )
		{
			// A second request made while one is loading ends here without touching the flag.
			if( _isLoadingLobbyCharacter )
			{
				yield break;
			}

			_isLoadingLobbyCharacter = true;
			// The lobby's nodes are found in Start, once the environment has loaded.
			while( null == _goLobbyWorldNode ) yield return null;

			Transform tmCharRoot = null;
			// If the panel matches none of these cases, tmCharRoot stays null and nothing is
			// loaded or moved, though the flag is still cleared at the end.
			if( eUIPanelType.ItemMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType )
			{
				tmCharRoot = _tmEquipCharacterRoot;
				_goLobbyWorldNode.Hide();
				_goEnvLobby.Hide();
				_goEquipWorldNode.Show();
			}
			else if(
				eUIPanelType.LobbyMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType ||
				eUIPanelType.VisitMain == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType ||
				eUIPanelType.CharacterCostume == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType )
			{
				tmCharRoot = _tmLobbyCharacterRoot;
				_goLobbyWorldNode.Show();
				_goEnvLobby.Show();
				_goEquipWorldNode.Hide();
			}

			// 인덱스가 다를 경우 부모 노드의 모든 자식을 제거하여 재 생성
			if( null != tmCharRoot )
			{
				// Reloads on a new index or a missing model. For example, with costume 3 loaded
				// under the equipment root, switching to LobbyMain and asking for 3 again skips
				// the load and only reparents the same model.
				if( _curLobbyCharCostumeIndex != costumeIndex_ || null == _tmLobbyCharacter )
				{
					if( null != _tmLobbyCharacter )
					{
						// Destroyed directly because the model may sit under the other root, which
						// DestroyChildren on tmCharRoot would not reach.
						Destroy( _tmLobbyCharacter.gameObject );
					}
					tmCharRoot.DestroyChildren();

					// DestroyChildren에서 다소 딜레이가 발생하므로 방어 코드 작성
					yield return null;
					
					yield return StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadCharacter_LobbyModel( costumeIndex_ ) );
					_tmLobbyCharacter = MonoSingleton<AssetManager, DontDestroyable>.inst.InstantCharacter_LobbyModel(costumeIndex_).transform;
				}

				// SetParent keeps the world position by default, so local position, rotation and
				// scale are reset afterwards to seat the model exactly at the root.
				_tmLobbyCharacter.SetParent( tmCharRoot );
				_tmLobbyCharacter.localPosition = Vector3.zero;
				_tmLobbyCharacter.localRotation = Quaternion.identity;
				_tmLobbyCharacter.localScale	= Vector3.one;

				// Recorded only when a root was chosen, so an unmatched panel leaves the previous
				// index in place.
				_curLobbyCharCostumeIndex = costumeIndex_;
			}

			_isLoadingLobbyCharacter = false;			
		}

		//-----------------------------------------------------------------------------------
		private IEnumerator ProcessMainLobbyCameraPosition( float speed_, eUIPanelType panelType_ )
		{
			while( null == _tmLobbyCamera ) yield return null;
			// A zero speed does nothing. A positive speed moves toward the costume shop anchor and
			// a negative one toward the default anchor.
			if( 0.0f != speed_ )
			{
				// Advanced once before the loop, so a move starting at 0 or 1 enters the open
				// interval. For example, speed 2 at 60 frames per second adds about 0.033 per
				// frame and goes from 0 to 1 in roughly 30 frames.
				_mainLobbyCameraDelta += speed_ * Time.deltaTime;
				while( _mainLobbyCameraDelta < 1.0f && _mainLobbyCameraDelta > 0.0f )
				{
					// Both anchors' local poses are read every frame, and the eased delta drives
					// spherical interpolation of position and rotation.
					_tmLobbyCamera.localPosition	= Vector3.Slerp( _tmLobbyCameraDefault.localPosition, _tmLobbyCameraCostumeShop.localPosition, _animCurveLobbyCharacter.Evaluate( _mainLobbyCameraDelta ) );
					_tmLobbyCamera.localRotation	= Quaternion.Slerp( _tmLobbyCameraDefault.localRotation, _tmLobbyCameraCostumeShop.localRotation, _animCurveLobbyCharacter.Evaluate( _mainLobbyCameraDelta ) );
					yield return null;
					_mainLobbyCameraDelta += speed_ * Time.deltaTime;
				}

				// Overshoot is clamped, and the camera is snapped exactly onto the anchor it
				// reached.
				if( _mainLobbyCameraDelta >= 1.0f )
				{
					_tmLobbyCamera.localPosition	= _tmLobbyCameraCostumeShop.localPosition;
					_tmLobbyCamera.localRotation	= _tmLobbyCameraCostumeShop.localRotation;
					_mainLobbyCameraDelta			= 1.0f;
				}
				else if( _mainLobbyCameraDelta <= 0.0f )
				{
					_tmLobbyCamera.localPosition	= _tmLobbyCameraDefault.localPosition;
					_tmLobbyCamera.localRotation	= _tmLobbyCameraDefault.localRotation;
					_mainLobbyCameraDelta			= 0.0f;
				}

				speed_ = 0.0f;
			}
		}

		#endregion
	}
}
