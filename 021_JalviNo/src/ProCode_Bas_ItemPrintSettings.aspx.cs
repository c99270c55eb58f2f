/*
 * Shows and edits each item's print flags: one label-print flag and four kitchen-print slots. A
 * dropdown chooses whether the left tree lists item classes, brands or suppliers, and picking a
 * node or running a keyword query loads matching items into a grid. InitGridTable rebuilds that
 * grid from a DataTable as plain HTML tables. A group bar row sits above one checkbox row per
 * item, and the checkbox attributes (groupM, groupI, grantGroup, rid) are what the page's client
 * script works with. Edits come back through the AjaxPro method Save, which turns
 * "itemno_grantN=value" pairs into per-item column assignments for UpdateItemPrintInfoList. The
 * grid is built in code on each request, so Page_Load and the event handlers must call
 * InitGridTable again whenever a postback should still show it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using Newtonsoft.Json;
using AjaxPro;
using EVMETOR.Common;

public partial class ProCode_Bas_ItemPrintSettings : BasePage
{
    /// <summary>
    /// Business-layer objects created once per page instance and shared by tree binding, grid
    /// queries and Save.
    /// </summary>
    BDItemClsBll _objItemClsBll = new BDItemClsBll();
    BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    BDItemBrandBll _objItembrandBll = new BDItemBrandBll();
    BDItemInfoBll _objItemBll = new BDItemInfoBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with AjaxPro on every request so the client proxy can call the
        // [AjaxMethod] Save.
        Utility.RegisterTypeForAjax(typeof(ProCode_Bas_ItemPrintSettings), this.Page);

        // The text box is grey only while it holds the exact placeholder prompt; any other text,
        // including empty, is shown in black.
        if (txtItemNo.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtItemNo.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtItemNo.ForeColor = System.Drawing.Color.Black;
        }

        #region 初始化数据
        if (!IsPostBack)
        {
            // The menu id from the query string is copied into a hidden field on the first load
            // only; later postbacks keep it through the field's own state.
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }
            // Pressing Enter in the keyword box triggers a client-side click on the query button,
            // so the keyword search can run without a mouse.
            txtItemNo.Attributes.Add("onkeydown", "if(event.keyCode==13) document.all." + this.btnQuery.ClientID + ".click();");
            // The tree is built from the dropdown's current value. The string argument only
            // becomes the root node's text, and the root's value is always "".
            BindTree("所有类别");
            if (!string.IsNullOrEmpty(Request["isTip"]))
            {
                // With isTip=1 the root node is selected and loaded at once, so the class query
                // runs with the root's empty value. Any other number loads nothing, and a
                // non-numeric isTip makes Convert.ToInt32 throw.
                if (Convert.ToInt32(Request["isTip"]) == 1)
                {
                    TVItemType.Nodes[0].Select();
                    TVItemType_SelectedNodeChanged(this, e);
                }
            }
            // When nothing was selected, the grid shows just its header row, because GetTable
            // returns a table with no rows for an empty DataTable.
            if (TVItemType.SelectedNode == null)
                this.InitGridTable(new DataTable());
        }
        else
        {
            // On a postback raised by the tree whose selected node still matches the value saved
            // in hidRolesNo, the grid for that node is rebuilt here. The literal UniqueID depends
            // on the control's naming containers, so moving or renaming TVItemType stops this
            // match.
            if (Request.Params.Get(postEventSourceID) == "ctl00$MPContent$TVItemType" && TVItemType.SelectedNode != null && hidRolesNo.Text.Trim() == TVItemType.SelectedValue.ToString())
            {
                this.TVItemType_SelectedNodeChanged(sender, e);
            }
        }
        #endregion
        // Resizing script registered on every request so the layout divs are sized again after
        // each postback.
        string resize = "SetDivHegith(2, '', 'divQuery');" +
                        "SetDivHegith(2, '', 'divRight1');" +
                        "SetDivHegith(2, '', 'divRight');" +
                        "$('#rightList').height($('#divRight1').height() - 20);" +
                        "$('#divTree').height(window.screen.availHeight-window.screenTop - 118);";
        RegisterJs(resize, Page);
    }

    #region btnQuery_Click 查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // A blank box or the untouched placeholder returns before any query runs, so no grid is
        // rebuilt on this request.
        if (txtItemNo.Text == "关键字可输入货号、品名、自编码、助记码进行查询" || txtItemNo.Text.Trim() == "")
        {
            return;
        }
        // The trimmed keyword goes to the item query, and its rows feed the same grid builder that
        // the tree selection uses.
        DataTable dtTemp = _objItemBll.GetItemPrintInfoByQuerystr(txtItemNo.Text.Trim());
        this.InitGridTable(dtTemp);
    }
    #endregion

    #region btnSet_Click 设置
    protected void btnSet_Click(object sender, EventArgs e)
    {
        
    }
    #endregion

    #region ddlTreeSelect_SelectedIndexChanged 按类别品牌供应商类型显示数据
    protected void ddlTreeSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Dropdown values "0", "1" and "2" pick class, brand and supplier trees. Any other value
        // leaves the tree with only its root node.
        if (ddlTreeSelect.SelectedValue == "0")
        {
            this.BindTree("所有类别");//绑定商品类别树
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            this.BindTree("所有品牌");//绑定商品品牌树
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            this.BindTree("所有供应商");//绑定供应商类别树
        }
        // Switching the tree type always clears the grid to just its header, since the old
        // selection no longer applies.
        this.InitGridTable(new DataTable());
    }
    #endregion

    #region TVItemType_SelectedNodeChanged 类别树菜单点击触发事件
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Saves the chosen node's value so that Page_Load can recognise a later tree postback for
        // the same node and rebuild its grid.
        hidRolesNo.Text = TVItemType.SelectedNode.Value;
        // The query used depends on the dropdown, not on the node, so a node value is read as a
        // class, brand or supplier number according to the tree type currently chosen.
        if (ddlTreeSelect.SelectedValue == "0")
        {
            this.InitGridTable(_objItemClsBll.GetItemPrintInfoByCls(TVItemType.SelectedNode.Value));
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            this.InitGridTable(_objItembrandBll.GetItemPrintInfoByBrand(TVItemType.SelectedNode.Value));
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            this.InitGridTable(_objItemBll.GetItemPrintInfoByVendor(TVItemType.SelectedNode.Value));
        }
    }
    #endregion

    #region TVItemType_OnTreeNodePopulate 填充子节点
    /// <summary>
    /// Only class nodes are ever marked PopulateOnDemand, so in practice this fills child classes
    /// only; the brand and supplier trees are flat.
    /// </summary>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        this.TreeBindChildDataByClass(e.Node);
    }
    #endregion

    #region BindTree 绑定树菜单
    /// <summary>
    /// 绑定树菜单
    /// </summary>
    /// <param name="ddlValue">树的根节点名称</param>
    private void BindTree(string ddlValue)
    {
        // The tree is cleared and rebuilt from scratch, so earlier expansions and the selection
        // are lost.
        TVItemType.Nodes.Clear();
        TreeNode TreeRootNode = new TreeNode(ddlValue, "");
        TreeRootNode.Expanded = true;
        TVItemType.Nodes.Add(TreeRootNode);

        if (ddlTreeSelect.SelectedValue == "0")
        {
            this.BindTreeByClass(TreeRootNode);
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            this.BindTreeByBrand(TreeRootNode);
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            this.BindTreeBySupplier(TreeRootNode);
        }
    }
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Top-level classes are those with parent "", limited by the class data-grant setting in
        // GVar.
        DataTable tempTable = _objItemClsBll.SelectByParentNo("", GVar.ItemClsDataGrant);
        TreeNode treeNode;
        foreach (DataRow row in tempTable.Rows)
        {
            treeNode = new TreeNode();
            treeNode.Text = "[" + row["Item_clsno"].ToString().Trim() + "]" + row["Item_clsname"].ToString();
            treeNode.Value = row["Item_clsno"].ToString().Trim();
            treeNode.Expanded = false;
            // Each class is queried once more for its own children. Only classes that have
            // children get PopulateOnDemand, so leaves show no expand sign.
            if (_objItemClsBll.SelectByParentNo(treeNode.Value, GVar.ItemClsDataGrant).Rows.Count > 0)
            {
                treeNode.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(treeNode);
        }
    }
    private void TreeBindChildDataByClass(TreeNode tn)
    {
        // Clearing first keeps children from being added twice if the node is populated again.
        tn.ChildNodes.Clear();
        DataTable tempTable = _objItemClsBll.SelectByParentNo(tn.Value, GVar.ItemClsDataGrant);
        TreeNode treeNode;
        foreach (DataRow row in tempTable.Rows)
        {
            treeNode = new TreeNode();
            // Node text has the form "[no]name", while the value is only the trimmed number, which
            // is what the grid queries take.
            treeNode.Text = "[" + row["Item_clsno"].ToString().Trim() + "]" + row["Item_clsname"].ToString().Trim();
            treeNode.Value = row["Item_clsno"].ToString().Trim();
            if (_objItemClsBll.SelectByParentNo(treeNode.Value, GVar.ItemClsDataGrant).Rows.Count > 0)
            {
                treeNode.PopulateOnDemand = true;
            }
            tn.ChildNodes.Add(treeNode);
        }
    }
    private void BindTreeBySupplier(TreeNode TopNode)
    {
        string supno = "";
        // Suppliers are narrowed to the SupNo query value only when the supitem_ctrl system
        // setting is "1" and SupNo is non-empty; otherwise SelectSup receives "".
        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1" && !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
        {
            supno = Request.QueryString["SupNo"].ToString().Trim();
        }
        DataTable tempTable = _objSupcustBll.SelectSup(supno);
        TreeNode treeNode;
        foreach (DataRow row in tempTable.Rows)
        {
            treeNode = new TreeNode();
            treeNode.Text = "[" + row["supcust_no"].ToString().Trim() + "]" + row["sup_name"].ToString();
            treeNode.Value = row["supcust_no"].ToString().Trim();
            treeNode.Expanded = true;
            TopNode.ChildNodes.Add(treeNode);
        }
    }
    private void BindTreeByBrand(TreeNode TopNode)
    {
        // Brands are limited by the brand data-grant setting in GVar, and each brand becomes a
        // leaf under the root.
        DataTable tempTable = _objItembrandBll.SelectBrand(GVar.ItemBrandDataGrant);
        TreeNode treeNode;
        foreach (DataRow row in tempTable.Rows)
        {
            treeNode = new TreeNode();
            treeNode.Text = "[" + row["item_brand"].ToString().Trim() + "]" + row["item_brandname"].ToString();
            treeNode.Value = row["item_brand"].ToString().Trim();
            treeNode.Expanded = true;
            TopNode.ChildNodes.Add(treeNode);
        }
    }

    #endregion

    #region InitGridTable 动态创建Table
    /// <summary>
    /// The header is rebuilt on every call. A null table leaves only the header, and an empty one
    /// adds a table with no rows.
    /// </summary>
    public void InitGridTable(DataTable dtDataTable)
    {
        this.divRight.Controls.Clear();
        this.divHead.Controls.Clear();
        this.divHead.Controls.Add(this.GetHeadTable());
        if (dtDataTable != null)
        {
            this.divRight.Controls.Add(this.GetTable(dtDataTable));
        }
    }
    private HtmlTable GetHeadTable()
    {
        HtmlTable table = new HtmlTable();
        table.Attributes.Add("width", "100%");
        table.Attributes.Add("cellpadding", "0");
        table.Attributes.Add("cellspacing", "0");
        table.Rows.Add(this.GetHeaderRow());
        return table;
    }
    private HtmlTableRow GetHeaderRow()
    {
        // The header words for the four print columns depend on the TradeVersions system setting:
        // "A" swaps the default label for a different one.
        string xiaopiao = "厨房";
        string TradeVersions = PubClass.GetSystemValue("TradeVersions").Trim();
        if (TradeVersions == "A")
        {
            xiaopiao = "鲜榨果汁";
        }
        // Ten columns. This order must match the bar row and the data rows built in GetTable, or
        // the checkboxes sit under the wrong headings.
        HtmlTableRow row = this.GetRow(new HtmlTableCell[]{
            this.GetFirstHeaderTextCell("        货号"),
            this.GetHeaderTextCell("品名"),
            this.GetHeaderTextCell("类别"),
            this.GetHeaderTextCell("品牌"),
            this.GetHeaderTextCell("自编码"),
            this.GetHeaderTextCell("标签打印"),
            this.GetHeaderTextCell(xiaopiao + "打印1"),
            this.GetHeaderTextCell(xiaopiao + "打印2"),
            this.GetHeaderTextCell(xiaopiao + "打印3"),
            this.GetHeaderTextCell(xiaopiao + "打印4")
        },"");
        row.Attributes.Add("style", "font-weight:bold");
        return row;
    }
    /// <summary>
    /// The row's name attribute carries its group: "" for the header and "001" for the bar and item
    /// rows.
    /// </summary>
    private HtmlTableRow GetRow(HtmlTableCell[] cells, string name)
    {
        HtmlTableRow row = new HtmlTableRow();
        foreach (HtmlTableCell cell in cells)
        {
            row.Cells.Add(cell);
        }
        row.Attributes.Add("name", name);
        return row;
    }
    private HtmlTableCell GetFirstHeaderTextCell(string value)
    {
        HtmlTableCell cell = this.GetCell();
        cell.Attributes.Add("align", "center");
        cell.Attributes.Add("width", "150");
        cell.InnerText = value;
        cell.Attributes.Add("class", "roleTb");
        return cell;
    }
    private HtmlTableCell GetHeaderTextCell(string value)
    {
        HtmlTableCell cell = this.GetCell();
        cell.InnerText = value;
        cell.Attributes.Add("class", "roleTb");
        return cell;
    }
    /// <summary>
    /// Base cell, 70 wide and centred; callers override width or alignment where needed.
    /// </summary>
    private HtmlTableCell GetCell()
    {
        HtmlTableCell hTableCell = new HtmlTableCell();
        hTableCell.Attributes.Add("width", "70");
        hTableCell.Attributes.Add("align", "center");
        return hTableCell;
    }
    
    /// <summary>
    /// The value is HTML-encoded, so item names and codes show as literal text instead of markup.
    /// </summary>
    private HtmlTableCell GetCell(string value)
    {
        HtmlTableCell hTableCell = new HtmlTableCell();
        hTableCell.Attributes.Add("width", "70");
        hTableCell.Attributes.Add("align", "center");
        Literal literal = new Literal();
        literal.Text = HttpUtility.HtmlEncode(value);
        hTableCell.Controls.Add(literal);
        return hTableCell;
    }
    private HtmlTable GetTable(DataTable dt)
    {
        #region 创建表格的头 功能UI
        HtmlTable hTableAzchk = new HtmlTable();
        hTableAzchk.Attributes.Add("border", "0px");
        hTableAzchk.Attributes.Add("width", "100%");
        hTableAzchk.Attributes.Add("cellpadding", "0");
        hTableAzchk.Attributes.Add("cellspacing", "0");
        // With no rows, not even the bar row is added.
        if (dt == null || dt.Rows.Count < 1)
            return hTableAzchk;
        // All rows share the one group "001". The bar's first checkbox is checked only when every
        // row has all five flags at 1. Each column checkbox (grantGroup 3 to 7) is checked when
        // any row has that flag at 1. Example: with two rows whose Label_print is 1 and 0, column
        // 3 is checked and the first checkbox is not.
        string group = "001";
        hTableAzchk.Rows.Add(this.GetBarRow(new HtmlTableCell[]{
            this.GetMenuCell("商品档案", group, SetModuleDefaultCheck(dt, true)),
            this.GetBgCell(),
            this.GetBgCell(),
            this.GetBgCell(),
            this.GetBgCell(),
            this.GetBgCheckBoxCell("3", group, SetFunctionDefaultCheck(dt, "Label_print")),
            this.GetBgCheckBoxCell("4", group, SetFunctionDefaultCheck(dt, "Kitchen_print1")),
            this.GetBgCheckBoxCell("5", group, SetFunctionDefaultCheck(dt, "Kitchen_print2")),
            this.GetBgCheckBoxCell("6", group, SetFunctionDefaultCheck(dt, "Kitchen_print3")),
            this.GetBgCheckBoxCell("7", group, SetFunctionDefaultCheck(dt, "Kitchen_print4"))}, group));
        #endregion
        #region 创建表格的记录
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];
            // The group has the form "001,<item_no>", which GetCheckBox splits into the groupM and
            // groupI attributes.
            string groupMI = group + "," + row["item_no"].ToString();
            hTableAzchk.Rows.Add(this.GetRow(new HtmlTableCell[]{
                this.GetFristCell(row["item_no"].ToString(),groupMI,SetModuleDefaultCheck(dt, false)),
                this.GetCell(row["item_name"].ToString()),
                this.GetCell(row["item_clsname"].ToString()),
                this.GetCell(row["item_brandname"].ToString()),
                this.GetCell(row["item_subno"].ToString()),
                this.GetCheckBoxCell(groupMI,row["Label_print"].ToString(),row["item_no"]+"_grant3"),
                this.GetCheckBoxCell(groupMI,row["Kitchen_print1"].ToString(),row["item_no"]+"_grant4"),
                this.GetCheckBoxCell(groupMI,row["Kitchen_print2"].ToString(),row["item_no"]+"_grant5"),
                this.GetCheckBoxCell(groupMI,row["Kitchen_print3"].ToString(),row["item_no"]+"_grant6"),
                this.GetImgCheckBoxCell(groupMI,row["Kitchen_print4"].ToString(),row["item_no"]+"_grant7")
                }, group));
        }
        #endregion
        return hTableAzchk;
    }
    /// <summary>
    /// 创建模块(表)的显示顶栏
    /// </summary>
    /// <param name="cells"></param>
    /// <param name="menu"></param>
    /// <returns></returns>
    private HtmlTableRow GetBarRow(HtmlTableCell[] cells, string menu)
    {
        HtmlTableRow row = new HtmlTableRow();
        int i = 0;
        for (i = 0; i < cells.Length; i++)
        {
            // Only the last cell gets the fold/unfold image, whose id becomes "img" plus the
            // group, for example "img001".
            if (i == cells.Length - 1)
            {
                Image img1 = new Image();
                img1.ImageUrl = "~/Images/layout_button_ups.jpg";
                img1.Attributes.Add("onmouseover", "this.style.cursor='pointer'");
                img1.Attributes.Add("title", "折叠/展开");
                img1.Attributes.Add("id", "img" + menu);
                img1.ImageAlign = ImageAlign.Right;
                cells[i].Controls.Add(img1);
            }
            row.Cells.Add(cells[i]);
            // These attributes are set again on each pass with the same values, so the row ends up
            // with one onclick that passes the group to ShowMoudle.
            row.Attributes.Add("onclick", "ShowMoudle(this,'" + menu + "');");
            row.Attributes.Add("title", "双击--折叠/展开");
            row.Attributes.Add("onmouseover", "this.style.cursor='pointer'");
        }
        return row;
    }
    /// <summary>
    /// 创建单元格用于模块起始(模块)(呈现效果类似于表格的表头(背景浅黄色);生成的HTML结构 <td style="width:120px""><input type="checkbox" id="cb001"/>用户</td>)
    /// </summary>
    /// <param name="value"></param>
    /// <param name="gounp"></param>
    /// <param name="defaultCheck">是否全选中</param>
    /// <returns></returns>
    private HtmlTableCell GetMenuCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell cell = this.GetBgCell();
        cell.Attributes.Add("align", "left");
        cell.Attributes.Add("width", "150");
        // A layer-1 checkbox gets onclick CheckMoudle(this) and groupM "001", because the group
        // has no comma.
        HtmlInputCheckBox hCheckBox = this.GetCloCheckBox(gounp, 1);
        hCheckBox.Checked = defaultCheck;
        cell.Controls.Add(hCheckBox);
        Literal literal = new Literal();
        literal.Text = value;
        cell.Controls.Add(literal);
        return cell;
    }

    /// <summary>
    /// 获取带背景的单元格colspan为为空
    /// </summary>    
    /// <returns></returns>
    private HtmlTableCell GetBgCell()
    {
        HtmlTableCell cell = this.GetCell();
        cell.Attributes.Add("class", "roleTb");
        return cell;
    }
    /// <summary>
    /// visibility:hidden keeps the image's space in the layout while it stays unseen.
    /// </summary>
    private HtmlImage GetImgCell()
    {
        HtmlImage htmlImg = new HtmlImage();
        htmlImg.Src = "~/Images/layout_button_ups.jpg";
        htmlImg.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");
        return htmlImg;
    }
    /// <summary>
    /// 创建带背景的单元格用于模块的全模块(顶部模块)
    /// </summary>
    /// <param name="grantId">模块编号：grant_id</param>
    /// <param name="groupM">模块分组</param>
    /// <param name="defaultCheck">是否选中</param>
    /// <returns></returns>
    private HtmlTableCell GetBgCheckBoxCell(string grantId, string groupM, bool defaultCheck)
    {
        HtmlTableCell cell = this.GetBgCell();
        cell.Attributes.Add("class", "roleTb");

        // grantGroup carries the column number 3 to 7, the same number as the "_grantN" suffix on
        // that column's item checkboxes.
        HtmlInputCheckBox checkBox = new HtmlInputCheckBox();
        checkBox.Checked = defaultCheck;
        checkBox.Attributes.Add("grantGroup", grantId);
        checkBox.Attributes.Add("groupM", groupM);
        checkBox.Attributes.Add("onclick", "grantGroupClick(this)");
        cell.Controls.Add(checkBox);
        return cell;

    }

    /// <summary>
    /// 创建带复选框文本单元格
    /// </summary>
    /// <param name="grounp">模块编号：grant_id;轴向全选:禁止:单模块全选</param>
    /// <param name="right">此功能的权限：0 无权,1 有权；默认为0</param>
    /// <param name="cbId">复选框的ID: 模块:权限编号</param>
    /// <returns>单元格</returns>
    private HtmlTableCell GetCheckBoxCell(string grounp, string right, string cbId)
    {
        HtmlTableCell cell = this.GetCell();
        cell.Controls.Add(this.GetCheckBox(grounp, right, cbId));
        return cell;
    }
    /// <summary>
    /// 创建带图片带复选框文本单元格
    /// </summary>
    /// <param name="grounp">模块编号：grant_id;轴向全选:禁止:单模块全选</param>
    /// <param name="right">此功能的权限：0 无权,1 有权；默认为0</param>
    /// <param name="cbId">复选框的ID: 模块:权限编号</param>
    /// <returns>单元格</returns>
    private HtmlTableCell GetImgCheckBoxCell(string grounp, string right, string cbId)
    {
        HtmlTableCell cell = this.GetCell();
        cell.Controls.Add(this.GetCheckBox(grounp, right, cbId));
        cell.Controls.Add(this.GetImgCell());
        return cell;
    }

    /// <summary>
    /// 获取复选框
    /// </summary>   
    /// <returns></returns>
    private HtmlInputCheckBox GetCheckBox(string grounp)
    {
        HtmlInputCheckBox checkBox = new HtmlInputCheckBox();
        // One comma-separated part sets groupM only, and two parts set groupM and groupI. Any
        // other count, such as an item number that itself contains a comma, sets neither.
        string[] val = grounp.Split(',');
        if (val.Length == 1) //模块级别
        {
            checkBox.Attributes.Add("groupM", val[0].ToString());
        }
        else if (val.Length == 2) //品名级别
        {
            checkBox.Attributes.Add("groupM", val[0].ToString());
            checkBox.Attributes.Add("groupI", val[1].ToString());
        }
        return checkBox;
    }
    /// <summary>
    /// 获取全部类型的复选框
    /// </summary>    
    /// <param name="grounp">模块编号：grant_id;轴向全选:禁止:单模块全选</param>
    /// <param name="right">此功能的权限：0 无权,1 有权；默认为0</param>
    /// <param name="cbId">复选框的ID: 模块:权限编号 </param>
    /// <returns></returns>
    private HtmlInputCheckBox GetCheckBox(string grounp, string right, string cbId)
    {
        HtmlInputCheckBox checkBox = this.GetCheckBox(grounp);
        checkBox.Attributes.Add("rid", cbId);
        // Only a right value of "1" (after trimming) adds a checked attribute. Any other value,
        // including empty, leaves the box unchecked.
        if (right.Trim().Equals("1"))
        {
            checkBox.Attributes.Add("checked", "ture");
        }
        return checkBox;
    }
    /// <summary>
    /// 设置模块(表)的默认选中方式
    /// </summary>
    /// <param name="dt">权限数据逻辑集合</param>
    /// <param name="isTopModule">是否顶级模块</param>
    /// <returns>默认选中方式 true-全选中 false-不选中</returns>
    private bool SetModuleDefaultCheck(DataTable dt, bool isTopModule)
    {
        // Select() with no filter returns every row. An empty table gives false; otherwise the
        // result is true only if every row has all five columns equal to 1 after SIString.TryInt.
        DataRow[] rows = dt.Select();
        if (rows.Length <= 0)
            return false;
        else
           return rows.All(row => { return SIString.TryInt(row["Label_print"]) == 1 && SIString.TryInt(row["Kitchen_print1"]) == 1 && SIString.TryInt(row["Kitchen_print2"]) == 1 && SIString.TryInt(row["Kitchen_print3"]) == 1 && SIString.TryInt(row["Kitchen_print4"]) == 1; });
    }
    private HtmlTableCell GetFristCell(string value, string gounp, bool defaultCheck)
    {
        HtmlTableCell cell = this.GetCell();
        cell.Attributes.Add("align", "left");
        cell.Attributes.Add("width", "150");
        // InnerHtml is set before any control is added, so the eight non-breaking spaces come
        // first and indent the checkbox and the item number.
        cell.InnerHtml = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
        HtmlInputCheckBox hCheckBox = this.GetCloCheckBox(gounp, 2);
        hCheckBox.Checked = defaultCheck;
        cell.Controls.Add(hCheckBox);
        Literal literal = new Literal();
        literal.Text = HttpUtility.HtmlEncode(value);
        cell.Controls.Add(literal);
        return cell;
    }
    /// <summary>
    /// 创建带复选框的闭合的单元格
    /// </summary>
    /// <param name="layer">数据显示行相对位置 1：模块菜单行 2:模块选项行 3:模块功能行</param>
    /// <param name="grounp">模块编号：grant_id;轴向全选:禁止:单模块全选</param>
    /// <returns>复选框</returns>
    private HtmlInputCheckBox GetCloCheckBox(string grounp, int layer)
    {
        HtmlInputCheckBox checkBox = this.GetCheckBox(grounp);
        if (layer == 1)
        {
            checkBox.Attributes.Add("onclick", "CheckMoudle(this)");
        }
        else if (layer == 2)
        {
            checkBox.Attributes.Add("onclick", "CheckItems(this)");
        }
        return checkBox;
    }
    /// <summary>
    /// 设置功能的默认选中方式
    /// </summary>
    /// <param name="dt">权限数据逻辑集合</param>
    /// <param name="rowName">功能对应的列名</param>
    /// <returns>某功能的默认选中方式</returns>
    private bool SetFunctionDefaultCheck(DataTable dt, string rowName)
    {
        DataRow[] rows = dt.Select();
        bool isFC = false;
        // Returns true as soon as one row has the named column equal to 1; an empty table gives
        // false.
        if (rows.Length <= 0) return false;
        foreach (DataRow row in rows)
        {
            if (SIString.TryInt(row[rowName].ToString()) == 1)
            {
                isFC = true;
                break;
            }
        }
        return isFC;
    }
    #endregion
    #region Save 保存打印机信息
    /// <summary>
    /// Called from the client through AjaxPro. jsondata is not parsed as JSON: it is a
    /// comma-separated list of "key=value" pairs, for example "A001_grant3=1,A001_grant4=0".
    /// </summary>
    [AjaxMethod]
    public string Save(string jsondata)
    {
        if (string.IsNullOrEmpty(jsondata))
        {
            return "空记录";
        }
        // A comma inside a key or value splits the pair, which makes that fragment fail the checks
        // below and be skipped.
        string[] jsonAll = jsondata.Split(',');

        Dictionary<string, List<string>> updateDic = new Dictionary<string, List<string>>();

        foreach (string contrData in jsonAll)
        {
            string[] contr = contrData.Split('=');
            // A pair is skipped when it lacks exactly one '=', when its value is not an integer,
            // or when its key has an empty item part. Any integer is accepted, not only 0 or 1.
            if (contr.Length == 2)
            {
                string key = contr[0];
                string value = contr[1];
                int flag;
                if (!int.TryParse(value, out flag))
                {
                    continue;
                }
                if (!string.IsNullOrEmpty(contr[0]))
                {
                    string[] keys = key.Split('_');
                    // A key whose split on "_" does not give exactly two parts is skipped, so an
                    // item number that contains "_" is never saved.
                    if (keys.Length == 2)
                    {
                        // The first pair for an item creates its list. Suffixes grant3 to grant7
                        // map to the label column and the four kitchen columns.
                        if (!updateDic.ContainsKey(keys[0]))
                        {
                            List<string> lst = new List<string>();
                            if (keys[1] == "grant3")
                            {
                                lst.Add("Label_print=" + (value));
                            }
                            else if (keys[1] == "grant4")
                            {
                                lst.Add("Kitchen_print1=" + (value));
                            }
                            else if (keys[1] == "grant5")
                            {
                                lst.Add("pri.Kitchen_print2=" + (value));
                            }
                            else if (keys[1] == "grant6")
                            {
                                lst.Add("pri.Kitchen_print3=" + (value));
                            }
                            else if (keys[1] == "grant7")
                            {
                                lst.Add("pri.Kitchen_print4=" + (value));
                            }
                            // The list is stored even when the suffix was not recognised, so such
                            // an item goes to the update with no assignments.
                            updateDic.Add(keys[0], lst);
                        }
                        else
                        {
                            List<string> lstTmp;
                            if (updateDic.TryGetValue(keys[0], out lstTmp))
                            {
                                if (keys[1] == "grant3")
                                {
                                    // A repeated grant3 pair for the same item is ignored, and the
                                    // first Label_print value stays.
                                    if (!CheckStr(lstTmp, "Label_print"))
                                        lstTmp.Add("Label_print=" + (value));
                                }
                                else if (keys[1] == "grant4")
                                {
                                    if (!CheckStr(lstTmp, "grant4"))
                                        lstTmp.Add("Kitchen_print1=" + (value));
                                }
                                else if (keys[1] == "grant5")
                                {
                                    if (!CheckStr(lstTmp, "grant5"))
                                        lstTmp.Add("Kitchen_print2=" + (value));
                                }
                                else if (keys[1] == "grant6")
                                {
                                    if (!CheckStr(lstTmp, "grant6"))
                                        lstTmp.Add("Kitchen_print3=" + (value));
                                }
                                else if (keys[1] == "grant7")
                                {
                                    if (!CheckStr(lstTmp, "grant7"))
                                        lstTmp.Add("Kitchen_print4=" + (value));

                                }
                            }
                        }
                    }
                }
            }
        }
        // The whole dictionary is passed in a single call, even when it is empty. The text
        // returned is what the client receives as the result.
        if (_objItemBll.UpdateItemPrintInfoList(updateDic))
        {
            return "成功";
        }
        return "失败！";
    }
    /// <summary>
    /// Returns true when any entry in the list contains value as a substring. For example,
    /// ["Label_print=1"] with "Label_print" returns true.
    /// </summary>
    public bool CheckStr(List<string> lst, string value)
    {
        List<string> selLst = lst.Where(t => t.Contains(value)).ToList();
        if (selLst.Count <= 0)
        {
            return false;
        }
        return true;
    }
    #endregion
}
