/*
 * Holds one adventure stage's progress: whether it is open, whether it is cleared, and its
 * clear-time grade, on top of the zone and stage indices kept by cStageData. Setup fills it from a
 * stage info row and two raw maps, deriving the open and clear flags from a single clear-open
 * stage index. Assign copies another instance or resets to defaults, and UpdateStageClearTimeGrade
 * only ever lowers the stored grade. IsLastStage compares against DataManager, so it needs the
 * stage info row stored by Setup or Assign first.
 */
using UnityEngine;

using JsonFx.Json;
using Packet;
using Packet.Data;

namespace DORTATIA
{
    [System.Serializable]
    public class cAdventureStageData : cStageData
    {
        #region Class : cAdventureStageData
        // =-=-=-=-=-=-=-=-=-=-= Member Get,Set Method =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cAdventureStageData %_%_%_%_%_%_%_%_%_%_%_

        // -*-*-*-*-*-*-*-*-*-*-*- cAdventureStageData -*-*-*-*-*-*-*-*-*-*-*
        // ----------- Editor -----------
        [SerializeField]
        private bool                        _isOpen;
        [SerializeField]
        private bool                        _isClear;
        /// <summary>
        /// Starts at Max, the value UpdateStageClearTimeGrade compares against, so any lower grade
        /// passed in replaces it.
        /// </summary>
        [SerializeField]
        private Packet.Define.eStageClearTimeGrade _stageClearTimeGrade;
        // ------------------ Public, Protected, Private Get Set Method ------------------
        // ---------------------------- Public ----------------------------

        // %_%_%_%_%_%_%_%_%_%_%_ cAdventureStageData %_%_%_%_%_%_%_%_%_%_%_
        #endregion

        #region Class : cAdventureStageData MonoBehaviour class suppoter
        // =-=-=-=-=-=-=-=-=-=-= MonoBehaviour class suppoter =-=-=-=-=-=-=-=-=-=-=
        // @.@.@.@.@.@.@.@.@.@ cAdventureStageData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@
        // ******************** Public, Protected, Private inheritance Method ********************
        public cAdventureStageData()
        {
            // These are the same defaults that Assign(null) restores; Assign(null) also zeroes the
            // zone and stage indices.
            _stageType = STAGE_TYPE.Adventure;

            _isOpen               = false;
            _isClear              = false;
            _stageClearTimeGrade = Packet.Define.eStageClearTimeGrade.Max;
        }

        // // ^^^^^^^^^^^^^^^^^^^^^^^^^^ Public Property Set / Get ^^^^^^^^^^^^^^^^^^^^^^^^^^
        // *-* Property G,S *-*
        public Packet.Define.eStageClearTimeGrade StageClearTimeGrade { get { return _stageClearTimeGrade; } }

        /// <summary>
        /// Public setters let callers change the open and clear flags directly, without Setup's
        /// comparison with the clear-open index.
        /// </summary>
        public bool IsOpen    { get { return _isOpen; }    set { _isOpen = value; } }
        public bool IsClear   { get { return _isClear; }   set { _isClear = value; } }

        /// <summary>
        /// True when this stage's index equals DataManager's MaxAdventureStageIndex. It reads
        /// _stageInfoData, so it depends on Setup or Assign having stored a row.
        /// </summary>
        public bool IsLastStage
        {
            get { return _stageInfoData.Stage_Index == MonoSingleton<DataManager, DontDestroyable>.inst.MaxAdventureStageIndex; }
        }
        // ******************** Public, Protected, Private inheritance Method ********************

        // @.@.@.@.@.@.@.@.@.@ cAdventureStageData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@ 
        #endregion

        #region Class : cAdventureStageData Method
        // ==> Setup Method Begin
        public void Setup(StageInfoData infoData_, StageDataMap rawStageDataMap_, StageClearOpenDataMap rawStageClearOpenDataMap_)
        {
            // A null row returns at once, so every field, including the stage type, keeps its
            // previous value.
            if (infoData_ == null)  return;

            _stageType          = STAGE_TYPE.Adventure;
            _zoneIndex          = infoData_.Zone_Index;
            _stageIndex         = infoData_.Stage_Index;
            _stageInfoData      = infoData_;
            // The text row is looked up by the same stage index as the info row.
            _stageTxtInfoData   = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_StageInfoData(infoData_.Stage_Index);

            // Raw map keys are the stage index as a string. When there is no entry, the grade
            // keeps its current value, which is Max on a fresh instance.
            if (rawStageDataMap_.DataMap.ContainsKey(_stageIndex.ToString()))
            {
                _stageClearTimeGrade = rawStageDataMap_.DataMap[_stageIndex.ToString()].StageClearTimeGrade;
            }

            // Entry "0" holds the clear-open stage index, the one boundary from which every
            // stage's open and clear flags are derived.
            StageClearOpenData clearOpenData = rawStageClearOpenDataMap_.DataMap[0.ToString()];

            // Example with ClearOpenStageIndex 5: stage 3 is open and cleared, stage 5 is open but
            // not cleared, and stage 7 is neither.
            if (_stageIndex < clearOpenData.ClearOpenStageIndex)
            {
                _isOpen  = true;
                _isClear = true;
            }
            else if (_stageIndex == clearOpenData.ClearOpenStageIndex)
            {
                _isOpen  = true;
                _isClear = false;
            }
            else if (_stageIndex > clearOpenData.ClearOpenStageIndex)
            {
                _isOpen  = false;
                _isClear = false;
            }
        }
        // ==> Setup Method End

        // ==> Assign Method Begin
        public void Assign(cAdventureStageData other_)
        {
            // Copies field by field. The info and text rows are reference copies, so both
            // instances share the same row objects.
            if (other_ != null)
            {
                _stageType           = other_._stageType;
                _zoneIndex           = other_._zoneIndex;
                _stageIndex          = other_._stageIndex;
                _stageInfoData       = other_._stageInfoData;
                _stageTxtInfoData    = other_._stageTxtInfoData;
                _stageClearTimeGrade = other_._stageClearTimeGrade;
                _isOpen              = other_._isOpen;
                _isClear             = other_._isClear;
            }
            else
            {
                // A null source resets the instance to the constructor's defaults, with the zone
                // and stage indices zeroed.
                _stageType           = STAGE_TYPE.Adventure;
                _zoneIndex           = 0;
                _stageIndex          = 0;
                _stageInfoData       = null;
                _stageTxtInfoData    = null;
                _stageClearTimeGrade = Packet.Define.eStageClearTimeGrade.Max;
                _isOpen              = false;
                _isClear             = false;
            }
        }
        // ==> Assign Method End

        // ==> UpdateStageClearTimeGrade Method Begin
        public void UpdateStageClearTimeGrade(Packet.Define.eStageClearTimeGrade grade_)
        {
            // Keeps the smallest enum value seen. A grade is stored only when it is below the
            // current one, so a later call with a higher or equal grade changes nothing.
            if (_stageClearTimeGrade > grade_)  _stageClearTimeGrade = grade_;
        }
        // ==> UpdateStageClearTimeGrade Method End

        // @.@.@.@.@.@.@.@.@.@ cAdventureStageData Method @.@.@.@.@.@.@.@.@.@@
        #endregion
    }
}
