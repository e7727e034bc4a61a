/*
 * A list of RealTimeEventSystemData entries, which Initialize empties.
 */
using System.Collections.Generic;

namespace Packet.Data
{
    /// <summary>
    /// DefineData
    /// </summary>
    public class RealTimeEventSystemDataList : List<RealTimeEventSystemData>
    {
        /// <summary>
        /// The constructor does not call Initialize, because a newly created list is already empty.
        /// </summary>
        public RealTimeEventSystemDataList()
        {
        }

        /// <summary>
        ///  초기화
        /// </summary>
        public void Initialize()
        {
            Clear();
        }
    }
}
