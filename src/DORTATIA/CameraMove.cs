/*
 * Drives a battle camera rig. Each frame it eases the rig toward a followed transform
 * (standardpos) and, while enabled, adjusts the main camera's field of view from the distance
 * between the player and its target. Scripted sequences for the arena intro, adventure start, boss
 * intro, victory and stage finish are coroutines. They switch auto FOV on or off, change the
 * followed transform, and start iTween ValueTo tweens whose onupdate callbacks are named by string
 * and receive a 0..1 value on this GameObject. Init must run before any sequence, because it looks
 * up the child transforms they all use. fCloseup carries the last zoom position into the next zoom
 * tween.
 */
using UnityEngine;
using System.Collections;

namespace DORTATIA
{
	public class CameraMove : MonoBehaviour 
	{
		//-----------------------------------------------
		// Camera Transform
		[SerializeField]
		Transform standardpos; 			// the usual position for the camera, specified by a transform in the game
		/// <summary>
		/// Wraps standardpos. Setting it to null stops the position follow in Update, and several
		/// sequences overwrite it.
		/// </summary>
		public Transform CAMERA_LOOKAT
		{
			get { return standardpos; }
			set { standardpos = value; }
		}

		//-----------------------------------------------
		// General Attribute Value

		float fBossHeight = 1.0f;		//보스몬스터 높이
		/// <summary>
		/// Base FOV for setCameraAutoFOV. It has an effect only while bAutoFOV is true.
		/// </summary>
		public void SetDefaultFOV(float fFOV)
		{
			fDefaultFOV = fFOV;
		}

		float fDefaultFOV = 25f;
		
		/// <summary>
		/// Last value passed to setCameraPos or SetTopCameraPos. Each zoom tween starts from it, so
		/// consecutive zooms continue without a jump.
		/// </summary>
		float fCloseup = 0;
		float fDestVal = 0;
		
		GameObject gPlayer;				// Main User
		GameObject gTargetBossMon;		// Boss monster

		/// <summary>
		/// Name of the onupdate callback chosen by ArenaVSScreen for its tween.
		/// </summary>
		string sFuncName;
		iTween.EaseType easeType;
		
		Transform tCloseup;
		Transform tArenaCloseup;
		Transform tDefault;
		Transform tCamera;
		Transform tCameraPlayer;
		Transform tCameraEnemy;
		Transform tTop;
		Transform tEnemy;
		
		/// <summary>
		/// Half of the fHeight argument of a zoom. At full zoom the camera aims this far above the
		/// rig root.
		/// </summary>
		float fZoomInHeightFactor = 1f;
		
		Vector3 tCameraTargetPos = new Vector3();
		Quaternion qDestRotation = new Quaternion();
		
		/// <summary>
		/// FOV the camera had before Init set the arena value of 75.
		/// </summary>
		float fCamFOVinit;
		/// <summary>
		/// Endpoints for setCameraFOV. Callers set both before starting its tween.
		/// </summary>
		float fFromFOV;
		float fToFOV;
		float fDistance;
		
		BaseObject cBaseObject;
		bool bAutoFOV;
		
		/// <summary>
		/// Normalized viewport rects (0..1) for the two split-screen cameras of the arena intro.
		/// </summary>
		Rect camRectPlayer = new Rect();
		Rect camRectEnemy = new Rect();

		GameObject UIRoot;
		
		//-----------------------------------------------
		// Real Boss
		bool bCheckBossEvent;
		
		/// <summary>
		/// While bCheckBossEvent is true, Update re-points standardpos at this object every frame.
		/// </summary>
		GameObject gRealBossGameObj;



		//-----------------------------------------------
		// Mouse Click Move Control 시 카메라 움직임 중단 시키기 위한 플래그.
		bool bEnableClickMove = false;
		/// <summary>
		/// Rate factor for the follow Lerp in Update.
		/// </summary>
		[SerializeField]
		private float smooth = 3.0f; 		// smooth time until the camera moves to standardpos
		
		/// <summary>
		/// The UI root is looked up under either of two canvas names. The UI camera stays disabled
		/// until a start sequence re-enables it after the loading screen is destroyed.
		/// </summary>
		void Awake () 
		{
			UIRoot = GameObject.Find("UI_Canvas_Battle");

			if (UIRoot == null)
			{
				UIRoot = GameObject.Find("Canvas_BattleMain");
			}

			//Main Camera가 UI 카메라보다 먼저 BeginRender를 호출하기 때문에  MainCamera를 제어해야한다.
			Set_UI_CamEnable(false);
		}

