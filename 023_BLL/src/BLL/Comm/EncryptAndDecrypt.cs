using System;
using System.Text;

namespace BLL
{
    /// <summary>
    /// 001's EncryptAndDecrypt, plus DecodeBase64 for the service's start argument.
    /// </summary>
    public static class EncryptAndDecrypt
    {
        public static string Decrypt(string source) { return EVMETOR.AutoMess.Comm.EncryptAndDecrypt.Decrypt(source); }
        public static string GetMd5(string source) { return EVMETOR.AutoMess.Comm.EncryptAndDecrypt.GetMd5(source); }

        /// <summary>
        /// The UTF-8 text that the Base64 string encodes.
        /// </summary>
        public static string DecodeBase64(string source)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(source));
        }
    }
}
