using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
    /// <summary>
    /// DefineData
    /// </summary>
    public class RealTimeEventSystemData
    {
        public RealTimeEventSystemData()
        {
            // The list must exist before Initialize, because Initialize clears it.
            SectionDateTimeFormat = new List<SectionDateTimeFormat>();
            Initialize();
        }

        /// <summary>
        /// 이벤트 체크 일련번호
        /// </summary>
        public int CommandSN { get; set; }

        /// <summary>
        /// 이벤트 커맨드 타입 (Ex. 장비 구입 가격 50%인하)
        /// </summary>
        public eRealTimeEventType EventCommandType { get; set; }

        /// <summary>
        /// 이벤트 비율 (Ex. 50%)
        /// </summary>
        public float Rate { get; set; }

        /// <summary>
        /// 이벤트 시작 시간
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 이벤트 종료 시간
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// 메세지 (Ex. 3시 51분 장비 구입 가격 50% 인하)
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 주소 (Uri)
        /// </summary>
        public string URL { get; set; }

        public Guid GoodsGuid { get; set; }

        public List<SectionDateTimeFormat> SectionDateTimeFormat { get; set; }

        public Guid GroupPopupGuid { get; set; }

        /// <summary>
        /// [중요] 리스트에서 쓰지 않는 데이터는 이곳에 작성하지 않는다.
        /// </summary>
        public void Initialize()
        {
            CommandSN = 0;
            // Max and MinValue mark an empty event record.
            EventCommandType = eRealTimeEventType.Max;
            Rate = 0f;
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
            Message = string.Empty;
            URL = string.Empty;
            GoodsGuid = Guid.Empty;
            // The list object is kept and emptied rather than replaced.
            SectionDateTimeFormat.Clear();
            GroupPopupGuid = Guid.Empty;
        }
    }
}
