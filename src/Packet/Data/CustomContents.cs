/*
 * Describes one reward inside a shop product as a reward type, a value and a count held in a byte,
 * so the count is at most 255. The copy constructor copies all three fields.
 */
using Packet.DataType;

namespace Packet.Data
{
    public class CustomContents
    {
        public CustomContents()
        {
            Initialize();
        }

        public CustomContents(CustomContents rhs)
        {
            RewardType = rhs.RewardType;
            Value = rhs.Value;
            Count = rhs.Count;
        }

        public eRewardType RewardType { get; set; }
        public int Value { get; set; }
        public byte Count { get; set; }

        public void Initialize()
        {
            RewardType = eRewardType.Max;
            Value = 0;
            Count = 0;
        }
    }
}
