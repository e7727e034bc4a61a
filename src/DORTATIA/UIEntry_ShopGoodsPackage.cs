/*
 * Renders one package item in the shop list: tag badge, icon, name, description, price and
 * sold-out overlay, plus a buy button that opens the purchase popup. It follows the same steps as
 * the plain goods entry but has no bonus stamp or sale countdown, and its description goes into
 * the package group's text. Awake caches the widgets, SetUp stores the item and runs each Set step
 * against it, and the click handler uses that same stored item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace DORTATIA
{
    public class UIEntry_ShopGoodsPackage : UIControl
    {
        /// <summary>
        /// 품절일 경우 체크 용 Transform
        /// </summary>
        private Transform _tmSoldOut;

        /// <summary> 이벤트, 최대, 최신 상품의 Tag </summary>
        private Image _imgEvent;

        private Image _imgPicture;
        private Image _imgMoney;
        private Text _txtEvent;
        private Text _txtName;
        private Text _txtDesc;
        private Text _txtPrice;

        /// <summary>
        /// Set by SetUp and read by every Set step and by the click handler; null until a non-null
        /// item arrives.
        /// </summary>
        private cShopData _shopData;

        protected override void Awake()
        {
            base.Awake();

            _tmSoldOut = Find("Group_SoldOut");
            _imgEvent = Find<Image>("Group_Event");
            _imgPicture = Find<Image>("Image_Icon");
            _imgMoney = Find<Image>("Button_ReceiveReward/Image_IconRewardGoods");
            _txtEvent = Find<Text>("Group_Event/Text");
            _txtName = Find<Text>("Text_ShopTitle");
            // The package description is written into the Text_Bonus label under Group_Package,
            // not into a separate description label.
            _txtDesc = Find<Text>("Group_Package/Text_Bonus");
            _txtPrice = Find<Text>("Button_ReceiveReward/Text");

            Extension.AddEvent(Find<Button>("Button_ReceiveReward"), () => OnClick_BtnBuy());
        }
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        public void SetUp(cShopData data_)
        {
            // A null item is ignored and the entry keeps its previous item and display.
            if (data_ == null)
                return;

            _shopData = data_;

            SetShopTag();
            SetShopIcon();
            SetShopName();
            SetShopDes();
            SetShopPrice();
            SetShopBuyBtn();
        }
        public cShopData GetShopData()
        {
            return _shopData;
        }

        /// <summary>
        /// 상품의 이벤트 태그 처리
        /// </summary>
        private void SetShopTag()
        {
            // Max means no tag and hides the badge; other tags show it with their own icon and the
            // enum name as text.
            if (_shopData.Tag == Packet.Define.eShopTagType.Max)
            {
                if (_imgEvent.gameObject.activeSelf)
                    _imgEvent.gameObject.Hide();
            }
            else
            {
                if (_imgEvent.gameObject.activeSelf == false)
                    _imgEvent.gameObject.Show();

                _imgEvent.sprite = AssetManager.inst.LoadIcon_ShopTag(_shopData.Tag);
                _txtEvent.text = _shopData.Tag.ToString();
            }
        }
        /// <summary>
        /// 상품의 아이콘 처리
        /// </summary>
        private void SetShopIcon()
        {
            _imgPicture.sprite = AssetManager.inst.LoadIcon_ShopGoods(_shopData.Resource);
        }
        /// <summary>
        /// 상품의 Title 처리
        /// </summary>
        private void SetShopName()
        {
            _txtName.text = _shopData.Name;
        }
        /// <summary>
        /// 상품의 Description 처리
        /// </summary>
        private void SetShopDes()
        {
            _txtDesc.text = _shopData.ShopDes;
        }
        /// <summary>
        /// 상품의 판매 가격 처리
        /// </summary>
        private void SetShopPrice()
        {
            _imgMoney.sprite = AssetManager.inst.LoadIcon_ShopMoneyType(_shopData.MoneyType);

            // Only non-Payment prices get the gacha discount, and only while the buff is active
            // and unexpired; a price of 500 would then show as 450.
            if (_shopData.MoneyType == Packet.Define.eShopMoneyType.Payment)
            {
                decimal salesPrice = _shopData.Price;
                _txtPrice.text = Extension.ToStringMoney(salesPrice);
            }
            else
            {
                if (DataManager.inst.GachaShopBuffData.BuffType == eShopBuff.GachaDiscount &&
                    DataManager.inst.GachaShopBuffData.ExpireDateTime > DateTime.Now)
                {
                    decimal gachaDiscountPrice = (decimal)((float)_shopData.Price * 0.9);
                    _txtPrice.text = Extension.ToStringMoney(gachaDiscountPrice);
                }
                else
                {
                    decimal salesPrice = _shopData.Price;
                    _txtPrice.text = Extension.ToStringMoney(salesPrice);
                }
            }
        }
        /// <summary>
        /// 품절 여부에 따른 버튼 체크
        /// </summary>
        private void SetShopBuyBtn()
        {
            // Shows or hides only the sold-out overlay.
            if (_shopData.IsSalesComplete)
            {
                _tmSoldOut.gameObject.Show();
            }
            else
            {
                _tmSoldOut.gameObject.Hide();
            }
        }
        /// <summary>
        /// 상품 구입하기 팝업 열기
        /// </summary>
        private void ShowShopBuy()
        {
            UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ShopBuy, _shopData, false);
        }

        /// <summary>
        /// 구매 버튼 눌리면 해당 상품 구입하기 팝업 열기
        /// </summary>
        private void OnClick_BtnBuy()
        {
            // Payment items first pass the guest check with ShowShopBuy as its callback; a false
            // result returns without opening the popup here.
            if (_shopData.MoneyType == Packet.Define.eShopMoneyType.Payment)
            {
                if (GameManager.inst.CheckGuestPayment(() => ShowShopBuy()) == false)
                    return;
            }

            ShowShopBuy();
        }
    }
}
