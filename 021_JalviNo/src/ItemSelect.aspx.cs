/*
 * Runs a product-picking dialog. On first load it copies query-string options into hidden fields
 * and view state, decides whether the add-product button shows, and hides grid columns by system
 * settings. It then builds a tree of categories, suppliers or brands, chosen in a drop-down.
 * Changing the drop-down, selecting a node or searching rebinds the grid, and DataBindGridView
 * chooses one BDItemInfoBll query from the transaction type, tree mode, CheckRange, pageFlag and
 * promotion mode. Row-binding attaches client script that sends the chosen item back to the opener
 * and closes the dialog. Select-all returns the item numbers of the current results as one
 * comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using PriceGrantType = EVMETOR.WebControl.PriceGrantType;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.INTERFACE;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.ISHOP4.UTIL;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Application.Adm;
using JalviNo.CalteNo.Domain.Admin.Contract;
using SIString = EVMETOR.Common.SIString;

public partial class CommonPage_ItemSelect : BasePage
{
    #region 参数定义
    /// <summary>
    /// The business-layer objects are created with each page instance, so one request has one set.
    /// The tree builders and the grid queries below share that set.
    /// </summary>
    BDItemClsBll bdItemClsBll = new BDItemClsBll();
    BDItemBrandBll bdItemBrandBll = new BDItemBrandBll();
    BDSupcustInfoBll dbSupcustInfoBll = new BDSupcustInfoBll();
    BDBaseCodeBll bdBaseCodeBll = new BDBaseCodeBll();
    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();
    /// <summary>
    /// Kept in ViewState so it survives postbacks; it is empty until the modeItem query parameter
    /// sets it on first load. DataBindGridView passes it in place of the transaction type when it
    /// is "Promotion" or "PromotionSpec".
    /// </summary>
    private string modeItem
    {
        get { return (string)this.ViewState["modeItem"] ?? string.Empty; }
        set { this.ViewState["modeItem"] = value; }
    }

    /// <summary>
    /// Client id of the opener's input that receives the item number, taken from the txtNo query
    /// parameter on first load; empty string when that parameter was absent.
    /// </summary>
    public string TxtNoClient
    {
        get
        {
            if (this.ViewState["txtNo"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["txtNo"].ToString();
            }
        }

    }

    /// <summary>
    /// Client id of the opener's input that receives the item name; only the MasterSel "1" click
    /// script writes to it.
    /// </summary>
    public string TxtNameClient
    {
        get
        {
            if (this.ViewState["txtName"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["txtName"].ToString();
            }
        }

    }

    /// <summary>
    /// Client id of the opener's display input; the MasterSel "1", "2" and "3" scripts each write a
    /// different text into it.
    /// </summary>
    public string TxtShowClient
    {
        get
        {
            if (this.ViewState["txtShow"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["txtShow"].ToString();
            }
        }
    }

    /// <summary>
    /// Chooses which opener fields a single-select row click fills: "1", "2" and "3" each have
    /// their own script, and any other value falls through to the returnRowData and callback
    /// handling.
    /// </summary>
    public string MasterSel
    {
        get
        {
            if (this.ViewState["MasterSel"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["MasterSel"].ToString();
            }
        }
    }
    /// <summary>
    /// When non-empty, this value is the branch used for stock in both DataBindGridView and
    /// GetNowItem, ahead of the BranchStock parameter and the login branch.
    /// </summary>
    public string BranchNo
    {
        get
        {
            if (this.ViewState["branchNo"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["branchNo"].ToString();
            }
        }
    }

    #endregion
    #region 消息处理
    /// <summary>
    /// 处理消息提示
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks as well as first load. DataBindGridView puts the hint text back into
        // an empty box after each query, so this check greys it again.
        if (txtQuery.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }
        // The block below runs only on first load; later requests read its results back from
        // ViewState and the hidden fields.
        if (!IsPostBack)
        {
            // Page size comes from the pop_pagesize_set system value, with "12" as the fallback
            // passed in.
            gvItemList.PageSize = SIString.TryInt(PubClass.GetSystemValue("pop_pagesize_set", "12"));

            //新增商品权限控制
            OperAppService operAppService = new OperAppService();
             // The add button appears only for trade type "0" when the operator's rights for menu
             // 1106 include editGrant. A null or empty rights list, no edit grant, or any other
             // trade type hides it.
             if (GVar.TradeType.Trim() == "0")
             {
                   List<OperationRights> operationRightsList = operAppService.GetMenuByMenuIds(new List<string>() { "1106" }, GlobalContext.Gvar.OperId, GlobalContext.Gvar.TradeType);
                   if (operationRightsList != null && operationRightsList.Count>0)
                   {
                       if (operationRightsList.Any(p => p.menuId == "1106" && p.editGrant))  //新增商品权限
                       {
                           btnInsert.Visible = true;
                           // The click opens the item-entry page in a 680 by 500 window, and
                           // "return false" stops the button from posting back.
                           btnInsert.Attributes.Add("onclick", "OpenInsertWindow3('新增商品','" + Settings.Path + "/ProCode/Bas/BasItemImput.aspx?type=1&CommPage=1&menuId=1301',680,500);return false;");
                       }
                       else
                       {
                           btnInsert.Visible = false;
                       }
                   }
                   else
                   {
                       btnInsert.Visible = false;
                   }
             }
             else
             {
                 btnInsert.Visible = false;
             }
             // newBtn=0 hides the button even after the rights check has shown it.
             if (!string.IsNullOrEmpty(Request.Params["newBtn"]) && Request.Params["newBtn"] == "0")
             {
                 btnInsert.Visible = false;
             }
            //--end
            if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
            {
                hidCallback.Value = Request.QueryString["callback"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
            {
                hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["mutilFlag"]))
            {
                hidMutilSelectFlag.Value = Request.QueryString["mutilFlag"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["selAllFlag"]))
            {
                hidSelectAllFlag.Value = Request.QueryString["selAllFlag"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["showColor"]))
            {
                hidShowColorCol.Value = Request.QueryString["showColor"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["returnRowData"]))
            {
                hidReturnRowData.Value = Request.QueryString["returnRowData"];
            }

            // These opener field ids go into ViewState and are read back through TxtNoClient,
            // TxtNameClient, TxtShowClient, MasterSel and BranchNo.
            if (!string.IsNullOrEmpty(Request.QueryString["txtNo"]))
            {
                this.ViewState["txtNo"] = Request.QueryString["txtNo"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["txtName"]))
            {
                this.ViewState["txtName"] = Request.QueryString["txtName"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["txtShow"]))
            {
                this.ViewState["txtShow"] = Request.QueryString["txtShow"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["MasterSel"]))
            {
                this.ViewState["MasterSel"] = Request.QueryString["MasterSel"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["branchNo"]))
            {
                this.ViewState["branchNo"] = Request.QueryString["branchNo"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["modeItem"]))
            {
                modeItem = Request.QueryString["modeItem"].ToString();
            }
            // Example: modeItem=PromotionSpec with promotion_itemselect set to anything but "1"
            // becomes "Promotion". So the special mode only lives when that system value is "1".
            string promotionItemSelect = PubClass.GetSystemValue("promotion_itemselect").Trim();
            if (modeItem == "PromotionSpec" && promotionItemSelect!= "1")
            {
                modeItem = "Promotion";
            }
            // Must run before TreeBindData, which branches on ddlTreeSelect.SelectedValue. With no
            // explicit selection, the drop-down reports its first item, "0", so the tree opens on
            // categories.
            BindDropdownlist();
            // In single-select mode (flag "0" or absent), grid column 0 is hidden.
            if (hidMutilSelectFlag.Value.Equals("0") || hidMutilSelectFlag.Value.Equals(""))
                ((gvItemList.Columns[0]) as IDataField).ColVisible = false;

            // With showColor "0" or empty, column 3 is made visible; with any other value, column
            // 0 is hidden and column 3 keeps its markup setting.
            if (hidShowColorCol.Value.Equals("0") || hidShowColorCol.Value.Equals(""))
                ((gvItemList.Columns[3]) as IDataField).ColVisible = true;
            else
                ((gvItemList.Columns[0]) as IDataField).ColVisible = false;

            // The select-all button shows only when selAllFlag is exactly "1".
            if (!hidSelectAllFlag.Value.Equals("1"))
                btnSelectAll.Visible = false;
            string TransType = Request.QueryString["TransNO"];
            // For PX the button is relabelled. GetNowItem also treats PX specially and returns the
            // current filtered result instead of every item.
            if (!string.IsNullOrEmpty(TransType) && TransType.Equals("PX"))
            {
                btnSelectAll.Text = "选择当前商品";
            }


            // A passed item_no prefills the search box and hidPreItem. It also stops TreeBindData
            // from auto-selecting the first tree node on this first load, so the keyword is not
            // narrowed to one node.
            if (!string.IsNullOrEmpty(Request.QueryString["item_no"]))
            {
                txtQuery.Text = Request.QueryString["item_no"].Trim();
                txtQuery.Focus();
                hidPreItem.Text = Request.QueryString["item_no"].Trim();
            }
            // Column visibility and widths are applied once; later requests get them from the
            // grid's own state.
            SetColumnWidth();
            // Builds the tree and binds the grid for the first time.
            TreeBindData();
            
            if (!string.IsNullOrEmpty(Request.QueryString["TransNO"]))
            {
                TransType = Request.QueryString["TransNO"].Trim();
            }
            if (TransType == "SK")
            {
                cbOutItem.Visible = false;
            }
            else
            {
                cbOutItem.Visible = false;
            }
        }

        // Registered on every request so the client-side header layout is redone after each
        // postback as well.
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','gvItemList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// Each of the four columns reads its own system value, with "1" as the default. "0" hides the
    /// column, "1" shows it at the markup width, and a larger number such as "120" shows it with a
    /// 120-pixel header.
    /// </summary>
    private void SetColumnWidth()
    {
        string itemNoWidthVal = PubClass.GetSystemValue("itemselect_itemNo", "1");
        string itemNoColName = "item_no";
        setColumnWidth(itemNoColName, itemNoWidthVal);

        string subnoWidthVal = PubClass.GetSystemValue("itemselect_itemSubNo", "1");
        string subnoColName = "item_subno";
        setColumnWidth(subnoColName, subnoWidthVal);

        string nameWidthVal = PubClass.GetSystemValue("itemselect_itemName", "1");
        string nameColName = "item_name";
        setColumnWidth(nameColName, nameWidthVal);
        string spaceWidthVal = PubClass.GetSystemValue("itemselect_itemSize", "1");
        string spaceColName = "item_size";
        setColumnWidth(spaceColName, spaceWidthVal);
    }

    /// <summary>
    /// Looks the column up by its column name. The cast to IDataField assumes every named column
    /// implements it.
    /// </summary>
    private void setColumnWidth(string colName, string val)
    {
        DataControlField itemNoCol = gvItemList.GetColumn(colName);
        if (val == "0")
        {
            (itemNoCol as IDataField).ColVisible = false;
        }
        else
        {
            (itemNoCol as IDataField).ColVisible = true;
            // Only numbers above 1 set a width, so "1" leaves the width from the markup.
            if (SIString.TryInt(val, 1) > 1)
            {
                itemNoCol.HeaderStyle.Width = Unit.Parse(val);
            }
        }
    }

    /// <summary>
    /// The item values "0", "1" and "2" are the tree modes for category, supplier and brand.
    /// TreeBindData, TreeBindChildDataByClass, DataBindGridView and GetNowItem branch on them.
    /// </summary>
    private void BindDropdownlist()
    {
        string Transtype = Request.QueryString["TransNO"];
        string checkRange = Request.QueryString["CheckRange"];
        if (!string.IsNullOrEmpty(Transtype) && Transtype.Equals("CR"))
        {
            ddlTreeSelect.Items.Add(new ListItem("类别", "0"));
            ddlTreeSelect.Items.Add(new ListItem("供应商", "1"));
            ddlTreeSelect.Items.Add(new ListItem("品牌", "2"));
        }
        else
        {
            ddlTreeSelect.Items.Add(new ListItem("类别", "0"));
            ddlTreeSelect.Items.Add(new ListItem("供应商", "1"));
            ddlTreeSelect.Items.Add(new ListItem("品牌", "2"));
        }
    }


    /// <summary>
    /// Rebuilds the tree for the current mode under one root whose value is empty. Selecting the
    /// root therefore sends an empty node value, meaning no tree filter, to the item queries.
    /// </summary>
    private void TreeBindData()
    {
        TVItemType.Nodes.Clear();
        if (ddlTreeSelect.SelectedValue == "0")
        {
            TVItemType.Nodes.Clear();
            TreeNode tn = new TreeNode("所有类别", "");
            tn.Expanded = true;
            TVItemType.Nodes.Add(tn);
            BindTreeByClass(tn);
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            TVItemType.Nodes.Clear();
            TreeNode tn = new TreeNode("所有供应商", "");
            tn.Expanded = true;
            TVItemType.Nodes.Add(tn);
            BindTreeBySupplier(tn);
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            TVItemType.Nodes.Clear();
            TreeNode tn = new TreeNode("所有品牌", "");
            tn.Expanded = true;
            TVItemType.Nodes.Add(tn);
            BindTreeByBrand(tn);
        }
        // Auto-selection is skipped only on first load with an item_no. Every postback rebuild
        // selects the first node again.
        if (string.IsNullOrEmpty(Request.QueryString["item_no"]) || IsPostBack)
        {
            // Nodes[0] exists only because the drop-down holds nothing but "0", "1" and "2", and
            // each of these adds a root.
            SelectFirstTreeNode(TVItemType.Nodes[0]);
        }
        // The grid is rebound after every tree rebuild so its rows match the newly selected node.
        gvItemList.DataTableBing();
    }


    protected void ddlTreeSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        TreeBindData();
    }

    /// <summary>
    /// 修改点击货品大类第一个货品获焦点
    /// </summary>
    /// <param name="treeNode"></param>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Follows only the first child at each level: a child with loaded children is expanded and
        // searched in turn, and a childless one is selected. Nodes built with PopulateOnDemand
        // have no children yet, so for example root then [01] then unloaded subcategories selects
        // [01] itself.
        int i = 0;
        foreach (TreeNode tNode in treeNode.ChildNodes)
        {
            if (i == 0)
            {
                if (tNode.ChildNodes.Count > 0)
                {
                    tNode.Expanded = true;
                    SelectFirstTreeNode(tNode);
                }
                else
                {
                    tNode.Select();
                    break;
                }
            }
            i++;
        }
    }

    protected void On_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {

    }
    #endregion
    #region 类别树按品类查询处理
    /// <summary>
    /// 展开类别树形结构
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Builds only the top level. Deeper levels load on demand through
        // TVItemType_OnTreeNodePopulate and TreeBindChildDataByClass.
        string checkRange = string.Empty;
        DataTable dtCls = new DataTable();
        // DataGrantType "1" lists the categories granted to the operator. Any other value lists
        // root categories, parent "", limited by ItemClsDataGrant.
        if (GVar.DataGrantType == "1")
        {
            //功能按操作员数据授权查询
            dtCls = bdItemClsBll.SelectClsByOperDataGrant(GVar.OperId);
        }
        else
        {
            dtCls = bdItemClsBll.SelectByParentNo("", GVar.ItemClsDataGrant);
        }
        DataRow[] dRows;
        if (!string.IsNullOrEmpty(checkRange))
        {
            dRows = dtCls.Select(string.Format("Item_clsno in {0}", checkRange));
        }
        else
        {
            dRows = dtCls.Select();
        }
        foreach (DataRow row in dRows)
        {
            TreeNode trNode = new TreeNode();
            // Example: code " 01 " and name "Drinks" give the text "[01]Drinks" and the value
            // "01". The trimmed code is what the item queries receive as TVItemType.SelectedValue.
            trNode.Text = "[" + row["Item_clsno"].ToString().Trim() + "]" + row["Item_clsname"].ToString();
            trNode.Value = row["Item_clsno"].ToString().Trim();
            trNode.Expanded = false;
            // has_child "1" makes the node load its children when expanded. SelectExpand makes a
            // click both select and expand it.
            if (row["has_child"].ToString().Trim() == "1")
            {
                trNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                trNode.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(trNode);
        }
    }
    /// <summary>
    /// 获取选择范围检查
    /// </summary>
    /// <param name="strRange"></param>
    /// <returns></returns>
    private string GetCheckRange(string strRange)
    {
        // Returns a SQL-style IN list only for TransNO CR when CheckRange is "2" or "3" and equals
        // strRange; in every other case it returns an empty string.
        string result = string.Empty;
        string TransType = Request.QueryString["TransNO"];
        if (!string.IsNullOrEmpty(TransType))
        {
            switch (TransType)
            {
                case "CR":
                    string checkRange = Request.QueryString["CheckRange"];
                    if (!string.IsNullOrEmpty(checkRange))
                    {
                        if (checkRange.Equals("2") || checkRange.Equals("3"))
                        {
                            //调价选择范围为按 类别、品牌
                            if (checkRange.Equals(strRange))
                            {
                                // Example: CheckClsBrand "01,02" becomes "('01','02')". Quotes are
                                // doubled first, so a value such as O'K becomes 'O''K' inside the
                                // list.
                                result = Request.QueryString["CheckClsBrand"];
                                if (!string.IsNullOrEmpty(result))
                                {
                                    result = result.Replace("'", "''");
                                    result = result.Replace(",", "','");
                                    result = string.Format("('{0}')", result);
                                }
                            }
                        }
                    }
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// 绑定树
    /// </summary>
    /// <param name="tn"></param>
    private void TreeBindChildDataByClass(TreeNode tn)
    {
        // Fills the children of a node being expanded. Mode "0" loads subcategories of the node's
        // code, and mode "2" passes the node's brand value to SelectBrandList. Supplier nodes
        // never load on demand, so mode "1" adds nothing.
        if (ddlTreeSelect.SelectedValue == "0")
        {
            DataTable dt = bdItemClsBll.SelectByParentNo(tn.Value, GVar.ItemClsDataGrant);
            foreach (DataRow row in dt.Rows)
            {
                TreeNode trNode = new TreeNode();
                trNode.Text = "[" + row["Item_clsno"].ToString().Trim() + "]" + row["Item_clsname"].ToString().Trim();
                trNode.Value = row["Item_clsno"].ToString().Trim();
                trNode.Expanded = false;
                if (row["has_child"].ToString().Trim() == "1")
                {
                    trNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                    trNode.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(trNode);
            }
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            DataTable dt = bdItemBrandBll.SelectBrandList(GVar.ItemClsDataGrant, tn.Value);
            foreach (DataRow row in dt.Rows)
            {
                TreeNode trNode = new TreeNode();
                trNode.Text = "[" + row["item_brand"].ToString().Trim() + "]" + row["item_brandname"].ToString().Trim();
                trNode.Value = row["item_brand"].ToString().Trim();
                if (row["has_child"].ToString().Trim() == "1")
                {
                    trNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                    trNode.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(trNode);
            }
        }
    }

    #endregion

    #region 类别树按供应商查询处理
    /// <summary>
    /// 展开供应商树形结构
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeBySupplier(TreeNode TopNode)
    {
        // The supplier tree is narrowed to the passed SupNo only when supitem_ctrl is "1" and
        // SupNo is present; otherwise supno stays empty.
        string supno = "";
        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1" && !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
        {
            supno = Request.QueryString["SupNo"].ToString().Trim();//传入进来的供应商，就加载出供应商的信息    
        }

        Dictionary<string, string> modelDic = new Dictionary<string, string>();
        // GetDataGrantConditions fills the dictionary first, and the login context is added after
        // it. Dictionary.Add throws if GetDataGrantConditions already put in any of these keys.
        GetDataGrantConditions(ref modelDic);
        modelDic.Add("LoginBranchNo", GVar.LoginBranchNo);
        modelDic.Add("OperId", GVar.OperId);
        modelDic.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        modelDic.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        modelDic.Add("BranchHeader", GVar.BranchHeader);
        modelDic.Add("TradeType", GVar.TradeType);
        //根据维护的门店/配送中心加载相应的供应商
        DataTable dt = dbSupcustInfoBll.SelectSupByBranch(supno, modelDic);
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow row = dt.Rows[i];
            TreeNode trNode = new TreeNode();
            trNode.Text = "[" + row["supcust_no"].ToString().Trim() + "]" + row["sup_name"].ToString();
            trNode.Value = row["supcust_no"].ToString().Trim();
            // Supplier nodes are leaves with no on-demand loading, so expanding them shows nothing
            // more.
            trNode.Expanded = true;
            TopNode.ChildNodes.Add(trNode);
        }
    }
    #endregion

    #region 类别树按品牌查询处理
    /// <summary>
    /// 展开品牌树形结构
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByBrand(TreeNode TopNode)
    {
        // Under TransNO CR with CheckRange "3", only the brands listed in CheckClsBrand are kept,
        // through the filter "item_brand in ('B1','B2')". Otherwise the list is empty and every
        // brand row is used.
        string checkRange = GetCheckRange("3");
        DataTable brand;
        // Here DataGrantType "0" selects the operator-grant query, and any other value limits the
        // brands by ItemBrandDataGrant.
        if (GVar.DataGrantType == "0")
        {
            brand = bdItemBrandBll.SelectBrandByOperDataGrant(GVar.OperId, "");
        }
        else
        {
            //功能按操作员数据授权查询
            brand = bdItemBrandBll.SelectBrandList(GVar.ItemBrandDataGrant, "");
        }
        DataRow[] brands;
        if (!string.IsNullOrEmpty(checkRange))
        {
            brands = brand.Select(string.Format("item_brand in {0}", checkRange));
        }
        else
        {
            brands = brand.Select();
        }
        foreach (DataRow row in brands)
        {
            TreeNode trNode = new TreeNode();
            trNode.Text = "[" + row["item_brand"].ToString().Trim() + "]" + row["item_brandname"].ToString();
            trNode.Value = row["item_brand"].ToString().Trim();
            trNode.Expanded = false;
            if (row["has_child"].ToString().Trim() == "1")
            {
                trNode.SelectAction = TreeNodeSelectAction.SelectExpand;
                trNode.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(trNode);
        }

    }
    #endregion

    #region 绑定货号GriedView
    /// <summary>
    /// 绑定GridView数据
    /// </summary>
    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }
    /// <summary>
    /// 绑定GridView数据
    /// </summary>
    public void DataBindGridView()
    {
        // The paging model carries the grid's current page and sort into the item query. The
        // called BLL method fills it, and ColumnsSetting.SetPagingModel pushes the rows and row
        // count back into the grid.
        PagingBase model = ColumnsSetting.GetPagingModel(gvItemList);
        string queryMessage = "关键字可输入货号、品名、自编码、助记码进行查询";
        // The hint text is cleared so it is never sent as a search keyword; it is restored at the
        // end if the box is still empty.
        if (txtQuery.Text == queryMessage)
        {
            txtQuery.Text = "";
        }
        string supno = string.Empty;
        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1" && !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
        {
            supno = Request.QueryString["SupNo"].ToString().Trim();//传入进来的供应商，就加载出供应商的信息    
        }
        string Transtype = "";
        if (!string.IsNullOrEmpty(Request.QueryString["TransNO"]))
        {
            Transtype = Request.QueryString["TransNO"].Trim();
        }

        //添加主数据调用menuId进行判断
        string menuId = "";
        if (!string.IsNullOrEmpty(Request.QueryString["menuId"]))
        {
            menuId = Request.QueryString["menuId"].Trim();
        }

        //添加VipGoods 为单号，用于取消货品进销存限制
        string pageName = "";
        // pageName overrides TransNO with the internal codes VG, VTCM or DItem. Any isWOrder
        // parameter then overrides both with WOrder.
        if (Request.QueryString["pageName"] != null)
        {
            pageName = Request.QueryString["pageName"].ToString().Trim();
            if (pageName == "VipGoods")
            {
                Transtype = "VG";
            }
            else if (pageName == "ValueTendCardMind")
            {
                Transtype = "VTCM";
            }
            else if (pageName == "DuductItem")
            {
                Transtype = "DItem";
            }
        }
        if (Request.QueryString["isWOrder"] != null)
        {
            Transtype = "WOrder";
        }

        // For SO, SS and RI, supno comes straight from SupNo whatever supitem_ctrl says, and a
        // wholesale-price column is added. The scan over existing columns keeps a second
        // base_price column from being added when this method runs again.
        if (Transtype.Equals("SO") || Transtype.Equals("SS") || Transtype.Equals("RI"))
        {
            supno = SIString.TryStr(Request.QueryString["SupNo"]);
            BoundFieldEx bfd = new BoundFieldEx();
            bfd.HeaderText = "批发价";
            bfd.ColName = "base_price";
            bfd.DataField = "base_price";
            bfd.GlobalFormat = GlobalFormatType.零售金额串;
            bfd.PriceGrant = PriceGrantType.批发;
            bfd.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Point(50);
            bfd.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            bfd.SortExpression = "base_price";

            bool flag = false;
            foreach (Object obj in gvItemList.Columns)
            {
                if (obj is BoundFieldEx && ((BoundFieldEx)obj).DataField.Equals("base_price"))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                gvItemList.Columns.Add(bfd);
            }
            ((gvItemList.Columns[7]) as IDataField).ColVisible = false;
        }

        // Column 6 stays visible only for these transaction codes. For example, VG or an empty
        // code hides it, and PO keeps it.
        string[] s = "PO,PI,RO,SS,SO,RI,CR,YP,OO,IO,PC,DY,DO,DI,SS,PX,SK,DY2".Split(',');
        if (!s.Contains(Transtype))
        {
            ((gvItemList.Columns[6]) as IDataField).ColVisible = false;
        }


        // The checks that follow hide column 7 for PX under trade type 8, for 1402, for menu 3101
        // and for XZ. Column 6 is hidden for every PX.
        if ((Transtype.Equals("PX") && GVar.TradeType.Trim() == "8") || Transtype.Equals("1402"))
        {
            ((gvItemList.Columns[7]) as IDataField).ColVisible = false;
        }
        //配送进货不显示批发价
        if (Transtype.Equals("PX"))
        {
            ((gvItemList.Columns[6]) as IDataField).ColVisible = false;

        }
        //商品资料界面物种 控距
        if (menuId.Equals("3101"))
        {
            ((gvItemList.Columns[7]) as IDataField).ColVisible = false;
        }
        //新增店间要货界面物种 控距
        if (Transtype.Equals("XZ"))
        {
            ((gvItemList.Columns[7]) as IDataField).ColVisible = false;
        }

          
        // Branch for stock: BranchNo from view state first, then the BranchStock parameter, then
        // the login branch. GetNowItem uses the same order, so the two stay in step.
        string checkRange = Request.QueryString["CheckRange"];
        string branchStock = string.Empty;
        if (string.IsNullOrEmpty(BranchNo))
        {
            if (!string.IsNullOrEmpty(Request.QueryString["BranchStock"]))
            {
                branchStock = Request.QueryString["BranchStock"].ToString().Trim();
            }
            else
            {
                branchStock = GVar.LoginBranchNo.Trim();
            }
        }
        else
        {
            branchStock = BranchNo;
        }

        // Under CR, CheckRange "3" runs brand queries and "2" runs category queries whatever the
        // tree mode is. Any other CheckRange falls back to the tree mode. Any pageFlag value
        // switches to the shorter counter-item queries.
        if (!string.IsNullOrEmpty(Transtype) && Transtype.Equals("CR"))
        {
            if (!string.IsNullOrEmpty(checkRange) && checkRange.Equals("3"))
            {
                //查询出品牌 //按类别查询
                if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                {
                    bdItemInfoBll.SelectItemInfoByBrandNo1(TVItemType.SelectedValue,txtQuery.Text.Trim(),branchStock,model);
                }
                else if (string.IsNullOrEmpty(TVItemType.SelectedValue))
                {
                      // With no node selected, or the root selected, only the CheckClsBrand list
                      // from GetCheckRange restricts the brands. With a node selected, the tree
                      // mode and node value are passed as well.
                      bdItemInfoBll.SelectItemInfoByBrandNo(GetCheckRange("3"), supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);

                }
                else
                {
                    bdItemInfoBll.SelectItemInfoByBrandNo(ddlTreeSelect.SelectedValue, TVItemType.SelectedValue, GetCheckRange("3"), supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                }
                ColumnsSetting.SetPagingModel(model, gvItemList);
            }
            //查询出类别
            else if (!string.IsNullOrEmpty(checkRange) && checkRange.Equals("2"))
            {
                //按品牌查询
                if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                {
                    bdItemInfoBll.SelectItemInfoforCounterItem(TVItemType.SelectedValue, txtQuery.Text.Trim(), branchStock, model);
                }
                else if (string.IsNullOrEmpty(TVItemType.SelectedValue))
                {
                    bdItemInfoBll.SelectItemInfoByClsNo(GetCheckRange("2"), supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                }
                else
                {
                    bdItemInfoBll.SelectItemInfoByClsNo(ddlTreeSelect.SelectedValue, TVItemType.SelectedValue, GetCheckRange("2"), supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                }
                ColumnsSetting.SetPagingModel(model, gvItemList);
            }
            else
            {
                if (ddlTreeSelect.SelectedValue == "0")
                {
                    //查询出类别
                    if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                    {
                        bdItemInfoBll.SelectItemInfoforCounterItem(TVItemType.SelectedValue, txtQuery.Text.Trim(),branchStock, model);
                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoByClsNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                    ColumnsSetting.SetPagingModel(model, gvItemList);
                }
                else if (ddlTreeSelect.SelectedValue == "1")
                {
                    //查询出供应商
                    if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                    {
                        bdItemInfoBll.SelectItemInfoforCounterItem1(TVItemType.SelectedValue, txtQuery.Text.Trim(), branchStock, model);

                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoBySupplierNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                    ColumnsSetting.SetPagingModel(model, gvItemList);
                }
                else if (ddlTreeSelect.SelectedValue == "2")
                {
                    //查询出品牌
                    if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                    {
                        bdItemInfoBll.SelectItemInfoByBrandNo1(TVItemType.SelectedValue, txtQuery.Text.Trim(),branchStock, model);

                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoByBrandNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                    ColumnsSetting.SetPagingModel(model, gvItemList);
                }
                else
                {
                    // A tree mode outside "0" to "2" runs no query and only pushes the unchanged
                    // model back to the grid.
                    ColumnsSetting.SetPagingModel(model, gvItemList);
                }
            }
        }
        else
        {
            //增加参数是否查询外部商品
            bool is_SalOtherBranchItem = false;
            // The outside-items flag is true only for SK with cbOutItem checked, and only the SK
            // calls below pass it.
            if (Transtype == "SK" && cbOutItem.Checked)
            {
                is_SalOtherBranchItem = true;
            }

            if (ddlTreeSelect.SelectedValue == "0")
            {
                //查询出类别
                if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                {
                    bdItemInfoBll.SelectItemInfoforCounterItem(TVItemType.SelectedValue, txtQuery.Text.Trim(),branchStock, model);

                }
                else if (modeItem == "Promotion" || modeItem == "PromotionSpec")
                {
                    // In promotion mode, modeItem is passed where the transaction type normally
                    // goes, so the query follows the promotion rules instead of the TransNO ones.
                    bdItemInfoBll.SelectItemInfoByClsNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, modeItem, CurDataGrant, model);
                }
                else
                {
                    //增加参数是否查询外部商品
                    if (Transtype == "SK")
                    {
                        bdItemInfoBll.SelectItemInfoByClsNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model,is_SalOtherBranchItem);
                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoByClsNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                }
            }
            else if (ddlTreeSelect.SelectedValue == "1")
            {
                //查询出供应商
                if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                {
                    bdItemInfoBll.SelectItemInfoforCounterItem1(TVItemType.SelectedValue, txtQuery.Text.Trim(), branchStock, model);
                }
                else if (modeItem == "Promotion" || modeItem == "PromotionSpec")
                {
                    bdItemInfoBll.SelectItemInfoBySupplierNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, modeItem, CurDataGrant, model);
                }
                else
                {
                    //增加参数是否查询外部商品
                    if (Transtype == "SK")
                    {
                        bdItemInfoBll.SelectItemInfoBySupplierNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model, is_SalOtherBranchItem);
                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoBySupplierNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                  }
            }
            else if (ddlTreeSelect.SelectedValue == "2")
            {
                //查询出品牌
                if (!string.IsNullOrEmpty(Request.QueryString["pageFlag"]))
                {
                    bdItemInfoBll.SelectItemInfoByBrandNo1(TVItemType.SelectedValue, txtQuery.Text.Trim(),branchStock, model);

                }
                else if (modeItem == "Promotion" || modeItem == "PromotionSpec")
                {
                    bdItemInfoBll.SelectItemInfoByBrandNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, modeItem, CurDataGrant, model);
                }
                else
                {
                    //增加参数是否查询外部商品
                    if (Transtype == "SK")
                    {
                        bdItemInfoBll.SelectItemInfoByBrandNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model,is_SalOtherBranchItem);
                    }
                    else
                    {
                        bdItemInfoBll.SelectItemInfoByBrandNo(TVItemType.SelectedValue, supno, txtQuery.Text.Trim(), branchStock, Transtype, CurDataGrant, model);
                    }
                }
            }
            ColumnsSetting.SetPagingModel(model, gvItemList);
        }

        // The total row count goes into a hidden field for client script to read.
        hidRowCount.Value = model.RowCount.ToString();

        // Puts the hint back only when the box ended up empty, so the next Page_Load greys it
        // again.
        if (queryMessage == "关键字可输入货号、品名、自编码、助记码进行查询" && string.IsNullOrEmpty(txtQuery.Text.Trim()))
        {
            txtQuery.Text = queryMessage;
        }
    }


    /// <summary>
    /// 商品选择界面日返回商品货号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
    }
    #endregion


    #region 按类别查询事件处理
    /// <summary>
    /// 类别树查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Page 0 is restored so a new node's results don't open on a page index carried over from
        // the previous node.
        gvItemList.CurrentPageIndex = 0;
        gvItemList.DataTableBing();
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        // Handles on-demand expansion: only the expanded node's children are fetched, using its
        // value as the parent code or brand.
        TreeBindChildDataByClass(e.Node);
    }
    #endregion

    #region 货品查询按钮事件处理
    /// <summary>
    /// 货号检索点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // The hint text must be cleared before rebinding, or it would be searched as a keyword.
        if (txtQuery.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtQuery.Text = "";
        }
        // 关键字 searches every class: the class the page selected itself on opening (the first one) would hide the rest
        if (txtQuery.Text.Trim() != "" && TVItemType.SelectedNode != null)
        {
            TVItemType.SelectedNode.Selected = false;
        }
        // Rebinds with the keyword; the tree node, if still selected, narrows the results further.
        gvItemList.DataTableBing();
    }

    #endregion
    #region 按供应商查询事件处理
    /// <summary>
    /// Each of these handlers rebuilds the tree for the current mode, which also reselects the
    /// first node and rebinds the grid.
    /// </summary>
    protected void radClass_CheckedChanged(object sender, EventArgs e)
    {
        TreeBindData();
    }
    #endregion
    #region 按品牌查询事件处理
    protected void radSupplier_CheckedChanged(object sender, EventArgs e)
    {
        TreeBindData();
    }

    protected void radBrand_CheckedChanged(object sender, EventArgs e)
    {
        TreeBindData();
    }

    #endregion

    /// <summary>
    /// Only data rows get client script; header, footer and pager rows are left alone.
    /// </summary>
    protected void gvItemList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string callbackScript = string.Empty;
            // callbackScript is built only when IsPlainCallback accepts the callback name and
            // arguments, and otherwise stays empty. The generated code calls the opener's function
            // only if it exists, passing the callback arguments and then returnVal.
            if (IsPlainCallback(hidCallback.Value, hidCallbackArgs.Value))
            {
                callbackScript = "if (typeof Doc.parentModalDialog()." + hidCallback.Value + " === 'function') Doc.parentModalDialog()." + hidCallback.Value + "(" + hidCallbackArgs.Value + ",returnVal);";
            }
            string onClickAttributes = string.Empty;
            // Every click first marks the row as selected and changes its class, using the grid's
            // selected-row CSS class and paging flag.
            onClickAttributes += " yy_SetRowSelectedAttribute('" + gvItemList.ClientID + "', '" + gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + gvItemList.AllowPaging.ToString() + "');yy_ChangeRowClassName(this.id, '" + gvItemList.SelectedRowStyle.CssClass + "', true);";
            if (hidShowColorCol.Value.Equals("0") || hidShowColorCol.Value.Equals(""))
            {
                // The text of cell 2 is the same value that later click scripts return as the item
                // number.
                onClickAttributes += "onRowClicked('" + e.Row.Cells[2].Text + "'," + e.Row.RowIndex + ")";
            }
            if (gvItemList.RowClentClick != string.Empty)
                onClickAttributes += gvItemList.RowClentClick + "(this.id) ";
            // This attribute is always set, because the highlight script above is never empty.
            // Later Add calls with "onclick" replace the whole value, which is why the full-row
            // branches append to onClickAttributes before adding it again.
            if (onClickAttributes != "")
                e.Row.Attributes.Add("onclick", onClickAttributes);

            // Single-select ("0") returns on a single click. Any other flag value puts the return
            // script on the ondbclick attribute.
            if (hidMutilSelectFlag.Value.Equals("0"))
            {
                if (hidReturnRowData.Value.Equals("1"))
                {
                    StringBuilder rowDate = new StringBuilder();
                    // RowIndex is used as the index into DtSource, so DtSource must hold the
                    // displayed page's rows in grid order. Every column except item_color_json is
                    // written, with values escaped for JavaScript.
                    for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                    {
                        if (!gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                        {
                            rowDate.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName, System.Web.HttpUtility.JavaScriptStringEncode(gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                        }
                    }
                    if (rowDate.Length > 0)
                    {
                        // Drops the trailing comma. Example: item_no 1001 and item_name Tea give
                        // [{item_no:'1001',item_name:'Tea'}] for parent.SetValue, which runs as
                        // the dialog closes.
                        rowDate.Remove(rowDate.Length - 1, 1);
                        onClickAttributes += ";parent.close(function(){parent.SetValue([{" + rowDate.ToString() + "}])});";
                        e.Row.Attributes.Add("onclick", onClickAttributes);
                    }
                }
                else
                {
                    if (MasterSel.Equals("1"))
                    {
                        // Writes the item number (cell 2) and name (cell 4) into their opener
                        // fields and shows "[number]name". The display text is empty when the
                        // number cell is empty.
                        e.Row.Attributes.Add("onclick", string.Format("Doc.parentModalDialog().document.getElementById('{0}').value='{1}';Doc.parentModalDialog().document.getElementById('{2}').value='{3}';Doc.parentModalDialog().document.getElementById('{4}').value='{5}';parent.close();", System.Web.HttpUtility.JavaScriptStringEncode(TxtNoClient), Utils.Escape(e.Row.Cells[2].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(TxtNameClient), Utils.Escape(e.Row.Cells[4].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(TxtShowClient), string.IsNullOrEmpty(Utils.Escape(e.Row.Cells[2].Text.Trim())) ? string.Empty : "[" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "]" + Utils.Escape(e.Row.Cells[4].Text.Trim())));
                    }
                    else if (MasterSel.Equals("2"))
                    {
                        // Writes the number and shows only "[number]", or an empty string when
                        // there is no number.
                        e.Row.Attributes.Add("onclick", string.Format("Doc.parentModalDialog().document.getElementById('{0}').value='{1}';Doc.parentModalDialog().document.getElementById('{2}').value='{3}';parent.close();", System.Web.HttpUtility.JavaScriptStringEncode(TxtNoClient), Utils.Escape(e.Row.Cells[2].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(TxtShowClient), string.IsNullOrEmpty(Utils.Escape(e.Row.Cells[2].Text.Trim())) ? string.Empty : "[" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "]"));
                    }
                    else if (MasterSel.Equals("3"))
                    {
                        // Writes the number and shows only the name from cell 4.
                        e.Row.Attributes.Add("onclick", string.Format("Doc.parentModalDialog().document.getElementById('{0}').value='{1}';Doc.parentModalDialog().document.getElementById('{2}').value='{3}';parent.close();", System.Web.HttpUtility.JavaScriptStringEncode(TxtNoClient), Utils.Escape(e.Row.Cells[2].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(TxtShowClient), string.IsNullOrEmpty(Utils.Escape(e.Row.Cells[4].Text.Trim())) ? string.Empty : Utils.Escape(e.Row.Cells[4].Text.Trim())));
                    }
                    else if (hidReturnRowData.Value.Equals("2"))
                    {
                        // Same full-row return as returnRowData "1", but reached only when
                        // MasterSel is not "1", "2" or "3".
                        StringBuilder rowDate = new StringBuilder();
                        for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                        {
                            if (!gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                            {
                                rowDate.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName, System.Web.HttpUtility.JavaScriptStringEncode(gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                            }
                        }
                        if (rowDate.Length > 0)
                        {
                            rowDate.Remove(rowDate.Length - 1, 1);
                            onClickAttributes += ";parent.close(function(){parent.SetValue([{" + rowDate.ToString() + "}])});";
                            e.Row.Attributes.Add("onclick", onClickAttributes);
                        }
                    }
                    else
                    {
                        // Default return: the item number is kept in hidPreItem and handed to the
                        // callback, and the dialog closes only when the number is not blank. Any
                        // script error is shown in an alert.
                        e.Row.Attributes.Add("onclick", "try{var returnVal='" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "';document.getElementById('hidPreItem').value=returnVal;" + callbackScript + "if(trim(returnVal)!='')parent.close();}catch(e){alert(e);}");
                    }
                }
            }
            else
            {
                e.Row.Attributes.Add("ondbclick", "try{var returnVal='" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "';" + callbackScript + "if(trim(returnVal)!='')parent.close();}catch(e){alert(e);}");
            }
        }
    }

    /// <summary>
    /// Joins the item numbers of GetNowItem with commas without spaces, for example "1001,1002",
    /// and passes them to the client function SelAllReturnToParent.
    /// </summary>
    public void btnSelectAllEvent(object sender, EventArgs e)
    {
        try
        {
            DataTable dt_NowItem = GetNowItem();
            string itemstr = "";
            foreach (DataRow row in dt_NowItem.Rows)
            {
                if (itemstr == "")
                {
                    itemstr += row["item_no"].ToString().Trim();
                }
                else
                {
                    itemstr += "," + row["item_no"].ToString().Trim();
                }
            }
            BasePage.RegisterJs("SelAllReturnToParent('" + itemstr + "');", this.Page);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// 获取当前查询出商品的数据
    /// </summary>
    /// <returns></returns>
    private DataTable GetNowItem()
    {
        // TransNO is read directly here, so the pageName and isWOrder overrides from
        // DataBindGridView do not apply.
        string Transtype = Request.QueryString["TransNO"];
        string branchStock = string.Empty;
        if (string.IsNullOrEmpty(BranchNo))
        {
            if (!string.IsNullOrEmpty(Request.QueryString["BranchStock"]))
            {
                branchStock = Request.QueryString["BranchStock"].ToString().Trim();
            }
            else
            {
                branchStock = GVar.LoginBranchNo.Trim();
            }
        }
        else
        {
            branchStock = BranchNo;
        }
        DataTable dt = new DataTable();
        // For PX, the query repeats the grid's current filter (keyword, supplier, tree mode and
        // node) without a paging model, so it covers every match, not just the visible page.
        if (!string.IsNullOrEmpty(Transtype) && Transtype.Equals("PX"))
        {
            PagingBase model = ColumnsSetting.GetPagingModel(gvItemList);
            string queryMessage = "关键字可输入货号、品名、自编码、助记码进行查询";
            string txtQik = txtQuery.Text ?? string.Empty;
            if (txtQuery.Text == queryMessage)
            {
                txtQik = "";
            }
            string supno = string.Empty;
            if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1" && !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
            {
                supno = Request.QueryString["SupNo"].ToString().Trim();//传入进来的供应商，就加载出供应商的信息    
            }

            // A tree mode outside "0" to "2" leaves dt as an empty table, and select-all then
            // sends an empty string.
            if (ddlTreeSelect.SelectedValue == "0")
            {
                dt = bdItemInfoBll.SelectItemInfoByClsNoPX(TVItemType.SelectedValue, supno, txtQik.Trim(), branchStock, Transtype, CurDataGrant);
            }
            else if (ddlTreeSelect.SelectedValue == "1")
            {
                dt = bdItemInfoBll.SelectItemInfoBySupplierNoPX(TVItemType.SelectedValue, supno, txtQik.Trim(), branchStock, Transtype, CurDataGrant);
            }
            else if (ddlTreeSelect.SelectedValue == "2")
            {
                dt = bdItemInfoBll.SelectItemInfoByBrandNoPX(TVItemType.SelectedValue, supno, txtQik.Trim(), branchStock, Transtype, CurDataGrant);
            }
        }
        else
        {
            // Outside PX, every item for the stock branch and data grant is returned, whatever the
            // tree node or keyword.
            dt = bdItemInfoBll.GetAllGoodsItemNo(branchStock, CurDataGrant);
        }
        return dt;
    }
    protected void cbOutItem_CheckedChanged(object sender, EventArgs e)
    {
    }
}
