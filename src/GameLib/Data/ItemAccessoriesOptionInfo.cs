/*
 * Extends ItemOptionInfo with a deck slot position; grade, check rate and draw data go to the base
 * constructor first.
 */
namespace GameLib.Data
{
    public class ItemAccessoriesOptionInfo : ItemOptionInfo
    {
        public ItemAccessoriesOptionInfo(Packet.DataType.eItemDeckSlotType slotPosition, byte itemGrade, ushort checkRate, Packet.Data.DrawData[] drawDatas)
            : base(itemGrade, checkRate, drawDatas)
        {
            Slot_Position = slotPosition;
        }

        public Packet.DataType.eItemDeckSlotType Slot_Position { get; set; }
    }
}