		/// <summary>
		/// In arena mode standardpos is cleared so Update stops following, the rig is placed at the
		/// origin and FOV is widened for the VS intro. The player and its BaseObject are fetched
		/// only when a UI root was found.
		/// </summary>
		public void Init(bool bArena)
		{
			tCloseup = transform.Find("CameraAnim/Cam_Closeup");
			tArenaCloseup = transform.Find("CameraAnim/Cam_Closeup_Arena");
			tTop = transform.Find("CameraAnim/Cam_Top");
			tDefault = transform.Find("CameraAnim/Cam_Default");

			tCamera = transform.Find("CameraAnim/MainCamera");
			tCameraPlayer = transform.Find("MainCamera_Player");
			tCameraEnemy = transform.Find("MainCamera_Enemy");
			
			if (UIRoot != null)
			{
				if( bArena )
				{
					standardpos = null;
					transform.position = Vector3.zero;
					fCamFOVinit = tCamera.camera.fieldOfView;
					tCamera.camera.fieldOfView = 75;
				}

				gPlayer = GameObjectManager.inst.MY_CHARACTER;

				cBaseObject = gPlayer.transform.GetComponent<BaseObject>();
			}
		}


		/// <summary>
		/// The Lerp factor is deltaTime*smooth. At 60 fps and smooth 3 that is 0.05, so the rig
		/// closes 5% of the remaining gap per frame and approaches the target without exactly
		/// reaching it.
		/// </summary>
		void Update () 
		{
			if( standardpos != null )
			{
				//---------------------------------
				// Camera Update it matchs "standardpos"
				transform.position = Vector3.Lerp (transform.position, standardpos.position, Time.deltaTime * smooth);
			}
			
			setCameraAutoFOV();

			// Real Boss Gameroom
			if( bCheckBossEvent )
			{
				// Runs after the Lerp, so the boss target takes effect from the next frame.
				if( gRealBossGameObj != null )
				{
					standardpos = gRealBossGameObj.transform;
				}
			}
		}
		
		//-----------------------------------------------
		// FOV 조정
		void setCameraAutoFOV()
		{
			if( bAutoFOV == false ) return;
			
			fDistance = 0;
			if ( null != cBaseObject.TARGET_TRANS )
			{
				// Uses squared distance times 0.2, capped at 8. Targets 4 units apart give 16*0.2
				// = 3.2, and the cap is reached at about 6.32 units.
				fDistance = Mathf.Min((gPlayer.transform.position - cBaseObject.TARGET_TRANS.position).sqrMagnitude*0.2f, 8f);	 // 카메라 fov는 최대 8까지
			}
			// Goal FOV is default + distance term + (boss height - 1)*2, e.g. 25 + 3.2 + 1 = 29.2
			// for height 1.5. The current FOV eases toward it with factor deltaTime and is clamped
			// to 36.
			tCamera.camera.fieldOfView = Mathf.Min(Mathf.Lerp(tCamera.camera.fieldOfView, fDefaultFOV + fDistance + (fBossHeight-1f)*2f, Time.deltaTime), 36f);	// 위치에 따라서 카메라 시야를 자동으로 보정한다.
		}
		
		// 적 캐릭터 대입
		public void SetEnemy(Transform trans)
		{
			// A null argument is ignored and the previous enemy is kept. ArenaEvent turns tEnemy
			// to face back.
			if( trans != null )
			{
				tEnemy = trans;
			}
		}
		
		//=========================================================
		// Arena Event
		public Coroutine StartArenaEvent() {
			return StartCoroutine(ArenaEvent());
		}

