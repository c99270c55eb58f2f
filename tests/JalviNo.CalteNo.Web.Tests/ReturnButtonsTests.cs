/*
 * One test walks the MenuButtons table. It loads each page into the main frame's mainContent
 * iframe, clicks the page's 返回 / 关闭 inside that frame and waits until the frame shows
 * MainPage/Home.aspx. The other test opens a layer on four pages and checks that the layer's
 * btnClose leaves no .dlg-box on the page. Both tests switch the driver into a frame and back to
 * the top document in each pass, so the next lookup starts from the top.
 */
using System;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 返回 / 关闭 buttons that did nothing or posted the same page back: a menu
    /// page's takes the main frame's content frame home, as 4104 POS注册's does; a layer's closes the layer.
    /// </summary>
    public class ReturnButtonsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        /// <summary>
        /// Each menu page (under ProCode/), its menu id, its 返回 / 关闭 and what it answers on load: A206 asks the apply host,
        /// which is out of reach here, for its QR code.
        /// </summary>
        private static readonly string[][] MenuButtons =
        {
            new[] { "Fim/FLSheetQuery.aspx", "B102", "btnReturn" },
            new[] { "Vip/ValueTendCardMind.aspx", "6205", "btnExit" },
            new[] { "Vip/VipGiftGoodsSet.aspx", "6303", "btnReturn" },
            new[] { "Vip/VipGoods.aspx", "6302", "btnReturn" },
            new[] { "Vip/VipInfo.aspx", "6101", "btnReturn" },
            new[] { "Vip/VipScoreRuleSheet.aspx", "6216", "btnReturn" },
            new[] { "Vip/VipScoreGiftSheet.aspx", "6217", "btnReturn" },
            new[] { "Vip/VipCumalativeFullGift.aspx", "6218", "btnReturn" },
            new[] { "Vip/ValueTendCardCharge.aspx", "6203", "btnExit" },
            new[] { "Weixin/YZItemInfoNew.aspx", "G202", "btnReturn" },
            new[] { "Weixin/WItemInfo.aspx", "G101", "btnReturn" },
            new[] { "Prc/CustGiftCertificateCreate.aspx", "3204", "btnReturn" },
            new[] { "Prc/PromotionProject.aspx", "3102", "btnReturn" },
            new[] { "Bas/ItemCompose.aspx", "1103", "btnReturn" },
            new[] { "Visit/VisitInfo.aspx", "H101", "btnReturn" },
            new[] { "Visit/VisitType.aspx", "H103", "btnReturn" },
            new[] { "Vip/ScoreRule.aspx", "6213", "Button2" },
            new[] { "Weixin/YZItemInfo.aspx", "G201", "btnReturn" },
            new[] { "Prc/PromotionProject.aspx", "3102", "btnBack" },
            new[] { "Bas/ItemAllUpdate.aspx", "1309", "Button2" },
            new[] { "Bas/ItemSetting.aspx", "1110", "Button2" },
            new[] { "CL/BeauticianType.aspx", "F102", "btnReturn" },
            new[] { "CL/ServiceType.aspx", "F103", "btnReturn" },
            new[] { "CL/BeauticianInfo.aspx", "F101", "btnReturn" },
            new[] { "Stm/RptBranchStockSaleQuery.aspx", "9202", "btnReturn" },
            new[] { "Stm/RptBranchStockQuery.aspx", "9201", "btnReturn" },
            new[] { "Rtm/DuductClsSet.aspx", "4205", "btnReturn" },
            new[] { "Rtm/DuductItemSet.aspx", "4204", "btnReturn" },
            new[] { "Rtm/DeliveryStaffList.aspx", "4208", "btnReturn" },
            new[] { "Sms/SendGroup.aspx", "8602", "btnReturn" },
            new[] { "Adm/MobileAdm2.aspx", "A308", "btnReturn" },
            new[] { "Adm/Role.aspx", "A102", "btnReturn" },
            new[] { "Adm/PublicNotice.aspx", "A109", "btnReturn" },
            new[] { "Adm/OperatorLog.aspx", "A105", "btnReturn" },
            new[] { "Dcm/DeliverySetting.aspx", "5102", "Button2" },
            new[] { "Dcm/PosPrintSet.aspx", "5104", "Button2" },
            new[] { "Stm/StockSetting.aspx", "9101", "Button2" },
            new[] { "Fim/FimSetting.aspx", "B101", "Button2" },
            new[] { "Sms/MessageSetting.aspx", "8603", "Button2" },
            new[] { "Sms/AutoSendMessage.aspx", "8604", "Button2" },
            new[] { "Adm/SystemSetting.aspx", "E201", "Button2" },
            new[] { "Adm/MobilePaySetting.aspx", "E220", "Button2" },
            new[] { "Adm/Operator.aspx", "A101", "btnReturn" },
            new[] { "Adm/AutoPosSetting.aspx", "A204", "Button2" },
            new[] { "Adm/BranchPaySetting.aspx", "A202", "Button1" },
            new[] { "Adm/BranchPaySetting.aspx", "A202", "Button2" },
            new[] { "Adm/ToolsDownload.aspx", "A305", "Button2" },
            new[] { "Adm/ToolsDownload.aspx", "A305", "Button3" },
            new[] { "Adm/JalviNoPayApply.aspx", "A206", "Button2", "申请提交失败！" }
        };

        public ReturnButtonsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>Each menu page, opened in the main frame's content frame: its 返回 / 关闭 takes the content frame home.</summary>
        [Fact]
        public void MenuPagesReturnTakesTheContentFrameHome()
        {
            Open(root + "MainPage/MainFrame.aspx");
            // This reads the content frame's current address from the top document, so it works
            // while the driver stands outside the frame.
            Func<string> content = () => (string)browser.ExecuteScript("return document.getElementById('mainContent').contentWindow.location.href;");
            foreach (string[] button in MenuButtons)
            {
                string page = root + "ProCode/" + button[0] + "?menuId=" + button[1];
                // Setting the iframe's src from the top document keeps MainFrame.aspx loaded
                // around it, so 返回 has a main frame to send home.
                browser.ExecuteScript("document.getElementById('mainContent').src = arguments[0];", page);
                // Only the A206 row has a fourth element, which is the message the page answers on
                // load; it is read before the page is treated as loaded.
                if (button.Length > 3)
                {
                    Assert.Equal(button[3], Wait(() => Alert()));
                }
                // Both conditions are needed: the previous pass leaves Home.aspx fully loaded, so
                // readyState alone could pass before the new page has replaced it.
                Wait(() => content() == page && (string)browser.ExecuteScript("return document.getElementById('mainContent').contentDocument.readyState;") == "complete");
                browser.SwitchTo().Frame("mainContent");
                // The button is looked up inside the frame, waiting until it appears.
                Click(Wait(() => Field(button[2])));
                // The driver goes back to the top document so that content() can read the frame's
                // address.
                browser.SwitchTo().DefaultContent();
                // The failure message names the page and the button, so a failing row of the table
                // can be told apart, even when a page appears twice with different buttons.
                Assert.True(Wait(() => content().EndsWith("MainPage/Home.aspx")), page + " " + button[2]);
            }
        }

        /// <summary>
        /// The layers that pages open: 设置's ColumnSet and 打印设计's PrintModelSeleted (返利单), 筛选's FiltrateWhere (6521) and
        /// 群发短信's member picker SelectVipNum: each one's 关闭 closes it.
        /// </summary>
        [Fact]
        public void LayersCloseClosesTheLayer()
        {
            // A 返利单 master is stored under the fixed number FL2697020001, so the sheet address
            // below opens an existing sheet.
            Sql("INSERT INTO t_fm_recpay_fl_master (sheet_no, trans_no, branch_no, customer_no, approve_flag, order_status, oper_id, oper_date, work_date, begin_date, end_date) "
                + "VALUES ('FL2697020001', 'FL', '0000', '0001', '0', '0', '1001', GETDATE(), GETDATE(), '2032-01-01', '2032-01-31')");
            const string sheet = "ProCode/Fim/FLSheet.aspx?menuId=B102&SHEET_NO=FL2697020001&general=";
            // the page, and the button that opens its layer or the script that does (打印设计 shows only by the master's choice)
            string[][] layers =
            {
                new[] { sheet, "btnSet" },
                new[] { sheet, "GetFunc('PrintSetting')" },
                new[] { "ProCode/Vip/RptVipScoreInOut.aspx?menuId=6521", "btnFiltrate" },
                new[] { "ProCode/Sms/SendGroup.aspx?menuId=8602", "btnAdd" }
            };
            foreach (string[] layer in layers)
            {
                Open(root + layer[0]);
                // An entry containing "(" is a script to run on the page, such as
                // GetFunc('PrintSetting'); any other entry is the id of the button that opens the
                // layer.
                if (layer[1].Contains("("))
                {
                    browser.ExecuteScript(layer[1]);
                }
                else
                {
                    Click(Field(layer[1]));
                }
                IntoLayer();
                // btnClose is looked up only after IntoLayer, from within the layer.
                Click(Field("btnClose"));
                browser.SwitchTo().DefaultContent();
                // The check passes only once no .dlg-box is left on the page, and the failure
                // message names the page and its opener.
                Assert.True(Wait(() => !browser.FindElements(By.CssSelector(".dlg-box")).Any()), layer[0] + " " + layer[1]);
            }
        }
    }
}
