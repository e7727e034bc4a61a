/*
 * Runs the lobby's panel navigation. Panels are loaded from prefab paths the first time they are
 * needed, unless they were preloaded, and kept in _dictPanel. Each one is shown together with the
 * top menu. Two inherited stacks track where the player has been: one holds previous panel types
 * and the other holds back-button actions. OpenPanelAsync and OpenPanel move forward by pushing
 * the current type and a BackwardPanel action, and BackwardPanel walks one step back. Awake
 * registers the canvas and resets lobby data. The Start coroutine then preloads fixed panels,
 * routes to a first panel chosen from tutorial or UIManager state, removes the loading screen and
 * enables the back button, while Update calls MainUpdate for chosen panel and popup types and
 * polls for the back key.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;



namespace DORTATIA {
    /// <summary>
    /// Lobby-specific UICanvas. The panel and popup dictionaries, both navigation stacks, the
    /// current, next and pop panel types and the layer roots are all inherited. This class adds the
    /// lobby's opening sequence, its layer placement rules and typed accessors.
    /// </summary>
    public class UICanvas_Lobby : UICanvas {
        /// <summary>
        /// True only while SetupFirstLobbyPanel is routing to the first panel. OpenPanelAsync reads
        /// it to skip the tutorial update and the delayed back-button enable, so a chain of opens
        /// leaves the back button off until Start turns it on.
        /// </summary>
        private       bool          _isFirstLobbyPanel;
      

        
        /// <summary>
        /// Only forwards to the base constructor. Unity creates this component itself, so the real
        /// setup happens in Awake and Start.
        /// </summary>
        public UICanvas_Lobby() : base() {
        }
        #region < Open Panel >
        /// <summary>
        /// Fire-and-forget entry point. It blocks input by showing the waiting popup and disabling
        /// the back button, then starts OpenPanelAsync and returns before the panel is loaded or
        /// shown. OpenPanelAsync hides that popup again on both of its paths, including when the
        /// requested panel is already current.
        /// </summary>
        public void OpenPanelEx( eUIPanelType nextPanelType_, params object[] args_ ) {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );

            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
            
            this.StartCoroutine( this.OpenPanelAsync( nextPanelType_, args_ ) );
        }
        /// <summary>
        /// Coroutine that switches from the current panel to nextPanelType_, loading it on first
        /// use and passing args_ to its Load, Init and Final. Callers that yield on it, as the
        /// first-panel setup does, can chain several opens so each finishes before the next begins.
        /// Each open to a different type pushes one BackwardPanel entry onto the back-button stack.
        /// </summary>
        public IEnumerator OpenPanelAsync( eUIPanelType nextPanelType_, params object[] args_ ) {
            // Reopening the current panel changes nothing except undoing OpenPanelEx's blocking:
            // the waiting popup is hidden and the back button re-enabled.
            if ( this._curPanelType == nextPanelType_ ) {
                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.HideWaitingPopup( false );

                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                yield break;
            }
            
            #region < Hide Prev Panel >
            // _nextPanelType carries the target only across the hide-and-push steps below and is
            // set back to None before the new panel is loaded.
            this._nextPanelType = nextPanelType_;
            
            if ( this._curPanelType != eUIPanelType.None ) { //# Panel 최초에 한번 Init() 됨
                // Popups stacked on the outgoing panel are closed. If any previous type is
                // recorded, that previous panel is hidden as well, so it does not linger under the
                // new one.
                this._dictPanel[this._curPanelType].HideStack_PopupAll();

                if(!this._stackPrevPanelType.IsNullOrEmpty())
                    this._dictPanel[ this.PrevPanelType ].Hide();
            }

            // Back Button 시 이전 Panel 체크를 위해 존재하지 않을 경우 Type 등록
            if ( this._popPanelType == eUIPanelType.None && this._curPanelType != eUIPanelType.None )
                this._stackPrevPanelType.Push( this._curPanelType );
            #endregion
            #region < Set Panel Type >
            // _curPanelType switches before loading, so the dictionary lookups and ShowTopMenu
            // below refer to the new panel.
            this._nextPanelType = eUIPanelType.None;
            this._curPanelType  = nextPanelType_;
            #endregion
            #region < Load Next Panel >
            // Only types missing from _dictPanel are loaded here. Panels preloaded by
            // InitLobbyPanel (LobbyMain, TopMenu, ChatMain and, on some routes,
            // GuildMatchUpSelect, AdventureMain and StageStart) skip this block, so their Load
            // already ran without args_ and only Init and Final see the arguments.
            if ( !this._dictPanel.ContainsKey( this._curPanelType ) ) {
                UIPanel objPanel = null;

                // LoadPanelPrefabAsync reports its result through this callback, which it calls
                // once on each path, so objPanel holds the loaded panel, or null when the type has
                // no prefab path.
                yield return this.StartCoroutine( this.LoadPanelPrefabAsync( this._curPanelType, panel_ => { objPanel = panel_; } ) );
                

                this._dictPanel.Add( this._curPanelType, objPanel );
                // The new panel is kept at scale zero while Load runs and for a further 0.1
                // seconds plus the end of that frame, so it is not seen while it builds. It then
                // snaps to full scale.
                objPanel.LocalScale = Vector3.zero;

                // Load is awaited, so Init below works on a fully loaded panel. Only panels loaded
                // in this block receive args_ in Load.
                yield return this.StartCoroutine( objPanel.Load( args_ ) );

                // WaitForSeconds counts scaled time, which is why InitLobbyData resets
                // Time.timeScale to 1. With a time scale of zero this wait would not finish.
                yield return new WaitForSeconds( 0.1f );

                yield return new WaitForEndOfFrame();

                objPanel.LocalScale = Vector3.one;
            }
            #endregion

            UIPanel curPanel = this._dictPanel[ this._curPanelType ];

            // Init, the top-menu refresh, Show and Final run on every open to a new type, whether
            // the panel was cached or just loaded.
            curPanel.Init( args_ );
            // ShowTopMenu indexes _dictPanel[TopMenu], so opening any panel requires
            // InitLobbyPanel to have loaded the top menu first.
            this.ShowTopMenu( this._curPanelType );

            // A popup-layer panel is moved to the end of its parent's children so it draws above
            // its siblings in that layer root.
            if ( curPanel.IsLayerType_PanelPopup )
                curPanel.SetAsLastSibling();
            curPanel.Show ();

            // When _popPanelType is set, the top back-button entry is removed before the new one
            // is pushed, so the stack keeps its size; otherwise it grows by one. Example with
            // _popPanelType unset: starting on LobbyMain, opening DungeonMain and then
            // StoryDungeon leaves two BackwardPanel entries and previous types [LobbyMain,
            // DungeonMain].
            if ( this._popPanelType != eUIPanelType.None && !this._stackBackButton.IsNullOrEmpty() )
                this._stackBackButton.Pop();

            // The delegate pushed is this canvas's own BackwardPanel. UpdateBackButton invokes the
            // top entry when Escape is pressed.
            this._stackBackButton.Push( this.BackwardPanel );

            // Final runs after Show and after the back entry is pushed, with the same arguments
            // Init received.
            curPanel.Final( args_ );

            this.PostOpenPanel ();
            #region < Hide Prev Panel >
            // Yielding one frame means the previous panel is hidden a frame after the new one is
            // shown, so the two overlap briefly instead of leaving a blank frame.
            yield return null;
            
            // Normal forward open: the panel recorded as previous is hidden unless the new panel
            // sits on the popup layer. In that case the previous panel stays visible beneath it.
            if ( this._popPanelType == eUIPanelType.None ) {
                if ( this.IsExistPrevPanelType && this.PrevPanelType != eUIPanelType.None && !this.IsCurPanelLayerType_PanelPopup ) {
                    this._dictPanel[ this.PrevPanelType ].Hide();
                }
            }
            else {
                // Pop path: the panel named by _popPanelType is hidden under the same popup-layer
                // rule. _popPanelType is then reset to None, so the next open takes the normal
                // path.
                if( !this.IsCurPanelLayerType_PanelPopup )
                    this._dictPanel[ this._popPanelType ].Hide();
                
                this._popPanelType = eUIPanelType.None;
            }
            #endregion

            // Outside first-panel routing, a finished open advances the tutorial unless
            // IsTutorialUpdateState is set. The tutorial setup raises that flag around its
            // intermediate DungeonMain and PvpMain opens so those opens are skipped.
            if(!this._isFirstLobbyPanel && !MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.IsTutorialUpdateState)
                MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial( GAMEPLAY_KIND.Tutorial );
            

            // The tutorial panel-move state is cleared at the end of every open to a new type,
            // whether or not a tutorial is running.
            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetPanelMoveState( false );
            
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.HideWaitingPopup( false );

            // During first-panel routing the back button stays disabled, and Start enables it once
            // the chain and the loading screen are done. Otherwise it comes back after a 0.5
            // second wait in scaled time.
            if ( !this._isFirstLobbyPanel ) {
                yield return new WaitForSeconds( 0.5f );

                MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
            }
        }

        /// <summary>
        /// Synchronous counterpart of OpenPanelAsync with the same stack bookkeeping. It loads with
        /// LoadPanelPrefab, never calls the panel's Load, calls Final without arguments, hides the
        /// previous panel in the same frame and re-enables the back button at once. When the panel
        /// is already current it returns without touching the waiting popup or the back button.
        /// </summary>
        public void OpenPanel( eUIPanelType nextPanelType_, params object[] args_ )
        {
            if (this._curPanelType == nextPanelType_)
            {
                return;
            }

            #region < Hide Prev Panel >
            this._nextPanelType = nextPanelType_;

            if (this._curPanelType != eUIPanelType.None)
            { //# Panel 최초에 한번 Init() 됨
                this._dictPanel[this._curPanelType].HideStack_PopupAll();

                if (!this._stackPrevPanelType.IsNullOrEmpty())
                    this._dictPanel[this.PrevPanelType].Hide();
            }

            // Back Button 시 이전 Panel 체크를 위해 존재하지 않을 경우 Type 등록
            if (this._popPanelType == eUIPanelType.None && this._curPanelType != eUIPanelType.None)
                this._stackPrevPanelType.Push(this._curPanelType);
            #endregion
            #region < Set Panel Type >
            this._nextPanelType = eUIPanelType.None;
            this._curPanelType = nextPanelType_;
            #endregion
            #region < Load Next Panel >
            // As in the async path, only types missing from the cache are loaded. The panel goes
            // straight in at its prefab scale, without the scale-zero warm-up.
            if (!this._dictPanel.ContainsKey(this._curPanelType))
            {
                UIPanel objPanel = this.LoadPanelPrefab(this._curPanelType);

                this._dictPanel.Add(this._curPanelType, objPanel);
            }
            #endregion

            UIPanel curPanel = this._dictPanel[this._curPanelType];

            curPanel.Init(args_);
            this.ShowTopMenu(this._curPanelType);

            if (curPanel.IsLayerType_PanelPopup)
                curPanel.SetAsLastSibling();
            curPanel.Show();

            if (this._popPanelType != eUIPanelType.None && !this._stackBackButton.IsNullOrEmpty())
                this._stackBackButton.Pop();

            this._stackBackButton.Push(this.BackwardPanel);

            curPanel.Final( );

            this.PostOpenPanel();

            #region < Hide Prev Panel >
            // Same previous-panel and pop-panel hiding rules as OpenPanelAsync, applied in the
            // same frame as Show.
            if (this._popPanelType == eUIPanelType.None)
            {
                if (this.IsExistPrevPanelType && this.PrevPanelType != eUIPanelType.None && !this.IsCurPanelLayerType_PanelPopup)
                {
                    this._dictPanel[this.PrevPanelType].Hide();
                }
            }
            else
            {
                if (!this.IsCurPanelLayerType_PanelPopup)
                    this._dictPanel[this._popPanelType].Hide();

                this._popPanelType = eUIPanelType.None;
            }
            #endregion

            //Tutorial
            if (!this._isFirstLobbyPanel && !MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.IsTutorialUpdateState)
                MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);


            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetPanelMoveState(false);

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.HideWaitingPopup(false);
            
            // Re-enabled immediately, with no first-panel check and no delay.
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }


        /// <summary>
        /// Undoes one forward open. The current panel clears its popups and has Back called on it.
        /// If a previous type is recorded, it becomes current again and is shown with the top menu,
        /// and one back-button entry is removed. With an empty previous stack the current panel
        /// stays current, but Back, Final and PostOpenPanel still run on it. Example: with previous
        /// types [LobbyMain, DungeonMain] and StoryDungeon current, one call makes DungeonMain
        /// current and leaves [LobbyMain].
        /// </summary>
        public override void BackwardPanel() {
            // Back input is disabled for the whole step and re-enabled at its end, so the button
            // is on again after MoveToLobbyMain's loop.
            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            this._dictPanel[ this._curPanelType ].ClearStack_Popup();
            this._dictPanel[ this._curPanelType ].Back();
           
            if ( this._stackPrevPanelType.Count > 0) {
                // _nextPanelType records the panel being left and is not reset here.
                this._nextPanelType = this._curPanelType;
                this._curPanelType  = this._stackPrevPanelType.Pop();

                // The top menu is reinitialised for the restored type before that panel is shown.
                this.ShowTopMenu( this._curPanelType );
                // When the restored panel is on the popup layer, the panel now recorded as
                // previous is shown again beneath it.
                if ( this._dictPanel[ this._curPanelType ].IsLayerType_PanelPopup && !this._stackPrevPanelType.IsNullOrEmpty() ) {
                    this._dictPanel[ this.PrevPanelType ].Show();
                }

                // A restored popup-layer panel is raised to the end of its layer root, as on a
                // forward open, before Show.
                if ( this._dictPanel[ this._curPanelType ].IsLayerType_PanelPopup )
                    this._dictPanel[ this._curPanelType ].SetAsLastSibling();
                this._dictPanel[ this._curPanelType ].Show();
            }
            
            // UpdateBackButton only peeks at the top entry, so this pop is what consumes the
            // action that triggered a back press.
            if (this._stackBackButton.Count > 0) {
                this._stackBackButton.Pop();
            }

            // Final runs, with no arguments, on whichever panel is now current.
            this._dictPanel[ this._curPanelType ].Final( );

            this.PostOpenPanel();

            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }
        /// <summary>
        /// Steps back one panel at a time until LobbyMain is current or the back-button stack is
        /// empty. Each BackwardPanel call pops one back entry while any remain, which moves the
        /// loop toward its end.
        /// </summary>
        public void MoveToLobbyMain() {
            while ( this._stackBackButton.Count > 0 ) {
                // The check runs inside the loop, so calling this while LobbyMain is already
                // current does nothing.
                if ( this._curPanelType == eUIPanelType.LobbyMain )
                    break;

                this.BackwardPanel();
            }
        }
        #endregion


        #region < Load Prefab>
        /// <summary>
        /// Synchronously instantiates the prefab registered for panelType_ in
        /// Const.URL_PANEL_PREFAB, makes sure it has its own Canvas and GraphicRaycaster, and
        /// parents it under a layer root chosen by type. Returns null when the type has no entry or
        /// an empty path, and also when the loaded control is not a UIPanel, because of the as
        /// cast.
        /// </summary>
        protected override UIPanel LoadPanelPrefab( eUIPanelType panelType_ ) {
            if ( !Const.URL_PANEL_PREFAB.ContainsKey( panelType_ ) )
                return null;
            
            if( string.IsNullOrEmpty( Const.URL_PANEL_PREFAB[ panelType_ ] ) )
                return null;
            
            UIControl ctrl = this.LoadUIPrefab( Const.URL_PANEL_PREFAB[ panelType_ ] );
            // A nested Canvas needs a GraphicRaycaster for its controls to receive pointer events,
            // so both are added when the prefab has no Canvas.
            if ( null == ctrl.GetComponent<Canvas>() ) {
                ctrl.gameObject.AddComponent<Canvas>();
                ctrl.gameObject.AddComponent<GraphicRaycaster>();
            }

            // Layer placement is skipped when no layer roots are set, leaving the control where
            // LoadUIPrefab put it. Otherwise the six detail and chat types listed go to the popup
            // layer under root 2, TopMenu goes under root 3, and every other type goes to the
            // panel layer under root 4.
            if ( !this._arrLayerRootTM.IsNullOrEmpty() ) {
                switch ( panelType_ ) {
                    case eUIPanelType.ChatMain:
                    case eUIPanelType.SkillDetail:
                    case eUIPanelType.ItemDetail:
                    case eUIPanelType.SkillSpec:
                    case eUIPanelType.RecordReward:
                    case eUIPanelType.StageSkillRank:
                        ctrl.SetLayer( eUILayerType.PanelPopup, this._arrLayerRootTM[ 2 ] );
                        break;
                    case eUIPanelType.TopMenu:
                        ctrl.SetLayer( eUILayerType.TopMenu, this._arrLayerRootTM[ 3 ] );
                        break;
                    default:
                        ctrl.SetLayer( eUILayerType.Panel, this._arrLayerRootTM[ 4 ] );
                        break;
                }
            }

            return ctrl as UIPanel;
        }
        /// <summary>
        /// Coroutine twin of LoadPanelPrefab with the same null cases and layer rules. It loads
        /// through LoadUIPrefabAsync and hands the result to actAssign_, which is called once on
        /// each path, with null for a missing or empty prefab path.
        /// </summary>
        protected override IEnumerator LoadPanelPrefabAsync( eUIPanelType panelType_, System.Action<UIPanel> actAssign_ ) {
            if ( !Const.URL_PANEL_PREFAB.ContainsKey( panelType_ ) ) {
                actAssign_(null);
                yield break;
            }

            if( string.IsNullOrEmpty( Const.URL_PANEL_PREFAB[ panelType_ ] ) ) {
                actAssign_(null);
                yield break;
            }

            UIControl ctrl = null;
            // The inner callback captures the loaded control into ctrl when LoadUIPrefabAsync
            // finishes, before the Canvas check reads it.
            yield return this.StartCoroutine( this.LoadUIPrefabAsync( Const.URL_PANEL_PREFAB[ panelType_ ], panel_ => { ctrl = panel_; } ) );
            if ( null == ctrl.GetComponent<Canvas>() ) {
                ctrl.gameObject.AddComponent<Canvas>();
                ctrl.gameObject.AddComponent<GraphicRaycaster>();
            }
            

            if ( !this._arrLayerRootTM.IsNullOrEmpty() ) {
                switch ( panelType_ ) {
                    case eUIPanelType.ChatMain:
                    case eUIPanelType.SkillDetail:
                    case eUIPanelType.ItemDetail:
                    case eUIPanelType.SkillSpec:
                    case eUIPanelType.RecordReward:
                    case eUIPanelType.StageSkillRank:
                        ctrl.SetLayer( eUILayerType .PanelPopup, this._arrLayerRootTM[ 2 ] );
                        break;
                    case eUIPanelType.TopMenu:
                        ctrl.SetLayer( eUILayerType.TopMenu, this._arrLayerRootTM[ 3 ] );
                        break;
                    default:
                        ctrl.SetLayer( eUILayerType.Panel, this._arrLayerRootTM[ 4 ] );
                        break;
                }
            }

            // The as cast passes null to the caller if the loaded control is not a UIPanel.
            actAssign_( ctrl as UIPanel );
        }
        

        /// <summary>
        /// Typed accessors index _dictPanel directly without checking the key, so a panel type must
        /// be preloaded by InitLobbyPanel or opened once before its accessor is read. The as cast
        /// gives null if the stored panel is of another class.
        /// </summary>
        public UIPanel_LobbyMain                  PanelLobbyMain              { get { return this._dictPanel[ eUIPanelType.LobbyMain ]               as UIPanel_LobbyMain;               } }
        public UIPanel_VisitMain                  PanelVisitMain              { get { return this._dictPanel[ eUIPanelType.VisitMain ]               as UIPanel_VisitMain;               } }
        // Skill
        public UIPanel_SkillMain                  PanelSkillMain              { get { return this._dictPanel[ eUIPanelType.SkillMain         ]       as UIPanel_SkillMain;               } }
        public UIPanel_SkillDetail                PanelSkillDetail            { get { return this._dictPanel[ eUIPanelType.SkillDetail       ]       as UIPanel_SkillDetail;             } }
        public UIPanel_SkillUpgrade               PanelSkillUpgrade           { get { return this._dictPanel[ eUIPanelType.SkillUpgrade      ]       as UIPanel_SkillUpgrade;            } }
        // Item
        public UIPanel_ItemMain                   PanelItemMain               { get { return this._dictPanel[ eUIPanelType.ItemMain          ]       as UIPanel_ItemMain;                } }
        public UIPanel_ItemDetail                 PanelItemDetail             { get { return this._dictPanel[ eUIPanelType.ItemDetail        ]       as UIPanel_ItemDetail;              } }
        public UIPanel_ItemUpgrade                PanelItemUpgrade            { get { return this._dictPanel[ eUIPanelType.ItemUpgrade       ]       as UIPanel_ItemUpgrade;             } }
        // Character
        public UIPanel_CharacterTalent            PanelCharTalent             { get { return this._dictPanel[ eUIPanelType.CharacterTalent   ]       as UIPanel_CharacterTalent;          } }
        public UIPanel_CharacterCostume           PanelCharCostume            { get { return this._dictPanel[ eUIPanelType.CharacterCostume  ]       as UIPanel_CharacterCostume;         } }
        // Record
        public UIPanel_RecordSkill                PanelRecordSkill            { get { return this._dictPanel[ eUIPanelType.RecordSkill       ]       as UIPanel_RecordSkill;              } }
        public UIPanel_RecordItem                 PanelRecordItem             { get { return this._dictPanel[ eUIPanelType.RecordItem        ]       as UIPanel_RecordItem;               } }
        public UIPanel_RecordReward               PanelRecordReward           { get { return this._dictPanel[ eUIPanelType.RecordReward      ]       as UIPanel_RecordReward;             } }

        // Hero
        public UIPanel_SkillSpec                  PanelSkillSpec              { get { return this._dictPanel[ eUIPanelType.SkillSpec         ]       as UIPanel_SkillSpec;                } }
        // Mission
        public UIPanel_MissionMain                PanelMissionMain            { get { return this._dictPanel[ eUIPanelType.MissionMain       ]       as UIPanel_MissionMain;              } }
        // Mail
        public UIPanel_MailMain                   PanelMailMain               { get { return this._dictPanel[ eUIPanelType.MailMain          ]       as UIPanel_MailMain;                 } }
        // Shop
        public UIPanel_ShopMain                   PanelShopMain               { get { return this._dictPanel[ eUIPanelType.ShopMain          ]       as UIPanel_ShopMain;                 } }
        // Friend
        public UIPanel_FriendMain                 PanelFriendMain             { get { return this._dictPanel[ eUIPanelType.FriendMain        ]       as UIPanel_FriendMain;               } }
        // Guild
        public UIPanel_GuildMain                  PanelGuildMain              { get { return this._dictPanel[ eUIPanelType.GuildMain         ]       as UIPanel_GuildMain;                } }
        public UIPanel_GuildVisit                 PanelGuildVisit             { get { return this._dictPanel[ eUIPanelType.GuildVisit        ]       as UIPanel_GuildVisit;               } }
        // Battle
        public UIPanel_StageStart                 PanelStageStart             { get { return this._dictPanel[ eUIPanelType.StageStart        ]       as UIPanel_StageStart;               } }
        public UIPanel_AdventureMain              PanelAdventureMain          { get { return this._dictPanel[ eUIPanelType.AdventureMain     ]       as UIPanel_AdventureMain;             } }
        public UIPanel_DungeonMain                PanelDungeonMain            { get { return this._dictPanel[ eUIPanelType.DungeonMain       ]       as UIPanel_DungeonMain;               } }
        public UIPanel_StoryDungeon               PanelStoryDungeon           { get { return this._dictPanel[ eUIPanelType.StoryDungeon      ]       as UIPanel_StoryDungeon;             } }
        public UIPanel_TabooTower                 PanelTabooTower             { get { return this._dictPanel[ eUIPanelType.TabooTower        ]       as UIPanel_TabooTower;               } }
        public UIPanel_CollectingDungeon          PanelCollectingDungeon      { get { return this._dictPanel[ eUIPanelType.CollectingDungeon ]       as UIPanel_CollectingDungeon;        } }
        public UIPanel_ExamTower                  PanelExamTower              { get { return this._dictPanel[ eUIPanelType.ExamTower         ]       as UIPanel_ExamTower;                } }
        public UIPanel_PvpMain                    PanelPvpMain                { get { return this._dictPanel[ eUIPanelType.PvpMain           ]       as UIPanel_PvpMain;                  } }
        public UIPanel_Arena                      PanelArena                  { get { return this._dictPanel[ eUIPanelType.Arena             ]       as UIPanel_Arena;                    } }
        /// <summary>
        /// PanelTopMenu is usable as soon as InitLobbyPanel has run, which the tutorial route
        /// relies on when it clicks a top-menu button for Mail.
        /// </summary>
        public UIPanel_TopMenu                    PanelTopMenu                { get { return this._dictPanel[ eUIPanelType.TopMenu           ]       as UIPanel_TopMenu;                  } }
        /// <summary>
        /// ChatMain is also preloaded, then hidden, so this accessor works from the start of the
        /// lobby.
        /// </summary>
        public UIPanel_ChatMain                   PanelChatMain               { get { return this._dictPanel[ eUIPanelType.ChatMain          ]       as UIPanel_ChatMain;                 } }
        
        public UIPanel_HelpMain                   PanelHelpMain               { get { return this._dictPanel[ eUIPanelType.HelpMain          ]       as UIPanel_HelpMain;                 } }
        
        public UIPanel_GuildRace                  PanelGuildRace              { get { return this._dictPanel[ eUIPanelType.GuildRace         ]       as UIPanel_GuildRace;               } }
        public UIPanel_GuildRaceDetail            PanelGuildRaceDetail        { get { return this._dictPanel[ eUIPanelType.GuildRaceDetail   ]       as UIPanel_GuildRaceDetail;         } }
        public UIPanel_GuildMatchUp               PanelGuildMatchUp           { get { return this._dictPanel[ eUIPanelType.GuildMatchUp      ]       as UIPanel_GuildMatchUp;             } }
        public UIPanel_GuildMatchUpSelect         PanelGuildMatchUpSelect     { get { return this._dictPanel[ eUIPanelType.GuildMatchUpSelect]       as UIPanel_GuildMatchUpSelect;       } }
        public UIPanel_GuildMatchUpStart          PanelGuildMatchUpStart      { get { return this._dictPanel[ eUIPanelType.GuildMatchUpStart ]       as UIPanel_GuildMatchUpStart;        } }

        /// <summary>
        /// Popup accessors index _dictPopup the same unchecked way, so each popup must already be
        /// registered there before it is read.
        /// </summary>
        public UIPopup_CharacterStatus            PopupCharacterStatus        { get { return this._dictPopup[ eUIPopupType.CharacterStatus    ]       as UIPopup_CharacterStatus;          } }
        public UIPopup_NoticeBoard                PopupNoticeBoard            { get { return this._dictPopup[ eUIPopupType.NoticeBoard       ]       as UIPopup_NoticeBoard;              } }
        public UIPopup_HotTimeEvent               PopupHotTimeEvent           { get { return this._dictPopup[ eUIPopupType.HotTimeEvent      ]       as UIPopup_HotTimeEvent;             } }
        // Chat
        public UIPopup_ChatChannel                PopupChatChannel            { get { return this._dictPopup[ eUIPopupType.ChatChannel       ]       as UIPopup_ChatChannel;              } }
        public UIPopup_ChatCharacterInfo          PopupChatCharacterInfo      { get { return this._dictPopup[ eUIPopupType.ChatCharacterInfo ]       as UIPopup_ChatCharacterInfo;        } }
        // Skill
        public UIPopup_SkillSelect                PopupSkillSelect            { get { return this._dictPopup[ eUIPopupType.SkillSelect       ]       as UIPopup_SkillSelect;              } }
        public UIPopup_RewardConfirm              PopupRewardConfirm          { get { return this._dictPopup[ eUIPopupType.RewardConfirm     ]       as UIPopup_RewardConfirm;            } }
        public UIPopup_SkillCombine               PopupSkillCombine           { get { return this._dictPopup[ eUIPopupType.SkillCombine      ]       as UIPopup_SkillCombine;             } }
        public UIPopup_SkillReinforce             PopupSkillReinforce         { get { return this._dictPopup[ eUIPopupType.SkillReinforce    ]       as UIPopup_SkillReinforce;           } }
        // Item
        public UIPopup_ItemEvolution              PopupItemEvolution          { get { return this._dictPopup[ eUIPopupType.ItemEvolution     ]       as UIPopup_ItemEvolution;            } }
        public UIPopup_ItemReinforce              PopupItemReinforce          { get { return this._dictPopup[ eUIPopupType.ItemReinforce     ]       as UIPopup_ItemReinforce;            } }
        public UIPopup_RecordGroupReward          PopupRecordGroupReward      { get { return this._dictPopup[ eUIPopupType.RecordGroupReward ]       as UIPopup_RecordGroupReward;        } }
        // Guild
        public UIPopup_GuildCreate                PopupGuildCreate            { get { return this._dictPopup[ eUIPopupType.GuildCreate       ]       as UIPopup_GuildCreate;              } }
        public UIPopup_GuildLevelUp               PopupGuildLevelUp           { get { return this._dictPopup[ eUIPopupType.GuildLevelUp      ]       as UIPopup_GuildLevelUp;             } }
        public UIPopup_GuildSkillLevelUp          PopupGuildSkillLevelUp      { get { return this._dictPopup[ eUIPopupType.GuildSkillLevelUp  ]      as UIPopup_GuildSkillLevelUp;        } }
        public UIPopup_GuildSkillSuccess          PopupGuildSkillSuccess      { get { return this._dictPopup[ eUIPopupType.GuildSkillSuccess ]       as UIPopup_GuildSkillSuccess;        } }
        public UIPopup_GuildBuffLevelUp           PopupGuildBuffLevelUp       { get { return this._dictPopup[ eUIPopupType.GuildBuffLevelUp  ]       as UIPopup_GuildBuffLevelUp;          } }
        // Shop
        public UIPopup_ShopBuy                    PopupShopBuy                { get { return this._dictPopup[ eUIPopupType.ShopBuy           ]       as UIPopup_ShopBuy;                  } }
        public UIPopup_PopupPackage               PopupPopupPackage           { get { return this._dictPopup[ eUIPopupType.PopupPackage      ]       as UIPopup_PopupPackage;             } }
        public UIPopup_PopupPackageGroup          PopupPopupPackageGroup      { get { return this._dictPopup[ eUIPopupType.PopupPackageGroup ]       as UIPopup_PopupPackageGroup;        } }
        public UIPopup_StageStartFriendList       PopupStageStartFriendList   { get { return this._dictPopup[ eUIPopupType.StageStartFriendList ]    as UIPopup_StageStartFriendList;     } }
        public UIPopup_StageStartCheck            PopupStageStartCheck        { get { return this._dictPopup[ eUIPopupType.StageStartCheck      ]    as UIPopup_StageStartCheck;          } }
        public UIPopup_StageStartDetail           PopupStageStartDetail       { get { return this._dictPopup[ eUIPopupType.StageStartDetail     ]    as UIPopup_StageStartDetail;          } }       
        //PvP
        public UIPopup_PvpRewardResult            PopupPvpRewardResult        { get { return this._dictPopup[ eUIPopupType.PvpRewardResult   ]       as UIPopup_PvpRewardResult;          } }
        public UIPopup_ArenaReward                PopupArenaReward            { get { return this._dictPopup[ eUIPopupType.ArenaReward       ]       as UIPopup_ArenaReward;              } }
        public UIPopup_GuildRaceReward            PopupGuildRaceReward        { get { return this._dictPopup[ eUIPopupType.GuildRaceReward   ]       as UIPopup_GuildRaceReward;          } }
        public UIPopup_GuildMatchUpReward         PopupGuildMatchUpReward     { get { return this._dictPopup[ eUIPopupType.GuildMatchUpReward]       as UIPopup_GuildMatchUpReward;       } }
        public UIPopup_GuildMatchUpHistory        PopupGuildMatchUpHistory    { get { return this._dictPopup[ eUIPopupType.GuildMatchUpHistory]      as UIPopup_GuildMatchUpHistory;      } }

        public UIPopup_TutorialMain               PopupTutorialMain           { get { return this._dictPopup[ eUIPopupType.TutorialMain ]            as UIPopup_TutorialMain;            } }
       
        //Attendance
        public UIPopup_Attendance                 PopupAttendance             { get { return this._dictPopup[ eUIPopupType.Attendance ]              as UIPopup_Attendance;               } }

        //Adventure
        public UIPopup_AutoStart                  PopupAutoStart              { get { return this._dictPopup[ eUIPopupType.AutoStart ]               as UIPopup_AutoStart;               } }
        #endregion //< Load Prefab>
        #region < MonoBehaviour Methods >
        /// <summary>
        /// Registers this canvas as UIManager.CanvasLobby before base.Awake and InitLobbyData run,
        /// so the many CanvasLobby calls in this class reach this instance. FindObjectOfType
        /// returns the first active UICanvas_Lobby that Unity finds.
        /// </summary>
        protected override void Awake() {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby = FindObjectOfType( typeof( UICanvas_Lobby ) ) as UICanvas_Lobby;

            base.Awake();
            
            this.InitLobbyData();
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so the lobby opening spans several
        /// frames. It preloads the fixed panels, routes to the first panel, removes the loading
        /// screen, waits 0.2 seconds and then enables the back button.
        /// </summary>
        private IEnumerator Start() {
            yield return this.StartCoroutine( this.InitLobbyPanel() );

            // Tutorial entry: the first panel defaults to LobbyMain and is replaced by the panel
            // mapped from the tutorial's move type when tutorial data is present.
            // ProcessLobbyFirstWork(true) runs only when the result is LobbyMain.
            if ( MonoSingleton<DataManager, DontDestroyable>.inst.IsTutorialFirstLobbyPanel ) {
                eUIPanelType firstLobbyPanel = eUIPanelType.LobbyMain;

                if ( MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData != null && MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData.TutorialInfoData != null ) {
                    eTutorial_MovePanel MovePanelType = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData.TutorialInfoData.eMovePanelType;
                    firstLobbyPanel = MonoSingleton<DataManager, DontDestroyable>.inst.GetMovePanelType( MovePanelType );
                }

                if ( firstLobbyPanel == eUIPanelType.LobbyMain )
                    MonoSingleton<GameManager, DontDestroyable>.inst.ProcessLobbyFirstWork( true );

                yield return this.StartCoroutine( this.SetupFirstLobbyPanel_Tutorial() );
            }
            else {
                // Normal entry follows the same rule, using UIManager.FirstLobbyPanel as the first
                // panel.
                if(MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel == eUIPanelType.LobbyMain)
                    MonoSingleton<GameManager, DontDestroyable>.inst.ProcessLobbyFirstWork( true );

                yield return this.StartCoroutine( this.SetupFirstLobbyPanel() );
            }

            // The loading screen is removed only after the awaited first-panel chain, so the
            // intermediate panels of that chain open behind it.
            yield return this.StartCoroutine( MonoSingleton<SceneManager, DontDestroyable>.inst.DestroyLoadingScreen() );

            yield return new WaitForSeconds( 0.2f );


            // The back button comes on here after first-panel routing, because OpenPanelAsync
            // leaves it disabled while _isFirstLobbyPanel is set.
            MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
        }
        /// <summary>
        /// Per-frame work: MainUpdate for chosen panel and popup types, then friend and
        /// arena-reward polling in DataManager, and finally back-key handling.
        /// </summary>
        private void Update() {
            // The SkillReinforce popup is updated only in frames where the SkillUpgrade update
            // returns true. The other calls run unconditionally.
            if ( this.MainUpdate( eUIPanelType.SkillUpgrade, true ) ) {
                this.MainUpdate( eUIPopupType.SkillReinforce, true );
            }
            this.MainUpdate( eUIPopupType.SkillCombine, true );

            this.MainUpdate( eUIPanelType.Arena, true );
            this.MainUpdate( eUIPanelType.GuildMain, true );

            this.MainUpdate( eUIPopupType.GuildMatchUpHistory, true );

            this.MainUpdate( eUIPopupType.StageStartCheck, true );
            this.MainUpdate( eUIPopupType.AutoStart, true );

            // LobbyMain and ChatMain are the only types updated with false as the second argument.
            this.MainUpdate( eUIPanelType.LobbyMain, false );
            this.MainUpdate( eUIPanelType.ChatMain , false );


 
            // Called every frame regardless of which panel is current.
            MonoSingleton<DataManager, DontDestroyable>.inst.FriendUpdate();
            MonoSingleton<DataManager, DontDestroyable>.inst.CheckNewArenaReward();


            // Back-key handling runs last, after the frame's panel updates.
            this.UpdateBackButton();
        }
        #endregion
        #region < Methods >
        /// <summary>
        /// Resets state for a fresh lobby. It sets the time scale back to 1, which the
        /// WaitForSeconds delays in this class depend on, and keeps the back button off until Start
        /// finishes. It also empties both navigation stacks and recomputes guild buff and character
        /// stats.
        /// </summary>
        private void InitLobbyData() {
            Time.timeScale = 1.0f;

            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

            // With both stacks empty the lobby starts with no previous panels and no back entries,
            // so Escape on the first panel brings up the quit popup.
            this._stackPrevPanelType.Clear();
            this._stackBackButton.Clear();

            MonoSingleton<DataManager, DontDestroyable>.inst.SetGuildBuffStat();
            MonoSingleton<DataManager, DontDestroyable>.inst.UpdateCharacterStatAll();

        }
        /// <summary>
        /// Preloads before any navigation. It loads the sprite atlas, the FX bundle if it has no
        /// AssetBundle yet, then LobbyMain (shown), TopMenu (initialised for LobbyMain and shown)
        /// and ChatMain (hidden). GuildMatchUpSelect is preloaded only when it is the first lobby
        /// panel, and AdventureMain and StageStart only while auto adventure is playing; these are
        /// loaded and then hidden.
        /// </summary>
        private IEnumerator InitLobbyPanel() {
            yield return this.StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadSpriteAtlas() );
            
            #region < FX Object preloading>
            string fxUrl = Const.PATH_ROOT_FX + Const.PATH_PRFB_FX_PREFAB;

            cBundleData fxBundleData = MonoSingleton<AssetManager, DontDestroyable>.inst.FindAssetData( fxUrl ) as cBundleData;
            // The FX prefab bundle is loaded only when its asset data holds no AssetBundle, so an
            // already loaded bundle is reused.
            if ( null == fxBundleData.AssetBundle ) {
                yield return this.StartCoroutine( MonoSingleton<AssetManager, DontDestroyable>.inst.LoadAsync<UnityEngine.Object>( fxUrl ) );
            }
            #endregion

            // objPanel is reused for each preload. Each load is awaited before the next starts, so
            // the callback fills it for one panel at a time.
            UIPanel objPanel   = null;
            eUIPanelType panelType = eUIPanelType.LobbyMain;
            #region # LobbyMain
            yield return this.StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );
            

            // Panels added here are never reloaded by OpenPanelAsync, which only loads types
            // missing from _dictPanel.
            this._dictPanel.Add( panelType, objPanel );

            // Preloaded panels run Load with no arguments.
            yield return this.StartCoroutine( objPanel.Load() );

            // LobbyMain is shown here, but _curPanelType is not set; SetupFirstLobbyPanel sets it.
            objPanel.Show();
            #endregion
            #region # TopMenu
            panelType = eUIPanelType.TopMenu;
            yield return StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );
            

            this._dictPanel.Add( panelType, objPanel );

            yield return this.StartCoroutine( objPanel.Load() );
            // The top menu starts initialised for LobbyMain, matching the first visible panel.
            // ShowTopMenu reinitialises it on each open.
            objPanel.Init( eUIPanelType.LobbyMain );
            objPanel.Show();
            #endregion
            #region # Chat
            panelType = eUIPanelType.ChatMain;
            yield return this.StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );
            

            this._dictPanel.Add( panelType, objPanel );

            yield return this.StartCoroutine( objPanel.Load() );

            // Each hidden preload waits one frame after Load before Hide.
            yield return null;

            objPanel.Hide();
            #endregion
            #region # GuildMatchUpSelect
            // Preloaded only when UIManager names GuildMatchUpSelect as the first lobby panel.
            if( MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel == eUIPanelType.GuildMatchUpSelect ) {
                panelType = eUIPanelType.GuildMatchUpSelect;
                yield return this.StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );


                this._dictPanel.Add( panelType, objPanel );

                yield return this.StartCoroutine( objPanel.Load() );

                yield return null;

                objPanel.Hide();
            }
            #endregion

            #region # Adventure
            // While auto adventure is playing, AdventureMain and StageStart are ready before
            // SetupFirstLobbyPanel hands control to ContinuousAdventureProcess.
            if ( MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay ) {
                panelType = eUIPanelType.AdventureMain;
                yield return this.StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );
                
                this._dictPanel.Add( panelType, objPanel );

                yield return this.StartCoroutine( objPanel.Load() );

                yield return null;

                objPanel.Hide();

                #region #Stage Start
                panelType = eUIPanelType.StageStart;
                yield return this.StartCoroutine( this.LoadPanelPrefabAsync( panelType, panel_ => { objPanel = panel_; } ) );


                this._dictPanel.Add( panelType, objPanel );

                yield return this.StartCoroutine( objPanel.Load() );

                yield return null;

                objPanel.Hide();
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Routes the first lobby panel from tutorial data. CutScene moves to a cut scene, Max acts
        /// on the tutorial's function-button type, and any other move type is mapped to a panel and
        /// reached through the route a player would take. That route uses a top-menu button,
        /// awaited OpenPanelAsync calls, or a lobby, dungeon or PvP button on an intermediate
        /// panel. It stops early when tutorial data is missing.
        /// </summary>
        private IEnumerator SetupFirstLobbyPanel_Tutorial() {

            // Both the scene data and its info record must exist; otherwise nothing is routed and
            // LobbyMain stays up.
            if ( MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData == null || MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData.TutorialInfoData == null )
                yield break;

            cTutorialData tutorialData = MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData;

            eTutorial_MovePanel MovePanelType = tutorialData.TutorialInfoData.eMovePanelType;

            switch ( MovePanelType ) {
                case eTutorial_MovePanel.CutScene:
                    // Moves straight to a cut scene, using the tutorial's panel index, without
                    // opening any lobby panel.
                    MonoSingleton<GameManager, DontDestroyable>.inst.MoveToCutScene( tutorialData.TutorialInfoData.movePanelIndex );
                    break;
                case eTutorial_MovePanel.Max:
                    // Max is not a panel move; the function-button type decides the action.
                    switch ( tutorialData.TutorialInfoData.eFuncBtnType ) {
                        case eTutorial_FuncBtn.Help_Page:
                            // HelpMain is opened through OpenPanelEx, which starts its coroutine
                            // without waiting. Start therefore continues toward the loading-screen
                            // step while the help panel is still opening.
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.OpenPanelEx( eUIPanelType.HelpMain , new object[] { tutorialData , false } );
                            break;

                        case eTutorial_FuncBtn.Next_Step:
                            // Next_Step only advances the tutorial and leaves LobbyMain showing;
                            // End_Step does nothing.
                            MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial( GAMEPLAY_KIND.Tutorial );
                            break;

                        case eTutorial_FuncBtn.End_Step:
                            break;
                    }
                    break;
                default:

                    // GetMovePanelType maps the tutorial move type to the lobby panel it targets.
                    eUIPanelType checkLobbyPanelType = MonoSingleton<DataManager, DontDestroyable>.inst.GetMovePanelType( MovePanelType );

                    // 처음 panel을 tutorial의 이동 panel으로 할 경우 return
                    if ( checkLobbyPanelType == eUIPanelType.LobbyMain )
                        yield break;

                    // Panel-move data is recorded from the scene data before any navigation.
                    // OpenPanelAsync clears its move state when an open finishes.
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetTutorialPanelMoveData( MonoSingleton<DataManager, DontDestroyable>.inst.TutorialBattleSceneData );

                    //# Mail -> Top Menu
                    if ( checkLobbyPanelType == eUIPanelType.MailMain ) {
                        // Mail is reached through the top menu. The back button is enabled first,
                        // and the click, passed false, is not awaited.
                        MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();

                        eTopMenuButton TopMainBtnType = MonoSingleton<DataManager, DontDestroyable>.inst.GetTopMainBtnType( checkLobbyPanelType );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelTopMenu.OnClick_BtnTopMenu( TopMainBtnType , false );
                    }
                    
                    else if ( checkLobbyPanelType == eUIPanelType.SkillMain || checkLobbyPanelType == eUIPanelType.SkillUpgrade || checkLobbyPanelType == eUIPanelType.ItemMain || checkLobbyPanelType == eUIPanelType.ItemUpgrade 
                        || checkLobbyPanelType == eUIPanelType.CharacterTalent ) {

                        // The hero category tab is reset unless the current panel is already
                        // SkillMain, ItemMain or CharacterTalent.
                        if ( MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.SkillMain && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.ItemMain && MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.CurPanelType != eUIPanelType.CharacterTalent )
                            MonoSingleton<DataManager, DontDestroyable>.inst.InitHeroCategoryTab();

                        // Same blocking as OpenPanelEx, but the open is awaited so this route
                        // finishes before Start continues.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

                        yield return this.StartCoroutine( this.OpenPanelAsync( checkLobbyPanelType ) );
                    }
                    //# Dungeon / Arena
                    else {
                        if ( checkLobbyPanelType == eUIPanelType.StoryDungeon || checkLobbyPanelType == eUIPanelType.TabooTower || 
                            checkLobbyPanelType == eUIPanelType.CollectingDungeon || checkLobbyPanelType == eUIPanelType.ExamTower ) {

                            // The update-state flag is set for the intermediate DungeonMain open
                            // so OpenPanelAsync's end-of-open check does not advance the tutorial.
                            // It is cleared again before the dungeon button is clicked.
                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetPanelMoveState( false );
                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetTutorialUpdateState( true );

                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

                            #region #Dungeon Detail
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain  ) );
                            #endregion

                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetTutorialUpdateState( false );

                            // GetDungeonMainType picks which dungeon button to press on
                            // DungeonMain from the target panel and move type.
                            eDungeonMain dungeonMainType = MonoSingleton<UIManager, DontDestroyable>.inst.GetDungeonMainType( checkLobbyPanelType, MovePanelType );

                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelDungeonMain.OnClick_BtnDungeon( dungeonMainType );
                        }
                        else if ( checkLobbyPanelType == eUIPanelType.Arena ) {

                            // Arena follows the same flag pattern around the intermediate PvpMain
                            // open.
                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetPanelMoveState( false );
                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetTutorialUpdateState( true );

                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                            MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.PvpMain ) );

                            MonoSingleton<DataManager, DontDestroyable>.inst.TutorialPanelMoveData.SetTutorialUpdateState( false );



                            // Arena is reached by pressing PvpMain's battle button with the Arena
                            // type.
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelPvpMain.OnClick_BtnBattle( checkLobbyPanelType );
                        }

                        //# LobbyMain
                        else {
                            // Remaining targets are reached through a LobbyMain button mapped from
                            // the panel type, since LobbyMain is already showing.
                            eLobbyMainButton LobbyMainBtnType = MonoSingleton<DataManager, DontDestroyable>.inst.GetLobbyMainBtnType( checkLobbyPanelType );
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelLobbyMain.OnClick_BtnLobbyMain( LobbyMainBtnType , false );
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Routes the non-tutorial first panel named by UIManager.FirstLobbyPanel. It sets
        /// _isFirstLobbyPanel and makes LobbyMain current, then either hands over to the
        /// auto-adventure process or rebuilds the path a player would take, one awaited
        /// OpenPanelAsync per step, so both stacks match a manual route. Example: a StoryDungeon
        /// stage start opens DungeonMain, StoryDungeon and then StageStart, leaving three back
        /// entries with _popPanelType unset.
        /// </summary>
        private IEnumerator SetupFirstLobbyPanel() {
            eUIPanelType firstLobbyPanel = MonoSingleton<UIManager, DontDestroyable>.inst.FirstLobbyPanel;

            this._isFirstLobbyPanel = true;

            // LobbyMain, already shown by InitLobbyPanel, becomes current so the first
            // OpenPanelAsync pushes it as the previous type and back navigation can return to it.
            this._curPanelType      = eUIPanelType.LobbyMain;
            

            // With auto adventure playing, FirstLobbyPanel does not choose a route and
            // ContinuousAdventureProcess takes over. The closing tutorial update still runs when
            // FirstLobbyPanel is not LobbyMain.
            if ( MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.IsPlay ) {
                yield return this.StartCoroutine( MonoSingleton<GameManager, DontDestroyable>.inst.ContinuousAdventureProcess() );
            }
            else {
                // A LobbyMain start needs no routing. The flag is cleared and the method returns
                // before the closing tutorial update.
                if ( firstLobbyPanel == eUIPanelType.LobbyMain ) {
                    this._isFirstLobbyPanel = false;
                    yield break;
                }

                switch ( firstLobbyPanel ) {
                    #region < StageStart >
                    case eUIPanelType.StageStart:
                        // A stage start needs CurStageInfoData; when it is null the switch breaks
                        // and no panel is opened.
                        StageInfoData stageInfoData = MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData;
                        if ( stageInfoData == null )
                            break;
                            
                        // After each awaited open, the waiting popup and disabled back button are
                        // put back, because OpenPanelAsync hides the popup when it finishes. This
                        // keeps input blocked across the whole chain.
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        // The stage type picks the chain leading to StageStart. A type not listed
                        // here opens StageStart directly from LobbyMain.
                        switch ( stageInfoData.Stage_Type ) {
                            case STAGE_TYPE.Adventure:
                                // AdventureMain receives false as its only argument, here and on
                                // the AdventureMain route below.
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.AdventureMain, false ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.StoryDungeon:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.StoryDungeon ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.TabooTower:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.TabooTower ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.CollectingDungeon:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                // The collecting dungeon receives DataManager.CollectingList as
                                // its argument.
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.CollectingDungeon, MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.ExamTower:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                // ExamTower and OrdealTower stages share the ExamTower panel and
                                // differ only in the eDungeonMain argument.
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.ExamTower, eDungeonMain.ExamTower ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.OrdealTower:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.ExamTower, eDungeonMain.OrdealTower ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                            case STAGE_TYPE.Arena:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.PvpMain ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                // Arena receives true as its argument, as on the Arena and visit
                                // routes.
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.Arena , true) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                        }

                        // StageStart gets the stage info, plus ServerCommandSN when the chain
                        // ended on CollectingDungeon.
                        if ( this._curPanelType == eUIPanelType.CollectingDungeon ) {
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.StageStart, MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData, MonoSingleton<DataManager, DontDestroyable>.inst.ServerCommandSN ) );
                        }
                        else { 
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.StageStart, MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData ) );
                        }
                        // The stage info is cleared once StageStart has opened, so a single
                        // routing consumes it.
                        MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData = null;
                        break;
                    #endregion
                    #region < Adventure / Dungeon / Arena >
                    case eUIPanelType.AdventureMain:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.AdventureMain, false ) );
                        break;

                    case eUIPanelType.StoryDungeon:
                    case eUIPanelType.TabooTower:
                    case eUIPanelType.CollectingDungeon:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        // CollectingList is passed and then set to null. The other two dungeon
                        // types open with no arguments.
                        if ( firstLobbyPanel == eUIPanelType.CollectingDungeon ) {
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.CollectingDungeon, MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList ) );
                            MonoSingleton<DataManager, DontDestroyable>.inst.CollectingList = null;
                        }
                        else {
                            yield return this.StartCoroutine( this.OpenPanelAsync( firstLobbyPanel ) );
                        }
                        break;

                    case eUIPanelType.ExamTower:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.DungeonMain ) );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        // The tower variant comes from CurStageInfoData's stage type: ExamTower
                        // selects the exam variant, and any other type selects the ordeal variant.
                        if ( MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.ExamTower ) {
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.ExamTower, eDungeonMain.ExamTower ) );
                        }
                        else {
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.ExamTower, eDungeonMain.OrdealTower ) );
                        }
                        break;

                    case eUIPanelType.Arena:
                    // Arena and GuildRace both go through PvpMain first; only Arena gets the true
                    // argument.
                    case eUIPanelType.GuildRace:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.PvpMain ) );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        if ( firstLobbyPanel == eUIPanelType.Arena ) {
                            yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.Arena, true ) );
                        }
                        else {
                            yield return this.StartCoroutine( this.OpenPanelAsync( firstLobbyPanel ) );
                        }
                        break;

                    case eUIPanelType.GuildMatchUp:
                    case eUIPanelType.GuildMatchUpSelect:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.PvpMain ) );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.GuildMatchUp ) );
                        // For GuildMatchUpSelect, the ready button on GuildMatchUp is pressed. The
                        // routine then waits 1 second and keeps waiting a frame at a time while
                        // NetworkManager reports a packet being sent.
                        if (firstLobbyPanel == eUIPanelType.GuildMatchUpSelect) { 
                            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelGuildMatchUp.OnClick_ReadyGuildMatch_Btn();

                            yield return new WaitForSeconds( 1.0f );

                            while(MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket) {
                                yield return new WaitForEndOfFrame();
                            }
                        }
                        break;
                    #endregion
                    #region < Visit >
                    case eUIPanelType.VisitMain:
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.PvpMain ) );
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                        MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

                        // The visit type decides which panel sits between PvpMain and VisitMain.
                        // Any other visit type goes straight from PvpMain to VisitMain.
                        switch ( MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType ) {
                            case eVisitType.ArenaOpponent:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.Arena, true ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;

                            case eVisitType.GuildMatchUpOpponent:
                                yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.GuildMatchUp ) );
                                MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ShowWaitingPopup( false );
                                MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();
                                break;
                        }
                        
                        // VisitMain opens last, at the end of the chain.
                        yield return this.StartCoroutine( this.OpenPanelAsync( eUIPanelType.VisitMain ) );
                        break;
                        #endregion
                }
            }

            // Routing is over, so later opens resume tutorial updates and delayed back-button
            // enabling. A start on any panel other than LobbyMain advances the tutorial once here.
            this._isFirstLobbyPanel = false;
            if(firstLobbyPanel != eUIPanelType.LobbyMain)
                MonoSingleton<DataManager, DontDestroyable>.inst.UpdateTutorial( GAMEPLAY_KIND.Tutorial );
        }

        /// <summary>
        /// Polls for Escape, which Unity also reports for the Android back key, or for UIManager's
        /// forced back request. It acts only when no packet is being sent, no waiting popup is up,
        /// the back button is enabled and loading has finished. It then runs the top back-button
        /// action, or shows the quit popup when that stack is empty.
        /// </summary>
        private void UpdateBackButton() {
            if ( Input.GetKeyDown( KeyCode.Escape ) || MonoSingleton<UIManager, DontDestroyable>.inst.IsForceBackButton ) {
                if ( !MonoSingleton<NetworkManager, DontDestroyable>.inst.IsSendingPacket && !MonoSingleton<UIManager, DontDestroyable>.inst.IsWaitingPopup && MonoSingleton<UIManager, DontDestroyable>.inst.IsEnableBackButton && MonoSingleton<SceneManager, DontDestroyable>.inst.IsLoadingEnd() ) {
                    // ForceOutBackButton is called and input is disabled before the action runs;
                    // input is re-enabled afterwards.
                    MonoSingleton<UIManager, DontDestroyable>.inst.ForceOutBackButton();
                    MonoSingleton<UIManager, DontDestroyable>.inst.DisableBackButton();

                    // With nothing to go back to, Escape brings up the platform quit popup
                    // instead.
                    if ( this._stackBackButton.IsNullOrEmpty() )
                        MonoSingleton<PlatformManager, DontDestroyable>.inst.ShowQuitPopup();
                    else {
                        // Peek leaves the entry on the stack, and BackwardPanel removes it itself.
                        // A null entry is skipped and stays on the stack.
                        System.Action popupAction = this._stackBackButton.Peek();
                        if(popupAction != null)
                            popupAction();
                    }


                    // Re-enabled whatever the action did, including after the quit popup is shown.
                    MonoSingleton<UIManager, DontDestroyable>.inst.EnableBackButton();
                }
            }
        }


        /// <summary>
        /// Reinitialises the shared TopMenu panel for panelType_ and shows it. TopMenu must already
        /// be in _dictPanel, which InitLobbyPanel ensures.
        /// </summary>
        private void ShowTopMenu( eUIPanelType panelType_ ) {
            this._dictPanel[ eUIPanelType.TopMenu ].Init( panelType_ );
            this._dictPanel[ eUIPanelType.TopMenu ].Show();
        }

        #endregion
    }
}
