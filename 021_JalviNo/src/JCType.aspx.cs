/*
 * Maintains the codes of one base-code category at a time: a tree lists the categories, a grid
 * lists the codes of the selected one, and a pop-up form adds, edits or deletes a code. The tree's
 * selected value ties it all together, because it is passed as the type to every lookup, insert,
 * update and delete, so BindTree must run before the first grid bind. A grid row link fills the
 * form and the hidden key hidClsNo through client script, then clicks the modify button. An empty
 * hidClsNo makes save add a code, and a filled one makes it update. Printing puts the full result
 * set into session, and the static page method GetPrintObj hands it back to the client-side Print
 * call.
 */
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using Microsoft.Reporting.WebForms;
using System.Web.Services;

public partial class ProCode_Vip_JCType : BasePage
{
    /// <summary>
    /// Shared by btnPrint_Click, which stores the JSON rows under it, and GetPrintObj, which reads
    /// them back; both must use this same key.
    /// </summary>
    private const string PrintObjSessionKey = "JCTypePrintObj"; //打印对象
    BDBaseCodeBll _bcb = new BDBaseCodeBll();
    CommReport objprint = new CommReport();//添加打印对象
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    /// <summary>
    /// Only used by btnDelete_Click, to check whether a code is still referenced by a plan before
    /// deleting it.
    /// </summary>
    private RmVipStoredBll _sBll = new RmVipStoredBll(); //计次分类

    /// <summary>
    /// 页面初始化时自动执行
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 操作 计次 页面
        // Client attributes and the tree are set up only on the first request; binding the tree
        // again on a postback would add a second root beside the one kept from the earlier
        // request.
        if (!IsPostBack)
        {
            // When focus leaves the save button it returns to the code ID box, and falls back to
            // the name box if that call throws.
            btnSave.Attributes.Add("onblur", "try{document.all." + txtCodeID.ClientID + ".focus();}catch(e){document.all." + txtCodeName.ClientID + ".focus();}");
            btnSave.Attributes.Add("onclick", "if(!SaveCheckCode()) return false;");
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            // Modify and delete first run RunCheck on the hidden key's client ID, which stops the
            // postback when it returns false; delete also asks for confirmation.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')){return false; } else if(!confirm('确认删除本条记录吗?')){return false;} ");

            BindTree();
            // BindTree preselects the first category node, so this first bind shows that
            // category's codes.
            SetData();
        }
        #endregion
        
