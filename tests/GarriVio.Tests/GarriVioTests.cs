using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Enterprise.Tests.Shared;
using GarriVio.Bll;
using GarriVio.Com;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarriVio.Tests
{
    /// <summary>
    /// The jobs of 002 against the SQL Server stand-in (database eBeauty5, the setup's default
    /// edition). The program keeps its settings in Application.ExecutablePath + ".config"; under
    /// Mono that path is the process's argv[0] (here the SDK's shared test host), which no AppDomain
    /// setting changes. The setup test therefore runs the program's code in a child process started
    /// from an exe in a folder of its own.
    /// </summary>
    public class GarriVioTests : IDisposable
    {
        public void Dispose()
        {
            Gfunc.db.Close();
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Connect()
        {
            Assert.True(Gfunc.db.dbConnect("127.0.0.1", SqlServerStandIn.Shared.Port.ToString(), "eBeauty5", "starishop", "x", GlobalVar.ProductID));
        }

        [Fact]
        public void VersionSetup_IsSavedAndReadBack()
        {
            string port = SqlServerStandIn.Shared.Port.ToString();
            string appBase = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Path.Combine(appBase, "setup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The child's exe: it loads this assembly and calls VersionSetupChild.Run. Its
                // config file starts as a copy of the program's own.
                string exe = Path.Combine(dir, "GarriVio.Setup.exe");
                File.Copy(Path.Combine(appBase, "GarriVio.exe.config"), exe + ".config");
                CompilerResults built = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(
                    new CompilerParameters(new[] { "System.dll" }, exe) { GenerateExecutable = true },
                    "public static class Launcher { public static int Main(string[] a) { return (int)System.Reflection.Assembly.LoadFrom(a[0])"
                    + ".GetType(\"GarriVio.Tests.VersionSetupChild\").GetMethod(\"Run\").Invoke(null, new object[] { a }); } }");
                Assert.Empty(built.Errors);

                var psi = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                    "\"" + exe + "\" \"" + typeof(GarriVioTests).Assembly.Location + "\" " + port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = Encoding.UTF8,
                    WorkingDirectory = dir,
                };
                var result = new Dictionary<string, string>();
                var errors = new StringBuilder();
                using (Process child = new Process { StartInfo = psi })
                {
                    child.OutputDataReceived += (s, e) =>
                    {
                        int eq = e.Data == null ? -1 : e.Data.IndexOf('=');
                        if (eq > 0)
                            lock (result) result[e.Data.Substring(0, eq)] = e.Data.Substring(eq + 1);
                    };
                    child.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                    child.Start();
                    child.BeginOutputReadLine();
                    child.BeginErrorReadLine();
                    // A message box left open by the form would keep the child waiting.
                    if (!child.WaitForExit(60000))
                        child.Kill();
                    child.WaitForExit();
                    lock (errors) Assert.True(child.ExitCode == 0, "child failed: " + errors);
                }

                Assert.Equal(exe + ".config", result["ConfigFile"]);
                Assert.Equal(port, result["DbPort"]);
                Assert.Equal("eBeauty5", result["DbName"]);
                Assert.Equal("思迅eShop美丽管家管理系统5", result["Version"]);
                Assert.Equal("SX3700+", result["SXpdType"]);
                // The password is stored encrypted, not as typed.
                Assert.NotEqual("DB_PASSWORD", result["DbPass"]);
                Assert.Equal("1", result["cmbVersion"]);
                Assert.Equal(port, result["txtServerPort"]);
                Assert.Equal("eBeauty5", result["txtDbName"]);
                Assert.Equal("DB_PASSWORD", result["txtDbPwd"]);
                Assert.Equal("True", result["isDbCon"]);

                // The settings are in the child's config file itself.
                Configuration saved = ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap { ExeConfigFilename = exe + ".config" }, ConfigurationUserLevel.None);
                Assert.Equal(port, saved.AppSettings.Settings["DbPort"].Value);
                Assert.Equal("eBeauty5", saved.AppSettings.Settings["DbName"].Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Login_IsRefusedForAWrongPassword()
        {
            Connect();
            string errMsg = "";
            Assert.Equal(0, LoginBll.Login("1001", "1002", ref errMsg));
            Assert.Equal("密码错误！", errMsg);
            Assert.Equal(1, LoginBll.Login("1001", "1001", ref errMsg));
            Assert.Equal("1001", GlobalVar.OperId);
        }

        // A stock-take limited to classes looks up the class of each scanned item; an item not
        // on file has none.
        [Fact]
        public void ItemClass_OfAnItemNotOnFile_IsEmpty()
        {
            Connect();
            Assert.Equal("", BillBll.getItemCls("UT9999"));
        }

        // The scanner file quotes its text fields: a comma inside a quoted name stays in the name,
        // and a quote inside one (12" TV) does not swallow the fields after it.
        [Fact]
        public void ScannerFile_KeepsQuotedNamesInTheirColumn()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "quoted-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "\"UT0002\",\"甲,乙\",3\r\n\"UT0003\",\"12\" TV\",2\r\n", Encoding.GetEncoding("GB2312"));
            var dt = new DataTable();
            dt.Columns.Add("商品编码", typeof(string));
            dt.Columns.Add("商品名称", typeof(string));
            dt.Columns.Add("盘点数量", typeof(decimal));
            try
            {
                DBFUility.GetTextData(dt, file, ",");
            }
            finally
            {
                File.Delete(file);
            }

            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("甲,乙", dt.Rows[0]["商品名称"]);
            Assert.Equal(new[] { 3m, 2m }, new[] { (decimal)dt.Rows[0]["盘点数量"], (decimal)dt.Rows[1]["盘点数量"] });
        }

        /// <summary>FrmUpload with its protected read step open to the test.</summary>
        private class Upload : FrmUpload
        {
            public void Read()
            {
                readData1();
            }
        }

        // Uploads the scanner lines as the program does after a read, to the stock-take sheet of stockNo.
        private static void UploadScannerLines(string stockNo, string lines)
        {
            GlobalVar.SXpdType = "SX3700";
            GlobalVar.SXpdCOM = "COM1";
            GlobalVar.SXpdBT = "57600";
            GlobalVar.SXpdNum = "1";
            GlobalVar.AllowSubNo = "0";
            GlobalVar.BranchNo = "0000";
            GlobalVar.Stock_no = stockNo;
            GlobalVar.OperId = "1001";

            // What the scanner leaves after a read: sheet, supplier, item, name, code type, unit,
            // mark, counted, reference, flag, in price, sale price (the SX3700 layout), in GB2312.
            // The program checks for the file at ApplicationBase + "ePos.txt" and reads "ePos.txt"
            // from the working directory: one file for the program (its ApplicationBase ends in
            // '/'), two paths under the test host, whose ApplicationBase does not.
            string appBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            Directory.SetCurrentDirectory(appBase);
            // The program's log folder (beside its exe, here the shared test host) is pointed into
            // this test's folder.
            string savedLog = GlobalVar.pathLog;
            GlobalVar.pathLog = Path.Combine(appBase, "log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(GlobalVar.pathLog);
            File.WriteAllText(appBase + "ePos.txt", lines, Encoding.GetEncoding("GB2312"));
            File.WriteAllText("ePos.txt", lines, Encoding.GetEncoding("GB2312"));

            try
            {
                using (Upload frm = new Upload())
                {
                    frm.Show();
                    frm.Read();
                }
            }
            finally
            {
                File.Delete(appBase + "ePos.txt");
                File.Delete("ePos.txt");
                Directory.Delete(GlobalVar.pathLog, true);
                GlobalVar.pathLog = savedLog;
            }
        }

        // Each detail line of the stock-take sheet is priced by the database function
        // dbo.fn_get_sale_price (db/eBeauty5/002_procedures.sql): the branch's price from
        // t_pc_branch_price, over the item's own.
        [Fact]
        public void StocktakeUpload_WritesTheSheetPricedAtTheBranchSalePrice()
        {
            Connect();
            Gfunc.db.ExecuteSqlTran(new List<CommandInfo> {
                new CommandInfo("insert into t_bd_item_info(item_no,item_subno,item_name,sale_price,purchase_spec,item_stock,combine_sta) values(@no,@no,'测试商品',2.5,1,'1','0')", new SqlParameter("@no", "UT0001")),
                new CommandInfo("insert into t_pc_branch_price(branch_no,item_no,sale_price) values('0000',@no,2.8)", new SqlParameter("@no", "UT0001")),
                new CommandInfo("insert into t_im_check_init(sheet_no,branch_no,oper_range,check_cls,approve_flag) values(@sheet,'000001','1','','0')", new SqlParameter("@sheet", "PC000001")),
            });
            GlobalVar.AppVersion = "思迅eShop美丽管家管理系统5";
            UploadScannerLines("000001", ",,UT0001,测试商品,0,个,,3,0,0,1.5,2.5\r\n,,UT0001,测试商品,0,个,,2,0,0,1.5,2.5\r\n");

            DataTable lines1 = Gfunc.db.GetData("select d.real_qty, d.sale_price from t_im_check_master m join t_im_check_detail d on d.sheet_no = m.sheet_no where m.check_no=@sheet and d.item_no=@no",
                new SqlParameter("@sheet", "PC000001"), new SqlParameter("@no", "UT0001"));
            Assert.Equal(1, lines1.Rows.Count);
            Assert.Equal(2.8m, Convert.ToDecimal(lines1.Rows[0]["sale_price"]));
        }

        // The clothing edition looks each scanned barcode up for its item number; one barcode
        // scanned on two lines is one line of the sheet with both counts.
        [Fact]
        public void ClothingStocktakeUpload_SumsTheLinesOfOneBarcode()
        {
            Connect();
            Gfunc.db.ExecuteSqlTran(new List<CommandInfo> {
                new CommandInfo("insert into t_bd_item_info(item_no,item_subno,item_name,sale_price,purchase_spec,item_stock,combine_sta) values(@no,@no,'测试服装',50,1,'1','0')", new SqlParameter("@no", "UT0002")),
                new CommandInfo("insert into t_bd_item_barcode(item_no,item_barcode) values(@no,'6900000000022')", new SqlParameter("@no", "UT0002")),
                new CommandInfo("insert into t_im_check_init(sheet_no,branch_no,oper_range,check_cls,approve_flag) values(@sheet,'000002','1','','0')", new SqlParameter("@sheet", "PC000002")),
            });
            string savedVersion = GlobalVar.AppVersion;
            GlobalVar.AppVersion = "思迅eShop服装管理系统4";
            try
            {
                UploadScannerLines("000002", ",,6900000000022,测试服装,0,件,,3,0,0,30,50\r\n,,6900000000022,测试服装,0,件,,2,0,0,30,50\r\n");
            }
            finally
            {
                GlobalVar.AppVersion = savedVersion;
            }

            DataTable lines1 = Gfunc.db.GetData("select d.real_qty from t_im_check_master m join t_im_check_detail d on d.sheet_no = m.sheet_no where m.check_no=@sheet and d.item_no=@no",
                new SqlParameter("@sheet", "PC000002"), new SqlParameter("@no", "UT0002"));
            Assert.Equal(1, lines1.Rows.Count);
            Assert.Equal(5m, Convert.ToDecimal(lines1.Rows[0]["real_qty"]));
        }

        // 确定 takes the sheet of the current row, as a double click on it does.
        [Fact]
        public void ExistSheet_OkTakesTheCurrentRowsSheet()
        {
            var sheets = new DataTable();
            foreach (string c in new[] { "sheet_type", "sheet_no", "iPDANo" })
                sheets.Columns.Add(c);
            sheets.Rows.Add("盘点", "P0901-7", "7");
            sheets.Rows.Add("入库", "P0902-7", "7");
            using (FrmExistSheet frm = new FrmExistSheet(sheets))
            {
                frm.Show();
                DataGridView grid = Field<DataGridView>(frm, "datag");
                grid.CurrentCell = grid.Rows[1].Cells[1];
                Field<Button>(frm, "btnOk").PerformClick();
                Assert.Equal("P0902-7", frm.SNo);
            }
        }

        // 机构 lists no sheets; the empty list is still drawn (index -1) when it gets focus.
        [Fact]
        public void Upload_EmptySheetListIsDrawn()
        {
            Connect();
            GlobalVar.AppVersion = "思迅eShop美丽管家管理系统5";
            GlobalVar.SXpdType = "SX3700";
            GlobalVar.BranchNo = "0000";
            GlobalVar.Stock_no = "000001";
            using (FrmUpload frm = new FrmUpload())
            {
                frm.Show();
                Field<ComboBox>(frm, "cmbVersion").SelectedItem = "机构";
                ListBox list = Field<ListBox>(frm, "lbSheet");
                Assert.Equal(0, list.Items.Count);
                using (System.Drawing.Graphics g = list.CreateGraphics())
                    Call(frm, "lbSheet_DrawItem", list, new DrawItemEventArgs(g, list.Font, list.ClientRectangle, -1, DrawItemState.Focus));
            }
        }
    }

    /// <summary>
    /// The child process of VersionSetup_IsSavedAndReadBack: saves the setup through the form's
    /// own Save button handler, reads it back through Gfunc and the form's Load, and prints what
    /// it found as name=value lines. Arguments: this assembly's path (which the launcher loads)
    /// and the stand-in's port.
    /// </summary>
    public static class VersionSetupChild
    {
        public static int Run(string[] args)
        {
            string port = args[1];
            var output = new StringBuilder();
            output.Append("ConfigFile=").Append(Application.ExecutablePath + ".config").Append('\n');
            using (FrmVersionSetup frm = new FrmVersionSetup())
            {
                // Index 1 (eBeauty5) is the constructor's default; only the server port changes.
                GarriVioTests.Field<TextBox>(frm, "txtServerPort").Text = port;
                GarriVioTests.Call(frm, "btnSave_Click", null, EventArgs.Empty);
            }
            foreach (string key in new[] { "DbPort", "DbName", "Version", "SXpdType", "DbPass" })
                output.Append(key).Append('=').Append(Gfunc.GetConfigValue(key, "")).Append('\n');

            using (FrmVersionSetup frm = new FrmVersionSetup())
            {
                GarriVioTests.Call(frm, "FrmVersionSetup_Load", null, EventArgs.Empty);
                output.Append("cmbVersion=").Append(GarriVioTests.Field<ComboBox>(frm, "cmbVersion").SelectedIndex).Append('\n');
                foreach (string name in new[] { "txtServerPort", "txtDbName", "txtDbPwd" })
                    output.Append(name).Append('=').Append(GarriVioTests.Field<TextBox>(frm, name).Text).Append('\n');
            }
            output.Append("isDbCon=").Append(Gfunc.isDbCon()).Append('\n');
            Gfunc.db.Close();

            using (Stream stdout = Console.OpenStandardOutput())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(output.ToString());
                stdout.Write(bytes, 0, bytes.Length);
            }
            return 0;
        }
    }
}
