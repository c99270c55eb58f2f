/*
 * Backs a pick list of class or brand codes. The kind of list comes from the type query value,
 * defaults to 2 (class) and is kept in ViewState across postbacks. gvList_Bind loads classes or
 * brands filtered by keyword and, unless isCheck and DataGrantType lift it, by the user's data
 * grant. It renames their columns to code_no and code_name, the names used for either kind.
 * Double-clicking a row passes the chosen code and name to the client function ShowSelectValue and
 * closes the parent window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;

public class ProCode_Stm_DynamicSelect : BasePage
{
    /// <summary>
    /// 0 全场盘点 1 单品盘点 2 类别盘点 3 品牌盘点
    /// </summary>
    public string OperRange
    {
        // Defaults to "2", a class list, when no type was passed.
        get { return ViewState["OperRange"] == null ? "2" : ViewState["OperRange"].ToString(); }
    }
    /// <summary>
    /// 1  类别盘点，0 类别审批
    /// 1 品牌盘点，0 品牌审批
    /// </summary>
    public string isCheck
    {
        // Defaults to "0"; only "1" can lift the data-grant filter in gvList_Bind.
        get { return ViewState["isCheck"] == null ? "0" : ViewState["isCheck"].ToString(); }
    }

    BDItemClsBll bdItemClsBll = new BDItemClsBll();
    BDItemBrandBll bdBaseCodeBll = new BDItemBrandBll();

    protected HtmlHead Head1;
    protected Literal ltlTitle;
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected Literal ltlTitle1;
    protected TextBox txtQuery;
    protected Button btnQuery;
    protected GridViewEx gvList;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request: the hint text is shown in grey, and anything typed is shown in
        // black.
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            // Query values are copied to ViewState only on first load, so postbacks keep them.
            if (Request.QueryString["type"] != null)
                ViewState["OperRange"] = Request.QueryString["type"].ToString();
            if (Request.QueryString["isCheck"] != null)
                ViewState["isCheck"] = Request.QueryString["isCheck"].ToString();
            gvList.DataTableBing();
            // -1 marks the response as already expired, so the browser does not reuse a cached
            // copy of the list.
            Response.Expires = -1;
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    protected void gvList_Bind()
    {
        string keyWord = txtQuery.Text.Trim();
        // The hint text counts as no keyword.
        if (keyWord == "关键字可输入编码、名称进行查询")
        {
            keyWord = "";
        }
        int dataItem = Convert.ToInt16(OperRange);
        switch ((CheckRange)dataItem)
        {
            // Ranges other than class and brand set no data source.
            case CheckRange.AllCheck:
                break;
            case CheckRange.ClassCheck: //类别盘点
                Title = "类别盘点";
                ltlTitle.Text = "类别盘点";
                DataTable dtClsParent;
                //类别审批
                if (isCheck == "1")
                {
                    // With isCheck "1" and DataGrantType "1", classes are listed without a grant
                    // restriction; in every other case the user's class grant filters them.
                    if (GVar.DataGrantType == "1")
                    {
                        dtClsParent = bdItemClsBll.SelectByParentNoPD("", keyWord);
                    }
                    else
                    {
                        dtClsParent = bdItemClsBll.SelectByParentNoPD(GVar.ItemClsDataGrant.Trim(), keyWord);
                    }
                }
                else
                {
                    dtClsParent = bdItemClsBll.SelectByParentNoPD(GVar.ItemClsDataGrant.Trim(), keyWord);
                }
                // After the renames, class rows and brand rows carry the same column names for the
                // grid and the double-click script.
                dtClsParent.Columns["item_clsno"].ColumnName = "code_no";
                dtClsParent.Columns["item_clsname"].ColumnName = "code_name";
                gvList.DtSource = dtClsParent;
                break;
            case CheckRange.BrandCheck:  //品牌盘点
                Title = "品牌盘点";
                ltlTitle.Text = "品牌盘点";
                DataTable dtBrand;
                //品牌审批
                if (isCheck == "1")
                {
                    // The mirror case: with isCheck "1" and DataGrantType "0", brands are listed
                    // without a grant restriction.
                    if (GVar.DataGrantType == "0")
                    {
                        dtBrand = bdBaseCodeBll.SelectBrand("", keyWord);
                    }
                    else
                    {
                        dtBrand = bdBaseCodeBll.SelectBrand(GVar.ItemBrandDataGrant.Trim(), keyWord);
                    }
                }
                else
                {
                    dtBrand = bdBaseCodeBll.SelectBrand(GVar.ItemBrandDataGrant.Trim(), keyWord);
                }
                dtBrand.Columns["item_brand"].ColumnName = "code_no";
                dtBrand.Columns["item_brandname"].ColumnName = "code_name";
                gvList.DtSource = dtBrand;
                break;
        }
    }

    protected void gvList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // OldClass keeps the mouse-out style class on the row for the client scripts.
            e.Row.Attributes.Add("OldClass", gvList.CssClassMouseOut);
            string eventVal = string.Empty;

            eventVal += @" yy_SetRowSelectedAttribute('" + gvList.ClientID + "', '"
            + gvList.SelectedRowStyle.CssClass + "',this.id,'" + gvList.AllowPaging + "');";
            eventVal += "yy_ChangeRowClassName(this.id, '" + gvList.SelectedRowStyle.CssClass + "', true);";

            // An extra client handler, if configured, is appended and called with the row id.
            if (gvList.RowClentClick != string.Empty)
            {
                eventVal = eventVal + gvList.RowClentClick + "(this.id) " + "";
            }

            if (eventVal != "")
            {
                e.Row.Attributes.Add("onclick", eventVal);
            }
            //双击返回所选编码和名称
            e.Row.Attributes.Add("ondblclick", "var returnValue='[{code_no:\"" + EncodeCellForScript(e.Row.Cells[1].Text.Trim()) + "\",code_name:\"" + EncodeCellForScript(e.Row.Cells[2].Text.Trim()) + "\"}]';ShowSelectValue(returnValue,'2');parent.close();");
        }
    }

    /// <summary>
    /// 单元格文本编码为嵌套在脚本字符串中的字符串内容
    /// </summary>
    private static string EncodeCellForScript(string cellText)
    {
        // The value sits two string levels deep: inside a double-quoted field of the returnValue
        // text, which is itself a single-quoted script literal, so it is escaped twice after
        // decoding HTML entities. Example: cell text A"B becomes A\"B, then A\\\"B; the script
        // literal reads back A\"B, and the inner field then reads A"B.
        string inner = HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(cellText));
        return HttpUtility.JavaScriptStringEncode(inner);
    }

}
