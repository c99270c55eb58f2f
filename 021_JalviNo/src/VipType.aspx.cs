/*
 * Lists the vip types in a paged grid and opens VipTypeInput.aspx in a modal dialog to add or
 * modify one. On first load the query-string menu id is stored in ViewState and read back through
 * MenuID for the dialog URLs and for printing. SetData sets the display format of the oper_date
 * column and rebinds the grid, and gvItemFabric_Bind fills the grid through a paging model built
 * from the menu's column settings. A postback whose event argument is "Load" reruns SetData.
 * Values placed into script strings go through ScriptUrlValue.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Label = System.Web.UI.WebControls.Label;
using CheckBox = System.Web.UI.WebControls.CheckBox;
using EVMETOR.Common;
using Microsoft.Reporting.WebForms;

/// <summary>
/// 会员类型
/// </summary>
public class ProCode_Vip_VipType : BasePage
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.HtmlControls.HtmlTable mainTB;
    protected System.Web.UI.WebControls.TreeView TVItemType;
    protected System.Web.UI.WebControls.TextBox hidTypeId;
    protected System.Web.UI.WebControls.TextBox hidParentCls;
    protected System.Web.UI.WebControls.TextBox hidNotCheckMod;
    protected System.Web.UI.WebControls.Button btnRefresh;
    protected System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected System.Web.UI.HtmlControls.HtmlButton btnModify;
    protected System.Web.UI.HtmlControls.HtmlButton btnDelete;
    protected System.Web.UI.HtmlControls.HtmlButton btnPrint;
    protected System.Web.UI.HtmlControls.HtmlButton btnSet;
    protected System.Web.UI.HtmlControls.HtmlButton btnReturn;
    protected EVMETOR.WebControl.GridViewEx gvItemFabric;

    /// <summary>
    /// 注入的会员类型的BLL
    /// </summary>
    RMVipTypeBll _rmVipTypeBll = new RMVipTypeBll();
    /// <summary>
    /// Returns an empty string when no menu id was stored.
    /// </summary>
    public string MenuID
    {
        get
        {
            if (this.ViewState["MenuID"] == null)
            {
                return "";
            }
            return (this.ViewState["MenuID"].ToString());
        }
    }
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                // Stored only on first load; ViewState carries it across postbacks.
                this.ViewState["MenuID"] = Request.QueryString["menuId"];
            }
            // Client-side checks on the selected type id cancel the postback when they return
            // false.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidTypeId.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheckDel('" + hidTypeId.ClientID + "')) return false;");

            BindTree();
            SetData();
        }

        // Client script can post the argument "Load" to refresh the grid without pressing a
        // button.
        string eventArgs = Request.Params.Get(postEventArgumentID);
        if (eventArgs == "Load")
        {
            ExecFunc();
        }
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }
    private void ExecFunc()
    {
        SetData();

    }
    /// <summary>
    /// 绑定树
    /// </summary>
    private void BindTree()
    {
        // The tree is a fixed two-node structure built in code, not loaded from data.
        TreeNode Root = new TreeNode("会员类别");
        TreeNode Child1 = new TreeNode("会员");


        Root.ChildNodes.Add(Child1);

        TVItemType.Nodes.Add(Root);
    }
    /// <summary>
    /// 处理数据
    /// </summary>
    public void SetData()
    {
        BoundFieldEx field = gvItemFabric.GetColumn("oper_date") as BoundFieldEx;
        if (field != null)
        {
            // A date format containing "HH" makes oper_date show the time as well; any other
            // format shows the date only.
            if (GVar.DateFormat.Contains("HH"))
            {                                             //用户选择了含有时分秒的格式
                field.GlobalFormat = EVMETOR.WebControl.GlobalFormatType.YearMonthDayTime;
            }
            else
            {
                field.GlobalFormat = EVMETOR.WebControl.GlobalFormatType.YearMonthDay;
            }
        }
        gvItemFabric.DataTableBing();

    }
    /// <summary>
    /// 模块样式绑定事件
    /// </summary>
    public void gvItemFabric_Bind()
    {
        // Column settings are loaded per menu id, DataList column type and operator.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), (int)ColumnType.DataList, GVar.OperId, gvItemFabric);
        PagingBase pb = ColumnsSetting.GetPagingModel(gvItemFabric);
        //单体版中重复客户 重复商品功能是不显示的
        string StrTradeVersions = PubClass.GetSystemValue("TradeVersions");
        // When TradeVersions is "A", the itemflag column is hidden and removed; the index > 0
        // check means a column at index 0 is kept.
        if (StrTradeVersions == "A")
        {
            int coluindex = gvItemFabric.GetColIndex("itemflag");
            if (coluindex > 0)
            {
                BoundFieldEx fi = (BoundFieldEx)gvItemFabric.Columns[coluindex];
                fi.ColVisible = false;
                BoundFieldEx fieldColVisible = gvItemFabric.GetColumn("itemflag") as BoundFieldEx;
                fieldColVisible.ColVisible = false;
                gvItemFabric.Columns.RemoveAt(coluindex);
            }
        }
        // The paging model is filled by the BLL and then applied to the grid by SetPagingModel.
        _rmVipTypeBll.GetVipTypeInfo(pb);
        ColumnsSetting.SetPagingModel(pb, gvItemFabric);
    }

    /// <summary>
    /// 节点变动事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        bool blParent = TVItemType.SelectedValue == "会员类别" ? true : false;
    }

    /// <summary>
    /// 新增按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Sets a dialog size of 550 by 400.
        string vWidth = "var iWidth=550;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // An empty type_id and the Insert state, converted to a short, open the dialog in add
        // mode; the random filter value makes each open request a fresh URL.
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog('VipTypeInput.aspx?menuId={1}&type_id=&type={2}&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title=新增');</script>", vWidth, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Insert)), false);
    }

    /// <summary>
    /// 生成脚本字符串中使用的URL参数值
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string ScriptUrlValue(string value)
    {
        // Percent-escapes the value and then escapes it for a JavaScript string literal; null
        // becomes empty, and for example "a b" becomes "a%20b".
        return HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(value ?? string.Empty));
    }

    /// <summary>
    /// 刷新按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        SetData();
    }

    /// <summary>
    /// 修改按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        string vWidth = "var iWidth=550;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // Modify mode passes the selected type id from hidTypeId.
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog('VipTypeInput.aspx?menuId={1}&type_id={3}&type={2}&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title=修改');</script>", vWidth, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Modify), ScriptUrlValue(hidTypeId.Text.Trim())), false);
    }

    /// <summary>
    /// 删除按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string typeId = hidTypeId.Text;
        // Deletion is refused when cards exist under the type, and the id is JavaScript-encoded
        // before it goes into the alert.
        if (_rmVipTypeBll.IsTypeExistsBll(typeId))
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, GetType(), "SHOW", string.Format("<script>alert('会员等级[{0}]下面存在会员卡，不允许删除！');</script>", HttpUtility.JavaScriptStringEncode(typeId)), false);
            return;
        }
        // The success alert appears only when Delete reports more than 0 rows, but the selection
        // is cleared and the grid refreshed in every case.
        if (_rmVipTypeBll.Delete(typeId) > 0)
            Alert("删除成功！", Page);
        hidTypeId.Text = "";
        SetData();
    }

    /// <summary>
    /// 列设置按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int colType = (int)ColumnType.DataList;
        // btnRefresh's client id is passed along with the settings window call.
        OpenColumnsSettingWindow(menuId, colType, GVar.OperId, gvItemFabric, Page, btnRefresh.ClientID, null);
    }
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int type_id = gvItemFabric.GetColIndex("type_id");

            // Rows are decorated only when the grid has a type_id column.
            if (type_id >= 0)
            {
                // The text of the type_id cell's hyperlink is the id placed in the dialog URL.
                string parent_id = ((HyperLink)e.Row.Cells[type_id].Controls[0]).Text;
                string vWidth = "var iWidth=550;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
                // The script sits in a javascript: URL, which the browser percent-decodes once
                // before running, so every % is doubled; "a b" becomes "a%20b", then "a%2520b" in
                // the href, and is decoded back to "a%20b" when the link runs.
                string js = string.Format("{0}window.showModalDialog('VipTypeInput.aspx?menuId={1}&type_id={3}&type={2}&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title=修改');", vWidth, ScriptUrlValue(MenuID).Replace("%", "%25"), Convert.ToInt16(SheetState.Modify), ScriptUrlValue(parent_id).Replace("%", "%25"));

                ((HyperLink)e.Row.Cells[type_id].Controls[0]).NavigateUrl = "javascript:" + js;
                ((HyperLink)e.Row.Cells[type_id].Controls[0]).Style.Add("TEXT-DECORATION", "underline");
                ((HyperLink)e.Row.Cells[type_id].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[type_id].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }
    /// <summary>
    /// 用于打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing stops with an alert when the grid has no rows.
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        // In IsDemo or IsNoneDog mode, printing is allowed only when the system value
        // print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport commReport = new CommReport();
        string menuId = MenuID;
        string reportName = "BasicCode";//报表
        ReportParameter print_inoper = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter print_title = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter print_searchtime = new ReportParameter("searchTime", "");


        ReportParameter[] reportParams = new ReportParameter[] { print_inoper, print_title, print_searchtime };
        PagingBase pb = new PagingBase();
        // Requests all rows, so the report covers the whole list and not just the current page.
        pb.GeAllData = true;
        commReport.menuId = menuId;
        commReport.listDf = gvItemFabric.Columns;
        commReport.rptParam = reportParams;
        commReport.dtdata = _rmVipTypeBll.GetVipTypeInfo(pb).ResultDt;
        // The report definition and data travel in Session under "pintQryData"; the report page's
        // URL carries only the report name and the menu id.
        Session["pintQryData"] = commReport;
        // Opens the report window and resizes it to the full available screen.
        string script = "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + reportName + "&menuId=" + ScriptUrlValue(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
            "var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>";
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", script, false);
    }
}
