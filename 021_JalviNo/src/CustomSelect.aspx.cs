/*
 * Dialog page for picking a customer. The left tree lists customer classes under an all-areas
 * root, and the grid holds matches. The grid is filtered by the selected class, the query box and
 * login and permission values. The caller's page and control type arrive in the query string, are
 * kept in text boxes, and are parsed on every request. Clicking a row builds client script that
 * writes the chosen code and name into fields of the parent dialog and closes this one. For area
 * operators at branch "0000", that script first calls CheckCustomIsBranch through AjaxPro to
 * confirm the customer belongs to the entered warehouse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using EVMETOR.ISHOP4.BLL;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.WebControl;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL.Base;

public partial class CommonPage_CustomSelect : BasePage
{
    #region 属性

    private BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    BDSupcustItemBll _objSupcustBll = new BDSupcustItemBll();
    BDSupcustClsBll _objSupClsBll = new BDSupcustClsBll();
    //列设置类
    EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();

    CommReport objprint = new CommReport();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        //ajaxpro注册
        Utility.RegisterTypeForAjax(typeof(CommonPage_CustomSelect), this.Page);
        if (!IsPostBack)
        {
            gvItemList.Attributes.Add("style", "word-break:keep-all;word-wrap:normal;white-space:nowrap;text-overflow:clip;");

            //编码回车查询
            txtQuery.Attributes.Add("onkeydown", "if (event.keyCode == 13){ document.getElementById('" + hidQuery.ClientID + "').click(); }");
            //回车选中
            if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString() != "")
            {
                // The OK button clicks the parent's button named by HidButtonID, then closes this
                // dialog; return false stops the button from posting back.
                btnOK1.Attributes.Add("onclick", " try{ Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click();}catch(e){} parent.close();return false; ");
            }
            //页面类型
            if (Request.QueryString["PageName"] != null)
                txtPageName.Text = Request.QueryString["PageName"].ToString();
            //控件类型
            if (Request.QueryString["UCBaseType"] != null)
                txtUCType.Text = Request.QueryString["UCBaseType"].ToString();

            //绑定树
            TreeBindData();
            // When the system value SOExactQueryCustom is "1" and the dialog picks wholesale
            // customers, ItemNo is copied into the query box, the root is selected and the search
            // runs at once, so the dialog opens already filtered.
            if (CommonDAL.GetSystemValue("SOExactQueryCustom", "0") == "1")
            {
                if ((UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim()) == UCType.WholesaleSaleCust || (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim()) == UCType.ByCondWholesaleSaleCust)
                {
                    if (Request.QueryString["ItemNo"] != null)
                    {
                        txtQuery.Text = Request.QueryString["ItemNo"].ToString();
                    }
                    TVItemType.Nodes[0].Select();
                    hidQuery_Click(sender, e);
                }
            }
        }
        PageType pageType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());
        UCType ucType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        switch (ucType)
        {
            case UCType.WholesaleSaleCust:
            case UCType.ByCondWholesaleSaleCust:
                this.Page.Title = "请选择客户";
                break;
            default:
                break;
        }
    }

    #region 绑定树
    /// <summary>
    /// 绑定树
    /// </summary>
    private void TreeBindData()
    {
        //清空树
        TVItemType.Nodes.Clear();
         

        // The root's value is empty, so selecting it gives DataBindGridView an empty class filter.
        TreeNode TopNode = new TreeNode("所有区域", "");
        TopNode.Expanded = true;
        TVItemType.Nodes.Add(TopNode);

        BindTreeByClass(TopNode);
        // The root is selected unless a supcust_no was passed on the first request.
        if(string.IsNullOrEmpty(Request.QueryString["supcust_no"]) || IsPostBack )
        {
            TVItemType.Nodes[0].Select();
        }

        gvItemList.DataTableBing();//绑定后默认全部
    }

    //选中第一个树形结点
    private void SelectFirstTreeNode(TreeNode treeNode)
    {
        int j = 0;
        // Only the first child is handled: a node with children is expanded and searched
        // recursively, and a leaf is selected. For root → A(A1, A2) this selects A1.
        foreach (TreeNode nodetmp in treeNode.ChildNodes)
        {
            if (j == 0)
            {
                if (nodetmp.ChildNodes.Count > 0)
                {
                    nodetmp.Expanded = true;
                    SelectFirstTreeNode(nodetmp);
                }
                else
                {
                    nodetmp.Select();
                    break;
                }
            }
            j++;
        }
    }
    #endregion

    /// <summary>
    /// 根据类型绑定树
    /// </summary>
    private void BindTreeByClass(TreeNode TopNode)
    {
        // Classes are added as one flat level under the root, each shown as "[clsno]clsname" with
        // the trimmed clsno as its value.
        DataTable dt = _objSupClsBll.GetLeaguerTypeList("C"); //获取会员类别
        TreeNode ltrTreeNodeb;
        foreach (DataRow r in dt.Rows)
        {
            ltrTreeNodeb = new TreeNode();           
            ltrTreeNodeb.Text = "[" + r["supcust_clsno"].ToString().Trim() + "]" + r["supcust_clsname"].ToString();
            ltrTreeNodeb.Value = r["supcust_clsno"].ToString().Trim();
            ltrTreeNodeb.Expanded = true;

            TopNode.ChildNodes.Add(ltrTreeNodeb);


        }
    }

    #region 选择TreeView节点
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        gvItemList.DataTableBing();
    }
    #endregion
    #region TVItemType_OnTreeNodePopulateTVItemType_OnTreeNodePopulate 动态加载树
    /// <summary>
    /// 动态加载树
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {

    }

    #endregion

    #region 绑定主框架gvItemFabric
    /// <summary>
    /// 绑定主框架gvItemFabric
    /// </summary>
    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }
    /// <summary>
    /// 绑定主框架gvItemFabric
    /// </summary>
    public void DataBindGridView()
    {//分页
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemList);

        string supClsNo = "";
        if (TVItemType.SelectedNode != null)
        {
            supClsNo = TVItemType.SelectedNode.Value.Trim();
        }
        UCType ucType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
        PageType posType = (PageType)Enum.Parse(typeof(PageType), txtPageName.Text.Trim());
        string branchNo = GVar.LoginBranchNo;
        string Oper = GVar.OperId;
        string tradeType = GVar.TradeType;
        // An area operator at branch "0000" queries with the area code and trade type "99";
        // dicParam below still carries the raw login branch and trade type.
        if (branchNo == "0000" && GVar.IsAreaOper)
        {
            branchNo = GVar.CBranchAearNo;
            tradeType = "99";
        }
        Dictionary<string, string> dicParam = new Dictionary<string, string>();
        //数据以及权限条件
        //根据数据以及权限条件，组合查询条件
        GetDataGrantConditions(ref dicParam);
        dicParam.Add("LoginBranchNo", BasePage.GVar.LoginBranchNo);
        dicParam.Add("OperId", BasePage.GVar.OperId);
        dicParam.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        dicParam.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        dicParam.Add("BranchHeader", GVar.BranchHeader);
        dicParam.Add("TradeType", GVar.TradeType);
        // hidflg is "Y" once a search has run, and txtQuery is the trimmed search text; pageModel
        // is then written back into the grid.
        UCCommonBLL.GetBaseCode(ucType, posType, branchNo, txtItemNO.Text, hidflg.Text, txtQuery.Text.Trim(), Oper, tradeType, pageModel, supClsNo, dicParam);
        ColumnsSetting.SetPagingModel(pageModel, gvItemList);

    }


    /// <summary>
    /// 检查客户是否是仓库下属客户
    /// </summary>
    /// <param name="supcustNo">客户代码</param>
    /// <param name="branchNo">机构代码</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckCustomIsBranch(string supcustNo, string branchNo)
    {
        BDItemCombsplitBll _objBLL = new BDItemCombsplitBll();
        string result = "0";
        result = _objBLL.GetCheckCustomIsBranch(supcustNo, branchNo);
        // A null or empty result becomes "0", the value the client script treats as the customer
        // not belonging to the branch.
        result = string.IsNullOrEmpty(result) ? "0" : result;
        return result;
    }


    #endregion

    #region 检索
    protected void hidQuery_Click(object sender, EventArgs e)
    {
        // The flag stays "Y" in the text box, so later rebinds keep using the search text.
        hidflg.Text = "Y";
        gvItemList.DataTableBing();

    }
    #endregion

    #region gvCommoditySearch_Sorting 排序
    protected void gvItemList_Sorting(object sender, GridViewSortEventArgs e)
    {
        DataBindGridView();
    }
    #endregion

    #region gvCommoditySearch_PageIndexChanging分页
    protected void gvItemList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        DataBindGridView();
    }
    #endregion
    #region gvCommoditySearch_RowDataBound 合计
    protected void gvItemList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            UCType ucType = (UCType)Enum.Parse(typeof(UCType), txtUCType.Text.Trim());
            string strScript = " ";
            // With SupFlag present, the row's code goes to the parent function named in
            // hidCallback, called with hidCallbackArgs and the code. The dialog closes only for a
            // non-blank code, and the early return skips the cell alignment below.
            if (Request.QueryString["SupFlag"] != null)//采购订货使用
            {
                e.Row.Attributes.Add("onclick", "try{var returnVal='" + e.Row.Cells[1].Text.Trim().Replace("&nbsp;", "") + "';" +
                                                "if (typeof Doc.parentModalDialog()." + hidCallback.Value + " === 'function') Doc.parentModalDialog()." + hidCallback.Value + "(" + hidCallbackArgs.Value + ",returnVal);" +
                                                "if(trim(returnVal)!='')parent.close();}catch(e){}");
                return;
            }
            else
            {
                // All field-setting statements sit inside a guard that skips rows whose code cell
                // is empty.
                strScript += " if('" + e.Row.Cells[1].Text.Replace("&nbsp;", "") + "'!='') ";
                strScript += " {";
                // checkPos marks the end of the guard's opening brace, where the branch check
                // below can be inserted. For code C001 the script is " if('C001'!='')  {", so
                // checkPos is 19.
                int checkPos = strScript.Length;

                strScript += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='" + e.Row.Cells[1].Text.Trim() + "';";
                //显示文本
                if (Request.QueryString["txtShow"] != null && Request.QueryString["txtShow"].ToString().Trim() != "")
                {
                    // This branch and the one after it read txtName without a null check, so the
                    // query string must include txtName, even if empty.
                    if (Request.QueryString["txtName"].ToString().Trim() != "")
                    {
                        // With a name field, the display value becomes "[code]name"; otherwise it
                        // is the code alone.
                        strScript += "var retStr='[" + e.Row.Cells[1].Text.Trim() + "]'; ";
                        strScript += "try{ retStr+='" + e.Row.Cells[2].Text.Trim() + "';} catch(e){}";
                    }
                    else
                    {
                        strScript += "var retStr='" + e.Row.Cells[1].Text.Trim() + "'; ";
                    }
                    strScript += "Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtShow"]) + "').value=retStr; ";
                }
                if (Request.QueryString["txtName"].ToString().Trim() != "")
                {
                    strScript += "   try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='" + e.Row.Cells[2].Text.Trim() + "';}catch(e){}";
                }
                if (Request.QueryString["HidButtonID"] != null && Request.QueryString["HidButtonID"].ToString().Trim() != "")
                {
                    // For BasItem the parent's button is clicked before closing; otherwise the
                    // click is passed to parent.close so it runs once the dialog closes.
                    if (txtPageName.Text == "BasItem")
                    {
                        strScript += " try{ {Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()}; parent.close();}catch(e){}";
                    }
                    else
                    {
                        strScript += "parent.close(function(){Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["HidButtonID"]) + "').click()});";
                    }
                }
                else
                {
                    strScript += "parent.close();";
                }

                string strSupplier = string.Empty;
                string[] strArr;
                // 0.供应商,1.客户,2.仓库
                string customerType = PubClass.GetSystemValue("adm_customer_type", string.Empty);
                if (!string.IsNullOrWhiteSpace(customerType))
                {
                    // Only the first '/'-separated part is used: "2/1" gives strSupplier "2".
                    strArr = customerType.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    strSupplier = SIString.TryStr(strArr[0]);
                }

                #region 选中客户时检查是否属于当前机构管理
                // The check applies only to WholesaleSaleCust, not the by-condition variant, for
                // an area operator logged in at "0000" when the setting's first part is "2".
                if (ucType == UCType.WholesaleSaleCust && BasePage.GVar.IsAreaOper && strSupplier=="2" && BasePage.GVar.LoginBranchNo == "0000")
                {
                    // The script after checkPos is set aside, and the check is inserted ahead of
                    // it. A failed check clears the parent's code and name fields and returns
                    // before the saved statements run, so the dialog stays open.
                    string strTail = strScript.Substring(checkPos);
                    strScript = strScript.Substring(0, checkPos);
                    strScript += "var transNo = Doc.parentModalDialog().document.getElementById('ctl00_hidTransNO').value;";
                    // The check runs only when the parent's hidTransNO is SS, SO or RI and a
                    // branch number has been entered.
                    strScript += "if(transNo == 'SS' || transNo == 'SO' || transNo == 'RI'){";
                    strScript += "  var branchNo = trim(Doc.parentModalDialog().document.getElementById('ctl00_CPHSheetMaster_txtBranchNo_txtNO').value);";
                    strScript += "if(branchNo != ''){";
                    // AjaxPro's proxy call returns an object whose value holds
                    // CheckCustomIsBranch's result string.
                    strScript += "  var result = CommonPage_CustomSelect.CheckCustomIsBranch('" + e.Row.Cells[1].Text.Trim() + "', branchNo).value;";
                    strScript += "if (result == '0') {";
                    strScript += "   alert('[" + e.Row.Cells[1].Text.Trim() + "]不是['+branchNo+']仓库所管理的客户！');";
                    strScript += "   Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtNO"]) + "').value='';";
                    strScript += "   try{Doc.parentModalDialog().document.getElementById('" + HttpUtility.JavaScriptStringEncode(Request.QueryString["txtName"]) + "').value='';}catch(e){}";
                    strScript += "   return;";
                    strScript += "}}} ";
                    strScript += strTail;
                }
                
                #endregion 选中客户时检查是否属于当前机构管理

                // Closes the guard block opened after the empty-code test.
                strScript += " }";

                e.Row.Attributes.Add("onclick", strScript);
            }
            e.Row.Cells[0].HorizontalAlign = HorizontalAlign.Center;
        }
    }
    #endregion
}
