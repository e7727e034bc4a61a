/*
 * Keeps one purchased goods-function entry with the mail used to deliver it, its expiry and the
 * last mail send time; the constructor calls Initialize, so the enum starts at Max and both dates
 * at DateTime.MinValue.
 */
using System;

namespace Packet.Data
{
    public class GoodsFuncData
    {
        public GoodsFuncData() { Initialize(); }

        public Int64 GoodsFuncSN { get; set; } //GoodsFuncAccount_SN
        public Define.eGoodsFunc GoodsFunc { get; set; } //구매한 GoodsFunc
        public Int32 PresentMailIndex { get; set; }//지급 Mail

        public DateTime ExpireDateTme { get; set; }//만료 일자
        public DateTime MailSendDateTime { get; set; }//마지막 mail 지금 날짜

        public void Initialize()
        {
            GoodsFuncSN = (Int64)0;
            GoodsFunc = Define.eGoodsFunc.Max;
            PresentMailIndex = (Int32)0;
            ExpireDateTme = DateTime.MinValue;
            MailSendDateTime =DateTime.MinValue;
        }

      
    }

}
