using System.IO;
using System.Linq;
using OpenQA.Selenium;
using Xunit;

namespace JalviNo.CalteNo.Web.Tests
{
    /// <summary>
    /// Issues 52 and 53.7: the admin lists 公告管理 (A109), 操作日志 (A105), 操作员停用 (A106), 手机管理(新) (A308) and 系统设置's
    /// 文件管理 (E201) act on the row clicked (or ticked), and their grids have captions, in chromium on the running site;
    /// 手机管理's 生成手机端二维码 shows the site's QR code; 单据设置's and 配送设置's 还原默认 and 数据清理's 保存; 操作员管理's
    /// 新增; 自定义桌面's and 角色管理's 权限复制; 自定义桌面's 系统 menus; 自定义桌面's and 角色管理's 全选.
    /// </summary>
    public class AdmRowsTests : BrowserPageTests, IClassFixture<BrowserPageTests.LoggedInBrowser>
    {
        public AdmRowsTests(LoggedInBrowser logged) : base(logged)
        {
        }

        /// <summary>公告管理: 修改(查看) opens the clicked notice, 删除 removes the ticked one and leaves the other.</summary>
        [Fact]
        public void PublicNoticeOpensTheClickedAndDeletesTheTickedNotice()
        {
            foreach (string subject in new[] { "Notice8A", "Notice8B" })
            {
                Open(root + "ProCode/Adm/SystemMsgInput.aspx?menuId=A109&type_id=&type=1");
                browser.ExecuteScript("_el('txtTo_txtNO').value = '0001';");
                Type("msg_subject", subject);
                Type("msg_detail", "Hello");
                Assert.Equal("发布成功！", Press("btnSave"));
            }
            Open(root + "ProCode/Adm/PublicNotice.aspx?menuId=A109");
            Assert.Contains("主题 发布门店", Rows("gvMsg", "Notice8A"));
            ChooseRow("gvMsg", "Notice8B");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("Notice8B", Wait(() => Field("msg_subject").GetAttribute("value")));
            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Adm/PublicNotice.aspx?menuId=A109");
            Click(Row("gvMsg", "Notice8A").FindElement(By.CssSelector("input[type=checkbox]")));
            Assert.Equal("确定要删除吗？", Press("btnDelete"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Assert.Contains("Notice8B", Rows("gvMsg", "Notice8A", true));
        }

        /// <summary>操作日志: 删除 removes the clicked entry (one 打印设置's 保存 wrote) and no other.</summary>
        [Fact]
        public void OperatorLogDeletesTheClickedEntry()
        {
            Open(root + "ProCode/Adm/PrintSetting.aspx?menuId=E201");
            Assert.Equal("保存成功！", Press("btnSave"));
            Open(root + "ProCode/Adm/OperatorLog.aspx?menuId=A105");
            Type("txtDescription", "打印自动换");
            Click(Field("btnQuery"));
            Assert.Contains("流水号 操作日期", Rows("gvRpt", "是否启用打印自动换行"));
            ChooseRow("gvRpt", "是否启用打印自动换行");
            Assert.Equal("确定要删除吗？", Press("btnDelect"));
            Assert.Equal("删除成功！", Wait(() => Alert()));
            Assert.Contains("是否启用打印自动换页", Rows("gvRpt", "是否启用打印自动换行", true));
        }

        /// <summary>操作员停用: 踢出 ends the clicked login (a till's, 101_till_login.sql) and logs it.</summary>
        [Fact]
        public void OperatorStopKicksOutTheClickedLogin()
        {
            Open(root + "ProCode/Adm/OperatorStop.aspx?menuId=A106");
            Click(Field("btnQuery"));
            Assert.Contains("登录标识 操作员编码", Rows("gvRpt", "POS-H8"));
            ChooseRow("gvRpt", "POS-H8");
            Assert.Equal("确定要删除吗？", Press("btnDelect"));
            Assert.Equal("踢出成功！", Wait(() => Alert()));
            Rows("gvRpt", "POS-H8", true);
            Assert.Equal("0", Sql("select count(*) from t_sys_connection where ip_addr = 'POS-H8'"));
            Assert.Contains("被踢账号分店：0001", Sql("select description from t_sys_operator_log where trans_no = '后台踢账号'"));
        }

        /// <summary>手机管理(新): 修改 opens the clicked picture, 删除 removes it and leaves the other.</summary>
        [Fact]
        public void MobileAdm2OpensAndDeletesTheClickedPicture()
        {
            foreach (string name in new[] { "Pic8A", "Pic8B" })
            {
                Open(root + "ProCode/Adm/MobileAdmPictureEdit.aspx?menuId=A308&item_no=&supFlag=C&type=1");
                Type("txtName", name);
                Assert.Equal("保存成功", Press("btnSave"));
            }
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
            Click(Field("tabSet"));
            Assert.Contains("名称 位置", Rows("gvOrderList", "Pic8B"));
            ChooseRow("gvOrderList", "Pic8B");
            Click(Field("btnModify"));
            IntoLayer();
            Assert.Equal("Pic8B", Wait(() => Field("txtName").GetAttribute("value")));
            browser.SwitchTo().DefaultContent();
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
            Click(Field("tabSet"));
            ChooseRow("gvOrderList", "Pic8B");
            Assert.Equal("删除成功", Press("btnDelete"));
            Assert.Contains("Pic8A", Rows("gvOrderList", "Pic8B", true));
        }

        /// <summary>手机管理: 生成手机端二维码 writes the QR code of the address under PhoneWeb/image and shows it.</summary>
        [Fact]
        public void MobileAdmShowsTheQrCodeItMade()
        {
            Open(root + "ProCode/Adm/MobileAdm.aspx?menuId=A307");
            Reloads(() => Click(Field("btnDownload")));
            Assert.Equal(165L, Wait(() => browser.ExecuteScript("var i = document.getElementById('imgMobile'); return i && i.complete ? i.naturalWidth : null;")));
        }

        /// <summary>手机管理(新): 生成APP下载二维码 with an address outside phoneweb2 answers that the address cannot be cut.</summary>
        [Fact]
        public void MobileAdm2AppCodeOfAnAddressWithoutThePhonePagesIsRefused()
        {
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
            browser.ExecuteScript("arguments[0].value = 'http://127.0.0.1/shop/';", Field("txtWWW"));
            Reloads(() => Click(Field("btnApp")));
            Assert.Equal("激活失败，原因：网址截取失败！", Field("lblAppMessage").Text);
        }

        /// <summary>文件管理: a file uploaded with 上传 is listed, and 删除 removes the clicked one.</summary>
        [Fact]
        public void ChangeFilesDeletesTheClickedFile()
        {
            Open(root + "ProCode/Adm/SystemSetting.aspx?menuId=E201");
            Click(Field("btnChangeFiles"));
            string file = Path.Combine(Path.GetTempPath(), "h8file.txt");
            File.WriteAllText(file, "h8");
            Click(Wait(() => Field("btnUpload3")));
            IntoLayer();
            Wait(() => browser.FindElement(By.CssSelector("input[type=file]"))).SendKeys(file);
            Assert.Equal("上传成功！", Press("btnUpload"));
            browser.SwitchTo().DefaultContent();

            Open(root + "ProCode/Adm/ChangeFiles.aspx?menuId=E201&pageType=ChangeFiles&FromFlg=S");
            Assert.Contains("文件名 修改时间", Rows("gvFileList", "h8file.txt"));
            ChooseRow("gvFileList", "h8file.txt");
            Assert.Equal("删除成功!", Press("btnDelete"));
            Rows("gvFileList", "h8file.txt", true);
        }

        /// <summary>数据接口查询: the grid shows its captions, not the query's column names.</summary>
        [Fact]
        public void DIInformationQueryShowsCaptions()
        {
            Open(root + "ProCode/Adm/DIInformationQuery.aspx?menuId=A309");
            Assert.Contains("单号 凭证号 出货门店编码", Rows("gvRpt", "单号"));
        }

        /// <summary>
        /// 单据设置's and 配送设置's 还原默认 store the defaults (电子秤条码标识 23 back to 22, 总部可直接为门店完成出入库调货 back
        /// to 不启用, also on reopening) and log the reset in 操作日志, with no script error.
        /// </summary>
        [Fact]
        public void SettingResetsAreKeptAndLogged()
        {
            browser.Manage().Logs.GetLog(LogType.Browser); // the class's earlier tests' messages
            Open(root + "ProCode/Adm/SheetSetting.aspx?menuId=E201&pageType=SheetSetting&FromFlg=S");
            Type("txtFreshNo", "23");
            Assert.Equal("保存成功!", SaveResetAndReopen("ProCode/Adm/SheetSetting.aspx?menuId=E201&pageType=SheetSetting&FromFlg=S"));
            Assert.Equal("22", Field("txtFreshNo").GetAttribute("value"));

            Open(root + "ProCode/Dcm/DeliverySetting.aspx?menuId=5102");
            Click(Field("rdoDcmInOutY"));
            Assert.Equal("保存成功!", SaveResetAndReopen("ProCode/Dcm/DeliverySetting.aspx?menuId=5102"));
            Assert.True(Field("rdoDcmInOutN").Selected);
            AssertNoScriptError();

            Open(root + "ProCode/Adm/OperatorLog.aspx?menuId=A105");
            Type("txtDescription", "还原默认");
            Click(Field("btnQuery"));
            Assert.Contains("配送设置还原默认", Rows("gvRpt", "单据设置还原默认"));
        }

        /// <summary>
        /// 采购设置's, 商品设置's, 批发设置's and 会员设置's 还原默认 store the defaults: a changed 采购订单有效天数, 商品货号精确查询长度,
        /// 批发订单有效天数 and 生日会员提醒天数 are back to 30, 13, 30 and 0 on reopening.
        /// </summary>
        [Theory]
        [InlineData("ProCode/Pur/PurchaseSetting.aspx?menuId=3104", "txtSheetDate", "30")]
        [InlineData("ProCode/Bas/ItemSetting.aspx?menuId=1110", "txtItemNoPreciseLength", "13")]
        [InlineData("ProCode/Wsm/WholesaleSetting.aspx?menuId=7104", "txtSheetDate", "30")]
        [InlineData("ProCode/Vip/VipSetting.aspx?menuId=6103", "txtVipBrith", "0")]
        public void MoreSettingResetsAreKept(string page, string box, string kept)
        {
            Open(root + page);
            Type(box, "12");
            SaveResetAndReopen(page);
            Assert.Equal(kept, Field(box).GetAttribute("value"));
        }

        /// <summary>在库设置's 还原默认 stores the defaults: a saved 盘点单/商品指定库存行数 是 is 否 on reopening.</summary>
        [Fact]
        public void StockSettingResetIsKept()
        {
            Open(root + "ProCode/Stm/StockSetting.aspx?menuId=9101");
            Click(Field("rdoPDorZCbyHeadY"));
            Assert.Equal("保存成功!", SaveResetAndReopen("ProCode/Stm/StockSetting.aspx?menuId=9101"));
            Assert.True(Field("rdoPDorZCbyHeadN").Selected);
        }

        /// <summary>A settings page's 保存 (its answer is returned), then its 还原默认, then the page opened again.</summary>
        private string SaveResetAndReopen(string page)
        {
            string saved = Press("btnSave");
            Assert.Equal("还原默认成功！", Press("btnDefault"));
            Open(root + page);
            return saved;
        }

        /// <summary>数据清理's 保存: no script error, and each row's day box is open only while the row is ticked.</summary>
        [Fact]
        public void CleanDataSaveLeavesTheDayBoxesWithTheirTicks()
        {
            browser.Manage().Logs.GetLog(LogType.Browser); // the class's earlier tests' messages
            Open(root + "ProCode/Adm/CleanData.aspx?menuId=A110");
            Reloads(() => Click(Field("ckSysLog")));
            Assert.True(Field("txtDate5").Enabled);
            Assert.Equal("保存成功！", Press("btnSave"));
            Assert.False(Field("ckSysLog").Selected || Field("txtDate5").Enabled);
            AssertNoScriptError();
        }

        /// <summary>
        /// 操作员管理's 新增: a role other than 001 picked (the page then sets its store type) and store 0000 picked fill 区域;
        /// the operator is saved, and 角色管理 then refuses to delete that role.
        /// </summary>
        [Fact]
        public void NewOperatorTakesAPickedRoleAndStore()
        {
            Sql("insert into t_sys_role (role_id, role_name, branch) values ('R70', 'RoleSeventy', '1')");
            Open(root + "ProCode/Adm/OperatorDetail.aspx?menuId=A101&OperatorId=&setMess=&type=1");
            Reloads(() => PickCode("txtRole", "R70"));
            Reloads(() => PickCode("txtBranchNo", "0000"));
            Assert.Equal("[01]华东区", Value("txtBranchArea_txtShow"));
            Type("txtOperatorID", "Z209");
            Type("txtOperatorName", "OperZ");
            Type("txtOperatorPwd", "1234");
            Assert.Equal("保存成功！", Press("btnSave"));

            Open(root + "ProCode/Adm/Role.aspx?menuId=A102");
            Reloads(() => Click(browser.FindElement(By.PartialLinkText("[R70]"))));
            Assert.Equal("该角色已经分配用户，不允许删除！", Press("btnDelect"));
        }

        /// <summary>
        /// 自定义桌面's 权限复制: its layer lists the other roles of the kind, a row's click picks one, and a pick goes with the
        /// layer's 关闭 (保存 then asks for one); 保存 gives the role chosen in the tree the picked role's 自定义 ticks.
        /// </summary>
        [Fact]
        public void CustomizeCopiesThePickedRolesTicks()
        {
            Sql("insert into t_sys_role (role_id, role_name, branch) values ('R741', 'RoleFrom', '3'); insert into t_sys_role (role_id, role_name, branch) values ('R742', 'RoleTo', '3'); "
                + "insert into t_sys_role_grant (role_id, menu_id, grant0) values ('R741', '1101', '1'); "
                + "insert into t_sys_customize_grant (role_id, menu_id, grant0) values ('R741', '1101', '1'); insert into t_sys_customize_grant (role_id, menu_id, grant0) values ('R741', '1102', '0')");
            Open(root + "ProCode/Adm/Customize.aspx?menuId=A108");
            Reloads(() => Click(browser.FindElement(By.PartialLinkText("[R742]"))));
            Reloads(() => Click(Field("btnGrintCoty")));
            ChooseRow("gvRoleGrant", "R741");
            Reloads(() => Click(Field("btnCopyClose")));
            Assert.False(Field("pnlCopy").Displayed);
            Reloads(() => Click(Field("btnGrintCoty")));
            Assert.Equal("请先选择一条记录！", Press("btnCopySave"));
            ChooseRow("gvRoleGrant", "R741");
            Assert.Equal("复制权限成功", Press("btnCopySave"));
            Assert.Equal("2", Sql("select count(*) from t_sys_customize_grant where role_id = 'R742'"));
            Assert.Equal("1", Sql("select grant0 from t_sys_customize_grant where role_id = 'R742' and menu_id = '1101'"));
        }

        /// <summary>Opens the rights page (ProCode/Adm/page), chooses the role in its tree and the module in 模块.</summary>
        private void OpenRoleModule(string page, string role, string module)
        {
            Open(root + "ProCode/Adm/" + page);
            Reloads(() => Click(browser.FindElement(By.PartialLinkText("[" + role + "]"))));
            Reloads(() => browser.ExecuteScript("arguments[0].value = arguments[1]; arguments[0].dispatchEvent(new Event('change'));", Field("ddlMoudle"), module));
        }

        /// <summary>
        /// 自定义桌面: the module 系统 (A000) opens its menus, whose boxes the page builds anew on each load; a 系统 menu ticked and
        /// saved with 权限保存 shows ticked when the role is chosen again.
        /// </summary>
        [Fact]
        public void CustomizeSavesASystemMenuTicked()
        {
            Sql("insert into t_sys_role (role_id, role_name, branch) values ('R771', 'RoleDesk', '3')");
            System.Action openSystemMenus = () => OpenRoleModule("Customize.aspx?menuId=A108", "R771", "A000");
            openSystemMenus();
            IWebElement box = browser.FindElement(By.CssSelector("input[groupI='A101']"));
            Assert.False(box.Selected);
            Click(box);
            Assert.Equal("权限保存成功！", Press("btnSaves"));
            Assert.Equal("1", Sql("select grant0 from t_sys_customize_grant where role_id = 'R771' and menu_id = 'A101'"));
            openSystemMenus();
            Assert.True(browser.FindElement(By.CssSelector("input[groupI='A101']")).Selected);
        }

        /// <summary>
        /// 自定义桌面's and 角色管理's 全选 ticks every box of the module shown, and unticked clears them; ticked again, 权限保存
        /// stores every menu shown.
        /// </summary>
        [Fact]
        public void TickAllTicksEveryMenuShownAndSavesThem()
        {
            Sql("insert into t_sys_role (role_id, role_name, branch) values ('R801', 'RoleAll', '3')");
            foreach (var page in new[] { new[] { "Customize.aspx?menuId=A108", "A000", "t_sys_customize_grant" }, new[] { "Role.aspx?menuId=A102", "1000", "t_sys_role_grant" } })
            {
                OpenRoleModule(page[0], "R801", page[1]);
                System.Func<bool[]> boxes = () => browser.FindElements(By.CssSelector("[id$='divRight'] input[type=checkbox]:not([disabled])")).Select(b => b.Selected).ToArray();
                Assert.DoesNotContain(true, boxes());
                Field("cbAll").Click();
                Assert.DoesNotContain(false, boxes());
                Field("cbAll").Click();
                Assert.DoesNotContain(true, boxes());
                Field("cbAll").Click();
                int menus = browser.FindElements(By.CssSelector("[id$='divRight'] input[groupI]:not([rid]):not([disabled])")).Count;
                Assert.Equal("权限保存成功！", Press("btnSaves"));
                Assert.Equal(menus.ToString(), Sql("select count(*) from " + page[2] + " where role_id = 'R801' and grant0 = '1' and menu_id <> '" + page[1] + "'"));
            }
        }

        /// <summary>角色管理's 权限复制: the layer's list picks one role, the last clicked, whose rights 保存 gives the role chosen in the tree.</summary>
        [Fact]
        public void RoleCopyTakesTheOneRolePicked()
        {
            Sql("insert into t_sys_role (role_id, role_name, branch) values ('R743', 'RoleOne', '5'); insert into t_sys_role (role_id, role_name, branch) values ('R744', 'RoleTwo', '5'); "
                + "insert into t_sys_role (role_id, role_name, branch) values ('R745', 'RoleThree', '5'); "
                + "insert into t_sys_role_grant (role_id, menu_id, grant0) values ('R743', '1101', '1'); insert into t_sys_role_grant (role_id, menu_id, grant0) values ('R744', '1102', '1')");
            Open(root + "ProCode/Adm/Role.aspx?menuId=A102");
            Reloads(() => Click(browser.FindElement(By.PartialLinkText("[R745]"))));
            Reloads(() => Click(Field("btnGrintCoty")));
            ChooseRow("gvRoleGrant", "R743");
            ChooseRow("gvRoleGrant", "R744");
            Assert.Equal("R744", Field("hidSelectRoleId").GetAttribute("value"));
            Assert.Equal("复制权限成功", Press("btnCopySave"));
            Assert.Equal("1102", Sql("select menu_id from t_sys_role_grant where role_id = 'R745'"));
            Assert.Equal("1", Sql("select count(*) from t_sys_role_grant where role_id = 'R745'"));
        }

        /// <summary>手机管理(新): 查询 lists the pictures whose name holds the keyword typed, and not the others.</summary>
        [Fact]
        public void MobileAdm2QueryListsThePicturesOfTheKeyword()
        {
            Sql("insert into t_bd_phone_pitures (Id, name, position, sort) values ('P45A', 'Pic45A', '1', 1); "
                + "insert into t_bd_phone_pitures (Id, name, position, sort) values ('P45B', 'Pic45B', '1', 2)");
            Open(root + "ProCode/Adm/MobileAdm2.aspx?menuId=A308");
            Click(Field("tabSet"));
            Type("txtItemNo", "Pic45B");
            Reloads(() => Click(Field("btnQuery")));
            Assert.DoesNotContain("Pic45A", Rows("gvOrderList", "Pic45B"));
        }
    }
}
