namespace Org.BouncyCastle.Crypto.Tls
{
	/// <summary>
	/// The server certificate is passed in before any client credentials are requested.
	/// </summary>
	public interface TlsAuthentication
	{
		/// <exception cref="IOException"/>
		void NotifyServerCertificate(Certificate serverCertificate);

		/// <returns>
		/// A TlsCredentialsd object or null for no client authentication.
		/// </returns>
		/// <exception cref="IOException"/>
		TlsCredentials GetClientCredentials(CertificateRequest certificateRequest);
	}
}
