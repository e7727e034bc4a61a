/*
 * Wraps one long SN, which Initialize resets to zero.
 */
namespace Packet.Data
{
	public class SerialNumberJsonData
	{
		public SerialNumberJsonData()
		{
			Initialize();
		}

		public long SN { get; set; }

		public void Initialize()
		{
			SN = 0;
		}
	}
}
