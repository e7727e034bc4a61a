namespace Org.BouncyCastle.Utilities.IO.Pem
{
	/// <summary>
	/// Lets a PEM writer take any source that can produce a PemObject on demand.
	/// </summary>
	public interface PemObjectGenerator
	{
		/// <summary>Generate a PemObject</summary>
		/// <returns>A PemObject containing the data in this generator.</returns>
		PemObject Generate();
	}
}
