using System;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The pages added for the site's openers, requested as their openers open them, logged in as
    /// store 0000's operator 1001, on the CalteNo start rows.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class SettingReportPickerPagesTests
    {
        private readonly PageSite _site;

        public SettingReportPickerPagesTests(PageSite site)
        {
            _site = site;
        }

        private static void Ok(string page)
        {
            Assert.True(page.StartsWith("200") && !page.Contains("ErrorPage.aspx"), page);
        }

        /// <summary>
        /// The pickers: the place picker UCBaseCode opens (BasicCode_ItemPlace) lists the places, each row writing its
        /// number, name and "[number]name" into the opener's boxes; the class list a class picker's 新增 opens adds a
        /// class under the tree's class (refusing a number outside it), clicks the picker's Refreshid, and refuses to
        /// delete a class that items use.
        /// </summary>
        [Fact]
        public void PickersPagesReturnWhatTheOpenerAsked()
        {
            _site.Sql("INSERT INTO t_bd_item_place (place_no, place_name, parent_place, branch_no, status) VALUES ('000130', 'ShelfB30', '', '0001', '1')");
            string places = System.Web.HttpUtility.HtmlDecode(_site.Get("CommonPage/ItemPlaceSelect.aspx", "UCBaseType=BasicCode_ItemPlace&BtnID=b&PageName=BasicData&HidButtonID=h&txtShow=s&txtNO=n&txtName=m"));
            Ok(places);
            Assert.Contains("getElementById('n').value='000130'", places);
            Assert.Contains("retStr='[000130]'", places);
            Assert.Contains("el.value='ShelfB30'", places);

            const string cls = "ProCode/Bas/ItemClass.aspx", query = "ComPage=1&menuId=1303&Refreshid=hidQuery";
            string saved = _site.PostBack(cls, query, "txtClsNo=93", "txtClsName=ClassB30", "btnSave=btnSave");
            Assert.Contains("保存成功!", saved);
            Assert.Contains("getElementById('hidQuery').click()", saved);
            Assert.Contains("[93]ClassB30", _site.Get(cls, query));
            // under the class 01 chosen in the tree, a number that does not start with 01 is refused
            string tree = _site.Get(cls, query);
            string under01 = _site.PostBackFrom(tree, cls, query, "__EVENTTARGET=TVItemCls", "__EVENTARGUMENT=sel|0_0");
            Assert.Contains("0101", under01);
            Assert.Contains("须以上级类别编码[01]开头", _site.PostBackFrom(under01, cls, query, "txtClsNo=94", "txtClsName=x", "btnSave=btnSave"));

            Assert.Contains("删除失败", _site.PostBack(cls, query, "txtClsNo=0101", "btnDelete=btnDelete"));
            Assert.Contains("删除成功!", _site.PostBack(cls, query, "txtClsNo=93", "btnDelete=btnDelete"));
            Assert.DoesNotContain("ClassB30", _site.Get(cls, query));
        }

        /// <summary>
        /// The lists and the copy the detail pages are opened from: the branches with their warehouses, each opening
        /// BranchWarehouseDetail for its number; the multi-unit groups, each opening WshopMultiUnitInput; the copy of a
        /// branch's goods kept out of commission into another branch, limited to a class, refused into the same branch.
        /// </summary>
        [Fact]
        public void ListsOpenTheirDetailAndTheCopyCopies()
        {
            string branches = _site.Get("ProCode/Bas/BranchWarehouse.aspx", "");
            Ok(branches);
            Assert.Contains("BranchWarehouseDetail.aspx?menuId=", branches);
            Assert.Contains("type=0001&amp;branch_no=000101", branches);

            _site.Sql("INSERT INTO t_bd_item_multi_unit (item_no, item_unit, unit_id, unit_name, memo) VALUES ('690000000001', 'One', 'G30', 'GroupB30', '')");
            string groups = _site.Get("ProCode/Bas/WshopMultiUnit.aspx", "menuId=B1");
            Ok(groups);
            Assert.Contains("WshopMultiUnitInput.aspx?menuId=B1&amp;item_no=G30", groups);
            Assert.Contains("GroupB30", groups);

            _site.Sql("INSERT INTO t_pc_branch_price_extend (branch_no, item_no, IsNotCalcCommission, memo) VALUES ('0001', '690000000001', '1', 'B30')");
            const string copy = "ProCode/Rtm/DuductExceptItemCopy.aspx", query = "menuId=6118&gvCount=0&type=23&branch_no=0001";
            Assert.Contains("被复制的分店与复制的分店不能相同!", _site.PostBack(copy, query, "ucWarehouse$txtNO=0001", "btnSave=btnSave"));
            Assert.Contains("没有符合条件的数据被复制!", _site.PostBack(copy, query, "ucWarehouse$txtNO=0000", "txtItemCls$txtNO=02", "btnSave=btnSave"));
            Assert.Contains("复制成功!", _site.PostBack(copy, query, "ucWarehouse$txtNO=0000", "txtItemCls$txtNO=01", "btnSave=btnSave"));
            _site.Run(() => Assert.Equal(1, new EVMETOR.ISHOP4.BLL.RMDuductItemBll().SelectExceptAll(new EVMETOR.ISHOP4.MODEL.PagingBase { PageSize = 10 }, "690000000001", "0000", "0", "0000").RowCount));
        }

        /// <summary>
        /// The settings master's 特价设置 tab saves promotion_itemselect and shows the saved choice when opened again; its
        /// 在库设置 tab opens the stock settings on the master.
        /// </summary>
        [Fact]
        public void SettingsTabsSaveAndReadAgain()
        {
            const string spe = "ProCode/Spe/SpecialitySetting.aspx", query = "menuId=2101&FromFlg=S";
            foreach (string choice in new[] { "rdoItemSelectN", "rdoItemSelectY" })
            {
                string saved = _site.PostBack(spe, query, "ctl00$CPHSettingDetail$rdoItemSelect=" + choice, "ctl00$CPHSettingDetail$btnSave=保存");
                Assert.Contains("保存成功!", saved);
                Assert.Matches("id=\"ctl00_CPHSettingDetail_" + choice + "\"[^>]*checked", _site.Get(spe, query));
            }

            string stock = _site.Get("ProCode/Stm/StockSetting.aspx", "menuId=9101&FromFlg=S");
            Ok(stock);
            Assert.Contains("ctl00_CPHSettingDetail_rdoPDorZCbyHeadY", stock);
            Assert.Contains("TabChange('ctl00_btnStock')", stock);
        }

        /// <summary>
        /// The member reports RptPage.Master goes back to: points earned and spent in the period (not before it) with
        /// what is left, and visits and amount (a return taken off) with the first and last visit.
        /// </summary>
        [Fact]
        public void MemberReportsSumThePeriod()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            _site.Sql("INSERT INTO t_rm_vip_info (card_id, card_no, vip_name, card_type, branch_no, acc_num, dec_num) VALUES ('B30', 'B30', 'MemberB30', '01', '0001', 140, 10)");
            _site.Sql("INSERT INTO t_rm_vip_acclist (card_id, branch_no, db_flag, acc_num, ope_date) VALUES ('B30', '0001', 1, 40, '" + today + " 09:00:00')");
            _site.Sql("INSERT INTO t_rm_vip_acclist (card_id, branch_no, db_flag, acc_num, ope_date) VALUES ('B30', '0001', -1, 10, '" + today + " 10:00:00')");
            _site.Sql("INSERT INTO t_rm_vip_acclist (card_id, branch_no, db_flag, acc_num, ope_date) VALUES ('B30', '0001', 1, 100, '2020-01-01')");
            _site.Sql("INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, oper_date, card_id) VALUES (1, 'B30S1', 1, '0001', '690000000001', 1, 50, 'A', '" + today + " 09:00:00', 'B30')");
            _site.Sql("INSERT INTO t_rm_saleflow (com_no, flow_no, flow_id, branch_no, item_no, sale_qnty, sale_money, sell_way, oper_date, card_id) VALUES (1, 'B30S2', 1, '0001', '690000000001', 1, 5, 'B', '" + today + " 11:00:00', 'B30')");

            string score = _site.PostBack("ProCode/Vip/RptVipScoreInOut.aspx", "menuId=6521", "ctl00$rptQuery$txtCardId=B30", "__EVENTTARGET=ctl00$btnQuery");
            Ok(score);
            Assert.Matches("MemberB30</td>.*?<td>40</td><td>10</td><td>130</td>", Regex.Replace(score, "\\s+", ""));

            string loyalty = _site.PostBack("ProCode/Vip/RptVipLoyaltyAnalysis.aspx", "menuId=6518", "ctl00$rptQuery$txtCardId=B30", "__EVENTTARGET=ctl00$btnQuery");
            Ok(loyalty);
            Assert.Matches("MemberB30</td>.*?<td>2</td><td>45</td>", Regex.Replace(loyalty, "\\s+", ""));
        }
    }
}
