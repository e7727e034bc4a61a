using System;
using System.Collections.Generic;

namespace Packet.Define
{
    /// <summary>
    /// How a popup is shown: alone, as a group, queued, daily, or on a condition.
    /// </summary>
    public enum ePopupType
    {
        Single = 0, // 단독으로 열림
        Group = 1, // 그룹으로 열림 (타운)
        Queue = 2,// 토너먼트 순으로 노출됨 (이벤트전용 시스템-첫구매보너스, 포인트백)
        Daily = 3, // 기간제
        Condition = 4, // 특정 조건을 만족한 유저만 노출
        Max
    }

}
