using Network.Base;
using VELDANIA.Utility;

namespace ClientNetworkLib.Network
{
    /// <summary>
    /// The packet payload cipher: 3DES with the MD5 hash of the key string, as Base64 text.
    /// </summary>
    public class TripleDESConverter : ICryptoConverter
    {
        public string Encrypt(string key, string plainText)
        {
            return TripleDES.Encrypt(key, plainText, true);
        }

        public string Decrypt(string key, string cipherText)
        {
            return TripleDES.Decrypt(key, cipherText, true);
        }
    }
}
