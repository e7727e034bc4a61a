/*
 * Top-level item record categories 0 to 5; Max is 6, the count.
 */
namespace Packet.Define
{
    public enum eItemRecordCategory
    {
        Special1 = 0,
        Special2 = 1,
        Weapon = 2,
        Armor = 3,
        Accessories = 4,
        Material = 5,
        Max = 6,
    }
}
