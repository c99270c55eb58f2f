/*
 * Master page shared by report screens. On first load it adds client key handlers to the item
 * search fields, prepares the active grid's column and paging settings, and shows buttons that
 * only some menus use; on every request it also sets the title and header script, and for menu
 * G203 it hides the query button. The active grid is always found as "gvRpt" plus the hidden table
 * id, and the query, stop, SMS, print and export handlers all work on that grid and its data
 * table. The order actions load one order by the sheet_no query value, update its local status
 * first and then call the remote store API with credentials from system settings. Print and export
 * pass a CommReport to the content page through ICommPrint, then hand it on through session or
 * stream it as a file.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using EVMETOR.WebControl;
using System.Collections.Generic;
using Newtonsoft.Json;
using Microsoft.Reporting.WebForms;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using SIString = EVMETOR.Common.SIString;
using ICommPrint = EVMETOR.Common.ICommPrint;

public partial class ProCode_RptPage : System.Web.UI.MasterPage
{
    #region 公共属性
    /// <summary>
    /// Credentials for the remote store API, read from system settings when the page object is
    /// created and empty when unset; each order action builds its API client from these two values.
    /// </summary>
    protected string appID = PubClass.GetSystemValue("yz_appid", "");
    protected string appSecert = PubClass.GetSystemValue("yz_appsecert", "");
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the AjaxPro client proxy for this class is
        // registered each time the page renders.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_RptPage), this.Page);
        // Key handlers, grid settings and menu-specific buttons are set up only on the first load,
        // not on postbacks.
        if (!IsPostBack)
        {
            //将查询按钮与查询条件中的条码录入框的回车事件绑定到一起
            if (rptQuery.FindControl("txtItemNo") != null)
            {
                ((TextBox)rptQuery.FindControl("txtItemNo")).Attributes.Add("onkeydown", "if(event.keyCode==13){ if (GetItemInfo_Rpt(document.getElementById('" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "').value,'" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "')) return ;ShowItemSelectWindow('txtItemNo','txtItemName',document.getElementById('" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "').value);return false;}");
            }
            // For the display box, Enter first tries GetItemInfo_Rpt with the hidden item-number
            // box as a third target. If that returns false, the search window opens with the
            // hidden item number when the display text has ']' after its first character,
            // otherwise with the typed text. Clearing the display box on blur also empties the
            // hidden item number, so a query does not keep a stale code.
            if (rptQuery.FindControl("txtShowItem") != null && rptQuery.FindControl("txtItemNo") != null)
            {
                ((TextBox)rptQuery.FindControl("txtShowItem")).Attributes.Add("onkeydown", "if(event.keyCode==13){ if (GetItemInfo_Rpt(document.getElementById('" + ((TextBox)rptQuery.FindControl("txtShowItem")).ClientID + "').value,'" + ((TextBox)rptQuery.FindControl("txtShowItem")).ClientID + "','" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "')) return ;var qval=document.getElementById('" + ((TextBox)rptQuery.FindControl("txtShowItem")).ClientID + "').value.indexOf(']')>0?document.getElementById('" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "').value:document.getElementById('" + ((TextBox)rptQuery.FindControl("txtShowItem")).ClientID + "').value; ShowItemSelectWindow('txtItemNo','txtItemName',qval);return false;}");
                ((TextBox)rptQuery.FindControl("txtShowItem")).Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + ((TextBox)rptQuery.FindControl("txtItemNo")).ClientID + "').value='';}");
            }
            // Same blur rule for the sub-number pair: emptying the display box clears its hidden
            // code box.
            if (rptQuery.FindControl("txtShowItemSubNo") != null && rptQuery.FindControl("txtItemSubno") != null)
            {
                ((TextBox)rptQuery.FindControl("txtShowItemSubNo")).Attributes.Add("onblur", "if(trim(this.value)==''){document.getElementById('" + ((TextBox)rptQuery.FindControl("txtItemSubno")).ClientID + "').value='';}");
            }


            // The grid id is "gvRpt" followed by the hidden table id. With an empty table id this
            // finds the control named plain "gvRpt", while the settings calls below use table 1.
            GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
            int tableId = hdTableID.Value != "" ? Convert.ToInt32(hdTableID.Value) : 1;
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), tableId, BasePage.GVar.OperId, gvRpt);
            // Stored settings for this menu, table and operator are read after the defaults are
            // prepared on the same grid.
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), tableId, BasePage.GVar.OperId, gvRpt);
            // The paging model is read from the grid after the column settings above are applied,
            // then written back to the same grid before its empty state is reset.
            PagingBase paging = ColumnsSetting.GetPagingModel(gvRpt);
            ColumnsSetting.SetPagingModel(paging, gvRpt);
            gvRpt.ResetEmptyData();
            // Menu 3205 is the only one that shows the two promotion-stop buttons. Each click
            // first runs a client check that cancels the postback when it returns false, passing
            // true for a single row and false for the whole plan.
            if (Request["menuId"].Trim() == "3205")
            {
                btnStop.Visible = true;
                btnStopAll.Visible = true;
                btnStop.Attributes.Add("onclick", "if(!On_GridViewRowStop(true)){return false;}");
                btnStopAll.Attributes.Add("onclick", "if(!On_GridViewRowStop(false)){return false;};");
            }

            //查询按钮绑定触发事件，用于调用补丁query节点，触发自定义的查询函数
            Button btnPatch = rptQuery.FindControl("btnPatch") as Button;
            if (btnPatch != null)
            {
                // When the content page has a patch button, the query button no longer posts back
                // itself. It returns false and, on a zero-delay timer, clicks the patch button by
                // its generated client id so the content page's own query runs; any script error
                // in that click is caught and ignored.
                btnQuery.Attributes.Add("onclick", "setTimeout(function(){try{document.all.ctl00_rptQuery_btnPatch.click()}catch(e){}},0);return false;");
            }

            //如果程序从小票打印界面的“查看交易”功能进入，那就直接查询
            if (PubClass.GetSystemValue("pos_isvipsmallpay", "0") == "1" && Request["menuId"].Trim() == "4319"
                && !string.IsNullOrEmpty(Request["TransNo"]) && Request["TransNo"].Trim() == "LEVP" && !string.IsNullOrEmpty(Request.QueryString["card_id"]))
            {
                // The direct query runs only when the small-pay system flag is "1", the menu is
                // 4319, TransNo is "LEVP" and a card_id query value exists. It reuses the query
                // handler with the load event's arguments.
                btnQuery_Click(sender, e);
            }
        }
        //代码补丁
        BasePage.RegisterJs2("divHegith", "SetDivHegith(3,'SheetWhere','SheetDetailDiv');", Page);
        // The title comes from the menu name on every request. Query-string lookups ignore case,
        // so "menuid" reads the same value as "menuId". The G203 branch below runs after this line
        // and overwrites the title.
        sp_basic.InnerHtml = CommonBLL.GetMenuName(Request.QueryString["menuid"]);

        // The grid is looked up again on every request, including postbacks. When it uses a root
        // header, a client script fixes that header using the grid's generated id,
        // "ctl00_rptDetail_gvRpt" plus the table id.
        GridViewEx gvRpt1 = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        if (gvRpt1.IsRootHeader)
        {
            BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_rptDetail_gvRpt" + hdTableID.Value + "', 'SheetDetailDiv')", Page);
        }

        if (Request["menuId"].Trim() == "G203")//有赞订单 G203
        {
            // For G203 the query button is hidden on the client on every request, and the detail
            // caption and title are replaced with fixed text.
            BasePage.RegisterJs2("G203Query", "document.all.ctl00_btnQuery.style.display='none';", Page);
            Span1.InnerText = "单据明细";
            sp_basic.InnerHtml = "有赞订单";
        }
    }

    /// <summary>
    /// 根据查询条件查询数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        //查询数据
        DateTime start = DateTime.Now;
        // A new query starts on the first page and clears the stored sort, so results are not
        // shown on an old page or in an old order.
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        gvRpt.CurrentPageIndex = 0;
        gvRpt.Attributes["SortExpression"] = null;
        gvRpt.Attributes["SortDirection"] = null;
        // The filter text is moved into txtFiltrate before binding, and the source box is emptied
        // afterwards, so it applies to this one query only.
        txtFiltrate.Text = txtFiltrateOther.Text;
        gvRpt.DataTableBing();
        // Elapsed time is shown in seconds with two decimals; for example, 1.234 seconds shows as
        // "1.23".
        lblTime.Text = "本次查询耗时：" + (DateTime.Now - start).TotalSeconds.ToString("N2") + " 秒";
        txtFiltrateOther.Text = "";
    }

    /// <summary>
    /// 有赞订单发货
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        YZSheetMasterBll yzBll = new YZSheetMasterBll();
        // A missing or empty sheet_no becomes "", which stops the action with an alert before any
        // lookup.
        string sheetNo = string.IsNullOrEmpty(Request.QueryString["sheet_no"]) ? "" : Request.QueryString["sheet_no"].ToString();
        if (sheetNo == "")
        {
            BasePage.Alert("此订单不存在,不能发货!", this.Page);
            return;
        }
        CheckBox chkNoExpress = rptQuery.FindControl("chkis_no_express") as CheckBox;
        DropDownList ddlOutStype = rptQuery.FindControl("ddlout_stype") as DropDownList;
        TextBox txtOutSid = rptQuery.FindControl("txtout_sid") as TextBox;
        // Carrier and tracking number are required only when the no-express box is unchecked, and
        // both must be non-blank after trimming.
        if (!chkNoExpress.Checked)
        {
            if (ddlOutStype.SelectedValue.Trim() == "" || txtOutSid.Text.Trim() == "")
            {
                BasePage.Alert("请先填写完整物流信息，然后发货!", this.Page);
                return;
            }
        }
        // If no order row comes back, the method ends without any message.
        DataTable dtOrder = yzBll.GetSingleOrder(sheetNo);
        if (dtOrder != null && dtOrder.Rows.Count > 0)
        {
            string voucherNo = dtOrder.Rows[0]["voucher_no"].ToString();
            // && binds tighter than ||. Shipping is therefore allowed for any order awaiting
            // shipment, or for an order awaiting payment whose pay type is cash on delivery.
            if (dtOrder.Rows[0]["status"].ToString() == "待发货" || dtOrder.Rows[0]["status"].ToString() == "待付款" && dtOrder.Rows[0]["pay_type"].ToString() == "货到付款")
            {
                t_yz_sheet_master model = new t_yz_sheet_master();
                model.sheet_no = sheetNo;
                // The local record is updated first, and a failed update returns before the remote
                // API is called.
                model.status = "WAIT_BUYER_CONFIRM_GOODS";
                model.modified_id = BasePage.GVar.OperId;
                model.memo = "思迅系统发货";
                model.out_stype = ddlOutStype.SelectedValue.Trim();
                model.out_sid = txtOutSid.Text.Trim();
                model.is_no_express = chkNoExpress.Checked ? "1" : "0";
                if (!yzBll.UpdateStatus(model))
                {
                    BasePage.Alert("发货失败!", this.Page);
                    return;
                }
                // The remote call happens only after the local update succeeds. A remote failure
                // leaves the order shipped locally and is only reported to the user.
                YZApi.KDTApiKit kit = new YZApi.KDTApiKit(appID, appSecert);
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("tid", voucherNo.Trim());
                param.Add("is_no_express", chkNoExpress.Checked ? "1" : "0");
                // Carrier and tracking number are sent only when express is used, matching the
                // check above.
                if (!chkNoExpress.Checked)
                {
                    param.Add("out_stype", ddlOutStype.SelectedValue.Trim());
                    param.Add("out_sid", txtOutSid.Text.Trim());
                }
                string response = kit.post("kdt.logistics.online.confirm", param, null, "");
                YZApi.kdtResult result = kit.getResult(response, Server, voucherNo + " 订单发货");
                // The remote step counts as failed on Error, or on Success when the response text
                // lacks ": true". On Error the response text is added as the reason; otherwise the
                // user is told to correct the online status by hand.
                if (result.retType == YZApi.ResultType.Error || result.retType == YZApi.ResultType.Success && !result.response.ToString().Contains(": true"))
                {
                    string msg = "订单[" + voucherNo + "]本地方发成功，有赞线上更新发状态失败";
                    if (result.retType == YZApi.ResultType.Error)
                        msg = msg + ", 原因：" + result.response.ToString();
                    else
                        msg += ", 请自行处理线上状态，本地不做重新发";
                    BasePage.Alert(msg, this.Page);
                }
                else
                {
                    BasePage.Alert("发货成功!", this.Page);
                }
                // After any outcome of the remote step, Send and Close are disabled and Sign is
                // enabled.
                btnSend.Disabled = true;
                btnOver.Disabled = false;
                btnCloseOrder.Disabled = true;
                return;
            }
            // Reached for found orders whose status or pay type does not allow shipping.
            BasePage.Alert("此订单尚未付款或已经发货,不能发货!", this.Page);
        }
    }

    /// <summary>
    /// 有赞订单签收
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOver_Click(object sender, EventArgs e)
    {
        YZSheetMasterBll yzBll = new YZSheetMasterBll();
        string sheetNo = string.IsNullOrEmpty(Request.QueryString["sheet_no"]) ? "" : Request.QueryString["sheet_no"].ToString();
        if (sheetNo == "")
        {
            BasePage.Alert("此订单不存在,不能签收!", this.Page);
            return;
        }
        DataTable dtOrder = yzBll.GetSingleOrder(sheetNo);
        if (dtOrder != null && dtOrder.Rows.Count > 0)
        {
            string voucherNo = dtOrder.Rows[0]["voucher_no"].ToString();
            // Only orders whose status reads as shipped can be signed; any other status falls
            // through to the alert at the end.
            if (dtOrder.Rows[0]["status"].ToString() == "已发货")
            {
                t_yz_sheet_master model = new t_yz_sheet_master();
                model.sheet_no = sheetNo;
                // Same order as shipping: the local status is written first, and the remote sign
                // call follows only if that write succeeds.
                model.status = "TRADE_BUYER_SIGNED";
                model.modified_id = BasePage.GVar.OperId;
                model.memo = "思迅系统签收";
                if (!yzBll.UpdateStatus(model))
                {
                    BasePage.Alert("签收失败!", this.Page);
                    return;
                }
                YZApi.KDTApiKit kit = new YZApi.KDTApiKit(appID, appSecert);
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("tid", voucherNo.Trim());
                string response = kit.post("kdt.logistics.online.marksign", param, null, "");
                YZApi.kdtResult result = kit.getResult(response, Server, voucherNo + " 订单签收");
                // Uses the same success rule as shipping: an Error, or a Success response without
                // ": true", is reported as an online failure.
                if (result.retType == YZApi.ResultType.Error || result.retType == YZApi.ResultType.Success && !result.response.ToString().Contains(": true"))
                {
                    string msg = "订单[" + voucherNo + "]本地方签收成功，有赞线上更新签收状态失败";
                    if (result.retType == YZApi.ResultType.Error)
                        msg = msg + ", 原因：" + result.response.ToString();
                    else
                        msg += ", 请自行处理线上状态，本地不做重新签收";
                    BasePage.Alert(msg, this.Page);
                }
                else
                {
                    BasePage.Alert("签收成功!", this.Page);
                }
                // Only the Sign button is disabled afterwards; the other buttons keep their state.
                btnOver.Disabled = true;
                return;
            }
            BasePage.Alert("此订单尚未发货,不能签收!", this.Page);
        }
    }

    /// <summary>
    /// 有赞订单关闭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCloseOrder_Click(object sender, EventArgs e)
    {
        YZSheetMasterBll yzBll = new YZSheetMasterBll();
        string sheetNo = string.IsNullOrEmpty(Request.QueryString["sheet_no"]) ? "" : Request.QueryString["sheet_no"].ToString();
        if (sheetNo == "")
        {
            BasePage.Alert("此订单不存在,不能关闭!", this.Page);
            return;
        }
        DataTable dtOrder = yzBll.GetSingleOrder(sheetNo);
        if (dtOrder != null && dtOrder.Rows.Count > 0)
        {
            // By precedence, closing is allowed for any order awaiting payment, or for an order
            // awaiting shipment with cash on delivery. This is the reverse pairing of the shipping
            // rule.
            if (dtOrder.Rows[0]["status"].ToString() == "待付款" || dtOrder.Rows[0]["status"].ToString() == "待发货" && dtOrder.Rows[0]["pay_type"].ToString() == "货到付款")
            {
                string voucherNo = dtOrder.Rows[0]["voucher_no"].ToString();
                t_yz_sheet_master model = new t_yz_sheet_master();
                model.sheet_no = sheetNo;
                model.status = "TRADE_CLOSED_BY_USER";
                model.modified_id = BasePage.GVar.OperId;
                model.memo = "思迅系统关闭";
                if (!yzBll.UpdateStatus(model))
                {
                    BasePage.Alert("关闭失败!", this.Page);
                    return;
                }
                YZApi.KDTApiKit kit = new YZApi.KDTApiKit(appID, appSecert);
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("tid", voucherNo.Trim());
                string response = kit.post("kdt.trade.close", param, null, "");
                YZApi.kdtResult result = kit.getResult(response, Server, voucherNo + " 订单关闭");
                // Here only Error counts as failure; the text of a Success response is not
                // checked.
                if (result.retType == YZApi.ResultType.Error)
                {
                    string msg = "订单[" + voucherNo + "]本地方关闭成功，有赞线上更新关闭状态失败";
                    // A non-empty error text becomes the reason; an empty one tells the user to
                    // correct the online status by hand.
                    if (result.response.ToString() != "")
                        msg = msg + ", 原因：" + result.response.ToString();
                    else
                        msg += ", 请自行处理线上状态，本地不做重新关闭";
                    BasePage.Alert(msg, this.Page);
                }
                else
                {
                    BasePage.Alert("关闭成功!", this.Page);
                }
                btnCloseOrder.Disabled = true;
                return;
            }
            BasePage.Alert("此订单尚已付款或已经发货,不能关闭!", this.Page);
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnComeback_Click(object sender, EventArgs e)
    {
        // The return target is chosen from hidFuncName. Any other value, including empty, goes
        // back to the order list under menu G203.
        if (hidFuncName.Value.ToString().Trim() == "RptVipScoreInOut")
        {
            Response.Redirect("RptVipScoreInOut.aspx?menuId=6521");
            return;
        }
        if (hidFuncName.Value.ToString().Trim() == "RptVipLoyaltyAnalysis")
        {
            Response.Redirect("RptVipLoyaltyAnalysis.aspx?menuId=6518");
            return;
        }
        Response.Redirect("YZSheetQuery.aspx?menuId=G203");
    }

    /// <summary>
    /// 停止促销
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnStop_Click(object sender, EventArgs e)
    {
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        String strId = this.hidCurrSelectedRowId.Text;
        // The method returns quietly on a blank selection, an empty data table, or a parsed id of
        // 0.
        if (strId.Trim() == "") return;
        if (gvRpt.DtSource.Rows.Count == 0) return;
        int id = SIString.TryInt(strId);
        if (id == 0) return;
        // The selected id is 1-based, and values past the row count wrap around. With 10 rows, 23
        // gives 3, which is index 2; 20 gives 0, which becomes 10, which is index 9.
        if (id > gvRpt.DtSource.Rows.Count)
        {
            int num = gvRpt.DtSource.Rows.Count;
            id = id % num;
            if (id == 0) id = num;
        }
        // Converts to a zero-based index; a negative id stops here.
        id = id - 1;
        if (id < 0) return;
        string planNo = gvRpt.DtSource.Rows[id]["plan_no"].ToString();
        string rowid = gvRpt.DtSource.Rows[id]["row_IDNO"].ToString();
        RptQueryBll myBll = new RptQueryBll();
        // Stops the one promotion row by plan number and row id, then counts what the plan still
        // returns. When that count is 0, the whole plan is stopped under the current operator.
        myBll.UpdatePromoteStop(planNo, rowid.ToString());

        int count = myBll.SelectPromoteCount(planNo);

        string operid = BasePage.GVar.OperId;
        if (count == 0)
        {
            myBll.UpdatePromoteStopMaster(planNo, operid);
        }

        // Requeries the same way as the query button, first page and no sort, but without moving
        // the filter text.
        DateTime start = DateTime.Now;
        gvRpt.CurrentPageIndex = 0;
        gvRpt.Attributes["SortExpression"] = null;
        gvRpt.Attributes["SortDirection"] = null;
        gvRpt.DataTableBing();
        lblTime.Text = "本次查询耗时：" + (DateTime.Now - start).TotalSeconds.ToString("N2") + " 秒";
    }

    /// <summary>
    /// 整单停止
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnStopAll_Click(object sender, EventArgs e)
    {
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        String strId = this.hidCurrSelectedRowId.Text;
        if (strId.Trim() == "") return;
        if (gvRpt.DtSource.Rows.Count == 0) return;
        int id = SIString.TryInt(strId);
        if (id == 0) return;
        // Same 1-based selection and wrap-around as the single-row stop; with 10 rows, 23 selects
        // index 2.
        if (id > gvRpt.DtSource.Rows.Count)
        {
            int num = gvRpt.DtSource.Rows.Count;
            id = id % num;
            if (id == 0) id = num;
        }
        id = id - 1;
        if (id < 0) return;
        string planNo = gvRpt.DtSource.Rows[id]["plan_no"].ToString();
        string operid = BasePage.GVar.OperId;
        RptQueryBll myBll = new RptQueryBll();
        // Stops the whole plan directly, without stopping the selected row first.
        myBll.UpdatePromoteStopMaster(planNo, operid);

        DateTime start = DateTime.Now;
        gvRpt.CurrentPageIndex = 0;
        gvRpt.Attributes["SortExpression"] = null;
        gvRpt.Attributes["SortDirection"] = null;
        gvRpt.DataTableBing();
        lblTime.Text = "本次查询耗时：" + (DateTime.Now - start).TotalSeconds.ToString("N2") + " 秒";
    }

    /// <summary>
    /// 群发短信
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEmail_Click(object sender, EventArgs e)
    {
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        // An empty grid is reported and nothing is sent.
        if (gvRpt.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能发送短信！", this.Page);
            return;
        }
        CommReport commReport = new CommReport();

        // The print title is empty here. Only the data that PrintSheet puts in dtdata is used, as
        // the customer list.
        commReport.rptParam = new ReportParameter[]
        {
            new ReportParameter("inoper_id", BasePage.GVar.OperName),
            new ReportParameter("print_title", "")
        };
        // The content page must implement ICommPrint, and its dtdata must have mobile, vip_name
        // and card_id columns for the loop below.
        ICommPrint var = rptDetail.Page as ICommPrint;
        var.PrintSheet(commReport);
        DataTable customerList = commReport.dtdata;
        // The session entry is cleared before the list is rebuilt. If building fails, it holds
        // null rather than the previous list.
        this.Session["seldt"] = null;
        DataTable dt = new DataTable();
        // The result table has three columns: name from vip_name, mobelNmu from the cleaned
        // mobile, and cardId from card_id.
        DataColumn dc = new DataColumn();
        DataColumn dc1 = new DataColumn();
        DataColumn dc2 = new DataColumn();
        dc.ColumnName = "name";
        dc1.ColumnName = "mobelNmu";
        dc2.ColumnName = "cardId";
        dt.Columns.Add(dc);
        dt.Columns.Add(dc1);
        dt.Columns.Add(dc2);

        for (int i = 0; i < customerList.Rows.Count; i++)
        {
            // Mobile cells may hold "&nbsp;" from grid rendering or the literal text "NULL". Those
            // rows are skipped, and the same cleanup is applied before numbers are compared or
            // stored.
            if (!string.IsNullOrEmpty(customerList.Rows[i]["mobile"].ToString()) &&
                customerList.Rows[i]["mobile"].ToString() != "NULL" && 
                customerList.Rows[i]["mobile"].ToString().Replace("&nbsp;", "").Trim() != "")
            {
                // Duplicates are matched by cleaned mobile number and the first row is kept. Two
                // customers with the same number give one entry with the first name. Each row is
                // compared with every row already added.
                if (dt.Rows.Count > 0)
                {
                    bool flag = false;
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        if (customerList.Rows[i]["mobile"].ToString().Replace("&nbsp;", "").Trim() == dt.Rows[j]["mobelNmu"].ToString().Trim())
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                        continue;
                }
                // The row is added before its fields are set; values written after Add still land
                // in that table row.
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);

                dr["name"] = customerList.Rows[i]["vip_name"].ToString().Replace("&nbsp;", "").Trim();
                dr["mobelNmu"] = customerList.Rows[i]["mobile"].ToString().Replace("&nbsp;", "").Trim();
               dr["cardId"] = customerList.Rows[i]["card_id"].ToString().Replace("&nbsp;", "").Trim();
            }
        }
        this.Session["seldt"] = dt;
        // The SMS dialog gets the list only through Session["seldt"]. Its URL carries menu 6604
        // and a random filter value, so each open requests a fresh page.
        const int sendGroupMenuId = 6604;

        const string feature = @"var iWidth=630;var iHeight=623;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> " + feature + " window.showModalDialog('../Sms/SendGroup.aspx?Seamil=1&menuId=" + sendGroupMenuId + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 列设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSetting_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        // The table id defaults to 1 when the hidden field is empty; any other value must be
        // numeric for Convert.ToInt32.
        int tableId = 1;
        if (this.hdTableID.Value != "")
        {
            tableId = Convert.ToInt32(this.hdTableID.Value);
        }
        string operId = BasePage.GVar.OperId;
        if (string.IsNullOrEmpty(menuId))
        {
            throw new Exception("menuId不能为空！");
        }
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        // The column settings are checked before the dialog opens. The dialog URL carries a tick
        // count so each request differs, the URL-encoded menu, the table and the operator.
        ColumnsSetting.CheckSettings(menuId, tableId, operId, gvRpt);
        string scriptCommand = "../../CommonPage/ColumnSet.aspx?t=" + DateTime.Now.Ticks + "&frm_id=" + HttpUtility.UrlEncode(menuId) + "&table_id=" + tableId + "&oper_id=" + operId;

        // The script defines setColumnsCallback, which clicks the query button when given a truthy
        // value. The dialog's own return value is kept in val.
        ScriptManager.RegisterStartupScript(btnSet, GetType(), "SHOW", "<script>var iWidth=550;var iHeight=429;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('" + scriptCommand + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){document.getElementById('" + btnQuery.ClientID + "').click();}}</script>", false);

    }

    /// <summary>
    /// 过滤条件维护
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFiltrate_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int tableId = 1;
        if (this.hdTableID.Value != "")
        {
            tableId = Convert.ToInt32(this.hdTableID.Value);
        }
        string operId = BasePage.GVar.OperId;
        if (string.IsNullOrEmpty(menuId))
        {
            throw new Exception("menuId不能为空！");
        }
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;
        // Same flow as column settings, but the dialog edits the filter conditions for this menu,
        // table and operator.
        ColumnsSetting.CheckSettings(menuId, tableId, operId, gvRpt);
        string scriptCommand = "../../CommonPage/FiltrateWhere.aspx?t=" + DateTime.Now.Ticks + "&frm_id=" + HttpUtility.UrlEncode(menuId) + "&table_id=" + tableId + "&oper_id=" + operId;

        // Uses the same callback pattern: the query button is clicked only if setColumnsCallback
        // receives a truthy value.
        ScriptManager.RegisterStartupScript(btnFiltrate, GetType(), "SHOW", "<script>var iWidth=550;var iHeight=429;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('" + scriptCommand + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){document.getElementById('" + btnQuery.ClientID + "').click();}}</script>", false);
    }

    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        CommReport commReport = new CommReport();
        // The key differs in case from other lookups but reads the same value.
        string menuId = Request.QueryString["MenuId"].ToString();
        int tableId = 1;
        if (this.hdTableID.Value != "")
        {
            tableId = Convert.ToInt32(this.hdTableID.Value);
        }
        string func1 = "Rpt";
        string printtitle = CommonBLL.GetMenuName(menuId).Trim();
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;

        if (gvRpt.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // Demo or IsNoneDog mode blocks printing unless the print_demo_use setting is "1". The
        // empty-grid check above runs first.
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)//演示版可以执行，强制他执行exit，让其程序无法继续执行
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        commReport.menuId = menuId;
        commReport.listDf = gvRpt.Columns;
        commReport.rptParam = new ReportParameter[]{
                new ReportParameter("inoper_id",BasePage.GVar.OperName),
                new ReportParameter("print_title",printtitle),
                new ReportParameter("searchTime","")
            };
        ICommPrint var = rptDetail.Page as ICommPrint;
        // PrintSheet must run before searchTime is replaced, because it fills OtherShowInfo with
        // the query conditions; index 2 is the searchTime parameter.
        var.PrintSheet(commReport);
        commReport.rptParam[2] = new ReportParameter("searchTime", commReport.OtherShowInfo);//带出导出/打印的查询条件

        // The report object reaches the popup report page through session. The report name is
        // "Rpt", or "YZSheet" for G203.
        this.Session["pintQryData"] = commReport;
        if (this.Request["menuId"].Trim() == "G203") func1 = "YZSheet";//有赞订单
        // Opens the report page in a new window and resizes it to the available screen size.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?tableId=" + tableId + "&ReportName=" + func1 + "&menuId=" + HttpUtility.UrlEncode(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes'); var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 导出Excel
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // The demo gate runs before anything else here, unlike printing, where the empty-grid
        // check comes first.
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)//演示版可以执行，强制他执行exit，让其程序无法继续执行
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持导出功能！');</script>", false);
                return;
            }
        }
        CommReport commReport = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string tableId = "1";
        if (this.hdTableID.Value != "")
        {
            tableId = this.hdTableID.Value;
        }
        string func1 = "Rpt";
        string printtitle = CommonBLL.GetMenuName(menuId).Trim();
        GridViewEx gvRpt = rptDetail.FindControl("gvRpt" + hdTableID.Value) as GridViewEx;

        if (gvRpt.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能导出！", this.Page);
            return;
        }

        commReport.menuId = menuId;
        commReport.listDf = gvRpt.Columns;
        commReport.rptParam = new ReportParameter[]{
                new ReportParameter("inoper_id",BasePage.GVar.OperName),
                new ReportParameter("print_title",printtitle),
                new ReportParameter("searchTime","")
            };
        ICommPrint var = rptDetail.Page as ICommPrint;
        var.PrintSheet(commReport);
        commReport.rptParam[2] = new ReportParameter("searchTime", commReport.OtherShowInfo);//带出导出/打印的查询条件

        Warning[] warnings;
        string[] streamIds;
        string mimeType;
        string encoding;
        string extension;
        byte[] bytes;

        // For G203, the report object goes into the same session key as printing before the export
        // is loaded. BaseExport renders an Excel report to bytes, which are streamed under a
        // title-plus-timestamp name, and the response is ended.
        if (this.Request["menuId"].Trim() == "G203")
        {
            this.Session["pintQryData"] = commReport;
            func1 = "YZSheet";//有赞订单
            BaseExport baseExport = new BaseExport(tableId);
            baseExport.ReportName = func1;
            baseExport.LoadExport();
            bytes = baseExport.ReportViewer1.LocalReport.Render("Excel", null, out mimeType, out encoding, out extension, out streamIds, out warnings);
            this.Response.Buffer = true;
            this.Response.Clear();
            this.Response.Charset = "UTF-8";
            this.Response.ContentType = mimeType;
            this.Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode(printtitle + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + extension, System.Text.Encoding.UTF8));
            this.Response.BinaryWrite(bytes);
            this.Response.Flush();
            this.Response.End();
            return;
        }
        // Header values are the first value of each parameter, and searchTime already holds the
        // query conditions set above.
        Dictionary<string, string> headersDict = new Dictionary<string, string>()
        {
            { "inoper_id",commReport.rptParam[0].Values[0]},
            { "print_title",commReport.rptParam[1].Values[0]},
            { "searchTime",commReport.rptParam[2].Values[0]}
        };
        IWorkbook wookbook = ReportExcel.GenerateExcelData(headersDict, commReport);

        // The workbook is written under ~/ExportFiles, which is created if missing. The file name
        // has second precision.
        string path = System.Web.HttpContext.Current.Server.MapPath("~/ExportFiles");
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        string fileName = "ItemDetail_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss");
        string filepath = path + "\\" + fileName + ".xls";
        using (FileStream ifs = File.OpenWrite(filepath))
        {
            wookbook.Write(ifs);
        }
        // The saved file is streamed back with a download name built from the menu title and a
        // millisecond timestamp; Content-Length comes from the file on disk.
        FileInfo fileinfo = new FileInfo(filepath);
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xlsx", HttpUtility.UrlEncode(printtitle + DateTime.Now.ToString("yyyyMMddHHmmssfff"), System.Text.Encoding.UTF8)));
        Response.AddHeader("Content-Length", fileinfo.Length.ToString());
        Response.AddHeader("Content-Transfer-Encoding", "binary");
        Response.ContentType = "application/octet-stream";
        Response.WriteFile(fileinfo.FullName);
        Response.Flush();
        Response.End();
    }

    protected void ScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
        // The message shown for async postback errors is the exception text plus the first stack
        // line that holds both the localized location and line-number words. If no line matches,
        // only an empty line follows the message.
        String[] stackLines = e.Exception.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        String paraRow = String.Empty;
        for (int i = 0; i < stackLines.Length; i++)
        {
            if (stackLines[i].Contains("位置") && stackLines[i].Contains("行号")) { paraRow = stackLines[i]; break; }
        }
        ScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message + "\r\n" + paraRow;
    }

    /// <summary>
    /// 小票打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnPosPrint_Click(object sender, EventArgs e)
    {
        // Registers a client script that clicks the content page's btnPosTypePrint button. The
        // script key is the current second, 0 to 59.
        string right = "document.getElementById('" + this.rptDetail.FindControl("btnPosTypePrint").ClientID + "').click();";
        BasePage.RegisterJs2(DateTime.Now.Second.ToString(), right, Page);
    }
}
