/*
 * Provides two symmetric string ciphers. The DES pair writes hex output. Its key and IV are the
 * same eight bytes: the first eight characters of the uppercase hex MD5 of sKey, read as ASCII.
 * Both DES methods read the text in the system default encoding and return an empty string on any
 * failure. The AES pair uses CBC with PKCS7 and Base64 output, takes the key and IV as UTF-8
 * strings, and lets exceptions propagate to the caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 商城加解密
    /// </summary>
    public class WShopEncryptHelper
    {
        #region DES加密

        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="text">被加密的字符串</param>
        /// <param name="sKey">密匙</param>
        /// <returns>返回加密后的字符串</returns>
        public static string Encrypt(string text, string sKey)
        {
            try
            {

                DESCryptoServiceProvider _des = new DESCryptoServiceProvider();

                byte[] _text = System.Text.Encoding.Default.GetBytes(text);

                // If the hash text begins 0A1B2C3D, those eight characters become both the key
                // bytes and the IV bytes.
                _des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
                _des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
                MemoryStream ms = new MemoryStream();

                CryptoStream cs = new CryptoStream(ms, _des.CreateEncryptor(), CryptoStreamMode.Write);

                cs.Write(_text, 0, _text.Length);
                // FlushFinalBlock adds the padding, so the output is a whole number of 8-byte
                // blocks. A 5-byte text gives 8 bytes, which is 16 hex characters.
                cs.FlushFinalBlock();
                StringBuilder _builder = new StringBuilder();
                foreach (byte b in ms.ToArray())
                {
                    // Each byte becomes two uppercase hex digits, which Decrypt reads back two at
                    // a time.
                    _builder.AppendFormat("{0:X2}", b);
                }

                return _builder.ToString();
            }
            catch
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="text">待解密的字符串</param>
        /// <param name="sKey">密钥</param>
        /// <returns>返回解密后的字符串</returns>
        public static string Decrypt(string text, string sKey)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return string.Empty;
                }
                DESCryptoServiceProvider _des = new DESCryptoServiceProvider();

                // An odd-length input loses its last character. A pair that is not hex throws and
                // ends as an empty result.
                int len = text.Length / 2;

                byte[] _text = new byte[len];

                int i;
                // Convert  the  hex  string back to the byte array.
                for (i = 0; i < len; i++)
                {
                    int j = Convert.ToInt32(text.Substring(i * 2, 2), 16);
                    _text[i] = (byte)j;
                }

                _des.Key = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
                _des.IV = ASCIIEncoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));

                MemoryStream _ms = new MemoryStream();
                CryptoStream _cs = new CryptoStream(_ms, _des.CreateDecryptor(), CryptoStreamMode.Write);
                _cs.Write(_text, 0, _text.Length);
                // Input whose padding does not check out, for example from a different sKey,
                // throws here and is returned as empty.
                _cs.FlushFinalBlock();


                // This decodes with the same default encoding that Encrypt used, so both ends need
                // the same code page to get the text back.
                return Encoding.Default.GetString(_ms.ToArray());
            }
            catch
            {
                return string.Empty;
            }

        }
        #endregion

        #region AES 编码
        
        /** 
        * AES 加密(高级加密标准，是下一代的加密算法标准，速度快，安全级别高，目前 AES 标准的一个实现是 Rijndael 算法) 
        *  
        * @param text 需要加密的字符串
        * @param key 密钥（16）
        * @param iv 向量（16）
        * @return 
        */
        public static string EncodeAES(string text, string key, string iv)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            // The Key setter then accepts the UTF-8 bytes of key only at 16, 24 or 32 bytes and
            // resets KeySize to match. The IV must be exactly 16 bytes, or its setter throws.
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;
            byte[] pwdBytes = Encoding.UTF8.GetBytes(key);
            rijndaelCipher.Key = pwdBytes;
            rijndaelCipher.IV = Encoding.UTF8.GetBytes(iv);
            ICryptoTransform transform = rijndaelCipher.CreateEncryptor();
            byte[] plainText = Encoding.UTF8.GetBytes(text);
            // The whole input is encrypted in one call. A full 16-byte text gets an extra padding
            // block and yields 32 cipher bytes.
            byte[] cipherBytes = transform.TransformFinalBlock(plainText, 0, plainText.Length);
            return Convert.ToBase64String(cipherBytes);
        }

        /** 
        * AES 解密 
        *  
        * @param text 需要解密的字符串
        * @param key 密钥（16）
        * @param iv 向量（16）
        * @return 
        */
        public static string DecodeAES(string text, string key, string iv)
        {
            RijndaelManaged rijndaelCipher = new RijndaelManaged();
            rijndaelCipher.Mode = CipherMode.CBC;
            rijndaelCipher.Padding = PaddingMode.PKCS7;
            rijndaelCipher.KeySize = 128;
            rijndaelCipher.BlockSize = 128;
            // Text that is not valid Base64 throws a FormatException here, and this method does
            // not catch it.
            byte[] encryptedData = Convert.FromBase64String(text);
            byte[] pwdBytes = Encoding.UTF8.GetBytes(key);
            rijndaelCipher.Key = pwdBytes;
            rijndaelCipher.IV = Encoding.UTF8.GetBytes(iv);
            ICryptoTransform transform = rijndaelCipher.CreateDecryptor();
            // Cipher text whose padding does not check out throws here.
            byte[] plainText = transform.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            return Encoding.UTF8.GetString(plainText);
        }
        #endregion
    }
}
