/*
 * A list of RealTimeEventUserData entries; both construction and Initialize leave it empty.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    public class RealTimeEventUserDataList : List<RealTimeEventUserData>
    {
        public RealTimeEventUserDataList()
        {
            Initialize();
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // Clear removes the entries but does not reset the removed objects themselves.
            Clear();
        }
    }
}
