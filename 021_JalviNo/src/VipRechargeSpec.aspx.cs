/*
 * Lists special stored-value plans one page at a time, optionally filtered by a branch list. Users
 * can delete a plan through an AjaxPro call, or open VipRechargeSpecDetail.aspx in a modal dialog
 * to add or modify one. With query string type=1 the page works as a picker: the toolbar is
 * hidden, the grid area gets a fixed scrolling size, and clicking a row sends its plan number and
 * cell-2 text to RetSelValue. txtType carries that mode into postbacks, where
 * gvVipRecharge_RowDataBound reads it.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class ProCode_Vip_VipRechargeSpec : BasePage
{
    protected HtmlForm form1;
    protected HtmlGenericControl is_Show;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnExit;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected TextBox txtBranchList;
    protected Button btnQuery;
    protected HtmlGenericControl is_scroll;
    protected EVMETOR.WebControl.GridViewEx gvVipRecharge;
    protected HiddenField HFlowID;
    protected TextBox txtType;

    RMVipSpecSetBll bll = new RMVipSpecSetBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipRechargeSpec), this.Page);
        if (!IsPostBack)
        {
            string type = Request.QueryString["type"];
            if (type == "1")
            {
                this.is_Show.Visible = false;
                this.is_scroll.Style["Style"] = "overflow: auto; width: 700px;height: 456px;overflow: scroll;";
                this.txtType.Text = "1";
            }
            BindData();
        }
    }

    private void BindData()
    {
        gvVipRecharge.DataTableBing();
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Returning to the first page keeps a smaller result from landing on a page index past its
        // end.
        gvVipRecharge.CurrentPageIndex = 0;
        gvVipRecharge.DataTableBing();
    }
    protected void gvVipRecharge_Bind()
    {
        PagingBase page = ColumnsSetting.GetPagingModel(gvVipRecharge);
        string branchNo = "";
        branchNo = GVar.LoginBranchNo.Trim();
        string queryBranchNo = txtBranchList.Text.Trim();
        if (!string.IsNullOrEmpty(queryBranchNo))
        {
            // Any list containing "ALL" is reduced to just "ALL" before querying.
            if (queryBranchNo.Contains("ALL"))
            {
                queryBranchNo = "ALL";
            }
        }
        // The paging model is read from the grid, filled by GetData with the login branch, the
        // operator arguments and the branch filter, then written back.
        bll.GetData(page, branchNo,GVar.TradeType, GVar.IsAreaOper, GVar.OperId,queryBranchNo);
        ColumnsSetting.SetPagingModel(page, gvVipRecharge);
    }
    [AjaxMethod]
    public string DelRechareg(string planNo)
    {
        string strFlag;
        t_rm_vip_specsav_master item = bll.GetData(planNo);
        // An "ALL" plan can be deleted only from login branch "0000". Other plans can be deleted
        // from "0000" or from the branch that owns them, matched exactly. Delete receives a new
        // object with only plan_no set, and its exception text becomes the answer.
        if (item.branch_no == "ALL" && GVar.LoginBranchNo.Trim() != "0000")
        {
            return "分店无权限删除该充值优惠!";
        }
        //如果是总部分店，则全部删除、如果是非总部分店则提示无法更改其他分店的专项储值配置。
        if (GVar.LoginBranchNo.Trim() == "0000" || item.branch_no == GVar.LoginBranchNo.Trim())
        {
            try
            {
                item = new t_rm_vip_specsav_master();
                item.plan_no = planNo;
                bll.Delete(item);
                strFlag = "0";
            }
            catch (Exception ex)
            {
                strFlag = ex.Message;
            }
        }
        else
        {
            return "分店无权限删除该充值优惠!";
        }
        return strFlag;
    }
    protected void btnInsert_ServerClick(object sender, EventArgs e)
    {
        // The dialog is sized 600 by 510, or 620 wide when an ActiveX-capable browser is detected.
        // The URL-encoded menuId and type=0 open the detail page for a new plan.
        string script = "var iWidth=600;var iHeight=510;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;if (window.ActiveXObject || 'ActiveXObject' in window){iWidth=620}";
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + script + "window.showModalDialog('VipRechargeSpecDetail.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) + "&type=0',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=专项储值方案;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    protected void btnModify_ServerClick(object sender, EventArgs e)
    {
        string planNo = HFlowID.Value;
        string script = "var iWidth=600;var iHeight=510;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;if (window.ActiveXObject || 'ActiveXObject' in window){iWidth=620}";
        // type=1, together with the URL-encoded plan_no from HFlowID, opens the dialog on an
        // existing plan.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + script + "window.showModalDialog('VipRechargeSpecDetail.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) + "&type=1&plan_no=" + HttpUtility.UrlEncode(planNo) + "',window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=专项储值方案;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    protected void gvVipRecharge_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow && this.txtType.Text =="1")
        {
            // Cell indices 4 and 2 follow the grid's column order, so reordering the columns
            // changes what the picker returns.
            e.Row.Attributes.Add("onclick", "RetSelValue('" + ((HiddenField)e.Row.Cells[4].FindControl("hidPlanNo")).Value + "','" + e.Row.Cells[2].Text + "')");
        }
    }
}
