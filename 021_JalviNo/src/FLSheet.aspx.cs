/**********************************************
 * 类作用：   特权返利单录入
 ***********************************************/
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.WebControl;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using Microsoft.Reporting.WebForms;

public partial class ProCode_Fim_FLSheet : BasePage, ISheetPage, ICommPrint
{
    /// <summary>
    /// Transaction code of this sheet type. It is the key for the existence check, is stamped on
    /// the model and passed to ExistsOtherFlSheet, and builds the return URL, so "FL" gives
    /// ProCode/Fim/FLSheetQuery.aspx.
    /// </summary>
    private const string _transNo = "FL";
    private FMRecpayFlMasterBll _masterBll = new FMRecpayFlMasterBll();
    private PMSheetMasterBll _pmBll = new PMSheetMasterBll();

    #region 按任务显示
    /// <summary>
    /// Master页面
    /// </summary>
    public ProCode_SheetDetailPage Master
    {
        get
        {
            // Every member that uses Master depends on this cast; a page placed under another
            // master type throws InvalidCastException here.
            return (ProCode_SheetDetailPage)base.Master;
        }
    }
    #endregion 按任务显示

    #region 页面初始化

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The master's items button is hidden on the first request only; on postbacks it keeps
            // the state saved with the page.
            HtmlButton Btn_isselect = (HtmlButton)Master.FindControl("btnItems");
            Btn_isselect.Visible = false;
            //显示单据
            string sheetNo = SIString.TryStr(Request.QueryString["SHEET_NO"]).Trim();
            t_fm_recpay_fl_master masterModel = new t_fm_recpay_fl_master();
            if (!string.IsNullOrEmpty(sheetNo))
            {
                //判断单据是否存在
                if (!Master.SheetBll.SheetExist(_transNo, sheetNo))
                {
                    string lastUrl = string.Format("ProCode/Fim/{0}SheetQuery.aspx?menuId={1}&general={2}",
                                                                _transNo,
                                                                Request.QueryString["menuId"].Trim(),
                                                                Request.QueryString["general"].Trim());
                    // Response.Redirect with one argument ends the response, so a missing sheet
                    // never reaches the load below.
                    Response.Redirect(string.Format("~/ErrorPage.aspx?LastUrl={0}", lastUrl));
                }
                // An existing sheet is loaded and shown; SheetToControl also sets the master's
                // sheet state from approve_flag.
                masterModel = _masterBll.GetMasterModel(sheetNo, "S");
                SheetToControl(masterModel);
            }
            else
            {
                // A new sheet keeps the empty model made above, so its sheet_no is whatever that
                // new model holds.
                txtBranchNo.Focus();
            }
            // This runs for both new and loaded sheets. SheetNo copies sheet_no, and
            // ControlToSheet later reads SheetNo back on each postback, so the master model must
            // be stored here.
            masterModel.TransNO = _transNo;
            masterModel.SheetNo = masterModel.sheet_no;
            masterModel.TempSheetNo = string.Empty;
            Master.SheetModel = masterModel;
        }
        else
        {
            t_fm_recpay_fl_master masterModel = new t_fm_recpay_fl_master();
            // On a postback the master model may be missing, so an empty one is made before the
            // controls are copied into it.
            if (Master.SheetModel == null)
            {
                Master.SheetModel = new t_fm_recpay_fl_master();
            }
            // On every postback the master model is refreshed from the controls, so the save logic
            // sees the current input and the overlap flag.
            ControlToSheet(Master.SheetModel);
        }
    }
    #endregion

    #region 过账
    protected bool CheckCellEdit()
    {
        // Returning false makes gvStandard_CellEdit cancel the edit, so no grid cell can change
        // until a franchise branch is chosen.
        if (txtBranchNo.objNo.Text.Trim() == string.Empty)
        {
            BasePage.Alert("加盟店不能为空,请输入！", this.Page);
            return false;
        }
        return true;
    }
    #endregion

    #region 点击按钮
    //查看供应商的对账资料
    protected void btnSupcust_Click(object sender, EventArgs e)
    {
    }
    #endregion

    #region 表格事件
    /// <summary>
    /// 状态：修改之后
    /// </summary>   
    protected void gvStandard_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow drCur = e.CurrentRow;
        object oData = drCur[e.ColumnName];
        string goodsNo = string.Empty;
        // The branch check runs before any column is handled, so with no branch every cell edit is
        // rejected, not only total_amt.
        if (!CheckCellEdit())
        {
            e.Cancel = true;
            return;
        }
        switch (e.ColumnName.ToLower())
        {
            case "total_amt":
                decimal dTotalAmt = 0;
                // If TryParse fails, dTotalAmt stays 0, so non-numeric input is handled like an
                // empty or zero amount.
                decimal.TryParse(oData.ToString(), out dTotalAmt);
                ///判断超过金额不能为0或者没有输入
                if (oData.ToString().Trim().Equals(string.Empty) || dTotalAmt == 0)
                {
                    // A zero or empty threshold also clears return_amt, so a row never keeps a
                    // rebate without a threshold.
                    drCur["total_amt"] = 0;
                    drCur["return_amt"] = 0;
                }
                else
                {
                    // The edited row already holds the new value, so it always matches itself.
                    // With rows at 100 and 200, setting a third to 100 returns two matches and the
                    // edit is cancelled.
                    DataRow[] drow = gvStandard.DtSource.Select(" total_amt = '" + oData.ToString().Trim() + "'");
                    if (drow.Length > 1)
                    {
                        BasePage.Alert("同一张单中超过金额不能重复，请重新输入！", this.Page);
                        e.Cancel = true;
                    }
                }
                break;
        }
    }
    #endregion

    #region 子页面实现接口
    /// <summary>
    /// 显示数据到界面
    /// </summary>
    /// <param name="sheetmodel"></param>
    public void SheetToControl(object sheetmodel)
    {
        // approve_flag maps "1" to Normal, "2" to Revoke and "3" to Cancel; any other value counts
        // as Draft. Only the approved state fills the confirmer and work date.
        t_fm_recpay_fl_master model = sheetmodel as t_fm_recpay_fl_master;
        //单据状态处理, 为1时,表示审核的。
        if (model.approve_flag.Trim() == "1")
        {
            Master.CurSheetState = SheetState.Normal;
            ((TextBox)Master.FindControl("txtConfirmMan")).Text = model.confirm_man_name;
            ((TextBox)Master.FindControl("txtWorkDate")).Text = PubClass.FormatDate(model.work_date.ToString());
        }
        else if (model.approve_flag.Trim() == "2")
        {
            Master.CurSheetState = SheetState.Revoke;
        }
        else if (model.approve_flag.Trim() == "3")
        {
            Master.CurSheetState = SheetState.Cancel;
        }
        else
        {
            Master.CurSheetState = SheetState.Draft;
        }

        // A model with no sheet number overrides the approval mapping and counts as Unknown,
        // whatever its flag.
        if (string.IsNullOrEmpty(model.sheet_no))
        {
            Master.CurSheetState = SheetState.Unknown;
        }

        ((TextBox)Master.FindControl("txtOperID")).Text = model.oper_name;
        ((TextBox)Master.FindControl("txtOperDate")).Text = PubClass.FormatDate(model.oper_date.ToString());
        // The branch, date range and memo are the only fields on this page; the operator fields
        // belong to the master.
        txtBranchNo.objNo.Text = model.customer_no;
        txtBeginWithEnd.Text = PubClass.FormatDate(model.begin_date.ToString());
        txtBeginWithEnd.Text2 = PubClass.FormatDate(model.end_date.ToString());
        txtMemo.Text = model.memo;
    }

    /// <summary>
    /// 界面数据提交到实体
    /// </summary>
    /// <param name="sheetmodel"></param>
    public void ControlToSheet(object sheetmodel)
    {
        t_fm_recpay_fl_master masterModel = sheetmodel as t_fm_recpay_fl_master;
        // The sheet number comes from the master model's SheetNo, set on the first load, not from
        // any control.
        masterModel.sheet_no = Master.SheetModel.SheetNo;
        masterModel.trans_no = _transNo;
        masterModel.customer_no = txtBranchNo.objNo.Text.Trim();
        // An empty start date falls back to now. The box is then rewritten with the formatted
        // value, so the user sees the date that was actually used.
        masterModel.begin_date = txtBeginWithEnd.Text.Trim() != "" ? DateTime.Parse(txtBeginWithEnd.Text.Trim()) : DateTime.Now;
        txtBeginWithEnd.Text = PubClass.FormatDate(masterModel.begin_date);
        // The end date is moved to the last moment of its day, so a picked day D becomes D
        // 23:59:59.997 and records from all of that day fall in range. An empty box uses today.
        masterModel.end_date = txtBeginWithEnd.Text2.Trim() != "" ? DateTime.Parse(DateTime.Parse(txtBeginWithEnd.Text2.Trim()).ToString("yyyy-MM-dd") + " 23:59:59.997") : DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " 23:59:59.997");
        txtBeginWithEnd.Text2 = PubClass.FormatDate(masterModel.end_date);
        // These fields are fixed on every postback, and the operator, date and confirmer are
        // always taken from the current login, not from the loaded sheet.
        masterModel.vaild_date = DateTime.Now;
        masterModel.use_type = "0";
        masterModel.sheet_type = "0";
        masterModel.return_type = "0";
        masterModel.branch_no = BasePage.GVar.LoginBranchNo;
        masterModel.oper_id = BasePage.GVar.OperId;
        masterModel.oper_date = DateTime.Now;
        masterModel.confirm_man = BasePage.GVar.OperId; 
        masterModel.memo = txtMemo.Text.Trim();

        string strMsg = "";
        // The customer, transaction, own sheet number and date range go to ExistsOtherFlSheet. Its
        // result is kept in the hidden field as "1" or "0" for later use, not shown as an alert
        // here.
        if (_masterBll.ExistsOtherFlSheet(masterModel.customer_no, _transNo, masterModel.sheet_no, masterModel.begin_date.ToString(), masterModel.end_date.ToString(), ref strMsg))
        {
            hidSheetFLDate.Text = "1";
        }
        else
        {
            hidSheetFLDate.Text = "0";
        }
    }

    /// <summary>
    /// 控制界面状态
    /// </summary>
    /// <param name="status"></param>
    public void ControlState(SheetState status)
    {
        // Unknown and Draft unlock the branch, date range and memo; Normal locks them. Revoke and
        // Cancel have no case, so the controls keep their current state.
        switch (status)
        {
            case SheetState.Unknown:
                txtBeginWithEnd.ctlEnabled = true;
                txtBranchNo.ctlEnabled = true;
                txtMemo.Enabled = true;
                break;
            // 草稿
            case SheetState.Draft:
                txtBeginWithEnd.ctlEnabled = true;
                txtBranchNo.ctlEnabled = true;
                txtMemo.Enabled = true;
                break;
            // 审核
            case SheetState.Normal:
                txtBeginWithEnd.ctlEnabled = false;
                txtBranchNo.ctlEnabled = false;
                txtMemo.Enabled = false;
                // On an approved sheet, order_status "3" shows as stopped and disables the stop
                // button; "2" disables the button but leaves the label.
                if ((Master.SheetModel as t_fm_recpay_fl_master).order_status == "3")
                {
                    ((Label)Master.FindControl("lblchkStatus")).Text = "已终止";
                    ((HtmlButton)Master.FindControl("btnStopSheet")).Disabled = true;
                }

                if (((Master.SheetModel as t_fm_recpay_fl_master).order_status == "2"))
                {
                    ((HtmlButton)Master.FindControl("btnStopSheet")).Disabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// 保存之前的验证
    /// </summary>
    /// <param name="status"></param>
    /// <param name="alterMessage"></param>
    /// <returns></returns>
    public bool CheckBeforeUpdate(SheetState status, out string alterMessage)
    {
        // No check is made before saving: it always passes with an empty message.
        alterMessage = string.Empty;
        return true;
    }
    #endregion

    #region 实现打印接口

    public void PrintSheet(object printModel)
    {
        // Despite its name, this holds the operator date text from the master and is sent as the
        // oper_date parameter.
        string sheetNo = ((TextBox)Master.FindControl("txtOperDate")).Text;
        string workDate = ((TextBox)Master.FindControl("txtWorkDate")).Text;
        string operId = ((TextBox)Master.FindControl("txtOperID")).Text;
        string confirmMan = ((TextBox)Master.FindControl("txtConfirmMan")).Text;
        string operStatus = ((Label)Master.FindControl("lblchkStatus")).Text;

        string printId = ((TextBox)Master.FindControl("txtSheetNo")).Text;

        // The print count is looked up with hyphens removed from the sheet number, while the
        // report's sheet_no parameter gets the text as shown.
        int num = _pmBll.GetPrintNum(printId.Replace("-", ""));
        ReportParameter p0 = new ReportParameter("inoper_id", BasePage.GVar.OperName);
        ReportParameter p1 = new ReportParameter("sheet_no", printId);
        ReportParameter p2 = new ReportParameter("customer_no", txtBranchNo.objNo.Text);
        ReportParameter p3 = new ReportParameter("customer_name", txtBranchNo.objName.Text);
        ReportParameter p4 = new ReportParameter("oper_date", sheetNo);
        ReportParameter p5 = new ReportParameter("work_date", workDate);
        ReportParameter p6 = new ReportParameter("oper_id", operId);
        ReportParameter p7 = new ReportParameter("confirm_man", confirmMan);
        ReportParameter p8 = new ReportParameter("memo", txtMemo.Text);
        ReportParameter p9 = new ReportParameter("sheet_status", operStatus);
        ReportParameter p10 = new ReportParameter("print_title", CommonBLL.GetMenuName(Request.QueryString["menuid"]));

        ReportParameter p11 = new ReportParameter("compname", BasePage.GVar.Cus_Name);
        ReportParameter p12 = new ReportParameter("compaddress", BasePage.GVar.Cus_Address);
        ReportParameter p13 = new ReportParameter("begin_date", txtBeginWithEnd.Text);
        ReportParameter p14 = new ReportParameter("end_date", txtBeginWithEnd.Text2);
        // All sixteen values are strings read from controls or session data; the print count is
        // turned into text for the report.
        ReportParameter p15 = new ReportParameter("print_num", num.ToString());

        ((CommReport)printModel).rptParam = new ReportParameter[16] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15 };
    }
    #endregion
}
