/*
 * String-to-string encryption with the key passed on every call.
 */
namespace Network.Base
{
    public interface ICryptoConverter
    {
        string Encrypt(string key, string plainText);
        string Decrypt(string key, string cipherText);
    }
}
