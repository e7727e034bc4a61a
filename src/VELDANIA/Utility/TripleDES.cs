using System;
using System.Security.Cryptography;
using System.Text;

namespace VELDANIA.Utility {
    /// <summary>
    /// Text encryption with 3DES (ECB, PKCS7); the result is Base64. With useHashing the key is the
    /// MD5 hash of the key string, as two-key 3DES (K1 K2 K1).
    /// </summary>
    public static class TripleDES {
        public static string Encrypt( string key, string toEncrypt, bool useHashing ) {
            var data = Encoding.UTF8.GetBytes( toEncrypt );
            using( var tdes = Create( key, useHashing ) ) {
                var result = tdes.CreateEncryptor().TransformFinalBlock( data, 0, data.Length );
                return Convert.ToBase64String( result );
            }
        }

        public static string Decrypt( string key, string cipherString, bool useHashing ) {
            var data = Convert.FromBase64String( cipherString );
            using( var tdes = Create( key, useHashing ) ) {
                var result = tdes.CreateDecryptor().TransformFinalBlock( data, 0, data.Length );
                return Encoding.UTF8.GetString( result );
            }
        }

        private static System.Security.Cryptography.TripleDES Create( string key, bool useHashing ) {
            var keyArray = useHashing ? MD5.HashData( Encoding.UTF8.GetBytes( key ) ) : Encoding.UTF8.GetBytes( key );
            if( 16 == keyArray.Length ) {
                // Two-key form: the first 8 bytes again as the third key.
                Array.Resize( ref keyArray, 24 );
                Array.Copy( keyArray, 0, keyArray, 16, 8 );
            }
            var tdes = System.Security.Cryptography.TripleDES.Create();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;
            return tdes;
        }
    }
}
