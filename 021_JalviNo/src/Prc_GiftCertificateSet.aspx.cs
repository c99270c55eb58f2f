/*
 * Shows gift certificate settings in a paged grid and lets the user filter, add, delete, print and
 * configure the columns. The filters are a date range, text boxes, drop-downs and a category tree
 * that loads its levels lazily. GetConditions turns these controls, plus the logged-in branch,
 * trade type and operator, into the condition dictionary that both the grid load and printing pass
 * to the business layer. A row click in the browser writes that row's code into hidGiftNo, which
 * the delete handler reads on postback. Printing stores the full result as JSON in session under
 * PrintObjKey, and the client script reads it back through GetPrintObj.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
using System.Web.Services;

public partial class ProCode_Prc_GiftCertificateSet : BasePage
{
    /// <summary>
    /// Both business objects are created with each page instance: _giftBll serves listing, the
    /// issued-certificate check and deletion, and _objItemCls serves category lookups by parent
    /// number.
    /// </summary>
    RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    RMGiftCertClsBll _objItemCls = new RMGiftCertClsBll();

    /// <summary>
    /// 打印
    /// </summary>
    private const string PrintObjKey = "ProCode_Prc_GiftCertificateSet.PrintObj";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so AjaxPro client calls stay
        // available after each round trip.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftCertificateSet), this.Page);
        if (!IsPostBack)
        {
            BindTree("");

            // The start date defaults to one month ago, and a non-empty Query_Day overrides it:
            // "7" gives today minus seven days, while a value that is not an integer makes
            // int.Parse throw.
            txtOperDate.Text = System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            if (PubClass.GetSystemValue("Query_Day").Trim() != "")
            {
                txtOperDate.Text = System.DateTime.Now.AddDays(-int.Parse(PubClass.GetSystemValue("Query_Day").Trim())).ToString("yyyy-MM-dd");
            }
            txtOperDate.Text2 = System.DateTime.Now.ToString("yyyy-MM-dd");

            // DefaultSettings runs before GetSettings, both keyed by the menuId query value with
            // type 1; without menuId in the URL, Trim is called on null and throws.
            ColumnsSetting.DefaultSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);
            gvList.DataTableBing();
        }
        // The sizing and header scripts are registered outside the IsPostBack check, so the layout
        // is reapplied after every postback.
        RegisterJs("SetDivHegith(7, '', 'SheetDetailDiv');SetDivTreeHeightIn5();selectText();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvList', 'SheetDetailDiv')", this.Page);

    }
    protected void gvList_Bind()
    {
        // Column settings are reapplied first; then the paging model is read from the grid, filled
        // with one page of matching rows by GetGiftCertList, and written back to the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvList);

        PagingBase paging = ColumnsSetting.GetPagingModel(gvList);
        _giftBll.GetGiftCertList(paging, GetConditions());
        ColumnsSetting.SetPagingModel(paging, gvList);
    }

    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The certificate code is escaped for a JavaScript string literal inside a javascript: URL, so
            // ModifyModel receives it as written.
            string sMY = " ModifyModel('" + HttpUtility.JavaScriptStringEncode(SIString.TryStr((e.Row.DataItem as DataRowView)["cert_code"]).Trim()).Replace("%", "\\u0025") + "');";
            // When cert_code is not found, the link setup below is skipped but the row click still
            // sets hidGiftNo; when found, the cell's first control must be a HyperLink or the cast
            // throws.
            int iColumn = gvList.GetColIndex("cert_code");
            // a row's click chooses its certificate type for 删除 (hidGiftNo)
            e.Row.Attributes.Add("onclick", "_el('hidGiftNo').value='" + HttpUtility.JavaScriptStringEncode(SIString.TryStr((e.Row.DataItem as DataRowView)["cert_code"]).Trim()) + "';");
            if (iColumn >= 0)
            {
                ((HyperLink)e.Row.Cells[iColumn].Controls[0]).NavigateUrl = "javascript:" + sMY;
                ((HyperLink)e.Row.Cells[iColumn].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[iColumn].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[iColumn].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    /// <summary>
    /// Text filters are trimmed and left out when empty, but the branch, trade type and operator
    /// are always added. Because Dictionary.Add throws on a duplicate key, each key is added only
    /// once before the dictionary goes by ref to GetDataGrantConditions.
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> condition = new Dictionary<string, string>();

        // The dates pass as typed text: btnQuery_Click validates them first, but paging and
        // printing reuse whatever the box holds.
        if (!string.IsNullOrEmpty(txtOperDate.Text.Trim()))
        {
            condition.Add("oper_date_start", txtOperDate.Text.Trim());
        }

        if (!string.IsNullOrEmpty(txtOperDate.Text2.Trim()))
        {
            condition.Add("oper_date_end", txtOperDate.Text2.Trim());
        }

        if (!string.IsNullOrEmpty(txtCertCode.Text.Trim()))
        {
            condition.Add("cert_code", txtCertCode.Text.Trim());
        }

        if (!string.IsNullOrEmpty(ddlSendStatus.SelectedValue))
        {
            condition.Add("send_status", ddlSendStatus.SelectedValue);
        }

        if (!string.IsNullOrEmpty(ddlUsedScene.SelectedValue))
        {
            condition.Add("usedscene", ddlUsedScene.SelectedValue);
        }

        if (!string.IsNullOrEmpty(txtMemo.Text.Trim()))
        {
            condition.Add("memo", txtMemo.Text.Trim());
        }
        condition.Add("current_branch_no", GVar.LoginBranchNo);
        condition.Add("TradeType", GVar.TradeType);
        condition.Add("OperId", GVar.OperId);
        // The root node's value is an empty string, so selecting "all categories" adds cert_clsno
        // as "" instead of leaving the key out.
        if (TVItemType.SelectedNode != null)
        {
            condition.Add("cert_clsno", TVItemType.SelectedNode.Value.Trim());
        }

        GetDataGrantConditions(ref condition);
        return condition;
    }

    /// <summary>
    /// Builds a subtree: it queries the children of fnode's value, keeps the rows whose cert_parent
    /// matches, and fills each child's own subtree before attaching it. A node expands when selNode
    /// has six characters and begins with a node value of at most four characters, so for selNode
    /// "010203" the nodes "01" and "0102" expand.
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        // The dt argument is replaced here, so each recursive call runs its own query for its
        // parent.
        dt = _objItemCls.SelectByParentNo(fnode.Value);

        foreach (DataRow dr in dt.Rows)
        {
            if (fnode.Value.Equals(dr["cert_parent"].ToString().Trim()))
            {
                TreeNode tnode = new TreeNode();
                tnode.Text = "[" + dr["cert_clsno"].ToString().Trim() + "]" + dr["cert_clsname"].ToString().Trim();
                tnode.Value = dr["cert_clsno"].ToString().Trim();

                if (dr["cert_clsno"].ToString().Trim().Equals(selNode))
                {
                    tnode.Selected = true;
                }
                AddChilNode(tnode, dt, false, selNode);
                fnode.ChildNodes.Add(tnode);
                tnode.Expanded = false;
                if (selNode.Trim() != ""
                    && selNode.StartsWith(tnode.Value.Trim())
                    && tnode.Value.Trim().Length <= 4
                        && selNode.Trim().Length == 6)
                {
                    tnode.Expanded = true;
                }
            }
        }
    }


    /// <summary>
    /// Only the root and the top-level categories are built here; a null table leaves the tree
    /// empty, and deeper levels load through TVItemType_OnTreeNodePopulate.
    /// </summary>
    private void BindTree(string selNode)
    {
        TVItemType.Nodes.Clear();
        DataTable dt = _objItemCls.SelectByParentNo("");
        if (dt != null)
        {

            TreeNode rootNode = new TreeNode("所有券类别", "");
            rootNode.Expanded = true;

            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tnode = new TreeNode();
                tnode.Text = "[" + dr["cert_clsno"].ToString().Trim() + "]" + dr["cert_clsname"].ToString();
                tnode.Value = dr["cert_clsno"].ToString().Trim();
                tnode.Expanded = false;

                // Only rows flagged "1" become expandable: SelectExpand together with
                // PopulateOnDemand makes a click both select the node and raise the populate
                // event.
                if (dr["has_child"].ToString().Trim() == "1")
                {
                    tnode.SelectAction = TreeNodeSelectAction.SelectExpand;
                    tnode.PopulateOnDemand = true;
                }

                rootNode.ChildNodes.Add(tnode);
            }
            TVItemType.Nodes.Add(rootNode);
        }
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        TreeBindChildData(e.Node);
    }

    /// <summary>
    /// The children are cleared first, so populating the same node again does not duplicate them; a
    /// null table leaves the node with no children.
    /// </summary>
    private void TreeBindChildData(TreeNode tn)
    {
        tn.ChildNodes.Clear();
        DataTable dt = _objItemCls.SelectByParentNo(tn.Value);

        if (dt == null)
        {
            return;
        }
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tnode = new TreeNode();
            tnode.Text = "[" + dr["cert_clsno"].ToString().Trim() + "]" + dr["cert_clsname"].ToString().Trim();
            tnode.Value = dr["cert_clsno"].ToString().Trim();
            tnode.Expanded = false;

            if (dr["has_child"].ToString().Trim() == "1")
            {
                tnode.SelectAction = TreeNodeSelectAction.SelectExpand;
                tnode.PopulateOnDemand = true;
            }

            tn.ChildNodes.Add(tnode);
        }
    }

    /// <summary>
    /// A new category clears the chosen code, page index and sort attributes so the filtered list
    /// starts unsorted on its first page.
    /// </summary>
    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        hidGiftNo.Text = "";
        gvList.CurrentPageIndex = 0;
        ((WebControl)gvList).Attributes["SortExpression"] = null;
        ((WebControl)gvList).Attributes["SortDirection"] = null;
        gvList.DataTableBing();
    }

    protected void btnQuery_Click(object sender, EventArgs e)  //列表查询
    {
        DateTime dt1 = DateTime.Now, dt2 = DateTime.Now;
        if (!DateTime.TryParse(txtOperDate.Text, out dt1))
        {
            Alert("开始日期有误,请重新输入！", this.Page);
            return;
        }
        if (!DateTime.TryParse(txtOperDate.Text2, out dt2))
        {
            Alert("结束日期有误,请重新输入！", this.Page);
            return;
        }
        // Only a start later than the end is rejected, so equal dates pass.
        if (dt1 > dt2)
        {
            Alert("开始日期不能大于结束日期,请重新输入！", this.Page);
            return;
        }
        hidGiftNo.Text = "";
        gvList.CurrentPageIndex = 0;
        ((WebControl)gvList).Attributes["SortExpression"] = null;
        ((WebControl)gvList).Attributes["SortDirection"] = null;
        gvList.DataTableBing();

        return;
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string cert_class = string.Empty;
        if (TVItemType.SelectedNode != null)
        {
            cert_class = TVItemType.SelectedNode.Value.Trim();
        }
        // The selected category's value, or an empty string when nothing is selected, goes to the
        // detail page as CertCls; Response.Redirect ends this response.
        Response.Redirect("GiftCertificateSetDetail.aspx?menuId=3201&CertCls=" + cert_class);
    }

    /// <summary>
    /// A code must be chosen, and a code that already has issued certificates is refused. Any
    /// exception is shown with its message and keeps the selection; only a successful delete clears
    /// hidGiftNo and reloads the grid.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (hidGiftNo.Text.Trim() == "")
        {
            Alert("请先选择需删除有效数据行！", this.Page);
            return;
        }

        try
        {
            if (_giftBll.CertCodeIsExsistGiftNo(hidGiftNo.Text.ToString()))
            {
                Alert("已经存在发放的礼券，不能删除！", this.Page);
                return;
            }

            this._giftBll.DeleteCertSet(hidGiftNo.Text.Trim());
            Alert("删除成功！", this.Page);

        }
        catch (Exception ex)
        {
            Alert("删除失败，原因：" + ex.Message.ToString(), this.Page);
            return;
        }
        hidGiftNo.Text = "";
        gvList.DataTableBing();
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string sMenuId = Request.QueryString["menuId"].ToString();
        int sType = 1;
        // Type 1 matches the settings type that Page_Load and gvList_Bind use for this grid.
        OpenColumnsSettingWindow(sMenuId, sType, GVar.OperId, this.gvList, this.Page, btnQuery.ClientID, null);
    }

    /// <summary>
    /// Printing needs grid rows, and in demo or no-lock mode it also needs print_demo_use set to
    /// "1". It then reruns the current conditions with GeAllData set, so every matching row is
    /// printed, not only the visible page.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        //演示版及无锁状态下不能打印
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (!(PubClass.GetSystemValue("print_demo_use") == "1"))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport commRep = new CommReport();
        string sMenuId = Request.QueryString["MenuId"].ToString();
        ReportParameter par1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter par2 = new ReportParameter("print_title", CommonBLL.GetMenuName(sMenuId).Trim());
        ReportParameter par4 = new ReportParameter("searchTime", "");
        ReportParameter[] prs = new ReportParameter[] { par1, par2, par4 };
        PagingBase paging = new PagingBase();
        paging.GeAllData = true;
        commRep.menuId = sMenuId;
        commRep.listDf = gvList.Columns;
        commRep.rptParam = prs;
        // Unlike gvList_Bind, this call uses the returned ResultDt rather than the paging object.
        var result= _giftBll.GetGiftCertList(paging, GetConditions());
        commRep.dtdata = result.ResultDt;
        // Only the row data goes into session, as JSON; the client-side Print() started below is
        // expected to fetch it through GetPrintObj.
        Session[PrintObjKey] = commRep.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page,this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }
     /// <summary>
     /// EnableSession lets this static method read session state; it returns null when there is no
     /// context or session, or when nothing has been stored yet.
     /// </summary>
     [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        HttpContext context = HttpContext.Current;
        if (context == null || context.Session == null)
        {
            return null;
        }
        return context.Session[PrintObjKey];
    }
}
