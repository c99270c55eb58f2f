/*
 * Turns a decimal amount into a scrambled string and back, so an amount with a decimal point can
 * travel as plain characters. Encrypt scales the value by 10000, reverses the digit string and
 * shifts each character code by a position-dependent offset. Decrypt undoes the same steps in
 * reverse order. The two methods depend on the same offset formula and the same scale factor, so a
 * change to one must be made to the other.
 */
using System;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 金额混淆类，用于在进行客户端集成的时候需要混淆带小数点的金额
    /// </summary>
    public class AmtDeEncrypt
    {
        /// <summary>  
        /// 解密方法  
        /// </summary>
        /// <param name="source"></param>  
        /// <returns></returns>  
        public static decimal Decrypt(string source)
        {
            // Trim runs before the empty check, so source must not be null. An empty string or "0"
            // decodes straight to 0.
            source = source.Trim();
            if (string.IsNullOrEmpty(source) || source == "0") return 0;
            char[] val1 = source.ToCharArray();
            int len = val1.Length;
            var output = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                // Subtracts the offset that Encrypt added at the same index. The offset depends
                // only on the string length and the position: (len - i - 3) * 2, so for length 6
                // the offsets run 6, 4, 2, 0, -2, -4.
                char val2 = Convert.ToChar(Convert.ToInt16(val1[i]) - (len - (i + 1) - 2) * 2);
                output.Append(val2);
            }
            val1 = output.ToString().ToCharArray();
            for (var j = 0; j < val1.Length; j++)
            {
                // Only indices in the first half swap with their mirror, so each pair is exchanged
                // exactly once and the string ends up reversed.
                if (j <= (val1.Length / 2) - 1)
                {
                    char val1_J = val1[j];
                    val1[j] = val1[val1.Length - 1 - j];
                    val1[val1.Length - 1 - j] = val1_J;
                }
            }
            decimal tmp = 0;
            // If the decoded text does not parse, tmp stays 0 and the method returns 0.
            decimal.TryParse(new string(val1), out tmp);
            tmp = tmp / 10000;
            return tmp;
        }
        /// <summary>  
        /// 加密方法  
        /// </summary>
        /// <param name="source"></param>  
        /// <returns></returns>  
        public static string Encrypt(string source)
        {
            decimal tmp = 0;
            source = source.Trim();
            if (string.IsNullOrEmpty(source)) return "";
            if (!decimal.TryParse(source, out tmp)) return "";
            // Scaling by 10000 moves up to four decimal places into the integer digits. For
            // example, 12 becomes 120000, which reversed is "000021" and shifted by 6, 4, 2, 0,
            // -2, -4 becomes "64200-".
            tmp = tmp * 10000;
            source = tmp.ToString().Trim();
            char[] val1 = source.ToCharArray();
            for (int i = 0; i < val1.Length; i++)
            {
                if (i <= (val1.Length / 2) - 1)
                {
                    char val1_J = val1[i];
                    val1[i] = val1[val1.Length - 1 - i];
                    val1[val1.Length - 1 - i] = val1_J;
                }
            }
            var output = new StringBuilder();
            for (int i = 0; i < val1.Length; i++)
            {
                // Shifts characters near the end downward, so low digits there can become
                // non-digit characters, such as '1' becoming '-'.
                char val2 = Convert.ToChar(Convert.ToInt16(val1[i]) + (val1.Length - (i + 1) - 2) * 2);
                output.Append(val2);
            }
           
            return output.ToString();
        }

    }
}
