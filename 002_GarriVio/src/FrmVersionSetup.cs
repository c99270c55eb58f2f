/*
 * Edits and saves the database connection and counting-device settings for the selected industry
 * version. Load maps the stored version name to a combo index, runs the version handler to lay out
 * default values, then overlays the values saved in config. The version handler ends by calling
 * the device handler, so changing the version also resets the device fields. The test and save
 * buttons both validate, may swap one fixed database name for another after checking master, and
 * connect through Gfunc.db. Save writes config and mirrors most values into GlobalVar only after a
 * connection succeeds.
 */
using System;
using System.Data.SqlClient;
using GarriVio.Com;
using System.Windows.Forms;

namespace GarriVio
{
    public partial class FrmVersionSetup : FrmParent
    {
        /// <summary>
        /// Key/value pair used as a combo item. The device combo shows Value through DisplayMember
        /// and exposes Key through ValueMember.
        /// </summary>
        public class ListItem
        {
            private string _Key;
            private string _Value;

            public string Key
            {
                get { return _Key; }
                set { _Key = value; }
            }
            public string Value
            {
                get { return _Value; }
                set { _Value = value; }
            }

            /// <summary>
            /// Goes through the properties, so Key and Value hold exactly the two arguments,
            /// including null.
            /// </summary>
            public ListItem(string strKey, string strValue)
            {
                Key = strKey;
                Value = strValue;
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 1 changes it from -1, so the version handler already runs here,
        /// before Load. The three appended items become indices 4, 5 and 6 after the designer's
        /// four items. Load, the version handler and GetChooseVersion all depend on that order.
        /// </summary>
        public FrmVersionSetup()
        {
            InitializeComponent();
            cmbVersion.SelectedIndex = 1;//默认
            ckb3.Visible = false;
            cmbVersion.Items.Add("思迅eShop服装5");
            cmbVersion.Items.Add("思迅eShop考拉母婴管理系统6");
            cmbVersion.Items.Add("思迅eShop美丽管家管理系统5.5");
        }

        /// <summary>
        /// Loads saved settings into the controls. Any exception is reported in a message box, and
        /// the form stays open.
        /// </summary>
        private void FrmVersionSetup_Load(object sender, EventArgs e)
        {
            try
            {
                // The case labels must match GetChooseVersion's strings exactly. A stored name
                // matching no case leaves the index at 1 from the constructor.
                switch (Gfunc.GetConfigValue("Version", "选择行业版本"))
                {
                    case "选择行业版本":
                        cmbVersion.SelectedIndex = 0;
                        break;
                    case "思迅eShop美丽管家管理系统5":
                        cmbVersion.SelectedIndex = 1;
                        break;
                    case "思迅eShop5商业管理系统":
                        cmbVersion.SelectedIndex = 2;
                        break;
                    case "思迅eShop小象称重管理系统5":
                        cmbVersion.SelectedIndex = 3;
                        break;
                    case "思迅eShop服装5":
                        cmbVersion.SelectedIndex = 4;
                        break;
                    case "思迅eShop考拉母婴管理系统6":
                        cmbVersion.SelectedIndex = 5;
                        break;
                    case "思迅eShop美丽管家管理系统5.5":
                        cmbVersion.SelectedIndex = 6;
                        break;
                }

                // Called directly because assigning the same index raises no change event. For
                // example, a stored index of 1 equals the constructor's 1, so nothing would fire.
                // The handler overwrites the database fields with per-version defaults, so the
                // config reads below must come after this call.
                cmbVersion_SelectedIndexChanged(null, null);

                txtServerIP.Text = Gfunc.GetConfigValue("DbServer", "127.0.0.1");
                txtServerPort.Text = Gfunc.GetConfigValue("DbPort", "1433");
                txtDbName.Text = Gfunc.GetConfigValue("DbName", "");
                txtDbUser.Text = Gfunc.GetConfigValue("DbUser", "starishop");
                // A stored value equal to the default literal is shown unchanged. Any other value
                // goes through DESDecrypt, the counterpart of the DESEncrypt used on save. The
                // setting is read twice, once for the comparison and once for decryption.
                txtDbPwd.Text = Gfunc.GetConfigValue("DbPass", "DB_PASSWORD") == "DB_PASSWORD"
                    ? "DB_PASSWORD"
                    : Gfunc.DESDecrypt(Gfunc.GetConfigValue("DbPass", "DB_PASSWORD"));
                // Index 1 forces rdb1 on. For the other versions rdb1 is on when the stored MOType
                // is "1" or empty, so a missing setting selects it.
                if (cmbVersion.SelectedIndex == 1)
                {
                    rdb1.Checked = true;
                }
                else
                {
                    rdb1.Checked = (Gfunc.GetConfigValue("MOType", "")).Equals("1") || (Gfunc.GetConfigValue("MOType", "")).Equals("");
                }
                ckb2.Checked = (Gfunc.GetConfigValue("StoreDown", "")).Equals("1");

                // Both folders are created when missing, so later code that writes into them finds
                // them present.
                if (!System.IO.Directory.Exists(GlobalVar.pathLog))
                {
                    System.IO.Directory.CreateDirectory(GlobalVar.pathLog);
                }

                if (!System.IO.Directory.Exists(GlobalVar.pathPriceCollect))
                {
                    System.IO.Directory.CreateDirectory(GlobalVar.pathPriceCollect);
                }

                // The device text comes from config, with "SX3700" as the default. The version
                // handler has already rebuilt the device list for indices 1 to 6.
                cbbPD.Text = Gfunc.GetConfigValue("SXpdType", "SX3700");
                // Saved COM port, baud rate and device number are restored only for indices 1 and
                // 2, and only when the device text is one of the three models listed here. Other
                // combinations keep what the handlers set.
                if (cmbVersion.SelectedIndex == 1 || cmbVersion.SelectedIndex == 2)//美丽管家5|思迅eShop5商业管理系统
                {
                    if (cbbPD.Text == "SX3500" || cbbPD.Text == "SX3700" || cbbPD.Text == "SX3700+")
                    {
                        cbbCOM.Text = Gfunc.GetConfigValue("SXpdCOM", "COM1");
                        txtBT.Text = Gfunc.GetConfigValue("SXpdBT", "57600");
                        txtNum.Text = Gfunc.GetConfigValue("SXpdNum", "0");
                    }
                    else
                    {
                        ckb3.Visible = false;
                    }
                }
                else
                {
                    ckb3.Visible = false;
                }

                if (cbbPD.Text == "SX3700+")
                {
                    ckb3.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("加载设置信息出错：" + ex.Message, GlobalVar.AppTitle);
            }
        }

        /// <summary>
        /// Applies per-version defaults. It runs from the combo event, from the constructor, and
        /// explicitly from Load. It resets ckb3 first, so each version starts with that option
        /// hidden and unchecked.
        /// </summary>
        private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            ckb3.Visible = false;
            ckb3.Checked = false;

            switch (cmbVersion.SelectedIndex)
            {
                // Index 0 hides all three groups and leaves the device list as the designer built
                // it.
                case 0:
                    {
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = false;
                        grp2.Visible = false;
                        grp3.Visible = false;
                    }
                    break;
                // Cases 1 to 6 differ only in the default database name. Each one overwrites the
                // name, user, password and server fields. It also shows groups 1 and 3, clears and
                // disables the serial fields, and replaces the device list with one ListItem shown
                // as "SX3700+".
                case 1:
                    {
                        txtDbName.Text = "eBeauty5";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        // Items are cleared before the single entry is added, so repeated version
                        // changes never stack duplicate entries.
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                    }
                    break;
                case 2:
                    {
                        txtDbName.Text = "eShop5";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                        break;
                    }
                case 3:
                    {
                        txtDbName.Text = "eWeight5";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                        break;
                    }
                case 4:
                    {
                        txtDbName.Text = "eShopFS5";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                        break;
                    }
                case 5:
                    {
                        txtDbName.Text = "CalteNo";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                        break;
                    }
                case 6:
                    {
                        txtDbName.Text = "eBeauty5.5";
                        txtDbUser.Text = "starishop";
                        txtDbPwd.Text = "DB_PASSWORD";
                        txtServerIP.Text = "127.0.0.1";
                        grp1.Visible = true;
                        grp2.Visible = false;
                        grp3.Visible = true;
                        rdb1.Checked = true;
                        cbbCOM.SelectedValue = "NONE";
                        txtBT.Text = "";
                        txtNum.Text = "";
                        txtNum.Enabled = false;
                        txtBT.Enabled = false;
                        cbbCOM.Enabled = false;
                        cbbPD.Items.Clear();

                        cbbPD.Items.Add(new ListItem("0", "SX3700+"));
                        cbbPD.DisplayMember = "Value";// 绑定显示的文本
                        cbbPD.ValueMember = "Key";// 绑定对象的值

                        cbbPD.Text = "SX3700+";
                        break;
                    }
            }

            // Called directly so the device-specific visibility and defaults follow every version
            // change, whether or not the device combo raised its own event.
            cbbPD_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Sets field visibility and defaults from the trimmed device text. Each model resets the
        /// COM selection, baud rate and device number, so manual edits are lost when the model
        /// changes. This runs after Load's config overlay only if the user changes the combo later.
        /// </summary>
        private void cbbPD_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbbPD.Text.Trim())
            {
                // Both of these models keep the option group visible but disable the three serial
                // fields.
                case "SX5100":
                case "SX5300":
                    cbbCOM.SelectedIndex = 0;
                    txtBT.Text = "";
                    txtNum.Text = "";
                    grp1.Visible = ckb2.Visible = ckb3.Visible = true;
                    cbbCOM.Enabled = txtBT.Enabled = txtNum.Enabled = false;
                    break;
                // Example: with index 2 selected, choosing this model shows ckb3 unchecked, sets
                // the baud rate to "115200" and the number to "0", and enables the serial fields.
                // With any other index, ckb3 keeps its previous visibility.
                case "SX3500":
                    cbbCOM.SelectedIndex = 0;
                    txtBT.Text = "115200";
                    txtNum.Text = "0";
                    txtNum.Enabled = true;
                    txtBT.Enabled = true;
                    cbbCOM.Enabled = true;
                    grp1.Visible = ckb2.Visible = true;
                    cbbCOM.Enabled = txtBT.Enabled = txtNum.Enabled = true;
                    if (cmbVersion.SelectedIndex == 2)//思迅eShop5商业管理系统
                    {
                        ckb3.Visible = true;
                        ckb3.Checked = false;
                    }
                    cbbCOM.Visible = txtBT.Visible = txtNum.Visible = label8.Visible = label9.Visible = label10.Visible = label11.Visible = true;
                    break;
                // The fields are enabled and then disabled by the chained assignment, so they end
                // up disabled. The serial fields and their labels are also hidden.
                case "SX3700":
                    cbbCOM.SelectedIndex = 0;
                    txtBT.Text = "57600";
                    txtNum.Text = "0";
                    txtNum.Enabled = true;
                    txtBT.Enabled = true;
                    cbbCOM.Enabled = true;
                    grp1.Visible = ckb2.Visible = ckb3.Visible = false;
                    cbbCOM.Enabled = txtBT.Enabled = txtNum.Enabled = false;
                    label11.Visible = txtNum.Visible = label10.Visible = cbbCOM.Visible = label8.Visible = label9.Visible = txtBT.Visible = false;
                    break;
                // Fills the same defaults as the model above but hides the serial fields and the
                // option group. It also clears ckb3, so AllowSubNo saves as "0" for this model.
                case "SX3700+":
                    cbbCOM.SelectedIndex = 0;
                    txtBT.Text = "57600";
                    txtNum.Text = "0";
                    txtNum.Enabled = true;
                    txtBT.Enabled = true;
                    cbbCOM.Enabled = true;
                    ckb3.Visible = false;
                    ckb3.Checked = false;
                    grp1.Visible = ckb2.Visible = false;
                    txtNum.Visible = label10.Visible = label11.Visible = cbbCOM.Visible = label8.Visible = label9.Visible = txtBT.Visible = false;
                    break;
                // Text that matches no model ends with the serial fields enabled and visible,
                // because the final chained assignment overrides the disabling lines before it.
                default:
                    cbbCOM.SelectedValue = "NONE";
                    txtBT.Text = "";
                    txtNum.Text = "";
                    txtNum.Enabled = false;
                    txtBT.Enabled = false;
                    cbbCOM.Enabled = false;
                    ckb3.Visible = false;
                    ckb3.Checked = false;
                    cbbCOM.Enabled = txtBT.Enabled = txtNum.Enabled = true;
                    cbbCOM.Visible = txtBT.Visible = txtNum.Visible = label8.Visible = label9.Visible = label10.Visible = label11.Visible = true;
                    break;
            }
            // The red notice is shown for the exact text "SX3700" only, without trimming.
            if (cbbPD.Text == "SX3700")
            {
                textBox1.Visible = true;
            }
            else
            {
                textBox1.Visible = false;
            }
        }

