using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 系统参数's upload tabs, 商品打印设置, 系统工具, the pay pages' merchant check and
    /// the captions of 商品设置, 零售设置 and the operator's data-rights grid, in chromium on the running site.
    /// </summary>
    public class AdmUploadToolPagesTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public AdmUploadToolPagesTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Opens a tab of 系统参数 (E201) as its button does.</summary>
        private void SettingTab(string button)
        {
            Open(root + "ProCode/Adm/SystemSetting.aspx?menuId=E201");
            Click(Field(button));
            Wait(() => !browser.Url.Contains("SystemSetting") && (string)browser.ExecuteScript("return document.readyState;") == "complete");
        }

        /// <summary>Clicks the upload button and sends the file in CompanyLogoUpFile.aspx's layer (the driver stays in the layer).</summary>
        private void Upload(IWebElement button, string name, byte[] content)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(file, content);
            Click(button);
            browser.SwitchTo().Frame(Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()));
            Wait(() => browser.FindElements(By.CssSelector("input[type=file]")).FirstOrDefault()).SendKeys(file);
            Click(browser.FindElement(By.Id("btnUpload")));
        }

        private static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR4nGP4//8/AwAI/AL+p5qgoAAAAABJRU5ErkJggg==");

        /// <summary>
        /// 公司信息: an uploaded login logo shows, is kept as SysLoginPageLogo and shows again when the tab is reopened; a path
        /// the page's script is given outside Photo/SysLog is kept inside it (还原 deletes the file kept).
        /// </summary>
        [Fact]
        public void UploadedCompanyLogoShowsAgainAfterReopening()
        {
            SettingTab("btnCompany");
            Upload(browser.FindElements(By.CssSelector("input[type=button]")).First(b => b.GetAttribute("value") == "上传登录Logo"), "login43.png", Png);
            browser.SwitchTo().DefaultContent();
            Assert.EndsWith("/Photo/SysLog/login43.png", Wait(() => browser.FindElement(By.Id("imgUpPic1")).GetAttribute("src")));
            Assert.Equal("~/Photo/SysLog/login43.png", Wait(() => Sql("select sys_var_value from t_sys_system where sys_var_id = 'SysLoginPageLogo'")));

            SettingTab("btnCompany");
            Assert.True(Wait(() => (long)browser.ExecuteScript("var i = document.getElementById('imgUpPic1'); return i.complete ? i.naturalWidth : 0;") == 1));
            AssertNoScriptError();

            browser.ExecuteScript("ProCode_Adm_CompanyInfo.SaveLogoPath('1', '~/Web.config');");
            Assert.Equal("~/Photo/SysLog/Web.config", Sql("select sys_var_value from t_sys_system where sys_var_id = 'SysLoginPageLogo'"));
        }

        /// <summary>签名设置: an uploaded page header shows and is kept as sheet_print_header.</summary>
        [Fact]
        public void UploadedSignatureHeaderIsKept()
        {
            SettingTab("btnSignature");
            Upload(Field("btnUpload1"), "header43.png", Png);
            browser.SwitchTo().DefaultContent();
            Assert.EndsWith("/Photo/SysLog/header43.png", Wait(() => browser.FindElement(By.Id("imgHeader")).GetAttribute("src")));
            Assert.Equal("~/Photo/SysLog/header43.png", Wait(() => Sql("select sys_var_value from t_sys_system where sys_var_id = 'sheet_print_header'")));
            AssertNoScriptError();
        }

        /// <summary>媒体设置: an uploaded sound becomes the sheet scan success sound (without a shipped one before it); 还原 answers.</summary>
        [Fact]
        public void UploadedSoundBecomesTheScanSound()
        {
            SettingTab("btnMediaSetting");
            browser.ExecuteScript("window.shown43 = 1;");
            Upload(Field("btnSheetScanSuccessUpload"), "beep43.ogg", Encoding.ASCII.GetBytes("OggS43"));
            Assert.Equal("设置成功！", Wait(() => Alert()));
            browser.SwitchTo().DefaultContent();
            using (var client = new WebClient())
            {
                Assert.Equal("OggS43", client.DownloadString(root + "Content/media/sheet_scan_success.ogg"));
            }
            Wait(() => (bool)browser.ExecuteScript("return window.shown43 === undefined && document.readyState === 'complete';"));
            Click(Field("btnSheetScanSuccessReset"));
            Assert.Equal("还原成功！", Wait(() => Alert()));
        }

        /// <summary>媒体设置 opens with each scan sound's tip, 系统默认 while no sound of its own was set.</summary>
        [Fact]
        public void MediaSettingShowsTheScanSoundTips()
        {
            SettingTab("btnMediaSetting");
            Assert.Equal("系统默认", Field("lbSheetScanSuccessFile").Text);
            Assert.Equal("系统默认", Field("lbSheetScanErrorFile").Text);
        }

        /// <summary>商品打印设置: a ticked 厨房打印1 box is saved by 保存 and is ticked when the item is listed again.</summary>
        [Fact]
        public void TickedItemPrintBoxIsKept()
        {
            Open(root + "ProCode/Bas/ItemPrintSettings.aspx?menuId=1314");
            Func<IWebElement> box = () =>
            {
                Field("txtItemNo").Clear();
                Field("txtItemNo").SendKeys("690000000001");
                Click(Field("btnQuery"));
                return Wait(() => browser.FindElements(By.CssSelector("input[rid='690000000001_grant4']")).FirstOrDefault());
            };
            Click(box());
            Click(Field("btnSaves"));
            Assert.Equal("成功", Wait(() => Alert()));
            Assert.Equal("1", Sql("select Kitchen_print1 from t_bd_item_print_info where item_no = '690000000001'"));

            Open(root + "ProCode/Bas/ItemPrintSettings.aspx?menuId=1314");
            Assert.True(box().Selected);
            AssertNoScriptError();
        }

        /// <summary>系统参数: a change saved (the 微信 子商户号) keeps the stored 商户号, which the page opens with.</summary>
        [Fact]
        public void SystemSettingSaveKeepsTheWeChatMerchantNumber()
        {
            Sql("delete from t_sys_system where upper(sys_var_id) = 'WZF_MCH_ID'");
            Sql("insert into t_sys_system (sys_var_id, sys_var_value) values ('wzf_mch_id', '1230001')");
            Open(root + "ProCode/Adm/SystemSetting.aspx?menuId=E201");
            browser.ExecuteScript("arguments[0].value = '5670001';", Field("txtWZSHH"));
            Assert.Equal("保存成功!", Press("btnSave"));
            Assert.Equal("1230001", Sql("select sys_var_value from t_sys_system where upper(sys_var_id) = 'WZF_MCH_ID'"));
        }

        /// <summary>
        /// 系统工具: with 超级管理员不显示消息提醒 turned off on 系统设置, an unapproved purchase order is listed and its entry opens
        /// the purchase page.
        /// </summary>
        [Fact]
        public void SystemToolsListASheetWaitingForApproval()
        {
            Open(root + "ProCode/Adm/SystemSetting.aspx?menuId=E201");
            Click(Field("rdoAdmNoMsgN"));
            Click(Field("btnSave"));
            Wait(() => (Alert() ?? "").Contains("保存成功"));
            Assert.Equal("0", Sql("select sys_var_value from t_sys_system where sys_var_id = 'adm_no_msgRemind'"));
            Sql("insert into t_pm_sheet_master (sheet_no, trans_no, branch_no, approve_flag, oper_date) values ('PO43000001', 'PO', '0000', '0', '" + DateTime.Today.ToString("yyyy-MM-dd") + "')");

            Open(root + "ProCode/Adm/SysTool.aspx?menuId=A306");
            IWebElement entry = Wait(() => browser.FindElements(By.CssSelector("#toolList a")).FirstOrDefault(a => a.Text == "采购订单(1)"));
            Assert.NotNull(entry);
            Click(entry);
            Assert.True(Wait(() => browser.Url.Contains("ProCode/Pur/PurchaseGuide.aspx?menuId=2201")));
            AssertNoScriptError();
        }

        /// <summary>
        /// 思迅Pay and 门店支付设置: a merchant number the payment service (web.config's EvmetorPayUrl) does not know is
        /// refused by 保存 before anything is saved.
        /// </summary>
        [Fact]
        public void UnknownMerchantNumberIsNotSaved()
        {
            var service = new HttpListener();
            service.Prefixes.Add("http://127.0.0.1:9/");
            service.Start();
            Task.Run(() =>
            {
                byte[] answer = Encoding.UTF8.GetBytes("{\"tradeflag\":2}");
                try
                {
                    for (;;)
                    {
                        HttpListenerContext call = service.GetContext();
                        call.Response.OutputStream.Write(answer, 0, answer.Length);
                        call.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            try
            {
                foreach (string page in new[] { "EvmetorPaySetting.aspx?menuId=E220", "BranchPaySetting.aspx?menuId=A202" })
                {
                    Open(root + "ProCode/Adm/" + page);
                    Field("txtShopno").SendKeys("NOSHOP43");
                    Click(Field("btnSave"));
                    Assert.EndsWith("Pay商户号不存在，请重新输入！", Wait(() => Alert()));
                }
                Assert.Equal("0", Sql("select count(*) from t_sys_system where sys_var_value = 'NOSHOP43'"));
            }
            finally
            {
                service.Close();
            }
        }

        /// <summary>商品设置 and 零售设置 name each field once; the operator's data-rights grid has headers, not column names.</summary>
        [Fact]
        public void SettingCaptionsNameEachFieldOnce()
        {
            Open(root + "ProCode/Bas/ItemSetting.aspx?menuId=1110");
            string[] lines = browser.FindElement(By.TagName("body")).Text.Split('\n').Select(l => l.Trim()).ToArray();
            foreach (string caption in new[] { "货号位数：", "类别编码位数：", "固定前缀：", "顺序号步长：" })
            {
                Assert.Single(lines, l => l.StartsWith(caption));
            }
            Open(root + "ProCode/Rtm/SaleSetting.aspx?menuId=6104");
            Assert.Single(browser.FindElement(By.TagName("body")).Text.Split('\n'), l => l.StartsWith("禁止议价的商品可整笔议价："));

            Open(root + "ProCode/Adm/OperatorDetail.aspx?menuId=A101&OperatorId=&type=1");
            Assert.Equal(new[] { "选择", "编码", "名称" }, Field("gvDataGrantType").FindElements(By.TagName("th")).Select(h => h.Text).ToArray());
        }
    }
}
