/*
 * Lists operators currently connected, filtered by operator id and IP prefix, and lets an admin
 * force one of them to log out. The selected row arrives in hidFlowId as tab-separated fields. The
 * first field is compared with the current operator's guid to block a self-logout, and the whole
 * string goes to RptQueryBll.ForceLogout. A successful logout is logged with both operators'
 * branch and id, and the grid is rebound either way.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

/***********************************
 *
 *作用：踢出账号
 * ********************************/

public partial class ProCode_Adm_OperatorStop : BasePage
{
    public ProCode_Adm_OperatorStop()
    {

    }

    SYSConnectionBll _objConnBll = new SYSConnectionBll();

    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    CommReport objprint = new CommReport();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnDelect.Attributes.Add("onclick", "if(!RunCheckDelectLog('" + this.hidFlowId.ClientID + "')) return false;");

            // Client script that runs when the grid's page buttons are clicked.
            gvRpt.PageButtenClick = "Wait();";
            this.gvRpt.ResetEmptyData(); //初始化控件
        }

        RegisterJs("SetDivHegith(5, '', 'divQuery')", Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        this.gvRpt.CurrentPageIndex = 0;
        this.gvRpt.Attributes["SortExpression"] = null;
        this.gvRpt.Attributes["SortDirection"] = null;

        this.gvRpt.DataTableBing();
    }

    protected void gvRpt_Bind()
    {
        //获取gridview设置用户定义
        ColumnsSettingNew.GetSettings(Request["menuId"].Trim(), 1, "1001", this.gvRpt);

        PagingBase _pageModel = ColumnsSettingNew.GetPagingModel(gvRpt);//获取分页设置数据
        // The paging model takes its index and size from the grid, and its row count and result
        // table are copied onto the grid for display.
        GetOper(_pageModel);

        _pageModel.PageIndex = this.gvRpt.CurrentPageIndex;
        _pageModel.PageSize = this.gvRpt.PageSize;
        this.gvRpt.RowCount = _pageModel.RowCount;
        this.gvRpt.DtSource = _pageModel.ResultDt;
    }


    /// <summary>
    /// 获取在线操作员
    /// </summary>
    public PagingBase GetOper(PagingBase pageModel)
    {
        t_sys_connection _model = new t_sys_connection();
        // The operator id is passed as typed, or as an empty string when blank. The IP filter is a
        // prefix pattern, "%" when blank.
        _model.OperId = (this.txtOperId.objNo.Text == "") ? ("") : (this.txtOperId.objNo.Text.Trim());
        _model.IpAddr = (txtComputer .Text == "") ? ("%") : (txtComputer .Text + "%");

        // Both time bounds passed to the online query are the current time.
        DateTime _FromDate = DateTime.Now;
        DateTime _ToDate = DateTime.Now;

        RptQueryBll _bll = new RptQueryBll();
        pageModel = _bll.GetOperOnLine(_model, pageModel, _FromDate, _ToDate);

        return pageModel;
    }

    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // 将选定操作员踢出
        RptQueryBll _bll = new EVMETOR.ISHOP4.BLL.RptQueryBll();
        string ResultMsg = string.Empty;
        string operGuid = BasePage.GVar.OperGuid;
        // Split on (char)9, the tab character: "g1<TAB>B01<TAB>op7" yields guid, branch and
        // oper_id fields. The self-logout check runs only when at least two fields exist.
        string forceinfo = hidFlowId.Text.Trim();
        //检查是否想踢出自己
        string[] parray = forceinfo.Split((char)9);

        if (parray.Length > 1 && parray[0] == operGuid)
        {
            BasePage.Alert("不能踢出当前账号！", Page);
            return;
        }

        bool isSuccess = _bll.ForceLogout(operGuid, forceinfo, ref ResultMsg);
        if (isSuccess)
        {
            AddRecored(parray);
            BasePage.Alert("踢出成功！", Page);
        }
        else
        {
            // A message returned by ForceLogout takes priority over the generic failure text.
            if (!string.IsNullOrEmpty(ResultMsg)) BasePage.Alert(ResultMsg, Page);
            else BasePage.Alert("踢出失败！", Page);
        }

        this.gvRpt.DataTableBing(); //数据绑定
    }

    // 记录后台踢账号的日志
    private void AddRecored(string[] arr)
    {
        // Logged only when at least three fields exist, since indexes 1 and 2 are read into the
        // description.
        if (arr.Length >= 3)
        {
            string desc = string.Format("操作员分店：{0},操作员oper_id:{1},被踢账号分店：{2},被踢账号oper_id：{3}", BasePage.GVar.LoginBranchNo, BasePage.GVar.OperId, arr[1] ?? "NONE", arr[2] ?? "NONE");
            PubClass.GetOperLog("后台踢账号", desc, "D", "踢出账号", null, "后台数据库日志");
        }
    }
}
