/*
 * Runs a hidden tray window that repeatedly uploads point-of-sale data kept in local database
 * files to a web API. FormMain_Load reads the registration from Application.xml and the upload
 * interval from the INI file, builds the shared ApiService, then starts a background thread
 * running DoWork. Each round of DoWork checks connectivity, uploads pending sale flows, POS
 * account totals, award records, function-use records, diagnostic packages and CAV data, then
 * sleeps for the configured minutes. The buttons steer that thread through the _isWorking and
 * _isUploading flags and by aborting and recreating _threadWork. Most private helpers wrap a
 * single named call on apiService, and all local reads and writes go through the ScanLocalData
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using JalviNo.CalteNo.Transfer.BLL.Weixin;
using SIString = JalviNo.CalteNo.Common.SIConverter;
using JalviNo.CalteNo.Entity.Weixin;
using JalviNo.CalteNo.Entity.Cav;
using JalviNo.eShop.Pos.ApiServiceClient;
using System.Threading.Tasks;
using JalviNo.CalteNo.Transfer.WebServiceLog;
using EvmetorAlipay2Core;

namespace JalviNo.CalteNo.Transfer
{
    public partial class FormMain : Form
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// All of these paths are rooted at Application.StartupPath, so the INI file and the three
        /// .db files must sit beside the executable; _dbPath is used for flows and upload info,
        /// _dbItemPath for system values, and _dbLogPath for function-use records.
        /// </summary>
        string _initFile = Application.StartupPath + "\\JalviNo.CalteNo.Pos.ini";  //记录配置文件
        string _dbPath = Application.StartupPath + "\\sale.db";  //记录数据库
        string _dbItemPath = Application.StartupPath + "\\item.db";//记录数据库
        string _dbLogPath = Application.StartupPath + "\\salelog.db";   //记录数据库
        /// <summary>
        /// Starting title; FormMain_Load may replace it from server values, and every MessageBox in
        /// the form uses it as its caption.
        /// </summary>
        string _appTitle = "星辰eShop考拉6.5";    //应用程序标题栏
        /// <summary>
        /// These three are filled only by GetXmlParms, and Load refuses to continue when any of
        /// them is blank after trimming.
        /// </summary>
        private string _WebServiceUrl = string.Empty;
        private string _branchNo = string.Empty;
        private string _posId = string.Empty;

        //判断程序是否正在运行
        private bool _isWorking = false;

        //工作线程是否正在执行一轮上传
        private volatile bool _isUploading = false;

        //当点击关闭按钮时，判断是否是按Exit按钮发出的关闭
        private bool _isCancel = false;

        /// <summary>
        /// Day limit passed to GetFlow. It is reset to 0 and refreshed from UploadMaxDays at the
        /// start of each upload pass in both DoWork and DoWorkAtOnce, and FormMain_FormClosing
        /// reuses whatever value the last pass left here.
        /// </summary>
        private int MaxHisDay = 0;//新增一个索引  最高传输天数（本地数据库中）

        //工作线程
        private Thread _threadWork = null;

        /// <summary>
        /// One data-access object shared by the UI thread, the worker thread and the diagnostic
        /// upload task.
        /// </summary>
        private ScanLocalData _bll = new ScanLocalData();

        public FormMain()
        {
            InitializeComponent();
            // Clearing _isWorking on application exit makes the worker loop leave at its next
            // _isWorking check instead of starting another round.
            Application.ApplicationExit += Application_ApplicationExit;
        }
        /// <summary>
        /// Created once in FormMain_Load, after the XML parameters have been read, with WriteLog as
        /// its log callback; every server call in this class goes through it, so none of the upload
        /// helpers may run before Load has succeeded.
        /// </summary>
        private ApiService apiService;
        protected override void WndProc(ref Message m)
        {
            // For WM_SYSCOMMAND with a wParam of 0xF063 or 0xF093, the message returns before
            // base.WndProc, so the default handling of those two commands never runs; every other
            // message and command passes through unchanged.
            if (m.Msg == 0x112) // WM_SYSCOMMAND  
            {
                if (m.WParam.ToInt32() == 0xF063 || m.WParam.ToInt32() == 0xF093)//关闭或打开系统菜单  
                return;  
            }  
            base.WndProc(ref m);  
        }  
        /// <summary>
        /// The order matters here. The log folder is created before anything can call WriteLog,
        /// registration must be valid before ApiService is built, and the worker starts only after
        /// nudTimes holds the loaded interval, because DoWork reads nudTimes for its sleep.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            if (!Directory.Exists(Application.StartupPath + "\\transferLog"))
            {
                System.IO.Directory.CreateDirectory(Application.StartupPath + "\\transferLog");
            }
            // On missing or incomplete registration the form closes at once, and
            // FormMain_FormClosing still runs its confirmation prompts with _threadWork still
            // null.
            if (!GetXmlParms())
            {
                MessageBox.Show(string.Format("POS机注册信息不存在或有误，请运行{0}管理系统Web程序注册POS机！", _appTitle), _appTitle);
                this.Close();
                return;
            }
            if (apiService == null)
            {
                apiService = new ApiService(_WebServiceUrl, _posId, WriteLog);
                // trans_timeout is stored in seconds and falls back to 10 when missing or not an
                // integer; for example, a stored 15 becomes 15 × 1000 = 15000 ms for every later
                // API call.
                int timeout = SIString.TryInt(_bll.GetSystemValue("trans_timeout", _dbItemPath, "10"),10);
                apiService.SetApiDefaultTimeOut(timeout * 1000);
                // Three server values decide the title. If TradeVersions is "Z" and TradeName is
                // non-empty, the name goes into the title. Otherwise BUSINESS_TYPE "2" picks
                // another title, an empty BUSINESS_TYPE restores the default, and any other value
                // leaves _appTitle as it was.
                string name = apiService.Create("GetDBSystemValue", "Pos").AddPrameter("systemId", "TradeName").AddPrameter("strSystemValue", "").Result<string>();
                string tradeIsZ = apiService.Create("GetDBSystemValue", "Pos").AddPrameter("systemId", "TradeVersions").AddPrameter("strSystemValue", "Y").Result<string>();
                if (tradeIsZ == "Z" && !string.IsNullOrEmpty(name))
                {
                    _appTitle = "星辰eShop考拉" + name + "6.5";
                }
                else
                {
                    string businessType = apiService.Create("GetDBSystemValue", "Pos").AddPrameter("systemId", "BUSINESS_TYPE").AddPrameter("strSystemValue", "0").Result<string>();
                    if (businessType == "2")
                    {
                        _appTitle = "星辰eShop考拉美业6.5";
                    }
                    if (string.IsNullOrEmpty(businessType))
                    {
                        _appTitle = "星辰eShop考拉6.5";
                    }
                }
                // The window caption, tray tooltip and balloon title all get the same text.
                this.Text = _appTitle + " 数据传输";
                notifyIcon.Text = _appTitle + " 数据传输";
                notifyIcon.BalloonTipTitle = _appTitle + " 数据传输";
            }
            // The re-upload check runs on a thread-pool thread, so the server round trip does not
            // hold up Load. Its result comes back on the UI thread in bwParam_RunWorkerCompleted,
            // which may happen after the worker thread has already started.
            using (BackgroundWorker bwParam = new BackgroundWorker())
            {
                bwParam.DoWork += bwParam_DoWork;
                bwParam.RunWorkerCompleted += bwParam_RunWorkerCompleted;
                bwParam.RunWorkerAsync();
            }
            // When possalebak is "1" in the [pos] section, sale.db is copied to databak\\sale plus
            // yyyyMMdd plus .db. The name carries only the day, so every restart on the same day
            // overwrites that day's copy, and the empty file created just before is overwritten
            // immediately.
            if (GetLocalSysParam("pos", "possalebak", "0", _initFile) == "1")     //备份数据库SaleData
            {
                if (!Directory.Exists(Application.StartupPath + "\\" + "databak"))
                {
                    System.IO.Directory.CreateDirectory(Application.StartupPath + "\\databak");
                }

                if (!File.Exists(Application.StartupPath + "\\databak\\" + "sale" + DateTime.Today.ToString("yyyyMMdd") + ".db"))
                {
                    File.Create(Application.StartupPath + "\\databak\\" + "sale" + DateTime.Today.ToString("yyyyMMdd") + ".db").Close();
                }
                string destFile = Application.StartupPath + "\\" + "databak\\" + "sale" + DateTime.Today.ToString("yyyyMMdd") + ".db";
                bool bOverWrite = true;
                File.Copy(_dbPath, destFile, bOverWrite);
            }
            // transfer_time is in minutes and may carry one decimal, matching
            // nudTimes.DecimalPlaces. A missing or unparsable value falls back to 1.0, and
            // anything below 1 is raised to 1 because nudTimes has a Minimum of 1 and would reject
            // a smaller value.
            string Times = GetLocalSysParam("pos", "transfer_time", "1.0", _initFile);
            if (SIString.TryDec(Times, (decimal)1.0) < 1)
            {
                //锁定在最小时间：1分钟
                nudTimes.Value = (decimal)1.0;
            }
            else
            {
                nudTimes.Value = SIString.TryDec(Times, (decimal)1.0);   //时间单位是分钟
            }
            // The interval box stays read-only until btnSave is pressed to enter edit mode.
            nudTimes.Enabled = false;

            //转账历史单据是否要清空，默认是不删除历史单据
            int ii = _bll.GetPosDeleteDay(_dbItemPath);
            // The day count read from item.db is passed straight to DeleteFlowLog, which clears
            // old data in sale.db before the first upload round starts.
            _bll.DeleteFlowLog(ii, _dbPath);//删除历史日志及无效表数据

            // Starts the worker exactly as the Start button does, so Start is disabled and Stop
            // enabled from the beginning.
            btnStart_Click(null, null);

            // One-shot 100 ms timer. Its first tick stops itself and hides the form, so after
            // startup the window lives only in the tray. The hiding is deferred to that tick
            // rather than done here in Load.
            timerDisplay.Interval = 100;
            timerDisplay.Enabled = true;
            timerDisplay.Start();
        }

        /// <summary>
        /// A check that threw or produced no result leaves the re-upload button hidden, which is
        /// its designer default.
        /// </summary>
        private void bwParam_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || e.Result == null)
            {
                return;
            }
            bool result = (bool)e.Result;
            //如果POS机处于修复状态，需要显示重传按钮
            if (result)
            {
                this.btnReupload.Visible = true;
            }
        }
        /// <summary>
        /// Treats the server's re_upload_flag as a deadline. The result is true only when the text
        /// parses as a date-time later than the current local time; a blank value, an unparsable
        /// value or a time already past all give false. An exception from the call ends up in
        /// e.Error.
        /// </summary>
        private void bwParam_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //判断POS机是否处于重传状态
            var reUploadTime = apiService.Create("GetDBSystemValue", "Pos").AddPrameter("systemId", "re_upload_flag").AddPrameter("strSystemValue", string.Empty).Result<string>();
            if (string.IsNullOrWhiteSpace(reUploadTime))
            {
                e.Result = false;
                return;
            }
            DateTime time = new DateTime(2000, 1, 1);
            if (DateTime.TryParse(reUploadTime, out time) && time > DateTime.Now)
            {
                e.Result = true;
                return;
            }
            e.Result = false;
        }
        /// <summary>
        /// Setting the flag does not wake a sleeping worker; the loop only sees it at its next
        /// check.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            _isWorking = false;
        }

        /// <summary>
        /// A double-click on the tray icon toggles the window. Turning TopMost on and straight off
        /// brings the restored window in front of others without leaving it pinned on top, and the
        /// balloon then reminds the user of the toggle.
        /// </summary>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(!this.Visible)
             {
                 this.Visible = true;
                 this.TopMost = true;
                 this.TopMost = false;
                 this.WindowState = FormWindowState.Normal;
                 this.Activate();
                 notifyIcon.ShowBalloonTip(100, "", "双击显示与隐藏", ToolTipIcon.Info);
             }
            else
            {
                this.Visible = false;
            }
        }

        /// <summary>
        /// Worker-thread loop. A round first checks the server connection; if that fails, the round
        /// is skipped and the thread sleeps one interval. Otherwise it uploads in order: sale
        /// flows, POS account totals, awards, function-use records, diagnostic packages on a
        /// separate task, then CAV data. Most steps catch their own upload failures so later steps
        /// still run. Anything else reaches the outer catch, which logs it and ends the round
        /// early. The interval is reread from nudTimes each time it sleeps.
        /// </summary>
        private void DoWork()
        {
            // The flag is set again here, so a thread started after Stop runs normally; Stop and
            // Exit end the loop only by clearing it after this point.
            _isWorking = true;
            while (_isWorking)
            {
                // _isUploading is true for the active part of a round and false during the sleep.
                // btnExec_Click checks it because ThreadState reads WaitSleepJoin, not Running,
                // when the worker blocks inside a round.
                _isUploading = true;
                bool result = false;
                try
                {
                    if (!CheckActiveWebService())
                    {
                        _isUploading = false;
                        // Convert.ToInt32 rounds the decimal minutes to the nearest integer, with
                        // ties going to even: 1.4 gives 1 minute (60000 ms), 1.5 gives 2, and 2.5
                        // also gives 2 minutes, which is 120000 ms.
                        int sleep = Convert.ToInt32(nudTimes.Value) * 1000 * 60;
                        Thread.Sleep(sleep);
                        continue;
                    }
                    // The server's UploadMaxDays answer limits which flows GetFlow returns; an
                    // empty answer leaves the limit at 0.
                    MaxHisDay = 0;
                    string date = UploadMaxDays();
                    if (!string.IsNullOrEmpty(date))
                    {
                        MaxHisDay = SIString.TryInt(date);
                    }

                    // Each row is one pending flow. Column 0 is the flow number, and column 1 is
                    // an optional '#'-separated description whose last part selects the upload
                    // path.
                    DataTable dt = _bll.GetFlow(_dbPath, MaxHisDay);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        WriteLog(string.Format("开始上传销售流水....{0}", DateTime.Now));

                        for (int row = 0; row < dt.Rows.Count; row++)
                        {
                            // Checked before every flow, so Stop or Exit takes effect between
                            // flows rather than after the whole batch.
                            if (!_isWorking)
                            {
                                break;
                            }
                            string flowNo = dt.Rows[row][0].ToString();
                            string des = "";
                            //如果有其他说明 取最后一个作为单据类型
                            if (dt.Rows[row][1].ToString().Trim() != "")
                            {
                                // Example: "A#B#挂账回款" splits into three parts and des becomes
                                // "挂账回款". A trailing '#' leaves an empty last part, so des is ""
                                // and the flow takes the ordinary sale path.
                                string[] aa = dt.Rows[row][1].ToString().Trim().Split('#');
                                des = aa[aa.Length - 1];
                            }
                            //销售流水
                            DataTable saleFlow = _bll.GetSaleFlow(flowNo, _dbPath);               //saleflow
                            //收银流水
                            DataTable payFlow = _bll.GetPayFlow(flowNo, _dbPath);                 //salepayflow
                            //抽奖流水
                            DataTable lottery = _bll.GetLottery(flowNo, _dbPath);
                            //抽奖流失流水
                            DataTable lotteryLoss = _bll.GetLotteryLoss(flowNo, _dbPath);
                            //小票流水
                            DataTable dtNoAccSaleFlow = _bll.GetSaleFlowNoAcc(flowNo, _dbPath);   //NoAccSaleFlow

                            DataSet ds = new DataSet();

                            // Delivery-payment flows send only a copy of their pay flow, through
                            // UploadSaleData2; if the pay flow has no rows, the DataSet sent is
                            // empty. The success line is logged whenever the call does not throw,
                            // but UpdateFlow still runs only on a true result.
                            if (des == "外送回款")
                            {
                                DataSet dsCvter = new DataSet();
                                DataTable dtTmp = payFlow.Copy();
                                if (dtTmp != null && dtTmp.Rows.Count > 0)
                                {
                                    dsCvter.Tables.Add(dtTmp);
                                }
                                try
                                {
                                    result = UploadSaleData2(dsCvter);                                  //上传返回值
                                    WriteLog("上传外送收银流水成功：单号[" + flowNo + "]");
                                }
                                catch (Exception ex)
                                {
                                    result = false;
                                    WriteLog("上传外送流水失败：单号[" + flowNo + "]");
                                    WriteLog("详细错误信息：" + ex.Message);
                                }
                                if (result)                                                           //根据返回值处理
                                {
                                    _bll.UpdateFlow(flowNo, _dbPath);
                                    Thread.Sleep(500);
                                }
                            }
                            else if (des != "挂账回款")
                            {
                                // Ordinary flows are uploaded only when both the sale and pay
                                // tables have rows; a flow missing either is skipped, and
                                // UpdateFlow is not called for it.
                                if (saleFlow != null && payFlow != null && saleFlow.Rows.Count > 0 && payFlow.Rows.Count > 0)
                                {
                                    ds.Tables.Add(saleFlow);
                                    ds.Tables.Add(payFlow);
                                    //如果有抽奖活动信息则添加，若无不添加
                                    //抽奖活动信息
                                    if (lottery != null && lottery.Rows.Count > 0)
                                    {
                                        // Optional tables are added only when they have rows,
                                        // under the fixed names Lottery, LotteryLoss and NoAcc.
                                        // The sale and pay tables keep whatever names GetSaleFlow
                                        // and GetPayFlow gave them.
                                        lottery.TableName = "Lottery";
                                        ds.Tables.Add(lottery);
                                    }
                                    //抽奖流失信息
                                    if (lotteryLoss != null && lotteryLoss.Rows.Count > 0)
                                    {
                                        lotteryLoss.TableName = "LotteryLoss";
                                        ds.Tables.Add(lotteryLoss);
                                    }
                                    if (dtNoAccSaleFlow != null && dtNoAccSaleFlow.Rows.Count > 0)
                                    {
                                        dtNoAccSaleFlow.TableName = "NoAcc";
                                        ds.Tables.Add(dtNoAccSaleFlow);
                                    }
                                    try
                                    {
                                        result = UploadSaleData(ds);                                  //上传返回值
                                        if (result)
                                        {
                                            WriteLog("上传销售/收银流水成功：单号[" + flowNo + "]");
                                        }
                                        else
                                        {
                                            WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result = false;
                                        WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                        WriteLog("详细错误信息：" + ex.Message);
                                    }
                                    if (result)                                                           //根据返回值处理
                                    {
                                        // UpdateFlow runs only after a true result, so a flow
                                        // whose upload returned false or threw is not marked. The
                                        // 500 ms pause follows each successful flow.
                                        _bll.UpdateFlow(flowNo, _dbPath);
                                        Thread.Sleep(500);
                                    }
                                }
                            }
                            else
                            {
                                // Account-payment flows send the sale table even when it has no
                                // rows, and add the pay table only when it has rows, so the server
                                // may receive a single table.
                                if (saleFlow != null)
                                {
                                    ds.Tables.Add(saleFlow);
                                }
                                if (payFlow != null && payFlow.Rows.Count > 0)
                                {
                                    ds.Tables.Add(payFlow);
                                }

                                try
                                {
                                    result = UploadSaleData(ds);                                  //上传返回值
                                    if (result)
                                    {
                                        WriteLog("上传销售/收银流水成功：单号[" + flowNo + "]");
                                    }
                                    else
                                    {
                                        WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    result = false;
                                    WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                    WriteLog("详细错误信息：" + ex.Message);
                                }
                                if (result)                                                           //根据返回值处理
                                {
                                    _bll.UpdateFlow(flowNo, _dbPath);
                                    Thread.Sleep(500);
                                }
                            }
                            if (ds != null)
                            {
                                ds.Dispose();
                            }
                            if (saleFlow != null)
                            {
                                saleFlow.Dispose();
                            }
                            if (payFlow != null)
                            {
                                payFlow.Dispose();
                            }
                        }
                    }
                    if (dt != null)
                    {
                        dt.Dispose();
                    }
                    // These checks between steps let a cleared _isWorking end the round before the
                    // next kind of upload starts.
                    if (!_isWorking)
                    {
                        break;
                    }
                    //上传POS机对账交易统计数据到WebService
                    DataTable dtPosAccount = _bll.GetPosAccount(_dbPath);
                    // POS account totals go up in one DataSet, and on success the same rows are
                    // passed to UpdatePosAccount for marking.
                    if (dtPosAccount != null && dtPosAccount.Rows.Count > 0)
                    {
                        WriteLog(string.Format("开始前台对账记录....{0}", DateTime.Now));
                        DataSet ds = new DataSet();
                        ds.Tables.Add(dtPosAccount);
                        try
                        {
                            result = UploadPosAccount(ds);
                            WriteLog("上传前台对账记录成功：");
                        }
                        catch (Exception ex)
                        {
                            result = false;
                            WriteLog("上传前台对账记录失败：" + ex.Message);
                        }
                        if (result)
                        {
                            _bll.UpdatePosAccount(dtPosAccount, _dbPath);
                        }
                        ds.Dispose();
                    }
                    if (dtPosAccount != null)
                    {
                        dtPosAccount.Dispose();
                    }
                    if (!_isWorking)
                    {
                        break;
                    }
                    if (!_isWorking)
                    {
                        break;
                    }
                    //抽奖传输
                    UploadWxShopAwardV3();
                    //上传功能函使用统计数据到WebService
                    DataSet dsRecord = _bll.GetPosfuncoperRecord(_dbLogPath);
                    // GetPosfuncoperRecord must return at least two tables. Tables[0] is uploaded
                    // and Tables[1] is what UpdatePosfuncoperRecord receives after success; a
                    // missing table throws into the outer catch and skips the rest of the round.
                    DataTable dtFuncRecord = dsRecord.Tables[0];
                    if (dtFuncRecord != null && dtFuncRecord.Rows.Count > 0)
                    {
                        WriteLog(string.Format("开始上传前台功能使用统计记录....{0}", DateTime.Now));
                        try
                        {
                            result = UploadPosFuncOper(dtFuncRecord);
                            WriteLog("上传前台功能使用统计记录成功：");
                        }
                        catch (Exception ex)
                        {
                            result = false;
                            WriteLog("上传前台功能使用统计记录失败：" + ex.Message);
                        }
                        if (result)
                        {
                            _bll.UpdatePosfuncoperRecord(dsRecord.Tables[1], _dbLogPath);
                        }
                    }
                    if (dtFuncRecord != null)
                    {
                        dtFuncRecord.Dispose();
                    }
                    
                    // Diagnostic packages upload on a task that this loop does not wait for, so
                    // the round moves straight on to CAV data. That task may still be running when
                    // the next round starts.
                    DataTable dtUpload = _bll.GetUploadInfo(_dbPath);
                    if (dtUpload.Rows.Count > 0)
                    {
                        Task.Factory.StartNew(() => 
                        {
                            UploadSystemCheckLog(dtUpload);
                        });
                    }

                    try
                    {
                        // When there are no local CAV details, the server is only asked to run
                        // UploadCavResolve for this branch and POS; otherwise the details are
                        // uploaded. Exceptions in this step are swallowed without logging, so it
                        // never ends the round.
                        List<CavDetail> listCav = _bll.GetCavWithPayFlow(_dbPath);
                        if (listCav == null || listCav.Count <= 0)
                        {
                            UploadCavResolve(_branchNo, _posId);
                        }
                        else
                        {
                            UploadCavData(listCav);
                        }

                    }
                    catch
                    {
                        // ignored
                    }
                }
                catch (Exception ex)
                {
                    // Reached when a step throws outside its own try, for example a local database
                    // read. The rest of the round is skipped, but the thread still sleeps and
                    // tries again.
                    WriteLog("上传失败：" + ex.Message);
                }
                if (!_isWorking)
                {
                    break;
                }

                // The flag is cleared only once the round is over, just before the sleep;
                // btnStart_Click aborts a thread parked in this sleep.
                _isUploading = false;
                int sleep1 = Convert.ToInt32(nudTimes.Value) * 1000 * 60; //转换为分钟
                Thread.Sleep(sleep1);
            }
            // Reached when the loop ends because _isWorking was cleared.
            _isUploading = false;
        }

        /// <summary>
        /// 检查webservice网络是否通畅
        /// </summary>
        /// <returns></returns>
        private bool CheckActiveWebService()
        {
            // An exception from TestConnection counts as disconnected and is logged. A server
            // answer of false also counts as disconnected but is not logged.
            try
            {
                bool result = apiService.Create("TestConnection", "Pos").Result<bool>();
                return result;
            }
            catch (Exception)
            {
                WriteLog("网终断开!");
                return false;
            }
        }

        /// <summary>
        /// 获取参数
        /// </summary>
        /// <returns></returns>
        private bool GetXmlParms()
        {
            // Reads ServerUrl, PosId and BranchNo under applicationConfig. A missing file, a
            // missing element (SelectSingleNode returns null and InnerText then throws), an XML
            // error or any blank value gives false.
            if (!System.IO.File.Exists(Application.StartupPath + "\\Application.xml"))
            {
                return false;
            }

            try
            {
                XmlDocument xDoc = new XmlDocument();     //创建xml引用
                // With XmlResolver null, the document loads without resolving external DTDs or
                // entities.
                xDoc.XmlResolver = null;
                xDoc.Load(Application.StartupPath + "\\Application.xml");               //加载xml文档
                //创建xml命名空间管理
                //参数是和xml关联的nametable
                XmlNamespaceManager nsMgr = new XmlNamespaceManager(xDoc.NameTable);
                //查找节点
                XmlNode root = xDoc.SelectSingleNode("applicationConfig/ServerUrl", nsMgr);
                _WebServiceUrl = root.InnerText;
                root = xDoc.SelectSingleNode("applicationConfig/PosId", nsMgr);
                _posId = root.InnerText;

                root = xDoc.SelectSingleNode("applicationConfig/BranchNo", nsMgr);
                _branchNo = root.InnerText;


                nsMgr = null;
                xDoc = null;
                if (SIString.TryStr(_WebServiceUrl).Trim() == string.Empty || SIString.TryStr(_posId).Trim() == string.Empty || SIString.TryStr(_branchNo).Trim() == string.Empty)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Synchronous subset of a DoWork round, run on the UI thread from btnExec_Click. It checks
        /// the connection, uploads pending sale flows through the same three paths as DoWork, then
        /// uploads awards. It skips account totals, function-use records, diagnostics and CAV data,
        /// and never reads _isWorking. It returns true once the pass completes even if some flows
        /// failed, and false only for a failed connection check or an exception outside the
        /// per-flow try blocks.
        /// </summary>
        private bool DoWorkAtOnce()
        {
            bool result = false;
            try
            {
                if (!CheckActiveWebService())
                {
                    WriteLog("上传操作日志失败!");
                    return result;
                }
                MaxHisDay = 0;
                string date = UploadMaxDays();
                if (!string.IsNullOrEmpty(date))
                {
                    MaxHisDay = SIString.TryInt(date);
                }

                DataTable dt = _bll.GetFlow(_dbPath, MaxHisDay);
                if (dt != null && dt.Rows.Count > 0)
                {
                    WriteLog(string.Format("开始上传销售流水....{0}", DateTime.Now));

                    // The per-flow handling mirrors DoWork branch for branch, so the two stay
                    // consistent only if a change is made in both.
                    foreach (DataRow row in dt.Rows)
                    {
                        string flowNo = row[0].ToString();
                        string des = "";
                        //如果有其他说明 取最后一个作为单据类型
                        if (row[1].ToString().Trim() != "")
                        {
                            string[] aa = row[1].ToString().Trim().Split('#');
                            des = aa[aa.Length - 1];
                        }
                        DataTable saleFlow = _bll.GetSaleFlow(flowNo, _dbPath);
                        DataTable payFlow = _bll.GetPayFlow(flowNo, _dbPath);
                        //抽奖流水
                        DataTable lottery = _bll.GetLottery(flowNo, _dbPath);
                        //抽奖流失流水
                        DataTable lotteryLoss = _bll.GetLotteryLoss(flowNo, _dbPath);
                        //小票流水
                        DataTable dtNoAccSaleFlow = _bll.GetSaleFlowNoAcc(flowNo, _dbPath);

                        DataSet ds = new DataSet();

                        if (des == "外送回款")
                        {
                            DataSet dsCvter = new DataSet();
                            DataTable dtTmp = payFlow.Copy();
                            if (dtTmp != null && dtTmp.Rows.Count > 0)
                            {
                                dsCvter.Tables.Add(dtTmp);
                            }
                            try
                            {
                                result = UploadSaleData2(dsCvter);
                                WriteLog("上传外送回款流水成功：单号[" + flowNo + "]");
                            }
                            catch (Exception ex)
                            {
                                result = false;
                                WriteLog("上传外送回款流水失败：单号[" + flowNo + "]");
                                WriteLog("详细错误信息：" + ex.Message);
                            }
                            if (result)
                            {
                                _bll.UpdateFlow(flowNo, _dbPath);
                                Thread.Sleep(500);
                            }
                        }
                        else if (des != "挂账回款")
                        {
                            if (saleFlow != null && payFlow != null && saleFlow.Rows.Count > 0 &&
                                payFlow.Rows.Count > 0)
                            {
                                ds.Tables.Add(saleFlow);
                                ds.Tables.Add(payFlow);
                                //如果有抽奖活动信息则添加，若无不添加
                                //抽奖活动信息
                                if (lottery != null && lottery.Rows.Count > 0)
                                {
                                    lottery.TableName = "Lottery";
                                    ds.Tables.Add(lottery);
                                }
                                //抽奖流失信息
                                if (lotteryLoss != null && lotteryLoss.Rows.Count > 0)
                                {
                                    lotteryLoss.TableName = "LotteryLoss";
                                    ds.Tables.Add(lotteryLoss);
                                }
                                if (dtNoAccSaleFlow != null && dtNoAccSaleFlow.Rows.Count > 0)
                                {
                                    dtNoAccSaleFlow.TableName = "NoAcc";
                                    ds.Tables.Add(dtNoAccSaleFlow);
                                }
                                try
                                {
                                    result = UploadSaleData(ds); //上传返回值
                                    if (result)
                                    {
                                        WriteLog("上传销售/收银流水成功：单号[" + flowNo + "]");
                                    }
                                    else
                                    {
                                        WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    result = false;
                                    WriteLog("上传销售流水失败：单号[" + flowNo + "]");
                                    WriteLog("详细错误信息：" + ex.Message);
                                }
                                if (result) //根据返回值处理
                                {
                                    _bll.UpdateFlow(flowNo, _dbPath);
                                    Thread.Sleep(500);
                                }
                            }
                        }
                        else
                        {
                            // As in DoWork, the account-payment path adds the sale table even when
                            // it has no rows.
                            if (saleFlow != null)
                            {
                                ds.Tables.Add(saleFlow);
                            }
                            if (payFlow != null && payFlow.Rows.Count > 0)
                            {
                                ds.Tables.Add(payFlow);
                            }
                            try
                            {
                                result = UploadSaleData(ds); //上传返回值
                                if (result)
                                {
                                    WriteLog("上传挂账回款流水成功：单号[" + flowNo + "]");
                                }
                                else
                                {
                                    WriteLog("上传挂账回款流水失败：单号[" + flowNo + "]");
                                }
                            }
                            catch (Exception ex)
                            {
                                result = false;
                                WriteLog("上传挂账回款流水失败：单号[" + flowNo + "]");
                                WriteLog("详细错误信息：" + ex.Message);
                            }
                            if (result) //根据返回值处理
                            {
                                _bll.UpdateFlow(flowNo, _dbPath);
                                Thread.Sleep(500);
                            }
                        }

                        if (ds != null)
                        {
                            ds.Dispose();
                        }
                        if (saleFlow != null)
                        {
                            saleFlow.Dispose();
                        }
                        if (payFlow != null)
                        {
                            payFlow.Dispose();
                        }
                    }
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
                //抽奖传输
                UploadWxShopAwardV3();

                // Reached even when some flows were skipped or failed, and the caller then reports
                // success.
                return true;
            }
            catch (Exception ex)
            {
                WriteLog("上传失败：" + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// 3.0版本处理和传输抽奖流水
        /// </summary>
        private void UploadWxShopAwardV3()
        {
            // Only shops that WeChatStoreHelper.IsWxShop3 accepts take part. Each lottery-loss row
            // becomes an AwardInfo, its shop ID is then overridden per openid from GetSubShopid,
            // and orders are grouped by shop ID so each shop gets one UpdateAwardNumberV3 call. A
            // failing group is logged and left unmarked while the other groups still run.
            string shopId = _bll.GetSystemValue("wx_shopid", _dbItemPath, "");
            if (WeChatStoreHelper.IsWxShop3(shopId))
            {
                //旧的 key
                string key = _bll.GetSystemValue("wxsf_privateSecretKey", _dbItemPath, "");
                //偏移量
                string privateSecretOffset = _bll.GetSystemValue("wxsf_privateSecretOffset", _dbItemPath, "");
                string apiwsdUrl = _bll.GetSystemValue("wsd_url", _dbItemPath, "");
                // member_code_test from the [weixin] section is lowercased, so "True" and "true"
                // are passed the same way.
                string isTestUrl = GetLocalSysParam("weixin", "member_code_test", "false", _initFile).ToLower();

                List<AwardInfo> listOrder = new List<AwardInfo>();
                List<string> flows = new List<string>();
                //先查询微信支付宝抽奖成功流失 后续会把订单也补充进去
                DataTable dtLossOrder = _bll.GetLotteryLoss("", _dbPath);
                List<string> openIds = new List<string>();
                //插入微信支付宝中奖流失数据
                for (int i = 0; i < dtLossOrder.Rows.Count; i++)
                {
                    AwardInfo order = new AwardInfo();
                    order.orderNo = dtLossOrder.Rows[i]["flow_no"].ToString();
                    order.cardId = dtLossOrder.Rows[i]["card_id"].ToString();
                    order.shopId = shopId;
                    order.lotteryActivityId = dtLossOrder.Rows[i]["lottery_activity_id"].ToString();
                    order.addTimes = SIString.TryInt(dtLossOrder.Rows[i]["git_value"].ToString());
                    order.openid = dtLossOrder.Rows[i]["openid"].ToString();
                    listOrder.Add(order);
                    flows.Add(dtLossOrder.Rows[i]["flow_no"].ToString());
                    openIds.Add(order.openid);
                }
                if (openIds.Count > 0)
                {
                    // Orders start with the local wx_shopid. Each returned shopid and openid pair
                    // reassigns all orders of that openid, and orders whose openid is not returned
                    // keep the local ID. Example: orders for openids X, X and Y, with X mapped to
                    // shop S, give two groups below: S with two orders and the local shop with
                    // one.
                    DataTable dtShopIds = GetSubShopid(openIds);
                    foreach (DataRow dr in dtShopIds.Rows)
                    {
                        string shopid = dr["shopid"].ToString();
                        string openid = dr["openid"].ToString();
                        List<AwardInfo> orders = listOrder.FindAll(e => e.openid == openid);
                        orders.ForEach(e => e.shopId = shopid);
                    }
                }

                string orderNo = "";
                if (listOrder.Count > 0)//有订单数据则抽奖插入
                {
                    var orderGroup = listOrder.GroupBy(e => e.shopId);
                    foreach (var data in orderGroup)
                    {
                        var shId = data.Key;
                        var orderList = data.ToList();
                        List<string> flowsTemp = new List<string>();//提交修改
                        flowsTemp.AddRange(orderList.Select(e => e.orderNo).ToList());
                        try
                        {
                            // orderNo is passed by ref, and the same variable is reused for every
                            // group, so each call sees whatever the previous group's call left in
                            // it.
                            if (WeChatStoreHelper.UpdateAwardNumberV3(orderList, shId, key, privateSecretOffset, apiwsdUrl, isTestUrl, ref orderNo))
                            {
                                // Local flags are set before the server-side UpdateLotteryLoss; if
                                // that second call throws, the catch logs it and the local rows
                                // stay marked.
                                _bll.UpdateAward(flowsTemp, true, _dbPath);
                                UpdateLotteryLoss(flowsTemp);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteLog("上传失败抽奖信息失败，shopid：" + shId + ",异常：" + ex.Message);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// 上传系统诊断信息数据
        /// </summary>
        private void UploadSystemCheckLog(DataTable dt)
        {
            // Runs on the task started by DoWork. For each row it looks for
            // systemUpdateLog\\fileName.zip, and rows without a file are skipped silently. The
            // status passed to updateUploadInfo becomes 1 before the upload, then 2 on success, 0
            // on a false reply, or 3 when the file is too large. Any exception stops the remaining
            // rows and is logged, and the finally block disposes the web service.
            LogWebService webService = null;
            try
            {
                webService = new LogWebService();  //上传日志的服务类库
                // The upload URL comes from item.db and is assigned to webService just before each
                // file is sent.
                string uploadLogUrl = _bll.GetUploadLogUrl(_dbItemPath);

                // rec_no is an optional column; without it an empty record number is sent.
                bool hasRec_No = dt.Columns.Contains("rec_no");
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    string filePath = Application.StartupPath + "\\systemUpdateLog" + "\\" + dt.Rows[row]["fileName"].ToString() + ".zip";
                    if (System.IO.File.Exists(filePath))
                    {
                        WriteLog("系统诊断信息上传开始");
                        System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                        // 52428800 bytes is 50 × 1024 × 1024, so a file of exactly 50 MB is still
                        // uploaded, and one byte more is refused.
                        if (fi.Length <= 52428800)//小于等于50MB
                        {
                            // Status 1 is written before the file is read and sent, so a row whose
                            // upload throws stays at 1 rather than going back to 0.
                            _bll.updateUploadInfo(dt.Rows[row]["fileName"].ToString(), dt.Rows[row]["pos"].ToString(), dt.Rows[row]["lockNum"].ToString(), _dbPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), 1);
                            byte[] buffer = GetBytesByPath(filePath);
                            webService.Url = uploadLogUrl;
                            //请求识别Id
                            string timeStamp = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                            string signStr = dt.Rows[row]["lockNum"].ToString() + dt.Rows[row]["pos"].ToString() + timeStamp;
                            //公钥
                            string publicKey =
                                "<RSAKeyValue><Modulus>jwDTGTipWmpJFo30j9taGaM5Be799yfEc7DB/t9OEAqygAgkBJPrFx7Kidpygf/djaaBgYfkQz0qd3fzTkARIaUCaMvVDpsy367lecCZKa1oWMHLIX17ac3wRYQvArgiBXsg83ycyYhcW4e8sA+9RX6Adxkl0qWosrEK4l7lbpM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                            string sqlVersion = this.GetSqlVersion();
                            int updateVersion = this.GetUpdateVersionNum();
                            // _branchNo must have at least four characters, because only its first
                            // four are used for the branch-name lookup; a shorter value makes
                            // Substring throw, and the catch below then ends the whole batch.
                            string branchName = this.GetBranchName(_branchNo.Substring(0, 4));
                            string recNo = string.Empty;
                            if (hasRec_No)
                            {
                                recNo = dt.Rows[row]["rec_no"].ToString().Trim();
                            }
                            bool boll = webService.UpLoadLogInfo(timeStamp, dt.Rows[row]["lockNum"].ToString(), dt.Rows[row]["pos"].ToString(), DllChecker.RsaEncryptStr(signStr, publicKey), dt.Rows[row]["fileName"].ToString(), buffer, "69", _bll.GetSystemValue("DataBase_Version", _dbItemPath, ""), sqlVersion, updateVersion, branchName, recNo);
                            if (boll)
                            {
                                _bll.updateUploadInfo(dt.Rows[row]["fileName"].ToString(), dt.Rows[row]["pos"].ToString(), dt.Rows[row]["lockNum"].ToString(), _dbPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), 2);
                                // upgrade holds '|'-separated numbers. For example, "12|15"
                                // becomes [12, 15], which is posted to
                                // UpgradeHistoryUploadSuccess; an empty field skips this call.
                                if (dt.Rows[row]["upgrade"].ToString().Length > 0)
                                {
                                    string[] arr = dt.Rows[row]["upgrade"].ToString().Split(new char[] { '|' });
                                    decimal[] upgradeNum = new decimal[arr.Length];
                                    for (int i = 0; i < arr.Length; i++)
                                    {
                                        upgradeNum[i] = SIString.TryDec(arr[i]);
                                    }
                                    this.apiService
                                        .CreateUpLoadApiService("UpgradeHistoryUploadSuccess")
                                        .AddPostData<List<decimal>>(upgradeNum.ToList()).Result<bool>();
                                }
                                // The notice goes to the branch in the row's branchNo column, not
                                // to this POS's _branchNo.
                                InsertMailMsg("系统提示", "系统诊断信息上传成功", dt.Rows[row]["branchNo"].ToString());
                                WriteLog("系统诊断信息上传完成");
                            }
                            else
                            {
                                _bll.updateUploadInfo(dt.Rows[row]["fileName"].ToString(), dt.Rows[row]["pos"].ToString(), dt.Rows[row]["lockNum"].ToString(), _dbPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), 0);
                            }
                        }
                        else
                        {
                            // Oversized packages are reported to the row's branch and marked 3
                            // without reading the file.
                            InsertMailMsg("系统提示", "系统诊断信息压缩包太大,请缩减.", dt.Rows[row]["branchNo"].ToString());
                            _bll.updateUploadInfo(dt.Rows[row]["fileName"].ToString(), dt.Rows[row]["pos"].ToString(), dt.Rows[row]["lockNum"].ToString(), _dbPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), 3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog("系统诊断信息上传失败：" + ex.Message);
            }
            finally
            {
                if (webService != null)
                {
                    webService.Dispose();
                    webService = null;
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory with one ReadBytes call; the length is cast to int,
        /// which the 50 MB check in UploadSystemCheckLog keeps well in range for that caller.
        /// </summary>
        public static byte[] GetBytesByPath(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            Byte[] bytes = br.ReadBytes((Int32)fs.Length);
            fs.Flush();
            fs.Close();
            return bytes;
        }

        /// <summary>
        /// 日志文件，每天一个文件，可删
        /// </summary>
        /// <param name="message"></param>
        public void WriteLog(string message)
        {
            try
            {
                // Messages longer than 1000 characters are replaced by a fixed network message
                // instead of being written.
                if (SIString.TryStr(message).Length > 1000)
                {
                    message = "网络连接不上！";
                }
                // One file per day, named trans plus yyyyMMdd, under transferLog in the
                // application base directory, appended in UTF-8. Every write failure is swallowed,
                // so logging never throws into its callers, including the worker thread and
                // ApiService.
                using (StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "transferLog"+"\\"+"trans" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true, Encoding.UTF8))
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
                    sw.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Up to three confirmations: one on any close, one only when the worker is in Running
        /// state, and one when GetFlow still returns pending flows. Cancelling any of them sets
        /// e.Cancel and keeps the form open.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult MsgboxResult = MessageBox.Show("是否退出当前传输程序？", _appTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (MsgboxResult == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            _isWorking = false;
            if (_threadWork != null)
            {
                // A worker that is sleeping between rounds, or in its 500 ms pauses, reports
                // WaitSleepJoin rather than Running, so this prompt appears only while the thread
                // is actively executing; either way the thread is then aborted.
                if (_threadWork.ThreadState == System.Threading.ThreadState.Running)
                {
                    MsgboxResult = MessageBox.Show("当前程序正在上传数据，请确定是否退出？", _appTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (MsgboxResult == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                _threadWork.Abort();
                _threadWork = null;
            }

            // MaxHisDay is whatever the last upload pass fetched, or 0 if no pass has reached that
            // point.
            DataTable dt = _bll.GetFlow(_dbPath, MaxHisDay);
            if (dt != null && dt.Rows.Count > 0)
            {
                MsgboxResult = MessageBox.Show("存在未上传的数据，请确定是否退出？", _appTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                if (MsgboxResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            _isCancel = true;
            // Goes through Close, so the Exit button faces the same prompts in
            // FormMain_FormClosing.
            this.Close();
        }

        #region 功能按钮
        private void btnLog_Click(object sender, EventArgs e)
        {
            // Opens the transferLog folder with the shell's default handler for folders.
            System.Diagnostics.Process.Start(Application.StartupPath + "\\transferLog");
        }

        //即时上传
        private void btnExec_Click(object sender, EventArgs e)
        {
            // _isWorking is cleared first, so an idle worker leaves its loop when its sleep ends.
            // If a round is in progress (Running state or _isUploading), the flag is restored and
            // the click does nothing else.
            _isWorking = false;
            btnExec.Enabled = false;
            if (_threadWork != null)
            {
                if (_threadWork.ThreadState == System.Threading.ThreadState.Running || _isUploading)
                {
                    MessageBox.Show("当前程序正在上传数据，请耐心等待1至2分钟再处理！", _appTitle);
                    btnExec.Enabled = true;
                    _isWorking = true;
                    return;
                }
            }

            // Runs synchronously on the UI thread, so the window does not respond until the pass
            // and the one-second pause after it finish.
            bool bOk = DoWorkAtOnce();

            System.Threading.Thread.Sleep(1000);
            if (bOk)
            {
                MessageBox.Show("即时处理完毕！", _appTitle);
            }
            else
            {
                MessageBox.Show("上传出错，请检查网络是否连接！", _appTitle);
            }

            btnExec.Enabled = true;
            // Restarting through btnStart_Click aborts the old worker, which may still be
            // sleeping, and starts a fresh thread whose first round begins immediately.
            btnStart_Click(null, null);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Any existing worker is aborted, whatever it is doing, before the new thread is
            // created, so _threadWork always refers to the latest DoWork thread.
            if (_threadWork != null)
            {
                _threadWork.Abort();
                _threadWork = null;
            }
            _threadWork = new Thread(new ThreadStart(DoWork));
            _threadWork.Start();

            WriteLog(string.Format("开启上传日志程序....{0}", DateTime.Now));
            btnStart.Enabled = false;
            btnStop.Enabled = true;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Clearing _isWorking is the real stop signal. If the worker is in Running state, only
            // a message is shown and the buttons stay as they are, but the cleared flag still ends
            // the loop at its next check. A sleeping worker exits when its sleep ends.
            _isWorking = false;
            if (_threadWork != null)
            {
                if (_threadWork.ThreadState == System.Threading.ThreadState.Running)
                {
                    MessageBox.Show("当前程序正在上传数据，请耐心等待1至2分钟再停止！", _appTitle);
                    return;
                }
            }

            WriteLog(string.Format("停止上传日志程序....{0}", DateTime.Now));
            btnStart.Enabled = true;
            btnStop.Enabled = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Two-click edit: the first click unlocks nudTimes, and the second writes the value to
            // transfer_time in the [pos] section and locks the box again. The worker picks up the
            // new value at its next sleep, and FormMain_Load reads it from the INI on the next
            // start.
            if (nudTimes.Enabled == true)
            {
                if (nudTimes.Value <= 0)
                {
                    nudTimes.Value = (decimal)1.0;
                }
                SetLocalSysParam("pos", "transfer_time", nudTimes.Value.ToString(), _initFile);
                nudTimes.Enabled = false;
            }
            else
            {
                nudTimes.Enabled = true;
            }
        }

        #endregion

        #region 系统语句

        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="strSection">段</param>
        /// <param name="strKey">键</param>
        /// <param name="strVal">值</param>
        /// <param name="strFilePath">文件路径</param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string strSection, string strKey, string strVal, string strFilePath);

        /// <summary>
        /// 读INI文件
        /// </summary>
        /// <param name="strSection">段</param>
        /// <param name="strKey">键</param>
        /// <param name="strDef">默认值</param>
        /// <param name="retVal">缓冲区</param>
        /// <param name="intSize">缓冲区大小</param>
        /// <param name="strfilePath">文件路径</param>
        /// <returns>取到字符数量</returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string strSection, string strKey, string strDef, StringBuilder retVal, int intSize, string strfilePath);

        //设置键值//最后一个参数是INI文件的路径
        public static long SetLocalSysParam(string section, string key, string value, string filePath)
        {
            // WritePrivateProfileString creates the INI file if it is missing and adds or replaces
            // the key; a nonzero return means success.
            return WritePrivateProfileString(section, key, value, filePath);
        }

        //读取键值//最后一个参数是INI文件的路径
        public static string GetLocalSysParam(string section, string key, string def, string filePath)
        {
            // The 255-character buffer caps the returned text, so longer values come back
            // truncated. When the section or key is missing, def is copied into the buffer
            // instead.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, def, temp, 255, filePath);
            return temp.ToString();
        }
        #endregion
        private void timerDisplay_Tick(object sender, EventArgs e)
        {
            // The timer stops itself on its first tick, so this hides the form only once, right
            // after startup.
            timerDisplay.Stop();
            timerDisplay.Enabled = false;
            this.Visible = false;
        }

        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            // Minimizing hides the form entirely; with ShowInTaskbar false, double-clicking the
            // tray icon is the way to bring it back.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
            }
        }

        private string GetBranchName(string branchNo)
        {
            // Each helper from here down builds one named call with CreateUpLoadApiService, adds
            // query values with AddPrameter or a body with AddPostData, and returns what Result
            // gives back. None of them catches exceptions, so failures reach the caller's try
            // block.
            var result = this.apiService
                .CreateUpLoadApiService("GetBranchName")
                .AddPrameter("branchNo", branchNo).Result<string>();
            return result;
        }
        /// <summary>
        /// 消息中心
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="msg">内容</param>
        /// <param name="toBranch">目的机构</param>
        /// <returns></returns>
        private void InsertMailMsg(string title, string msg, string toBranch)
        {
            // Title and message are sent as a two-item list in the post body, in that order, while
            // the target branch is sent as a parameter.
            List<string> datas = new List<string>()
            {
                title,
                msg
            };
            this.apiService.CreateUpLoadApiService("InsertMailMsg")
                .AddPrameter("toBranch", toBranch)
                .AddPostData<List<string>>(datas).Result();
        }
        private string GetSqlVersion()
        {
            var result = this.apiService
                .CreateUpLoadApiService("GetSqlVersion")
                .Result<string>();
            return result;
        }
        private int GetUpdateVersionNum()
        {
            var result = this.apiService
                .CreateUpLoadApiService("GetUpdateVersionNum")
                .Result<int>();
            return result;
        }

        /// <summary>
        /// 修改抽奖活动为3.0公众号做的抽奖
        /// </summary>
        /// <param name="flows">流水号</param>
        /// <returns></returns>
        private bool UpdateLotteryLoss(List<string> flows)
        {
            // Receives the flow numbers of one shop group after UpdateAwardNumberV3 succeeded for
            // that group.
            return this.apiService
                .CreateUpLoadApiService("UpdateLotteryLoss")
                .AddPostData(flows).Result<bool>();
        }

        /// <summary>
        /// 上传POS机前台对账交易统计数据
        /// </summary>
        /// <param name="dsAccount">对账数据集</param>
        /// <returns>true成功;false失败</returns>
        private bool UploadPosAccount(DataSet dsAccount)
        {
            bool result = this.apiService
                .CreateUpLoadApiService("UploadPosAccount")
                .AddPostData<DataSet>(dsAccount).Result<bool>();
            return result;
        }

        /// <summary>
        /// 上传POS机前台功能使用统计数据
        /// </summary>
        /// <param name="dtFuncRecord">功能使用记录数据表</param>
        /// <returns>true成功;false失败</returns>
        private bool UploadPosFuncOper(DataTable dtFuncRecord)
        {
            bool result = this.apiService
                .CreateUpLoadApiService("UploadPosFuncOper")
                .AddPostData<DataTable>(dtFuncRecord).Result<bool>();
            return result;
        }


        private bool UploadSaleData(DataSet ds)
        {
            // Carries the full sale DataSet with its sale, pay and optional Lottery, LotteryLoss
            // and NoAcc tables; UploadSaleData2 below receives only the pay-flow copy used for
            // delivery-payment flows.
            bool result = this.apiService
                .CreateUpLoadApiService("UploadSaleData")
                .AddPostData<DataSet>(ds)
                .Result<bool>();
            return result;
        }
        private bool UploadSaleData2(DataSet ds)
        {
            bool result = this.apiService
                .CreateUpLoadApiService("UploadSaleData2")
                .AddPostData<DataSet>(ds)
                .Result<bool>();
            return result;
        }
        /// <summary>
        /// 获取用户对应的总部openid去查询支付宝shopid
        /// </summary>
        /// <param name="openIds">会员openid</param>
        /// <returns>用户openid对应的总部shopid和openid的datatable</returns>
        public DataTable GetSubShopid(List<string> openIds)
        {
            // The returned table must have shopid and openid columns, which UploadWxShopAwardV3
            // reads to reassign orders.
            DataTable result = this.apiService
                .CreateUpLoadApiService("GetSubShopid")
                .AddPostData<List<string>>(openIds)
                .Result<DataTable>();
            return result;
        }
        public string UploadMaxDays()
        {
            // The answer is text; callers convert it with TryInt and treat an empty answer as 0.
            return this.apiService.CreateUpLoadApiService("UploadMaxDays").Result<string>();
        }

        public void UploadCavResolve(string branchNo, string posId)
        {
            // Called when GetCavWithPayFlow finds no local CAV details; branch and POS are sent as
            // parameters, and the reply is not inspected.
            this.apiService
                .CreateUpLoadApiService("UploadCavResolve")
                .AddPrameter("branchNo", branchNo)
                .AddPrameter("posId", posId)
                .Result();
        }

        public void UploadCavData(List<CavDetail> listCav)
        {
            // The detail list is sent as the post body, and the reply is not inspected.
            this.apiService
                .CreateUpLoadApiService("UploadCavData")
                .AddPostData<List<CavDetail>>(listCav)
                .Result();
        }

        //批量操作重传
        private void btnReupload_Click(object sender, EventArgs e)
        {
            // The dialog gets the same apiService instance; this button is visible only when
            // bwParam_DoWork found a re_upload_flag later than the current time.
            using (FrmReupload frm = new FrmReupload(this.apiService))
            {
                frm.ShowDialog();
            }
        }
    }
}
