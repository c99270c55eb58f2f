using System.Data.SqlClient;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>The CL and SMS pages and the common pickers requested as the browser asks for them (markup, postbacks).</summary>
    [Collection(PageSiteCollection.Name)]
    public class ClSmsPickerPagesTests
    {
        private readonly PageSite _site;

        public ClSmsPickerPagesTests(PageSite site)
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
            Assert.Contains(">71</a></td><td>LeftoverNails</td>", found);
        }

        /// <summary>美容师类型: 修改 opens the chosen type with its 备注, and 保存 of the opened panel keeps that 备注.</summary>
        [Fact]
        public void BeauticianTypeModifiedKeepsItsMemo()
        {
            const string page = "ProCode/CL/BeauticianType.aspx";
            _site.Sql("insert into t_cl_beautician_type (type_no, type_name, memo) values ('75', 'LeftoverSkin', 'KeepMemo')");
            string opened = _site.PostBack(page, "menuId=CL01", "hfCurrentTypeNo=75", "btnModify=btnModify");
            Assert.Contains("保存成功！", _site.PostBackFrom(opened, page, "menuId=CL01", "txtTypeName=LeftoverFace", "btnSave=btnSave"));
            Assert.Equal("KeepMemo", _site.Scalar("select memo from t_cl_beautician_type where type_no = '75'"));
        }

        /// <summary>
        /// 服务类型 (CL ServiceType): with a row chosen in the list, 新增 and 保存 add the new type instead of updating the
        /// chosen one.
        /// </summary>
        [Fact]
        public void ServiceTypeAddedWithARowChosenIsAdded()
        {
            const string page = "ProCode/CL/ServiceType.aspx";
            _site.Sql("insert into t_cl_service_type (type_no, type_name, memo) values ('73', 'LeftoverWash', '')");
            string opened = _site.PostBack(page, "menuId=F103", "hfCurrentServiceNo=73", "btnInsert=btnInsert");
            Assert.Contains("保存成功！", _site.PostBackFrom(opened, page, "menuId=F103", "txtTypeNo=74", "txtTypeName=LeftoverCut", "btnSave=btnSave"));
            Assert.Equal("LeftoverCut", _site.Scalar("select type_name from t_cl_service_type where type_no = '74'"));
        }

        /// <summary>服务类型: 修改 opens the chosen type with its 备注, and 保存 of the opened panel keeps that 备注.</summary>
        [Fact]
        public void ServiceTypeModifiedKeepsItsMemo()
        {
            const string page = "ProCode/CL/ServiceType.aspx";
            _site.Sql("insert into t_cl_service_type (type_no, type_name, memo) values ('76', 'LeftoverDye', 'KeepMemo')");
            string opened = _site.PostBack(page, "menuId=F103", "hfCurrentServiceNo=76", "btnModify=btnModify");
            Assert.Contains("保存成功！", _site.PostBackFrom(opened, page, "menuId=F103", "txtTypeName=LeftoverTint", "btnSave=btnSave"));
            Assert.Equal("KeepMemo", _site.Scalar("select memo from t_cl_service_type where type_no = '76'"));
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
            Assert.Contains(">B72</a></td><td>LeftoverWang</td><td>72</td><td>0000</td><td>启用</td>", listed);

            Assert.Contains("删除成功！", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "hfSelectedNo=B72", "btnDelete=btnDelete"));
            Assert.DoesNotContain(">B72</a></td>", _site.PostBack("ProCode/CL/BeauticianInfo.aspx", "menuId=CL02", "txtQuery=LeftoverWang", "btnQuery=btnQuery"));
        }

        /// <summary>
        /// The code pickers (CommonPage/*Select, here the item class picker ItemClsSelect, opened as its user controls open
        /// it): its query button (clicked by Enter in the query box) lists only the classes whose number or name holds the
        /// box's text, and a text that none holds empties the list.
        /// </summary>
        [Fact]
        public void ItemClsSelectQueryListsOnlyTheMatchingClasses()
        {
            _site.Sql("insert into t_bd_item_cls (item_clsno, item_clsname, item_flag, display_flag) values ('T7', 'ProbeClsSeven', '0', '1')");
            const string page = "CommonPage/ItemClsSelect.aspx";
            const string query = "UCBaseType=ItemCls&PageName=NULL&HidButtonID=&txtShow=ts&txtNO=tn&txtName=tnm";
            string opened = _site.Get(page, query);
            Assert.Contains("<td>食品</td>", opened);

            string found = _site.PostBackFrom(opened, page, query, "txtQuery=ProbeCls", "hidQuery=hidQuery");
            Assert.Contains("<td>ProbeClsSeven</td>", found);
            Assert.DoesNotContain("<td>食品</td>", found);
            Assert.DoesNotContain("<td>ProbeClsSeven</td>", _site.PostBackFrom(found, page, query, "txtQuery=NoSuchClass", "hidQuery=hidQuery"));
        }

        /// <summary>
        /// The store picker of many choices (CommonPage/BaseMoreSelectAreaEx, type Branch) lists the warehouses, each under
        /// its row number with its number and name, and with 按区域 (cbArea) the stores with their areas.
        /// </summary>
        [Fact]
        public void BaseMoreSelectAreaExListsTheBranches()
        {
            const string page = "CommonPage/BaseMoreSelectAreaEx.aspx";
            string opened = _site.Get(page, "type_no=Branch");
            Assert.Contains("</td><td>000101</td><td>一号店仓库</td>", opened);

            Assert.Contains("</td><td>0001</td><td>一号店</td>", _site.PostBackFrom(opened, page, "type_no=Branch", "cbArea=on", "hidQuery=hidQuery"));
        }

        /// <summary>
        /// 部分终止 (CommonPage/ParStopWindow, a promotion plan's goods): lists the plan's goods with their stop state, and its
        /// save stops the checked one only.
        /// </summary>
        [Fact]
        public void ParStopWindowStopsTheCheckedGoods()
        {
            _site.Sql("insert into t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) values ('PS15', 1, 'ITEM', '690000000001', '0')");
            _site.Sql("insert into t_rm_plan_detail (plan_no, row_id, rule_para, rule_val, stop_flag) values ('PS15', 2, 'ITEM', '690000000002', '0')");
            const string page = "CommonPage/ParStopWindow.aspx";
            string opened = _site.Get(page, "plan_no=PS15&protype=I");
            Assert.Contains("<td>690000000001</td><td>1</td><td>矿泉水</td><td>否</td>", opened);
            Assert.Contains("<td>690000000002</td>", opened);

            _site.PostBackFrom(opened, page, "plan_no=PS15&protype=I", "gvItemList$ctl02$cbitem=on", "btnSave=btnSave");

            var rows = new System.Data.DataTable();
            using (var adapter = new SqlDataAdapter("select rule_val, stop_flag from t_rm_plan_detail where plan_no = 'PS15' order by rule_val", _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            Assert.Equal("1", rows.Rows[0]["stop_flag"].ToString());
            Assert.Equal("0", rows.Rows[1]["stop_flag"].ToString());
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
