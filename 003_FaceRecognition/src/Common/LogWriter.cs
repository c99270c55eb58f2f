/*
 * Appends timestamped text and exception reports to one text file per day in a FaceLog folder
 * beside the application, and can be called from any thread. Both methods share one static lock,
 * build the folder and file path, create or append to the file, write one UTF-8 block and close
 * the file again, so entries from concurrent callers never interleave. Every exception inside,
 * including file access errors, is swallowed: a failed write loses that entry but never reaches
 * the caller.
 */
using System;
using System.IO;
using System.Text;

namespace FaceRecognition.Common
{
    internal class LogWriter
    {
        /// <summary>
        /// WriteLog and WriteErrLog both lock this object, so only one thread at a time opens,
        /// writes and closes the log file; a separate lock per method would let the two methods
        /// write to the same file at once.
        /// </summary>
        private static object lockFlag = new object();

        /// <summary>
        /// 记录日志文件
        /// </summary>
        public static void WriteLog(string msg, bool isBlock = false)
        {
            // A null or empty message writes nothing, not even the timestamp header, and never
            // takes the lock.
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            lock (lockFlag)
            {
                FileStream fileStr = null;
                try
                {
                    string dirStr = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FaceLog");
                    // The file name is built from the current date string, so the first write
                    // after midnight starts a new file instead of appending to the previous day's
                    // file.
                    string filePath = Path.Combine(dirStr, "FaceLog_"
                                                                 + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                    if (!Directory.Exists(dirStr))
                    {
                        Directory.CreateDirectory(dirStr);
                    }
                    // File.Create makes a new empty file; an existing file is opened in Append
                    // mode, which keeps earlier entries and starts writing at the end.
                    if (!File.Exists(filePath))
                    {
                        fileStr = File.Create(filePath);
                    }
                    else
                    {
                        // Attributes such as read-only are reset to Normal first, because opening
                        // a read-only file for writing would throw and the entry would be silently
                        // lost.
                        File.SetAttributes(filePath, FileAttributes.Normal);
                        fileStr = File.Open(filePath, FileMode.Append);
                    }
                    if (null != fileStr)
                    {
                        StringBuilder eLog = new StringBuilder();
                        eLog.Append("时间：");
                        eLog.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
                        eLog.AppendLine(msg);
                        // When isBlock is true, a dashed separator line follows the message and
                        // marks the end of a multi-line block.
                        if (isBlock)
                        {
                            eLog.Append("----------------------------------\r\n");
                        }
                        // Encoding.UTF8.GetBytes adds no byte-order mark, so blocks appended one
                        // after another stay one continuous UTF-8 file.
                        var dataB = Encoding.UTF8.GetBytes(eLog.ToString());
                        fileStr.Write(dataB, 0, dataB.Length);
                        fileStr.Flush();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Errors from closing are caught separately, so a failure while releasing the
                    // stream cannot escape the finally block and reach the caller.
                    try
                    {
                        if (null != fileStr)
                        {
                            fileStr.Close();
                            fileStr.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Writes a labelled report of ex and, if present, its direct inner exception: the optional
        /// msg, the time, the type name, the message, the throwing method name and the stack trace,
        /// ending with a separator and a blank line.
        /// </summary>
        public static void WriteErrLog(string msg, Exception ex)
        {
            // Unlike WriteLog, the exception is the required input here: a null ex writes nothing
            // even when msg is set, while a null or empty msg only leaves out the first line.
            if (null == ex)
            {
                return;
            }
            lock (lockFlag)
            {
                FileStream fileStr = null;
                try
                {
                    string dirStr = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FaceLog");
                    string filePath = Path.Combine(dirStr, "FaceLog_"
                                                                 + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                    if (!Directory.Exists(dirStr))
                    {
                        Directory.CreateDirectory(dirStr);
                    }
                    if (!File.Exists(filePath))
                    {
                        fileStr = File.Create(filePath);
                    }
                    else
                    {
                        File.SetAttributes(filePath, FileAttributes.Normal);
                        fileStr = File.Open(filePath, FileMode.Append);
                    }
                    if (null != fileStr)
                    {
                        StringBuilder eLog = new StringBuilder();
                        if (!string.IsNullOrEmpty(msg))
                        {
                            eLog.AppendLine(msg);
                        }
                        eLog.Append("出现时间：\r\n");
                        eLog.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff"));
                        eLog.Append("\r\n异常类型：\r\n");
                        eLog.Append(ex.GetType().ToString());
                        eLog.Append("\r\n异常信息：\r\n");
                        if (!string.IsNullOrEmpty(ex.Message))
                        {
                            eLog.Append(ex.Message);
                        }
                        eLog.Append("\r\n异常方法：\r\n");
                        // TargetSite and StackTrace are null for an exception that was created but
                        // never thrown, so each one is checked and its label is written with an
                        // empty body.
                        if (null != ex.TargetSite && !string.IsNullOrEmpty(ex.TargetSite.Name))
                        {
                            eLog.Append(ex.TargetSite.Name);
                        }
                        eLog.Append("\r\n异常堆栈：\r\n");
                        if (!string.IsNullOrEmpty(ex.StackTrace))
                        {
                            eLog.Append(ex.StackTrace);
                        }
                        // Only one level of InnerException is reported; deeper nested exceptions
                        // are not followed.
                        if (null != ex.InnerException)
                        {
                            eLog.Append("\r\n\r\nInnerException异常信息：\r\n");
                            if (!string.IsNullOrEmpty(ex.InnerException.Message))
                            {
                                eLog.Append(ex.InnerException.Message);
                            }
                            eLog.Append("\r\nInnerException异常方法：\r\n");
                            if (null != ex.InnerException.TargetSite 
                                && !string.IsNullOrEmpty(ex.InnerException.TargetSite.Name))
                            {
                                eLog.Append(ex.InnerException.TargetSite.Name);
                            }
                            eLog.Append("\r\nInnerException异常堆栈：\r\n");
                            if (!string.IsNullOrEmpty(ex.InnerException.StackTrace))
                            {
                                eLog.Append(ex.InnerException.StackTrace);
                            }
                        }
                        eLog.Append("\r\n----------------------------------\r\n\r\n");
                        var dataB = Encoding.UTF8.GetBytes(eLog.ToString());
                        fileStr.Write(dataB, 0, dataB.Length);
                        fileStr.Flush();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    try
                    {
                        if (null != fileStr)
                        {
                            fileStr.Close();
                            fileStr.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
