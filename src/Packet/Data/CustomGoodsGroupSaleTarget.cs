/*
 * Links a sale target, identified by a serial, a VIP grade held in a byte and a Guid, to the Guids
 * of the product groups it pops up. Initialize zeroes the fields and empties that list.
 */
using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
    public class CustomGoodsGroupSaleTarget
    {
        public CustomGoodsGroupSaleTarget()
        {
            GroupPopupList = new List<Guid>();
            Initialize();
        }

        public long SN { get; set; }
        public byte VIPGrade { get; set; }
        public Guid SaleTargetUniqueId { get; set; }
        public List<Guid> GroupPopupList { get; set; }

        public void Initialize()
        {
            SN = 0;
            VIPGrade = 0;
            SaleTargetUniqueId = Guid.Empty;
            GroupPopupList.Clear();
        }
    }
}
