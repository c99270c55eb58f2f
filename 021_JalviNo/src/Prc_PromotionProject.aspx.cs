/*
 * Lists promotion plans in a filtered, paged grid and runs actions on one selected plan: open the
 * guide layer (new, view, copy, delay), delete, approve, stop, print and column setup. Clicking a
 * grid row writes its plan_no into the hidden field ctl00_hidSheet_No, and every action handler
 * reads the plan number from that field. gvSheetQuery_Bind passes the grid's paging model and the
 * GetConditions filters to _planMasterBll.GetList. After a successful delete, approve or stop, the
 * handler writes an operation log through SetLog and calls SetData to reload from page 0. Printing
 * stores the report object and its JSON data in session, and the static page method GetPrintObj
 * later reads the JSON back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;

public partial class ProCode_Prc_PromotionProject : BasePage
{
    /// <summary>
    /// One business object per page instance, used by the binding, the checks and every write
    /// action.
    /// </summary>
    private RMPlanMasterBll _planMasterBll = new RMPlanMasterBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // This setup runs only on the first request, so filters the user has edited are not reset
        // by postbacks.
        if (!IsPostBack)
        {
            // menuId must be in the query string, because ToString on a missing value throws.
            // JavaScriptStringEncode stops a quote in it from breaking the quoted script argument.
            btnInsert.Attributes.Add("onclick", "OpenPromotionGuide('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "');");

            // The default start date is one month back. If Query_Day is set, it replaces that
            // default: for example, "7" gives today minus 7 days. A non-numeric Query_Day makes
            // int.Parse throw.
            this.txtOperDate.Text = PubClass.FormatDate(System.DateTime.Now.AddMonths(-1));

            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                this.txtOperDate.Text = PubClass.FormatDate(System.DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }

            // Text2 is the end of the date range and defaults to today.
            this.txtOperDate.Text2 = PubClass.FormatDate(System.DateTime.Now);

            //如果没有开启门店折扣方案，支持中台和同步中台列全部隐藏，并且不能查询
            bool IsUsePlanToZt = "1".Equals(PubClass.GetSystemValue("use_Pub_ZKProm", "0"));
            // When use_Pub_ZKProm is not "1" (default "0"), the two middle-platform filter areas
            // and grid columns are hidden.
            this.supZtQuery.Visible = IsUsePlanToZt;
            foreach (DataControlField c in gvSheetQuery.Columns)
            {
                // This is a substring test on the combined text, so any header that appears inside
                // it is toggled, including an empty header.
                if ("支持中台,同步中台".Contains(c.HeaderText))
                {
                    c.Visible = IsUsePlanToZt;
                }
            }

            //从新闻稿进入的设置日期
            string reqtype = string.Empty;
            // Any exception in this block is swallowed. A missing reqtype or an unparsable reqdate
            // therefore leaves the default dates unchanged.
            try
            {
                reqtype = Request.QueryString["reqtype"].ToString();
                if (reqtype == "news")
                {
                    if (Request.QueryString["reqdate"].ToString().Trim() != "")
                    {
                        object _reqdate = Request.QueryString["reqdate"];
                        if (object.Equals(_reqdate, DBNull.Value) || _reqdate == null || object.Equals(_reqdate, string.Empty))
                        {
                            this.txtOperDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            // A news link sets only the start date; the end date stays today.
                            this.txtOperDate.Text = Convert.ToDateTime(Request.QueryString["reqdate"]).ToString("yyyy-MM-dd");
                        }

                    }
                }
            }
            catch (Exception)
            { }

            //列显示
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
            // The stored column layout for this menu, module 1 and the current operator is applied
            // before the first bind.
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);

            // The first bind uses the default date filters.
            gvSheetQuery.DataTableBing();
        }
        // These scripts are registered outside the IsPostBack check, so they are added again on
        // every postback.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','gvSheetQuery', 'SheetDetailDiv')", Page);
        RegisterJs2("aa1", "resizeAllGoodsHeight()", Page);

        //营销方案列表查询
        string str_plan_no = Request.QueryString["sheetNo"];
        // A sheetNo link fills the plan-number filter and clears the approve-flag filter.
        // GetConditions skips an empty flag, so plans of any state match. btnQuery_Click then
        // validates the dates and rebinds.
        if (!IsPostBack && !(string.IsNullOrEmpty(str_plan_no)))
        {
            txtSheetNo.objNo.Text = str_plan_no;
            this.rblApproveFlag.SelectedValue = "";
            this.btnQuery_Click(sender, e);
        }
    }

    /// <summary>
    /// Reapplies the column settings, then builds the query. The grid's paging state and the
    /// current filters go to GetList, and the same paging object is then given back to the grid
    /// through SetPagingModel.
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);

        PagingBase paging = ColumnsSetting.GetPagingModel(gvSheetQuery);
        Dictionary<string, string> conditions = GetConditions();

        _planMasterBll.GetList(paging, conditions);

        ColumnsSetting.SetPagingModel(paging, gvSheetQuery);
    }

    /// <summary>
    /// Only data rows are changed. Each plan_no cell becomes a link that opens the guide with
    /// operType=3, and the whole row becomes the selector for the action buttons.
    /// </summary>
    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // the guide opens in a layer (the browser has no modal dialog); the list is queried again when it closes
            string jsWinShow = @" var iWidth=950;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        _openLayer('PromotionGuide.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString()
                 + "&menuId=" + ScriptUrlValue(Request.QueryString["menuId"].ToString()).Replace("%", "%25") + "&plan_no="
                 + (e.Row.DataItem as System.Data.DataRowView)["plan_no"].ToString().Trim()
                 + "', 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=促销方案维护;center=yes; scroll=no; resizable=no; status=no', function () { document.getElementById('btnQuery').click(); });";

            // A negative index leaves the cell alone. The row still selects its plan, but no link
            // is set.
            int cell_index = gvSheetQuery.GetColIndex("plan_no");
            // a row's click chooses its plan for 复制, 删除, 审核, 终止 and 延期 (ctl00_hidSheet_No)
            e.Row.Attributes.Add("onclick", "document.getElementById('ctl00_hidSheet_No').value='"
                + HttpUtility.JavaScriptStringEncode((e.Row.DataItem as System.Data.DataRowView)["plan_no"].ToString().Trim()) + "';");

            // This assumes the plan_no cell's first control is a HyperLink. The link runs
            // jsWinShow as a javascript: URL, which the browser percent-decodes once before
            // running. That is why "%" in the already encoded menuId is doubled above.
            if (cell_index >= 0)
            {
                (e.Row.Cells[cell_index].Controls[0] as HyperLink).NavigateUrl = "javascript:" + jsWinShow;
                (e.Row.Cells[cell_index].Controls[0] as HyperLink).Text = SIFunctions.FormatSheetNo((e.Row.DataItem as System.Data.DataRowView)["plan_no"].ToString().Trim());
                (e.Row.Cells[cell_index].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[cell_index].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[cell_index].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }

        }
    }

    /// <summary>
    /// Adds only the filters the user filled in, each key once, so Dictionary.Add never meets a
    /// duplicate key. valid_period is the exception and is always sent as "Y" or "N".
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> conditions = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            conditions.Add("oper_date_start", txtOperDate.Text.Trim());
        }

        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            conditions.Add("oper_date_end", txtOperDate.Text2.Trim());
        }

        if (chkEndDate.Checked == true)
        {
            // This key is added only when the box is checked, so its value here is always "1".
            conditions.Add("query_date_end", chkEndDate.Checked == true ? "1" : "0");
        }

        if (!string.IsNullOrEmpty(txtSheetNo.objNo.Text.Trim().Replace("-", string.Empty)))
        {
            // Hyphens from the formatted plan number are removed and "%" is appended. For example,
            // "AB-12" becomes "AB12%".
            conditions.Add("plan_no", (txtSheetNo.objNo.Text.Trim().Replace("-", string.Empty)) + "%");
        }

        if (!string.IsNullOrEmpty(txtOperID.objNo.Text.Trim()))
        {
            conditions.Add("oper_man", txtOperID.objNo.Text.Trim());
        }

        if (!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim()))
        {
            conditions.Add("branch_no", txtBranch.objNo.Text.Trim());
        }

        if (!string.IsNullOrEmpty(rblApproveFlag.SelectedValue))
        {
            conditions.Add("approve_flag", rblApproveFlag.SelectedValue);
        }

        if (!string.IsNullOrEmpty(txtVipType.objNo.Text.Trim()))
        {
            conditions.Add("vip_type", txtVipType.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtPlanName.Text.Trim()))
        {
            conditions.Add("plan_name", txtPlanName.Text.Trim());
        }

        conditions.Add("valid_period", IsValidPeriod.Checked ? "Y" : "N");

        //支持中台
        if (!string.IsNullOrEmpty(rblSupZt.SelectedValue))
        {
            conditions.Add("supzt_flag", rblSupZt.SelectedValue);
        }
        //同步中台
        if (!string.IsNullOrEmpty(rblToZt.SelectedValue))
        {
            conditions.Add("tozt_flag", rblToZt.SelectedValue);
        }

        // Runs last and receives the dictionary by ref, so it sees every page filter already
        // added.
        GetDataGrantConditions(ref conditions);
        return conditions;
    }

    /// <summary>
    /// Rejects dates that do not parse, or a start date later than the end date, before anything is
    /// queried. Example: start 10 days after end shows the third alert and the grid is not rebound.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {

        DateTime tmp_end = System.DateTime.Now;
        DateTime str_end = System.DateTime.Now;

        if (!System.DateTime.TryParse(txtOperDate.Text, out tmp_end)) //开始日期
        {
            Alert("操作开始日期有误,请重新输入！", this.Page);
            return;
        }

        if (!System.DateTime.TryParse(txtOperDate.Text2, out str_end))  //结束日期
        {
            Alert("操作结束日期有误,请重新输入！", this.Page);
            return;
        }

        if (tmp_end > System.Convert.ToDateTime(str_end))
        {
            Alert("促销开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }

        // Clears the selection, because the rebuilt list may no longer show the previously chosen
        // row. Paging and sorting also restart from page 0 with no sort order.
        this.ctl00_hidSheet_No.Text = "";
        gvSheetQuery.CurrentPageIndex = 0;
        this.gvSheetQuery.Attributes["SortExpression"] = null;
        this.gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    /// <summary>
    /// Opens the guide with operType=2 for the selected plan. When the layer closes, the callback
    /// clicks btnQuery, which re-queries the list.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        int currentPageIndex = gvSheetQuery.CurrentPageIndex;
        #region

        string jsWinShow = @"var iWidth=950;var iHeight=540;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW",
        "<script> " + jsWinShow +
        "_openLayer('PromotionGuide.aspx?operType=2&filter=" + DateTime.Now.Ticks.ToString()
        + "&menuId=" + ScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&plan_no=" + this.ctl00_hidSheet_No.Text.Trim().Replace("-", "")
        + "', 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=促销方案维护;center=yes; scroll=no; resizable=no; status=no', function () { document.getElementById('btnQuery').click(); });</script>", false);
        #endregion
    }

    /// <summary>
    /// Checks run in a fixed order before DeleteSheet: approve state, the area-operator branch
    /// limit, then branch ownership. Any failed check alerts and returns without writing anything.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {

        // Flag "1" is approved and "2" is stopped, according to the alerts; plans in either state
        // cannot be deleted.
        string ApproveFlag = _planMasterBll.GetApproveFlag(this.ctl00_hidSheet_No.Text.Trim());

        if (ApproveFlag == "1")
        {
            Alert("已审核的促销不能删除！", this.Page);
            return;
        }

        if (ApproveFlag == "2")
        {
            Alert("已终止的促销不能删除！", this.Page);
            return;
        }


        // For an area operator, a positive count from GetContainBranchList blocks the action. The
        // same check appears in approve and stop.
        if (GVar.IsAreaOper && _planMasterBll.GetContainBranchList(GVar.OperId.ToString().Trim(), this.ctl00_hidSheet_No.Text.Trim(), GVar.CBranchAearNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该促销单作用的所有门店！", this.Page);
            return;
        }

        //不是本机构或所属机构创建 与不是本门店创建，不允许删除
        if (!(GVar.LoginBranchNo.Equals("0000")))
        {
            if (GVar.TradeType == "1")
            {
                if (!_planMasterBll.IsOperBranch_jiamengzongbu(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo, true))
                {
                    Alert("操作失败，本促销并非本机构或所属机构创建，只能由最高总部进行删除！", this.Page);
                    return;
                }
            }
            else
            {
                if (!_planMasterBll.IsOperBranch(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo))
                {
                    Alert("操作失败，本促销不是在本门店创建，不允许在此门店删除！", this.Page);
                    return;
                }
                if (_planMasterBll.IsBranchList(this.ctl00_hidSheet_No.Text.Trim()) > 1)
                {
                    Alert("操作失败，本促销涉及多个门店，只能由总部进行删除！", this.Page);
                    return;
                }
            }
        }

        // On success the list is refreshed before the log and the alert. A false result is logged
        // as failed with a message listing possible causes.
        if (_planMasterBll.DeleteSheet(this.ctl00_hidSheet_No.Text.Trim()))
        {
            SetData();
            SetLog(this.ctl00_hidSheet_No.Text.Trim(), "D", "删除促销", true);
            Alert("删除成功！", this.Page);
        }
        else
        {
            SetLog(this.ctl00_hidSheet_No.Text.Trim(), "D", "删除促销", false);
            Alert("删除失败，促销可能已被删除、已审核或已终止！", this.Page);
        }
    }

    /// <summary>
    /// 审核
    /// </summary>
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // Approving uses the same state, area and ownership checks as delete, but passes false to
        // IsOperBranch_jiamengzongbu.
        string ApproveFlag = _planMasterBll.GetApproveFlag(this.ctl00_hidSheet_No.Text.Trim());

        if (ApproveFlag == "1")
        {
            Alert("该促销已审核！", this.Page);
            return;
        }

        if (ApproveFlag == "2")
        {
            Alert("已终止的促销不能审核!", this.Page);
            return;
        }

        if (GVar.IsAreaOper && _planMasterBll.GetContainBranchList(GVar.OperId.ToString().Trim(), this.ctl00_hidSheet_No.Text.Trim(), GVar.CBranchAearNo) > 0)
        {
            Alert("操作失败，当前区域经理不能管理该促销单作用的所有门店！", this.Page);
            return;
        }

        if (!GVar.LoginBranchNo.Equals("0000"))
        {
            if (GVar.TradeType == "1")
            {
                if (!_planMasterBll.IsOperBranch_jiamengzongbu(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo, false))
                {
                    Alert("操作失败，本促销并非本机构或所属机构创建，只能由最高总部进行审核！", this.Page);
                    return;
                }
            }
            else
            {
                if (!_planMasterBll.IsOperBranch(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo))
                {
                    Alert("操作失败，本促销不是在本门店创建，不允许在此门店审核！", this.Page);
                    return;
                }
                if (_planMasterBll.IsBranchList(this.ctl00_hidSheet_No.Text.Trim()) > 1)
                {
                    Alert("操作失败，本促销涉及多个门店，只能由总部进行审核！", this.Page);
                    return;
                }
            }
        }

        // Starts as "0" and is passed by ref. ApproveSheet sets it to a status code that goes into
        // the log memo and, on failure, chooses the alert: "2", "3" and "4" get specific messages,
        // and any other value gets the generic one.
        string apOutInfo = "0";

        if (_planMasterBll.ApproveSheet(this.ctl00_hidSheet_No.Text.Trim(), GVar.OperId, ref apOutInfo))
        {
            SetLog(this.ctl00_hidSheet_No.Text.Trim(), "U", "审核促销", true, string.Format("状态【{0}】", apOutInfo));

            //中台功能
            if (PubClass.GetSystemValue("use_Pub_ZKProm").Trim() == "1")
            {
                // Runs only after a successful approval and only when use_Pub_ZKProm is "1".
                _planMasterBll.PlanToZt(this.ctl00_hidSheet_No.Text.Trim(), GVar.OperId);
            }
            SetData();
            Alert("审核成功！", this.Page);
        }
        else
        {
            SetLog(this.ctl00_hidSheet_No.Text.Trim(), "U", "审核促销", false, string.Format("状态【{0}】", apOutInfo));
            if (apOutInfo == "2")
            {
                Alert("审批未通过无法进行审核！", this.Page);
                return;
            }
            if (apOutInfo == "3")
            {
                Alert("请先审批后再进行审核", this.Page);
                return;
            }
            if (apOutInfo == "4")
            {
                Alert("单据正在审批中无法进行审核！", this.Page);
                return;
            }
            Alert("审核失败，促销可能已被删除、已审核或已终止！", this.Page);
        }
    }

    /// <summary>
    /// 日志
    /// </summary>
    public void SetLog(string planNo, string modify_type, string desc, bool bl, string memo = "")
    {
        try
        {
            string tableName = "促销方案";
            string tableNameEn = "t_rm_plan_master";
            string Memo = string.Format("{0},{1},{2}", desc, bl ? "成功" : "失败", memo);
            string keyWord = string.Format("{0}", planNo);
            PubClass.GetOperLog(tableName, Memo, modify_type, keyWord, tableNameEn, "后台数据库日志");
        }
        catch (Exception ee)
        {
            Logger.Error(ee);
        }
    }

    /// <summary>
    /// Reloads the list from page 0 with no sort after a successful write, but keeps the selected
    /// plan number. If the date filters are invalid, it only alerts and the grid is not refreshed.
    /// </summary>
    private void SetData()
    {
        System.DateTime tmp_end = System.DateTime.Now;
        System.DateTime str_end = System.DateTime.Now;

        if (!System.DateTime.TryParse(txtOperDate.Text, out tmp_end)) //开始日期
        {
            Alert("促销开始日期有误,请重新输入！", this.Page);
            return;
        }

        if (!System.DateTime.TryParse(txtOperDate.Text2, out str_end))  //结束日期
        {
            Alert("促销结束日期有误,请重新输入！", this.Page);
            return;
        }

        if (tmp_end > System.Convert.ToDateTime(str_end))
        {
            Alert("促销开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        gvSheetQuery.CurrentPageIndex = 0;
        this.gvSheetQuery.Attributes["SortExpression"] = null;
        this.gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    /// <summary>
    /// 终止
    /// </summary>
    protected void btnStop_Click(object sender, EventArgs e)
    {
        // Only approved plans (flag "1") can be stopped. Flag "2" reports that the plan is already
        // stopped, and any other flag reports that only approved plans can be stopped.
        string ApproveFlag = _planMasterBll.GetApproveFlag(this.ctl00_hidSheet_No.Text.Trim());

        if (ApproveFlag == "1")
        {
            if (GVar.IsAreaOper && _planMasterBll.GetContainBranchList(GVar.OperId.ToString().Trim(), this.ctl00_hidSheet_No.Text.Trim(), GVar.CBranchAearNo) > 0)
            {
                Alert("操作失败，当前区域经理不能管理该促销单作用的所有门店！", this.Page);
                return;
            }
            if (!(GVar.LoginBranchNo.Equals("0000")))
            {
                if (GVar.TradeType == "1")
                {
                    if (!_planMasterBll.IsOperBranch_jiamengzongbu(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo, false))
                    {
                        Alert("操作失败，本促销并非本机构或所属机构创建，只能由最高总部进行终止！", this.Page);
                        return;
                    }
                }
                else
                {
                    if (!_planMasterBll.IsOperBranch(this.ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo))
                    {
                        Alert("操作失败，本促销不是在本门店创建，不允许在此门店终止！", this.Page);
                        return;
                    }
                    if (_planMasterBll.IsBranchList(this.ctl00_hidSheet_No.Text.Trim()) > 1)
                    {
                        Alert("操作失败，本促销涉及多个门店，只能由总部进行终止！", this.Page);
                        return;
                    }
                }
            }

            // After a successful stop, the plan is sent to the middle platform when enabled, the
            // list is refreshed and the selection is cleared.
            if (_planMasterBll.StopSheet(this.ctl00_hidSheet_No.Text.Trim(), GVar.OperId))
            {
                SetLog(this.ctl00_hidSheet_No.Text.Trim(), "U", "终止促销", true);
                //中台功能
                if (PubClass.GetSystemValue("use_Pub_ZKProm").Trim() == "1")
                {
                    _planMasterBll.PlanToZt(this.ctl00_hidSheet_No.Text.Trim(), GVar.OperId);
                }
                SetData();
                // The number is captured before the hidden field is cleared, so the second
                // operation log still has it.
                string stoppedPlanNo = this.ctl00_hidSheet_No.Text.Trim();
                this.ctl00_hidSheet_No.Text = "";
                Alert("终止成功！", this.Page);
                PubClass.GetOperLog("促销方案终止", string.Format("促销方案[{0}]终止", stoppedPlanNo), "U", stoppedPlanNo, "t_rm_plan_master", "后台数据库日志");
            }
            else
            {
                SetLog(this.ctl00_hidSheet_No.Text.Trim(), "U", "终止促销", false);
                Alert("终止失败，促销可能已被删除或已终止！", this.Page);
            }
        }
        else if (ApproveFlag == "2")
        {
            Alert("该促销已终止!", this.Page);
        }
        else
        {
            Alert("只有已审核的促销才可以终止!", this.Page);
        }
    }

    protected void brnDelay_Click(object sender, EventArgs e)
    {
        // Only approved plans can be delayed. The actual change happens in the guide, which opens
        // with operType=4 in a layer 480 px high.
        string ApproveFlag = _planMasterBll.GetApproveFlag(this.ctl00_hidSheet_No.Text.Trim());

        if (ApproveFlag != "1")
        {
            Alert("只有已审核的促销才可以延期!", this.Page);
            return;
        }

        string jsWinShow = @" var iWidth=950;var iHeight=480;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        _openLayer('PromotionGuide.aspx?operType=4&filter=" + DateTime.Now.Ticks.ToString()
                  + "&menuId=" + ScriptUrlValue(Request.QueryString["menuId"].ToString()) + "&plan_no="
                  + this.ctl00_hidSheet_No.Text.Trim()
                + "', 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=促销方案维护;center=yes; scroll=no; resizable=no; status=no', function () { document.getElementById('btnQuery').click(); });";

        int cell_index = gvSheetQuery.GetColIndex("plan_no");
        // The key "delay" registers this startup script once per response.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "delay",
       "<script>" + jsWinShow + "</script>", false);
    }

    /// <summary>
    /// Opens the column settings window for this menu with module 1, the same module used by the
    /// ColumnsSetting calls. The query button's client id is passed along.
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int moduleId = 1;
        OpenColumnsSettingWindow(menuId, moduleId, GVar.OperId, gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }

    /// <summary>
    /// 打印
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused when the grid has no rows. In IsDemo or IsNoneDog mode it is also
        // refused unless print_demo_use is "1".
        if (gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint", "<script>alert('演示版或者无锁状态下,不支持打印功能！');</script>", false);
                return;
            }

        }
        CommReport PrintM = new CommReport();

        // QueryString keys are case-insensitive, so "MenuId" reads the same value as "menuId".
        string menuId = Request.QueryString["MenuId"].ToString();
        string rptName = "BasicCode";
        Microsoft.Reporting.WebForms.ReportParameter rpOperMan = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter rpTitle = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        Microsoft.Reporting.WebForms.ReportParameter rpSearchTime = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] rptp = { rpOperMan, rpTitle, rpSearchTime };
        EVMETOR.ISHOP4.MODEL.PagingBase paging = new EVMETOR.ISHOP4.MODEL.PagingBase();

        // A new PagingBase with GeAllData set is used, not the grid's paging model, together with
        // the current filters from GetConditions.
        paging.GeAllData = true;
        PrintM.menuId = menuId;
        PrintM.listDf = gvSheetQuery.Columns;
        PrintM.rptParam = rptp;
        PrintM.dtdata = _planMasterBll.GetList(paging, this.GetConditions()).ResultDt;


        // The report object and its JSON data are stored under two session keys. GetPrintObj
        // returns the JSON copy when the report page asks for it.
        Session["pintQryData"] = PrintM;
        Session["ProCode_Prc_PromotionProject.PrintObj"] = PrintM.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page,
           this.Page.GetType(),
           "onrptprint",
           "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rptName + "&menuId=" + ScriptUrlValue(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// Percent-encodes a value for a URL query, then escapes it for a single-quoted JavaScript
    /// string. For example, "a b&amp;c" becomes "a+b%26c".
    /// </summary>
    private static string ScriptUrlValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value));
    }

    /// <summary>
    /// Page method with session access. It returns the JSON from the last print in this session, or
    /// null if nothing has been printed.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Prc_PromotionProject.PrintObj"];

    }
}
