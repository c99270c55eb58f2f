/*
 * Edits the discount rate for each item class under one card type, with the working list kept in a
 * DataTable behind gvClsDiscountList. Between postbacks the list lives in the hidden field
 * HClsDisInfo as a JSON array; whenever that field is non-empty, the table is rebuilt from it
 * rather than reloaded from the database. Rows arrive from that JSON, from the comma-separated
 * class numbers in HSelectCls, and from edits typed into the grid. Every change ends with
 * UpdateClsDisInfoJsonStr, which serialises the table back into HClsDisInfo, then a rebind. A
 * single row whose cls_no is empty is kept as a blank entry line: it is dropped before rows are
 * added or serialised and put back before display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public class ProCode_Vip_VipClsDiscountSetting : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlButton lbtnDelete;
    protected HtmlButton btnSave;
    protected HtmlButton btnCls;
    protected HtmlButton btnExit;
    protected HiddenField HSelectCls;
    protected HiddenField HClsDisInfo;
    protected Button btnItemSelect;
    protected Button btnItemSave;
    protected EVMETOR.WebControl.GridViewEx gvClsDiscountList;
    protected HiddenField HSelectedIndex;

    private BDItemClsBll _clsBll = new BDItemClsBll();
    private RMVipDiscountBll _vipDisBll = new RMVipDiscountBll();
    /// <summary>
    /// Set from the cardType query value on each request; when that value is missing it stays empty
    /// and is still passed to the discount query.
    /// </summary>
    private string card_type = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Vip_VipClsDiscountSetting), this.Page);
        // Both checks are needed: the first guards against a missing key, the second keeps an
        // empty value from replacing the default.
        if (Request.QueryString["cardType"] != null && Request.QueryString["cardType"].ToString() != "")
        {
            card_type = Request.QueryString["cardType"];
        }
        ShowTendItem2();
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvClsDiscountList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// Reloads through ShowTendItem, which rebuilds from HClsDisInfo when it holds data, so unsaved
    /// grid edits survive the reload.
    /// </summary>
    protected void btnItemSave_Click(object sender, EventArgs e)
    {
        gvClsDiscountList.ResetEmptyData();
        ShowTendItem(card_type);
        BasePage.RegisterJs("SetDivHegith(11, '', 'divContent');", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvClsDiscountList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// The data load runs only on the first request, while the layout scripts are registered on
    /// every request; the return value is always 1.
    /// </summary>
    public int ShowTendItem2()
    {
        if (!IsPostBack)
        {
            gvClsDiscountList.ResetEmptyData();
            ShowTendItem(card_type);
        }
        BasePage.RegisterJs("SetDivHegith(11, '', 'divContent');", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvClsDiscountList', 'SheetDetailDiv')", this.Page);
        return 1;
    }

    /// <summary>
    /// The parameter shadows the card_type field and only matters on the database path.
    /// </summary>
    private void ShowTendItem(string card_type)
    {
        // An empty hidden field means nothing is pending, so the list comes straight from the
        // business layer for this card type.
        if (string.IsNullOrEmpty(HClsDisInfo.Value.Trim()))
        {
            DataTable discounts = _vipDisBll.GetClsDiscount(card_type);
            gvClsDiscountList.DtSource = discounts;
            gvClsDiscountList.DataTableBing();
            return;
        }
        // These four columns must match the names that btnItemSelect_Click,
        // UpdateClsDisInfoJsonStr and the grid read.
        DataTable table = new DataTable();
        table.Columns.AddRange(new DataColumn[]
        {
            new DataColumn("vip_type", typeof(string)),
            new DataColumn("cls_no", typeof(string)),
            new DataColumn("cls_name", typeof(string)),
            new DataColumn("discount", typeof(decimal))
        });
        gvClsDiscountList.DtSource = table;
        gvClsDiscountList.DataTableBing();
        // The row data is rebuilt by replaying the hidden JSON into the new empty table.
        btnItemSelect_Click(null, null);
    }

    protected void lbtnDelete_Click(object sender, EventArgs e)
    {
        if (gvClsDiscountList.DtSource != null)
        {
            // The client index is 1-based, so a value of 0, an empty value or -1 removes nothing
            // and shows the select-an-item alert; for example "3" removes Rows[2].
            int selectedIndex = HSelectedIndex.Value.Trim() != "" ? Convert.ToInt32(HSelectedIndex.Value.Trim()) : -1;
            if (selectedIndex > 0)
            {
                gvClsDiscountList.DtSource.Rows.RemoveAt(selectedIndex - 1);
                gvClsDiscountList.DataTableBing();
                // Serialising here also removes the blank entry row, so one is added back below
                // only when none is left.
                UpdateClsDisInfoJsonStr();
                DataRow emptyRow = gvClsDiscountList.DtSource.NewRow();
                DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
                if (emptyRows.Length == 0)
                {
                    gvClsDiscountList.DtSource.Rows.Add(emptyRow);
                }
                gvClsDiscountList.DataSumRefresh();
                return;
            }
            BasePage.Alert("请选择要删除的项目！", this.Page);
            return;
        }
        BasePage.Alert("请选择要删除的项目！", this.Page);
    }

    protected void btnItemSelect_Click(object sender, EventArgs e)
    {
        if (HClsDisInfo.Value != "")
        {
            // Each element needs cls_no, cls_name and discount keys; quotes are trimmed from the
            // token text, and the discount is rounded to two places, so "0.857" becomes 0.86.
            List<t_rm_vip_cls_discount> discounts = JArray.Parse(HClsDisInfo.Value.Trim())
                .Select(x => new t_rm_vip_cls_discount
                {
                    cls_no = x["cls_no"].ToString().Trim('"'),
                    cls_name = x["cls_name"].ToString().Trim('"'),
                    discount = Math.Round(SIString.TryDec(x["discount"].ToString()), 2)
                })
                .ToList();
            foreach (t_rm_vip_cls_discount discount in discounts)
            {
                // A class number already in the table is skipped, so replaying the JSON or
                // selecting a class twice never adds a duplicate.
                if (gvClsDiscountList.DtSource.Select(string.Format(" cls_no = '{0}'", EscapeFilterValue(discount.cls_no))).Length <= 0)
                {
                    DataRow row = gvClsDiscountList.DtSource.NewRow();
                    row["cls_no"] = discount.cls_no;
                    row["cls_name"] = discount.cls_name;
                    row["discount"] = Math.Round(discount.discount ?? 0, 2);
                    DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
                    // Each new row replaces the blank entry row, so the table ends up holding real
                    // rows only until gvTendItemList_Bind adds one back.
                    if (emptyRows.Length > 0)
                    {
                        gvClsDiscountList.DtSource.Rows.Remove(emptyRows[0]);
                    }
                    gvClsDiscountList.DtSource.Rows.Add(row);
                }
            }
        }
        if (HSelectCls.Value != "")
        {
            // Every class picked in the selector starts at a discount of 1.0, taking its name from
            // the class lookup.
            string[] clsNos = HSelectCls.Value.Trim().Split(',');
            foreach (string clsNo in clsNos)
            {
                if (gvClsDiscountList.DtSource.Select(string.Format(" cls_no = '{0}'", EscapeFilterValue(clsNo))).Length <= 0)
                {
                    DataRow row = gvClsDiscountList.DtSource.NewRow();
                    string clsName = _clsBll.GetClsName(clsNo);
                    row["cls_no"] = clsNo;
                    row["cls_name"] = clsName;
                    row["discount"] = 1.0m;
                    DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
                    if (emptyRows.Length > 0)
                    {
                        gvClsDiscountList.DtSource.Rows.Remove(emptyRows[0]);
                    }
                    gvClsDiscountList.DtSource.Rows.Add(row);
                }
            }
        }
        UpdateClsDisInfoJsonStr();
        gvClsDiscountList.DataTableBing();
    }

    protected void gvTendItemList_Bind()
    {
        // Ensures exactly one blank entry row before totals are refreshed, so the grid always has
        // a line for typing a new class number.
        if (gvClsDiscountList.DtSource != null)
        {
            DataRow emptyRow = gvClsDiscountList.DtSource.NewRow();
            DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
            if (emptyRows.Length == 0)
            {
                gvClsDiscountList.DtSource.Rows.Add(emptyRow);
            }
        }
        gvClsDiscountList.DataSumRefresh();
    }

    /// <summary>
    /// The dt argument is only null-checked; the search runs on the grid's own table and returns
    /// true only when more than one row has that number, because the row being edited already holds
    /// the new value.
    /// </summary>
    private bool ExistsItem(string clsNo, DataTable dt)
    {
        if (dt != null)
        {
            DataRow[] rows = gvClsDiscountList.DtSource.Select(string.Format(" cls_no = '{0}'", EscapeFilterValue(clsNo)));
            return rows.Length > 1;
        }
        return false;
    }

    /// <summary>
    /// Doubles single quotes for DataTable.Select filters, so A'B becomes A''B and still matches as
    /// a literal.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Writes the array in the form btnItemSelect_Click parses, e.g.
    /// [{'cls_no':'01','cls_name':'X','discount':0.86}], with discounts rounded to two places.
    /// </summary>
    public void UpdateClsDisInfoJsonStr()
    {
        // Only the first blank row is removed, so no more than one placeholder is ever expected
        // here.
        DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
        if (emptyRows.Length > 0)
        {
            gvClsDiscountList.DtSource.Rows.Remove(emptyRows[0]);
        }
        List<string> items = new List<string>();
        foreach (DataRow row in gvClsDiscountList.DtSource.Rows)
        {
            string format = "'cls_no':'{0}','cls_name':'{1}','discount':{2}";
            string item = string.Format(format, SIString.TryStr(row["cls_no"]), SIString.TryStr(row["cls_name"]), SIString.TryStr(Math.Round(SIString.TryDec(row["discount"]), 2)));
            items.Add("{" + item + "}");
        }
        string json = string.Join(",", items.ToArray());
        HClsDisInfo.Value = string.Format("[{0}]", json);
    }

    /// <summary>
    /// Does the same work as UpdateClsDisInfoJsonStr and always returns an empty string.
    /// </summary>
    public string UpdateClsDisInfoJsonStr1()
    {
        DataRow[] emptyRows = gvClsDiscountList.DtSource.Select("cls_no='' or cls_no is null ");
        if (emptyRows.Length > 0)
        {
            gvClsDiscountList.DtSource.Rows.Remove(emptyRows[0]);
        }
        List<string> items = new List<string>();
        foreach (DataRow row in gvClsDiscountList.DtSource.Rows)
        {
            string format = "'cls_no':'{0}','cls_name':'{1}','discount':{2}";
            string item = string.Format(format, SIString.TryStr(row["cls_no"]), SIString.TryStr(row["cls_name"]), SIString.TryStr(Math.Round(SIString.TryDec(row["discount"]), 2)));
            items.Add("{" + item + "}");
        }
        string json = string.Join(",", items.ToArray());
        HClsDisInfo.Value = string.Format("[{0}]", json);
        return "";
    }

    protected void gvClsDiscountList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        DataRow row = e.CurrentRow;
        object value = row[e.ColumnName];
        switch (e.ColumnName.ToLower())
        {
            case "discount":
                if (value.ToString() != "")
                {
                    // The accepted range is greater than 0 and at most 1: 0 and 1.2 are refused
                    // and the edit is cancelled, while 0.9 is stored as "0.90" through the N2
                    // format.
                    decimal discount = Convert.ToDecimal(value);
                    if (discount <= 0m || discount > 1m)
                    {
                        BasePage.Alert("折扣值必须在0与1(包含1)之间！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    row["discount"] = Convert.ToDecimal(discount).ToString("N2");
                }
                break;
            case "cls_no":
                // An empty class number returns before serialising, so clearing the cell leaves
                // HClsDisInfo unchanged.
                if (value.ToString().Trim().Equals(string.Empty))
                {
                    return;
                }
                if (ExistsItem(SIString.TryStr(value).Trim(), gvClsDiscountList.DtSource))
                {
                    BasePage.Alert("已经存在相同类别编号！", this.Page);
                    e.Cancel = true;
                    return;
                }
                string clsName = _clsBll.GetClsName(value.ToString());
                // A known class fills in its name and resets the discount to 1.00; an unknown one
                // clears the number, so the row becomes the blank entry row again.
                if (!string.IsNullOrEmpty(clsName))
                {
                    row["cls_name"] = clsName;
                    row["discount"] = 1.0m.ToString("N2");
                }
                else
                {
                    BasePage.Alert("此类别不存在！", this.Page);
                    row["cls_no"] = "";
                }
                break;
        }
        // Every accepted edit is written back to the hidden JSON at once, so the next postback
        // rebuilds the table with it.
        UpdateClsDisInfoJsonStr();
        gvClsDiscountList.DataTableBing();
    }
}
