/*
 * Credentials that sign a supplied hash and report which signature-and-hash pair they use.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsSignerCredentials : TlsCredentials
	{
		/// <exception cref="IOException"/>
		byte[] GenerateCertificateSignature(byte[] hash);

		SignatureAndHashAlgorithm SignatureAndHashAlgorithm { get; }
	}
}
