/*
 * Lists stored orders filtered by date range, sheet number, status, buyer and receiver, and pulls
 * trades from an external shop API into the local master and detail tables. Grid loads and
 * printing both build their filter through GetConditions, so the same on-screen values drive the
 * list and the printout. btnGetOrder_Click sends the date range and status to the API. It inserts
 * each unseen trade under a newly issued sheet number or updates a known one, writes the trade's
 * line items, then refreshes the list. btnPrint_Click passes the whole filtered result to a report
 * window through the session.
 */
using System;
using System.Collections.Generic;


using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using YZApi;
/// <summary>
/// 有赞订单查询
/// </summary>
public partial class ProCode_Weixin_YZSheetQuery : BasePage
{
    /// <summary>
    /// The master object serves the list queries and the order headers; the detail object is
    /// written only while downloading trades.
    /// </summary>
    private YZSheetMasterBll masterBll = new YZSheetMasterBll();
    private YZSheetDetailBll detailBll = new YZSheetDetailBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The menu id is kept in a hidden field, but the code below still reads it from the
            // query string.
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }

            // If Report_Query_day parses as an integer, the start date is that many days before
            // today, so 7 means one week back. Otherwise the start is one month back. The end date
            // is always today.
            int dayInterval = 0;
            if (int.TryParse(PubClass.GetSystemValue("Report_Query_day"), out dayInterval))
            {
                txtOperDate.Text = System.DateTime.Now.AddDays(-dayInterval).ToString("yyyy-MM-dd");
            }
            else
            {
                txtOperDate.Text = System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            }
            txtOperDate.Text2 = System.DateTime.Now.ToString("yyyy-MM-dd");

            // The list is bound here only on the first request; later refreshes come from the
            // query, hidden and download buttons, all through SetData.
            SetData();
        }
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(document.documentElement.clientHeight-30);", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvOrder', 'SheetDetailDiv')", this.Page);
    }

    #region//-- 列表数据
    /// <summary>
    /// 获取条件
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dicConditions = new Dictionary<string, string>();
        // Only non-empty fields add a condition, so a blank field places no limit on that column.
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            dicConditions.Add("beginDate", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            dicConditions.Add("endDate", txtOperDate.Text2.Trim());
        }
        if (!string.IsNullOrEmpty(txtSheetNo.Text.Trim()))
        {
            // Hyphens are removed before searching, so "AB-12" is searched as "AB12".
            dicConditions.Add("sheet_no", txtSheetNo.Text.Trim().Replace("-", ""));
        }
        // An empty status selection adds no condition, which lists every status.
        if (rdoStatus.SelectedValue != "")
        {
            dicConditions.Add("status", rdoStatus.SelectedValue.ToString().Trim());
        }
        if (!string.IsNullOrEmpty(txtBuyerNick.Text.Trim()))
        {
            dicConditions.Add("buyer_nick", txtBuyerNick.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtReceiverName.Text.Trim()))
        {
            dicConditions.Add("receiver_name", txtReceiverName.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtReceiverMobilel.Text.Trim()))
        {
            dicConditions.Add("receiver_mobile", txtReceiverMobilel.Text.Trim());
        }
        return dicConditions;
    }
    public void SetData()
    {
        // Every list refresh on this page goes through this single call.
        this.gvOrder.DataTableBing();

    }
    /// <summary>
    /// 绑定列表数据
    /// </summary>
    public void gvOrder_Bind()
    {
        // Column layout is looked up by the menuId query value and table id 1, the same table id
        // btnSet_Click opens for editing.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvOrder);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvOrder);
        Dictionary<string, string> dicConditions = GetConditions();
        // Fills the paging model in place; SetPagingModel then gives its rows and paging state to
        // the grid.
        masterBll.GetOrderListSumarry(pageModel, dicConditions);
        ColumnsSetting.SetPagingModel(pageModel, this.gvOrder);
    }
    /// <summary>
    /// Runs the same summary query as gvOrder_Bind, but on a paging model from the caller, and
    /// returns the filled model. btnPrint_Click passes one with GeAllData set.
    /// </summary>
    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        Dictionary<string, string> dicConditions = GetConditions();
        pageModel = masterBll.GetOrderListSumarry(pageModel, dicConditions);
        return pageModel;
    }
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int colIndex = -1;
            colIndex = gvOrder.GetColIndex("sheet_no");
            string sheet_no = (e.Row.DataItem as DataRowView)["sheet_no"].ToString().Trim();
            if (sheet_no == "")//如果单据号为空则不添加超链接样式
                return;
            // A link is added only when the sheet_no column is present (index 0 or more) and the
            // number is non-empty. The cell's first control is taken as a HyperLink to
            // YZSheet.aspx, carrying the menu id, the sheet number and the current filters from
            // getWhere.
            if (colIndex >= 0 && sheet_no.Trim() != "")
            {
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).NavigateUrl = "YZSheet.aspx?menuId=" + Request.QueryString["menuId"] + "&SHEET_NO=" + (e.Row.DataItem as DataRowView)["SHEET_NO"].ToString() + "&general=" + getWhere();
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[colIndex].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    public string getWhere()
    {
        // Joins seven filter values with "/" in a fixed order. Empty values stay as empty
        // segments, so each value keeps its position; with only the sheet number S1 and the two
        // dates d1 and d2 set, the result is "d1/d2/S1////". Here the sheet number keeps its
        // hyphens.
        return txtOperDate.Text.Trim() + "/" + txtOperDate.Text2.Trim() + "/" + txtSheetNo.Text.Trim() + "/" + txtBuyerNick.Text.Trim() + "/" + txtReceiverName.Text.Trim() + "/" + txtReceiverMobilel.Text.Trim() + "/" + rdoStatus.SelectedValue.Trim();
    }
    #endregion

    #region//--表头设置
    public void btnSet_Click(object sender, EventArgs e)
    {
        // Table id 1 matches gvOrder_Bind; the query button's client id goes to the settings
        // window along with the grid.
        string menuId = Request.QueryString["menuId"].ToString();
        int tableId = 1;
        OpenColumnsSettingWindow(menuId, tableId, GVar.OperId, this.gvOrder, this.Page, this.btnQuery.ClientID, null);
    }
    #endregion
    /// <summary>
    ///  查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }

    /// <summary>
    /// Both values are read from system settings each time the page object is created, defaulting
    /// to empty; btnGetOrder_Click hands them to KDTApiKit.
    /// </summary>
    protected string appID = PubClass.GetSystemValue("yz_appid", "");
    protected string appSecert = PubClass.GetSystemValue("yz_appsecert", "");

    /// <summary>
    /// 获取平台单据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGetOrder_Click(object sender, EventArgs e)
    {
        KDTApiKit apiKit = new KDTApiKit(appID, appSecert);
        Dictionary<string, string> apiParams = new Dictionary<string, string>();
        // Only the date range and status go to the API; the sheet number, buyer and receiver
        // filters apply to the local list alone.
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            apiParams.Add("start_created", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            // Appending 23:59:59 makes the end date include that whole day instead of stopping at
            // its first moment.
            apiParams.Add("end_created", txtOperDate.Text2.Trim()+" 23:59:59");
        }
        if (rdoStatus.SelectedValue.Trim() != "")
        {
            apiParams.Add("status", rdoStatus.SelectedValue.Trim());
        }
        //fields字段指订单数据中的字段

        string fields = "tid,buyer_id,buyer_nick,buyer_message,receiver_name,receiver_address,receiver_zip,receiver_mobile,created,";
        // The requested fields include orders, which holds the line items read further down.
        fields += "status,feedback,shipping_type,post_fee,total_fee,discount_fee,payment,pay_time,pay_type,consign_time,sign_time,orders";
        apiParams.Add("fields", fields);


        //发起http请求，并获取返回
        string result = apiKit.get("kdt.trades.sold.get", apiParams);

        //处理返回数据
        kdtResult rs = apiKit.getResult(result,Server,"订单下传");

        // The raw kdt.trades.sold.get reply is turned into a kdtResult first; on an error result
        // its text is shown and nothing is written.
        if (rs.retType == ResultType.Error)
        {
            Alert(rs.response.ToString(),this.Page);
            return;
        }
        try
        {
            // The warehouse code comes from yz_branchno, edited on the settings page, with a fixed
            // default when unset. It is stamped on every header and used to issue new sheet
            // numbers.
            string branchNo = EVMETOR.ISHOP4.BLL.PubClass.GetSystemValue("yz_branchno", "000001");
            TradeResult trs = JsonConvert.DeserializeObject<TradeResult>(rs.response.ToString());
            if (trs != null)
            {
                if (trs.trades.Length > 0)
                {
                    // isAdd and sheetNo are reset for each trade before its line items run, so
                    // every detail row gets its own trade's sheet number and insert or update
                    // mode.
                    bool isAdd = true;
                    string sheetNo = "";
                    BDItemInfoYZBll itembll = new BDItemInfoYZBll();
                    foreach (Trade trade in trs.trades)
                    {
                        t_yz_sheet_master masterModel = new t_yz_sheet_master();
                        masterModel.voucher_no = trade.tid;
                        masterModel.status = trade.status;
                        masterModel.total_fee = trade.total_fee;
                        masterModel.shipping_type = trade.shipping_type;
                        masterModel.sign_time = trade.sign_time;
                        masterModel.receiver_zip = trade.receiver_zip;
                        masterModel.receiver_name = trade.receiver_name;
                        masterModel.receiver_mobile = trade.receiver_mobile;
                        masterModel.receiver_address = trade.receiver_address;
                        masterModel.post_fee = trade.post_fee;
                        masterModel.payment = trade.payment;
                        masterModel.pay_type = trade.pay_type;
                        masterModel.pay_time = trade.pay_time;
                        masterModel.oper_date = trade.created;
                        masterModel.feedback = trade.feedback;
                        masterModel.discount_fee = trade.discount_fee;
                        masterModel.consign_time = trade.consign_time;
                        masterModel.buyer_nick= trade.buyer_nick;
                        masterModel.buyer_message = trade.buyer_message;
                        masterModel.buyer_id = trade.buyer_id;
                        masterModel.memo = trade.trade_memo;
                        masterModel.branch_flag = "0000";
                        masterModel.branch_no = branchNo;
                        //新增并取新的单据号，否则根据单据号修改
                        if (!masterBll.Exists(trade.tid))
                        {
                            // A trade id not yet stored gets a new sheet number from GetYZSheetNo
                            // and is inserted. A stored one keeps its existing sheet number,
                            // looked up by trade id, and its header is updated.
                            isAdd = true;
                            masterModel.sheet_no = CommonBLL.GetYZSheetNo(branchNo);
                            sheetNo = masterModel.sheet_no;
                            masterBll.Insert(masterModel);
                        }
                        else
                        {
                            isAdd = false;
                            sheetNo = masterBll.GetSheetNo(trade.tid);
                            masterBll.Update(masterModel);
                        }
                        // A trade with no line items gets only its header written.
                        if (trade.orders.Length > 0)
                        {
                            foreach (Order order in trade.orders)
                            {
                                t_yz_sheet_detail detailModel = new t_yz_sheet_detail();
                                // Detail rows are tied to the header by sheet number, and to the
                                // item by the platform's outer_item_id.
                                detailModel.sheet_no = sheetNo;
                                detailModel.item_no = order.outer_item_id;
                                detailModel.real_qty = order.num;
                                detailModel.sub_amt = order.total_fee;
                                detailModel.payment = order.payment;
                                detailModel.discount_fee = order.discount_fee;
                                detailModel.valid_price = order.price;
                                //判断是新增还是修改
                                if (isAdd)
                                {
                                    // For a new order, orgi_price starts as the platform price and
                                    // is replaced by the item record's orgi_price when
                                    // GetYZItemByID finds a row for that item number.
                                    detailModel.orgi_price = order.price;
                                    DataTable dt = itembll.GetYZItemByID(detailModel.item_no);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        detailModel.orgi_price =SIString.TryDec(dt.Rows[0]["orgi_price"]);
                                    }
                                    detailBll.Insert(detailModel);
                                }
                                else
                                {
                                    detailBll.Update(detailModel);
                                }

                            }
                        }
                    }
                    // The success message and list refresh come only after every returned trade
                    // has been processed.
                    Alert("订单信息同步更新成功！", this.Page);
                    SetData();
                }
                else
                {
                    Alert("没有可下载订单信息！", this.Page);
                }
            }
            else
            {
                Alert("没有可下载订单信息！", this.Page);
            }
        }
        catch
        {
            // Any exception while parsing or saving ends the download with this single general
            // message; the exception text is not shown.
            Alert("更新失败！", this.Page);
        }
    }
	protected void hidBtn_Click(object sender, EventArgs e)
    {
        SetData();
    }
    
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused when the grid currently has no rows.
        if (this.gvOrder.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // When GVar.IsDemo or GVar.IsNoneDog is set, printing continues only if the print_demo_use
        // setting equals "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (EVMETOR.ISHOP4.BLL.PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport objprint = new CommReport();
        string menuid = Request.QueryString["MenuId"].ToString();
        string repName = "BasicCode";

        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);//经办人
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuid).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");
        ReportParameter[] rptParam = new ReportParameter[] { p1, p2, p3 };

        // A fresh paging model with GeAllData set goes through FabricDataBind, so the printout
        // uses the current filters rather than the grid's page settings.
        PagingBase page = new PagingBase();
        page.GeAllData = true;
        objprint.menuId = menuid;
        objprint.listDf = this.gvOrder.Columns;
        objprint.rptParam = rptParam;
        objprint.dtdata = FabricDataBind(page).ResultDt;
        // The whole print model is stored under pintQryData in the session; only the report name
        // and menu id travel in the report window's URL.
        Session["pintQryData"] = objprint;
        // The menu id is URL-encoded and then JavaScript-encoded before it is placed in the
        // script; the opened window is resized to the available screen size.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + repName + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuid)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    private CommReport objprint = new CommReport();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    private string strQurey
    {
        // Returns an empty string when nothing is stored under strQurey in view state.
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static string branchNo = "";
    private static int index = 0;
}
