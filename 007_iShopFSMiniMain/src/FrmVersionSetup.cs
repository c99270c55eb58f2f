/*
 * Configures how the program reaches its database and which edition it runs as, then saves the
 * choice and restarts the application. On load, saved settings fill the fields and select an
 * edition. The radio pair switches between two modes: fetching connection details from a web
 * service, which fills the database fields, or typing them directly. Test and save both validate
 * input, pull details from the service in URL mode, and open a connection through DbHelper. Save
 * also writes every setting, records the edition in the XML config file and sets isReStart, which
 * the FormClosed handler uses to restart the application.
 */
using System;
using System.Windows.Forms;
using iShopFSMini.Main.Comm;
using Newtonsoft.Json;
using iShopFSMini.Infrastructure;

namespace iShopFSMini.Main
{
	/// <summary>
	/// 系统设置
	/// </summary>
	public partial class FrmVersionSetup : Form
	{
		/// <summary>
		/// Set only after a successful save; FrmVersionSetup_FormClosed reads it to decide whether
		/// to flag IsReStart and restart. Cancel leaves it false, so closing just closes.
		/// </summary>
		private bool isReStart;

		public FrmVersionSetup()
		{
			InitializeComponent();
			// Moving from no selection to index 0 fires cmbVersion_SelectedIndexChanged, so the
			// database name box starts at the first edition's name; FrmVersionSetup_Load later
			// overrides both from saved settings.
			this.cmbVersion.SelectedIndex = 0;
		}
		private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Maps the combo position to that edition's default database name. Positions follow
			// the order of the designer's item list, and any other index, including 0, falls back
			// to the first edition's name. GetChooseVersion and SaveConfig use the same positions.
			switch (cmbVersion.SelectedIndex)
			{
				case 1:
					this.txtDbName.Text = "eWeight5";
					break;
				case 2:
					this.txtDbName.Text = "eShopfs5";
					break;
				case 3:
					this.txtDbName.Text = "CalteNo";
					break;
				case 4:
					this.txtDbName.Text = "eBeauty5.5";
					break;
				default:
					this.txtDbName.Text = "eShop5";
					break;
			}
		}

