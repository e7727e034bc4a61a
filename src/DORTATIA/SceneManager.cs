/*
 * Sends scene changes through a loading scene and loads only scene names that are registered in a
 * dictionary. Initialize fills that dictionary with six fixed scene names, plus every stage
 * resource name from the stage table that contains "WM_". LoadScene stores the target scene name,
 * scene type and stage type in the _next fields, then loads the loading scene synchronously.
 * LoadNextScene later starts BGM, clears destroyable sounds and loads that stored target
 * asynchronously. KeepLoadingScreen and DestroyLoadingScreen keep the loading canvas alive across
 * the load and then remove it, and IsLoadingEnd reports when it is gone. Restart tears the game
 * down and reloads the logo scene directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DORTATIA
{
    public class SceneManager : MonoManager<SceneManager, DontDestroyable>
    {
        [SerializeField]
        private string _prevSceneName = string.Empty;
        [SerializeField]
        private string _curSceneName = string.Empty;
        [SerializeField]
        private string _nextSceneName = string.Empty;
        /// <summary>
        /// Max means no stage. The Battle branch rejects it, and every other scene type resets the
        /// field to it.
        /// </summary>
        [SerializeField]
        private STAGE_TYPE _nextStageType = STAGE_TYPE.Max;
        [SerializeField]
        private eSceneType _nextSceneType = eSceneType.None;
        private GameObject _goLoadingCanvas = null;

        /// <summary>
        /// Each key maps to itself, so the dictionary only answers whether a name may be loaded. A
        /// name missing from it is ignored without error.
        /// </summary>
        private Dictionary<string, string> _dictSceneName = new Dictionary<string, string>();

        public string CurSceneName { get { return _curSceneName; } set { _curSceneName = value; } }
        public string NextSceneName { get { return _nextSceneName; } }
        public eSceneType NextSceneType { get { return _nextSceneType; } }
        public STAGE_TYPE NextStageType { get { return _nextStageType; } }
        public float LoadingTime { get; set; }

        // -------------------------------------------------------//
        //                        Life-Cycle                      //
        // -------------------------------------------------------//
        public override void Initialize()
        {
            // Dictionary.Add throws on a duplicate key, so Initialize can run only once per
            // instance. The fixed names go in first, so the later ContainsKey check skips any
            // stage resource that repeats one of them.
            _dictSceneName.Add(GetSceneName(eSceneType.Logo), GetSceneName(eSceneType.Logo));
            _dictSceneName.Add(GetSceneName(eSceneType.Start), GetSceneName(eSceneType.Start));
            _dictSceneName.Add(GetSceneName(eSceneType.CharacterCreate), GetSceneName(eSceneType.CharacterCreate));
            _dictSceneName.Add(GetSceneName(eSceneType.Lobby), GetSceneName(eSceneType.Lobby));
            _dictSceneName.Add(GetSceneName(eSceneType.CutScene), GetSceneName(eSceneType.CutScene));
            _dictSceneName.Add(GetSceneName(eSceneType.Loading), GetSceneName(eSceneType.Loading));
            // If the table or its data is null, only the six fixed names are registered, and every
            // Battle request is then refused.
            var stageData = TableManager.inst.STAGE_INFO;
            if (stageData != null)
            {
                var dictStageInfo = stageData.GetDataAll();
                if (dictStageInfo != null)
                {
                    foreach (var data in dictStageInfo)
                    {
                        if (null == data.Value)
                            continue;
                        string szStageSceneName = data.Value.Stage_Resource;
                        string szWmCheck = "WM_";
                        // The check is a substring test, not a prefix test, so "Stage_WM_01" also
                        // qualifies. The ContainsKey guard lets several stages share one scene
                        // resource without throwing.
                        if (szStageSceneName.Contains(szWmCheck) && !_dictSceneName.ContainsKey(szStageSceneName))
                        {
                            _dictSceneName.Add(szStageSceneName, szStageSceneName);
                        }
                    }
                }
            }
        }

        public override void Terminate()
        {
        }

        // -------------------------------------------------------//
        //                        Load Scene                      //
        // -------------------------------------------------------//

        /// <summary>
        /// LoadScene_Normal with other scene.
        /// </summary>
        /// /// <param name="nextScene_">Scene load name to be enum type(EngineEnum.cs).</param>
        public void LoadScene(eSceneType nextScene_, StageInfoData stageInfoData_ = null)
        {
            switch(nextScene_)
            {
                case eSceneType.Battle:
                    // The type is recorded before the data is checked, so a Battle request with
                    // null data still changes NextSceneType even though nothing loads.
                    _nextSceneType = nextScene_;
                    if (null == stageInfoData_)
                        return;

                    // The resource must be non-empty, the stage type must not be Max, and the
                    // resource must have been registered in Initialize. Otherwise nothing loads
                    // and the earlier _nextSceneName is kept.
                    if (!stageInfoData_.Stage_Resource.IsNullOrEmptyString() && stageInfoData_.Stage_Type != STAGE_TYPE.Max)
                    {
                        if(_dictSceneName.ContainsKey(stageInfoData_.Stage_Resource))
                        {
                            _nextSceneName = stageInfoData_.Stage_Resource;
                            _nextStageType = stageInfoData_.Stage_Type;
                            // Only the loading scene is loaded here; the stage scene itself is
                            // loaded later by LoadNextScene from _nextSceneName.
                            LoadLevel(GetSceneName(eSceneType.Loading));
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        return;
                    }
                    break;

                case eSceneType.Loading:
                    // This branch leaves every _next field untouched, so loading proceeds to
                    // whatever target an earlier request recorded.
                    LoadLevel(GetSceneName(eSceneType.Loading));
                    break;

                default:
                    
                    _nextSceneType = nextScene_;
                    // GetSceneName returns null for any type it does not map, such as None.
                    // LoadNextScene would then get null from LoadLevelAsync.
                    _nextSceneName = GetSceneName(nextScene_);
                    _nextStageType = STAGE_TYPE.Max;
                    LoadLevel(GetSceneName(eSceneType.Loading));
                    break;
            }
        }

        /// <summary>
        /// LoadScene_Normal with other scene.
        /// </summary>
        public AsyncOperation LoadNextScene()
        {
            // Play BGM.
            PlayBGM(_nextSceneName);

            // Remove destroyable sound object.
            SoundManager.inst.RemoveDestroyableSound();

            // Load Next Scene.
            AsyncOperation asyncLoad = LoadLevelAsync(_nextSceneName);
            // This is null when the stored name is empty or unregistered, but the BGM change and
            // the sound cleanup above have already run.
            return asyncLoad;
        }

        public void KeepLoadingScreen()
        {
            // The canvas is found by name and marked DontDestroyOnLoad so it survives the next
            // scene load. If it is not found, the field stays null and IsLoadingEnd reports true
            // at once.
            _goLoadingCanvas = GameObject.Find("UI_Canvas_Loading");

            if (null != _goLoadingCanvas)
            {
                DontDestroyOnLoad(_goLoadingCanvas);
            }
        }

        public IEnumerator DestroyLoadingScreen()
        {
            // This dereferences the canvas before the null check below, so it needs a canvas that
            // KeepLoadingScreen found. The later check covers a canvas destroyed during the waits.
            var uiLoadingCmp = _goLoadingCanvas.GetComponent<UICanvas_Loading>();
            var uiLoadingPanel = uiLoadingCmp.transform.Find<UIPanel_Loading>("UI_Panel_Loading");
            uiLoadingPanel.FinishLoadingBar();
            
            // Tween 중지 시간.
            yield return new WaitForSeconds(0.1f);
            // Waiting 0.1 s and then to the end of the frame gives the bar's finishing tween time
            // to show before the canvas goes.
            yield return new WaitForEndOfFrame();

            if (null == _goLoadingCanvas)
                yield break;

            // Destory Loading UI.
            GameObject.Destroy(_goLoadingCanvas);
            _goLoadingCanvas = null;
            // Assets are unloaded and the GC is run only after the canvas is destroyed, so its
            // assets can be released.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        public IEnumerator ProcessLoadingTime()
        {
            switch (_nextSceneType)
            {
                // Only Battle has extra loading work; for any other type the coroutine ends at
                // once.
                case eSceneType.Battle:
                    yield return StartCoroutine(TableManager.inst.LoadTable_BattleLoadInfo());
                    break;
            }
        }

        public bool IsLoadingEnd()
        {
            // This is true both after DestroyLoadingScreen and when KeepLoadingScreen found no
            // canvas.
            return null == _goLoadingCanvas;
        }

        public void Restart()
        {
            // Every camera is disabled so that nothing renders while the managers are torn down.
            Camera[] cameras = Camera.allCameras;
            for(int index = 0; index < cameras.Length; ++index)
            {
                cameras[index].enabled = false;
            }

            NativeManager.inst.plugin.Account_SignOut();

            GameMain gameMain = GameMain.inst;
            // Managers are terminated before the GameMain object that owns them is destroyed.
            gameMain.TerminateManagerAll();
            Destroy(gameMain.gameObject);
            gameMain = null;

            // This bypasses the loading scene and leaves the _next fields unchanged. It still goes
            // through LoadLevel's registration check.
            SceneManager.inst.LoadLevel("WM_Logo");
        }

        // -------------------------------------------------------//
        //                          etc.                          //
        // -------------------------------------------------------//
        public string GetSceneName(eSceneType sceneName_)
        {
            // Only these six types map to names; every other type, Battle included, returns null.
            switch(sceneName_)
            {
                case eSceneType.Logo: return "WM_Logo";
                case eSceneType.Start: return "WM_Start";
                case eSceneType.CharacterCreate: return "WM_CharacterCreate";
                case eSceneType.Lobby: return "WM_Lobby";
                case eSceneType.CutScene: return "WM_CutScene";
                case eSceneType.Loading: return "WM_Loading";
            }

            return null;
        }

        private void LoadLevel(string sceneName_)
        {
            // Empty or unregistered names return without error, and the previous and current names
            // change only when a load actually starts.
            if (sceneName_.IsNullOrEmptyString())
                return;

            if(_dictSceneName.ContainsKey(sceneName_))
            {
                _prevSceneName = _curSceneName;
                _curSceneName = sceneName_;

                // Application.LoadLevel is synchronous: the new scene replaces the current one
                // before the next frame.
                Application.LoadLevel(_dictSceneName[sceneName_]);
            }
            else
            {
            }
        }

        private AsyncOperation LoadLevelAsync(string sceneName_)
        {
            if (sceneName_.IsNullOrEmptyString())
                return null;

            if (_dictSceneName.ContainsKey(sceneName_))
            {
                _prevSceneName = _curSceneName;
                _curSceneName = sceneName_;

                // The trace cluster is chosen from the _next fields as they stand when the async
                // load begins.
                PLAYCLUSTER_KIND currentClusterKind = Get_PlayCluster_Kind();
                GamePlayTraceManager.inst.Make_PlayTraceCluster(currentClusterKind);

                return Application.LoadLevelAsync(_dictSceneName[sceneName_]);
            }
            else
            {
            }

            return null;
        }

        private void PlayBGM(string sceneName_)
        {
            // The switch is keyed on the scene name. Any name not listed, stage scenes included,
            // plays the BGM of the current stage data.
            switch(sceneName_)
            {
                case "WM_Start":
                    SoundManager.inst.StartBGM(Const.PATH_SND_BGM_TITLE);
                    break;
                case "WM_Lobby":
                    // If the stage clear flag is set, the lobby stops the BGM instead of starting
                    // the lobby track.
                    if (DataManager.inst.IsStageClearQuick)
                        SoundManager.inst.StopBGM();
                    else
                        SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
                    break;
                case "WM_CutScene":
                    SoundManager.inst.StartBGM(Const.PATH_SND_BGM_LOBBY);
                    break;
                case "WM_CharacterCreate":
                // These scenes keep whatever BGM is already playing.
                case "WM_Loading":
                    break;
                default:
                    SoundManager.inst.StartBGM(DataManager.inst.CurStageInfoData.BGM_SoundResource);
                    break;
            }
        }


        private PLAYCLUSTER_KIND Get_PlayCluster_Kind()
        {
            // The scene type is checked first, and the stage type is used only when the scene type
            // gives NONE. For example, Battle with Raid gives RAID, while Lobby gives LOBBY.
            PLAYCLUSTER_KIND Result = PLAYCLUSTER_KIND.NONE;
            switch (_nextSceneType)
            {
                case eSceneType.CharacterCreate:
                    Result = PLAYCLUSTER_KIND.CHARACTER_CREATE;
                    break;

                case eSceneType.Lobby:
                    Result = PLAYCLUSTER_KIND.LOBBY;
                    break;

                case eSceneType.CutScene:
                    Result = PLAYCLUSTER_KIND.CUTSCENE;
                    break;
            }
            if (PLAYCLUSTER_KIND.NONE != Result)
                return Result;

            switch (_nextStageType)
            {
                case STAGE_TYPE.Adventure:
                    Result = PLAYCLUSTER_KIND.ADVENTURE;
                    break;

                case STAGE_TYPE.Arena:
                    Result = PLAYCLUSTER_KIND.ARENA;
                    break;

                case STAGE_TYPE.StoryDungeon:
                    Result = PLAYCLUSTER_KIND.STORY_DUNGEON;
                    break;

                case STAGE_TYPE.TabooTower:
                    Result = PLAYCLUSTER_KIND.UNLIMITE_DUNGEON;
                    break;

                case STAGE_TYPE.GuildRace:
                    Result = PLAYCLUSTER_KIND.GUILD_WARS;
                    break;

                case STAGE_TYPE.GuildMatchUpWeekdays:
                    Result = PLAYCLUSTER_KIND.GUILD_WARS_WEEKDAYS;
                    break;

                case STAGE_TYPE.GuildMatchUpWeekend:
                    Result = PLAYCLUSTER_KIND.GUILD_WARS_WEEKEND;
                    break;

                case STAGE_TYPE.WeeklyMaze:
                    Result = PLAYCLUSTER_KIND.WEEKLYMAZE;
                    break;

                case STAGE_TYPE.Raid:
                    Result = PLAYCLUSTER_KIND.RAID;
                    break;

                case STAGE_TYPE.CollectingDungeon:
                    Result = PLAYCLUSTER_KIND.COLLECTING_DUNGEON;
                    break;

                case STAGE_TYPE.CutScene:
                    Result = PLAYCLUSTER_KIND.CUTSCENE;
                    break;
            }

            // Stage types not listed, Max included, give NONE.
            return Result;
        }
    }
}
