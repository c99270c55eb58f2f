/*
 * Lists cash-register function keys in a paged grid and lets the user change the POS key bound to
 * a function. Clicking a function id link in a row runs script that fills the edit fields and
 * clicks btnModify. Its server handler reloads that row through _bib.Select and opens the edit
 * form. btnSave then checks the typed key against _bib.Exists before calling _bib.Update and
 * rebinding. Printing stores a CommReport holding every row in Session["pintQryData"], which the
 * static GetPrintObj web method later returns as JSON to the client-side Print script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using Microsoft.Reporting.WebForms;
public partial class ProCode_Rtm_FuncKeySetting : BasePage
{
    /// <summary>
    /// Shared by the list, edit, save and print paths: it supplies the function-key rows, the
    /// duplicate-key lookup and the update.
    /// </summary>
    RMFunCodeBll _bib = new RMFunCodeBll();
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();
    CommReport objprint = new CommReport();
    
    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Client handlers are attached only on the first request; the attribute collections are
        // kept in view state, so they survive later postbacks.
        if (!IsPostBack)
        {
            // The blur handlers form a focus loop: leaving the key box moves focus to Save, and
            // leaving Save goes back to txtFunId, or to txtPosKey if that access throws.
            txtPosKey.Attributes.Add("onblur", "$('#" + btnSave.ClientID + "').focus();");
            btnSave.Attributes.Add("onblur", "try{document.all." + txtFunId.ClientID + ".focus();}catch(e){document.all." + txtPosKey.ClientID + ".focus();}");
            // The postback is cancelled unless the client function SaveCheck returns true.
            btnSave.Attributes.Add("onclick", "if(!SaveCheck()) return false;");
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");
            // RunCheck is given the client id of hidClsNo, the field that the row links fill with
            // the selected func_id.
            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + hidClsNo.ClientID + "')) return false;");
            SetData();
        }
        // These scripts are registered on every request, including partial postbacks, so sizing
        // and the fixed header are applied again after each update; the header call hard-codes the
        // grid's master-page client id.
        RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
    }

    public void SetData()
    {
        gvItemFabric.DataTableBing();
    }

    /// <summary>
    /// 根据设置绑定数据
    /// </summary>
    public void gvItemFabric_Bind()
    {
        //设置分页
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);
        // The paging model carries the grid's page state, which comes from the column settings for
        // screen 1. GetAllCode fills the model with data, and the result is written back to the
        // grid.
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
        pageModel = GetAllCode(pageModel);

        //设置列表
        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);
    }


    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }

   
    /// <summary>
    /// 收银机按键
    /// </summary>
    /// <returns></returns>
   
    public PagingBase GetAllCode(PagingBase pageModel)
    {
        // btnPrint_Click passes a new model with GeAllData set and reads ResultDt from what this
        // returns.
        pageModel = _bib.GetAllCode(pageModel);
        return pageModel;
    }

   
    /// <summary>
    /// 选择列
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuID = Request.QueryString["menuId"].ToString();
        int screenNo = 1;
        // The screen number 1 matches the one used when gvItemFabric_Bind loads the column
        // settings.
        OpenColumnsSettingWindow(menuID, screenNo, GVar.OperId, gvItemFabric, this.Page, btnRefresh.ClientID, "FuncKeySetting");
    }

    /// <summary>
    /// 保存按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Here codeClsNo holds the key typed by the user, and posKey will hold the function that
        // already uses that key, if any.
        string funId = txtFunId.Text;
        string posKey = string.Empty;
        string codeClsNo = txtPosKey.Text;
        t_rm_function model = new t_rm_function();
        model.func_id = funId;
        model.pos_key = codeClsNo;

        // An empty key skips the duplicate lookup, so a function's key can be cleared without a
        // conflict check.
        if (!string.IsNullOrEmpty(codeClsNo))
        {
            //检索已有键值
            posKey = _bib.Exists(funId, codeClsNo);
            // A non-empty result names the function that owns the key. The save stops, the edit
            // form is reopened and focus returns to the key box; for example, a key held by
            // function "x" produces a message naming [x] twice.
            if (!string.IsNullOrEmpty(posKey))
            {
                Alert(" 该键值已经被[" + posKey + "]使用，请输入其他或者先删除[" + posKey + "]的键值!", this.Page);
                RegisterJs("OpenFrom();", this.Page);
                txtPosKey.Focus();
                return;
            }
        }
        // A positive count from Update is treated as success; in both cases the grid is rebound
        // afterwards.
        if (_bib.Update(model) > 0)
        {
            Alert(" 修改成功!", this.Page);
        }
        else
        {
            Alert("修改失败!", this.Page);
        }
        SetData();
    }
    
    /// <summary>
    /// 修改按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        //打开
        RegisterJs("OpenFrom();", this.Page);

        // hidClsNo is filled by the row link script built in gvItemFabric_RowDataBound. The
        // open-form script above is registered before this lookup, so it is still sent when no row
        // matches.
        string funId = hidClsNo.Text.Trim();

        DataTable dt = _bib.Select(funId);
        if (dt.Rows.Count <= 0)
        {
            Alert("请选中一行，再点击修改！", this.Page);
            return;
        }
        txtFunId.Text = dt.Rows[0]["func_id"].ToString();
        txtFunName.Text = dt.Rows[0]["func_name"].ToString();
        txtFunUName.Text = dt.Rows[0]["func_udname"].ToString();
        txtPosKey.Text = dt.Rows[0]["pos_key"].ToString();
        // The key of the "plu" function cannot be edited. The Enabled flag is set again on every
        // load, so choosing another row turns editing back on.
        if(txtFunId.Text =="plu")
        {
            txtPosKey.Enabled = false;
        }
        else
        {
            txtPosKey.Enabled = true;
        }

        txtPosKey.Focus();
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Only the selection and two of the text boxes are cleared; txtFunName and txtPosKey keep
        // their values until the next row load overwrites them.
        hidClsNo.Text = "";
        txtFunId.Text = "";
        txtFunUName.Text = "";
        RegisterJs("CloseFrom();", this.Page);
    }

    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows get the link, so header and footer rows are left alone.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string keyValue = (e.Row.DataItem as DataRowView)["func_id"].ToString();
            // Builds a javascript: URL that copies the row's values into the form fields and then
            // clicks btnModify. Each value goes through JsEncode because it is placed inside a
            // single-quoted JavaScript literal.
            string strscript_Fill = "  document.getElementById('"
                                    + hidClsNo.ClientID + "').value='"
                                    + JsEncode((e.Row.DataItem as DataRowView)["func_id"])
                                    + "';";
            strscript_Fill += " document.getElementById('"
                                      + txtFunId.ClientID + "').value='"
                                      + JsEncode((e.Row.DataItem as DataRowView)["func_id"])
                                      + "'; ";
            strscript_Fill += " document.getElementById('"
                                      + txtFunName.ClientID + "').value='"
                                      + JsEncode((e.Row.DataItem as DataRowView)["func_name"])
                                      + "'; ";
            strscript_Fill += " document.getElementById('"
                                      + txtFunUName.ClientID + "').value='"
                                      + JsEncode((e.Row.DataItem as DataRowView)["func_udname"])
                                      + "'; ";
            // hidPayType receives func_udname, the same value that goes into txtFunUName.
            strscript_Fill += " document.getElementById('"
                          + hidPayType.ClientID + "').value='"
                          + JsEncode((e.Row.DataItem as DataRowView)["func_udname"])
                          + "'; ";
            strscript_Fill += " document.getElementById('"
                          + txtPosKey.ClientID + "').value='"
                          + JsEncode((e.Row.DataItem as DataRowView)["pos_key"])
                          + "'; ";
            strscript_Fill += " document.all." + btnModify.ClientID + ".click();";
            // A negative index is treated as the column being absent, and the row then gets no
            // link. When the column is present, its first control is cast to a HyperLink.
            int colindex = gvItemFabric.GetColIndex("func_id");
            if (colindex >= 0)
            {
                (e.Row.Cells[colindex].Controls[0] as HyperLink).NavigateUrl = "javascript:" + strscript_Fill;
                (e.Row.Cells[colindex].Controls[0] as HyperLink).Style.Add("text-decoration", "underline");
                (e.Row.Cells[colindex].Controls[0] as HyperLink).Attributes.Add("onmouseover", "this.style.color='red';");
                (e.Row.Cells[colindex].Controls[0] as HyperLink).Attributes.Add("onmouseout", "this.style.color='black';");
            }
        }

    }

    private static string JsEncode(object value)
    {
        // JavaScriptStringEncode escapes quotes, backslashes and control characters. The browser
        // percent-decodes a javascript: URL before running it, so "%" is also turned into \x25;
        // for example, "50%" becomes 50\x25.
        return HttpUtility.JavaScriptStringEncode(value.ToString()).Replace("%", "\\x25");
    }
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemFabric.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        // In demo mode or without the lock, printing is refused unless the system value
        // print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue( "print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport objprint = new CommReport(); 
        string menuId = Request.QueryString["MenuId"].ToString();

        ReportParameter inoper_id = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter print_title = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter searchTime = new ReportParameter("searchTime", "");
        ReportParameter[] param = { inoper_id, print_title, searchTime };
        
        //取所有数据打印
        PagingBase pageModel = new PagingBase();
        // Asks the lookup for every row rather than only the grid's current page.
        pageModel.GeAllData = true;
    
        objprint.menuId = menuId;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = param;
        objprint.dtdata = GetAllCode(pageModel).ResultDt;
        // The session key must match the one that GetPrintObj reads.
        Session["pintQryData"] = objprint;

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public static object GetPrintObj()
    {
        // EnableSession on the attribute lets this static method see Session. It returns null when
        // there is no session, no stored report or no data; otherwise it returns dtdata serialized
        // with ToJson.
        HttpContext context = HttpContext.Current;
        if (context == null || context.Session == null)
        {
            return null;
        }
        CommReport objprint = context.Session["pintQryData"] as CommReport;
        if (objprint == null || objprint.dtdata == null)
        {
            return null;
        }
        return objprint.dtdata.ToJson();
    }
}
