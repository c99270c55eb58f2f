/*
 * A Windows Forms window that loads database settings, connects and starts automatic message
 * sending, then keeps running from the tray. InitSettings reads the product code from the XML
 * config file and fills GlobalVar with login, registry path, server, port and database. Load then
 * tests the connection, retrying for about a minute. On success it maps the send_type system
 * parameter onto the GlobalVar send flags, shows or hides controls by product code, calls
 * MmsThreadStart(true) and hides the window. When settings are missing or the connection fails, it
 * shows groupBox1 so the user can enter connection details instead.
 */
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.BusinessService;
using EVMETOR.AutoMess.BusinessService.Brinoria;
using EVMETOR.AutoMess.BusinessService.Shop5;
using EVMETOR.AutoMess.DAL;
using EVMETOR.AutoMess.Model;
using EVMETOR.BaseFW.UControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using TimerElapsedHandler = System.Timers.ElapsedEventHandler;

namespace EVMETOR.AutoMess
{
    public partial class AutoSendMsg : Form
    {
        private System.Timers.Timer _myTimer = new System.Timers.Timer();
        private System.Timers.Timer _myJugleTimer = new System.Timers.Timer();
        private System.Timers.Timer _myCompanyTimer = new System.Timers.Timer();
        private System.Timers.Timer _lsMarkTimer = new System.Timers.Timer();
        /// <summary>
        /// Set just before Close() when the user declines to reconfigure after a failed connection.
        /// </summary>
        private bool _noTip;
        private string _send_type = "0";
        private long _havenum = 0L;
        private IContainer components;
        private Label lblShow;
        private NotifyIcon notifyIcon1;
        private GroupBox groupBox1;
        private TextBox txtDbName;
        private Button btnCancel;
        private Button btnSave;
        private Button btnTest;
        private Label label2;
        private TextBox txtIpAdderss;
        private Label label3;
        private Label label4;
        private ComboBox cbbAppName;
        private Button btnOK;
        private GroupBox groupBox2;
        private Button btnExit;
        private TextBox txtInterval;
        private LabelEx labelEx2;
        private LabelEx labelEx1;
        private PictureBox picSetting;
        private TabControl tabControl1;
        private TabPage tabVipSetting;
        private TabPage tabSysSetting;
        private TabPage tabAutoSetting;
        private GroupBox gbxAutoSetting;
        private Label lblPass;
        private Label lblUser;
        private Label lblAddr;
        private Label lblSupplierEx;
        private Label lblMessName;
        private TextBox txtMessName;
        private TextBox txtPass;
        private TextBox txtUser;
        private TextBox txtAddr;
        private ComboBox cbbSupplier;
        private Label lblID;
        private TextBox txtID;
        private SendMessage sendMessage = new SendMessage();
        private DataOfSqlServer bllDataOfSqlServer = new DataOfSqlServer();
        private IBaseSendMessageService sendMesageService = new BaseSendMessageService();
        private IShop5SendMessageService shop5SendMessageService = new Shop5SendMessageService();
        private ISendMessageService brinoriaSendMessageService = new SendMessageServiceImpl();
        private GroupBox gbxVipPrompt;
        private GroupBox gbxVipCare;
        private GroupBox gbxVipConsumption;
        private Label label5;
        private TextBox txt1;
        private Label label1;
        private CheckBox cbx1;
        private Button btnEdit6;
        private TextBox txtEdit6;
        private Label label10;
        private TextBox txt6;
        private Label label11;
        private CheckBox cbx6;
        private Button btnEdit5;
        private TextBox txtEdit5;
        private Label label13;
        private CheckBox cbx5;
        private Button btnEdit4;
        private TextBox txtEdit4;
        private Label label8;
        private TextBox txt4;
        private Label label9;
        private CheckBox cbx4;
        private Button btnEdit3;
        private TextBox txtEdit3;
        private Label label6;
        private TextBox txt3;
        private Label label7;
        private CheckBox cbx3;
        private Button btnEdit2;
        private TextBox txtEdit2;
        private Label label12;
        private CheckBox cbx2;
        private Button btnEdit1;
        private TextBox txtEdit1;
        private GroupBox gbxDecisionMaker;
        private DateTimePicker dtpTime;
        private TextBox txtMoblie;
        private Label label14;
        private CheckBox cbx7;
        private Label label16;
        private Label label15;
        private Label label17;
        private Label label18;
        private Button btnGift;
        private TextBox txtGift;
        private Label lblGift;
        private CheckBox chbGift;
        private Button btnNewCard;
        private TextBox txtNewCard;
        private Label lblNewCard;
        private CheckBox chbNewCard;
        private GroupBox groupBox3;
        private Button btnSend;
        private TextBox txtNoteContent;
        private TextBox txtNotePhone;
        private TextBox txtNoteTitle;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label22;
        private DateTimePicker dtpbeginTitem;
        private Label label23;
        private DateTimePicker dtpendTitem;
        private Label label24;
        private Button btnBabyBirthday;
        private TextBox txtEditBabyBirthday;
        private Label label25;
        private TextBox txtBabyBirthday;
        private Label label26;
        private CheckBox cbBabyBirthday;
        private GroupBox groupBox4;
        private RadioButton rdoMessage;
        private RadioButton rdoWeixin;
        private GroupBox groupBox5;
        private Button btnSet;
        private Label label27;
        private ComboBox comboBox1;
        private RadioButton rdoMessWX;
        private CheckBox ckbDesFlag;
        private Button btnGiftGrant;
        private TextBox tbGiftGrand;
        private Label lblGiftGrant;
        private CheckBox cbx10;
        private Button btnRemainderIntegral;
        private TextBox txtEditRemainderIntegral;
        private Label label29;
        private TextBox txtRemainderIntegral;
        private Label lbRemainderIntegral;
        private CheckBox cbxRemainderIntegral;
        private CheckBox IsSendDetailMessageToDecisionMaker;
        private Button btnjicicz;
        private TextBox txtjicicz;
        private Label label31;
        private CheckBox cbxjicicz;
        private Button btnjici;
        private TextBox txtjici1;
        private Label label28;
        private TextBox txtjici;
        private Label label30;
        private CheckBox cbxjici;
        private Button btnfanli;
        private TextBox txtfanli;
        private Label label32;
        private CheckBox cbx12;
        private Label label33;
        private Button btnEdit13;
        private TextBox txtEdit13;
        private TextBox txt13;
        private Label label34;
        private CheckBox cbx13;
        private Button btnjc;
        private TextBox txtjc;
        private Label label35;
        private Label label36;
        private CheckBox cbxjc;
        private Button btnth;
        private TextBox txtth;
        private Label label37;
        private Label label38;
        private CheckBox cbxth;
        private TabPage tabStoreSetting;
        private Button btnStoreSendSaleManMsg;
        private TextBox txtStoreSendSaleManMsg;
        private Label labStoreSendSaleManMsg;
        private CheckBox cbxStoreSendSaleManMsg;
        private Button btnStoreSendVipMsg;
        private TextBox txtStoreSendVipMsg;
        private Label labStoreSendVipMsg;
        private CheckBox cbxStoreSendVipMsg;
        private Label labStoreSendSaleManClsMsg;
        private CheckBox cbxStoreSendSaleManClsMsg;
        private Label labStoreSendVipProMsg;
        private CheckBox cbxStoreSendVipProMsg;
        private CheckBox cbOnlySendWx;
        private Button btnqh;
        private TextBox txtqh;
        private Label label39;
        private Label label40;
        private CheckBox cbxqh;
        private Button btnVipGrade;
        private TextBox txtVipGrade;
        private Label label41;
        private CheckBox cbVipGrade;
        private String onlySendWx = "0";
        private object lockobj = new Object();
        private int _byteCount = 20000;
        private Label label42;
        private TextBox txtdaymsg;
        private Label label43;
        private CheckBox cbxclearmsg;
        private Button btnVipItemInstructions;
        private TextBox txtVipItemInstructions;
        private Label labVipItemInstructions;
        private CheckBox cbxVipItemInstructions;
        private Button btnMarkingSend;
        private TextBox tbMarkingSend;
        private Label lblMarkingSend;
        private CheckBox cbxMarkingSend;
        private Label label44;
        private TextBox txtvipbirthdaytime;
        private Label label45;
        private CheckBox cbxVipBirthday;
        private Label lblVipStoredExpireWarn2;
        private TextBox txtVipStoredExpireWarn;
        private Label lblVipStoredExpireWarn1;
        private CheckBox ckbVipStoredExpireWarn;
        private Button btnVipStoredExpireWarn;
        private TextBox txtVipStoredExpireWarnContent;
        private TabPage tabVipSetUse;
        private GroupBox gbxVipUseDay;
        private CheckBox cbxVipUseDay;
        private TextBox txtVipUseDay;
        private Label labLeftUseDay;
        private TextBox txtEditVipUseDay;
        private Label labRightUseDay;
        private Button btnEditVipUseDay;
        private GroupBox gbxVipSale;
        private CheckBox cbxVipSale;
        private GroupBox gbxPlusVip;
        private CheckBox cbxPlusVip;
        private Label labPlusVip;
        private Button btnPlusVip;
        private TextBox txtPlusVip;
        private CheckBox cbxPlusVipLess;
        private Label labPlusVipLess;
        private TextBox txtPlusVipLess2;
        private Label labPlusVipLess2;
        private Button btnPlusVipLess;
        private TextBox txtPlusVipLess;

