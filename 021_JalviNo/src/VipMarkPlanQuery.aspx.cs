/*
 * Drives a WebForms page for searching precise-marketing plans and acting on the plan chosen in
 * the grid. Filter controls and login context from GVar are gathered into a string dictionary by
 * GetConditions, and RmVipMkPlanBll.GetList uses it to fill the paged grid. The selected plan
 * number comes from the hidden ctl00_hidSheet_No control, and delete, approve, stop and copy all
 * work on it. Before they change a plan, these actions check its approve flag and, outside login
 * branch "0000", whether the branch owns it. After a successful change, SetData rebinds from the
 * first page, and print stores the full result in session for a report window.
 */
using System;
using System.Data;
using System.Dynamic;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Vip;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.DataExportCols;
using EVMETOR.ISHOP4.MODEL.ReportDataProviders;
using EVMETOR.Common;
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using ReportParameter = Microsoft.Reporting.WebForms.ReportParameter;
using System.Web.Services;
using JalviNo.CalteNo.Domain.Vip.Implement;

/// <summary>
/// 精准营销方案查询
/// </summary>
public partial class ProCode_Vip_VipMarkPlanQuery :BasePage
{
    /// <summary>
    /// Returns "0" when nothing is stored under vip_manage_by_area in ViewState; otherwise returns
    /// the stored value as text. It is passed to the plan BLL for both queries and approve/stop.
    /// </summary>
    public string VipManageByArea
    {
        get
        {
            if (ViewState["vip_manage_by_area"] == null)
                return "0";

            return ViewState["vip_manage_by_area"].ToString();
        }
    }

    #region Event

