/*
 * One item sub-option made of a type and a value. Initialize, which the constructor calls, sets
 * the type to -1 and the value to zero.
 */
using System;
using System.Xml.Serialization;

namespace Packet.Data
{
    public class ItemSubOptionXMLData
    {
        public sbyte SubOptionType { get; set; }
        public Int32 SubOptionValue { get; set; }


        public ItemSubOptionXMLData()
        {
            Initialize();
        }

        public void Initialize()
        {
            SubOptionType = -1;
            SubOptionValue = 0;
        }
    }
}
