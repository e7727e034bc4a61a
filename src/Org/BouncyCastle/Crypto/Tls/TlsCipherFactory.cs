/*
 * Builds a TLS cipher for a context from an encryption and MAC code pair.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsCipherFactory
	{
		/// <exception cref="IOException"/>
		TlsCipher CreateCipher(TlsContext context, int encryptionAlgorithm, int macAlgorithm);
    }
}
