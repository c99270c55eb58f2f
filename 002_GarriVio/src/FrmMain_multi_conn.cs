/*
 * Connects to the main database and loads configuration into GlobalVar, then drives the main form
 * of a data-transfer service between that database and a stocktaking handheld. The constructor
 * opens the server connection, and for SXpdType values other than "SX3500", "SX3700" and "SX3700+"
 * it also opens a local Access file. FrmMain_Load shows or hides controls by AppVersion and
 * SXpdType, fills the branch and warehouse lists and restores the saved selection. The start
 * button runs Deal once and then on a timer. The download button imports items and bills on a
 * worker thread that reports progress through the Invoke-marshalled setters. The branch and
 * warehouse choices are kept in the fields and in GlobalVar, and are saved to the config before
 * each transfer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using GarriVio.Com;
using GarriVio.Mod;
using GarriVio.Bll;
using GarriVio.AccessBll;

namespace GarriVio
{
    public partial class FrmMain : FrmParent
    {
        /// <summary>
        /// Cleared by tmMainDeal_Tick and set again only by btnStop_Click. Once the service has
        /// run, FrmMain_FormClosing refuses to close until Stop is pressed.
        /// </summary>
        bool allowClose = true;
        /// <summary>
        /// Every branch row from BranchBll.GetBranchInfo. It is loaded once in FrmMain_Load and
        /// filtered again on each branch change to fill the warehouse list.
        /// </summary>
        List<BranchInfo> _listBranch;
        /// <summary>
        /// Selected warehouse number. DownBaseData reads it from the worker thread to pick which
        /// items to import.
        /// </summary>
        string branch_no = "";
        /// <summary>
        /// Selected organisation number. DownBaseData passes it to BillBll.GetPdBillNo.
        /// </summary>
        string branch = "";
        /// <summary>
        /// Everything before InitializeComponent runs inside the try. Any early return or caught
        /// exception skips InitializeComponent and the title and interval setup at the end of the
        /// constructor.
        /// </summary>
        public FrmMain()
        {
            try
            {
                bool isConnectDb = false;
                // Server, port, database name and credentials all come from the config through
                // Gfunc.GetConfigValue, with the second argument as the fallback.
                string db_Server = Gfunc.GetConfigValue("DbServer", "");
                string db_Port = Gfunc.GetConfigValue("DbPort", "");

                string ServerUser = Gfunc.GetConfigValue("DbUser", "starishop");

                // If DbPass still holds the fixed default literal, that literal is used as-is. Any
                // other value is treated as DES-encrypted and decrypted. The result is only stored
                // for the external tool launched by btnDowndata_Click.
                string ServerPassWord = Gfunc.GetConfigValue("DbPass", "DEFAULT_DB_PASSWORD") == "DEFAULT_DB_PASSWORD" ? "DEFAULT_DB_PASSWORD" : Gfunc.DESDecrypt(Gfunc.GetConfigValue("DbPass", "DEFAULT_DB_PASSWORD"));

                string db_Name = Gfunc.GetConfigValue("DbName", "");
                string db_User = Gfunc.GetConfigValue("DbUser", "");
                // This value, decrypted, is the password actually used for the connection below.
                string db_Pass = Gfunc.DESDecrypt(Gfunc.GetConfigValue("DbPass", ""));

                // Opens the shared connection on Gfunc.db. Every BLL call in this form depends on
                // it.
                isConnectDb = Gfunc.db.dbConnect(db_Server, db_Port, db_Name, db_User, db_Pass, GlobalVar.ProductID);

                if (!isConnectDb)
                {
                    MessageBox.Show("数据库连接失败,程序退出！", GlobalVar.AppTitle);
                    Application.Exit();
                    return;
                }

                // The handler is registered only after a successful connect, so ApplicationExit
                // closes a connection that was actually opened.
                Application.ApplicationExit += ApplicationExit;

                //加载配置文件
                GlobalVar.Db = db_Name;
                GlobalVar.ServerPort = db_Port;
                GlobalVar.ServerIp = db_Server;
                GlobalVar.ServerUser = ServerUser;
                GlobalVar.ServerPassWord = ServerPassWord;

                // These settings steer the rest of the form. AppVersion and SXpdType choose the
                // visible buttons and the upload path, and PDType decides whether Deal runs the CR
                // step.
                GlobalVar.AppVersion = Gfunc.GetConfigValue("Version", "");
                GlobalVar.PDType = Gfunc.GetConfigValue("PDType", "1");
                GlobalVar.MOType = Gfunc.GetConfigValue("MOType", "1");
                GlobalVar.PriceDown = Gfunc.GetConfigValue("PriceDown", "0");
                GlobalVar.StoreDown = Gfunc.GetConfigValue("StoreDown", "0");
                GlobalVar.SXpdType = Gfunc.GetConfigValue("SXpdType", "SX3700");
                GlobalVar.SXpdCOM = Gfunc.GetConfigValue("SXpdCOM", "NONE");
                GlobalVar.SXpdBT = Gfunc.GetConfigValue("SXpdBT", "");
                GlobalVar.SXpdNum = Gfunc.GetConfigValue("SXpdNum", "");
                GlobalVar.AllowSubNo = Gfunc.GetConfigValue("AllowSubNo", "0");
                // An empty Version setting stops construction with a message. Unlike the
                // connection failures, this path does not call Application.Exit.
                if (string.IsNullOrEmpty(GlobalVar.AppVersion))
                {
                    MessageBox.Show("读取版本信息失败！！", GlobalVar.AppTitle);
                    return;
                }
                else
                {
                    // For any other handheld type, sub-numbers are forced off and data goes
                    // through the local Access file SCANINFO.mdb in the startup folder. If that
                    // file cannot be opened, the application exits.
                    if (GlobalVar.SXpdType.Trim() != "SX3500" && GlobalVar.SXpdType.Trim() != "SX3700" && GlobalVar.SXpdType.Trim() != "SX3700+")
                    {
                        GlobalVar.AllowSubNo = "0";
                        //ACCESS数据库
                        string accessdbFile = Application.StartupPath + "\\SCANINFO.mdb";
                        isConnectDb = Gfunc.accessDb.dbConnect(accessdbFile);
                        if (!isConnectDb)
                        {
                            MessageBox.Show("ACCESS数据库连接失败,程序退出！", GlobalVar.AppTitle);
                            Application.Exit();
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("打开窗体出现异常:" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
                return;
            }

            InitializeComponent();

            // The version text is put in front of the designer title. cmbTime starts at its first
            // entry, 5 minutes.
            lblTitle.Text = GlobalVar.AppVersion + lblTitle.Text;
            cmbTime.SelectedIndex = 0;
        }

        // （本地）数据库连接的关闭信息。
        public void ApplicationExit(object sender, EventArgs e)
        {
            try
            {
                // Any error while closing is swallowed, so shutdown always continues.
                Gfunc.db.Close();
            }
            catch { }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            btnStop.Enabled = false;
            lblStatus.Text = "";
            // The && short-circuits, so PriceGrant is read only after GetPriceGrant returns true.
            // If GetPriceGrant fails, or the grant's first character is "1", the user can choose
            // the PriceDown option. Otherwise PriceDown is forced to "1", saved and hidden.
            if (!LoginBll.GetPriceGrant() || GlobalVar.PriceGrant.Substring(0, 1) == "1")
            {
                ckb1.Checked = GlobalVar.PriceDown == "1";
                ckb1.Visible = true;
            }
            else
            {
                GlobalVar.PriceDown = "1";
                Gfunc.SaveConfigValue("PriceDown", "1");
                ckb1.Checked = true;
                ckb1.Visible = false;
            }

            try
            {
                int pbartNUM = 0;
                string barcutnum;
                // The barcode-trim controls exist only for this AppVersion. The SXpdType checks
                // inside then hide them again for SX3500 and SX3700-family handhelds.
                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4")) //服装 
                {//增加截取条码后几位的功能
                    chkBarCut.Visible = true;
                    txbNum.Visible = true;
                    lblTip.Visible = true;
                    btnUpdata.Visible = false;
                    btnDowndata.Visible = false;
                    chkBarCut.Checked = Gfunc.GetConfigValue("BarCutFlag", "0") == "1";
                    barcutnum = Gfunc.GetConfigValue("BarCutNum", "0");
                    // TryParse leaves 0 on failure, so an unreadable BarCutNum setting shows as
                    // "0".
                    int.TryParse(barcutnum, out pbartNUM);
                    txbNum.Text = pbartNUM.ToString();
                    //当选中的为SX3500时，增加截取条码功能，隐藏服务启动、停止、时间设置、启动按钮显示为数据传输
                    if (GlobalVar.SXpdType.Trim() == "SX3500")
                    {
                        chkBarCut.Visible = false;
                        txbNum.Visible = false;
                        lblTip.Visible = false;
                        label4.Visible = false;
                        cmbTime.Visible = false;
                        btnStart.Enabled = false;
                        btnStop.Enabled = false;
                        button1.Text = "数据传输";
                        btnDown.Enabled = false;
                        btnDowndata.Visible = false;
                        btnUpdata.Visible = false;
                    }
                    //当选中SX3700时，隐藏截取条码、数据传输等按钮显示为数据的下传和上传
                    if (GlobalVar.SXpdType.Trim() == "SX3700" || GlobalVar.SXpdType.Trim() == "SX3700+")
                    {
                        chkBarCut.Visible = false;
                        txbNum.Visible = false;
                        lblTip.Visible = false;
                        label4.Visible = false;
                        cmbTime.Visible = false;
                        btnStart.Enabled = false;
                        btnStop.Enabled = false;
                        button1.Text = "数据传输";
                        btnDown.Visible = false;
                        btnStart.Visible = false;
                        btnStop.Visible = false;
                        button1.Visible = false;
                        btnUpdata.Visible = true;
                        btnDowndata.Visible = true;
                        ckb1.Visible = false;
                    }
                }
                else
                {
                    chkBarCut.Visible = false;
                    txbNum.Visible = false;
                    lblTip.Visible = false;
                    btnUpdata.Visible = false;
                    btnDowndata.Visible = false;
                    if (GlobalVar.SXpdType.Trim() == "SX3500")
                    {
                        label4.Visible = false;
                        cmbTime.Visible = false;
                        btnStart.Enabled = false;
                        btnStop.Enabled = false;
                        button1.Text = "数据传输";
                        btnDown.Enabled = false;
                        btnDowndata.Visible = false;
                        btnUpdata.Visible = false;
                    }
                    if (GlobalVar.SXpdType.Trim() == "SX3700" || GlobalVar.SXpdType.Trim() == "SX3700+")
                    {
                        label4.Visible = false;
                        cmbTime.Visible = false;
                        btnDown.Visible = false;
                        btnStart.Visible = false;
                        btnStop.Visible = false;
                        button1.Visible = false;
                        btnUpdata.Visible = true;
                        btnDowndata.Visible = true;
                        ckb1.Visible = false;
                    }
                }
                // Branch data is loaded after the visibility setup, so a failure here leaves the
                // chosen layout but empty lists. The catch below logs it.
                _listBranch = BranchBll.GetBranchInfo();

                cmbBranch.DataSource = BranchBll.GetListMaxBranch(_listBranch);
                cmbBranch.DisplayMember = "Branch_name";
                cmbBranch.ValueMember = "Branch_no";
                // Called directly because setting DataSource may not raise the event with a usable
                // selection. The handler ignores its arguments, and this call fills the warehouse
                // list for the first branch.
                cmbBranch_SelectedIndexChanged(null, null);

                string lastBranchNo = Gfunc.GetConfigValue("BranchNo", "");
                string lastStockNo = Gfunc.GetConfigValue("StockNo", "");
                // The saved branch is restored only if it is still in the list. Setting
                // SelectedValue raises cmbBranch_SelectedIndexChanged, which rebuilds the
                // warehouse list and selects its first entry. Because of that, the saved warehouse
                // must be applied afterwards.
                if (!string.IsNullOrEmpty(lastBranchNo) && cmbBranch.Items.Cast<BranchInfo>().Any(b => Convert.ToString(b.Branch_no) == lastBranchNo))
                {
                    cmbBranch.SelectedValue = lastBranchNo;
                    if (!string.IsNullOrEmpty(lastStockNo))
                        cmbStoreBranch.SelectedValue = lastStockNo;
                }

                // If either combo has no selection, ToString on the null SelectedValue throws, and
                // the catch logs the failure.
                branch_no = cmbStoreBranch.SelectedValue.ToString();
                branch = cmbBranch.SelectedValue.ToString();
                GlobalVar.Stock_no = branch_no;
                GlobalVar.BranchNo = branch;
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("窗体加载失败:" + ex.Message);
            }
        }

        /// <summary>
        /// The branch field and the warehouse list change together. Each branch change resets the
        /// warehouse to the first child of that branch.
        /// </summary>
        private void cmbBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbBranch.SelectedValue == null)
                return;

            // This local shadows the field, so the field is set through this.branch.
            string branch = cmbBranch.SelectedValue.ToString();
            this.branch = branch;
            // If the new branch has no child warehouses, the list is empty and branch_no keeps its
            // previous value.
            cmbStoreBranch.DataSource = BranchBll.ListSonBranch(_listBranch, branch);
            cmbStoreBranch.DisplayMember = "Branch_name";
            cmbStoreBranch.ValueMember = "Branch_no";
            if (cmbStoreBranch.Items.Count > 0)
            {
                cmbStoreBranch.SelectedIndex = 0;
                branch_no = cmbStoreBranch.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Cancelling here keeps the form open, which in turn keeps the timer alive while the
        /// service is running.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!allowClose)
            {
                MessageBox.Show("必须停止服务，才能退出程序。", GlobalVar.AppTitle);
            }
            e.Cancel = !allowClose;
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the message loop, so closing the form shuts down the application even when it
            // was hidden to the tray.
            Application.Exit();
        }

        //下载基础资料
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks that the shared connection opened in the constructor is still marked as
                // open before any work starts.
                if (!Gfunc.db.IsConnection)
                {
                    MessageBox.Show("数据库连接失败！", GlobalVar.AppTitle);
                    return;
                }

                string errMsg = string.Empty;
                if (!ValidateDownInput(ref errMsg))
                {
                    MessageBox.Show(errMsg, GlobalVar.AppTitle);
                    return;
                }

                // The button is disabled until DownBaseData finishes. On success it is re-enabled
                // from the worker thread through SetBtnDownEnabled.
                btnDown.Enabled = false;
                lblStatus.Visible = true;

                // The import runs off the UI thread so the form keeps repainting. Every control
                // update from it goes through the Invoke-based setters below.
                System.Threading.Thread thread = new System.Threading.Thread(DownBaseData);
                thread.Name = "download";
                thread.Start();
                return;

            }
            catch (Exception ex)
            {
                btnDown.Enabled = true;
                lblStatus.Visible = false;
                Gfunc.WriteLog("同步基础资料失败：" + ex.Message);
                MessageBox.Show("同步基础资料失败", GlobalVar.AppTitle);

            }
        }

        //启动服务
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                string errMsg = string.Empty;
                if (!ValidateStartInput(ref errMsg))
                {
                    MessageBox.Show(errMsg, GlobalVar.AppTitle);
                    return;
                }

                // BeforUpDatas validates the trim length and saves the branch and warehouse. A
                // false result stops the start without changing any control.
                if (!BeforUpDatas())
                    return;

                #region 启动服务

                // The selection controls are locked while the service runs, so the values saved
                // above stay in effect for every tick.
                btnDown.Enabled = false;
                btnStart.Enabled = false;
                button1.Enabled = false;
                btnStop.Enabled = true;
                cmbTime.Enabled = false;
                cmbBranch.Enabled = false;
                cmbStoreBranch.Enabled = false;
                chkBarCut.Enabled = false;
                txbNum.Enabled = false;
                // One pass runs immediately and synchronously on the UI thread. The timer then
                // repeats it.
                tmMainDeal_Tick(null, null);
                tmMainDeal.Enabled = true;

                // cmbTime holds minutes. For example, choosing "15" gives 15 * 60 * 1000 = 900000
                // ms between ticks.
                int interval = Gfunc.ParseInt(cmbTime.Text, 1) * 60 * 1000;
                tmMainDeal.Interval = interval;
                tmMainDeal.Start();
                #endregion
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("启动服务：" + ex.Message);
                MessageBox.Show("启动服务失败", GlobalVar.AppTitle);
            }
        }

        /// <summary>
        /// Checks and saves the transfer settings before each run. It returns false only when the
        /// trim length is out of range.
        /// </summary>
        private bool BeforUpDatas()
        {
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
            {//思迅eShop服装管理系统4版本才有截取条码位数
                if (chkBarCut.Checked)
                {
                    string num = string.Empty;
                    int pbarCutNum = 0;
                    num = txbNum.Text;
                    // KeyPress admits only digits, so a negative value cannot be typed, but a
                    // length over 20 can. For example, "25" is rejected with focus returned to the
                    // box, while "8" sets CutNum to 8. A number too large for int fails TryParse
                    // and is read as 0.
                    int.TryParse(num, out pbarCutNum);
                    if (pbarCutNum > 20 || pbarCutNum < 0)
                    {
                        MessageBox.Show("截取条码位数不正确，请重新输入！", GlobalVar.AppTitle);
                        txbNum.Focus();
                        return false;
                    }
                    GarriVio.Com.GlobalVar.CutNum = pbarCutNum;
                }
                else
                {GarriVio.Com.GlobalVar.CutNum = 0;}
            }

            // The trim settings are saved for every AppVersion, even those that hide the controls.
            Gfunc.SaveConfigValue("BarCutFlag", chkBarCut.Checked ? "1" : "0");
            Gfunc.SaveConfigValue("BarCutNum", txbNum.Text.Trim());

            //保存所选机构仓库基本信息
            GlobalVar.BranchNo= cmbBranch.SelectedValue.ToString();
            GlobalVar.Stock_no= cmbStoreBranch.SelectedValue.ToString();
            Gfunc.SaveConfigValue("BranchNo", GlobalVar.BranchNo);
            Gfunc.SaveConfigValue("StockNo", GlobalVar.Stock_no);
            return true;
        }

        //停止服务
        private void btnStop_Click(object sender, EventArgs e)
        {
            btnDown.Enabled = true;
            btnStart.Enabled = true;
            button1.Enabled = true;
            btnStop.Enabled = false;
            cmbTime.Enabled = true;
            cmbBranch.Enabled = true;
            cmbStoreBranch.Enabled = true;
            // Re-allows closing, which tmMainDeal_Tick had blocked.
            allowClose = true;
            tmMainDeal.Enabled = false;

            chkBarCut.Enabled = true;
            // The trim length box follows the checkbox, matching chkBarCut_CheckedChanged.
            if (chkBarCut.Checked) { txbNum.Enabled = true; } else { txbNum.Enabled = false; }

            tmMainDeal.Stop();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        //基础资料下载
        public void DownBaseData()
        {
            try
            {
                //进度条
                SetSatuesText("正在下载基础资料...");
                SetProgressBarVisible(true);

                //商品信息
                List<ItemInfo> litems = ItemInfoBll.GetItemListByBranchNo(branch_no);

                SetProgressMaxValue(litems.Count);
                SetProgressValue(0);
                SetProgressValueDelegate updateProgressCallback = new SetProgressValueDelegate(this.SetProgressValue);

                // For the listed versions combined with an SX3500 or SX3700 handheld, nothing is
                // imported into Access. For every other case the items are written through
                // ItemInfoAccessBll, which reports each step through the callback.
                if ((GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
                    || GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4")
                    || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
                    || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") //商业 
                    || GlobalVar.AppVersion.Equals("思迅eShop服装5") //服装 
                    || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") //考拉母婴管理6
                    || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") //小象称重管理系统5
                    || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5") //美丽管家管理系统5.5
                    ) && (GlobalVar.SXpdType.Trim() == "SX3500" || GlobalVar.SXpdType.Trim() == "SX3700"))
                {
                    btnDown.Enabled = false;
                }
                else
                    ItemInfoAccessBll.ImportItemList(litems, updateProgressCallback);

                SetSatuesText("完成基础数据下载！");
                //预盘单据
                if (!GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
                    && !GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4")
                    && !GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
                    && !GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") //商业 
                    && !GlobalVar.AppVersion.Equals("思迅eShop服装5") //服装 
                    && !GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") //考拉母婴管理6
                    && !GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") //小象称重管理系统5
                    && !GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5") //美丽管家管理系统5.5
                        || !(GlobalVar.SXpdType.Trim() == "SX3500") && !(GlobalVar.SXpdType.Trim() == "SX3700"))//若是3500或3700则不需要下载盘点单信息
                {
                    SetProgressValue(0);
                    SetSatuesText("开始执行预盘单数据下载..");
                    // Bills are fetched by the organisation number in branch, not by the
                    // warehouse.
                    DataTable dt = BillBll.GetPdBillNo(branch);
                    SetProgressMaxValue(dt.Rows.Count);
                    BillAccessBll.ImportBillList(dt, updateProgressCallback);

                    SetSatuesText("完成预盘单数据下载！");
                }
                // Leaves the final status text on screen for one second before the progress
                // widgets are hidden.
                System.Threading.Thread.Sleep(1000);
                SetSatuesVisible(false);
                SetProgressBarVisible(false);
                SetBtnDownEnabled(true);
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("下载基础资料：" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        /// <summary>
        /// Each setter follows the same pattern. When called off the UI thread, it re-invokes
        /// itself through Invoke, which blocks the worker until the UI thread has applied the
        /// value. On the UI thread it sets the property directly.
        /// </summary>
        private void SetProgressValue(int value)
        {
            if (this.progressBar1.InvokeRequired)
            {
                SetProgressValueDelegate updateProgressCallback = new SetProgressValueDelegate(this.SetProgressValue);

                this.Invoke(updateProgressCallback, new object[] { value });
            }
            else
            {
                progressBar1.Value = value;
            }
        }

        /// <summary>
        /// Called with the row count before each import phase, so the value passed through
        /// SetProgressValue stays within range.
        /// </summary>
        private void SetProgressMaxValue(int value)
        {
            if (this.progressBar1.InvokeRequired)
            {
                SetProgressMaxValueDelegate setMaxCallback = new SetProgressMaxValueDelegate(this.SetProgressMaxValue);
                this.Invoke(setMaxCallback, new object[] { value });
            }
            else
            {
                progressBar1.Maximum = value;
            }
        }

        private void SetSatuesText(string text)
        {
            if (this.lblStatus.InvokeRequired)
            {
                SetSatuesTextDelegate setSatuesCallback = new SetSatuesTextDelegate(this.SetSatuesText);
                this.Invoke(setSatuesCallback, new object[] { text });
            }
            else
            {
                lblStatus.Text = text;
            }
        }

        private void SetSatuesVisible(bool flag)
        {
            if (this.lblStatus.InvokeRequired)
            {
                SetSatuesVisibleDelegate setVisibleCallback = new SetSatuesVisibleDelegate(this.SetSatuesVisible);
                this.Invoke(setVisibleCallback, new object[] { flag });
            }
            else
            {
                lblStatus.Visible = flag;
            }
        }

        private void SetProgressBarVisible(bool flag)
        {
            if (this.progressBar1.InvokeRequired)
            {
                SetProgressBarVisibleDelegate setVisibleCallback = new SetProgressBarVisibleDelegate(this.SetProgressBarVisible);
                this.Invoke(setVisibleCallback, new object[] { flag });
            }
            else
            {
                progressBar1.Visible = flag;
            }
        }

        /// <summary>
        /// Last step of a successful DownBaseData. It lets the user start another download.
        /// </summary>
        private void SetBtnDownEnabled(bool flag)
        {
            if (this.btnDown.InvokeRequired)
            {
                SetBtnDownEnabledDelegate setSatuesCallback = new SetBtnDownEnabledDelegate(this.SetBtnDownEnabled);
                this.Invoke(setSatuesCallback, new object[] { flag });
            }
            else
            {
                btnDown.Enabled = flag;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the window does not respond while Deal is working. Close,
        /// Exit, Download, Start and Stop are all blocked during that time.
        /// </summary>
        private void tmMainDeal_Tick(object sender, EventArgs e)
        {
            allowClose = btnExit.Enabled = btnDown.Enabled = btnStart.Enabled = btnStop.Enabled = false;

            try
            {
                Gfunc.WriteLog("开始执行数据转存处理...");
                // Failures are only logged. The next tick tries again with the same settings.
                Deal();
                Gfunc.WriteLog("完成执行数据转存处理...");
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("执行数据转存处理异常：" + ex.Message);
            }

            // Only Stop and Exit come back. Start and Download stay disabled until Stop is
            // pressed.
            btnStop.Enabled = btnExit.Enabled = true;
        }

        /// <summary>
        /// Transfers bill types in a fixed order: PI and RO through TransPmMater, MO, SO, then CR
        /// when PDType is "1", and finally the price collection. The first step that returns false
        /// ends the pass, and the remaining steps wait for the next tick.
        /// </summary>
        private bool Deal()
        {
            bool deal = false;
            deal = BillBll.TransPmMater("PI");
            if (!deal)
                return false;

            deal = BillBll.TransPmMater("RO");
            if (!deal)
                return false;

            deal = BillBll.TransIMMater("MO");
            if (!deal)
                return false;

            deal = BillBll.TransSOMater("SO");
            if (!deal)
                return false;

            // With PDType "1", stocktake data is handled as a CR bill in this sequence. With any
            // other value this step is skipped.
            if (GlobalVar.PDType.Equals("1"))//1：盘点按货品与仓库按其它入库处理
            {
                deal = BillBll.TransPDMater("CR");
                if (!deal)
                    return false;
            }

            //处理价格
            deal = BillBll.GetPriceCollect();
            if (!deal)
                return false;

            return true;
        }


        /// <summary>
        /// Applies the branch and warehouse checks first, then the interval check. When the first
        /// check fails, its message is the one returned.
        /// </summary>
        private bool ValidateStartInput(ref string errMsg)
        {
            if (!ValidateDownInput(ref errMsg))
                return false;

            if (cmbTime.SelectedIndex < 0)
            {
                errMsg = "请选择自动处理的时间间隔！";
            }
            return string.IsNullOrEmpty(errMsg);
        }

        /// <summary>
        /// Reports only the first missing selection. The branch is checked before the warehouse.
        /// </summary>
        private bool ValidateDownInput(ref string errMsg)
        {
            if (cmbBranch.SelectedIndex < 0)
            {
                errMsg = "请选择机构！";
            }
            else if (cmbStoreBranch.SelectedIndex < 0)
            {
                errMsg = "请选择仓库！";
            }
            return string.IsNullOrEmpty(errMsg);
        }

        #region 窗体处理事件

        /// <summary>
        /// The tray icon toggles the hidden window. Switching TopMost on and then off brings the
        /// restored window to the front without keeping it pinned there.
        /// </summary>
        private void ntfMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!this.Visible)//如果窗口不可以见
            {
                this.Visible = true;//使窗口可见
                this.TopMost = true;//使窗口位于顶端
                this.WindowState = FormWindowState.Normal;
                this.TopMost = false;//取消窗口的顶端位置
            }
            else//如果窗口可见
            {
                this.Visible = false;//隐藏窗口
            }
        }

        private void FrmMain_Resize(object sender, EventArgs e)
        {
            //如果是进行了最小化操作
            if (this.WindowState == FormWindowState.Minimized)
            {
                // Minimising hides the form from the taskbar. Only the tray icon double-click
                // brings it back.
                this.Visible = false;
            }
        }

        private void cmbStoreBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection, where SelectedValue is null, is ignored.
            if (cmbStoreBranch.SelectedValue == null)
                return;
            // The field and GlobalVar.Stock_no are kept in step. DownBaseData reads the first, and
            // btnDowndata_Click reads the second.
            branch_no = cmbStoreBranch.SelectedValue.ToString();
            GlobalVar.Stock_no = branch_no.ToString();
        }
        #endregion

        private void btnLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the "log" folder next to the executable in Explorer. If the folder does
                // not exist, nothing happens.
                string path = AppDomain.CurrentDomain.BaseDirectory;
                if (!string.IsNullOrEmpty(path) && path.Trim() != "")
                {
                    path += "log";
                    if (System.IO.Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start("explorer.exe", path);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开日志文件夹失败：" + ex.Message);
            }
        }

        private void chkBarCut_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBarCut.Checked)
            { txbNum.Enabled = true; }
            else
            { txbNum.Enabled = false; }
        }

        private void txbNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every character is marked handled first, and only '0' to '9' are let through to the
            // box.
            e.Handled = true;
            if (e.KeyChar >= '0' && e.KeyChar <= '9')//判断是否是数字
            { e.Handled = false; }
        }

        /// <summary>
        /// Selecting the whole value on entry means a typed digit replaces the old length instead
        /// of being added to it.
        /// </summary>
        private void txbNum_Enter(object sender, EventArgs e)
        { txbNum.SelectAll(); }

        private void button1_Click(object sender, EventArgs e)
        {
            // Shares the validation and saving with btnStart_Click. A bad trim length stops the
            // manual transfer as well.
            if (!BeforUpDatas())
                return;
            // For the listed versions with an SX3500, SX3700 or SX3700+ handheld, FrmUpload is
            // shown. All other combinations get FrmReUpload. Both are modal and disposed on close.
            if ((GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4")
                    || GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4")
                    || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5")
                    || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") //商业 
                    || GlobalVar.AppVersion.Equals("思迅eShop服装5") //服装 
                    || GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6") //考拉母婴管理6
                    || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") //小象称重管理系统5
                    || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5") //美丽管家管理系统5.5
                    ) && (GlobalVar.SXpdType.Trim() == "SX3500"|| GlobalVar.SXpdType.Trim() == "SX3700"|| GlobalVar.SXpdType.Trim() == "SX3700+"))//以上版本才上传SX3500、SX3700数据
            {
                using (FrmUpload frmUpload = new FrmUpload())
                {
                    frmUpload.ShowDialog();
                }
            }
            else
            {
                using (FrmReUpload frmReUpload = new FrmReUpload())
                {
                    frmReUpload.ShowDialog();
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            using (FrmVersionSetup frmVersion = new FrmVersionSetup())
            {
                // The main form is hidden before the modal setup dialog opens, and this method
                // does not show it again afterwards.
                this.Hide();
                frmVersion.ShowDialog();
            }
        }

        private void btnDowndata_Click(object sender, EventArgs e)
        {
            // Starts an external setup tool from the current directory and passes connection
            // details as one argument string. The string holds the server, database, user,
            // decrypted password, port, warehouse number, a local file path and PriceGrant. Each
            // AppVersion chooses its own tool token, and some also switch the executable.
            if (GlobalVar.SXpdType == "SX3700" || GlobalVar.SXpdType == "SX3700+")
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + "\\inventorymachin.exe";
                // This fallback covers any AppVersion not matched below. It has a fixed database
                // and warehouse and no PriceGrant suffix.
                string a = "-setup-eshop4-sx3700-s:" + GlobalVar.ServerIp + "&d:eshop4&u:" + GlobalVar.ServerUser + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:000-C:\\Program Files\\evmetor\\sisszmV9\\epos.txt";
                if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))//服装
                {
                    a = "-setup-ishopfs-sx3700-s:"
                        + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                        + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                        + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4"))//商业
                {
                    a = "-setup-eshop4-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5"))//美丽管家
                {
                    a = "-setup-ebeauty5-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统"))//商业
                {
                    // This version, and some of the later ones, launch the "_ph" variant of the
                    // tool instead.
                    p.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + "\\inventorymachin_ph.exe";
                    a = "-setup-eshop5-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop服装5"))//服装
                {
                    a = "-setup-" + "eShopFS5".ToLower() + "-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop考拉母婴管理系统6"))//考拉母婴管理6
                {
                    p.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + "\\inventorymachin_ph.exe";
                    a = "-setup-" + "CalteNo".ToLower() + "-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5"))//小象称重管理系统5
                {
                    p.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + "\\inventorymachin_ph.exe";
                    a = "-setup-eweight5-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                else if (GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5.5"))//美丽管家管理系统5.5
                {
                    p.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + "\\inventorymachin_ph.exe";
                    a = "-setup-" + "eBeauty5.5".ToLower() + "-sx3700-s:"
                          + GlobalVar.ServerIp + "&d:" + GlobalVar.Db + "&u:" + GlobalVar.ServerUser
                          + "&w:" + GlobalVar.ServerPassWord + "&p:" + GlobalVar.ServerPort + "&b:"
                          + GlobalVar.Stock_no + "-C:\\Program Files\\evmetor\\iShopTools\\GarriVio\\epos.txt-" + GlobalVar.PriceGrant;
                }
                p.StartInfo.Arguments = a;
                p.Start();
                // The external tool gets two seconds to start; it stays open until the user closes it.
                System.Threading.Thread.Sleep(2000);
            }
        }

        private void btnUpdata_Click(object sender, EventArgs e)
        {
            // Shows the upload dialog modally. The using block disposes it once the dialog closes.
            using (FrmUpdata FrmUpdata = new FrmUpdata())
            {
                FrmUpdata.ShowDialog();
            }

        }

        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so F1 reaches the form even when a child control has
            // focus. F1 opens the "help" folder next to the executable. Any other key is ignored.
            switch (e.KeyCode)
            {
                case Keys.F1:
                    try
                    {
                        string path = AppDomain.CurrentDomain.BaseDirectory;
                        if (!string.IsNullOrEmpty(path) && path.Trim() != "")
                        {
                            path += "help";
                            if (System.IO.Directory.Exists(path))
                            {
                                System.Diagnostics.Process.Start("explorer.exe", path);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("打开帮助文件夹失败：" + ex.Message);
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves the choice at once. The handler also fires when FrmMain_Load sets Checked to a
        /// different value, which rewrites the same setting.
        /// </summary>
        private void ckb1_CheckedChanged(object sender, EventArgs e)
        {
            if (ckb1.Checked)
            {
                GlobalVar.PriceDown = "1";
                Gfunc.SaveConfigValue("PriceDown", "1");
            }
            else
            {
                GlobalVar.PriceDown = "0";
                Gfunc.SaveConfigValue("PriceDown", "0");
            }
        }

    }
}
