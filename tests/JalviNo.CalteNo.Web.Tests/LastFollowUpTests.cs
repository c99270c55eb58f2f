using System;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The last follow-ups: 送货员's 新增 from its list, 累计满赠's list with a row.
    /// </summary>
    [Collection(PageSiteCollection.Name)]
    public class LastFollowUpTests
    {
        private readonly PageSite _site;

        public LastFollowUpTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 送货员 (Rtm DeliveryStaffList): 新增 opens DeliveryStaffListInput with the type the form takes as new, so the
        /// new 送货员 is saved and the list shows it.
        /// </summary>
        [Fact]
        public void NewDeliveryStaffFromTheListIsSavedAndListed()
        {
            string list = _site.PostBack("ProCode/Rtm/DeliveryStaffList.aspx", "menuId=4208", "__EVENTTARGET=ctl00$MPContent$btnInsert");
            Match opened = Regex.Match(list, @"DeliveryStaffListInput\.aspx\?menuId=4208&type=(\d+)");
            Assert.True(opened.Success);
            Assert.Contains("保存成功!", _site.PostBack("ProCode/Rtm/DeliveryStaffListInput.aspx", "menuId=4208&type=" + opened.Groups[1].Value + "&id=",
                "txtCodeID=D13", "txtName=StaffThirteen", "txtBranchNo$txtNO=0001", "txtRate=0.1", "btnSave=btnSave"));
            Assert.Contains("<td>StaffThirteen</td>", _site.Get("ProCode/Rtm/DeliveryStaffList.aspx", "menuId=4208"));
        }

        /// <summary>
        /// 累计满赠 (Vip VipCumalativeFullGift) with a sheet in its list: the page shows the row (its query gives the
        /// columns the grid reads, vip_type_name among them) with the sheet number as its link.
        /// </summary>
        [Fact]
        public void CumulativeGiftListShowsItsRows()
        {
            _site.Sql("insert into t_rm_vipcumalativefullgift_master (sheet_no, begin_date, end_date, vip_type, range_flag, oper_date, oper_man, approve_flag, buy_qty, gift_qty)"
                + " values (@no, @begin, @end, 'ALL', 'I', @date, '1001', '0', 5, 1)",
                new SqlParameter("@no", "VC13000001"), new SqlParameter("@begin", DateTime.Today), new SqlParameter("@end", DateTime.Today.AddDays(30)),
                new SqlParameter("@date", DateTime.Now));
            string page = _site.Get("ProCode/Vip/VipCumalativeFullGift.aspx", "menuId=6218");
            Assert.DoesNotContain("vip_type_name", page);
            Assert.Contains(">VC13000001</a>", page);
        }
    }
}
