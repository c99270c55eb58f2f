/*
 * Provides two string helpers: decryption handed on to SIConverter.Decrypt, and an MD5 digest
 * written as lowercase hexadecimal.
 */
using System.Security.Cryptography;
using System.Text;
using JalviNo.CalteNo.Common;

namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// 加密解密：储值金额、Key_ID 的解密用公共库的 SIConverter.Decrypt；短信网关密码用 MD5
    /// </summary>
    public static class EncryptAndDecrypt
    {
        /// <summary>
        /// 解密
        /// </summary>
        public static string Decrypt(string source)
        {
            return SIConverter.Decrypt(source ?? string.Empty);
        }

        /// <summary>
        /// MD5（32位十六进制）
        /// </summary>
        public static string GetMd5(string source)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Encoding.Default depends on the runtime and system settings, so the same
                // non-ASCII text can hash differently on different machines.
                byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(source ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
