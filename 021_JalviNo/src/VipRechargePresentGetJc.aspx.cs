/*
 * Shows a searchable list of rows that another page stores in session under "JcInfo". Every
 * request reloads the full table into the grid. DataBindGridView then narrows it to rows whose
 * server_no or server_name contains the keyword.
 */
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class ProCode_Vip_VipRechargePresentGetJc : BasePage
{
    public DataTable oriDt;

    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected GridViewEx gvItemList;
    protected HiddenField hidMutilSelectFlag;
    protected HiddenField hidSelectAllFlag;
    protected HiddenField hidShowColorCol;
    protected HiddenField hidReturnRowData;
    protected HiddenField hidCallback;
    protected HiddenField hidCallbackArgs;
    protected HiddenField hidRowCount;
    protected TextBox hidPreItem;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on postbacks too, so oriDt always holds the full session table before any
        // filter is applied. The session entry must exist before this page is requested.
        oriDt = (DataTable)Session["JcInfo"];
        gvItemList.DtSource = oriDt;
        gvItemList.DataTableBing();
    }

    /// <summary>
    /// 查询
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // The search box's hint text counts as no keyword.
        if (txtQuery.Text == "关键字可输入项目编号、项目名称进行查询")
        {
            txtQuery.Text = "";
        }
        gvItemList.DataTableBing();
    }

    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    private void DataBindGridView()
    {
        string key = "关键字可输入项目编号、项目名称进行查询";
        if (txtQuery.Text == key)
        {
            txtQuery.Text = "";
        }

        // Doubling single quotes keeps the keyword inside the filter's string literal, so O'Neil
        // becomes O''Neil. An empty keyword gives '%%'.
        string keyword = txtQuery.Text.Replace("'", "''");
        DataRow[] result = oriDt.Select("server_no like '%" + keyword + "%' or server_name like '%" + keyword + "%' ");
        // Clone copies only the schema, so tSource starts empty and receives copies of the matched
        // rows.
        DataTable tSource = oriDt.Clone();

        foreach (DataRow row in result)
        {
            tSource.ImportRow(row);
        }
        gvItemList.DtSource = tSource;
    }
}
