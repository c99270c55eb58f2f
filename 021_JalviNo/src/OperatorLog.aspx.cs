/*
 * Queries the operation log, filtered by operator, branch, transaction number, description and
 * date range, into a paged grid whose columns follow the user's saved column settings. GetOperLog
 * turns the filter controls into a RptQuery of wildcard patterns and passes it, with data-grant
 * conditions, to RptQueryBll. Both grid binding and printing use that method. Printing requests
 * all data, stores it in session with report parameters and opens a report window, while delete
 * removes one client-selected entry and rebinds the grid.
 */
using System;
using System.Web ;
using System.Web.Security ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.WebControls.WebParts ;
using System.Web.UI.HtmlControls ;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

/***********************************
 *
 *作用：日志查询
 * ********************************/

public partial class ProCode_Adm_OperatorLog : BasePage
{
    public ProCode_Adm_OperatorLog()
    {

    }
 
    SYSOperatorLogBll _objOperLogBll = new SYSOperatorLogBll();


    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    CommReport objprint = new CommReport();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The click handler cancels the postback whenever RunCheckDelectLog, given the hidden
            // box's client id, returns false.
            this.btnDelect.Attributes.Add("onclick", "if(!RunCheckDelectLog('" + this.hidFlowId.ClientID + "')) return false;");

            //查询条件赋初值
            string _DateInit = PubClass.GetSystemValue("Report_Query_day");
            if (_DateInit != "")
            {
                ucDate.Text = DateTime.Now.AddDays(-Convert.ToDouble(_DateInit)).ToString("yyyy-MM-dd");
            }
            else
            {
                ucDate.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
            }
            ucDate.Text2 = DateTime.Now.ToString("yyyy-MM-dd");
            //初始化
            this.gvRpt.ResetEmptyData(); //初始化控件

        }

        RegisterJs("SetDivHegith(5, '', 'divQuery')", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvRpt', 'divQuery')", Page);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // A new query starts from page one and clears any sort held in the grid attributes, so
        // earlier paging or sorting does not carry into the new filter.
        this.gvRpt.CurrentPageIndex = 0;
        this.gvRpt.Attributes["SortExpression"] = null;
        this.gvRpt.Attributes["SortDirection"] = null;

        this.gvRpt.DataTableBing();
    }

    /// <summary>
    /// Order matters here: column settings are applied to the grid first, then the paging model is
    /// read from the grid, filled by the query and written back.
    /// </summary>
    protected void gvRpt_Bind()
    {
        //获取gridview设置用户定义
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, BasePage.GVar.OperId, this.gvRpt);

        PagingBase _pageModel = ColumnsSetting.GetPagingModel(gvRpt);//获取分页设置数据
        GetOperLog(_pageModel);
        ColumnsSetting.SetPagingModel(_pageModel, gvRpt);
    }


    /// <summary>
    /// 获取日志
    /// </summary>
    public PagingBase GetOperLog(PagingBase pageModel)
    {
        RptQuery _model = new RptQuery();
        // Operator and branch are prefix matches ("X%"), while transaction number and description
        // are contains matches ("%X%"). An empty box becomes "%" and matches everything.
        _model.OperId = (txtOperId.objNo.Text == "") ? ("%") : (txtOperId.objNo.Text.Trim()+ "%");
        _model.BranchNo = (txtBranch.objNo.Text == "") ? ("%") : (txtBranch.objNo.Text.Trim() + "%");
        _model.TranNo = (txtTranNo.Text == "") ? ("%") : ("%" + txtTranNo.Text.Trim() + "%");
        _model.Description = (txtDescription.Text == "") ? ("%") : ("%" + txtDescription.Text.Trim() + "%");
        if (this.ucDate.Text != "")
        {
            _model.BeginDate = Convert.ToDateTime(this.ucDate.Text);
        }
        if (this.ucDate.Text2 != "")
        {
            // The end date is pushed to 23:59:59.997 of the chosen day, so rows logged at any time
            // on that last day fall inside the range.
            _model.EndDate = Convert.ToDateTime(DateTime.Parse(this.ucDate.Text2).ToString("yyyy-MM-dd") + " 23:59:59.997");
        }
        _model.SheetNo = BasePage.GVar.LoginBranchNo;
        //分店权限
        Dictionary<string, string> dataGrantCondition = new Dictionary<string, string>();
        // Filled by reference with the data-grant conditions and handed to the BLL together with
        // the query model.
        GetDataGrantConditions(ref dataGrantCondition);
        RptQueryBll _bll = new RptQueryBll();
        pageModel = _bll.GetOperLog(_model, pageModel, dataGrantCondition);

        return pageModel;
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {

        string _menuId = Request.QueryString["menuId"].ToString();
        int _clientType = 1;
        BasePage.OpenColumnsSettingWindow(_menuId, _clientType, BasePage.GVar.OperId, this.gvRpt, this.Page, btnQuery.ClientID);
    }

    protected void btnDelect_Click(object sender, EventArgs e)
    {
        // hidFlowId holds the clicked row's flow_id (the grid's data-selbox); the client check on
        // the delete button stops an empty one, and a non-numeric value throws here.
        decimal decLOGFlowId = Convert.ToDecimal(this.hidFlowId.Text.Trim());
        // The returned row count decides the message, with more than zero meaning success. The
        // grid is rebound in both cases.
        int _intReturnedNum = _objOperLogBll.Delete(decLOGFlowId);
        if (_intReturnedNum > 0)
        {
            BasePage.Alert("删除成功！", Page);
        }
        else
        {
            BasePage.Alert("删除失败！", Page);
        }

        this.gvRpt.DataTableBing(); //数据绑定
    }


    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing is refused when the grid shows no rows, before any query runs.
        if (gvRpt.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        //演示、无锁状态不能打印
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            // When IsDemo or IsNoneDog is set, printing is blocked unless print_demo_use is
            // exactly "1".
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport cr = new CommReport();

        #region 准备参数
        string _menuId = Request.QueryString["MenuId"].ToString();
        string _ReportNo = "BasicCode";

        //报表显示参数数据
        ReportParameter ParameterInOper = new ReportParameter("inoper_id", BasePage.GVar.OperName);
        ReportParameter ParameterPTitle = new ReportParameter("print_title", CommonBLL.GetMenuName(_menuId).Trim()); //查询菜单名称
        ReportParameter ParameterOperDate = new ReportParameter("searchTime", "");
        ReportParameter[] paras = { ParameterInOper, ParameterPTitle, ParameterOperDate };

        #endregion


        PagingBase _model = new PagingBase();
        // A new paging model with GeAllData set is used instead of the grid's, so the print data
        // is not taken from the grid's current page settings.
        _model.GeAllData = true;


        cr.menuId = _menuId;
        cr.listDf = this.gvRpt.Columns;
        cr.rptParam = paras;
        cr.dtdata = GetOperLog(_model).ResultDt;

        //保存数据
        Session["pintQryData"] = cr;

        //弹出报表窗体
        string clientScript = "<script>"
                           + "var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + _ReportNo + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(_menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');"
                           + "var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);"

                           + "window.opener=null;window.open('','_self');  </script>";

        // The report URL carries only the report name and menu id, and the data travels through
        // the pintQryData session entry. The menu id is URL-encoded and then escaped for the
        // single-quoted JavaScript string it sits in.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", clientScript, false);
    }

}
