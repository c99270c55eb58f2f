/*
 * Lists notices in a paged grid and lets the operator open a modal input dialog to add or view
 * one, delete the checked ones, or open the grid's column settings. The first load, Query and
 * Refresh all reload the grid through SetData. Two hidden fields carry the client-side selection:
 * HFlowID holds the notice to view and HFlowID2 the ids to delete. gvMsg_Bind empties both fields,
 * and the client arrItemList, each time the list is loaded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Amd_PublicNotice : BasePage
{
    protected UpdatePanel UpdatePanel1;
    protected HtmlTable mainTB;
    protected TextBox hidTypeId;
    protected TextBox hidParentCls;
    protected TextBox hidNotCheckMod;
    protected Button btnRefresh;
    protected HtmlButton btnInsert;
    protected HtmlButton btnModify;
    protected HtmlButton btnDelete;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected Button btnQuery;
    protected GridViewEx gvMsg;
    protected HiddenField HFlowID;
    protected HiddenField HFlowID2;

    SYSMailmsgInfoBll _sysMsgBll = new SYSMailmsgInfoBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        //删除
        btnModify.Attributes.Add("onclick", "if(!RunCheck('" + HFlowID.ClientID + "')) return false;");
        // Both handlers cancel the postback when the client check on their hidden field returns
        // false. They are attached on every request, not only the first.
        btnDelete.Attributes.Add("onclick", "if(!RunCheckDel('" + HFlowID2.ClientID + "')) return false;");
        if (!Page.IsPostBack)
        {
            SetData();
        }
        // This is registered on every round-trip, so all checkboxes come back unchecked after each
        // postback, which matches the cleared selection fields.
        RegisterJs2("checkFalse", "$('input:checkbox').attr('checked',false)", this.Page);
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');", this.Page);
        // The grid id is written out literally, so it matches only while the grid keeps this
        // client id inside the master page.
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvMsg', 'gvdiv')", this.Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }

    public void SetData()
    {
        gvMsg.DataTableBing();
    }

    //列表展示数据
    public void gvMsg_Bind()
    {
        //获取工作流表格配置，设置分页属性，获取datatable
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvMsg);
        // Column settings for the menuId and operator are applied first; then the grid's paging
        // state is read into the model that the list query uses.
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvMsg);

        // The list is filtered by login branch and operator. The call's return value is not kept,
        // and SetPagingModel copies the model back onto the grid.
        _sysMsgBll.GetMailMsgList(pagingModel, GVar.LoginBranchNo, GVar.OperId);
        ColumnsSetting.SetPagingModel(pagingModel, gvMsg);

        // The previous selection is dropped because the rows it pointed to may no longer be on the
        // rebound page.
        HFlowID.Value = "";
        HFlowID2.Value = "";
        RegisterJs2("clearlist", "arrItemList=[];", this.Page);
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        string strJS = "var iWidth=640;var iHeight=410;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // type=1 opens the input page in new mode with an empty type_id. The random filter value
        // makes the URL differ on every open.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> " + strJS + "window.showModalDialog('SystemMsgInput.aspx?type_id=&type=1&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=系统公告 - 新增; center=yes; scroll=no; resizable=no; status=no');</script>", false);

    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        SetData();
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        string strJS = "var iWidth=640;var iHeight=400;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // type=3 opens the selected notice read-only. The id is URL-encoded and then escaped,
        // because it is placed inside a quoted JavaScript literal.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> " + strJS + "window.showModalDialog('SystemMsgInput.aspx?type_id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(HFlowID.Value)) + "&type=3&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px;title=系统公告 - 查看; center=yes; scroll=no; resizable=no; status=no');</script>", false);
        hidTypeId.Text = "";
        SetData();
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string flowIds = HFlowID2.Value;
        if (flowIds.Trim() == "")
        {
            Alert("请至少选择一笔，才可以删除！", Page);
            return;
        }

        // The whole id string goes to a single delete call. A zero result shows no message, but
        // the selection is still cleared and the list reloaded.
        if (_sysMsgBll.DelMailMsg(flowIds) > 0)
        {
            Alert("删除成功！", Page);
        }
        HFlowID2.Value = "";
        hidTypeId.Text = "";
        SetData();
        RegisterJs2("clearlist", "arrItemList=[];", this.Page);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        // A request without menuId fails here on the Trim of a null value.
        string menuId = Request["menuId"].Trim();
        int levelCode = 1;
        string operId = GVar.OperId;

        //检查自定义的设置
        ColumnsSetting.CheckSettings(menuId, levelCode, operId, gvMsg);

        //打开设置页面
        OpenColumnsSettingWindow(menuId, levelCode, GVar.OperId, gvMsg, this.Page, btnQuery.ClientID);
    }
}
