/*
 * Carries the state of one tutorial step: its tutorial and help table rows, a skill object, an
 * update type and three flags. SetTable looks up the text and help rows from TableManager for a
 * tutorial row. SetSkillData either swaps in another skill object or fills the current one from a
 * tutorial update's skill index and reinforce level, and SetData copies every field from another
 * instance. The properties are effectively read-only because their private setters discard the
 * value, so the Set methods are the only way to change state.
 */
using UnityEngine;

using JsonFx.Json;
using Packet;
using Packet.Data;

namespace DORTATIA
{
    [System.Serializable]
    public class cTutorialData
    {
        #region Class : cTutorialData
        // =-=-=-=-=-=-=-=-=-=-= Member Get,Set Method =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cTutorialData %_%_%_%_%_%_%_%_%_%_%_

        // -*-*-*-*-*-*-*-*-*-*-*- cTutorialData -*-*-*-*-*-*-*-*-*-*-*
        // ----------- Static -----------
        // ------------------ Public, Protected, Private Get Set Method ------------------
        // ---------------------------- Public ----------------------------

        // ---------------------------- Protected ----------------------------

        // ---------------------------- Private ----------------------------
        private TutorialInfoData        _tutorialInfoData;
        private Txt_TutorialInfoData    _txt_tutorialInfoData;

        /// <summary>
        /// The help rows stay null unless SetTable sees a positive help index.
        /// </summary>
        private HelpInfoData            _helpInfoData;
        private Txt_HelpInfoData        _txt_helpInfoData;

        private cSkillData              _skillData;

        private Packet.DataType.eTutorialUpdateType   _updateType;

        /// <summary>
        /// Each flag holds whatever its Set method last stored and is false until then.
        /// </summary>
        private bool                    _isForceComplete;
        private bool                    _isPanelMoveState;
        private bool                    _isTutorialUpdateState;

        // %_%_%_%_%_%_%_%_%_%_%_ cTutorialData %_%_%_%_%_%_%_%_%_%_%_
        #endregion

        #region Class : cTutorialData MonoBehaviour class suppoter
        // =-=-=-=-=-=-=-=-=-=-= MonoBehaviour class suppoter =-=-=-=-=-=-=-=-=-=-=
        // @.@.@.@.@.@.@.@.@.@ cTutorialData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@
        // ******************** Public, Protected, Private inheritance Method ********************
        public cTutorialData()
        {
            // The skill object exists from construction, with index and slot set to -1, so
            // SetSkillData(TutorialUpdateData) can fill it in place without creating a new one.
            _skillData = new cSkillData();
            _skillData.SkillIndex = -1;
            _skillData.StorageSlotId = -1;
        }
        // @.@.@.@.@.@.@.@.@.@ cTutorialData MonoBehaviour class suppoter @.@.@.@.@.@.@.@.@.@.@ 
        #endregion


        // =-=-=-=-=-=-=-=-=-=-= Property Get,Set Manager =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cTutorialData Property Get,Set %_%_%_%_%_%_%_%_%_%_%_
        public TutorialInfoData TutorialInfoData
        {
            get { return _tutorialInfoData; }
            // The setter body is empty, so assigning through the property is discarded and the
            // backing field keeps its value; the same holds for every property below.
            private set { }
        }

        public Txt_TutorialInfoData Txt_TutorialInfoData
        {
            get { return _txt_tutorialInfoData; }
            private set { }
        }

        public HelpInfoData HelpInfoData
        {
            get { return _helpInfoData; }
            private set { }
        }

        public Txt_HelpInfoData Txt_HelpInfoData
        {
            get { return _txt_helpInfoData; }
            private set { }
        }

        public cSkillData SkillData
        {
            get { return _skillData; }
            private set { }
        }

        public Packet.DataType.eTutorialUpdateType UpdateType
        {
            get { return _updateType; }
            private set { }
        }

