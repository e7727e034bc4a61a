/*
 * Describes one shop product: identity, display order, category and tag, name and images, purchase
 * limit, payment method and price, a goods function with its time and mail index, sale window, and
 * the list of rewards it contains. ContentsList is created in the constructor before Initialize
 * runs, because Initialize clears the list rather than allocating a new one. Initialize sets enum
 * fields to their Max members, strings to empty, numbers to zero and sale times to
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Packet.DataType;
using Packet.Define;

namespace Packet.Data
{
    public class CustomGoods
    {
        public CustomGoods()
        {
            ContentsList = new List<CustomContents>();
            Initialize();
        }

        public int SN { get; set; }
        public Guid UniqueId { get; set; }
        /// <summary>
        /// SortedIndex is a byte, so it holds positions 0 to 255.
        /// </summary>
        public byte SortedIndex { get; set; }
        public eShopCategory ShopCategory { get; set; }
        public eShopTagType ShopTagType { get; set; }
        public string Name { get; set; }
        public string GamblePlayType { get; set; }
        public eBuyLimitType BuyLimitType { get; set; }
        public short BuyLimit { get; set; }
        public eShopMoneyType PaymentMethods { get; set; }
        /// <summary>
        /// Price uses decimal, so amounts keep exact decimal digits.
        /// </summary>
        public decimal Price { get; set; }
        public string ProductId { get; set; }
        public eGoodsFunc GoodsFunc { get; set; }
        public short GoodsFuncTime { get; set; }
        public int GoodsFuncMailIndex { get; set; }
        public eImageType ImageType { get; set; }
        public string Image { get; set; }
        public string Description { get; set; }
        public string BonusDescription { get; set; }
        public DateTime SalesStartDateTime { get; set; }
        public DateTime SalesEndDateTime { get; set; }
        public int UpdateSequence { get; set; }
        public List<CustomContents> ContentsList { get; set; }

        public void Initialize()
        {
            SN = 0;
            UniqueId = Guid.Empty;
            SortedIndex = 0;
            ShopCategory = eShopCategory.Max;
            ShopTagType = eShopTagType.Max;
            Name = string.Empty;
            GamblePlayType = string.Empty;
            BuyLimit = 0;
            PaymentMethods = eShopMoneyType.Max;
            Price = 0;
            ProductId = string.Empty;
            GoodsFunc = eGoodsFunc.Max;
            GoodsFuncTime = 0;
            GoodsFuncMailIndex = 0;
            ImageType = eImageType.Max;
            Image = string.Empty;
            Description = string.Empty;
            BonusDescription = string.Empty;
            UpdateSequence = 0;
            SalesStartDateTime = DateTime.MinValue;
            SalesEndDateTime = DateTime.MinValue;
            // Clearing keeps the same list instance, so any other reference to it sees it emptied
            // too.
            ContentsList.Clear();
        }
    }
}
