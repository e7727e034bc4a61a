/*
 * Drives one battle character (the player's hero, a friend, or a networked PvP or co-op opponent)
 * on top of BaseObject. Awake adds any missing helper component. Update runs recovery checks, two
 * of them at most every three seconds, that teleport a fallen, ringed-out or floating character to
 * the battlefield centre; it then places the HUD, clamps speed and halts super moves at gate
 * walls. Move, attack and skill requests are gated on the sequence block state PROCESS reports
 * and, when accepted, are queued as game actions or handed to SKILL. Damage and heal change
 * aspBase.HP and spawn timed HUD popups, zero HP starts the death sequence, and reserved skills
 * live in a small ranked array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


namespace DORTATIA
{

	public class CharacterObject : BaseObject
	{
		/// <summary>
		/// Created by the field initializer and bound in Awake through Character.Init(this). It
		/// holds the HUD prefabs, UI roots, materials and the NO_DAMAGE switch that the popup, HP
		/// and blink methods read.
		/// </summary>
		public CharacterStatusInfo Character = new CharacterStatusInfo( );
		
		/// <summary>
		/// These four are set only by InitUI; UpdateHPBar and the popup methods use the matching
		/// references inside Character instead.
		/// </summary>
		private GameObject goUIRoot;		// UI RootObject
		private GameObject goHPBar;
		private UnityEngine.UI.Image ImageHPBar;
		private Transform tChaDamageUI;

		private float	fShakeCamDurationTime	= 0.0f;
		private string 	sShakeCamFunctionName;

        /// <summary>
        /// Hashed once per instance so OnCollisionStay can compare against
        /// ANI.currentBaseState.nameHash without hashing the state path on every contact.
        /// </summary>
        private int knockback_KBLoop_AniHash = Animator.StringToHash("Knockback.KBLoop");

		// Init
		private Hashtable 	_cameraShake_L = new Hashtable();
		/// <summary>
		/// Awake replaces these empty tables with iTween argument sets. The three shake sets differ
		/// only in their onupdate callback, which picks a shake radius of 0.25, 0.6 or 1.2.
		/// </summary>
		private Hashtable	_cameraShake_M = new Hashtable();
		private Hashtable	_cameraShake_H = new Hashtable();
		/// <summary>
		/// Rebuilt in Awake to feed damageBlinkEffect a brightness that falls from 2 to 0.
		/// </summary>
		private Hashtable	_damageBlink = new Hashtable();

		/// <summary>
		/// Cached each frame by UpdateHPBar to turn viewport fractions into canvas units.
		/// </summary>
		private Rect		rectUIRoot;
		/// <summary>
		/// Shared by both popup methods and reset to zero whenever a popup asks for no jitter, so
		/// an old random offset never carries over to the next popup.
		/// </summary>
		private Vector3 	vDamageUIRandomPos	= Vector3.zero;
		private float		fCheckFrequencyTime = 0.0f;//체크주기 확인용 변수

		/// <summary>
		/// All three stay null until InitShaderSetting runs. While any one of them is null,
		/// InitShaderOptions returns without touching a renderer, for example when Shader.Find
		/// finds no shader with that name.
		/// </summary>
		private Shader _shaerOptionHigh;
		private Shader _shaerOptionMiddle;
		private Shader _shaerOptionLow;

		/// <summary>
		/// Resolved in Start from a child named Blob_Light; it may be null, so every use checks it
		/// first.
		/// </summary>
		private Transform _blob_Light;

		// Enemy가 Wall로 끼이는거 확인 Variable
		private Vector3 _Enemy2wallDir		= new Vector3();
		/// <summary>
		/// Scratch vectors reused by OnCollisionEnter when it pushes the character off a
		/// wall-pinned target; they carry no meaning between collisions.
		/// </summary>
		private Vector3	_Enemy2MeDir		= new Vector3();

		// For Falling
		private float		CHECK_INTERVALTIME				= 3.0f;
		/// <summary>
		/// When false, SetDamage still shows the number but leaves HP and ACCEPT_DAMAGE untouched.
		/// The zero-HP branch after it is still tested against the current HP.
		/// </summary>
		public bool 		ENABLE_DEATH {get;set;}
		/// <summary>
		/// Raised for the whole of Forced_Change_Position. Only Check_Falling_Status reads it, so
		/// it stops that check from starting a second teleport while one is in flight.
		/// </summary>
		private bool 		bForceMove_For_Falling			= false;
		
		// For AirWalk Status
		private bool 		bAirWalk_Status_Found		= false;
		/// <summary>
		/// Allowed vertical gap from the battlefield centre. With the centre at y 0, a character at
		/// y 2.5 exceeds it and one at y -1.5 does not.
		/// </summary>
		private float		AIRWALK_HEIGHT					= 2.0f;
		
		// For OutLine
		private float		fCheckRingOutTime			= 0.0f;
		/// <summary>
		/// Start stamps for the two three-second checks. Zero means the window has not started yet,
		/// and the next check stamps Time.time.
		/// </summary>
		private float		fAirWalkTime					= 0.0f;

		// For Character Type
		public bool 		IS_REAL_HERO {get;set;}
		/// <summary>
		/// IS_FRIEND decides whether a hero's death runs the full death sequence or is only traced;
		/// CHARACTER_TARGET picks the voice clips.
		/// </summary>
		public bool 		IS_FRIEND {get;set;}
		public Packet.DataType.eCharacterTarget 		CHARACTER_TARGET { get;set;}
		public MODEL_TYPE 		MODEL_TYPE { get;set;}
		
		/// <summary>
		/// ObjectKey, ObjectAI, ObjectBattle, ObjectProcess, ObjectSkill, ObjectAnimation,
		/// ObjectSkillSlot and NavMeshAgent are fetched and added when missing, while WEAPON and
		/// RIGID_BODY are only fetched and may stay null. Character.Init and the reserve array are
		/// set up only after all of these references exist.
		/// </summary>
		private void Awake( )
		{
			WEAPON		= GetComponent<ObjectWeapon>( );
			RIGID_BODY	= GetComponent<Rigidbody>( );
			NAVIAGENT	= gameObject.GetComponent<NavMeshAgent>();
			
			if( NAVIAGENT == null )
			{
				NAVIAGENT	= gameObject.AddComponent<NavMeshAgent>();
			}

			OBJECTKEY= gameObject.GetComponent<ObjectKey>();
			if( OBJECTKEY == null )
			{
				OBJECTKEY = gameObject.AddComponent<ObjectKey>();
			}
			
			AI	= gameObject.GetComponent<ObjectAI>();
			
			if( AI == null )
			{
				AI = gameObject.AddComponent<ObjectAI>();
			}
			
			BATTLE	= gameObject.GetComponent<ObjectBattle>();
			
			if( BATTLE == null )
			{
				BATTLE	= gameObject.AddComponent<ObjectBattle>();
			}
			
			// Creates PROCESS here, ahead of Start, because GetState, StartMove, StartStun and the
			// attack methods all read it.
			InitActionProcess();
			
			int iSkillMaxCount = 0;
			SKILL	= gameObject.GetComponent<ObjectSkill>();
			
			if( SKILL == null )
			{
				SKILL	= gameObject.AddComponent<ObjectSkill>();
			}
			
			ANI	= gameObject.GetComponent<ObjectAnimation>();
			
			if( ANI == null )
			{
				ANI	= gameObject.AddComponent<ObjectAnimation>();
			}
			
			SLOT	= gameObject.GetComponent<ObjectSkillSlot>();
			
			if( SLOT == null )
			{
				SLOT	= gameObject.AddComponent<ObjectSkillSlot>();
			}

			// OBJECTKIND stays NONE until it is set from outside; UI updates, death handling,
			// camera control and trace logging all branch on it.
			OBJECTKIND	= OBJECT_KIND.NONE;
			RESERVE_SKILLSLOT = SKILL_SLOT.NONE;
			REQUEST_SKILLSLOT_INDEX = SKILL_SLOT.NONE;

			Character.Init( this );

			// The reserve methods read only the first SKILL_RESERVECOUNT entries, so a new
			// character can hold one reserved skill out of three entries.
			SKILL_RESERVECOUNT = 1;
			SKILL_RESERVE_INFO = new SkillReserveInfo[3];

			// Every entry is created here, so Set_SkillReserve_Count can raise the count later
			// up to the array length.
			for( int i = 0; i < SKILL_RESERVE_INFO.Length; ++i )
			{
				SkillReserveInfo _SkillReserveInfo = new SkillReserveInfo( );

				if( _SkillReserveInfo != null )
				{
					SKILL_RESERVE_INFO[i] = _SkillReserveInfo;
				}
			}

			// Zero means no normal attack end has been recorded, which
			// Check_Melee_NormalAttack_IntervalTime treats as ready.
			NORMALATTACK_END_RECORDTIME = 0.0f;

			// Each shake tween runs a value from 0 to 1 over 0.8 s with easeOutBack. It ignores
			// time scale, so it still plays in slowed time, and it passes that value every frame
			// to the named setCameraShakePosition_ callback.
			_cameraShake_L	= iTween.Hash("from", 0.0f, "to", 1.0f, "ignoretimescale", true, "onupdatetarget", gameObject, "onupdate", "setCameraShakePosition_L", "easetype", iTween.EaseType.easeOutBack, "time", 0.8f, "oncompletetarget", gameObject);
			_cameraShake_M	= iTween.Hash("from", 0.0f, "to", 1.0f, "ignoretimescale", true, "onupdatetarget", gameObject, "onupdate", "setCameraShakePosition_M", "easetype", iTween.EaseType.easeOutBack, "time", 0.8f, "oncompletetarget", gameObject);
			_cameraShake_H	= iTween.Hash("from", 0.0f, "to", 1.0f, "ignoretimescale", true, "onupdatetarget", gameObject, "onupdate", "setCameraShakePosition_H", "easetype", iTween.EaseType.easeOutBack, "time", 0.8f, "oncompletetarget", gameObject);

			// The blink tween runs linearly from 2 to 0 in 0.01 s and calls damageBlinkEffect with
			// each brightness, so a hit flashes bright and returns to 0 almost at once.
			_damageBlink	= iTween.Hash("from", 2.0f, "to", 0.0f, "onupdatetarget", gameObject, "onupdate", "damageBlinkEffect", "easetype", iTween.EaseType.linear, "time", 0.01f, "oncompletetarget", gameObject);
		}
		
		/// <summary>
		/// Shaders are applied here only if InitShaderSetting already chose them before this first
		/// frame; otherwise InitShaderOptions returns and a later call must apply them.
		/// BATTLE.ReCalculate runs once, after all components from Awake exist.
		/// </summary>
		private void Start( )
		{
			if(null == camMain)
				camMain = Camera.main;

			_blob_Light = this.gameObject.transform.Find("Blob_Light");

			InitShaderOptions();
			
			BATTLE.ReCalculate();
			
			NORMAL_ATTACK_INDEX = 0;
		}

		//Character InitHeroSetting
		public void InitShaderSetting(STAGE_TYPE inputStageType, bool isEnemy = false)
		{
			// Picks the High, Middle and Low shader triplet: enemies in the three tower stage
			// types get the Chrome family, and every other case gets the Character family. The
			// method only stores the shaders for InitShaderOptions, and activating the GameObject
			// at the end lets Awake and Start run if it was inactive.
			if(inputStageType == STAGE_TYPE.ExamTower || inputStageType == STAGE_TYPE.OrdealTower || inputStageType == STAGE_TYPE.HonorTower)
			{
                // 시즌2에서 Chrome 은 Chrome_FallBack01 으로 Fallback... 

                if (isEnemy)
                {
                    _shaerOptionHigh    = Shader.Find("WeaponMaster/Chrome");
                    _shaerOptionMiddle  = Shader.Find("WeaponMaster/Chrome_FallBack01");
                    _shaerOptionLow     = Shader.Find("WeaponMaster/Chrome_FallBack02");
                }
                else
                {
                    _shaerOptionHigh    = Shader.Find("WeaponMaster/Character");
                    _shaerOptionMiddle  = Shader.Find("WeaponMaster/Character_FallBack01");
                    _shaerOptionLow     = Shader.Find("WeaponMaster/Character_FallBack02");
                }
			}
			else
			{
				_shaerOptionHigh	= Shader.Find("WeaponMaster/Character");
				_shaerOptionMiddle	= Shader.Find("WeaponMaster/Character_FallBack01");
				_shaerOptionLow		= Shader.Find("WeaponMaster/Character_FallBack02");
			}

			this.gameObject.SetActive(true);
		}

		//Character InitHeroSetting
		private void InitUI( )
		{
			// Builds an HP bar from the Panel_HPBarCharacter resource under the UI_Canvas_Battle
			// object. SetAsFirstSibling puts it first among the canvas children, so siblings after
			// it draw over it.
			goUIRoot = GameObject.Find("UI_Canvas_Battle");
			goHPBar = (GameObject)Instantiate( Resources.Load( "UI/Panel_HPBarCharacter", typeof(GameObject) ) as GameObject );

			goHPBar.transform.parent = goUIRoot.transform;
			goHPBar.transform.localScale = Vector3.one;
			goHPBar.transform.SetAsFirstSibling();

			ImageHPBar = goHPBar.transform.FindChild("Image_HP").GetComponent<UnityEngine.UI.Image>();
			this.tChaDamageUI		= this.gameObject.transform.FindChild("DamageNumText") as Transform;
		}
		
		/// <summary>
		/// Reads the global graphic quality option once and passes it to all three helpers, so
		/// skinned meshes, plain meshes and the blob light agree.
		/// </summary>
		public override void InitShaderOptions()
		{
			if(null == _shaerOptionHigh)
				return;

			if(null == _shaerOptionMiddle)
				return;

			if(null == _shaerOptionLow)
				return;

			GAME_OPTION_GRAPHIC_QUALITY currentGraphicQuality = MonoSingleton<GameOptions, DontDestroyable>.inst.GRAHPIC_QUALITY;

			_initShaderOptionsSkinnedMesh(currentGraphicQuality);
			_initShaderOptionsMesh(currentGraphicQuality);
			_initBlobLight(currentGraphicQuality);
		}

		/// <summary>
		/// Reading .material gives each renderer its own material instance, so changing its shader
		/// affects only this character and not the shared asset. Any quality value outside the
		/// three listed falls back to the High shader.
		/// </summary>
		private void _initShaderOptionsSkinnedMesh(GAME_OPTION_GRAPHIC_QUALITY inputQuality)
		{
			//SkinnedMesh
			SkinnedMeshRenderer[] skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
			int skinnedMeshRenderersCnt = skinnedMeshRenderers.Length;
			// With no skinned renderers the blob light is not touched here; _initBlobLight still
			// sets it afterwards.
			if(0 >= skinnedMeshRenderersCnt)
				return;

			for(int i = 0; i < skinnedMeshRenderersCnt; i++)
			{
				switch(inputQuality)
				{
				case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
					skinnedMeshRenderers[i].material.shader = _shaerOptionHigh;

					// The blob light is toggled once per renderer with the same value each pass,
					// matching what _initBlobLight sets afterwards.
					if(null != _blob_Light)
					{
						_blob_Light.gameObject.SetActive(true);
					}
					break;

				case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
					skinnedMeshRenderers[i].material.shader = _shaerOptionMiddle;

					if(null != _blob_Light)
					{
						_blob_Light.gameObject.SetActive(false);
					}
					break;

				case GAME_OPTION_GRAPHIC_QUALITY.LOW:
					skinnedMeshRenderers[i].material.shader = _shaerOptionLow;

					if(null != _blob_Light)
					{
						_blob_Light.gameObject.SetActive(false);
					}
					break;

				default:
					skinnedMeshRenderers[i].material.shader = _shaerOptionHigh;
					
					if(null != _blob_Light)
					{
						_blob_Light.gameObject.SetActive(true);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Same quality-to-shader mapping as the skinned pass, for MeshRenderer children, without
		/// touching the blob light.
		/// </summary>
		private void _initShaderOptionsMesh(GAME_OPTION_GRAPHIC_QUALITY inputQuality)
		{
			//Mesh
			MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
			int meshRenderersCnt = meshRenderers.Length;
			if(0 >= meshRenderersCnt)
				return;
			
			for(int i = 0; i < meshRenderersCnt; i++)
			{
				switch(inputQuality)
				{
				case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
					meshRenderers[i].material.shader = _shaerOptionHigh;
					break;
					
				case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
					meshRenderers[i].material.shader = _shaerOptionMiddle;
					break;
					
				case GAME_OPTION_GRAPHIC_QUALITY.LOW:
					meshRenderers[i].material.shader = _shaerOptionLow;
					break;
					
				default:
					meshRenderers[i].material.shader = _shaerOptionHigh;
					break;
				}
			}
		}

		/// <summary>
		/// High quality and any unlisted value show the blob light; Middle and Low hide it.
		/// </summary>
		private void _initBlobLight(GAME_OPTION_GRAPHIC_QUALITY inputQuality)
		{
			//blob_Light
			if(null == _blob_Light)
				return;
			
			if(null == _blob_Light.gameObject)
				return;
			
			ObjectShadow _ObjectShadow 	= GetComponent<ObjectShadow>();
			
			switch(inputQuality)
			{
			case GAME_OPTION_GRAPHIC_QUALITY.HIGH:
				_blob_Light.gameObject.SetActive(true);
				break;
				
			case GAME_OPTION_GRAPHIC_QUALITY.MIDDLE:
				_blob_Light.gameObject.SetActive(false);
				break;
				
			case GAME_OPTION_GRAPHIC_QUALITY.LOW:
				_blob_Light.gameObject.SetActive(false);
				break;
				
			default:
				_blob_Light.gameObject.SetActive(true);
				break;
			}
		}

		
		/// <summary>
		/// The falling, air-walk and ring-out recovery checks run before the HUD update. Velocity
		/// is clamped next, and the gate-wall check runs last, so it can reset the move target in
		/// the same frame.
		/// </summary>
		private void Update( )
		{
			Check_Falling_Status();
			
			Check_AirWalk_Status();
			
			Check_Arena_RingOutStatus();
			
			UpdateHPBar();
			
			VelocityLock();
			
			Click_Beyond_BattleGate_Process();
		}
		
		/// <summary>
		/// Runs every frame with no timer. A y at or below -35 counts as fallen, and the flag stops
		/// a second coroutine from starting while the first is still moving the character.
		/// </summary>
		private void Check_Falling_Status()
		{
			if( transform.position.y <= -35.0f && bForceMove_For_Falling == false )
			{
				StartCoroutine( Forced_Change_Position() );
			}
		}

		/// <summary>
		/// Runs at most once per CHECK_INTERVALTIME, and acts only in Arena or GuildMatchUpWeekdays
		/// stages. It casts a ray from the character to each attackable target. If the ray crosses
		/// an object named WallCollider and the character is farther from the battlefield centre
		/// than that target, the character is taken to be outside the ring and teleported back.
		/// </summary>
		private void Check_Arena_RingOutStatus()
		{
			if( fCheckRingOutTime <= 0.0f )
			{
				fCheckRingOutTime	= Time.time;
			}
			
			float 	fTimePassed	= Time.time - fCheckRingOutTime;
			
			// Example: stamped at 10.0, at 12.5 the 2.5 s passed is not over 3 and the check
			// returns; at 13.1 it runs and restamps to 13.1.
			if( fTimePassed <= CHECK_INTERVALTIME )
				return;

			fCheckRingOutTime	= Time.time;
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl == null )
				return;
			
			if( StageContrl.STAGE_INFO_DATA == null )
				return;
			
			BattleField BattleFieldInfo	= StageContrl.GetCurrentBattleField();
			
			if( BattleFieldInfo == null )
				return;

			// Waits until the current battlefield reports IsFirstLoad, so no teleport is triggered
			// before then.
			if( BattleFieldInfo.IsFirstLoad == false )
				return;
			
			if( aspBase.HP <= 0 )
				return;
			
			// For Arena
			if( StageContrl.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.Arena ||
			    StageContrl.STAGE_INFO_DATA.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays)
			{
				List<GameObject>	lObjs	= SKILL.GetAttackAbleObject();
				if( lObjs != null )
				{
					if( lObjs.Count > 0 )
					{
						for( int i = 0;  i < lObjs.Count; ++i )
						{
							if( lObjs[i] != null )
							{
								Vector3 AdjMonsterPos 			= lObjs[i].transform.position;
								// The target point is lifted 0.5, so the ray aims above the
								// target's pivot.
								AdjMonsterPos.y					= AdjMonsterPos.y + 0.5f;
								
								Vector3 	CheckRingOutDirection = AdjMonsterPos - gameObject.transform.position;
								float 		Distance		      = Vector3.Distance(gameObject.transform.position, AdjMonsterPos );
								
								// The ray length equals the distance to the target, so only
								// colliders lying between the two count.
								RaycastHit[] hits = Physics.RaycastAll( gameObject.transform.position, CheckRingOutDirection, Distance );
								if( hits.Length > 0 )
								{
									for( int j = 0; j < hits.Length; j++)
									{
										GameObject hitGameObj	= hits[j].collider.gameObject;
										
										if( hitGameObj != null && hitGameObj.name.Equals("WallCollider"))
										{
											Vector3 AdjCharacterPos 		= BattleFieldInfo.CENTER_POS;
											AdjCharacterPos.y				= AdjCharacterPos.y + 0.5f;
											
											float HeroToCenter	= Vector3.Distance( gameObject.transform.position, AdjCharacterPos );
											float ObjToCenter	= Vector3.Distance( AdjMonsterPos, AdjCharacterPos );
											
											// Example: the character is 9 from the centre, the
											// target is 4 from it and a wall lies between them.
											// Since 9 > 4, the character is the one outside, and
											// returning stops after one coroutine has started.
											if( HeroToCenter > ObjToCenter )
											{
												StartCoroutine( Forced_Change_Position() );
												
												Debug.Log( "Check_Arena_RingOutStatus Found Wall " + OBJECTKIND );
												return;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the same three-second throttle as the ring-out check and is skipped while a delayed
		/// re-check is pending. A height gap over AIRWALK_HEIGHT from the battlefield centre only
		/// arms the re-check; AirWalk_Time_Process teleports after three more seconds if the gap
		/// persists.
		/// </summary>
		private void Check_AirWalk_Status()
		{
			if( bAirWalk_Status_Found == true )
				return;
			
			if( fAirWalkTime <= 0.0f )
			{
				fAirWalkTime	= Time.time;		
			}
			
			float 	fTimePassed	= Time.time - fAirWalkTime;
			
			if( fTimePassed <= CHECK_INTERVALTIME )
				return;
			
			fAirWalkTime	= Time.time;		
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl == null )
				return;
			
			if( StageContrl.STAGE_INFO_DATA == null )
				return;
			
			BattleField BattleFieldInfo	= StageContrl.GetCurrentBattleField();
			
			if( BattleFieldInfo == null )
				return;
			
			if( BattleFieldInfo.IsFirstLoad == false )
				return;
			
			if( aspBase.HP <= 0 )
				return;
			
			// Characters inside a reaction sequence are skipped, so height changes during
			// reactions are not counted.
			if( PROCESS.Is_Reaction_In_SequenceProcess( ) )
				return;
			
			float 	fYDistance	= Mathf.Abs( gameObject.transform.position.y - BattleFieldInfo.CENTER_POS.y );
			
			if( fYDistance > AIRWALK_HEIGHT )
			{
				bAirWalk_Status_Found = true;
				StartCoroutine( AirWalk_Time_Process() );
			}
			else
			{
				bAirWalk_Status_Found = false;	
			}
		}

		
		/// <summary>
		/// Clears the pending flag and restarts the interval first, so Update's checks resume
		/// whatever this re-check finds. It then repeats the stage, HP and reaction guards before
		/// measuring the height again.
		/// </summary>
		private IEnumerator AirWalk_Time_Process()
		{
			yield return new WaitForSeconds(3.0f);
			
			bAirWalk_Status_Found 	= false;
			fAirWalkTime			= Time.time;
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null && StageContrl.STAGE_INFO_DATA  != null	)
			{
				BattleField CurrentBattleField	= StageContrl.GetCurrentBattleField();
				if( CurrentBattleField == null )
				{
					yield break;
				}
				
				if( aspBase.HP <= 0 )
				{
					yield break;
				}

				if( PROCESS.Is_Reaction_In_SequenceProcess( ) )
				{
					yield break;	
				}
				
				float 	YDistance	= Mathf.Abs( gameObject.transform.position.y - CurrentBattleField.CENTER_POS.y );
				
				if( YDistance > AIRWALK_HEIGHT )
				{
					StartCoroutine( Forced_Change_Position() );	
				} 
			}
		}

		
		/// <summary>
		/// Stops the AI and disables the nav agent so the agent does not drive the transform during
		/// the move. It places the character 0.5 above the battlefield centre, waits 0.5 s, then
		/// restores the agent and the AI. With no stage controller or battlefield, the character
		/// stays where it is but the pause still happens.
		/// </summary>
		private IEnumerator Forced_Change_Position()
		{
			bForceMove_For_Falling	= true;

			AI.SetAIStop( true );
			
			if( NAVIAGENT != null )
			{
				if( NAVIAGENT.enabled == true )
				{
					// The agent is stopped only while enabled, since Stop expects an active agent.
					NAVIAGENT.Stop();	
				}
				
				NAVIAGENT.enabled	= false;	
			}
			
			StageController StageContrl	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl != null)
			{
				BattleField BattleFieldInfo	= StageContrl.GetCurrentBattleField();

				if( BattleFieldInfo != null )
				{
					Vector3 NewPos 		= BattleFieldInfo.CENTER_POS;
					NewPos.y = NewPos.y + 0.5f;
					gameObject.transform.position 	= NewPos;
				}
			}
			yield return new WaitForSeconds( 0.5f );
			
			if( NAVIAGENT != null )
			{
				if( NAVIAGENT.enabled == false )
				{
					NAVIAGENT.enabled	= true;	
					
					// reset Destination
					NAVIAGENT.SetDestination(gameObject.transform.position);
				}
			}
			
			AI.SetAIStop( false );
			
			bForceMove_For_Falling	= false;

			yield return null;
		}
		
		/// <summary>
		/// Caps speed at 5 while keeping the direction; a velocity of (6, 0, 8) has magnitude 10
		/// and becomes (3, 0, 4).
		/// </summary>
		private void VelocityLock()
		{
			if( rigidbody.velocity.magnitude > 5.0f )
			{
				rigidbody.velocity = rigidbody.velocity.normalized * 5.0f;
			}	
		}
		
		/// <summary>
		/// Acts only during a SuperNormal move and while not every battle gate is open. A one-unit
		/// ray from 0.5 above the pivot, along the facing direction, looks for WallCollider. A hit
		/// sets CLICK_POS and DEST_POS to the current position, so the move target collapses to
		/// where the character stands.
		/// </summary>
		private void Click_Beyond_BattleGate_Process()
		{
			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType( );
			
			if( state == OBJECT_STATE.SuperNormal )
			{
				BattleGateController BattlgateContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetBattleGateContrl();
				
				if( BattlgateContrl != null )
				{
					if( BattlgateContrl.GetAllOpenFlag() )
					{
						return;	
					}
				}
				
				Vector3 Forward	= new Vector3( gameObject.transform.position.x,
				                              gameObject.transform.position.y + 0.5f,
				                              gameObject.transform.position.z );
				
				Vector3 direction = gameObject.transform.forward; // player's fwd = (0, 0, 1), so fwd is a normalized vector
				float distance = 1.0f;
				
				RaycastHit[] hits = Physics.RaycastAll( Forward, direction, distance );
				
				Vector3 CenterPos	= new Vector3( gameObject.transform.position.x,
				                                  gameObject.transform.position.y + 3.0f,
				                                  gameObject.transform.position.z );
				
				if( hits.Length > 0 )
				{
					for( int i= 0; i < hits.Length; i++)
					{
						GameObject hitGameObj	= hits[i].collider.gameObject;
						
						if( hitGameObj != null && hitGameObj.name.Equals("WallCollider"))
						{
							CLICK_POS			= gameObject.transform.position;
							DEST_POS			= CLICK_POS;
							return;
						}
					}
				}
			}
		}

		
		//Character UpdateUI in Update()
		private void UpdateHPBar( )
		{
		    // Places the battle info root over the character. The DamageNumText anchor's viewport
		    // position, 0 to 1 on each axis, is scaled by the UI root's rect size, so viewport
		    // (0.5, 0.25) on a 1280 by 720 rect becomes (640, 180).
		    if( null == Camera.main)
			    return;

			// Only Camera.main is checked; Character's damage anchor and UI root must already be
			// set.
			Character.vDamageUIPos = Camera.main.WorldToViewportPoint( Character.tChaDamageUI.position );

		    rectUIRoot = Character.gUIRoot.GetComponent<RectTransform>().rect;

		    Character.vDamageUIPos.x *= rectUIRoot.width;
		    Character.vDamageUIPos.y *= rectUIRoot.height;
		    // Z is zeroed so the anchored position stays in the canvas plane.
		    Character.vDamageUIPos.z  = 0.0f;

		    if(null != Character.gBattleInfoRoot)
			    Character.gBattleInfoRoot.GetComponent<RectTransform>().anchoredPosition3D = Character.vDamageUIPos;
		}

		// Character playDamageUI in SetDamage
		private void playHUDEvent( GameObject gInstObj, Transform tParent, string sText, float fPosRandomVal, float fLifeTime )
		{
			// DontDestroy 때문에 Destroy 된 이후, 꺼지지 않는 경우 대비 Active 처리
			if(false == this.gameObject.activeSelf)
				return;

			// The three references checked are the default damage ones, so a missing default
			// damage prefab or root also blocks heal, critical and spell popups.
			if(null == Character.gDamageUI || null == Character.tChaDamageUI || null == Character.gUIRoot)
				return;

			if(0.0f == fPosRandomVal)
			{
				vDamageUIRandomPos = Vector3.zero;
			}
			else
			{
				// Jitter is x in plus or minus r and y in plus or minus 0.2 r. With the default
				// damage radius of 40, x falls in -40..40 and y in -8..8.
				vDamageUIRandomPos.x = Random.Range(-fPosRandomVal, fPosRandomVal);
				vDamageUIRandomPos.y = Random.Range(-fPosRandomVal * 0.2f, fPosRandomVal * 0.2f);
			}

		    // Power
			Character.gDamage		    = (GameObject)Object.Instantiate(gInstObj);
			Character.txDamage			= Character.gDamage.transform.GetComponentInChildren<UnityEngine.UI.Text>( );
			Character.txDamage.text     = sText;

		    Character.rtUITransform	    = Character.gDamage.GetComponent<RectTransform>();
		    // Scale and anchored position are set after parenting, so the popup sits at the jitter
		    // offset in tParent's space, whatever values the prefab carried.
		    Character.gDamage.transform.SetParent( tParent );
		    Character.rtUITransform.localScale = Vector3.one;
		    Character.rtUITransform.anchoredPosition3D = vDamageUIRandomPos;

			StartCoroutine(turnoffDamageUI(fLifeTime, Character.gDamage)); // UT에서 Destory가 생각대로 된 것 같지 않아서 캐릭 부분도 오브젝트 삭제로 반영
		}

		// SKillIndex에 따라 이미지가 달린 Text UI가 보일때
		private void playHUDEvent_ImageIcon( GameObject gInstObj, Transform tParent, int index, string sText, float fPosRandomVal, float fLifeTime )
		{
			// DontDestroy 때문에 Destroy 된 이후, 꺼지지 않는 경우 대비 Active 처리
			if(false == this.gameObject.activeSelf)
				return;
			
			if(null == Character.gDamageUI || null == Character.tChaDamageUI || null == Character.gUIRoot)
				return;
			
			if(0.0f == fPosRandomVal)
			{
				vDamageUIRandomPos = Vector3.zero;
			}
			else
			{
				vDamageUIRandomPos.x = Random.Range(-fPosRandomVal, fPosRandomVal);
				vDamageUIRandomPos.y = Random.Range(-fPosRandomVal * 0.2f, fPosRandomVal * 0.2f);
			}

			// SpellName
			Character.gDamage		    = (GameObject)Object.Instantiate(gInstObj);
			Character.txDamage			= Character.gDamage.transform.GetComponentInChildren<UnityEngine.UI.Text>( );
			Character.txDamage.text     = sText;

			//Icon Image 처리
			Transform tTargetIconImageTransform = Character.gDamage.transform.Find("Animation/Group_SpellSet/Image_SpellIcon");
			// Adds an icon to the same flow as playHUDEvent: the sprite LoadIcon_Spell returns for
			// index goes into the Image at this path and is shown. If the path, the Image or the
			// sprite is missing, the popup still appears with text only.
			if(null != tTargetIconImageTransform)
			{
				UnityEngine.UI.Image		UIImageSpellIconImage			= tTargetIconImageTransform.gameObject.GetComponent<UnityEngine.UI.Image>();
				if(null != UIImageSpellIconImage)
				{
					// Icon Sprite Replace
					Sprite		IconSprite			= MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Spell(index);
					if(null != IconSprite)
					{
						UIImageSpellIconImage.sprite 		= IconSprite;
						UIImageSpellIconImage.gameObject.Show();
					}
				}
			}

		    Character.rtUITransform	    = Character.gDamage.GetComponent<RectTransform>();
		    Character.gDamage.transform.SetParent( tParent );
		    Character.rtUITransform.localScale = Vector3.one;
		    Character.rtUITransform.anchoredPosition3D = vDamageUIRandomPos;

			StartCoroutine(turnoffDamageUI(fLifeTime, Character.gDamage)); // UT에서 Destory가 생각대로 된 것 같지 않아서 캐릭 부분도 오브젝트 삭제로 반영
		}

		///// CAHNGE UI
		/// 힐
		private void playDamageUI_Heal( string sDamageVal )
		{
			// Heal numbers get a plus sign, no jitter and a 2 s lifetime.
			playHUDEvent( Character.gDamageUI_Heal, Character.gUIRoot_Heal.transform, "+" + sDamageVal, 0.0f, 2.0f);
		}

		/// 디폴트 데미지
		private void playDamageUI( string sDamageVal )
		{
			// Normal hits are the only popups given jitter, radius 40, so numbers from rapid hits
			// do not land on the same spot.
			playHUDEvent( Character.gDamageUI, Character.gUIRoot_Normal.transform, sDamageVal, 40.0f, 2.0f);
		}

		/// 크리티컬 데미지
		private void playDamageUI_Critical( string sDamageVal )
		{
			// Criticals use their own prefab and root, without jitter.
			playHUDEvent( Character.gDamageUI_Critical, Character.gUIRoot_Critical.transform, sDamageVal, 0.0f, 2.0f);
		}

		/// <summary>
		/// Spell text stays 3 s, one second longer than damage numbers.
		/// </summary>
		public override void playSpellTextUI( string SpellName, Color inputcolor )
		{	
			playHUDEvent( Character.gSpellTextUI, Character.gUIRoot_SpellText.transform, SpellName, 0.0f, 3.0f);
		}

		// 스펠(디버프가 아닌) 이름
		public override void playSpellTextUI_ForBeneficial( int index, string SpellName )
		{
			playHUDEvent_ImageIcon(Character.gSpellTextUI, Character.gUIRoot_SpellText.transform, index, SpellName, 0.0f, 3.0f);
		}

		// 스펠(Harm인) 이름
		public override void playSpellTextUI_ForHarm( int index, string SpellName )
		{
			playHUDEvent_ImageIcon(Character.gSpellTextUI_Harm, Character.gUIRoot_SpellText.transform, index, SpellName, 0.0f, 3.0f);
		}
		
		// 명중에 대한 텍스트 시스템
		public override void playSpellTextUI_ACC( int index, string AccName )
		{
			// Accuracy text is parented under the critical root rather than the spell text root
			// and carries no icon.
			playHUDEvent( Character.gSpellTextUI_ACC, Character.gUIRoot_Critical.transform, AccName, 0.0f, 3.0f);	
		}

		/// <summary>
		/// Resist and immune texts share the spell text root and show the spell's icon.
		/// </summary>
		public override void playSpellTextUI_Resist( int index, string SpellName )
		{
			playHUDEvent_ImageIcon(Character.gSpellTextUI_Resist, Character.gUIRoot_SpellText.transform, index, SpellName, 0.0f, 3.0f);
		}

		public override void playSpellTextUI_Immune( int index, string SpellName )
		{
			playHUDEvent_ImageIcon(Character.gSpellTextUI_Immune, Character.gUIRoot_SpellText.transform, index, SpellName, 0.0f, 3.0f);
		}
		
		/// <summary>
		/// Hides the popup after fDelay and destroys it after another fDelay, the same steps as
		/// turnoffDamageUI.
		/// </summary>
		private IEnumerator turnoffDamageUI2( float fDelay, GameObject goDamageUI )
		{
			yield return new WaitForSeconds(fDelay);
			
			if(null != goDamageUI)
				goDamageUI.SetActive(false);
			
			yield return new WaitForSeconds(fDelay);
			
			if(null != goDamageUI)
				Destroy(goDamageUI);
		}
		
		/// <summary>
		/// Only the GameObject's layer changes; colliders stay enabled, so what each layer collides
		/// with depends on the project's layer collision settings.
		/// </summary>
		public override void SetColliderActive( bool flag )
		{
			if( flag == true )
			{
				gameObject.layer 	= 8;
			}
			else
			{
				gameObject.layer 	= 12;
			}
		}

		/// <summary>
		/// Called from Awake; adds ObjectProcess when it is missing, so PROCESS holds a component
		/// once Awake has run.
		/// </summary>
		public override void InitActionProcess()
		{
			//ObjectProcess
			PROCESS = gameObject.GetComponent<ObjectProcess>();
			
			if( PROCESS == null )
			{
				PROCESS = gameObject.AddComponent<ObjectProcess>();
			}
		}

		public override void AddAttackableTarget( GameObject Obj )
		{
			SKILL.Add_Attackable_Object( Obj );
		}
		
		/// <summary>
		/// TARGET is cleared first when it is the removed object, so the character does not keep
		/// aiming at it.
		/// </summary>
		public override void RemoveAttackableTarget( GameObject Obj)
		{
			if( TARGET == Obj )
			{
				TARGET	= null;
			}
			
			SKILL.Remove_Attackable_Object( Obj );
		}	
		
		
		public override void RemovAllAttackableTarget( )
		{
			SKILL.RemoveAllAttackableMonster( );
		}
		
		public override List<GameObject> GetAttackableTargets( )
		{
			return SKILL.GetAttackalbeMonsters( );
		}
		
		public override GameObject GetNearestDistanceAttackerObject( GameObject basepos )
		{
			return 	SKILL.GetNearestDistanceAttackerObject( basepos );
		}
		
		public override GameObject GetNearestMaxRangeAttackerObject( GameObject basepos )
		{
			return	SKILL.GetNearestMaxRangeAttackerObject( basepos );
		}

		/// <summary>
		/// Leaves TARGET unchanged when no attackable object is found.
		/// </summary>
		public override void NextTarget( )
		{

			GameObject NearestObject = GetNearestMaxRangeAttackerObject( gameObject );
			
			if( NearestObject != null )
			{
				TARGET	= NearestObject;
			}
		}

		/// <summary>
		/// Returns none before PROCESS exists, so callers see a neutral state instead of a null
		/// reference.
		/// </summary>
		public override OBJECT_STATE GetState( )
		{
			if(null == PROCESS)
				return OBJECT_STATE.none;

			OBJECT_STATE state = PROCESS.GetCurrentSequenceBlockType();
			
			return state;
		}
		
		public override float GetSpeed( )
		{
			float speed	= ANI.GetAnimFloat( ANIMATION.Speed );
			
			return speed;
		}
		
		/// <summary>
		/// Physics speed, as opposed to GetSpeed, which reads the animator's Speed parameter.
		/// </summary>
		public override float GetSpeedForRigdbody( )
		{
			float speed	= RIGID_BODY.velocity.magnitude;
			
			return speed;
		}
		
		public override bool IsBattle( )
		{
			bool	Attack = ANI.GetAnimBool( ANIMATION.Attack );
			
			return Attack;
		}
		
		public override bool IsSkillBattle( )
		{
			return false;
		}

		
		public override int GetSkillforSkillSlot( SKILL_SLOT slotindex )
		{
			return SLOT.GetSkillIndex( slotindex );
		}
		
		public override WEAPON_TYPE GetSkillClassforSkillSlot( SKILL_SLOT slotindex )
		{
			return SLOT.GetSkillWeapon( slotindex );
		}

		
		/// <summary>
		/// An AI stop blocks moving, except while an arena is active and in a phase other than
		/// FIGHT, END_FIGHT or SHOW_RESULT. A running Normal move or any busy state refuses the
		/// request. With bNormalAttackCancel, a Battle state cancels the normal attack and
		/// proceeds. States not listed, such as none and SuperNormal, fall through to queueing a
		/// new Normal-type nav move.
		/// </summary>
		public override bool StartMove( Vector3 pos, bool bNormalAttackCancel = false, bool bTowardBattleField = false )
		{
			if( PROCESS == null )
				return false;
			
			// Trace: with the AI stopped, an active arena and phase FIGHT, the method returns
			// false; any other phase continues. No arena controller, or an inactive arena, returns
			// false.
			if( AI.GetAIStop() )
			{
				ArenaController ArenaContrl	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetArenaContrl();	
				
				if( ArenaContrl != null )	
				{
					if( ArenaContrl.GetArenaStatus() == true )
					{
						ARENA_PHASE phase 	= ArenaContrl.GetArenaPhase();
						
						switch( phase )
						{
						case ARENA_PHASE.FIGHT:
						case ARENA_PHASE.END_FIGHT:
						case ARENA_PHASE.SHOW_RESULT:
							return false;
						}
					}
					else
					{
						return false;	
					}
				}
				else
				{
					return false;	
				}
			}
			
			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
			
			if( bNormalAttackCancel == false )
			{
				switch( state )
				{
				case OBJECT_STATE.Normal:
					{
						return false;
					}
				case OBJECT_STATE.Battle:
				case OBJECT_STATE.SkillPre:
				case OBJECT_STATE.SkillBattle:
				case OBJECT_STATE.ImMovable:
				case OBJECT_STATE.ReAction:
				case OBJECT_STATE.Death:
					{
						return false;
					}
				}
			}
			else	// bNormalAttackCancel == true : Clear Process
			{
				switch( state )
				{
				case OBJECT_STATE.Normal:
					{
						return false;
					}
				case OBJECT_STATE.Battle:
					{
						PROCESS.Do_Cancel_NormalAttack( );
						
						break;
					}
				case OBJECT_STATE.SkillPre:
				case OBJECT_STATE.SkillBattle:
				case OBJECT_STATE.ImMovable:
				case OBJECT_STATE.ReAction:
				case OBJECT_STATE.Death:
					{
						return false;
					}
				}
			}

			// A fresh GameActionNavMove instance is made per request. Type and the battlefield
			// flag are set before Init(this), and then PROCESS queues it.
			GameActionNavMove	navMove = ScriptableObject.CreateInstance<GameActionNavMove>();
			navMove.Type						= OBJECT_STATE.Normal;
			navMove.SetTowardBattleField( bTowardBattleField );
			navMove.Init( this );
			PROCESS.AddSequenceGameAction(navMove);
			
			return true;
		}
		
		/// <summary>
		/// Relies on OBJECT_STATE ordering: ImMovable and every state after it refuse. Queued
		/// Normal moves are removed first, so the super move replaces them.
		/// </summary>
		public override bool StartSuperMove( Vector3 pos )
		{
			if( PROCESS == null )
				return false;
			
			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
			
			if( state >= OBJECT_STATE.ImMovable)
				return false;

			if( AI.GetAIStop() )
				return false;
			
			if( aspBase.HP <= 0 )
				return false;
			
			PROCESS.RemoveTargetProcessState( OBJECT_STATE.Normal );
			
			GameActionNavMove	navMove = ScriptableObject.CreateInstance<GameActionNavMove>();
			navMove.Type						= OBJECT_STATE.SuperNormal;
			navMove.Init( this );
			PROCESS.AddSequenceGameAction(navMove);
			
			return true;
		}
		
		
		/// <summary>
		/// Each guard returns silently; the last two are the shared normal-attack interval and a
		/// boss entrance in progress. When all of them pass, the normal-attack slot becomes current
		/// and SKILL starts it. A trace then records the skill index of normal attack
		/// NORMAL_ATTACK_INDEX.
		/// </summary>
		public override void StartNormalAttack()
		{
			if( PROCESS == null )
				return;

			if (false == PROCESS.IsEnableNormalSkillUse())
				return;

			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
			
			if( state >= OBJECT_STATE.Battle )
				return;
			
			if( state >= OBJECT_STATE.ImMovable )
				return;
			
			if( AI.GetAIStop() == true )
				return;
			
			if( TARGET == null )
			{
				return;
			}
			
			if( PROCESS.Find_BattleProcess_InSequenceBlock( ) )
			{
				return;
			}
			
			if( Check_Melee_NormalAttack_IntervalTime( ) == false )
			{
				return;	
			}
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null	)
			{
				if( StageContrl.Is_Incomming_Boss_Status( ) == true )	
				{
					return;
				}
			}
			
			SKILL.CURRENT_SKILL_SLOT	= SKILL_SLOT.NORMAL_ATTACK;	

			SKILL.StartNormalSkill();

			PlayTraceInfo TraceInfo						= new PlayTraceInfo();
			TraceInfo.Kind								= GAMEPLAY_KIND.HERO_NORMALSKILL_USE;
			TraceInfo.U_Index							= (int)SLOT._normalAttackSlot[ NORMAL_ATTACK_INDEX].Skillindex;
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( TraceInfo );			
		}

		/// <summary>
		/// With skills reserved, a queued battle block is dropped and a normal attack in none,
		/// Normal or Battle is cancelled so the skill cuts in; SkillPre and SkillBattle refuse.
		/// With nothing reserved, a Battle-or-higher state or a queued battle block refuses. After
		/// the AI, target and boss guards pass, the skill starts and the used slot leaves the
		/// reserve queue.
		/// </summary>
		public override bool StartSkill(SKILL_SLOT skillSlot)
		{
			if( PROCESS == null )
				return false;
			
			if( false == PROCESS.IsEnableSkillUse() )
				return false;
			
			if( IsExistReserveSkill() == true )
			{
				if( PROCESS.Find_BattleProcess_InSequenceBlock()== true)
				{
					PROCESS.Clear_Reserve_SequenceGameAction();
				}
					
				OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
				
				switch( state )
				{
				case OBJECT_STATE.none:
				case OBJECT_STATE.Normal:
					PROCESS.Do_Cancel_NormalAttack();
					break;
					
				case OBJECT_STATE.Battle:
					if( PROCESS.GetCurrentProcessBlock() != null )
					{
						// 기본 공격 도중 실행 되어야 할 경우에 대해서 추가
						PROCESS.Do_Cancel_NormalAttack();
					}
					break;
					
				case OBJECT_STATE.SkillPre:
				case OBJECT_STATE.SkillBattle:
					return false;
				}
			}
			else
			{
				OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
				if( state >= OBJECT_STATE.Battle )
					return false;
				
				if( PROCESS.Find_BattleProcess_InSequenceBlock()== true)
				{
					return false;
				}
			}
			
			if( AI.GetAIStop() )
				return false;
			
			if( TARGET == null )
				return false;

			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null	)
			{
				if( StageContrl.Is_Incomming_Boss_Status( ) == true )	
				{
					return false;
				}
			}
			
			SKILL.CURRENT_SKILL_SLOT	= skillSlot;

			SkillSlot	CurrentSkillCoolTime = SLOT.GetSkillSlot(SKILL.CURRENT_SKILL_SLOT);
			if( CurrentSkillCoolTime != null )
			{
				// Only entries whose SpellIndex is Spell_1306 are zeroed; other add-time entries
				// on the slot are kept.
				for( int i = 0; i < CurrentSkillCoolTime.AddTimeList.Count; i++ )
				{
					if( CurrentSkillCoolTime.AddTimeList[i] != null &&
						CurrentSkillCoolTime.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Spell_1306 )
					{
						CurrentSkillCoolTime.AddTimeList[i].fValue = 0.0f;
					}
				}
			}
			// AddTime 넣었다가 사용 후 강제 초기화
			
			SKILL.StartSkill();

			Set_Attack_Start();
			
			
			// Passive spell 처리 구간
			IGameAction	PassiveSpell	= PROCESS.GetPassive( SPELL_TYPE_INDEX.Spell_11001 );	// 쿨타임 감소
			
			if( PassiveSpell != null )
			{
				// Runs the passive on every successful skill start, when the character has that
				// passive.
				PassiveSpell.KeepExcute( gameObject );
			}
			
			RESERVE_SKILLSLOT = SKILL_SLOT.NONE;
			// true removes this slot from the reserve queue and shifts the remaining ranks down.
			Set_ReserveSkill_Info( skillSlot, true );
			
			if( StageContrl != null	)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.RefreshSkillReserveUI();
			}

			// Auto-combat heroes record the slot as their latest request; Start_Other_Skill
			// records it for every caller.
			if( OBJECTKIND == OBJECT_KIND.HERO && COMBAT_AUTO_WITH_SKILL == true )
			{
				REQUEST_SKILLSLOT_INDEX = skillSlot;
			}
			
			return true;
		}

		/// <summary>
		/// Same gates as StartNormalAttack without the separate ImMovable check, for networked
		/// co-op and PvP characters. The trace kind follows OBJECTKIND and keeps its default for
		/// any other kind.
		/// </summary>
		public void Start_Other_NormalAttack( )
		{
			if( PROCESS == null )
				return;

			if( false == PROCESS.IsEnableNormalSkillUse() )
				return;
			
			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
			
			if( state >= OBJECT_STATE.Battle )
				return;
			
			if( AI.GetAIStop() == true )
				return;
			
			if( TARGET == null )
			{
				return;
			}
			
			if( PROCESS.Find_BattleProcess_InSequenceBlock( ) )
			{
				return;
			}
			
			
			if( Check_Melee_NormalAttack_IntervalTime( ) == false )
			{
				return;	
			}
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null	)
			{
				if( StageContrl.Is_Incomming_Boss_Status( ) == true )	
				{
					return;
				}
			}
			
			SKILL.CURRENT_SKILL_SLOT	= SKILL_SLOT.NORMAL_ATTACK;	
			
			SKILL.StartNormalSkill();

			PlayTraceInfo TraceInfo						= new PlayTraceInfo();

			if( OBJECTKIND == OBJECT_KIND.OTHER_COOP )
			{
				TraceInfo.Kind = GAMEPLAY_KIND.COOP_NORMALSKILL_USE;
			}
			else if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
			{
				TraceInfo.Kind = GAMEPLAY_KIND.PVP_NORMALSKILL_USE;
			}			
			
			TraceInfo.U_Index							= (int)SLOT._normalAttackSlot[ NORMAL_ATTACK_INDEX].Skillindex;
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( TraceInfo );					
		}
		
		/// <summary>
		/// Unlike StartSkill, it ignores the reserve queue: any Battle-or-higher state or queued
		/// battle block refuses. On success it always sets REQUEST_SKILLSLOT_INDEX and traces the
		/// started skill's index.
		/// </summary>
		public bool Start_Other_Skill( SKILL_SLOT skillSlot )
		{
			if( PROCESS == null )
				return false;

			if( false == PROCESS.IsEnableSkillUse() )
				return false;
			
			OBJECT_STATE	state = PROCESS.GetCurrentSequenceBlockType();
			
			if( state >= OBJECT_STATE.Battle )
				return false;
			
			if( AI.GetAIStop() )
				return false;
			
			if( TARGET == null )
				return false;
			
			if( PROCESS.Find_BattleProcess_InSequenceBlock()== true)
			{
				return false;
			}
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null	)
			{
				if( StageContrl.Is_Incomming_Boss_Status( ) == true )	
				{
					return false;
				}
			}
			
			SKILL.CURRENT_SKILL_SLOT	= skillSlot;

			SkillSlot	CurrentSkillCoolTime = SLOT.GetSkillSlot(SKILL.CURRENT_SKILL_SLOT);
			if( CurrentSkillCoolTime != null )
			{
				for( int i = 0; i < CurrentSkillCoolTime.AddTimeList.Count; i++ )
				{
					if( CurrentSkillCoolTime.AddTimeList[i] != null &&
						CurrentSkillCoolTime.AddTimeList[i].SpellIndex == SPELL_TYPE_INDEX.Spell_1306 )
					{
						CurrentSkillCoolTime.AddTimeList[i].fValue = 0.0f;
					}
				}
			}
			// AddTime 넣었다가 사용 후 강제 초기화
			
			SKILL.StartSkill();
			
			Set_Attack_Start();
			
			RESERVE_SKILLSLOT = SKILL_SLOT.NONE;
			
			// Passive spell 처리 구간
			IGameAction	PassiveSpell	= PROCESS.GetPassive( SPELL_TYPE_INDEX.Spell_11001 );	// 쿨타임 감소
			
			if( PassiveSpell != null )
			{
				PassiveSpell.KeepExcute( gameObject );
			}
			
			REQUEST_SKILLSLOT_INDEX = skillSlot;
			
			PlayTraceInfo TraceInfo						= new PlayTraceInfo();
			
			if( OBJECTKIND == OBJECT_KIND.OTHER_COOP )
			{
				TraceInfo.Kind = GAMEPLAY_KIND.COOP_SKILL_USE;
			}
			else if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
			{
				TraceInfo.Kind = GAMEPLAY_KIND.PVP_SKILL_USE;
			}			
			
			SkillSlot	CurrentSkillInfo = SLOT.GetSkillSlot(SKILL.CURRENT_SKILL_SLOT);

			if( CurrentSkillInfo != null )
			{
				TraceInfo.U_Index							= (int)CurrentSkillInfo.Skillindex;
			}
			MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( TraceInfo );					
			
			return true;
		}

		
		/// 카메라 관련 변수가 BaseObject에 있으면 모든 객체에 Variable이 생기니 그걸 방지.
		/// 그리고 CharacterObject Component를 따로 추가해야지 그에 해당하는 처리를 하는 방식으로 변경해야 할듯.
		public override void SetSkillCamera( CAMERA_POSITION camerapos )
		{
			if( null == camMain )
				camMain = Camera.main;

			// Only a HERO moves the camera. Bip001 aims CameraMove at the pelvis bone found by the
			// path Bip001/Bip001 Pelvis; any other position aims at the character's own transform.
			if( OBJECTKIND != OBJECT_KIND.HERO )
				return;

			Transform cameraRoot = camMain.transform.root;
			
			if( cameraRoot == null )
				return;
			
			CameraMove 		CamMove = cameraRoot.gameObject.GetComponent<CameraMove>( );
			
			if( CamMove == null )
				return;
			
			if( camerapos == CAMERA_POSITION.Bip001 )
			{
				CamMove.CAMERA_LOOKAT = gameObject.transform.FindChild( "Bip001/Bip001 Pelvis" );
			}
			else
			{
				CamMove.CAMERA_LOOKAT = gameObject.transform;
			}
		}
		
		/// <summary>
		/// Unity cannot start coroutines on inactive objects, hence the first guard. The shake then
		/// runs only while the CAMERA_SHAKE option's integer value is 0.
		/// </summary>
		public override void PlayCameraShake( int IEventID, float fDelay = 0.0f )
		{
			if(false == this.gameObject.activeSelf)
				return;

			if((int)MonoSingleton<GameOptions, DontDestroyable>.inst.CAMERA_SHAKE == 0)
				StartCoroutine( _playCameraShake( IEventID, fDelay ) );
		}

		/// <summary>
		/// Random.Range with int bounds excludes the upper bound, so iRandomIndex is 0 or 1 and
		/// picks one of two clips with equal odds. Targets not listed play nothing.
		/// </summary>
		public void PlayVoiceBattleStart()
		{
			int iRandomIndex = Random.Range(0, 2);

			switch(CHARACTER_TARGET)
			{
			case Packet.DataType.eCharacterTarget.Ed:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Ed_Battle_Start_1 : SoundResource.Voice_Ed_Battle_Start_2, 0.3f));
				break;

			case Packet.DataType.eCharacterTarget.Siren:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Siren_Battle_Start_1 : SoundResource.Voice_Siren_Battle_Start_2, 0.3f));
				break;

			case Packet.DataType.eCharacterTarget.Cain:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Cain_Battle_Start_1 : SoundResource.Voice_Cain_Battle_Start_2, 0.3f));
				break;

			case Packet.DataType.eCharacterTarget.Rena:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Rena_Battle_Start_1 : SoundResource.Voice_Rena_Battle_Start_2, 0.3f));
				break;
			}
		}

		public void PlayVoiceBattleClear()
		{
			int iRandomIndex = Random.Range(0, 2);
			
			switch(CHARACTER_TARGET)
			{
			case Packet.DataType.eCharacterTarget.Ed:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Ed_Battle_Clear_1 : SoundResource.Voice_Ed_Battle_Clear_2, 0.3f));
				break;
				
			case Packet.DataType.eCharacterTarget.Siren:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Siren_Battle_Clear_1 : SoundResource.Voice_Siren_Battle_Clear_2, 0.3f));
				break;
				
			case Packet.DataType.eCharacterTarget.Cain:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Cain_Battle_Clear_1 : SoundResource.Voice_Cain_Battle_Clear_2, 0.3f));
				break;
				
			case Packet.DataType.eCharacterTarget.Rena:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(
					iRandomIndex == 0 ? SoundResource.Voice_Rena_Battle_Clear_1 : SoundResource.Voice_Rena_Battle_Clear_2, 0.3f));
				break;
			}
		}

		/// <summary>
		/// Each target maps to one fixed sound id; other targets play nothing.
		/// </summary>
		public void PlayVoiceDeath()
		{
			switch(CHARACTER_TARGET)
			{
			case Packet.DataType.eCharacterTarget.Ed:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3005, 1.5f));
				break;
				
			case Packet.DataType.eCharacterTarget.Siren:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3011, 1.5f));
				break;
				
			case Packet.DataType.eCharacterTarget.Cain:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3017, 1.5f));
				break;
				
			case Packet.DataType.eCharacterTarget.Rena:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3023, 1.5f));
				break;
			}
		}

		/// <summary>
		/// Same mapping pattern as PlayVoiceDeath, with a different id per target and 0 as the
		/// second argument.
		/// </summary>
		public void PlayVoiceLevelUp()
		{
			switch(CHARACTER_TARGET)
			{
			case Packet.DataType.eCharacterTarget.Ed:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3006, 0));
				break;
				
			case Packet.DataType.eCharacterTarget.Siren:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3012, 0));
				break;
				
			case Packet.DataType.eCharacterTarget.Cain:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3018, 0));
				break;
				
			case Packet.DataType.eCharacterTarget.Rena:
				StartCoroutine(MonoSingleton<SoundManager, DontDestroyable>.inst.PlaySFX(3024, 0));
				break;
			}
		}
		
		/// <summary>
		/// PlayCameraShake always supplies the delay, so the 1.0 default does not apply on that
		/// path. Events 1, 2 and 3 choose the light, medium and heavy table, and any other id falls
		/// back to light.
		/// </summary>
		private IEnumerator _playCameraShake( int IEventID, float fDelay = 1.0f )
		{
			yield return new WaitForSeconds(fDelay);
			
			switch(IEventID)
			{
			case 1:
				iTween.ValueTo(this.gameObject, _cameraShake_L);
				break;

			case 2:
				iTween.ValueTo(this.gameObject, _cameraShake_M);
				break;

			case 3:
				iTween.ValueTo(this.gameObject, _cameraShake_H);
				break;
			default:
				iTween.ValueTo(this.gameObject, _cameraShake_L);
				break;
			}
		}
		
		/// <summary>
		/// Vector3.Lerp clamps t to 0..1 and a fresh random point is drawn each frame. The camera's
		/// parent therefore jumps within radius 0.25 at the start and settles at zero as the tween
		/// nears 1, while easeOutBack's overshoot past 1 just holds the offset at zero.
		/// </summary>
		private void setCameraShakePosition_L( float fLerp )
		{
			camMain.transform.parent.localPosition = Vector3.Lerp(Random.onUnitSphere * 0.25f, Vector3.zero, fLerp);
		}
		
		/// <summary>
		/// Same as the light shake, with radius 0.6.
		/// </summary>
		private void setCameraShakePosition_M( float fLerp )
		{
			camMain.transform.parent.localPosition = Vector3.Lerp(Random.onUnitSphere * 0.6f, Vector3.zero, fLerp);
		}
		
		/// <summary>
		/// Radius 1.2, for heavy events.
		/// </summary>
		private void setCameraShakePosition_H( float fLerp )
		{
			camMain.transform.parent.localPosition = Vector3.Lerp(Random.onUnitSphere * 1.2f, Vector3.zero, fLerp);
		}

		
		// 처음  Collider와 충돌할 때 Event
		private void OnTriggerEnter( Collider coll )
		{
		}
		
		// 트리거에서 다른 Collider가 나갈 때 Event
		private void OnTriggerExit( Collider coll )
		{

		}
		
		/// <summary>
		/// When the character bumps a wall while it has a target, it checks whether target-to-wall
		/// and target-to-character point the same way and, if so, moves the character one unit.
		/// Example: target at the origin, wall at (2,0,0), character at (1,0,1). The dot is 2, and
		/// the scaled wall vector (2,0,0) minus (1,0,1) is (1,0,-1), normalized and negated to
		/// about (-0.71,0,0.71). The character ends near (0.29,0,1.71).
		/// </summary>
		private void OnCollisionEnter( Collision coll )
		{
			if( coll.gameObject == null )
				return;

			if( coll.gameObject.layer == GameBaseDefine.GetWallIndex( ) )
			{
				if( TARGET == null )
					return;

				Vector3 WallPosX	= coll.gameObject.transform.position;
				Vector3 MonPosY		= TARGET.transform.position;
					
				_Enemy2wallDir	= WallPosX - TARGET.transform.position;
				_Enemy2MeDir	= gameObject.transform.position - MonPosY;
					
				float fCosValue		= Vector3.Dot( _Enemy2wallDir, _Enemy2MeDir );
					
				if( fCosValue > 0.0f )
				{
					_Enemy2wallDir.Normalize();
					_Enemy2wallDir	= _Enemy2wallDir * fCosValue;
						
					_Enemy2MeDir		= _Enemy2wallDir - _Enemy2MeDir;
					_Enemy2MeDir.Normalize();
					_Enemy2MeDir	*= -1.0f;
					
					gameObject.transform.position = gameObject.transform.position + _Enemy2MeDir;
				}
			}
		}
		
		
		/// NavMesh와 관련해서 Character에 들어가는 데이터 초기화.
		public void InitCharNavMeshAgent()
		{
			if(null == NAVIAGENT)
				return;

			// Fixed agent tuning. Very high acceleration and angular speed give near-instant
			// starts and turns, and zero stopping distance runs to the exact point. With obstacle
			// avoidance off, the agent does not steer around others, and with autoRepath off it
			// does not replan by itself.
			NAVIAGENT.radius                 = 0.3f;
			NAVIAGENT.speed                  = 6.0f;
			NAVIAGENT.acceleration           = 500.0f;
			NAVIAGENT.angularSpeed           = 600.0f;
			NAVIAGENT.stoppingDistance       = 0.0f;
			NAVIAGENT.autoTraverseOffMeshLink= false;
			NAVIAGENT.autoBraking            = true;
			NAVIAGENT.autoRepath             = false;
			NAVIAGENT.height                 = 2.0f;
			NAVIAGENT.obstacleAvoidanceType  = ObstacleAvoidanceType.NoObstacleAvoidance;
			NAVIAGENT.avoidancePriority      = 1;
		}

		/// <summary>
		/// Passes the current OBJECTKIND, so it must run after the kind is set. The AI wrappers
		/// below forward only when an AI component exists.
		/// </summary>
		public override void SetObjectAI()
		{
			if( AI != null )
			{
				AI.InitAI( OBJECTKIND, gameObject.GetComponent<BaseObject>() );
			}
		}
		
		public override void CombatAutoFunc( bool bFlag )
		{
			if( AI != null )
			{
				AI.SetAICombatAuto( bFlag );	
			}
		}
		
		public override void CombatAutoWithSkillFunc( bool bFlag )
		{
			if( AI != null )
			{
				AI.SetAICombatAutoWithSkill( bFlag, false );	
			}
		}
		
		public void Search_AI_Target()
		{
			if( AI != null )
			{
				AI.Search_AI_Target( );	
			}
		}
		
		public void Set_AI_SkillSlotInfo()
		{
			if( AI != null )
			{
				AI.Set_SkillSlotInfo( );	
			}
		}
		
		public void Set_Attack_Start()
		{
			if( AI != null )
			{
				AI.Set_Attack_Start();	
			}	
		}
		
		public void Set_Attack_End()
		{
			if( AI != null )
			{
				AI.Set_Attack_End();
			}
		}
		
		/// <summary>
		/// Returns false when there is no AI component.
		/// </summary>
		public bool Insert_SkillSlot_Manual( SKILL_SLOT Slot )
		{
			if( AI != null )
			{
				return AI.Set_SkillSlot_Manual( Slot );
			}
			
			return false;
		}
		
		public void Call_AI_UserTarget_Select()
		{
			if( AI != null )
			{
				AI.Call_AI_UserTarget_Select();
			}
		}

		/// <summary>
		/// Started by name so MidKnockBack can stop it with StopCoroutine("DropReAction"); Unity
		/// stops by name only coroutines that were started by name.
		/// </summary>
		public override void PlayDropAction( )
		{			
			StartCoroutine( "DropReAction" );
		}

		/// <summary>
		/// The hero's spells go to the player panel, and an OTHER_PVP character's go to the
		/// opponent panel only in arena. Any other kind shows nothing. EndSpell and UpdateSpell
		/// route the same way.
		/// </summary>
		public override void StartSpell( int iSpellIndex, float delayTime, int buffkey )
		{
			if(null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
				return;

			switch(OBJECTKIND)
			{
			case OBJECT_KIND.HERO:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetSpell( eTargetType.Player, iSpellIndex, delayTime, buffkey );
				break;
			
			case OBJECT_KIND.OTHER_PVP:
				{
					StageController		StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
					if( StageContrl != null && StageContrl.IsArenaStatus() == true )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetSpell( eTargetType.Opponent, iSpellIndex, delayTime, buffkey );
					}
				}
				break;
			}
		}

		public override void EndSpell( int iSpellIndex, int buffkey )
		{
			if(null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
				return;
			
			switch(OBJECTKIND)
			{
			case OBJECT_KIND.HERO:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.UnSetSpell( eTargetType.Player, iSpellIndex, buffkey );
				break;
				
			case OBJECT_KIND.OTHER_PVP:
				{
					StageController		StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
					if( StageContrl != null && StageContrl.IsArenaStatus() == true )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.UnSetSpell( eTargetType.Opponent, iSpellIndex, buffkey );
					}
				}
				break;
			}
		}

		public override void UpdateSpell( int iSpellIndex, float delayTime, int buffkey ) //-- 해당 함수는 현재 물약에만 적용.
		{
			if(null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
				return;
			
			switch(OBJECTKIND)
			{
			case OBJECT_KIND.HERO:
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.UpdateSpell( eTargetType.Player, iSpellIndex, delayTime, buffkey );
				break;
				
			case OBJECT_KIND.OTHER_PVP:
				{
					StageController		StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
					if( StageContrl != null && StageContrl.IsArenaStatus() == true )
					{
						MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.UpdateSpell( eTargetType.Opponent, iSpellIndex, delayTime, buffkey );
					}
				}
				break;
			}
		}
		
		// Status
		public override void StartStun( float stunTime = 3.0f, bool updateFlage = false )
		{
			// A state below ReAction has its sequence queue cleared first. With updateFlage, only
			// a stun already running in the current reaction block is extended; otherwise nothing
			// is added. Without it, no block or a non-reaction block gets a new reaction block
			// holding a GameActionStun, and a reaction block holding a stun is extended. A
			// reaction block without a stun is left as it is.
			if( PROCESS == null )
				return;
			
			if( PROCESS.GetCurrentSequenceBlockType() < OBJECT_STATE.ReAction )
				PROCESS.ClearSequenceGameAction();
			
			if( updateFlage )
			{
				ProcessBlock currentProcessBlock = PROCESS.GetCurrentProcessBlock();
				
				if( currentProcessBlock != null && currentProcessBlock.Type == OBJECT_STATE.ReAction )
				{
					List<IGameAction> 	actions = currentProcessBlock.GetAllGameActions();
					
					foreach( IGameAction v in actions )
					{
						if( v != null && Is_Stun_SpellIndex( v.INDEX ) == true )
						{
							// The block delay and the action's delay and total are all overwritten
							// with stunTime, so a second stun of 1.5 s sets all three to 1.5 even
							// if the first was 3.
							currentProcessBlock.delayTime = stunTime;
							v.delayTime = stunTime;
							v.TotalTime = stunTime;
							return;
						}
					}
				}
			}
			else
			{
				bool	Found	= false;
				ProcessBlock currentProcessBlock = PROCESS.GetCurrentProcessBlock();
				
				if( currentProcessBlock == null )
				{
					Found	= true;
				}
				else if( currentProcessBlock != null && currentProcessBlock.Type == OBJECT_STATE.ReAction )
				{
					List<IGameAction> 	actions = currentProcessBlock.GetAllGameActions();
					
					foreach( IGameAction v in actions )
					{
						if( v != null && Is_Stun_SpellIndex( v.INDEX ) == true )
						{
							currentProcessBlock.delayTime = stunTime;
							v.delayTime = stunTime;
							v.TotalTime = stunTime;
							return;
						}
					}
				}
				else
				{
					Found	= true;
				}
				
				if( Found )
				{
					ProcessBlock	newBlock = ScriptableObject.CreateInstance<ProcessBlock>();
					newBlock.Type			= OBJECT_STATE.ReAction;
					newBlock.delayTime 		= stunTime;
					
					
					GameActionStun	action	= ScriptableObject.CreateInstance<GameActionStun>();
					action.delayTime = stunTime;
					action.TotalTime = stunTime;
					
					action.Init( this );
					newBlock.AddGameAction(action);
					
					PROCESS.AddSequenceGameAction(newBlock);
				}
			}
			
			return;
		}
		
		/// <summary>
		/// The three listed spell indices count as stuns for StartStun's extend checks.
		/// </summary>
		private bool Is_Stun_SpellIndex( SPELL_TYPE_INDEX SpellIndex )
		{
			if( SpellIndex == SPELL_TYPE_INDEX.Spell_1301 ||
			    SpellIndex == SPELL_TYPE_INDEX.Spell_1302 ||
			    SpellIndex == SPELL_TYPE_INDEX.Spell_1303 )
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Restarts the shared blink tween on each call.
		/// </summary>
		private void playDamageBlinkEffect( float fTime )
		{	
			iTween.ValueTo(this.gameObject, _damageBlink);
		}

		/// <summary>
		/// The float is truncated toward zero, and "{0:#,###}" groups thousands, so 12345.7 shows
		/// as +12,345. A heal of 0 formats to an empty string and shows only the plus sign.
		/// </summary>
		public override void SetHeal( float heal, bool IsCritical = false )
		{
			int	Heal = (int)heal;
			
			playDamageUI_Heal( string.Format("{0:#,###}", Heal) );	
			SetCharacterHPBarForHeal( Heal );
		}


		/// <summary>
		/// NO_DAMAGE returns before anything else. The blink runs before the stage guards, so it
		/// shows even on hits those guards reject, and those guards return false without a number
		/// or an HP change. After the popup, HP drops only when ENABLE_DEATH is set. At zero HP the
		/// death branch runs and the method returns true; otherwise it returns false.
		/// </summary>
		public override bool SetDamage( ObscuredFloat damage, float act_value, BaseObject AttackerObject, bool IsCritical )
		{
			if( Character.NO_DAMAGE == true )
				return false;

			playDamageBlinkEffect( 0.01f );
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl == null )
                return false;

			if( StageContrl.Is_Trans_Hero_Friend_Status() == true )	
                return false;

			if( AttackerObject != null && AttackerObject.aspBase.HP <= 0 )
                return false;

			if( StageContrl.Is_Finale_Status() == true )	
                return false;
			
			// The obscured value is read as float and truncated, so 99.9 becomes 99.
			int	Damage = (int)(float)damage;
			
			if( IsCritical == false )
			{
				playDamageUI( string.Format("{0:#,###}", Damage) );	
			}    
			else
			{
				playDamageUI_Critical( string.Format("{0:#,###}", Damage) );	
			}

			if( ENABLE_DEATH == true )
			{
				SetCharacterCumulativeDamage( Damage );
				SetCharacterHPBar( Damage );
			}
			
			// Checked even when ENABLE_DEATH is false, in which case it reflects the HP held
			// before this hit.
			if( aspBase.HP <= 0 )	// 죽을 때
			{
				switch( OBJECTKIND )
				{
				case OBJECT_KIND.HERO:
					if( IS_FRIEND == false	)
					{
						// An already dead character returns true at once, so the death steps and
						// DEATH_COUNT run once per AI death status.
						if( AI.GetCurrentStatus() == (int)AI_STATUS.DEATH_STATUS )
						{
                            return true;
						}
						
						// The death steps continue only when the local player character carries a
						// BaseObject.
						BaseObject	basetarget	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.MY_CHARACTER.GetComponent<BaseObject>();
						
						if( basetarget != null )
						{
							if( MonoSingleton<UIManager, DontDestroyable>.inst.IsExistPanel( eUIPanelType.StageHUD ) == true )
							{
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.PanelStageHUD.SetCharExp( );
							}
							
							EndKnockBack();
							SetDeath();
							AI.SetActiveAIStatus( (int)AI_STATUS.DEATH_STATUS );
							
							Release_Attack_Info_ForDeath();
							
							DEATH_COUNT++;
							
							StartCoroutine( HeroDieProcess() );	
						}
					}
					else
					{
						// A friend hero's death is only traced; it does not enter the death steps
						// here.
						PlayTraceInfo FriendTraceInfo				= new PlayTraceInfo();
						FriendTraceInfo.Kind						= GAMEPLAY_KIND.FREIND_DEATH;
						FriendTraceInfo.U_String					= string.Empty;
						MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( FriendTraceInfo );					
					}
					break;
					
				case OBJECT_KIND.OTHER_PVP:
				case OBJECT_KIND.OTHER_COOP:
					
					if( AI.GetCurrentStatus() == (int)AI_STATUS.DEATH_STATUS )
					{
                        return true;
					}
					
					EndKnockBack();
					SetDeath();
					AI.SetActiveAIStatus( (int)AI_STATUS.DEATH_STATUS );
					
					Release_Attack_Info_ForDeath();
					
					DEATH_COUNT++;
					
					PlayTraceInfo TraceInfo						= new PlayTraceInfo();
					
					if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
					{
						TraceInfo.Kind = GAMEPLAY_KIND.PVP_DEATH;
						TraceInfo.U_String							= string.Empty;
					}
					else
					{
						TraceInfo.Kind = GAMEPLAY_KIND.COOP_DEATH;
						TraceInfo.U_String							= string.Empty;
					}
					
					MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( TraceInfo );	
					
					break;
				}
                return true;
			}
			return false;
		}

		/// <summary>
		/// Applies vDirection as a force with Unity's default force mode, so its length sets the
		/// push.
		/// </summary>
		public override void StartHitted( Vector3 vDirection, float fStrength )
		{
			rigidbody.AddForce(vDirection);
		}

		public override void EndHitted( )
		{
			if( ANI == null )
				return;
			
			if( ANI.anim == null )
				return;
			
			ANI.anim.applyRootMotion = true;
		}
		
		/// <summary>
		/// Collisions with objects tagged with the monster tag or the base tag are ignored. Any
		/// other contact while the Knockback bool is set moves the knockback into its bounce phase.
		/// </summary>
		public void OnCollisionStay( Collision coll )
		{
			if( (coll.gameObject.tag != GameBaseDefine.GetMonsterString()) && (coll.gameObject.tag != GameBaseDefine.GetBaseTag()) )
			{
				if( coll.gameObject.tag == GameBaseDefine.GetMonsterString() )
				{
					if( ANI.currentBaseState.nameHash == this.knockback_KBLoop_AniHash  )
					{
						MidKnockBack();
					}
				}
				else
				{
					if( ANI.anim.GetBool( "Knockback" ) )
					{
						MidKnockBack();
					}
				}
			}
		}
		
		/// <summary>
		/// Root motion is turned off so the physics force, not the animation, moves the body. The
		/// three animator bools then mark the first knockback phase, and the AI enters its reaction
		/// status.
		/// </summary>
		public override void StartKnockBack( Vector3 vDirection, float fStrength )
		{
			ANI.anim.applyRootMotion		= false;

			ANI.anim.SetBool( "Knockback"		, true );
			ANI.anim.SetBool( "KnockbackBounce"	, false );
			ANI.anim.SetBool( "KnockbackStand"	, false );
			
			rigidbody.AddForce(vDirection);
			
			if( AI != null )
			{
				AI.SetActiveAIStatus( (int)AI_STATUS.REACT_STATUS );
			}
		}
		
		/// <summary>
		/// Stops any drop reaction and switches to the bounce phase. After a random delay of 0 to
		/// 1.5 s, standUpWithRandomDelay sets KnockbackStand.
		/// </summary>
		public override void MidKnockBack()
		{
			StopCoroutine( "DropReAction" );

			ANI.anim.SetBool( "KnockbackStand"	, false );
			ANI.anim.SetBool( "KnockbackBounce"	, true );
			ANI.anim.SetBool( "Knockback"		, false );
			
			if( ANI.anim.GetBool( "KnockbackBounce" ) )
			{
				StartCoroutine( standUpWithRandomDelay( 0.0f, 1.5f ) );
			}
		}
		
		/// <summary>
		/// Restores root motion and clears all three knockback bools, so the animator leaves every
		/// knockback phase.
		/// </summary>
		public override void EndKnockBack()
		{
			ANI.anim.applyRootMotion		= true;	
			
			ANI.anim.SetBool( "Knockback"		, false );
			ANI.anim.SetBool( "KnockbackBounce"	, false );
			ANI.anim.SetBool( "KnockbackStand"	, false );
		}
		

		/// <summary>
		/// Speed is zeroed and Death is set. All three PROCESS queues are then cleared, so no
		/// queued move, attack or immediate action runs on a dead character, and the spell icons
		/// are wiped.
		/// </summary>
		public override void SetDeath()
		{
			ANI.anim.SetFloat( "Speed", 0.0f );
			ANI.anim.SetBool( "Damage"	, false );
			ANI.anim.SetBool( "Death"	, true );
			
			PROCESS.ClearSequenceGameAction();
			PROCESS.Clear_Reserve_SequenceGameAction();	
			PROCESS.Clear_ImmediateProcessGameAction();	
			
			ClearSpell();
		}

		/// <summary>
		/// Damage is set with Death cleared; RebirthProcess clears Damage again 0.05 s later and
		/// performs the revival.
		/// </summary>
		public override void SetRebirth()
		{
			ANI.anim.SetFloat( "Speed", 0.0f );
			ANI.anim.SetBool( "Damage"	, true );
			ANI.anim.SetBool( "Death"	, false );
			
			
			StartCoroutine( RebirthProcess() );
		}

		/// <summary>
		/// Only the animation and the effect run; HP, AI and cooldowns are not restored here.
		/// </summary>
		public override void SetRebirth_ForArena()
		{
			ANI.anim.SetFloat( "Speed", 0.0f );
			ANI.anim.SetBool( "Damage"	, true );
			ANI.anim.SetBool( "Death"	, false );
			
			StartCoroutine( RebirtProcess_ForArena() );
		}
		
		/// <summary>
		/// Every icon entry is reset to index 0 and time 0 and its image is hidden; entries without
		/// an image only get the reset.
		/// </summary>
		public override void ClearSpell( )
		{	
			for( int i = 0; i < Character.gUIRoot_SpellIconList_Icons.Length; ++i )
			{
				Character.gUIRoot_SpellIconList_Icons[i].spellindex				= 0;
				Character.gUIRoot_SpellIconList_Icons[i].time				= 0f;
				
				if( Character.gUIRoot_SpellIconList_Icons[i]._IconImage != null )
				{
					Character.gUIRoot_SpellIconList_Icons[i]._IconImage.gameObject.SetActive( false );
				}
			}
		}
		
		/// <summary>
		/// Waits for the LevelUp_01 effect call to finish before resuming the AI, lifting the death
		/// status and resetting every cooldown. With a stage controller, the dungeon play flag is
		/// released and HP is refilled to MAXHP, and a hero's HUD then shows the full bar.
		/// </summary>
		private IEnumerator RebirthProcess()
		{
			yield return new WaitForSeconds( 0.05f);
			
			ANI.anim.SetBool( "Damage"	, false );
			
			yield return StartCoroutine( MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect( (GameObject returnMonObject) =>
			                                                                                                    {
			}, "LevelUp_01", gameObject.transform.position, gameObject.transform.rotation) );
			
			yield return new WaitForSeconds( 0.05f);
			
			AI.SetAIStop(false);
			AI.Release_DeathStatus( );
			
			SLOT.Reset_All_Skill_CoolTime();
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl != null	)	
			{
				StageContrl.Release_DungeonPlay_Flag();
				aspBase.HP						= aspBase.MAXHP;	
				
				if( OBJECTKIND == OBJECT_KIND.HERO )
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Player );
				}

			}
		}
		
		private IEnumerator RebirtProcess_ForArena()
		{
			yield return new WaitForSeconds( 0.05f);
			
			yield return StartCoroutine( MonoSingleton<GameObjectManager, DontDestroyable>.inst.ShowLoadEffect( (GameObject returnMonObject) =>
			                                                                                                    {
			}, "LevelUp_01", gameObject.transform.position, gameObject.transform.rotation) );
			
			ANI.anim.SetBool( "Damage"	, false );
		}
		
		/// <summary>
		/// ACCEPT_DAMAGE grows by the truncated damage on each hit, and the amount is not capped by
		/// the remaining HP.
		/// </summary>
		public void SetCharacterCumulativeDamage( int Damage )
		{
			if( Character.NO_DAMAGE == true )
				return;	
			
			aspBase.ACCEPT_DAMAGE	+= Damage;
		}
		
		/// <summary>
		/// HP is floored at zero, so 50 HP taking 80 ends at 0 rather than -30. The hero's bar
		/// always updates, an OTHER_PVP bar updates only in arena, and other kinds get no HUD
		/// change.
		/// </summary>
		public void SetCharacterHPBar( int iDamage )
		{
			if( Character.NO_DAMAGE == true )
				return;	
			
			aspBase.HP		-= iDamage;
			
			if( aspBase.HP <= 0 )
			{
				aspBase.HP		= 0;
			}
			
			
			bool	IsArena = false;
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl != null )
			{
				IsArena	= StageContrl.IsArenaStatus(); 
			}
			
			if( OBJECTKIND == OBJECT_KIND.HERO )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Player );
			}
			else if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
			{
				if( IsArena == true )
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Opponent );
				}
			}
		}
		
		/// <summary>
		/// HP is clamped into 0..MAXHP, so 90 of 100 healed by 25 ends at 100. HUD routing matches
		/// SetCharacterHPBar.
		/// </summary>
		public void SetCharacterHPBarForHeal( int iHeal )
		{
			aspBase.HP 		+= iHeal;
			
			if( aspBase.HP <= 0 )
			{
				aspBase.HP		= 0;
			}
			
			if( aspBase.HP > aspBase.MAXHP )
			{
				aspBase.HP		= aspBase.MAXHP;	
			}
			
			bool	IsArena = false;
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl != null )
			{
				IsArena	= StageContrl.IsArenaStatus(); 
			}
			
			if( OBJECTKIND == OBJECT_KIND.HERO )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Player );
			}
			else if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
			{
				if( IsArena == true )
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Opponent );
				}
			}
		}

		
		//Selected Object Animation Effect
		public override void ShowSelectFX( bool bActive )
		{
			if( Character.tFXSelected != null )
			{
				Character.tFXSelected.gameObject.SetActive( bActive );
			}
		}
		
		/// <summary>
		/// One second after the drop, drag 50 for 0.1 s brakes the body hard. Drag 0 for the next
		/// second lets it move freely, and drag 1.5 is left in place afterwards.
		/// </summary>
		private IEnumerator DropReAction( )
		{
			yield return new WaitForSeconds( 1.0f );
			
			RIGID_BODY.drag		= 50.0f;
			
			yield return new WaitForSeconds( 0.1f );
			
			RIGID_BODY.drag		= 0.0f;
			
			yield return new WaitForSeconds( 1.0f );
			
			RIGID_BODY.drag		= 1.5f;
		}

		/// <summary>
		/// Writes _RimStrength on every material in Character.lMat.
		/// </summary>
		private void SetMatRimStrength(float fRimStrength)
		{
			foreach( Material v in Character.lMat)
			{
				v.SetFloat("_RimStrength", fRimStrength);
			}
		}
		
		/// <summary>
		/// Called by the blink tween with a brightness from 2 to 0, which is written to _Brightness
		/// on every material in Character.lMat.
		/// </summary>
		public override void damageBlinkEffect(float fBrightness)
		{
			foreach( Material v in Character.lMat)
			{
				v.SetFloat("_Brightness", fBrightness);
			}
		}

		/// <summary>
		/// The delay is stored in Character.fRandomDelay before waiting; Random.Range with floats
		/// returns a value between fMin and fMax.
		/// </summary>
		private IEnumerator standUpWithRandomDelay( float fMin, float fMax )
		{
			Character.fRandomDelay = Random.Range(fMin, fMax);
			
			yield return new WaitForSeconds(Character.fRandomDelay);
			
			ANI.anim.SetBool( "KnockbackStand"	, true );
		}
		
		/// <summary>
		/// A popup with fDelay 2 is hidden at 2 s and destroyed at 4 s. The null checks use Unity's
		/// object equality, so a popup already destroyed elsewhere is skipped.
		/// </summary>
		private IEnumerator turnoffDamageUI( float fDelay, GameObject goDamageUI )
		{
			yield return new WaitForSeconds(fDelay);
			
			if(null != goDamageUI)
				goDamageUI.SetActive(false);
			
			yield return new WaitForSeconds(fDelay);
			
			if(null != goDamageUI)
				Destroy(goDamageUI);
		}

		/// <summary>
		/// Reports false when no agent exists, matching SetNavAgent_ONOFF, which does nothing in
		/// that case.
		/// </summary>
		public virtual bool GetNavAgent_ONOFF()
		{
			if(null == NAVIAGENT)
				return false;
			
			return NAVIAGENT.enabled;
		}

		public override void SetNavAgent_ONOFF( bool inputbool )
		{
			if( NAVIAGENT == null )
				return;
			
			NAVIAGENT.enabled	= inputbool;
		}

		/// <summary>
		/// Two seconds is used when no ObjectAnimation is attached.
		/// </summary>
		public override float GetKnockBackTime( )
		{
			if( ANI == null )
				return 2.0f;
			
			return ANI.GetKockbackTime( );
		}

		/// <summary>
		/// In none and Death, and in the five active states listed below them, reserved and
		/// requested slots are cleared. Only the active states also end the current process block,
		/// and ImMovable and ReAction leave everything as it is.
		/// </summary>
		private void Release_Attack_Info_ForDeath( )
		{
			ProcessBlock block 			= PROCESS.GetCurrentProcessBlock();
			OBJECT_STATE state			= PROCESS.GetCurrentSequenceBlockType();
			
			switch( state )
			{
			case OBJECT_STATE.none:
			case OBJECT_STATE.Death:
				{
					RESERVE_SKILLSLOT					= SKILL_SLOT.NONE;
					REQUEST_SKILLSLOT_INDEX				= SKILL_SLOT.NONE;
					
					Release_SkillReserve_Info( );
				}
				break;
				
			case OBJECT_STATE.Normal:
			case OBJECT_STATE.Battle:
			case OBJECT_STATE.SkillPre:
			case OBJECT_STATE.SkillBattle:
			case OBJECT_STATE.SuperNormal:
				{
					RESERVE_SKILLSLOT					= SKILL_SLOT.NONE;
					REQUEST_SKILLSLOT_INDEX				= SKILL_SLOT.NONE;
					
					Release_SkillReserve_Info( );
					
					if( block != null )
						block.End();
				}
				break;
			}
		}
		
		/// <summary>
		/// Traces the death, waits two seconds, then reports failure only when the scene loader is
		/// in STAGE_DATA mode. With an arena controller, failure is reported only while no arena is
		/// active. Without one, GuildRace stages send a stop packet and every other stage type
		/// calls StageFail with DEATH_COUNT. Without a stage controller nothing is reported.
		/// </summary>
		private IEnumerator HeroDieProcess()
		{
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			if( StageContrl != null )
			{
				PlayTraceInfo TraceInfo						= new PlayTraceInfo();
				TraceInfo.Kind								= GAMEPLAY_KIND.HERO_DEATH;
				MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo( TraceInfo );		
				
				yield return new WaitForSeconds( 2.0f ); // 재활성타임

				STAGE_SCENE_LOADER_MODE 	LoadMode = STAGE_SCENE_LOADER_MODE.NONE;
				LoadMode = StageContrl.stageSceneLoaderContrl.sceneLoaderMode;
				
				if( LoadMode == STAGE_SCENE_LOADER_MODE.STAGE_DATA )
				{
					ArenaController	ArenaContrl	= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetArenaContrl();
					
					if( ArenaContrl != null)	
					{
						if( ArenaContrl.GetArenaStatus() == false )
						{
							MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageFail( DEATH_COUNT );
						}
					}
					else
					{
						StageInfoData	StageInfo	= StageContrl.STAGE_INFO_DATA;
						
						if( null != StageInfo )
						{
							switch( StageInfo.Stage_Type )
							{
							case STAGE_TYPE.Adventure:
							case STAGE_TYPE.StoryDungeon:
							case STAGE_TYPE.TabooTower:
							case STAGE_TYPE.CollectingDungeon:
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageFail( DEATH_COUNT );
								break;
							case STAGE_TYPE.GuildRace:
								if ( null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle )
								{
									MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageController.SendPkt_GuildRaceStop();
								}
								break;
							default:
								MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageFail( DEATH_COUNT );
								break;
							}
						}
						
					}
				}	
			}
			
			yield return null;
		}

		/// <summary>
		/// The int is cast straight to SKILL_SLOT; 0 is returned when no slot component exists.
		/// </summary>
		public override float GetSkillCoolTime( int _slot )
		{
			if( SLOT == null )
				return 0.0f;

			return SLOT.GetSkillCoolTime( ( SKILL_SLOT )_slot );
		}

		public override void Reset_All_Skill_CoolTime( )
		{
			if( SLOT == null )
				return;

			SLOT.Reset_All_Skill_CoolTime();
		}
		
		public override void Set_All_Skill_CoolTime( )
		{
			if( SLOT == null )
				return;
			
			SLOT.Set_All_Skill_CoolTime();
		}
		
		public override void Set_All_Skill_CoolTime( int Count )
		{
			if( SLOT == null )
				return;
			
			SLOT.Set_All_Skill_CoolTime( Count );
		}
		
		public override void Reset_All_Skill_CoolTime( Packet.DataType.eWeaponGroup inputWeaponGroup, int Count = 1, SKILL_SLOT SkillSlot = SKILL_SLOT.NONE )
		{
			if( SLOT == null )
				return;

			SLOT.Reset_All_Skill_CoolTime( inputWeaponGroup, Count, SkillSlot );	
		}

		public override void Reset_All_Skill_CoolTime(int Count, SKILL_SLOT _SkillSlot)
		{
			if( SLOT == null )
				return;
				
			SLOT.Reset_All_Skill_CoolTime( Count, _SkillSlot );	
		}
		
		public override void Reset_All_Skill_CoolTime( int SkillSlot = -2)
		{
			if( SLOT == null )
				return;

			SLOT.Reset_All_Skill_CoolTime( SkillSlot );
		}
		
		/// <summary>
		/// The count is capped at the array length of 3, so 5 becomes 3. Every reservation within
		/// the new count is then cleared, so changing the count drops what was queued.
		/// </summary>
		public void Set_SkillReserve_Count( int Count )
		{
			if( Count > SKILL_RESERVE_INFO.Length )
				Count = SKILL_RESERVE_INFO.Length;

			SKILL_RESERVECOUNT						= Count;
			Release_SkillReserve_Info( );
		}
		
		public override void Insert_AddTime_To_SkillInfo( SPELL_TYPE_INDEX SpellIndex,
		                                                  float PercentValue,
		                                                  bool bRunningSkill )
		{
			if( SLOT == null )	return;
			SLOT.Insert_AddTime_To_SkillInfo( SpellIndex, PercentValue, bRunningSkill );
		}
		
		public override void Release_AddTime_InSkillInfo( )
		{
			if( SLOT == null )	return;
			SLOT.Release_AddTime_InSkillInfo();
		}
		
		public override void Insert_ReduceTime_To_SkillInfo( SPELL_TYPE_INDEX SpellIndex,
		                                                     float PercentValue,
		                                                     bool bRunningSkill = true )
		{
			if( SLOT == null )	return;	
			SLOT.Insert_ReduceTime_To_SkillInfo( SpellIndex, PercentValue, bRunningSkill );
		}
		
		public override void Release_ReduceTime_InSkillInfo( )
		{
			if( SLOT == null )	return;
		}
		
		/// <summary>
		/// OrderSequence ranks the reserved skills, and rank 0 is the one
		/// Get_Current_ReserveSkill_Info returns. A slot already reserved is removed and later
		/// ranks shift down; with bRelease it is only removed, never added. A new slot takes a free
		/// entry with the lowest unused rank. When every entry is taken, the rank-0 entry is
		/// evicted, the rest move down one, and the new slot gets the last rank.
		/// </summary>
		public void Set_ReserveSkill_Info( SKILL_SLOT InputSlot, bool bRelease = false )
		{
			if( InputSlot == SKILL_SLOT.NONE )
				return;
			
			int		_Index	= 0;
			int		_Sequence		= 0;
			
			int		TargetIndex	= -1;
			
			if( bRelease ==	true )
			{
				for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
				{
					// Every entry holding the slot is cleared. Example with count 3 holding A0,
					// B1, C2: releasing B shifts C to 1 and leaves A at 0, while releasing C, the
					// last rank, shifts nothing.
					if( SKILL_RESERVE_INFO[_Index].Slot == InputSlot )
					{
						TargetIndex	= SKILL_RESERVE_INFO[_Index].OrderSequence;
						
						SKILL_RESERVE_INFO[_Index].Slot				= SKILL_SLOT.NONE;
						SKILL_RESERVE_INFO[_Index].OrderSequence	= -1;
						
						for( _Sequence = 0; _Sequence < SKILL_RESERVECOUNT; _Sequence++ )
						{
							if( SKILL_RESERVE_INFO[_Sequence].Slot != SKILL_SLOT.NONE )
							{	
								if( TargetIndex != ( SKILL_RESERVECOUNT -1 ) )
								{
									if( SKILL_RESERVE_INFO[_Sequence].OrderSequence > 0 )
									{
										SKILL_RESERVE_INFO[_Sequence].OrderSequence = SKILL_RESERVE_INFO[_Sequence].OrderSequence - 1;
									}
								}
							}
						}
					}
				}
				
				return;
			}
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot == InputSlot )
				{
					TargetIndex	= SKILL_RESERVE_INFO[_Index].OrderSequence;
					
					SKILL_RESERVE_INFO[_Index].Slot				= SKILL_SLOT.NONE;
					SKILL_RESERVE_INFO[_Index].OrderSequence	= -1;
					
					for( _Sequence = 0; _Sequence < SKILL_RESERVECOUNT; _Sequence++ )
					{
						if( SKILL_RESERVE_INFO[_Sequence].Slot != SKILL_SLOT.NONE )
						{	
							if( TargetIndex != ( SKILL_RESERVECOUNT -1 ) )
							{
								if( SKILL_RESERVE_INFO[_Sequence].OrderSequence > 0 )
								{
									SKILL_RESERVE_INFO[_Sequence].OrderSequence = SKILL_RESERVE_INFO[_Sequence].OrderSequence - 1;
								}
							}
						}
					}
					
					return;
				}
			}
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot == SKILL_SLOT.NONE )
				{
					// Get_SkillReserve_Sequence returns the lowest rank no occupied entry holds.
					int iReserveSequence	= Get_SkillReserve_Sequence();
					
					if( iReserveSequence >= -1 )
					{
						SKILL_RESERVE_INFO[_Index].Slot				= InputSlot;
						SKILL_RESERVE_INFO[_Index].OrderSequence	= iReserveSequence;
						
						return;
					}
				}
			}
			
			int		usedCount		= 0;
			int		listindex		= -1;
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot != SKILL_SLOT.NONE )
				{
					usedCount++;
					
					if( SKILL_RESERVE_INFO[_Index].OrderSequence == 0 )
					{
						listindex	= _Index;	
					}
				}
			}
			
			// Example: with A0, B1, C2 full, adding D evicts A, moves B to 0 and C to 1, and D
			// takes rank 2 in A's old entry.
			if( usedCount >= SKILL_RESERVECOUNT )
			{
				SKILL_RESERVE_INFO[listindex].Slot					= SKILL_SLOT.NONE;
				SKILL_RESERVE_INFO[listindex].OrderSequence			= -1;
				
				for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
				{
					if( SKILL_RESERVE_INFO[_Index].Slot != SKILL_SLOT.NONE )
					{
						SKILL_RESERVE_INFO[_Index].OrderSequence--;
						
						if( SKILL_RESERVE_INFO[_Index].OrderSequence < 0 )
							SKILL_RESERVE_INFO[_Index].OrderSequence = 0;
					}
				}
				
				SKILL_RESERVE_INFO[listindex].Slot					= InputSlot;
				SKILL_RESERVE_INFO[listindex].OrderSequence			= SKILL_RESERVECOUNT-1;
			}
		}
		
		
		/// <summary>
		/// The bool array is sized to the three reserve entries, and ranks outside 0..count-1 are
		/// ignored. Example with count 3 and occupied ranks 0 and 2: rank 1 is the first unset flag
		/// and is returned. -1 means every rank below the count is taken.
		/// </summary>
		private int Get_SkillReserve_Sequence( )
		{
			bool[] ReserveSet 	= new bool[3];
			int		_Index		= 0;
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot != SKILL_SLOT.NONE )
				{
					if( SKILL_RESERVE_INFO[_Index].OrderSequence >= 0 && 
					    SKILL_RESERVE_INFO[_Index].OrderSequence < SKILL_RESERVECOUNT)
					{
						ReserveSet[SKILL_RESERVE_INFO[_Index].OrderSequence]	= true;
					}
				}
			}
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( ReserveSet[_Index] == false )
				{
					return _Index;
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// True when any of the first SKILL_RESERVECOUNT entries holds a slot.
		/// </summary>
		public bool IsExistReserveSkill( )
		{
			int		_Index		= 0;
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot != SKILL_SLOT.NONE )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Resets the first SKILL_RESERVECOUNT entries to empty with rank -1, then refreshes the
		/// reserve UI when a stage controller exists.
		/// </summary>
		public void Release_SkillReserve_Info( )
		{
			int		_Index		= 0;
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				SKILL_RESERVE_INFO[_Index].Slot				= SKILL_SLOT.NONE;
				SKILL_RESERVE_INFO[_Index].OrderSequence	= -1;
			}
			
			StageController StageContrl		= MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();

			if( StageContrl != null	)
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.RefreshSkillReserveUI();
			}
		}
		
		/// <summary>
		/// Returns the rank-0 slot, or NONE when no entry holds rank 0.
		/// </summary>
		public SKILL_SLOT Get_Current_ReserveSkill_Info( )
		{
			SKILL_SLOT	retskill	= SKILL_SLOT.NONE;
			
			int			_Index		= 0;
			
			for( _Index = 0; _Index < SKILL_RESERVECOUNT; _Index++ )
			{
				if( SKILL_RESERVE_INFO[_Index].Slot != SKILL_SLOT.NONE &&
				    SKILL_RESERVE_INFO[_Index].OrderSequence == 0 )
				{
					return 	SKILL_RESERVE_INFO[_Index].Slot;
				}
			}
			
			return	retskill;
		}
		
		/// <summary>
		/// Every listed character type waits 0.15 s after the recorded end of its last normal
		/// attack, an unlisted type waits 0, and a missing team entry blocks the attack. Example:
		/// with the end recorded at 10.00, at 10.12 the 0.12 s passed is not over 0.15, so it
		/// refuses; at 10.20 it allows.
		/// </summary>
		private bool Check_Melee_NormalAttack_IntervalTime( )
		{
			CharObjectInfo	objTemp = MonoSingleton<GameObjectManager, DontDestroyable>.inst.Get_TeamInfo( OBJECTKEY.KEY );
			
			if( objTemp == null )
			{
				return false;
			}
			
			float	NORMALATTACK_INTERVALTIME	= 0;
			
			switch( objTemp.CharType )
			{
			case CHARACTER_TYPE.Ed:
				NORMALATTACK_INTERVALTIME	= 0.150f;
				break;
				
			case CHARACTER_TYPE.Siren:
				NORMALATTACK_INTERVALTIME	= 0.150f;
				break;
				
			case CHARACTER_TYPE.Cain:
				NORMALATTACK_INTERVALTIME	= 0.150f; 
				break;
				
			case CHARACTER_TYPE.Rena:
				NORMALATTACK_INTERVALTIME	= 0.150f;
				break;
			}
			
			if( NORMALATTACK_END_RECORDTIME == 0.0f )
			{
				return true;
			}
			
			float	fTimer		= Time.time - NORMALATTACK_END_RECORDTIME;
			
			if( fTimer > NORMALATTACK_INTERVALTIME )
			{
				return true;
			}
			
			return false;
		}

		
		/// <summary>
		/// Forces HP to zero and updates the bar. It then runs the same death steps as SetDamage's
		/// hero path, without the death-status check or the experience panel refresh.
		/// </summary>
		public void Hero_Death_By_GuildRaceTimeOver()
		{
			aspBase.HP						= 0;
			
			bool	IsArena = false;
			
			StageController StageContrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
			
			if( StageContrl != null )
			{
				IsArena	= StageContrl.IsArenaStatus(); 
			}

			if( OBJECTKIND == OBJECT_KIND.HERO )
			{
				MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Player );
			}
			else if( OBJECTKIND == OBJECT_KIND.OTHER_PVP )
			{
				if( IsArena == true )
				{
					MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetCharHP( aspBase.HP, aspBase.MAXHP, eTargetType.Opponent );
				}
			}
			
			EndKnockBack();
			SetDeath();
			AI.SetActiveAIStatus( (int)AI_STATUS.DEATH_STATUS );
			
			Release_Attack_Info_ForDeath();
			
			DEATH_COUNT++;
			
			StartCoroutine( HeroDieProcess() );				
		}

		/// <summary>
		/// Has DataManager recompute its totals first, then copies each stat group into this
		/// object. The chained assignment at the end sets both HP and MAXHP to TotalHealth, so a
		/// refresh also refills HP.
		/// </summary>
		public override void UpdateState()
		{
			MonoSingleton<DataManager, DontDestroyable>.inst.UpdateCharacterStatAll();

			// Base
			this.HealthPoint				= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPoint;
			this.AttackPoint				= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPoint;
			this.DefencePoint				= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePoint;
			this.Accuracy					= MonoSingleton<DataManager, DontDestroyable>.inst.Accuracy;
			this.Critical					= MonoSingleton<DataManager, DontDestroyable>.inst.Critical;
			this.Critical_Damage			= MonoSingleton<DataManager, DontDestroyable>.inst.CriticalDamage;
			this.Effect_Accuracy			= MonoSingleton<DataManager, DontDestroyable>.inst.EffectAccuracy;
			this.Evasion					= MonoSingleton<DataManager, DontDestroyable>.inst.Evasion;
			this.Block						= MonoSingleton<DataManager, DontDestroyable>.inst.Block;
			this.Effect_Resist				= MonoSingleton<DataManager, DontDestroyable>.inst.EffectResist;
			this.Justice_Resist				= MonoSingleton<DataManager, DontDestroyable>.inst.JusticeResist;
			this.Proprieties_Resist			= MonoSingleton<DataManager, DontDestroyable>.inst.ProprietiesResist;
			this.Benevolence_Resist			= MonoSingleton<DataManager, DontDestroyable>.inst.BenevolenceResist;
			this.Wisdom_Resist				= MonoSingleton<DataManager, DontDestroyable>.inst.WisdomResist;

			// Without set info, the four resilience values keep whatever they held before this
			// call.
			if( MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterSetInfoData != null )
			{
				this.Dmg_Resilience				= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterSetInfoData.Dmg_Resilience;
				this.Heal_Dmg_Resilience		= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterSetInfoData.Heal_Dmg_Resilience;
				this.HP_Resilience				= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterSetInfoData.HP_Resilience;
				this.DEF_Resilience				= MonoSingleton<DataManager, DontDestroyable>.inst.CurCharacterData.CharacterSetInfoData.DEF_Resilience;
			}

			// Skill
			this.HealthPointForSkillBase	= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPointForSkill;
			this.AttackPointForSkillBase	= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPointForSkill;
			this.DefencePointForSkillBase	= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePointForSkill;
			
			// Equipment
			this.HealthPointForItem			= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPointForItem;
			this.AttackPointForItem			= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPointForItem;
			this.DefencePointForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePointForItem;
			this.AccuracyForItem			= MonoSingleton<DataManager, DontDestroyable>.inst.AccuracyForItem;
			this.CriticalForItem			= MonoSingleton<DataManager, DontDestroyable>.inst.CriticalForItem;
			this.CriticalDamageForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.CriticalDamageForItem;
			this.EffectAccuracyForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.EffectAccuracyForItem;
			this.EvasionForItem				= MonoSingleton<DataManager, DontDestroyable>.inst.EvasionForItem;
			this.BlockForItem				= MonoSingleton<DataManager, DontDestroyable>.inst.BlockForItem;
			this.EffectResistForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.EffectResistForItem;
			this.JusticeResistForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.JusticeResistForItem;
			this.ProprietiesResistForItem	= MonoSingleton<DataManager, DontDestroyable>.inst.ProprietiesResistForItem;
			this.BenevolenceResistForItem	= MonoSingleton<DataManager, DontDestroyable>.inst.BenevolenceResistForItem;
			this.WisdomResistForItem		= MonoSingleton<DataManager, DontDestroyable>.inst.WisdomResistForItem;
			
			// Talent
			this.HealthPointForTalent		= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPointForTalent;
			this.AttackPointForTalent		= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPointForTalent;
			this.DefencePointForTalent		= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePointForTalent;
			this.AccuracyForTalent			= MonoSingleton<DataManager, DontDestroyable>.inst.AccuracyForTalent;
			this.CriticalForTalent			= MonoSingleton<DataManager, DontDestroyable>.inst.CriticalForTalent;
			this.EffectAccuracyForTalent	= MonoSingleton<DataManager, DontDestroyable>.inst.EffectAccuracyForTalent;
			
			
			// Costume
			this.HealthPointForCostume		= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPointForCostume;
			this.AttackPointForCostume		= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPointForCostume;
			this.DefencePointForCostume		= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePointForCostume;
			
			this.HealthPointForGuildBuff		= MonoSingleton<DataManager, DontDestroyable>.inst.HealthPointForGuildBuff;
			this.AttackPointForGuildBuff		= MonoSingleton<DataManager, DontDestroyable>.inst.AttackPointForGuildBuff;
			this.DefencePointForGuildBuff		= MonoSingleton<DataManager, DontDestroyable>.inst.DefencePointForGuildBuff;

			this.MAXHP		= this.HP		= MonoSingleton<DataManager, DontDestroyable>.inst.TotalHealth;			
		}

	}
}
