/*
 * Lets a user pick a branch from a tree, search mixed-sale items in a paged grid (gvSheetQuery)
 * and then view, edit, copy or recalculate the component items of the chosen main item in a second
 * grid (gvStandard). The first load sets the number format and a default date range, binds the
 * query grid, builds the branch tree and loads the component grid. Later postbacks go through
 * button handlers that check the selected tree node and hidSheet_No, call the item-element BLL and
 * reload gvStandard through btnSelectRow_Click. The branch filter, search keyword and number
 * format live in ViewState so they survive postbacks. Saving arrives as a btnSave postback whose
 * argument is SaveSheet, after the client has written the edited rows as JSON into hidDetailData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Common;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.WebControl;
using EVMETOR.WebControlNew;

/// <summary>
/// Page class; the component grid's data lives in gvStandard.DtSource between postbacks and is
/// rebuilt from the BLL whenever btnSelectRow_Click runs.
/// </summary>
public class ProCode_Bas_ItemElementSet : BasePage
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected System.Web.UI.WebControls.TreeView TVItemType;
    protected System.Web.UI.HtmlControls.HtmlButton btnQuery;
    protected System.Web.UI.HtmlControls.HtmlButton btnSave;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected System.Web.UI.WebControls.TextBox hidOpenUrl;
    protected System.Web.UI.WebControls.TextBox hidSheet_No;
    protected System.Web.UI.WebControls.TextBox hidApprove_Flag;
    protected System.Web.UI.WebControls.TextBox hidOrder_Status;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidDetailData;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidSysParams;
    protected System.Web.UI.WebControls.TextBox txtQuery;
    protected System.Web.UI.WebControls.Button btnINQuery;
    protected System.Web.UI.WebControls.TextBox txtBranchNo;
    protected System.Web.UI.WebControls.Button btnSetCompose;
    protected Controls_UCCalendar ucOperDate;
    protected System.Web.UI.WebControls.Button btnReSet;
    protected System.Web.UI.WebControls.Image Image4;
    protected EVMETOR.WebControl.GridViewEx gvSheetQuery;
    protected System.Web.UI.UpdatePanel UpdatePanel2;
    protected System.Web.UI.WebControls.Image Image2;
    protected System.Web.UI.WebControls.Button ImgDeleteRow;
    protected EVMETOR.WebControl.GridViewEx gvStandard;
    protected System.Web.UI.WebControls.Button btnSelectRow;
    protected System.Web.UI.WebControls.HiddenField HSelectID;

    /// <summary>
    /// 查询条件
    /// </summary>
    private string BranchNo { get { return (string)ViewState["BranchNo"] ?? ""; } set { ViewState["BranchNo"] = value; } }
    /// <summary>
    /// Both values sit in ViewState so they survive postbacks; itemNo is the search keyword used by
    /// DataBindGridView, BranchNo is the branch chosen in the tree, with "" or "ALL" meaning every
    /// branch.
    /// </summary>
    private string itemNo { get { return (string)ViewState["itemNo"] ?? ""; } set { ViewState["itemNo"] = value; } }

    /// <summary>
    /// Number format string for the page; it falls back to "0.00" until Page_Load has stored
    /// GVar.NumberFormat on the first request.
    /// </summary>
    public string NumFomater
    {
        get
        {
            if (ViewState["NumFomater"] == null)
            {
                return "0.00";
            }
            else
            {
                return ViewState["NumFomater"].ToString();
            }
        }
    }

    private BDBranchInfoBll _bif = new BDBranchInfoBll();
    BDItemElementBll _objItemElementBll = new BDItemElementBll();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// 打印报表
    /// </summary>
    private CommReport objprint = new CommReport();
    /// <summary>
    /// 初始化加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Read on every request, with spaces stripped; "版本错误" is used when the system value is
        // absent.
        ver = CommonBLL.GetSystemValue("DataBase_Version", "版本错误").Replace(" ", "");
        if (!Page.IsPostBack)
        {
            // An empty global format also maps to "0.00", so NumFomater never yields an empty
            // format.
            ViewState["NumFomater"] = GVar.NumberFormat == "" ? "0.00" : GVar.NumberFormat;
            // The default recalculation range runs from one month ago to today, both as
            // yyyy-MM-dd, and btnReSet_Click passes it to the BLL.
            ucOperDate.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
            ucOperDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            btnQuery_Click(sender, e);
            // The tree is built after the query grid is bound, so at that moment no tree node is
            // selected yet. btnSelectRow_Click then reads the [ALL] node that BindTree marks
            // selected for headquarters logins.
            BindTree("");
            btnSelectRow_Click(null, null);
        }
        // The postback source and argument are read from the request parameters named by
        // postEventSourceID and postEventArgumentID, so a client script can trigger a save without
        // a server-side click handler.
        string sControl = this.Request.Params.Get(postEventSourceID);
        string sParam = this.Request.Params.Get(postEventArgumentID);
        if (sControl == "btnSave" && !string.IsNullOrEmpty(sParam))
        {
            string msg = string.Empty;
            if (sParam == "SaveSheet")
            {
                SaveSheet(ref msg);
                BasePage.Alert(msg, Page);
            }
        }
        // The client scripts below are registered on every request, including partial postbacks,
        // so the div heights, header and footer sum row are set up again after each refresh.
        gvStandard.Focus();
        BasePage.RegisterJs2("divHegith", "SetDivHegithByCompose(5,'QueryWhere','SheetDetailDiv');", Page);
        BasePage.RegisterJs("SetDivTreeHeightIn5();", Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvSheetQuery', 'SheetDetailDiv')", Page);//设置表头
        BasePage.RegisterJs2("setSumRow", "SetFooterSum();", Page);//增加合计行
    }

    /// <summary>
    /// 查询商品
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="E"></param>
    protected void btnQuery_Click(object Sender, EventArgs E)
    {
        // When the box still shows its placeholder hint, the search is unfiltered.
        if (txtQuery.Text == "关键字可输入编码、名称、自编码进行查询")
        {
            itemNo = "";
        }
        else
        {
            itemNo = txtQuery.Text.Trim();
        }
        // The grid jumps back to the first page so a narrower result never leaves the grid on a
        // page past its end.
        gvSheetQuery.CurrentPageIndex = 0;
        gvSheetQuery.DataTableBing();
    }

    #region PrepareDetailDataBeforeSave 将JSON的数据转换到数据源并刷新表格
    /// <summary>
    /// 将JSON的数据转换到数据源并刷新表格
    /// </summary>
    private void PrepareDetailDataBeforeSave()
    {
        // Backslashes become forward slashes before parsing, so a backslash typed in a cell cannot
        // act as a JSON escape.
        string sDetailData = hidDetailData.Value.Replace("\\", "/");
        if (string.IsNullOrEmpty(sDetailData))
        {
            return;
        }

        JavaScriptSerializer oSerializer = new JavaScriptSerializer();
        IList<ItemJsonData> ItemJsonDataList = oSerializer.Deserialize<IList<ItemJsonData>>(sDetailData);    //转换Json数据
        if (ItemJsonDataList.Count > 0)
        {
            // Row indexes in the JSON are zero-based and may have gaps. Every index from 0 to the
            // maximum produces one new DataRow, even an index with no entries.
            int MaxRowIndex = ItemJsonDataList.Max(p => p.rowIndex);
            //首先将数据源中的删除标志置为空
            GridViewEx gv = gvStandard;
            // The deletion flag column defaults to item_no when none is set; a grid without that
            // column cannot be merged.
            if (string.IsNullOrEmpty(gv.DeleteFlagColName))
            {
                if (gv.CheckExistsColName("item_no"))
                {
                    gv.DeleteFlagColName = "item_no";
                }
                else
                {
                    throw new ArgumentNullException("请为GridViewEx设置DeleteFlagColName!");
                }
            }
            else
            {
                if (!gv.CheckExistsColName(gv.DeleteFlagColName))
                {
                    throw new ArgumentNullException("请为GridViewEx设置DeleteFlagColName!");
                }
            }

            // When the flag column is item_no, blanking it here makes every row that existed
            // before the merge look empty. SaveSheet's cleanup then drops those rows, so only the
            // rows sent in the JSON remain.
            foreach (DataRow row in gv.DtSource.Rows)
            {
                row[gv.DeleteFlagColName] = "";
            }
            //将数据源初始化/更新数据
            for (int i = 0; i <= MaxRowIndex; i++)
            {
                // Example: entries {rowIndex 0, item_no "1001"}, {rowIndex 0, item_qty "2"} and
                // {rowIndex 2, item_no "1002"} give MaxRowIndex 2 and three appended rows. Row 1
                // stays blank and is removed later.
                IEnumerable<ItemJsonData> rows = ItemJsonDataList.Where(p => p.rowIndex == i);
                DataRow row = gv.DtSource.NewRow();
                foreach (ItemJsonData col in rows)
                {
                    // JSON fields with no matching DataTable column are ignored. The grid column's
                    // GlobalFormat decides how the text is stored.
                    if (gv.DtSource.Columns.Contains(col.colName))
                    {
                        IDataField detailCol = gv.Columns[gv.GetColIndex(col.colName)] as IDataField;
                        switch (detailCol.GlobalFormat)
                        {
                            case GlobalFormatType.String:
                                row[col.colName] = col.value;
                                break;
                            case GlobalFormatType.Integer:
                            case GlobalFormatType.Decimal:
                                // An empty integer or decimal value moves on to the next field and
                                // leaves the cell at its default; it is not written as an empty
                                // string.
                                if (string.IsNullOrEmpty(col.value))
                                {
                                    continue;
                                }
                                row[col.colName] = col.value;
                                break;
                            case GlobalFormatType.Qty:
                            case GlobalFormatType.Price:
                            case GlobalFormatType.Rate:
                            case GlobalFormatType.Money:
                                // Quantity, price, rate and money text goes through
                                // SIString.TryDec before it is stored.
                                row[col.colName] = SIString.TryDec(col.value);
                                break;
                            default:
                                break;
                        }
                    }
                }
                gv.DtSource.Rows.Add(row);
            }
            // Marks the grid data as changed after the merge.
            gv.IsChange = true;
        }
    }
    #endregion

    #region 保存
    protected bool SaveSheet(ref string retMsg)
    {
        // The tree root "分店(仓库)" has an empty value, so it counts as no branch selected.
        if (null == TVItemType.SelectedNode || TVItemType.SelectedNode.Value == "")
        {
            BasePage.Alert("请选择机构", Page);
            return false;
        }
        if (hidSheet_No.Text.Trim() == "")
        {
            BasePage.Alert("请选择主商品", Page);
            return false;
        }
        bool flag = false;
        // The merge must run before the blank-row cleanup, because it adds the client's rows and
        // blanks the flag column on existing rows.
        PrepareDetailDataBeforeSave();
        try
        {
            for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
            {
                // flag records whether at least one row has an item number; rows without one are
                // removed in the same pass.
                if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() != "")
                {
                    flag = true;
                }
                if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
                {
                    gvStandard.DtSource.Rows.RemoveAt(i);
                    // Stepping back one index makes the loop look again at the row that moved into
                    // the removed row's place.
                    i--;
                }
            }
            if (!flag)
            {
                BasePage.Alert("选择主商品的成分商品不存在！", Page);
                return false;
            }
            if (gvStandard.DtSource.Rows.Count > 0)
            {
                if (flag)
                {
                    if (gvStandard.DtSource.Rows.Count == 0)
                    {
                        BasePage.Alert("选择主商品的成分商品不存在！", Page);
                        return false;
                    }
                    // The remaining rows are written for the main item in hidSheet_No and the
                    // selected branch, and the grid is rebound. Any exception along the way is
                    // reported as a failed save.
                    _objItemElementBll.UpdateItemQty(hidSheet_No.Text.Trim(), TVItemType.SelectedNode.Value, gvStandard.DtSource);
                    gvStandard.DataTableBing();
                }
            }
        }
        catch (Exception)
        {
            BasePage.Alert("保存失败！", Page);
            return false;
        }
        BasePage.Alert("保存成功！", Page);
        return true;
    }
    #endregion

    /// <summary>
    /// 机构节点选中事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Choosing the root node clears both the ViewState branch and the node's value;
        // btnSelectRow_Click then turns the empty value into "ALL".
        if (TVItemType.SelectedNode.Text == "分店(仓库)")
        {
            BranchNo = "";
            TVItemType.SelectedNode.Value = "";
        }
        else
        {
            BranchNo = TVItemType.SelectedValue.Trim();
        }
        // The query grid is rebound and the component grid reloaded for the new branch.
        this.gvSheetQuery.DataTableBing();
        btnSelectRow_Click(sender, e);
    }
    /// <summary>
    /// 复制成分
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="E"></param>
    protected void btnSetCompose_Click(object Sender, EventArgs E)
    {
        // Checks run in this order: target branch entered, target branch exists, source branch
        // selected, main item chosen, components loaded. The first one that fails alerts and
        // stops.
        if (txtBranchNo.Text == "")
        {
            BasePage.Alert("请输入复制的机构", Page);
            txtBranchNo.Focus();
            return;
        }
        if (!_bif.BranchExist(txtBranchNo.Text))
        {
            BasePage.Alert("输入的复制机构不存在", Page);
            txtBranchNo.Focus();
            return;
        }
        if (null == TVItemType.SelectedNode || TVItemType.SelectedNode.Value == "")
        {
            BasePage.Alert("请选择机构", Page);
            return;
        }
        if (hidSheet_No.Text.Trim() == "")
        {
            BasePage.Alert("请选择主商品", Page);
            return;
        }
        if (gvStandard.DtSource.Rows.Count == 0)
        {
            BasePage.Alert("选择主商品的成分商品不存在！", Page);
            return;
        }
        // Copies the current component rows of the main item from the selected branch to the
        // branch typed in txtBranchNo. On success the grid is reloaded from storage.
        if (_objItemElementBll.CopyElement(hidSheet_No.Text.Trim(), TVItemType.SelectedNode.Value, txtBranchNo.Text.Trim(), gvStandard.DtSource))
        {
            btnSelectRow_Click(null, null);
            BasePage.Alert("复制成功！", Page);
        }
        else
        {
            BasePage.Alert("复制失败！", Page);
        }
    }
    /// <summary>
    /// 重新计算混售商品成分
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="E"></param>
    protected void btnReSet_Click(object Sender, EventArgs E)
    {
        if (null == TVItemType.SelectedNode || TVItemType.SelectedNode.Value == "")
        {
            BasePage.Alert("请选择机构", Page);
            return;
        }
        if (hidSheet_No.Text.Trim() == "")
        {
            BasePage.Alert("请选择主商品", Page);
            return;
        }
        if (gvStandard.DtSource.Rows.Count == 0)
        {
            BasePage.Alert("选择主商品的成分商品不存在！", Page);
            return;
        }
        // Recalculates the components over the range ucOperDate.Text to ucOperDate.Text2. The
        // failure message points to the date range or to components with no stock-in within it.
        if (_objItemElementBll.RetsetElement(hidSheet_No.Text.Trim(), TVItemType.SelectedNode.Value, ucOperDate.Text, ucOperDate.Text2))
        {
            btnSelectRow_Click(null, null);
            BasePage.Alert("混售商品成分重算成功！", Page);
        }
        else
        {
            BasePage.Alert("混售商品成分重算失败！\\r\\n请重新选择日期范围或此时间段内部分成分商品没有入库！", Page);
        }
    }
    #region 查询树
    /// <summary>
    /// 查询树并绑定机构
    /// </summary>
    /// <param name="selNode"></param>
    private void BindTree(string selNode)
    {
        TVItemType.Nodes.Clear();

        // The root's empty value is what the handlers treat as "no branch chosen".
        TreeNode ParentNode = new TreeNode("");
        ParentNode.Text = "分店(仓库)";
        ParentNode.Value = "";

        // Branches are fetched with a quoted list of codes passed as one string argument.
        DataTable dtBranch = _bif.SelectBranch("", "'0','2','3','8'");
        string optType = GVar.LoginBranchNo;
        // Login branch "0000" is treated as headquarters: it gets a preselected [ALL] node plus
        // every branch whose number is four characters long.
        if (optType == "0000")//总部
        {
            TreeNode AllNode = new TreeNode();
            AllNode.Text = "[ALL]全部";
            AllNode.Value = "ALL";
            AllNode.Selected = true;
            ParentNode.ChildNodes.Add(AllNode);
            for (int i = 0; i < dtBranch.Rows.Count; i++)
            {
                TreeNode ChildNode = new TreeNode();
                ChildNode.Text = "[" + dtBranch.Rows[i]["branch_no"].ToString() + "]" + dtBranch.Rows[i]["branch_name"].ToString();
                ChildNode.Value = dtBranch.Rows[i]["branch_no"].ToString();
                string sValue = dtBranch.Rows[i]["branch_no"].ToString().Trim();
                if (sValue.Length == 4)
                {
                    ChildNode.Expand();
                    ParentNode.ChildNodes.Add(ChildNode);
                }
            }
        }
        else//直营店或加盟店
        {
            for (int i = 0; i < dtBranch.Rows.Count; i++)
            {
                // Other logins keep only rows whose first four characters match the login branch,
                // and of those only four-character numbers. Example: login "0101" with rows "0101"
                // and "010101" adds only "0101".
                if (optType == dtBranch.Rows[i]["branch_no"].ToString().Substring(0, 4))
                {
                    TreeNode ChildNode = new TreeNode();
                    ChildNode.Text = "[" + dtBranch.Rows[i]["branch_no"].ToString() + "]" + dtBranch.Rows[i]["branch_name"].ToString();
                    ChildNode.Value = dtBranch.Rows[i]["branch_no"].ToString();
                    string sValue = dtBranch.Rows[i]["branch_no"].ToString().Trim();
                    if (sValue.Length == 4)
                    {
                        ChildNode.Expand();
                        ParentNode.ChildNodes.Add(ChildNode);
                    }
                }
            }
        }
        TVItemType.Nodes.Add(ParentNode);
        ParentNode.Expand();
    }
    #endregion

    /// <summary>
    /// 创建表格的列
    /// </summary>
    protected void gvSheetQuery_Bind()
    {
        // Loads this operator's saved column layout for table 1 of the menu, queries through
        // DataBindGridView with the grid's paging model, then writes the filled model back.
        ColumnsSettingNew.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSheetQuery);
        PagingBase pms = ColumnsSettingNew.GetPagingModel(gvSheetQuery);
        pms = DataBindGridView(pms);
        ColumnsSettingNew.SetPagingModel(pms, gvSheetQuery);
        // Each rebind clears the chosen main item, so the component grid reloads for an empty item
        // number.
        hidSheet_No.Text = "";
        btnSelectRow_Click(null, null);
    }
    /// <summary>
    /// 混售商品成分分页绑定
    /// </summary>
    protected void gvStandard_Bind()
    {
       
    }


    /// <summary>
    /// 数据行绑定事件(混售商品信息查询用)
    /// </summary>
    ///<param name="e"></param>
    protected void gvSheetQuery_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only in the all-branches view does the item number become a link that opens the edit
        // dialog. For a specific branch the link target is cleared.
        if (BranchNo == "" || BranchNo == "ALL")
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The script opens ItemElementSetInput.aspx modally, passing menuId, the row's
                // comb_item_no and the branch. Math.random gives each open a different query
                // string.
                string url = @"var iWidth=700;var iHeight=500;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;
                        window.showModalDialog('ItemElementSetInput.aspx?menuId=" + EncodeForScriptUrl(Request.QueryString["menuId"].ToString()) +
                                "&item_no=" + EncodeForScriptUrl((e.Row.DataItem as DataRowView)["comb_item_no"].ToString().Trim()) +
                                "&branch_No=" + EncodeForScriptUrl(BranchNo) +
                                "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=混售商品编辑; center=yes; scroll=no; resizable=no; status=no');";
                // The cell's first control is cast to HyperLink; a layout without an item_no
                // column leaves the row untouched.
                int colIndex = gvSheetQuery.GetColIndex("item_no");
                if (colIndex >= 0)
                {
                    ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "javascript:" + url;
                    ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Style.Add("text-decoration", "underline");
                }

            }
        }
        else
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int colIndex = gvSheetQuery.GetColIndex("item_no");
                if (colIndex >= 0)
                {
                    ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "";
                }
            }
        }
    }
    /// <summary>
    /// 编码用于javascript:链接中的查询参数值
    /// </summary>
    private static string EncodeForScriptUrl(string value)
    {
        // Values are escaped and then their percent signs escaped again, because the browser
        // percent-decodes a javascript: URL once before running it. Example: "A&B" becomes
        // "A%26B", then "A%2526B"; the script sees "A%26B", so the dialog URL still carries the
        // escaped value.
        return Uri.EscapeDataString(value ?? string.Empty).Replace("%", "%25");
    }

    #region DataBindGridView 混售商品查询、成分编辑
    /// <summary>
    /// 混售商品的查询
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        // Filters only by the search keyword; the tree branch is not passed. The same model object
        // is returned, and callers read ResultDt from it.
        _objItemElementBll.SelectQurey(itemNo, pageModel);
        return pageModel;
    }
    #endregion

    /// <summary>
    /// 设置列
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="E"></param>
    protected void btnSet_Click(object Sender, EventArgs E)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int tableId = 1;
        string operId = GVar.OperId;
        GridViewEx  gvSH = gvSheetQuery;
        // Makes sure the operator's column settings for table 1 exist before the column editor
        // opens.
        ColumnsSettingNew.CheckSettings(menuId, tableId, operId, gvSH);
        // 弹出对话框
        string url = "../../CommonPage/ColumnSet.aspx?t=" + DateTime.Now.Ticks.ToString() + "&frm_id=" + Uri.EscapeDataString(menuId) + "&table_id=" + tableId + "&oper_id=" + Uri.EscapeDataString(operId ?? string.Empty);
        // Opens ColumnSet.aspx modally and defines a callback that clicks btnINQuery to requery
        // when the dialog reports a change.
        ScriptManager.RegisterStartupScript(btnSet, this.GetType(),
            "SHOW", @"<script>var iWidth=550;var iHeight=490;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('" + url + @"', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){document.getElementById('" + this.btnINQuery.ClientID + "').click();;}}</script>", false);
    }
    /// <summary>
    /// 选择机构后加载数据
    /// </summary>
    protected void btnSelectRow_Click(object sender,EventArgs e)
    {
        BranchNo = TVItemType.SelectedValue.Trim();
        // This local hides the itemNo property: it is the chosen main item from hidSheet_No, not
        // the search keyword.
        string itemNo = hidSheet_No.Text;
        // With no tree selection or the root selected, components are loaded for all branches.
        if (BranchNo==""){
            BranchNo="ALL";
        } 
        DataTable dt = _objItemElementBll.SelectBranchMessage(itemNo,BranchNo);
        this.ResetItemDetail(dt);
    }
    #region gvStandard_CellEdit 成分编辑网格编辑处理
    /// <summary>
    /// 成分编辑网格编辑处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvStandard_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow row = e.CurrentRow;
        switch (e.ColumnName.ToLower())
        {
            // Only the quantity column is reformatted after an edit, through PubClass.FormatNum.
            case "item_qty":
                row["item_qty"] = PubClass.FormatNum(row["item_qty"]);
                break;
        }
    }
    #endregion
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="E"></param>
    protected void btnPrint_Click(object Sender, EventArgs E)
    {
        // Printing needs at least one row on the current grid page.
        if (this.gvSheetQuery.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        //演示版、无锁状态，不能打印
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            //判断是否是演示版或无锁状态
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                // In demo or no-dongle mode printing stops unless system value print_demo_use is
                // "1".
                ScriptManager.RegisterStartupScript(this, this.GetType(),
                "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport report = new CommReport();
        // ASP.NET query-string lookup ignores case, so "MenuId" finds the same value as "menuId"
        // elsewhere.
        string menu_id = Request.QueryString["MenuId"].ToString();
        ReportParameter parammenuname = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter paramCurdate = new ReportParameter("print_title", CommonBLL.GetMenuName(menu_id).Trim());
        ReportParameter paramBranch = new ReportParameter("searchTime", "");
        ReportParameter[] arrParam = new ReportParameter[] { parammenuname, paramCurdate, paramBranch };
        report.menuId = menu_id;
        report.listDf = this.gvSheetQuery.Columns;
        report.rptParam = arrParam;
        PagingBase pagePrintModel = new PagingBase();
        // GeAllData asks the query for every matching row, so the printout is not limited to the
        // current page.
        pagePrintModel.GeAllData = true;
        report.dtdata = DataBindGridView(pagePrintModel).ResultDt;
        // The report object goes into one session key for the report page, and its data as JSON
        // into the key that GetPrintObj reads; the client Print() runs after both are stored.
        Session["pintQryData"] = report;
        Session["ProCode_Bas_ItemElementSet.PrintObj"] = ExtensonMethod.ToJson(report.dtdata);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }
    /// <summary>
    /// JS获取结果集
    /// </summary>
    /// <returns></returns>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        // Page method called from script with session enabled; it returns the JSON from the latest
        // print in this session, or null if there was none.
        return HttpContext.Current.Session["ProCode_Bas_ItemElementSet.PrintObj"];
    }

    #region 表格数据
    private List<DataControlField> GetGridViewColumns()
    {
        List<DataControlField> columns = new List<DataControlField>();
        // Builds a fixed layout: a 35-pixel row number column, item number and name, and a
        // right-aligned sale price using price formatting with sale-price permission.
        TemplateFieldEx row_number = new TemplateFieldEx();
        row_number.ColName = "row_number";
        row_number.HeaderText = "行号";
        row_number.ColFlag = 1;
        row_number.HeaderStyle.Width = Unit.Pixel(35);
        columns.Add(row_number);

        BoundFieldEx item_no = new BoundFieldEx();
        item_no.ColName = "item_no";
        item_no.DataField = "item_no";
        item_no.HeaderText = "货号";
        item_no.HeaderStyle.Width = Unit.Pixel(120);
        columns.Add(item_no);
        //品名
        BoundFieldEx item_name = new BoundFieldEx();
        item_name.ColName = "item_name";
        item_name.DataField = "item_name";
        item_name.HeaderText = "品名";
        item_name.HeaderStyle.Width = Unit.Pixel(130);
        columns.Add(item_name);

        //零售价
        BoundFieldEx sale_price = new BoundFieldEx();
        sale_price.ColName = "sale_price";
        sale_price.DataField = "sale_price";
        sale_price.HeaderText = "零售价";
        sale_price.HeaderStyle.Width = Unit.Pixel(90);
        sale_price.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
        sale_price.GlobalFormat = GlobalFormatType.Price;
        sale_price.PriceGrant = PriceGrantType.Sale;
        columns.Add(sale_price);

        return columns;
    }
    #endregion
    /// <summary>
    /// 重设混售商品详情
    /// </summary>
    /// <param name="dt"></param>
    public void ResetItemDetail(DataTable dt)
    {
        // General column settings are applied before the new source is assigned and bound.
        ColumnsSettingNew.SetGeneralColunms(gvStandard);
        gvStandard.DtSource = dt;
        gvStandard.DataTableBing();
    }
    /// <summary>
    /// 删除所选的行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDeleteRow_Click(object sender, EventArgs e)
    {
        // HSelectID holds a 1-based row number. Example: "3" removes DtSource row 2; values of 0
        // or less, or past the last row, change nothing.
        int SelectRowIndex = SIString.TryInt(HSelectID.Value);
        if (SelectRowIndex > 0 && gvStandard.DtSource.Rows.Count > SelectRowIndex - 1)
        {
            gvStandard.DtSource.Rows.RemoveAt(SelectRowIndex - 1);
            gvStandard.DataTableBing();
        }
    }
    /// <summary>
    /// Database version string set in Page_Load on every request.
    /// </summary>
    public string ver = "";
}
