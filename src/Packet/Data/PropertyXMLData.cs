/*
 * Holds an account's gold, cash, friendship, arena and guild contribution points, plus stage power
 * values and their update times in arrays indexed by eStagePowerType.
 */
using System;
using System.Xml.Serialization;

using Packet.Define;

namespace Packet.Data
{
    public class PropertyXMLData
    {
        public int Gold { get; set; }
        public int Cash { get; set; }
        public UInt16 FriendshipPoint { get; set; }
        public UInt16 ArenaPoint { get; set; }
        public UInt16 GuildContributePoint { get; set; }
        public UInt16[] StagePower { get; set; }
        public DateTime[] StagePowerUpdateDateTime{ get; set; }


        public PropertyXMLData()
        {
            // Both arrays must be allocated before Initialize runs, because Initialize writes into
            // them by index.
            StagePower = new UInt16[5];
            StagePowerUpdateDateTime = new DateTime[5];

            Initialize();
        }

        public void Initialize()
        {
            Gold = 0;
            Cash = 0;
            FriendshipPoint = 0;
            ArenaPoint = 0;
            GuildContributePoint = 0;

            // Zeroes each stage power and sets its update time to DateTime.MinValue, stopping at
            // Max. Any value met before Max that is 5 or more would index past the arrays.
            foreach (eStagePowerType stagePowerType in Enum.GetValues(typeof(eStagePowerType)))
            {
                if (eStagePowerType.Max == stagePowerType)
                {
                    break;
                }

                StagePower[(int)stagePowerType] = 0;
                StagePowerUpdateDateTime[(int)stagePowerType] = DateTime.MinValue;
            }
        }
    }
}