        public bool IsForceComplete
        {
            get { return _isForceComplete; }
            private set { }
        }

        public bool IsPanelMoveState
        {
            get { return _isPanelMoveState; }
            private set { }
        }

        public bool IsTutorialUpdateState
        {
            get { return _isTutorialUpdateState; }
            private set { }
        }

        // =-=-=-=-=-=-=-=-=-=-= Method Collection =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cTutorialData Method %_%_%_%_%_%_%_%_%_%_%_

        public void SetData(cTutorialData tutorialData_)
        {
            // A null source leaves this instance unchanged.
            if (tutorialData_ == null) return;

            _tutorialInfoData = tutorialData_._tutorialInfoData;
            _txt_tutorialInfoData = tutorialData_._txt_tutorialInfoData;

            _helpInfoData = tutorialData_._helpInfoData;
            _txt_helpInfoData = tutorialData_._txt_helpInfoData;

            // This is a reference copy, so both instances now share one skill object. Filling it
            // through either instance's SetSkillData(TutorialUpdateData) changes what both see.
            _skillData = tutorialData_._skillData;

            _updateType = tutorialData_._updateType;

            _isForceComplete = tutorialData_._isForceComplete;
            _isPanelMoveState = tutorialData_._isPanelMoveState;
            _isTutorialUpdateState = tutorialData_._isTutorialUpdateState;
        }

        public void SetTable(TutorialInfoData tutorialInfoData_)
        {
            if (tutorialInfoData_ == null) return;

            _tutorialInfoData = tutorialInfoData_;

            // The text row is keyed by the tutorial index and the step together.
            _txt_tutorialInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtTutorialInfoData(_tutorialInfoData.index, _tutorialInfoData.step);

            // With a helpIndex of 0 or less, the help rows are not looked up and keep any values
            // from an earlier SetTable call.
            if (_tutorialInfoData.helpIndex > 0)
            {
                _helpInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetHelpInfoData(_tutorialInfoData.helpIndex);
                _txt_helpInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtHelpinfoData(_tutorialInfoData.helpIndex);
            }
        }

        public void SetSkillData(cSkillData skillData_)
        {
            // A null skill keeps the current object.
            if (skillData_ == null) return;

            _skillData = skillData_;
        }

        public void SetSkillData(TutorialUpdateData tutorialUpdateData_)
        {
            if (tutorialUpdateData_ == null) return;

            // Looked up by skill index and reinforce level together. A null result leaves the
            // skill object untouched.
            SkillInfoData skillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetSkillInfoData(tutorialUpdateData_.SkillIndex, tutorialUpdateData_.Reinforce);

            if (skillInfoData != null)
            {
                // Fills the existing object rather than replacing it. The slot id is assigned
                // after Setup, so the update's slot is the value that remains.
                _skillData.Setup(skillInfoData);
                _skillData.StorageSlotId = tutorialUpdateData_.SkillStorageSlotId;
            }
        }

        /// <summary>
        /// The update type and the three flags are stored exactly as given; this class never reads
        /// them itself and only exposes them through the read-only properties.
        /// </summary>
        public void SetUpdateType(Packet.DataType.eTutorialUpdateType updateType_)
        {
            _updateType = updateType_;
        }

        public void SetForceComplete(bool isForceComplete_)
        {
            _isForceComplete = isForceComplete_;
        }

        public void SetPanelMoveState(bool isPanelMoveState_)
        {
            _isPanelMoveState = isPanelMoveState_;
        }

        public void SetTutorialUpdateState(bool isTutorialUpdateState_)
        {
            _isTutorialUpdateState = isTutorialUpdateState_;
        }
        // =-=-=-=-=-=-=-=-=-=-= Method Collection =-=-=-=-=-=-=-=-=-=-=
        // %_%_%_%_%_%_%_%_%_%_%_ cTutorialData Method %_%_%_%_%_%_%_%_%_%_%_
    }
}
