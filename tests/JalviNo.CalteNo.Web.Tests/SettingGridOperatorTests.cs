using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// 零售设置's options that open others, 储值卡发卡's item cell button and 操作员管理's 权限复制 list, requested as the
    /// browser asks for them.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class SettingGridOperatorTests
    {
        private readonly PageSite _site;

        public SettingGridOperatorTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>The input tag whose id ends with id.</summary>
        private static string Input(string html, string id)
        {
            Match m = Regex.Match(html, "<input[^>]*id=\"[^\"]*" + id + "\"[^>]*>");
            Assert.True(m.Success, id);
            return m.Value;
        }

        /// <summary>The ticked radios and check boxes of a page, posted as the browser posts them, with fields after them.</summary>
        private static string[] Ticked(string html, params string[] fields)
        {
            var posted = new List<string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*type=\"(radio|checkbox)\"[^>]*checked=\"checked\"[^>]*>"))
            {
                string name = Regex.Match(input.Value, "name=\"([^\"]+)\"").Groups[1].Value;
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                posted.Add(name + "=" + (value.Success ? value.Groups[1].Value : "on"));
            }
            posted.AddRange(fields);
            return posted.ToArray();
        }

        /// <summary>
        /// 零售设置: 销售零(负)库存商品 switched (its CheckedChanged) opens the per-kind options, and the per-kind choice
        /// saved is the one shown when the page opens again.
        /// </summary>
        [Fact]
        public void SaleSettingStockOptionOpensThePerKindOptionsAndSaveKeepsThem()
        {
            const string page = "ProCode/Rtm/SaleSetting.aspx", query = "menuId=6104", p = "ctl00$CPHSettingDetail$";
            string first = _site.Get(page, query);
            Assert.Contains("disabled", Input(first, "_cbStandardItems"));

            string switched = _site.PostBackFrom(first, page, query,
                Ticked(first, p + "rdoStoteSale=rdoStoteSaleY", "__EVENTTARGET=" + p + "rdoStoteSaleY"));
            Assert.DoesNotContain("disabled", Input(switched, "_cbStandardItems"));
            Assert.DoesNotContain("disabled", Input(switched, "_cbBatchItems"));

            var fields = new List<string>(Ticked(switched, p + "rdoStoteSale=rdoStoteSaleY", p + "cbBatchItems=on", p + "btnSave=保存"));
            fields.RemoveAll(f => f.StartsWith(p + "cbStandardItems="));
            Assert.Contains("保存成功", _site.PostBackFrom(switched, page, query, fields.ToArray()));

            string again = _site.Get(page, query);
            Assert.Contains("checked", Input(again, "_rdoStoteSaleY"));
            Assert.Contains("checked", Input(again, "_cbBatchItems"));
            Assert.DoesNotContain("checked", Input(again, "_cbStandardItems"));
        }

        /// <summary>
        /// 储值卡发卡: once a member is chosen, the 转入项目 cell's button opens that member's items (GetItem) and does not
        /// submit the page.
        /// </summary>
        [Fact]
        public void ValueTendCardChargeItemButtonOpensTheMembersItems()
        {
            const string page = "ProCode/Vip/ValueTendCardCharge.aspx", query = "menuId=6203";
            _site.Sql("INSERT INTO t_rm_tend_vip_info (card_id, card_no, item_no, limit_qty, real_qty, sale_price, limit_amt, com_flag) "
                + "VALUES ('V0001', 'V0001', '690000000001', 10, 0, 5, 50, '0')");
            string chosen = _site.PostBack(page, query, "txtUcVipID$txtNO=V0001", "btnLoadItem=刷新");
            Assert.True(chosen.StartsWith("200"), Regex.Match(chosen, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);

            string button = Input(chosen, "_btnCol0_0");
            Assert.Contains("type=\"button\"", button);
            Assert.Contains("GetItem(&#39;V0001&#39;,&#39;V0001&#39;,&#39;gvTendItemList_ctl02_txtCol0_0&#39;);", button.Replace("'", "&#39;"));
        }

        /// <summary>操作员管理: 权限复制 for an operator lists the other operators to copy to, not the operator itself.</summary>
        [Fact]
        public void OperatorRightsCopyListsTheOtherOperators()
        {
            const string page = "ProCode/Adm/Operator.aspx";
            _site.Sql("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES ('8121', 'CopyFrom12', 'x', '1', '0000')");
            _site.Sql("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES ('8122', 'CopyTo12', 'x', '1', '0000')");
            string opened = _site.PostBack(page, "menuId=A101", "ctl00$MPContent$hidOperatorID=8121", "ctl00$MPContent$btnGrintCoty=权限复制");

            string list = Regex.Match(opened, "(?s)id=\"ctl00_MPContent_gvOperaters\".*?</table>").Value;
            Assert.Contains("CopyTo12", list);
            Assert.DoesNotContain("CopyFrom12", list);
        }

        /// <summary>
        /// 操作员管理: 列设置复制's list searched with its 查询 stays a column copy, so 保存 copies the column settings and
        /// leaves the target's roles.
        /// </summary>
        [Fact]
        public void OperatorColumnCopySearchedStaysAColumnCopy()
        {
            const string page = "ProCode/Adm/Operator.aspx";
            _site.Sql("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES ('8131', 'CopyFrom13', 'x', '1', '0000')");
            _site.Sql("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES ('8132', 'CopyTo13', 'x', '1', '0000')");
            _site.Sql("INSERT INTO t_sys_oper_roles (oper_id, role_id) VALUES ('8132', 'R13')");
            string opened = _site.PostBack(page, "menuId=A101", "ctl00$MPContent$hidOperatorID=8131", "ctl00$MPContent$btnColomnSetCopy=列设置复制");
            string searched = _site.PostBackFrom(opened, page, "menuId=A101", "ctl00$MPContent$keyWord=CopyTo13", "ctl00$MPContent$select=查询");

            string saved = _site.PostBackFrom(searched, page, "menuId=A101", "ctl00$MPContent$hidCheckedOper=8132", "ctl00$MPContent$btnCopySave=保存");
            Assert.Contains("复制列设置成功", saved);
            Assert.Equal(1, System.Convert.ToInt32(_site.Scalar("select count(*) from t_sys_oper_roles where oper_id = '8132'")));
        }

        /// <summary>
        /// 零售设置 with 前台调价 switched on (SetChangeSalePrice): the page opens on the stored 允许前台调价, 分店要货单 and server
        /// name, and 保存 keeps them.
        /// </summary>
        [Fact]
        public void SaleSettingChangePriceOptionsOpenAsStoredAndSaveKeepsThem()
        {
            const string page = "ProCode/Rtm/SaleSetting.aspx", query = "menuId=6104", p = "ctl00$CPHSettingDetail$";
            foreach (string[] set in new[] { new[] { "SetChangeSalePrice", "1" }, new[] { "ChangeSalePrice", "1" }, new[] { "TakeGoods", "1" }, new[] { "ChangeSalePriceSN", "srv47" } })
            {
                _site.Sql("DELETE FROM t_sys_system WHERE sys_var_id = @id", new System.Data.SqlClient.SqlParameter("@id", set[0]));
                _site.Sql("INSERT INTO t_sys_system (sys_var_id, sys_var_value) VALUES (@id, @value)",
                    new System.Data.SqlClient.SqlParameter("@id", set[0]), new System.Data.SqlClient.SqlParameter("@value", set[1]));
            }
            try
            {
                string first = _site.Get(page, query);
                Assert.Contains("checked", Input(first, "_ChangSalePriceY"));
                Assert.Contains("checked", Input(first, "_TakeGoodsY"));
                Assert.Contains("value=\"srv47\"", Input(first, "_txtServerName"));

                Assert.StartsWith("200", _site.PostBackFrom(first, page, query, Ticked(first, p + "btnSave=保存")));
                Assert.Equal("1", _site.Scalar("select sys_var_value from t_sys_system where sys_var_id = 'ChangeSalePrice'"));
                Assert.Equal("1", _site.Scalar("select sys_var_value from t_sys_system where sys_var_id = 'TakeGoods'"));
                Assert.Equal("srv47", _site.Scalar("select sys_var_value from t_sys_system where sys_var_id = 'ChangeSalePriceSN'"));
            }
            finally
            {
                _site.Sql("UPDATE t_sys_system SET sys_var_value = '0' WHERE sys_var_id = 'SetChangeSalePrice'");
            }
        }
    }
}
