/*
 * Encrypts text for the cloud platform with DES, using the same steps as
 * RsaHelper.YunPlatformEncrypt: an MD5-derived 8-character key and IV, followed by uppercase hex
 * output.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace JalviNo.CalteNo.Common
{
    public class SIEntrypt
    {
        /// <summary>
        /// 与玩具云平台通讯加密解密编算法
        /// </summary>
        /// <param name="text"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string YunPlatformEncrypt(string text,string key)
        {
            // 创建des加密算法
            var des = new DESCryptoServiceProvider();

            // 设置要加密的字节
            var inputByteArray = Encoding.Default.GetBytes(text);

            // 将字符串生成md5摘要（128位）。
            var keymd5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(key));

            // 转16进制字符串
            var tmpkey = BitConverter.ToString(keymd5);

            // 去掉其中的‘-’
            var keyrightkey = tmpkey.Replace("-", null);

            // 取前8个字符为秘钥，加密和解密双方秘钥必须一致！
            keyrightkey = keyrightkey.Substring(0, 8);

            // 设置密匙和初始化向量
            des.Key = Encoding.ASCII.GetBytes(keyrightkey);
            // Key and IV are the same bytes, so identical plaintext with the same key always gives
            // identical output.
            des.IV = Encoding.ASCII.GetBytes(keyrightkey);

            // 创建内存流
            var ms = new MemoryStream();

            // 加密写入
            var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block. Without it, the output would be cut
            // short.
            cs.FlushFinalBlock();

            // 输出结果
            var ret = new StringBuilder();
            foreach (var b in ms.ToArray())
            {
                // X2 formatting gives two uppercase hex digits per byte.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
    }
}
