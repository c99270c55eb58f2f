/*
 * Shows a single-select dialog of basic codes: a tree lists the code types and a paged grid lists
 * the codes of the selected type that match the keyword. Clicking a row runs generated script that
 * writes the code and name into parent-dialog controls named by query parameters, then closes the
 * dialog. Page_Load copies PageName, UCBaseType and ItemNo into text boxes on the first request,
 * and every request parses them back into enums and maps the control type to basicCodeType
 * (ProCodeN to SN, 移动支付N to VN). In 基础代码设置 mode the page also lets the user add a code, which
 * btnSave_Click validates and inserts under the selected tree node before refreshing the grid.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 基础代码选择查询
/// </summary>
public class CommonPage_BasicCodeSelect : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divDetail;
    protected Label lblTitle;
    protected TextBox txtQuery;
    protected Button hidQuery;
    protected Button btnInsert;
    protected Button btnOK;
    protected TextBox txtPageName;
    protected TextBox txtUCType;
    protected TextBox txtItemNO;
    protected TextBox hidflg;
    protected TreeView TVItemType;
    protected EVMETOR.WebControl.GridViewEx gvItemList;
    protected HiddenField hidMutilSelectFlag;
    protected HiddenField hidShowColorCol;
    protected HiddenField hidReturnRowData;
    protected HiddenField hidCallback;
    protected HiddenField hidCallbackArgs;
    protected TextBox hidPreItem;
    protected Label lbItemCls;
    protected TextBox txtCodeID;
    protected TextBox txtCodeName;
    protected TextBox txtMemo;
    protected TextBox hidIsChanged;
    protected CheckBox chkInsert;
    protected Label lbInfo;
    protected Button btnSave;
    protected Button btnBack;

    /// <summary>
    /// _bcb serves the tree, the grid filter, the duplicate checks and the insert.
    /// </summary>
    BDBaseCodeBll _bcb = new BDBaseCodeBll();
    CommReport objprint = new CommReport();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// Recomputed in every Page_Load. It stays empty for UCType values the switch does not list.
    /// </summary>
    private string basicCodeType = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Stops grid cells from wrapping.
            gvItemList.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");

            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString() != "")
            {
                // OK clicks the hidden button in the parent dialog, ignores any script error, then
                // closes. JavaScriptStringEncode escapes the id so it stays inside the quoted
                // literal.
                btnOK.Attributes.Add("onclick", " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){} parent.close();return false; ");
            }
            // Copying the parameters into text boxes lets postbacks read them from view state
            // instead of the query string.
            if (Request.QueryString["PageName"] != null)
            {
                txtPageName.Text = Request.QueryString["PageName"].ToString();
            }
            if (Request.QueryString["UCBaseType"] != null)
            {
                txtUCType.Text = Request.QueryString["UCBaseType"].ToString();
            }
            if (Request.QueryString["ItemNo"] != null)
            {
                txtItemNO.Text = Request.QueryString["ItemNo"].ToString();
            }
            //绑定树形结构
            TreeBindData();
        }
        // ignoreCase is false, and an empty or unknown name makes Enum.Parse throw
        // ArgumentException, so the first request must carry valid PageName and UCBaseType values.
        EVMETOR.Common.PageType pageName = (EVMETOR.Common.PageType)Enum.Parse(typeof(EVMETOR.Common.PageType), txtPageName.Text.Trim(), false);
        EVMETOR.Common.UCType ucType = (EVMETOR.Common.UCType)Enum.Parse(typeof(EVMETOR.Common.UCType), txtUCType.Text.Trim(), false);
        // For example, ProCode3 maps to "S3" and 移动支付10 maps to "V10".
        switch (ucType)
        {
            case EVMETOR.Common.UCType.ProCode1:
                basicCodeType = "S1";
                break;
            case EVMETOR.Common.UCType.ProCode2:
                basicCodeType = "S2";
                break;
            case EVMETOR.Common.UCType.ProCode3:
                basicCodeType = "S3";
                break;
            case EVMETOR.Common.UCType.ProCode4:
                basicCodeType = "S4";
                break;
            case EVMETOR.Common.UCType.ProCode5:
                basicCodeType = "S5";
                break;
            case EVMETOR.Common.UCType.ProCode6:
                basicCodeType = "S6";
                break;
            case EVMETOR.Common.UCType.ProCode7:
                basicCodeType = "S7";
                break;
            case EVMETOR.Common.UCType.ProCode8:
                basicCodeType = "S8";
                break;
            case EVMETOR.Common.UCType.ProCode9:
                basicCodeType = "S9";
                break;
            case EVMETOR.Common.UCType.移动支付1:
                basicCodeType = "V1";
                break;
            case EVMETOR.Common.UCType.移动支付2:
                basicCodeType = "V2";
                break;
            case EVMETOR.Common.UCType.移动支付3:
                basicCodeType = "V3";
                break;
            case EVMETOR.Common.UCType.移动支付4:
                basicCodeType = "V4";
                break;
            case EVMETOR.Common.UCType.移动支付5:
                basicCodeType = "V5";
                break;
            case EVMETOR.Common.UCType.移动支付6:
                basicCodeType = "V6";
                break;
            case EVMETOR.Common.UCType.移动支付7:
                basicCodeType = "V7";
                break;
            case EVMETOR.Common.UCType.移动支付8:
                basicCodeType = "V8";
                break;
            case EVMETOR.Common.UCType.移动支付9:
                basicCodeType = "V9";
                break;
            case EVMETOR.Common.UCType.移动支付10:
                basicCodeType = "V10";
                break;
        }

        // On every request the child node whose value equals basicCodeType is selected and its
        // text shown. If no child matches, the current selection stays. Nodes[0] is the root built
        // by TreeBindData.
        if (pageName == EVMETOR.Common.PageType.基础代码设置)
        {
            btnInsert.Visible = true;
            chkInsert.Enabled = true;
            txtCodeID.Enabled = true;
            if (TVItemType.SelectedNode != null)
                lbItemCls.Text = TVItemType.SelectedNode.Text;
            foreach (TreeNode pnode in TVItemType.Nodes[0].ChildNodes)
            {
                if (pnode.Value == basicCodeType)
                {
                    int i = TVItemType.Nodes[0].ChildNodes.IndexOf(pnode);
                    TVItemType.Nodes[0].ChildNodes[i].Select();
                    lbItemCls.Text = TVItemType.SelectedNode.Text;
                }
            }
            btnInsert.Attributes.Add("onclick", "OpenFrom();return false;");

        }
        txtQuery.Attributes.Add("title", "请输入编码/名称进行查询");

    }
    #region 树形结构
    /// <summary>
    /// 绑定树形结构
    /// </summary>
    private void TreeBindData()
    {
        // The root "代码类别" has an empty value. The row-click script treats that empty value as no
        // type restriction, and btnSave_Click refuses it.
        TVItemType.Nodes.Clear();
        TreeNode Topnode = new TreeNode("代码类别", "");
        Topnode.Expanded = true;
        TVItemType.Nodes.Add(Topnode);
        BindTreeByClass(Topnode);
        // Selecting the root here shows all types in the grid when no item_no parameter is given.
        if (string.IsNullOrEmpty(Request.QueryString["item_no"])|| IsPostBack)
        {
            TVItemType.Nodes[0].Select();
        }
        gvItemList.DataTableBing();
    }
    /// <summary>
    /// 选中一个节点
    /// </summary>
    /// <param name="treeNode"></param>
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        // Only the first child is used: the method expands down the first-child chain until it
        // reaches a leaf and selects that leaf.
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
    /// 批量绑定树形结构
    /// </summary>
    /// <param name="TopNode"></param>

    private void BindTreeByClass(TreeNode TopNode)
    {
        // When UCBaseType is ProCode1 to ProCode9, it is mapped to S1 to S9 and only the matching
        // type row becomes a node. Any other value, 移动支付 types included, binds every row. Node
        // text is "[type_no]" plus the type name, and the node value is the trimmed type_no.
        DataTable dt = _bcb.SelectAllCode();
        bool isFilter = false;//是否过滤
        bool isBind = true;
        string type = string.Empty;
        if (Request.QueryString["UCBaseType"] != null)
        {
            type = Request.QueryString["UCBaseType"].ToString().Trim();
            if (type == "ProCode6" || type == "ProCode5" || type == "ProCode1" || type == "ProCode2" || type == "ProCode3" || type == "ProCode4" || type == "ProCode8" || type == "ProCode7" || type == "ProCode9")
            {
                if (type == "ProCode1")
                {
                    type = "S1";
                }
                if (type == "ProCode2")
                {
                    type = "S2";
                }
                if (type == "ProCode3")
                {
                    type = "S3";
                }
                if (type == "ProCode4")
                {
                    type = "S4";
                }
                if (type == "ProCode5")
                {
                    type = "S5";
                }
                if (type == "ProCode6")
                {
                    type = "S6";
                }
                if (type == "ProCode8")
                {
                    type = "S8";
                }
                if (type == "ProCode9")
                {
                    type = "S9";
                }
                if (type == "ProCode7")
                {
                    type = "S7";
                }

                isFilter = true;
            }
        }

        foreach (DataRow dr in dt.Rows)
        {
            if (isFilter)
            {
                isBind = false;
                if (dr["type_no"].ToString().Trim() == type)
                {
                    isBind = true;
                }
            }
            if (isBind)
            {
                TreeNode Node2 = new TreeNode();
                Node2.Text = "[" + dr["type_no"].ToString().Trim() + "]" + dr["type_name"].ToString();
                Node2.Value = dr["type_no"].ToString().Trim();
                Node2.Expanded = true;
                TopNode.ChildNodes.Add(Node2);
            }
        }
    }
    #endregion

    #region 绑定代码表
    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }
    public void DataBindGridView()
    {
        // The paging model is read from the grid, passed to both BLL calls, and then written back
        // to the grid.
        PagingBase page = ColumnsSetting.GetPagingModel(gvItemList);
        string cid = "";
        if (TVItemType.SelectedNode != null)
            cid = TVItemType.SelectedNode.Value.Trim();
        string aid = "";
        if (txtQuery.Text.Trim() != "")
        {
            aid = txtQuery.Text.Trim();
        }
        UCType uc = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);
        PageType page1 = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim(), false);
        string branchNo = GVar.LoginBranchNo;
        string operID = GVar.OperId;
        string tradeType = GVar.TradeType;
        // An area operator logged in at branch "0000" is queried by CBranchAearNo instead of the
        // branch number.
        if (branchNo == "0000" && GVar.IsAreaOper)
        {
            # region 区域负责人存储大区编号
            branchNo = GVar.CBranchAearNo;
            #endregion
        }
        _bcb.GetAllCode(TVItemType.SelectedValue.ToString(), page);//基础代码过滤
        UCCommonBLL.GetBaseCodeByBasicCode(uc, page1, branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), operID, page, cid);
        ColumnsSetting.SetPagingModel(page, gvItemList);
    }
    #endregion
    #region 查询
    /// <summary>
    /// 树型选择查询事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemList.DataTableBing();
    }

    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
    }

    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // The flag stays "Y" in the text box on later postbacks and is passed to
        // GetBaseCodeByBasicCode.
        hidflg.Text = "Y";
        gvItemList.DataTableBing();
    }
    #endregion

    #region //排序变更时进行升降序查询
    /// <summary>
    /// Sorting and paging both rebind through DataBindGridView, which re-reads the paging model
    /// from the grid.
    /// </summary>
    protected void gvItemList_Sorting(object sender, GridViewSortEventArgs e)
    {
        DataBindGridView();


    }
    #endregion

    #region 页码变更查询
    protected void gvItemList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataBindGridView();
    }
    #endregion

    #region 提交选择值
    /// <summary>
    /// Builds each data row's onclick script. Cells[1] holds the code and Cells[2] the name, and an
    /// empty code cell ("&amp;nbsp;" stripped) does nothing. For code 01 with name Red, the script
    /// sets txtNO to 01, sets txtShow to "[01]Red" (or "01" without txtName), fills and focuses
    /// txtName, clicks HidButtonID and closes.
    /// </summary>
    protected void gvItemList_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            UCType uc = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim(), false);
            string cid = TVItemType.SelectedNode != null ? TVItemType.SelectedNode.Value.Trim() : "";
            string strJs = " ";
            strJs += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
            strJs += " {";
            // If a non-root node is selected and it differs from basicCodeType, the script alerts
            // and stops before writing anything.
            strJs += " if('" + cid + "'!='' && '" + cid + "'!='" + basicCodeType + "'){alert('所选的编码不属于当前代码类型，请重新选择！');return false;} ";
            strJs += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
            if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
            {
                // txtName is read without a null check here and below, so the caller has to pass
                // it (an empty value is allowed).
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    strJs = strJs + "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                    strJs = strJs + "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                }
                else
                {
                    strJs = strJs + "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                }
                strJs = strJs + "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
            }
            if (Request.QueryString["txtName"].ToString().Trim() != "")
            {
                strJs += "   try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').focus();}catch(e){}";
            }

            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString().Trim() != "")
            {
                strJs = strJs + " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){}";
            }

            strJs += "parent.close();";
            strJs += " }";
            e.Row.Attributes.Add("onclick", strJs);
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }
    #endregion

    #region 保存
    /// <summary>
    /// 保存 => 保存事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {

        // The checks run in a fixed order: a type selected, code not blank, name not blank, code
        // unused in that type, name unused. Every failure after the first reopens the entry form
        // with OpenFrom.
        string item_no = txtCodeID.Text;
        string item_name = txtCodeName.Text;
        string memo = txtMemo.Text;
        t_bd_base_code bdcodeInfo = new t_bd_base_code();
        bdcodeInfo.code_id = item_no;
        bdcodeInfo.code_name = item_name;
        bdcodeInfo.memo = memo;
        bdcodeInfo.type_no = TVItemType.SelectedValue;
        // Both the root's empty value and the literal "代码类别" count as no type selected.
        if (TVItemType.SelectedValue == "代码类别" || TVItemType.SelectedValue == "")
        {
            Alert("请先选择需要新增的代码类别！", this.Page);
            return;
        }
        if (item_no.Trim() == "")
        {
            Alert("请输入代码编码！", this.Page);
            RegisterJs("OpenFrom();", this.Page);
            return;
        }
        if (item_name.Trim() == "")
        {
            Alert("请输入代码名称！", this.Page);
            RegisterJs("OpenFrom();", this.Page);
            return;
        }
        if (_bcb.Exists(TVItemType.SelectedValue, item_no))
        {
            Alert("已存在此编码,请重新输入！", this.Page);
            txtCodeID.Text = "";
            RegisterJs("OpenFrom();", this.Page);
            return;
        }
        if (_bcb.ExistName(TVItemType.SelectedValue, item_no, item_name, true))
        {
            Alert("已存在此名称,请重新输入！", this.Page);
            txtCodeName.Text = "";
            RegisterJs("OpenFrom();", this.Page);
            return;
        }
        // Insert must return a positive count to report success. The entry form's follow-up runs
        // either way.
        int ret = _bcb.Insert(bdcodeInfo);
        if (ret > 0)
        {
            Alert("增加成功!", this.Page);
        }
        else
        {
            Alert("增加失败!", this.Page);
        }
        // With chkInsert ticked, the form reopens cleared for another entry. For type GC, the code
        // box is also limited to 1 to 4 characters on the client.
        if (chkInsert.Checked)
        {
            if (TVItemType.SelectedValue == "GC")
            {
                RegisterJs("OpenFrom();document.getElementById('" + txtCodeID.ClientID + "').maxLength=4;document.getElementById('" + txtCodeID.ClientID + "').minLength=1; ", this.Page);
            }
            else
            {
                RegisterJs("OpenFrom();", this.Page);
            }
            txtMemo.Text = "";
            txtCodeID.Text = "";
            txtCodeName.Text = "";
            txtCodeID.Enabled = true;
            chkInsert.Checked = true;
            txtCodeID.Focus();
        }
        else
        {
            RegisterJs("CloseFrom();", this.Page);
        }
        // The grid is refreshed so a newly added code appears at once.
        SetData();
    }
    /// <summary>
    /// 刷新查询
    /// </summary>
    public void SetData()
    {
        gvItemList.DataTableBing();
    }
    #endregion

    #region 保存返回
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Only the code and name are cleared; the memo is left as it was.
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        RegisterJs("CloseFrom();", this.Page);
    }
    #endregion
}
