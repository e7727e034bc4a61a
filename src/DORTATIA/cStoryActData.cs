/*
 * Groups story chapters under one act and takes the act's name and type from the chapter added
 * most recently. Each Setup call builds one cStoryChapterData and appends it, so an act gains a
 * chapter every time Setup is called for it. UpdateChapterState later raises the state of the
 * chapters tied to a given stage index, and never lowers it.
 */
using UnityEngine;

using System.Collections.Generic;
using JsonFx.Json;
using Packet;
using Packet.Data;

namespace DORTATIA
{
    [System.Serializable]
    public class cStoryActData : cBaseData
    {
        #region Class : cStoryActData
        // =-=-=-=-=-=-=-=-=-=-= Member Get,Set Method =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cStoryActData %_%_%_%_%_%_%_%_%_%_%_

        // -*-*-*-*-*-*-*-*-*-*-*- cStoryActData -*-*-*-*-*-*-*-*-*-*-*
        // ----------- Editor -----------
        [SerializeField]
        private string     _actName;
        [SerializeField]
        private eStoryActType _actType;

        [SerializeField]
        private List<cStoryChapterData> _listChapterData;
        // ------------------ Public, Protected, Private Get Set Method ------------------
        // ---------------------------- Public ----------------------------
        public string   ActName       { get { return _actName; } }
        public eStoryActType ActType { get { return _actType; } }
        public List<cStoryChapterData> ListChapterData { get { return _listChapterData; } }

        // %_%_%_%_%_%_%_%_%_%_%_ cStoryActData %_%_%_%_%_%_%_%_%_%_%_
        #endregion

        #region Class : cStoryActData MonoBehaviour class suppoter
        // =-=-=-=-=-=-=-=-=-=-= MonoBehaviour class suppoter =-=-=-=-=-=-=-=-=-=-=
        // @.@.@.@.@.@.@.@.@.@ cStoryActData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@
        // ******************** Public, Protected, Private inheritance Method ********************
        public cStoryActData()
        {
            // The list is created here so that Setup can append to it and UpdateChapterState can
            // search it without null checks.
            _listChapterData = new List<cStoryChapterData>();
        }

        // @.@.@.@.@.@.@.@.@.@ cStoryActData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@ 
        #endregion

        #region Class : cStoryActData Method
        // ==> Setup Method Begin (by 2014. 6. 3.)
        public void Setup(StoryInfoData infoData_, StoryGridDataMap rawStoryGridDataMap_)
        {
            cStoryChapterData storyChapterData = new cStoryChapterData();

            storyChapterData.Setup(infoData_, rawStoryGridDataMap_);

            _listChapterData.Add(storyChapterData);

            // Name and type are overwritten on every Setup call, so they reflect the last chapter
            // added. ActName reads the chapter's text row, which chapter Setup fetches from
            // TableManager.
            _actName    = storyChapterData.ActName;
            _actType     = storyChapterData.StoryInfoData.Story_Act;
        }
        // ==> Setup Method End (by 2014. 6. 3.)

        // ==> UpdateChapterState Method Begin (by 2014. 6. 3.)
        public void UpdateChapterState(int stageIndex_, eStoryChapterState state_)
        {
            // Matches chapters whose Active_Value equals the given stage index. Chapter Setup
            // compares this same field with the current open adventure stage.
            List<cStoryChapterData> listChapter = _listChapterData.FindAll(data => data.StoryInfoData.Active_Value == stageIndex_);
            // When no chapter matches, there is nothing to update.
            if (listChapter.IsNullOrEmpty())    return;

            for (int i = 0; i < listChapter.Count; i++)
            {
                // Only raises a state in enum order and never lowers it, so calling again with an
                // equal or lower state leaves the chapter unchanged.
                if (listChapter[i].ChapterState < state_)   listChapter[i].ChapterState = state_;
            } // for i
        }
        // ==> UpdateChapterState Method End (by 2014. 6. 3.)

        // @.@.@.@.@.@.@.@.@.@ cStoryActData Method @.@.@.@.@.@.@.@.@.@@
        #endregion
    }
}
