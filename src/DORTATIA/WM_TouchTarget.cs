//------------------------------------------------------------------------
// WM_TouchTarget.cs
// Script for unit click events (CS)
//------------------------------------------------------------------------
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/** 
 * @namespace DORTATIA
 * @brief Deal with CharacterControl
 * @note Handle mouse input events
 * */
namespace DORTATIA {
	/** 
	 * @class WM_TouchTarget
	 * @brief Deal with CharacterControl
	 * @note Handle mouse input events
	 */
	public class WM_TouchTarget : MonoBehaviour {

		/// target unit
		[SerializeField] GameObject 	_myCharacter			;
		/// click effect resource
		[SerializeField] GameObject 	gResClickFX				;
		// ---------------------------------------	//
		Camera 			gCamera					;	
		/// the ray
		Ray 			rRay					;
		/// ray hit position
		Vector3 		vHitPoint				;
		/// click effect instance
		GameObject 		gClickFX				;
		/// UnitInofo
		BaseObject 		_baseObject				;
		/// Unit Process Info
		ObjectProcess	_process				;
		/// Unit Character Info
		CharacterObject _charObject				;
		/// Get ray hits
		RaycastHit 		rchHit					;
		/// EventManager
		EventSystem		currentEventSystem		;
		/// Auto battle toggle
		GameObject		toggleCombatAuto		;
		/// Auto Skill battle toggle
		GameObject		toggleCombatAutoWithSkill;
		/// CameraMove
		CameraMove		camMove					;

		/// touch check time
		float 			fTouchCheckTime			;

