/*
 * Renders one equipment or costume slot, where an item slot is locked, empty or filled. Awake
 * binds the child elements, with the stars, reinforce text, button and overlays all optional.
 * Setup or Apply picks the state from the item's slot flags, checking lock before empty. A locked
 * slot shows the lock sprite with the button disabled, an empty slot hides picture, stars and
 * level but stays clickable, and a filled slot draws the icon, grade, level and new marker. Setup,
 * Apply and EmptySlot attach OnClick_BtnSelf, which forwards this slot to the lobby's item panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
    public class UIEntry_ItemSlot : UIControl
    {
        [SerializeField]
        private Image _imgPicture;
        [SerializeField]
        private Image[] _imgStar;
        [SerializeField]
        private Text _txtReinforce;
        [SerializeField]
        private Image _imgMax;
        [SerializeField]
        private Image _imgShadow;
        [SerializeField]
        private Button _btnItem;
        [SerializeField]
        private Image _imgNew;
        /// <summary>
        /// Starts as a fresh cItemData in Awake and can be replaced through the ItemData setter,
        /// followed by Apply to redraw; Setup(cCostumeData) sets it to null.
        /// </summary>
        [SerializeField]
        private cItemData _itemData;
        [SerializeField]
        private cCostumeData _costumeData;

        public Image ImgPicture { get { return _imgPicture; } }
        public Button BtnItem { get { return _btnItem; } }
        public cItemData ItemData { get { return _itemData; } set { _itemData = value; } }
        public cCostumeData CostumeData { get { return _costumeData; } }

        protected override void Awake()
        {
            base.Awake();

            Transform trans     = null;

            // The picture is looked up without a null check, so every slot prefab needs
            // Image_ItemIllust.
            _imgPicture         = _transform.Find( "Image_ItemIllust" ).GetComponent<Image>();

            trans = _transform.Find( "Panel_StarGroup" );
            if ( null != trans )
            {
                // Stars are optional here. When Panel_StarGroup is missing, _imgStar stays null
                // and UpdateGrade, LockSlot and EmptySlot skip the stars.
                _imgStar      = new Image[6];

                for ( int iCount = 0; iCount < _imgStar.Length; ++iCount )
                {
                    _imgStar[iCount] = trans.Find( "Image_Star_" + ( iCount + 1 ).ToString( "00" ) ).GetComponent<Image>();
                }
            }

            trans = _transform.Find( "Text_ReinforceLevel" );
            if ( null != trans )
            {
                _txtReinforce = trans.GetComponent<Text>();
            }

            trans = _transform.Find( "Button" );
            if ( null != trans )
            {
                _btnItem = trans.GetComponent<Button>();
            }

            trans = Find( "Image_MaxLevel" );
            if ( null != trans )
            {
                _imgMax = trans.GetComponent<Image>();
                _imgMax.gameObject.SetActive( false );
            }

            trans = Find( "Image_Shadow" );
            if ( null != trans )
            {
                _imgShadow = trans.GetComponent<Image>();
                _imgShadow.gameObject.SetActive( false );
            }

            trans = Find( "Image_New" );
            if ( null != trans )
            {
                _imgNew = trans.GetComponent<Image>();
                _imgNew.gameObject.SetActive( false );
            }

            // Uses a blank item object rather than null, so Apply and the click handler have an
            // item to read before the first Setup.
            _itemData = new cItemData();
        }

        /// <summary>
        /// Requires non-null item data. A locked slot returns after LockSlot and an empty slot
        /// after EmptySlot, so neither runs the picture, grade, level or new-marker updates.
        /// </summary>
        public void Setup( cItemData itemData_ )
        {
            _itemData = itemData_;

            _costumeData = null;

            if ( itemData_.IsSlotState_Lock )
            {
                LockSlot();
                return;
            }

            if ( itemData_.IsSlotState_Empty )
            {
                EmptySlot();
                return;
            }

            UpdatePicture();
            UpdateGrade();
            UpdateReinforce();
            UpdateNew();
            SetButtonEvent(new UnityEngine.Events.UnityAction(OnClick_BtnSelf));
        }

        /// <summary>
        /// Only the picture and the click handler are refreshed; the stars, level and new marker
        /// keep whatever an earlier item setup left.
        /// </summary>
        public void Setup( cCostumeData costumeData_ )
        {
            _itemData = null;
            _costumeData = costumeData_;

            UpdatePicture();
            SetButtonEvent(new UnityEngine.Events.UnityAction(OnClick_BtnSelf));
        }

        /// <summary>
        /// Makes the same state choice as the item Setup but without the new-marker update. It
        /// reads _itemData directly, so it applies to item slots only.
        /// </summary>
        public void Apply()
        {
            if ( _itemData.IsSlotState_Lock )
            {
                LockSlot();
                return;
            }

            if ( _itemData.IsSlotState_Empty )
            {
                EmptySlot();
                return;
            }

            UpdatePicture();
            UpdateGrade();
            UpdateReinforce();
            SetButtonEvent(new UnityEngine.Events.UnityAction(OnClick_BtnSelf));
        }

        /// <summary>
        /// Re-enables the button and its image before swapping listeners, which undoes
        /// DisableButton. This is how a slot locked earlier becomes clickable again once it is set
        /// up as empty or filled.
        /// </summary>
        public void SetButtonEvent( UnityEngine.Events.UnityAction action_ )
        {
            if ( null != _btnItem )
            {
                _btnItem.enabled = true;
                _btnItem.image.enabled = true;

                _btnItem.onClick.RemoveAllListeners();
                _btnItem.onClick.AddListener( action_ );
            }
        }

        public void DisableButton()
        {
            if ( null != _btnItem )
            {
                _btnItem.enabled = false;
                _btnItem.image.enabled = false;
            }
        }

        public void SetMaxImage( bool isOn_ )
        {
            if ( null != _imgMax )
            {
                _imgMax.gameObject.SetActive( isOn_ );
            }
        }

        public void SetShadow( bool isOn_ )
        {
            if ( null != _imgShadow )
            {
                _imgShadow.gameObject.SetActive( isOn_ );
            }
        }

        /// <summary>
        /// Calls SetActive only when the requested state differs from the current one.
        /// </summary>
        public void SetNew( bool isOn_ )
        {
            if ( null != _imgNew )
            {
                if ( isOn_ != _imgNew.gameObject.activeSelf )
                {
                    _imgNew.gameObject.SetActive( isOn_ );
                }
            }
        }

        /// <summary>
        /// Shows the picture again at the end, because EmptySlot hides it and a later filled setup
        /// has to bring it back. An item without text info keeps its previous sprite.
        /// </summary>
        private void UpdatePicture()
        {
            if (_itemData != null)
            {
                if (_itemData.ItemTxtInfoData != null)
                {
                    _imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(_itemData.ItemTxtInfoData.Item_Icon, eUIAtlasType.Max);
                }
            }
            else
            {
                if (_costumeData != null)
                {
                    _imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(_costumeData.CostumeInfoData.Icon, eUIAtlasType.Icon_Costume);
                }
            }

            if ( _imgPicture.gameObject.activeSelf == false )
            {
                _imgPicture.gameObject.Show();
            }
        }

        /// <summary>
        /// Uses the same star rule as the item tile: the grade is clamped to 1..6, so grade 2 shows
        /// the first two stars. It is skipped when the slot has no star group.
        /// </summary>
        private void UpdateGrade()
        {
            if ( _imgStar.IsNullOrEmpty() == true )
                return;

            int grade = Mathf.Clamp( _itemData.Grade, 1, 6 );

            for ( int count = 0; count < 6; count++ )
            {
                _imgStar[count].gameObject.Hide();

                if ( grade >= count + 1 )
                    _imgStar[count].gameObject.Show();
            }
        }

        private void UpdateReinforce()
        {
            if ( null == _txtReinforce )
                return;

            if ( _itemData.ReinforcementLevel <= 0 )
            {
                _txtReinforce.text = string.Empty;
            }
            else
            {
                _txtReinforce.text = "+" + _itemData.ReinforcementLevel.ToString();
            }

            // The text is shown again because LockSlot and EmptySlot hide it.
            if ( _txtReinforce.gameObject.activeSelf == false )
            {
                _txtReinforce.gameObject.Show();
            }
        }

        private void UpdateNew()
        {
            SetNew( _itemData.IsNew );
        }

        /// <summary>
        /// Swaps the picture to the lock-slot sprite instead of hiding it, hides the stars and
        /// level, and disables the button so a locked slot takes no clicks.
        /// </summary>
        private void LockSlot()
        {
            if ( null != _imgStar )
            foreach ( Image img in _imgStar )
            {
                img.gameObject.Hide();
            }

            _imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>( Const.PATH_IMG_LOCKSLOT, eUIAtlasType.Frame_Cover );
            if ( null != _txtReinforce )
                _txtReinforce.gameObject.Hide();

            DisableButton();
        }

        /// <summary>
        /// Hides the picture, stars and level but keeps the button live with OnClick_BtnSelf, so an
        /// empty slot still forwards clicks. Being public, it can also be called without going
        /// through Setup.
        /// </summary>
        public void EmptySlot()
        {
            if ( null != _imgStar )
            foreach ( Image img in _imgStar )
            {
                img.gameObject.Hide();
            }

            _imgPicture.gameObject.Hide();
            if ( null != _txtReinforce )
                _txtReinforce.gameObject.Hide();

            SetButtonEvent(new UnityEngine.Events.UnityAction(OnClick_BtnSelf));
        }

        /// <summary>
        /// Returns without doing anything when the lobby canvas or its item main panel is absent.
        /// In the Reinforce task state, an item slot plays its sound and goes to the upgrade
        /// panel's material-slot handler. Otherwise the sound plays only for equipped items before
        /// the main panel's item-slot handler runs, and costume slots go to the main panel's
        /// costume-slot handler with no sound.
        /// </summary>
        private void OnClick_BtnSelf()
        {
            if ( null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby || null == MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain )
                return;

            if (_itemData != null)
            {//재료 아이템 슬롯
                if (MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.ItemTaskState == eItemTaskState.Reinforce)
                {
                    _btnItem.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemUpgrade.OnClick_BtnMaterialItemSlot_Reinforce(this);
                    return;
                }
                else
                {
                    if (_itemData.IsSlotState_Equip)
                    {
                        _btnItem.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                    }

                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.OnClick_BtnItemSlot(this);
                }
            }
            else
            {//의상 슬롯
                if (_costumeData != null)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.OnClick_BtnCostumeSlot(this);
                }
            }
        }

    }
}
