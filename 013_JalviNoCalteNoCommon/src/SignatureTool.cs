/*
 * Encrypts and decrypts text with AES in CBC mode with PKCS7 padding, carrying ciphertext as
 * Base64. Both directions share Create, which turns the key and iv into bytes with the same
 * encoding used for the text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 报文加解密: AES (CBC, PKCS7) of a text in the given encoding, carried as Base64 (the till's LockRegisterV2 payload).
    /// </summary>
    public static class SignatureTool
    {
        public static string AESEncrypt(string text, string encoding, string key, string iv)
        {
            Encoding enc = Encoding.GetEncoding(encoding);
            using (Aes aes = Create(enc, key, iv))
            using (ICryptoTransform t = aes.CreateEncryptor())
            {
                byte[] data = enc.GetBytes(text ?? string.Empty);
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string AESDecrypt(string text, string encoding, string key, string iv)
        {
            Encoding enc = Encoding.GetEncoding(encoding);
            using (Aes aes = Create(enc, key, iv))
            using (ICryptoTransform t = aes.CreateDecryptor())
            {
                // Input that is not valid Base64 throws FormatException here.
                byte[] data = Convert.FromBase64String(text);
                return enc.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes Create(Encoding enc, string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = enc.GetBytes(key);
            // Key bytes must come to 16, 24 or 32 and iv bytes to 16, e.g. 16 ASCII characters in
            // UTF-8 give AES-128; other lengths make these setters throw.
            aes.IV = enc.GetBytes(iv);
            return aes;
        }
    }
}
