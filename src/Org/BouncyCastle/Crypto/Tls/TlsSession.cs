namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// Summary description for TlsSession.
	/// </summary>
	public interface TlsSession
	{
		/// <summary>
		/// The exported parameters and SessionID are what a later handshake needs to resume.
		/// </summary>
		SessionParameters ExportSessionParameters();

		byte[] SessionID { get; }

		void Invalidate();

		/// <summary>
		/// There will be sessions, where you can't resume the connection.
		/// </summary>
		bool IsResumable { get; }
	}
}
