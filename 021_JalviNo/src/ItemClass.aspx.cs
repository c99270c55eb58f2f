/*
 * Maintains the item class hierarchy: a tree built recursively from SelectByParentNo, a grid of
 * the selected node's children, and number and name boxes filled by clicking a row. Saving an
 * existing number updates it, while a new number becomes a child of the selected node. After a
 * save or delete, Changed rebuilds the tree, restores the selection and rebinds the grid.
 * SelectNode is shared with the brand page to restore a selection by number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

/// <summary>
/// 商品类别 (menu 1303): the classes under the class chosen in the tree; a new class goes under it (its number starts
/// with the parent's). Opened from the class pickers with ComPage=1: a save or delete clicks the picker's Refreshid.
/// </summary>
public class ProCode_Bas_ItemClass : BasePage
{
    private BDItemClsBll _clsBll = new BDItemClsBll();

    protected TreeView TVItemCls;
    protected TextBox txtClsNo;
    protected TextBox txtClsName;
    protected Button btnSave;
    protected Button btnDelete;
    protected GridViewEx gvItemCls;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TreeBindData();
            gvItemCls.DataTableBing();
        }
    }

    private string ParentNo
    {
        get { return TVItemCls.SelectedNode == null ? "" : TVItemCls.SelectedNode.Value; }
    }

    private void TreeBindData()
    {
        TVItemCls.Nodes.Clear();
        TreeNode top = new TreeNode("所有类别", "");
        AddChildNodes(top);
        TVItemCls.Nodes.Add(top);
        top.Select();
    }

    private void AddChildNodes(TreeNode node)
    {
        // Each class's number becomes the parent filter for its children's query, so the whole
        // tree is loaded at once, with every node collapsed.
        foreach (DataRow dr in _clsBll.SelectByParentNo(node.Value, "").Rows)
        {
            TreeNode child = new TreeNode("[" + dr["item_clsno"].ToString().Trim() + "]" + dr["item_clsname"].ToString().Trim(), dr["item_clsno"].ToString().Trim());
            child.Expanded = false;
            AddChildNodes(child);
            node.ChildNodes.Add(child);
        }
    }

    protected void TVItemCls_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemCls.DataTableBing();
    }

    protected void gvItemCls_Bind()
    {
        // Uses the same query as the tree, so the grid lists the direct children of the selected
        // class.
        gvItemCls.DtSource = _clsBll.SelectByParentNo(ParentNo, "");
    }

    protected void gvItemCls_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView row = e.Row.DataItem as DataRowView;
            // Clicking a row copies its number and name into the boxes, JavaScript-encoded because
            // they sit inside quoted literals.
            e.Row.Attributes.Add("onclick", "document.getElementById('" + txtClsNo.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode(row["item_clsno"].ToString().Trim())
                + "';document.getElementById('" + txtClsName.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode(row["item_clsname"].ToString().Trim()) + "';");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string clsNo = txtClsNo.Text.Trim();
        if (clsNo == "" || txtClsName.Text.Trim() == "")
        {
            Alert("请输入类别编码和名称!", this.Page);
            return;
        }
        // Existing numbers skip this check. A new number must be longer than the parent's and
        // start with it: under "03", "0301" passes, while "03" and "0401" are refused.
        if (!_clsBll.Exists(clsNo, "0") && (clsNo.Length <= ParentNo.Length || !clsNo.StartsWith(ParentNo)))
        {
            Alert("类别编码须以上级类别编码[" + ParentNo + "]开头!", this.Page);
            return;
        }
        _clsBll.Save(clsNo, txtClsName.Text, ParentNo);
        Changed("保存成功!");
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // The boxes are cleared only when Delete reports success.
        if (!_clsBll.Delete(txtClsNo.Text))
        {
            Alert("删除失败!类别不存在，或已有商品或下级类别。", this.Page);
            return;
        }
        txtClsNo.Text = txtClsName.Text = "";
        Changed("删除成功!");
    }

    private void Changed(string message)
    {
        // ParentNo is saved before TreeBindData, which rebuilds the tree and selects the top node.
        string parentNo = ParentNo;
        TreeBindData();
        // If the number is no longer in the tree, no node is selected here and the top node stays
        // selected.
        SelectNode(TVItemCls.Nodes[0], parentNo);
        gvItemCls.DataTableBing();
        Alert(message, this.Page);
        if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
        {
            RegisterJs("try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(Request.QueryString["Refreshid"])) + "').click();}catch(e){}", this.Page);
        }
    }

    /// <summary>Expands the tree down to the node of value and selects it (the brand list, ItemBrand, uses it too).</summary>
    internal static void SelectNode(TreeNode node, string value)
    {
        // Every node on the way down is expanded so the selected node ends up visible.
        node.Expanded = true;
        if (node.Value == value)
        {
            node.Select();
            return;
        }
        foreach (TreeNode child in node.ChildNodes)
        {
            // Descends only into children whose number is a prefix of the target. For "0102", only
            // child "01" of the top node qualifies, not "02", and inside "01" the node "0102"
            // matches and is selected.
            if (value.StartsWith(child.Value))
            {
                SelectNode(child, value);
            }
        }
    }
}
