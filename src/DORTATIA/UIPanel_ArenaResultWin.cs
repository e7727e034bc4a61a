/*
 * Fills the arena or guild match-up result screen after a win. Init passes the score before the
 * battle and the points gained. Setup shows the victory effect, the score texts and the remaining
 * play time. For guild matches, it also posts a chat line. It marks the battle scene as ended,
 * reports an arena win to the native layer and adds a leaderboard score.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet.Data;
using Packet.DataType;
using Packet;

namespace DORTATIA
{
    public class UIPanel_ArenaResultWin : UIPanel_ArenaResultBase
    {
        protected override void Awake()
        {
            base.Awake();
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // args_[0] is the current score and args_[1] the points gained, both boxed ints.
            Setup((int)args_[0], (int)args_[1]);
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }

        void Setup(int curScore, int addScore_)
        {
            if (DataManager.inst.IsStageChat)
            {
                UIManager.inst.OpenPanelEx(eUIPanelType.ChatMain);
            }

            UIManager.inst.CanvasBattle.HidePopupChatAll();

            // Shows the effect that the base Awake hid. It is skipped when the effect path was not
            // found.
            if (null != _tmArenaWinFX)
            {
                _tmArenaWinFX.gameObject.Show();
            }

            // Unlike the lose panel, no floor is applied, and the total is always cur plus the
            // gain.
            SetTotalScore(curScore, addScore_);
            SetAddScore(addScore_);

            //길드 우호도 변화 채팅 메시지 추가 (평일, 결과창)
            SendGuildSystemChatMsg(addScore_);

            // Same remaining-time calculation as the lose panel: Play_Time minus elapsed time,
            // floored at 0.
            int playTime = 0;
            StageInfoData stageData = DataManager.inst.CurStageInfoData;
            if (stageData != null)
            {
                playTime = stageData.Play_Time;
            }
            int hour = 0, min = 0;
            int curPlaytTime = (int)UIManager.inst.CanvasBattle.GetAdvancedTime();
            curPlaytTime = playTime - curPlaytTime;
            if (curPlaytTime <= 0)
            {
                curPlaytTime = 0;
            }
            GameUtil.GetCurrentTime(ref hour, ref min, ref curPlaytTime);
            _txtPlayTime.text = min.ToString("00") + ":" + curPlaytTime.ToString("00");

            DataManager.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);

            UIManager.inst.CanvasBattle.IsBattleSceneEnd = true;

            //WinCount
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.Arena)
            {
                NativeManager.inst.ArenaChallenge(true);
            }

            //Leaderboard add Score
            NativeManager.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Arena_Clear);
        }

        /// <summary>
        /// Example: a score of 1200 and a gain of 35 show a total of 1235 followed by the gain in
        /// brackets with a "+" sign.
        /// </summary>
        void SetTotalScore(int curScore_, int addScore_)
        {
            int totalScore = curScore_ + addScore_;
            _txtTotalScore.text = totalScore.ToStringMoney() + " (+" + addScore_.ToStringMoney() + ")";
        }

        void SetAddScore(int addScore_)
        {
            _txtAcquiredScore.text = "+" + addScore_.ToStringMoney();
        }

        /// <summary>
        /// Called for every stage type. It sends the chat line only for guild match-ups, using
        /// message 20997.
        /// </summary>
        void SendGuildSystemChatMsg(int addScore_)
        {
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays || DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekend)
            {
                string text = string.Format(TableManager.inst.GetTxtMessage(20997), DataManager.inst.NickName, DataManager.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.Nickname, addScore_.ToStringMoney());
                DataManager.inst.SendPkt_Say(text, eChatMessageType.GuildSystem);
            }
        }
    }
}
