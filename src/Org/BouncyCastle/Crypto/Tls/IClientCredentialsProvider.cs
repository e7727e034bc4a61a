namespace Org.BouncyCastle.Crypto.Tls
{
	/// <remarks>A credentials provider, that will be used by the tls aware httpclient.</remarks>
	public interface IClientCredentialsProvider
	{
		/// <summary>
		/// Chooses the client credentials that answer a server's certificate request.
		/// </summary>
		TlsCredentials GetClientCredentials(CertificateRequest certificateRequest);
	}
}
