/*
 * Exports a branch stock-distribution report as an Excel 2003 workbook sent to the browser.
 * btnQuery_Click refuses to run unless a category, brand, item number or supplier is given.
 * GetConditions turns the filled filters, plus operator, login branch, trade type and data-grant
 * entries, into the dictionary passed to RptQueryBll.GetBranchStock. CreateStaticData removes
 * price columns the operator may not see, rewrites quantities and prices as masked text, and
 * imports the result into the first worksheet before the workbook is saved to the response.
 */
using Aspose.Cells;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
///库存分布报表
/// </summary>
public partial class ProCode_Stm_RptBranchStockQuery  : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {       
        RegisterJs("SetDivHegith(5, '', 'SheetDetailDiv');", this.Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Trim makes whitespace-only input count as empty. Branch, sub-number and area filters
        // alone do not pass this check.
        if (string.IsNullOrEmpty(txtItemNo.Text.Trim()) && string.IsNullOrEmpty(ucItemCls.objNo.Text.Trim()) && string.IsNullOrEmpty(ucTrandMark.objNo.Text.Trim()) && string.IsNullOrEmpty(ucSupplier.objNo.Text.Trim()))
        {
            Alert("类别、品牌、货号、供应商至少应选其中一个条件！", this.Page);
            return;
        }

        var dal = new RptQueryBll();
        DataTable dt = new DataTable();
        //获得查询条件
        var conditions = GetConditions();

        dt = dal.GetBranchStock(conditions);

        Workbook book = new Workbook();
        Aspose.Cells.Style st = book.DefaultStyle;
        st.Font.Name = "Tahoma";
        book.DefaultStyle = st;
        CreateStaticData(book, dt);

        // Writes the workbook into the HTTP response to open in Excel, with the operator id in the
        // file name. This also runs when CreateStaticData caught an error; the sheet then has its
        // name but no imported data.
        book.Save("Information" + GVar.OperId + ".xls", FileFormatType.Excel2003, SaveType.OpenInExcel, Response);
    }

    //获得查询条件
    private Dictionary<string, string> GetConditions()
    {
        // Optional filters are added only when their control has non-blank text, so the BLL sees
        // no key rather than an empty value. oper_id, login_branch_no and trade_type are added on
        // every call.
        var dirCondition = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(ucWarehouse.objNo.Text.Trim()))
        {
            dirCondition.Add("branch_no", ucWarehouse.objNo.Text.Trim());
        }

        if (!string.IsNullOrEmpty(txtItemNo.Text.Trim()))
        {
            dirCondition.Add("item_no", txtItemNo.Text.Trim());

        }
        if (!string.IsNullOrEmpty(ucItemCls.objNo.Text.Trim()))
        {
            dirCondition.Add("item_clsno", ucItemCls.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtItemSubno.Text.Trim()))
        {
            dirCondition.Add("item_subno", txtItemSubno.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucTrandMark.objNo.Text.Trim()))
        {
            dirCondition.Add("item_brand", ucTrandMark.objNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(ucSupplier.objNo.Text.Trim()))
        {
            dirCondition.Add("sup_no", ucSupplier.objNo.Text.Trim());
        }
        //增加区域
        if (!string.IsNullOrEmpty(txtBranchArea.objNo.Text.Trim()))
        {
            dirCondition.Add("branch_area", txtBranchArea.objNo.Text.Trim());
        }

        dirCondition.Add("oper_id", GVar.OperId);
        dirCondition.Add("login_branch_no", GVar.LoginBranchNo.Trim());

        var branchInfoBll = new BDBranchInfoBll();
        // The trade type is looked up for the branch the operator logged in to, not for the branch
        // filter.
        var tradeType = branchInfoBll.GetTradeType(GVar.LoginBranchNo.Trim());
        dirCondition.Add("trade_type", tradeType.Trim());
        // Passed by ref, so the base page's data-grant logic works on this same dictionary before
        // it is returned.
        GetDataGrantConditions(ref dirCondition);
        return dirCondition;
    }

    #region 保存到Excel
    private void CreateStaticData(Workbook workbook, DataTable dtExcel)
    {
        Worksheet worksheet = workbook.Worksheets[0];
        worksheet.Name = "门店库存分布报表";
        Cells cells = worksheet.Cells;

        try
        {
            // dt is the caller's table itself, so the column removals below change the table
            // btnQuery_Click received.
            DataTable dt = dtExcel;
            // PriceRight character 0 gates the purchase price and character 2 the retail price.
            // For example, "101" keeps both columns and "001" drops 进价. A PriceRight shorter than
            // three characters, or a missing column, throws and ends in the catch.
            if (GVar.PriceRight.Substring(0, 1).Equals("1"))
            {
            }
            else
            {
                dt.Columns.Remove("进价");
            }
            if (GVar.PriceRight.Substring(2, 1).Equals("1"))
            {
            }
            else
            {
                dt.Columns.Remove("零售价");
            }
            string numberFormat = "#,###,###,##0";
            string amtFormat = "#,###,###,##0.00";
            string Value_1 = PubClass.GetSystemValue("NumberMask", numberFormat).Trim();
            string Value_2 = PubClass.GetSystemValue("PriceMask", amtFormat).Trim();

            // These columns are created without a type, so they hold strings and can take the
            // formatted text.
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
                    if (colRow.ColumnName.Contains("库存数量"))
                    {
                        var new_value = dt.Rows[i][colRow.ColumnName];
                        var new_value_1 = Convert.ToDouble(new_value).ToString(Value_1);
                        newRow[colRow.ColumnName] = new_value_1;
                    }
                    else if (colRow.ColumnName.Contains("进价") || colRow.ColumnName.Contains("零售价") || colRow.ColumnName.Contains("会员价"))
                    {
                        // Uses the two-decimal mask, so 12.5 becomes "12.50". 会员价 is formatted
                        // here but never removed by the price-right checks.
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
            // Writes the column names as the first row at A1 with the data rows beneath; the cells
            // get formatted strings, not numbers.
            cells.ImportDataTable(dtNew, true, 0, 0);
        }
        catch (Exception er)
        {
            Alert(er.Message, this.Page);
        }
    }
    #endregion;
}
