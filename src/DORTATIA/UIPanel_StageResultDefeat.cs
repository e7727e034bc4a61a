/*
 * Defeat result panel whose main button ends the stage as a failure, and whose Show hides the
 * battle canvas's text panel. The quit click first zeroes the stage's collected EXP and gold and
 * releases friend-help data. It then records the quit as Quit with a Failure stop type. Last, by
 * stage type, it either sends a stop packet through the battle canvas's stage controller or, for
 * the three tower types, restores previous character data and runs the canvas's stage quit.
 */
using Packet.Define;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPanel_StageResultDefeat : UIPanel_StageResultBase
    {
        public UIPanel_StageResultDefeat() : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.Find<Button>("Panel_Defeat/Button_Main").AddEvent(() =>
            {
                this.OnClick_BtnQuit();
            });
        }

        public override void Show()
        {
            base.Show();

            this.SetSizeDeltaToOne();

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.TmPanelBattleText.Hide();
        }

        /// <summary>
        /// Resets the per-stage EXP and gold totals to 0 and releases friend-help data before any
        /// quit state is recorded.
        /// </summary>
        private void Clear()
        {
            MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_EXP = 0;
            MonoSingleton<DataManager, DontDestroyable>.inst.Stage_Collect_GOLD = 0;
            MonoSingleton<DataManager, DontDestroyable>.inst.FRIEND_HELP_DATA.ReleaseFriendData();
        }

        private void SendLogPacket()
        {
            StageController stageController = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageController;

            // Stage types not listed here, such as Arena or GuildRace, get neither a stop packet
            // nor stage-quit processing from this panel.
            switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
            {
                case STAGE_TYPE.Adventure:
                    {
                        // If the battle canvas has no stage controller, nothing is sent for these
                        // four types.
                        if (null != stageController)
                        {
                            stageController.SendPkt_AdventureStop(false, 1);
                        }
                        break;
                    }
                case STAGE_TYPE.StoryDungeon:
                    {
                        if (null != stageController)
                        {
                            stageController.SendPkt_StoryDungeonStop(false, 1);
                        }
                        break;
                    }

                case STAGE_TYPE.TabooTower:
                    {
                        if (null != stageController)
                        {
                            stageController.SendPkt_TabooTowerStop(false, 1);
                        }
                        break;
                    }
                case STAGE_TYPE.CollectingDungeon:
                    {
                        if (null != stageController)
                        {
                            stageController.SendPkt_CollectingStop(false, 1);
                        }
                        break;
                    }
                // 같은 로직을 사용 할 수 있다.
                case STAGE_TYPE.ExamTower:
                case STAGE_TYPE.OrdealTower:
                case STAGE_TYPE.HonorTower:
                    {
                        // The tower types skip the stage controller: previous character data is
                        // restored first, then the battle canvas runs its stage quit.
                        MonoSingleton<DataManager, DontDestroyable>.inst.SetPrevCharacterData(true);
                        MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ProcessStageQuit();
                        break;
                    }
            }
        }

        public void OnClick_BtnQuit()
        {
            this.Clear();

            // Quit state is set after Clear and before SendLogPacket, so the stop packet or
            // stage-quit call runs with Quit and Failure already recorded.
            MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit = eStageQuit.Quit;
            MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType = eStageStopType.Failure;
            SendLogPacket();
        }
    }
}
