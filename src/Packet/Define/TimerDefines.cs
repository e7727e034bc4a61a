/*
 * Thread counts for the shared and dedicated timer task factories, matching the two kinds in
 * eTimerType.
 */
namespace Packet.Define
{
    public static class TimerDefines
    {
		public const int SHARED_TIMER_TASK_FACTORY_THREAD_COUNT = 4;
		public const int DEDICATED_TIMER_TASK_FACTORY_THREAD_COUNT = 5;
    }
}
