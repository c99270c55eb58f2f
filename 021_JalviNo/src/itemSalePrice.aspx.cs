/*
 * Lists technicians, with a type tree beside the grid. Every grid bind goes through gvList_Bind,
 * which loads the saved column settings and then calls GetDataSource to filter by the tree's
 * selected value and the query box. Insert and modify open BeauticianInfoEdit.aspx in a modal
 * dialog and pass btnRefresh's client id along, while delete calls the service directly.
 * hfSelectedNo is shared state: the tree writes it as "value,text", and the modify and delete
 * buttons read it.
 */
using AjaxPro;
using Microsoft.Reporting.WebForms;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.CL;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using PageType = JalviNo.CalteNo.Common.PageType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_CL_BeauticianInfo : BasePage
{
    /// <summary>
    /// Both services are built in the constructor, so each page instance has its own.
    /// </summary>
    private readonly JalviNo.CalteNo.Application.CL.BeauticianInfoAppService _beauticianInfoAppService;
    private readonly JalviNo.CalteNo.Application.CL.BeauticianTypeAppService _beauticianTypeAppService;

    public ProCode_CL_BeauticianInfo()
    {
        _beauticianInfoAppService = new BeauticianInfoAppService();
        _beauticianTypeAppService = new BeauticianTypeAppService();
    }

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included.
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_CL_BeauticianInfo), this.Page);
        if (!IsPostBack)
        {
            // These steps run on first load only. The tree is built before the grid bind because
            // GetDataSource reads TreeViewType.SelectedValue. BindTree gets no argument here, so
            // the root node ends up selected.
            BindCtrlJsEvent();
            BindTree();
            gvList.DataTableBing();
        }
        SetDivHeight();
    }

    /// <summary>
    /// 查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        ReloadList();
    }
    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // The type number stays empty when no node is selected; the root node's value is also
        // empty.
        var typeNo = string.Empty;
        if (TreeViewType.SelectedNode != null)
        {
            typeNo = TreeViewType.SelectedValue.Trim();
        }
        // Math.random is appended so each dialog URL differs. menuId and typeNo are URL-encoded
        // and then JavaScript-escaped because they sit inside a quoted script string.
        ScriptManager.RegisterStartupScript(
            this.Page, this.GetType(), "SHOW",
            "<script> var iWidth=320;var iHeight=260;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;window.showModalDialog('BeauticianInfoEdit.aspx?menuId="
            + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString())) + "&typeNo=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(typeNo)) + "&Refreshid=" + btnRefresh.ClientID + "&t='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=" + Title + " - 新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The number passed to the dialog is whatever hfSelectedNo holds.
        var no = hfSelectedNo.Value.Trim();

        ScriptManager.RegisterStartupScript(
            this.Page, this.GetType(), "SHOW",
            "<script> var iWidth=320;var iHeight=260;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;window.showModalDialog('BeauticianInfoEdit.aspx?menuId="
            + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"])) + "&beauticianno=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(no)) + "&Refreshid=" + btnRefresh.ClientID + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=" + Title + " - 编辑;center=yes; scroll=no; resizable=no; status=no');</script>", false);
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        var no = hfSelectedNo.Value.Trim();

        // A blank or whitespace selection stops with an alert before the service is called.
        if (string.IsNullOrWhiteSpace(no))
        {
            Alert("请选择需要删除的行。", this.Page);
            return;
        }

        // The service's message is shown whatever the outcome; the grid is rebound only when
        // StateCode converts to true.
        var result = _beauticianInfoAppService.Remove(no);
        Alert(result.Message, this.Page);
        if (result.StateCode.ToBool())
        {
            gvList.DataTableBing();
        }
    }
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // An empty grid means there is nothing to print.
        if (this.gvList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印。", this.Page);
            return;
        }

        //如果是演示版或无锁状态下，则弹提示
        if ((GVar.IsDemo == true || GVar.IsNoneDog == true) && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            ScriptManager.RegisterStartupScript(
                this.Page, this.GetType(), "commprint",
                "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
            return;
        }

        var menuId = Request.QueryString["MenuId"];
        var printFile = "BasicCode";

        var rpoperid = new ReportParameter("inoper_id", GVar.OperName);
        var rptitle = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        var rptSearchTime = new ReportParameter("searchTime", "");
        var printParam = new[] { rpoperid, rptitle, rptSearchTime };

        // GeAllData makes GetDataSource ignore paging, so the report holds every matching row, not
        // just the visible page.
        var pageModel = new PagingBase();
        pageModel.GeAllData = true;

        var commPrintSet = new CommReport
        {
            menuId = menuId,
            listDf = this.gvList.Columns,
            rptParam = printParam,
            dtdata = GetDataSource(pageModel).ResultDt
        };

        // The report settings go into Session under pintQryData before the report window is
        // opened.
        Session["pintQryData"] = commPrintSet;
        ScriptManager.RegisterStartupScript(
                this.Page, this.Page.GetType(), "onrptprint",
           "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + printFile + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) +
           "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
           "var h = screen.availHeight;var w = "
           + "screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int moduleType = 1;          //员工模块选择, 传1

        // btnQuery's client id goes to the settings window together with the grid.
        OpenColumnsSettingWindow(menuId, moduleType, GVar.OperId, this.gvList, this.Page, this.btnQuery.ClientID);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void btnRefresh_Click(object sender, EventArgs e)
    {
        // Rebinds with the current page and filters, unlike ReloadList, which first resets to page
        // one.
        gvList.DataTableBing();
    }
    /// <summary>
    /// gridview 绑定
    /// </summary>
    protected void gvList_Bind()
    {
        // 使表格显示保存的设置
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvList);
        // Paging state is read from the grid, filled by GetDataSource, and then written back to
        // the grid with the row count.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvList);
        pageModel = GetDataSource(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, gvList);
    }

    /// <summary>
    /// 行绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking a beautician number clicks btnModify through script.
            var modifyScript = "document.all." + btnModify.ClientID + ".click();";
            var noIndex = gvList.GetColIndex("beautician_no");
            // The link is set only when the index is zero or more, and the cell's first control is
            // cast to HyperLink.
            if (noIndex >= 0)
            {
                var item =
                    ((HyperLink)(object)
                        e.Row.Cells[noIndex].Controls[0]);
                item.NavigateUrl = "javascript:" + modifyScript;
                item.Style.Add("text-decoration", "underline");
                item.Attributes.Add("onmouseover", "this.style.color='red';");
                item.Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    /// <summary>
    /// 树形结构查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TreeViewType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Stores the node's value and text joined by a comma, for example "01,[01]Hair", then goes
        // back to page one for the new type.
        hfSelectedNo.Value = TreeViewType.SelectedNode.Value.Trim() + "," + TreeViewType.SelectedNode.Text.Trim();
        ReloadList();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    private void ReloadList()
    {
        gvList.CurrentPageIndex = 0;
        gvList.DataTableBing();
    }

    /// <summary>
    /// 绑定树
    /// </summary>
    private void BindTree(string selectedNode = null)
    {
        // The tree is rebuilt from scratch on every call.
        TreeViewType.Nodes.Clear();

        var types = _beauticianTypeAppService.Find();

        var rootNode = new TreeNode{ Text = "所有技师", Value = "" };
        var selected = false;
        // Top-level nodes are types whose trimmed type_no has two characters. Longer numbers that
        // start with those two characters become their children, for example "0101" under "01".
        // Only these two levels are built.
        foreach (var type in types.Where(type => type.type_no.Trim().Length == 2))
        {
            var node = new TreeNode
            {
                Text = "[" + type.type_no.Trim() + "]" + type.type_name.Trim(),
                Value = type.type_no.Trim()
            };
            var typeNo = type.type_no.Trim();
            // A selectedNode whose first two characters match a top-level type selects and expands
            // that type; if none matches, the root is selected instead.
            if (!string.IsNullOrWhiteSpace(selectedNode) && selectedNode.Length >= 2 && typeNo == selectedNode.Substring(0, 2))
            {
                selected = true;
                node.Selected = true;
                node.Expand();
            }
            rootNode.ChildNodes.Add(node);
            if (types.Any(t => t.type_no != typeNo && t.type_no.Substring(0, 2) == typeNo))
            {
                AddChildNode(types, node);
            }
        }
        rootNode.Selected = !selected;
        rootNode.Expand();
        TreeViewType.Nodes.Add(rootNode);

        // Either the matched type or the root has been marked selected, and its value and text go
        // into hfSelectedNo; for the root this gives ",所有技师".
        hfSelectedNo.Value = TreeViewType.SelectedNode.Value.Trim() + "," + TreeViewType.SelectedNode.Text.Trim();
    }

    /// <summary>
    /// Adds as children the types whose first two characters equal the parent's value, skipping the
    /// parent's own number. The children get no further levels.
    /// </summary>
    private static void AddChildNode(IEnumerable<BeauticianTypeDTO> types, TreeNode parentNode)
    {
        foreach (var type in types.Where(type => type.type_no.Substring(0, 2) == parentNode.Value && type.type_no.Trim() != parentNode.Value))
        {
            var node = new TreeNode
            {
                Text = "[" + type.type_no.Trim() + "]" + type.type_name.Trim(),
                Value = type.type_no.Trim()
            };
            parentNode.ChildNodes.Add(node);
        }
    }

    /// <summary>
    /// 分页绑定
    /// </summary>
    /// <returns></returns>
    private PagingBase GetDataSource(PagingBase pageModel)
    {
        var query = txtQuery.Text.Trim();
        // The root's value is empty, so selecting the root passes an empty type number to the
        // search.
        var currentTypeNo = TreeViewType.SelectedValue;

        // The grid counts pages from 0 and the pager from 1, so grid page 0 asks for pager page 1.
        var pager = new GridPager(pageModel.PageIndex + 1, pageModel.PageSize);
        pager.PageType = PageType.Search;
        // IgoredPager follows GeAllData, so a print request fetches all rows.
        pager.IgoredPager = pageModel.GeAllData;
         
        var result = _beauticianInfoAppService.Search(currentTypeNo, query, pager);

        pageModel.ResultDt = result.Data.ToDataTable();

        // RowCount comes from ResultCount and feeds the grid's pager.
        pageModel.RowCount = result.Data.ResultCount;

        return pageModel;
    }

    /// <summary>
    /// 绑定控件的Js事件
    /// </summary>
    private void BindCtrlJsEvent()
    {
        // Enter clicks the query button through jQuery and returns false, so the key press does
        // not also trigger the form's default submit.
        txtQuery.Attributes.Add("onkeydown",
            "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false;}");
    }

    /// <summary>
    /// 设置DIV高度
    /// </summary>
    private void SetDivHeight()
    {
        // Called on every request so both layout scripts are sent again after postbacks; SetHeader
        // receives the grid's client id.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader', '"+this.gvList.ClientID+"', 'divQuery')", this.Page);
    }
}
