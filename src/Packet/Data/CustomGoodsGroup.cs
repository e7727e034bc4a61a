/*
 * Groups shop products by serial under a popup type, a name, a purchase limit, start and end
 * times, and a flag for targeted sale. The constructor creates GoodsSNList before calling
 * Initialize, which resets every field and empties that list in place. The group holds only
 * product serials, not product objects.
 */
using System;
using System.Collections.Generic;
using Packet.Define;

namespace Packet.Data
{
    public class CustomGoodsGroup
    {
        public CustomGoodsGroup()
        {
            GoodsSNList = new List<int>();
            Initialize();
        }

        public ePopupType PopupType { get; set; }
        public bool TargetSale { get; set; }
        public int GroupSN { get; set; }
        public Guid GroupUniqueId { get; set; }
        public string Name { get; set; }
        public int BuyLimit { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public List<int> GoodsSNList { get; set; }

        public void Initialize()
        {
            TargetSale = false;
            PopupType = ePopupType.Max;
            GroupSN = 0;
            GroupUniqueId = Guid.Empty;
            Name = string.Empty;
            BuyLimit = 0;
            StartDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MinValue;
            GoodsSNList.Clear();
        }
    }
}
