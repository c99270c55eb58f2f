/*
 * Drives the member settings pages in the logged-in browser shared by the class fixture: rows are
 * made through the pages, chosen by clicking one of their cells, then changed, deleted, saved or
 * imported. The result is checked three ways: dialog texts, grid texts, and rows read back with
 * Sql. NewType is the shared setup. It saves a member type and can pick its goods list through
 * nested layers. Its ids 61, 62 and 63 differ from test to test, so no two tests share a
 * t_rm_vip_type row.
 */
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The member settings' rows: a row's click chooses the row that 修改 and 删除 act on (会员类型, 积分抵现,
    /// 积分规则, 会员日设置), 会员类型's 品类列表 and 批量积分奖励's import, in chromium on the running site.
    /// </summary>
    public class VipSettingRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public VipSettingRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>A new member type saved in VipTypeInput (retail-price discount, the form's default).</summary>
        private void NewType(string id, string name, bool items = false)
        {
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=&type=0");
            Field("txtVipTypeId").SendKeys(id);
            Field("txtTypeName").SendKeys(name);
            // The goods list is reached only after ticking cbxItemFlag, then through two nested
            // layers: the list, then its picker.
            if (items)
            {
                Click(Field("cbxItemFlag"));
                Click(Field("btnItemList"));
                IntoLayer();
                Click(Field("btnItems"));
                IntoLayer();
                foreach (string item in new[] { "690000000001", "690000000005" })
                {
                    Click(Row("gvItemList", item).FindElement(By.CssSelector("input[type=checkbox]")));
                }
                Click(browser.FindElement(By.Id("btnOK")));
                // After btnOK closes the picker, the driver goes back to the top page and into the
                // list's layer again. The wait for 矿泉水礼盒 proves the picked goods reached the list
                // before it is saved.
                browser.SwitchTo().DefaultContent();
                IntoLayer();
                Row("gvTendItemList", "矿泉水礼盒");
                Click(Field("btnSave"));
                browser.SwitchTo().DefaultContent();
                // The lambda gives null while hidItemStr is empty, so the wait can end only once
                // the list's save has written the two codes back into the type form.
                Assert.Equal("690000000001,690000000005", Wait(() => Value("hidItemStr") == "" ? null : Value("hidItemStr")));
            }
            Assert.Equal("保存成功！", Press("btnSave"));
        }

        /// <summary>会员类型: the clicked type (beside 01 and 02) opens for 修改, and 删除 removes it.</summary>
        [Fact]
        public void TypeListModifiesAndDeletesTheClickedRow()
        {
            // Types 01 and 02 already exist, so the clicked row must be the new 61. That separates
            // choosing the clicked row from choosing the first one.
            NewType("61", "行选等级");
            Open(root + "ProCode/Vip/VipType.aspx?menuId=6102");
            ChooseRow("gvItemFabric", "行选等级");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("行选等级", Wait(() => Value("txtTypeName")));
            browser.SwitchTo().DefaultContent();
            // The page is opened again so the delete acts on a fresh grid and a fresh row choice,
            // not on the state left by the 修改 layer.
            Open(root + "ProCode/Vip/VipType.aspx?menuId=6102");
            ChooseRow("gvItemFabric", "行选等级");
            // Press gives the confirm text first; the result of the delete comes as a second
            // dialog, read with Alert.
            Assert.Equal("确定要删除吗？", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            // The true form is used after deletes. Here only the database count below is checked.
            Rows("gvItemFabric", "行选等级", true);
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_type where type_id = '61'"));
            AssertNoScriptError();
        }

        /// <summary>会员类型's 品类列表: the goods picked are saved with the type and listed when it opens again.</summary>
        [Fact]
        public void TypeItemListIsSavedAndComesBack()
        {
            NewType("62", "专享等级", true);
            // Two rows are expected, one for each good ticked in NewType.
            Assert.Equal("2", Sql("select count(*) from t_rm_tend_vip_type where card_type = '62'"));
            Open(root + "ProCode/Vip/VipTypeInput.aspx?menuId=6102&type_id=62&type=1");
            Click(Field("btnItemList"));
            IntoLayer();
            // The trailing comma means the join meets a third first-column input whose value is
            // empty, after the two saved codes.
            Assert.Equal("690000000001,690000000005,", Wait(() => (string)browser.ExecuteScript("return Array.prototype.map.call(document.querySelectorAll('[id$=_gvTendItemList] td:first-child input'), function (b) { return b.value; }).join(',');")));
            browser.SwitchTo().DefaultContent();
            AssertNoScriptError();
        }

        /// <summary>积分抵现: the clicked row (type and points) opens for 修改, and 删除 removes it.</summary>
        [Fact]
        public void ScoreDiscountModifiesAndDeletesTheClickedRow()
        {
            NewType("63", "抵现等级");
            Open(root + "ProCode/Vip/ScoreDiscount.aspx?menuId=6214");
            Click(Field("btnInsert"));
            IntoLayer();
            // The type is set by script, and the 63 read back after 修改 shows the save kept it.
            browser.ExecuteScript("document.getElementById('ddlVipType').value = '63';");
            Type("txtAccNum", "200");
            Type("txtAccDisc", "90");
            Assert.Equal("保存成功！", Press("btnSave"));
            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Vip/ScoreDiscount.aspx?menuId=6214");
            // Clicking the third cell chooses the row. The same click is done again after
            // reopening, before the delete.
            Row("gvScoreDiscount", "抵现等级").FindElements(By.TagName("td"))[2].Click();
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("63", Wait(() => Value("ddlVipType")));
            Assert.StartsWith("200", Value("txtAccNum"));
            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Vip/ScoreDiscount.aspx?menuId=6214");
            Row("gvScoreDiscount", "抵现等级").FindElements(By.TagName("td"))[2].Click();
            // The confirm text carries the stored points as 200.0000, not as the 200 typed.
            Assert.Equal("确认删除编号为[63]积分为[200.0000]的会员积分折扣吗?", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Rows("gvScoreDiscount", "抵现等级", true);
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_discount where vip_type = '63'"));
            AssertNoScriptError();
        }

        /// <summary>积分规则: the class, band and brand grids' 删除 remove the clicked row of the two added.</summary>
        [Fact]
        public void ScoreRuleDeletesTheClickedClassAndBrandRows()
        {
            Open(root + "ProCode/Vip/ScoreRule.aspx?menuId=6213");
            // Each entry holds the code box prefix, the code, the amount box and the grid/button
            // suffix. Suffix 1 is the class grid, 3 the brand grid. Each add waits for its code to
            // show in its grid before the next.
            foreach (string[] add in new[] { new[] { "ProType", "0101", "txtProMoney", "1" }, new[] { "ProType", "02", "txtProMoney", "1" }, new[] { "txtPP", "01", "txtPPMoney", "3" }, new[] { "txtPP", "02", "txtPPMoney", "3" } })
            {
                Type(add[0] + "_txtShow", add[1]);
                Type(add[2], "10");
                Click(Field("btnAdd" + add[3]));
                Rows("gv" + add[3], add[1]);
            }
            // Two class rows and two brand rows are counted together across jf_type 4 and 9.
            Assert.Equal("4", Sql("select count(*) from t_rm_vip_set where jf_type in ('4', '9')"));
            // Each entry holds the grid suffix, the name of the row to click and delete, and the
            // name of the row that must stay.
            foreach (string[] del in new[] { new[] { "1", "日用品", "饮料" }, new[] { "3", "通用品牌", "自有品牌" } })
            {
                Click(Field("gv" + del[0]).FindElements(By.TagName("tr")).First(r => r.Text.Contains(del[1])).FindElements(By.TagName("td"))[1]);
                Click(Field("btnDel" + del[0]));
                Assert.Contains(del[2], Rows("gv" + del[0], del[1], true));
            }
            // rd5 switches to the spend band rule, whose rows go to grid 2 and show their upper
            // bound with four decimals, such as 90.0000.
            Click(Field("rd5"));
            foreach (string[] band in new[] { new[] { "0", "50" }, new[] { "60", "90" } })
            {
                Type("txtCostDown", band[0]);
                Type("txtCostUp", band[1]);
                Type("txtCostMoney", "1");
                Click(Field("btnAdd2"));
                Rows("gv2", band[1] + ".0000");
            }
            Click(Field("gv2").FindElements(By.TagName("tr")).First(r => r.Text.Contains("90.0000")).FindElements(By.TagName("td"))[1]);
            Click(Field("btnDel2"));
            Assert.Contains("50.0000", Rows("gv2", "90.0000", true));
            // Ordered by jf_type, what is left reads as class 0101, the band row with no class,
            // then brand 01.
            Assert.Equal("0101,,01", Sql("select group_concat(vip_item_cls) from (select vip_item_cls from t_rm_vip_set where jf_type in ('4', '5', '9') order by jf_type)"));
            AssertNoScriptError();
        }

        /// <summary>会员日设置: of 全部类别 and a class picked, the clicked class row is deleted.</summary>
        [Fact]
        public void MemberDayDeletesTheClickedClassRow()
        {
            Open(root + "ProCode/Vip/VipDaySet.aspx?menuId=6111");
            Click(Field("radVipDayY"));
            // btnAllCls only becomes usable after radVipDayY is chosen; the lambda gives null
            // until then.
            Click(Wait(() => Field("btnAllCls").Enabled ? Field("btnAllCls") : null));
            Rows("gvClsList", "全部类别");
            Click(Field("btnSelCls"));
            IntoLayer();
            // Clicking the picker row's third cell adds class 02, which the page lists as "02
            // 日用品".
            Row("gvItemList", "日用品").FindElements(By.TagName("td"))[2].Click();
            browser.SwitchTo().DefaultContent();
            Row("gvClsList", "02 日用品").FindElements(By.TagName("td"))[1].Click();
            Click(Field("btnClsDelete"));
            Assert.Contains("ALL 全部类别", Rows("gvClsList", "日用品", true));
            AssertNoScriptError();
        }

        /// <summary>会员日设置: 全部类别 saved reads back under its name, as the page named it, and as the code ALL.</summary>
        [Fact]
        public void MemberDayAllClassesKeepsItsName()
        {
            Open(root + "ProCode/Vip/VipDaySet.aspx?menuId=6111");
            Click(Field("radVipDayY"));
            Click(Wait(() => Field("btnAllCls").Enabled ? Field("btnAllCls") : null));
            Rows("gvClsList", "全部类别");
            Assert.Equal("保存成功！", Press("btnSave"));
            Open(root + "ProCode/Vip/VipDaySet.aspx?menuId=6111");
            // After reopening, the saved row shows both code and name, and hidCls holds just the
            // code.
            Assert.Contains("ALL 全部类别", Rows("gvClsList", "ALL"));
            Assert.Equal("ALL", Field("hidCls").GetAttribute("value"));
        }

        /// <summary>批量积分奖励: the .xlsx chosen (会员ID, 积分) is imported: the member gets the points and is listed.</summary>
        [Fact]
        public void BatchScoreImportsTheChosenFile()
        {
            // The points are read first, so the check below does not depend on how many points
            // V0047 starts with. isnull turns a missing value into 0.
            string before = Sql("select isnull(acc_num, 0) from t_rm_vip_info where card_id = 'V0047'");
            // A fixed temp path; File.Create overwrites a file left by an earlier run.
            string file = Path.Combine(Path.GetTempPath(), "vip-score-import.xlsx");
            var book = new XSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("会员ID");
            sheet.GetRow(0).CreateCell(1).SetCellValue("积分");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("V0047");
            // The points cell is numeric, while the member ID cell is text.
            sheet.GetRow(1).CreateCell(1).SetCellValue(30);
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            Open(root + "ProCode/Vip/VipBatchScoreEncourage.aspx?menuId=6210");
            // Sending a path to the file input chooses that file for upload.
            Field("fileUploadItemNo").SendKeys(file);
            Assert.Equal("导入完成,无效的会员号会自动舍弃；共导入【1】个会员！", Press("Button1"));
            Rows("gvVip", "V0047");
            // For example, 12 points before the import must read 42 after it.
            Assert.Equal(decimal.Parse(before) + 30, decimal.Parse(Sql("select acc_num from t_rm_vip_info where card_id = 'V0047'")));
            AssertNoScriptError();
        }

        /// <summary>积分抵现 with a discount typed as 90%: the save answers 保存失败 and keeps nothing.</summary>
        [Fact]
        public void ScoreDiscountTypedWithAPercentSignSaysTheSaveFailed()
        {
            Open(root + "ProCode/Vip/ScoreDiscountInput.aspx?menuId=6214&type_id=&acc_num=&type=22");
            Type("txtAccNum", "300");
            // The percent sign is typed into the discount box. The dialog must start with 保存失败：,
            // and no row with 300 points may be kept.
            Type("txtAccDisc", "90%");
            Assert.StartsWith("保存失败：", Press("btnSave"));
            Assert.Equal("0", Sql("select count(*) from t_rm_vip_discount where acc_num = 300"));
        }
    }
}
