using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Enterprise.Tests.Shared;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// The system and base-data pages (ProCode_Adm_*, ProCode_Bas_*) through their own server-side methods, as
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
                Assert.Equal("{success:false,msg:'角色为空!'}", page.SaveRights(" ", "A102_grant1", ""));

                EVMETOR.ISHOP4.DAL.DBHelper.ExecuteSql("insert into t_sys_role (role_id, role_name, branch, memo) values ('T16', '店长', '0000', '')");
                Assert.Equal("1", page.IsHaveRole("T16"));
                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_grant1,A102_grant3", "A102_grant2"));
                DataRow grant = Grant("T16", "A102");
                Assert.Equal("1", grant["grant1"].ToString());
                Assert.Equal("0", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());

                Assert.Equal("{success:true}", page.SaveRights("T16", "A102_grant2", "A102_grant1"));
                grant = Grant("T16", "A102");
                Assert.Equal("0", grant["grant1"].ToString());
                Assert.Equal("1", grant["grant2"].ToString());
                Assert.Equal("1", grant["grant3"].ToString());
            });
        }
    }
    /// <summary>The base-data pages requested as the browser asks for them (markup, postbacks).</summary>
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

        /// <summary>操作员 (OperatorDetail): opened to edit an operator saved with store 0000 and its 区域, it shows 区域 with its name.</summary>
        [Fact]
        public void OperatorDetailShowsTheAreaWithItsName()
        {
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Adm/OperatorDetail.aspx", "menuId=A101", "txtOperatorID=8174", "txtOperatorName=Tester74",
                "txtRole$txtNO=001", "txtBranchNo$txtNO=0000", "txtBranchArea$txtNO=01", "btnSave=btnSave"));
            Assert.Contains("value=\"[01]华东区\" name=\"txtBranchArea$txtShow\"", _site.Get("ProCode/Adm/OperatorDetail.aspx", "menuId=A101&type=3&OperatorId=8174"));
        }

        /// <summary>操作员 (OperatorDetail): operator 1001, saved, keeps every one of the eight 移动终端 rights, 销售走势 too.</summary>
        [Fact]
        public void OperatorDetailKeepsEveryPhoneRightOfTheFirstOperator()
        {
            Assert.Contains("保存成功！", _site.PostBack("ProCode/Adm/OperatorDetail.aspx", "menuId=A101&type=3&OperatorId=1001", "btnSave=btnSave"));
            Assert.Equal("11111111", (string)_site.Scalar("SELECT mobile_grant FROM t_sys_operator WHERE oper_id = '1001'"));
        }

        /// <summary>
        /// 单据设置 (SheetSetting): a scale-barcode prefix that is not two characters is refused with the page's message and
        /// nothing is saved; a good one is saved as the system value and shown when the page is opened again.
        /// </summary>
        [Fact]
        public void SheetSettingSavesTheScalePrefix()
        {
            const string page = "ProCode/Adm/SheetSetting.aspx";
            Assert.Contains("电子秤条码标识长度必须为2位!", _site.PostBack(page, "menuId=A1", "ctl00$CPHSettingDetail$txtFreshNo=2", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            Assert.DoesNotContain("value=\"2\" name=\"ctl00$CPHSettingDetail$txtFreshNo\"", _site.Get(page, "menuId=A1"));

            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=A1", "ctl00$CPHSettingDetail$txtFreshNo=27", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            Assert.Contains("value=\"27\" name=\"ctl00$CPHSettingDetail$txtFreshNo\"", _site.Get(page, "menuId=A1"));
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
                _site.PostBack(page, "menuId=B2", "ctl00$MPContent$txtCodeID=1", "ctl00$MPContent$txtCodeName=AreaSeven", "ctl00$MPContent$btnSave=btnSave"));

            string saved = _site.PostBack(page, "menuId=B2", "ctl00$MPContent$txtCodeID=Q7", "ctl00$MPContent$txtCodeName=AreaSeven", "ctl00$MPContent$btnSave=btnSave");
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
                _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtCodeID=99", "ctl00$MPContent$txtCodeName=TestCodeNine", "ctl00$MPContent$btnSave=btnSave"));

            string saved = _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtCodeID=T7", "ctl00$MPContent$txtCodeName=TestCodeSeven", "ctl00$MPContent$btnSave=btnSave");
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
                _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtCodeID=T7", "ctl00$MPContent$txtCodeName=TestCodeOther", "ctl00$MPContent$btnSave=btnSave"));
        }

        /// <summary>
        /// 角色管理 (Role): choosing the administrators' role in the tree shows each page of the first module with the rights
        /// that the page has, ticked as the role holds them, and no box for a right the page lacks.
        /// </summary>
        [Fact]
        public void RoleShowsTheRightsOfTheChosenRole()
        {
            const string page = "ProCode/Adm/Role.aspx";
            string node = Regex.Match(_site.Get(page, "menuId=A1"), @"__doPostBack\(&#39;ctl00\$MPContent\$TVRoles&#39;,&#39;([^&]*)&#39;\)[^>]*>\[001\]").Groups[1].Value;
            string shown = _site.PostBack(page, "menuId=A1", "__EVENTTARGET=ctl00$MPContent$TVRoles", "__EVENTARGUMENT=" + node);
            Assert.Matches("rid=\"1101_grant2\"[^>]*checked", shown);
            Assert.DoesNotContain("1101_grant3", shown);
        }

        /// <summary>
        /// 角色管理 (Role): a new role of the kind 自营店 is saved and shown in the role tree under that kind; its code a
        /// second time is refused with the page's message.
        /// </summary>
        [Fact]
        public void RoleSavesANewRoleUnderItsKind()
        {
            const string page = "ProCode/Adm/Role.aspx";
            Assert.Contains("角色新增成功", _site.PostBack(page, "menuId=A1", "ctl00$MPContent$txtRoleNO=R6", "ctl00$MPContent$txtRoleName=RoleSix", "ctl00$MPContent$radioBranch=3", "ctl00$MPContent$btnSave=btnSave"));
            Assert.Matches(@"&#39;\)[^>]*>自营店<(?s:.*)\[R6\]RoleSix", _site.Get(page, "menuId=A1"));
            Assert.Contains("存在相同编码的角色，请重新输入！",
                _site.PostBack(page, "menuId=A1", "ctl00$MPContent$txtRoleNO=R6", "ctl00$MPContent$txtRoleName=RoleOther", "ctl00$MPContent$radioBranch=3", "ctl00$MPContent$btnSave=btnSave"));
        }

        /// <summary>角色管理 (Role): 删除 deletes a role no operator holds, and refuses 001, which operator 1001 holds.</summary>
        [Fact]
        public void RoleDeletesOnlyARoleNoOperatorHolds()
        {
            const string page = "ProCode/Adm/Role.aspx";
            _site.Sql("insert into t_sys_role (role_id, role_name, branch) values ('R67', 'RoleFree', '3')");
            Assert.Contains("角色删除成功！", _site.PostBack(page, "menuId=A1", "ctl00$MPContent$hidRolesNo=R67", "ctl00$MPContent$btnDelect=删除"));
            Assert.DoesNotContain("[R67]", _site.Get(page, "menuId=A1"));
            Assert.Contains("该角色已经分配用户，不允许删除！", _site.PostBack(page, "menuId=A1", "ctl00$MPContent$hidRolesNo=001", "ctl00$MPContent$btnDelect=删除"));
        }

        /// <summary>
        /// 机构 (StoreDetail, StoreInfo): a new store is saved; a warehouse added under it is saved and a second one with
        /// its number is refused with the page's message; StoreInfo's query lists the warehouse.
        /// </summary>
        [Fact]
        public void StoreDetailSavesAStoreAndItsWarehouse()
        {
            const string page = "ProCode/Bas/StoreDetail.aspx";
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=B1&type=", "txtbranch_no=0016", "txtbranch_name=StoreSixteen", "btnInsert=btnInsert"));
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=B1&type=0016", "txtbranch_no=02", "txtbranch_name=WarehouseSixteen", "btnInsert=btnInsert"));
            Assert.Contains("已存在此分店编码，请重新输入！",
                _site.PostBack(page, "menuId=B1&type=0016", "txtbranch_no=02", "txtbranch_name=WarehouseOther", "btnInsert=btnInsert"));
            Assert.Contains("WarehouseSixteen", _site.PostBack("ProCode/Bas/StoreInfo.aspx", "menuId=B1", "ctl00$MPContent$btnQuery=btnQuery"));
        }

        /// <summary>
        /// 供应商资料 (Pur SupplierInput): 复制 on a supplier opens a copy of it (found by its number, not its mnemonic code),
        /// which keeps its contact.
        /// </summary>
        [Fact]
        public void SupplierInputCopiesTheSupplier()
        {
            _site.Sql("insert into t_bd_supcust_info (supcust_no, supcust_flag, sup_name, sub_no, sup_man, display_flag) values ('S9801', 'S', '供应商9801', 'GYS9801', 'Man9801', '1')");
            const string page = "ProCode/Pur/SupplierInput.aspx";
            string moved = HttpUtility.HtmlDecode(_site.PostBack(page, "menuId=2102&item_no=S9801&supFlag=S&type=3&Refreshid=", "btnCopy=复制"));
            string copy = _site.Get(page, Regex.Match(moved, "SupplierInput\\.aspx\\?([^\"]+)").Groups[1].Value);
            Assert.Contains("复制新增", copy);
            Assert.Contains("value=\"Man9801\"", copy);
        }

        /// <summary>
        /// 机构 (StoreInfo): a store with two warehouses is refused with the page's message; once one warehouse is deleted,
        /// the store is deleted with the other.
        /// </summary>
        [Fact]
        public void StoreInfoDeletesAStoreWithItsWarehouse()
        {
            const string detail = "ProCode/Bas/StoreDetail.aspx", page = "ProCode/Bas/StoreInfo.aspx";
            Assert.Contains("保存成功！", _site.PostBack(detail, "menuId=B1&type=", "txtbranch_no=0017", "txtbranch_name=StoreSeventeen", "btnInsert=btnInsert"));
            Assert.Contains("保存成功！", _site.PostBack(detail, "menuId=B1&type=0017", "txtbranch_no=02", "txtbranch_name=WarehouseTwo", "btnInsert=btnInsert"));
            Assert.Contains("机构[0017]下存在多个仓库，不能删除！", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$hidClsNo=0017", "__EVENTTARGET=ctl00$MPContent$btnDelete"));
            Assert.Contains("删除成功！", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$hidClsNo=001702", "__EVENTTARGET=ctl00$MPContent$btnDelete"));
            Assert.Contains("删除成功！", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$hidClsNo=0017", "__EVENTTARGET=ctl00$MPContent$btnDelete"));
            Assert.DoesNotContain("StoreSeventeen", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$btnQuery=btnQuery"));
        }

        /// <summary>
        /// 货架货位 (ItemPlaceDetail): a shelf of a warehouse is saved and a second one with its number refused with the
        /// page's message; a level under the shelf is saved, and each is shown when opened to edit.
        /// </summary>
        [Fact]
        public void ItemPlaceDetailSavesAShelfAndALevel()
        {
            const string page = "ProCode/Bas/ItemPlaceDetail.aspx";
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=B1&type=000101", "txtplace_no=S6", "txtplace_name=ShelfSix", "btnInsert=btnInsert"));
            Assert.Contains("已存在此编码，请重新输入！",
                _site.PostBack(page, "menuId=B1&type=000101", "txtplace_no=S6", "txtplace_name=ShelfOther", "btnInsert=btnInsert"));
            Assert.Contains("保存成功！", _site.PostBack(page, "menuId=B1&type=000101S6", "txtplace_no=01", "txtplace_name=LevelSix", "btnInsert=btnInsert"));
            Assert.Contains("value=\"ShelfSix\"", _site.Get(page, "menuId=B1&place_no=000101S6"));
            Assert.Contains("value=\"LevelSix\"", _site.Get(page, "menuId=B1&place_no=000101S601"));
        }

        /// <summary>
        /// 证照类型 (ItemLicenceType): the editor opened by the list's 新增 saves a new kind and refuses its number a second
        /// time with the page's message; the list shows the kind.
        /// </summary>
        [Fact]
        public void ItemLicenceTypeSavesANewKind()
        {
            string editor = Regex.Match(_site.PostBack("ProCode/Bas/ItemLicenceType.aspx", "menuId=B1", "__EVENTTARGET=ctl00$MPContent$btnInsert"),
                @"ItemLicenceTypeInput\.aspx\?(menuId=B1&type=\d+)").Groups[1].Value;
            const string page = "ProCode/Bas/ItemLicenceTypeInput.aspx";
            Assert.Contains("保存成功!", _site.PostBack(page, editor, "txtTypeNo=L6", "txtTypeName=LicenceSix", "btnSave=btnSave"));
            Assert.Contains("类型编号已存在，请重新输入！", _site.PostBack(page, editor, "txtTypeNo=L6", "txtTypeName=LicenceSix", "btnSave=btnSave"));
            Assert.Contains("LicenceSix", _site.PostBack("ProCode/Bas/ItemLicenceType.aspx", "menuId=B1", "ctl00$MPContent$btnQuery=btnQuery"));
        }

        /// <summary>证照类型 (ItemLicenceTypeInput): a kind whose name holds a quote is opened and saved again unchanged.</summary>
        [Fact]
        public void ItemLicenceTypeKeepsAQuotedNameWhenSavedAgain()
        {
            _site.Sql("INSERT INTO t_bd_licence_type (type_no, type_name, memo) VALUES ('L7', 'Licence''Seven', '')");
            Assert.Contains("保存成功!", _site.PostBack("ProCode/Bas/ItemLicenceTypeInput.aspx", "menuId=B1&type=1&type_no=L7", "btnSave=btnSave"));
            Assert.Equal("Licence'Seven", _site.Scalar("select type_name from t_bd_licence_type where type_no = 'L7'"));
        }

        /// <summary>
        /// 货号修改 (ItemNoUpdate): an item with sheets keeps its number, with the page's message; a new item's number is
        /// changed.
        /// </summary>
        [Fact]
        public void ItemNoUpdateRenumbersANewItem()
        {
            const string page = "ProCode/Bas/ItemNoUpdate.aspx";
            Assert.Contains("有业务发生，不允许修改！", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtItemNo=690000000001", "ctl00$MPContent$txtItemNew=T6002", "ctl00$MPContent$btnModify=btnModify"));
            _site.Sql("INSERT INTO t_bd_item_info (item_no, item_name, item_subno, item_clsno, main_supcust) VALUES ('T6001', 'ItemSix', 'S6001', '0101', '0001')");
            Assert.Contains("更新为[T6002]成功", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtItemNo=T6001", "ctl00$MPContent$txtItemNew=T6002", "ctl00$MPContent$btnModify=btnModify"));
            Assert.Contains("原货号[T6001] 不存在！", _site.PostBack(page, "menuId=B1", "ctl00$MPContent$txtItemNo=T6001", "ctl00$MPContent$txtItemNew=T6003", "ctl00$MPContent$btnModify=btnModify"));
        }

        /// <summary>
        /// 系统消息 (SystemMsgInput, PublicNotice): a notice to a store that does not exist is refused with the page's
        /// message; one to store 0001 is published and listed by the notice page's query.
        /// </summary>
        [Fact]
        public void SystemMsgInputPublishesANotice()
        {
            const string page = "ProCode/Adm/SystemMsgInput.aspx";
            Assert.Contains("收件门店编号输入错误！",
                _site.PostBack(page, "menuId=A1", "txtTo$txtNO=0077", "msg_subject=NoticeSix", "msg_detail=Hello", "btnSave=btnSave"));
            Assert.Contains("发布成功！", _site.PostBack(page, "menuId=A1", "txtTo$txtNO=0001", "msg_subject=NoticeSix", "msg_detail=Hello", "btnSave=btnSave"));
            Assert.Contains("NoticeSix", _site.PostBack("ProCode/Adm/PublicNotice.aspx", "menuId=A1", "ctl00$MPContent$btnQuery=btnQuery"));
        }

        /// <summary>
        /// 操作员 (Operator): an operator is deleted once, a second delete answers the page's failure, and the system
        /// administrator is refused with the page's message.
        /// </summary>
        [Fact]
        public void OperatorDeletesAnOperatorButNotTheAdministrator()
        {
            const string page = "ProCode/Adm/Operator.aspx";
            _site.Sql("INSERT INTO t_sys_operator (oper_id, oper_name, oper_pw, oper_status, branch_no) VALUES ('8026', 'TesterSix', 'x', '1', '0000')");
            Assert.Contains("删除成功!", _site.PostBack(page, "menuId=A101", "ctl00$MPContent$hidOperatorID=8026", "ctl00$MPContent$btnDelect=btnDelect"));
            Assert.Contains("删除失败!", _site.PostBack(page, "menuId=A101", "ctl00$MPContent$hidOperatorID=8026", "ctl00$MPContent$btnDelect=btnDelect"));
            Assert.Contains("系统管理员不能删除!", _site.PostBack(page, "menuId=A101", "ctl00$MPContent$hidOperatorID=1001", "ctl00$MPContent$btnDelect=btnDelect"));
        }

        /// <summary>
        /// 商品设置 (ItemSetting): the settings are saved and the page opens again without its display failure (the item
        /// class level saved is one of its list's).
        /// </summary>
        [Fact]
        public void ItemSettingSavesAndOpensAgain()
        {
            const string page = "ProCode/Bas/ItemSetting.aspx";
            Assert.Contains("保存成功!", _site.PostBack(page, "menuId=B1", "ctl00$CPHSettingDetail$btnSave=btnSave"));
            string opened = _site.Get(page, "menuId=B1");
            Assert.DoesNotContain("数据展示失败", opened);
            Assert.Matches("<option selected=\"selected\" value=\"\\d\">\\d级</option>", opened);
        }

        /// <summary>
        /// 多规格商品 (WshopMultiUnitInput): the page opened for a 规格 code shows the items of that multi-unit group, and
        /// saving keeps them.
        /// </summary>
        [Fact]
        public void WshopMultiUnitInputShowsAndSavesTheGroup()
        {
            _site.Sql("INSERT INTO t_bd_base_code (type_no, code_id, code_name, memo) VALUES ('GG', 'G6', 'BoxOfSix', '')");
            _site.Sql("INSERT INTO t_bd_item_multi_unit (item_no, item_unit, unit_id, unit_name, memo) VALUES ('690000000002', 'BoxOfSix', 'G6', 'BoxOfSix', '')");
            const string page = "ProCode/Bas/WshopMultiUnitInput.aspx", query = "menuId=B1&item_no=G6";
            Assert.Contains("牙刷", _site.Get(page, query));
            Assert.Contains("保存成功！", _site.PostBack(page, query, "__EVENTTARGET=btnSave"));
            Assert.Contains("牙刷", _site.Get(page, query));
        }

        /// <summary>操作日志 (OperatorLog): a log line is deleted once; deleting it again answers the page's failure.</summary>
        [Fact]
        public void OperatorLogDeletesALine()
        {
            _site.Sql("INSERT INTO t_sys_operator_log (oper_date, oper_id, trans_no, description) VALUES ('2026-12-01', '1001', 'TestLogSix', 'x')");
            var rows = new DataTable();
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter("select flow_id from t_sys_operator_log where trans_no = 'TestLogSix'",
                _site.Server.ConnectionString("CalteNo")))
            {
                adapter.Fill(rows);
            }
            string flow = "ctl00$MPContent$hidFlowId=" + rows.Rows[0][0];
            Assert.Contains("删除成功！", _site.PostBack("ProCode/Adm/OperatorLog.aspx", "menuId=A1", "__EVENTTARGET=ctl00$MPContent$btnDelect", flow));
            Assert.Contains("删除失败！", _site.PostBack("ProCode/Adm/OperatorLog.aspx", "menuId=A1", "__EVENTTARGET=ctl00$MPContent$btnDelect", flow));
        }

        /// <summary>
        /// 会计科目 (AccountingCode): the rows an operator prints are kept for that operator's session; GetPrintObj in
        /// another operator's session finds none of them.
        /// </summary>
        [Fact]
        public void AccountingCodePrintIsNotHandedToAnotherSession()
        {
            string printed = _site.PostBack("ProCode/Bas/AccountingCode.aspx", "menuId=B3", "__EVENTTARGET=ctl00$MPContent$btnPrint");
            Assert.Contains("<script>Print()</script>", printed);

            _site.Run(() =>
            {
                var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
                SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("other", new SessionStateItemCollection(),
                    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
                HttpContext.Current = context;
                try
                {
                    Assert.Null(ProCode_Bas_AccountingCode.GetPrintObj());
                }
                finally
                {
                    HttpContext.Current = null;
                }
            });
        }
    }
}
