/*
 * Shows one order's header, taken from the sheet_no query value, and sets the master page's action
 * buttons by the order's status. It also acts as the print source through ICommPrint. InitPage
 * fills the header once, on the first request, and then registers a client click on the master
 * page's query button, whose postback fills the grid. gvRpt_Bind and PrintSheet both take their
 * filter from GetConditions, which selects the order rows by that same sheet number. PrintSheet
 * reads the header text boxes, so it relies on the values InitPage loaded and the page kept across
 * postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Weixin_YZSheet : BasePage, ICommPrint
{
    /// <summary>
    /// Order business object shared by the header lookup in InitPage and the row queries in
    /// gvRpt_Bind and PrintSheet.
    /// </summary>
    private YZSheetMasterBll bll = new YZSheetMasterBll();
    private SheetManageBLL _sheetbll = new SheetManageBLL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Header fields and button states are set only on the first request; on a postback they
        // keep the values carried over from that request.
        if (!IsPostBack)
        {
            InitPage();
        }
        // Runs on every request, postbacks included, so the detail div is sized again each time
        // the page is rendered.
        RegisterJs("SetDivHegith(4, '', 'SheetDetailDiv');", this.Page);
    }
    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        //隐藏按钮
        ((HtmlButton)Master.FindControl("btnFiltrate")).Visible = false;
        ((HtmlButton)Master.FindControl("btnSet")).Visible = false;
        ((HtmlButton)Master.FindControl("btnReturn")).Visible = false;
        ((Label)Master.FindControl("lblTime")).Visible = false;
        ((HtmlButton)Master.FindControl("btnPosPrint")).Visible = false;
        ((HtmlButton)Master.FindControl("btnComeback")).Visible = true;
        ((HtmlButton)Master.FindControl("btnSend")).Visible = true;
        ((HtmlButton)Master.FindControl("btnOver")).Visible = true;
        ((HtmlButton)Master.FindControl("btnCloseOrder")).Visible = true;


        // A missing or empty sheet_no becomes an empty string. If GetSingleOrder then returns no
        // row, the header stays blank, and the buttons keep the visibility set above with no
        // enabled state changed.
        string sheet_no = string.IsNullOrEmpty(Request.QueryString["sheet_no"]) ? "" : Request.QueryString["sheet_no"].ToString();
        DataTable dt = bll.GetSingleOrder(sheet_no);
        if (dt != null && dt.Rows.Count > 0)
        {
            txtDate.Text = dt.Rows[0]["oper_date"].ToString();
            txtBranch.Text = PubClass.GetBaseName(dt.Rows[0]["branch_no"].ToString(), BaseType.Branch);
            txtSheetNo.Text = sheet_no;
            // The same status text decides the buttons below. Awaiting shipment (待发货) enables only
            // send, shipped (已发货) enables only btnOver, and signed for or closed disables all
            // three. Awaiting payment (待付款) enables only close. Any other status leaves the
            // buttons as declared.
            txtStatus.Text = dt.Rows[0]["status"].ToString();
            txtpayment.Text = dt.Rows[0]["payment"].ToString();
            txtpay_type.Text = dt.Rows[0]["pay_type"].ToString();
            ddlout_stype.SelectedValue = dt.Rows[0]["out_stype"].ToString();
            txtout_sid.Text = dt.Rows[0]["out_sid"].ToString();
            chkis_no_express.Checked = (dt.Rows[0]["out_sid"].ToString() == "1" ? true : false);
            txtreceiver_name.Text = dt.Rows[0]["receiver_name"].ToString();
            txtreceiver_mobile.Text = dt.Rows[0]["receiver_mobile"].ToString();
            txtreceiver_address.Text = dt.Rows[0]["receiver_address"].ToString();
            //根据状态设置按钮
            if (dt.Rows[0]["status"].ToString() == "待发货")
            {
                // Only an order awaiting shipment gets an editable carrier list, no-express
                // checkbox and tracking number; every other status leaves them as the markup
                // declares them.
                ddlout_stype.Enabled = true;
                chkis_no_express.Enabled = true;
                txtout_sid.ReadOnly = false;
                trout.Visible = true;
                ((HtmlButton)Master.FindControl("btnSend")).Disabled = false;
                ((HtmlButton)Master.FindControl("btnOver")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnCloseOrder")).Disabled = true;

                // While awaiting shipment, closing is allowed only when the pay type is cash on
                // delivery (货到付款); any other pay type keeps close disabled.
                if (dt.Rows[0]["status"].ToString() == "待发货" && dt.Rows[0]["pay_type"].ToString() == "货到付款")
                {
                    ((HtmlButton)Master.FindControl("btnCloseOrder")).Disabled = false;
                }
            }
            else if (dt.Rows[0]["status"].ToString() == "已发货")
            {
                ((HtmlButton)Master.FindControl("btnSend")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnOver")).Disabled = false;
                ((HtmlButton)Master.FindControl("btnCloseOrder")).Disabled = true;
                trout.Visible = true;
            }
            else if (dt.Rows[0]["status"].ToString() == "已签收" || dt.Rows[0]["status"].ToString() == "已关闭")
            {

                ((HtmlButton)Master.FindControl("btnSend")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnOver")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnCloseOrder")).Disabled = true;
                trout.Visible = true;

            }
            else if (dt.Rows[0]["status"].ToString() == "待付款")
            {

                ((HtmlButton)Master.FindControl("btnSend")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnOver")).Disabled = true;
                ((HtmlButton)Master.FindControl("btnCloseOrder")).Disabled = false;
                trout.Visible = true;
            }


        }

        // Registered on the first request only; the scripted click on the master page's query
        // button causes the postback in which the grid gets its rows.
        RegisterJs2("Bandgrid", "document.all.ctl00_btnQuery.click();", this.Page);


    }
    /// <summary>
    /// 重新绑定GRID数据源
    /// </summary>
    protected void gvRpt_Bind()
    {
        // Loads the saved column layout for this grid and the current operator before the paging
        // model is read from the grid.
        ColumnsSetting.GetSettings("G203", 2, GVar.OperId, this.gvRpt);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvRpt);
        // Both flags are set before the query runs; PrintSheet sets GeAllData but not
        // IsNoPrintAllData.
        pageModel.GeAllData = true;
        pageModel.IsNoPrintAllData = true;

        Dictionary<string, string> dicConditions = GetConditions();
        bll.GetOrderList(pageModel, dicConditions);

        // Writes the filled paging model, result rows included, back into the grid.
        ColumnsSetting.SetPagingModel(pageModel, this.gvRpt);
    }
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dicConditions = new Dictionary<string, string>();
        // The number is read again from the query string rather than from txtSheetNo. The
        // dictionary is then passed by reference to GetDataGrantConditions, which can add entries
        // to it.
        dicConditions.Add("sheet_no", Request.QueryString["sheet_no"].Trim());
        GetDataGrantConditions(ref dicConditions);
        return dicConditions;
    }
    /// <summary>
    /// 打印时调用
    /// </summary>
    /// <param name="printModel"></param>
    public void PrintSheet(object printModel)
    {
        ((HiddenField)Master.FindControl("hdTableID")).Value = "";

        // Starts from the grid's paging settings and sets GeAllData, so it runs the same query as
        // gvRpt_Bind with the same conditions.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvRpt);
        pageModel.GeAllData = true;
        Dictionary<string, string> dicConditions = GetConditions();
        bll.GetOrderList(pageModel, dicConditions);
        (printModel as CommReport).dtdata = pageModel.ResultDt;

        // Fourteen named parameters go to the report; searchTime is always empty, print_title is
        // fixed, and the rest copy the header fields.
        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);//经办人
        ReportParameter p2 = new ReportParameter("sheet_no", this.txtSheetNo.Text.Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");
        ReportParameter p4 = new ReportParameter("status", txtStatus.Text);
        ReportParameter p5 = new ReportParameter("payment", txtpayment.Text);
        ReportParameter p6 = new ReportParameter("pay_type", txtpay_type.Text);
        ReportParameter p7 = new ReportParameter("receiver_name", txtreceiver_name.Text);
        ReportParameter p8 = new ReportParameter("receiver_mobile", txtreceiver_mobile.Text);
        ReportParameter p9 = new ReportParameter("receiver_address", txtreceiver_address.Text);
        // An empty carrier selection is printed as 无 instead of a blank value.
        ReportParameter p10 = new ReportParameter("out_stype", ddlout_stype.SelectedItem.Text == "" ? "无" : ddlout_stype.SelectedItem.Text);
        ReportParameter p11 = new ReportParameter("out_sid", txtout_sid.Text);
        ReportParameter p12 = new ReportParameter("oper_date", this.txtDate.Text.Trim());
        ReportParameter p13 = new ReportParameter("print_title", "有赞订单明细");
        ReportParameter p14 = new ReportParameter("branch_name", txtBranch.Text);




        (printModel as CommReport).rptParam = new ReportParameter[] { p1, p2, p3, p4, p5,p6,p7,p8,p9,p10,p11,p12,p13,p14 };
        // Rebinds the on-screen grid after the print data has been taken from the same query.
        this.gvRpt.DataTableBing();
    }
}
