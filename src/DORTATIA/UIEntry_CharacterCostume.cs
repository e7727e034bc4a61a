/*
 * Shows one costume as a list entry: its illustration, name, price with currency icon, an optional
 * tag and a highlight. Awake looks up the child widgets, wires the button and clears the costume
 * data. Setup must run before any refresh, because UpdateTag and UpdataAll read that data without
 * a null check. A click hands the data and this entry to the lobby's costume panel.
 */
using Packet;
using Packet.Define;
using UnityEngine;
using UnityEngine.UI;

namespace DORTATIA
{
    /// <summary>
    /// 캐릭터의 코스튬 리스트 Entry
    /// </summary>
    public class UIEntry_CharacterCostume : UIControl
    {
        private Image _imgCostume;
        private Text _txtName;
        private Text _txtPrice;
        private Image _imgMoney;

        private Image _imgTag;
        private Text _txtTag;
        private Image _imgHighlight;


        /// <summary>
        /// Serialized so it appears in the Inspector, but Awake resets it, so only Setup gives it a
        /// value at runtime.
        /// </summary>
        [SerializeField]
        private cCostumeData _costumeData;
        public cCostumeData CostumeData { get { return _costumeData; } }

        protected override void Awake()
        {
            base.Awake();

            _imgCostume     = Find<Image>("Image_Illust");
            _txtName        = Find<Text>("Text_CostumeName");
            _txtPrice       = Find<Text>("Text_Cost");
            // The tag starts hidden; UpdateTag shows it for owned costumes or for sell types other
            // than Normal.
            _imgTag         = Find<Image>("Image_Tag");      _imgTag.gameObject.Hide();
            _txtTag         = Find<Text>("Image_Tag/Text");
            _imgMoney       = Find<Image>("Image");
            _imgHighlight   = Find<Image>("Image_Highlight");

            Find<Button>("Button").AddEvent(OnClick_BtnSelf);

            _costumeData = null;
        }

        public void Setup(cCostumeData data_)
        {
            _costumeData = data_;

            // Clears any highlight left from an earlier costume, so a reused entry starts unmarked
            // before the refresh.
            _imgHighlight.gameObject.Hide();

            UpdataAll();
        }
        
        public void SetHighlight(bool isOn_)
        {
            // Returns quietly if called before Awake has looked up the highlight image.
            if (null == _imgHighlight)
                return;

            _imgHighlight.gameObject.SetActive(isOn_);
        }

        public void UpdateTag()
        {
            // Ownership wins over sell type: an owned costume gets one of two tags, depending on
            // whether its index equals DataManager's CostumeIndex, and the sell type is not
            // checked.
            if (_costumeData.IsHaving == true)
            {
                if( _costumeData.CostumeIndex == MonoSingleton<DataManager>.inst.CostumeIndex)
                {
                    _txtTag.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20288);
                    _imgTag.SetColor(10, 90, 235);
                }
                else
                {
                    _txtTag.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20290);
                    _imgTag.SetColor(90, 190, 25);
                }

                _imgTag.gameObject.Show();
                return;
            }

            // Values outside these four cases leave the tag text, color and visibility as they
            // were.
            switch (_costumeData.CostumeShopIndoData.SellType)
            {
                case eCostumeSellType.Normal:   _imgTag.gameObject.Hide();                          break;
                case eCostumeSellType.New:      _txtTag.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20535);   _imgTag.SetColor(255, 175, 75);     _imgTag.gameObject.Show(); break;
                // This case uses a literal tag text rather than a table message.
                case eCostumeSellType.Season:   _txtTag.text = "한정 판매";                         _imgTag.SetColor(255, 025, 025);     _imgTag.gameObject.Show(); break;
                case eCostumeSellType.EndOfSell:_txtTag.text = MonoSingleton<TableManager>.inst.GetTxtMessage(20291);   _imgTag.SetColor(90, 90, 90);        _imgTag.gameObject.Show(); break;
            }
        }

        private void UpdataAll()
        {
            _imgCostume.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_Costume(_costumeData.CostumeIndex);
            
            _txtName.text = _costumeData.CostumeTxtInfoData.Name;

            _txtPrice.enabled = _imgMoney.enabled = true;
            _txtPrice.text = _costumeData.Price.ToStringMoney();
            _imgMoney.sprite = MonoSingleton<AssetManager>.inst.LoadIcon_CostumeMoneyType(_costumeData.CostumeShopIndoData.MoneyType);

            UpdateTag();
        }

        private void OnClick_BtnSelf()
        {            
            // Passes the costume data together with this entry to the panel's selection handler.
            MonoSingleton<UIManager>.inst.CanvasLobby.PanelCharCostume.ProcessSelectCharacter(_costumeData, this);            
        }
    }
}