		#region UTILITY
		/// <summary>
		/// The setter only swaps the GameObject; the cached _baseObject, _charObject and _process
		/// keep pointing at the previous unit, so Change_Target_Object is the call that switches a
		/// unit together with its components.
		/// </summary>
		public GameObject MY_CHARACTER {get{return _myCharacter;}set{_myCharacter = value;}}
		public BaseObject GetBaseObject{get{return _baseObject;}set{_baseObject = value;}}
		#endregion
		// --------------------------------------------------------------------------------
		void Start () 
		{
			// The event system, the main camera and both auto toggles are cached here;
			// GameObject.Find yields null when a toggle is absent, and the SetCombatAuto methods
			// check for that.
			currentEventSystem = EventSystem.current;

			gCamera = Camera.main;

			toggleCombatAuto = GameObject.Find("Toggle_AutoBattle");
			toggleCombatAutoWithSkill = GameObject.Find("Toggle_AutoSkill");
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init(){
			// Init can run again later and only fills fields still null, except the event system,
			// which is refreshed every time.
			currentEventSystem = EventSystem.current;

			if( gCamera == null ) gCamera = Camera.main;
			if( toggleCombatAuto == null ) toggleCombatAuto = GameObject.Find("Toggle_AutoBattle");
			if( toggleCombatAutoWithSkill == null ) toggleCombatAutoWithSkill = GameObject.Find("Toggle_AutoSkill");
		}
		// --------------------------------------------------------------------------------
		// ON/OFF particles 
		// --------------------------------------------------------------------------------
		private void TargetEffectLoad()
		{
			// Unity's bool check on gClickFX is false for null and for destroyed objects, so one
			// click effect is created on demand and then reused as the shared move marker.
			if (!gClickFX) 
			{
				gClickFX = Object.Instantiate(gResClickFX) as GameObject;
			}
		}
		// --------------------------------------------------------------------------------
		// touch UI verification
		// --------------------------------------------------------------------------------
		bool touchUI()
		{
			// Touch input
			foreach(Touch touch in Input.touches)
			{
				// Each active touch is tested by its fingerId, because the parameterless overload
				// below asks about the mouse pointer.
				if(EventSystem.current.IsPointerOverGameObject(touch.fingerId))
				{
					// touch UI
					GameObject touchedObj = EventSystem.current.currentSelectedGameObject;
					// Being over UI is not enough: the press counts as a UI press only if the
					// event system also has a selected object, so pointing at non-selectable UI
					// lets the click reach the world.
					if(touchedObj != null)
					{
						return true;
					}
				}
			}
			// mouse input
			if(EventSystem.current.IsPointerOverGameObject())
			{
				// touch UI
				GameObject touchedObj = EventSystem.current.currentSelectedGameObject;
				if(touchedObj != null)
				{
					return true;
				}
			}
			// Neither a touch nor the mouse is over a selected UI object, so the click belongs to
			// the world.
			return false;
		}
		/// <summary>
		/// Used For Skill Invoke
		/// </summary>
		/// <param name="slot">Skill Slot: 0 ~ 3.</param>
		public void StartCharacterSkill(int slot)
		{
			// The BaseObject is resolved on first use from _myCharacter, which must already be
			// assigned for GetComponent to work.
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}
			// --------------------------------------------------
			_baseObject.TARGET = _baseObject.GetNearestDistanceAttackerObject( _baseObject.gameObject );
			// Crash Console Error
			if (null != _baseObject.TARGET)
			{
                // Clearing TARGET_POS makes the unit drop the click marker as its goal and act on
                // TARGET instead.
                _baseObject.TARGET_POS = null;
				// slot is cast straight to SKILL_SLOT without a range check.
				_baseObject.StartSkill((SKILL_SLOT)slot); 
			}

		}
		/// <summary>
		/// Used For Normal Attack Invoke
		/// </summary>
		public bool StartCharacterNormalAttackReturn()
		{
			// Same lazy lookup as the skill methods; the attack is started only when a nearest
			// attacker exists.
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}
			// --------------------------------------------------
			_baseObject.TARGET = _baseObject.GetNearestDistanceAttackerObject( _baseObject.gameObject );
			// Crash Console Error
			if (null != _baseObject.TARGET)
			{
                _baseObject.TARGET_POS = null;
				_baseObject.StartNormalAttack(); 
				// True means a target was found and the attack was started; false leaves TARGET
				// null.
				return true;
			}
			return false;
		}
		/// <summary>
		/// Used For Skill Invoke
		/// </summary>
		/// <param name="slot">Skill Slot: 0 ~ 3.</param>
		public bool StartCharacterSkillReturn(int slot)
		{
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}
			if (_charObject == null) 
			{
				_charObject = _myCharacter.GetComponent<CharacterObject>();
			}
			// --------------------------------------------------
			if(_baseObject.OBJECTKIND != OBJECT_KIND.HERO)
			{
				// Only heroes may queue manual skills; other kinds return before _charObject is
				// used, so a missing CharacterObject on them is never touched.
				return false;
			}
			// The result of queuing into the manual skill slot is passed straight back to the
			// caller.
			return _charObject.Insert_SkillSlot_Manual((SKILL_SLOT)slot); 
		}

		// --------------------------------------------------------------------------------
		//! target selection
		// --------------------------------------------------------------------------------
		public bool TargetCatch()
		{
			// TARGET is overwritten with the nearest attacker even when none is found, so a false
			// return also clears the previous target.
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}
			// --------------------------------------------------
			_baseObject.TARGET = _baseObject.GetNearestDistanceAttackerObject( _baseObject.gameObject );
			// Crash Console Error
			if (_baseObject.TARGET != null)
			{
				return true;
			}

			return false;
		}

		// --------------------------------------------------------------------------------
		/// Normal Move
		public void StartCharacterMove(Vector3 pos)
		{
			// --------------------------------------------------
			// status already set, can not set the destination
			if(_process.GetCurrentSequenceBlockType() >= OBJECT_STATE.Normal )
			{
				// States at or above Normal in OBJECT_STATE's declared order block this plain
				// move; _process must already be set, which LateUpdate does.
				return;
			}
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}

			TargetEffectLoad();
			// The click height is replaced by the ground height from GameUtil at the same x and z,
			// so the marker sits on the terrain.
			pos.y = GameUtil.GetYPosNoMask(pos.x, pos.z);
			gClickFX.transform.position = pos;
			// The click effect doubles as the movement goal: TARGET_POS holds the marker
			// GameObject, not a Vector3.
			_baseObject.TARGET_POS = gClickFX;//! set touch pos
		}
		public void StartCharacterMove(BaseObject moveObject, Vector3 pos)
		{
			if(moveObject == null)
				return;			
			// Unlike the one-argument overload, this one returns quietly while _process is still
			// unresolved.
			if(_process == null)
				return;

			TargetEffectLoad();
			gClickFX.transform.position = pos;
			// The marker is placed and assigned before the reachability check, so an unreachable
			// click still moves the marker and sets TARGET_POS.
			moveObject.TARGET_POS = gClickFX;

			NavHelpController tNavHelpController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetNavHelpContrl();
			if( null == tNavHelpController ) return;

			// NavHelpController judges reachability from the unit's current position; unreachable
			// destinations end here.
			if(!tNavHelpController.IsEnableGotoDestination( moveObject.transform.position, pos )) return;

			OBJECT_STATE tOBJECT_STATE = _process.GetCurrentSequenceBlockType();
			switch(tOBJECT_STATE)
			{
			// In Normal the nav agent is steered directly, and a click at the stored CLICK_POS is
			// skipped; Unity's Vector3 comparison treats nearly equal points as equal.
			case OBJECT_STATE.Normal:
				{
					// same location, no check
			        if(moveObject.CLICK_POS != pos)
			        {
						moveObject.CLICK_POS = pos;

						// The agent is switched on before SetDestination, which needs an active
						// agent.
						if(moveObject.NAVIAGENT.enabled == false)
						{
							moveObject.NAVIAGENT.enabled = true;
						}
						moveObject.NAVIAGENT.SetDestination(pos);
			        }
				}
				break;
			default:
				{
					// Every other state passes the move to StartMove.
					moveObject.StartMove( pos );
				}
				break;
			}
		}
		
		/// <summary>
		/// Check has battle gate or not
		/// </summary>
		/// <param name="moveObject"></param>
		/// <param name="pos"></param>
		bool Check_BattleGate_Found( BaseObject moveObject, Vector3 pos )
		{
			// Returns true only when a collider named exactly "WallCollider" lies on the straight
			// line from the unit to pos; if the gate controller reports all gates open, walls are
			// ignored and false is returned.
			BattleGateController bgCont = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBattleGateContrl();
			if(bgCont != null)
			{
				if(bgCont.GetAllOpenFlag())
				{
					// not care the wall
					return false;
				}
			}

			// The ray starts 0.5 above the unit's pivot and its length is measured from there; a
			// unit at (0,0,0) and pos (3,0.5,4) gives a 5-unit ray.
			Vector3 objPos = new Vector3(moveObject.transform.position.x, moveObject.transform.position.y+0.5f, moveObject.transform.position.z);
		
			// Vector from me to position
			Vector3 dir = pos - objPos;
			float distance = Vector3.Distance(objPos, pos);
			
			// RaycastAll returns hits in no set order, so every hit is scanned for the wall name.
			RaycastHit[] hits = Physics.RaycastAll(objPos, dir, distance);
			if(hits.Length > 0)
			{
				for(int i =0; i < hits.Length; i++)
				{
					GameObject gHitObject = hits[i].collider.gameObject;
					if(gHitObject != null)
					{
						if(gHitObject.name.Equals("WallCollider"))
						{
							return true;
						}
					}						
				}
			}
			return false;
		}

		/// <summary>
		/// Check is Arena Play
		/// </summary>
		bool Check_Arena_Play()
		{
			ArenaController arenaCont = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetArenaContrl();
			if(arenaCont == null)
				return false;

			// An active arena status makes the caller refuse click movement.
			if(arenaCont.GetArenaStatus())
				return true;

			return false;
		}

		// --------------------------------------------------------------------------------
		/// Super Move
		public void StartCharacterSuperMove(BaseObject moveObject, Vector3 pos)
		{
			if(moveObject == null)
				return;

			// camMove is filled by Check_Set_CamMove from LateUpdate; until the stage loader
			// provides it, no super move happens.
			if(camMove == null)
			{
				return;
			}

			// When a wall blocks the straight line, CLICK_POS is reset to where the unit stands
			// and the marker is left untouched.
			if(Check_BattleGate_Found( moveObject, pos ))
			{
				// no moving, set position same current positiion
				moveObject.CLICK_POS = moveObject.transform.position;
				return;
			}
			// 아레나 전투 이동불가
			if(Check_Arena_Play())
			{
				return;
			}
			// 길드결전 전투 이동불가
			StageInfoData tStageData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
			if( null != tStageData )
			{
				if(tStageData.Stage_Type == STAGE_TYPE.GuildRace)
				{
					return;
				}							
			}
			// The camera movement component has the last say on click movement, after the stage
			// checks.
			if(!camMove.Get_EnableClickMove())
			{
				return;
			}

			TargetEffectLoad();
			if (gClickFX != null) 
			{
				gClickFX.transform.position = pos;
				// Stop then Play restarts the particle effect from its beginning, so each click
				// replays it at the new spot.
				gClickFX.particleSystem.Stop();
				gClickFX.particleSystem.Play();
			}
			
			NavHelpController tNavHelpController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetNavHelpContrl();
			if( null == tNavHelpController ) return;
			
			if(!tNavHelpController.IsEnableGotoDestination( moveObject.transform.position, pos )) return;

			// The unit's current sequence state decides how the super move is applied.
			OBJECT_STATE tOBJECT_STATE = _process.GetCurrentSequenceBlockType();
			switch(tOBJECT_STATE)
			{
			case OBJECT_STATE.none:
			// From none or Normal, as from the battle and skill states further down, both
			// TARGET_POS and CLICK_POS are recorded before StartSuperMove begins the move.
			case OBJECT_STATE.Normal:
				{
					moveObject.TARGET_POS = gClickFX;//! set Touch Position
					moveObject.CLICK_POS = pos;
					moveObject.StartSuperMove( pos );
				}
				break;
			// ReAction ignores the click, though the marker has already been moved and replayed
			// above.
			case OBJECT_STATE.ReAction:
				break;
			// While already super-moving only the nav destination changes, skipping repeats of the
			// same point, so the running move is redirected rather than restarted.
			case OBJECT_STATE.SuperNormal:
				{
					// same location, no check
			        if(moveObject.CLICK_POS != pos)
			        {
						moveObject.TARGET_POS = gClickFX;
						moveObject.CLICK_POS = pos;

						if(moveObject.NAVIAGENT.enabled == false)
						{
							moveObject.NAVIAGENT.enabled = true;
						}
						moveObject.NAVIAGENT.SetDestination(pos);
			        }
				}
				break;
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
				{
					moveObject.TARGET_POS = gClickFX;
					moveObject.CLICK_POS = pos;
					moveObject.StartSuperMove( pos );
				}
				break;
			}
		}
		/// <summary>
		/// The auto flag is forwarded to the BaseObject; with no character assigned nothing
		/// happens.
		/// </summary>
		public void SetAutoBattle(bool input)
		{
			if (_myCharacter != null) 
			{
				if (_baseObject == null) 
				{
					_baseObject = _myCharacter.GetComponent<BaseObject>();
				}
				_baseObject.CombatAutoFunc(input);
			}
		}
		/// <summary>
		/// Same forwarding as SetAutoBattle, for the auto-skill flag.
		/// </summary>
		public void SetAutoSkillBattle(bool input)
		{
			if (_myCharacter != null) 
			{
				if (_baseObject == null) 
				{
					_baseObject = _myCharacter.GetComponent<BaseObject>();
				}
				_baseObject.CombatAutoWithSkillFunc(input);
			}
		}
		// --------------------------------------------------------------------------------
		/// Actual movemnet occurs during the LateUpdate function
		// --------------------------------------------------------------------------------
		void LateUpdate () 
		{
			// All click input is handled here each frame; BaseObject and ObjectProcess are looked
			// up lazily until found.
			if(_myCharacter == null)
				return;
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}

			if( _process == null )
			{
				_process = _baseObject.gameObject.GetComponent<ObjectProcess>();
			}

			// [CHECK]: only hero set
			if(_baseObject.OBJECTKIND != OBJECT_KIND.HERO)
				return;

			// Clicks are ignored while the unit has no HP or its AI is stopped.
			if(!Enable_User_Click())
				return;

			// CamMove Set
			Check_Set_CamMove();

			// check time for touch
			bool bCheck = false;
			// bCheck is true only on the press frame; resetting fTouchCheckTime to 0 there makes
			// the held-drag branch start timing fresh on the next frame.
			if (Input.GetMouseButtonDown(0))
			{
				bCheck = true;
				fTouchCheckTime = 0.0f;
			}

			//left mouse down touch
			if(Input.GetMouseButton(0))
			{
				//Get position of the MAP RAY
				if(bCheck)
				{
					rRay = gCamera.ScreenPointToRay(Input.mousePosition);

					if(touchUI())
						return;

					// The ray length is the character-to-camera distance plus 30; a camera 20
					// units from the character gives a 50-unit ray.
					float dist = Vector3.Distance(_myCharacter.transform.position, gCamera.gameObject.transform.position);
					dist += 30.0f;

					//get rayHitList of off all possible colliders within the cast line.
					RaycastHit[] rayHitList = Physics.RaycastAll(rRay, dist);
					
					if(rayHitList.Length>0)
					{
						// Each index keeps the last matching hit in RaycastAll's unordered result,
						// so with several monsters under the cursor any one of them may win.
						int iMonsterIndex = -1;
						int	iTerrainIndex = -1;
						int iPvpPlayerIndex = -1;
						for(int i = 0; i < rayHitList.Length; i++)
						{
							if(rayHitList[i].collider.gameObject.tag == "Monster")
							{
								iMonsterIndex = i;
							}
							else if(rayHitList[i].collider.gameObject.tag == "NavMesh")
							{
								iTerrainIndex = i;
							}
							else if(rayHitList[i].collider.gameObject.tag == "Player")
							{
								// Player-tagged hits count only when their BaseObject is
								// OTHER_PVP; other Player-tagged colliders are ignored.
								BaseObject objBase = rayHitList[i].collider.gameObject.GetComponent<BaseObject>();
								if(objBase != null)
								{
									if(objBase.OBJECTKIND == OBJECT_KIND.OTHER_PVP)
									{
										iPvpPlayerIndex = i;
									}
								}
							}
						}
												
						// Priority runs PvP player, then monster, then terrain, so clicking an
						// enemy standing on the ground selects it instead of moving.
						if(iPvpPlayerIndex >= 0)
						{
							First_Touch_Process( rayHitList[iPvpPlayerIndex]);
							return;
						}
						else if(iMonsterIndex >= 0)
						{
							First_Touch_Process( rayHitList[iMonsterIndex]);
							return;
						}
						else if(iTerrainIndex >= 0)
						{
							// No Move, Chat Popup Check
							if(MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel(eSceneType.Battle, eUIPanelType.ChatMain))
							{
								// While the chat panel exists and is shown, terrain clicks do
								// nothing, though selecting enemies above still works.
								if(MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelChatMain.gameObject.activeSelf)
								{
									return;
								}
							}

							vHitPoint = rayHitList[iTerrainIndex].point;
							// for Super Move
							StartCharacterSuperMove( _baseObject, vHitPoint);
							return;
						}
					}
				}
				else
				{
					// SuperNormal State
					bool bTimeChk = false;
					// On held frames fTouchCheckTime throttles the raycast: the first held frame
					// stores Time.time, then another check runs only after more than 0.07 s, e.g.
					// stored at 1.00, next check past 1.07.
					if(fTouchCheckTime <= 0.0f)
					{
						fTouchCheckTime = Time.time;
						bTimeChk = true;
					}
					else
					{
						float fTimeGap = Time.time - fTouchCheckTime;
						if(fTimeGap > 0.07f)
						{
							fTouchCheckTime = Time.time;
							bTimeChk = true;
						}
					}

					if(bTimeChk)
					{
						OBJECT_STATE tOBJECT_STATE = _process.GetCurrentSequenceBlockType();
						// Dragging steers only while the unit is already in SuperNormal.
						if(tOBJECT_STATE == OBJECT_STATE.SuperNormal)
						{
							rRay = gCamera.ScreenPointToRay(Input.mousePosition);
							
							if(touchUI())
								return;
							
							float dist = Vector3.Distance(_myCharacter.transform.position, gCamera.gameObject.transform.position);
							dist += 30.0f;
							
							//get rayHitList of off all possible colliders within the cast line.
							RaycastHit[] rayHitList = Physics.RaycastAll(rRay, dist);
							
							if(rayHitList.Length>0)
							{
								int	iTerrainIndex = -1;
								for(int i = 0; i < rayHitList.Length; i++)
								{
									if(rayHitList[i].collider.gameObject.tag == "NavMesh")
									{
										iTerrainIndex = i;
										// Here the first NavMesh hit is taken and monsters are
										// ignored, so dragging never changes the target.
										break;
									}
								}
								
								if(iTerrainIndex >= 0)
								{
									if(iTerrainIndex < 0 || iTerrainIndex > (rayHitList.Length -1))
									{
										return;
									}

							        if(_baseObject.NAVIAGENT.enabled == false)
							        {
										_baseObject.NAVIAGENT.enabled = true;
							        }
							        vHitPoint = rayHitList[iTerrainIndex].point;

									// checking for path
									NavMeshPath path = new NavMeshPath();
									// The path is computed before committing; partial or invalid
									// paths leave the current destination and CLICK_POS unchanged.
									_baseObject.NAVIAGENT.CalculatePath(vHitPoint, path);
									if (path.status != NavMeshPathStatus.PathComplete)
									{
										return;
									}

							        // CLICK_POS is written only for complete paths, so it matches
							        // the agent's destination.
							        _baseObject.CLICK_POS = vHitPoint;
							        _baseObject.NAVIAGENT.SetDestination(_baseObject.CLICK_POS);									
								}
							}
						}
					}
				}
			} // end if(Input.GetMouseButton(0)) 

			if(Input.GetMouseButtonUp(0))
			{
				// Releasing the button resets the timer, so the next hold starts with an immediate
				// check.
				fTouchCheckTime = 0.0f;
			}
		}
		private void First_Touch_Process(RaycastHit hit)
		{
			if(hit.collider.gameObject == null)
				return;

			// The previous target's selection effect is hidden before TARGET is replaced.
			if(_baseObject.TARGET)
			{
				_baseObject.TARGET.GetComponent<BaseObject>().ShowSelectFX(false);
			}
			// TARGET always becomes the clicked object, and clearing TARGET_POS drops any move
			// marker goal.
			_baseObject.TARGET = hit.collider.gameObject; //set current character info, to target
            _baseObject.TARGET_POS = null;

            _baseObject.TARGET.GetComponent<BaseObject>().ShowSelectFX(true);
							
			// select
			if(_baseObject.SELECT_TARGET != null) // not empty variable
			{
				if(_baseObject.SELECT_TARGET == hit.collider.gameObject)
				{
					_baseObject.SELECT_TARGET = null;
				}
				else
				{
					_baseObject.SELECT_TARGET = hit.collider.gameObject;
				}
			}
			else
			{
				_baseObject.SELECT_TARGET = hit.collider.gameObject;
			}
			// The AI is told last, after TARGET and SELECT_TARGET hold their new values.
			_baseObject.Call_AI_UserTarget_Select();
		}
		private bool Enable_User_Click()
		{
			if (_baseObject == null) 
			{
				_baseObject = _myCharacter.GetComponent<BaseObject>();
			}

			// if Character died
			if(_baseObject.aspBase.HP <= 0)
				return false;
			
			// time stop!, renewed according to AI-related enemy units
			if(_baseObject.AI.GetAIStop())
				return false;
			
			return true;
		}
		/// <summary>
		/// Changes the target.
		/// </summary>
		/// <param name="TargetObj">Target object.</param>
		public void Change_Target_Object(GameObject TargetObj)
		{
			// All cached components are swapped in one step; a null argument keeps the current
			// unit.
			if(TargetObj != null)
			{
				MY_CHARACTER = TargetObj;
				_baseObject = TargetObj.GetComponent<BaseObject>();
				_charObject = TargetObj.GetComponent<CharacterObject>();
				_process = TargetObj.GetComponent<ObjectProcess>();
			}
		}
		/// auto battle
		//! false → start target move to "Solo"
		//! true → start Character or Pet To "AUTO"
		public void SetCombatAuto_ByFunc(bool bCheck)
		{
			// in lobby game scene ...
			if(toggleCombatAuto != null)
			{
				// find toggle in scene ..
				if(toggleCombatAuto != null)
				{
					// The change goes through the toggle's tempAutoBattle component; without that
					// component nothing happens.
					tempAutoBattle objTAB = toggleCombatAuto.GetComponent<tempAutoBattle>();
					if(objTAB != null)
					{
						objTAB.SetAutoBattle_ByOrder(bCheck);
					}
				}
			}
		}
		/// <summary>
		/// Set auto battle skill （skill in pet as well).
		/// </summary>
		public void SetCombatAutoWithSkill_ByFunc(bool bCheck)
		{
			// in lobby game scene ...
			if( toggleCombatAutoWithSkill != null )
			{
				// Same route as SetCombatAuto_ByFunc, using the auto-skill toggle's
				// tempAutoBattle.
				tempAutoBattle objTAB = toggleCombatAutoWithSkill.GetComponent<tempAutoBattle>();
				if(objTAB != null)
				{
					objTAB.SetAutoSkill_ByOrder(bCheck);
				}
			}
		}
		/// <summary>
		/// Checks the set cam move.
		/// </summary>
		void Check_Set_CamMove()
		{
			// camMove is fetched once through the stage controller's scene loader and cached;
			// while any link in that chain is missing it stays null and StartCharacterSuperMove
			// does not move.
			if(camMove == null)
			{
				StageController tController = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
				if(tController != null)
				{
					StageSceneLoader tLoader = tController.stageSceneLoaderContrl;
					if(tLoader != null)
					{
						camMove = tLoader.GetCamMove();
					}
				}
			}
		}
	}
}
