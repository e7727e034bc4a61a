using System.IO;

namespace Org.BouncyCastle.Crypto.Tls
{
	//! Interface for Tls Compression
	public interface TlsCompression
	{
		/// <summary>
		/// Both methods wrap the given stream, so compression applies to data passing through it.
		/// </summary>
		Stream Compress(Stream output);

		Stream Decompress(Stream output);
	}
}
