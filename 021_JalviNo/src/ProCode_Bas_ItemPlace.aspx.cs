/*
 * Runs the web page that maintains shelf and shelf-position records: a tree of branches and places
 * on the left, a paged grid of places on the right, plus add, edit, delete, print and spreadsheet
 * import. The tree is built lazily: BindTree adds only four-character head branches, and
 * TreeBindChildData fills each node on expand, choosing the next lookup by the length of the node
 * value. Selecting a node or running a keyword query sets strQurey and resets the grid, whose
 * binding goes through gvItemFabric_Bind into FabricDataBind. Every add, delete and tree entry is
 * gated by isOrNotRightWithItemPlace, which compares branch codes with the logged-in operator's
 * branch and area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;
using System.Configuration;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using System.Web.Services;
using PublicCode;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.eShop.PosModel.Models.PosInvManageModels.BindingModels;

public partial class ProCode_Bas_ItemPlace : BasePage
{
    private EVMETOR.ISHOP4.BLL.BDBranchInfoBll _bif = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
    BDItemPlaceBLL itemPlaceBll = new BDItemPlaceBLL();
    PCBranchPriceBll _pcb = new PCBranchPriceBll();
    CommReport objprint = new CommReport();

    /// <summary>
    /// The search mode is kept in this page's view state. The statics below are shared by every
    /// user and request in the application domain, so one user's selected branch or page index can
    /// be replaced by another user's request between postbacks.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static string branchNo = "";
    private static int index = 0;

    /// <summary>
    /// The text box's own hint text serves as a placeholder, so it is greyed while it still holds
    /// that text; the query methods treat the same text as an empty keyword.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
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
            if (Request.QueryString["menuId"] != null)
            {
                this.hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }
            // RunCheck receives hidClsNo's client id and can cancel the postback, so the server
            // handlers for modify and delete only run after the client check passes; delete also
            // asks for confirmation.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')){return false; } " +
                                " else if(!confirm('确认删除本条记录吗?')){return false;}else{} ");
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + this.btnQuery.ClientID + "').click();return false; }");
            TVItemType.Attributes.Add("onclick", "tree_cilck();");
            BindTree("");
            gvItemFabric.ResetEmptyData();
        }
        // Cleared on every request, so the selection value only reaches the client on requests
        // where node selection sets it again.
        this.hidTreeSelectedValue.Value = "";
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", Page);
    }

    /// <summary>
    /// Only four-character branch codes become first-level nodes; deeper levels are added on demand
    /// through TVItemType_OnTreeNodePopulate. With TradeType "1" the list is first narrowed to
    /// branches whose code starts with the login branch or whose branch_header equals it.
    /// </summary>
    private void BindTree(string selNode)
    {
        TVItemType.Nodes.Clear();
        TreeNode pnode = new TreeNode("");
        pnode.Text = "货架货位";
        pnode.Value = "";
        pnode.Expanded = true;
        DataTable dt = null;
        dt = _bif.Select("");
        if (GVar.TradeType == "1")
        {
            dt = new DataView(dt.Copy(), "branch_no like '" + GVar.LoginBranchNo + "%' or branch_header='" + GVar.LoginBranchNo + "'", "", DataViewRowState.CurrentRows).ToTable();
        }
        DataTable headBranchTable = new DataView(dt.Copy(), "LEN(branch_no)=4", "", DataViewRowState.CurrentRows).ToTable();
        for (int i = 0; i < headBranchTable.Rows.Count; i++)
        {
            TreeNode node = new TreeNode();
            node.Text = "[" + headBranchTable.Rows[i]["branch_no"].ToString() + "]" + headBranchTable.Rows[i]["branch_name"].ToString();
            node.Value = headBranchTable.Rows[i]["branch_no"].ToString();
            node.Expanded = false;
            string branchNo = headBranchTable.Rows[i]["branch_no"].ToString().Trim();
            string bAreaNo = headBranchTable.Rows[i]["branch_clsno"].ToString().Trim();
            // The branch's area code is passed so the area check compares area prefixes instead of
            // querying the database.
            if (isOrNotRightWithItemPlace(branchNo, bAreaNo))
            {
                if (headBranchTable.Rows[i]["has_child"].ToString().Trim() == "1")
                {
                    node.SelectAction = TreeNodeSelectAction.SelectExpand;
                    node.PopulateOnDemand = true;
                }
                pnode.ChildNodes.Add(node);
            }
        }
        TVItemType.Nodes.Add(pnode);
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        TreeBindChildData(e.Node);
    }

    /// <summary>
    /// Routes on the length of the node value: four characters loads child branches, six characters
    /// loads top-level places of that branch, and any other length loads places whose parent is
    /// this node. For example "0001" lists branches, "000101" lists its shelves, and a longer place
    /// code lists the positions under it.
    /// </summary>
    private void TreeBindChildData(TreeNode tn)
    {
        tn.ChildNodes.Clear();
        string branchNo = tn.Value;
        //是否有该门店权限
        if (!isOrNotRightWithItemPlace(branchNo))
        {
            return;
        }
        string cvalue = tn.Value;
        if (cvalue.Length == 4)
        {
            AddChilNode(tn, null, cvalue);
            return;
        }

        string bvalue = tn.Value;
        if (bvalue.Length == 6)
        {
            AddItemPlaceChilNode(tn, bvalue);
            return;
        }

        string avalue = tn.Value;
        AddItemChilNode(tn, avalue);
    }

    /// <summary>
    /// The dt argument is not read; children come from _bif.Select with the parent code, and only
    /// children flagged has_place "1" become expandable.
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, string parentbranch)
    {
        DataTable chilTable = _bif.Select(parentbranch);
        foreach (DataRow item in chilTable.Rows)
        {
            TreeNode node = new TreeNode();
            node.Text = "[" + item["branch_no"].ToString().Trim() + "]" + item["branch_name"].ToString().Trim();
            node.Value = item["branch_no"].ToString().Trim();
            node.Expanded = false;
            fnode.ChildNodes.Add(node);
            if (item["has_place"].ToString().Trim() == "1")
            {
                node.SelectAction = TreeNodeSelectAction.SelectExpand;
                node.PopulateOnDemand = true;
            }
        }
    }

    /// <summary>
    /// Returns true unless a rule denies access, and operator id 1001 skips every rule. An area
    /// operator logged into "0000" is checked by area: with no area argument, the first four
    /// characters of branchNo and the operator's area code go to ExistsBranchAreaNo; with one, the
    /// operator's area must be its prefix, e.g. "01" against "0103" passes. Any other area
    /// operator, and a non-area operator outside "0000" whose TradeType is not "1", must match the
    /// login branch in the first four characters of branchNo.
    /// </summary>
    public bool isOrNotRightWithItemPlace(string branchNo, string bAreaNo = "")
    {
        bool flag = true;
        string loginBranch = GVar.LoginBranchNo.Trim();
        string userId = GVar.OperId.Trim();
        bool isArea = GVar.IsAreaOper;
        string bAreaNo1 = GVar.CBranchAearNo;
        if (userId != "1001")
        {
            if (isArea)
            {
                if (loginBranch.Equals("0000"))
                {
                    if (string.IsNullOrEmpty(bAreaNo))
                    {
                        BDBranchInfoBll branchInfoBll = new BDBranchInfoBll();
                        //只截取门店头的四位，作用是查询连带查询的门店头下面的统仓门店
                        branchNo = branchNo.Substring(0, 4);
                        //根据门店头和大分类查询是否存在
                        var result = branchInfoBll.ExistsBranchAreaNo(branchNo, bAreaNo1);
                        return result;
                    }
                    else
                    {
                        // Substring on bAreaNo takes the operator area's length, so bAreaNo must
                        // be at least that long.
                        return bAreaNo1 == bAreaNo.Substring(0, bAreaNo1.Length);
                    }
                }
                else
                {
                    if (branchNo.Substring(0, 4) != loginBranch)
                    {
                        flag = false;
                    }
                }
            }
            else
            {
                if (!loginBranch.Equals("0000") && GVar.TradeType != "1")
                {
                    if (branchNo.Substring(0, 4) != loginBranch)
                    {
                        flag = false;
                    }
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// Rows with a parent_place are skipped so that only shelves directly under the branch appear;
    /// their sub-positions load when the shelf node is expanded.
    /// </summary>
    private void AddItemPlaceChilNode(TreeNode fnode, string parentbranch)
    {
        var chilTable = itemPlaceBll.SelectByBranchNo(parentbranch);
        TreeNode node;
        foreach (DataRow item in chilTable.Rows)
        {
            // 如果是第一层货架，父级货位空
            if (!String.IsNullOrEmpty(item["parent_place"].ToString().Trim()))
            {
                continue;
            }
            node = new TreeNode();
            node.Text = "[" + item["place_no"].ToString().Trim() + "]" + item["place_name"].ToString().Trim();
            node.Value = item["place_no"].ToString().Trim();
            node.Expanded = false;
            //如果门店长度一样且和父节点一样，则加载
            if (item["branch_no"].ToString().Trim().Length == parentbranch.Length && item["branch_no"].ToString().Substring(0, parentbranch.Length).Trim().Equals(parentbranch))
            {
                fnode.ChildNodes.Add(node);
                if (item["has_child"].ToString().Trim() == "1")
                {
                    node.SelectAction = TreeNodeSelectAction.SelectExpand;
                    node.PopulateOnDemand = true;
                }
            }

        }
    }

    /// <summary>
    /// 加载每层层数节点
    /// </summary>
    /// <param name="fnode"></param>
    /// <param name="parentplaceNo"></param>
    private void AddItemChilNode(TreeNode fnode, string parentplaceNo)
    {
        var chilTable = itemPlaceBll.SelectByParentPlace(parentplaceNo);
        TreeNode node;
        foreach (DataRow item in chilTable.Rows)
        {
            node = new TreeNode();
            node.Text = "[" + item["place_no"].ToString().Trim() + "]" + item["place_name"].ToString().Trim();
            node.Value = item["place_no"].ToString().Trim();
            node.Expanded = false;
            //如果父级货位长度一样且货位编码以父节点开头，则加载

            if (item["parent_place"].ToString().Trim().Length == parentplaceNo.Length && parentplaceNo.Equals(item["place_no"].ToString().Substring(0, parentplaceNo.Length).Trim()))
            {
                fnode.ChildNodes.Add(node);
                if (item["has_child"].ToString().Trim() == "1")
                {
                    node.SelectAction = TreeNodeSelectAction.SelectExpand;
                    node.PopulateOnDemand = true;
                }
            }
        }
    }

    /// <summary>
    /// Goes back to the first page before rebinding so a new filter never lands on a page index
    /// past the end of a shorter result.
    /// </summary>
    public void SetData()
    {
        this.gvItemFabric.CurrentPageIndex = 0;
        this.gvItemFabric.DataTableBing();
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The root node has no branch; its value is forced to empty so FabricDataBind falls into
        // the branch query with an empty code.
        if (TVItemType.SelectedNode.Text == "货架货位")
        {
            branchNo = "";
            TVItemType.SelectedNode.Value = "";
        }
        else
        {
            branchNo = TVItemType.SelectedValue.Trim();
        }
        hidParent.Text = branchNo;
        // Sends the selected value and text back as "value,text" in one hidden field.
        hidTreeSelectedValue.Value = TVItemType.SelectedNode.Value.Trim() + "," + TVItemType.SelectedNode.Text.Trim();
        // "0" means tree mode: FabricDataBind then filters by hidParent instead of the keyword
        // box.
        strQurey = "0";
        SetData();
    }

    //删除
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // hidClsNo holds the place code picked on the client; the permission check uses its first
        // four characters as the branch.
        string placeNo = hidClsNo.Text.Trim();
        if (!isOrNotRightWithItemPlace(placeNo))
        {
            Alert("当前登录用户只有对登录所在的门店有删除功能！", Page);
            return;
        }
        #region 再次检验删除的货架货位如果是上层货位，则必须确保该货位已无下级货位或该货位已无陈列信息，否则，不允许删除
        // A place is deleted only when it has no child positions and no stock display rows; either
        // kind of dependent row blocks the delete.
        DataTable dt = itemPlaceBll.SelectAllItemPlaceByParentPlace(placeNo);
        DataTable dtThing = itemPlaceBll.SelectImStockInfo(placeNo);
        if (dt.Rows.Count > 0 || dtThing.Rows.Count > 0)
        {
            Alert("货架货位下已有下级信息（包含已设置的商品陈列信息），则不能删除！", Page);
            return;
        }
        #endregion
        int i = itemPlaceBll.Delete(placeNo);
        if (i > 0)
        {
            Alert("删除成功！", Page);
            this.hidTreeSelectedValue.Value = "";
        }
        else
        {
            Alert("删除失败！", Page);
        }
        // The tree is rebuilt from scratch, collapsing expanded nodes, so the deleted place no
        // longer shows.
        BindTree(this.hidParent.Text.Trim());
        //根据当前父亲节点下的门店结构信息
        SetData();
        this.hidClsNo.Text = "";
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Accepted selections have values of 5 to 11 characters: a head branch (4) or shorter is
        // rejected as no warehouse chosen, and 12 or more is rejected because places are limited
        // to three levels below the branch.
        if (TVItemType.SelectedNode == null || TVItemType.SelectedValue.ToString().Trim().Length <= 4)
        {
            Alert("请选择添加仓库和货架！", Page);
            return;
        }

        if (TVItemType.SelectedNode != null && TVItemType.SelectedValue.ToString().Trim().Length >= 12)
        {
            Alert("货架货位只能三级！", Page);
            return;
        }
        if (!isOrNotRightWithItemPlace(TVItemType.SelectedValue.ToString()))
        {
            Alert("当前登录用户只有对登录所在的门店有新增功能！", Page);
            return;
        }

        string strOpenValue = "var iWidth=600;var iHeight=300;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The dialog gets the selected node's value and text as the parent, and btnRefresh's
        // client id as Refreshid; the random filter value makes every dialog URL distinct so a
        // cached page is not reused.
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + strOpenValue +
          " window.showModalDialog('ItemPlaceDetail.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) +
         "&type=" + HttpUtility.UrlEncode(TVItemType.SelectedValue) + "&Refreshid=" + this.btnRefresh.ClientID + "&value=" + HttpUtility.UrlEncode(TVItemType.SelectedNode.Text) + "&filter='+Math.random(), window, 'dialogHeight=300px; dialogWidth=600px; title=货架货位新增; center=yes; scroll=no; resizable=no; status=no');" +
      "</script>", false);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Stores the current grid page index in the shared static index.
        index = gvItemFabric.CurrentPageIndex;
        string strOpenValue = "var iWidth=600;var iHeight=300;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", "<script> " + strOpenValue +
            "window.showModalDialog('ItemPlaceDetail.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) +
           "&place_no=" + HttpUtility.UrlEncode(hidClsNo.Text.ToString().Trim()) + "&Refreshid=" + this.btnRefresh.ClientID +
          "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改门店; center=yes; scroll=no; resizable=no; status=no');" +
       "</script>", false);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // In demo or no-dongle mode printing is refused unless the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {//该系统值开关，勿动
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport bll = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        ReportParameter para1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter para2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter para3 = new ReportParameter("searchTime", "");
        ReportParameter[] arrParam = new ReportParameter[] { para1, para2, para3 };
        EVMETOR.ISHOP4.MODEL.PagingBase _pasing = new EVMETOR.ISHOP4.MODEL.PagingBase();
        // GeAllData asks FabricDataBind for every matching row rather than one page, so the
        // printout is not limited to the visible page.
        _pasing.GeAllData = true;
        bll.menuId = menuId;
        bll.listDf = gvItemFabric.Columns;
        bll.rptParam = arrParam;
        bll.dtdata = FabricDataBind(_pasing).ResultDt;
        // The rows are parked in session as JSON; the client Print() script runs after the
        // postback, and GetPrintObj returns this session value.
        Session["ProCode_Bas_ItemPlace.PrintObj"] = bll.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>Print()</script>", false);


    }

    [WebMethod(EnableSession = true)]
    public static Object GetPrintObj()
    {
        return HttpContext.Current.Session["ProCode_Bas_ItemPlace.PrintObj"];
    }


    #region 数据源
    public EVMETOR.ISHOP4.MODEL.PagingBase FabricDataBind(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        string branchNo1 = string.Empty;
        // strQurey "1" is keyword mode, where the box text is the filter; otherwise the filter is
        // hidParent, set by tree selection, and stays empty when no node is selected.
        if (strQurey == "1")
        {
            if (this.txtQuery.Text != "关键字可输入编码、名称进行查询")
            {
                branchNo1 = txtQuery.Text.Trim();
            }
            else
            {
                branchNo1 = "";
            }
        }
        else
        {
            if (TVItemType.SelectedNode != null)
            {
                branchNo1 = hidParent.Text;
            }
        }


        string loginBranchNo = GVar.LoginBranchNo.Trim();
        string bAreaNo = GVar.CBranchAearNo;
        bool isArea = GVar.IsAreaOper;//区域控制权限生效, TRUE,不生效,FALSE
        string userId = GVar.OperId;//当前登录用户
        if (strQurey == "1")
        {
            //按关键字查询
            pageModel = itemPlaceBll.GetPlaceByID(branchNo1, strQurey, loginBranchNo, userId, isArea, bAreaNo, GVar.TradeType, pageModel);
        }
        else
        {
            //编码长度大于6位时为货架货位，查询其下级货位
            if (!String.IsNullOrEmpty(branchNo1) && branchNo1.Length > 6)
            {
                //查询货架货位
                pageModel = itemPlaceBll.GetPlaceByID(branchNo1, strQurey, loginBranchNo, userId, isArea, bAreaNo, GVar.TradeType, pageModel);
            }
            else
            {
                //查询门店
                pageModel = itemPlaceBll.GetPlaceByBranchNo(branchNo1, strQurey, loginBranchNo, userId, isArea, bAreaNo, GVar.TradeType, pageModel);
            }
        }
        return pageModel;
    }
    #endregion


    //查询
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Stores the keyword in the shared branchNo and switches to keyword mode; FabricDataBind
        // itself reads the text box again.
        if (this.txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            branchNo = "";
        }
        else
        {
            branchNo = this.txtQuery.Text.Trim();
        }
        strQurey = "1";
        SetData();
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }

    //列显示自定义
    public void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();//题头菜单号
        int isOrNotContainPageIndex = 1;//1表示第一个GridView包含冻结列
        OpenColumnsSettingWindow(menuId, isOrNotContainPageIndex, GVar.OperId, this.gvItemFabric, this.Page, this.btnRefresh.ClientID, "ItemPlace");
    }

    protected void hidBtn_Click(object sender, EventArgs e)
    {
        BindTree(this.hidParent.Text.Trim());
        SetData();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string fileName = hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", Page);
            return;
        }

        UploadAndImportFile(fileName, "fileUploadItemNo");
    }

    /// <summary>
    /// Saves the uploaded sheet under a timestamped name, reads it into a table and converts rows
    /// into place records. Rows then pass through three filters before a single BatchInsert: place
    /// codes already known to FindPlaceNosWithNos are dropped, unknown branches are dropped, and
    /// rows naming a parent not returned by that lookup are dropped. Any exception is reported
    /// through an alert with the exception text.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {

        try
        {
            //1.上传文件
            string strPath = string.Empty;
            try
            {
                // Takes the third ';'-separated segment of the ChartImageHandler setting and drops
                // its first four characters; a missing key, fewer segments or a shorter segment
                // throws and ends the import with a configuration alert.
                strPath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));//获取文件的保存的地址
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }

            if (!Directory.Exists(strPath))//判断是否存在文件夹 如果不存在创建
            {
                Directory.CreateDirectory(strPath);
            }
            string fileOriginalName = Path.GetFileNameWithoutExtension(fileName);//文件原始名称
            string extendName = Path.GetExtension(fileName);//后缀名
            string uploadFileName = string.Format("{0}{1}{2}", fileOriginalName, DateTime.Now.ToString("yyyyMMddhhmmss"), extendName);
            string saveFilePath = Path.Combine(strPath, uploadFileName);

            if (File.Exists(saveFilePath))
            {
                File.Delete(saveFilePath);
            }

            // The extension is checked only after the path is built, so nothing is written for
            // other file types.
            if (!extendName.ToUpper().Equals(".XLS") && !extendName.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入xls文件", Page);
                return;
            }

            if (strUploadType.Equals("fileUploadItemNo"))//上传商品货号
            {
                fileUploadItemNo.PostedFile.SaveAs(saveFilePath);
            }

            DataTable filedt = new DataTable();
            if (extendName.ToUpper().Equals(".XLS") || extendName.ToUpper().Equals(".XLSX"))
            {
                filedt = ExcelHelper.GetDataTable(saveFilePath, false);//excel读到datatable中的
            }

            if (filedt.Rows.Count == 0)
            {
                Alert("导入的数据为空，请重新导入！", Page);
                return;
            }
            List<dynamic> dtJson = filedt.ToList<dynamic>();
            // Clears the grid's current source rows before the import; the grid is rebound only
            // after a successful insert.
            gvItemFabric.DtSource.Rows.Clear();

            List<t_bd_item_place> itemlist = new List<t_bd_item_place>();
            foreach (dynamic item in dtJson)
            {
                string place_no = string.Empty;
                string place_name = string.Empty;
                string parent_place = string.Empty;
                string place_desc = string.Empty;
                string branch_no = string.Empty;

                JObject job = item as JObject;

                //C0 即对应branch_no字段，C1对应place_no字段，C2对应place_name字段，C3对应parent_place字段，C4对应place_desc字段
                if (!String.IsNullOrEmpty(item["C0"].ToString()))
                {
                    branch_no = item["C0"].ToString().Trim();

                    JProperty C1 = job.Property("C1");
                    if (C1 != null)
                    {
                        place_no = C1.Value.ToString().Trim();
                    }
                    JProperty C2 = job.Property("C2");
                    if (C2 != null)
                    {
                        place_name = C2.Value.ToString().Trim();
                    }
                    JProperty C3 = job.Property("C3");
                    if (C3 != null)
                    {
                        parent_place = C3.Value.ToString().Trim();
                    }
                    JProperty C4 = job.Property("C4");
                    if (C4 != null)
                    {
                        place_desc = C4.Value.ToString().Trim();
                    }
                    if (String.IsNullOrWhiteSpace(place_no) || String.IsNullOrWhiteSpace(branch_no) || String.IsNullOrWhiteSpace(place_name)) continue;
                    // Stored place codes are the parent's code, or the branch code when there is
                    // no parent, followed by the sheet's code. For example branch "000101" with
                    // code "01" gives "00010101", and parent "00010101" with code "02" gives
                    // "0001010102".
                    place_no = (String.IsNullOrWhiteSpace(parent_place) ? branch_no ?? "" : parent_place) + (place_no ?? "");

                    t_bd_item_place itemObj = new t_bd_item_place();
                    itemObj.status = "0";
                    itemObj.branch_no = branch_no;
                    itemObj.place_no = place_no;
                    itemObj.place_name = place_name;
                    itemObj.parent_place = parent_place;
                    itemObj.place_desc = place_desc;

                    itemlist.Add(itemObj);
                }
            }
            if (itemlist != null && itemlist.Count > 0)
            {
                // Keeps the first row for each place_no: a row survives only when FindIndex finds
                // its own position, so later duplicates from the sheet are dropped.
                itemlist = itemlist.Where((x, i) => itemlist.FindIndex(z => z.place_no == x.place_no) == i).ToList();
            }

            #region 验证
            // 查询条件判断
            // 判断重复货架货位是否存在（已存在数据）
            // 判断门店是否存在
            // 判断父级货位是否存在

            if (itemlist != null && itemlist.Count > 0)
            {
                var repeatList = itemPlaceBll.FindPlaceNosWithNos(itemlist.Where(p => !String.IsNullOrWhiteSpace(p.place_no)).Select(p => p.place_no).Distinct().ToArray());
                if (repeatList != null && repeatList.Count > 0)
                {
                    itemlist = itemlist.Where(p => !repeatList.Contains(p.place_no)).ToList();
                }
            }
            if (itemlist != null && itemlist.Count > 0)
            {
                BDBranchInfoBll bllBranch = new BDBranchInfoBll();
                var repeatList = bllBranch.SelectBranchNoByBranchNo(itemlist.Where(p => !String.IsNullOrWhiteSpace(p.branch_no)).Select(p => p.branch_no).Distinct().ToArray());
                // If none of the branches are found, every row is discarded.
                if (repeatList == null || repeatList.Count <= 0)
                {
                    itemlist = new List<t_bd_item_place>();
                }
                else
                {
                    itemlist = itemlist.Where(p => repeatList.Contains(p.branch_no)).ToList();
                }
            }
            if (itemlist != null && itemlist.Count > 0)
            {
                // The parent lookup runs only when some row names a parent; rows without one
                // always pass this filter.
                if (itemlist.Any(p => !String.IsNullOrWhiteSpace(p.parent_place)))
                {
                    var repeatList = itemPlaceBll.FindPlaceNosWithNos(itemlist.Where(p => !String.IsNullOrWhiteSpace(p.parent_place)).Select(p => p.parent_place).Distinct().ToArray());
                    if (repeatList != null && repeatList.Count > 0)
                    {
                        itemlist = itemlist.Where(p => String.IsNullOrWhiteSpace(p.parent_place) || repeatList.Contains(p.parent_place)).ToList();
                    }
                    else
                    {
                        itemlist = itemlist.Where(p => String.IsNullOrWhiteSpace(p.parent_place)).ToList();
                    }
                }
            }
            if (itemlist == null || itemlist.Count <= 0)
            {
                Alert("过滤数据后表格无有效数据", Page);
                return;
            }
            #endregion


            // A result of zero or less is treated as failure and the saved file is left in place.
            if (itemPlaceBll.BatchInsert(itemlist) <= 0)
            {
                Alert("导入失败！", Page);
                return;
            }
            gvItemFabric.DataTableBing();
            if (File.Exists(saveFilePath))
            {
                File.Delete(saveFilePath);
            }
            Alert("导入完成,系统将自动过滤无效数据", Page);
        }
        catch (Exception ex)
        {
            Alert(ex.ToString(), Page);
        }
    }



    /// <summary>
    /// Order matters: column settings must be loaded before the paging model is read from the grid,
    /// and the model returned by FabricDataBind is written back so page count and titles match the
    /// result.
    /// </summary>
    public void gvItemFabric_Bind()
    {
        //1.加载列信息
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);

        //2.获取分页及查询实体信息
        EVMETOR.ISHOP4.MODEL.PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        //3.调用绑定数据方法
        pageModel = FabricDataBind(pageModel);//客户端操作结束调用数据源绑定的方法

        //4.根据绑定后的查询实体信息为分页和标题赋值
        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);

    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //链接过去
            string strOpenValue = "var iWidth=600;var iHeight=300;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;" +
                        "\r\n                        window.showModalDialog('ItemPlaceDetail.aspx?menuId=" + HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString()) + "&place_no="
                        + HttpUtility.UrlEncode((e.Row.DataItem as DataRowView)["place_no"].ToString().Trim()) + "&Refreshid=" + this.btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=修改货架货位; center=yes; scroll=no; resizable=no; status=no');";
            // GetColIndex returns a negative value when the place_no column is not shown, and then
            // no link is set. The cell's first control is cast to HyperLink, and its URL is a
            // javascript: link whose script is escaped with Uri.EscapeDataString so quotes and
            // spaces survive in the href.
            int RowNumIndexInt = gvItemFabric.GetColIndex("place_no");
            if (RowNumIndexInt >= 0)
            {
                ((HyperLink)e.Row.Cells[RowNumIndexInt].Controls[0]).NavigateUrl = "javascript:" + Uri.EscapeDataString(strOpenValue);
                ((HyperLink)e.Row.Cells[RowNumIndexInt].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[RowNumIndexInt].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[RowNumIndexInt].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
}
