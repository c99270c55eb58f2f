using System;
using System.Security.Cryptography;
using System.Text;

namespace EvmetorAlipay2Core
{
    public static class DllChecker
    {
        /// <summary>
        /// The text (UTF-8) encrypted with the RSA public key given in .NET's XML form, PKCS#1 v1.5
        /// padding, as base64.
        /// </summary>
        public static string RsaEncryptStr(string text, string xmlPublicKey)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(xmlPublicKey);
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
            }
        }
    }
}
