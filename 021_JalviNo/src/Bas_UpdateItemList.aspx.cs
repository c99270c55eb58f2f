/*
 * Lists item records in an ASP.NET WebForms page: a tree filters a paged grid by class, brand or
 * supplier, switched by a drop-down, and toolbar buttons open an editor layer to add, copy or
 * change items, delete them, print the whole list, or import item numbers from an Excel sheet.
 * Fields reset on each request, so the keyword flag, the import flag and the imported number list
 * are kept in ViewState. DataBindGridView reads them back with the selected tree node and builds
 * the filter dictionary for the item business layer. BindTree loads the tree's top level, and
 * deeper levels are filled on demand when a node is expanded.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using NPOI.HSSF.UserModel;
using EVMETOR.Common;
using System.IO;
using NPOI.XSSF.UserModel;
using Microsoft.Reporting.WebForms;
using System.Collections.Generic;

/// <summary>
/// Page code behind the item list. Every handler that changes the filter stores its state first and
/// then calls the grid's DataTableBing, so the next bind sees the new filter.
/// </summary>
public class ProCode_Bas_UpdateItemList : BasePage
{
    /// <summary>
    /// Business-layer objects for item classes, items, base codes, suppliers, brands and column
    /// settings. Each one is created again with every page instance.
    /// </summary>
    BDItemClsBll _objItemClsBll = new BDItemClsBll();
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    BDItemBrandBll _objItembrandBll = new BDItemBrandBll();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// Report holder for printing. btnPrint_Click builds and fills its own local instance instead
    /// of this one.
    /// </summary>
    CommReport objprint = new CommReport();
    /// <summary>
    /// Keyword filter flag. "1" applies the text in txtItemNo, "0" means an empty or placeholder
    /// query, and empty means the query was cleared by a tree selection. Page_Load restores it from
    /// ViewState because the field is rebuilt on each request.
    /// </summary>
    private string strQurey = string.Empty;
    /// <summary>
    /// Set to the grid's page index whenever an edit, copy, insert, query or paging action runs. It
    /// is static, so its value is held at class level and not per page instance.
    /// </summary>
    private static int index = 0;
    /// <summary>
    /// True when the grid should list only the item numbers read from the last import. It is
    /// mirrored in ViewState["isImport"].
    /// </summary>
    private bool isImport = false;
    /// <summary>
    /// Quoted, comma-separated item-number list built during an import, for example 'A001','A002'.
    /// It is mirrored in ViewState["importCardId"] so later postbacks can reuse it.
    /// </summary>
    private string importCardId = "";

    protected UpdatePanel UpdatePanel1;
    protected DropDownList ddlTreeSelect;
    protected TreeView TVItemType;
    protected UpdatePanel UpdatePanel2;
    protected HtmlButton btnModify;
    protected HtmlInputText hideFileName;
    protected HtmlInputFile fileUploadItemNo;
    protected HtmlButton btnImport;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected TextBox hidItemN0;
    protected TextBox hidParentCls;
    protected TextBox hidPageIndex;
    protected HiddenField hidClsPPSup;
    protected HiddenField hidMenuId;
    protected TextBox txtItemNo;
    protected Button btnQuery;
    protected HtmlInputCheckBox chkItemOut;
    protected HtmlInputCheckBox chkItemAll;
    protected HtmlGenericControl lbItemAll;
    protected TextBox txtPageSize;
    protected HtmlGenericControl labRemark;
    protected EVMETOR.WebControl.GridViewEx gvOrderList;
    protected Button btnRefresh;
    protected TextBox hidItemSheet_No;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Restore the keyword flag before any handler runs, because DataBindGridView decides
        // whether to use txtItemNo from this value.
        if (this.ViewState["strQurey"] != null)
        {
            strQurey = this.ViewState["strQurey"].ToString();
        }
        // Grey text marks that the box still shows its placeholder prompt. Any other text is shown
        // in black.
        if (this.txtItemNo.Text == "关键字可输入货号、品名、自编码、助记码、附加条码进行查询")
        {
            this.txtItemNo.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            this.txtItemNo.ForeColor = System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            //获取类id
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }
            // Extra item-property columns must be added before InitUI, because InitUI looks up the
            // pro_code1 to pro_code6 columns by name and casts them.
            var _itemProColumnList = GetItemProColumn();
            foreach (var item in _itemProColumnList)
            {
                gvOrderList.Columns.Add(item);
            }
            InitUI();
            // The first load always builds the class tree with the all-classes root, whatever the
            // drop-down shows.
            this.BindTree("所有类别");
            gvOrderList.ResetEmptyData();
            this.hidItemSheet_No.Text = "";
        }
        // Registered on every request, including postbacks, so the div heights and the fixed grid
        // header are recalculated after each round trip.
        RegisterJs("SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvOrderList', 'SheetDetailDiv')", this.Page);
    }

    #region 按钮事件
    /// <summary>
    /// Reads the selected node's code and the name after its closing bracket in each tree mode.
    /// Afterwards it only records the current page index.
    /// </summary>
    protected void btnClothesAdd_Click(object sender, System.EventArgs e)
    {
        if (this.TVItemType.SelectedNode != null)
        {
            if (this.ddlTreeSelect.SelectedValue == "0")
            {
                string item_clsno = this.TVItemType.SelectedNode.Value.Trim();
                string item_clsname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
            }
            else if (this.ddlTreeSelect.SelectedValue == "1")
            {
                string item_clsno = this.TVItemType.SelectedNode.Value.Trim();
                string item_clsname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
            }
            else
            {
                string item_clsno = this.TVItemType.SelectedNode.Value.Trim();
                string item_clsname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
            }
        }
        index = gvOrderList.PageIndex;
    }

    /// <summary>
    /// Shows the optional property columns that the system settings turn on, and sets their headers
    /// from those settings.
    /// </summary>
    protected void InitUI()
    {
        #region 显示辅助属性
        string pro_code01 = PubClass.GetSystemValue("item_pro_code1").Trim();
        string pro_code02 = PubClass.GetSystemValue("item_pro_code2").Trim();
        string pro_code03 = PubClass.GetSystemValue("item_pro_code3").Trim();
        string pro_code04 = PubClass.GetSystemValue("item_pro_code4").Trim();
        string pro_code05 = PubClass.GetSystemValue("item_pro_code5").Trim();
        string pro_code06 = PubClass.GetSystemValue("item_pro_code6").Trim();
        string BarCode = "";
        string strSetNumber = "1/";
        // A setting turns its column on when it starts with "1". TrimStart removes every leading
        // '1' or '/' character, so "1/Color" becomes the header "Color". A label that itself
        // begins with those characters loses them too.
        if (pro_code01.StartsWith("1"))
        {
            BarCode = pro_code01.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code1") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code1") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        if (pro_code02.StartsWith("1"))
        {
            BarCode = pro_code02.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code2") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code2") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        if (pro_code03.StartsWith("1"))
        {
            BarCode = pro_code03.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code3") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code3") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        if (pro_code04.StartsWith("1"))
        {
            BarCode = pro_code04.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code4") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code4") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        if (pro_code05.StartsWith("1"))
        {
            BarCode = pro_code05.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code5") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code5") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        if (pro_code06.StartsWith("1"))
        {
            BarCode = pro_code06.TrimStart(strSetNumber.ToCharArray());
            (gvOrderList.GetColumn("pro_code6") as EVMETOR.WebControl.BoundFieldEx).ColVisible = true;
            (gvOrderList.GetColumn("pro_code6") as EVMETOR.WebControl.BoundFieldEx).HeaderText = BarCode.Trim();
            BarCode = "";
        }
        string TradeVer = PubClass.GetSystemValue("TradeVersions");
        var showCheckAll = PubClass.GetSystemValue("select_all_item");
        // The show-all-items checkbox and its label appear only when select_all_item is "1".
        // DataBindGridView reads the checkbox only under the same setting.
        if (showCheckAll == "1")
        {
            chkItemAll.Visible = true;
            lbItemAll.Visible = true;
        }
        else
        {
            chkItemAll.Visible = false;
            lbItemAll.Visible = false;
        }
        #endregion
    }

    /// <summary>
    /// The clicked link's text is the item number. It is URI-escaped so that characters such as
    /// &amp; or spaces do not split the editor's query string.
    /// </summary>
    protected void lbItem_no_Click(object sender, System.EventArgs e)
    {
        index = gvOrderList.CurrentPageIndex;
        OpenItemEditor("修改商品", "type=3&item_no=" + Uri.EscapeDataString(((LinkButton)sender).Text.Trim()));

    }

    protected void gvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }


    /// <summary>
    /// hidItemN0 can hold several comma-separated item numbers. Only the first one is opened for
    /// editing.
    /// </summary>
    protected void btnModify_Click(object sender, System.EventArgs e)
    {
        index = gvOrderList.CurrentPageIndex;
        OpenItemEditor("修改商品", "type=3&item_no=" + Uri.EscapeDataString(hidItemN0.Text.Split(',')[0].Trim()));
    }

    /// <summary>
    /// Passes the whole hidItemN0 text, which may list several numbers, to the delete call. It then
    /// clears the selection, shows the business layer's message and rebinds the grid.
    /// </summary>
    protected void btnDelete_Click(object sender, System.EventArgs e)
    {
        if (!string.IsNullOrEmpty(hidItemN0.Text))
        {
            _objItemInfoBll.Del(hidItemN0.Text.Trim());
            hidItemN0.Text = "";
            Alert(_objItemInfoBll.AlterMessage, this.Page);
            this.gvOrderList.DataTableBing();
        }
    }


    /// <summary>
    /// Opens the editor in add mode (type=1) and fills in the selected node's code and name as
    /// defaults. Which parameter pair is sent depends on the tree mode: class, brand, or supplier
    /// for any other value.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string query = "type=1";
        if (this.TVItemType.SelectedNode != null)
        {
            if (this.ddlTreeSelect.SelectedValue == "0")
            {
                string item_clsno = this.TVItemType.SelectedNode.Value.Trim();
                // The name is the text after the first "]". For "[01]Drinks" that is "Drinks". For
                // the root node there is no bracket, so IndexOf gives -1 and the whole text is
                // used, while the value is empty.
                string item_clsname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
                query += "&item_clsno=" + Uri.EscapeDataString(item_clsno) + "&item_clsname=" + Uri.EscapeDataString(item_clsname);
            }
            else if (this.ddlTreeSelect.SelectedValue == "1")
            {
                string item_brand = this.TVItemType.SelectedNode.Value.Trim();
                string item_brandname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
                query += "&item_brand=" + Uri.EscapeDataString(item_brand) + "&brand_name=" + Uri.EscapeDataString(item_brandname);
            }
            else
            {
                string item_clsno = this.TVItemType.SelectedNode.Value.Trim();
                string item_clsname = this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim();
                query += "&main_supcust=" + Uri.EscapeDataString(item_clsno) + "&supcust_name=" + Uri.EscapeDataString(item_clsname);
            }
        }
        index = gvOrderList.CurrentPageIndex;
        OpenItemEditor("新增商品", query);
    }

    /// <summary>
    /// Starts a keyword search. It turns off import filtering, so an earlier import list stays in
    /// ViewState but is no longer applied.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        isImport = false;
        this.ViewState["isImport"] = isImport;
        // Both the placeholder prompt and blank input mean no keyword. In that case the box is
        // cleared and the flag becomes "0".
        if (txtItemNo.Text == "关键字可输入货号、品名、自编码、助记码、附加条码进行查询" || txtItemNo.Text.Trim() == "")
        {
            txtItemNo.Text = "";
            strQurey = "0";
        }
        else
        {
            strQurey = "1";
        }
        this.ViewState["strQurey"] = strQurey;
        // A new query always starts at the first page.
        this.gvOrderList.CurrentPageIndex = 0;
        index = 0;
        gvOrderList.DataTableBing();
        txtItemNo.Focus();
    }

    /// <summary>
    /// Opens the editor in copy mode (type=2), seeded from the first selected item number.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        index = gvOrderList.CurrentPageIndex;
        OpenItemEditor("复制新增商品", "type=2&item_no=" + Uri.EscapeDataString(hidItemN0.Text.Split(',')[0].Trim()));
    }

    /// <summary>
    /// Opens the item editor in a layer with the query (its save rights are those of 新增商品, 1106); once the layer
    /// closes, btnRefresh queries the list again on its page.
    /// </summary>
    private void OpenItemEditor(string title, string query)
    {
        // The query is JavaScript-string-encoded because it is placed inside a single-quoted
        // script literal. The refresh button is clicked through script so that btnRefresh_Click
        // rebinds the grid.
        RegisterJs("OpenInsertWindow3('" + title + "','BasItemImput.aspx?CommPage=1&menuId=1106&" + HttpUtility.JavaScriptStringEncode(query) + "',680,500);document.getElementById('" + btnRefresh.ClientID + "').click();", this.Page);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menu_id = Request.QueryString["menuId"].ToString();//类id
        // Column type 1 is the same type that gvOrderList_Bind passes to
        // ColumnsSetting.GetSettings, so the layout saved here is the one applied when the grid
        // binds.
        int columnTypeId = 1;//列类型
        OpenColumnsSettingWindow(menu_id, columnTypeId, GVar.OperId, gvOrderList, this.Page, btnRefresh.ClientID, null);
    }

    /// <summary>
    /// Rebuilds the tree for the chosen mode, with a root label that matches it. It then clears
    /// hidClsPPSup so the previous mode's selection is not used as the editor defaults.
    /// </summary>
    protected void ddlTreeSelect_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (ddlTreeSelect.SelectedValue == "0")
        {
            this.BindTree("所有类别");
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            this.BindTree("所有品牌");
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            this.BindTree("所有供应商");
        }
        hidClsPPSup.Value = "";
    }

    protected void btnPrint_Click(object sender, System.EventArgs e)
    {
        // Printing needs at least one row in the grid.
        if (gvOrderList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        // In demo mode, or when running without the lock, printing is allowed only when
        // print_demo_use is "1". Otherwise the user is alerted and the method returns.
        if (GVar.IsDemo == true || GVar.IsNoneDog == true)
        {
            if (PubClass.GetSystemValue("print_demo_use") == "1")
            {

            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport objprint = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string ReportName = "BasicCode";
        ReportParameter inoper_id4 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter print_title4 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter out_qty4 = new ReportParameter("searchTime", "");
        ReportParameter[] qryParam4 = { inoper_id4, print_title4, out_qty4 };
        PagingBase pModel = new PagingBase();
        // GeAllData asks DataBindGridView for every matching row under the current filter, not
        // just the visible page, so the report covers the whole list.
        pModel.GeAllData = true;
        objprint.menuId = menuId;
        objprint.listDf = gvOrderList.Columns;
        objprint.rptParam = qryParam4;
        objprint.dtdata = DataBindGridView(pModel).ResultDt;
        // The report window reads the prepared columns, parameters and data from this Session
        // entry, so it must be stored before the window opens.
        Session["pintQryData"] = objprint;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + ReportName + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);

    }

    /// <summary>
    /// Walks down through the first child at each level, expanding each one on the way, and selects
    /// the first leaf it reaches. Children after the first are never visited.
    /// </summary>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        int i = 0;
        foreach (TreeNode node in treeNode.ChildNodes)
        {
            if (i == 0)
            {
                if (node.ChildNodes.Count > 0)
                {
                    node.Expanded = true;
                    SelectFirstTreeNode(node);
                }
                else
                {
                    node.Select();
                    break;
                }
            }
            i++;
        }
    }

    /// <summary>
    /// 绑定树
    /// </summary>
    /// <param name="ddlValue"></param>
    private void BindTree(string ddlValue)
    {
        // Always starts over with one root whose value is empty. The root's text is the label
        // passed in, and it has no "[code]" prefix.
        this.TVItemType.Nodes.Clear();
        TreeNode TopNode = new TreeNode(ddlValue, "");
        TopNode.Expanded = true;
        this.TVItemType.Nodes.Add(TopNode);
        // A drop-down value other than "0", "1" or "2" leaves the tree with only the root.
        if (ddlTreeSelect.SelectedValue == "0")
        {
            BindTreeByClass(TopNode);
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            BindTreeByBrand(TopNode);
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            BindTreeBySupplier(TopNode);
        }
    }






    /// <summary>
    /// 按类别绑定树
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByClass(TreeNode TopNode)
    {
        DataTable dt;
        // When DataGrantType is "1", the classes come from the operator's own grants. Otherwise
        // they are the top-level classes (empty parent number), filtered by the class grant
        // string.
        if (GVar.DataGrantType == "1")
        {
            dt = this._objItemClsBll.SelectClsByOperDataGrant(GVar.OperId);
        }
        else
        {
            dt = this._objItemClsBll.SelectByParentNo("", GVar.ItemClsDataGrant);
        }
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            // Node text uses the "[code]name" format, and the name-after-"]" parsing elsewhere
            // relies on it.
            tn.Text = "[" + dr["Item_clsno"].ToString().Trim() + "]" + dr["Item_clsname"].ToString();
            tn.Value = dr["Item_clsno"].ToString().Trim();
            tn.Expanded = false;
            // Runs one extra lookup for each class. Only classes that have sub-classes get
            // PopulateOnDemand, so leaves show no expand icon.
            if (this._objItemClsBll.SelectByParentNo(tn.Value, GVar.ItemClsDataGrant).Rows.Count > 0)
            {
                tn.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(tn);
        }
    }

    /// <summary>
    /// 按类别绑定树下级 数据
    /// </summary>
    /// <param name="tn"></param>
    private void TreeBindChildDataByClass(TreeNode tn)
    {
        // Fills a node's children the first time it is expanded, for class mode and brand mode.
        // Supplier nodes are never marked PopulateOnDemand, so supplier mode has no branch here.
        if (ddlTreeSelect.SelectedValue == "0")
        {
            // Clears the children first so the node's children are not added twice if it is
            // populated again.
            tn.ChildNodes.Clear();
            DataTable dt2 = this._objItemClsBll.SelectByParentNo(tn.Value, GVar.ItemClsDataGrant);
            foreach (DataRow dr2 in dt2.Rows)
            {
                TreeNode cTn = new TreeNode();
                cTn.Text = "[" + dr2["Item_clsno"].ToString().Trim() + "]" + dr2["Item_clsname"].ToString().Trim();
                cTn.Value = dr2["Item_clsno"].ToString().Trim();
                if (this._objItemClsBll.SelectByParentNo(cTn.Value, GVar.ItemClsDataGrant).Rows.Count > 0)
                {
                    cTn.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(cTn);
            }
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            tn.ChildNodes.Clear();
            DataTable dt2 = this._objItembrandBll.SelectBrandList(GVar.ItemBrandDataGrant, tn.Value);
            foreach (DataRow dr2 in dt2.Rows)
            {
                TreeNode cTn = new TreeNode();
                cTn.Text = "[" + dr2["item_brand"].ToString().Trim() + "]" + dr2["item_brandname"].ToString().Trim();
                cTn.Value = dr2["item_brand"].ToString().Trim();
                if (this._objItembrandBll.SelectBrandList(GVar.ItemBrandDataGrant, cTn.Value).Rows.Count > 0)
                {
                    cTn.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(cTn);
            }
        }
    }

    /// <summary>
    /// 按供应商绑定数
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeBySupplier(TreeNode TopNode)
    {
        //判断是否门店控制供应商属于门店
        string shopSup = "";
        // The supplier list is narrowed to one supplier only when supitem_ctrl is "1" and the
        // SupNo query parameter is not empty. Otherwise shopSup stays empty.
        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1" && !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
        {
            shopSup = Request.QueryString["SupNo"].ToString().Trim();
        }
        DataTable dt;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // GetDataGrantConditions fills the dictionary first. The keys added after it must not
        // already be present, because Dictionary.Add throws on a duplicate key.
        GetDataGrantConditions(ref dic);
        dic.Add("LoginBranchNo", GVar.LoginBranchNo);
        dic.Add("OperId", GVar.OperId);
        dic.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        dic.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        dic.Add("BranchHeader", GVar.BranchHeader);
        dic.Add("TradeType", GVar.TradeType);
        dt = this._objSupcustBll.SelectSupByBranch(shopSup, dic);
        // Supplier nodes form a flat list. None of them is marked PopulateOnDemand, so they never
        // expand further.
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text = "[" + dr["supcust_no"].ToString().Trim() + "]" + dr["sup_name"].ToString();
            tn.Value = dr["supcust_no"].ToString().Trim();
            tn.Expanded = true;

            TopNode.ChildNodes.Add(tn);
        }
    }
    /// <summary>
    /// 按品牌绑定数
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByBrand(TreeNode TopNode)
    {
        DataTable dt;
        // Brands use the operator's own grants when DataGrantType is "0", and the brand grant list
        // otherwise.
        if (GVar.DataGrantType == "0")
        {
            dt = this._objItembrandBll.SelectBrandByOperDataGrant(GVar.OperId, "");
        }
        else
        {
            dt = this._objItembrandBll.SelectBrandList(GVar.ItemBrandDataGrant, "");
        }
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text = "[" + dr["item_brand"].ToString().Trim() + "]" + dr["item_brandname"].ToString();
            tn.Value = dr["item_brand"].ToString().Trim();
            tn.Expanded = true;
            if (this._objItembrandBll.SelectBrandList(GVar.ItemBrandDataGrant, tn.Value).Rows.Count > 0)
            {
                tn.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(tn);
        }
    }

    /// <summary>
    /// Selecting a node resets both the keyword flag and the import flag, so the grid shows only
    /// the node's items, starting from page one.
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, System.EventArgs e)
    {
        isImport = false;
        this.ViewState["isImport"] = isImport;
        this.hidItemN0.Text = "";
        strQurey = string.Empty;
        this.ViewState["strQurey"] = strQurey;
        // Stores the selected node's code and name in hidClsPPSup as an object literal for script.
        // Only the pair that matches the tree mode is filled, for example
        // {clsno:'01',clsname:'Drinks',...} in class mode.
        if (this.TVItemType.SelectedNode.ChildNodes != null)
        {
            this.hidParentCls.Text = this.TVItemType.SelectedNode.Value;
            if (ddlTreeSelect.SelectedValue == "0")
            {
                this.hidClsPPSup.Value = "{clsno:'" + this.TVItemType.SelectedNode.Value + "',clsname:'" + this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim() + "',ppno:'',ppname:'',supno:'',supname:''}";
            }
            else if (ddlTreeSelect.SelectedValue == "1")
            {
                this.hidClsPPSup.Value = "{clsno:'',clsname:'',ppno:'" + this.TVItemType.SelectedNode.Value + "',ppname:'" + this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim() + "',supno:'',supname:''}";
            }
            else if (ddlTreeSelect.SelectedValue == "2")
            {
                this.hidClsPPSup.Value = "{clsno:'',clsname:'',ppno:'',ppname:'',supno:'" + this.TVItemType.SelectedNode.Value + "',supname:'" + this.TVItemType.SelectedNode.Text.Substring(this.TVItemType.SelectedNode.Text.IndexOf("]") + 1).Trim() + "'}";

            }
        }

        else if (this.TVItemType.SelectedNode.Parent != null)
        {
            this.hidParentCls.Text = this.TVItemType.SelectedNode.Parent.Value;
        }
        this.gvOrderList.CurrentPageIndex = 0;
        this.gvOrderList.DataTableBing();

    }

    /// <summary>
    /// Raised when a node marked PopulateOnDemand is expanded for the first time.
    /// </summary>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        TreeBindChildDataByClass(e.Node);
    }

    /// <summary>
    /// 绑定表格
    /// </summary>
    protected void gvOrderList_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrderList);
        PagingBase pModel = ColumnsSetting.GetPagingModel(gvOrderList);
        // A page size typed into txtPageSize overrides the saved one, but only when its parsed
        // value is above zero.
        if (!string.IsNullOrEmpty(this.txtPageSize.Text.Trim()))
        {
            var pageSize = txtPageSize.Text.Trim().TryInt();
            if (pageSize > 0)
            {
                pModel.PageSize = txtPageSize.Text.Trim().TryInt();
                gvOrderList.PageSize = pModel.PageSize;
            }
        }
        pModel = DataBindGridView(pModel);
        // Marks the check-all state for the chkItem checkboxes on the returned model, before the
        // model is pushed back to the grid.
        SetPagingModelCheckAll(pModel, "chkItem");
        ColumnsSetting.SetPagingModel(pModel, gvOrderList);
        this.hidItemSheet_No.Text = "";
    }

    public void btnRefresh_Click(object sender, EventArgs e)
    {

        gvOrderList.DataTableBing();
    }

    /// <summary>
    /// Collects the filters and asks the item business layer for one page of items, or for all
    /// items when the paging model requests it. It then turns sale_flag codes into display text.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        string item_clsno = "";
        string supcust_no = "";
        string brand_no = "";

        Boolean hidItemOut = chkItemOut.Checked;
        Boolean ItemAll = false;//显示全部商品
        var showCheckAll = PubClass.GetSystemValue("select_all_item");
        if (showCheckAll == "1")
        {
            ItemAll = chkItemAll.Checked;
        }

        // Only one of the class, brand and supplier filters is filled, depending on the tree mode.
        // With no node selected, none of them is filled.
        if (this.TVItemType.SelectedNode != null)
        {
            if (this.ddlTreeSelect.SelectedValue == "0")
            {
                item_clsno = this.TVItemType.SelectedNode.Value.Trim();
            }
            else if (this.ddlTreeSelect.SelectedValue == "1")
            {
                brand_no = this.TVItemType.SelectedNode.Value.Trim();
            }
            else
            {
                supcust_no = this.TVItemType.SelectedNode.Value.Trim();
            }
        }
        string qureyStr = string.Empty;
        // The keyword is used only when the flag is "1" and the box does not still hold the
        // placeholder prompt.
        if (strQurey == "1")
        {
            if (this.txtItemNo.Text != "关键字可输入货号、品名、自编码、助记码、附加条码进行查询")
            {
                qureyStr = this.txtItemNo.Text.Trim();
            }
            else
            {
                qureyStr = "";
            }
        }

        // The import state is read back from ViewState only when both keys exist, which happens
        // after an import. Before that, the isImport field keeps its default of false.
        if (this.ViewState["isImport"] != null && this.ViewState["importCardId"] != null)
        {
            isImport = (bool)this.ViewState["isImport"];
            importCardId = this.ViewState["importCardId"].ToString();
        }

        // While import mode is on, the quoted item-number list replaces any keyword text as the
        // query string.
        if (isImport)
        {
            qureyStr = importCardId;
        }

        Dictionary<string, string> exWhere = new Dictionary<string, string>();
        exWhere.Add("QureyStr", qureyStr);
        exWhere.Add("SupNo", supcust_no);
        exWhere.Add("ClsNo", item_clsno);
        exWhere.Add("Brand", brand_no);
        // isNotSelf is always sent as "1" from this page.
        exWhere.Add("isNotSelf", "1");
        PagingBase reList = _objItemInfoBll.GetItmeInfoList(exWhere, GVar.DataGrantType, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, pageModel, hidItemOut, false, ItemAll);
        if (reList != null)
        {
            // The labels are changed only when the result has a sale_flag column and at least one
            // row. Codes 0 to 3 become their status text, and any other value, including empty,
            // gets the catch-all label.
            if (reList.ResultDt != null && reList.ResultDt.Columns.Contains("sale_flag") && reList.ResultDt.Rows.Count > 0)
            {
                for (int i = 0; i < reList.ResultDt.Rows.Count; i++)
                {
                    switch (reList.ResultDt.Rows[i]["sale_flag"].TryStr())
                    {
                        case "0":
                            reList.ResultDt.Rows[i]["sale_flag"] = "正常";
                            break;
                        case "1":
                            reList.ResultDt.Rows[i]["sale_flag"] = "停售";
                            break;
                        case "2":
                            reList.ResultDt.Rows[i]["sale_flag"] = "淘汰";
                            break;
                        case "3":
                            reList.ResultDt.Rows[i]["sale_flag"] = "停购";
                            break;
                        default:
                            reList.ResultDt.Rows[i]["sale_flag"] = "其他";
                            break;
                    }
                }

            }

        }

        return reList;
    }

    #endregion

    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        #region 查找下一页商品资料
        // Moves one page forward. The check against a negative index cannot trigger here, because
        // this path only adds one.
        int i = gvOrderList.CurrentPageIndex + 1;
        index = i;
        if (index < 0)
        {
            index = 0;
        }
        gvOrderList.CurrentPageIndex = index;
        gvOrderList.DataTableBing();
        #endregion
    }
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        #region 查找上一页商品资料
        // Moves one page back, stopping at page 0. For example, page 0 minus 1 gives -1, which is
        // set back to 0 before the grid rebinds.
        int i = gvOrderList.CurrentPageIndex - 1;
        index = i;
        if (index < 0)
        {
            index = 0;
        }
        gvOrderList.CurrentPageIndex = index;
        gvOrderList.DataTableBing();
        #endregion
    }

    /// <summary>
    /// Imports from the file name held in hideFileName. With no name, it alerts the user and stops
    /// before any upload.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string upFileName = this.hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(upFileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }

        UploadAndImportFile(upFileName, "fileUploadItemNo");
    }

    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            string filePath = string.Empty;
            try
            {
                // The upload folder is read from the third ';'-separated part of the
                // ChartImageHandler setting, with its first four characters dropped. For
                // "storage=file;timeout=20;dir=~/Temp/" this gives "~/Temp/". A missing key or a
                // malformed setting ends in the catch block and an alert.
                filePath = Server.MapPath(ConfigurationManager.AppSettings["ChartImageHandler"].Split(new char[] { ';' })[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }
            //如果文件路径不存在 则创建
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            string fileShortName = Path.GetFileNameWithoutExtension(fileName);
            string fileExtension = Path.GetExtension(fileName);
            // Adds a 14-digit local timestamp before the extension so uploads with the same name
            // rarely collide. The hh format uses a 12-hour clock.
            string newFileName = string.Format("{0}{1}{2}", fileShortName, DateTime.Now.ToString("yyyyMMddhhmmss"), fileExtension);
            string fullFileName = Path.Combine(filePath, newFileName);

            //如果源文件存在则删除
            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }
            // The extension is checked only after any existing file with the target name has been
            // deleted. Anything other than .xls or .xlsx, in any letter case, is rejected before
            // saving.
            if (!fileExtension.ToUpper().Equals(".XLS") && !fileExtension.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入xls文件", this.Page);
                return;
            }
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                fileUploadItemNo.PostedFile.SaveAs(fullFileName);
            }

            //////////////////////////////////以下是读取产品信息///////////////////////////            
            string itemInc = "";
            string itemImei = "";
            if (fileExtension.ToUpper().Equals(".XLS"))
            {

                DataTable InitDataFromXlsInfo = new DataTable();
                using (var file = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                    HSSFWorkbook hssfworkbook = new HSSFWorkbook(file);
                    NPOI.SS.UserModel.ISheet sheet = hssfworkbook.GetSheetAt(0);
                    // Reads the first sheet row by row. Rows that are missing, or have no first
                    // cell, are skipped so blank lines do not throw.
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; ++i)//防止有空行出错
                    {
                        if (sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(0) == null)
                        {
                            continue;
                        }
                        string itemno = sheet.GetRow(i).GetCell(0).ToString();
                        // Each item number is wrapped in single quotes, with embedded quotes
                        // doubled, and joined with commas. For example, A001 and O'K give
                        // 'A001','O''K' once the trailing comma is trimmed.
                        importCardId = importCardId + "'" + itemno.Replace("'", "''") + "',";
                        if (sheet.GetRow(i).GetCell(1) != null)
                        {
                            // Pairs the item number with the second and third cells as
                            // "number|value" entries, joined with commas.
                            itemInc = itemInc + itemno + "|" + sheet.GetRow(i).GetCell(1).ToString() + ",";
                        }
                        if (sheet.GetRow(i).GetCell(2) != null)
                        {
                            itemImei = itemImei + itemno + "|" + sheet.GetRow(i).GetCell(2).ToString() + ",";
                        }
                    }
                    importCardId = importCardId.TrimEnd(',');
                    itemInc = itemInc.TrimEnd(',');
                    itemImei = itemImei.TrimEnd(',');
                }
            }
            //如果2007或者2010版本
            if (fileExtension.ToUpper().Equals(".XLSX"))
            {
                DataTable InitDataFromXlsInfo = new DataTable();
                using (var file = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                    XSSFWorkbook xssfworkbook = new XSSFWorkbook(file);
                    NPOI.SS.UserModel.ISheet sheet = xssfworkbook.GetSheetAt(0);
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; ++i)
                    {
                        if (sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(0) == null)
                        {
                            continue;
                        }
                        string itemno = sheet.GetRow(i).GetCell(0).ToString();
                        importCardId = importCardId + "'" + itemno.Replace("'", "''") + "',";
                        if (sheet.GetRow(i).GetCell(1) != null)
                        {
                            itemInc = itemInc + itemno + "|" + sheet.GetRow(i).GetCell(1).ToString() + ",";
                        }
                        if (sheet.GetRow(i).GetCell(2) != null)
                        {
                            itemImei = itemImei + itemno + "|" + sheet.GetRow(i).GetCell(2).ToString() + ",";
                        }
                    }
                    importCardId = importCardId.TrimEnd(',');
                    itemInc = itemInc.TrimEnd(',');
                    itemImei = itemImei.TrimEnd(',');
                }
            }
            // Saves the import state to ViewState before binding, because DataBindGridView reads
            // it from there. This also keeps the imported list in use on later page changes until
            // a query or a tree selection turns it off.
            isImport = true;
            this.ViewState["isImport"] = isImport;
            this.ViewState["importCardId"] = importCardId;
            this.gvOrderList.DataTableBing();
            //如果源文件存在则删除
            if (File.Exists(fullFileName))
            {
                File.Delete(fullFileName);
            }
            Alert("导入完成,无效的商品号会自动舍弃", this.Page);
        }
        #region 关闭进等待框
        catch (Exception ex)
        {
            // Any failure during upload, parsing or binding is shown to the user as the full
            // exception text.
            Alert(ex.ToString(), this.Page);
        }
        #endregion
    }
}
