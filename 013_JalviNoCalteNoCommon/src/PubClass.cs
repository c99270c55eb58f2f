/*
 * Decrypts Base64 DES ciphertext into UTF-8 text, using the key string for both the key and the
 * IV. The public overload is the only entry point. Any failure during decryption returns an empty
 * string rather than throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    public class PubClass
    {

        public static string DESDecrypt(string encryptedValue, string key)
        {
            return DESDecrypt(encryptedValue, key, key);
        }


        private static string DESDecrypt(string encryptedValue, string key, string IV)
        {
            // Appending the fixed suffix and cutting to 8 characters makes any key fit DES's
            // 8-byte key and IV. A 3-character key, for example, takes 5 characters from the
            // suffix. Characters are counted rather than bytes, so a non-ASCII key encodes to more
            // than 8 bytes, and setting Key throws outside the try block.
            key += "cylelin";
            IV += "cylelin";
            key = key.Substring(0, 8);
            IV = IV.Substring(0, 8);
            SymmetricAlgorithm sa = new DESCryptoServiceProvider();

            sa.Key = Encoding.UTF8.GetBytes(key);
            sa.IV = Encoding.UTF8.GetBytes(IV);


            ICryptoTransform ct = sa.CreateDecryptor();

            byte[] byt;

            try
            {
                byt = Convert.FromBase64String(encryptedValue);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(byt, 0, byt.Length);
                cs.FlushFinalBlock();
                cs.Close();

                return Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception ex)
            {
                string result = ex.Message;
                result = "";
                return result;
            }

        }
    }
}