		/// <summary>
		/// The player camera starts with width 0 and the enemy camera at x = 1, so both split views
		/// begin off-screen. The loading screen is destroyed before the UI camera, click move and
		/// VS slide-in are enabled.
		/// </summary>
		IEnumerator ArenaEvent() {
			bAutoFOV = false;

			tCameraPlayer.gameObject.SetActive(true);
			tCameraEnemy.gameObject.SetActive(true);

			gPlayer.transform.forward = Vector3.forward;
			tEnemy.forward = Vector3.back;
			
			camRectPlayer.Set(0, 0, 0, 1);
			camRectEnemy.Set(1, 0, 0.5f, 1);
			
			tCameraPlayer.camera.rect = camRectPlayer;
			tCameraEnemy.camera.rect = camRectEnemy;
			
			// zoom closeup when the battler appears
			yield return new WaitForSeconds(0.1f);

			yield return StartCoroutine(SceneManager.inst.DestroyLoadingScreen());

			Set_UI_CamEnable(true);
			
			Set_EnableClickMove(true);

			// 아레나 시작
			ArenaVSScreen(0.6f, 0);
			UIManager.inst.CanvasBattle.OpenPanelEx(eUIPanelType.ArenaBegin);
			
			yield return new WaitForSeconds(3f);
			ArenaVSScreen(0.6f, 1);

			// Rotates the rig parent from a 24-degree yaw offset back to its current rotation over
			// 14 seconds.
			iTween.RotateFrom (tCamera.parent.gameObject, new Vector3 (0, 24, 0), 14);
			
			yield return new WaitForSeconds(0.6f);
			tCameraPlayer.gameObject.SetActive(false);
			tCameraEnemy.gameObject.SetActive(false);
			
			// Captures the current FOV as the start of the tween to 28 run by cameraFOVEvent
			// below.
			fFromFOV = tCamera.camera.fieldOfView;
			fToFOV = 28f;

			yield return new WaitForSeconds(2.3f);

			bool bArenaStatus = false;
			StageController StageContrl = GameObjectManager.inst.GetStageContrl();
			if(StageContrl != null)
			{
				bArenaStatus = StageContrl.IsArenaStatus();
			}

			// Both branches close the current panel the same way.
			if(bArenaStatus == true)
			{
				UIManager.inst.CanvasBattle.BackwardPanel();
			}
			else
			{
				UIManager.inst.CanvasBattle.BackwardPanel();
			}
			
			yield return new WaitForSeconds(0.5f);
			
			yield return StartCoroutine(cameraFOVEvent(0.7f));
			
			// Auto FOV resumes only after the FOV tween has finished and the player is being
			// followed.
			bAutoFOV = true;
		}

		
		//---------------------------------------------------------
		// VS Screen Effect
		public void ArenaVSScreen(float fTime, int iStep ) 
		{
			// Any iStep other than 0 or 1 reuses the callback name and ease from the previous
			// call.
			switch( iStep )
			{
			case 0:
				sFuncName = "setArenaScreenStart";
				easeType = iTween.EaseType.easeOutElastic;
				break;
			case 1:
				sFuncName = "setArenaScreenEnd";
				easeType = iTween.EaseType.easeOutSine;
				break;
			}
			
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdatetarget", gameObject, "onupdate", sFuncName.ToString(), "easetype", easeType, "time", fTime, "oncompletetarget", gameObject));
		}
		
		void setArenaScreenStart(float posVal)
		{
			// At posVal 1 the player view fills the left half and the enemy view starts at x =
			// 0.5. easeOutElastic overshoots past 1, so the views briefly grow wider than half.
			camRectPlayer.Set(0, 0, posVal * 0.5f, 1);
			camRectEnemy.Set(1-posVal*0.5f, 0, 0.5f, 1);
			
			tCameraPlayer.camera.rect = camRectPlayer;
			tCameraEnemy.camera.rect = camRectEnemy;
		}
		
		void setArenaScreenEnd(float posVal)
		{
			// Reverses the slide-in: at posVal 1 the player width is 0 and the enemy x is 1.
			camRectPlayer.Set(0, 0, (1-posVal)*0.5f, 1);
			camRectEnemy.Set(0.5f+posVal*0.5f, 0, 0.5f, 1);
			
			// Once either view is fully collapsed, both cameras are hidden instead of being given
			// a degenerate rect.
			if( camRectPlayer.width < 0.001f || camRectEnemy.x > 0.999f )
			{
				tCameraPlayer.gameObject.SetActive(false);
				tCameraEnemy.gameObject.SetActive(false);
			}
			else
			{
				tCameraPlayer.camera.rect = camRectPlayer;
				tCameraEnemy.camera.rect = camRectEnemy;
			}
		}
		//=========================================================
		
		
		
		//=========================================================
		// Adventure Event
		public void AdventureStartEvent() {
			// Snaps the camera to full closeup immediately. After the intro panels, it zooms out
			// to the default position over 1 second with height 2.
			if( gPlayer == null )
			{
				gPlayer = GameObjectManager.inst.MY_CHARACTER;
			}

			gPlayer.transform.forward = Vector3.right;						// set the lookat point for the main character according to the stage environment
			setCameraPos(1f);								
			StartCoroutine(AdventureCameraZoomInOutWithDelay(0.6f, false, 1f));
		}

