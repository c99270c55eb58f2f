/*
 * Lists branches in a grid filtered by the tree, and opens the detail page in a modal dialog to
 * add or edit an entry. Page_Load builds a one-level tree under a top node and selects it. The
 * first load, a change of node and the refresh button all rebind the grid, whose rows come from
 * gvBranch_Bind, the only place DtSource is set. Row links and the new button share DetailScript,
 * which passes btnRefresh's client ID so the dialog can refresh this list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

/// <summary>
/// 分店(仓库)列表: the branches, and the warehouses of the branch chosen in the tree; 新增 and each number open
/// BranchWarehouseDetail (type: the branch a new warehouse goes under, "" for a branch), whose 关闭 clicks btnRefresh
/// and whose 退出 comes back here.
/// </summary>
public class ProCode_Bas_BranchWarehouse : BasePage
{
    private BDBranchInfoBll _bif = new BDBranchInfoBll();

    protected TreeView TVBranch;
    protected Button btnInsert;
    protected Button btnRefresh;
    protected GridViewEx gvBranch;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TreeNode top = new TreeNode("所有机构", "");
            foreach (DataRow dr in _bif.Select("").Rows)
            {
                // Each node shows "[number]name" and carries the trimmed number as its value,
                // which TreeBranchNo reads.
                top.ChildNodes.Add(new TreeNode("[" + dr["branch_no"].ToString().Trim() + "]" + dr["branch_name"].ToString().Trim(), dr["branch_no"].ToString().Trim()));
            }
            TVBranch.Nodes.Add(top);
            // Selecting the top node first makes TreeBranchNo "", so the first list holds every
            // branch.
            top.Select();
            gvBranch.DataTableBing();
        }
    }

    /// <summary>The branch chosen in the tree ("" for all).</summary>
    private string TreeBranchNo
    {
        get { return TVBranch.SelectedNode == null ? "" : TVBranch.SelectedNode.Value; }
    }

    protected void gvBranch_Bind()
    {
        // An empty number takes all rows from Select(); any other number takes the rows
        // GetBranchByID2 returns for it.
        gvBranch.DtSource = TreeBranchNo == "" ? _bif.Select() : _bif.GetBranchByID2(TreeBranchNo);
    }

    protected void gvBranch_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string branchNo = (e.Row.DataItem as DataRowView)["branch_no"].ToString().Trim();
            // A number longer than four characters gives its first four as type, so "00010002"
            // gives "0001". A number of four or fewer gives "", the same type a new branch gets.
            string type = branchNo.Length > 4 ? branchNo.Substring(0, 4) : "";
            e.Row.Cells[0].Controls.Add(new HyperLink { Text = branchNo, NavigateUrl = "javascript:" + DetailScript("&type=" + HttpUtility.UrlEncode(type) + "&branch_no=" + HttpUtility.UrlEncode(branchNo), "修改") });
        }
    }

    protected void TVBranch_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Goes back to the first page, since the old page index may lie beyond the end of the new
        // list.
        gvBranch.CurrentPageIndex = 0;
        gvBranch.DataTableBing();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script>" + DetailScript("&type=" + HttpUtility.UrlEncode(TreeBranchNo), "新增") + "</script>", false);
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvBranch.DataTableBing();
    }

    private string DetailScript(string query, string title)
    {
        // Math.random() is appended so every opening uses a different URL. The parts placed inside
        // the JavaScript string literal are encoded for it.
        return "window.showModalDialog('BranchWarehouseDetail.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"] ?? ""))
            + HttpUtility.JavaScriptStringEncode(query) + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight=600px; dialogWidth=800px; title=" + title + "; center=yes; scroll=no; resizable=no; status=no');";
    }
}
