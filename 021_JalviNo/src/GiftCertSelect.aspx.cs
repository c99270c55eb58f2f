/*
 * Backs a popup picker for gift certificates. On the first request it copies query-string options
 * into hidden fields and ViewState, sets up the grid columns, and builds a fixed tree of three
 * certificate types before triggering grid binding. Binding runs through DataBindGridView, which
 * collects the search text, the selected tree value, the date range, func and the quoted branch
 * list into a parameter dictionary for the business layer. It then writes the paging results back
 * to the grid. Each rendered row gets client click script chosen by the multi-select flag, the
 * return-row-data flag and MasterSel. That script fills fields on the parent dialog, returns the
 * whole row, or calls a parent callback before closing the popup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.DBUtility;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using System.Drawing;
using Aspose.Cells;
using EVMETOR.WebControlNew;
using JalviNo.CalteNo.Web;
using JalviNo.eShop.FrameWorkLib.Ado;

public class CommonPage_GiftCertSelect : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.TextBox txtQuery;
    protected System.Web.UI.WebControls.Button hidQuery;
    protected System.Web.UI.WebControls.TreeView TVItemType;
    protected EVMETOR.WebControl.GridViewEx gvItemList;
    protected System.Web.UI.WebControls.HiddenField hidMutilSelectFlag;
    protected System.Web.UI.WebControls.HiddenField hidSelectAllFlag;
    protected System.Web.UI.WebControls.HiddenField hidShowColorCol;
    protected System.Web.UI.WebControls.HiddenField hidReturnRowData;
    protected System.Web.UI.WebControls.HiddenField hidCallback;
    protected System.Web.UI.WebControls.HiddenField hidCallbackArgs;
    protected System.Web.UI.WebControls.HiddenField hidRowCount;
    protected System.Web.UI.WebControls.TextBox hidPreItem;
    protected System.Web.UI.WebControls.Button btnSelectAll;

    /// <summary>
    /// Business-layer object used only by DataBindGridView to fill a page of gift certificates into
    /// the paging model.
    /// </summary>
    RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    private static string modeItem = string.Empty; 

    /// <summary>
    /// Client id of the parent-dialog field that receives the chosen code when MasterSel is 1 or 2;
    /// it is set once from the txtNo query value, survives postbacks in ViewState, and reads as
    /// empty when absent.
    /// </summary>
    public string TxtNoClient
    {
        get
        {
            if (this.ViewState["txtNo"] == null)
            {
                return "";
            }
            return this.ViewState["txtNo"].ToString();
        }
    }
    /// <summary>
    /// Client id of the parent field that receives the row's name cell (Cells[4]) when MasterSel is
    /// 1.
    /// </summary>
    public string TxtNameClient
    {
        get
        {
            if (this.ViewState["txtName"] == null)
            {
                return "";
            }
            return this.ViewState["txtName"].ToString();
        }
    }
    /// <summary>
    /// Client id of the parent field that receives the display text, for example "[C01]Name" when
    /// MasterSel is 1 or "[C01]" when MasterSel is 2.
    /// </summary>
    public string TxtShowClient
    {
        get
        {
            if (this.ViewState["txtShow"] == null)
            {
                return "";
            }
            return this.ViewState["txtShow"].ToString();
        }
    }
    /// <summary>
    /// Mode switch read during row binding: "1" fills the code, name and display fields; "2" fills
    /// the code and display fields only; any other value falls through to the row-data or callback
    /// branches.
    /// </summary>
    public string MasterSel
    {
        get
        {
            if (this.ViewState["MasterSel"] == null)
            {
                return "";
            }
            return this.ViewState["MasterSel"].ToString();
        }
    }
    /// <summary>
    /// Turns the pipe-separated branchNo value into a list of quoted items with embedded quotes
    /// doubled; for example, A|B'C gives 'A','B''C'. Because the list is rebuilt on every read,
    /// DataBindGridView gets fresh quoting each time it calls this.
    /// </summary>
    public string branchs
    {
        get
        {
            if (this.ViewState["branchs"] == null)
            {
                return "";
            }

            string branchStr = string.Empty;

            string[] branchList = this.ViewState["branchs"].ToString().Split('|');

            if (branchList.Length <= 0)
            {
                return "";
            }

            for (int i = 0; i < branchList.Length; i++)
            {
                    branchStr += "'" + branchList[i].Replace("'", "''") + "'," ;
            }

            // Drops the trailing comma that the loop appends after the last item.
            return branchStr.Substring(0, branchStr.Length - 1);
        }
    }
    /// <summary>
    /// The search box is drawn silver while it holds the hint text and black otherwise, on every
    /// request. Query-string options are read only on the first request; later postbacks rely on
    /// the hidden fields and ViewState they were copied into.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if(txtQuery.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtQuery.ForeColor=System.Drawing.Color.Silver;
        }else{
            txtQuery.ForeColor=System.Drawing.Color.Black;
        }
        if (!IsPostBack)
        {
            // Page size comes from the pop_pagesize_set system setting, with 12 as the default.
            gvItemList.PageSize = SIString.TryInt(PubClass.GetSystemValue("pop_pagesize_set", "12"));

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

            // The parent field ids, the mode, the branch list and the date range go into ViewState
            // so that row binding and querying can read them on later postbacks.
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
                this.ViewState["branchs"] = Request.QueryString["branchNo"];
            }
            
            
            if (!string.IsNullOrEmpty(Request.QueryString["modeItem"]))
            {
            modeItem = Request.QueryString["modeItem"].ToString();
            }

            if (!string.IsNullOrEmpty(Request.QueryString["beginDate"]))
            {
                this.ViewState["beginDate"] = Request.QueryString["beginDate"].ToString();
            }

            if (!string.IsNullOrEmpty(Request.QueryString["endDate"]))
            {
                this.ViewState["endDate"] = Request.QueryString["endDate"].ToString();
            }
            // This option alone is tested with IsNullOrWhiteSpace, so a value made only of spaces
            // is ignored.
            if (!string.IsNullOrWhiteSpace(Request.QueryString["func"])) //前台使用，form页面的按钮调用
            {
                this.ViewState["func"] = Request.QueryString["func"].ToString(); 
            }
        
            


            // The checkbox column 0 is hidden when multi-select is off or was never passed.
            if (hidMutilSelectFlag.Value.Equals("0")||hidMutilSelectFlag.Value.Equals(""))
            {
                (gvItemList.Columns[0] as IDataField).ColVisible = false;
            }

            // With color display off or unset, column 3 is shown; otherwise column 0 is hidden
            // instead.
            if (hidShowColorCol.Value.Equals("0") || hidShowColorCol.Value.Equals(""))
            {
                (gvItemList.Columns[3] as IDataField).ColVisible = true;
            }
            else
            {
                (gvItemList.Columns[0] as IDataField).ColVisible = false;
            }

            // The select-all button appears only when selAllFlag is exactly "1"; TransNO=PX only
            // changes its label.
            if (!hidSelectAllFlag.Value.Equals("1"))
            {
                btnSelectAll.Visible = false;
            }
            string transNo = Request.QueryString["TransNO"];
            if (!string.IsNullOrEmpty(transNo) && transNo.Equals("PX"))
            {
                btnSelectAll.Text = "选择当前商品";
            }

            // A preset item_no fills the search box and hidPreItem. It also stops TreeBindData
            // from auto-selecting a tree node, so the first binding filters by that text and not
            // by certificate type.
            if (!string.IsNullOrEmpty(Request.QueryString["item_no"]))
            {
                txtQuery.Text = Request.QueryString["item_no"].Trim();
                txtQuery.Focus();
                hidPreItem.Text = Request.QueryString["item_no"].Trim();
            }

            // Column setup must come before TreeBindData, because that method ends by binding the
            // grid.
            SetColumnWidth();
            TreeBindData();
           
           
        }
        
        // This call sits outside the IsPostBack check, so the SetHeader script is registered on
        // postbacks too.
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','gvItemList', 'SheetDetailDiv')", this.Page);
    }

    /// <summary>
    /// 初始设置数据类表(1)的列宽
    /// </summary>
    private void SetColumnWidth()
    {
        // Both settings default to "1", which keeps the column visible at its markup width; "0"
        // hides the column and a number above 1 sets its header width.
        string ItemNoW = PubClass.GetSystemValue("itemselect_itemNo", "1");
        string col1Name = "cert_code";
        setColumnWidth(col1Name, ItemNoW);
        string ItemName = PubClass.GetSystemValue("itemselect_itemName", "1"); 
        string col2Name = "memo";
        setColumnWidth(col2Name, ItemName);
    }

    /// <summary>
    /// 设置数据类表(1)的列宽及可见性
    /// </summary>
    /// <param name="colName">列名</param>
    /// <param name="val">列宽</param>
    private void setColumnWidth(string colName, string val)
    {
        // Worked example: "0" hides the column and returns; "1" shows it with no width change;
        // "150" shows it and sets the header width to 150 pixels.
        DataControlField col = gvItemList.GetColumn(colName);
        if (val == "0")
        {
            (col as IDataField).ColVisible = false;
            return;
        }
        else
        {
            (col as IDataField).ColVisible = true;
        }
        if (SIString.TryInt(val, 1) > 1)
        {
            col.HeaderStyle.Width = Unit.Parse(val);
        }
    }

    /// <summary>
    /// 商品类型树定位
    /// </summary>
    private void TreeBindData()
    {
        // The tree is rebuilt from scratch. The root node has an empty value, so selecting it adds
        // no cert_type filter, and the three type nodes sit beneath it.
        TVItemType.Nodes.Clear();
        TreeNode NewTreeNode = new TreeNode("所有券类型", "");
        NewTreeNode.Expanded = true;
        TVItemType.Nodes.Add(NewTreeNode);
        BindTreeByClass(NewTreeNode);
        // Without a preset item_no, the first leaf is selected, which is the [0] node under the
        // root, so the binding that follows filters on type 0.
        if (string.IsNullOrEmpty(Request.QueryString["item_no"]) || IsPostBack)
        {
            SelectFirstTreeNode(TVItemType.Nodes[0]);
        }
        gvItemList.DataTableBing();
    }

    /// <summary>
    /// 树定位方法，自动定位到第一个末级节点
    /// </summary>
    /// <param name="treeNode"></param>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Only the first child at each level is followed. A first child that has children is
        // expanded and recursed into; a leaf is selected and the loop stops. Later siblings are
        // skipped by the index check.
        int index = 0;
        foreach (TreeNode tn in treeNode.ChildNodes)
        {
            if (index == 0)
            {
                if (tn.ChildNodes.Count > 0)
                {
                    tn.Expanded = true;
                    SelectFirstTreeNode(tn);
                }
                else
                {
                    tn.Select();
                    break;
                }
            }
            index++;
        }
    }

    protected void On_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }

    /// <summary>
    /// 按商品类型排序树生成节点
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Node values are the list positions 0, 1 and 2, and DataBindGridView sends the selected
        // value as cert_type. The text shows that index in brackets, for example "[1]" followed by
        // the second label.
        List<string> list = new List<string>();
        list.Add("代金券");
        list.Add("领用券");
        list.Add("折扣券");
        for (int i = 0; i <= 2; i++)
        {
            TreeNode tn = new TreeNode();
                tn.Text = "[" + i.ToString() + "]" + list[i].ToString();
            tn.Value = i.ToString();
            TopNode.ChildNodes.Add(tn);

        }
    }

    /// <summary>
    /// 按商品类型排序末级树生成节点
    /// </summary>
    /// <param name="tn"></param>
    private void TreeBindChildDataByClass(TreeNode tn)
    {
        // Adds the same three type nodes under the given node; only TVItemType_OnTreeNodePopulate
        // calls it, when the tree populates a node on demand.
        List<string> list = new List<string>();
        list.Add("代金券");
        list.Add("领用券");
        list.Add("折扣券");
        for (int i = 0; i <= 2; i++)
        {
            TreeNode tnchild = new TreeNode();
                tnchild.Text = "[" + i.ToString() + "]" + list[i].ToString();
            tnchild.Value = i.ToString();
            tn.ChildNodes.Add(tnchild);

        }
    }

    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    /// <summary>
    /// Builds the filter dictionary from the current page state, lets the business layer fill the
    /// paging model, then pushes the rows and counts back to the grid. A key is added only when its
    /// value is non-empty, so an empty search box with the root node selected asks for an
    /// unfiltered page.
    /// </summary>
    public void DataBindGridView()
    {
        PagingBase pb = ColumnsSetting.GetPagingModel(gvItemList);
        string defalutQueryText = "关键字可输入编码进行查询";
        // The hint text is cleared so it is not sent as a cert_code filter, and it is restored at
        // the end if the box is left empty.
        if (txtQuery.Text == defalutQueryText)
        {
            txtQuery.Text = "";
        }
        Dictionary<string, string> paras = new Dictionary<string, string>();
        if (!string.IsNullOrEmpty(txtQuery.Text))
        {
            paras.Add("cert_code", "" + txtQuery.Text + "");
        }
        if (!string.IsNullOrEmpty(TVItemType.SelectedValue))
        {
            paras.Add("cert_type", "" + TVItemType.SelectedValue + "");
        }
        if (this.ViewState["beginDate"] != null && !string.IsNullOrEmpty(this.ViewState["beginDate"].ToString()))
        {
            paras.Add("begin_date", "" + this.ViewState["beginDate"].ToString() + "");
        }
        if (this.ViewState["endDate"] != null && !string.IsNullOrEmpty(this.ViewState["endDate"].ToString()))
        {
            paras.Add("end_date", "" + this.ViewState["endDate"].ToString() + "");
        }
        if (this.ViewState["func"] != null && !string.IsNullOrWhiteSpace(this.ViewState["func"].ToString()))
        {
            paras.Add("func", "" + this.ViewState["func"].ToString() + "");
        }
        if (!string.IsNullOrEmpty(branchs))
        {

            paras.Add("branchNos", branchs);
            
        }

        // The paging model is filled by this call; its rows and RowCount are read back from pb
        // afterwards.
        _giftBll.GetGiftCertListOther(pb, paras);

        ColumnsSetting.SetPagingModel(pb, gvItemList);
        // The total row count is passed to client script through a hidden field.
        hidRowCount.Value = pb.RowCount.ToString();
        // Puts the hint text back whenever the search box ends up empty after the query.
        if (defalutQueryText == "关键字可输入编码进行查询" && string.IsNullOrEmpty(txtQuery.Text.Trim()))
        {
            txtQuery.Text = "关键字可输入编码进行查询";
        }
    }
    protected void gvItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        
    }

    /// <summary>
    /// Changing the type resets the grid to the first page, so the new filter is not applied at a
    /// page index that may no longer exist.
    /// </summary>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemList.CurrentPageIndex = 0;
        gvItemList.DataTableBing();
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        TreeBindChildDataByClass(e.Node);
    }

    /// <summary>
    /// Clears the hint text and rebinds; unlike a tree selection change, the current page index is
    /// kept.
    /// </summary>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        if (txtQuery.Text == "关键字可输入编码进行查询")
        {
            txtQuery.Text = "";
        }
        gvItemList.DataTableBing();
    }

    /// <summary>
    /// Builds the client click script for each data row. A shared prefix highlights the row and may
    /// call onRowClicked and the grid's RowClentClick handler; the selection mode then decides what
    /// extends or replaces that prefix.
    /// </summary>
    protected void gvItemList_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string callbackScript = string.Empty;
            // The parent callback call is built only when IsPlainCallback accepts the name and
            // arguments. It invokes the named parent-dialog function with the extra arguments
            // followed by returnVal.
            if (IsPlainCallback(hidCallback.Value, hidCallbackArgs.Value))
            {
                callbackScript = "if (typeof Doc.parentModalDialog()." + hidCallback.Value + " === 'function') Doc.parentModalDialog()." + hidCallback.Value + "(" + hidCallbackArgs.Value + ",returnVal);";
            }
            string attr = string.Empty;
            attr += " yy_SetRowSelectedAttribute('" + gvItemList.ClientID + "', '" + gvItemList.SelectedRowStyle.CssClass + "',this.id,'" + gvItemList.AllowPaging.ToString() + "');";
            attr += "yy_ChangeRowClassName(this.id, '" + gvItemList.SelectedRowStyle.CssClass + "', true);";
            if (hidShowColorCol.Value.Equals("0") || hidShowColorCol.Value.Equals(""))
            {
                // Cells[2] holds the code that every return branch below passes back.
                attr += "onRowClicked('" + e.Row.Cells[2].Text + "'," + e.Row.RowIndex + ")";
            }
            if (gvItemList.RowClentClick != string.Empty)
            {
                attr += gvItemList.RowClentClick + "(this.id) ";
            }
            if (attr != "")
            {
                // Single-select branches that set onclick again replace this value. The row-data
                // branches append to attr and so keep the highlight script, while the MasterSel
                // and plain branches drop it.
                e.Row.Attributes.Add("onclick", attr);
            }

            // 单选
            if (hidMutilSelectFlag.Value.Equals("0"))
            {
                // 返回行数据
                if (hidReturnRowData.Value.Equals("1"))
                {
                    // Turns every column except item_color_json of the matching DataTable row into
                    // a JavaScript object literal, for example {cert_code:'C01',memo:'x'}. Values
                    // are JavaScript-escaped, and the trailing comma is removed before
                    // parent.SetValue receives the object in the close callback.
                    StringBuilder rowStr = new StringBuilder();
                    for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                    {
                        if (gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                        {
                            continue;
                        }
                        rowStr.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName,
                            HttpUtility.JavaScriptStringEncode(gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                    }
                    // If no column remains after skipping item_color_json, nothing further is
                    // attached and the row keeps only the shared prefix onclick.
                    if (rowStr.Length > 0)
                    {
                        rowStr.Remove(rowStr.Length - 1, 1);
                        attr += ";parent.close(function(){parent.SetValue([{" + rowStr.ToString() + "}])});";
                        e.Row.Attributes.Add("onclick", attr);
                        return;
                    }
                }
                else
                {
                    // MasterSel==1，直接带编码、名称
                    if (MasterSel.Equals("1"))
                    {
                        // Writes the code into the TxtNoClient field, the Cells[4] name into
                        // TxtNameClient, and "[code]name" into TxtShowClient, then closes the
                        // popup; an empty code leaves the display field blank.
                        e.Row.Attributes.Add("onclick", string.Format(
                            "Doc.parentModalDialog().document.getElementById('{0}').value='{1}';" +
                            "Doc.parentModalDialog().document.getElementById('{2}').value='{3}';" +
                            "Doc.parentModalDialog().document.getElementById('{4}').value='{5}';" +
                            "parent.close();",
                            HttpUtility.JavaScriptStringEncode(TxtNoClient), Utils.Escape(e.Row.Cells[2].Text.Trim()),
                            HttpUtility.JavaScriptStringEncode(TxtNameClient), Utils.Escape(e.Row.Cells[4].Text.Trim()),
                            HttpUtility.JavaScriptStringEncode(TxtShowClient), string.IsNullOrEmpty(Utils.Escape(e.Row.Cells[2].Text.Trim())) ? string.Empty : ("[" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "]" + Utils.Escape(e.Row.Cells[4].Text.Trim()))));
                        return;
                    }
                    // MasterSel==2，直接带编码
                    else if (MasterSel.Equals("2"))
                    {
                        // Writes the code into TxtNoClient and "[code]" into TxtShowClient, then
                        // closes the popup; the name field is left untouched.
                        e.Row.Attributes.Add("onclick", string.Format(
                            "Doc.parentModalDialog().document.getElementById('{0}').value='{1}';" +
                            "Doc.parentModalDialog().document.getElementById('{2}').value='{3}';" +
                            "parent.close();",
                            HttpUtility.JavaScriptStringEncode(TxtNoClient), Utils.Escape(e.Row.Cells[2].Text.Trim()),
                            HttpUtility.JavaScriptStringEncode(TxtShowClient), string.IsNullOrEmpty(Utils.Escape(e.Row.Cells[2].Text.Trim())) ? string.Empty : ("[" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "]")));
                        return;
                    }
                    //返回整行数据
                    else if (hidReturnRowData.Value.Equals("2"))
                    {
                        // Uses the same row serialisation as returnRowData "1", reached only when
                        // MasterSel is neither "1" nor "2".
                        StringBuilder rowStr = new StringBuilder();
                        for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                        {
                            if (gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                            {
                                continue;
                            }
                            rowStr.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName,
                                HttpUtility.JavaScriptStringEncode(gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                        }
                        if (rowStr.Length > 0)
                        {
                            rowStr.Remove(rowStr.Length - 1, 1);
                            attr += ";parent.close(function(){parent.SetValue([{" + rowStr.ToString() + "}])});";
                            e.Row.Attributes.Add("onclick", attr);
                            return;
                        }
                    }
                    else
                    {
                        // Default single-select: stores the code in hidPreItem, runs the parent
                        // callback if one was built, and closes only when the code is not blank;
                        // any script error is shown in an alert.
                        e.Row.Attributes.Add("onclick", "try{var returnVal='" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "';" +
                        "document.getElementById('hidPreItem').value=returnVal;" +

                        callbackScript + "if(trim(returnVal)!='')parent.close();}catch(e){alert(e);}");
                        return;
                    }
                }
            }
            else // 复选,回调
            {
                // In multi-select mode the return script is attached under the ondbclick
                // attribute, while the shared highlight prefix stays on onclick.
                e.Row.Attributes.Add("ondbclick", "try{var returnVal='" + Utils.Escape(e.Row.Cells[2].Text.Trim()) + "';" + callbackScript + "if(trim(returnVal)!='')parent.close();}catch(e){alert(e);}");
            }
        }
    }

    /// <summary>
    /// Joins the cert_code of every row returned by GetNowItem into a comma list, for example
    /// C01,C02,C03, and registers SelAllReturnToParent with it; with no rows it passes an empty
    /// string.
    /// </summary>
    public void btnSelectAllEvent(object sender, EventArgs e)
    {
        try
        {
            DataTable dt = GetNowItem();
            string itemNo = "";
            foreach (DataRow row in dt.Rows)
            {
                if (itemNo == "")
                {
                    itemNo += row["cert_code"].ToString().Trim();
                    continue;
                }
                itemNo += "," + row["cert_code"].ToString().Trim();
            }
            BasePage.RegisterJs(string.Format("SelAllReturnToParent('{0}');", itemNo), this.Page);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// 获取当前选中范围内的数据
    /// </summary>
    /// <returns></returns>
    private DataTable GetNowItem()
    {
        DataTable dt = new DataTable();
        ColumnsSetting.GetPagingModel(gvItemList);
        return dt;
    }
}
