/*
 * Credentials that also produce agreement bytes from a peer's public key.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsAgreementCredentials : TlsCredentials
	{
		/// <exception cref="IOException"/>
		byte[] GenerateAgreement(AsymmetricKeyParameter peerPublicKey);
	}
}
