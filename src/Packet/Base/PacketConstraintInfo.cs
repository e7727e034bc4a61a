/*
 * Two per-packet flags, encryption and resend capture, set in the constructor and still publicly
 * settable.
 */
namespace Packet.Base
{
	public class PacketConstraintInfo
	{
		public bool IsEncrypted
		{
			get;
			set;
		}

		public bool IsResendCapture
		{
			get;
			set;
		}

		public PacketConstraintInfo(bool isEncrypted, bool isResendCapture)
		{
			IsEncrypted = isEncrypted;
			IsResendCapture = isResendCapture;
		}
	}
}