		private bool CheckURL()
		{
			try
			{
				// Asks the web service for its connection string with a 3000 ms timeout; a failure
				// here, in parsing or in any step below lands in the catch and shows the
				// server-address message.
				string result = HttpHelper.HttpPost(this.txtServerURL.Text.Trim() + "/api/eShopAPI/GetConnection", "", null, 3000);
                iShopFSMini.Main.Comm.ApiResult res = JsonConvert.DeserializeObject<ApiResult>(result);
				if (!res.success)
				{
					MessageBox.Show("网站连接失败！", AppInfo.AppName);
					return false;
				}
				// The message carries the connection string as Base64 of ASCII text;
				// SqlConnectionStringBuilder then splits it into its parts and throws into the
				// catch if the text is not a valid connection string.
				string connstr = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(res.message));
				System.Data.SqlClient.SqlConnectionStringBuilder ConnSB = new System.Data.SqlClient.SqlConnectionStringBuilder(connstr);
                string b = ConnSB.PersistSecurityInfo.ToString();
				int indexIP = ConnSB.DataSource.IndexOf("\\",StringComparison.Ordinal);
				txtServerIP.Text = indexIP != -1 ? ConnSB.DataSource.Substring(0, indexIP) : ConnSB.DataSource;
				indexIP = txtServerIP.Text.IndexOf(",",StringComparison.Ordinal);
				txtServerPort.Text = indexIP != -1 ? txtServerIP.Text.Substring(indexIP + 1, txtServerIP.Text.Length - 1 - indexIP) : "1433";
				txtServerIP.Text = indexIP != -1 ? txtServerIP.Text.Substring(0, indexIP) : txtServerIP.Text;
				if (txtServerIP.Text == "." || txtServerIP.Text.ToUpper() == ConnSB.WorkstationID.ToUpper() || txtServerIP.Text == "127.0.0.1")
				{
					txtServerIP.Text = new Uri(this.txtServerURL.Text.Trim()).Host;
				}
				// Credentials and database name from the service overwrite whatever was typed or
				// loaded, so the test or save that follows uses the service's values.
				txtPwd.Text = ConnSB.Password;
				txtUser.Text = ConnSB.UserID;
				txtDbName.Text = ConnSB.InitialCatalog;
			}
			catch
			{
				MessageBox.Show("服务器地址连接失败！", AppInfo.AppName);
				return false;
			}
			return true;
		}

		private void btnCheck_Click(object sender, EventArgs e)
		{
			string errMsg = string.Empty;
			if (!ValidateInput(ref errMsg))
			{
				MessageBox.Show(errMsg, AppInfo.AppName);
				return;
			}
			// In URL mode the database fields are refreshed from the service first; if that fails,
			// its message has already been shown, so the handler just stops.
			if (this.rdoURL.Checked && !this.CheckURL()) return;
			string svr = this.txtServerIP.Text.Trim();
			string port = this.txtServerPort.Text.Trim();
			string db = this.txtDbName.Text.Trim();
			string uid = this.txtUser.Text.Trim();
			string pwd = this.txtPwd.Text.Trim();
			bool connStatus = false;

			try
			{
				DbHelper db2 = new DbHelper();
				// dbConnect receives the current AppInfo.ProductID; this handler does not call
				// ApplyVersion, so the combo's current choice is not applied before testing.
				connStatus = db2.dbConnect(svr, port, db, uid, pwd, AppInfo.ProductID);
				if (connStatus)
				{
					MessageBox.Show("数据库连接成功！", AppInfo.AppName);
					db2.Close();
				}
				else
				{
					// When the first edition is chosen and its database cannot be opened, a second
					// try uses eShopFS. On success that name replaces the one in the box so a
					// later save keeps it, and the early return skips the failure message.
					if (this.cmbVersion.SelectedIndex == 0 && db != "eShopFS")
					{
						connStatus = db2.dbConnect(svr, port, "eShopFS", uid, pwd, AppInfo.ProductID);
						if (connStatus)
						{
							MessageBox.Show("数据库连接成功！", AppInfo.AppName);
							this.txtDbName.Text = "eShopFS";
							db2.Close();
							return;
						}
					}
					MessageBox.Show("数据库连接失败！", AppInfo.AppName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AppInfo.AppName);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			string errMsg = string.Empty;
			if (!ValidateInput(ref errMsg))
			{
				MessageBox.Show(errMsg, AppInfo.AppName);
				return;
			}

			if (this.rdoURL.Checked && !this.CheckURL()) return;
			string ServerUrl = this.txtServerURL.Text.Trim();
			string svr = this.txtServerIP.Text.Trim();
			string port = this.txtServerPort.Text.Trim();
			string db = this.txtDbName.Text.Trim();
			string uid = this.txtUser.Text.Trim();
			string pwd = this.txtPwd.Text.Trim();
			string version = GetChooseVersion().Trim();
			// ApplyVersion runs before the connection attempt so dbConnect sees the chosen
			// edition's product ID; the change stays even if the connection then fails.
			ApplyVersion(version);

			bool connStatus = false;

			try
			{
				DbHelper db2 = new DbHelper();
				connStatus = db2.dbConnect(svr, port, db, uid, pwd, AppInfo.ProductID);
				if (!connStatus && version == "思迅eShop服装管理系统4")
				{
					if (db == "iShopFS")
					{
						connStatus = db2.dbConnect(svr, port, "eShopFS", uid, pwd, AppInfo.ProductID);
					}
					if (connStatus)
						db = "eShopFS";
				}
				if (connStatus)
				{
					// Settings are written only after a connection succeeded. ConnectType is 0 for
					// URL mode and 1 for database mode, matching how FrmVersionSetup_Load reads it
					// back. The password goes through DESEncrypt here and DESDecrypt on load, and
					// ConfigSave 1 makes the next load mask the fields.
					Gfunc.SaveConfigValue("ConnectType", this.rdoURL.Checked ? "0" : "1");
					Gfunc.SaveConfigValue("ServerUrl", ServerUrl);
					Gfunc.SaveConfigValue("DbServer", svr);
					Gfunc.SaveConfigValue("DbPort", port);
					Gfunc.SaveConfigValue("DbName", db);
					Gfunc.SaveConfigValue("DbUser", uid);
					Gfunc.SaveConfigValue("DbPass", Gfunc.DESEncrypt(pwd));
					Gfunc.SaveConfigValue("Version", version);
					Gfunc.SaveConfigValue("ConfigSave", "1");
					db2.Close();
					// isReStart must be set before Close, because Close raises FormClosed, which
					// restarts only when the flag is true; SaveConfig writes the Product node
					// first.
					isReStart = true;
					this.SaveConfig();
					this.Close();
				}
				else
				{
					MessageBox.Show("数据库连接失败！", AppInfo.AppName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AppInfo.AppName);
			}
		}
		/// <summary>
		/// Sets AppInfo.ProductID and AppInfo.ProductType from the edition name saved as the setting
		/// Version; called on save and by Program.Main at every start.
		/// </summary>
		public static void ApplyVersion(string version)
		{
			// An unrecognised name, including an empty one, gets the iShopFSMini product ID, while
			// ProductType is then left unchanged because the second chain has no else.
			if (version.Trim().Equals("思迅eShop商业管理系统4") || version.Trim().Equals("思迅eShop美丽管家管理系统5"))
				AppInfo.ProductID = "eShop4Mini";
			else if (version.Trim().Equals("思迅eShop5商业管理系统"))
				AppInfo.ProductID = "eShop5Mini";
			else if (version.Trim().Equals("思迅eShop小象称重管理系统5"))
				AppInfo.ProductID = "eWeight5Mini";
			else if (version.Trim().Equals("思迅eShop服装管理系统5"))
				AppInfo.ProductID = "eShopFS5Mini";
			else if (version.Trim().Equals("思迅eShop考拉母婴管理系统6"))
				AppInfo.ProductID = "CalteNoMini";
			else if (version.Trim().Equals("思迅eShop美丽管家管理系统5.5"))
				AppInfo.ProductID = "eBeauty5.5Mini";
			else
				AppInfo.ProductID = "iShopFSMini";

			if (version.Trim().Equals("思迅eShop服装管理系统4"))
				AppInfo.ProductType = 1;
			else if (version.Trim().Equals("思迅eShop商业管理系统4"))
				AppInfo.ProductType = 2;
			else if (version.Trim().Equals("思迅eShop美丽管家管理系统5"))
				AppInfo.ProductType = 3;
			else if (version.Trim().Equals("思迅eShop5商业管理系统"))
				AppInfo.ProductType = 4;
			else if (version.Trim().Equals("思迅eShop小象称重管理系统5"))
				AppInfo.ProductType = 5;
			else if (version.Trim().Equals("思迅eShop服装管理系统5"))
				AppInfo.ProductType = 6;
			else if (version.Trim().Equals("思迅eShop考拉母婴管理系统6"))
				AppInfo.ProductType = 7;
			else if (version.Trim().Equals("思迅eShop美丽管家管理系统5.5"))
				AppInfo.ProductType = 8;
		}

		private string GetChooseVersion()
		{
			string version = string.Empty;
			// Turns the combo position back into the edition name stored as the Version setting; a
			// position of -1 gives the first edition's name through the default branch.
			int i = this.cmbVersion.SelectedIndex;
			switch (i)
			{
				case 1:
					version = "思迅eShop小象称重管理系统5";
					break;
				case 2:
					version = "思迅eShop服装管理系统5";
					break;
				case 3:
					version = "思迅eShop考拉母婴管理系统6";
					break;
				case 4:
					version = "思迅eShop美丽管家管理系统5.5";
					break;
				default:
					version = "思迅eShop5商业管理系统";
					break;
			}
			return version;
		}

		/// <summary>
		/// 验证输入数据是否完成
		/// </summary>
		/// <param name="errMsg">对应提示信息</param>
		/// <returns></returns>
		private bool ValidateInput(ref string errMsg)
		{
			errMsg = string.Empty;
			// Database mode checks fields in order and stops at the first empty one, so only one
			// message appears; user name and password may be empty. URL mode requires only the
			// service address, since CheckURL fills the rest.
			if (rdoDB.Checked)
			{
				if (this.cmbVersion.SelectedIndex < 0)
				{
					errMsg = "请选择版本！";
				}
				else if (string.IsNullOrEmpty(this.txtServerIP.Text.Trim()))
				{
					errMsg = "请输入服务器IP！";
				}
				else if (string.IsNullOrEmpty(this.txtServerPort.Text.Trim()))
				{
					errMsg = "请输入端口号！";
				}
				else if (string.IsNullOrEmpty(this.txtDbName.Text.Trim()))
				{
					errMsg = "请输入数据库名称！";
				}
			}
			else
			{
				if (string.IsNullOrEmpty(this.txtServerURL.Text.Trim()))
				{
					errMsg = "请输入服务器地址！";
				}
			}
			return string.IsNullOrEmpty(errMsg);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private string InitSettings()
		{
			// Reads the Product node of the MMSSETTINGS section in the config file in the startup
			// folder.
			return SIXmlEditor.GetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", ""); 
		}
		public void SaveConfig()
		{
			// Since the edition comes from GetChooseVersion, each branch reassigns the position
			// already selected; the effective step is writing that edition's product key, with the
			// default branch writing eshop5.
			string strVersion = GetChooseVersion();
			switch (strVersion)
			{
				case "思迅eShop小象称重管理系统5":
					this.cmbVersion.SelectedIndex = 1;
					SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eWeight5");
					break;
				case "思迅eShop服装管理系统5":
					this.cmbVersion.SelectedIndex = 2;
					SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eShopfs5");
					break;
				case "思迅eShop考拉母婴管理系统6":
					this.cmbVersion.SelectedIndex = 3;
					SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "CalteNo");
					break;
				case "思迅eShop美丽管家管理系统5.5":
					this.cmbVersion.SelectedIndex = 4;
					SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eBeauty5.5");
					break;
				default:
					this.cmbVersion.SelectedIndex = 0;
					SIXmlEditor.SetXmlNode(Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "eshop5");
					break;
			}

		}
		/// <summary>
		/// 加载窗口后的操作
		/// </summary>
		private void FrmVersionSetup_Load(object sender, EventArgs e)
		{
            InitSettings();
            // Each setting has a default for a first run; the password is decrypted only when one
            // was saved, and an empty value stays empty.
            string ConnectType = Gfunc.GetConfigValue("ConnectType", "0");
            string serverURL = Gfunc.GetConfigValue("ServerUrl", "http://127.0.0.1:8088/test/");
            string serversvr = Gfunc.GetConfigValue("DbServer", "127.0.0.1");
            string serverPort = Gfunc.GetConfigValue("DbPort", "1433");
            string serverdb = "";
            string serveruid = Gfunc.GetConfigValue("DbUser", "shopuser");
			string serverpwd = Gfunc.GetConfigValue("DbPass", "") == "" ? "" : Gfunc.DESDecrypt(Gfunc.GetConfigValue("DbPass", ""));
			// A missing Version falls to the default branch below, which selects the first
			// edition.
			string serverVersion = Gfunc.GetConfigValue("Version", "sa");
            string IsConfigSave = Gfunc.GetConfigValue("ConfigSave", "0");
            // An empty or 0 ConnectType selects URL mode and anything else selects database mode;
            // changing the radio pair fires rdoDB_CheckedChanged, which enables the matching
            // fields.
            if (string.IsNullOrEmpty(ConnectType) || ConnectType == "0")
            {
                this.rdoURL.Checked = true; this.rdoDB.Checked = false;
            }
            else
            {
                this.rdoURL.Checked = false;
                this.rdoDB.Checked = true;
            }
            this.txtServerURL.Text = serverURL;
            this.txtServerIP.Text = serversvr;
			this.txtServerPort.Text = serverPort;
            this.txtUser.Text = serveruid;
			this.txtPwd.Text = serverpwd;
            // After a saved configuration the connection fields are masked; txt_TextChanged,
            // hooked at the end, unmasks a box once it is cleared.
            if (IsConfigSave.Trim()== "1")
            {
                this.txtServerURL.UseSystemPasswordChar = true;
                this.txtServerIP.UseSystemPasswordChar = true;
                this.txtServerPort.UseSystemPasswordChar = true;
                this.txtUser.UseSystemPasswordChar = true;
                this.txtDbName.UseSystemPasswordChar = true;
            }
			// The saved edition name picks the combo position, firing
			// cmbVersion_SelectedIndexChanged, and supplies the fallback for DbName; the saved
			// DbName then goes into the box below.
			switch (serverVersion)
			{
				case "思迅eShop小象称重管理系统5":
					this.cmbVersion.SelectedIndex = 1;
					serverdb = Gfunc.GetConfigValue("DbName", "eWeight5");
					break;
				case "思迅eShop服装管理系统5":
					this.cmbVersion.SelectedIndex = 2;
					serverdb = Gfunc.GetConfigValue("DbName", "eShopfs5");
					break;
				case "思迅eShop考拉母婴管理系统6":
					this.cmbVersion.SelectedIndex = 3;
					serverdb = Gfunc.GetConfigValue("DbName", "CalteNo");
					break;
				case "思迅eShop美丽管家管理系统5.5":
					this.cmbVersion.SelectedIndex = 4;
					serverdb = Gfunc.GetConfigValue("DbName", "eBeauty5.5");
					break;
				default:
					this.cmbVersion.SelectedIndex = 0;
					serverdb = Gfunc.GetConfigValue("DbName", "eShop5");
					break;
			}
			this.txtDbName.Text = serverdb;
			// Hooked only after the fields are filled, so the values assigned above never reach
			// this handler.
			this.txtServerURL.TextChanged += new System.EventHandler(this.txt_TextChanged);
			this.txtServerIP.TextChanged += new System.EventHandler(this.txt_TextChanged);
			this.txtServerPort.TextChanged += new System.EventHandler(this.txt_TextChanged);
			this.txtUser.TextChanged += new System.EventHandler(this.txt_TextChanged);
			this.txtDbName.TextChanged += new System.EventHandler(this.txt_TextChanged);
		}

		private void FrmVersionSetup_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Reached with the flag set only after a successful save; the IsReStart setting is
			// written before Application.Restart.
			if (isReStart == true)
			{
				Gfunc.SaveConfigValue("IsReStart", "true");
				Application.Restart();
			}
		}
		private void rdoDB_CheckedChanged(object sender, EventArgs e)
		{
            // Shared by both radio buttons and reads only rdoDB, so the outcome is the same
            // whichever fired. URL mode enables just the address box; database mode disables it
            // and enables the five direct fields.
            if (!this.rdoDB.Checked)
            {
                this.txtServerURL.Enabled = true;
                this.txtServerIP.Enabled = false;
                this.txtServerPort.Enabled = false;
                this.txtUser.Enabled = false;
                this.txtPwd.Enabled = false;
                this.txtDbName.Enabled = false;
            }
            else
            {
                this.txtServerURL.Enabled = false;
                this.txtServerIP.Enabled = true;
                this.txtServerPort.Enabled = true;
                this.txtUser.Enabled = true;
                this.txtPwd.Enabled = true;
                this.txtDbName.Enabled = true;
            }
        }

		private void txt_TextChanged(object sender, EventArgs e)
		{
			TextBox txt = sender as TextBox;
			// A box is unmasked only when it becomes fully empty, so the user can retype a masked
			// value in plain view; the password box is never hooked and stays masked.
			if (txt != null && string.IsNullOrEmpty(txt.Text))
			{
				txt.UseSystemPasswordChar = false;
			}
		}
	}
}
