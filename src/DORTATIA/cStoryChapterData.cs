/*
 * Holds one story chapter's table rows and its state, which Setup derives from adventure progress
 * and from the player's story grid entry. The state starts at Disable. Setup may lift it to Reward
 * through the activation rule, and then an existing grid entry overrides that with Replay or
 * Story. cStoryActData creates these objects, reads ActName and StoryInfoData, and later raises
 * ChapterState.
 */
using UnityEngine;

using JsonFx.Json;
using Packet;
using Packet.Data;
using Packet.Define;

namespace DORTATIA
{
    [System.Serializable]
    public class cStoryChapterData : cBaseData
    {
        #region Class : cStoryChapterData
        // =-=-=-=-=-=-=-=-=-=-= Member Get,Set Method =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cStoryChapterData %_%_%_%_%_%_%_%_%_%_%_

        // -*-*-*-*-*-*-*-*-*-*-*- cStoryChapterData -*-*-*-*-*-*-*-*-*-*-*
        // ----------- Editor -----------
        [SerializeField]
        private eStoryChapterState _chapterState;

        [SerializeField]
        private StoryInfoData           _storyInfoData;
        [SerializeField]
        private Txt_StoryInfoData    _storyTxtInfoData;

        // ------------------ Public, Protected, Private Get Set Method ------------------
        // ---------------------------- Public ----------------------------
        public eStoryChapterState ChapterState { get { return _chapterState; } set { _chapterState = value; } }

        public StoryInfoData         StoryInfoData         { get { return _storyInfoData; } }
        public Txt_StoryInfoData   StoryTxtInfoData    { get { return _storyTxtInfoData; } }
        /// <summary>
        /// Dereferences the text row, so Setup must have stored it first.
        /// </summary>
        public string                   ActName               { get { return _storyTxtInfoData.Story_Act_Name; } }
        /// <summary>
        /// Every state except Disable counts as enabled.
        /// </summary>
        public bool                     IsEnabled               { get { return _chapterState != eStoryChapterState.Disable; } }

        // %_%_%_%_%_%_%_%_%_%_%_ cStoryChapterData %_%_%_%_%_%_%_%_%_%_%_
        #endregion

        #region Class : cStoryChapterData MonoBehaviour class suppoter
        // =-=-=-=-=-=-=-=-=-=-= MonoBehaviour class suppoter =-=-=-=-=-=-=-=-=-=-=
        // @.@.@.@.@.@.@.@.@.@ cStoryChapterData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@
        // ******************** Public, Protected, Private inheritance Method ********************
        public cStoryChapterData()
        {
            // Setup never sets Disable itself, so a chapter that fails the activation rule and has
            // no grid entry keeps this value.
            _chapterState = eStoryChapterState.Disable;
        }
        // @.@.@.@.@.@.@.@.@.@ cStoryChapterData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@ 
        #endregion

        #region Class : cStoryChapterData Method
        // ==> Setup Method Begin (by 2014. 6. 3.)
        public void Setup(StoryInfoData infoData_, StoryGridDataMap rawStoryGridDataMap_)
        {
            // A null row returns with the state still Disable and no rows stored.
            if (infoData_ == null)  return;

            _storyInfoData = infoData_;
            _storyTxtInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StoryInfoData(infoData_.Story_Index);


            // 스토리 타입별 오픈상태 처리
            if (_storyInfoData.Active_Type == Packet.Define.eActiveType.Open ||
                _storyInfoData.Active_Type == Packet.Define.eActiveType.StageClear && MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_Adventure.StageIndex > _storyInfoData.Active_Value ||
                _storyInfoData.Active_Type == Packet.Define.eActiveType.StageClear && MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_Adventure.StageIndex == _storyInfoData.Active_Value &&
                MonoSingleton<DataManager, DontDestroyable>.inst.CurOpenStageData_Adventure.IsClear)
            {
                // Reached through three alternatives, because && binds tighter than ||. The first
                // is the Open type. The second is StageClear with the current open adventure stage
                // past Active_Value. The third is StageClear with that stage equal to Active_Value
                // and already cleared. Example with Active_Value 4: an open stage of 5 gives
                // Reward, while stage 4 not yet cleared leaves Disable.
                _chapterState = eStoryChapterState.Reward;
            }

            // This check runs after the activation rule, so a grid entry keyed by the story index
            // as a string overrides either Reward or Disable.
            if (!rawStoryGridDataMap_.IsNullOrEmpty() && rawStoryGridDataMap_.ContainsKey(infoData_.Story_Index.ToString()))
            {
                // When SawStory is true the chapter becomes Replay, otherwise it becomes Story.
                if (rawStoryGridDataMap_[infoData_.Story_Index.ToString()].SawStory)
                {
                    _chapterState = eStoryChapterState.Replay;
                }
                else
                {
                    _chapterState = eStoryChapterState.Story;
                }
            }
        }
        // ==> Setup Method End (by 2014. 6. 3.)

        // @.@.@.@.@.@.@.@.@.@ cStoryChapterData Method @.@.@.@.@.@.@.@.@.@@
        #endregion
    }
}