        /// <summary>
        /// Tests the connection without saving anything. It validates first, and any change to the
        /// database name is written back into the text box.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            if (!ValidateInput(ref errMsg))
            {
                MessageBox.Show(errMsg, GlobalVar.AppTitle);
                return;
            }

            string serverip = txtServerIP.Text.Trim();
            string serverport = txtServerPort.Text.Trim();
            string db = txtDbName.Text.Trim();
            string dbuser = txtDbUser.Text.Trim();
            string dbpwd = txtDbPwd.Text.Trim();

            #region 由iShopFS改为eShopFS

            // The master query checks sysdatabases for a row named after the first name.
            // ExecuteScalar returns null when no row exists. In that case db and the text box
            // switch to the replacement name before the real connection test.
            string connstr = "";
            // Runs only when the name is exactly "iShopFS". The check uses a fixed login against
            // master, not the user's credentials. A failure here is shown and ends the click.
            if (db == "iShopFS")
            {
                if (serverport != "1433")
                {
                    connstr = "server=" + serverip + "," + serverport + ";database=master;uid=starishop;pwd=DB_PASSWORD";
                }
                else
                {
                    connstr = "server=" + serverip + ";database=master;uid=starishop;pwd=DB_PASSWORD";
                }
                try
                {
                    SqlConnection conn1 = new SqlConnection(connstr);
                    conn1.Open();
                    string query1 = "select 1 from master.dbo.sysdatabases where [name]='iShopFS'";
                    SqlCommand cmd1 = new SqlCommand(query1, conn1);
                    if (cmd1.ExecuteScalar() == null)
                    {
                        db = txtDbName.Text = "eShopFS";
                        MessageBox.Show("数据库已更为eShopFS", GlobalVar.AppTitle);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, GlobalVar.AppTitle);
                    return;
                }
            }
            #endregion

