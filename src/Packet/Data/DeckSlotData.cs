using Packet.DataType;

namespace Packet.Data
{
    /// <summary>
    /// One deck slot, pointing to a storage slot.
    /// </summary>
    public class DeckSlotData
    {
        public DeckSlotData()
        {
            Initialize();
        }

        /// <summary>
        /// Copies all three fields, and Initialize is not run.
        /// </summary>
        public DeckSlotData(DeckSlotData rhs)
        {
            StorageSlotId = rhs.StorageSlotId;
            IsEnabled = rhs.IsEnabled;
            ForceOpen = rhs.ForceOpen;
        }

        // -1 이라는 것은 장착하지 않았다는 의미, 0보다 크다면 해당 스토리지 슬롯 아이디
        public int StorageSlotId { get; set; }
        public bool IsEnabled { get; set; }

        // 해당 스킬 슬롯을 인벤토리에 추가함으로써 강제적으로 오픈했다는 의미
        public bool ForceOpen { get; set; }

        /// <summary>
        /// Starts unequipped, disabled and not force-opened.
        /// </summary>
        public void Initialize()
        {
            StorageSlotId = -1;
            IsEnabled = false;
            ForceOpen = false;
        }
    }
}
