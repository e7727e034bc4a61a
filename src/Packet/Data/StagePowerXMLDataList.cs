/*
 * Keeps one StagePowerXMLData per eStagePowerType member below Max, reached by the member's
 * numeric value.
 */
using System;
using System.Collections.Generic;

using Packet.DataType;
using Packet.Define;

namespace Packet.Data
{
    public class StagePowerXMLDataList : List<StagePowerXMLData>
    {
        public StagePowerXMLDataList()
        {
            foreach (Packet.Define.eStagePowerType iter in Enum.GetValues(typeof(Packet.Define.eStagePowerType)))
            {
                if (iter == Packet.Define.eStagePowerType.Max)
                {
                    break;
                }

                Add(new StagePowerXMLData());
            }

            Initialize();
        }

        public void Initialize()
        {
            foreach (Packet.Define.eStagePowerType iter in Enum.GetValues(typeof(Packet.Define.eStagePowerType)))
            {
                if (iter == Packet.Define.eStagePowerType.Max)
                {
                    break;
                }

                // Indexing by (int)iter needs the members before Max to be numbered 0, 1, 2 with
                // no gaps: with A=0, B=1 and Max=2, the constructor adds two entries and this line
                // resets this[0] and this[1].
                this[(int)iter].Initialize();
            }
        }
    }
}
