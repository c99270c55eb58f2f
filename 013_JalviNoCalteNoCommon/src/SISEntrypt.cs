/*
 * Encrypts UTF-8 text to Base64 and back with AES (Rijndael with 128-bit blocks) in CBC mode with
 * PKCS7 padding. Two getters return a fixed key string and a fixed IV string that callers can pass
 * in. EncodeAES and DecodeAES take key and iv on every call and keep no state, so text round-trips
 * only when both sides use the same pair.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace JalviNo.CalteNo.Common
{
    public class SISEntrypt
    {
        /// <summary>
        /// 获取AES密钥
        /// </summary>
        /// <returns></returns>
        public static string GetSecretKey()
        {
            return "<AES_KEY_PLACEHOLDER_24>";
        }
        /// <summary>
        /// 获取AES向量(16字节，128位)
        /// </summary>
        /// <returns></returns>
        public static string GetSecretIV()
        {
            return "<AES_IV_16BYTES>";
        }

        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="text">需要加密的文本</param>
        /// <param name="key">加密密钥</param>
        /// <param name="iv">加密向量(16字节，128位)</param>
        /// <returns></returns>
        public static string EncodeAES(string text, string key, string iv)
        {
            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.Mode = CipherMode.CBC;
            myRijndael.Padding = PaddingMode.PKCS7;
            myRijndael.KeySize = 128;
            myRijndael.BlockSize = 128;

            // Setting Key replaces the KeySize set above with the length of these bytes. The key
            // must therefore encode to 16, 24 or 32 UTF-8 bytes and the IV to exactly 16 bytes, or
            // the setters throw.
            byte[] myKey = System.Text.Encoding.UTF8.GetBytes(key);

            myRijndael.Key = myKey;
            myRijndael.IV = System.Text.Encoding.UTF8.GetBytes(iv);

            ICryptoTransform transfrom = myRijndael.CreateEncryptor();

            byte[] clearBytes = System.Text.Encoding.UTF8.GetBytes(text);
            byte[] cipherBytes = transfrom.TransformFinalBlock(clearBytes, 0, clearBytes.Length);

            return Convert.ToBase64String(cipherBytes);
        }
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="text">需要解密的数据</param>
        /// <param name="key">解密密钥</param>
        /// <param name="iv">解密向量(16字节，128位)</param>
        /// <returns></returns>
        public static string DecodeAES(string text, string key, string iv)
        {
            var myRijndael = new RijndaelManaged();
            myRijndael.Mode = CipherMode.CBC;
            myRijndael.Padding = PaddingMode.PKCS7;
            myRijndael.KeySize = 128;
            myRijndael.BlockSize = 128;

            byte[] encryptedData = Convert.FromBase64String(text);
            byte[] myKey = System.Text.Encoding.UTF8.GetBytes(key);

            myRijndael.Key = myKey;
            myRijndael.IV = System.Text.Encoding.UTF8.GetBytes(iv);

            ICryptoTransform transfrom = myRijndael.CreateDecryptor();

            // A wrong key or IV, or altered data, usually fails here as a padding
            // CryptographicException. Nothing is caught, so the exception reaches the caller.
            byte[] plainBytes = transfrom.TransformFinalBlock(encryptedData, 0, encryptedData.Length);

            return Encoding.UTF8.GetString(plainBytes);
        }
    }
}
