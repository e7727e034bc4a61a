/*
 * Popup confirming a guild skill level-up. Init reads a skill index, SetUp fills the icon, name
 * and description from that skill's two table rows, and the Button_Get button closes it.
 */
namespace DORTATIA
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIPopup_GuildSkillSuccess : UIControl
    {
        UnityEngine.UI.Image    _imgIcon    = null;
        UnityEngine.UI.Text     _txtName    = null;
        UnityEngine.UI.Text     _txtDes     = null;
        UnityEngine.UI.Button   _btnClose   = null;
        
        #region init
        protected override void Awake()
        {
            base.Awake();

            _imgIcon    = Find("Panel_Popup/Image_Skill").GetComponent<UnityEngine.UI.Image>();
            _txtName    = Find("Panel_Popup/Text_SkillName").GetComponent<UnityEngine.UI.Text>();
            _txtDes     = Find("Panel_Popup/Text_SkillNotice").GetComponent<UnityEngine.UI.Text>();
            // The button at Button_Get serves as this popup's close button.
            _btnClose   = Find("Panel_Popup/Button_Get").GetComponent<UnityEngine.UI.Button>();

            _btnClose.onClick.AddListener(OnClick_BtnClose);
        }

        public override void Init(params object[] args_)
        {
            base.Init(args_);

            // args_[0] must be a boxed int skill index, the value the level-up popup passes when
            // it opens this one.
            int slotIndex_  = (int)args_[0];
            SetUp(slotIndex_);
        }

        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        #endregion

        void SetGuildSkillIcon(string Resource_)
        {
            _imgIcon.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_Reward(Resource_);
        }

        void SetGuildSkillName(string Name_)
        {
            _txtName.text = Name_;
        }

        void SetGuildSkillDes(string Des_)
        {
            _txtDes.text = Des_;
        }

        public void SetUp(int SkillIndex_)
        {
            GuildInfo_SkillInfoData GuildSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetGuildInfo_SkillInfoData(SkillIndex_);
            Txt_GuildInfo_SkillInfoData Txt_GuildSkillInfoData = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtGuildSkill(SkillIndex_);
            
            // When either table row is missing, the icon and texts keep their previous contents.
            if (GuildSkillInfoData != null && Txt_GuildSkillInfoData != null)
            {
                SetGuildSkillIcon(GuildSkillInfoData.Resource);
                SetGuildSkillName(Txt_GuildSkillInfoData.SkillName);
                SetGuildSkillDes(Txt_GuildSkillInfoData.SkillDes);
            }
        }

        void OnClick_BtnClose()
        {
           MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }
    }
}
