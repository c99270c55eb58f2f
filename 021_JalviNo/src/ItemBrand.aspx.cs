/*
 * Maintains a brand hierarchy with three parts: a tree of all brands built recursively, a grid of
 * the children of the selected node, and two text boxes for number and name. Clicking a grid row
 * fills the boxes on the client, so a save then updates that brand. A number not yet present
 * instead creates a child of the selected node. After a save or delete, Changed rebuilds the tree,
 * reselects the previous parent through ProCode_Bas_ItemClass.SelectNode and rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;

/// <summary>
/// 商品品牌 (menu 1304): the brands under the brand chosen in the tree; a new brand goes under it (its number starts
/// with the parent's). Opened from the brand picker with ComPage=1: a save or delete clicks the picker's Refreshid.
/// </summary>
public class ProCode_Bas_ItemBrand : BasePage
{
    private BDItemBrandBll _brandBll = new BDItemBrandBll();

    protected TreeView TVItemBrand;
    protected TextBox txtBrandNo;
    protected TextBox txtBrandName;
    protected Button btnSave;
    protected Button btnDelete;
    protected GridViewEx gvItemBrand;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TreeBindData();
            gvItemBrand.DataTableBing();
        }
    }

    private string ParentNo
    {
        // The top node's value is "", so having no selection and selecting the top both mean no
        // parent.
        get { return TVItemBrand.SelectedNode == null ? "" : TVItemBrand.SelectedNode.Value; }
    }

    private void TreeBindData()
    {
        TVItemBrand.Nodes.Clear();
        TreeNode top = new TreeNode("所有品牌", "");
        AddChildNodes(top);
        TVItemBrand.Nodes.Add(top);
        top.Select();
    }

    private void AddChildNodes(TreeNode node)
    {
        // Recurses once per brand, loading each node's children with that node's number as the
        // parent. Every node is created collapsed.
        foreach (DataRow dr in _brandBll.SelectBrandList("", node.Value).Rows)
        {
            TreeNode child = new TreeNode("[" + dr["item_brand"].ToString().Trim() + "]" + dr["item_brandname"].ToString().Trim(), dr["item_brand"].ToString().Trim());
            child.Expanded = false;
            AddChildNodes(child);
            node.ChildNodes.Add(child);
        }
    }

    protected void TVItemBrand_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemBrand.DataTableBing();
    }

    protected void gvItemBrand_Bind()
    {
        gvItemBrand.DtSource = _brandBll.SelectBrandList("", ParentNo);
    }

    protected void gvItemBrand_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView row = e.Row.DataItem as DataRowView;
            // The values are JavaScript-encoded because they are placed inside single-quoted
            // string literals.
            e.Row.Attributes.Add("onclick", "document.getElementById('" + txtBrandNo.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode(row["item_brand"].ToString().Trim())
                + "';document.getElementById('" + txtBrandName.ClientID + "').value='" + HttpUtility.JavaScriptStringEncode(row["item_brandname"].ToString().Trim()) + "';");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string brandNo = txtBrandNo.Text.Trim();
        if (brandNo == "" || txtBrandName.Text.Trim() == "")
        {
            Alert("请输入品牌编码和名称!", this.Page);
            return;
        }
        // The prefix rule applies only to new numbers. With parent "01", "0105" passes, "01" fails
        // on length and "0201" fails on prefix. Under the top node the parent is "", so any
        // non-empty number passes.
        if (!_brandBll.Exists(brandNo) && (brandNo.Length <= ParentNo.Length || !brandNo.StartsWith(ParentNo)))
        {
            Alert("品牌编码须以上级品牌编码[" + ParentNo + "]开头!", this.Page);
            return;
        }
        _brandBll.Save(brandNo, txtBrandName.Text, ParentNo);
        Changed("保存成功!");
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Delete's result alone decides the outcome; the boxes are cleared only after it succeeds.
        if (!_brandBll.Delete(txtBrandNo.Text))
        {
            Alert("删除失败!品牌不存在，或已有商品或下级品牌。", this.Page);
            return;
        }
        txtBrandNo.Text = txtBrandName.Text = "";
        Changed("删除成功!");
    }

    private void Changed(string message)
    {
        // ParentNo is read before TreeBindData, which clears the tree and selects the top node.
        string parentNo = ParentNo;
        TreeBindData();
        ProCode_Bas_ItemClass.SelectNode(TVItemBrand.Nodes[0], parentNo);
        gvItemBrand.DataTableBing();
        Alert(message, this.Page);
        // This runs only when the page was opened with ComPage=1. The try/catch keeps a missing
        // opener or element from raising a script error.
        if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
        {
            RegisterJs("try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(Request.QueryString["Refreshid"])) + "').click();}catch(e){}", this.Page);
        }
    }
}
