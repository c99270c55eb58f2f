/*
 * Runs the delivery staff list: searching, a column-configurable grid, and add, edit, delete and
 * print. GetData turns the keyword box and branch picker into a branch filter limited by the login
 * branch, and both grid binding and printing use it. Add and edit open a modal dialog on
 * DeliveryStaffListInput.aspx, and btnSave_onClick writes the posted staff record. The hidden
 * hidSaleID holds the selected staff id and decides between insert and update and what delete and
 * edit act on. Printing stores the data and report parameters in session and opens a separate
 * report page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BLL.DBUtility;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using Microsoft.Reporting.WebForms;
using EVMETOR.WebControl;

/// <summary>
/// 送奶员管理
/// </summary>
public partial class ProCode_Rtm_DeliveryStaffList : BasePage
{
    private RMDeliveryStaffListBll rmMilkmanBll = new RMDeliveryStaffListBll();
    private BDDeliveryStaffAreaBll rmMilkZone = new BDDeliveryStaffAreaBll();
    private BDBranchInfoBll _branchBll = new BDBranchInfoBll();
    private string sheetState = string.Empty;
    #region 页面属性
    /// <summary>
    /// 获取页面菜单编码
    /// </summary>
    public string MenuID
    {
        get
        {
            // Returns an empty string when ViewState holds no "MenuID" entry.
            if (this.ViewState["MenuID"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["MenuID"].ToString();
            }
        }
    }

    /// <summary>
    /// 弹出页面Url
    /// </summary>
    public string Url { get { return "'DeliveryStaffListInput.aspx?menuId={0}&type={1}{2}&filter='+Math.random()"; } }
    /// <summary>
    /// 参数
    /// </summary>
    public string UrlParam
    {
        get
        {
            // The dialog feature string is a JavaScript expression that reads iHeight and iWidth.
            // Those variables are defined by the PageSize script, which must come before it in the
            // same script block. {0} receives the dialog title.
            return " 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no;title={0}'";
        }
    }
    /// <summary>
    /// 弹窗位置
    /// </summary>
    public string PageSize
    {
        get
        {
            // Defines a 400×280 dialog and computes a centred top and left offset from the
            // available screen size.
            return "var iWidth=400;var iHeight=280;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        }
    }
    #endregion

    #region 页面事件

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //绑定gridview
            gvSalesList.DataTableBing();
        }
        // Registered on every request, including postbacks, so the layout and fixed-header scripts
        // run again after each partial update.
        RegisterJs("SetDivHegith(2, '', 'divQuery');", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvSalesList', 'SheetDetailDiv')", this.Page);
    }
    #endregion
    /// <summary>
    /// Writes a client-side map of column name to column index into hidGvColIndex. The index counts
    /// every column, but only those implementing IDataField are listed. With columns [checkbox, id,
    /// name] the value is "{id:1,name:2}", and it is "{}" when no such column exists.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        string fieldName = string.Empty;//列名字符串
        int colIndex = -1;              //列索引

        foreach (DataControlField dcf in gvSalesList.Columns)
        {
            colIndex = colIndex + 1;
            IDataField sqlField = dcf as IDataField;
            if (sqlField != null)
            {
                fieldName = fieldName + sqlField.ColName + ":" + colIndex + ",";
            }
        }
        if (fieldName != string.Empty)
        {
            fieldName = fieldName.Substring(0, fieldName.Length - 1);
        }
        hidGvColIndex.Text = "{" + fieldName + "}";
        base.OnPreRender(e);
    }

    #region 表格绑定
    protected void gvSalesList_Bind()
    {
        // Loads the saved column settings for this menu, list type 1 and the current operator
        // before the paging model is read from the grid.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvSalesList);
        PagingBase page = ColumnsSetting.GetPagingModel(gvSalesList);
        page = GetData(page);
        // A null result means GetData rejected the branch and has already raised an alert. The
        // grid is then left without new paging data.
        if (page == null)
        {
            return;
        }
        DataTable result = page.ResultDt;



        // Column 10 is widened to 12 pixels per character of the longest supcust_clsname. A
        // longest value of 8 gives 96. When no value exceeds 5 characters the width is 60, and the
        // grid must have at least 11 columns.
        int length = 5;

        foreach (DataRow row in result.Rows)
        {
            if (row["supcust_clsname"].ToString().Length > length)
            {
                length = row["supcust_clsname"].ToString().Length;
            }
        }
        DataControlField col = gvSalesList.Columns[10];
        if (length != 5)
        {
            col.HeaderStyle.Width = length * 12;
        }
        else
        {
            col.HeaderStyle.Width = 60;
        }
        ColumnsSetting.SetPagingModel(page, gvSalesList);

    }
    #endregion

    #region 获取数据
    public EVMETOR.ISHOP4.MODEL.PagingBase GetData(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        string key = txtKeyword.Text.Trim();
        // The placeholder hint text counts as no keyword.
        if (key.Equals("关键字可输入送奶员编号、名称、状态、备注进行查询"))
        {
            key = string.Empty;
        }
        // "ALL" in the branch picker becomes the "%" wildcard.
        string branchText = txtBranch.objNo.Text.Trim() == "ALL" ? "%" : txtBranch.objNo.Text.Trim();
        string branchno = "";
        // A "0000" login defaults to every branch ("%"), or to its area code when it is an area
        // operator. Any other login defaults to a prefix match on its own number, and its "ALL"
        // choice is dropped so that default applies.
        if (GVar.LoginBranchNo == "0000")
        {
            branchno = "%";
            if (GVar.IsAreaOper)
            {
                branchno = GVar.CBranchAearNo;
            }

        }
        else
        {
            branchno = GVar.LoginBranchNo + "%";
            if (branchText == "%")
            {
                branchText = null;
            }
        }
        if (string.IsNullOrEmpty(branchText))
        {
            branchText = branchno;
        }
        else if (GVar.LoginBranchNo != "0000" && GVar.LoginBranchNo != branchText && branchText != "%")
        {
            BasePage.Alert("门店[" + branchText + "]无效或不存在，请检查！", this.Page);
            return null;
        }
        return rmMilkmanBll.SelectAll(pageModel, key, branchText);

    }

    #endregion

    #region 保存
    protected void btnSave_onClick(object sender, EventArgs args)
    {
        // An empty hidSaleID means the dialog posted a new record; otherwise it is an update of
        // the selected id.
        if (string.IsNullOrEmpty(hidSaleID.Value.Trim()))
        {
            t_rm_delivery_staff model = GetEnityModel();
            if (model.branch_no == string.Empty)
            {
                BasePage.Alert("分店还未选择，请选择！", this.Page);
                ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show", "OpenFrom();", true);
                return;
            }
            BDBranchInfoBll brBll = new BDBranchInfoBll();

            // "ALL" skips the branch existence check. A missing branch clears both branch inputs
            // in the browser and reopens the form with OpenFrom().
            if (model.branch_no != "ALL" && !brBll.Exists(SIString.TryStr(model.branch_no).Trim()))
            {
                BasePage.Alert("分店[" + model.branch_no + "]不存在，请选择！", this.Page);
                BasePage.RegisterJs2("clearBranch", "$('input[id$=\"txtBranchNo_txtShow\"]').val('');$('input[id$=\"txtBranchNo_txtNO\"]').val('');", this);
                ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show", "OpenFrom();", true);

                return;

            }

            // A result of zero or less is reported as a duplicate id. The grid is rebound before
            // that check, so the list refreshes either way.
            int refint = rmMilkmanBll.InsertPart(model);
            gvSalesList.DataTableBing();
            if (refint <= 0)
            {
                BasePage.Alert("营业员[" + model.id + "]已存在，请检查！", this.Page);
                ScriptManager.RegisterStartupScript(this, UpdatePanel1.GetType(), "show", "OpenFrom();", true);
                return;
            }
        }
        else
        {
            // The update runs only when the id still exists. The u_saleman_branch setting "1"
            // selects NewUpdate instead of Update.
            DataTable Sales_dt = rmMilkmanBll.SelectById(hidSaleID.Value.Trim());
            if (Sales_dt.Rows.Count > 0)
            {
                t_rm_delivery_staff model = GetEnityModel();
                if (PubClass.GetSystemValue("u_saleman_branch") == "1")
                {
                    rmMilkmanBll.NewUpdate(model);
                }
                else
                {
                    rmMilkmanBll.Update(model);
                }
                gvSalesList.DataTableBing();
            }


        }
    }
    #endregion

    #region Query
    protected void btnQuery_onClick(object sender, EventArgs args)
    {
        gvSalesList.DataTableBing();
    }
    #endregion

    #region 单据删除
    protected void btnDelete_onClick(object sender, EventArgs args)
    {

        if (string.IsNullOrEmpty(hidSaleID.Value.Trim()))
        {
            BasePage.Alert("请选择要删除的记录", this.Page);
            return;
        }
        // Id "9999" is the default staff member and cannot be deleted.
        if (hidSaleID.Value.Trim() == "9999")
        {
            BasePage.Alert("系统默认送奶员不能删除！", this.Page);
            return;
        }
        // HadSold decides whether deletion is allowed. Staff with business are not deleted, and
        // the edit dialog is opened instead so the status can be changed.
        bool iscan = rmMilkmanBll.HadSold(hidSaleID.Value.Trim());

        if (!iscan)
        {
            rmMilkmanBll.Delete(hidSaleID.Value.Trim());
            gvSalesList.DataTableBing();
            // Runs after the staff row is deleted and removes that staff id's delivery area links.
            rmMilkZone.DeleteByStaffId(hidSaleID.Value.Trim());
            BasePage.Alert("删除成功!", this.Page);
        }
        else
        {
            BasePage.Alert("送奶员[" + hidSaleID.Value.Trim() + "]已存在业务，不能直接删除，可选择修改其状态为[禁用]!", this.Page);
            //选中并启动修改
            btnModify_onClick(sender, args);
            return;
        }

    }
    #endregion

    #region Get Enity
    /// <summary>
    /// 创建送奶员实体t_rm_delivery_staff
    /// </summary>
    /// <returns></returns>
    private t_rm_delivery_staff GetEnityModel()
    {
        t_rm_delivery_staff model = new t_rm_delivery_staff();

        return model;
    }
    #endregion

    #region 清空表单值
    /// <summary>
    /// 清除数据模型的值
    /// </summary>
    private void ClearForm()
    {




    }
    #endregion

    #region 弹出活动表单界面

    #region 点击新增按钮
    /// <summary>
    /// 点击新增按键事件,弹出活动表单界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected void btnInsert_onClick(object sender, EventArgs args)
    {
        //清除数据模型的值
        ClearForm();

        string urlId = string.Format("&id={0}", "");
        // The id is left empty for a new record; the form takes type 0 (UI_OperatorType.CREATE) as new.
        string url = string.Format(Url, ScriptUrlValue(Request["menuId"].Trim()), (int)Const.UI_OperatorType.CREATE, urlId);
        string urlParam = string.Format(UrlParam, "新增");
        string _Size = PageSize;
        // The "SHOW" key is shared with the edit dialog. The script first defines the size
        // variables, then opens the dialog with this window as its argument.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", _Size, url, urlParam), false);

    }
    #endregion

    #region 点击编辑按钮
    /// <summary>
    /// 点击编辑按键事件,弹出表单界面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    protected void btnModify_onClick(object sender, EventArgs args)
    {
        string _TempIndex = hidSaleID.Value.Trim();

        if (string.IsNullOrEmpty(_TempIndex))
        {
            BasePage.Alert("请选择一条记录!", this.Page);
            return;
        }
        string urlId = string.Format("&id={0}", ScriptUrlValue(_TempIndex));
        // The edit dialog gets the ViewState menu id, SheetState.Modify as its type and the
        // selected id, each encoded through ScriptUrlValue.
        string url = string.Format(Url, ScriptUrlValue(MenuID), Convert.ToInt16(SheetState.Modify), urlId);
        string urlParam = string.Format(UrlParam, "修改");
        string _Size = PageSize;
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", string.Format("<script>{0}window.showModalDialog({1}, window, {2});</script>", _Size, url, urlParam), false);


    }
    #endregion

    #region 用于创建表格行的链接
    /// <summary>
    /// 用于创建表格行的链接
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvSalesList_RowDataBound(object sender, GridViewRowEventArgs e)
    {



        // Only data rows are changed, and only when the grid has an "id" column. That cell's first
        // control must be a HyperLink, whose link clicks the hidden edit button.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string _Script = " document.all." + btnModify.ClientID + ".click();";
            //id列索引
            int col_index = gvSalesList.GetColIndex("id");
            //如果id列索引大于-1表示grid中已经存在"id"列，自动创建链接
            if (col_index >= 0)
            {
                //创建一个链接用于点击的时候弹出详细窗口
                ((HyperLink)e.Row.Cells[col_index].Controls[0]).NavigateUrl = "javascript:" + _Script;

                //链接下划线
                ((HyperLink)e.Row.Cells[col_index].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[col_index].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[col_index].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");


            }
        }

    }
    #endregion

    #endregion

    #region 配置列-弹出表格列表设置窗口
    public void btnSet_Click(object sender, EventArgs e)
    {
        string _MenuID = Request.QueryString["menuId"].ToString();
        int _Type = 1;
        // Opens the column-settings window for the same menu, list type 1 and operator used when
        // binding.
        BasePage.OpenColumnsSettingWindow(_MenuID, _Type, GVar.OperId, gvSalesList, Page, btnQuery.ClientID, null);
    }
    #endregion

    #region 打印
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        //没有数据不能打印！
        if (gvSalesList.RowCount == 0)
        {
            BasePage.Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        CommReport model = new CommReport();
        string _MenuId = Request.QueryString["MenuId"].ToString();
        string _ReportName = "BasicCode";





        ReportParameter param = new ReportParameter("inoper_id", GVar.OperName);

        ReportParameter param2 = new ReportParameter("print_title", CommonBLL.GetMenuName(_MenuId).Trim());
        ReportParameter param3 = new ReportParameter("searchTime", "");


        ReportParameter[] rptParam = new ReportParameter[] { param, param2, param3 };

        model.menuId = _MenuId;
        model.listDf = gvSalesList.Columns;
        model.rptParam = rptParam;

        PagingBase page = new PagingBase();
        // GeAllData is set on a fresh paging model, and the same branch checks in GetData apply,
        // so an invalid branch stops the print.
        page.GeAllData = true;

        PagingBase data = GetData(page);
        if (data == null)
        {
            return;
        }
        model.dtdata = data.ResultDt;
        // The report page opened below reads the report model from the session key "pintQryData".
        // The report name and encoded menu id go in its query string, and the window is resized to
        // the full available screen.
        HttpContext.Current.Session["pintQryData"] = model;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + _ReportName + "&menuId=" + ScriptUrlValue(_MenuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }
    #endregion

    #region 刷新
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvSalesList.DataTableBing();
    }
    #endregion

    /// <summary>
    /// 将查询参数值编码后放入脚本中的URL字符串
    /// </summary>
    private static string ScriptUrlValue(string value)
    {
        // The value is URL-encoded for the query string, then escaped for a quoted JavaScript
        // string, because it is placed inside script literals. Null becomes an empty string.
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }
    #endregion




}
