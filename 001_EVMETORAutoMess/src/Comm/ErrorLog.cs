/*
 * Appends text entries to per-day text files in a Log folder under the application's base
 * directory. WriteErrorLog wraps a message with a timestamp and a separator line, and
 * WriteOtherLog uses a name prefix chosen by the caller. Both build a full path stamped with the
 * current day as yyyyMMdd, so each day gets its own file, and pass it to WriteLog, which creates
 * the folder when needed and appends the text.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace EVMETOR.AutoMess.Comm
{
    /// <summary>
    /// 错误日志类
    /// </summary>
    public class ErrorLog
    {
        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="exError">错误信息</param>
        public static void WriteErrorLog(string exError)
        {
            //在程序根目录下建立Log文件夹
            string fileName = AppDomain.CurrentDomain.BaseDirectory + string.Format("Log\\\\Error{0}.txt", DateTime.Now.ToString("yyyyMMdd"));

            // The entry starts with a blank line because File.AppendAllText adds no line break of
            // its own, and this keeps it apart from the separator line of the previous entry.
            StringBuilder sbInfo = new StringBuilder();
            sbInfo.AppendLine();
            sbInfo.AppendFormat("{0} 错误信息：{1}{2}", DateTime.Now, Environment.NewLine, exError);
            sbInfo.AppendLine();
            sbInfo.Append("===================================================================");
            WriteLog(fileName, sbInfo.ToString());
        }

        /// <summary>
        /// 写其他文件日志
        /// </summary>
        /// <param name="fileName">自定义的日志名</param>
        /// <param name="message">日志信息</param>
        public static void WriteOtherLog(string fileName, string message)
        {
            //在程序根目录下建立Log文件夹
            string finalFileName = AppDomain.CurrentDomain.BaseDirectory + string.Format("Log\\\\" + fileName + "{0}.txt", DateTime.Now.ToString("yyyyMMdd"));
            // The custom name is concatenated into the format string before string.Format runs, so
            // any braces in fileName are read as format items.
            WriteLog(finalFileName, message);
        }


        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="fullPath">全路径(不存在时将创建)</param>
        /// <param name="strBody">内容(追加)</param>
        private static void WriteLog(string fullPath, string strBody)
        {
            //获取目录
            string dirPath = fullPath.Substring(0, fullPath.LastIndexOf("\\"));
            //1.判断目录是否存在，不存在则创建新目录
            if (!Directory.Exists(dirPath))
            {
                // Directory.CreateDirectory also creates any missing parent folders and does
                // nothing if the folder already exists.
                Directory.CreateDirectory(dirPath);
            }
            //2.追加写入文件，文件不存在时自动创建
            File.AppendAllText(fullPath, strBody);
        }
    }
}
