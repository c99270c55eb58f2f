/*
 * Wraps a native encryption library and two DES routines. The native calls pick a 32-bit or 64-bit
 * DLL at run time by the process bitness. DESDecrypt pads the key to 8 characters, uses it as both
 * key and IV, and decodes Base64 input. YunPlatformEncrypt derives an 8-character DES key from the
 * MD5 of the key text and outputs uppercase hex.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace JalviNo.CalteNo.Common
{
    public class RsaHelper
    {
        /// <summary>
        /// Binds to the 32-bit DLL. Its twin below binds the same entry points in the 64-bit DLL,
        /// and only the one matching the process is ever called.
        /// </summary>
        private class libBarcodePay32
        {
            [DllImport("LibBarcodePay.dll", CharSet = CharSet.Ansi)]
            public static extern bool RsaEncrypt(string lpszData, StringBuilder lpszCipherText, int dwCipherTextSize);

            [DllImport("LibBarcodePay.dll", CharSet = CharSet.Ansi)]
            public static extern void LibVersion(StringBuilder lpszCipherText, int dwCipherTextSize);
        }

        private class libBarcodePay64
        {
            [DllImport("LibBarcodePay64.dll", CharSet = CharSet.Ansi)]
            public static extern bool RsaEncrypt(string lpszData, StringBuilder lpszCipherText, int dwCipherTextSize);

            [DllImport("LibBarcodePay64.dll", CharSet = CharSet.Ansi)]
            public static extern void LibVersion(StringBuilder lpszCipherText, int dwCipherTextSize);
        }

        public static bool RsaEncrypt(string lpszData, StringBuilder lpszCipherText, int dwCipherTextSize)
        {
            // The runtime choice prevents loading a DLL whose bitness does not match the process,
            // which would fail.
            if (System.Environment.Is64BitProcess)
            {
                return libBarcodePay64.RsaEncrypt(lpszData, lpszCipherText, dwCipherTextSize);
            }
            else
            {
                return libBarcodePay32.RsaEncrypt(lpszData, lpszCipherText, dwCipherTextSize);
            }
        }
        /// <summary>
        /// 获取天威加密库当前版本
        /// </summary>
        /// <param name="lpszCipherText"></param>
        /// <param name="dwCipherTextSize"></param>
        public static void LibVersion(StringBuilder lpszCipherText, int dwCipherTextSize)
        {
            if (System.Environment.Is64BitProcess)
            {
                libBarcodePay64.LibVersion(lpszCipherText, dwCipherTextSize);
            }
            else
            {
                libBarcodePay32.LibVersion(lpszCipherText, dwCipherTextSize);
            }
        }

        #region DES加密解密

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedValue, string key)
        {
            // The key string also serves as the IV, so the encrypting side must use the same value
            // for both.
            return DESDecrypt(encryptedValue, key, key);
        }
        /// <summary>
        /// 数据库连接用DES解密
        /// </summary>
        /// <param name="encryptedValue"></param>
        /// <returns></returns>
        private static string DESDecrypt(string encryptedValue, string key, string IV)
        {
            // Padding and then cutting to 8 characters gives DES its 8-byte key. For example,
            // "abc" becomes "abcKEYPA", and any key longer than 8 characters keeps only its first
            // 8.
            key += "KEYPAD00";
            IV += "KEYPAD00";
            key = key.Substring(0, 8);
            IV = IV.Substring(0, 8);
            var dCSP = new DESCryptoServiceProvider();
            dCSP.Key = Encoding.UTF8.GetBytes(key);
            dCSP.IV = Encoding.UTF8.GetBytes(IV);
            var desencrypt = dCSP.CreateDecryptor();
            MemoryStream mStream;
            CryptoStream cStream;
            byte[] toEncryptArray;
            try
            {
                // Input must be Base64 text. Invalid Base64 throws here and is caught below.
                toEncryptArray = Convert.FromBase64String(encryptedValue);
                mStream = new MemoryStream();
                cStream = new CryptoStream(mStream, desencrypt, CryptoStreamMode.Write);
                cStream.Write(toEncryptArray, 0, toEncryptArray.Length);
                cStream.FlushFinalBlock();
                cStream.Close();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch (Exception ex)
            {
                // Any failure, such as bad Base64, a wrong key or bad padding, makes the method
                // return an empty string instead of throwing.
                string str = ex.Message;
                str = "";
                return str;
            }
            
        }
        #endregion

        /// <summary>
        /// 玩具店云平台通讯接口专用（DES加密，MD5）
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string YunPlatformEncrypt(string text, string key)
        {
            var des = new System.Security.Cryptography.DESCryptoServiceProvider();
            // Encoding.Default follows the system code page, so non-ASCII text encrypts
            // differently on machines with different settings.
            var inputByteArray = System.Text.Encoding.Default.GetBytes(text);
            var keymd5 = MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
            var tmpkey = BitConverter.ToString(keymd5);
            var keyrightkey = tmpkey.Replace("-", null);
            // The MD5 digest as hex is 32 characters, and only the first 8 become both the DES key
            // and the IV.
            keyrightkey = keyrightkey.Substring(0, 8);
            des.Key = System.Text.Encoding.ASCII.GetBytes(keyrightkey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(keyrightkey);
            var ms = new System.IO.MemoryStream();
            var cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(),
                System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            var ret = new System.Text.StringBuilder();
            foreach (var b in ms.ToArray())
            {
                // Each cipher byte becomes two uppercase hex digits, so the output is twice the
                // cipher length.
                ret.AppendFormat("{0:X2}", b);
            }

            return ret.ToString();
        }
    }
}