        // Layout and header scripts are registered on every request, so the sizing is applied
        // again after each postback.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
        RegisterJs2("bc", "bindInputValidEvent()", this.Page);
    }


    /// <summary>
    /// 添加树节点
    /// </summary>
    private void BindTree()
    {
        // The root has only a Text, so its Value reads as that same text; selecting it gives
        // SelectedValue 代码类别, which the handlers below test for.
        TreeNode treeROOT = new TreeNode("代码类别");
        DataTable dt = this._bcb.GetJCCode();
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            TreeNode node = new TreeNode();
            // Column 1 is the category code and column 0 its name, so a row (Name, A1) shows as
            // [A1]Name and carries A1 as its value.
            node.Text = "[" + dt.Rows[i][1].ToString() + "]" + dt.Rows[i][0].ToString();
            node.Value = dt.Rows[i][1].ToString();
            // Preselecting the first child makes it the category used by the initial grid bind and
            // by btnInsert_Click; an empty table leaves only the root.
            if (i == 0)
            {
                node.Selected = true;
            }
            treeROOT.ChildNodes.Add(node);
        }

        TVItemType.Nodes.Add(treeROOT);
    }

    public void SetData()
    {
        gvItemFabric.DataTableBing();
    }

    #region  gridview columns setting
    //************************************
    // description: 列设置改变后刷新Grid
    //************************************
    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }

    #endregion

    //************************************
    // description: 设置编辑列
    //************************************
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {            

            // Builds a script that copies the row's code ID into the hidden key and the form
            // boxes, then clicks the modify button so that btnModify_Click loads the record for
            // that key.
            string code_id = "  document.getElementById('" + this.hidClsNo.ClientID + "').value='" + JsText(((DataRowView)(e.Row.DataItem))["code_id"]) + "';";

            code_id += " document.getElementById('" + this.txtCodeID.ClientID + "').value='" + JsText(((DataRowView)(e.Row.DataItem))["code_id"]) + "'; ";
            code_id += " document.getElementById('" + txtCodeName.ClientID + "').value='" + JsText(((DataRowView)(e.Row.DataItem))["code_name"]) + "'; ";
            code_id += " document.getElementById('" + txtMemo.ClientID + "').value='" + JsText(((DataRowView)(e.Row.DataItem))["memo"]) + "'; ";
            code_id += " document.all." + btnModify.ClientID + ".click();";
            // The link is wired only when the code_id column is among the configured columns, and
            // that cell is expected to hold a HyperLink as its first control.
            int colIndex = gvItemFabric.GetColIndex("code_id");
            if (colIndex >= 0)
            {
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).NavigateUrl = "javascript:" + code_id;
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Style.Add("text-decoration", "underline");//加下划线
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[colIndex].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }
    }

    //************************************
    // description: 行链接脚本中的文本转义(引号、脚本字符及 %)
    //************************************
    private static string JsText(object value)
    {
        return HttpUtility.JavaScriptStringEncode(value.ToString()).Replace("%", "\\u0025");
    }

    //************************************
    // description: 绑定GridView
    //************************************
    public void gvItemFabric_Bind()
    {       

        //获取设定的列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);

        //获取分页控件的值
        PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvItemFabric);

        //绑定数据
        pagingModel = GetAllCode(pagingModel);

        //获取分页控件的值
        ColumnsSetting.SetPagingModel(pagingModel, gvItemFabric);

    }

    public PagingBase GetAllCode(PagingBase pageModel)
    {
        // The selected tree value is the category type. GetAllCode serves both the paged grid and
        // printing; for printing, the caller sets GeAllData to fetch every row.
        string clsNo = TVItemType.SelectedValue.ToString();
        pageModel = _bcb.GetAllCodeByOperId(clsNo, GVar.OperId, pageModel);
        return pageModel;
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Choosing the root clears the grid before rebinding, since the root is not a real
        // category.
        if (TVItemType.SelectedValue == "代码类别")
        {
            gvItemFabric.ResetEmptyData();
        }

        SetData();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Adding needs a real category, because its value becomes the new code's type_no.
        if (TVItemType.SelectedValue == "代码类别" || TVItemType.SelectedValue == "")
        {
            Alert("请先选择需要新增的代码类别！", this.Page);
            return;
        }

        // The keep-adding box is enabled here and disabled by btnModify_Click, so continuous entry
        // is only offered when adding.
        this.chkInsert.Enabled = true;

        //编号
        this.txtCodeID.Text = "";
        this.txtCodeID.Enabled = true;

        //名称
        this.txtCodeName.Text = "";

        //备注
        this.txtMemo.Text = "";

        //获取分类信息
        this.lbItemCls.Text = this.TVItemType.SelectedNode.Text;
        // An empty hidden key makes btnSave_Click take the add branch.
        this.hidClsNo.Text = "";

        txtCodeID.Focus();

        //挂失和黑名单代码为hard类型,编号限制从1-4位
        if (TVItemType.SelectedValue == "GC")
        {
            // For GC, the client box is limited to 1 to 4 characters before the form opens; other
            // categories just open it.
            RegisterJs("OpenFrom();document.getElementById('" + txtCodeID.ClientID + "').maxLength=4;document.getElementById('" + txtCodeID.ClientID + "').minLength=1; ", this.Page);
        }
        else
        {
            RegisterJs("OpenFrom();", this.Page);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The hidden key decides the branch: empty means add, and a key set by the row link means
        // update.
        if (hidClsNo.Text == "")
        {
            #region 增加
            string codeId = txtCodeID.Text;
            string codeName = txtCodeName.Text;
            string memo = txtMemo.Text;
            t_bd_base_code model = new t_bd_base_code();
            model.code_id = codeId;
            model.code_name = codeName;
            model.memo = memo;
            model.type_no = TVItemType.SelectedValue;

            // Checks run in order: blank name, code already in this category, then name already
            // used. Each failure reopens the form and returns before the grid refresh.
            if (codeName.Trim() == "")
            {
                Alert("请输入代码名称！", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else if (_bcb.Exists(TVItemType.SelectedValue, codeId))
            {
                Alert("已存在此编码,请重新输入！", this.Page);
                // Only the failing box is cleared, so the rest of the entry is kept for a retry.
                txtCodeID.Text = "";
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else if (_bcb.ExistName(TVItemType.SelectedValue, codeId, codeName, true))
            {
                Alert("已存在此名称,请重新输入！", this.Page);
                txtCodeName.Text = "";
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else
            {
                // A positive count from Insert counts as success and anything else reports
                // failure; either way the flow goes on to the form handling below.
                if (_bcb.Insert(model) > 0)
                {
                    Alert("增加成功!", this.Page);
                }
                else
                {
                    Alert("增加失败!", this.Page);
                }
            }
            #endregion
        }
        else
        {
            #region 修改
            string codeId = txtCodeID.Text;
            string codeName = txtCodeName.Text;
            string memo = txtMemo.Text;
            // The update is keyed by the code ID in the form, which btnModify_Click fills and
            // locks.
            t_bd_base_code model = new t_bd_base_code();
            model.code_id = codeId;
            model.code_name = codeName;
            model.memo = memo;
            model.type_no = TVItemType.SelectedValue;

            if (codeName.Trim() == "")
            {
                Alert("请输入代码名称！", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else if (_bcb.ExistName(TVItemType.SelectedValue, codeId, codeName, false))
            {
                Alert("已存在此名称,请重新输入！", this.Page);
                txtCodeName.Text = "";
                RegisterJs("OpenFrom();", this.Page);
                return;
            }
            else
            {
                // As with insert, a positive count means the update took effect.
                if (_bcb.Update(model) > 0)
                {
                    Alert(" 修改成功!", this.Page);
                }
                else
                {
                    Alert("修改失败!", this.Page);
                }
            }
            #endregion
        }
        // With keep-adding checked, the form is cleared and reopened for the next code, and the
        // hidden key is cleared so that the next save is an add.
        if (chkInsert.Checked)
        {
            //挂失和黑名单代码为hard类型,编号限制从1-4位
            if (TVItemType.SelectedValue == "GC")
            {
                RegisterJs("OpenFrom();document.getElementById('" + txtCodeID.ClientID + "').maxLength=4;document.getElementById('" + txtCodeID.ClientID + "').minLength=1; ", this.Page);
            }
            else
            {
                RegisterJs("OpenFrom();", this.Page);
            }

            this.hidClsNo.Text = "";
            this.txtMemo.Text = "";
            this.txtCodeID.Text = "";
            this.txtCodeName.Text = "";
            this.txtCodeID.Enabled = true;
            this.chkInsert.Checked = true;
            this.txtCodeID.Focus();
        }
        else
        {
            // Otherwise the form closes. The grid is refreshed in both cases, so the new or
            // changed code shows.
            RegisterJs("CloseFrom();", this.Page);
        }
        SetData();
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        //获取分类信息
        this.lbItemCls.Text = this.TVItemType.SelectedNode.Text;
        // The code ID is the record key, so it is locked while modifying; keep-adding is switched
        // off so that saving closes the form.
        this.txtCodeID.Enabled = false;


        this.chkInsert.Enabled = false;
        this.chkInsert.Checked = false;

        this.txtCodeName.Focus();
        RegisterJs("OpenFrom();", this.Page);

        string codeId = this.hidClsNo.Text.ToString().Trim();

        // Loads the record by category and by the hidden key set by the row link. Row 0 is read
        // directly, so the key must exist in the selected category.
        DataTable dt = _bcb.SelectInfo(TVItemType.SelectedValue.ToString(), codeId);
        this.txtCodeID.Text = codeId.Trim();
        this.txtCodeName.Text = dt.Rows[0]["code_name"].ToString();
        this.txtMemo.Text = dt.Rows[0]["memo"].ToString();

        //计次优惠类型中 的“不优惠,code_id为0 memo 不变
        if (TVItemType.SelectedValue.ToString() == "GC" && txtCodeID.Text.Trim() == "0")
        {
            txtMemo.Enabled = false;
        }
        else
        {
            txtMemo.Enabled = true;
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string id = this.hidClsNo.Text;
        // The hidden key is only set after a row link is clicked, so an empty key means nothing is
        // selected.
        if (id.Trim() == "")
        {
            Alert("请先选择再删除！", this.Page);
            return;
        }
        else
        {
            // A code still used by a plan is refused before any delete is attempted.
            if (this._sBll.IsJCTypeExistsInJiCiPlan(id))
            {
                Alert("此计次类型已定义了计次方案不能删除，请先删除相关的计次方案！", this.Page);
                return;
            }
            
            if (_bcb.Delete(TVItemType.SelectedValue, id) > 0)
            {
                Alert("删除成功！", this.Page);
            }
            else
            {
                Alert("删除失败！", this.Page);
            }

            // The key is cleared whatever the result, so the next modify or delete needs a fresh
            // selection.
            this.hidClsNo.Text = "";
            SetData();
        }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Clearing the hidden key leaves no record selected. The memo box is not reset here;
        // btnInsert_Click clears it when the next add starts.
        this.hidClsNo.Text = "";
        this.txtCodeID.Text = "";
        this.txtCodeName.Text = "";
        RegisterJs("CloseFrom();", this.Page);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int type = 1;
        // The refresh button's client ID is passed along; that button's handler rebinds the grid
        // after the column settings change.
        OpenColumnsSettingWindow(menuId, type, GVar.OperId, gvItemFabric, this.Page, btnRefresh.ClientID, "BasicCode");

    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // A list with no rows, or whose first row has an empty first cell, counts as empty.
        if (gvItemFabric.RowCount == 0 || gvItemFabric.DtSource.Rows[0][0].ToString() == "")
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        // In demo or IsNoneDog mode, printing is refused unless the system value print_demo_use is
        // 1.
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint", @"<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }         
        }

        // A new report object is built for each print. The MenuId lookup below reads the same key
        // as menuId elsewhere, because query-string keys are matched regardless of case.
        CommReport printModel = new CommReport();
        //传递参数信息与数据源
        string menuId = Request.QueryString["MenuId"].ToString();
        //传递参数
        ReportParameter reportParameter0 = new ReportParameter("inoper_id", GVar.OperName);
        // The report title is the menu's name, and the search-time parameter is sent empty.
        ReportParameter reportParameter1 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter reportParameter2 = new ReportParameter("searchTime", "");
        ReportParameter[] parsParam = { reportParameter0, reportParameter1, reportParameter2 };
        // A fresh paging model with GeAllData set makes GetAllCode return every code of the
        // category rather than a single page.
        PagingBase quertList = new PagingBase();
        quertList.GeAllData = true;
        printModel.menuId = menuId;
        printModel.listDf = gvItemFabric.Columns;
        printModel.rptParam = parsParam;
        printModel.dtdata = GetAllCode(quertList).ResultDt;                       
        // The model is stored for the report, and its rows are stored as JSON under
        // PrintObjSessionKey. The client Print call runs after this postback and can fetch that
        // JSON through GetPrintObj.
        Session["pintQryData"] = printModel;
        Session[PrintObjSessionKey] = (printModel.dtdata).ToJson();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    /// <summary>
    ///  回调页面获取对象
    /// </summary>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        // Returns null when called outside a request or without session state. Otherwise it
        // returns the JSON saved by the last print, which is null if nothing has been printed in
        // this session.
        HttpContext context = HttpContext.Current;
        if (context == null || context.Session == null)
        {
            return null;
        }
        return context.Session[PrintObjSessionKey];
    }
}