		/// <summary>
		/// Each intro panel is kept open for the length of its animation clip. The guild buff panel
		/// comes first when available, then the stage begin panel.
		/// </summary>
		IEnumerator AdventureCameraZoomInOutWithDelay(float fDelayTime, bool bZoomIn, float fTime)
		{
			yield return StartCoroutine(SceneManager.inst.DestroyLoadingScreen());

			Set_UI_CamEnable(true);

			// Guild Buff
			if( DataManager.inst.IsPossibleGuildBuff_CurStage )
			{
				UIManager.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageGuildBuff);
				yield return new WaitForSeconds(UIManager.inst.CanvasBattle.PanelStageGuildBuff.animation.clip.length);
				UIManager.inst.CanvasBattle.BackwardPanel();
			}

			UIManager.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageBegin);
			yield return new WaitForSeconds(UIManager.inst.CanvasBattle.PanelStageBegin.animation.clip.length);
			UIManager.inst.CanvasBattle.BackwardPanel();

			Set_EnableClickMove(true);

			AdventureCameraZoomInOut(bZoomIn, fTime, 2f);
		}
		
		//-----------------------------------------------
		// 시작 시에 카메라가 캐릭터를 향하도록 설정
		IEnumerator cameraFOVEvent(float fTime)
		{
			// Callers set fFromFOV and fToFOV first. The coroutine waits the tween's duration and
			// then starts following the player.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdatetarget", gameObject, "onupdate", "setCameraFOV", "easetype", iTween.EaseType.easeOutQuad, "time", fTime, "oncompletetarget", gameObject));
			
			yield return new WaitForSeconds(fTime);
			
			standardpos = gPlayer.transform;			// 지속적으로 Character를 추적할 수 있도록 설정
		}
		
		// FOV 줄이기
		void setCameraFOV(float fovVal)
		{
			tCamera.camera.fieldOfView = Mathf.Lerp(fFromFOV, fToFOV, fovVal);
		}
		
		
		//-----------------------------------------------
		// Camera Method
		//
		
		//-----------------------------------------------
		// Camera Closeup event by closeup direction (zoomin : zoomout)
		public void AdventureCameraZoomInOut(bool bZoomIn, float fTime, float fHeight)
		{
			// Zooming out turns auto FOV on, and zooming in turns it off.
			if(bZoomIn == false)
			{
				bAutoFOV = true;
			}
			else
			{
				bAutoFOV = false;
			}
			fZoomInHeightFactor = fHeight*0.5f;
			
			fDestVal = bZoomIn ? 1f : 0f;
			
			// Updates are sent to this GameObject, which owns setCameraPos. The tween starts from
			// fCloseup.
			iTween.ValueTo(tCamera.gameObject, iTween.Hash("from", fCloseup, "to", fDestVal, "onupdatetarget", gameObject, "onupdate", "setCameraPos", "easetype", iTween.EaseType.easeInOutSine, "time", fTime, "oncompletetarget", gameObject));
		}
		
		
		void setCameraPos(float posVal)
		{
			// posVal 0 places the camera at tDefault and 1 at tCloseup. With height 2 the factor
			// is 1, so at posVal 0.5 the camera aims 0.5 above the root.
			tCamera.position = Vector3.Lerp(tDefault.position, tCloseup.position, posVal);
			
			tCameraTargetPos = transform.root.position + Vector3.Lerp(Vector3.zero, Vector3.up*fZoomInHeightFactor, posVal);
			
			tCamera.localRotation = Quaternion.LookRotation( Vector3.Normalize(tCameraTargetPos - tCamera.position) );			// Lerp의 속도가 정규화를 하지않으면 자연스럽지 않음.
			fCloseup = posVal;
		}



		// =============================================================================================
		// 스테이지 종료 시 카메라 줌 인/아웃
		// =============================================================================================
		public void Start_Finish_Event()
		{
			StartCoroutine(Finish_Event());
		}

		public IEnumerator Finish_Event()
		{
			// Requires SetBossObj to have been called. fCloseup is forced to 1 so the tween moves
			// from the top position back to default. After 1.5 seconds following returns to the
			// player.
			standardpos = gTargetBossMon.transform;
			fCloseup = 1.0f;
			Finish_CameraZoomInOut(false, 1f, fBossHeight);
			yield return new WaitForSeconds(1.5f);
			standardpos = gPlayer.transform;
		}

		public void Finish_CameraZoomInOut(bool bZoomIn, float fTime, float fHeight)
		{
			bAutoFOV = false;
			fZoomInHeightFactor = fHeight*0.5f;
			
			fDestVal = bZoomIn ? 1f : 0f;
			
			// easeInBack briefly goes below the start value, so the camera first moves slightly
			// past the top position.
			iTween.ValueTo(tCamera.gameObject, iTween.Hash("from", fCloseup, "to", fDestVal, "onupdatetarget", gameObject, "onupdate", "SetTopCameraPos", "easetype", iTween.EaseType.easeInBack, "time", fTime, "oncompletetarget", gameObject));
		}
		
		
		/// <summary>
		/// Same as setCameraPos, but interpolates toward tTop instead of tCloseup.
		/// </summary>
		public void SetTopCameraPos(float posVal)
		{
			tCamera.position = Vector3.Lerp(tDefault.position, tTop.position, posVal);
			
			tCameraTargetPos = transform.root.position + Vector3.Lerp(Vector3.zero, Vector3.up*fZoomInHeightFactor, posVal);
			
			tCamera.localRotation = Quaternion.LookRotation( Vector3.Normalize(tCameraTargetPos - tCamera.position) );			// Lerp의 속도가 정규화를 하지않으면 자연스럽지 않음.
			fCloseup = posVal;
		}
		// =============================================================================================



				
		public void ReturnDefaultPos()
		{
			// Zooms out, which turns auto FOV back on, and closes the current panel.
			AdventureCameraZoomInOut(false, 1f, 2f);
			
			//---------------------------------
			// Main Stage HUD Open
			UIManager.inst.CanvasBattle.BackwardPanel();
		}
		
		public void StartCameraCloseup()
		{
			AdventureCameraZoomInOut(true, 1f, 2f);
		}


		//=========================================================
		// Victory Motion
		public void StartWinEvent()
		{
			if( gPlayer == null )
			{
				gPlayer = GameObjectManager.inst.MY_CHARACTER;			// 231-5	메인 캐릭터 생성 로직 변경에 따른 수정.
			}
			
			// This zoom-in already disables auto FOV. The FOV tween to 25 below runs in parallel
			// with it, over the same 1 second.
			AdventureCameraZoomInOut(true, 1f, 2.6f);
			
			gPlayer.GetComponent<Animator>().SetBool("Win", true);
			StartCoroutine(turnoffWinMotion());
			gPlayer.transform.forward = Vector3.right;
			bAutoFOV = false;
			
			fFromFOV = tCamera.camera.fieldOfView;
			fToFOV = 25f;
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdatetarget", gameObject, "onupdate", "setCameraFOV", "easetype", iTween.EaseType.easeOutQuad, "time", 1f, "oncompletetarget", gameObject));
		}

		/// <summary>
		/// Clearing Win after 0.8 seconds makes the flag behave like a one-shot trigger.
		/// </summary>
		IEnumerator turnoffWinMotion()
		{
			yield return new WaitForSeconds(0.8f);
			gPlayer.GetComponent<Animator>().SetBool("Win", false);
		}
		//=========================================================
		
		
		
		//=========================================================
		// Boss Event
		public void StartBossEvent()
		{
			if( gPlayer == null )
			{
				gPlayer = GameObjectManager.inst.MY_CHARACTER;
			}
			StartCoroutine(bossEvent());
		}
		
		IEnumerator bossEvent()
		{
			// Keeps Update following the boss for the whole intro.
			bCheckBossEvent = true;
			bAutoFOV = false;
			
			gTargetBossMon.transform.forward = Vector3.right;
			standardpos = gTargetBossMon.transform;
			gRealBossGameObj = gTargetBossMon.transform.gameObject;
			
			AdventureCameraZoomInOut(true, 0.8f, fBossHeight);		
			
			fadeInOutHUD(false,0.5f);
			
			yield return new WaitForSeconds(1f);

			Animation animStageHud = UIManager.inst.CanvasBattle.PanelStageHUD.animation;
			// When the chat panel is open, the HUD animation is disabled during the boss intro. It
			// is re-enabled at the end after waiting its clip length.
			if( UIManager.inst.CanvasBattle.CurPanelType == eUIPanelType.ChatMain )
			{
				animStageHud.enabled = false;
			}
			
			//---------------------------------
			// Open Boss Start UI
			UIManager.inst.CanvasBattle.OpenPanelEx(eUIPanelType.StageBoss);
			
			yield return new WaitForSeconds(2f);
			
			// No yield comes between this and clearing bCheckBossEvent, so Update never pins the
			// camera back to the boss.
			standardpos = gPlayer.transform;					// Re Open Cam
			AdventureCameraZoomInOut(false, 0.8f, 2f);				// Cam Closeup In Out
			fadeInOutHUD(true,0.3f);
			
			UIManager.inst.CanvasBattle.BackwardPanel();			// Boss UI Close
			
			// BackFocus
			bCheckBossEvent = false;
			bAutoFOV = true;

			if( animStageHud.enabled == false )
			{
				yield return new WaitForSeconds(animStageHud.clip.length);
				animStageHud.enabled = true;
			}
		}
		
		
		/// <summary>
		/// Fading in tweens the HUD CanvasGroup alpha from 0 to 1, and fading out from 1 to 0.
		/// </summary>
		void fadeInOutHUD(bool bFadeIn, float fTime = 1f)
		{
			float fFromVal = bFadeIn ? 0f : 1f;
			
			iTween.ValueTo(gameObject, iTween.Hash("from", fFromVal, "to", 1f-fFromVal, "onupdatetarget", gameObject, "onupdate", "setHUDTransparent", "easetype", iTween.EaseType.easeInOutSine, "time", fTime, "oncompletetarget", gameObject));
		}
		
		void setHUDTransparent(float fTransparent)
		{
			UIManager.inst.CanvasBattle.PanelStageHUD.GetComponent<CanvasGroup>().alpha = fTransparent;
		}

		/// <summary>
		/// Must be set before StartBossEvent or Start_Finish_Event.
		/// </summary>
		public void SetBossObj(GameObject BossObj)
		{
			gTargetBossMon = BossObj;
		}

		public void SetBossHeight(float Height)
		{
			fBossHeight = Height;
		}

		/// <summary>
		/// Changes both the player used by auto FOV and the followed transform. A null argument is
		/// ignored.
		/// </summary>
		public void Set_Camera_Target(GameObject TargetObj)
		{
			if( TargetObj != null )
			{
				gPlayer = TargetObj;
				
				CAMERA_LOOKAT = TargetObj.transform;
			}
		}



		//======================================================================
		// ngUI에서도 UI를 보여주도록 변경으로 인해
		public void Set_UI_CamEnable(bool bEnable)
		{
			// Toggles the whole GameObject of the child named Camera_UI. If the root, child or
			// Camera component is missing, nothing happens.
			if (UIRoot != null)
			{
				Transform UICamera_UITrans = UIRoot.transform.Find("Camera_UI");
				GameObject UICamera_UI = UICamera_UITrans != null ? UICamera_UITrans.gameObject : null;
				if(UICamera_UI != null)
				{
					Camera comp_Cemera_UI = UICamera_UI.GetComponent<Camera>();
					
					if (comp_Cemera_UI != null)
					{
						comp_Cemera_UI.gameObject.SetActive(bEnable);
					}
				}
			}
		}
		//======================================================================




		//======================================================================
		public void Set_AllKill_Cam(bool bActive)
		{
			// Sets a fixed FOV. If auto FOV is on, Update starts easing away from it on the next
			// frame.
			if ( bActive == true)
			{
				tCamera.camera.fieldOfView = 29;
			}
			else
			{
				tCamera.camera.fieldOfView = 34;
				
			}
		}
		//======================================================================
		
		public void UpdateCameraNearFar()
		{
			// Delegates near/far setup to the battle canvas.
			UIManager.inst.CanvasBattle.FirstSetCameraNearFar();
		}

		public void SetCameraNearFar(bool input)
		{
			UIManager.inst.CanvasBattle.SetCameraNearFar(input);
		}

		/// <summary>
		/// The start sequences set this to true once their intro UI has finished.
		/// Get_EnableClickMove reads it.
		/// </summary>
		public void Set_EnableClickMove(bool bEnable)
		{
			bEnableClickMove = bEnable;
		}
		public bool Get_EnableClickMove()
		{
			return bEnableClickMove;
		}
	}
}
