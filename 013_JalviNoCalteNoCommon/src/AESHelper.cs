/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding. Encrypt turns UTF-8 text
 * into Base64 ciphertext, and Decrypt reverses it. The one-argument overloads use the class's
 * built-in key, so a value round-trips only when both sides use the same key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    public class AESHelper
    {
        // default key
        private const string PublicKey = "1234567912345679";

        // default key
        private const string Iv = "1234567812345678";


        public static string Encrypt(string str)
        {
            return Encrypt(str, PublicKey);
        }

        public static string Decrypt(string str)
        {
            return Decrypt(str, PublicKey);
        }

        public static string Encrypt(string str, string key)
        {
            // The key string's UTF-8 bytes become the key directly, so the key must encode to 16,
            // 24 or 32 bytes or setting Key throws.
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

            var rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            // ECB mode does not use the IV, so this value has no effect on the output.
            rDel.IV = Encoding.UTF8.GetBytes(Iv);
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string str, string key)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(key);
            // The input must be valid Base64, otherwise FromBase64String throws a FormatException
            // before any decryption happens.
            byte[] toEncryptArray = Convert.FromBase64String(str);

            var rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            rDel.IV = Encoding.UTF8.GetBytes(Iv);
            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
