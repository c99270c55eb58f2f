/*
 * Runs a maintenance page for base codes grouped by category: a tree of categories drives a paged
 * grid, and a popup form adds, edits or deletes one code. The hidden box hidClsNo carries the
 * selected code between requests, and its being empty is what makes a save insert rather than
 * update. A grid row link fills the form fields on the client, then clicks btnModify so the server
 * loads the full record and remembers the original name in hidCodeName for the audit log and name
 * sync. Export and print either read the bound grid rows or re-query every row, and they store the
 * print data in session for the page method GetPrintObj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

using Microsoft.Reporting.WebForms;
using EVMETOR.WebControl;
using System.IO;
using Aspose.Cells;
using System.Threading.Tasks;
using JalviNo.CalteNo.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Bas_BasicCode : BasePage
{ 
    //基础数据打印
    CommReport objprint = new CommReport();
    /// <summary>
    /// Business object used for every read, existence check, insert, update and delete of codes on
    /// this page.
    /// </summary>
    private BDBaseCodeBll _bcb = new BDBaseCodeBll();    // 基础档布类
    SYSColumnsBll _objColumnBll = new SYSColumnsBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // If focus leaves the save button, it goes back to the code box; the catch moves it to
            // the name box when the code box cannot take focus.
            btnSave.Attributes.Add("onblur", string.Format("try{{document.all.{0}.focus();}}catch(e){{document.all.{1}.focus();}}", txtCodeID.ClientID, txtCodeName.ClientID));
            btnSave.Attributes.Add("onclick", "if(!SaveCheckCode()) return false;");
            // Pressing Enter while the save button has focus clicks it through jQuery, so the
            // client check SaveCheckCode still runs.
            btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnSave.ClientID + "').click();}");

            btnModify.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')) return false;");
            // Modify and delete first run RunCheck on hidClsNo on the client, and delete also asks
            // for confirmation before posting back.
            btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')){return false; } "
                + "else if(!confirm('确认删除本条记录吗?')){return false;} ");

            // Export and the keyword row start hidden or disabled, and only the S5 and S6
            // categories turn them on in TVItemType_SelectedNodeChanged.
            btnExport.Disabled = true;
            searchTr.Visible = false;
            BindTree();
            SetData();
        }

        // These scripts sit outside the IsPostBack check, so they are registered again on every
        // request, postbacks included.
        BasePage.RegisterJs2("divHegith", "SetDivHegith(1, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemFabric', 'SheetDetailDiv')", this.Page);
        BasePage.RegisterJs2("bc", "bindInputValidEvent()", Page);
    }
    //绑定 代码类别树
    private void BindTree()
    {
        //读取树结点
        TreeNode trNode = new TreeNode("代码类别");
        //循环增加树的结点
        System.Data.DataTable dt = _bcb.SelectAllCode();
        // Column 1 of each row is the category number and column 0 its name; for a row ("Brand",
        // "PP") the node shows "[PP]Brand" and has the value "PP".
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            //生成树的一级结点
            TreeNode trCategoryFirstNode = new TreeNode();
            trCategoryFirstNode.Text = "[" + dt.Rows[i][1].ToString() + "]" + dt.Rows[i][0].ToString();
            trCategoryFirstNode.Value = dt.Rows[i][1].ToString();
            if (i == 0)
            {
                // Selecting the first category means the first bind shows its codes; if the table
                // is empty, nothing is selected and SelectedValue is an empty string.
                trCategoryFirstNode.Selected = true;
            }
            trNode.ChildNodes.Add(trCategoryFirstNode);
        }
        //最后把一级结点及其子结点一块增加到树上,形成一个完整的树
        TVItemType.Nodes.Add(trNode);

    }

    public void SetData()
    {
        // Grid binding is delegated to the grid control, which is also called again after every
        // change that must refresh the list.
        gvItemFabric.DataTableBing();
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        gvItemFabric.DataTableBing();
    }
    protected void gvItemFabric_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Builds the client script for one row: it copies code_id, code_name and memo into the
            // form boxes, then clicks btnModify to load the record on the server.
            string sScript = "  document.getElementById('" + hidClsNo.ClientID + "').value='" + JsUrlString((e.Row.DataItem as DataRowView)["code_id"].ToString()) + "';";
            sScript += " document.getElementById('" + txtCodeID.ClientID + "').value='" + JsUrlString((e.Row.DataItem as DataRowView)["code_id"].ToString()) + "'; ";
            sScript += " document.getElementById('" + txtCodeName.ClientID + "').value='" + JsUrlString((e.Row.DataItem as DataRowView)["code_name"].ToString()) + "'; ";
            sScript += " document.getElementById('" + txtMemo.ClientID + "').value='" + JsUrlString((e.Row.DataItem as DataRowView)["memo"].ToString()) + "'; ";
            sScript += " document.all." + this.btnModify.ClientID + ".click();";

            // GetColIndex gives a negative index when the grid has no code_id column, and then the
            // row is left without a link.
            int idx = gvItemFabric.GetColIndex("code_id");
            if (idx >= 0)
            {
                ((HyperLink)e.Row.Cells[idx].Controls[0]).NavigateUrl = "javascript:" + sScript;
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';");
                ((HyperLink)e.Row.Cells[idx].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }


        }
    }

    private static string JsUrlString(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025");
    }

    public void gvItemFabric_Bind()
    {
        // Applies the user's saved column layout for this menu before the paging model is read,
        // because the model is read from the configured grid; a missing menuId query value throws
        // here.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemFabric);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvItemFabric);
   

        // Fills the paging model with the current category and keyword, then writes it back to the
        // grid so it can display the page.
        pageModel = GetAllCode(pageModel); 

        ColumnsSetting.SetPagingModel(pageModel, gvItemFabric);
    }

    public PagingBase GetAllCode(EVMETOR.ISHOP4.MODEL.PagingBase pageModel)
    {
        string query = this.txtQuery.Text;
        // The keyword box shows a hint text as its default value, so that exact text is treated as
        // an empty search.
        query = query == "关键字可输入编码、名称进行查询" ? string.Empty : query;

        string type_no = TVItemType.SelectedValue.ToString();

        // Filter keys sent to the business object: code_name holds the search keyword and type_no
        // the selected category number.
        System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();

        dic.Add("code_name", query);
        dic.Add("type_no", type_no);

        pageModel = _bcb.GetAllCode(dic, pageModel);
        return pageModel;
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The root node has no Value of its own, so its Value equals its text; selecting it clears
        // the grid, and the bind at the end still runs.
        if (TVItemType.SelectedValue == "代码类别")
        {
            gvItemFabric.ResetEmptyData();
        }

        switch (TVItemType.SelectedValue)
        {
            // Only categories S5 and S6 allow export and keyword search.
            case "S5":
            case "S6":
                btnExport.Disabled = false;
                btnExport.Disabled = false;
                searchTr.Visible = true;
                break;
            default:
                btnExport.Disabled = true;
                searchTr.Visible = false;
                // Putting the hint text back makes GetAllCode ignore any keyword typed for an
                // earlier category.
                txtQuery.Text = "关键字可输入编码、名称进行查询";
                break;
        }

        SetData();
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        SetData();
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        //新增
        if (TVItemType.SelectedValue == "代码类别" || TVItemType.SelectedValue == "")
        {
            BasePage.Alert("请先选择需要新增的代码类别！", Page);
            return;
        }
        chkInsert.Enabled = true;
        txtCodeID.Text = "";
        txtCodeID.Enabled = true;
        txtCodeName.Text = "";
        txtMemo.Text = "";
        lbItemCls.Text = TVItemType.SelectedNode.Text;  //类别
        // An empty hidClsNo marks the form as new, so btnSave_Click inserts instead of updating.
        hidClsNo.Text = "";
        this.txtCodeID.Focus();

        if (TVItemType.SelectedValue == "GC")
        {
            // For category GC the code box is limited on the client to 1 to 4 characters.
            BasePage.RegisterJs("OpenFrom();document.getElementById('" + txtCodeID.ClientID + "').maxLength=4;document.getElementById('" + txtCodeID.ClientID + "').minLength=1; ", this.Page);
        }
        else
        {
            BasePage.RegisterJs("OpenFrom();", this.Page);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // An empty hidClsNo means insert; otherwise hidClsNo holds the code id chosen from the
        // grid, and the record is updated.
        if (hidClsNo.Text == "")
        {
            //新增
            string code_id = txtCodeID.Text;
            string code_name = txtCodeName.Text;
            string memo = txtMemo.Text;

            t_bd_base_code tbc = new t_bd_base_code();
            // Codes are stored in upper case, so "ab1" is saved as "AB1".
            tbc.code_id = code_id.ToUpper();
            tbc.code_name = code_name;
            tbc.memo = memo;

            tbc.type_no = TVItemType.SelectedValue;

            // Codes beginning with 99 are kept for the system; each failed check alerts, reopens
            // the form with OpenFrom and returns without rebinding the grid.
            if (code_id.Trim().StartsWith("99"))
            {
                BasePage.Alert("以99开头的编码为系统编码,请重新输入编码！", Page);
                txtCodeID.Text = "";
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (code_name.Trim() == "")
            {
                BasePage.Alert("请输入代码名称！", Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            // The code must be unique within the selected category, and its name is checked next.
            if (_bcb.Exists(TVItemType.SelectedValue, code_id))
            {
                BasePage.Alert("已存在此编码,请重新输入！", Page);
                txtCodeID.Text = "";
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            // The final true asks for the insert form of the name check; the update branch passes
            // false with the code being edited.
            if (_bcb.ExistName(TVItemType.SelectedValue, code_id, code_name, true))
            {
                BasePage.Alert("已存在此名称,请重新输入！", Page);
                txtCodeName.Text = "";
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (_bcb.Insert(tbc) > 0)
            {
                BasePage.Alert("增加成功!", Page);
            }
            else
            {
                BasePage.Alert("增加失败!", Page);
            }
        }
        else
        {
            //修改
            string code_id = txtCodeID.Text;
            string code_name = txtCodeName.Text;
            string memo = txtMemo.Text;

            t_bd_base_code tbc = new t_bd_base_code();
            tbc.code_id = code_id.ToUpper();
            tbc.code_name = code_name;
            tbc.memo = memo;

            tbc.type_no = TVItemType.SelectedValue;

            // Checks run in the same order as for an insert, but there is no code-exists check
            // because the code box is disabled while editing.
            if (code_id.Trim().StartsWith("99"))
            {
                BasePage.Alert("以99开头的编码为系统编码,不允许修改！", Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (code_name.Trim() == "")
            {
                BasePage.Alert("请输入代码名称！", Page);
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            if (_bcb.ExistName(TVItemType.SelectedValue, code_id, code_name, false))
            {
                BasePage.Alert("已存在此名称,请重新输入！", Page);
                txtCodeName.Text = "";
                BasePage.RegisterJs("OpenFrom();", this.Page);
                return;
            }

            //同步工作人员和收营员的姓名
            if (_bcb.Update(tbc) > 0)
            {
                //代码改变后及时更新工作人员和收营员姓名
                if (new string[3] { "S7", "S8", "S9" }.Contains(tbc.type_no))
                    Task.Run(() =>
                    {
                        BDItemInfoBll bllItem = new BDItemInfoBll();
                        // The last character of the category is passed on, so "S8" gives "8";
                        // hidCodeName still holds the name loaded by btnModify_Click.
                        bllItem.UpdateProCode(tbc.type_no.Substring(tbc.type_no.Length - 1), this.hidCodeName.Value, code_name);
                    });

                //代码变更日志记录
                try
                {
                    t_sys_operator_log model = new t_sys_operator_log();
                    model.oper_date = System.DateTime.Now;
                    model.oper_id = GVar.OperId;
                    model.computer_name = System.Environment.MachineName.ToUpper();
                    model.trans_no = "基础代码";
                    model.branch_no = GVar.LoginBranchNo;
                    // The log records the category, the code, the old and new names and the memo.
                    model.description = string.Format("类别：{0}，编码：{1}，名称原值：{2}，名称新值：{3}，备注：{4}", tbc.type_no, tbc.code_id, this.hidCodeName.Value, tbc.code_name, tbc.memo);
                    model.memo = "基础代码修改";
                    model.modify_type = "U";
                    model.modify_values = code_name;
                    model.table_name = "t_bd_base_code";

                    SYSOperatorLogBll bllOperLog = new SYSOperatorLogBll();
                    bllOperLog.Insert(model);
                }
                catch { }

                BasePage.Alert(" 修改成功!", Page);
            }
            else
            {
                BasePage.Alert("修改失败!", Page); 
            }
        }

        // When the "continue adding" box is checked, the form is cleared and stays open in insert
        // mode; otherwise it closes.
        if (chkInsert.Checked)
        {
            if (TVItemType.SelectedValue == "GC")
            {
                BasePage.RegisterJs("OpenFrom();document.getElementById('" + txtCodeID.ClientID + "').maxLength=4;document.getElementById('" + txtCodeID.ClientID + "').minLength=1; ", this.Page);
            }
            else
            {
                BasePage.RegisterJs("OpenFrom();", this.Page);
            }
            hidClsNo.Text = "";
            txtMemo.Text = "";
            txtCodeID.Text = "";
            txtCodeName.Text = "";
            txtCodeID.Enabled = true;
            chkInsert.Checked = true;
            this.txtCodeID.Focus();
        }
        else
        {
            BasePage.RegisterJs("CloseFrom();", this.Page);
        }
        // The grid is rebound only when the save gets this far, after a successful or failed
        // write; a failed check returns before it.
        SetData();
    }
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Reached through the client click made by a grid row link, after hidClsNo has been filled
        // with that row's code id.
        lbItemCls.Text = TVItemType.SelectedNode.Text;
        // The code id cannot be changed while editing, and "continue adding" is switched off so
        // the save closes the form.
        txtCodeID.Enabled = false;
        chkInsert.Enabled = false;
        chkInsert.Checked = false;
        this.txtCodeName.Focus();

        BasePage.RegisterJs("OpenFrom();", this.Page);
        string _id = hidClsNo.Text.ToString().Trim();

        // Reads the record again from the database; if no row comes back, Rows[0] throws.
        DataTable dta =
                    _bcb.SelectInfo(TVItemType.SelectedValue.ToString(), _id);
        txtCodeID.Text = _id.Trim();
        // The loaded name is also kept in hidCodeName as the original value, which the save uses
        // for the log entry and the name sync.
        hidCodeName.Value = 
            txtCodeName.Text = dta.Rows[0]["code_name"].ToString();
        txtMemo.Text = dta.Rows[0]["memo"].ToString();

        // The memo of code "0" in category GC is locked, the same code that btnDelete_Click
        // refuses to delete.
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
        #region 删除
        string code_id = hidClsNo.Text;
        if (code_id.Trim() == "")
        {
            BasePage.Alert("请先选择再删除！", Page);
            return;
        }

        if (code_id.Trim().StartsWith("99"))
        {
            BasePage.Alert("以99开头的编码为系统编码，不能进行删除操作！", Page);
            return;
        }
        // Category GC has two extra rules: code "0" is a system default, and a category that still
        // has gift certificates cannot be deleted.
        if (TVItemType.SelectedValue.ToString() == "GC")
        {
            if (code_id.Trim() == "0")
            {
                BasePage.Alert("系统默认参数，不能删除！", Page);
                return;
            }

            RMGiftCertificateBll bllGift = new RMGiftCertificateBll();
            if (bllGift.IsExsistGift(code_id.Trim()))
            {
                BasePage.Alert("此礼券类别[" + code_id.Trim() + "]下有礼券，不能删除！", Page);
                return;
            }
        }
        if (_bcb.Delete(TVItemType.SelectedValue, code_id) > 0)
        {
            BasePage.Alert("删除成功！", Page);
        }
        else
        {
            BasePage.Alert("删除失败！", Page);
        }
        // The selection is cleared whether or not the delete worked, so later modify or delete
        // clicks need a new choice.
        hidClsNo.Text = "";
        SetData();
        #endregion
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        hidClsNo.Text = "";
        txtCodeID.Text = "";
        txtCodeName.Text = "";
        // Closes the form and clears the selected code, so the next save would be an insert.
        BasePage.RegisterJs("CloseFrom();", this.Page);
    }

    protected void btnExport_Click(object sender, EventArgs e)
    {
        // Export needs at least one grid row.
        if (this.gvItemFabric.RowCount == 0 )
        {
            BasePage.Alert("当前列表无数据，不能导出！", Page);
            return;
        }
        // In demo mode or without the dongle, export is allowed only when the system value
        // print_demo_use is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") == "1")
            {// ok 不管
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持导出功能！');</script>", false);
                return;
            }
        }
        // Exports the rows currently bound in the grid, hidden columns included, and names the
        // file after the selected tree node text.
        Export(GridViewToDataTable(this.gvItemFabric, true), TVItemType.SelectedNode.Text);
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuid = Request.QueryString["menuId"].ToString();
        int columnnum = 1;
        BasePage.OpenColumnsSettingWindow(menuid, columnnum, GVar.OperId, gvItemFabric, this.Page, btnRefresh.ClientID, "BasicCode");
    }

    #region 导出
    /// <summary>
    /// 除商品分布导出外，该导出方法还可以导出其他GridView的数据，但使用时需要重载
    /// </summary>
    /// <param name="data">导出的源数据</param>
    /// <param name="title">导出文件标题名</param>
    private void Export(DataTable data, string title)
    {
        DataTable tbData = data;
        #region 新逻辑，用于不同客户不同导出限制数量
        int exportRowCount = tbData.Rows.Count;
        int? maxNumPerSheet = null;
        int? maxRowNum = null;
        // export_setting is "perSheet" or "perSheet|maxRows": "50000|200000" gives 50000 rows a
        // sheet and a 200000-row limit, "50000" sets no row limit, and an empty value gives 100000
        // and 300000; with three or more parts both stay null.
        string sExportSetting = CommonBLL.GetSystemValue("export_setting");
        if (!string.IsNullOrEmpty(sExportSetting))
        {
            string[] ss = sExportSetting.Split('|');
            if (ss.Length == 1)
            {
                maxNumPerSheet =  SIString.TryInt(ss[0]);
            }
            else if (ss.Length == 2)
            {
                maxNumPerSheet = SIString.TryInt(ss[0]);
                maxRowNum =  SIString.TryInt(ss[1]);
            }
        }
        else
        {
            maxNumPerSheet = 100000;
            maxRowNum = 300000;
        }
        //maxNumPerSheet为每个sheet存多少条记录，maxRowNum为总数据条数的上限值
        if ((null != maxRowNum) && (exportRowCount > maxRowNum))
        {
            BasePage.Alert("当前导出数据量过大，请联系管理！", this.Page);
            return;
        }
        #endregion

        #region 2007版导出

        string fileName = createFileName(title, true);

        string exportPath = generateExportDir();
        string filePath = Path.Combine(exportPath, fileName);

        string ret = filePath;
        // The helper writes an .xlsx file, splits it into sheets by maxNumPerSheet, and may change
        // the path in ret, which is why ret is read afterwards.
        JalviNo.CalteNo.Common.ExcelHelper.GenerateExcelXLSXZip(tbData, filePath, maxNumPerSheet, ref ret);
        #endregion


        // Only the file name after the last backslash is kept, and it is turned into a relative
        // URL for the client Export function.
        ret = ret.Substring(ret.LastIndexOf("\\") + 1);
        ret = getClientExportFilePath(ret);
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptexport", "<script>Export('" + ret + "');</script>", false);

    }

    /// <summary>
    /// 创建文件名
    /// </summary>
    /// <param name="reportName"></param>
    /// <returns></returns>
    private string createFileName(string reportName, bool is2007 = false)
    {
        string reportNameHead = string.Empty; //title + yyyy-MM-dd_HHmmss

        string extName = "xls";
        if (is2007)
        {
            extName = "xlsx";
        }

        // Produces "title_yyyy-MM-dd_HHmmss.xlsx" from the local time; two exports of the same
        // title in the same second get the same name.
        reportNameHead += string.Format("{0}_{1}.{2}", reportName, DateTime.Now.ToString("yyyy-MM-dd_HHmmss"), extName);

        return reportNameHead;
    }

    /// <summary>
    /// 生成导出的路径
    /// </summary>
    /// <returns></returns>
    private string generateExportDir()
    {
        // Files are written under the application's ExportFiles folder, which is created when
        // missing.
        string path = HttpContext.Current.Server.MapPath("~/ExportFiles");
        if (!Directory.Exists(path))
        {
            DirectoryInfo dir = Directory.CreateDirectory(path);
            System.Security.AccessControl.DirectorySecurity directory = new System.Security.AccessControl.DirectorySecurity();
            // The new folder gets a rule giving IIS_IUSRS modify rights, inherited by child
            // folders.
            directory.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule("IIS_IUSRS", System.Security.AccessControl.FileSystemRights.Modify, System.Security.AccessControl.InheritanceFlags.ContainerInherit, System.Security.AccessControl.PropagationFlags.InheritOnly, System.Security.AccessControl.AccessControlType.Allow));
            dir.SetAccessControl(directory);

        }
        return path;
    }

    /// <summary>
    /// 返回文件的相对路径
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private string getClientExportFilePath(string fileName)
    {
        // Relative to the application root, so it matches the folder returned by
        // generateExportDir.
        return "ExportFiles/" + fileName;
    }

    #endregion

    #region 打印
    /// <summary>
    /// 点击打印按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // A grid whose first cell is empty is treated as having no data too.
        if (this.gvItemFabric.RowCount == 0 || this.gvItemFabric.DtSource.Rows[0][0].ToString() == "")
        {
            BasePage.Alert("当前列表无数据，不能打印！", Page);
            return;
        }
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") == "1")
            {// ok 不管
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        #region 打印数据绑定
        // This local object hides the field of the same name, and only the local one is stored in
        // session.
        CommReport objprint = new CommReport();
        string menuid = Request.QueryString["MenuId"].ToString();
        ReportParameter p1 = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", CommonBLL.GetMenuName(menuid).Trim());
        ReportParameter p4 = new ReportParameter("searchTime", "");
        ReportParameter[] rptParams = new ReportParameter[] { p1, p2, p4 };

        PagingBase pageModelp = new PagingBase();
        // Setting GeAllData makes GetAllCode return every matching row rather than the current
        // page.
        pageModelp.GeAllData = true;//获取所有数据（非当前页）
        
        objprint.menuId = menuid;
        objprint.listDf = gvItemFabric.Columns;
        objprint.rptParam = rptParams;
        objprint.dtdata = GetAllCode(pageModelp).ResultDt;
        // The print data is stored under two session keys: the report object, and a JSON copy of
        // the rows that GetPrintObj returns.
        Session["pintQryData"] = objprint;
        Session["BasicCodePrintObj"] = objprint.dtdata.ToJson();
        #endregion

        #region 打印弹出窗体
        // The client Print function starts after this response and uses the session data stored
        // above.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
        #endregion
    }

    /// <summary>
    /// EnableSession is needed because a static page method has no session by default; the result
    /// is null until btnPrint_Click has run in this session.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)] //标识为WebMethod方法
    public static object GetPrintObj()
    {
        return HttpContext.Current.Session["BasicCodePrintObj"];
    }

    #endregion

    #region ToDataTable
    private static DataTable GridViewToDataTable(GridView gv, bool showHideColumn)
    {
        DataTable dataTable = new DataTable();

        // cols maps each DataTable column to the index of the grid cell it comes from.
        int[] cols = new int[gv.HeaderRow.Cells.Count];
        int visibleCount = 0;

        // 遍历表头
        for (int i = 0; i < gv.HeaderRow.Cells.Count; i++)
        {
            string cellText = GetCellText(gv.HeaderRow.Cells[i]);

            if (!String.IsNullOrEmpty(cellText))
            {

                if (gv.HeaderRow.Cells[i].Visible || showHideColumn)
                {
                    // Headers with empty text or text already seen are skipped; headers "",
                    // "Code", "Name", "Code" give the columns Code from cell 1 and Name from cell
                    // 2.
                    if (!dataTable.Columns.Contains(cellText))
                    {
                        // 创建对应的DataTable的列
                        DataColumn dataCol = dataTable.Columns.Add();
                        dataCol.ColumnName = cellText;
                        // Every column is typed as string, because values are taken from the
                        // rendered cell text.
                        dataCol.DataType = typeof(string);
                        // 记录一共创建了多少列,以便创建数据行
                        cols[visibleCount] = i;
                        visibleCount++;
                    }

                }
            }
        }

        // 将GridView的数据逐行添加到DataTable中
        GridViewRow[] gvRows = new GridViewRow[gv.Rows.Count];
        gv.Rows.CopyTo(gvRows, 0);//在site线程中执行会发生Collection was modified; enumeration operation may not execute.
        foreach (GridViewRow gridRow in gvRows)
        {
            DataRow dataRow = dataTable.NewRow();
            for (int i = 0; i < visibleCount; i++)
            {

                // Only the mapped cells are copied, so rows follow the same column order as the
                // header.
                dataRow[i] = GetCellText(gridRow.Cells[cols[i]]);
            }
            dataTable.Rows.Add(dataRow);
        }

        return dataTable;
    }
    private static DataTable GridViewToDataTable(GridView gv, DataTable dtSource, bool showHideColumn)
    {
        // Binds the grid to the given table and then converts it with the overload above.
        gv.DataSource = dtSource;
        gv.DataBind();
        gv.AllowPaging = false;
        return GridViewToDataTable(gv, showHideColumn);
    }
    private static string GetCellText(TableCell cell)
    {
        string cellText = cell.Text;
        if (!String.IsNullOrEmpty(cellText))
        {
            // Bound cell text has all plain spaces and non-breaking space entities removed, so
            // "Red Wine" becomes "RedWine".
            return cellText.Replace(" ", "").Replace("&nbsp;", "").Replace("&amp;nbsp;", "");
        }

        // GridView的TemplateField中存放Literal控件时,Text属性为空,故须把控件文本提取出来
        // 这只能针对已定义的特定的控件,这里先对LinkButton作了处理
        // 添加了Hyperlink的处理
        foreach (System.Web.UI.Control control in cell.Controls)
        {
            if (control is System.Web.UI.WebControls.IButtonControl)
            {

                System.Web.UI.WebControls.IButtonControl lb = control as System.Web.UI.WebControls.IButtonControl;
                cellText += lb.Text.Replace("\r\n", "").Trim();
            }
            else if (control is System.Web.UI.ITextControl)
            {
                // LiteralControl also implements ITextControl, but its text is skipped; the text
                // of other text controls is added.
                System.Web.UI.LiteralControl ltc = control as System.Web.UI.LiteralControl;
                if (ltc == null)
                {
                    System.Web.UI.ITextControl tc = control as System.Web.UI.ITextControl;
                    cellText += tc.Text.Replace("\r\n", "").Trim();
                }

            }
            else if (control is System.Web.UI.WebControls.HyperLink)
            {
                System.Web.UI.WebControls.HyperLink hyperlink = control as System.Web.UI.WebControls.HyperLink;
                cellText += hyperlink.Text.Replace("\r\n", "").Trim();
            }
        }

        // Text gathered from controls keeps its inner spaces; only non-breaking space entities are
        // removed.
        return cellText.Replace("&nbsp;", "").Replace("&amp;nbsp;", "");
    }

    private static void ClearNullOrWhiteSpace(DataTable dt)
    {
        // A null table, or one with no columns or no rows, is left as it is.
        if (dt == null || dt.Columns == null || dt.Columns.Count < 1 || dt.Rows == null || dt.Rows.Count < 1)
        { return; }

        Boolean isRemove = false;
        // Rows are walked from last to first, so RemoveAt does not shift rows that have not been
        // visited yet.
        for (int r = dt.Rows.Count - 1; r >= 0; r--)
        {
            isRemove = false;
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                // isRemove is overwritten for every column, so its value after the loop reflects
                // only the last column checked.
                if (dt.Rows[r][dt.Columns[c].ColumnName] == null || string.IsNullOrWhiteSpace(dt.Rows[r][dt.Columns[c].ColumnName].ToString()) || dt.Rows[r][dt.Columns[c].ColumnName].ToString() == "&nbsp;")
                {
                    isRemove = true;
                }
                else
                {
                    isRemove = false;
                }
            }

            if (isRemove)
            {
                dt.Rows.RemoveAt(r);
            }
        }
    }
    #endregion
}
