/*
 * Shows a seven-day event attendance popup built from a cEventAttendanceData passed as the first
 * Init argument. Awake caches the texts, hooks the close button and collects the seven entries.
 * Init runs the checks in SetData, and only when they pass does SetUp write the day count, body
 * text, event period and entries, each entry using the Accrue reward type. On close, Hide either
 * runs the lobby's first-work step or, while EventAttendanceShowCount is not yet positive, raises
 * that count and opens the Continuity event attendance.
 */
using System;
using System.Text;
using VELDANIA;
using Packet;
using Packet.DataType;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 출석 누적 이벤트
    /// </summary>
    public class UIPopup_AttendanceAccrue : UIControl
    {
        /// <summary>
        /// Entry count and loop bound; the grid needs entries Entry_Daily_Chack01 to
        /// Entry_Daily_Chack07.
        /// </summary>
        private static readonly int MAX_DAY = 7;

        private Text _txtDay;                   // 이벤트 연속 출첵 일 수
        private Text _txtBody;                  // 내용 텍스트
        private Text _txtPeriod;                // 이벤트 기간
        private UIEntry_AttendanceDay[] _arrEntryDailyReward = new UIEntry_AttendanceDay[MAX_DAY];      // 출석 보상 엔트리

        /// <summary>
        /// Replaced by SetData on every Init that has arguments; if the first argument is not a
        /// cEventAttendanceData, this becomes null.
        /// </summary>
        private cEventAttendanceData _eventAttendanceData = new cEventAttendanceData();     // 이벤트 출석부 정보

        protected override void Awake()
        {
            base.Awake();

            _txtDay = Find<Text>("Group_Attendance/Text_Day");
            _txtBody = Find<Text>("Group_Attendance/Text_Body");
            _txtPeriod = Find<Text>("Group_Attendance/Text_Notice1");

            Find<Button>("Group_Attendance/Button_Close").AddEvent(OnClick_BtnClose);

            var trsGrid = Find("Group_Attendance/Mask_List/Grid");
            const string ENTRY_NAME = "Entry_Daily_Chack";
            for (int i = 1; i <= MAX_DAY; ++i)
            {
                var entryName = $"{ENTRY_NAME}{i.ToString("00")}";
                _arrEntryDailyReward[i - 1] = trsGrid.Find<UIEntry_AttendanceDay>(entryName);
            }
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // With no arguments the popup keeps whatever text and entries an earlier Init left.
            if (true == args_.IsNullOrEmpty())
            {// 인수 없음..
                return;
            }

            // A failed check also skips SetUp, but SetData has already overwritten the stored data
            // by then.
            if (false == SetData(args_))
            {
                return;
            }

            SetUp();
        }

        /// <summary>
        /// 1 Size로 정상 셋팅후 보임
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }

        public override void Hide()
        {
            // The first-work path wins: only once IsProcessLobbyFirstWork is true can the count
            // branch open another event popup.
            if (false == GameManager.inst.IsProcessLobbyFirstWork)
            {
                GameManager.inst.ProcessLobbyFirstWork(false);
            }
            else if (DataManager.inst.EventAttendanceShowCount <= 0)
            {
                // Raising the count before the show call means any later Hide that reaches this
                // branch finds it positive and opens nothing more.
                ++DataManager.inst.EventAttendanceShowCount;
                GameManager.inst.ShowEventAttendance(eEventAttendanceType.Continuity, true);                
            }

            base.Hide();
        }

        /// <summary>
        /// 데이터 셋팅
        /// </summary>
        private bool SetData(params object[] args_)
        {
            _eventAttendanceData = args_[0] as cEventAttendanceData;

            if (null == _eventAttendanceData)
            {// 인스턴스 체크..
                return false;
            }

            // Rejects only negative serial numbers; zero passes.
            if (0 > _eventAttendanceData.SN)
            {// 시리얼 번호 체크..
                return false;
            }

            // Day must be at least 1; zero or a negative count fails.
            if (1 > _eventAttendanceData.Day)
            {// 일자 체크.. 
                return false;
            }

            // A start date on the same day as DateTime.MinValue counts as unset, as does such an
            // end date in the next check.
            if (DateUtility.IsSameDay(DateTime.MinValue, _eventAttendanceData.StartDateTime))
            {// 미정일시.. 
                return false;
            }

            if (DateUtility.IsSameDay(DateTime.MinValue, _eventAttendanceData.EndDateTime))
            {// 미정일시.
                return false;
            }

            return true;
        } // SetData()

        /// <summary>
        /// 인스턴스 셋팅
        /// </summary>
        private void SetUp()
        {
            SetDay();
            SetBody();
            SetPeriod();
            SetEntry();
        } // SetUp()

        /// <summary>
        /// 이벤트 일자 셋팅 
        /// </summary>
        private void SetDay()
        {
            _txtDay.text = _eventAttendanceData.Day.ToString();
        } // SetDay()

        /// <summary>
        /// 바디 셋팅
        /// </summary>
        private void SetBody()
        {
            const int BODY_ID = 25248;
            // The number goes directly before the message with no separator, so Day 3 gives "3"
            // followed by the text of message 25248.
            _txtBody.text = $"{_eventAttendanceData.Day.ToString()}{TableManager.inst.GetTxtMessage(BODY_ID)}";
        } // SetBody()

        /// <summary>
        /// 기간 셋팅
        /// </summary>
        private void SetPeriod()
        {
            var sb = new StringBuilder();
            const int MsgID = 25249;
            sb.Append(TableManager.inst.GetTxtMessage(MsgID));
            // Only month and day are shown; a start of March 5 and an end of March 11 give the
            // message text followed by "3 / 5 ~ 3 / 11", and N0 adds no group separators at these
            // sizes.
            sb.Append(_eventAttendanceData.StartDateTime.Month.ToString("N0"));
            sb.Append(" / ");
            sb.Append(_eventAttendanceData.StartDateTime.Day.ToString("N0"));
            sb.Append(" ~ ");
            sb.Append(_eventAttendanceData.EndDateTime.Month.ToString("N0"));
            sb.Append(" / ");
            sb.Append(_eventAttendanceData.EndDateTime.Day.ToString("N0"));

            _txtPeriod.text = sb.ToString();
        } // SetPeriod() 

        /// <summary>
        /// 출석부 엔트리
        /// </summary>
        private void SetEntry()
        {
            for (int i = 1; i <= MAX_DAY; ++i)
            {
                // Every entry gets the event's Day as its count, so with Day 3 entries 1 to 3 are
                // stamped; rewards come from the Accrue rows for days 1 to 7, and an entry whose
                // row is missing keeps its earlier content.
                _arrEntryDailyReward[i - 1].Setup(i, _eventAttendanceData.Day, eAttendanceReward.Accrue);
            }
        } // SetEntry()

        /// <summary>
        /// 닫기 버튼 클릭시
        /// </summary>
        private void OnClick_BtnClose()
        {
            UIManager.inst.CanvasLobby.ClosePopup();
        } // OnClick_BtnClose()
    } // class UIPopup_AttendanceAccrue
} // namespace DORTATIA
