using System.Data;
using System.Text.RegularExpressions;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The system and base-data pages (issue 16: ProCode_Adm_*, ProCode_Bas_*) through their own server-side methods, as
    /// their scripts call them, on the CalteNo database of the stand-in, logged in as store 0000's operator 1001.
    /// </summary>
    [Collection(SiteCollection.Name)]
    public class AdmBasPagesTests
    {
        private readonly CalteNoSite _site;

        public AdmBasPagesTests(CalteNoSite site)
        {
            _site = site;
        }

        private static DataRow Grant(string roleId, string menuId)
        {
            DataTable rows = EVMETOR.ISHOP4.DAL.DBHelper.GetData(
                "select grant1, grant2, grant3 from t_sys_role_grant where role_id = '" + roleId + "' and menu_id = '" + menuId + "'");
            Assert.Equal(1, rows.Rows.Count);
            return rows.Rows[0];
        }

        /// <summary>
        /// 角色管理 (Role): the page's role look-up knows the administrators' role and no other; saving rights with no role
        /// selected is refused with the page's message; the rights ticked are granted, those unticked withdrawn, and a later
        /// save withdraws a right granted before.
        /// </summary>
        [Fact]
        public void RoleRightsAreGrantedAndWithdrawn()
        {
            _site.Run(() =>
            {
                var page = new ProCode_Adm_Role();
                Assert.Equal("1", page.IsHaveRole("001"));
                Assert.Equal("0", page.IsHaveRole("T16"));
                Assert.Equal("{success:false,msg:'角色为空!'}", page.SaveRights(" ", "A102_1", ""));

                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_sys_role (role_id, role_name, branch, memo) values ('T16', '店长', '0000', '')");
                Assert.Equal("1", page.IsHaveRole("T16"));
                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_1,A102_3", "A102_2"));
                DataRow grant = Grant("T16", "A102");
                Assert.Equal("1", grant["grant1"].ToString());
                Assert.Equal("0", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());

                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_2", "A102_1"));
                grant = Grant("T16", "A102");
                Assert.Equal("0", grant["grant1"].ToString());
                Assert.Equal("1", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());
            });
        }
    }
    /// <summary>The base-data pages of issue 16 requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class AdmBasPagePostBackTests
    {
        private readonly PageSite _site;

        public AdmBasPagePostBackTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 操作员 (OperatorDetail): a code that is not four characters is refused with the page's message; a new operator with
        /// a role and a store is saved (default password = code) and shown when the page is opened to edit that operator.
        /// </summary>
        [Fact]
        public void OperatorDetailSavesANewOperator()
        {
            const string page = "ProCode/Adm/OperatorDetail.aspx";
            Assert.Contains("操作员编码必须为4位请重新输入！",
                _site.PostBack(page, "menuId=A101", "txtOperatorID=12", "txtOperatorName=Tester16", "btnSave=btnSave"));

            Assert.Contains("保存成功！密码框为空默认密码等于编码!", _site.PostBack(page, "menuId=A101", "txtOperatorID=8016",
                "txtOperatorName=Tester16", "txtRole$txtNO=001", "txtBranchNo$txtNO=0000", "btnSave=btnSave"));
            string edited = _site.Get(page, "menuId=A101&type=3&OperatorId=8016");
            Assert.Contains("value=\"Tester16\" name=\"txtOperatorName\"", edited);
        }

        /// <summary>
        /// 单据设置 (SheetSetting): a scale-barcode prefix that is not two characters is refused with the page's message and
        /// nothing is saved; a good one is saved as the system value and shown when the page is opened again.
        /// </summary>
        [Fact]
        public void SheetSettingSavesTheScalePrefix()
        {
            const string page = "ProCode/Adm/SheetSetting.aspx";
            Assert.Contains("电子秤条码标识长度必须为2位!", _site.PostBack(page, "menuId=A1", "txtFreshNo=2", "btnSave=btnSave"));
            Assert.DoesNotContain("value=\"2\" name=\"txtFreshNo\"", _site.Get(page, "menuId=A1"));

            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=A1", "txtFreshNo=27", "btnSave=btnSave"));
            Assert.Contains("value=\"27\" name=\"txtFreshNo\"", _site.Get(page, "menuId=A1"));
        }

        /// <summary>
        /// 区域 (BranchArea): a code that is not two characters is refused with the page's message; a new area is saved and
        /// shown in the area tree, and an area under it appears under it in the tree (the tree follows has_child).
        /// </summary>
        [Fact]
        public void BranchAreaSavesAnAreaAndShowsItsTree()
        {
            const string page = "ProCode/Bas/BranchArea.aspx";
            Assert.Contains("请输入两位的区域编码！",
                _site.PostBack(page, "menuId=B2", "txtCodeID=1", "txtCodeName=AreaSeven", "btnSave=btnSave"));

            string saved = _site.PostBack(page, "menuId=B2", "txtCodeID=Q7", "txtCodeName=AreaSeven", "btnSave=btnSave");
            Assert.Contains("区域信息增加成功!", saved);
            Assert.Contains("[Q7]AreaSeven", saved);

            _site.Sql("INSERT INTO t_bd_branch_area (branch_clsno, branch_clsname, branch_flag, branch_cls_parent) VALUES ('Q701', 'AreaSevenOne', 'B', 'Q7')");
            Assert.Contains("[Q701]AreaSevenOne", _site.Get(page, "menuId=B2"));
        }

        /// <summary>
        /// 付款方式 (AccountingCode): the page lists the payment codes with the grid's 是/否 points flag, here a code entered
        /// for the test.
        /// </summary>
        [Fact]
        public void AccountingCodeListsThePaymentCodes()
        {
            _site.Sql("INSERT INTO t_bd_payment_info (pay_way, pay_flag, pay_name, rate, jf_flag, jk_flag, acc_flag) VALUES ('T9', '0', 'TestPayNine', 1, '1', '0', '0')");
            string opened = _site.Get("ProCode/Bas/AccountingCode.aspx", "menuId=B3");
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.DoesNotContain("ErrorPage.aspx", opened);
            Assert.Contains("TestPayNine", opened);
        }

        /// <summary>
        /// 代码管理 (BasicCode): a code starting with 99 is refused with the page's message; a new code is saved under the
        /// code category selected in the tree, listed by the page, and a second one with the same number is refused.
        /// </summary>
        [Fact]
        public void BasicCodeSavesOnceAndListsTheCode()
        {
            const string page = "ProCode/Bas/BasicCode.aspx";
            string opened = _site.Get(page, "menuId=B1");
            Assert.True(opened.StartsWith("200"), Regex.Match(opened, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);

            Assert.Contains("以99开头的编码为系统编码,请重新输入编码！",
                _site.PostBack(page, "menuId=B1", "txtCodeID=99", "txtCodeName=TestCodeNine", "btnSave=btnSave"));

            string saved = _site.PostBack(page, "menuId=B1", "txtCodeID=T7", "txtCodeName=TestCodeSeven", "btnSave=btnSave");
            Assert.Contains("增加成功!", saved);
            Assert.Contains("TestCodeSeven", saved);
            var rows = new DataTable();
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter("select type_no from t_bd_base_code where code_id = 'T7'",
                _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            Assert.Equal(1, rows.Rows.Count);
            Assert.NotEqual("", rows.Rows[0]["type_no"].ToString().Trim());

            Assert.Contains("已存在此编码,请重新输入！",
                _site.PostBack(page, "menuId=B1", "txtCodeID=T7", "txtCodeName=TestCodeOther", "btnSave=btnSave"));
        }
    }
}
