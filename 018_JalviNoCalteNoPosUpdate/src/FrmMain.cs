/*
 * Updates the till program. On load it closes the running till, sends the server hashes of the
 * local files and downloads the package it names. It unzips the package over the start-up folder,
 * applies a per-till temporary package and a payment package, writes the new version to the ini
 * file and restarts the till. Work runs on a worker thread and reports progress through
 * ShowMessageProg. The static API client is built in the constructor from Application.xml and
 * shared by the static request helpers. Global supplies fixed names and paths, the log, ini access
 * and a reversible character-shift encoding.
 */
using Newtonsoft.Json;
using JalviNo.eShop.Pos.ApiServiceClient;
using PubPosFileUpdate.lib.model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace JalviNo.CalteNo.PosUpdate
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// All local paths below, including Application.xml and the till executable, are built from
        /// this folder.
        /// </summary>
        string _startParth = Application.StartupPath;

        string _zipPassword = string.Empty;

        /// <summary>
        /// The till executable. Its Comments metadata is read as the local version, and it is the
        /// program restarted at the end.
        /// </summary>
        string _startName = "JalviNo.CalteNo.Pos.exe";

        private Thread _thread;

        /// <summary>
        /// Static so that the static request helpers can reach it; every constructed form replaces
        /// it.
        /// </summary>
        private static ApiService service;

        DbHelper _dbHelper = new DbHelper();

        /// <summary>
        /// An empty value means no address was passed in, which sends FrmMain_Load down the
        /// forced-update path.
        /// </summary>
        string _httpParentUrl = string.Empty;
        /// <summary>
        /// Replaced with the installed till's version after an update, just before it is stored in
        /// the ini file.
        /// </summary>
        string _initVersion = "20180707";

        private string serverUrl = "";
        private string posId = "";

        public FrmMain()
        {
            InitializeComponent();
            _httpParentUrl = Global.HttpParentUrl;
              // The API client uses the Application.xml address and till id, while downloads use
              // _httpParentUrl.
              serverUrl = this.GetServerName();
            posId = GetPosId();
            service = new ApiService(serverUrl, posId, Global.WriteLog);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // 如果旧Update不能传网址参数
                if (_httpParentUrl == string.Empty)
                {
                    //强制更新pos
                    _httpParentUrl = GetServerName();

                    // With no ServerUrl node either, the update cannot run. The exception is
                    // logged and the failure box is shown.
                    if (_httpParentUrl == string.Empty)
                    {
                        throw new Exception("获取网址失败！网址不能为空！注：登录网址时或下载SiXun.CalteNo.Pos会检测本网址参数！");
                    }

                    // Yes starts a forced update on a worker thread. No throws a marker exception
                    // that the catch below recognises by its text.
                    if (MessageBox.Show("即将强制升级至服务器最新版本，是否更新？", Global.AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        _thread = new Thread(() => { UpdatePos(true); });
                        _thread.Start();
                    }
                    else
                    {
                        // This text is compared exactly in the catch, so both strings must stay
                        // identical.
                        throw new Exception("启动POS机");
                    }
                }
                else
                {
                    //关闭正在运行POS 原POS机更新(旧版)
                    Process[] posArr = Process.GetProcessesByName(Global.OperName);
                    // The list is queried again after each kill, so copies started in the meantime
                    // are also ended before updating.
                    while (posArr.Length > 0)
                    {
                        posArr[0].Kill();
                        posArr[0].WaitForExit();
                        posArr[0].Close();
                        posArr = Process.GetProcessesByName(Global.OperName);
                    }
                    // The worker thread keeps the form responsive while downloads block.
                    _thread = new Thread(() => { UpdatePos(); });
                    _thread.Start();
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Equals("启动POS机"))
                {
                    try
                    {
                        // The user declined, so only the temporary and payment packages are
                        // applied before the till starts. Any failure here is logged, and the till
                        // is then not started.
                        DownloadTempFile(); //下载临时更新文件包
                        UpdatePayFiles(); //下载支付安装授权文件
                        Thread.Sleep(500);
                        StartPos();
                    }
                    catch (Exception ex3)
                    {
                        Global.WriteLog(ex3.Message);
                    }
                }
                else
                {
                    // Every other failure, such as a missing server address, is logged and shown
                    // to the user.
                    Global.WriteLog(ex.Message);
                    MessageBox.Show("升级失败，请检查升级日志，确定失败原因后再升级!", Global.AppTitle);
                }
                // The updater exits after either handling path.
                this.Close();
                Application.Exit();
            }
        }

        #region 显示信息进度条

        /// <summary>
        /// Signature shared by ShowMessageProg and the progress callback handed to DownloadFile.
        /// </summary>
        private delegate void MyThreadMessageProg(string message, int value);

        private void ShowMessageProg(String message, int value)
        {
            // When called from the worker thread, BeginInvoke posts the call to the UI thread
            // without waiting, and the else branch runs there. value must lie within the progress
            // bar's Minimum–Maximum range, or setting Value throws.
            if (prbPercent.InvokeRequired)
            {
                MyThreadMessageProg d = ShowMessageProg;
                this.BeginInvoke(d, message, value);
            }
            else
            {
                lblTips.Text = message;
                prbPercent.Value = value;
            }
        }
        #endregion
        #region 获取升级文件列表

        private static string GetPosDiffFileName(bool isSupportedDotNetFramework, string serverUrl, int localVersion, string fileName, List<UpdateFile> clientFiles, bool isforcedUpgrade)
        {
            try
            {
                string frameworkVersion = isSupportedDotNetFramework ? "4.0" : "";
                // Sends the local file list with MD5 hashes, the framework flag, the local version
                // and the forced flag. It gets back the name of the package covering the
                // differences, which DownloadFile skips when empty.
                string rst = service.Create("GetPosFileLists", "Pos")
                  .AddPrameter("dotnetFrameworkVersion", frameworkVersion)
                  .AddPrameter("currentVersion", localVersion)
                  .AddPrameter("fileName", fileName)
                  .AddPrameter("isforcedUpgrade", isforcedUpgrade)
                  .AddPostData<List<UpdateFile>>(clientFiles).Result<string>();

                return rst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region 获取服务器版本
        /// <summary>
        /// 获取服务器版本
        /// </summary>
        /// <returns></returns>
        private static string GetServerVersion(string serverUrl, string fileName)
        {
            // Waits up to 30 seconds. The finally logs the end of the call even when the request
            // throws, and that exception still reaches UpdatePos.
            try
            {

                bool isFramework4 = CheckFor4DotVersion();
                Global.WriteLog("调用接口获取服务器版本");
                string serverVersion = service.Create("GetPosVersionByFramework", "Pos")
                    .SetTimeout(30000)
                    .AddPrameter("fileName", fileName)
                    .AddPrameter("isFramework4", isFramework4)
                    .Result<string>();
                Global.WriteLog(string.Format("服务器版本 {0}", serverVersion));
                return serverVersion;
            }
            finally
            {
                Global.WriteLog("接口获取服务器版本返回");
                Global.WriteLog("获取服务器版本 结束");
            }
        }
        #endregion

        //比较当前版本和服务器版本，判断是否需要升级
        private bool CheckVersion(string severV, string localV)
        {
            // Returns true only when both values, once the V4 and V3 tags are removed, parse to
            // non-zero integers and the server's is larger. For example, "V4 1205" against "1190"
            // gives true, and any text that does not parse gives false.
            if (severV == null || localV == null)
            {
                return false;
            }

            //去除V4和V3
            severV = severV.Replace("V4", string.Empty).Replace("V3", string.Empty).Trim();

            localV = localV.Replace("V4", string.Empty).Replace("V3", string.Empty).Trim();

            //转成int类型
            if (TryInt(severV, 0) == 0 || TryInt(localV, 0) == 0)
            {
                // Zero doubles as the parse-failure marker, so a version of 0 also counts as no
                // upgrade needed.
                return false;
            }

            if (TryInt(severV, 0) > TryInt(localV, 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///获取服务器地址
        /// </summary>
        /// <returns></returns>
        private string GetServerName()
        {
            // Reads applicationConfig/ServerUrl from Application.xml. A missing file or node gives
            // an empty string, which callers treat as no address.
            string url = "";

            if (File.Exists(_startParth + "\\Application.xml"))
            {
                //返回POS目录下的Application.xml配置文件的节点值
                XmlDocument xmlDoc = new XmlDocument();
                // With XmlResolver set to null, external resources the file refers to are not
                // fetched during Load.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_startParth + "\\Application.xml");
                XmlNamespaceManager nsMger = new XmlNamespaceManager(xmlDoc.NameTable);
                XmlNode serverUrlXmlnode = xmlDoc.SelectSingleNode("applicationConfig/ServerUrl", nsMger);
                if (serverUrlXmlnode != null)
                {
                    url = serverUrlXmlnode.InnerText;
                }
            }
            return url;
        }

        /// <summary>
        /// 获取当前POS程序版本
        /// </summary>
        /// <returns></returns>
        private string GetProductVersion()
        {
            // The version comes from the Comments field of the executable's version info, not from
            // FileVersion. Callers parse it with TryInt and use 19000101 when it is not an
            // integer.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(_startParth + "\\" + _startName);

            return info.Comments;
        }
        #endregion
        #region 启动POS
        /// <summary>
        /// 启动POS
        /// </summary>
        private void StartPos()
        {
            // Any running copies are killed first so that only the freshly installed executable
            // runs. Application.Exit then ends the updater, and this is the worker thread's last
            // step.
            Process[] posArr = Process.GetProcessesByName(Global.OperName);
            if (posArr.Length == 0)
            {
                Global.WriteLog("POS机启动...");
                Process.Start(_startParth + "\\" + _startName);
            }
            else
            {
                foreach (Process p in posArr)
                {//结束所有同名进程
                    p.Kill();
                    p.WaitForExit();
                    p.Close();
                }
                Global.WriteLog("POS机启动...");
                Process.Start(_startParth + "\\" + _startName);
            }
            Application.Exit();
        }
        #endregion
        #region 更新FRM程序
        /// <summary>
        /// 更新FRM程序
        /// </summary>
        private void UpdatePos(bool isforcedUpgrade = false)
        {
            // Runs on the worker thread, and the order of steps matters. Programs are closed
            // before files are hashed and replaced. The main package goes in before the temporary
            // and payment packages. The ini version is written only after all files are in place.
            // Any exception is logged and shown, and the application exits without starting the
            // till.
            MyThreadMessageProg showMethod = new MyThreadMessageProg(ShowMessageProg);

            try
            {
                //定义更新目录 
                String startUpPath = _startParth + "\\";

                string httpName = _httpParentUrl;

                if (httpName == string.Empty)
                {
                    throw new Exception("获取网址失败！网址不能为空！注：登录网址时或下载SiXun.CalteNo.Pos会检测本网址参数！");
                }
              
                Thread.Sleep(500);

                // The bar marks stages at 1, 10, 30, 80 and 100. During the download it stays at
                // 80 while only the text changes.
                showMethod("正在关闭主程序...", 1);
                //关闭涉及升级的EXE文件

                CloseDependenciesExe();

                //获取更新文件列表
                showMethod("正在获取需要更新文件列表...", 10);
                bool isSupportedDotNetFramework = CheckFor4DotVersion();
                // Hashes of every file in the base folder let the server send only what differs.
                List<UpdateFile> updateFiles = GetUpdateFiles();
                // A local version that is not an integer is sent as 19000101.
                var rst = GetPosDiffFileName(isSupportedDotNetFramework, httpName, TryInt(this.GetProductVersion(), 19000101), this._startName, updateFiles, isforcedUpgrade);

                

                //下载待更新文件包
                showMethod("正在下载更新文件[" + rst + "]...", 30);
                string fileName = string.Empty;
                // Returns the local path of the package, or an empty string when the server named
                // none, in which case the unzip step is skipped.
                fileName = this.DownloadFile(httpName, rst, showMethod, startUpPath);

                //判断文件是否为zip文件
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Only .zip downloads are extracted over the start-up folder, after closing
                    // the programs again in case one was restarted during the download.
                    if (Path.GetExtension(fileName) == ".zip")
                    {
                        //关闭POS主程序
                        CloseDependenciesExe();
                        //解压缩更新文件包
                        UnZipClass.UnZip(fileName, startUpPath, _zipPassword);
                    }
                }

                // These run even when no main package was downloaded.
                DownloadTempFile(); //下载临时更新文件包
                UpdatePayFiles(); //下载支付安装授权文件

                Thread.Sleep(500);

                showMethod("更新完成，正在启动主程序...", 100);

                // Read again from the freshly extracted executable, so the stored version matches
                // what was installed.
                _initVersion = GetProductVersion();

                //更新本地版本的目的是防止服务器上传的最新版本升级后同步到本地的版本号不准确，从而导致重复升级的情况。
                Global.SetLocalSysParam("pos", "posVersion", _initVersion, Global.InitFile);

                //如果updateDate参数为空，就取当天日期
                if (string.IsNullOrEmpty(Global.GetLocalSysParam("pos", "posUpdatedDate", "", Global.InitFile)))
                {
                    Global.SetLocalSysParam("pos", "posUpdatedDate", DateTime.Now.ToString("yyyy-MM-dd"), Global.InitFile);
                }

                string serverV = GetServerVersion(httpName, _startName);

                // If the server still reports a newer version than the installed one, the user is
                // told to extract the package by hand; the till is started either way.
                if (CheckVersion(serverV, _initVersion)) //比较当前版本和服务器版本，判断是否需要升级
                {
                     MessageBox.Show("升级失败，请手动解压前台目录下POSUpdate.zip文件并覆盖!", Global.AppTitle);
                }

                StartPos();
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex.Message);
                MessageBox.Show("升级失败，请检查升级日志，确定失败原因后再升级!", Global.AppTitle);
                Application.Exit();
            }
        }
        #endregion

        #region 下载安装授权文件
        /// <summary>
        /// 下载安装授权文件
        /// </summary>
        private void UpdatePayFiles()
        {
            //定义更新目录 
            String startUpPath = _startParth + "\\";
            // Nothing happens unless sxpay.zip sits in the start folder. The archive is copied
            // into the payment folder, extracted into its Update subfolder, and then the original
            // is deleted.
            string tempFile = startUpPath + "sxpay.zip";
            string mainFolder = startUpPath + "JalviNoPay";
            string subFolder = startUpPath + "JalviNoPay\\Update";

            if (File.Exists(tempFile))
            {
                //解压到指定文件
                if (!System.IO.Directory.Exists(mainFolder))
                {
                    System.IO.Directory.CreateDirectory(mainFolder);
                }

                if (!System.IO.Directory.Exists(subFolder))
                {
                    System.IO.Directory.CreateDirectory(subFolder);
                }

                // Overwrite is on, so a copy left by an earlier run is replaced.
                System.IO.File.Copy(tempFile, mainFolder + "\\sxpay.zip", true);

                //解压缩
                UnZipClass.UnZip(mainFolder + "\\sxpay.zip", subFolder, _zipPassword);

                // Deleting the source marks the archive as applied. If extraction throws first,
                // the file stays and the exception reaches the caller.
                File.Delete(tempFile);
            }

        }
        #endregion


        #region 关闭涉及升级的EXE文件
        /// <summary>
        /// 关闭涉及升级的EXE文件
        /// </summary>
        private void CloseDependenciesExe()
        {
            //关闭POS主程序
            Process[] posArr = Process.GetProcessesByName(Global.OperName);

            // Each till and transfer process is killed and awaited, so none of them still holds
            // its files open when a package is extracted over them.
            foreach (Process p in posArr)
            {//结束所有同名进程
                p.Kill();
                p.WaitForExit();
                p.Close();
            }

            posArr = null;

            //关闭Transfer程序
            Process[] transferArr = Process.GetProcessesByName(Global.TransferProcessName);

            foreach (Process p in transferArr)
            {//结束所有同名进程
                p.Kill();
                p.WaitForExit();
                p.Close();
            }

            transferArr = null;
        }
        #endregion

        #region 获取升级文件夹下所有文件
        /// <summary>
        /// 获取升级文件夹下所有文件
        /// </summary>
        private List<UpdateFile> GetUpdateFiles()
        {
            // Only the top level of the base folder is listed, so files in subfolders are not
            // reported.
            string posPath = AppDomain.CurrentDomain.BaseDirectory;

            List<UpdateFile> updateFile = new List<UpdateFile>();
            string[] arrFile = Directory.GetFiles(posPath);
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                foreach (string file in arrFile)
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        UpdateFile uf = new UpdateFile();
                        uf.Name = Path.GetFileName(file);
                        uf.ServerName = uf.Name;
                        // The MD5 hash becomes lowercase hex without dashes; bytes 0A-FF give
                        // "0aff". ServerName simply repeats the local name.
                        uf.LastVer = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();

                        updateFile.Add(uf);
                    }
                }
            }

            return updateFile;
        }
        #endregion

        #region 下载更新文件
        /// <summary>
        /// 下载更新文件
        /// </summary>
        /// <param name="serverName">服务器URL地址</param>
        /// <param name="fileName">下载zip文件名</param>
        /// <param name="showMsgProg">更新进度指示器</param>
        /// <returns></returns>
        private string DownloadFile(string serverName, string fileName, MyThreadMessageProg showMsgProg, string pathPos)
        {
            // Builds the package address from the server base, streams the response into a file
            // under pathPos in 1 KB reads with progress text, and returns that file's path.
            string fileNameStr = "";
            // No package: the server has nothing newer for this till.
            if (string.IsNullOrEmpty(fileName)) return fileNameStr;

            try
            {
                string path = serverName;
                String uri;
                // 设置远程路径

                string url = path.TrimEnd('/');
                uri = url + "/POS/" + fileName;
                // Bases that contain /eshop4ws serve packages from their root, and others from a
                // POS subfolder. The trailing slash was trimmed first, so exactly one slash joins
                // the parts.
                if (url.ToLower().Contains("/eshop4ws"))
                {
                    uri = url + "/" + fileName;
                }
                else
                {
                    uri = url + "/POS/" + fileName;
                }

                Global.WriteLog("从远程服务器下载更新文件[" + uri + "]");

                //如果目录不存在，创建目录        
                if (!System.IO.Directory.Exists(pathPos + Path.GetDirectoryName(fileName)))
                {
                    System.IO.Directory.CreateDirectory(pathPos + Path.GetDirectoryName(fileName));
                }

                // 设置本地路径
                String tmpPath = pathPos + fileName;
                // 定义HTTP的WEB请求对象
                System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
                // 定义HTTP的WEB响应对象
                System.Net.HttpWebResponse httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                // 获取下载文件的大小
                long totalBytes = httpWebResponse.ContentLength;
                // 获取下载数据的流对象并读取
                System.IO.Stream responStream = httpWebResponse.GetResponseStream();

                // 创建本地文件写入流
                System.IO.Stream localSteam = new System.IO.FileStream(tmpPath, System.IO.FileMode.Create);

                // 定义循环下载时，每次接收的数据大小
                long bytesWrited = 0;
                // 定义缓冲字节数度的大小为1K
                byte[] bytesBuffer = new byte[1024];
                //执行读取操作
                int readSize = responStream.Read(bytesBuffer, 0, bytesBuffer.Length);
                //每次下载完成，增加的进度条显示
                long currentNum = 0;

                // Progress counts 1 KB reads, so the total is the size in whole KB. A 2500-byte
                // body gives 2, and an unknown length of -1 gives 0.
                long totalNum = httpWebResponse.ContentLength / 1024;

                while (readSize > 0)
                {
                    bytesWrited = readSize + bytesWrited;

                    //给主线程发送消息
                    System.Windows.Forms.Application.DoEvents();
                    //写入本地文件
                    localSteam.Write(bytesBuffer, 0, readSize);
                    // 读取服务器的响应数据
                    readSize = responStream.Read(bytesBuffer, 0, bytesBuffer.Length);

                    currentNum++;

                    // Reads can return fewer than 1024 bytes, so the count can pass the total; it
                    // is capped there.
                    if (currentNum > totalNum)
                        currentNum = totalNum;

                    showMsgProg("正在下载更新文件[" + currentNum + "KB/" + totalNum + "KB]....", 80);
                }
                // 关闭本地文件写入流
                localSteam.Close();
                // 关闭客户端的数据接收流
                responStream.Close();

                // The path is returned only after the loop completes. Any exception is logged and
                // rethrown to UpdatePos.
                fileNameStr = tmpPath;
            }
            catch (Exception ex)
            {
                Global.WriteLog("下载更新文件[" + fileName + "]异常：" + ex.Message);
                throw ex;
            }
            return fileNameStr;
        }
        #endregion
        #region 是否支持.netFramework 4.0
        /// <summary>
        /// 是否支持.netFramework 4.0
        /// </summary>
        /// <returns></returns>
        private static bool CheckFor4DotVersion()
        {
            // Only the last subkey name under NDP decides. The text after its first character is
            // parsed, so v4.0 gives 4.0 and true, while text that does not parse gives 0 and
            // false.
            Microsoft.Win32.RegistryKey installedVersions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");

            string[] versionNames = installedVersions.GetSubKeyNames();

            double maxVersionNumber = Convert.ToInt32(installedVersions.OpenSubKey(versionNames[versionNames.Length - 1]).GetValue("SP", 0));

            double.TryParse(versionNames[versionNames.Length - 1].Remove(0, 1), out maxVersionNumber);

            if (maxVersionNumber >= 4.0)
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Returns decInt for null, DBNull, an empty string or text int.TryParse rejects. "1205"
        /// gives 1205; "V4" gives decInt.
        /// </summary>
        public int TryInt(object obj, int decInt)
        {
            int rst = 0;
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
            {
                return decInt;
            }
            else
            {
                if (int.TryParse(obj.ToString(), out rst))
                {
                    return rst;
                }
                return decInt;
            }
        }

        #region 自动更新POSUpdateZip

        /// <summary>
        /// Fetches a second, per-till package whose reply carries a Base64 archive and its file
        /// list. A failed request is only logged. The archive is written to PosTempUpdate.zip in
        /// the process's current directory and extracted over the start folder.
        /// </summary>
        private void DownloadTempFile()
        {
            //定义更新目录 
            string startPath = _startParth + "\\";
            string httpName = _httpParentUrl;

            if (httpName == string.Empty)
            {
                throw new Exception("获取网址失败！网址不能为空！注：登录网址时或下载POS.net会检测本网址参数！");
            }
           
            // This stays empty if the request throws, which skips both the write and the unzip
            // below.
            UpdateFile[] updateFiles = new UpdateFile[] { };

            string posId = GetPosId();

            byte[] rst = new byte[1];

            //获取更新文件列表

            string fileName = _startName;

            try
            {
                rst = GetPosDiffTempFileZip(httpName, TryInt(this.GetProductVersion(), 19000101), posId, fileName, ref updateFiles);
            }
            catch (Exception ex)
            {
                Global.WriteLog("后台报错" + ex.Message + ex.StackTrace);
            }
            string fileNameTemp = "PosTempUpdate.zip";
            if (updateFiles.Length > 0)
            {
                using (var fileStream = new System.IO.FileStream(fileNameTemp, FileMode.Create))
                {
                    fileStream.Write(rst, 0, rst.Length);
                }

                // A reply of one byte or less is written to disk but never extracted.
                if (rst != null && rst.Length > 1 && updateFiles.Length > 0)
                {
                    CloseDependenciesExe();
                    UnZipClass.UnZip(fileNameTemp, startPath, _zipPassword);
                }
            }
        }

        /// <summary>
        /// Same lookup as GetServerName, for the applicationConfig/PosId node. It is empty when the
        /// file or node is missing.
        /// </summary>
        private string GetPosId()
        {
            string posClientId = "";

            if (File.Exists(_startParth + "\\Application.xml"))
            {
                //返回POS目录下的Application.xml配置文件的节点值
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_startParth + "\\Application.xml");
                XmlNamespaceManager nsMger = new XmlNamespaceManager(xmlDoc.NameTable);
                XmlNode xmlnodePosid = xmlDoc.SelectSingleNode("applicationConfig/PosId", nsMger);
                if (xmlnodePosid != null)
                {
                    posClientId = xmlnodePosid.InnerText;
                }
            }

            return posClientId;
        }

        /// <summary>
        /// Waits up to 300 seconds because the reply holds the whole archive. message carries the
        /// Base64 data and Result the file list, returned through ref. Text that is not valid
        /// Base64 makes FromBase64String throw, and DownloadTempFile logs it.
        /// </summary>
        private static byte[] GetPosDiffTempFileZip(string serverUrl, int localVersion, string pos_id, string fileName, ref UpdateFile[] differFiles)
        {
            try
            {
                bool isFramework4 = CheckFor4DotVersion();

                var rstModel = service.Create("GetPosTempFileLists", "Pos")
                    .SetTimeout(300000)
                    .AddPrameter("isFramework4", isFramework4)
                    .AddPrameter("currentVersion", localVersion)
                    .AddPrameter("fileName", fileName)
                    .AddPrameter("pos_id", pos_id)
                    .Result<QueryResponseDto<UpdateFile>>();

                byte[] rst = Convert.FromBase64String(rstModel.message);

                differFiles = rstModel.Result.ToArray();

                return rst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds process and file names, paths under the start folder, and the title shown in message
    /// boxes. Also provides the log writer, Win32 ini access and the character-shift encoding. The
    /// static constructor creates the log folder before any member is first used.
    /// </summary>
    public static class Global
    {
        private static string _startParth = Application.StartupPath;

        private static string _appTitle = "星辰eShop考拉6";

        private static string _zipPassword = string.Empty;

        /// <summary>
        /// The day is fixed when Global is first used, so a run that passes midnight keeps writing
        /// to the first day's file.
        /// </summary>
        private static string _logFile = Application.StartupPath + "\\log\\POSStart" + DateTime.Today.ToString("yyyyMMdd") + ".txt";

        private static string _startName = "JalviNo.CalteNo.Pos.exe";

        private static string _transferName = "JalviNo.CalteNo.Transfer.exe";

        private static string _transferProcessName = "JalviNo.CalteNo.Transfer";

        /// <summary>
        /// Process name without .exe, the form GetProcessesByName expects.
        /// </summary>
        private static string _OperName = "JalviNo.CalteNo.Pos";

        private static string _httpParentUrl = string.Empty;

        /// <summary>
        /// The ini file that GetLocalSysParam and SetLocalSysParam read and write.
        /// </summary>
        private static string _initFile = Application.StartupPath + "\\JalviNo.CalteNo.Pos.ini";
        private static string _initVersion = "20180707";

        /// <summary>
        /// 返回上级URLName
        /// </summary>
        public static string HttpParentUrl
        {
            get { return _httpParentUrl; }
            set { _httpParentUrl = value; }
        }

        /// <summary>
        /// 取得POS执行文件名
        /// </summary>
        public static string StartName
        {
            get { return _startName; }
        }

        /// <summary>
        /// 取得POS初始化文件
        /// </summary>
        public static string InitFile
        {
            get { return _initFile; }
        }

        //写入初始化文件
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string strSection, string strKey, string strVal, string strFilePath);

        //读取初始化文件
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string strSection, string strKey, string strDef, StringBuilder retVal, int intSize, string strfilePath);

        static Global()
        {
            //创建日志文件目录
            string logPath = Application.StartupPath + "\\log";
            if (!System.IO.Directory.Exists(logPath))
            {
                System.IO.Directory.CreateDirectory(logPath);
            }
        }

        /// <summary>
        /// AppTitle
        /// </summary>
        public static string AppTitle
        {
            get
            {
                return _appTitle;
            }
        }

        /// <summary>
        /// Operator
        /// </summary>
        public static string OperName
        {
            get
            {
                return _OperName;
            }
        }

        /// <summary>
        /// StartParth
        /// </summary>
        public static string StartParth
        {
            get
            {
                return _startParth;
            }
        }

        /// <summary>
        /// ZipPassword
        /// </summary>
        public static string ZipPassword
        {
            get
            {
                return _zipPassword;
            }
        }

        /// <summary>
        /// TransferProcessName
        /// </summary>
        public static string TransferProcessName
        {
            get
            {
                return _transferProcessName;
            }
        }

        /// <summary>
        /// 写入日志文件
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLog(String message)
        {
            try
            {
                // Appends in GB2312 so that Chinese messages stay readable. Every write failure is
                // swallowed, so logging never stops an update.
                using (StreamWriter sw = new StreamWriter(_logFile, true, Encoding.GetEncoding("GB2312")))
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
                    sw.Close();
                }
            }
            catch
            {
            }
        }

        #region 将object转为int，转换失败或出错，返回给定的decInt
        /// <summary>
        /// Same rules as FrmMain.TryInt.
        /// </summary>
        public static int TryInt(object obj, int decInt)
        {
            int rst = 0;
            if (object.Equals(obj, DBNull.Value) || obj == null || object.Equals(obj, string.Empty))
            {
                return decInt;
            }
            else
            {
                if (int.TryParse(obj.ToString(), out rst))
                {
                    return rst;
                }
                return decInt;
            }
        }

        #endregion


        #region 加密解密

        //加密
        public static string Encrypt(string source)
        {
            // First reverses the characters, then shifts each one by an amount set by its position
            // and the length. Decrypt undoes both steps. Shifted codes must stay within char
            // range, or Convert.ToChar throws.
            if (source.Length == 0)
            {
                return "";
            }

            char[] chrList = source.ToCharArray();

            //1 位置颠倒调换

            for (int index = 0; index < chrList.Length; index++)
            {
                // Swaps mirror positions up to the middle. With an odd length, the middle
                // character stays in place.
                if (index <= chrList.Length / 2 - 1)
                {
                    //赋值
                    char valChar = chrList[index];

                    chrList[index] = chrList[chrList.Length - 1 - index];

                    chrList[chrList.Length - 1 - index] = valChar;
                }
            }

            StringBuilder strNew = new StringBuilder();
            //2 字符进行递增加密
            for (int i = 0; i < chrList.Length; i++)
            {
                // The shift is 2·(n−i−3), so the last two positions move down. For "abc", the
                // reversed "cba" gets shifts 0, −2 and −4 and becomes "c`]".
                char newChar = Convert.ToChar(Convert.ToInt16(chrList[i]) + ((chrList.Length - (i + 1) - 2) * 2));
                strNew.Append(newChar);
            }

            return strNew.ToString();
        }

        //解密
        public static string Decrypt(string source)
        {
            // Subtracts the same position shifts, then reverses, so "c`]" gives back "abc".
            if (source.Length == 0)
            {
                return "";
            }

            char[] chrList = source.ToCharArray();

            int len = chrList.Length;

            StringBuilder strNew = new StringBuilder();

            for (int i = 0; i < len; i++)
            {
                char newChar = Convert.ToChar(Convert.ToInt16(chrList[i]) - ((len - (i + 1) - 2) * 2));
                strNew.Append(newChar);

            }

            chrList = strNew.ToString().ToCharArray();

            for (int j = 0; j < chrList.Length; j++)
            {
                if (j <= chrList.Length / 2 - 1)
                {
                    //赋值
                    char valChar = chrList[j];

                    chrList[j] = chrList[chrList.Length - 1 - j];

                    chrList[chrList.Length - 1 - j] = valChar;
                }
            }

            return new string(chrList);
        }
        #endregion


        #region 设置初始化文件参数
        //设置本地初始化文件
        public static long SetLocalSysParam(string section, string key, string value, string filePath)
        {
            // Writes key=value under [section] through the Win32 API and returns its result; the
            // API creates the file or section when it is missing.
            return WritePrivateProfileString(section, key, value, filePath);
        }

        //获取本地初始化文件
        public static string GetLocalSysParam(string section, string key, string def, string filePath)
        {
            // Reads at most 254 characters, so longer values come back cut short. def is returned
            // when the key or file is missing.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, temp, 255, filePath);
            return temp.ToString();
        }
        #endregion
    }
}
