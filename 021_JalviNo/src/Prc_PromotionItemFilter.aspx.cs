/*
 * Lets the user filter an item table held in session by keyword and shows the matches in a grid.
 * Page_Load picks the session table from the type query value and binds it. Both the query button
 * and the bind path treat the hint text as an empty keyword. DataBindGridView then copies rows
 * whose item_no, item_name or item_subno contain the escaped keyword into a new grid source.
 */
using System;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Prc_PromotionItemFilter : BasePage
{
    /// <summary>
    /// 原始货号记录集
    /// </summary>
    public DataTable oriDt;

    protected void Page_Load(object sender, EventArgs e)
    {
        string type = Request.QueryString["type"];

        //列出所有货号信息
        if (type == "execitem")
        {
            // Only type execitem reads ItemInfoExec; any other or missing type falls back to
            // ItemInfo.
            oriDt = (DataTable)Session["ItemInfoExec"];
        }
        else
        {
            oriDt = (DataTable)Session["ItemInfo"];
        }
        if (type == "recharge")
        {
            BasePage.RegisterJs("btnChange();", Page);

        }
        //货号列表
        gvItemList.DtSource = oriDt;
        gvItemList.DataTableBing();
        
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        if (txtQuery.Text == "关键字可输入货号、品名、自编码进行查询")
        {
            txtQuery.Text = "";
        }
        gvItemList.DataTableBing();
    }



    /// <summary>
    /// 货号列表数据绑定
    /// </summary>
    protected void gvItemList_Bind()
    {
       
        DataBindGridView();

    }

    /// <summary>
    /// 绑定动态行到gridview
    /// </summary>
    private void DataBindGridView()
    {
        string noValue = "关键字可输入货号、品名、自编码进行查询";
        if (txtQuery.Text == noValue)
        {
            txtQuery.Text = "";
        }

        // Escaping keeps user text literal inside the Select expression; an empty keyword gives
        // '%%', which matches every non-null value.
        string keyword = EscapeFilterValue(txtQuery.Text);
        DataRow[] drCollection = oriDt.Select("item_no like '%" + keyword + "%' or item_name like '%" + keyword + "%' or item_subno like '%" + keyword + "%'");
        // Clone copies only the schema, so the grid gets a fresh table and oriDt keeps all its
        // rows for later filters.
        DataTable dtChange = oriDt.Clone();
        foreach (DataRow tempDataRow in drCollection)
        {
            dtChange.ImportRow(tempDataRow);
        }
        gvItemList.DtSource = dtChange;
    }

    /// <summary>
    /// 转义 LIKE 过滤表达式中的特殊字符
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char ch in value)
        {
            switch (ch)
            {
                case '\'':
                    sb.Append("''");
                    break;
                case '[':
                case ']':
                case '%':
                case '*':
                    // Bracketing makes a wildcard or bracket literal, so 50% becomes 50[%]; a
                    // quote is doubled instead, so a'b becomes a''b.
                    sb.Append('[').Append(ch).Append(']');
                    break;
                default:
                    sb.Append(ch);
                    break;
            }
        }
        return sb.ToString();
    }


}
