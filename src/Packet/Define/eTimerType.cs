namespace Packet.Define 
{
	/// <summary>
	/// Shared runs events one by one on one thread; Dedicated gives each event its own thread.
	/// </summary>
	public enum eTimerType
	{
		Shared = 0,     // 하나의 스레드에 여러개의 이벤트가 하나씩 차례대로 처리된다. (간헐적으로 동작하는 이벤트에 적합하다)
		Dedicated = 1,  // 별개의 스레드에서 처리된다. (빠르게 반복되는 이벤트에 적합하다)
		Max
	}
}
