/*
 * Wraps a single ID string, which Initialize sets to the empty string.
 */
namespace Packet.Data
{
	public class IDJsonData
	{
		public IDJsonData()
		{
			Initialize();
		}

		public string ID { get; set; }

		public void Initialize()
		{
			ID = string.Empty;
		}
	}
}
