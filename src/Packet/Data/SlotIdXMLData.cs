/*
 * Wraps one slot id, which a private Initialize sets to 0 at construction.
 */
namespace Packet.Data
{
    public class SlotIdXMLData
    {
        public SlotIdXMLData()
        {
            Initialize();
        }

        public int SlotId { get; set; }

        private void Initialize()
        {
            SlotId = 0;
        }
    }
}
