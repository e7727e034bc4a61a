/*
 * Fills the lobby's daily attendance popup from the account data held by DataManager. Awake caches
 * the title and day-count texts, hooks the close button and collects the 28 day entries from the
 * grid. Load, run as a coroutine, calls SetUp to write the title, the attendance count and every
 * entry. All entries get one reward type, mapped from the account's DailyRewardType, and an entry
 * is stamped when its day number is no greater than AttendanceDayCount. Hide clears the Normal
 * daily-reward show flag, advancing the tutorial once, before hiding.
 */
using System.Collections;
using Packet;
using DataType = Packet.DataType;
using Packet.DataType;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 출석 보상 팝업
    /// </summary>
    public class UIPopup_Attendance : UIControl
    {
        /// <summary>
        /// Sizes the entry array and bounds both loops; the grid must hold this many entries, with
        /// suffixes 01 to 28.
        /// </summary>
        private static readonly int MAX_DAY = 28;

        private Text _txtTitle;                                     // 타이틀 텍스트
        private Text _txtDayCount;                                  // 출석 일 수
        private UIEntry_AttendanceDay[] _arrEntryDailyReward = new UIEntry_AttendanceDay[MAX_DAY];      // 출석 보상 엔트리

        protected override void Awake()
        {
            base.Awake();

            _txtTitle = Find<Text>("Group_Attendance/Text_Attendance");
            _txtDayCount = Find<Text>("Group_Attendance/Text_Day");

            Find<Button>("Group_Attendance/Button_Close").AddEvent(OnClick_BtnClose);

            var trsGrid = Find("Group_Attendance/Mask_List/Grid");
            const string ENTRY_NAME = "Entry_Daily_Chack";
            for (int i = 1; i <= MAX_DAY; ++i)
            {
                // "00" pads to two digits, so day 7 looks up Entry_Daily_Chack07 and day 28 looks
                // up Entry_Daily_Chack28; slot i - 1 holds day i.
                var entryName = $"{ENTRY_NAME}{i.ToString("00")}";
                _arrEntryDailyReward[i - 1] = trsGrid.Find<UIEntry_AttendanceDay>(entryName);
            }
        }

        #region 

        /// <summary>
        /// All setup happens before the first yield, so the coroutine finishes on its first step
        /// and the arguments are never read.
        /// </summary>
        public override IEnumerator Load(params object[] args_)
        {
            SetUp();

            yield break;
        }

        #endregion // Abstract Function

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        public override void Hide()
        {
            // Runs only while the Normal show flag is set; clearing the flag afterwards limits the
            // tutorial update to once per time the flag is raised.
            if(DataManager.inst.GetDailyRewardShow(eAttendanceEvent.Normal))
            {
                DataManager.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);
                DataManager.inst.SetDailyRewardShow(eAttendanceEvent.Normal, false);
            }

            base.Hide();
        }

        /// <summary>
        /// UI 셋팅
        /// </summary>
        private void SetUp()
        {
            SetTitle();
            SetDay();
            SetEntry();
        } // SetUp()

        private void SetTitle()
        {
            // Any DailyRewardType other than these three leaves the title text as it was.
            switch(DataManager.inst.AccountData.AccountInfoData.DailyRewardType)
            {
                case DataType.eDailyRewardType.Normal:
                    _txtTitle.text = TableManager.inst.GetTxtMessage(20512);
                    break;

                case DataType.eDailyRewardType.Return:
                    _txtTitle.text = TableManager.inst.GetTxtMessage(20889);
                    break;

                case DataType.eDailyRewardType.New:
                    _txtTitle.text = TableManager.inst.GetTxtMessage(20890);
                    break;
            }
        }// SetTitle()

        /// <summary>
        /// 누적 일수 셋팅
        /// </summary>
        private void SetDay()
        {
            _txtDayCount.text = DataManager.inst.AccountData.AccountInfoData.AttendanceDayCount.ToString();
        }// SetDay()

        /// <summary>
        /// 엔트리 셋팅
        /// </summary>
        private void SetEntry()
        {
            // Read once for all entries; with a count of 5, entries 1 to 5 get the stamp and 6 to
            // 28 do not.
            var attendanceDayCount = DataManager.inst.AccountData.AccountInfoData.AttendanceDayCount;
            var dailyRewardType = DataManager.inst.AccountData.AccountInfoData.DailyRewardType;
            for (int i = 1; i <= MAX_DAY; ++i)
            {
                // The mapping does not depend on i, so every entry gets the same type; when it
                // yields Max, no entry is set up and all keep their earlier content.
                eAttendanceReward type = GetAttendanceRewardType(dailyRewardType);
                if (type == eAttendanceReward.Noraml || type == eAttendanceReward.New || type == eAttendanceReward.Return)
                {
                    _arrEntryDailyReward[i - 1].Setup(i, attendanceDayCount, type);
                }
            }
        }

        private eAttendanceReward GetAttendanceRewardType(DataType.eDailyRewardType dailyRewardType_)
        {
            switch (dailyRewardType_)
            {
                case DataType.eDailyRewardType.Normal:
                    return eAttendanceReward.Noraml;

                case DataType.eDailyRewardType.New:
                    return eAttendanceReward.New;

                case DataType.eDailyRewardType.Return:
                    return eAttendanceReward.Return;
            }

            // Max marks an unmapped type, which SetEntry treats as a reason to skip every entry.
            return eAttendanceReward.Max;
        }

        /// <summary>
        /// 닫기 버튼 클릭시
        /// </summary>
        public void OnClick_BtnClose()
        {
            UIManager.inst.CanvasLobby.ClosePopup();
        } // OnClick_BtnClose()
    } // class UIPopup_Attendance
} // namespcae DORTATIA
