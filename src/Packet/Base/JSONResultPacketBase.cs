/*
 * Base for reply packets. It stores the result as a plain int that each subclass reads and writes
 * through its own eResultCode enum. The shared setters below therefore store different numbers in
 * different reply classes. The abstract checks let a caller decide whether to restart, close, or
 * handle an auth-key problem without knowing which reply it holds.
 */
using VELDANIA;

namespace Packet.Base
{
	public abstract class JSONResultPacketBase : JSONPacketBase
	{
		/// <summary>
		/// An int rather than an enum, so replies with different enum layouts can share one store.
		/// </summary>
		protected int PacketResultCode
		{
			get;
			set;
		}

		public JSONResultPacketBase(int resultCode)
		{
			PacketResultCode = resultCode;
		}

		public abstract bool IsRestart();

		public abstract bool IsForceClose();

		public abstract bool IsInvalidAuthKey();

		public abstract bool IsExpiredAuthKeyUpdateTime();

		public abstract void SetResultCodeToCannotFindGameDBDistributionData();

		public abstract void SetResultCodeToExpiredAuthKeyUpdateTime();

		public abstract void SetResultCodeToInvalidAuthKey();

		public abstract void SetResultCodeToCannotUpdatePacketVaidationRedisData();

		public abstract void SetResultCodeToUnknown();

		public abstract void SetResultCodeToInvalidResendResultPacketId();

		public abstract void SetResultCodeToInvalidPacketSequenceNo();

		public abstract void SetSystemError();
	}
}
