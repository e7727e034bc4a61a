/*
 * Builds one entry per eClearOpenStageType member in Enum.GetValues order and stops at Max, so Max
 * gets no entry; Initialize zeros each entry's indices and keeps its type.
 */
using System;
using System.Collections.Generic;

using Packet.Define;

namespace Packet.Data
{
    public class StageClearOpenXMLDataList : List<StageClearOpenXMLData>
    {
        public StageClearOpenXMLDataList()
        {
            // Members sorted after Max are never reached.
            foreach (Packet.Define.eClearOpenStageType iter in Enum.GetValues(typeof(Packet.Define.eClearOpenStageType)))
            {
                if (iter == Packet.Define.eClearOpenStageType.Max)
                {
                    break;
                }

                Add(new StageClearOpenXMLData(iter));
            }
        }

        public void Initialize()
        {
            foreach (var iter in this)
            {
                iter.Initialize();
            }
        }
    }
}
