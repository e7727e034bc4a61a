// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredTypes: ObscuredInt, ObscuredFloat and ObscuredBool
// keep their value XORed with the crypto key current when it was set (SetNewCryptoKey changes the key for
// values set afterwards), and convert to and from the plain type implicitly.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Each instance keeps the key current at its creation and decrypts with it, so equality,
	/// hashing and ToString compare plain values whatever key hid them.
	/// </summary>
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		private static int cryptoKey = 0x3A5C71;

		private int currentCryptoKey;
		/// <summary>
		/// The toolkit also keeps a plain fake copy for its cheating detector to compare; this stub
		/// keeps none and reports nothing.
		/// </summary>
		private int hiddenValue;

		private ObscuredInt(int value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = value ^ cryptoKey;
		}

		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		private int GetDecrypted()
		{
			return hiddenValue ^ currentCryptoKey;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.GetDecrypted();
		}

		public bool Equals(ObscuredInt other)
		{
			return GetDecrypted() == other.GetDecrypted();
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredInt && Equals((ObscuredInt)obj);
		}

		public override int GetHashCode()
		{
			return GetDecrypted().GetHashCode();
		}

		public override string ToString()
		{
			return GetDecrypted().ToString();
		}
	}

	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		private static int cryptoKey = 0x1D2E4B;

		private int currentCryptoKey;
		private int hiddenValue;

		private ObscuredFloat(float value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
		}

		public static void SetNewCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		private float GetDecrypted()
		{
			return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.GetDecrypted();
		}

		public bool Equals(ObscuredFloat other)
		{
			return GetDecrypted().Equals(other.GetDecrypted());
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public override int GetHashCode()
		{
			return GetDecrypted().GetHashCode();
		}

		public override string ToString()
		{
			return GetDecrypted().ToString();
		}
	}

	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		private static byte cryptoKey = 0x6B;

		private byte currentCryptoKey;
		private int hiddenValue;

		private ObscuredBool(bool value)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = (value ? 213 : 181) ^ cryptoKey;
		}

		private bool GetDecrypted()
		{
			// The default struct (never set) reads false.
			return (hiddenValue ^ currentCryptoKey) == 213;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.GetDecrypted();
		}

		public bool Equals(ObscuredBool other)
		{
			return GetDecrypted() == other.GetDecrypted();
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredBool && Equals((ObscuredBool)obj);
		}

		public override int GetHashCode()
		{
			return GetDecrypted().GetHashCode();
		}

		public override string ToString()
		{
			return GetDecrypted().ToString();
		}
	}
}
