/*
 * Renders one shop item as a list entry: tag badge, icon, name, description, bonus stamp, price,
 * sale countdown and sold-out overlay, with a button that opens the purchase popup. Awake caches
 * the child widgets by hierarchy path, so it must run before SetUp. SetUp stores the item and then
 * runs each Set step, and every step reads that stored item. The click handler reads the same
 * stored item, so it acts on whatever SetUp last received.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using VELDANIA;

namespace DORTATIA
{
    public class UIEntry_ShopGoods : UIControl
    {
        /// <summary>
        /// 품절일 경우 체크 용 Transform
        /// </summary>
        private Transform _tmSoldOut;

        /// <summary>
        /// 보너스 있는 경우 체크용 Transform
        /// </summary>
        private Transform _tmBonus;

        /// <summary> 이벤트, 최대, 최신 상품의 Tag </summary>
        private Image _imgEvent;

        private Image _imgPicture;
        private Image _imgMoney;
        private Text _txtEvent;
        private Text _txtName;
        private Text _txtDesc;
        private Text _txtBonus;
        private Text _txtPrice;
        private Text _txtSalesEndTime;

        /// <summary>
        /// Item passed to the last SetUp call with a non-null value; every Set step and the click
        /// handler read it, and it stays null until such a call.
        /// </summary>
        private cShopData _shopData;

        protected override void Awake()
        {
            base.Awake();

            // Paths are relative to this entry's own hierarchy, so renaming a child in the prefab
            // leaves the matching field unset.
            _tmSoldOut = Find("Group_SoldOut");
            _tmBonus = Find("Group_BonusStemp");
            _imgEvent = Find<Image>("Group_Event");
            _imgPicture = Find<Image>("Image_Icon");
            _imgMoney = Find<Image>("Button_ReceiveReward/Image_IconRewardGoods");
            _txtEvent = Find<Text>("Group_Event/Text");
            _txtName = Find<Text>("Text_ShopTitle");
            _txtDesc = Find<Text>("Text_Objective");
            _txtBonus = Find<Text>("Group_BonusStemp/Text_Bonus");
            _txtPrice = Find<Text>("Button_ReceiveReward/Text");
            _txtSalesEndTime = Find<Text>("Text_Time");

            // The lambda reads _shopData at click time, so a reused entry buys the item it
            // currently shows.
            Extension.AddEvent(Find<Button>("Button_ReceiveReward"), () => OnClick_BtnBuy());

            // The reward value text is hidden once here and is not shown again by this class.
            Find("Text_RewardValue").gameObject.SetActive(false);
        }
        public override void Show()
        {
            base.Show();
            SetSizeDeltaToOne();
        }
        public void SetUp(cShopData data_)
        {
            // A null item is ignored, so the entry keeps showing, and buying, whatever item it
            // held before.
            if (data_ == null)
                return;

            // Stored first because each Set step below reads the field rather than the argument.
            _shopData = data_;

            SetShopTag();
            SetShopIcon();
            SetShopName();
            SetShopDes();
            SetShopBonus();
            SetShopPrice();
            SetShopSalesEndTime();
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
            // Max works as the no-tag value and hides the badge; any other tag shows it, with a
            // matching icon and the enum name as its text.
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
        /// 상품의 Bonus 처리
        /// </summary>
        private void SetShopBonus()
        {
            // A null or empty bonus text hides the whole bonus stamp group rather than showing an
            // empty stamp.
            if(!string.IsNullOrEmpty(_shopData.BonusDes))
            {
                _tmBonus.gameObject.Show();
                _txtBonus.text = _shopData.BonusDes;
            }
            else
            {
                _tmBonus.gameObject.Hide();
            }
        }
        /// <summary>
        /// 상품의 판매 가격 처리
        /// </summary>
        private void SetShopPrice()
        {
            _imgMoney.sprite = AssetManager.inst.LoadIcon_ShopMoneyType(_shopData.MoneyType);

            // Payment items show the plain price; any other money type drops by ten percent while
            // a gacha discount buff is active and not yet expired.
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
                    // The price passes through float and double before becoming decimal; for
                    // example a price of 1000 shows as 900.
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
        /// 상품의 판매 종료 시간
        /// </summary>
        private void SetShopSalesEndTime()
        {
            // An end time on the same day as DateTime.MaxValue counts as no deadline and leaves
            // the countdown blank.
            if (_shopData.SalesEndDateTime.IsSameDay(DateTime.MaxValue))
            {
                _txtSalesEndTime.text = string.Empty;
            }
            else
            {
                // The remaining time is taken from DateTime.Now when SetUp runs; nothing in this
                // class updates it afterwards.
                TimeSpan ts = _shopData.SalesEndDateTime - DateTime.Now;

                if (ts.Days > 0)
                {
                    // Shown as days : hours : minutes, so 1 day 2 hours 5 minutes left reads "01 :
                    // 02 : 05".
                    _txtSalesEndTime.text = ts.Days.ToString("00") + " : " + ts.Hours.ToString("00") + " : " + ts.Minutes.ToString("00");
                }
                else if (ts.Hours > 0)
                {
                    _txtSalesEndTime.text = "00" + " : " + ts.Hours.ToString("00") + " : " + ts.Minutes.ToString("00");
                }
                else if (ts.Minutes > 0)
                {
                    _txtSalesEndTime.text = "00" + " : " + "00" + " : " + ts.Minutes.ToString("00");
                }
                else
                {
                    // Less than a minute left, or a deadline already past so that every part is
                    // negative, also blanks the text.
                    _txtSalesEndTime.text = string.Empty;
                }
            }
        }
        /// <summary>
        /// 품절 여부에 따른 버튼 체크
        /// </summary>
        private void SetShopBuyBtn()
        {
            // This step only shows or hides the overlay; it does not change the buy button or the
            // click handler.
            if(_shopData.IsSalesComplete)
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
            // Opens the ShopBuy popup on the lobby canvas with the stored item as its data.
            UIManager.inst.CanvasLobby.OpenPopupEx(eUIPopupType.ShopBuy, _shopData, false);
        }

        /// <summary>
        /// 구매 버튼 눌리면 해당 상품 구입하기 팝업 열기
        /// </summary>
        private void OnClick_BtnBuy()
        {
            // Only Payment items go through the guest check, which receives ShowShopBuy as a
            // callback.
            if (_shopData.MoneyType == Packet.Define.eShopMoneyType.Payment)
            {
                // A false result stops here, leaving any later opening of the popup to that
                // callback; a true result falls through and opens it at once.
                if (GameManager.inst.CheckGuestPayment(() => ShowShopBuy()) == false)
                    return;
            }

            ShowShopBuy();
        }
    }
}
