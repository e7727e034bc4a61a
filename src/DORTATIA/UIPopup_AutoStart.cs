/*
 * Confirmation popup for starting a continuous adventure, showing the gold and adventure-power
 * cost of the stage passed to Init. The gold cost goes through the continuous-play event discount
 * and is recomputed on every MainUpdate, while the power cost is written once in Init. Start
 * closes the popup and then asks the lobby's stage-start panel to begin the continuous adventure;
 * cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_AutoStart : UIControl
    {
        private Text _txtNeedGold;
        private Text _txtNeedStagePower;

        private StageInfoData _curStageInfoData;

        public UIPopup_AutoStart() : base()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this._txtNeedGold = this.Find<Text>("Panel_ExtendSkillCount/Group_Gold/Text_Value");
            this._txtNeedStagePower = this.Find<Text>("Panel_ExtendSkillCount/Group_Adventure/Text_Value");

            this.Find<Button>("Panel_ExtendSkillCount/Button_No").AddEvent(() =>
            {
                this.OnClick_BtnCancel();
            });

            this.Find<Button>("Panel_ExtendSkillCount/Button_Start").AddEvent(() =>
            {
                this.OnClick_BtnStageStart();
            });
        }

        public override void Show()
        {
            base.Show();

            this.SetSizeDeltaToOne();
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // A null or empty argument list leaves the previous stage data and texts in place; a
            // first argument that is not a StageInfoData clears the stage data and leaves the
            // texts unchanged.
            if ((null != args_) && (false == args_.IsNullOrEmpty()))
            {
                this._curStageInfoData = args_[0] as StageInfoData;
                if (null == this._curStageInfoData)
                {
                    return;
                }

                this.SetNeedGold();
                this.SetNeedStagePower();
            }
        }

        public override void MainUpdate()
        {
            base.MainUpdate();

            // Skipped until Init has stored stage data, since SetNeedGold reads it.
            if (null != this._curStageInfoData)
            {
                SetNeedGold();
            }
        }

        private void SetNeedGold()
        {
            // The base Need_Gold goes through the ContinuousPlayDiscount event cost, so the shown
            // gold follows that event for as long as the popup is open.
            int needFinalGold = MonoSingleton<DataManager, DontDestroyable>.inst.GetEventDiscountCost(Packet.Define.eRealTimeEventType.CostChange_ContinuousPlayDiscount, this._curStageInfoData.Need_Gold);
            this._txtNeedGold.text = needFinalGold.ToStringMoney();
        }

        private void SetNeedStagePower()
        {
            this._txtNeedStagePower.text = this._curStageInfoData.Need_AdventurePower.ToStringMoney();
        }

        private void OnClick_BtnCancel()
        {
            MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
        }

        private void OnClick_BtnStageStart()
        {
            // The popup is closed first, and only then is the continuous adventure started from
            // the lobby panel.
            MonoSingleton<UIManager, DontDestroyable>.inst.ClosePopup();
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelStageStart.ContinuousAdventureStart();
        }
    }
}