            try
            {
                // Connects with the entered values and closes the connection on success, because
                // this button only reports the result.
                if (Gfunc.db.dbConnect(serverip, serverport, db, dbuser, dbpwd, GlobalVar.ProductID))
                {
                    MessageBox.Show("数据库连接成功！", GlobalVar.AppTitle);
                    Gfunc.db.Close();
                }
                else
                {
                    // For index 1 only, a failed connect is retried once with the replacement
                    // database name. That name goes into the text box only if the retry succeeds.
                    if (cmbVersion.SelectedIndex == 1)
                    {
                        if (db != "eShopFS")
                        {
                            if (Gfunc.db.dbConnect(serverip, serverport, "eShopFS", dbuser, dbpwd, GlobalVar.ProductID))
                            {
                                MessageBox.Show("数据库连接成功！", GlobalVar.AppTitle);
                                txtDbName.Text = "eShopFS";
                                Gfunc.db.Close();
                                return;
                            }
                        }
                    }
                    MessageBox.Show("数据库连接失败！", GlobalVar.AppTitle);
                }
            }
            catch (Exception ex)
            {
                // For index 1, an exception also triggers a connect attempt with the replacement
                // name. Its result is not checked, and the exception message is still shown.
                if (cmbVersion.SelectedIndex == 1)
                {
                    Gfunc.db.dbConnect(serverip, serverport, "eShopFS", dbuser, dbpwd, GlobalVar.ProductID);
                }
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        /// <summary>
        /// Validates, checks the connection, then saves. Nothing is persisted unless a connection
        /// succeeds, so a failed save leaves the config file and GlobalVar unchanged.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            if (!ValidateInput(ref errMsg))
            {
                MessageBox.Show(errMsg, GlobalVar.AppTitle);
                return;
            }

            string serverip = txtServerIP.Text.Trim();
            string serverport = txtServerPort.Text.Trim();
            string db = txtDbName.Text.Trim();
            string dbuser = txtDbUser.Text.Trim();
            string dbpwd = txtDbPwd.Text.Trim();
            // The flag values are captured as "1"/"0" strings before any connection work. PDType
            // is "1" whatever is selected on the form.
            string vs = GetChooseVersion();
            string pd = "1";
            string moi = rdb1.Checked ? "1" : "0";
            string StoreD = ckb2.Checked ? "1" : "0";
            string AllowSubN = ckb3.Checked ? "1" : "0";

            #region 由iShopFS改为eShopFS

            // Same master check as the test button. A failure here shows the error and returns
            // before anything is saved.
            string connstr = "";
            if (db == "iShopFS")
            {
                if (serverport != "1433")
                {
                    connstr = "server=" + serverip + "," + serverport + ";database=master;uid=starishop;pwd=DB_PASSWORD";
                }
                else
                {
                    connstr = "server=" + serverip + ";database=master;uid=starishop;pwd=DB_PASSWORD";
                }
                try
                {
                    SqlConnection conn1 = new SqlConnection(connstr);
                    conn1.Open();
                    string query1 = "select 1 from master.dbo.sysdatabases where [name]='iShopFS'";
                    SqlCommand cmd1 = new SqlCommand(query1, conn1);
                    if (cmd1.ExecuteScalar() == null)
                    {
                        db = txtDbName.Text = "eShopFS";
                        MessageBox.Show("数据库已更为eShopFS", GlobalVar.AppTitle);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, GlobalVar.AppTitle);
                    return;
                }
            }
            #endregion

            try
            {
                // The result decides whether any settings are written. An exception from dbConnect
                // is caught below and shown, and nothing is saved.
                bool bConnSucc = Gfunc.db.dbConnect(serverip, serverport, db, dbuser, dbpwd, GlobalVar.ProductID);

                //命名由iShopFS改为eShopFS
                if (!bConnSucc && vs == "思迅eShop服装管理系统4" && txtDbName.Text.Trim() == "iShopFS")
                {
                    txtDbName.Text = db = "eShopFS";
                    bConnSucc = Gfunc.db.dbConnect(serverip, serverport, db, dbuser, dbpwd, GlobalVar.ProductID);
                    if (bConnSucc)
                    {
                        MessageBox.Show("数据库已更为eShopFS", GlobalVar.AppTitle);
                    }
                }

                if (bConnSucc)
                {
                    // Each saved value is also copied into GlobalVar so the running session uses
                    // it without reloading config. DbUser, DbPass and Version are written to
                    // config only.
                    Gfunc.SaveConfigValue("DbServer", serverip);
                    GlobalVar.ServerIp = serverip;

                    Gfunc.SaveConfigValue("DbPort", serverport);
                    GlobalVar.ServerPort = serverport;

                    Gfunc.SaveConfigValue("DbName", db);
                    GlobalVar.Db = db;

                    Gfunc.SaveConfigValue("DbUser", dbuser);

                    // The password is stored encrypted, and Load decrypts it again unless it
                    // equals the default literal.
                    Gfunc.SaveConfigValue("DbPass", Gfunc.DESEncrypt(dbpwd));

                    Gfunc.SaveConfigValue("Version", vs);

                    Gfunc.SaveConfigValue("PDType", pd);
                    GlobalVar.PDType = pd;

                    Gfunc.SaveConfigValue("MOType", moi);
                    GlobalVar.MOType = moi;

                    Gfunc.SaveConfigValue("StoreDown", StoreD);
                    GlobalVar.StoreDown = StoreD;

                    // Maps the version string to GlobalVar.AppName. A string with no matching case
                    // leaves AppName as it was.
                    switch (vs)
                    {
                        case "选择行业版本":
                            GlobalVar.AppName = "ishop3";
                            break;
                        case "思迅eShop商业管理系统4":
                            GlobalVar.AppName = "eshop4";
                            break;
                        case "思迅eShop服装管理系统4":
                            GlobalVar.AppName = "iShopFS";
                            break;
                        case "思迅eShop美丽管家管理系统5":
                            GlobalVar.AppName = "eBeauty5";
                            break;
                        case "思迅eShop5商业管理系统":
                            GlobalVar.AppName = "eShop5";
                            break;
                        case "思迅eShop服装5":
                            GlobalVar.AppName = "eShopFS5";
                            break;
                        case "思迅eShop考拉母婴管理系统6":
                            GlobalVar.AppName = "CalteNo";
                            break;
                        case "思迅eShop小象称重管理系统5":
                            GlobalVar.AppName = "eWeight5";
                            break;
                        case "思迅eShop美丽管家管理系统5.5":
                            GlobalVar.AppName = "eBeauty5.5";
                            break;
                    }

                    // Device settings are saved only for the version strings listed.
                    // GetChooseVersion's "选择行业版本" is not among them, so index 0 never writes
                    // device settings.
                    if (vs == "思迅eShop商业管理系统4" || vs == "思迅eShop服装管理系统4" || vs == "思迅eShop美丽管家管理系统5" || vs == "思迅eShop5商业管理系统" || string.Equals(vs, "思迅eShop服装5")
                        || string.Equals(vs, "思迅eShop考拉母婴管理系统6") || vs == "思迅eShop小象称重管理系统5" || string.Equals(vs, "思迅eShop美丽管家管理系统5.5"))
                    {
                        string SXpdType = cbbPD.Text.ToString();
                        Gfunc.SaveConfigValue("SXpdType", SXpdType);
                        GlobalVar.SXpdType = SXpdType;

                        // COM port, baud rate, device number and AllowSubNo are stored only for
                        // these three serial models. For other models the previous saved values
                        // stay in config.
                        if (GlobalVar.SXpdType == "SX3500" || GlobalVar.SXpdType == "SX3700" || GlobalVar.SXpdType == "SX3700+")
                        {
                            Gfunc.SaveConfigValue("AllowSubNo", AllowSubN);
                            GlobalVar.AllowSubNo = AllowSubN;

                            string SXpdCOM = cbbCOM.Text.ToString(); ;
                            Gfunc.SaveConfigValue("SXpdCOM", SXpdCOM);
                            GlobalVar.SXpdCOM = SXpdCOM;

                            Gfunc.SaveConfigValue("SXpdBT", txtBT.Text.Trim());
                            GlobalVar.SXpdBT = txtBT.Text.Trim();

                            Gfunc.SaveConfigValue("SXpdNum", txtNum.Text.Trim());
                            GlobalVar.SXpdNum = txtNum.Text.Trim();
                        }
                    }

                    // Closes the database connection and then the form, only after every setting
                    // has been written.
                    Gfunc.db.Close();
                    Close();
                }
                else
                {
                    MessageBox.Show("数据库连接失败！", GlobalVar.AppTitle);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        /// <summary>
        /// Converts the combo index into the version name stored in config. The strings must match
        /// the case labels in Load and in the save switch. An index of -1 or above 6 yields an
        /// empty string.
        /// </summary>
        private string GetChooseVersion()
        {
            string strVersion = string.Empty;
            switch (cmbVersion.SelectedIndex)
            {
                case 0:
                    strVersion = "选择行业版本";
                    break;
                case 1:
                    strVersion = "思迅eShop美丽管家管理系统5";
                    break;
                case 2:
                    strVersion = "思迅eShop5商业管理系统";
                    break;
                case 3:
                    strVersion = "思迅eShop小象称重管理系统5";
                    break;
                case 4:
                    strVersion = "思迅eShop服装5";
                    break;
                case 5:
                    strVersion = "思迅eShop考拉母婴管理系统6";
                    break;
                case 6:
                    strVersion = "思迅eShop美丽管家管理系统5.5";
                    break;
            }
            return strVersion;
        }

        /// <summary>
        /// Returns true when errMsg stays empty. The checks run in order and the first failure sets
        /// the message, so only one problem is reported at a time. The password is not checked, so
        /// an empty password passes.
        /// </summary>
        private bool ValidateInput(ref string errMsg)
        {
            errMsg = string.Empty;
            // The version combo uses DropDownList, so -1 means nothing is selected; index 0 still
            // passes this check.
            if (cmbVersion.SelectedIndex < 0)
            {
                errMsg = "请选择行业版本！";
            }
            else if (string.IsNullOrEmpty(txtServerIP.Text.Trim()))
            {
                errMsg = "请输入服务器地址！";
            }
            else if (string.IsNullOrEmpty(txtServerPort.Text.Trim()))
            {
                errMsg = "请输入端口号！";
            }
            else if (string.IsNullOrEmpty(txtDbName.Text.Trim()))
            {
                errMsg = "请输入数据库名称！";
            }
            else if (string.IsNullOrEmpty(txtDbUser.Text.Trim()))
            {
                errMsg = "请输入数据库登录用户！";
            }
            return string.IsNullOrEmpty(errMsg);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the red warning label while the pointer moves over ckb3. MouseLeave hides it
        /// again.
        /// </summary>
        private void ckb3_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            lbsubno.Visible = true;
        }

        private void ckb3_MouseLeave(object sender, System.EventArgs e)
        {
            lbsubno.Visible = false;
        }
    }
}
