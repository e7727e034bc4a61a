using System.IO;

namespace Org.BouncyCastle.Utilities.Encoders
{
	/// <summary>
	/// Each method writes its output to outStream and returns a byte count; off and length select
	/// the input slice.
	/// </summary>
	public interface IEncoder
	{
		/**
		* encode the input data producing a base 64 encoded byte array.
		*
		* @return a byte array containing the base 64 encoded data.
		*/
		int Encode(
			byte[]		data,
			int			off,
			int			length,
			Stream		outStream);

		/**
		* Decode the base 64 encoded input data.
		*
		* @return the number of bytes produced.
		*/
		int Decode(
			byte[]		data,
			int			off,
			int			length,
			Stream		outStream);

		/**
		* decode the base 64 encoded string data.
		*
		* @return the number of bytes produced.
		*/
		int DecodeString(
			string		data,
			Stream		outStream);
	}
}
