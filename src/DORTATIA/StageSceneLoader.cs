/*
 * Builds a playable stage scene in a fixed order. Startup collects the sibling loader components,
 * then one coroutine chain runs: load the map, find the camera and touch target, spawn and set up
 * the player's hero, build battle-field trigger objects, rebuild them once if a consistency check
 * fails, and queue monster preloads into a persistent pool node. It then sets up gates and the
 * arena, optionally adds a friend helper character, and finally starts the stage. Shared state is
 * the cached components plus `_startPos`, `_battleField` and `_battleFieldList`, and the
 * per-monster preload counts. Most steps depend on values set by earlier steps, so the order of
 * the `yield return StartCoroutine` calls matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage;
using Packet.Data;

namespace DORTATIA
{
    /// <summary>
    /// Expects MapLoader, BattleFieldLoader, WayPointLoader, SpawnLoader, SpawnGroupLoader and
    /// MonsterLoader on the same GameObject, since `Start` fetches them with `GetComponent` and
    /// later steps use them without null checks. StageController and ArenaController are added when
    /// absent; Spawn is optional.
    /// </summary>
    public class StageSceneLoader : MonoBehaviour
    {
        public STAGE_SCENE_LOADER_MODE sceneLoaderMode;
        
        GameObjectManager _gameObjectManager; // GameObject 매니저.
        DataManager _info; // 데이터 매니저.

        CameraMove _cameraMove;// 메인 카메라.
        WM_TouchTarget _touchTarget;// 터치타겟
        StageController _stageController;//스테이지 컨트롤러.
        
        /// <summary>
        /// Set from `StageController.GetStartPos()` during the normal load process. It is reused as
        /// the spawn point for both the hero and the friend helper.
        /// </summary>
        Vector3 _startPos = Vector3.zero;
        
        MapLoader _mapLoader; // 맵 로더.
        
        //배틀 필드 관련.
        BattleFieldLoader _battleFieldLoader;
        WayPointLoader _wayPointLoader;
        MonsterLoader _monsterLoader;
        SpawnLoader _spawnLoader;
        SpawnGroupLoader _spawnGroupLoader;
        /// <summary>
        /// Maps a battle-field index to the first trigger object built for that index. Later
        /// objects with the same index go only into `_battleFieldList`.
        /// </summary>
        Dictionary<int, GameObject> _battleField;
        /// <summary>
        /// Every built trigger object, in creation order. It is handed to the stage controller
        /// after building and is emptied and refilled when the consistency check fails.
        /// </summary>
        List<GameObject> _battleFieldList;

        ArenaController arenaController = null;
        GameObject returnTempObject;
        GameObject returnBattleFieldObject;

        /// <summary>
        /// Optional Spawn component on this GameObject. `BossSummon` does nothing when it is
        /// missing.
        /// </summary>
        Spawn _bossSummonSpawn;

        /// <summary>
        /// Parent node for preloaded pool monsters. It is found or created in `Awake` and kept
        /// across scene loads.
        /// </summary>
        GameObject _gameMonsterLoadedNODE;

        /// <summary>
        /// Keyed by monster index. Each entry counts how many placements need that monster, and
        /// this count later sets how many pool copies are preloaded.
        /// </summary>
        Dictionary<int, SpawnInfoPreLoad> _monsterPreLoadPoolBasis = null; //몬스터 프리로드 자료구조.
        
        #region UNITY_ENGINE
        /// <summary>
        /// Runs before `Start`, so the collections and the persistent monster node exist before any
        /// loader or battle field can touch them.
        /// </summary>
        void Awake()
        {
            _battleField = new Dictionary<int, GameObject>();
            _battleFieldList = new List<GameObject>();
            _monsterPreLoadPoolBasis = new Dictionary<int, SpawnInfoPreLoad>();

            //몬스터 로드 노드.
            _gameMonsterLoadedNODE = GameObject.Find("GameMonseterLoaded");
            // A node left over from an earlier scene is reused, so two nodes with this name are
            // never created by this code.
            if (null == _gameMonsterLoadedNODE)
            {
                _gameMonsterLoadedNODE = new GameObject("GameMonseterLoaded");
                // Children parented under this root (the preloaded monsters) survive scene changes
                // together with it.
                DontDestroyOnLoad(_gameMonsterLoadedNODE);
            }
        }

        /// <summary>
        /// Fetches the sibling loaders and hands the MonsterLoader to GameObjectManager and to the
        /// boss Spawn before the load coroutine starts, because the load chain relies on those
        /// references.
        /// </summary>
        void Start()
        {
            _mapLoader = GetComponent<MapLoader>();
            _battleFieldLoader = GetComponent<BattleFieldLoader>();
            _wayPointLoader = GetComponent<WayPointLoader>();
            _spawnLoader = GetComponent<SpawnLoader>();
            _spawnGroupLoader = GetComponent<SpawnGroupLoader>();

            _bossSummonSpawn = GetComponent<Spawn>();
            
            _monsterLoader = GetComponent<MonsterLoader>();
            GameObjectManager.inst.MONSTER_LOADER = _monsterLoader;
            if (null != _bossSummonSpawn)
            {
                _bossSummonSpawn.MONSTER_LOADER = _monsterLoader;
            }

            // StartCoroutine runs the chain up to its first yield, the one-frame wait in
            // AsyncMapLoad. The flag below is therefore set after the StageController and
            // GameObjectManager are cached, but before any map or character loading.
            StartCoroutine(AsyncStageLoad());
    
            // The stage is treated as cleared from the start, as the original comment says; the
            // load steps that follow see this value.
            GameManager.inst.IsStageClear = true;//처음엔 온 상태로 보고 시작.

            
        }

        /// <summary>
        /// Waits one frame, then caches DataManager in `_info`. `_info` is null until this point,
        /// and later steps read it without a check. The stage index must be copied before
        /// `InitStageInfoData`, because the map resource name comes from the resulting
        /// `STAGE_INFO_DATA`; that name is passed as both arguments to the map loader. The
        /// back-reference lets the controller reach this loader.
        /// </summary>
        IEnumerator AsyncMapLoad()
        {
            yield return null;
            _info = DataManager.inst;
            _stageController.STAGE_INDEX = _info.STAGE_INDEX;
            _stageController.InitStageInfoData();
            _stageController.stageSceneLoaderContrl = this;
            //맵 로드.
            yield return StartCoroutine(_mapLoader.Load(_stageController.STAGE_INFO_DATA.Stage_Resource,
                _stageController.STAGE_INFO_DATA.Stage_Resource));
        }

        /// <summary>
        /// Public entry point for the whole load; `Start` calls it. It makes sure a StageController
        /// exists first, because AsyncMapLoad writes into it. Camera and touch-target lookups
        /// happen after the map load, so objects that the map creates can be found by name.
        /// </summary>
        public IEnumerator AsyncStageLoad()
        {
            _stageController = GetComponent<StageController>();
            if (null == _stageController)
            {
                _stageController = gameObject.AddComponent<StageController>();
            }
            _gameObjectManager = GameObjectManager.inst;
            // Waits for the map to finish before anything searches the scene for the camera, touch
            // target, gates or helper objects.
            yield return StartCoroutine(AsyncMapLoad()); //맵 로드.

            //메인 카메라.
            var tempCameraGameObject = Camera.main.transform.root.gameObject;
            if (null == tempCameraGameObject)
            {
            }
            // `_cameraMove` comes from the root object of `Camera.main`. The normal load process
            // positions and initializes it without checking for null.
            _cameraMove = tempCameraGameObject.GetComponent<CameraMove>();

        

            //터치 타켓
            tempCameraGameObject = GameObject.Find("TouchTargetController") as GameObject;
            // The touch target is looked up by the scene object name "TouchTargetController".
            _touchTarget = tempCameraGameObject.GetComponent<WM_TouchTarget>();

            if (null == _gameObjectManager)
            {
            }
            if (null == _info)
            {
            }

            // Found or added here so that `bActiveArena` can be read by the camera init and the
            // arena step in AsyncNormalLoadProcess.
            arenaController = GetComponent<ArenaController>();
            if (null == arenaController)
            {
                arenaController = gameObject.AddComponent<ArenaController>();
            }

            // The rest of setup runs inside this call, and `StartStage` is reached only when it
            // finishes.
            yield return StartCoroutine(AsyncNormalLoadProcess());
            yield return null;
        }

        /// <summary>
        /// Starts the stage immediately and yields one frame; none of the loading done by
        /// AsyncNormalLoadProcess happens here.
        /// </summary>
        IEnumerator AsyncStageManualModeProcess()
        {
            _stageController.StartStage();
            yield return null;   
        }

        /// <summary>
        /// Same body as AsyncStageManualModeProcess: starts the stage and yields one frame.
        /// </summary>
        IEnumerator AsyncStageModeProcess()
        {
            _stageController.StartStage();
            yield return null;
        }

        /// <summary>
        /// Main setup sequence. Camera start position, the NavHelper, the hero, battle fields,
        /// gates, touch target, arena, friend helper and the start trace each run in turn, and the
        /// final `StartStage` comes only after all of them.
        /// </summary>
        IEnumerator AsyncNormalLoadProcess()
        {
            //카메라 포지션 초기화.
            _cameraMove.gameObject.transform.position = _startPos = _stageController.GetStartPos();

            // The NavHelper is optional. It is initialized and registered only when an object
            // named "NavHelper" with a NavHelpController exists.
            var NavHelpObj = GameObject.Find("NavHelper");
            if (null != NavHelpObj)
            {
                var NavContrl = NavHelpObj.GetComponent<NavHelpController>();
                if (null != NavContrl)
                {
                    NavContrl.Init();
                    GameObjectManager.inst.SetNavHelpContrl(NavContrl);
                }
            }

            //케릭터 체크.
            var CustumeIndex = _info.CostumeIndex;
            GameObject myObject = null;
            // The hero is loaded at `_startPos` with the current costume index. The callback is
            // the only way the loaded object comes back, and `myObject` is used below without a
            // null check.
            yield return StartCoroutine(_gameObjectManager.CHARACTER_LOADER.Load((GameObject returnTempObject) => 
            { 
                myObject = returnTempObject;
            }, CustumeIndex, _startPos, Quaternion.identity, true));

            // The same hero object is stored on GameObjectManager (twice, through the cached field
            // and through `inst`), on the touch target and as the camera's look-at target, before
            // the camera init reads it.
            _gameObjectManager.MY_CHARACTER = myObject;
            _touchTarget.MY_CHARACTER = myObject;
            GameObjectManager.inst.MY_CHARACTER = myObject;
            _cameraMove.CAMERA_LOOKAT = myObject.transform;
            // The camera init gets the arena flag, so ArenaController must already be attached;
            // AsyncStageLoad ensures this.
            _cameraMove.Init(arenaController.bActiveArena);

            // `CharObj` may be null. In that case the setup block is skipped, but null is still
            // passed to `SetHeroCharacterObj` below.
            var CharObj = myObject.GetComponent<CharacterObject>();
            if (null != CharObj)
            {
                CharObj.InitShaderSetting(DataManager.inst.CurStageInfoData.Stage_Type, false);
                CharObj.OBJECTKEY.Init();
                CharObj.OBJECTKIND = OBJECT_KIND.HERO;
                CharObj.ENABLE_DEATH = true;
                CharObj.WEAPON.InitWeapon(CharObj.OBJECTKIND, WEAPON_TYPE.None);
                CharObj.InitCharNavMeshAgent();
                CharObj.PROCESS.Init();

                // Must follow `OBJECTKEY.Init`, because the team entry is keyed by
                // `OBJECTKEY.KEY`.
                Add_Hero_To_MyTeamInfo(_info, CharObj);
                // Slot setup is awaited before the AI and skill-slot AI setup below, which use the
                // slots it prepares.
                yield return StartCoroutine(CharObj.SLOT.Init_Async(CharObj.OBJECTKIND));

                CharObj.SetObjectAI();
                CharObj.Set_AI_SkillSlotInfo();

                CharObj.SetCharacterHPBar(0);
                CharObj.IS_REAL_HERO = true;
            }
            
            // Fills `BATTLE_FIELD_LIST` and the monster placement data. The battle-field build
            // below reads both.
            _stageController.InitBattleFieldData();
            //스테이지 매니저.
            GameObjectManager.inst.SetStageContrl(_stageController);
            //배틀 필드.
            yield return StartCoroutine(_InitBattleFieldData(_stageController.BATTLE_FIELD_LIST));
            // Passes the built trigger objects to the stage controller. `GetCurrentBattleField`
            // below depends on this list.
            _stageController.InitBattleFieldList(_battleFieldList);
            _stageController.SetHeroCharacterObj(CharObj);

            
            // The hero's first waypoint comes from the current battle field, so this step needs
            // the list passed in above.
            var tempFirstBattleField = _stageController.GetCurrentBattleField();
            var tempMe = myObject.GetComponent<BaseObject>();
            tempMe.SetInitWayPoint(tempFirstBattleField.GetWayPoint());
           
            // Gates are optional. An object named "Wall" with a BattleGateController is
            // initialized, registered, and its init result is stored as the stage controller's
            // gate flag.
            var BattleGateObj = GameObject.Find("Wall");
            if (null != BattleGateObj)
            {
                var BattleGateContrl = BattleGateObj.GetComponent<BattleGateController>();
                if (null != BattleGateContrl)
                {
                    BattleGateContrl.Init();
                    GameObjectManager.inst.SetBattleGateContrl(BattleGateContrl);

                    var bInit = BattleGateContrl.GetInit();
                    _stageController.Init_BattleGateFlag(bInit);

                    // When the stored flag is true, every gate is opened at load.
                    if (_stageController.GetBattleGateFlag())
                    {
                        BattleGateContrl.OpenAllGate();
                    }
                }
            }

            _touchTarget.Init();

            // Stays true unless an active arena reports a true status. In that case no GAME_START
            // trace is recorded, but the stage still starts.
            bool bCheckStartGame = true;
            //아레나 스타팅.
            if ((null != arenaController) && arenaController.bActiveArena)
            {
                yield return StartCoroutine(arenaController.Init_Async());

                GameObjectManager.inst.Set_OtherTeam_EnableDeath(true);

                if (arenaController.GetArenaStatus())
                {
                    bCheckStartGame = false;
                }
            }

            // Runs for every stage; the coroutine itself decides by stage type and friend data
            // whether a helper is added.
            yield return StartCoroutine(Add_Friend_Process());
                
            if (bCheckStartGame)
            {
                PlayTraceInfo TraceInfo = new PlayTraceInfo();

                TraceInfo.Kind = GAMEPLAY_KIND.GAME_START;

                GamePlayTraceManager.inst.Make_PlayTraceInfo(TraceInfo);
            }
            // Runs last, after hero, battle fields, gates, arena and friend helper are all in
            // place.
            _stageController.StartStage();
        }

        public IEnumerator MyCharactgerLoad()
        {
            yield return null;
        }


        
        #endregion

        /// <summary>
        /// Asks DataManager for the character set, picks the next scene name from the stage index,
        /// and loads that scene.
        /// </summary>
        public void GetCharacterSet()
        {
            DataManager.inst.GetCharacterSet();

            // Only stage indices 3, 1, 4 and 5 get a fixed scene name here. For any other index,
            // whatever NEXT_MAP_NAME already holds (possibly set by `GetCharacterSet`) is loaded.
            if (DataManager.inst.STAGE_INDEX == 3)
            {
                DataManager.inst.NEXT_MAP_NAME = "WM_01_01";
            }
            else if (DataManager.inst.STAGE_INDEX == 1)
            {
                DataManager.inst.NEXT_MAP_NAME = "WM_01_10";
            }
            else if (DataManager.inst.STAGE_INDEX == 4)
            {
                DataManager.inst.NEXT_MAP_NAME = "WM_02_03";
            }
            else if (DataManager.inst.STAGE_INDEX == 5)
            {
                DataManager.inst.NEXT_MAP_NAME = "WM_02_05";
            }

            // Loads the scene by name. Objects parented under the persistent monster node are kept
            // through the change.
            Application.LoadLevel(DataManager.inst.NEXT_MAP_NAME);
        }


        /// <summary>
        /// Synchronous variant of the battle-field build. It places each trigger at the terrain
        /// height given by `GameUtil.GetYPosNoMask` instead of the stored Y value, and it marks the
        /// sphere collider as a trigger.
        /// </summary>
        private void InitBattleFieldData(List<List<BattleFieldInfoData>> inputList)
        {
            for (var a = 0; a < inputList.Count; a++)
            {
                var list = inputList[a];
                if (null == list){continue;}
                if (list.Count <= 0) {continue;}
                for (var i = 0; i < list.Count; i++)
                {
                    var inputdata = list[i];
                    if (null == inputdata){continue;}
                    // Only rows whose `Object_Type` parses to BF_Triger produce an object. Other
                    // rows, null inner lists and empty inner lists are skipped.
                    if (GameUtil.StringToEnum<BATTLE_FIELD_OBJECTTYPE>(inputdata.Object_Type) == BATTLE_FIELD_OBJECTTYPE.BF_Triger)
                    {
                        
                        // The height is sampled at the row's X/Z, so the stored Position_Y is
                        // ignored in this variant.
                        var yPos = GameUtil.GetYPosNoMask(inputdata.Position_X, inputdata.Position_Z);
                        var tempobject = _battleFieldLoader.Load(new Vector3(inputdata.Position_X, yPos, inputdata.Position_Z));

                        if (null != tempobject)
                        {
                            
                            var battlefield = tempobject.GetComponent<BattleField>();
                            battlefield.BATTLE_FIELD_INFO = inputdata;
                            battlefield.MONSTER_LOADER = _monsterLoader;
                            battlefield.SPAWN_LOADER = _spawnLoader;
                            battlefield.SPAWN_GROUP_LOADER = _spawnGroupLoader;
                            battlefield.CENTER_POS = tempobject.transform.position;
                            battlefield.STAGE_CONTROLLER = _stageController;
                            battlefield.STAGE_CONTROLLER.PRE_LOAD_MONSTER_LOAD_NODE = _gameMonsterLoadedNODE;
                            battlefield.PRE_LOAD_MONSTER_LOAD_NODE = _gameMonsterLoadedNODE;

                            battlefield.AddMonsterPlacement(_stageController.GetMonsterPlacementData(inputdata.BattleField_Index));
                            var mysphre = tempobject.GetComponent<SphereCollider>();
                            // The collider is switched to trigger mode here, and its radius is
                            // taken straight from `Object_Scale`.
                            mysphre.isTrigger = true;
                            mysphre.radius = inputdata.Object_Scale;
                            // Uses `Add` without a key check, so two trigger rows with the same
                            // BattleField_Index throw here.
                            _battleField.Add(inputdata.BattleField_Index, tempobject);
                            _battleFieldList.Add(tempobject);
                        }

                        
                    }
                }
            }


        }

        /// <summary>
        /// Removes tagged leftovers, builds battle fields, and checks that every placement has a
        /// matching spawn. On failure with at least one object built, it destroys everything and
        /// builds once more. The second build is not checked again. Monster preloading runs after
        /// this.
        /// </summary>
        IEnumerator _InitBattleFieldData(List<List<BattleFieldInfoData>> inputList)
        {
            // Uses `Destroy`, which takes effect at the end of the frame, so old objects tagged
            // "BattleField" may still exist while the new ones are being created.
            Search_N_Delete_LegacyBattleField();
            yield return StartCoroutine(Make_BattleField_GameObject(inputList));
            // An empty `_battleFieldList` also yields false. With no objects built, the count test
            // below skips the rebuild.
            if (false == Check_Intergrity_Making_BattlField())
            {
                // Empties the list from the back and destroys each object at once. The dictionary
                // is cleared when the last remaining element (index 0) goes, so the index map
                // never points at destroyed objects after this loop.
                if (0 < _battleFieldList.Count)
                {
                    while (0 < _battleFieldList.Count)
                    {
                        var LastIndex = (_battleFieldList.Count - 1);
                        DestroyImmediate(_battleFieldList[LastIndex]);
                        _battleFieldList.RemoveAt(LastIndex);

                        if (0 == LastIndex)
                        {
                            _battleField.Clear();
                            _battleFieldList.Clear();
                        }
                    }
                    // Rebuilds from the same input with empty collections, so the dictionary again
                    // keeps the first object per index.
                    yield return StartCoroutine(Make_BattleField_GameObject(inputList));
                }
            }

            // Preloading uses the counts collected in `_monsterPreLoadPoolBasis`. A rebuild runs
            // placement setup again, so counts gathered during both builds are included.
            yield return StartCoroutine(_monsterPreLoadAllForPool());
        }

        /// <summary>
        /// Deletes every object tagged "BattleField" that is still in the scene, such as leftovers
        /// from an earlier load. A null or empty result does nothing.
        /// </summary>
        void Search_N_Delete_LegacyBattleField()
        {
            var tempTargetList = GameObject.FindGameObjectsWithTag("BattleField");
            if (null != tempTargetList)
            {
                if (0 < tempTargetList.Length)
                {
                    for (int i = 0; i < tempTargetList.Length; ++i)
                    {
                        if ( null != tempTargetList[i])
                        {
                            Destroy(tempTargetList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when `_battleFieldList` is non-empty and every object that has a
        /// BattleField component passes the checks below. Objects without the component are
        /// skipped.
        /// </summary>
        bool Check_Intergrity_Making_BattlField()
        {
            if ((null != _battleFieldList) && (0 < _battleFieldList.Count))
            {
                for (int i = 0; i < _battleFieldList.Count; ++i)
                {
                    var tempBattleField = _battleFieldList[i].GetComponent<BattleField>();
                    if ( null != tempBattleField)
                    {
                        // A battle field still marked as on its first load counts as not ready.
                        if (tempBattleField.IsFirstLoad)
                        {
                            return false;
                        }

                        // Placement rows for this battle field drive the match count. Each row
                        // must be matched at least once by a spawn below.
                        var tempPlacementList = _stageController.GetMonsterPlacementData(tempBattleField.BATTLE_FIELD_INFO.BattleField_Index);
                        var CountPos = 0;
                        var monsterSpawnGroupList = tempBattleField.GetMonsterSpawnGroupList();
                        if (null == monsterSpawnGroupList)
                        {
                            return false;
                        }

                        if (monsterSpawnGroupList.Count <= 0)
                        {
                            return false;
                        }
                        // For every placement row, every spawn of every spawn group is tested. Any
                        // null group, missing SpawnGroup, ended group, null or empty spawn list,
                        // null spawn, missing Spawn or ended spawn fails the whole check at once.
                        // With zero placement rows, these inner checks are never reached.
                        for (int ii = 0; ii < tempPlacementList.Count; ++ii)
                        {
                            foreach (var spawnGroup in monsterSpawnGroupList)
                            {
                                if(null == spawnGroup)
                                {
                                    return false;
                                }

                                var spawnGroupscript = spawnGroup.GetComponent<SpawnGroup>();
                                if (null == spawnGroupscript)
                                {
                                    return false;
                                }

                                if (spawnGroupscript.IsSpawnGroupEnd)
                                {
                                    return false;
                                }

                                var tempSpawnList = spawnGroupscript.Get_MonsterSpawnList();
                                if (null == tempSpawnList)
                                {
                                    return false;
                                }
                                else
                                {
                                    if (tempSpawnList.Count <= 0)
                                    {
                                        return false;
                                    }
                                }

                                foreach (var spawn in tempSpawnList)
                                {
                                    if (null == spawn)
                                    {
                                        return false;
                                    }
                                    var spawnInfo = spawn.GetComponent<Spawn>();
                                    if (null == spawnInfo)
                                    {
                                        return false;
                                    }

                                    if (spawnInfo.Check_SpawnEnd())
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // A spawn matches a row when battle-field index,
                                        // spawn-group ID and spawn ID are all equal. Example: 3
                                        // rows, each matched by exactly one spawn, give CountPos 3
                                        // and pass; if one spawn is missing, CountPos is 2 and the
                                        // check fails.
                                        if ((tempPlacementList[ii].BattleField_Index == tempBattleField.BATTLE_FIELD_INFO.BattleField_Index)
                                            && (tempPlacementList[ii].Spawn_Group == spawnGroupscript.SPAWN_GROUP_ID)
                                            && (tempPlacementList[ii].Spawn_Index == spawnInfo.SPAWN_ID))
                                        {
                                            ++CountPos;
                                        }
                                    }
                                }
                            }
                        }

                        // This is only a lower bound: several spawns matching the same row can add
                        // up to the row count even when another row has no match.
                        if (CountPos < tempPlacementList.Count)
                        {
                            return false;
                        }
                    } 
                }
                // Reached only after every battle field in the list has passed.
                return true;
            }
            // Returned for a null or empty `_battleFieldList`.
            return false;
            
        }
        
        /// <summary>
        /// Coroutine build used by `_InitBattleFieldData`. For each BF_Triger row, it loads a
        /// trigger object at the stored X/Y/Z and wires it to the loaders and the stage controller.
        /// Monster placement is awaited before the collider radius is set and the object is
        /// recorded.
        /// </summary>
        IEnumerator Make_BattleField_GameObject(List<List<BattleFieldInfoData>> inputList)
        {
            for (var a = 0; a < inputList.Count; a++)
            {
                var list = inputList[a];
                if (null == list)
                {
                    continue;
                }

                if (list.Count <= 0)
                {
                    continue;
                }

                for (var i = 0; i < list.Count; i++)
                {
                    var inputdata = list[i];
                    if (null == inputdata)
                    {
                        continue;
                    }

                    // Rows of other object types, null rows and null or empty inner lists are
                    // skipped, so the list may end up with fewer objects than rows.
                    if (GameUtil.StringToEnum<BATTLE_FIELD_OBJECTTYPE>(inputdata.Object_Type) == BATTLE_FIELD_OBJECTTYPE.BF_Triger)
                    {
                        GameObject tempobject = null;
                        // The loader hands back the object through the callback. A null result
                        // skips the row without recording anything.
                        yield return StartCoroutine(_battleFieldLoader.Load((GameObject returnBattleFieldObject) =>
                        {
                            tempobject = returnBattleFieldObject;
                        }, new Vector3(inputdata.Position_X, inputdata.Position_Y, inputdata.Position_Z)));
                        if (null != tempobject)
                        {
                            var battlefield = tempobject.GetComponent<BattleField>();
                            battlefield.BATTLE_FIELD_INFO = inputdata;
                            battlefield.MONSTER_LOADER = _monsterLoader;
                            battlefield.SPAWN_LOADER = _spawnLoader;
                            battlefield.SPAWN_GROUP_LOADER = _spawnGroupLoader;
                            battlefield.CENTER_POS = tempobject.transform.position;
                            battlefield.STAGE_CONTROLLER = _stageController;
                            battlefield.STAGE_CONTROLLER.PRE_LOAD_MONSTER_LOAD_NODE = _gameMonsterLoadedNODE;
                            battlefield.PRE_LOAD_MONSTER_LOAD_NODE = _gameMonsterLoadedNODE;

                            // Placement data is looked up by this row's BattleField_Index and
                            // awaited, so spawn groups exist before the consistency check runs.
                            yield return StartCoroutine(battlefield._AddMonsterPlacement(_stageController.GetMonsterPlacementData(inputdata.BattleField_Index)));
                            var mysphre = tempobject.GetComponent<SphereCollider>();
                            mysphre.radius = inputdata.Object_Scale;
                            // The key check keeps the first object per index and avoids the
                            // exception a duplicate `Add` would throw.
                            if (!_battleField.ContainsKey(inputdata.BattleField_Index))
                            { 
                                _battleField.Add(inputdata.BattleField_Index, tempobject);
                            }
                            // Every built object is listed, including later duplicates of an
                            // index, so the list can be longer than the dictionary.
                            _battleFieldList.Add(tempobject);
                        }


                    }
                }
            }
            // Waits one more frame after the last row, before the caller runs the consistency
            // check.
            yield return null;
        }

        /// <summary>
        /// Counts one more occurrence of a monster index for preloading. A null map makes the call
        /// a no-op.
        /// </summary>
        public void AccumMonsterPreLoadBasis(int MonsterIndex, string Group_Type)
        {
            if (null == _monsterPreLoadPoolBasis)
            {
                return;
            }
            // For an existing entry, the count grows by one and Group_Type is overwritten, so the
            // last caller's group type is the one used for preloading.
            if (_monsterPreLoadPoolBasis.ContainsKey(MonsterIndex))
            {
                var tempTotalCount = _monsterPreLoadPoolBasis[MonsterIndex].MonsterCount;
                _monsterPreLoadPoolBasis[MonsterIndex].MonsterIndex = MonsterIndex;
                _monsterPreLoadPoolBasis[MonsterIndex].Group_Type = Group_Type;
                _monsterPreLoadPoolBasis[MonsterIndex].MonsterCount++;
            }
            else
            {
                // The first occurrence creates an entry with count 1.
                var tempSpawnInfo = new SpawnInfoPreLoad();
                tempSpawnInfo.MonsterIndex = MonsterIndex;
                tempSpawnInfo.Group_Type = Group_Type;
                tempSpawnInfo.MonsterCount = 1;
                _monsterPreLoadPoolBasis.Add(MonsterIndex, tempSpawnInfo);
            }
        }

         /// <summary>
         /// Starts one preload coroutine per pool copy for every monster index except 0. It does
         /// not wait for them: it yields once and returns while the loads may still be running.
         /// </summary>
         IEnumerator _monsterPreLoadAllForPool()
        {
            foreach (KeyValuePair<int, SpawnInfoPreLoad> tempData in _monsterPreLoadPoolBasis)
            {
                // Entries with key 0 are never preloaded.
                if (0 != tempData.Key)
                {
                    // Shrinks the stored count in place, because the dictionary holds references,
                    // so the loop below uses the reduced number.
                    __monsterPreLoadReCalCount(tempData.Value);
                    GameObject tempMonserObject = null;
                    for (int i = 0; i < tempData.Value.MonsterCount; ++i)
                    {
                        // Each load is started and not awaited. The callback's object is only kept
                        // in a local, so results are reachable only through the pool and the
                        // persistent node.
                        StartCoroutine(MonsterLoad_forPreLoadPool((GameObject returnTempObject) =>
                        {
                             tempMonserObject = returnTempObject;
                        }, tempData.Value.MonsterIndex, tempData.Value.Group_Type));
                    }
                }
            }

            // Returns after one frame whether or not the preloads have finished.
            yield return null;
        }

        /// <summary>
        /// Reduces large counts with integer division: 5 or fewer stay as they are, 6 to 14 are
        /// halved (6 → 3, 14 → 7), and 15 or more are divided by 3 (15 → 5, 30 → 10).
        /// </summary>
        void __monsterPreLoadReCalCount(SpawnInfoPreLoad inputData)
        {
            if (5 >= inputData.MonsterCount)
            {
                return;
            }
            if (15 <= inputData.MonsterCount)
            {
                inputData.MonsterCount = inputData.MonsterCount/3; 
            }
            else if (5 < inputData.MonsterCount)
            {
                // Here the count is 6 to 14, because the earlier checks removed 5 or fewer and 15
                // or more.
                inputData.MonsterCount = inputData.MonsterCount / 2; 
            }
            
        }

        
        /// <summary>
        /// Loads one monster into the preload pool at this loader's position and rotation, and
        /// parents it under the persistent node. The callback runs only when every step succeeds;
        /// on any failure the coroutine ends without calling it.
        /// </summary>
        public IEnumerator MonsterLoad_forPreLoadPool(System.Action<GameObject> returnGameObject, int monsterindex, string GroupType)
        {

            MonsterInfoData monsterinfo = TableManager.inst.MONSTER_INFO.GetMonsterInfoData(monsterindex);
            if (null == monsterinfo)
            {
                yield break;
            }

            Txt_MonsterInfoData txtMonster = TableManager.inst.TXT_MONSTER_INFO.GetTxt_MonsterInfoData(monsterindex);
            if (null == txtMonster)
            {
                yield break;
            }

            // Both table entries must exist. The text table's name is copied onto the
            // MonsterInfoData before it goes to the loader.
            monsterinfo.Name = txtMonster.Name;

            GameObject monster = null;
            GameObjectMonsterPoolData monsterPoolData = null;
            // The loader returns pool data through the callback. A null result, or pool data
            // without a GameObject, ends the coroutine.
            yield return StartCoroutine(_monsterLoader.Load_preLoadPool((GameObjectMonsterPoolData returnMonObject) =>
            {
                monsterPoolData = returnMonObject;
            }, monsterinfo, transform.position, transform.rotation));
            
            if (null == monsterPoolData)
            {
                yield break;
            }

            monster = monsterPoolData._gameObject;

            if (null == monster)
            {
                yield break;
            }

            // Parenting under the DontDestroyOnLoad node keeps pooled monsters across scene loads.
            if ((null != monster) && (null != _gameMonsterLoadedNODE))
            {
                monster.transform.SetParent(_gameMonsterLoadedNODE.transform);
            }


            returnGameObject(monster);
        }


        void Update()
        {
            
        }

        /// <summary>
        /// GameObjectManager is terminated only when an object named "GameMain" is still found at
        /// destroy time. Monster loader, map loader and stage-controller monster cleanup run every
        /// time.
        /// </summary>
        void OnDestroy()
        {
            if (null != GameObject.Find("GameMain"))
            {
                GameObjectManager.inst.Terminate();
            }

            // These fields are set in `Start` and AsyncStageLoad and are used here without checks.
            _monsterLoader.clear();
            _mapLoader.clear();
            _stageController.Release_Monster();
        }

        /// <summary>
        /// Records the hero in GameObjectManager's team info under its object key, with type and
        /// costume from DataManager, team code 1 and six skill slots.
        /// </summary>
        void Add_Hero_To_MyTeamInfo(DataManager _info, CharacterObject CharObj)
        {
            var charinfo = new CharObjectInfo();
            // The key is read after `OBJECTKEY.Init` ran in the caller; an earlier call would
            // store whatever the key held before that.
            charinfo.KeyNum = CharObj.OBJECTKEY.KEY;
            charinfo.ObjKind = OBJECT_KIND.HERO;
            charinfo.CharObj = CharObj;

            charinfo.CharType = _info.Type;
            charinfo.CostumeIndex = _info.CostumeIndex;
            charinfo.CharGender = eCharacterGender.Max;

            // The friend helper below also uses team code 1, so the hero and the helper are on the
            // same team.
            charinfo.TeamCode = 1;
            // Copies skill slots 0 to 5; the friend helper's stat loop reads the same six active
            // slots.
            for (int i = 0; i < 6; ++i)
            {
                charinfo.SkillIndex[i] = _info.GetCharacterSkillIndex(i);
                charinfo.SkillReinforce[i] = _info.GetCharacterSkillReinforce(i);
            }

            GameObjectManager.inst.Add_MyTeamInfo(charinfo.KeyNum, charinfo);
        }

        /// <summary>
        /// Returns the same field as `Get_CamearaMove`; it is null until AsyncStageLoad has found
        /// the camera.
        /// </summary>
        public CameraMove GetCamMove()
        {
            return _cameraMove;
        }

        /// <summary>
        /// Adds a friend helper character only for Adventure, StoryDungeon and WeeklyMaze stages,
        /// and only when friend data is present with a CharacterTarget other than Max. It loads the
        /// character at `_startPos`, builds its stats from growth table, skills, items and talents,
        /// registers it, and leaves it inactive.
        /// </summary>
        IEnumerator Add_Friend_Process()
        {
            StageInfoData StageInfo = DataManager.inst.CurStageInfoData;

            if ( null == StageInfo)
            {
                yield return null;
                yield break;
            }

            // Every other stage type, and a null stage info, ends the coroutine after one frame
            // without adding a helper.
            switch (StageInfo.Stage_Type)
            {
                case STAGE_TYPE.Adventure:
                case STAGE_TYPE.StoryDungeon:
                case STAGE_TYPE.WeeklyMaze:
                    break;
                default:
                    yield return null;
                    yield break;
            }
            
            // Missing friend data or a target of Max also ends the coroutine after one frame.
            if (null == DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA)
            {
                yield return null;
                yield break;
            }

            if(Packet.DataType.eCharacterTarget.Max == DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CharacterTarget)
            {
                yield return null;
                yield break;
            }
            
            string basePath = string.Empty;
            GameObject CharM = null;
            GameObject tempObject = null;

            CharacterObject CharObj = null;
            CharObjectInfo Charinfo = new CharObjectInfo();


            // Character type and costume come from the friend summary. The weapon defaults to
            // ArcaneSword and is replaced by the costume's base weapon only when the costume table
            // has an entry.
            CHARACTER_TYPE type = GameObjectManager.inst.GetCharType(DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CharacterTarget);

            WEAPON_TYPE Weapon = WEAPON_TYPE.ArcaneSword;
            int CostumeInex = DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CostumeIndex;
            CostumeInfoData custumData = TableManager.inst.GetCostumeInfoData(CostumeInex);

            if (null != custumData)
            {
                Weapon = GameObjectManager.inst.GetBaseWeapon(custumData.CharacterTarget);
            }

            int Level = DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.Level;
            
            #region 스킬정보 구하기.
            // Missing skill deck data leaves every skill and passive slot at its default, so the
            // skill loops below read those defaults.
            Packet.Data.SkillDeckData SkillData = DataManager.inst.FRIEND_HELP_DATA.SKILL_DECK_DATA;
            if(null != SkillData)
            {
                if ((null != SkillData.ActiveSkillSlotData.Slot) && (0 < SkillData.ActiveSkillSlotData.Slot.Count))
                {
                    // The slot position follows the dictionary's enumeration order, and it
                    // advances for disabled slots as well, so a disabled slot leaves its position
                    // empty instead of shifting later skills down.
                    int ActiveSkillSlotIndex = 0; 

                    foreach (KeyValuePair<string, Packet.Data.DeckSlotData> Data in SkillData.ActiveSkillSlotData.Slot) 
                    {
                        if ((true == Data.Value.IsEnabled) && (Data.Value.StorageSlotId >= 0))
                        {
                            Packet.Data.SkillData ActiveSkill = DataManager.inst.FRIEND_HELP_DATA.SKILL_STORAGE_DATA.Slot[Data.Value.StorageSlotId.ToString()];

                            if (null != ActiveSkill)
                            {
                                Charinfo.SkillIndex[ActiveSkillSlotIndex] = ActiveSkill.SkillIndex;
                                Charinfo.SkillReinforce[ActiveSkillSlotIndex] = ActiveSkill.ReinforcementLevel;
                                Charinfo.SkillIndexLV[ActiveSkillSlotIndex] = ActiveSkill.Level;
                            }
                        }
                        // Positions only go up here; with more than the number of entries
                        // `SkillIndex` can hold, a write would go past its end.
                        ++ActiveSkillSlotIndex; 
                    }
                }

                if ((null != SkillData.PassiveSkillSlotData.Slot) && ( 0 < SkillData.PassiveSkillSlotData.Slot.Count))
                {
                    // Passive slots use the same positional rule. The stat loop below reads the
                    // first four passive positions.
                    int PassiveSkillSlotIndex = 0;
                    foreach (KeyValuePair<string, Packet.Data.DeckSlotData> PData in SkillData.PassiveSkillSlotData.Slot) 
                    {
                        if ((true == PData.Value.IsEnabled) && (PData.Value.StorageSlotId >= 0))
                        {
                            Packet.Data.SkillData PassiveSkill = DataManager.inst.FRIEND_HELP_DATA.SKILL_STORAGE_DATA.Slot[PData.Value.StorageSlotId.ToString()];

                            if (null != PassiveSkill)
                            {
                                Charinfo.PassiveIndex[PassiveSkillSlotIndex] = PassiveSkill.SkillIndex;
                                Charinfo.PassiveReinforce[PassiveSkillSlotIndex] = PassiveSkill.ReinforcementLevel;
                                Charinfo.PassiveIndexLV[PassiveSkillSlotIndex] = PassiveSkill.Level;
                            }
                        }
                        ++PassiveSkillSlotIndex;
                    }
                }
            }
            #endregion

            #region 케릭터 정보 세팅.
            // The last argument is false here, where the hero load passes true.
            yield return StartCoroutine(_gameObjectManager.CHARACTER_LOADER.Load((GameObject returnTempObject) =>
            {
              
                tempObject = returnTempObject;
            }, CostumeInex, _startPos, Quaternion.identity, false));

            // A costume index of 0 ends the process after the load, so no helper is set up or
            // registered.
            if (0 == CostumeInex)
            {
                yield break;
            }
            // The helper is placed at the hero's start position.
            tempObject.transform.position = _startPos;

            tempObject.transform.rotation = new Quaternion(tempObject.transform.rotation.x, tempObject.transform.rotation.y, tempObject.transform.rotation.z, tempObject.transform.rotation.w);

            if (null != tempObject)
            {
                 CharObj = tempObject.GetComponent<CharacterObject>();
                if (null != CharObj)
                {
                    CharObj.InitShaderSetting(DataManager.inst.CurStageInfoData.Stage_Type, false);

                    CharObj.OBJECTKEY.Init();
                    // The helper is marked as OTHER_COOP and as a friend, with the summary's
                    // level, before its weapon, NavMesh agent and process are initialized.
                    CharObj.OBJECTKIND = OBJECT_KIND.OTHER_COOP;
                    CharObj.Level = Level;

                    CharObj.ENABLE_DEATH = true;

                    CharObj.IS_FRIEND = true;

                    
                    CharObj.WEAPON.InitWeapon(CharObj.OBJECTKIND, Weapon);
                    CharObj.InitCharNavMeshAgent();
                    CharObj.PROCESS.Init();
                }

                // These reads use CharObj even when GetComponent returned null, since only the
                // setup block above is guarded.
                Charinfo.ObjKind = CharObj.OBJECTKIND;
                Charinfo.CharLv = CharObj.Level;
                Charinfo.KeyNum = CharObj.OBJECTKEY.KEY;
                Charinfo.CharObj = CharObj;
                Charinfo.CharType = type;
                Charinfo.CostumeIndex = DataManager.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CostumeIndex;
                Charinfo.BaseWeapon = Weapon;
                Charinfo.CharGender = eCharacterGender.Max;
                Charinfo.TeamCode = 1;
                Charinfo.isFriend = true;
                
                // Base stats come from the growth table row for the helper's level. Without a row,
                // the base stats keep their current values, while the two resilience values are
                // copied from DataManager only when a row exists.
                CharacterGrowInfoData tempData = null;
                tempData = TableManager.inst.GetCharacterGrowInfoData(CharObj.Level);
                if (null != tempData)
                {
                    
                    CharObj.HealthPoint = tempData.HealthPoint;
                    CharObj.AttackPoint = tempData.AttackPoint;
                    CharObj.DefencePoint = tempData.DefencePoint;
                    CharObj.Accuracy = tempData.Accuracy;

                    CharObj.Critical = tempData.Critical;
                    CharObj.Critical_Damage = tempData.Critical_Damage;
                    CharObj.Effect_Accuracy = tempData.Effect_Accuracy;
                    CharObj.Evasion = tempData.Evasion;

                    CharObj.Block = tempData.Block;
                    CharObj.Effect_Resist = tempData.Effect_Resist;
                    CharObj.Justice_Resist = tempData.Justice_Resist;
                    CharObj.Proprieties_Resist = tempData.Proprieties_Resist;

                    CharObj.Benevolence_Resist = tempData.Benevolence_Resist;
                    CharObj.Wisdom_Resist = tempData.Wisdom_Resist;

                    CharObj.Dmg_Resilience = DataManager.inst.Dmg_Resilience;
                    CharObj.Heal_Dmg_Resilience = DataManager.inst.Heal_Dmg_Resilience;
                }

                // Sums health, attack and defence bonuses over six active and four passive slots,
                // keeping only positive results, so zero or negative results add nothing.
                float HealthPointForSkillBase = 0;
                float AttackPointForSkillBase = 0;
                float DefencePointForSkillBase = 0;

                int nCount = 0;
                for ( nCount = 0; nCount < 6; ++nCount)
                {
                    float fHealthResult = GameObjectManager.inst.Get_HealthPoint_ForSkillBase(Charinfo.SkillIndex[nCount], Charinfo.SkillReinforce[nCount], Charinfo.SkillIndexLV[nCount]);

                    if (fHealthResult > 0) { HealthPointForSkillBase += fHealthResult; }

                    float fAttackResult = GameObjectManager.inst.Get_AttackPoint_ForSkillBase(Charinfo.SkillIndex[nCount], Charinfo.SkillReinforce[nCount], Charinfo.SkillIndexLV[nCount]);


                    if (fAttackResult > 0) { AttackPointForSkillBase += fAttackResult; }

                    float fDefenseResult = GameObjectManager.inst.Get_DefencePoint_ForSkillBase(Charinfo.SkillIndex[nCount], Charinfo.SkillReinforce[nCount], Charinfo.SkillIndexLV[nCount]);


                    if (fDefenseResult > 0) { DefencePointForSkillBase += fDefenseResult; }
                }

                // Only the first four passive positions are read, whatever the deck holds.
                for (nCount = 0; nCount < 4; ++nCount)
                {
                    float fHealthResult = GameObjectManager.inst.Get_HealthPoint_ForSkillBase(Charinfo.PassiveIndex[nCount], Charinfo.PassiveReinforce[nCount], Charinfo.PassiveIndexLV[nCount]);

                    if (fHealthResult > 0) { HealthPointForSkillBase += fHealthResult; }

                    float fAttackResult = GameObjectManager.inst.Get_AttackPoint_ForSkillBase(Charinfo.PassiveIndex[nCount], Charinfo.PassiveReinforce[nCount], Charinfo.PassiveIndexLV[nCount]);

                    if (fAttackResult > 0) { AttackPointForSkillBase += fAttackResult; }

                    float fDefenseResult = GameObjectManager.inst.Get_DefencePoint_ForSkillBase(Charinfo.PassiveIndex[nCount], Charinfo.PassiveReinforce[nCount], Charinfo.PassiveIndexLV[nCount]);


                    if (fDefenseResult > 0) { DefencePointForSkillBase += fDefenseResult; }
                }
                
                // Adds the base weapon attack, health and defence of every enabled equipped item
                // that exists in storage, plus its sub-options grouped by stat.
                int AttackForItem = 0;
                int HealthPointForItem = 0;
                int DefencePointForItem = 0;
                int AccuracyForItem = 0;
                int CriticalForItem = 0;
                int CriticalDamageForItem = 0;
                int EffectAccuracyForItem = 0;
                int EvasionForItem = 0;
                int BlockForItem = 0;
                int EffectResistForItem = 0;
                int JusticeResistForItem = 0;
                int ProprietiesResistForItem = 0;
                int BenevolenceResistForItem = 0;
                int WisdomResistForItem = 0;

                if (null != DataManager.inst.FRIEND_HELP_DATA.ITEM_DECK_DATA)
                {
                    foreach (KeyValuePair<string, Packet.Data.DeckSlotData> ItemData in DataManager.inst.FRIEND_HELP_DATA.ITEM_DECK_DATA.SlotData.Slot)
                    {
                        // A slot counts only when it is enabled, has a storage ID of 0 or more,
                        // storage data exists, and the ID, as a string, is a storage key.
                        if ((null != ItemData.Value) && (true == ItemData.Value.IsEnabled) && (ItemData.Value.StorageSlotId > -1)
                            && (null != DataManager.inst.FRIEND_HELP_DATA.ITEM_STORAGE_DATA))
                        {
                            if (true == DataManager.inst.FRIEND_HELP_DATA.ITEM_STORAGE_DATA.Slot.ContainsKey(ItemData.Value.StorageSlotId.ToString()))
                            {
                                Packet.Data.ItemData RealItemInfo = DataManager.inst.FRIEND_HELP_DATA.ITEM_STORAGE_DATA.Slot[ItemData.Value.StorageSlotId.ToString()];

                                if (null != RealItemInfo)
                                {
                                    AttackForItem += RealItemInfo.WeaponAttackPoint;
                                    HealthPointForItem += RealItemInfo.HealthPoint;
                                    DefencePointForItem += RealItemInfo.DefencePoint;

                                    // Weapon and non-weapon forms of accuracy, critical, critical
                                    // damage and effect accuracy add into one total each.
                                    // Sub-option types not listed here are ignored.
                                    foreach (Packet.Data.ItemSubOptionData subOpt in RealItemInfo.ItemSubOptionList)
                                    {
                                        switch (subOpt.SubOptionType)
                                        {
                                            case Packet.DataType.eItemSubOptionType.WeaponAccuracy:
                                            case Packet.DataType.eItemSubOptionType.Accuracy:
                                                AccuracyForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.WeaponCritical:
                                            case Packet.DataType.eItemSubOptionType.Critical:
                                                CriticalForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.WeaponCriticalDamage:
                                            case Packet.DataType.eItemSubOptionType.CriticalDamage:
                                                CriticalDamageForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.WeaponEffectAccuracy:
                                            case Packet.DataType.eItemSubOptionType.EffectAccuracy:
                                                EffectAccuracyForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.Evasion:
                                                EvasionForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.Block:
                                                BlockForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.EffectResist:
                                                EffectResistForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.JusticeResist:
                                                JusticeResistForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.ProprietiesResist:
                                                ProprietiesResistForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.BenevolenceResist:
                                                BenevolenceResistForItem += subOpt.SubOptionValue;
                                                break;
                                            case Packet.DataType.eItemSubOptionType.WisdomResist:
                                                WisdomResistForItem += subOpt.SubOptionValue;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Item totals are written even when no items were found, resetting them to 0.
                CharObj.HealthPointForItem = (float)HealthPointForItem;
                CharObj.AttackPointForItem = (float)AttackForItem;
                CharObj.DefencePointForItem = (float)DefencePointForItem;
                CharObj.AccuracyForItem = AccuracyForItem;
                CharObj.CriticalForItem = CriticalForItem;
                CharObj.CriticalDamageForItem = CriticalDamageForItem;
                CharObj.EffectAccuracyForItem = EffectAccuracyForItem;
                CharObj.EvasionForItem = EvasionForItem;
                CharObj.BlockForItem = BlockForItem;
                CharObj.EffectResistForItem = EffectResistForItem;

                CharObj.JusticeResistForItem = JusticeResistForItem;
                CharObj.ProprietiesResistForItem = ProprietiesResistForItem;
                CharObj.BenevolenceResistForItem = BenevolenceResistForItem;
                CharObj.WisdomResistForItem = WisdomResistForItem;

                CharObj.HealthPointForSkillBase = HealthPointForSkillBase;
                CharObj.AttackPointForSkillBase = AttackPointForSkillBase;
                CharObj.DefencePointForSkillBase = DefencePointForSkillBase;

                // 길드버프 연동.
                CharObj.HealthPointForGuildBuff = 0f;
                CharObj.AttackPointForGuildBuff = 0f;
                CharObj.DefencePointForGuildBuff = 0f;

                // Each talent sets its stat by plain assignment instead of adding, so if two
                // entries map to the same talent, the last one read wins. Talent types not listed
                // change nothing.
                if (null != DataManager.inst.FRIEND_HELP_DATA.CHAR_TALENT_DATA)
                {
                    foreach (KeyValuePair <string, int> TalentData in DataManager.inst.FRIEND_HELP_DATA.CHAR_TALENT_DATA.DataMap)
                    {
                        Packet.DataType.eCharacterTalent Talent = DataManager.inst.GetCharacterTalent(TalentData.Key);
                        CharacterTalentData data = TableManager.inst.GetCharacterTalentData(TalentData.Value);

                        switch (Talent)
                        {
                            case Packet.DataType.eCharacterTalent.INCHP:
                                CharObj.HealthPointForTalent = data.Type_Value;
                                break;
                            case Packet.DataType.eCharacterTalent.INCATK:
                                CharObj.AttackPointForTalent = data.Type_Value;
                                break;
                            case Packet.DataType.eCharacterTalent.INCDEF:
                                CharObj.DefencePointForTalent = data.Type_Value;
                                break;
                            case Packet.DataType.eCharacterTalent.INCACC:
                                CharObj.AccuracyForTalent = data.Type_Value;
                                break;
                            case Packet.DataType.eCharacterTalent.INCCritical:
                                CharObj.CriticalForTalent = data.Type_Value;
                                break;
                            case Packet.DataType.eCharacterTalent.INCEFFACC:
                                CharObj.EffectAccuracyForTalent = data.Type_Value;
                                break;
                        }
                    }
                }

                // Each part is cut to int before summing, then multiplied by one plus the guild
                // buff, which is 0 here. Example: 1000.7 base, 50.9 skill, 120 item and 30 talent
                // give 1000 + 50 + 120 + 30 = 1180, times 1, so MAXHP and HP are both 1180.
                CharObj.MAXHP = CharObj.HP = (int)(((int)CharObj.HealthPoint + (int)CharObj.HealthPointForSkillBase + (int)CharObj.HealthPointForItem + (int)CharObj.HealthPointForTalent) * (1 + CharObj.HealthPointForGuildBuff));

                // Team info is registered before the slot init, keyed by the object key set in the
                // setup block above.
                GameObjectManager.inst.Add_MyTeamInfo(Charinfo.KeyNum, Charinfo);

                // Slot setup is awaited before the helper is added to the character registry and
                // handed to GameObjectManager as the friend character.
                yield return StartCoroutine(CharObj.SLOT.Init_Async(CharObj.OBJECTKIND));

                GameObjectManager.inst.Insert_CharacterObj(CharObj.OBJECTKEY.KEY, CharObj);

                GameObjectManager.inst.Set_Friend_Character(tempObject);

                // The helper starts inactive. The stage controller's friend button is then set up,
                // and the helper stays inactive until other code activates it.
                tempObject.SetActive(false);

                _stageController.Set_Friend_Button();
            }
            #endregion
            yield return null;
        }

        /// <summary>
        /// Null until AsyncStageLoad has found "TouchTargetController".
        /// </summary>
        public WM_TouchTarget Get_TouchTarget()
        {
            return _touchTarget;
        }

        public CameraMove Get_CamearaMove()
        {
            return _cameraMove;
        }

        /// <summary>
        /// Found or added during AsyncStageLoad; null before that.
        /// </summary>
        public ArenaController GetArenaContrl()
        {
            return arenaController;
        }

        /// <summary>
        /// Forwards to the optional boss Spawn. Without that component the call does nothing.
        /// </summary>
        public void BossSummon(int monsterindex, Vector3 pos, Quaternion rot)
        {
            if (null != _bossSummonSpawn)
            {
                _bossSummonSpawn.SpawnBossSummon(monsterindex, pos, rot);
            }
        }
    }
} // namespace WM
