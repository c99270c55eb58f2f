/*
 * Small shared helpers for the POS code: tolerant conversion of database values, a daily text log,
 * and two routines that apply or undo a promotion price on a sale line. The conversions never
 * throw on null or unparsable input and return a default instead. The promotion helpers always
 * recompute sale_money from price and quantity, so the line total stays consistent.
 */
using System;
using System.Globalization;
using System.IO;

namespace PubConsole
{
    /// <summary>
    /// 宽松类型转换：null、DBNull 或不能转换时取默认值
    /// </summary>
    public static class SISString
    {
        public static string TryStr(object o, string defValue = "")
        {
            return o == null || o == DBNull.Value ? defValue : o.ToString().Trim();
        }

        public static decimal TryDec(object o, decimal defValue = 0m)
        {
            decimal d;
            // Invariant culture with NumberStyles.Any accepts group separators, so "1,234.50"
            // gives 1234.50 whatever the machine's culture is.
            return decimal.TryParse(TryStr(o), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : defValue;
        }

        public static int TryInt(object o, int defValue = 0)
        {
            int i;
            if (int.TryParse(TryStr(o), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            // The cast truncates toward zero, so "3.7" gives 3 and "-2.5" gives -2. A value beyond
            // the int range throws OverflowException.
            decimal d;
            // "3.0000" from a numeric column counts as 3
            return decimal.TryParse(TryStr(o), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)d : defValue;
        }

        public static DateTime? TryDateTime(object o)
        {
            if (o is DateTime) return (DateTime)o;
            DateTime dt;
            // Other values are parsed with the current culture's date rules; null or unparsable
            // input gives null.
            return DateTime.TryParse(TryStr(o), out dt) ? dt : (DateTime?)null;
        }

        /// <summary>
        /// 去掉首尾空格，null 为空串
        /// </summary>
        public static string Str2Str(object o)
        {
            return TryStr(o);
        }

        /// <summary>
        /// 右边 len 个字符
        /// </summary>
        public static string Right(string s, int len)
        {
            if (string.IsNullOrEmpty(s)) return string.Empty;
            // A length equal to or greater than the string's length returns the whole string.
            return s.Length <= len ? s : s.Substring(s.Length - len);
        }
    }

    /// <summary>
    /// 日志：程序目录 Log\yyyyMMdd.log
    /// </summary>
    public static class LogWriter
    {
        private static readonly object _lock = new object();

        public static void WriteLog(string msg, bool isError)
        {
            // Only IOException is swallowed, so a locked or unwritable log file never interrupts
            // the caller.
            try
            {
                // The lock stops concurrent writers in this process from interleaving their lines.
                lock (_lock)
                {
                    var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    // The file is named after the current date, so entries roll over to a new file
                    // each day.
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0:HH:mm:ss} {1}{2}{3}", DateTime.Now, isError ? "[ERROR] " : "", msg, Environment.NewLine));
                }
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// 把促销结果写入销售行或还原
    /// </summary>
    public static class PromotionHelper
    {
        /// <summary>
        /// 以促销价 price 销售，记下方案号
        /// </summary>
        public static void SetResultToSaleflow(t_rm_saleflow saleflow, decimal price, string planNo)
        {
            saleflow.sale_price = price;
            // For example, 3 units at 2.50 give a sale_money of 7.50.
            saleflow.sale_money = price * saleflow.sale_qnty;
            saleflow.plan_no = planNo;
        }

        /// <summary>
        /// 还原销售行：resetPrice 为 true 时回到原价、去掉促销标志；
        /// 为 false 时保留价格，只解除组合选中并按数量重算金额（拆出的新行用，以便参加其他优惠）
        /// </summary>
        public static void ResetSaleflow(t_rm_saleflow saleflow, bool resetPrice)
        {
            if (resetPrice)
            {
                saleflow.sale_price = saleflow.source_price;
                saleflow.plan_no = string.Empty;
                saleflow.spec_flag = string.Empty;
                saleflow.dec_rate = 0;
            }
            // Both modes clear the group selection and recompute the total; for example, 2 units
            // kept at 4.00 give 8.00.
            saleflow.Is_Select = false;
            saleflow.pro_id = 0;
            saleflow.sale_money = saleflow.sale_price * saleflow.sale_qnty;
        }
    }
}
