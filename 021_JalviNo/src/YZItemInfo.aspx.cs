/*
 * Keeps a local table of shop items and categories in step with a remote shop reached through
 * YZApi.KDTApiKit, and shows them in a category tree and a grid. The tree sets the category filter
 * in hidClsNo, and gvItemCls_Bind fills the grid through ClsDataBind(PagingBase), which also reads
 * the query box and strQurey. Item actions read a comma-separated list of item numbers that the
 * client posts in hidSheet_No. Each remote action checks local flags first, calls the API once per
 * row, changes local rows only where the API accepted the call, then rebinds the grid. Download
 * actions fetch remote items or categories and write them over the local rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using EVMETOR.Common;
using System.Text;
using Newtonsoft.Json;
using YZApi;

public partial class ProCode_Weixin_YZItemInfo : BasePage
{
    /// <summary>
    /// Credentials come from system settings once per page instance, with empty defaults. Every
    /// KDTApiKit built below receives both values.
    /// </summary>
    protected string appID = PubClass.GetSystemValue("yz_appid", "");
    protected string appSecert = PubClass.GetSystemValue("yz_appsecert", "");
    /// <summary>
    /// Category table access, used by the tree and by the category download.
    /// </summary>
    protected BDItemClsYZBll objClsYZbll = new BDItemClsYZBll();
    /// <summary>
    /// Item table access, shared by every handler that reads or writes the local copy of shop
    /// items.
    /// </summary>
    protected BDItemInfoYZBll objItemYZbll = new BDItemInfoYZBll();

    private EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();

    /// <summary>
    /// Kept in ViewState so it survives postbacks. It stays empty until btnQuery_Click sets it to
    /// "1", and ClsDataBind passes it to GetItemByID on every bind after that.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// Static, so one value is shared by every instance of this page in the process. Each paging
    /// click overwrites it before reading it back.
    /// </summary>
    private static int index = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with AjaxPro so that client script can call ExecFunc.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Weixin_YZItemInfo), this.Page);

        // The query box is drawn grey while it still holds the hint text. The bind methods treat
        // that exact text as an empty filter.
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }

        //页面第一次加载执行
        //处理数据并显示
        if (!IsPostBack)
        {
            // Pressing Enter in the query box clicks the query button on the client.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();}");
            BindTree(""); //绑定树形菜单
            ClsDataBind();
            gvItemCls.DataTableBing();
            // With ComPage=1 in the query string, the print, column-setting and return buttons are
            // hidden.
            if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                btnPrint.Visible = false;
                btnSet.Visible = false;
                btnReturn.Visible = false;
            }
        }
        // Registered on every load, postbacks included, so the layout script runs after each round
        // trip.
        BasePage.RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);

        // Reads the posted event source and argument. When the source is the btnSet control and an
        // argument is present, the argument is used as a method name and sent to ExecFunc.
        string pEventSourceID = Request.Params.Get(postEventSourceID);
        string pEventArgumentID = Request.Params.Get(postEventArgumentID);
        if (pEventSourceID == "ctl00_MPContent_btnSet"
            && !string.IsNullOrEmpty(pEventArgumentID))
        {
            //异步调用的方法
            ExecFunc(pEventArgumentID);//ajax中第二个参数是方法名称
        }
    }

    #region ajax调用的方法
    [AjaxPro.AjaxMethod()]
    public void ExecFunc(string funcName)
    {
        // "SelectItems" is the only name that dispatches; any other name does nothing. The bool
        // returned by SelectItems is dropped here.
        switch (funcName)
        {
            case "SelectItems":
                SelectItems();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 明细值变化
    /// <summary>
    /// Saves inline grid edits. Only the price and memo columns are written back, each keyed by the
    /// row's item_no; edits to other columns are not saved by this handler.
    /// </summary>
    protected void gvItemCls_CellEdit(object sender, GridViewCellEventArgs e)
    {
        #region 获取相应列值
        EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz model = new EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz();
        DataRow dr = e.CurrentRow;
        object cellValue = dr[e.ColumnName];
        string cellValueText = string.Empty;
        string colName = e.ColumnName.ToLower();
        #endregion

        #region 验证权限
        // CheckCellEdit always returns true, so this never cancels an edit.
        if (!CheckCellEdit())
        {
            e.Cancel = true;
            return;
        }
        #endregion

        switch (e.ColumnName.ToLower())
        {
            case "price":
                model.item_no = dr["item_no"].ToString();
                // The price text of the edited row is parsed with SIString.TryDec before
                // NewUpdatePrice is called.
                model.price = SIString.TryDec(dr["price"].ToString());
                objItemYZbll.NewUpdatePrice(model);
                break;
            case "memo":
                model.item_no = dr["item_no"].ToString();
                model.memo = dr["memo"].ToString();
                objItemYZbll.UpdateDesc(model);
                break;
        }

    }
    #endregion

    #region 绑定树的子节点
    protected void TVItem_clsno_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        // Runs when a node marked PopulateOnDemand is expanded.
        AddChilNode(e.Node);
    }

    /// <summary>
    /// Add chil node
    /// </summary>
    /// <param name="fnode"></param>
    private void AddChilNode(TreeNode fnode)
    {
        // To remove the fake child
        fnode.ChildNodes.Clear();
        // Children are cleared first, so populating the same node again does not add duplicate
        // nodes.
        DataTable childNode = objClsYZbll.SelectByParentNo(fnode.Value);
        TreeNode newNode;

        // Add child node
        foreach (DataRow row in childNode.Rows)
        {
            newNode = new TreeNode();
            // Node text is "[code]name" and the value is the bare code. For example, code "01" and
            // name "Food" give the text "[01]Food" and the value "01".
            newNode.Text = "[" + row["Item_clsno"].ToString().Trim() + "]" + row["Item_clsname"].ToString().Trim();
            newNode.Value = row["Item_clsno"].ToString().Trim();

            // Query if it has child node
            if (objClsYZbll.SelectByParentNo(newNode.Value).Rows.Count > 0)
            {
                // PopulateOnDemand is set to true so there is a link before the
                // node which allows the user to expand the node and populate it
                newNode.PopulateOnDemand = true;
            }

            fnode.ChildNodes.Add(newNode);
        }
    }

    /// <summary>
    ///  绑定树形菜单
    /// </summary>
    /// <param name="selNode"></param>
    private void BindTree(string selNode)
    {
        // Rebuilds the tree from scratch: one root node with an empty value, and the top-level
        // categories under it.
        TVItemType.Nodes.Clear();
        DataTable dt = objClsYZbll.SelectByParentNo("");
        bool isSel = false;
        // If the BLL returns null, the tree stays empty.
        if (dt != null)
        {
            TreeNode rootNode = new TreeNode("商品类别", "");
            rootNode.Expanded = true;
            TreeNode newNode;
            foreach (DataRow row in dt.Rows)
            {
                newNode = new TreeNode();
                newNode.Text = "[" + row["item_clsno"].ToString().Trim() + "]" + row["item_clsname"].ToString().Trim();
                newNode.Value = row["item_clsno"].ToString().Trim();
                if (objClsYZbll.SelectByParentNo(newNode.Value).Rows.Count > 0)
                {
                    newNode.PopulateOnDemand = true;
                }
                // The node is selected only on an exact code match with selNode.
                if (row["item_clsno"].ToString().Trim().Equals(selNode))
                {
                    newNode.Selected = true;
                    isSel = true;
                }
                rootNode.ChildNodes.Add(newNode);
                // Expands the top-level node whose code is a prefix of selNode. For example, with
                // selNode "0102", node "01" is expanded. Every caller here passes "", so no node
                // with a non-empty code is expanded.
                if (selNode.StartsWith(row["item_clsno"].ToString().Trim()))
                {
                    newNode.Expanded = true;
                }
                else
                {
                    newNode.Expanded = false;
                }
            }
            // The root node is selected when no top-level node matched selNode.
            rootNode.Selected = isSel ? false : true;
            TVItemType.Nodes.Add(rootNode);
        }
    }
    #endregion

    /// <summary>
    /// 产品类别绑定
    /// </summary>
    /// <param name="pageModel"></param>
    /// <returns></returns>
    public PagingBase ClsDataBind(PagingBase pageModel)
    {
        // Builds the grid query from three values: the trimmed keyword (the hint text counts as
        // empty), the category in hidClsNo, and the strQurey flag. It returns the paging model
        // filled by GetItemByID. The grid bind and the print handler both call it, so the printout
        // uses the same filter as the grid.
        string strValue = this.txtQuery.Text.Trim();
        string clsno = hidClsNo.Text;
        if (strValue == "关键字可输入编码、名称进行查询")
        { strValue = ""; }
        EVMETOR.ISHOP4.BLL.BDItemInfoYZBll bllItemYZ = new BDItemInfoYZBll();
        pageModel = bllItemYZ.GetItemByID(strValue, clsno, strQurey, pageModel);
        return pageModel;
    }

    /// <summary>
    /// 产品类别绑定
    /// </summary>
    /// <returns></returns>
    public DataTable ClsDataBind()
    {
        // Always returns null. Page_Load, its caller, ignores the result.
        DataTable dt = null;

        string strValue = this.txtQuery.Text.Trim();
        if (strValue == "关键字可输入编码、名称进行查询")
        { strValue = ""; }
        if (TVItemType.SelectedNode != null)
        {
            TVItemType.SelectedNode.Value.Trim();
        }
        return dt;
    }

    #region 验证权限
    protected bool CheckCellEdit()
    {
        // Always grants cell edits.
        return true;
    }
    #endregion

    #region 选择商品
    /// <summary>
    /// Adds base items to the local shop table under the category in hidClsNo. The item numbers
    /// arrive comma-separated in hidItemNO. Returns false when there is no input, no matching base
    /// rows, or an exception; otherwise returns true.
    /// </summary>
    protected bool SelectItems()
    {
        DataTable dt;
        YZApi.KDTApiKit apiExample;

        EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz model = new EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz();
        string itemno = hidItemNO.Text.Trim();
        string[] arrItemno = itemno.Split(',');
        List<string> arritem = new List<string>();

        // string.Split always returns at least one element, so only the IsNullOrEmpty test can
        // make this return.
        if (string.IsNullOrEmpty(itemno) || arrItemno.Length <= 0)
        {
            return false;
        }

        foreach (string s in arrItemno)
        {
            // Each number is wrapped in single quotes, with inner quotes doubled, to form list
            // items for GetItemFromBaseByID. For example, A1,B'2 becomes 'A1' and 'B''2'.
            arritem.Add("'" + s.Replace("'", "''") + "'");
        }

        dt = objItemYZbll.GetItemFromBaseByID(arritem);
        if (dt == null || dt.Rows.Count == 0)
        {
            return false;
        }

        try
        {
            apiExample = new YZApi.KDTApiKit(appID, appSecert);
            foreach (DataRow dr in dt.Rows)
            {
                // One model object is reused for every row. Each field is reassigned before Add,
                // so no values carry over from the previous row.
                model.item_no = dr["item_no"].ToString();
                model.item_name = dr["item_name"].ToString();
                model.item_rem = dr["item_rem"].ToString();
                model.item_size = dr["item_size"].ToString();
                model.price = SIString.TryDec(dr["sale_price"]);
                // orgi_price keeps the sale price as text, while price holds it as a decimal.
                model.orgi_price = dr["sale_price"].ToString();
                model.item_clsno = hidClsNo.Text;
                model.memo = dr["memo"].ToString();
                // Stock comes from GetStockQtyByRO with the fixed branch code "0000". The upload
                // handler uses the yz_branchno setting instead.
                model.stock_qty = SIString.TryDec( new PMSheetMasterBll().GetStockQtyByRO(dr["item_no"].ToString().Trim(), "0000"));

                // The duplicate check is per item and category. A duplicate raises an alert, and
                // the loop goes on with the remaining rows.
                if (!objItemYZbll.Exists(model.item_no, model.item_clsno))
                {
                    objItemYZbll.Add(model);
                }
                else
                {
                    Alert("添加失败，存在重复货号的商品", this.Page);
                }
            }
            gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            // An exception stops the loop, but rows added before it stay in the table.
            Alert("添加失败，请检查是否存在重复货号的商品", this.Page);
            return false;
        }
        return true;
    }
    #endregion

    #region 删除商品
    /// <summary>
    /// Deletes the ticked items. Items that have a remote id are deleted remotely first, and each
    /// local row is removed only after the remote delete succeeds.
    /// </summary>
    protected void btnDeleteItem_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }

        try
        {
            List<string> arrItems = new List<string>();
            string ids = hidSheet_No.Text;
            // Blank entries are dropped. For example, "A1, ,B2," becomes [A1, B2].
            string[] arr = ids.Split(',');
            foreach (string s in arr)
            {
                if (s.Trim() != "")
                {
                    arrItems.Add(s.Trim());
                }
            }

            if (arrItems.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(arrItems);

            //检验数据
            string saleItemNo = "";
            string bussItemNo = "";
            // Validation covers the whole batch. If any row has saleflag "0" (treated as listed)
            // or BussExists reports business records for it, the handler returns before anything
            // is deleted.
            foreach (DataRow row in dt.Rows)
            {
                if (row["saleflag"].ToString().ToLower() == "0")
                {
                    saleItemNo += row["item_no"].ToString().Trim() + ",";
                }

                if (objItemYZbll.BussExists(row["item_no"].ToString().Trim()))
                {
                    bussItemNo += row["item_no"].ToString().Trim() + ",";
                }
            }

            if (!string.IsNullOrEmpty(saleItemNo))
            { 
                // Removes the trailing comma before the list goes into the alert. For example,
                // "A1,B2," becomes "A1,B2".
                saleItemNo = saleItemNo.Substring(0,saleItemNo.Length-1);             
                Alert("商品[" + saleItemNo +"]是上架状态，不允许删除！", this.Page);
                return;
            }

            if (!string.IsNullOrEmpty(bussItemNo))
            {
                bussItemNo = bussItemNo.Substring(0, bussItemNo.Length - 1);  
                Alert("商品[" + bussItemNo + "]是已经存在业务，不允许删除！", this.Page);
                return;
            }

            YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
            string str = "";
            string errstr = "";
            foreach (DataRow row in dt.Rows)
            {
                // upflag "1" marks rows already uploaded, which carry a num_iid. Rows without that
                // flag exist only locally and are deleted locally at once.
                if (row["upflag"].ToString().Trim() == "1")
                {
                    Dictionary<string, string> sysParams = new Dictionary<string, string>();
                    sysParams.Add("num_iid", row["num_iid"].ToString());
                    string response = apiExample.post("kdt.item.delete", sysParams, null, "");
                    kdtResult result = apiExample.getResult(response, Server, row["item_no"].ToString() + " 商品删除");
                    // A call counts as failed when it returns Error, or when it returns OK but the
                    // response text does not contain ": true". errstr keeps only the last
                    // failure's response.
                    if (result.retType == ResultType.Error || (result.retType == ResultType.OK && !result.response.ToString().Contains(": true")))
                    {
                        // Failed numbers collect with a leading comma, which Substring(1) later
                        // removes. For example, ",A1,B2" becomes "A1,B2".
                        str = str + "," + row["item_no"].ToString().Trim();
                        errstr = result.response.ToString();
                    }
                    else
                    {
                        objItemYZbll.Delete(row["item_no"].ToString().Trim());
                    }
                }
                else
                {
                    objItemYZbll.Delete(row["item_no"].ToString().Trim());
                }
            }

            if (str == "")
            {
                Alert("商品删除成功！", this.Page);
            }
            else
            {
                Alert("商品[" + str.Substring(1) + "]删除失败！" + errstr, this.Page);
            }

            gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("删除失败！", this.Page);
        }
    }
    #endregion

    #region 商品上架
    /// <summary>
    /// Lists the ticked items on the remote shop. The whole batch is refused if any row already has
    /// saleflag "0" or was never uploaded (upflag is not "1").
    /// </summary>
    protected void btnGroup_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }

        try
        {

            List<string> arrItems = new List<string>();
            string ids = hidSheet_No.Text;
            string[] arr = ids.Split(',');
            foreach (string s in arr)
            {
                if (s.Trim() != "")
                {
                    arrItems.Add(s.Trim());
                }
            }

            if (arrItems.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(arrItems);

            //检验数据
            string saleItemNo = "";
            string noupinfo = "";
            foreach (DataRow row in dt.Rows)
            {

                if (row["saleflag"].ToString().ToLower() == "0")
                {
                    saleItemNo += row["item_no"].ToString().Trim() + ",";
                }

                if (row["upflag"].ToString().ToLower() != "1")
                {
                    noupinfo += row["item_no"].ToString().Trim() + ",";
                }
            }

            if (!string.IsNullOrEmpty(saleItemNo))
            { 
                saleItemNo = saleItemNo.Substring(0,saleItemNo.Length-1);             
                Alert("商品[" + saleItemNo +"]已经是上架状态，不允许重复上架！", this.Page);
                return;
            }

            if (!string.IsNullOrEmpty(noupinfo))
            {
                noupinfo = noupinfo.Substring(0, noupinfo.Length - 1);
                Alert("商品[" + noupinfo + "]未上传到有赞，不允许上架！", this.Page);
                return;
            }

            YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
            string str = "";
            string errstr = "";
            foreach (DataRow row in dt.Rows)
            {
                // After the checks above, every remaining row passes both tests in this loop.
                if (row["saleflag"].ToString().ToLower() != "0")
                {
                    if (row["upflag"].ToString().Trim() == "1")
                    {
                        Dictionary<string, string> sysParams = new Dictionary<string, string>();
                        sysParams.Add("num_iid", row["num_iid"].ToString());
                        sysParams.Add("fields", "num_iid");
                        // A listing call is made per row. On success, the local status is set to
                        // 0, the same saleflag value the checks above treat as listed.
                        string response = apiExample.post("kdt.item.update.listing", sysParams, null,"");
                        kdtResult result = apiExample.getResult(response, Server, row["item_no"].ToString().Trim() + " 商品上架");
                        // Only ResultType.Error counts as a failure here. Unlike delete, the
                        // response text is not checked.
                        if (result.retType == ResultType.Error)
                        {
                            str = str + "," + row["item_no"].ToString().Trim();
                            errstr = result.response.ToString(); 
                        }
                        else
                        {
                            objItemYZbll.UpdateItemStatus(row["item_no"].ToString().Trim(), 0);
                        }
                    }
                    else
                    {
                        str = str + "," + row["item_no"].ToString().Trim();
                    }
                }
            }

            if (str == "")
            {
                Alert("商品上架成功！", this.Page);
            }
            else
            {
                Alert("商品[" + str.Substring(1) + "]上架失败！"+ errstr, this.Page);
            }

            gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("商品上架失败！", this.Page);
        }
    }
    #endregion

    #region 商品下架
    /// <summary>
    /// Delists the ticked items. The batch is refused if any row has an empty saleflag or saleflag
    /// "1" (not listed, or already delisted), or was never uploaded.
    /// </summary>
    protected void btnUnder_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }

        try
        {

            List<string> arrItems = new List<string>();
            string ids = hidSheet_No.Text;
            string[] arr = ids.Split(',');
            foreach (string s in arr)
            {
                if (s.Trim() != "")
                {
                    arrItems.Add(s.Trim());
                }
            }

            if (arrItems.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(arrItems);

            //检验数据
            string saleItemNo = "";
            string noupinfo = "";
            foreach (DataRow row in dt.Rows)
            {

                // An empty saleflag counts as not listed, the same as "1".
                if ( string.IsNullOrEmpty(row["saleflag"].ToString().Trim()) || row["saleflag"].ToString().ToLower() == "1")
                {
                    saleItemNo += row["item_no"].ToString().Trim() + ",";
                }

                if (row["upflag"].ToString().ToLower() != "1")
                {
                    noupinfo += row["item_no"].ToString().Trim() + ",";
                }
            }

            if (!string.IsNullOrEmpty(saleItemNo))
            { 
                saleItemNo = saleItemNo.Substring(0,saleItemNo.Length-1);             
                Alert("商品[" + saleItemNo +"]未上架或已经是下架状态，不允许下架！", this.Page);
                return;
            }

            if (!string.IsNullOrEmpty(noupinfo))
            {
                noupinfo = noupinfo.Substring(0, noupinfo.Length - 1);
                Alert("商品[" + noupinfo + "]未上传到有赞，不允许下架！", this.Page);
                return;
            }

            YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
            string str = "";
            string errstr = "";
            foreach (DataRow row in dt.Rows)
            {
                // Only rows with saleflag set and not "1" reach the API. This matches the batch
                // check above.
                if (!string.IsNullOrEmpty(row["saleflag"].ToString()) 
                    && row["saleflag"].ToString().ToLower() != "1")
                {
                    if (row["upflag"].ToString().Trim() == "1")
                    {
                        Dictionary<string, string> sysParams = new Dictionary<string, string>();
                        sysParams.Add("num_iid", row["num_iid"].ToString());
                        sysParams.Add("fields", "num_iid");
                        string response = apiExample.post("kdt.item.update.delisting", sysParams, null, "");
                        kdtResult result = apiExample.getResult(response, Server, row["item_no"].ToString().Trim() + " 商品下架");
                        if (result.retType == ResultType.Error)
                        {
                            str = str + "," + row["item_no"].ToString().Trim();
                            errstr = result.response.ToString(); 
                        }
                        else
                        {
                            // A successful delist sets the local status to 1, which the check
                            // above treats as delisted.
                            objItemYZbll.UpdateItemStatus(row["item_no"].ToString().Trim(), 1);
                        }
                    }
                    else
                    {
                        str = str + "," + row["item_no"].ToString().Trim();
                    }
                }
            }

            if (str == "")
            {
                Alert("商品下架成功！", this.Page);
            }
            else
            {
                Alert("商品[" + str.Substring(1) + "]下架失败！" + errstr, this.Page);
            }

            gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("商品下架失败！", this.Page);
        }
    }
    #endregion

    #region 商品上传
    /// <summary>
    /// Uploads the ticked items that are not uploaded yet. Before any call, the batch is refused if
    /// any row already has upflag "1".
    /// </summary>
    protected void btnItemUp_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(hidSheet_No.Text.Trim()))
        {
            Alert("请先勾选商品！", this.Page);
            return;
        }

        try
        {
            List<string> arrItems = new List<string>();
            string ids = hidSheet_No.Text;
            string[] arr = ids.Split(',');
            foreach (string s in arr)
            {
                if (s.Trim() != "")
                {
                    arrItems.Add(s.Trim());
                }
            }

            if (arrItems.Count == 0)
            {
                Alert("商品编号不能为空！", this.Page);
                return;
            }
            DataTable dt = objItemYZbll.GetYZItemByID(arrItems);

            //检验数据
            string noupItemNo = "";
            // The stock branch comes from the yz_branchno setting, with a default when the setting
            // is not set.
            string branch_no = PubClass.GetSystemValue("yz_branchno", "000001");
            foreach (DataRow row in dt.Rows)
            {
                if (row["upflag"].ToString().ToLower() == "1")
                {
                    noupItemNo += row["item_no"].ToString().Trim() + ",";
                }
                // Stock is refreshed only in the in-memory DataTable. It goes to the API as
                // quantity and is not saved to the local table here.
                row["stock_qty"] = SIString.TryDec(new PMSheetMasterBll().GetStockQtyByRO(row["item_no"].ToString().Trim(), branch_no));

            }

            if (!string.IsNullOrEmpty(noupItemNo))
            { 
                noupItemNo = noupItemNo.Substring(0,noupItemNo.Length-1);             
                Alert("商品[" + noupItemNo +"]已经上传，不允许重复上传！", this.Page);
                return;
            }

            YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
            string str = "";
            foreach (DataRow row in dt.Rows)
            {
                Dictionary<string, string> sysParams = new Dictionary<string, string>();
                Dictionary<string, object> apiParams = new Dictionary<string, object>();
                sysParams.Clear();
                // The local category code is sent as cid and the item number as outer_id; the
                // download handler later matches on outer_id. price fills both price and
                // origin_price. The description is empty, and is_virtual and post_fee are "0".
                sysParams.Add("cid", row["item_clsno"].ToString().Trim());
                sysParams.Add("price", row["price"].ToString());
                sysParams.Add("title", row["item_name"].ToString().Trim());
                sysParams.Add("desc", "");
                sysParams.Add("is_virtual", "0");
                sysParams.Add("post_fee", "0");
                sysParams.Add("origin_price", row["price"].ToString());
                sysParams.Add("outer_id", row["item_no"].ToString().Trim());
                sysParams.Add("quantity", row["stock_qty"].ToString());
                sysParams.Add("fields", "num_iid");
                // Passes an empty apiParams dictionary and the field name images[].
                string response = apiExample.post("kdt.item.add", sysParams, apiParams, "images[]");
                kdtResult result = apiExample.getResult(response, Server, row["item_no"].ToString().Trim() + " 商品上传");
                if (result.retType == ResultType.Error)
                {
                    str = str + "," + row["item_no"].ToString().Trim();
                }
                else
                {
                    // On success, the response is parsed as ItemResult and the returned num_iid is
                    // saved through UploadIID. Listing, delisting and delete send that id later.
                    // If the item is missing, nothing is recorded and the row is not counted as
                    // failed.
                    EVMETOR.ISHOP4.MODEL.ItemResult weixinItems = JsonConvert.DeserializeObject<EVMETOR.ISHOP4.MODEL.ItemResult>(result.response.ToString());
                    if (weixinItems.item != null)
                    {
                        objItemYZbll.UploadIID(row["item_no"].ToString(), weixinItems.item.num_iid.ToString());
                    }
                }
            }

            if (str == "")
            {
                Alert("商品上传成功！", this.Page);
            }
            else
            {
                Alert("商品[" + str.Substring(1) + "]上传失败！", this.Page);
            }

            gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("上传失败！", this.Page);
        }
    }
    #endregion

    #region 商品下传
    /// <summary>
    /// Downloads the remote on-sale items and merges them into the local table by outer_id. Only
    /// the fields named in the fields parameter are requested.
    /// </summary>
    protected void btnItemCom_Click(object sender, EventArgs e)
    {
        YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
        Dictionary<string, string> sysParams = new Dictionary<string, string>();
        sysParams.Add("fields", "num_iid,title,origin_price,price,outer_id,num,desc,cid");
        string response = apiExample.get("kdt.items.onsale.get", sysParams);
        kdtResult result = apiExample.getResult(response, Server, "商品下传");
        if (result.retType == ResultType.Error)
        {
            Alert(result.response.ToString(), this.Page);
            return;
        }

        //更新有赞商品信息
        EVMETOR.ISHOP4.MODEL.ItemResult weixinItems = JsonConvert.DeserializeObject<EVMETOR.ISHOP4.MODEL.ItemResult>(result.response.ToString());
        // With no items returned, nothing is changed, the grid is not rebound and no message is
        // shown.
        if (weixinItems.items.Length > 0)
        {
            EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz model;
            foreach (YZItem rw in weixinItems.items)
            {
                model = new EVMETOR.ISHOP4.MODEL.t_bd_item_info_yz();
                model.item_no = rw.outer_id;
                model.num_iid = rw.num_iid;
                model.item_name = rw.title;
                model.item_clsno = rw.cid.ToString();
                //取商品名称首字母
                string tmp = PubClass.getZJMCode(rw.title);
                if (tmp.Length > 50)
                {
                    tmp = tmp.Substring(0, 50);
                }
                model.item_rem = tmp;
                model.orgi_price = rw.origin_price;
                model.price = rw.price;
                model.stock_qty = rw.num;
                // saleflag "0" is set because every item in this list came from the on-sale query.
                model.saleflag = "0";
                model.item_size = "";
                model.memo = "";
                // An existing non-empty outer_id updates its row; any other item is added. Items
                // with a blank outer_id are therefore always added as new rows.
                if (objItemYZbll.Exists(rw.outer_id) && rw.outer_id.Trim() != "")
                {
                    objItemYZbll.Update(model);
                }
                else
                {
                    objItemYZbll.Add(model);
                }
            }

            gvItemCls.DataTableBing();
            Alert("更新成功", this.Page);
        }
    }
    #endregion

    #region 商品批量价格上传
    /// <summary>
    /// Pushes the local price of each ticked item to the remote shop, one item at a time.
    /// </summary>
    protected void btnPriceCom_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(hidSheet_No.Text))
        {
            Alert("请先勾选一条记录！", this.Page);
            return;
        }

        try
        {
            YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
            // Becomes true when any call returns Error. It stays false only if every call
            // succeeded, and then the success message is shown.
            bool success = false;
            string ids = hidSheet_No.Text;
            string[] arr = ids.Split(',');
            foreach (string s in arr)
            {
                // Each entry is looked up separately. Entries with no local row are skipped
                // without counting as failures.
                DataTable dt = objItemYZbll.GetYZItemByID(s.Trim());
                if (dt.Rows.Count > 0)
                {
                    Dictionary<string, string> sysParams = new Dictionary<string, string>();
                    sysParams.Add("num_iid", dt.Rows[0]["num_iid"].ToString());
                    // The price is sent with two decimals in the current culture's N2 format. For
                    // example, 1234.5 becomes "1,234.50" under en-US.
                    sysParams.Add("price", SIString.TryDec(dt.Rows[0]["price"].ToString()).ToString("N2"));
                    sysParams.Add("fields", "num_iid");
                    string response = apiExample.post("kdt.item.update", sysParams, null, "");
                    kdtResult result = apiExample.getResult(response, Server, dt.Rows[0]["item_no"].ToString().Trim() + " 价格上传");
                    if (result.retType == ResultType.Error)
                    {
                        success = true;
                    }
                }
            }

            if (!success)
            {
                Alert("更新成功！", this.Page);
            }
            else
            {
                Alert("更新失败！", this.Page);
            }
        }
        catch
        {
            Alert("更新失败！", this.Page);
        }
    }
    #endregion

    #region 商品类别下传
    /// <summary>
    /// Replaces the local category table with the remote category list, then rebuilds the tree.
    /// </summary>
    protected void btnClassDown_Click(object sender, EventArgs e)
    {
        YZApi.KDTApiKit apiExample = new YZApi.KDTApiKit(appID, appSecert);
        Dictionary<string, string> sysParams = new Dictionary<string, string>();
        string response = apiExample.get("kdt.itemcategories.get", sysParams);
        kdtResult result = apiExample.getResult(response, Server, "类别下传");
        if (result.retType == ResultType.Error)
        {
            Alert(result.response.ToString(), this.Page);
            return;
        }

        //更新有赞类别信息
        try
        {
            EVMETOR.ISHOP4.MODEL.CategorieResult weixinItemsCls = JsonConvert.DeserializeObject<EVMETOR.ISHOP4.MODEL.CategorieResult>(result.response.ToString());
            // Local categories are deleted only when the remote list is non-empty. If an insert
            // fails after that, the categories deleted earlier stay deleted and the catch shows
            // the failure message.
            if (weixinItemsCls.categories.Length > 0)
            {
                objClsYZbll.DeleteList("");
                EVMETOR.ISHOP4.MODEL.t_bd_item_cls_yz model;
                EVMETOR.ISHOP4.MODEL.t_bd_item_cls_yz model1;
                // Two levels are read: each top category and its sub_categories. Both levels are
                // stored flat, linked by cls_parent, with is_parent mapped to "1" or "0".
                foreach (EVMETOR.ISHOP4.MODEL.YZCategorie rw in weixinItemsCls.categories)
                {
                    model = new EVMETOR.ISHOP4.MODEL.t_bd_item_cls_yz();
                    model.item_clsno = rw.cid;
                    model.item_clsname = rw.name;
                    model.is_parent = rw.is_parent ? "1" : "0";
                    model.cls_parent = rw.parent_cid;
                    objClsYZbll.Add(model);
                    if (rw.sub_categories.Length > 0)
                    {
                        foreach (EVMETOR.ISHOP4.MODEL.YZCategorie rw1 in rw.sub_categories)
                        {
                            model1 = new EVMETOR.ISHOP4.MODEL.t_bd_item_cls_yz();
                            model1.item_clsno = rw1.cid;
                            model1.item_clsname = rw1.name;
                            model1.is_parent = rw1.is_parent ? "1" : "0";
                            model1.cls_parent = rw1.parent_cid;
                            objClsYZbll.Add(model1);
                        }
                    }
                }
                // The tree is rebuilt from the new table, so the selection returns to the root.
                BindTree("");
                Alert("更新成功", this.Page);
            }
        }
        catch
        {
            Alert("更新失败！", this.Page);
        }
    }
    #endregion

    #region 列显示设置
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Opens the column-settings window for this menu with grid type 1, the same type
        // gvItemCls_Bind reads with GetSettings.
        string menuId = Request.QueryString["menuId"].ToString();
        int gridType = 1;
        BasePage.OpenColumnsSettingWindow(menuId, gridType, BasePage.GVar.OperId, gvItemCls, Page, this.btnQuery.ClientID, null);
    }
    #endregion

    #region 报表打印

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused when the grid has no rows.
        if (gvItemCls.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        // In demo or no-dongle mode, printing is allowed only when the print_demo_use setting is
        // "1".
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport qryControl = new CommReport();
        string menuid = Request.QueryString["MenuId"].ToString();
        string reportname = "BasicCode";

        Microsoft.Reporting.WebForms.ReportParameter rpInoperName = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", BasePage.GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter rpPrintTitle = new Microsoft.Reporting.WebForms.ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuid).Trim());
        Microsoft.Reporting.WebForms.ReportParameter rpSearchTime = new Microsoft.Reporting.WebForms.ReportParameter("searchTime", "");
        Microsoft.Reporting.WebForms.ReportParameter[] rptParams = new Microsoft.Reporting.WebForms.ReportParameter[3] { rpInoperName, rpPrintTitle, rpSearchTime };

        //获取数据
        EVMETOR.ISHOP4.MODEL.PagingBase Model1 = new EVMETOR.ISHOP4.MODEL.PagingBase();
        // GeAllData asks ClsDataBind for every matching row, not just the current page, using the
        // grid's current filter.
        Model1.GeAllData = true;

        qryControl.menuId = menuid;
        qryControl.listDf = gvItemCls.Columns;
        qryControl.rptParam = rptParams;
        qryControl.dtdata = ClsDataBind(Model1).ResultDt;
        // The report data and parameters go into the session under pintQryData before the report
        // window is opened.
        HttpContext.Current.Session["pintQryData"] = qryControl;

        // menuId is URL-encoded and then JavaScript-string-encoded, because it is placed inside a
        // quoted string in the startup script.
        ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportname + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuid)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);

    }
    #endregion

    #region 查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Sets the query flag so that this bind and every later bind pass strQurey to GetItemByID.
        strQurey = "1";
        gvItemCls.DataTableBing();
    }
    #endregion

    #region 选中节点
    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        // hidClsNo holds the category filter that ClsDataBind reads. It is cleared first and set
        // to the selected node's value only in the first branch. hidParentCls is filled in both
        // branches.
        hidClsNo.Text = "";
        if (TVItemType.SelectedNode.ChildNodes != null)
        {
            hidParentCls.Text = TVItemType.SelectedNode.Value; //选中点有子点时为父点为当前点
            hidClsNo.Text = TVItemType.SelectedNode.Value;   //暂存在隐藏域中选择的节点
        }
        else if (TVItemType.SelectedNode.Parent != null)
        {
            hidParentCls.Text = TVItemType.SelectedNode.Parent.Value;  //选中点无子点时父点为选中点的父点
        }

        // The grid goes back to the first page, so a new filter never opens on a page index past
        // its end.
        gvItemCls.CurrentPageIndex = 0;
        gvItemCls.DataTableBing();
    }
    #endregion

    #region GRIDVIEW Bind
    /// <summary>
    /// Loads the operator's column settings for grid type 1, takes the paging model from the grid,
    /// fills it through ClsDataBind and writes the result back to the grid.
    /// </summary>
    protected void gvItemCls_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, gvItemCls);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemCls);
        pageModel = ClsDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvItemCls);
    }
    #endregion

    #region 字符串Url编码
    /// <summary>
    /// Percent-encodes every UTF-8 byte, ASCII letters included, in lowercase hex. For example, "é"
    /// has the bytes C3 A9 and becomes "%c3%a9".
    /// </summary>
    public static string UrlEncode(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            sb.Append(@"%" + Convert.ToString(byStr[i], 16));
        }

        return (sb.ToString());
    }
    #endregion

    #region 下页按钮
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        // The next page index is the current index plus one. The lower bound of 0 is the only
        // bound applied here.
        int intPage = gvItemCls.CurrentPageIndex + 1;
        index = intPage;
        index = index < 0 ? 0 : index;
        gvItemCls.CurrentPageIndex = index;
        gvItemCls.DataTableBing();
    }

    #endregion

    #region 上页按钮
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        // At page 0 this gives -1, and the clamp below turns it back to 0.
        int intPage = gvItemCls.CurrentPageIndex - 1;
        index = intPage;
        index = index < 0 ? 0 : index;
        gvItemCls.CurrentPageIndex = index;
        gvItemCls.DataTableBing();
    }
    #endregion

}
