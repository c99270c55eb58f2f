using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>商品档案录入 (ProCode_Bas_BasItemImput) requested as the browser asks for it.</summary>
    [Collection(PageSiteCollection.Name)]
    public class ItemEditorTests
    {
        private readonly PageSite _site;

        public ItemEditorTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>The selected option of each list of the page (a browser posts them with the form).</summary>
        private string[] Selects(string page, string query)
        {
            return Regex.Matches(_site.Get(page, query), "(?s)<select name=\"([^\"]+)\".*?</select>").Cast<Match>().Select(m =>
            {
                Match option = Regex.Match(m.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success) option = Regex.Match(m.Value, "<option value=\"([^\"]*)\"");
                return m.Groups[1].Value + "=" + option.Groups[1].Value;
            }).ToArray();
        }

        private string Save(string itemNo, string name)
        {
            const string page = "ProCode/Bas/BasItemImput.aspx", query = "menuId=B1&type=1";
            return _site.PostBack(page, query, Selects(page, query).Concat(new[] { "txtItemNo=" + itemNo, "txtItemName=" + name,
                "txtSubNo=S" + itemNo, "txtBranch$txtNO=01", "txtItemCls$txtNO=0101", "txtSupNo$txtNO=0001", "txtPurchaseSpec=1",
                "txtPrice=2", "txtSalePrice=3", "btnSave=btnSave" }).ToArray());
        }

        /// <summary>
        /// An item without a number, or with the number of an item on file, is refused with the page's message; a new
        /// item is saved ("保存成功!") and found by the item list's keyword query.
        /// </summary>
        [Fact]
        public void ANewItemIsSavedAndListed()
        {
            Assert.Contains("货号不能为空，请输入！", Save("", "TestItemSixteen"));
            string dup = Save("690000000004", "TestItemSixteen");
            Assert.True(dup.Contains("该货号在商品档案中已经存在"), Regex.Match(dup, "alert\\([^)]*\\)").Value);

            string saved = Save("T160001", "TestItemSixteen");
            Assert.True(saved.StartsWith("200"), Regex.Match(saved, "(?s)<h2 class=\"exceptionMessage\">.{0,400}").Value);
            Assert.Contains("alert('保存成功!')", saved);

            string listed = _site.PostBack("ProCode/Bas/UpdateItemList.aspx", "menuId=B1", "ctl00$MPContent$txtItemNo=TestItemSixteen", "ctl00$MPContent$btnQuery=btnQuery");
            Assert.Contains("T160001", listed);
        }

        /// <summary>
        /// 商品批量修改 (ItemAllUpdate): without the day's special password nothing is changed and the page asks for it;
        /// with it, the member price of the items of the class chosen becomes half their retail price, another class's stays.
        /// </summary>
        [Fact]
        public void ItemAllUpdateSetsThePriceOfAClass()
        {
            const string page = "ProCode/Bas/ItemAllUpdate.aspx";
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, price, sale_price, vip_price) VALUES ('T6101', 'ItemSixOne', 'T6', 1, 4, 3)");
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_clsno, price, sale_price, vip_price) VALUES ('T6201', 'ItemSixTwo', 'T7', 1, 4, 3)");
            string[] fields = { "ctl00$CPHSettingDetail$rdChangePrice=on", "ctl00$CPHSettingDetail$txtDiscount=0.5", "ctl00$CPHSettingDetail$ddlPrice=vip_price", "ctl00$CPHSettingDetail$ddlPriceMulVal=sale_price", "ctl00$CPHSettingDetail$ddlSSWR=2",
                "ctl00$CPHSettingDetail$txtItemCls$txtNO=T6", "ctl00$CPHSettingDetail$txtBranchList=0000", "ctl00$CPHSettingDetail$BtnOk=BtnOk" };
            Assert.Contains("请输入特殊密码！", _site.PostBack(page, "menuId=B1", fields.Concat(new[] { "ctl00$CPHSettingDetail$txtPwd=1" }).ToArray()));
            Assert.Equal(3m, VipPrice("T6101"));

            Assert.Contains("批量修改完成!", _site.PostBack(page, "menuId=B1", fields.Concat(new[] { "ctl00$CPHSettingDetail$txtPwd=" + System.DateTime.Now.ToString("yyyyMMdd") }).ToArray()));
            Assert.Equal(2m, VipPrice("T6101"));
            Assert.Equal(3m, VipPrice("T6201"));
        }

        /// <summary>
        /// 商品查询 (operation=ItemQuery) at store 0001, of an item with its own store price row (进价 5, 零售价 10, head
        /// office 8 and 10): the 毛利率 shown is the one of the store prices shown, 0.5.
        /// </summary>
        [Fact]
        public void ItemQueryAtAStoreShowsTheMarginOfTheStorePrices()
        {
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_subno, item_name, item_clsno, price, sale_price, combine_sta, main_supcust) VALUES ('T390001', 'S39', 'ItemThirtyNine', '0101', 8, 10, '0', '0001')");
            _site.Sql("INSERT INTO t_pc_branch_price (branch_no, item_no, supcust_no, price, sale_price, sale_flag) VALUES ('0001', 'T390001', '0001', 5, 10, '0')");
            _site.Run(() =>
            {
                // the page requested by store 0001's operator 1001, with all price rights, as the login writes the cookie
                var output = new System.IO.StringWriter();
                var context = new System.Web.HttpContext(new System.Web.Hosting.SimpleWorkerRequest("ProCode/Bas/BasItemImput.aspx",
                    "menuId=B1&type=3&item_no=T390001&operation=ItemQuery", output));
                System.Web.SessionState.SessionStateUtility.AddHttpSessionStateToContext(context, new System.Web.SessionState.HttpSessionStateContainer("t39",
                    new System.Web.SessionState.SessionStateItemCollection(), new System.Web.HttpStaticObjectsCollection(), 20, true,
                    System.Web.HttpCookieMode.UseCookies, System.Web.SessionState.SessionStateMode.InProc, false));
                context.Request.Cookies.Add(new System.Web.HttpCookie("TimeOut", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                var login = new System.Web.HttpCookie("SessionVar");
                login.Values["OperId"] = "1001";
                login.Values["LoginBranchNo"] = "0001";
                login.Values["TradeType"] = "0";
                login.Values["RightDiscountRate"] = "1";
                login.Values["PriceRight"] = "11111111";
                context.Request.Cookies.Add(login);
                System.Web.HttpContext.Current = context;
                ((System.Web.IHttpHandler)System.Web.Compilation.BuildManager.CreateInstanceFromVirtualPath("~/ProCode/Bas/BasItemImput.aspx", typeof(System.Web.UI.Page))).ProcessRequest(context);
                context.Response.Flush();
                string html = output.ToString();
                Assert.Contains("value=\"" + EVMETOR.ISHOP4.BLL.PubClass.FormatPrice("5") + "\"", Regex.Match(html, "<input[^>]*name=\"txtPrice\"[^>]*>").Value);
                Assert.Contains("value=\"" + EVMETOR.ISHOP4.BLL.PubClass.FormatRate("0.5000") + "\"", Regex.Match(html, "<input[^>]*name=\"txtMlRate\"[^>]*>").Value);
            });
        }

        private decimal VipPrice(string itemNo)
        {
            using (var cn = new System.Data.SqlClient.SqlConnection(_site.Server.ConnectionString("CalteNo")))
            using (var cmd = new System.Data.SqlClient.SqlCommand("select vip_price from t_bd_item_info where item_no = '" + itemNo + "'", cn))
            {
                cn.Open();
                return System.Convert.ToDecimal(cmd.ExecuteScalar());
            }
        }
    }
}
