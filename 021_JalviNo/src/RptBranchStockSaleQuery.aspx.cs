/*
 * Exports product stock by branch, including sales, as an Excel 2003 workbook sent to the browser.
 * btnQuery_Click requires an item number, a brand or a start date. GetConditions maps the filled
 * filters, the date range, and the operator, login branch, trade type and data-grant entries into
 * a dictionary for RptQueryBll.GetBranchStockSale. CreateStaticData may remove the tax-inclusive
 * purchase price, rewrites quantity, sales and price cells as masked text, and imports them into
 * the first worksheet before the save.
 */
using Aspose.Cells;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_Stm_RptBranchStockSaleQuery : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", this.Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Only the start date (Text) is tested. An end date alone does not pass, and
        // whitespace-only fields count as empty.
        if (string.IsNullOrEmpty(txtItemNo.Text.Trim()) && string.IsNullOrEmpty(ucTrandMark.objNo.Text.Trim()) && string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            Alert("品牌、货号、选定日期至少应选其中一个条件！", this.Page);
            return;
        }

        var dal = new RptQueryBll();
        DataTable dt = new DataTable();
        //获得查询条件  
        var conditions = GetConditions();
        dt = dal.GetBranchStockSale(conditions);

        Workbook book = new Workbook();
        Aspose.Cells.Style st = book.DefaultStyle;
        st.Font.Name = "Tahoma";
        book.DefaultStyle = st;
        CreateStaticData(book, dt);

        // The file name is the local time to the second as 14 digits, so unlike the operator id it
        // does not identify who exported.
        book.Save(System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls", FileFormatType.Excel2003, SaveType.OpenInExcel, Response);
    }

    //获得查询条件
    private Dictionary<string, string> GetConditions()
    {
        var dirCondition = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(ucWarehouse.objNo.Text.Trim()))
        {
            dirCondition.Add("branch_no", ucWarehouse.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtItemNo.Text.Trim()))
        {
            dirCondition.Add("item_no", txtItemNo.Text.Trim());

        }
        if (!string.IsNullOrEmpty(txtItemSubno.Text.Trim()))
        {
            dirCondition.Add("item_subno", txtItemSubno.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucTrandMark.objNo.Text.Trim()))
        {
            dirCondition.Add("item_brand", ucTrandMark.objNo.Text.Trim());
        }
        // Text and Text2 are checked separately, so start_time and end_time can each be sent
        // without the other.
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            dirCondition.Add("start_time", txtOperDate.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            dirCondition.Add("end_time", txtOperDate.Text2.Trim());
        }

        dirCondition.Add("oper_id", GVar.OperId);
        dirCondition.Add("login_branch_no", GVar.LoginBranchNo.Trim());

        var branchInfoBll = new BDBranchInfoBll();
        var tradeType = branchInfoBll.GetTradeType(GVar.LoginBranchNo.Trim());
        dirCondition.Add("trade_type", tradeType.Trim());
        GetDataGrantConditions(ref dirCondition);
        return dirCondition;
    }

    #region 保存到Excel
    private void CreateStaticData(Workbook workbook, DataTable dtExcel)
    {
        Worksheet worksheet = workbook.Worksheets[0];
        worksheet.Name = "商品分布库存表(含销售)";
        Cells cells = worksheet.Cells;
        try
        {
            DataTable dt = dtExcel;
            // Only the tax-inclusive purchase price is gated, by the first character of
            // PriceRight. There is no retail-price check in this report.
            if (!GVar.PriceRight.Substring(0, 1).Equals("1"))
            {
                dt.Columns.Remove("含税进价");
            }

            string numberFormat = "#,###,###,##0";
            string amtFormat = "#,###,###,##0.00";
            string Value_1 = PubClass.GetSystemValue("NumberMask", numberFormat).Trim();
            string Value_2 = PubClass.GetSystemValue("PriceMask", amtFormat).Trim();

            DataTable dtNew = new DataTable();
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataColumn col = new DataColumn(dt.Columns[i].ColumnName);
                dtNew.Columns.Add(col);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow newRow = dtNew.NewRow();
                foreach (DataColumn colRow in dt.Columns)
                {
                    // Any column whose name contains 库存数量 or 销售 gets the integer quantity mask, so
                    // a sales value of 99.6 shows as "100". This branch is tested first, so a name
                    // containing both 销售 and 进价 also takes the quantity mask.
                    if (colRow.ColumnName.Contains("库存数量") || colRow.ColumnName.Contains("销售"))
                    {
                        var new_value = dt.Rows[i][colRow.ColumnName];
                        var new_value_1 = Convert.ToDouble(new_value).ToString(Value_1);
                        newRow[colRow.ColumnName] = new_value_1;
                    }
                    else if (colRow.ColumnName.Contains("进价"))
                    {
                        // 进价 also matches 含税进价, which gets the two-decimal price mask whenever it
                        // was kept.
                        var new_value = dt.Rows[i][colRow.ColumnName];
                        var new_value_2 = Convert.ToDouble(new_value).ToString(Value_2);
                        newRow[colRow.ColumnName] = new_value_2;
                    }
                    else
                    {
                        newRow[colRow.ColumnName] = dt.Rows[i][colRow.ColumnName];
                    }
                }
                if (newRow != null)
                {
                    dtNew.Rows.Add(newRow);
                }
            }
            // Writes the header row at A1 with the data below. A DBNull in a formatted column
            // throws before this line, leaving the sheet empty apart from its name.
            cells.ImportDataTable(dtNew, true, 0, 0);
        }
        catch (Exception er)
        {
            Alert(er.Message, this.Page);
        }
    }
    #endregion;
}
