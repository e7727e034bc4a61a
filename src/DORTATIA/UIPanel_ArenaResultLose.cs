/*
 * Fills the arena or guild match-up result screen after a loss. Init takes the score before the
 * battle and the score change. For Arena, it clamps the shown result at a 500-point floor. For the
 * guild weekday match, it posts a guild chat line. It shows the remaining play time, marks the
 * battle scene as ended and reports the loss and a leaderboard score to the native layer.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet.Data;
using Packet.DataType;
using Packet;

namespace DORTATIA
{
    public class UIPanel_ArenaResultLose : UIPanel_ArenaResultBase
    {


        protected override void Awake()
        {
            base.Awake();
        }



        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // Expects args_[0] to be the current score and args_[1] the change as boxed ints. Any
            // other type or a shorter array throws.
            Setup((int)args_[0], (int)args_[1]);
        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
        }




        void Setup(int curScore_, int addScore_)
        {
            if (DataManager.inst.IsStageChat)
            {
                UIManager.inst.OpenPanelEx(eUIPanelType.ChatMain);
            }

            UIManager.inst.CanvasBattle.HidePopupChatAll();

            switch (DataManager.inst.CurStageInfoData.Stage_Type)
            {
                case STAGE_TYPE.Arena:
                    {
                        // Floor of 500. With cur 520 and change -40, the total 480 becomes 500 and
                        // the change becomes 500-520 = -20. With cur 480 and change -30, the
                        // change 500-480 = 20 is positive, so it is shown as 0.
                        int totalScore = curScore_ + addScore_;
                        if (totalScore < 500)
                        {
                            totalScore = 500;
                            int diffScore = 500 - curScore_;

                            if (diffScore > 0)
                            {
                                diffScore = 0;
                            }

                            SetTotalScore(totalScore, diffScore);
                            SetAddScore(diffScore);
                        }
                        else
                        {
                            SetTotalScore(totalScore, addScore_);
                            SetAddScore(addScore_);
                        }
                    }
                    break;

                // Guild points are shown unclamped with a "+" sign. This is the only branch that
                // posts the guild chat message.
                case STAGE_TYPE.GuildMatchUpWeekdays:
                    {
                        int totalScore = curScore_ + addScore_;
                        SetTotalScore(totalScore, addScore_);
                        SetAddScore(addScore_);

                        //길드 우호도 변화 채팅 메시지 추가 (평일, 결과창)
                        SendGuildSystemChatMsg(addScore_);
                    }
                    break;
            }

            int playTime = 0;
            StageInfoData stageData = DataManager.inst.CurStageInfoData;
            if (stageData != null)
            {
                playTime = stageData.Play_Time;
            }
            int hour = 0, min = 0;
            // Remaining time is the stage's Play_Time minus the elapsed battle time, floored at 0.
            // GetCurrentTime rewrites min and curPlaytTime, and the label shows both as two
            // digits.
            int curPlaytTime = (int)UIManager.inst.CanvasBattle.GetAdvancedTime();
            curPlaytTime = playTime - curPlaytTime;
            if (curPlaytTime <= 0)
            {
                curPlaytTime = 0;
            }
            GameUtil.GetCurrentTime(ref hour, ref min, ref curPlaytTime);
            _txtPlayTime.text = min.ToString("00") + ":" + curPlaytTime.ToString("00");

            DataManager.inst.UpdateTutorial(GAMEPLAY_KIND.Tutorial);

            // Marks the battle scene as over on the battle canvas.
            UIManager.inst.CanvasBattle.IsBattleSceneEnd = true;

            //WinCount
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.Arena)
            {
                // Reports the arena challenge as lost. Guild matches skip this, but both types
                // send the Arena_Clear leaderboard score below.
                NativeManager.inst.ArenaChallenge(false);
            }

            //Leaderboard add Score
            NativeManager.inst.plugin.Leaderboard_AddScore(NativeManager.LeaderboardID.Arena_Clear);

        }


        /// <summary>
        /// Arena omits the "+" because its change can be negative or zero. Guild changes are always
        /// written with "+".
        /// </summary>
        void SetTotalScore(int totalScore_, int addScore_)
        {
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.Arena)
            {
                _txtTotalScore.text = totalScore_.ToStringMoney() + " (" + addScore_.ToStringMoney() + ")";
            }
            else
            {
                _txtTotalScore.text = totalScore_.ToStringMoney() + " (+" + addScore_.ToStringMoney() + ")";
            }
        }

        void SetAddScore(int addScore_)
        {
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.Arena)
            {
                _txtAcquiredScore.text = addScore_.ToStringMoney();
            }
            else
            {
                _txtAcquiredScore.text = "+" + addScore_.ToStringMoney();
            }
        }

        /// <summary>
        /// Formats message 20998 with my nickname, the opponent's nickname and the points, and
        /// sends it as a guild system chat line. It checks both weekday and weekend types, although
        /// Setup calls it only for weekdays.
        /// </summary>
        void SendGuildSystemChatMsg(int addScore_)
        {
            if (DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekdays || DataManager.inst.CurStageInfoData.Stage_Type == STAGE_TYPE.GuildMatchUpWeekend)
            {
                string text = string.Format(TableManager.inst.GetTxtMessage(20998), DataManager.inst.NickName, DataManager.inst.ArenaOpponentDataRaw.ArenaOpponentSummaryData.Nickname, addScore_.ToStringMoney());
                DataManager.inst.SendPkt_Say(text, eChatMessageType.GuildSystem);
            }
        }
    }
}