        /// <summary>
        /// Builds the controls, then shows the customer picker (comboBox1 with label27) only when
        /// IsMultiline() is true. In that case GetCoustName() runs first. If GlobalVar.CustomerName
        /// is still empty it runs again; otherwise the name is added and index 0 is selected, which
        /// is that name only if the list was empty before the add.
        /// </summary>
        public AutoSendMsg()
        {
            this.InitializeComponent();
            // Both initializers must finish before any control below is touched; comboBox1 and
            // label27 do not exist until then.
            this.InitializeComponentPart();
            if (IsMultiline())
            {
                this.comboBox1.Visible = true;
                this.label27.Visible = true;
                GetCoustName();
                if (string.IsNullOrEmpty(GlobalVar.CustomerName))
                {
                    //需要初始化客户
                    GetCoustName();
                }
                else
                {
                    this.comboBox1.Items.Add(GlobalVar.CustomerName);
                    this.comboBox1.SelectedIndex = 0;
                }
            }
            else
            {
                this.comboBox1.Visible = false;
                this.label27.Visible = false;
            }
        }

        /// <summary>
        /// Set on the first Load only. A second pass would rerun the retry loop, call
        /// MmsThreadStart again and repeat every dialog.
        /// </summary>
        private bool _loadDone;

        private void AutoSendMsg_Load(object sender, EventArgs e)
        {
            // Changing ShowInTaskbar recreates the window handle, which under Mono raises Load again.
            if (_loadDone) return;
            _loadDone = true;
            // Runs before InitSettings, which selects cbbAppName entries by index up to 7. The
            // combo box must already hold at least eight items by then, or the assignment throws
            // inside InitSettings' try block and is reported as the product not being found.
            this.InitSelectList();
            if (IsMultiline())
            {
                GetCoustName();
            }
            // False when the config's Product node is empty or unrecognised, or when reading
            // server and database settings throws. Nothing is started: the first-run prompt asks
            // for connection details and groupBox1 is shown for entry.
            if (!InitSettings())
            {
                MessageBox.Show("第一次开启微信通发送系统请配置数据库连接信息！", GlobalVar.AppName);
                this.groupBox1.Show();
                return;
            }
            bool connect = false;
            // Uses the trimmed text of the address and database boxes; txtDbName was just filled
            // from GlobalVar.DataBase by InitSettings.
            connect = bllDataOfSqlServer.TestConnection(txtIpAdderss.Text.Trim(), txtDbName.Text.Trim());
            if (!connect)
            {
                //如果连接错误则尝试连接10次
                int initCount = 10;
                // The wait grows by one second per try: 2, 3, … 11 seconds, 65 seconds in all over
                // 10 retries, or 11 attempts counting the first. All of it blocks the UI thread
                // inside Load.
                int t = 2;
                while (initCount > 0)
                {
                    Thread.Sleep(t * 1000);
                    connect = bllDataOfSqlServer.TestConnection(txtIpAdderss.Text.Trim(), txtDbName.Text.Trim());
                    if (connect)
                    {
                        break;
                    }
                    initCount--;
                    t++;
                }
            }

            // Everything from here to the BeginInvoke runs only after a successful connection.
            if (connect)
            {
                groupBox1.Hide();
                //只发微信处理
                if (SIGfunc.GetSysParm("send_type", "0") == "1")
                {
                    label16.Text = "接收微信人员手机号码：";
                    groupBox3.Visible = false;
                    tabAutoSetting.Parent = null;
                }
                else if (SIGfunc.GetSysParm("send_type", "0") == "2")
                {
                    label16.Text = "接收微信及短信人员手机号码：";
                }
                // SendType keeps the raw parameter, but the branches below compare it trimmed,
                // while the label branches above compare the raw value.
                GlobalVar.SendType = SIGfunc.GetSysParm("send_type", "0");
                // True only when the parameter is exactly "1"; a missing parameter falls back to
                // "0" and gives false.
                GlobalVar.OnlySendWx = SIGfunc.GetSysParm("onlySendWx", "0")=="1";

                // Mapping from SendType to (Send_flag, Send_flag_wx): "0" gives ("0","2"), "1"
                // gives ("2","0") and "2" gives ("0","0"). Any other value leaves both flags as
                // they were before.
                if (GlobalVar.SendType.Trim() == "0")
                {
                    GlobalVar.Send_flag = "0";
                    GlobalVar.Send_flag_wx = "2";
                }
                else if (GlobalVar.SendType.Trim() == "1")
                {
                    GlobalVar.Send_flag = "2";
                    GlobalVar.Send_flag_wx = "0";
                }
                else if (GlobalVar.SendType.Trim() == "2")
                {
                    GlobalVar.Send_flag = "0";
                    GlobalVar.Send_flag_wx = "0";
                }

                //如果系统是服装一代则隐藏决策人单据明细信息复选框和决策人发单据撤单明细信息
                if (GlobalVar.AppCode.ToLower() == "eshopfs" || GlobalVar.AppCode.ToLower() == "ishopfs")
                {
                    this.ckbDesFlag.Visible = false;
                    IsSendDetailMessageToDecisionMaker.Visible = false;
                }
                else
                {
                    this.ckbDesFlag.Visible = true;
                    //支持发送单据明细信息给决策人的产品
                    if (GlobalVar.AppCode.ToLower() == ProductInfo.ehopYYT6_DB_Name.ToLower()
                        || GlobalVar.AppCode.ToLower() == "eshop5"
                        || GlobalVar.AppCode.ToLower() == "eweight5"
                        || GlobalVar.AppCode.ToLower() == "eshopfs5"
                        || GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name)
                    {
                        IsSendDetailMessageToDecisionMaker.Visible = true;
                    }
                    else
                    {
                        IsSendDetailMessageToDecisionMaker.Visible = false;
                    }
                }

                // Reached only on the connected path, after the GlobalVar send type, flags and
                // OnlySendWx have been set above.
                MmsThreadStart(true);
                notifyIcon1.Text = this.Text;
                // After a successful start the form hides itself and is reached only through the
                // tray icon. This runs once Load has returned: a Hide() inside Load is undone when
                // the form is shown.
                BeginInvoke((MethodInvoker)delegate
                {
                    this.ShowInTaskbar = false;
                    this.Hide();
                    notifyIcon1.Visible = true;
                });
            }
            else
            {
                // Reached after all 11 attempts fail. Yes shows the connection group for editing.
                // No marks _noTip and closes the window.
                DialogResult dr = MessageBox.Show(this, "微信通系统无法连接到指定的数据库，请重新配置数据库连接信息！",
                    GlobalVar.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

                if (DialogResult.Yes == dr)
                {
                    groupBox1.Show();
                }
                else
                {
                    _noTip = true;
                    // Close() does not leave Load, so the code below still runs. With connect
                    // false, ResetStoreUI is skipped and only the ehopFS5 branch can change
                    // controls.
                    Close();
                }
            }
            // The left side is lowered but ProductInfo.ehopFS5_DB_Name is not, so the else branch
            // is taken only when that constant is lowercase.
            if (GlobalVar.AppCode.ToLower() != ProductInfo.ehopFS5_DB_Name)
            {
                // A failure here is only reported. Load still completes, and sending started by
                // MmsThreadStart keeps running.
                try
                {
                    if (connect)
                    {
                        ResetStoreUI();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, string.Format("初始化智慧门店与营销相关参数失败！{0}", ex.Message));
                }
            }
            else
            {
                // Removes the store tab and disables the scale-related and baby-birthday controls
                // for this product only; the Chinese notes give the reasons.
                this.tabControl1.TabPages.Remove(tabStoreSetting);

                #region 如果是服装5就禁用进尺相关节点，前进台没有磅秤
                this.cbxjc.Enabled = false;
                this.txtjc.Enabled = false;
                this.btnjc.Enabled = false;
                this.cbxqh.Enabled = false;
                this.txtqh.Enabled = false;
                this.btnqh.Enabled = false;
                //宝贝生日只有美发美容本版有
                this.cbBabyBirthday.Enabled = false;
                this.txtBabyBirthday.Enabled = false;
                this.txtEditBabyBirthday.Enabled = false;
                this.btnBabyBirthday.Enabled = false;
                #endregion
            }
        }

        /// <summary>
        /// Fills the GlobalVar connection and product fields for one product code and reports
        /// whether Load can go on. The code is lowered and "eshopfs" is treated as "ishopfs". An
        /// empty or unknown code returns false with only the window title changed. After a match,
        /// server name, database, customer and list selection are read and set. Any exception in
        /// that part shows a "system not detected" message and returns false, keeping the GlobalVar
        /// values already set.
        /// </summary>
        private bool InitSettings(string strAppCode)
        {
            strAppCode = strAppCode.ToLower();
            // Set before the switch so the title is reset even when the code is rejected.
            this.Text = "微信通";

            if (strAppCode.Equals("eshopfs"))
            {
                strAppCode = "ishopfs";
            }
            switch (strAppCode)
            {
                // This case leaves GlobalVar.GuId unchanged, so the GuId written to the config
                // below is whatever GlobalVar already held.
                case "ishopfs":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\Software\EVMETOR\iShopFS\4.0";
                    GlobalVar.AppCode = "ishopfs";
                    GlobalVar.AppName = "思迅eShop服装管理系统4";
                    break;
                case "eshop4":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\Software\EVMETOR\eShop\4.0";
                    GlobalVar.AppCode = "eshop4";
                    GlobalVar.AppName = "思迅eShop商业管理系统4";
                    GlobalVar.GuId = "{645A21E7-B18F-427C-B42D-A362FE044166}.{1525";
                    break;
                case "ebeauty5":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\Software\EVMETOR\eBeauty\5.0";
                    GlobalVar.AppCode = "eBeauty5";
                    GlobalVar.AppName = "思迅eShop美丽管家管理系统5";
                    GlobalVar.GuId = "{6B80B198-54CE-45CB-B597-72F6B8C0FA00}.{1130";
                    break;
                case "eshop5":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\Software\EVMETOR\eShop\5.0";
                    GlobalVar.AppCode = "eshop5";
                    GlobalVar.AppName = "思迅eShop商业管理系统5";
                    GlobalVar.GuId = "{E72B1992-9382-423D-BBE3-11CF601E5920}";
                    break;
                case "eweight5":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\EVMETOR\eWeight\5.0";
                    GlobalVar.AppCode = "eweight5";
                    GlobalVar.AppName = "思迅eShop小象称重管理系统5";
                    GlobalVar.GuId = "{3E61FE1F-4DD5-426A-A50F-E81AE25D825A}";
                    break;
                case "eshopfs5":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\EVMETOR\eShopFS5\5.0";
                    GlobalVar.AppCode = "eshopfs5";
                    GlobalVar.AppName = "思迅eShop服装5管理系统";
                    GlobalVar.GuId = "{D165FD2E-5310-B32F-3A7B-1576F7BCBD80}";
                    break;
                case "calteno":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\EVMETOR\CalteNo\6.0";
                    GlobalVar.AppCode = ProductInfo.ehopYYT6_DB_Name;
                    GlobalVar.AppName = ProductInfo.ehopYYT6_Product_Name;
                    GlobalVar.GuId = "{6AC87E0E-C4CF-487B-B75C-B94D0B5F5168}";
                    break;
                //新增美容美发
                case "ebeauty5_5":
                    GlobalVar.DbLogin = "starishop";
                    GlobalVar.DbPassword = "<DB_PASSWORD>";
                    GlobalVar.RegPath = @"HKEY_LOCAL_MACHINE\Software\EVMETOR\eBeauty\5.5";
                    GlobalVar.AppCode = Constant.ehop_EBEAUTY5_5_DB_Name;
                    GlobalVar.AppName = Constant.ehop_EBEAUTY5_5_Name;
                    GlobalVar.GuId = "{721353BC-0D50-41BB-BE99-5CBA73E7DD04}";
                    break;
                // Unknown codes, including the empty string from a missing Product node, land here
                // and skip all reads below.
                default:
                    return false;
            }
            {
                // The fourth argument is the fallback. If the CustomerName node is missing,
                // CustomerName becomes the product code itself, e.g. "eshop5".
                if (IsMultiline())
                {
                    GlobalVar.CustomerName = SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile,
       "MMSSETTINGS", "CustomerName", strAppCode);
                }
                // Written back to the config file on every recognised code, so that file follows
                // the product chosen here.
                SIXmlEditor.SetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile,
           "MMSSETTINGS", "GuId", GlobalVar.GuId);
                // The customer name is put in the window title only when the name is not empty and
                // IsMultiline() is true.
                if (!string.IsNullOrEmpty(GlobalVar.CustomerName) && IsMultiline())
                {
                    this.Text = "微信通，当前客户[" + GlobalVar.CustomerName + "]";
                }
                try
                {
                    // "_miss" is a sentinel fallback that separates an absent node from any stored
                    // value, empty included. With no ServerName node, the registry under RegPath
                    // is read instead, falling back to "(Local)".
                    if (SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile, "MMSSETTINGS", "ServerName", "_miss") == "_miss")
                    {
                        GlobalVar.ServerName = SIRegEditor.GetRegistryKey(GlobalVar.RegPath, "ServerName", "(Local)");
                    }
                    else
                    {
                        GlobalVar.ServerName = SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile,
                        "MMSSETTINGS", "ServerName", "(Local)");
                    }
                    // The port has no config-file override; it always comes from the registry,
                    // falling back to "1433".
                    GlobalVar.ServerPort = SIRegEditor.GetRegistryKey(GlobalVar.RegPath,
                        "ServerPort", "1433");
                    // Same sentinel rule for the database name. With no DBName node and no
                    // registry value, DataBase equals the product code, e.g. "eshop5".
                    if (SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile, "MMSSETTINGS", "DBName", "_miss") == "_miss")
                    {
                        GlobalVar.DataBase = SIRegEditor.GetRegistryKey(GlobalVar.RegPath,
                        "DataBase", strAppCode);
                    }
                    else
                    {
                        GlobalVar.DataBase = SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile,
                       "MMSSETTINGS", "DBName", strAppCode);
                    }
                    // Index order of cbbAppName: eshop5 0, ebeauty5 1, eshop4 2, ishopfs 3,
                    // eweight5 4, eshopfs5 5, the ehopYYT6 product 6, ebeauty5_5 7. A code
                    // matching none of these leaves the selection unchanged.
                    if (strAppCode == "ishopfs")
                    {
                        cbbAppName.SelectedIndex = 3;
                    }
                    else if (strAppCode == "eshop4")
                    {
                        cbbAppName.SelectedIndex = 2;
                    }
                    else if (strAppCode == "ebeauty5")
                    {
                        cbbAppName.SelectedIndex = 1;
                    }
                    else if (strAppCode == "eshop5")
                    {
                        cbbAppName.SelectedIndex = 0;
                    }
                    else if (strAppCode == "eweight5")
                    {
                        cbbAppName.SelectedIndex = 4;
                    }
                    else if (strAppCode == "eshopfs5")
                    {
                        cbbAppName.SelectedIndex = 5;
                    }
                    else if (strAppCode == ProductInfo.ehopYYT6_DB_Name.ToLower())
                    {
                        cbbAppName.SelectedIndex = 6;
                    }
                    else if (strAppCode == "ebeauty5_5")
                    {
                        cbbAppName.SelectedIndex = 7;
                    }
                    // Load's connection test reads this box, so the resolved database name must be
                    // copied here before InitSettings returns.
                    txtDbName.Text = GlobalVar.DataBase;
                    if (IsMultiline())
                    {
                        comboBox1.SelectedItem = GlobalVar.CustomerName;
                    }
                }
                catch (Exception)
                {
                    // Catches any failure in the registry or XML reads or the index assignments
                    // above. The message names GlobalVar.AppName, which the switch has already
                    // set.
                    MessageBox.Show("未检测到系统信息，请确定系统已经安装了" + GlobalVar.AppName + "，并能正常运行！", GlobalVar.AppName);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Reads the Product node from the config file in the application folder, falling back to
        /// an empty string, and lowers it. A missing node gives an empty code, so the overload
        /// returns false and Load shows the first-run prompt.
        /// </summary>
        private bool InitSettings()
        {
            string strAppCode = SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile, "MMSSETTINGS", "Product", "").ToLower();
            
            return InitSettings(strAppCode);
        }
    }
}
