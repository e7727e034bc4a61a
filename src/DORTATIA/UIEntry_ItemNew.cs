/*
 * Fills a detail view for a newly obtained item: the embedded item tile plus the name, main stat,
 * type, sub-option and set-option texts. Awake binds the texts, the tile and the Enter button
 * once, and Setup then writes them for one item.
 */
using UnityEngine;
using UnityEngine.UI;
using Packet;

namespace DORTATIA
{
    public class UIEntry_ItemNew : UIControl
    {
        private Text        _txtItemName;
        private Text        _txtStatName;
        private Text        _txtStatValue;
        private Text        _txtItemType;
        private Text[]      _txtSubOptionDesc;
        private Text[]      _txtSetOptionDesc;

        private UIEntry_ItemEntity _entryItemEntity;

        private cItemData _itemData;

        protected override void Awake()
        {
            base.Awake();

            _txtItemName = this.Find<Text>( "Text_Title" );
            _txtStatName = this.Find<Text>( "Text_StatName" );
            _txtStatValue = this.Find<Text>( "Text_StatValue" );
            _txtItemType = this.Find<Text>( "Text_ItemTypeValue" );

            // Binds two sub-option lines and Const.ITEM_SET_OPTION_MAX_COUNT set-option lines,
            // named with two-digit one-based suffixes such as Text_SubOption_01.
            _txtSubOptionDesc = new Text[2];
            for ( int iCount = 0; iCount < _txtSubOptionDesc.Length; iCount++ )
            {
                _txtSubOptionDesc[iCount] = this.Find<Text>( "Group_SubOption/Text_SubOption_" + ( iCount + 1 ).ToString( "00" ) );
            }

            _txtSetOptionDesc = new Text[Const.ITEM_SET_OPTION_MAX_COUNT];

            for ( int iCount = 0; iCount < _txtSetOptionDesc.Length; iCount++ )
            {
                _txtSetOptionDesc[iCount] = this.Find<Text>( "Group_SetOption/Text_SetOption_" + ( iCount + 1 ).ToString( "00" ) );
            }

            _entryItemEntity = this.Find<UIEntry_ItemEntity>( "UI_Entry_ItemEntity" );

            _itemData = null;

            this.Find<Button>("Button_Enter").AddEvent(OnClick_BtnConfirm);
        }

        /// <summary>
        /// Needs a non-null item, as it reads its data directly. The option texts are blanked
        /// first, so any line the UIManager views leave unwritten does not keep an earlier item's
        /// text.
        /// </summary>
        public void Setup( cItemData itemData_ )
        {
            _itemData = itemData_;

            _entryItemEntity.Setup( _itemData );

            _txtItemName.text = _itemData.ItemTxtInfoData.Item_Name;

            _txtStatName.text   = _itemData.StatName;
            _txtStatValue.text  = _itemData.StatCalcValue.ToString();

            _txtItemType.text   = _itemData.ItemTypeName;

            for ( int iCount = 0; iCount < _txtSubOptionDesc.Length; iCount++ )
            {
                _txtSubOptionDesc[iCount].text = string.Empty;
            }

            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSubOptionView( _itemData, _txtSubOptionDesc );

            for ( int iCount = 0; iCount < _txtSetOptionDesc.Length; iCount++ )
            {
                _txtSetOptionDesc[iCount].text = string.Empty;
            }

            MonoSingleton<UIManager, DontDestroyable>.inst.UpdateSetOptionView( _itemData, null, _txtSetOptionDesc );
        }

        public void OnClick_BtnConfirm()
        {
        }

    }
}
