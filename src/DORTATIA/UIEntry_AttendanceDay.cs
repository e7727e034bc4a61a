using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 출석부 Day Item
    /// </summary>
    public class UIEntry_AttendanceDay : UIControl
    {
        private Text _txtDay;            // 일
        private Text _txtItemName;      // 아이템명
        private Image _imgItemIcon;     // 보상 아이콘 이미지
        private Image _imgStamp;        // 출석 체크 이미지

        protected override void Awake()
        {
            base.Awake();

            _txtDay = Find<Text>("Text_Day");
            _txtItemName = Find<Text>("Text_ItemName");
            _imgItemIcon = Find<Image>("Image_Item");
            // The object path must match the prefab spelling exactly, or Find returns nothing and
            // SetStamp fails later.
            _imgStamp = Find<Image>("Image_Stemp");
        }

        /// <summary>
        /// 데이터 셋팅
        /// </summary>
        public void Setup(int dayIdx_, int dayCount_, eAttendanceReward attendanceRewardType_)
        {
            // Rows with no table data return before any field is set, so the entry keeps whatever
            // text, icon and stamp it showed last.
            DailyRewardData dailyReward = TableManager.inst.GetDailyRewardData(attendanceRewardType_, dayIdx_);
            if (null == dailyReward)
            {
                return;
            }

            SetDay(dayIdx_);
            SetItemName(dailyReward.DailyReward_Des);
            SetItemPicture(dailyReward.DailyReward_Icon);
            SetStamp(dayIdx_, dayCount_);
        } // Setup()

        /// <summary>
        /// 일 텍스트 셋팅
        /// </summary>
        private void SetDay(int dayIdx_)
        {
            _txtDay.text = dayIdx_.ToString();
        } // SetDay()

        /// <summary>
        /// 보상 이름 텍스트 셋팅
        /// </summary>
        /// <param name="itemName_"></param>
        private void SetItemName(string itemName_)
        {
            _txtItemName.text = itemName_;
        } // SetItemName()

        /// <summary>
        /// 보상 이미지 셋팅
        /// </summary>
        private void SetItemPicture(string resource_)
        {
            _imgItemIcon.sprite = AssetManager.inst.LoadIcon_Reward(resource_);
        }

        /// <summary>
        /// 출석체크 스템프 셋팅
        /// </summary>
        private void SetStamp(int dayIdx_, int dayCount_)
        {
            // Days 1 through dayCount_ are stamped; with a count of 0 no day is stamped, and a
            // count above the grid size stamps every day.
            _imgStamp.SetActive(dayIdx_ <= dayCount_ ? true : false);
        }
    } // class UIEntry_AttendanceDay 
} // namesapce DORTATIA
