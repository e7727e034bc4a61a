/*
 * Reads shop item rows of ten positional columns into a multi-key loader, keyed by shop category
 * rather than by the item's own Shop_Index. The three enum columns go through ParseEnum, the rest
 * through ParseInt and ParseString.
 */
using UnityEngine;

using Packet.Define;

namespace DORTATIA
{
    public class Txt_ShopInfoData
    {
        public int Shop_Index;
        public eShopCategory Shop_Category;
        public int Category_Index;
        public eShopMoneyType Money_Type;
        public int Price;
        public eGamblePlayType GamblePlayType;
        public string Goods_Image;
        public string Goods_Name;
        public string Goods_Description;
        public string Bonus_Description;
    }

    public class Txt_ShopInfo : CSVLoaderMultiKey<Txt_ShopInfoData>
    {
        public Txt_ShopInfo()
           : base("Txt_ShopInfo", "Data/BaseLoadInfo") { }

        public override void SetData(ref string[] column_)
        {
            Txt_ShopInfoData data = new Txt_ShopInfoData();

            int col = 0;
            // Column order: index, category, category index, money type, price, gamble type,
            // image, name, description, bonus description.
            data.Shop_Index = this.ParseInt(column_[col++]);
            data.Shop_Category = this.ParseEnum<eShopCategory>(column_[col++], true);
            data.Category_Index = this.ParseInt(column_[col++]);
            data.Money_Type = this.ParseEnum<eShopMoneyType>(column_[col++], true);
            data.Price = this.ParseInt(column_[col++]);
            data.GamblePlayType = this.ParseEnum<eGamblePlayType>(column_[col++], true);
            data.Goods_Image = this.ParseString(column_[col++]);
            data.Goods_Name = this.ParseString(column_[col++], true);
            data.Goods_Description = this.ParseString(column_[col++], true);
            data.Bonus_Description = this.ParseString(column_[col++], true);

            // Shop_Index is not the key, so finding one item means looking through the records
            // stored under its category.
            this._dictionary.Add((int)data.Shop_Category, data);
        }
    }
}
