/*
 * Static helpers for local files: hashing a file to an MD5 hex string, appending text to a log
 * file and creating its folder when needed, zipping a list of files into a flat archive, taking
 * the extension from a name, deleting a list of files, and reading a file as Base64. The methods
 * share no state and each stands alone. The log folder and zip entry names are found by splitting
 * on the backslash, so that logic assumes Windows-style separators.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace JalviNo.CalteNo.Common
{
    public static class FileOper
    {
        /// <summary>
        /// 获取文件MD5值
        /// 需使用：System.Security.Cryptography;
        /// </summary>
        public static string GetFileMD5(string path)
        {
            try
            {
                // FileShare.Read lets the hash be taken while other readers hold the file open,
                // and ComputeHash reads the whole stream.
                var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                var md5Provider = new MD5CryptoServiceProvider();
                byte[] bytHash = md5Provider.ComputeHash(fs);
                string strMD5 = BitConverter.ToString(bytHash);
                md5Provider.Clear();
                fs.Close();
                // BitConverter yields pairs like "9E-10-7D", so stripping the dashes leaves a
                // 32-character uppercase hex string. Any failure is rethrown as a plain Exception
                // carrying only the inner message.
                return strMD5.Replace("-", "");
            }
            catch (Exception ex)
            {
                throw new Exception("获取文件MD5值出错！" + ex.Message);
            }
        }

        /// <summary>
        /// 写记录到指定文件
        /// </summary>
        /// <param name="fullPath">日志绝对路径</param>
        /// <param name="strBody">日志正文内容</param>
        /// <remarks>
        /// 使用System.IO;
        /// </remarks>
        public static void WriteLog(string fullPath, string strBody)
        {
            // Every error, including a failed write, is swallowed, so the caller gets no signal
            // when text is not written.
            try
            {
                //根据日志绝对路径取到 日志所在目录
                var strFolder = fullPath.Substring(0, fullPath.LastIndexOf("\\"));

                // The folder is the text before the last backslash, so "D:\logs\app.txt" gives
                // "D:\logs". A path with no backslash makes Substring throw, which the empty catch
                // absorbs, and nothing is written.
                if (!Directory.Exists(strFolder))
                {
                    Directory.CreateDirectory(strFolder);
                }
                //向指定文件写入内容
                File.AppendAllText(fullPath, strBody);

            }
            catch
            {
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="files"></param>
        /// <param name="fileName"></param>
        public static void Compress(IList<string> files, string fileName)
        {
            using (var archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
            {
                foreach (var filePath in files)
                {
                    int splitPos = filePath.LastIndexOf("\\");
                    // The entry name is the part after the last backslash, so "C:\in\a.csv"
                    // becomes "a.csv". With no backslash, splitPos is -1 and the whole path is
                    // used. Folders are dropped, so two inputs with the same file name give two
                    // entries of that name.
                    string name = filePath.Substring(splitPos + 1, filePath.Length - splitPos - 1);
                    archive.CreateEntryFromFile(filePath, name, CompressionLevel.Fastest);
                }
            }
        }

        /// <summary>
        /// 获取文件后缀
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="returnContainPoint"></param>
        /// <returns></returns>
        public static string GetFileExt(string fileName, bool returnContainPoint = false)
        {
            // start skips the dot unless returnContainPoint is true. For "a.tar.gz" the result is
            // "gz", or ".gz" with the flag, and a name without a dot returns an empty string.
            int start = returnContainPoint ? 0 : 1;
            int index = fileName.LastIndexOf(".");
            if (index > -1)
                return fileName.Substring(index + start, fileName.Length - index - start);
            return string.Empty;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        public static void DeleteFiles(IList<string> files)
        {
            try
            {
                // An IOException on any file ends the loop, so later files in the list stay on
                // disk. Other exception types reach the caller.
                foreach (var path in files)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }
            catch (IOException)
            {

            }
        }

        /// <summary>
        /// 获取文件Base64
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileBase64String(string path)
        {
            try
            {
                Logger.Debug(path);
                // read the binary data from disk
                var bytes = File.ReadAllBytes(path);
                // convert the binary file data to a string
                return Convert.ToBase64String(bytes);
            }
            catch (Exception)
            {
                // The caught exception is dropped, so callers see only this fixed message.
                throw new Exception("获取文件Base64失败");
            }
        }
    }
}
