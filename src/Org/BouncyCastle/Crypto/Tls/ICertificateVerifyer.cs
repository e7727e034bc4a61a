using System;

using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Tls
{
	/// <remarks>A certificate verifyer, that will be used to check if a certificate can be trusted.</remarks>
	public interface ICertificateVerifyer
	{
		/// <summary>
		/// Returns whether the given certificate chain can be trusted for the target URI.
		/// </summary>
		bool IsValid(Uri targetUri, X509CertificateStructure[] certs);
	}
}
