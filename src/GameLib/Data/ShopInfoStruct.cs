using GameLib.Data;
using Packet.Define;

namespace GameLib.Data
{
    /// <summary>
    /// 상점 상품 정보
    /// </summary>
    public struct ShopInfoStruct
    {
        /// <summary>
        /// 상품 인덱스
        /// </summary>
        public int Shop_Index;

        /// <summary>
        /// 상품 카테고리
        /// </summary>
        public eShopCategory Shop_Category;

        /// <summary>
        /// 상품 카테고리가 가진 상품 인덱스
        /// </summary>
        public int Category_Index;

        /// <summary>
        /// 구매제한 횟수
        /// </summary>
        public int Buy_Count;

        /// <summary>
        /// 구매 재화 종류
        /// </summary>
        public eShopMoneyType Money_Type;

        /// <summary>
        /// 구매 가격
        /// </summary>
        public int Price;

        /// <summary>
        /// 일반 보상 인덱스
        /// </summary>
        public int Normal_Reward_Index;

        /// <summary>
        /// 일반 보상 개수
        /// </summary>
        public int Normal_Reward_Count;

        /// <summary>
        /// EX 보상 인덱스
        /// </summary>
        public int EX_Reward_Index;

        /// <summary>
        /// EX 보상 개수
        /// </summary>
        public int EX_Reward_Count;

        /// <summary>
        /// 재화 상품 타입1
        /// </summary>
        public eGoodsFunc Goods_Func;

        /// <summary>
        /// Goods_Func가 Period일 경우 유효한 값
        /// </summary>
        public int Goods_Func_Day;

        /// <summary>
        /// Goods_Func가 Period일 경우 유효한 값
        /// </summary>
        public int Goods_Func_MailIndex;
        
        /// <summary>
        /// Allocated by the sized constructor. A default ShopInfoStruct leaves this null and the
        /// strings null.
        /// </summary>
        public GoodsMailStruct[] RewardMail;

        /// <summary>
        /// 비고
        /// </summary>
        public string Des;

        /// <summary>
        /// A struct cannot have a parameterless constructor here, so the size argument is also what
        /// forces every field to a defined default.
        /// </summary>
        public ShopInfoStruct(int sizeOfArray)
        {
            this.Shop_Index = 0;
            this.Shop_Category = eShopCategory.Max;
            this.Category_Index = 0;
            this.Buy_Count = 0;
            this.Money_Type = eShopMoneyType.Max;
            this.Price = 0;
            this.Normal_Reward_Index = 0;
            this.Normal_Reward_Count = 0;
            this.EX_Reward_Index = 0;
            this.EX_Reward_Count = 0;
            this.Goods_Func = eGoodsFunc.Max;
            this.Goods_Func_Day = 0;
            this.Goods_Func_MailIndex = 0;
            this.RewardMail = new GoodsMailStruct[sizeOfArray];
            this.Des = string.Empty;
        }
    }
}
