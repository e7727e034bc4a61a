/*
 * Credentials that turn an encrypted pre-master secret back into plain bytes.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsEncryptionCredentials : TlsCredentials
	{
		/// <exception cref="IOException"/>
		byte[] DecryptPreMasterSecret(byte[] encryptedPreMasterSecret);
	}
}
