/*
 * Shows the talent just acquired: Init takes the talent data as its first argument, Show fills the
 * icon, name and description from it, and OK closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    public class UIPopup_CharacterTalentResult : UIControl
    {
        //===============================================
        Image   _imgTalentIcon;
        Text    _txtTalentName;
        Text    _txtTalentDes;
        Button  _btnOk;
 
        //===============================================
        CharacterTalentData     _talentData;


        //===============================================
        #region Virtual Functions
        protected override void Awake()
        {
            base.Awake();

            // The components are cached once in Awake, so each Show only reassigns their content.
            _imgTalentIcon      = Find("Panel_Popup/Image_Skill").GetComponent< Image >();
            _txtTalentName      = Find("Panel_Popup/Text_SkillName").GetComponent< Text >();
            _txtTalentDes       = Find("Panel_Popup/Text_SkillNotice").GetComponent< Text >();
            _btnOk              = Find("Panel_Popup/Button_Enter").GetComponent<Button>();
            _btnOk.onClick.AddListener      ( OnClick_BtnOk );
        }

        public override void Init( params object[] args_ )
        {
            base.Init( args_ );
            // args_[0] is read without a length check, so Init must be given at least one
            // argument; a value that is not CharacterTalentData leaves _talentData null.
            _talentData = args_[0] as CharacterTalentData;
            

        }

        public override void Show()
        {
            base.Show();

            SetSizeDeltaToOne();
            SetTalentInfo();
        }
        #endregion


        void SetTalentInfo()
        {
            _imgTalentIcon.sprite       = MonoSingleton<AssetManager, DontDestroyable>.inst.LoadIcon_CharacterTalent( _talentData );
            // The name and the description come from two lookups of the same text row, keyed by
            // Talent_Index.
            _txtTalentName.text         = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterTalentData( _talentData.Talent_Index).Name;
            _txtTalentDes.text          = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxt_CharacterTalentData( _talentData.Talent_Index) .Description;
        }



        //=============================================================
        #region Virtual Functions
        public void OnClick_BtnOk()
        {
                        
            // OK only closes the popup and sends no packet.
            MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.ClosePopup();
        }
        #endregion

    }
}
