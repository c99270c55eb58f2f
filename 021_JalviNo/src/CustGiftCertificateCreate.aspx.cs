/*
 * Lists customer gift certificates and lets the operator filter them by a tree of certificate
 * classes and certificate types, then create, batch-create, change status, delete and print them.
 * On first load the page builds the tree and applies the stored grid column settings.
 * GetConditions turns the search box, the status checkbox and the tree selection into one filter
 * dictionary, which both grid binding and printing use. The ticked rows travel as a
 * comma-separated list in hidGiftNo, which delete, modify and row binding all read. SaveData,
 * GetGiftInfo and LoadSendBranchList are called from client script through AjaxPro and return
 * strings that the page script parses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;

public partial class ProCode_Prc_CustGiftCertificateCreate : BasePage
{
    /// <summary>
    /// Each request gets new business-layer instances. The tree, list, save and lookup code all
    /// share these two.
    /// </summary>
    RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    RMGiftCertClsBll _giftCertClsBll = new RMGiftCertClsBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The search box counts as empty while it still holds this hint text, which is shown grey.
        // GetConditions compares against the same literal, so the two strings must change
        // together.
        if (txtCertNo.Text == "关键字可输入礼券号码、客户ID进行查询")
        {
            txtCertNo.ForeColor = Color.Silver;
        }
        else
        {
            txtCertNo.ForeColor = Color.Black;
        }
        // Runs on every request so the client-side AjaxPro proxies for the methods marked
        // AjaxMethodAttribute are always registered.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_CustGiftCertificateCreate), this.Page);
        if (!IsPostBack)
        {
            // Pressing Enter (key code 13) in the search box clicks the query button instead of
            // submitting the form some other way.
            txtCertNo.Attributes.Add("onkeydown", "if(event.keyCode==13) document.all." + btnQuery.ClientID + ".click();");
            // The root node's text is the all-certificates label, and its value is empty.
            // GetConditions recognises the root by this text and then applies no tree filter.
            BindTree("所有礼券");
            //初始化 动态列设置
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
            gvList.DataTableBing();
            txtBranchInput.Text = GVar.LoginBranchName;

            // Unticks every checkbox on the first render, matching hidGiftNo, which starts empty.
            RegisterJs2("clearCHeck", "$('input:checkbox').attr('checked',false)", Page);
        }
        // These hidden values are rewritten on every request, postbacks included, so they always
        // carry the current login branch, operator name and time.
        hidNewBranchName.Text = GVar.LoginBranchName;
        hidNewOperId.Text = GVar.OperName;
        hidNewOperDate.Text = PubClass.FormatDate(DateTime.Now);
        RegisterJs2("divHegith", "SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvList', 'SheetDetailDiv')", Page);//设置初始化时的表头
    }
    /// <summary>
    /// 绑定树形控件
    /// </summary>
    private void BindTree(string ddlValue)
    {
        TVVipType.Nodes.Clear();
        TreeNode root = new TreeNode(ddlValue, "");
        root.Expanded = true;
        TVVipType.Nodes.Add(root);

        // An empty parent number selects the top-level classes. Each of them is expanded
        // recursively by AddChilNode.
        DataTable dt = _giftCertClsBll.SelectByParentNo("");
        TreeNode tn;

        bool hasSel = false;//判断是否有选中的相应的节点 

        foreach (DataRow r in dt.Rows)
        {
            tn = new TreeNode();
            tn.Text = r["cert_clsname"].ToString();
            tn.Value = r["cert_clsno"].ToString().Trim();
            tn.Expanded = false;
            AddChilNode(tn, dt, hasSel, ddlValue);
            root.ChildNodes.Add(tn);
        }
    }

    /// <summary>
    /// Ignores the table passed in and queries the children of fnode again. It adds and recurses
    /// into only the rows whose cert_parent equals fnode's value, so a class tree of any depth is
    /// built one query per node.
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        dt = _giftCertClsBll.SelectByParentNo(fnode.Value);
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow r in dt.Rows)
            {
                if (fnode.Value.Equals(r["cert_parent"].ToString().Trim()))
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = r["cert_clsname"].ToString().Trim();
                    tn.Value = r["cert_clsno"].ToString().Trim();
                    // The recursion runs before the child is attached, so each subtree is complete
                    // when it joins the tree.
                    AddChilNode(tn, dt, false, selNode);
                    fnode.ChildNodes.Add(tn);
                    tn.Expanded = false;
                    // A class node is expanded when selNode is six characters long and starts with
                    // that node's value, and the value is four characters or fewer. Example: for
                    // selNode "010203", nodes "01" and "0102" expand, but "010203" itself does
                    // not. BindTree passes a four-character label, so this never holds from that
                    // call.
                    if (selNode.Trim() != "" && selNode.StartsWith(tn.Value.Trim()) && tn.Value.Trim().Length <= 4 && selNode.Trim().Length == 6)
                    {
                        tn.Expanded = true;
                    }
                }
            }
            // Both branches attach the certificate leaves, so every class node gets its
            // certificates whether or not it has subclasses.
            AddGiftCertNode(fnode, dt);
        }
        else
        {
            AddGiftCertNode(fnode, dt);
        }
    }

    /// <summary>
    /// Adds one leaf per certificate of cert_type "1" under a class node. The leaf text is
    /// "[code]memo", for example code "A01" with memo "Spring" gives "[A01]Spring" with value
    /// "A01". The leading bracket is how GetConditions, btnInsert and btnBatchInsert tell a
    /// certificate leaf from a class node.
    /// </summary>
    private void AddGiftCertNode(TreeNode fnode, DataTable dt)
    {
        #region 权限参数
        string branchNos = GetDataGrantBranch();
        #endregion
        // The certificate list for each class is limited by login branch, operator, area-operator
        // flag, trade type and the granted branch list. It is fetched once for every class node in
        // the tree.
        dt = _giftBll.GetAllCertBaseInfo(GVar.LoginBranchNo, GVar.OperId, GVar.IsAreaOper, fnode.Value, GVar.TradeType, branchNos);
        foreach (DataRow r in dt.Rows)
        {
            if (r["cert_type"].ToString() == "1")
            {
                TreeNode tn = new TreeNode();
                tn.Text ="["+ r["cert_code"].ToString().Trim() + "]" + r["memo"].ToString();
                tn.Value = r["cert_code"].ToString().Trim();
                tn.Expanded = false;
                fnode.ChildNodes.Add(tn);
            }
        }
    }

    protected void TVVip_Type_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Resets to the first page before rebinding, so a page index left over from the previous
        // result is not applied to the new one.
        gvList.CurrentPageIndex = 0;
        gvList.DataTableBing();
    }
    /// <summary>
    /// Builds the filter dictionary shared by grid binding and printing. Keys are added with Add,
    /// so each key may appear only once.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();
        if (txtCertNo.Text != "关键字可输入礼券号码、客户ID进行查询")//未录入任何编号或ID名时，进行条件过滤
        {
            conditions.Add("searchVal", txtCertNo.Text.Trim());
        }
        // The status checkbox always adds a filter: "1" when ticked, "0" otherwise.
        conditions.Add("status", chkStatus.Checked ? "1" : "0");
        // With nothing selected or the root selected, there is no tree filter. A bracketed leaf
        // filters by certificate code, and any other node filters by class number.
        if (TVVipType.SelectedNode != null && TVVipType.SelectedNode.Text.Trim() != "所有礼券")
        {
            if (TVVipType.SelectedNode.Text.Trim().StartsWith("["))
            {
                conditions.Add("cert_code", TVVipType.SelectedNode.Value.Trim());
            }
            else
            {
                conditions.Add("cert_clsno", TVVipType.SelectedNode.Value.Trim());
            }
        }
        GetDataGrantConditions(ref conditions);
        conditions.Add("oper_id", GVar.OperId);
        conditions.Add("sale_flag", GVar.Sale_flag.ToString());
        conditions.Add("sale_id", GVar.Sale_id);
        return conditions;
    }
    /// <summary>
    /// 数据绑定
    /// </summary>
    protected void gvList_Bind()
    {
        // The stored selection is cleared whenever the list rebinds, so ticks never carry over to
        // a new page or query.
        hidGiftNo.Text = "";//暂存的选择的行
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
        PagingBase paging = ColumnsSetting.GetPagingModel(gvList);
        //获取要绑定的数据
        _giftBll.GetCustCertNoList(paging, GetConditions());
        ColumnsSetting.SetPagingModel(paging, gvList);
    }
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The certificate number is JavaScript-string-encoded and then URI-escaped because it
            // sits inside a javascript: URL, which the browser decodes before running it. For
            // example, "A 1" becomes "A%201".
            string script = " ModifyModel('" + Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(SIString.TryStr((e.Row.DataItem as DataRowView)["giftcert_no"]).Trim()))
            + "');";
            // Column settings can hide the number column. In that case the index is negative and
            // the link styling is skipped. The cell's first control is expected to be a HyperLink.
            int index = gvList.GetColIndex("giftcert_no");
            if (index >= 0)
            {
                ((HyperLink)e.Row.Cells[index].Controls[0]).NavigateUrl = "javascript:" + script;
                ((HyperLink)e.Row.Cells[index].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
            if (hidGiftNo.Text.Trim() != "")
            {
                string[] selGiftNo = hidGiftNo.Text.Trim().Split(',');
                // An exact match against the comma-separated stored numbers re-ticks the row's
                // checkbox in the first cell.
                if (selGiftNo.Contains<string>(SIString.TryStr((e.Row.DataItem as DataRowView)["giftcert_no"]).Trim()))
                {
                    ((CheckBox)e.Row.Cells[0].Controls[0]).Checked = true;
                }
            }
        }
    }
    /// <summary>
    /// 查询
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        //绑定cell
        gvList.CurrentPageIndex = 0;
        gvList.DataTableBing();
    }
    /// <summary>
    /// 删除
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Nothing is deleted unless at least one row has been ticked.
        if (hidGiftNo.Text.Trim() == "")
        {
            Alert("请先选择礼券！", this.Page);
            return;
        }
        string giftNos = "";
        foreach (string giftNo in hidGiftNo.Text.Trim().Split(','))
        {
            // Builds a quoted list with embedded single quotes doubled. For example, "A1,B'2"
            // becomes 'A1','B''2'.
            giftNos += (giftNos == "" ? "" : ",") + "'" + giftNo.Replace("'", "''") + "'";
        }
        // A single used certificate blocks the whole batch, and nothing is deleted.
        bool isExsistUsedGift = _giftBll.IsExsistUsedGiftNo(giftNos);
        if (isExsistUsedGift)
        {
            Alert("所选礼券中存在已经使用的礼券，已使用的礼券不可删除，请重新选择！", this.Page);
            return;
        }
        // Zero affected rows is reported as failure, for example when the certificates were
        // already gone.
        int delFlag = _giftBll.Delete(giftNos);
        if (delFlag > 0)
        {
            Alert("删除成功！", this.Page);
        }
        else
        {
            Alert("删除失败，礼券可能已被删除！", this.Page);
        }
        // The selection is cleared and the list reloaded whatever the outcome.
        hidGiftNo.Text = "";
        gvList.DataTableBing();
    }
    /// <summary>
    /// 修改: the ticked certificates go to 礼券状态 (GiftCertificateStatus, which reads them '|'-separated from the session)
    /// to have their status changed; the list is queried again when it closes.
    /// </summary>
    protected void btnModify_ServerClick(object sender, EventArgs e)
    {
        if (hidGiftNo.Text.Trim() == "")
        {
            Alert("请先选择礼券！", this.Page);
            return;
        }
        Session["GiftCertModify"] = hidGiftNo.Text.Trim().Replace(',', '|');
        RegisterJs("OpenStatus('" + Request["menuId"].Trim() + "');", this.Page);
    }
    /// <summary>
    /// 设置按钮
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Type 1 is the same settings type used when the column settings are loaded. The query
        // button's client id and the page key are passed along to the settings window.
        string menuId = Request.QueryString["menuId"].ToString();
        int type = 1;
        OpenColumnsSettingWindow(menuId, type, GVar.OperId, gvList, this.Page, btnQuery.ClientID, "CustGiftCertificateCreate");
    }
    #region 打印
    /// <summary>
    /// 打印按钮的响应函数
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs at least one row in the current list.
        if (gvList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or no-lock mode, printing is allowed only when the system value print_demo_use
        // is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                //B版本控制使用
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport commReport = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        Microsoft.Reporting.WebForms.ReportParameter opertorInfo = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter rptTitle = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter rptTjTime = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] rptParam = { opertorInfo, rptTitle, rptTjTime };
        PagingBase paging = new PagingBase();
        // GeAllData makes the report cover the whole filtered result, not only the visible page,
        // using the same conditions as the grid.
        paging.GeAllData = true;

        commReport.menuId = menuId;
        commReport.listDf = this.gvList.Columns;
        commReport.rptParam = rptParam;
        commReport.dtdata = _giftBll.GetCertNoList(paging, GetConditions()).ResultDt;

        //报表
        Session["pintQryData"] = commReport;
        // The report data is kept twice in session: as the report object and as JSON for the
        // client Print() script, which reads it back through GetPrintObj.
        Session["CustGiftCertPrintObj"] = commReport.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }
    /// <summary>
    /// A static page method with session enabled. It returns null when no print data has been
    /// stored in this session.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["CustGiftCertPrintObj"];
    }
    #endregion
    /// <summary>
    /// 显示新建窗口
    /// </summary>
    protected void btnInsert_ServerClick(object sender, EventArgs e)
    {
        // These four checks together require a certificate leaf: a non-empty value longer than two
        // characters whose text starts with "[". For example, a class node "01" fails the length
        // check.
        if (TVVipType.SelectedNode == null)
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (TVVipType.SelectedNode.Value.Trim() == "")
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (TVVipType.SelectedNode.Value.Trim().Length <= 2)
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (!TVVipType.SelectedNode.Text.StartsWith("["))
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        // The dialog fields are filled before the branch check. If the check fails, the fields
        // already hold the values, but the dialog is not opened.
        t_rm_giftcert_baseinfo baseInfoModel = _giftBll.GetGiftCertModel(TVVipType.SelectedNode.Value.ToString());
        txtCertCode.Text = baseInfoModel.cert_code;
        txtDescrible.Text = baseInfoModel.memo.ToString();
        txtCertVal.Text = PubClass.FormatAmount(baseInfoModel.cert_amt.ToString());
        ddlCertType.SelectedValue = baseInfoModel.cert_type;
        // The unit label is 元 (yuan) for an amount, and 折 (discount) when cert_type is "2".
        yy.InnerText= "元";
        if (ddlCertType.SelectedValue == "2")
        {
            yy.InnerText = "折";
        }
        string branch=GVar.LoginBranchNo;
        //判断该礼券能否在当前登录的门店发放
        bool flag = _giftBll.GetGiftCertloignBranch(baseInfoModel.cert_code, branch);
        if (!flag)
        {
            Alert("该礼券发放门店不是当前登录门店，请重新选择！", this.Page);
            return;
        }
        // Validity type "1" uses the stored fixed range. Otherwise the range is relative to today:
        // with start_day 1 and validity_day 30, it begins at midnight tomorrow and ends one second
        // before midnight 31 days from today, which is 30 full days.
        if (baseInfoModel.validity_type.ToString().Trim() == "1")//时间段的
        {
            txtVaildBeginDateInput.Text = PubClass.FormatDateTime(baseInfoModel.begin_date);
            txtVaildEndDateInput.Text = PubClass.FormatDateTime(baseInfoModel.end_date);
        }
        else
        {
            //有效天数的所以以当前时间天数为准，在增加xx天为有效时间
            int startday = Convert.ToInt32(baseInfoModel.start_day);
            int yday = Convert.ToInt32(baseInfoModel.validity_day);
            txtVaildBeginDateInput.Text = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startday));
            txtVaildEndDateInput.Text = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(startday+yday).AddSeconds(-1));
        }
        //以下代码设置为本页面弹出一个窗口，
        RegisterJs("OpenNew();", this.Page);
        // After the dialog opens, the client type-change handler runs so the form matches the
        // selected certificate type.
        RegisterJs2("COB", "TypeChangEven()", Page);
    }
    /// <summary>
    /// Returns a message for the client to show. The checks run in this order: customer given,
    /// then, for new certificates only, duplicate number, issue limit, the customer's daily limit
    /// and the customer's total limit. After that the customer must exist, and only then is the
    /// record inserted or updated.
    /// </summary>
    [AjaxPro.AjaxMethodAttribute]
    public string SaveData(string certCode, string certAmt, string certDescirbe, string giftNo, string giftType, string sendBranch, string cardID, string status, string beginDt, string endDt, bool isNew)
    {
        if (cardID.ToString().Trim() == "")
        {
            return "客户信息不能为空，请选择客户！";
        }
        if (isNew)
        {
            if (_giftBll.Exists(giftNo.Trim()))
            {
                return "已存在相同编号的礼券号，请重新输入！";
            }
            bool outPreNum = _giftBll.IsOutPreNums(certCode, 1);//单张礼券预领取数
            if (outPreNum)
            {
                return "发布的礼券数已达到上限，无法再增加新的礼券！";
            }
            if (cardID.ToString().Trim() != "")
            {
                bool OutMemberDayGetAmt = _giftBll.IsOutMemberDayGet(certCode, cardID, giftNo.Trim(), 1);//单张礼券单个会员每日领取数
                if (OutMemberDayGetAmt)
                {
                    return "当前客户已超出预设每日客户限领礼券张数，请重新选择！";
                }
                bool outMemberAllGetAmt = _giftBll.IsOutMemberAllGet(certCode, cardID, giftNo.Trim(), 1);//单张礼券单个会员最多领取多少张
                if (outMemberAllGetAmt)
                {
                    return "当前客户已超出预设客户限领礼券总张数，请重新选择！";
                }
            }
        }
        if (cardID.ToString().Trim() != "")
        {
            Dictionary<string, string> conditions = new Dictionary<string, string>();
            conditions.Add("oper_id", GVar.OperId);
            conditions.Add("sale_flag", GVar.Sale_flag.ToString());
            conditions.Add("sale_id", GVar.Sale_id);
            conditions.Add("card_id", cardID.Trim());
            //进行权限控制
            string branch_no = GVar.LoginBranchNo;
            string tradeType = GVar.TradeType;
            string operId = GVar.OperId;
            BDSupcustItemBll _bdsupcustitemBll = new BDSupcustItemBll();
            // Only this existence check decides whether saving goes on.
            bool gpLoadCustInfo = _bdsupcustitemBll.GetSuPCustomerInfo(cardID.ToString().Trim());//加载客户信息

            if (!gpLoadCustInfo)
            {
                return "不存在对应客户信息，请重新选择！";
            }
        }
        t_rm_gift_certificate modelInfo = new t_rm_gift_certificate();
        modelInfo.cert_code = certCode;//编号(暂时不使用，用编号相关的联查询出券的类型 面值 说明等信息)
        modelInfo.card_id = cardID;
        modelInfo.giftcert_no = giftNo.Trim();
        // An empty status defaults to "1". Unparseable begin and end dates fall back to the
        // current time.
        modelInfo.status = status == string.Empty ? "1" : status;
        modelInfo.gift_money = SIString.TryDec(certAmt);
        modelInfo.begin_date = SIString.TryDateTime(beginDt, DateTime.Now);
        modelInfo.end_date = SIString.TryDateTime(endDt, DateTime.Now);
        modelInfo.send_branch = GVar.LoginBranchNo;//默认制券门店
        modelInfo.oper_id = GVar.OperId;
        modelInfo.oper_date = DateTime.Now;//操作日期
        modelInfo.gift_type = giftType;
        if (isNew)
        {
            // New certificates go through CheckAndInsert, and existing ones are overwritten with
            // UpdateModel using the same model.
            _giftBll.CheckAndInsert(modelInfo);
            return "保存成功！";
        }
        else
        {
            _giftBll.UpdateModel(modelInfo);
            return "修改成功！";
        }
    }
    /// <summary>
    /// 批量新增
    /// </summary>
    protected void btnBatchInsert_ServerClick(object sender, EventArgs e)
    {
        // Uses the same leaf checks and login-branch check as single insert. If they pass, it
        // opens the batch window with the certificate code and menuId.
        if (TVVipType.SelectedNode == null)
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (TVVipType.SelectedNode.Value.Trim() == "")
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (TVVipType.SelectedNode.Value.Trim().Length <= 2)
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        if (!TVVipType.SelectedNode.Text.StartsWith("["))
        {
            Alert("请先选择左侧对应的礼券类型！", this.Page);
            return;
        }
        string branch=GVar.LoginBranchNo;
        t_rm_giftcert_baseinfo baseInfoModel = _giftBll.GetGiftCertModel(TVVipType.SelectedNode.Value.ToString());
        //判断该礼券能否在当前登录的门店发放
        bool flag = _giftBll.GetGiftCertloignBranch(baseInfoModel.cert_code,branch);
        if (!flag)
        {
            Alert("该礼券发放门店不是当前登录门店，请重新选择！", this.Page);
            return;
        }
        RegisterJs("OpenBatchNew('" + TVVipType.SelectedNode.Value.ToString().Trim() + "','" + Request["menuId"].Trim() + "');", this.Page);
    }

    /// <summary>
    /// Returns a JavaScript object literal with unquoted keys and single-quoted values, or an empty
    /// string when giftNo is empty or no row is found.
    /// </summary>
    [AjaxPro.AjaxMethodAttribute]
    public string GetGiftInfo(string giftNo)
    {
        string outline = string.Empty;
        if (giftNo == string.Empty)
        {
            return outline;
        }
        DataTable dt = _giftBll.SelectById(giftNo);
        if (dt.Rows.Count > 0)
        {
            outline = "giftcert_no:'" + SIString.TryStr(dt.Rows[0]["giftcert_no"]).Trim() + "',";
            // For a terminated certificate, the reported status is "2" when the stored status is
            // "2", and "5" for any other stored status. Other certificates report their stored
            // status, defaulting to "0".
            if (SIString.TryStr(dt.Rows[0]["status_name"], "").Trim() == "已终止")
            {
                if (SIString.TryStr(dt.Rows[0]["status"], "0").Trim() == "2")
                {
                    outline += "status:'2',";
                }
                else
                {
                    outline += "status:'5',";
                }
            }
            else
            {
                outline += "status:'" + SIString.TryStr(dt.Rows[0]["status"], "0").Trim() + "',";
            }
            // The amount is formatted with two decimals, so 50 becomes "50.00". Missing dates
            // default to today.
            outline += "gift_money:'" + SIString.TryDec(dt.Rows[0]["gift_money"]).ToString("0.00") + "',";
            outline += "begin_date:'" + PubClass.FormatDateTime(SIString.TryDateTime(dt.Rows[0]["begin_date"], DateTime.Today)) + "',";
            outline += "end_date:'" + PubClass.FormatDateTime(SIString.TryDateTime(dt.Rows[0]["end_date"], DateTime.Today)) + "',";
            outline += "send_branch:'" + SIString.TryStr(dt.Rows[0]["send_branch"]) + "',";
            outline += "send_branch_name:'" + PubClass.GetBaseName(SIString.TryStr(dt.Rows[0]["send_branch"]), BaseType.Branch) + "',";
            outline += "oper_id:'" + PubClass.GetBaseName(SIString.TryStr(dt.Rows[0]["oper_id"]), BaseType.Oper) + "',";
            outline += "oper_date:'" + PubClass.FormatDate(SIString.TryDateTime(dt.Rows[0]["oper_date"], DateTime.Today)) + "',";
            outline += "gift_type:'" + SIString.TryStr(dt.Rows[0]["gift_type"]).Trim() + "',";
            outline += "cert_code:'" + SIString.TryStr(dt.Rows[0]["cert_code"]).Trim() + "',";
            outline += "describe:'" + SIString.TryStr(dt.Rows[0]["memo"]).Trim() + "',";
            outline += "vip_name:'" + SIString.TryStr(dt.Rows[0]["vip_name"]).Trim() + "',";
            outline += "card_id:'" + SIString.TryStr(dt.Rows[0]["card_id"]).Trim() + "',";
            // The last property has no trailing comma, and the braces are added afterwards.
            outline += "send_status:'" + SIString.TryStr(dt.Rows[0]["send_status"]).Trim() + "'";
            outline = ("{" + outline + "}");
        }
        return outline;
    }
    /// <summary>
    /// Returns an array literal of {branchNo, branchName} objects. An empty giftNo returns an empty
    /// string, while a number with no branches returns "[]".
    /// </summary>
    [AjaxPro.AjaxMethodAttribute]
    public string LoadSendBranchList(string giftNo)
    {
        List<string> items = new List<string>();
        if (giftNo == string.Empty)
        {
            return "";
        }
        DataTable dt = _giftBll.LoadSendBranchList(giftNo, GVar.OperId, GVar.IsAreaOper);
        if (dt.Rows.Count > 0)
        {
            foreach (DataRow r in dt.Rows)
            {
                items.Add("{" + string.Format("branchNo:'{0}',branchName:'{1}'", SIString.TryStr(r["branch_no"]).Trim(), SIString.TryStr(r["branch_name"]).Trim()) + "}");
            }
        }
        string value = string.Join(",", items);
        return string.Format("[{0}]", value);
    }
    protected void ddlStatusInput_SelectedIndexChanged(object sender, EventArgs e)
    {
        string value = ddlStatusInput.SelectedValue;
        // Status "2" (terminate) disables both parts of the customer selector. Any other status
        // enables them again.
        if (value == "2")//终止
        {
            txtCardID.objNo.Enabled = false;
            txtCardID.objTextShow.Enabled = false;
        }
        else
        {
            txtCardID.objNo.Enabled = true;
            txtCardID.objTextShow.Enabled = true;
        }
    }
}
