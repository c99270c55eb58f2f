using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The rights the Role page saves, as its script calls it, reach the role and its operators' menu.</summary>
    [Collection(SiteCollection.Name)]
    public class AdmRoleRightsFaultTests
    {
        private readonly CalteNoSite _site;

        public AdmRoleRightsFaultTests(CalteNoSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Role 002 given 操作员管理 (A101: 打开, 新增) and 修改密码 (A104: 打开) under the page's right ids keeps them when
        /// re-read, and an operator of role 002 is given those two pages of the 系统管理 group and no other.
        /// </summary>
        [Fact]
        public void RoleRightsReachTheRoleAndItsOperatorsMenu()
        {
            _site.Run(() =>
            {
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_sys_role (role_id, role_name, branch, memo) values ('002', '收银员', '0000', '')");
                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_sys_oper_roles (oper_id, role_id) values ('8038', '002')");
                var page = new ProCode_Adm_Role();
                Assert.Equal("{success:true}", page.SaveRights("002", "A101_grant0,A101_grant1,A104_grant0", "A101_grant2"));

                DataTable rights = new EVMETOR.ISHOP4.BLL.SYSRoleBll().GetRightByRoleAndMoudle("002", "A");
                DataRow a101 = rights.Select("menu_id = 'A101'")[0], a104 = rights.Select("menu_id = 'A104'")[0];
                Assert.Equal(new[] { "1", "1", "0" }, new[] { a101["g0"], a101["g1"], a101["g2"] }.Select(v => v.ToString().Trim()));
                Assert.Equal("1", a104["g0"].ToString().Trim());

                var menu = new EVMETOR.ISHOP4.BLL.SYSMenuBll().GetModuMenu("8038", "", "A1");
                Assert.Equal(new[] { "A101", "A104" }, menu.Select(m => m.menu_id.Trim()).OrderBy(m => m));
            });
        }
    }

    /// <summary>Settings that answered 保存成功 and opened again unchanged.</summary>
    [Collection(PageSiteCollection.Name)]
    public class AdmSettingsFaultTests
    {
        private const string P = "ctl00$CPHSettingDetail$";
        private readonly PageSite _site;

        public AdmSettingsFaultTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>财务设置: the balance days are kept under the name the page reads, and 商品设置's supplier-name setting stays off.</summary>
        [Fact]
        public void FimSettingKeepsTheBalanceDays()
        {
            const string page = "ProCode/Fim/FimSetting.aspx";
            _site.Sql("DELETE FROM t_sys_system WHERE upper(sys_var_id) IN ('BI_SUP_REPEAT_SET', 'FIM_EXTERNAL_ACC')");
            _site.Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('bi_sup_repeat_set', '0')");
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=E2", P + "txtBalDayNum=15", P + "btnSave=btnSave"));
            Assert.Contains("value=\"15\" name=\"" + P + "txtBalDayNum\"", _site.Get(page, "menuId=E2"));
            Assert.Contains("value=\"rdoSupplierNameN\" checked=\"checked\"", _site.Get("ProCode/Bas/ItemSetting.aspx", "menuId=B1"));
        }

        /// <summary>
        /// 商品设置: the item-number length is taken only with 自动生成货号 on, so the page opens with it closed while the
        /// rule is off; turned on, the length typed is kept and the page opens with it again.
        /// </summary>
        [Fact]
        public void ItemSettingKeepsTheItemNumberLength()
        {
            const string page = "ProCode/Bas/ItemSetting.aspx";
            Assert.Matches("name=\"" + Regex.Escape(P) + "txtItemNoNum\"[^>]*disabled", _site.Get(page, "menuId=B1"));
            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=B1", P + "rdoAutoItemNO=rdoAutoItemNOY", P + "txtItemNoNum=20",
                P + "txtNoNum=1", P + "txtPreNums2=AB", P + "btnSave=btnSave"));
            Assert.Matches("value=\"20\" name=\"" + Regex.Escape(P) + "txtItemNoNum\" id=\"[^\"]+\" onblur", _site.Get(page, "menuId=B1"));
        }

        /// <summary>
        /// 支付设置: the page opens on the 支付宝 version saved, so a partner id saved under 1.0 is kept with 1.0 on the
        /// next save instead of the page falling back to 2.0, which does not save it.
        /// </summary>
        [Fact]
        public void MobilePaySettingKeepsThePartnerId()
        {
            const string page = "ProCode/Adm/MobilePaySetting.aspx";
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=E220", P + "rdoZfb=rdoZfb1", P + "txtPartnerID=2088001", P + "btnSave=btnSave"));
            string opened = _site.Get(page, "menuId=E220");
            Assert.Contains("value=\"2088001\" name=\"" + P + "txtPartnerID\"", opened);
            Assert.Contains("value=\"rdoZfb1\" checked=\"checked\"", opened);
        }

        /// <summary>支付设置: a save whose writing fails (the message table missing) answers 保存失败！ and no 保存成功！ after it.</summary>
        [Fact]
        public void MobilePaySettingFailedSaveIsNotAnsweredAsSaved()
        {
            _site.Sql("DROP TABLE t_sys_mailmsg_info");
            try
            {
                string saved = _site.PostBack("ProCode/Adm/MobilePaySetting.aspx", "menuId=E220", P + "rdoZfb=rdoZfb1", P + "btnSave=btnSave");
                Assert.Contains("保存失败！", saved);
                Assert.DoesNotContain("保存成功！", saved);
            }
            finally
            {
                _site.Sql("CREATE TABLE t_sys_mailmsg_info (flow_id numeric(18, 0) IDENTITY(1,1) NOT NULL PRIMARY KEY, msg_branch varchar(6) NULL, "
                    + "msg_oper varchar(6) NULL, msg_subject varchar(200) NULL, msg_detail varchar(4000) NULL, msg_from varchar(6) NULL, oper_id varchar(6) NULL, "
                    + "oper_date datetime NULL, com_flag varchar(1) NULL)");
            }
        }

        /// <summary>
        /// 系统参数: a non-numeric 商品编码 column width stored (the box takes any text) opens as the default width, and the
        /// settings after it, the WeChat merchant number among them, are shown as stored.
        /// </summary>
        [Fact]
        public void SystemSettingWithATextColumnWidthShowsTheSettingsAfterIt()
        {
            _site.Sql("DELETE FROM t_sys_system WHERE upper(sys_var_id) IN ('ITEMSELECT_ITEMNO', 'WZF_MCH_ID')");
            _site.Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('itemselect_itemNo', 'wide'), ('wzf_mch_id', '1230097')");
            try
            {
                string opened = _site.Get("ProCode/Adm/SystemSetting.aspx", "menuId=E201");
                Assert.Contains("value=\"1230097\" name=\"" + P + "txtWSHH\"", opened);
                Assert.Contains("value=\"110\" name=\"" + P + "txtWidthItemNo\"", opened);
            }
            finally
            {
                _site.Sql("DELETE FROM t_sys_system WHERE upper(sys_var_id) IN ('ITEMSELECT_ITEMNO', 'WZF_MCH_ID')");
            }
        }

        /// <summary>配送设置's 还原默认 turns 调拨时只显示当前区域门店 (only_show_areabranch, the setting the page shows) off.</summary>
        [Fact]
        public void DeliverySettingResetTurnsTheAreaRuleOff()
        {
            _site.Sql("DELETE FROM t_sys_system WHERE upper(sys_var_id) = 'ONLY_SHOW_AREABRANCH'");
            _site.Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('only_show_areabranch', '1/1/1/0/0/0')");
            _site.PostBack("ProCode/Dcm/DeliverySetting.aspx", "menuId=5102", "btnDefault=btnDefault");
            Assert.Equal("0/0/0/0/0/0", Convert.ToString(_site.Scalar("SELECT sys_var_value FROM t_sys_system WHERE upper(sys_var_id) = 'ONLY_SHOW_AREABRANCH'")));
        }

        /// <summary>
        /// 自动POS设置's 还原默认 puts the receipt's footer back to its default and leaves the Pay merchant number
        /// (sisspay_shopno, 云付Pay's setting) as it was.
        /// </summary>
        [Fact]
        public void AutoPosSettingResetKeepsThePayMerchantNumber()
        {
            _site.Sql("DELETE FROM t_sys_system WHERE upper(sys_var_id) IN ('SISSPAY_SHOPNO', 'AUTOPOS_PRN_FOOTER')");
            _site.Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES ('sisspay_shopno', 'SHOP85'), ('autopos_prn_footer', 'Footer85')");
            Assert.Contains("还原默认成功！", _site.PostBack("ProCode/Adm/AutoPosSetting.aspx", "menuId=A204", "btnDefault=btnDefault"));
            Assert.Equal("SHOP85", Convert.ToString(_site.Scalar("SELECT sys_var_value FROM t_sys_system WHERE upper(sys_var_id) = 'SISSPAY_SHOPNO'")).Trim());
            Assert.Equal("谢谢惠顾！", Convert.ToString(_site.Scalar("SELECT sys_var_value FROM t_sys_system WHERE upper(sys_var_id) = 'AUTOPOS_PRN_FOOTER'")).Trim());
        }

        /// <summary>批发设置: 自动带出批发价 turned on is saved and the page opens with it on.</summary>
        [Fact]
        public void WholesaleSettingKeepsTheWholesalePriceSwitch()
        {
            const string page = "ProCode/Wsm/WholesaleSetting.aspx";
            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=7104", P + "rdoNum1=rdoNum1Y", P + "btnSave=btnSave"));
            Assert.Contains("value=\"rdoNum1Y\" checked=\"checked\"", _site.Get(page, "menuId=7104"));
        }

        /// <summary>
        /// 门店支付设置: a store's WeChat Pay merchant number is shown when the store is queried, so a save that does not
        /// retype it keeps it.
        /// </summary>
        [Fact]
        public void BranchPaySettingKeepsTheWeChatMerchantNumber()
        {
            const string page = "ProCode/Adm/BranchPaySetting.aspx";
            _site.Sql("INSERT INTO t_bd_branch_info (branch_no, branch_name, trade_type, branch_clsno, display_flag, IsClose, isBranchPay, branch_header) "
                + "VALUES ('0985', '八五店', '1', '0101', '1', '0', '1', '0000')");
            _site.Sql("INSERT INTO t_sys_branch_option (branch_no, var_id, var_value) VALUES ('0985', 'wzf_mch_id', '1230085')");
            string shown = _site.PostBack(page, "menuId=A202", "txtBranchNo$txtNO=0985", "btnQuery=btnQuery");
            Assert.Contains("保存成功！", _site.PostBackFrom(shown, page, "menuId=A202", "btnSave=btnSave"));
            Assert.Equal("1230085", Convert.ToString(_site.Scalar("SELECT var_value FROM t_sys_branch_option WHERE branch_no = '0985' AND var_id = 'wzf_mch_id'")).Trim());
        }
    }
}
