/*
 * Base credential contract; each credential interface derived from it exposes its certificate.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
    public interface TlsCredentials
    {
        Certificate Certificate { get; }
    }
}
