/*
 * Holds fixed names and paths for the launcher, namely the startup folder, the main program file
 * name, an operator name and a process name, and appends timestamped lines to a daily log file
 * under the startup folder's log directory. The log file name is fixed from DateTime.Today when
 * the class is first used, so a run that spans midnight keeps writing to the first day's file.
 * TryInt repeats the rules of Gfunc.SIString.TryInt.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PubPosFileUpdate
{
    public class Global
    {
        #region private member
        private static string _startParth = Application.StartupPath;
        private static string _logFilePath = Application.StartupPath + @"\log";
        private static string _logFile = Application.StartupPath + @"\log\PubStartPos" + DateTime.Today.ToString("yyyyMMdd") + ".txt";
        private static string _startName = "POS.net.exe";
        //读取名，用于后台log历史消息记录
        private static string _OperName = "POS.net";
        private static string _transferProcessName = "WeightTransfer";
        #endregion

        #region public property
        /// <summary>
        /// 自体重秤的处理进程名称
        /// </summary>
        public static string TransferProcessName
        {
            get { return _transferProcessName; }
        }

        public static string OperName
        {
            get { return _OperName; }
        }
        #endregion

        #region 操作记录

        /// <summary>
        /// LOG输出
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLog(string message)
        {
            try
            {
                if (!Directory.Exists(_logFilePath))
                {   // 检查目录
                    Directory.CreateDirectory(_logFilePath);
                }
                if (!File.Exists(_logFile))
                {   // 检查文件
                    File.Create(_logFile).Close();
                }

                FileStream fs = new FileStream(_logFile, FileMode.Append, FileAccess.Write);
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + message);
                    sw.Close();
                }
                fs.Close();
                fs.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region 数据类型的转换函数

        /// <summary>
        /// object转换为int类型,如转换失败则返回默认值
        /// </summary>
        public static int TryInt(object obj, int decInt)
        {
            int dec = 0;
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
            {
                return decInt;
            }
            else if (int.TryParse(obj.ToString(), out dec))
            {
                return dec;
            }
            return decInt;
        }

        #endregion

        #region public property
        /// <summary>
        ///  主程序的启动目录
        /// </summary>
        public static string StartParth
        {
            get { return _startParth; }
        }

        /// <summary>
        /// 主程序的启动名称
        /// </summary>
        public static string StartName
        {
            get { return _startName; }
        }
        #endregion

    }
}
