using System.Data.SqlClient;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The CL and SMS pages (issue 17) requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class LeftoverPagesTests
    {
        private readonly PageSite _site;

        public LeftoverPagesTests(PageSite site)
        {
            _site = site;
        }

        /// <summary>
        /// 美容师类型 (CL BeauticianType): a type without a name is refused with the message shown in the panel; a good type
        /// is saved, a second one of the same number is refused, and the page's query finds the saved type by its name.
        /// </summary>
        [Fact]
        public void BeauticianTypeIsSavedAndFound()
        {
            const string page = "ProCode/CL/BeauticianType.aspx";
            Assert.Contains("类型名称不能为空！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "btnSave=btnSave"));

            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "txtTypeName=LeftoverNails", "btnSave=btnSave"));
            Assert.Contains("类型编号[71]已存在！", _site.PostBack(page, "menuId=CL01", "txtTypeNO=71", "txtTypeName=Again", "btnSave=btnSave"));

            string found = _site.PostBack(page, "menuId=CL01", "txtQuery=LeftoverNails", "btnQuery=btnQuery");
            Assert.Contains("<td>71</td><td>LeftoverNails</td>", found);
        }

        /// <summary>
        /// 美容师档案 (CL BeauticianInfoEdit, BeauticianInfo): a beautician saved with its type is listed under that type's
        /// node with its status as text (启用), and the list's delete removes it.
        /// </summary>
        [Fact]
        public void BeauticianIsSavedListedAndDeleted()
        {
            _site.Sql("insert into t_cl_beautician_type (type_no, type_name, memo) values ('72', 'LeftoverHair', '')");
            Assert.Contains("保存成功！", _site.PostBack("ProCode/CL/BeauticianInfoEdit.aspx", "menuId=CL02&typeNo=72",
                "txtBeauticianNo=B72", "txtBeauticianName=LeftoverWang", "ddlType=72", "chkStatus=on", "btnSave=btnSave"));

            string listed = _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "txtQuery=LeftoverWang", "btnQuery=btnQuery");
            Assert.Contains("<td>B72</td><td>LeftoverWang</td><td>72</td><td>0000</td><td>启用</td>", listed);

            Assert.Contains("删除成功！", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "hfSelectedNo=B72", "btnDelete=btnDelete"));
            Assert.DoesNotContain("<td>B72</td>", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "txtQuery=LeftoverWang", "btnQuery=btnQuery"));
        }

        /// <summary>
        /// 短信发送 (Sms SendOne): a number that is not 11 digits is refused with the page's message; a message sent
        /// through the gateway of the settings (吉信通, here a listener on this machine) reaches it with the signature and
        /// is logged as sent (region 1) with its subject.
        /// </summary>
        [Fact]
        public void SendOneSendsAndLogsTheMessage()
        {
            using (var gateway = new BLL.Tests.HttpStandIn())
            {
                foreach (var setting in new[] { "mess_supplier=吉信通", "link_net_user=u17", "link_net_pass=p17", "link_net_messname=Shop17", "link_net_ref=" + gateway.Url })
                {
                    string[] kv = setting.Split(new[] { '=' }, 2);
                    _site.Sql("delete from t_sys_system where sys_var_id = @id; insert into t_sys_system (sys_var_id, sys_var_value) values (@id, @value)",
                        new SqlParameter("@id", kv[0]), new SqlParameter("@value", kv[1]));
                }
                const string page = "ProCode/Sms/SendOne.aspx";
                Assert.Contains("请输入正确的手机号码！", _site.PostBack(page, "menuId=S17", "txtMemo=Topic17", "txtMobile=1380000", "txtContent=Hello", "__EVENTTARGET=btnSend"));

                Assert.Contains("发送成功！", _site.PostBack(page, "menuId=S17", "txtMemo=Topic17", "txtMobile=13800000017", "txtContent=Hello", "__EVENTTARGET=btnSend"));
                Assert.Equal("Hello[Shop17]", gateway.TextTo("13800000017"));
                var rows = new System.Data.DataTable();
                using (var adapter = new SqlDataAdapter("select region, memo, mess from t_ms_mess_flow where mobile = '13800000017'", _site.Server.ConnectionString("CalteNo")))
                {
                    adapter.Fill(rows);
                }
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal("1", rows.Rows[0]["region"].ToString());
                Assert.Equal("Topic17", rows.Rows[0]["memo"].ToString());
            }
        }
    }
}
