using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 营销方案查询 (6301), 礼券设置's editor (3201), 礼券批量生成 (3202), and the captions of
    /// 促销商品查询 (3302) and 会员查询 (6501), in chromium on the running site (issues 52 and 53).
    /// </summary>
    public class MarketingCertificateRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public MarketingCertificateRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>
        /// 营销方案查询: the clicked plan (shown dashed) is the one 删除, 复制 and 终止 act on; 审核 stays behind the member
        /// marketing licence, which refuses it here. The plans are start rows, as the editor's save is refused too.
        /// </summary>
        [Fact]
        public void PlanListActsOnTheClickedPlan()
        {
            Sql("insert into t_vip_mk_plan_master (plan_no, plan_name, oper_date, oper_man, branch_flag, approve_flag) values " +
                "('MK2612140001', '新方案', getdate(), '1001', '0000', '0'), ('MK2612140002', '已审方案', getdate(), '1001', '0000', '1')");
            Open(root + "ProCode/Vip/VipMarkPlanQuery.aspx?menuId=6301");
            ChooseRow("gvSheetQuery", "已审方案");
            Assert.Equal("精准营销(MK-261214-0002)终止成功！", Press("btnStop"));
            Assert.Equal("2", Sql("select approve_flag from t_vip_mk_plan_master where plan_no = 'MK2612140002'"));

            ChooseRow("gvSheetQuery", "新方案");
            Assert.StartsWith("会员营销模块未注册", Press("btnApprove"));
            ChooseRow("gvSheetQuery", "新方案");
            Click(Field("btnCopy"));
            Assert.Contains("plan_no=MK2612140001", Wait(() => browser.FindElements(By.CssSelector(".dlg-box iframe")).FirstOrDefault()).GetAttribute("src"));
            Open(root + "ProCode/Vip/VipMarkPlanQuery.aspx?menuId=6301");
            ChooseRow("gvSheetQuery", "新方案");
            Assert.Equal("删除成功！", Press("btnDelete"));
            Assert.Equal("0", Sql("select count(*) from t_vip_mk_plan_master where plan_no = 'MK2612140001'"));
        }

        /// <summary>礼券设置's editor: in each of its four grids, 删除 removes the clicked row.</summary>
        [Fact]
        public void CertificateEditorDeletesTheClickedRows()
        {
            Open(root + "ProCode/Prc/GiftCertificateSetDetail.aspx?menuId=3201&action=add&CertCls=01&parCertCode=");
            foreach (var grid in new[] { new[] { "SB", "hidNewSelBranchNo", "hidNewSelBranchName", "hidSBBtnSelectNewBranch", "btnSBDelete" },
                new[] { "UB", "hidNewSelBranchNo", "hidNewSelBranchName", "hidUBBtnSelectNewBranch", "btnUBDelete" },
                new[] { "Goods", "hidNewSelClsBrandNo", "hidNewSelClsBrandName", "hidGoodsBtnSelectNew", "btnGoodsDelete" },
                new[] { "Service", "hidNewSelJCTypeNo", "hidNewSelJCTypeName", "hidServiceBtnSelectNew", "btnServiceDel" } })
            {
                string list = "gv" + grid[0] + "List";
                browser.ExecuteScript("arguments[0].value = 'A1|B2|C3'; arguments[1].value = '甲|乙|丙';", Field(grid[1]), Field(grid[2]));
                Click(Field(grid[3]));
                Rows(list, "乙");
                ChooseRow(list, "乙");
                Click(Field(grid[4]));
                Assert.Contains("丙", Rows(list, "乙", true));
                Assert.Contains("甲", Rows(list, "乙", true));
            }
            AssertNoScriptError();
        }

        /// <summary>礼券批量生成: a member ticked, carried by 查询 and then unticked gets no certificate; the one still ticked gets his.</summary>
        [Fact]
        public void UntickedMemberGetsNoCertificate()
        {
            Open(root + "ProCode/Prc/GiftCertificateBatch.aspx?menuId=3202&giftType=0001");
            Click(Field("btnVipSearch"));
            Rows("gvVipInfo", "V0002");
            foreach (string card in new[] { "V0001", "V0002" }) Click(Box(card));
            Click(Field("btnVipSearch"));
            Assert.True(Wait(() => Value("checkedVip") == "V0001,V0002" && Box("V0001").Selected));
            Click(Box("V0001"));
            foreach (string box in new[] { "txtPreAll=B52", "txtGiftBeginNoAll=1", "txtStepAll=1", "txtQtyAll=1", "txtVipNums=1" }) Type(box.Split('=')[0], box.Split('=')[1]);
            Assert.Equal("生成成功！", Press("btnSaveCreate"));
            Assert.Equal("V0002", Sql("select card_id from t_rm_gift_certificate where giftcert_no like 'B52%'"));
            Assert.Equal("0", Sql("select count(*) from t_rm_gift_certificate where card_id = 'V0001' and giftcert_no like 'B52%'"));
            AssertNoScriptError();
        }

        private IWebElement Box(string card)
        {
            return Wait(() => browser.FindElements(By.CssSelector("[id$='gvVipInfo'] tr")).First(r => r.Text.Contains(card)).FindElement(By.CssSelector("input[type=checkbox]")));
        }

        /// <summary>促销商品查询 and 会员查询: the lists' headers are the columns' Chinese captions.</summary>
        [Fact]
        public void ReportListsShowCaptions()
        {
            Open(root + "ProCode/Prc/RptPromotionItem.aspx?menuId=3302");
            Assert.Contains("商品名称", Field("gvRpt1").Text);
            Assert.DoesNotContain("item_no", Field("gvRpt1").Text);
            Open(root + "ProCode/Vip/RptVipInfoQuery.aspx?menuId=6501");
            browser.ExecuteScript("arguments[0].value = '2000-01-01';", Field("txtOperDate_txtBeginDate"));
            Click(Field("btnQuery"));
            Assert.Contains("发卡日期", Rows("gvRpt", "V0001"));
            Assert.DoesNotContain("oper_date", Field("gvRpt").Text);
        }
    }
}
