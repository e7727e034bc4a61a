/*
 * Runs the cooldown shown on a friend-call button. Active_CallFriend_CoolTime disables the button,
 * resets the elapsed time and sets a 20-second cooldown. While the button stays non-interactable,
 * Update advances the elapsed time, prints the seconds left and drains mainImg's fill from full
 * toward empty. When the cooldown passes, Update restores the fill, clears the text, deactivates
 * this object and may record a friend-disappear trace. Start loads the friend's costume and grade
 * sprites from the shared friend help data, and Call_Friend_Character records a call-friend trace
 * and achievement.
 */
using UnityEngine;
using Packet;
using UnityEngine.UI;

namespace DORTATIA
{
    public class FriendBtnCoolTime : MonoBehaviour
    {

        /// <summary>
        /// Shows the remaining cooldown through fillAmount. Active_CallFriend_CoolTime sets it to
        /// 0, Update sets it to 1 minus elapsed/coolTime, and it returns to 1 when the cooldown
        /// ends.
        /// </summary>
        public Image mainImg;
        /// <summary>
        /// Its interactable flag drives the countdown: Update only ticks while it is false, so the
        /// cooldown runs for as long as the button stays disabled.
        /// </summary>
        public Button friendBtnObj;
        public Text timeText;

        /// <summary>
        /// Found by child name in Awake and used unchecked by SetFriendIcon and SetFriendGrade, so
        /// these children must exist when friend help data is present at Start.
        /// </summary>
        Image imgFriendGrade;
        Image imgFriendIcon;
        Image imgBack;

        int heroKeyNum;
        int friendKeyNum;

        float fStartTime;
        /// <summary>
        /// Seconds since Active_CallFriend_CoolTime reset it to 0, advanced by Time.deltaTime in
        /// Update; coolTime is the cooldown length in seconds.
        /// </summary>
        float tempCurrentTime;
        float coolTime;

        void Awake()
        {
            imgFriendGrade = transform.Find<Image>("Image_Rank");
            imgFriendIcon = transform.Find<Image>("Icon_FriendCostume");
            imgBack = transform.Find<Image>("Icon_Back");
        }

        // Use this for initialization
        void Start()
        {
            timeText.text = string.Empty;
            // The sprite setters read through FRIEND_HELP_DATA without further null checks, so
            // they only run when that data exists; otherwise the images keep whatever sprites they
            // already had.
            if (MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA != null)
            {
                SetFriendIcon();
                SetFriendGrade();
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (friendBtnObj != null && friendBtnObj.interactable == false)
            {
                if (timeText != null)
                {
                    // Remaining time uses the elapsed value from before this frame's increment.
                    // For example, coolTime 20 and elapsed 4.3 give 15.7, printed as "16"; elapsed
                    // 19.6 gives 0.4, printed as "0.40" so the last second shows fractions.
                    float time = tempCurrentTime;
                    time = coolTime - time;
                    if (time >= 1f)
                    {
                        timeText.GetComponent<Text>().text = string.Format("{0:N0}", time);
                    }
                    else
                    {
                        timeText.GetComponent<Text>().text = string.Format("{0:N2}", time);
                    }
                }
                tempCurrentTime += Time.deltaTime;
                // With elapsed 5 of 20 seconds, fillVal is 0.25 and the fill becomes 0.75; the
                // clamp keeps the fill from going below 0 once elapsed reaches coolTime.
                float fillVal = tempCurrentTime / coolTime;

                if (fillVal >= 1f)
                {
                    fillVal = 1f;
                }
                mainImg.fillAmount = 1f - fillVal;

                // Uses a strict comparison, so the frame where elapsed equals coolTime still shows
                // an empty fill. Deactivating the object stops further Update calls until it is
                // activated again.
                if (tempCurrentTime > coolTime)
                {
                    mainImg.fillAmount = 1f;
                    timeText.text = string.Empty;
                    gameObject.SetActive( false );

                    // The trace is recorded only when a friend is marked active and a stage
                    // controller exists; the controller is fetched purely as that check.
                    if ( MonoSingleton<GameObjectManager, DontDestroyable>.inst.IS_ACTIVE_FRIEND == true )
                    {
                        var stageCtrl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
                        if (stageCtrl != null)
                        {
                            PlayTraceInfo info = new PlayTraceInfo();
                            info.Kind = GAMEPLAY_KIND.DISAPPEAR_FRIEND;
                            MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(info);
                        }
                    }
                }
            }
        }

        public void Call_Friend_Character()
        {
            GameMain gameMain = MonoSingleton<GameMain, DontDestroyable>.inst;
            if (gameMain != null)
            {
                StageController stageCtl = MonoSingleton<GameObjectManager, DontDestroyable>.inst.GetStageContrl();
                // Recording the trace and achievement requires a stage that allows spawning. This
                // method does not start the cooldown; Active_CallFriend_CoolTime has to be called
                // for that.
                if (stageCtl != null && stageCtl.ENABLE_SPAWN == true)
                {
                    PlayTraceInfo info = new PlayTraceInfo();
                    info.Kind = GAMEPLAY_KIND.CALL_FRIEND;
                    MonoSingleton<GamePlayTraceManager, DontDestroyable>.inst.Make_PlayTraceInfo(info);

                    MonoSingleton<NativeManager, DontDestroyable>.inst.SuccessAchievement(NativeManager.AchievementID.Frient_Use_10);
                }
            }
        }

        public void Active_CallFriend_CoolTime()
        {
            // Making the button non-interactable is what lets Update run the countdown. The fill
            // starts at 0 and is set to nearly 1 on the next Update.
            friendBtnObj.interactable = false;
            mainImg.fillAmount = 0f;

            tempCurrentTime = 0f;
            coolTime = 20f;
        }

        public void SetHeroKey(int Key)
        {
            heroKeyNum = Key;
        }

        public void SetFriendKey(int Key)
        {
            friendKeyNum = Key;
        }

        void SetFriendIcon()
        {
            int iconIdx = MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CostumeIndex;
            Sprite loadIcon = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Costume(iconIdx);
            // The same costume sprite is assigned to both the background image and the icon image.
            imgBack.sprite = imgFriendIcon.sprite = loadIcon;
        }

        void SetFriendGrade()
        {
            Packet.DataType.eCharacterGrade grade = MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.FRIEND_DATA.FRIEND_SUMMARY_DATA.CharacterGrade;
            Sprite loadGrade = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterGrade(grade);
            imgFriendGrade.sprite = loadGrade;
        }
    }
}
