/*
 * Creates Windows shortcut files and downloads an image file, such as an icon, from a URL to disk.
 * CreateShortcut builds the .lnk through the Windows Script Host COM object, and
 * CreateShortcutOnDesktop aims it at the current user's desktop. DownloadPicture fetches a URL
 * with a short timeout and passes the response to SaveBinaryFile, which streams the body into a
 * file under the fixed server folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Net;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 快捷方式辅助类，可在指定目录创建快捷方式
    /// </summary>
    public class ShortcutHelper
    {
        /// <summary>
        /// favicon图标在服务器上的位置
        /// </summary>
        public static string POSITION_PATH = @"C:\inetpub\EvmeTor\";
        /// <summary>
        /// Default save target for DownloadPicture when no path is given. It lies inside
        /// POSITION_PATH.
        /// </summary>
        static string pathImg = @"C:\inetpub\EvmeTor\favicon.ico";

        /// <summary>
        /// 创建快捷方式
        /// </summary>
        /// <param name="directory">要创建快捷方式的目录</param>
        /// <param name="shortcutName">快捷方式名称（请勿加后缀.lnk）</param>
        /// <param name="targetPath">目标文件路径</param>
        /// <param name="description">备注</param>
        /// <param name="iconLocation">图片路径，为空时取目标文件路径</param>
        public static void CreateShortcut(string directory, string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            // The target directory is created if missing, so shortcut creation does not fail for a
            // new folder.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
            var shell = new IWshRuntimeLibrary.WshShell();
            // CreateShortcut returns a shortcut object for the path. Nothing is written to disk
            // until Save is called.
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);

            shortcut.TargetPath = targetPath;
            // The working directory is set to the target's folder, so the launched program starts
            // beside its own file.
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
            // Window style 1 opens the target in a normal window.
            shortcut.WindowStyle = 1;
            shortcut.Description = description;
            // A blank icon path falls back to the icon embedded in the target file.
            shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;
            shortcut.Save();
        }

        /// <summary>
        /// 在购物权限客户端桌面创建快捷方式（请在服务器端运行此方法）
        /// </summary>
        /// <param name="shortcutName">快捷方式名称（请勿加后缀.lnk）</param>
        /// <param name="targetPath">目标文件路径</param>
        /// <param name="description">备注</param>
        /// <param name="iconLocation">图片路径，为空时取目标文件路径</param>
        public static void CreateShortcutOnDesktop(string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            //当前用户桌面路径
            string clientDeskTopPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            FileOper.WriteLog(@"c:\ShortcutHelper.txt", clientDeskTopPath);
            //创建快捷方式
            CreateShortcut(clientDeskTopPath, shortcutName, targetPath, description, iconLocation);
        }
        /// <summary>
        /// 从指定URL下载图片并保存为本地图片
        /// </summary>
        /// <param name="picUrl">URL</param>
        /// <param name="imgPath">图片保存路径,为空时默认值"pathImg"</param>
        /// <returns>保存标识：为True时保存成功</returns>
        public static bool DownloadPicture(string picUrl, string imgPath = null)
        {
            bool result = false;
            //响应超时200
            int timeout = 200;
            WebResponse response = null;
            Stream stream=null;
            try
            {
                var request = (HttpWebRequest)HttpWebRequest.Create(picUrl);
                if (timeout != -1) { request.Timeout = timeout; }
                response = request.GetResponse();
                stream = response.GetResponseStream();
                // Responses with a text/ content type, such as an error page, are not saved, and
                // the method returns false.
                if (!response.ContentType.ToLower().StartsWith("text/"))
                { result = SaveBinaryFile(response, imgPath == null ? pathImg : imgPath); }
            }
            finally
            {
                if (stream != null) { stream.Close();}
                if (response != null) { response.Close(); }
            }
            return result;
            
        }
        private static bool SaveBinaryFile(WebResponse response, string savePath)
        {
            bool value = false;
            byte[] buffer = new byte[1024];
            Stream outStream = null;
            Stream inStream = null;
            try
            {
                // This creates POSITION_PATH, not the folder of savePath, so a custom path must
                // point into a folder that already exists.
                if (!Directory.Exists(POSITION_PATH))
                {
                    Directory.CreateDirectory(POSITION_PATH);
                }
                //目的地存在相同文件时，把该文件删除
                if (File.Exists(savePath))
                {
                    // An existing file at the target is removed before a new one is created in its
                    // place.
                    FileOper.DeleteFiles(new List<string> { savePath });
                }
                outStream = System.IO.File.Create(savePath);
                inStream = response.GetResponseStream();
                int l;
                do
                {
                    // Copies in 1 KB chunks until Read returns 0, which marks the end of the body.
                    l = inStream.Read(buffer, 0, buffer.Length);
                    if (l > 0)
                        outStream.Write(buffer, 0, l);
                }
                while (l > 0);
                // Set only after the whole body has been written, so a failure during the copy
                // leaves it false while the exception propagates.
                value = true;
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
            return value;
        }


    }
}
