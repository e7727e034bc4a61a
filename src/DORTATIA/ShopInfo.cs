/*
 * Loads the ShopInfo table into ShopInfoData records keyed by Shop_Index, one per row. Three
 * columns become eShopCategory, eShopMoneyType and eGoodsFunc through the base loader's ParseEnum.
 * The rest are integers read through ParseInt in column order.
 */
using UnityEngine;

namespace DORTATIA
{
    /// <summary>
    /// Field order matches the 23 columns SetData reads.
    /// </summary>
    public class ShopInfoData
    {
        public int                  Shop_Index;
        public Packet.Define.eShopCategory     Shop_Category;
        public int                  Category_Index;
        public int                  Buy_Count;
        public Packet.Define.eShopMoneyType    Money_Type;
        public int                  Price;
        public int                  Normal_Reward_Index;
        public int                  Normal_Reward_Count;
        public int                  EX_Reward_Index;
        public int                  EX_Reward_Count;
        /// <summary>
        /// Five mail slots, each an index paired with a send count, read as alternating columns 10
        /// through 19.
        /// </summary>
        public int                  Mail_Index_01;
        public int                  Send_Count_01;
        public int                  Mail_Index_02;
        public int                  Send_Count_02;
        public int                  Mail_Index_03;
        public int                  Send_Count_03;
        public int                  Mail_Index_04;
        public int                  Send_Count_04;
        public int                  Mail_Index_05;
        public int                  Send_Count_05;
        public Packet.Define.eGoodsFunc        Goods_Func;
        public int                  Goods_Func_Day;
        public int                  Goods_Func_MailIndex;
    }

    public class ShopInfo : CSVLoader<ShopInfoData>
    {
        public ShopInfo()
            :base( "ShopInfo", "Data/BaseLoadInfo" )
        {
        }

        /// <summary>
        /// Example of the layout: column 4 is Money_Type, column 5 is Price, and columns 20 to 22
        /// hold Goods_Func, Goods_Func_Day and Goods_Func_MailIndex. A row missing any of the 23
        /// fields throws IndexOutOfRangeException from the array access before Add is reached.
        /// </summary>
        public override void SetData( ref string[] column_ )
        {
            ShopInfoData data = new ShopInfoData();

            int index = 0;

            data.Shop_Index = ParseInt( column_[ index++ ] );
            data.Shop_Category = ParseEnum< Packet.Define.eShopCategory >( column_[ index++ ] );
            data.Category_Index = ParseInt( column_[ index++ ] );
            data.Buy_Count = ParseInt( column_[ index++ ] );
            data.Money_Type = ParseEnum< Packet.Define.eShopMoneyType >( column_[ index++ ] );
            data.Price = ParseInt( column_[ index++ ] );
            data.Normal_Reward_Index = ParseInt( column_[ index++ ] );
            data.Normal_Reward_Count = ParseInt( column_[ index++ ] );
            data.EX_Reward_Index = ParseInt( column_[ index++ ] );
            data.EX_Reward_Count = ParseInt( column_[ index++ ] );
            data.Mail_Index_01 = ParseInt( column_[ index++ ] );
            data.Send_Count_01 = ParseInt( column_[ index++ ] );
            data.Mail_Index_02 = ParseInt( column_[ index++ ] );
            data.Send_Count_02 = ParseInt( column_[ index++ ] );
            data.Mail_Index_03 = ParseInt( column_[ index++ ] );
            data.Send_Count_03 = ParseInt( column_[ index++ ] );
            data.Mail_Index_04 = ParseInt( column_[ index++ ] );
            data.Send_Count_04 = ParseInt( column_[ index++ ] );
            data.Mail_Index_05 = ParseInt( column_[ index++ ] );
            data.Send_Count_05 = ParseInt( column_[ index++ ] );
            data.Goods_Func = ParseEnum< Packet.Define.eGoodsFunc >( column_[ index++ ] );
            data.Goods_Func_Day = ParseInt( column_[ index++ ] );
            data.Goods_Func_MailIndex = ParseInt( column_[ index++ ] );

            // Shop_Index from column 0 is the only key; the category and reward indices are stored
            // but are not used for lookup here.
            _dictionary.Add( data.Shop_Index, data );
        }
    }
}
