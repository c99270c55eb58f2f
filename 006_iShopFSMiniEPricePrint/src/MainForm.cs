/*
 * Main window of a price-tag printing tool, built on a data grid whose rows are bound to the
 * shared list PrintItems.Instance.CurrentPrintItemInfoList. The typed constructor builds the
 * controls and reads configuration, then runs convertCmdParameter and initForm; initForm creates
 * the presenter and, through initdgv, the grid columns and menu wiring. The ribbon buttons and the
 * design, preview and print menus all share one template menu, printList. On load, simple mode
 * fills the grid from autoPrint.txt, and the hidewindow parameter makes the form pick the
 * configured template and print without user input; otherwise menu visibility follows
 * configuration. Sheet selection dialogs return chosen items through SelectItemBackEvent, and row
 * helpers add, clear and look up grid rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using iShopFSMini.EPrincPrintBiz;
using iShopFSMini.Infrastructure;
using iShopFsMini.PrintDesign;
using iShopFSMini.Window.Forms;
using iShopFsMini.Printe;
using Newtonsoft.Json;
using EVMETOR.ExControls.UControl;
using System.Drawing.Printing;
using System.Data.OleDb;
using System.Linq;
using MivinorCommon;
using iShopFSMini.EPrincPrintBiz.PrintService;
using System.Net.Http;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 价格标签打印软件
    /// </summary>
    public partial class MainForm : Form, IMainForm
    {
        /// <summary>
        /// Win32 message identifier for WM_COPYDATA, which carries a COPYDATASTRUCT to another
        /// window through SendMessage.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// SendMessage overload that passes a COPYDATASTRUCT by reference, as WM_COPYDATA requires;
        /// the return value is whatever the receiving window procedure returns.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public extern static int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT pcd);
        /// <summary>
        /// FindWindow gives the handle of a top-level window matching the class name or title, or
        /// IntPtr.Zero when no window matches.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public extern static IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// GetConsoleWindow gives the console window handle of this process, or IntPtr.Zero when
        /// the process has no console.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetConsoleWindow")]
        public extern static IntPtr GetConsoleWindow();

        /// <summary>
        /// Reset to false by setNullItemInfo whenever a row is cleared.
        /// </summary>
        private bool _isExiststBarcode = false;//标记输入的条码是否存在
        private object EditBackValue;

        /// <summary>
        /// 是否选中颜色尺寸掉过款型号
        /// </summary>
        private bool IsShowColor { get; set; }
        /// <summary>
        /// setNullItemInfo sets this to false while it writes its blank values and back to true
        /// afterwards, which marks the cell writes in between as the form's own and not user edits.
        /// </summary>
        private bool _bManualChanged = true; // 是否手动获取的商品信息
        /// <summary>
        /// Filled in the typed constructor and compared with exact product name strings there and
        /// in MainForm_Load to hide, show or rename controls.
        /// </summary>
        private string _currVersion = string.Empty;
        // 系统当前版本信息
        private string versionname = Gfunc.GetConfigValue("version", "");

        /// <summary>
        /// Created in initForm with this form; MainForm_Load and AutoPrint call GetPrintStyleList
        /// on it, so it must exist before the form loads.
        /// </summary>
        private MainFormPresenter frmMainPresenter;
        /// <summary>
        /// Static and volatile, so every thread reading it sees the latest value written by any
        /// instance.
        /// </summary>
        public static volatile bool IsStop;
        private iShopFsMini.Printe.Repeater mprintRepeater;
        private DataTable mprintSource;
        private iShopFsMini.Printe.RepeaterPrint printer;
        public DataGridViewTextBoxEditingControl CellEdit;
        /// <summary>
        /// In hidewindow mode it takes the text of tlsPrint.Tag just before the template menu item
        /// is clicked in code.
        /// </summary>
        private string _sourceControl = "";
        private string toolName = "iShopFSMini.EPricePrint";
        /// <summary>
        /// Defaults to the price-tag type and is replaced by the constructor argument; it selects
        /// which style list GetPrintStyleList loads.
        /// </summary>
        protected PrintType mPrintType = PrintType.价签;
        private Dictionary<string, string> printNameDic;
        /// <summary>
        /// One menu instance shared by ribbon buttons 4, 6 and 8 and by the drop-downs of
        /// tlsDesign, tlsPreview and tlsPrint; hidewindow mode searches its items by text for the
        /// default template.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip printList = new System.Windows.Forms.ContextMenuStrip();
        /// <summary>
        /// 打印设置
        /// </summary>
        private PrintSetHelper printset = new PrintSetHelper();

        /// <summary>
        /// 价签信息
        /// </summary>
        private iShopFSMini.EPrincPrintBiz.GetItemInfoBll itemInfoBll = new iShopFSMini.EPrincPrintBiz.GetItemInfoBll();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip GetSheet;
        private System.Windows.Forms.ToolStripMenuItem pasteImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteOLEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出为文件ToolStripMenuItem;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton2;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton3;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton5;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton6;
        private System.Windows.Forms.ToolStripMenuItem 采购ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 直调入库单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 直调出库单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 存货盘点单ToolStripMenuItem;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton8;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton4;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton7;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem tlsItemSelect;
        private System.Windows.Forms.ToolStripMenuItem tlsItemDelete;
        private System.Windows.Forms.ToolStripMenuItem tlsItemDeleteAll;
        private System.Windows.Forms.ToolStripMenuItem tlsDesign;
        private System.Windows.Forms.ToolStripMenuItem tlsPreview;
        private System.Windows.Forms.ToolStripMenuItem tlsPrint;
        private System.Windows.Forms.ToolStripMenuItem tlsPrintSetup;
        private System.Windows.Forms.DateTimePicker dtpTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkSubNo;
        private PanelEx panelEx1;
        private PanelEx panelEx2;
        private PanelEx panelEx4;
        private PanelEx panelEx3;
        private RibbonStyle.RibbonMenuButton ribbonMenuButton1;
        private System.Windows.Forms.ToolStripMenuItem tlsExit;
        private System.Windows.Forms.ToolStripMenuItem tlsItemAdd;
        private System.Windows.Forms.ToolStripMenuItem tlsRefresh;
        private System.Windows.Forms.ToolStripMenuItem 导出明细ToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkCZPrice;
        private System.Windows.Forms.CheckBox chkBarcode;
        private System.Windows.Forms.ToolStripMenuItem 批发销售单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 促销单据ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteNewToolStripMenuItem;
        private System.Windows.Forms.DateTimePicker dtpNewTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbxRandomNum;
        private System.Windows.Forms.NumericUpDown txtRandomNum;
        private System.Windows.Forms.ToolStripMenuItem 采购订单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 从3700盘点机导入ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dM促销单据ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tlsMore;
        private System.Windows.Forms.ToolStripMenuItem 批量修改打印份数ToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkEliminate;
        private System.Windows.Forms.ToolStripMenuItem 商品调价单ToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkhh;
        /// <summary>
        /// Grid with AutoGenerateColumns off, so it shows only the columns initdgv adds; its
        /// DataSource is the shared print item list or the list read in simple mode.
        /// </summary>
        private MyDataGridView dataGridView1;
        private System.Windows.Forms.ToolStripMenuItem tlsUpdate;
        private System.Windows.Forms.ToolStripMenuItem 会员限量特价单ToolStripMenuItem;
        private System.Windows.Forms.NumericUpDown numWarn;
        private System.Windows.Forms.CheckBox cbWarnPage;
        private System.Windows.Forms.ToolStripMenuItem tlsHelp;
        private System.Windows.Forms.ToolStripMenuItem tlsViewHelp;
        private System.Windows.Forms.ToolStripMenuItem tlsAbout;
        private System.Windows.Forms.ToolStripMenuItem tlsReturnLogin;
        private System.Windows.Forms.CheckBox cbxUseSubName;

        public MainForm()
        {
            convertCmdParameter();
        }

        /// <summary>
        /// 类型构造
        /// </summary>
        /// <param name="printType">打印类型</param>
        public MainForm(PrintType printType)
        {
            // Controls must exist before convertCmdParameter and initForm, which both set
            // properties on them.
            InitializeComponent();
            this.mPrintType = printType;
            convertCmdParameter();
            // The grid columns are created here, so they depend on IsShowColor and chkSubNo as
            // they stand at this moment.
            initForm();

            // IsShowColor set below affects later calls such as bExists and the sheet dialogs; the
            // columns created in initForm are not rebuilt.
            _currVersion = Gfunc.GetConfigValue("version", "");
            // Exact match on the apparel edition name: it hides the sub-number, sub-name, barcode
            // and weighed-price options and shows the random-number controls.
            if (_currVersion == "思迅eShop服装管理系统5")
            {
                chkSubNo.Visible = false;
                cbxUseSubName.Visible = false;
                chkBarcode.Visible = false;
                chkCZPrice.Visible = false;
                IsShowColor = true;//服装默认为核查
                cbxRandomNum.Visible = true;
                txtRandomNum.Visible = true;
            }
        }
        //框体加载后要做的工作
        private void MainForm_Load(object sender, EventArgs e)
        {
            InfiltrationAsync();
            AutoExecCmd.GetInstruct(this);

            //开启简洁模式
            if (iShopFSMini.Infrastructure.AppInfo.SimpleMode)
            {
                // The file is looked up in the application base directory; when it is missing the
                // grid keeps whatever it had.
                var logFile = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "autoPrint.txt");
                if (File.Exists(logFile))
                {
                    var listData = GetTextDataBySimpleMode(logFile);
                    // The loaded list replaces the DataSource directly instead of going through
                    // the shared PrintItems list.
                    dataGridView1.DataSource = listData;
                }
            }
            // Headless path: load the style list, find the configured template in printList and
            // run its click handler as if the user had chosen it.
            if (iShopFSMini.Infrastructure.Gfunc.IsContainSysParam("hidewindow"))
            {
                // Runs before printList is scanned below, so the template entries it loads are the
                // ones searched.
                frmMainPresenter.GetPrintStyleList(mPrintType);
                // tlsPrint.Tag must be set; a null Tag throws a NullReferenceException here.
                _sourceControl = tlsPrint.Tag.ToString();
                ToolStripItem tool = null;
                var defaultTemplate = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("DefaultTemplate", "分拣标签");
                // The loop does not stop at the first hit, so when two entries share the template
                // text the later one is used.
                foreach (ToolStripItem toolLoop in printList.Items)
                {
                    if (toolLoop.Text == defaultTemplate)
                    {
                        tool = toolLoop;
                    }
                }
                // With no entry named like the template (default "分拣标签"), nothing is printed and
                // no message is shown.
                if (tool != null)
                {
                    // The handler is called directly with the chosen menu item as sender and null
                    // event arguments.
                    toolStripMenuItem1_Click(tool, null);
                }
            }
            else
            {
                //“退出”、“关于”、“帮助”菜单按钮只有框体外部得到参数了才可见
                var endpoint = Gfunc.GetConfigValue("endpoint", string.Empty);
                // Help, about, exit and return-to-login all start hidden and are shown only when
                // an endpoint is configured.
                tlsExit.Visible = false;
                tlsAbout.Visible = false;
                tlsHelp.Visible = false;
                tlsReturnLogin.Visible = false;
                tlsViewHelp.Visible = false;
                if (!string.IsNullOrEmpty(endpoint))
                {
                    tlsExit.Visible = true;
                    tlsAbout.Visible = true;
                    tlsHelp.Visible = true;
                    tlsViewHelp.Visible = true;

                    // Return-to-login also needs a configured operator id.
                    var operId = Gfunc.GetConfigValue("operId", string.Empty);
                    if (!string.IsNullOrEmpty(operId))
                    {
                        tlsReturnLogin.Visible = true;
                    }

                    // The title is appName followed by productName; for example appName "价格标签" and
                    // productName "Pro" give "价格标签Pro", and an empty productName leaves just
                    // appName.
                    string appNameValue = Gfunc.GetConfigValue("appName", "价格标签");
                    string productNameValue = Gfunc.GetConfigValue("productName", string.Empty);
                    string titleValue = appNameValue;
                    if (!string.IsNullOrEmpty(productNameValue))
                    {
                        titleValue += productNameValue;
                    }
                    //设置主程序界面标题
                    this.Text = titleValue;
                }

                //升级功能只对死的版本有作用
                if (_currVersion == "思迅eShop5商业管理系统"
                    || _currVersion == "思迅eShop小象称重管理系统5"
                    || _currVersion == "思迅eShop考拉母婴管理系统6")
                {
                    // Only these three product names switch the update menu on; for any other
                    // version it keeps its designer setting.
                    tlsUpdate.Visible = true;
                }
            }
        }
        /// <summary>
        /// 自动打印
        /// </summary>
        public void AutoPrint()
        {
            // Repeats the simple-mode and hidewindow steps of MainForm_Load, but clears existing
            // grid rows before loading the file again, so it can be called again to reload and
            // reprint.
            if (iShopFSMini.Infrastructure.AppInfo.SimpleMode)
            {
                var logFile = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "autoPrint.txt");
                if (File.Exists(logFile))
                {
                    if (dataGridView1.Rows.Count > 0)
                    {
                        dataGridView1.Rows.Clear();
                    }
                    PrintItemInfoList listData = GetTextDataBySimpleMode(logFile);
                    dataGridView1.DataSource = listData;
                }
            }
            if (iShopFSMini.Infrastructure.Gfunc.IsContainSysParam("hidewindow"))
            {
                // The headless template lookup follows the same steps as in MainForm_Load.
                frmMainPresenter.GetPrintStyleList(mPrintType);
                _sourceControl = tlsPrint.Tag.ToString();
                ToolStripItem tool = null;
                var defaultTemplate = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("DefaultTemplate", "分拣标签");
                foreach (ToolStripItem toolLoop in printList.Items)
                {
                    if (toolLoop.Text == defaultTemplate)
                    {
                        tool = toolLoop;
                    }
                }
                if (tool != null)
                {
                    toolStripMenuItem1_Click(tool, null);
                }
            }
        }

        /// <summary>
        /// Reads command configuration into AppInfo; when SimpleMode is not "1" it returns at once
        /// and leaves the branch settings untouched.
        /// </summary>
        private void convertCmdParameter()
        {
            //简洁模式
            iShopFSMini.Infrastructure.AppInfo.SimpleMode = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("SimpleMode", "0") == "1";
            if (!iShopFSMini.Infrastructure.AppInfo.SimpleMode)
                return;

            //通道号
            iShopFSMini.Infrastructure.AppInfo.BranchNo = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("BranchNo", "");
            iShopFSMini.Infrastructure.AppInfo.BranchName = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("BranchName", "");
            // Default values used when the keys are absent.
            iShopFSMini.Infrastructure.AppInfo.PluFreshNo = iShopFSMini.Infrastructure.Gfunc.GetConfigValue("PluFreshNo", "22");
            // Convert.ToInt32 throws a FormatException when WetDct is set to a non-numeric string.
            iShopFSMini.Infrastructure.AppInfo.WetDct = Convert.ToInt32(iShopFSMini.Infrastructure.Gfunc.GetConfigValue("WetDct", "2"));

            //是否隐藏界面
            if (iShopFSMini.Infrastructure.Gfunc.IsContainSysParam("hidewindow"))
            {
                // The window is kept out of the taskbar, minimised and invisible, so in hidewindow
                // mode the form only runs its automatic printing.
                this.ShowInTaskbar = false;
                this.WindowState = FormWindowState.Minimized;
                this.Visible = false;
            }

            //简洁模式下，隐藏一些不必须的控件
            if (iShopFSMini.Infrastructure.AppInfo.SimpleMode)
            {
                // Simple mode hides panelEx3 and the item selection menu.
                panelEx3.Visible = false;
                tlsItemSelect.Visible = false;
            }
        }

        protected void initForm()
        {
            // Any exception here is shown in full in a message box and construction continues, so
            // the form can open without a presenter or grid columns.
            try
            {
                // The presenter is created before initdgv so it exists for later menu and load
                // handlers.
                this.frmMainPresenter = new MainFormPresenter(this);
                this.dataGridView1.AutoGenerateColumns = false;
                this.dataGridView1.RowHeadersWidth = 40;
                initdgv();

                // Each option is on only when its key equals "1"; any other value or a missing key
                // leaves the box unchanged.
                bool bSubName = (Gfunc.GetConfigValue("UseItemSubName", "0")) == "1";
                bool bCZPrice = (Gfunc.GetConfigValue("ValuationCZPrice", "0")) == "1";
                bool bSubNo = (Gfunc.GetConfigValue("UseItemSubNo", "0")) == "1";

                // These run after initdgv, which clears chkSubNo and cbxUseSubName at its end, so
                // the configured values win; they only ever check a box, never clear it.
                if (bSubName) this.cbxUseSubName.Checked = true;
                if (bCZPrice) this.chkCZPrice.Checked = true;
                if (bSubNo) this.chkSubNo.Checked = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        private void initdgv()
        {
            // Builds one extra import entry in code and adds it under the paste-text menu with
            // priceTag_Click as its handler.
            ToolStripMenuItem itemOwn = new ToolStripMenuItem();
            itemOwn.Text = "从店E宝价签单导入";
            itemOwn.Click += new EventHandler(priceTag_Click);
            pasteTextToolStripMenuItem.DropDownItems.Add(itemOwn);

            this.pasteImageToolStripMenuItem.Click += new System.EventHandler(this.pasteImageToolStripMenuItem_Click);
            this.商品调价单ToolStripMenuItem.Click += new System.EventHandler(this.商品调价单ToolStripMenuItem_Click);
            this.采购ToolStripMenuItem.Click += new System.EventHandler(this.采购ToolStripMenuItem_Click);
            this.直调出库单ToolStripMenuItem.Click += new System.EventHandler(this.直调出库单ToolStripMenuItem_Click);
            this.直调入库单ToolStripMenuItem.Click += new System.EventHandler(this.直调入库单ToolStripMenuItem_Click);
            this.存货盘点单ToolStripMenuItem.Click += new System.EventHandler(this.存货盘点单ToolStripMenuItem_Click);
            this.批发销售单ToolStripMenuItem.Click += new System.EventHandler(this.批发销售单ToolStripMenuItem_Click);
            this.pasteNewToolStripMenuItem.Click += new System.EventHandler(this.pasteNewToolStripMenuItem_Click);
            this.促销单据ToolStripMenuItem.Click += new System.EventHandler(this.促销单据ToolStripMenuItem_Click);
            this.采购订单ToolStripMenuItem.Click += new System.EventHandler(this.采购订单ToolStripMenuItem_Click);
            this.批量修改打印份数ToolStripMenuItem.Click += new System.EventHandler(this.批量修改打印份数ToolStripMenuItem_Click);
            this.pasteOLEToolStripMenuItem.Click += new System.EventHandler(this.pasteOLEToolStripMenuItem_Click);
            this.导出为文件ToolStripMenuItem.Click += new System.EventHandler(this.导出为文件ToolStripMenuItem_Click);
            this.导出明细ToolStripMenuItem.Click += new System.EventHandler(this.exportDetail_Click);
            this.会员限量特价单ToolStripMenuItem.Click += new System.EventHandler(this.会员限量特价单ToolStripMenuItem_Click);
            // For the apparel edition the DM promotion entry is removed and export texts are
            // renamed; only other editions get a click handler on that entry.
            if (iShopFSMini.EPrincPrintBiz.CommOper.CurrVersion == "思迅eShop服装管理系统5")
            {
                this.pasteTextToolStripMenuItem.DropDownItems.Remove(this.dM促销单据ToolStripMenuItem);
                this.导出为文件ToolStripMenuItem.Text = "导出子码";
                this.导出明细ToolStripMenuItem.Text = "导出子码明细";
            }
            else
            {
                this.dM促销单据ToolStripMenuItem.Click += new System.EventHandler(this.dM促销单据ToolStripMenuItem_Click);
            }
            this.从3700盘点机导入ToolStripMenuItem.Click += new System.EventHandler(this.从3700盘点机导入ToolStripMenuItem_Click);
            this.ribbonMenuButton3.Click += new System.EventHandler(this.ribbonMenuButton3_Click);
            this.ribbonMenuButton5.Click += new System.EventHandler(this.ribbonMenuButton5_Click);
            this.ribbonMenuButton2.Click += new System.EventHandler(this.ribbonMenuButton2_Click);
            this.ribbonMenuButton6.Click += new System.EventHandler(this.ribbonMenuButton6_Click);
            this.ribbonMenuButton4.Click += new System.EventHandler(this.ribbonMenuButton4_Click);
            this.ribbonMenuButton8.Click += new System.EventHandler(this.ribbonMenuButton8_Click);

            // The column flag is IsShowColor or not chkSubNo.Checked; with colour mode off and the
            // sub-number box unchecked the flag is true.
            dataGridView1.Columns.AddRange(DataGridViewHelper.CreateGridViewColumnsMainForm(IsShowColor || !chkSubNo.Checked));
            // The supplier columns stay visible only when the branch setting returns exactly "1";
            // these column names must exist or the indexer returns null and the line throws.
            if (itemInfoBll.GetIsSupVisible(iShopFSMini.Infrastructure.AppInfo.BranchNo) != "1")
            {
                dataGridView1.Columns["供应商"].Visible = false;
                dataGridView1.Columns["供应商助记码"].Visible = false;
                dataGridView1.Columns["供应商编码"].Visible = false;
            }
            this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            this.ribbonMenuButton4.ContextMenuStrip = printList;
            this.ribbonMenuButton6.ContextMenuStrip = printList;
            this.ribbonMenuButton8.ContextMenuStrip = printList;
            // The three ribbon buttons hold the same printList, so ContextMenuStrip_Opening is
            // attached to one Opening event three times here.
            this.ribbonMenuButton4.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            this.ribbonMenuButton6.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            this.ribbonMenuButton8.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            this.tlsDesign.DropDown = printList;
            this.tlsPreview.DropDown = printList;
            this.tlsPrint.DropDown = printList;
            // These drop-downs are the same printList again, so the handler ends up attached six
            // times to one Opening event and runs that many times on each opening.
            tlsDesign.DropDown.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            tlsPreview.DropDown.Opening += new CancelEventHandler(ContextMenuStrip_Opening);
            tlsPrint.DropDown.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            // Renames the first entry, if printList already has one at this point.
            if (printList.Items.Count > 0)
                printList.Items[0].Text = "默认";

            // Reset after the columns are built; initForm turns them back on from configuration
            // afterwards.
            this.chkSubNo.Checked = false;
            this.cbxUseSubName.Checked = false;

            this.ribbonMenuButton7.Click += new System.EventHandler(this.ribbonMenuButton7_Click);
        }
        /// <summary>
        /// 获取货号列表
        /// </summary>
        /// <returns></returns>
        private List<string> getSheetNos(DataRow[] datarows)
        {
            // One entry per row in row order; item_no is read as a string with empty as the
            // fallback, and a non-string result becomes null through the as cast.
            List<string> itemNo = new List<string>();
            foreach (DataRow dr in datarows)
            {
                itemNo.Add(MivinorCommon.utility.GetValidateData(TypeCode.String, dr["item_no"], string.Empty) as string);
            }
            return itemNo;
        }
        /// <summary>
        /// 获取DataGridView中的货号列表
        /// </summary>
        /// <returns></returns>
        private List<string> getDGVSheetNos(DataGridView dvg)
        {
            // Reads the first grid column of every row, in row order, with the same empty-string
            // fallback.
            List<string> itemNo = new List<string>();
            for (int i = 0; i < dvg.Rows.Count; i++)
            {
                itemNo.Add(MivinorCommon.utility.GetValidateData(TypeCode.String, dvg.Rows[i].Cells[0].Value, string.Empty) as string);
            }
            return itemNo;
        }
        /// <summary>
        /// 设置dt的价格
        /// </summary>
        /// <returns></returns>
        private DataRow[] setPirceForRow(List<decimal> newPrice, DataRow[] oldRow)
        {
            // Runs over newPrice, so oldRow must have at least as many rows; the rows are changed
            // in place and the same array is returned.
            for (int i = 0; i < newPrice.Count; i++)
            {
                // Only rows whose special price reads exactly "0" as text get the new price; a
                // stored 0.00 converts to "0.00" and keeps its value.
                if (Convert.ToString(oldRow[i]["spec_price"]) == "0")
                {
                    oldRow[i]["spec_price"] = newPrice[i];
                }
            }
            return oldRow;
        }
        /// <summary>
        /// 设置跳出窗体的额外特价
        /// </summary>
        /// <returns></returns>
        private void setDGVPirceForRow(DataTable dt, DataGridView dgv)
        {
            // i holds the table row count and j walks the rows; each table row is matched to a
            // grid row by comparing item_no with the first grid column.
            for (int i = dt.Rows.Count, j = 0; j < i; j++)
            {
                int dgvContain = -1;
                for (int k = 0; k < dgv.Rows.Count; k++)
                {
                    // The inner loop does not stop on a match, so when several grid rows share the
                    // item number the last one is updated; a null first cell throws here.
                    if (dgv.Rows[k].Cells[0].Value.ToString() == dt.Rows[j]["item_no"].ToString())
                    {
                        dgvContain = k;
                    }
                }
                if (dgvContain != -1)
                {
                    // Each of price, start date and end date is copied only when the table value
                    // is not DBNull, so a missing value keeps what the grid already shows.
                    if (!DBNull.Value.Equals(dt.Rows[j]["price"]))
                    {
                        dgv.Rows[dgvContain].Cells["特价"].Value = Convert.ToDecimal(dt.Rows[j]["price"].ToString());
                    }
                    if (!DBNull.Value.Equals(dt.Rows[j]["begin_date"]))
                    {
                        // Dates pass through ToString and Convert.ToDateTime, so they must parse
                        // in the current culture, and are written as "yyyy/MM/dd HH:mm:ss".
                        dgv.Rows[dgvContain].Cells["促销起始日期"].Value = Convert.ToDateTime(dt.Rows[j]["begin_date"].ToString()).ToString("yyyy/MM/dd HH:mm:ss");
                    }
                    if (!DBNull.Value.Equals(dt.Rows[j]["end_date"]))
                    {
                        dgv.Rows[dgvContain].Cells["促销结束日期"].Value = Convert.ToDateTime(dt.Rows[j]["end_date"].ToString()).ToString("yyyy/MM/dd HH:mm:ss");
                    }
                }
            }
        }
        /// <summary>
        /// 弹出选择单据窗体
        /// </summary>
        private void SelSheetForm(SelSheetEmnu currentSheet, string frmTitle)
        {
            try
            {
                // The dialog gets the sheet type, colour mode, title and the eliminate option;
                // while it is open, chosen items reach selItemInfo_SelectItemBackEvent.
                using (frmSheetSel formtmp = new frmSheetSel(currentSheet, IsShowColor, frmTitle, chkEliminate.Checked))
                {
                    formtmp.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    formtmp.ShowDialog();
                    // The handler is removed after the modal dialog closes, and the using block
                    // disposes the dialog; any exception is shown in a message box.
                    formtmp.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }
        /// <summary>
        /// 弹出选择单据窗体
        /// </summary>
        private void SelPdjForm(string frmTitle)
        {
            try
            {
                // Same modal pattern as SelSheetForm for the stocktake device sheet dialog, with
                // only a title passed in.
                using (frmPdjSel formtmp = new frmPdjSel(frmTitle))
                {
                    formtmp.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    formtmp.ShowDialog();
                    formtmp.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// 弹出选择单据窗体
        /// </summary>
        private void SelDebForm(string frmTitle)
        {
            try
            {
                // Same modal pattern for the price sheet dialog.
                using (frmDebPriceSel formtmp = new frmDebPriceSel(frmTitle))
                {
                    formtmp.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    formtmp.ShowDialog();
                    formtmp.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// 刷新广告、价格标签
        /// </summary>
        /// <param name="inputTable"></param>
        private void RefushBySoure(DataTable inputTable)
        {
            // A null or empty table is ignored and leaves the grid as it is.
            if (inputTable == null || inputTable.Rows.Count == 0)
            {
                return;
            }
            // The table goes into the shared singleton list, and the grid is rebound to that list
            // so it shows the result.
            PrintItems.Instance.CurrentPrintItemInfoList.AddDataTableToValue(inputTable);
            dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
        }

        /// <summary>
        /// 获取当前打印软件版本
        /// </summary>
        private string GetProductVersion()
        {
            //程序所在目录
            string dir = Application.StartupPath;
            //主程序文件路径
            string filename = dir + "\\iShopFSMini.Main.exe";
            //获得主程序版本信息
            string version = AssemblyHelper.GetProductVersion(filename);

            return version;
        }

        #region 菜单的点击事件

        /// <summary>
        /// 手动添加新行
        /// </summary>
        private void AddNewDataRows()
        {
            try
            {
                // AddNew adds an item to the shared list; the as cast gives null when the item is
                // not a PrintItemInfo, and then the print count is not set.
                iShopFSMini.EPrincPrintBiz.PrintItemInfo listData = PrintItems.Instance.CurrentPrintItemInfoList.AddNew() as iShopFSMini.EPrincPrintBiz.PrintItemInfo;
                if (listData != null)
                {
                    // New rows start with one copy to print.
                    listData.print_num = 1;
                }
                // Rebinding makes the grid show the new item before the selection is cleared and
                // set again.
                dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    dataGridView1.Rows[i].Selected = false;
                }

                // BeginInvoke runs the selection after the pending binding updates, when the grid
                // rows for the new item exist.
                dataGridView1.BeginInvoke(new Action(() =>
                {
                    // With more than one row, the added row (the list's last item) is selected
                    // and the cursor goes to column 3. Otherwise the cursor goes to the first
                    // column of the only row.
                    if (dataGridView1.Rows.Count > 1)
                    {
                        // The list count is used as the grid row index, which relies on grid rows
                        // lining up one to one with list items.
                        dataGridView1.Rows[PrintItems.Instance.CurrentPrintItemInfoList.Count - 1].Selected = true;
                        dataGridView1.CurrentCell = dataGridView1[3, PrintItems.Instance.CurrentPrintItemInfoList.Count - 1];
                    }
                    else
                    {
                        dataGridView1.Rows[dataGridView1.Rows.Count - 1].Selected = true;
                        dataGridView1.CurrentCell = dataGridView1[0, dataGridView1.Rows.Count - 1];
                    }

                    //输入单据后，自动选中手动录入并定位光标到货号列
                    dataGridView1.EndEdit();
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加行失败：" + ex.Message, iShopFSMini.Infrastructure.AppInfo.AppName);
            }
        }
        /// <summary>
        /// 手动添加新行
        /// </summary>
        private void AddNewDataRows(int currentRow, int currentCell, int totalRow)
        {
            try
            {
                // Same row creation as the parameterless overload, but the caller chooses where
                // the cursor lands.
                iShopFSMini.EPrincPrintBiz.PrintItemInfo listData = PrintItems.Instance.CurrentPrintItemInfoList.AddNew() as iShopFSMini.EPrincPrintBiz.PrintItemInfo;
                if (listData != null)
                {
                    listData.print_num = 1;
                }
                dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    dataGridView1.Rows[i].Selected = false;
                }

                dataGridView1.BeginInvoke(new Action(() =>
                {
                    // The grid indexer takes the column first, so currentRow is used as the column
                    // index and currentCell as the row index; totalRow picks the selected row.
                    if (dataGridView1.Rows.Count > 1)
                    {
                        dataGridView1.Rows[totalRow].Selected = true;
                        dataGridView1.CurrentCell = dataGridView1[currentRow, currentCell];
                    }
                    else
                    {
                        // With at most one row, row totalRow - 1 is selected and the cursor goes
                        // to column 0 of row currentCell.
                        dataGridView1.Rows[totalRow - 1].Selected = true;
                        dataGridView1.CurrentCell = dataGridView1[0, currentCell];
                    }

                    //输入单据后，自动选中手动录入并定位光标到货号列
                    dataGridView1.EndEdit();
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show("添加行失败：" + ex.Message, iShopFSMini.Infrastructure.AppInfo.AppName);
            }
        }

        /// <summary>
        /// 无商品时，清空
        /// </summary>
        /// <param name="dgr"></param>
        private void setNullItemInfo(DataGridViewRow dgr)
        {
            // Blanks every item field of the row; each named column must exist in the grid or the
            // indexer throws.
            _bManualChanged = false;
            dgr.Cells["货号"].Value = ""; //货号
            dgr.Cells["自编码"].Value = "";
            dgr.Cells["商品名称"].Value = ""; //名称
            dgr.Cells["单位"].Value = ""; //单位
            dgr.Cells["规格"].Value = ""; //规格
            dgr.Cells["原产地"].Value = ""; //产地
            // The price cells and the print count are bound to decimal properties: they get numbers.
            dgr.Cells["零售价"].Value = 0m; //零售价
            dgr.Cells["会员价"].Value = 0m; //会员价
            dgr.Cells["会员价2"].Value = 0m; //会员价2
            dgr.Cells["会员价3"].Value = 0m; //会员价3
            dgr.Cells["会员价4"].Value = 0m; //会员价4
            dgr.Cells["会员价5"].Value = 0m; //会员价5
            dgr.Cells["特价"].Value = 0m; //特价
            dgr.Cells["品牌"].Value = ""; //品牌
            dgr.Cells["供应商"].Value = ""; //供应商
            dgr.Cells["供应商编码"].Value = ""; //供应商编码
            dgr.Cells["供应商助记码"].Value = "";      //供应商助记符
            dgr.Cells["创建日期"].Value = ""; //创建日期
            dgr.Cells["打印日期"].Value = ""; //打印日期
            dgr.Cells["备注"].Value = ""; //备注
            dgr.Cells["计价方式"].Value = "";			//计价方式
            // The print count goes back to one copy.
            dgr.Cells["打印份数"].Value = 1m;
            _bManualChanged = true;
            // The row no longer holds a known barcode.
            _isExiststBarcode = false;
        }

        /// <summary>
        /// 设置条码
        /// </summary>
        /// <param name="dgr"></param>
        /// <param name="dr"></param>
        private void setItemBarcode(DataGridViewRow dgr, DataRow dr)
        {
        }


        /// <summary>
        /// 查找其他行中是否已存在相同的条码或货号
        /// </summary>
        /// <param name="curRowIndex"></param>
        /// <param name="no"></param>
        /// <param name="checkType"></param>
        /// <returns></returns>
        private int bExists(int curRowIndex, string no, string checkType)
        {
            // Returns the index of the first other row whose code equals no, or -1; checkType
            // other than "1" always gives -1.
            int rowIndex = -1;
            if (checkType == "1")
            {
                foreach (DataGridViewRow dgr in dataGridView1.Rows)
                {
                    // The row being edited is skipped so it never matches itself.
                    if (dgr.Index != curRowIndex)
                    {
                        string itemNo = string.Empty;

                        // In colour mode rows are compared by barcode, otherwise by item number. An
                        // empty cell is skipped.
                        if (this.IsShowColor)
                        {
                            itemNo = dgr.Cells["条码"].Value as string;
                        }
                        else
                        {
                            itemNo = dgr.Cells["货号"].Value as string;
                        }
                        if (itemNo != null)
                        {
                            // Only the cell value is trimmed, not no: a cell " 123 " matches no
                            // "123", but no " 123" matches nothing; a non-string cell value
                            // becomes null and never matches a non-null no.
                            itemNo = itemNo.Trim();
                        }

                        if (itemNo == no)
                        {
                            return dgr.Index;
                        }
                    }
                }
            }
            return rowIndex;
        }

        #endregion
    }
}
