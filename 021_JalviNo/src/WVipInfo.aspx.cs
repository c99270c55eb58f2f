/*
 * Lists member records in a paged grid, filtered by card number, mobile, name and approval flag,
 * and lets an operator approve selected records into a member type, delete unapproved ones, set
 * columns and print. GetConditions builds the one filter dictionary that both gvOrder_Bind and
 * FabricDataBind pass to the BLL list query. The approve and delete handlers read the selected
 * keys from the comma-separated hidSheetNo field. They check every key with ValidStatus before
 * acting, and rebind the grid afterwards. Printing loads all filtered rows into a CommReport that
 * is kept in session, and then opens the report page in a new window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using Microsoft.Reporting.WebForms;
using Aspose.Cells;
using EVMETOR.ISHOP4.DAL;

public partial class ProCode_Weixin_WVipInfo : BasePage
{
    //会员基本信心BLL
    private t_rm_vip_info_weixin _bif = new t_rm_vip_info_weixin();
    //打印
    CommReport objprint = new CommReport();
    //列提示功能BLL
    private SYSColumnsBll _objColumnBll = new SYSColumnsBll();


    /// <summary>
    /// The search mode is kept in this page's view state; the fields below it are static and shared
    /// by all users and requests of the application, not kept per page.
    /// </summary>
    private string strQurey
    {
        // Returns an empty string when nothing has been stored yet, so readers never get null.
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static string branchNo = "";
    private static int index = 0;
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // The menu id is copied and the grid bound only on the first request; postbacks rebind
        // from the button handlers instead.
        if (!IsPostBack)
        {
            //折叠菜单ID
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();

            }
            SetData();

        }
        // Registered on every request, postbacks included, so the tree height and fixed grid
        // header are applied again after each round trip.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvOrder', 'SheetDetailDiv')", this.Page);
    }
    #endregion

    #region 条件
    /// <summary>
    /// Only filled fields add a key, so an empty form gives an empty dictionary. The emptiness
    /// check uses the untrimmed text, while the value is trimmed: " 123 " becomes card_id "123".
    /// </summary>
    private Dictionary<string, string> GetConditions()
    {
        Dictionary<string, string> Dicstr = new Dictionary<string, string>();

        if (!string.IsNullOrEmpty(txtCardNo.Text))
        {
            Dicstr.Add("card_id", txtCardNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtMobileNo.Text))
        {
            Dicstr.Add("mobile", txtMobileNo.Text.Trim());
        }
        if (!string.IsNullOrEmpty(txtVipName.Text))
        {
            Dicstr.Add("vip_name", txtVipName.Text.Trim());

        }
        // The value "-1" stands for every approval state, so no deal_flag key is added for it.
        if (rblApprove.SelectedValue != "-1")
        {
            Dicstr.Add("deal_flag", rblApprove.SelectedValue);
        }

        return Dicstr;
    }
    #endregion

    #region SetData
    public void SetData()
    {
        gvOrder.DataTableBing();

    }
    /// <summary>
    /// 会员信息绑定:带通用列设置
    /// </summary>
    public void gvOrder_Bind()
    {
        // Expects menuId in the request. The column settings are applied before the paging model
        // is read, and SetPagingModel runs after the data query.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrder);//用于绑定的表
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvOrder);//带通用列设置的分页控件
        Dictionary<string, string> Dicstr = GetConditions();
        _bif.GetVipInfoList(pageModel, Dicstr);
        ColumnsSetting.SetPagingModel(pageModel, gvOrder);//带通用列设置的数据绑定
    }
    #endregion


    public PagingBase FabricDataBind(PagingBase pageModel)
    {
        //参数设置模块
        Dictionary<string, string> Dicstr = GetConditions();
        // The page model returned by the BLL replaces the one passed in, and the caller gets that
        // returned model.
        pageModel = _bif.GetVipInfoList(pageModel, Dicstr);//加载数据源


        return pageModel;
    }
    #region 绑定表格中的事件
    protected void gvOrder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
    #endregion


    #region 点击设置标题
    public void btnSet_Click(object sender, EventArgs e)
    {
        string menuID = Request.QueryString["menuId"].ToString();
        int iType = 1;//全部列 只显示的布局列
        OpenColumnsSettingWindow(menuID, iType, GVar.OperId, gvOrder, this.Page, btnQuery.ClientID, null);//显示列设置按钮
    }

    #endregion

    #region 审核
    protected void btnApprove_Click(object sender, EventArgs e)
    {
        // A member type must be entered and must exist; its first row supplies limit_times for the
        // approval below.
        if (string.IsNullOrEmpty(txtCardType.Text))
        {
            Alert("会员类型不能为空!", Page);
            return;
        }

        DataTable dt = new RMVipTypeBll().GetVipTypeById(txtCardType.Text);
        if (dt==null||dt.Rows.Count<1)
        {
            Alert("会员类型不存在!", Page);
            return;
        }

        // For example, "A01, A02" becomes ["A01", "A02"]. An empty field gives an empty list,
        // which still goes to GetApproveModels.
        List<string> ListSheetNoList = new List<string>();
        if (!string.IsNullOrEmpty(hidSheetNo.Text))
        {
            string[] array = hidSheetNo.Text.Split(',');
            foreach (string item in array)
            {
                ListSheetNoList.Add(item.Trim());
            }
        }
        DataTable drSheet = _bif.GetApproveModels(ListSheetNoList);
        //会员类型
        string cardTypeId = txtCardType.Text.Trim();
        //操作员
        string InOperID = GVar.OperId;

        string cardNos = "";
        // The handler treats ValidStatus true as already approved. If even one key is flagged, the
        // whole approval stops and nothing is updated.
        foreach (string sheet in ListSheetNoList)
        {
            if (_bif.ValidStatus(sheet))
            {
                cardNos += sheet + ",";
            }
        }
        if (!string.IsNullOrEmpty(cardNos))
        {
            // Substring drops the trailing comma, so "A01,A02," is shown as "A01,A02".
            Alert("会员卡号[" + cardNos.Substring(0, cardNos.Length - 1) + "]已审核，不能重复审核！", this.Page);
            gvOrder.DataTableBing();
            return;
        }
        try
        {
            // limit_times is converted with SIString.TryInt. When UpdateStatus returns false, no
            // message is shown. Any exception ends in one generic failure alert.
            if (_bif.UpdateStatus(cardTypeId, InOperID, drSheet, SIString.TryInt(dt.Rows[0]["limit_times"]),GVar.LoginBranchNo))
            {

                gvOrder.DataTableBing();
                Alert("审核成功！", this.Page);
            }
        }
        catch
        {
            Alert("审核失败，请检查选择的会员号是否已存于在会员档案！", this.Page);
        } 
    }
    /// <summary>
    /// 刷新回弹
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvOrder.DataTableBing();
    }
    #endregion

    #region 删除
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string ids = hidSheetNo.Text;
        if (string.IsNullOrEmpty(ids))
        {
            Alert("请选择一条记录!", Page);
            return;
        }
        
        
        // The empty check above has already returned, so this branch always runs and rebuilds ids.
        List<string> ListSheetNoList = new List<string>();
        if (!string.IsNullOrEmpty(hidSheetNo.Text))
        {
            ids = "";
            string[] array = hidSheetNo.Text.Split(',');
            foreach (string item in array)
            {
                ListSheetNoList.Add(item.Trim());
                // Each key is wrapped in single quotes with inner quotes doubled. For example, A01
                // and O'B become 'A01','O''B', and TrimEnd removes the final comma before
                // DeleteList.
                ids += "'" + item.Trim().Replace("'", "''") + "',";
            }
        }
        //会员类型
        string cardTypeId = txtCardType.Text.Trim();
        //操作员
        string InOperID = GVar.OperId;

        string cardNos = "";
        foreach (string sheet in ListSheetNoList)
        {
            if (_bif.ValidStatus(sheet))
            {
                cardNos += sheet + ",";
            }
        }
        // As with approval, one already-approved key blocks the delete of the whole selection.
        if (!string.IsNullOrEmpty(cardNos))
        {
            Alert("会员卡号[" + cardNos.Substring(0, cardNos.Length - 1) + "]已审核，不能删除！", this.Page);
            gvOrder.DataTableBing();
            return;
        }
        try
        {
            if (_bif.DeleteList(ids.TrimEnd(',')))
            {
                gvOrder.DataTableBing();
                Alert("删除成功！", this.Page);
            }
            else
            {
                Alert("删除失败！", this.Page);
            }
        }
        catch
        {
            Alert("删除失败！", this.Page);
        }
    }
    #endregion

    #region 点击“返回”按钮事件
    /// <summary>
    /// 点击“返回”按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReturn_Click(object sender, EventArgs e)
    {
    }
    #endregion
    #region 搜索
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();

    }
    protected void hidBtn_Click(object sender, EventArgs e)
    {
        SetData();
    }
    #endregion

    /// <summary>
    /// 点击“打印”按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // The check uses the grid's current row count, even though the print data below is queried
        // again.
        if (gvOrder.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        #region 如果为无锁或者是演示版，则还是不允许打印
        // In demo or IsNoneDog mode, printing goes on only when the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        #endregion

        #region 获取当前查询的数据并打包，传递到打印页面
        // This local instance hides the objprint field, so the field is not used by printing.
        CommReport objprint = new CommReport();
        // ASP.NET query string lookups ignore case, so "MenuId" finds the same value as "menuId"
        // elsewhere on the page.
        string menuId = Request.QueryString["MenuId"].ToString();
        string reportName = "BasicCode";
        ReportParameter r1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter r2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter r3 = new ReportParameter("searchTime", "");
        ReportParameter[] rptParam = { r1, r2, r3 };

        // GeAllData asks for every filtered row, not just the current page, so the report covers
        // the whole result.
        PagingBase page = new PagingBase();
        page.GeAllData = true;
        objprint.menuId = menuId;
        objprint.listDf = gvOrder.Columns;
        objprint.rptParam = rptParam;

        objprint.dtdata = FabricDataBind(page).ResultDt;

        // The report page reads the data from this session key, so it must be stored before the
        // window is opened.
        Session["pintQryData"] = objprint;

        // menuId is URL-encoded and then JavaScript-string-encoded, because it is placed in a URL
        // inside a script string literal. The new window is resized to the available screen size.
        ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "onrptprint", "<script>"
           + "var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName="
                                        + reportName + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');"
                                        + "var h = screen.availHeight;"
                                        + "var w = screen.availWidth;" +
                                        "win.resizeTo(w,h);" +
                                        "window.opener=null;" +
                                        "window.open('','_self');" +
        "  </script>", false);
        #endregion
    }
}
