/*
 * Renders one item or costume as a clickable inventory tile: icon, up to six grade stars,
 * reinforcement level, name, equip tag, lock, new marker, stack count and highlight. Awake binds
 * the child UI elements once, treating most of them as optional and starting the overlays hidden.
 * One of the two Setup overloads then stores the data, clearing the other kind, and runs the
 * Update methods, which branch on whether item or costume data is present. Apply reruns only the
 * picture, grade, reinforce, name and count refresh. Clicks go either to an action the caller
 * supplies or to OnClick_BtnSelf, which forwards this tile to the lobby's item panels, and the
 * CheckCategory overloads let list filters test the item against a tab.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;
using Packet.DataType;
using System;

namespace DORTATIA
{
    public class UIEntry_ItemEntity : UIControl
    {
        [SerializeField]
        private Image _imgPicture;
        [SerializeField]
        private Image[] _imgStar;
        [SerializeField]
        private Text _txtReinforce;
        [SerializeField]
        private Image _imgHighlight;
        [SerializeField]
        private Image _imgShadow;
        [SerializeField]
        private Button _btnItem;
        [SerializeField]
        private Image _imgTag;
        [SerializeField]
        private Image _imgLock;
        [SerializeField]
        private Image _imgNew;
        [SerializeField]
        private Text _txtName;
        [SerializeField]
        private Image _imgPuzzle;
        [SerializeField]
        private Text _txtCount;

        /// <summary>
        /// Holds the item shown, or null while a costume is shown; Setup(cCostumeData) clears it,
        /// and most Update methods test it first and fall back to _costumeData.
        /// </summary>
        [SerializeField]
        private cItemData _itemData;
        /// <summary>
        /// Holds the costume shown, or null while an item is shown. When both fields are null, the
        /// branching Update methods leave the visuals as they were.
        /// </summary>
        [SerializeField]
        private cCostumeData _costumeData;

        public Image ImgPicture { get { return _imgPicture; } }
        public Image[] ImgStar { get { return _imgStar; } }
        public Text TxtReinforce { get { return _txtReinforce; } }
        public Image ImgHighlight { get { return _imgHighlight; } }
        public Image ImgTag { get { return _imgTag; } }
        public cItemData ItemData { get { return _itemData; } }
        public cCostumeData CostumeData { get { return _costumeData; } }

        /// <summary>
        /// Picture, the six stars and the reinforce text are looked up with no null check, so the
        /// prefab needs them. Every later element is optional: its field stays null when missing,
        /// and the Set and Update methods check for that before use.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Transform trans = null;

            _imgPicture   = Find("Image_ItemIllust").GetComponent<Image>();
            _imgStar      = new Image[6];
            for ( int iCount = 0; iCount < _imgStar.Length; iCount++ )
            {
                // Builds the paths Panel_StarGroup/Image_Star_01 through Image_Star_06; the "00"
                // format pads the one-based index to two digits.
                _imgStar[iCount] = Find("Panel_StarGroup/Image_Star_" + ( iCount + 1 ).ToString( "00" ) ).GetComponent<Image>();
            }
            _txtReinforce = Find("Text_ReinforceLevel").GetComponent<Text>();

            // Overlays start hidden; SetShadow, SetHighlight and the Update methods switch them on
            // later.
            trans = Find( "Image_Shadow" );
            if ( null != trans )
            {
                _imgShadow = trans.GetComponent<Image>();
                _imgShadow.gameObject.Hide();
            }

            trans = Find( "Image_Highlight" );
            if ( null != trans )
            {
                _imgHighlight = trans.GetComponent<Image>();
                _imgHighlight.gameObject.Hide();
            }

            trans = Find( "Button" );
            if ( null != trans )
            {
                _btnItem = trans.GetComponent<Button>();
            }

            trans = Find( "Image_Tag" );
            if ( null != trans )
            {
                // The tag's label text is filled once here from the message table; later tag
                // updates change only the tag's sprite and visibility.
                Transform child = trans.Find( "Text" );

                if ( null != child )
                {
                    Text txtTag = child.GetComponent<Text>();

                    if ( null != txtTag )
                    {
                        txtTag.text = MonoSingleton<TableManager, DontDestroyable>.inst.GetTxtMessage( 12139 );
                    }
                }
                else
                {
                }

                _imgTag = trans.GetComponent<Image>();
                _imgTag.gameObject.Hide();
            }

            trans = Find( "Image_Tag_Lock" );
            if ( null != trans )
            {
                _imgLock = trans.GetComponent<Image>();
                _imgLock.gameObject.Hide();
            }

            trans = Find( "Image_New" );
            if ( null != trans )
            {
                _imgNew = trans.GetComponent<Image>();
                _imgNew.gameObject.Hide();
            }

            trans = Find( "Text_Name" );
            if ( null != trans )
            {
                _txtName = trans.GetComponent<Text>();
            }

            trans = Find( "Image_Puzzle" );
            if ( null != trans )
            {
                _imgPuzzle = trans.GetComponent<Image>();
            }

            trans = Find( "Text_Puzzle" );
            if ( null != trans )
            {
                _txtCount = trans.GetComponent<Text>();
            }
        }

        /// <summary>
        /// Stores the item, drops any costume and refreshes every part of the tile, including the
        /// lock, new and tag state that Apply does not touch. The button gets action_ when one is
        /// given, otherwise OnClick_BtnSelf.
        /// </summary>
        public void Setup( cItemData itemData_, Action action_ = null )
        {
            _itemData   = itemData_;
            _costumeData = null;

            UpdatePicture();
            UpdateGrade();
            UpdateReinforce();
            UpdateName();
            UpdateTag();
            UpdateLock();
            UpdateNew();
            UpdateCount();
            UpdateHighlight();

            if ( null != _btnItem )
            {
                if ( null == action_ )
                {
                    _btnItem.SetEvent( OnClick_BtnSelf );
                }
                else
                {
                    _btnItem.SetEvent( action_ );
                }
            }
        }

        /// <summary>
        /// Costume counterpart of Setup. It skips UpdateLock, which reads item data, and instead
        /// forces the lock overlay off; UpdateNew leaves the new marker as it was for costumes.
        /// </summary>
        public void Setup( cCostumeData costumeData_, Action action_ = null )
        {
            _costumeData = costumeData_;
            _itemData = null;

            UpdatePicture();
            UpdateGrade();
            UpdateReinforce();
            UpdateName();
            UpdateTag();
            UpdateNew();
            UpdateCount();
            UpdateHighlight();

            if ( null != _btnItem )
            {
                if ( null == action_ )
                {
                    _btnItem.SetEvent( OnClick_BtnSelf );
                }
                else
                {
                    _btnItem.SetEvent( action_ );
                }
            }

            if ( null != _imgLock )
                SetLock( false );
        }

        /// <summary>
        /// Refreshes only the data-driven visuals after the stored data changed in place; tag,
        /// lock, new marker, highlight and the button handler keep their current state.
        /// </summary>
        public void Apply()
        {
            UpdatePicture();
            UpdateGrade();
            UpdateReinforce();
            UpdateName();
            UpdateCount();
        }

        /// <summary>
        /// Highlight and shadow are switched together with the same flag, so the shadow follows the
        /// highlight state; SetShadow alone changes only the shadow.
        /// </summary>
        public void SetHighlight( bool isOn_ )
        {
            if ( null != _imgHighlight )
            {
                _imgHighlight.gameObject.SetActive( isOn_ );

            }

            SetShadow(isOn_);
        }

        public void SetShadow( bool isOn_ )
        {
            if ( null != _imgShadow )
            {
                _imgShadow.gameObject.SetActive( isOn_ );
            }
        }

        public void SetTag( bool isOn_ )
        {
            if ( null != _imgTag )
            {
                _imgTag.gameObject.SetActive( isOn_ );
            }
        }

        public void SetLock( bool isOn_ )
        {
            if ( null != _imgLock )
            {
                _imgLock.gameObject.SetActive( isOn_ );
            }
        }

        public void SetNew( bool isOn_ )
        {
            if ( null != _imgNew )
            {
                _imgNew.gameObject.SetActive( isOn_ );
            }
        }

        /// <summary>
        /// Turns off both the Button component and its image, so the tile stops taking clicks and
        /// the button's graphic is not drawn.
        /// </summary>
        public void DisableButton()
        {
            if ( null == _btnItem )
                return;

            _btnItem.enabled = false;
            _btnItem.image.enabled = false;
        }

        /// <summary>
        /// Removes every existing click listener before adding action_, so only this one handler
        /// stays attached.
        /// </summary>
        public void SetButtonEvent(UnityEngine.Events.UnityAction action_)
        {
            if (null == _btnItem)
                return;

            _btnItem.onClick.RemoveAllListeners();
            _btnItem.onClick.AddListener(action_);
        }

        /// <summary>
        /// Filter test for the weapon tab. It returns false for non-weapons and true for All;
        /// otherwise it is true only when the item's slot position matches the chosen weapon kind,
        /// and an unlisted sub-category gives false. It needs _itemData set, so it applies only to
        /// tiles set up with an item.
        /// </summary>
        public bool CheckCategory(eItemSubCategory_Weapon subCategory_)
        {
            if (_itemData.IsItemType_Weapon == false)
                return false;

            switch (subCategory_)
            {
                case eItemSubCategory_Weapon.All:
                    return true;
                case eItemSubCategory_Weapon.ArcaneSword:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.ArcaneSword );
                case eItemSubCategory_Weapon.PsychicBow:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.PsychicBow );
                case eItemSubCategory_Weapon.MentalStaff:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.MentalStaff );
                case eItemSubCategory_Weapon.BlazePistol:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.BlazePistol );
                case eItemSubCategory_Weapon.DualBlade:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.DualBlade );
                case eItemSubCategory_Weapon.EnergyGauntlet:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.EnergyGauntlet );
            }

            return false;
        }

        public bool CheckCategory(eItemSubCategory_Armor subCategory_)
        {
            if (_itemData.IsItemType_Armor == false)
                return false;

            switch (subCategory_)
            {
                case eItemSubCategory_Armor.All:
                    return true;
                case eItemSubCategory_Armor.Helmet:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.Helmet );
                case eItemSubCategory_Armor.Armor:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.Armor );
                case eItemSubCategory_Armor.Glove:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.Glove );
            }

            return false;
        }

        /// <summary>
        /// Accessory kinds map to numbered slots: Ring to Accessories1, Earring to Accessories2,
        /// Necklace to Accessories3 and Gem to Accessories4.
        /// </summary>
        public bool CheckCategory(eItemSubCategory_Accessory subCategory_)
        {
            if (_itemData.IsItemType_Accessories == false)
                return false;

            switch (subCategory_)
            {
                case eItemSubCategory_Accessory.All:
                    return true;
                case eItemSubCategory_Accessory.Ring:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.Accessories1 );
                case eItemSubCategory_Accessory.Earring:
                    return (_itemData.ItemInfoData.eSlot_Position == eItemSlotType.Accessories2 );
                case eItemSubCategory_Accessory.Necklace:
                    return (_itemData.ItemInfoData.eSlot_Position == eItemSlotType.Accessories3  );
                case eItemSubCategory_Accessory.Gem:
                    return ( _itemData.ItemInfoData.eSlot_Position == eItemSlotType.Accessories4 );
            }

            return false;
        }

        /// <summary>
        /// Materials are matched by material type rather than by slot position.
        /// </summary>
        public bool CheckCategory(eItemSubCategory_Material subCategory_)
        {
            if (_itemData.IsItemType_Material == false)
                return false;

            switch (subCategory_)
            {
                case eItemSubCategory_Material.All:
                    return true;
                case eItemSubCategory_Material.Reinforce:
                    return ( _itemData.ItemInfoData.Material_Type == eItemMaterialType.Reinforce );
                case eItemSubCategory_Material.Evolution:
                    return ( _itemData.ItemInfoData.Material_Type == eItemMaterialType.Evolution );
            }

            return false;
        }

        /// <summary>
        /// Costume tiles never match this overload; it returns false for any sub-category.
        /// </summary>
        public bool CheckCategory(eItemSubCategory_Costume subCategory_)
        {
            return false;
        }


        /// <summary>
        /// An item's icon is set only when its index is above Const.ITEM_EMPTY_INDEX; otherwise the
        /// previous sprite stays. Costumes load their icon from the costume atlas instead.
        /// </summary>
        private void UpdatePicture()
        {
            if (_itemData != null)
            {
                if (_itemData.ItemIndex > Const.ITEM_EMPTY_INDEX)
                {
                    _imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(_itemData.ItemTxtInfoData.Item_Icon, eUIAtlasType.Max);
                }
            }
            else
            {
                if(_costumeData != null)
                {
                    _imgPicture.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>(_costumeData.CostumeInfoData.Icon, eUIAtlasType.Icon_Costume);
                }
            }
        }

        private void UpdateGrade()
        {
            if (_itemData != null)
            {
                // The grade is clamped into 1..6, so at least one star shows. For example, grade 0
                // shows one star, grade 4 shows stars 1 to 4 and grade 9 shows all six.
                int grade = Mathf.Clamp(_itemData.Grade, 1, 6);

                for (int count = 0; count < 6; count++)
                {
                    // Each star is hidden first and shown again only if it falls within the grade,
                    // so stars left over from an earlier, higher grade are cleared.
                    _imgStar[count].gameObject.Hide();

                    if (grade >= count + 1)
                        _imgStar[count].gameObject.Show();
                }
            }
            else
            {
                // Costumes have no grade, so all six stars are hidden.
                if (_costumeData != null)
                {
                    for (int count = 0; count < 6; count++)
                    {
                        _imgStar[count].gameObject.Hide();
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Shows the level with a plus sign, so level 3 becomes "+3". Zero or negative levels, and
        /// costumes, show empty text.
        /// </summary>
        private void UpdateReinforce()
        {
            if (_itemData != null)
            {
                if (_itemData.ReinforcementLevel <= 0)
                {
                    _txtReinforce.text = string.Empty;
                }
                else
                {
                    _txtReinforce.text = "+" + _itemData.ReinforcementLevel.ToString();
                }
            }
            else
            {
                if(_costumeData != null)
                {
                    _txtReinforce.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Skips when the tile has no name text; costumes show an empty name.
        /// </summary>
        private void UpdateName()
        {
            if ( null == _txtName )
                return;

            if (_itemData != null)
            {
                _txtName.text = _itemData.ItemTxtInfoData.Item_Name;
            }
            else
            {
                if(_costumeData != null)
                {
                    _txtName.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The tag shows only for equipped items or equipped costumes. An equipped item gets the
        /// plain equip sprite when DataManager's IsUnvisited is false or the item's CurSlotEquip is
        /// set, and the Sub variant otherwise. Costumes always use the plain sprite.
        /// </summary>
        public void UpdateTag()
        {
            if ( null == _imgTag )
                return;

            if ( _itemData != null )
            {
                _imgTag.gameObject.SetActive(_itemData.IsSlotState_Equip);

                if (_itemData.IsSlotState_Equip)
                {
                    if (MonoSingleton<DataManager, DontDestroyable>.inst.IsUnvisited == false || _itemData.CurSlotEquip)
                    {
                        _imgTag.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Tag_Equip", eUIAtlasType.Frame_Cover);
                    }
                    else
                    {
                        _imgTag.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Tag_Equip_Sub", eUIAtlasType.Frame_Cover);
                    }
                }
            }
            else
            {
                if(_costumeData != null)
                {
                    _imgTag.gameObject.SetActive(_costumeData.IsEquip);
                    _imgTag.sprite = MonoSingleton<AssetManager, DontDestroyable>.inst.GetSprite<Sprite>("Frame_Tag_Equip", eUIAtlasType.Frame_Cover);
                }
            }
        }

        /// <summary>
        /// Mirrors the item's IsLock flag. It reads _itemData directly, so only the item Setup
        /// calls it.
        /// </summary>
        public void UpdateLock()
        {
            if ( null == _imgLock )
                return;

            SetLock( _itemData.IsLock );
        }

        /// <summary>
        /// Only items drive the new marker; for costumes the marker keeps its current state.
        /// </summary>
        public void UpdateNew()
        {
            if ( null == _imgNew )
                return;

            if (_itemData != null)
            {
                _imgNew.gameObject.SetActive(_itemData.IsNew);
            }
            else
            {
                if (_costumeData != null)
                {
                }
            }
        }

        /// <summary>
        /// The count text and puzzle image appear only for materials stacked above one, written as
        /// count over stack limit: 5 items of a 99 stack read "5 / 99". A single material, other
        /// items and costumes hide both.
        /// </summary>
        private void UpdateCount()
        {
            if ( null == _txtCount )
                return;

            if (_itemData != null)
            {
                if (_itemData.ItemType == eItemType.Material && _itemData.Count > 1)
                {
                    _txtCount.gameObject.Show();
                    _txtCount.text = _itemData.Count.ToString() + " / " + _itemData.ItemInfoData.Max_StackCount;

                    if ( null != _imgPuzzle )
                    {
                        _imgPuzzle.gameObject.Show();
                    }
                }
                else
                {
                    _txtCount.gameObject.Hide();

                    if ( null != _imgPuzzle )
                    {
                        _imgPuzzle.gameObject.Hide();
                    }
                }
            }
            else
            {
                if(_costumeData != null)
                {
                    _txtCount.gameObject.Hide();

                    if ( null != _imgPuzzle )
                    {
                        _imgPuzzle.gameObject.Hide();
                    }
                }
            }
        }

        private void UpdateHighlight()
        {
            if (_itemData != null)
            {
                SetHighlight(_itemData.IsHighlight);
            }
            else
            {
                if(_costumeData != null)
                {
                    SetHighlight(false);
                }
            }
        }

        /// <summary>
        /// Default click handler: it plays the sound from the button's PlaySound component, which
        /// the button must carry, then hands this tile to the lobby panels. In the Reinforce task
        /// state, items go to the upgrade panel's reinforce handler and otherwise to the item main
        /// panel; costumes go to the main panel's costume handler.
        /// </summary>
        private void OnClick_BtnSelf()
        {
            if (_itemData != null)
            {

                _btnItem.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);

                eItemTaskState taskState = MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.ItemTaskState;

                if (taskState == eItemTaskState.Reinforce)
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemUpgrade.OnClick_BtnItemEntity_Reinforce(this);
                }
                else
                {
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.OnClick_BtnItemEntity(this);
                }
            }
            else
            {
                if(_costumeData != null)
                {
                    _btnItem.GetComponent<PlaySound>().SimpleSound.PlaySound(string.Empty);
                    MonoSingleton<UIManager, DontDestroyable>.inst.CanvasLobby.PanelItemMain.OnClick_BtnCostumeEntity(this);
                }
            }
        }

    }
}
