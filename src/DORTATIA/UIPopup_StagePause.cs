/*
 * Pause popup for battles. Show saves the current Time.timeScale and sets it to 0, switches the
 * battle canvas's advanced time on, and fills the contents button label and warning message by
 * stage type. Hide resumes time unless the option button was used; in that case the option popup's
 * Hide calls PlayTimer later. The lobby and contents buttons ask for confirmation through a
 * two-button popup. On confirm they reset auto adventure and set CurStageQuit, and SendPacketLog
 * then marks a forced quit and sends the stop packet for the stage type through the stage or arena
 * controller.
 */
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_StagePause : UIPopup
    {
        private Text _txtContentsName;

        /// <summary>
        /// Time scale saved when the popup pauses the battle and restored by PlayTimer; for example
        /// at 2, Show saves 2 and sets 0, and PlayTimer sets 2 again.
        /// </summary>
        private float _curTimeScale;

        /// <summary>
        /// Stage-specific warning used as the contents popup heading; it keeps its last value when
        /// the stage data is null or the stage type has no case.
        /// </summary>
        private string _contentsSystemMsg;

        /// <summary>
        /// True once the option button is used during this showing; Show resets it to false and
        /// Hide reads it.
        /// </summary>
        private bool _isOpenOption;

        public UIPopup_StagePause() : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this._txtContentsName = this.Find<Text>("Panel_Popup/Button_Contents/Text");

            this.Find<Button>("Panel_Popup/Button_Cancle").AddEvent(this.OnClick_BtnCancel);
            this.Find<Button>("Panel_Popup/Button_Setting").AddEvent(this.OnClick_BtnOption);
            this.Find<Button>("Panel_Popup/Button_Lobby").AddEvent(this.OnClick_BtnLobby);
            this.Find<Button>("Panel_Popup/Button_Contents").AddEvent(this.OnClick_BtnContents);

            // Seeds the animation reference time; Show reseeds it on every showing.
            this._previousTimeSinceStartup = Time.realtimeSinceStartup;
        }

        private void Update()
        {
            base.UpdateAnimation();
        }

        public override void Show()
        {
            // The open animation is started before SetUp pauses time.
            base.Show();

            this.SetSizeDeltaToOne();

            this._isPlayOnShow = true;
            this._playOnShowStateName = "Anim_Popup_OneButton_Open";
            this._previousTimeSinceStartup = Time.realtimeSinceStartup;

            if (this._isPlayOnShow)
            {
                base.Play(this._playOnShowStateName);
            }

            this._isOpenOption = false;

            this.SetUp();
        }

        public override void Hide()
        {
            // When the option popup takes over, time stays frozen here and that popup's Hide calls
            // PlayTimer instead.
            if (!this._isOpenOption)
            {
                this.PlayTimer();
            }

            base.Hide();
        }

        public void PlayTimer()
        {
            // Advanced time is switched off before the saved scale is restored, mirroring SetUp,
            // which switches it on before pausing.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(false);

            Time.timeScale = this._curTimeScale;
        }

        private void SetUp()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.SetAdvancedTime(true);

            // Only a running time scale is saved, so opening while already at 0 keeps the earlier
            // saved value; before any save it is 0, and PlayTimer would then leave time at 0.
            if (Time.timeScale != 0)
            {
                this._curTimeScale = Time.timeScale;
                Time.timeScale = 0;
            }

            if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData != null)
            {
                // Both the button label and the warning come from text-table ids chosen by stage
                // type; types without a case keep the previous label and message.
                switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
                {
                    case STAGE_TYPE.Adventure:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12146);     // 모험퀘스트
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12154);    // 퀘스트 진행중 입니다. 퀘스트를 강제 종료할 시 진행도가 저장 되며 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.StoryDungeon:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12147);     // 스토리 던전
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12155);    // 스토리 던전이 진행중 입니다. 스토리 던전을 강제 종료할 시 입장권 미복구. 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.TabooTower:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12149);     // 금단의 영역
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12157);    // 금단의 영역에 진행중 입니다. 금단의 영역을 강제 종료하면 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.CollectingDungeon:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12148);     // 자금성
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12156);    // 자금성에 진행중 입니다. 자금성을 강제 종료하면 수집 된 재화를 얻지 못하고 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.ExamTower:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21020); // 시련의 탑
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21022);    // 시련의 탑이 진행중 입니다. 시련의 탑에 진행중 입니다. 시련의 탑를 강제 종료하면 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.OrdealTower:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21021); // 시련의 탑
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(21023);    // 시련의 탑이 진행중 입니다. 시련의 탑에 진행중 입니다. 시련의 탑를 강제 종료하면 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.Arena:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12150);     // 아레나
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12158);    // 아레나에 진행중 입니다. 아레나를 강제 종료할 시 입장권 미복구. 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.GuildRace:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12151);     // 길드전
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12159);    // 길드전에 진행중 입니다. 길드전을 강제 종료할 시 입장권,길드전 횟수미복구. 에너지가 소모 됩니다.
                        break;

                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        this._txtContentsName.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12152);     // 길드 평일 대련
                        this._contentsSystemMsg = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25235);    // 길드 평일 대련중 입니다. 길드 대련을 강제 종료할 시 에너지가 소모 됩니다.
                        break;
                }
            }
        }

        private void SendPacketLog()
        {
            if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData != null)
            {
                // Stage chatting is hidden before the stop packet is sent.
                MonoSingleton<GameManager, DontDestroyable>.inst.HideStageChatting();
                if (null != MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle)
                {
                    // ForceQuit is recorded before any stop packet is sent.
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurStageStopType = eStageStopType.ForceQuit;
                }

                // Adventure, StoryDungeon, TabooTower, CollectingDungeon and GuildRace stop
                // through the stage controller; ExamTower, OrdealTower, Arena and
                // GuildMatchUpWeekdays stop through the arena controller. A missing controller
                // skips its packet without error.
                StageController stageController = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StageController;
                ArenaController arenaController = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ArenaController;

                switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
                {
                    case STAGE_TYPE.Adventure:
                        {
                            if (null != stageController)
                            {
                                // Same arguments as the defeat result panel's stop calls for these
                                // types.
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
                    case STAGE_TYPE.GuildRace:
                        {
                            if (null != stageController)
                            {
                                stageController.SendPkt_GuildRaceStop();
                            }
                            break;
                        }
                    case STAGE_TYPE.ExamTower:
                        {
                            // Unlike the defeat panel, which restores character data and runs the
                            // stage quit for towers, a forced quit here sends a tower stop packet.
                            if (null != arenaController)
                            {
                                arenaController.SendPkt_ExamTowerStop();
                            }
                            break;
                        }
                    case STAGE_TYPE.OrdealTower:
                        {
                            if (null != arenaController)
                            {
                                arenaController.SendPkt_OrdealTowerStop();
                            }
                            break;
                        }

                    case STAGE_TYPE.Arena:
                        {
                            if (null != arenaController)
                            {
                                arenaController.SendPkt_ArenaStop(false);
                            }
                            break;
                        }
                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        {
                            if (null != arenaController)
                            {
                                arenaController.SendPkt_GuildMatchUpStop();
                            }
                            break;
                        }
                }
            }
        }

        public void OnClick_BtnCancel()
        {
            // Cancel leaves _isOpenOption false, so this popup's Hide resumes time.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ClosePopup();
        }

        private void OnClick_BtnOption()
        {
            // The flag is set before ClosePopup so Hide keeps the battle paused while the option
            // popup is open; that popup resumes time when it hides.
            this._isOpenOption = true;

            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ClosePopup();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.StartPopup(eUIPopupType.StageOption);
        }

        private void OnClick_BtnLobby()
        {
            string strMessageBody = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12136); // 진행중인 전투 데이터가 초기화 됩니다. 로비로 나가시겠습니까?
            // Without stage data the heading stays empty and only the body text is shown.
            string strMessageHead = string.Empty;
            if (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData != null)
            {
                switch (MonoSingleton<DataManager, DontDestroyable>.inst.CurStageInfoData.Stage_Type)
                {
                    // Arena and guild match-up share one heading; every other stage type gets the
                    // general heading.
                    case STAGE_TYPE.Arena:
                    case STAGE_TYPE.GuildMatchUpWeekdays:
                        strMessageHead = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(25232); // "아직 팀워크 대련시작 전입니다.\n로비로 돌아가시겠습니까?"
                        break;

                    default:
                        strMessageHead = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12153); // 아직 전투가 끝나지 않고 진행중입니다. 로비로 돌아갈시 에너지가 소모 됩니다.
                        break;
                }
            }

            // The first button has no callback; only the second one runs the quit steps below.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowTwoButtonPopup(strMessageHead, strMessageBody,
                MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12066), null,
                MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12161), () =>
                {
                    // Confirming the lobby exit resets auto adventure, sets deck and talent to
                    // their normal types and the visit type to None, and records Pause_Lobby, all
                    // before SendPacketLog, so the quit reason is set when the stop packet goes
                    // out.
                    MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetCurDeckType(Packet.DataType.eDeckType.NormalDeck);
                    MonoSingleton<DataManager, DontDestroyable>.inst.SetCurTalentType(Packet.DataType.eTalentType.NormalTalent);
                    MonoSingleton<DataManager, DontDestroyable>.inst.VisitData.VisitType = eVisitType.None;
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit = eStageQuit.Pause_Lobby;
                    this.SendPacketLog();
                });
        }

        private void OnClick_BtnContents()
        {
            string stringMessageBody = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12136); // 진행중인 전투 데이터가 초기화 됩니다. 로비로 나가시겠습니까?
            // The heading is the stage-specific message SetUp stored; unlike the lobby path, deck,
            // talent and visit type are left as they are, and the quit is recorded as
            // Pause_Contents.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasBattle.ShowTwoButtonPopup(this._contentsSystemMsg, stringMessageBody,
                MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12066), null,
                MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage(12161), () =>
                {
                    MonoSingleton<DataManager, DontDestroyable>.inst.AutoAdventureData.SetUp(false);
                    MonoSingleton<DataManager, DontDestroyable>.inst.CurStageQuit = eStageQuit.Pause_Contents;
                    this.SendPacketLog();
                });
        }
    }
}
