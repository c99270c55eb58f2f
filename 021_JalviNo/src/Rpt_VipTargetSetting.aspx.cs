/*
 * Lists sales targets in a paged grid, filtered by a target-type tree, a keyword and the
 * operator's data grants. It opens a modal dialog to add or edit a target and can delete the
 * selected one. The hidden fields Hyearmonth, Hcodeid, Htimetype and Hplantype hold the selected
 * row's key: modify and delete require all four, and insert, modify and delete clear them
 * afterwards. Htargettype holds the tree selection, which both the grid query and the dialog URL
 * use.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.COM.Code;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Rpt_VipTargetSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindTree("");
            BindData();
        }
        // Registered on every request, postbacks included, so the grid header layout and the tree
        // height are reapplied after each partial update.
        RegisterJs2("", "SetHeader('div_RootHeader','gvMsg', 'SheetDetailDiv')", Page);
        btnDelete.Attributes["onclick"] = "DeleteValidate();";
        RegisterJs2("divHegith", "SetDivTreeHeight();", Page);
    }

    private void BindTree(string selNode)
    {
        TVTargetType.Nodes.Clear();
        // Selecting the root is detected by its text and mapped to type "9", which btnInsert_Click
        // rejects.
        TreeNode root = new TreeNode("类型", "0");
        root.Expanded = true;
        //0按门店销售目标;1按类别销售目标;2按品牌销售目标;3按营业员目标;4按业务员目标;5按会员卡类型目标
        TreeNode node;
        node = new TreeNode();
        node.Text = "门店";
        // The tree offers only the store node, whose value "5" the dialog page handles with the
        // branch picker, the same as type "0".
        node.Value = "5";
        node.Selected = true;
        root.ChildNodes.Add(node);
        TVTargetType.Nodes.Add(root);
    }

    //按钮操作
    private void Buttonbtn(string menu_id)
    {
    }

    /// <summary>
    /// 页面数据加载
    /// </summary>
    private void BindData()
    {
        gvMsg.DataTableBing();
    }

    protected void gvMsg_Bind()
    {
        // Integer division gives 500 / 22 = 22 before the conversion to double, so Math.Floor
        // changes nothing and the page size is always 22.
        int allw = 500;
        double a = allw / 22;
        double b = Math.Floor(a);
        gvMsg.PageSize = (int)b;

        PagingBase pagingBase = ColumnsSetting.GetPagingModel(gvMsg);
        // The placeholder prompt text counts as an empty keyword.
        string keyWord = txtQuery.Text.ToString().Trim() == "关键字可输入编码、名称进行查询" ? "" : txtQuery.Text.ToString().Trim();
        string Type = Htargettype.Value;
        string cls = string.Empty;
        string brand = string.Empty;
        // An empty grant or "ALL" leaves the class filter empty, which is passed on as no
        // restriction; any other grant string is passed through. Brand grants below follow the
        // same rule.
        if (!string.IsNullOrEmpty(GVar.ItemClsDataGrant.Trim()) && !GVar.ItemClsDataGrant.Trim().ToUpper().Equals("ALL"))
        {
            cls = GVar.ItemClsDataGrant.Trim();
        }
        if (!string.IsNullOrEmpty(GVar.ItemBrandDataGrant.Trim()) && !GVar.ItemBrandDataGrant.Trim().ToUpper().Equals("ALL"))
        {
            brand = GVar.ItemBrandDataGrant.Trim();
        }
        // Fills pagingBase with the page of rows, which is then applied to the grid.
        TargetQueryBLL.GetSellAim5(pagingBase, Type, GetDataGrantBranch(), cls, brand, keyWord);
        ColumnsSetting.SetPagingModel(pagingBase, gvMsg);
    }
    #region 按钮事件
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // "9" is the value set when the tree root is selected.
        if (Htargettype.Value == "9")
        {
            Alert("请先选择左侧具体类型后再新增！", Page);
            return;
        }
        // The tick count makes each dialog URL unique. action=0 tells the dialog to insert, and
        // targettype picks which picker it shows.
        string url = "VipAddTarget.aspx?t="+DateTime.Now.Ticks+"&frm_id="+Request["menuId"].Trim()+"&oper_id="+GVar.OperId+"&action=0&Type="+Hplantype.Value+"&yearmonth="+Hyearmonth.Value+"&codeid="+Hcodeid.Value+"&timetype="+Htimetype.Value+"&plantype="+Hplantype.Value + "&targettype=" + Htargettype.Value;
        // Also defines OpenTargetCallback on this window. When it receives true, it alerts and
        // clicks btnSearch, which rebinds the grid.
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "add", @"var iWidth=350;var iHeight=260;var iTop = (window.screen.availHeight-30-iHeight)/2;
              var iLeft = (window.screen.availWidth-10-iWidth)/2; 
              var val=window.showModalDialog('" + HttpUtility.JavaScriptStringEncode(url) + @"', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=新增会员目标 - 新增; center=yes; scroll=no; resizable=no; status=no'); var OpenTargetCallback = function(val){if(val){  alert('添加成功'); document.getElementById('" + btnSearch.ClientID + "').click();} };", true);

        // The selection is cleared right after the script is registered, so a following modify or
        // delete needs a new row selection.
        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
    }
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // All four key parts must be selected; an empty part stops the action with an alert.
        if (string.IsNullOrEmpty(Hyearmonth.Value.Trim()) || string.IsNullOrEmpty(Hcodeid.Value.Trim()) || string.IsNullOrEmpty(Htimetype.Value.Trim()) || string.IsNullOrEmpty(Hplantype.Value.Trim()))
        {
            Alert("请选择一条数据", Page);
            return;
        }
        string url = "VipAddTarget.aspx?t=" + DateTime.Now.Ticks + "&frm_id=" + Request["menuId"].Trim() + "&oper_id=" + GVar.OperId + "&action=1&Type=" + Hplantype.Value + "&yearmonth=" + Hyearmonth.Value + "&codeid=" + Hcodeid.Value + "&timetype=" + Htimetype.Value + "&plantype=" + Hplantype.Value + "&targettype=" + Hplantype.Value;
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "add", @"var iWidth=350;var iHeight=260;var iTop = (window.screen.availHeight-30-iHeight)/2;
              var iLeft = (window.screen.availWidth-10-iWidth)/2; 
              var val=window.showModalDialog('" + HttpUtility.JavaScriptStringEncode(url) + @"', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=新增会员目标 - 修改; center=yes; scroll=no; resizable=no; status=no'); var OpenTargetCallback = function(val){if(val){  alert('保存成功');$('#Hbranchno').val('');$('#Hyearmonth').val(''); document.getElementById('" + btnSearch.ClientID + "').click();} };", true);

        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(Hyearmonth.Value.Trim()) || string.IsNullOrEmpty(Hcodeid.Value.Trim()) || string.IsNullOrEmpty(Htimetype.Value.Trim()) || string.IsNullOrEmpty(Hplantype.Value.Trim()))
        {
            Alert("请选择一条数据", Page);
            return;
        }
        // Deletes by the same four keys the dialog uses to load and update a target, then rebinds
        // the grid.
        TargetQueryBLL.DeleteSaleTarget(Hyearmonth.Value, Hcodeid.Value, Hplantype.Value, Htimetype.Value);
        Alert("删除成功", Page);
        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
        BindData();
    }
    #endregion

    protected void gvMsg_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindData();
    }

    protected void TVTargetType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Clicking the root stores "9", which blocks insert until a concrete type is chosen.
        Htargettype.Value = "";
        Htargettype.Value = this.TVTargetType.SelectedNode.Value;
        Htargetname.Value = this.TVTargetType.SelectedNode.Text;
        if (Htargetname.Value == "类型")
        {
            Htargettype.Value = "9";
        }
        // Returns to the first page so that a page index from the previous filter does not carry
        // over.
        gvMsg.CurrentPageIndex = 0;
        gvMsg.DataTableBing();
    }
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        // Opens the column settings for this grid. btnSearch is passed in, and "TargetSetting"
        // identifies the table.
        int tableMode = 1;
        OpenColumnsSettingWindow(menuId, tableMode, GVar.OperId, gvMsg, Page, btnSearch.ClientID, "TargetSetting");
    }
}