    protected void Page_Load(object sender, EventArgs e)
    {
        // Default filters and grid columns are set up only on the first request; postbacks keep
        // whatever the user has entered.
        if (!IsPostBack)
        {
            btnInsert.Attributes.Add("onclick", "OpenPromotionGuide('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["menuId"].ToString()) + "');");
            // The start date defaults to one month back. If Query_Day is configured, that number
            // of days back is used instead: a value of "7" on the 20th gives the 13th.
            txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddMonths(-1));
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = PubClass.FormatDate(DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())));
            }

            txtOperDate.Text2 = PubClass.FormatDate(DateTime.Now);

            // If reqtype or reqdate is missing from the query string, ToString throws and the
            // empty catch keeps the default start date. A "news" request with a non-empty reqdate
            // overrides the start date.
            try
            {
                if (Request.QueryString["reqtype"].ToString() == "news")
                {
                    if (Request.QueryString["reqdate"].ToString().Trim() != "")
                    {

                        txtOperDate.Text = Request.QueryString["reqdate"].ToString();
                    }
                }
            }
            catch
            {
            }
            // Column defaults are applied first and the operator's saved settings second, so the
            // saved settings take precedence. Both must run before the first bind.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvSheetQuery);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvSheetQuery);
            this.gvSheetQuery.DataTableBing();
        }

        // These client scripts are registered on every request, postbacks included, so header and
        // height sizing is reapplied after each round trip.
        BasePage.RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','gvSheetQuery', 'SheetDetailDiv')", this.Page);
        BasePage.RegisterJs2("aa1", "resizeAllGoodsHeight()", this.Page);

        // Because this block sits outside the IsPostBack check, a sheetNo in the query string
        // reruns the query on every load. It fills the plan number box and clears the approve
        // filter, so plans in any state match.
        string sheetNo = SIString.TryStr(Request.QueryString["sheetNo"], "");
        if (!string.IsNullOrEmpty(sheetNo))
        {
            this.txtSheetNo.Text = sheetNo;
            this.rblApproveFlag.SelectedValue = string.Empty;
            btnQuery_Click(sender, e);
        }
    }

    #endregion

    #region 重载控件

    /// <summary>
    /// 绑定数据源查询
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        // Re-reads the column settings and paging state from the grid. The same PagingBase object
        // passed to GetList is then written back to the grid through SetPagingModel.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvSheetQuery);
        PagingBase pb = ColumnsSetting.GetPagingModel(this.gvSheetQuery);
        Dictionary<string, string> dicConditions = this.GetConditions();
        _planMasterBll.GetList(pb, dicConditions);
        ColumnsSetting.SetPagingModel(pb, this.gvSheetQuery);
    }

    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Builds the client script for a plan-number link. It opens VipMarkPlanInfo.aspx in
            // operType 3 for that row's plan in a modal dialog, then clicks btnQuery so the list
            // reloads when the dialog closes. The tick count makes each URL distinct.
            string URL = " var iWidth=1024;var iHeight=670;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n                        window.showModalDialog('VipMarkPlanInfo.aspx?operType=3&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + EncodeUrlValueForScript(Request.QueryString["menuId"].ToString()) + "&plan_no=" + EncodeUrlValueForScript(((DataRowView)e.Row.DataItem)["plan_no"].ToString().Trim()) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=精准营销方案维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();";
            int cellIndex = this.gvSheetQuery.GetColIndex("plan_no");

            // The link is set up only when the plan_no column index is non-negative. It assumes
            // the cell's first control is a HyperLink, whose text shows the number formatted by
            // SIFunctions.FormatSheetNo.
            if (cellIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[cellIndex].Controls[0]).NavigateUrl = "javascript:" + URL;
                ((HyperLink)e.Row.Cells[cellIndex].Controls[0]).Text = SIFunctions.FormatSheetNo(((DataRowView)e.Row.DataItem)["plan_no"].ToString().Trim());
                ((HyperLink)e.Row.Cells[cellIndex].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[cellIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[cellIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    #endregion
    /// <summary>
    /// Only filters with non-blank input are added. The login-context entries are always added, and
    /// GetDataGrantConditions may add or change entries through the ref argument.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dicCondition = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(this.txtOperDate.Text.Trim()))
        {
            dicCondition.Add("oper_date_start", this.txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.txtOperDate.Text2.Trim()))
        {
            dicCondition.Add("oper_date_end", this.txtOperDate.Text2.Trim());
        }
        // Hyphens are removed and "%" is appended, so the plan number acts as a prefix pattern:
        // typing "PL-0012" sends "PL0012%".
        if (!string.IsNullOrEmpty(this.txtSheetNo.Text.Trim().Replace("-", string.Empty)))
        {
            dicCondition.Add("plan_no", this.txtSheetNo.Text.Trim().Replace("-", string.Empty) + "%");
        }
        if (!string.IsNullOrEmpty(this.txtOperID.objNo.Text.Trim()))
        {
            dicCondition.Add("oper_man", this.txtOperID.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(this.rblApproveFlag.SelectedValue))
        {
            dicCondition.Add("approve_flag", this.rblApproveFlag.SelectedValue);
        }
        if (!string.IsNullOrEmpty(this.txtPlanName.Text.Trim()))
        {
            dicCondition.Add("plan_name", this.txtPlanName.Text.Trim());
        }

        dicCondition.Add("IsVipOnly", GVar.IsVipOnly);
        dicCondition.Add("VipManageByArea", VipManageByArea);

        dicCondition.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dicCondition.Add("areaNo", GVar.CBranchAearNo);
        dicCondition.Add("LoginBranchNo", GVar.LoginBranchNo);
        dicCondition.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        dicCondition.Add("branchTradeType", GVar.TradeType);
        this.GetDataGrantConditions(ref dicCondition);

        return dicCondition;
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // 验证营销功能
        if (!isAccessible())
        {
            showUnAccessibleMsg();
            return;
        }

        // Both dates must parse and the start must not be after the end. Each failure shows its
        // own alert and stops before the grid is touched.
        DateTime dtOperBeginDt = DateTime.Now;
        DateTime dtOperEdnDt = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out dtOperBeginDt))
        {
            Alert("操作开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out dtOperEdnDt))
        {
            Alert("操作结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtOperBeginDt > dtOperEdnDt)
        {
            Alert("操作开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        // Clearing the hidden plan number drops the previous selection, so later button actions
        // have no stale plan to work on.
        ctl00_hidSheet_No.Text = "";

        // Paging and sort are reset so the new filter shows from page one in default order.
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    protected void btnCopy_Click(object sender, EventArgs e)
    {
        // iWidth and iHeight feed the dialog size. The script opens VipMarkPlanInfo.aspx in
        // operType 2 with the selected plan number, hyphens removed, then clicks btnQuery to
        // reload after the dialog closes.
        string URL = "var iWidth=1024;var iHeight=700;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page,this.GetType(), "SHOW", "<script> " + URL + "window.showModalDialog('VipMarkPlanInfo.aspx?operType=2&filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + EncodeUrlValueForScript(Request.QueryString["menuId"].ToString()) + "&plan_no=" + EncodeUrlValueForScript(this.ctl00_hidSheet_No.Text.Trim().Replace("-", "")) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=精准营销方案维护;center=yes; scroll=no; resizable=no; status=no');document.getElementById('btnQuery').click();</script>", false);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string sPlanNo = string.Empty;
        sPlanNo = this.ctl00_hidSheet_No.Text.Trim();
        // When no plan is selected, the handler does nothing and shows no message.
        if (sPlanNo != string.Empty)
        {
            //判断是否已审核
            string approveFlag = _planMasterBll.GetApproveFlag(sPlanNo);
            // An approve flag of "1" (approved) or "2" (stopped) blocks deletion. Both are checked
            // before any ownership check.
            if (approveFlag == "1")
            {
                Alert("已审核的精准营销不能删除！", this.Page);
                return;
            }

            if (approveFlag == "2")
            {
                Alert("已终止的精准营销不能删除！", this.Page);
                return;
            }

            // Logins other than branch "0000" must pass an ownership check before deleting. Delete
            // passes true as the third argument to IsOperBranch_BranchLeague, while approve and
            // stop pass false.
            if (!GVar.LoginBranchNo.Equals("0000"))
            {
                //连锁部门特殊处理
                if (GVar.TradeType == "1")
                {
                    //验证该方案是否为本机构或所属机构创建，如果不是则无权限删除
                    if (!_planMasterBll.IsOperBranch_BranchLeague(sPlanNo, GVar.LoginBranchNo, true))
                    {
                        Alert("操作失败，本精准营销并非本机构或所属机构创建，只能由最高总部进行删除！", this.Page);
                        return;
                    }
                }
                else
                {
                    //验证该方案是否为本门店创建，如果不是则无权限删除
                    if (!_planMasterBll.IsOperBranch(sPlanNo, GVar.LoginBranchNo))
                    {
                        Alert("操作失败，本精准营销不是在本门店创建，不允许在此门店删除！", this.Page);
                        return;
                    }
                }
            }

            // A false result covers a plan that was already gone or changed state after the checks
            // above, as the failure message states.
            bool bResult = _planMasterBll.DeleteSheet(sPlanNo);
            if (bResult)
            {
                SetData();
                Alert("删除成功！", this.Page);
            }
            else
                Alert("删除失败，精准营销可能已被删除、已审核或已终止！", this.Page);
        }
    }

    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // 验证营销功能
        if (!isAccessible())
        {
            showUnAccessibleMsg();
            return;
        }

        // Only flag "1" is rejected here. Any other value, including the stopped flag "2",
        // continues to the ownership check and ApproveSheet.
        string approveFlag = _planMasterBll.GetApproveFlag(ctl00_hidSheet_No.Text.Trim());

        if (approveFlag == "1")
        {
            Alert("该精准营销已审核！", this.Page);
            return;
        }

        if (!GVar.LoginBranchNo.Equals("0000"))
        {
            //连锁部门特殊处理
            if (GVar.TradeType == "1")
            {
                //验证该方案是否为本机构或所属机构创建，如果不是则无权限审核
                if (!_planMasterBll.IsOperBranch_BranchLeague(ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo, false))
                {
                    Alert("操作失败，本精准营销并非本机构或所属机构创建，只能由最高总部进行审核！", this.Page);
                    return;
                }
            }
            else
            {
                //验证该方案是否为本门店创建，如果不是则无权限审核
                if (!_planMasterBll.IsOperBranch(ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo))
                {
                    Alert("操作失败，本精准营销不是在本门店创建，不允许在此门店审核！", this.Page);
                    return;
                }
            }
        }

        // Carries the plan number, operator and the same login-context keys as GetConditions. It
        // adds currentBranchTradeType and the sale_flag/sale_id pair, which the stop handler also
        // sends.
        Dictionary<string, string> dicPlan = new Dictionary<string, string>();
        dicPlan.Add("plan_no", ctl00_hidSheet_No.Text.Trim());
        dicPlan.Add("oper_id", GVar.OperId);
        dicPlan.Add("IsVipOnly", GVar.IsVipOnly);
        dicPlan.Add("VipManageByArea", VipManageByArea);
        dicPlan.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dicPlan.Add("areaNo", GVar.CBranchAearNo);
        dicPlan.Add("LoginBranchNo", GVar.LoginBranchNo);
        dicPlan.Add("currentBranchTradeType", GVar.TradeType);
        dicPlan.Add("sale_flag", GVar.Sale_flag.ToString());
        dicPlan.Add("sale_id", GVar.Sale_id);

        // ApproveSheet may write a failure reason into this builder. When it stays empty, a
        // generic message is shown instead.
        StringBuilder sFailReason = new StringBuilder();
        bool bResult = _planMasterBll.ApproveSheet(dicPlan, sFailReason);
        if (bResult)
        {
            SetData();
            Alert("方案审核成功，会员赠送信息将在后台异步执行，赠送成功后将会直接发送至会员账户，赠送失败时会在日志中记录，请注意查看！", this.Page);
        }
        else
        {
            if (sFailReason.Length == 0)
                Alert("审核失败，精准营销可能已被删除、已审核或已终止！", this.Page);
            else
                Alert(string.Format("审核失败！{0}", sFailReason.ToString()), this.Page);
        }
    }

    protected void btnStop_ServerClick(object sender, EventArgs e)
    {
        string planNo = ctl00_hidSheet_No.Text.Trim();

        string approveFlag = _planMasterBll.GetApproveFlag(planNo);

        // Only a plan whose flag is exactly "1" can be stopped. An already stopped plan ("2") and
        // any other state are rejected with their own messages.
        if (approveFlag == "2")
        {
            Alert(string.Format("精准营销({0})已终止！",planNo), this.Page);
            return;
        }

        if (approveFlag != "1")
        {
            Alert(string.Format("精准营销({0})未审核，无需终止！",planNo), this.Page);
            return;
        }

        if (!GVar.LoginBranchNo.Equals("0000"))
        {
            //连锁部门特殊处理
            if (GVar.TradeType == "1")
            {
                //验证该方案是否为本机构或所属机构创建，如果不是则无权限终止
                if (!_planMasterBll.IsOperBranch_BranchLeague(ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo, false))
                {
                    Alert(string.Format("操作失败，精准营销({0})并非本机构或所属机构创建，只能由最高总部进行终止！",planNo), this.Page);
                    return;
                }
            }
            else
            {
                //验证该方案是否为本门店创建，如果不是则无权限终止
                if (!_planMasterBll.IsOperBranch(ctl00_hidSheet_No.Text.Trim(), GVar.LoginBranchNo))
                {
                    Alert(string.Format("操作失败，精准营销{0}不是在本门店创建，不允许在此门店终止！",planNo), this.Page);
                    return;
                }
            }
        }


        Dictionary<string, string> dicPlan = new Dictionary<string, string>();
        dicPlan.Add("plan_no",planNo);
        dicPlan.Add("oper_id", GVar.OperId);
        dicPlan.Add("IsVipOnly", GVar.IsVipOnly);
        dicPlan.Add("VipManageByArea", VipManageByArea);
        dicPlan.Add("isAreaLogin", GVar.IsAreaOper.ToString());
        dicPlan.Add("areaNo", GVar.CBranchAearNo);
        dicPlan.Add("LoginBranchNo", GVar.LoginBranchNo);
        dicPlan.Add("currentBranchTradeType", GVar.TradeType);
        dicPlan.Add("sale_flag", GVar.Sale_flag.ToString());
        dicPlan.Add("sale_id", GVar.Sale_id);

        StringBuilder sFailReason = new StringBuilder();
        // Takes the same keys as approval, and reports failure the same way through the builder
        // and the boolean result.
        bool bResult = _planMasterBll.StopSheet(dicPlan, sFailReason);
        if (bResult)
        {
            SetData();
            Alert(string.Format("精准营销({0})终止成功！", planNo), this.Page);
					
        }
        else
        {
            if (sFailReason.Length == 0)
                Alert(string.Format("终止失败，精准营销({0})可能已被删除、未审核或已终止！", planNo), this.Page);
            else
                Alert(string.Format("终止失败！{0}", sFailReason.ToString()), this.Page);
        }
    }

    /// <summary>
    /// 设置数据（重查）
    /// </summary>
    private void SetData()
    {
        // Validates the dates the same way as btnQuery_Click, with different wording, and rebinds
        // from page one. It skips the access check and leaves the hidden selection in place.
        DateTime dtBeginDt = DateTime.Now;
        DateTime dtEdnDt = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out dtBeginDt))
        {
            Alert("精准营销开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out dtEdnDt))
        {
            Alert("精准营销结束日期有误,请重新输入！", this.Page);
            return;
        }
        if (dtBeginDt > dtEdnDt)
        {
            Alert("精准营销开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.Attributes["SortExpression"] = null;
        gvSheetQuery.Attributes["SortDirection"] = null;
        gvSheetQuery.DataTableBing();
    }

    #region 控件重载

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int typeindex = 1;

        // Opens the column-settings window for this menu and grid type 1, passing btnQuery's
        // client id.
        BasePage.OpenColumnsSettingWindow(menuId, typeindex, BasePage.GVar.OperId, gvSheetQuery, this.Page, btnQuery.ClientID, null);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // 验证营销功能
        if (!isAccessible())
        {
            showUnAccessibleMsg();
            return;
        }

        // An empty grid blocks printing before the demo-mode check or any data is fetched.
        if (gvSheetQuery.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        else
        {
            // In demo mode or without the dongle (IsNoneDog), printing is allowed only when
            // print_demo_use is "1".
            if (GVar.IsDemo || GVar.IsNoneDog)
            {
                if (PubClass.GetSystemValue("print_demo_use") != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或者无锁状态下,不支持打印功能！');</script>", false);
                    return;
                }
            }

            CommReport myReport = new CommReport();
            string menuId = Request.QueryString["MenuId"].ToString();
            string printType = "BasicCode";
            var param1 = new ReportParameter("inoper_id", GVar.OperName);
            var param2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
            var param3 = new ReportParameter("searchTime", "");
            
            // GeAllData is set so GetList returns every matching row rather than one grid page,
            // using the same conditions as the on-screen query.
            PagingBase pb = new PagingBase();
            pb.GeAllData = true;
            myReport.menuId = menuId;
            myReport.listDf = gvSheetQuery.Columns;
            myReport.rptParam = new[] { param1, param2, param3 };
            myReport.dtdata = _planMasterBll.GetList(pb, this.GetConditions()).ResultDt;
            // Both session entries are written before the report window opens. The JSON copy under
            // the PrintObj key is what GetPrintObj returns.
            Session["pintQryData"] = myReport;
            Session["ProCode_Vip_VipMarkPlanQuery.PrintObj"] = myReport.dtdata.ToJson();

            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + printType + "&menuId=" + EncodeUrlValueForScript(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
        }
    }

    /// <summary>
    /// URL-escapes the value first and then escapes it for a JavaScript string literal, so it can
    /// sit inside a quoted query string in the generated script. For example, "a&amp;b c" becomes
    /// "a%26b%20c". Null becomes an empty string.
    /// </summary>
    private static string EncodeUrlValueForScript(string value)
    {
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? string.Empty));
    }

    /// <summary>
    /// A page method that uses session state and returns the JSON stored by btnPrint_Click for this
    /// session. It returns null if no print has run.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static object  GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Vip_VipMarkPlanQuery.PrintObj"];
    }

    #endregion
    protected string GetUrl()
    {
        // Drops the current query string and rebuilds it with a fresh tick count and the menuId,
        // so every call yields a distinct URL.
        string strURL = Request.Url.ToString();
        strURL = strURL.Split(new char[] { '?' })[0];
        strURL = strURL + "?filter=" + DateTime.Now.Ticks.ToString() + "&menuId=" + Request.QueryString["menuId"].ToString();
        return strURL;
    }

    /// <summary>
    /// Created once per page instance, and used by every query, check and state change on this
    /// page.
    /// </summary>
    RmVipMkPlanBll _planMasterBll = new RmVipMkPlanBll();

    #region 注册码验证
    private void showUnAccessibleMsg()
    {
        Alert("会员营销模块未注册，功能受限，如需正常使用，请联系当地经销商进行注册购买。", this.Page);
    }

    /// <summary>
    /// Grants access when AccessAuthorization reports the module as accessible, or in demo mode
    /// even when it does not. It returns false only when both are false.
    /// </summary>
    private bool isAccessible()
    {
        bool isAccessible = false;

        AccessAuthorization accesscontrol = new AccessAuthorization();
        isAccessible = accesscontrol.IsAccessible();

        if (!isAccessible && !GVar.IsDemo)
        {
            return false;
        }

        return true;
    }
    #endregion
}
