/*
 * Holds SN, Value and Receved for one entry; Initialize, called from the constructor, sets all
 * three to zero.
 */
namespace Packet.Data
{
	public class RealTimeEventUserJsonData
	{
		public RealTimeEventUserJsonData()
		{
			Initialize();
		}

		public int SN { get; set; }
		public int Value { get; set; }
		public byte Receved { get; set; }

		public void Initialize()
		{
			SN = 0;
			Value = 0;
			Receved = 0;
		}
	}
}
