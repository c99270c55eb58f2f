/*
 * Implements a web page that queries and prints a promotion sales detail report. On the first
 * request it adds extra grid columns and presets the date range. Binding and printing follow the
 * same path: take a PagingBase model from the grid, add the master page filter text, build a
 * condition dictionary from the search controls, and pass both to
 * RptQueryBll.GetItemPromoteDetail. Binding writes the result back into the grid. Printing hands
 * the result table and date range to the print model. Data rows are colored by their sell_way
 * text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.WebControlNew;

public partial class ProCode_Prc_RptPromotionQuery : BasePage, EVMETOR.Common.ICommPrint
{
    protected Controls_UCOperDate txtOperDate;
    protected TextBox txtSheetNo;
    protected Controls_UCBranchNo txtBranch;
    protected Controls_UCBaseCode ucSupplier;
    protected TextBox txtItemNo;
    protected Controls_UCBaseCode ucClsNo;
    protected Controls_UCBaseCode ucBrand;
    protected GridViewEx gvRpt;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Columns are added only on the first request, so a postback does not add them twice.
            List<BoundFieldEx> list = GetItemProColumn ();
            foreach (BoundFieldEx bound in list)
            {
                gvRpt.Columns.Add(bound);
            }
            txtOperDate.Text2 = DateTime.Now.ToShortDateString(); ;
            // The start date goes back the number of days in the Report_Query_day system value,
            // falling back to 30; with a value of 7, today minus 7 days is shown.
            txtOperDate.Text = DateTime.Now.AddDays(-SIString.TryInt(PubClass.GetSystemValue("Report_Query_day", "30"), 30)).ToShortDateString();
        }
        // Runs on every request, postbacks included.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');", this.Page);
    }

    protected void gvRpt_Bind()
    {
        // Column settings for the menuId request value and the current operator are applied before
        // the paging model is read from the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvRpt);
        PagingBase pb=  ColumnsSetting.GetPagingModel(gvRpt);

        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text)) 
        {
            pb.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
        Dictionary<string, string> dict = GetConditions();

        RptQueryBll bll = new RptQueryBll();
        // The business call fills the paging model, which is then written back to the grid.
        bll.GetItemPromoteDetail(pb, dict);

        ColumnsSetting.SetPagingModel(pb, gvRpt);
    }
    /// <summary>
    /// GridView的RowDataBound事件(列绑定)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvRpt_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int index = gvRpt.GetColIndex("sell_way");
            // GetColIndex gives a negative index when the sell_way column is absent, so coloring
            // is skipped.
            if (index >= 0)
            {
                // Cell text is stripped of spaces and &nbsp; before matching, because an empty or
                // padded bound cell renders with those and would miss the match.
                if (e.Row.Cells[index].Text.Replace(" ", string.Empty).Replace("&nbsp;", string.Empty) == "退货")
                {
                    // Return rows are red, gift rows blue, and all others black, set explicitly
                    // for each row.
                    e.Row.Cells[gvRpt.GetColIndex("sell_way")].ForeColor = System.Drawing.Color.Red;
                }
                else if (e.Row.Cells[index].Text.Replace(" ", string.Empty).Replace("&nbsp;", string.Empty) == "赠送")
                {
                    e.Row.Cells[gvRpt.GetColIndex("sell_way")].ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    e.Row.Cells[gvRpt.GetColIndex("sell_way")].ForeColor = System.Drawing.Color.Black;
                }
            }
        }
    }

    Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // An unparseable start date falls back to yesterday and an end date to today. The
        // normalized text is written back, so the boxes show the dates actually queried.
        txtOperDate.Text = SIString.TryDateTime(txtOperDate.Text.Trim(),DateTime.Now.AddDays(-1)).ToString("yyyy-MM-dd");
        txtOperDate.Text2 = SIString.TryDateTime(txtOperDate.Text2.Trim(), DateTime.Now).ToString("yyyy-MM-dd");
        // The times widen the two dates to cover their whole days.
        dict.Add("beginDate", txtOperDate.Text + " 00:00:01");
        dict.Add("endDate", txtOperDate.Text2 + " 23:59:59");
        // Optional filters get a key only when their input is non-empty.
        if (!string.IsNullOrEmpty(txtSheetNo.Text.Trim()))
        {
            dict.Add("planNo", txtSheetNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtBranch.objNo.Text.Trim())) 
        {
            dict.Add("branchNo", txtBranch.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucSupplier.objNo.Text.Trim())) 
        {
            dict.Add("supcustNo", ucSupplier.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtItemNo.Text.Trim())) 
        {
            dict.Add("itemNo", txtItemNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucClsNo.objNo.Text.Trim()))
        {
            dict.Add("itemclsNo", ucClsNo.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucBrand.objNo.Text.Trim()))
        {
            dict.Add("itemBrand", ucBrand.objNo.Text.Trim());
        }
        // Passed by ref so the base page method can change the same dictionary before it is
        // returned.
        GetDataGrantConditions(ref dict);
        return dict;
    }

    #region EVMETOR.Common.ICommPrint 成员

    public void PrintSheet(object printModel)
    {
        PagingBase pb = ColumnsSetting.GetPagingModel(gvRpt);
       // Printing asks for all data instead of one page and does not reload column settings first.
       pb.GeAllData = true;
     
        TextBox txtFiltrate = Master.FindControl("txtFiltrate") as TextBox;
        if (!string.IsNullOrEmpty(txtFiltrate.Text))
        {
            pb.FiltrateWhere = CreateFiltrateWhere(txtFiltrate.Text);
        }
        Dictionary<string, string> dict = GetConditions();

        RptQueryBll bll = new RptQueryBll();
        // GetConditions always adds beginDate and endDate, so the lookups that build the printed
        // date line cannot miss.
        bll.GetItemPromoteDetail(pb, dict);

        (printModel as CommReport).dtdata = pb.ResultDt;
        (printModel as CommReport).OtherShowInfo = "日期:" + dict["beginDate"] + " 至 " + dict["endDate"];
    }
    #endregion
}
