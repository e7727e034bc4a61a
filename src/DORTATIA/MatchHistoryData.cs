/*
 * Records one guild match-up history entry: how the stage stopped, plus a summary of the attacking
 * side and the defending side. The constructor allocates a two-slot array of sUserData structs.
 * SetUp stores the stop type, the two setters fill the array slots from packet summaries, and the
 * getters and GetUserData read them back.
 */
using UnityEngine;
using System;
using Packet.DataType;
using Packet.Data;
using Packet;

namespace DORTATIA
{
    [Serializable]
    public class cMatchHistoryData
    {
        private Packet.Define.eStageStopType _stageStopType;
        /// <summary>
        /// Has two slots, indexed by casting eStrategy.Attack and eStrategy.Defence to int; any
        /// index outside 0 and 1 throws IndexOutOfRangeException.
        /// </summary>
        private sUserData[] _arrUserData;

        public cMatchHistoryData() 
        {
            // The struct elements start zeroed, so reading a side before it is set gives AccountSN
            // 0, a null NickName and level 0.
            _arrUserData = new sUserData[2];
        }

        public Packet.Define.eStageStopType StageStopType
        {
            get
            {
                return _stageStopType;
            }

            private set
            {

            }
        }

        public sUserData AtteckerUserData
        {
            get
            {
                // Returns a copy of the struct, so changing the returned value leaves the stored
                // entry untouched.
                return _arrUserData[(int)eStrategy.Attack];
            }

            private set
            {

            }
        }

        public sUserData DefenderUserData
        {
            get
            {
                return _arrUserData[(int)eStrategy.Defence];
            }

            private set
            {

            }
        }

        public void SetUp(Packet.Define.eStageStopType stageStopType_)
        {
            _stageStopType = stageStopType_;
        }

        public void SetAtteckerUserData(GuildMatchUpHistorySummaryData userData_)
        {
            // SetUp is called on the array element itself, which changes the stored struct in
            // place. Calling it on a copy taken through AtteckerUserData would leave the array
            // unchanged.
            _arrUserData[(int)eStrategy.Attack].SetUp(userData_);
        }

        public void SetDefenderUserData(GuildMatchUpHistorySummaryData userData_)
        {
            _arrUserData[(int)eStrategy.Defence].SetUp(userData_);
        }

        /// <summary>
        /// This indexes the same two-slot array directly, so callers must pass the int value of
        /// eStrategy.Attack or eStrategy.Defence.
        /// </summary>
        public sUserData GetUserData(int guildTargetTypeIdx_)
        {
            return _arrUserData[guildTargetTypeIdx_];
        }
    }

    [Serializable]
    public struct sUserData
    {
        private long _accountSN;
        public long AccountSN
        {
            get
            {
                return _accountSN;
            }

            private set
            {

            }
        }

        private string _nickName;
        public string NickName
        {
            get
            {
                return _nickName;
            }

            private set
            {

            }
        }

        private int _costumeIdx;
        public int CostumeIdx
        {
            get
            {
                return _costumeIdx;
            }

            private set
            {

            }
        }

        private int _charLevel;
        public int CharLevel
        {
            get
            {
                return _charLevel;
            }

            private set
            {

            }
        }

        private eCharacterGrade _charGradeType;
        public eCharacterGrade CharGradeType
        {
            get
            {
                return _charGradeType;
            }

            private set
            {

            }
        }

        /// <summary>
        /// Overwrites all five backing fields in one call from a single summary, so an entry never
        /// mixes values from two summaries.
        /// </summary>
        public void SetUp(GuildMatchUpHistorySummaryData userData_)
        {
            _accountSN = userData_.AccountSN;
            _nickName = userData_.Nickname;
            _costumeIdx = userData_.CostumeIndex;
            _charLevel = userData_.CharacterLevel;
            _charGradeType = userData_.CharacterGrade;
        }
    }
}
