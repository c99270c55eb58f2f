/*
 * Lets a user edit the column layout of one list form (visible and print-visible flags, captions,
 * widths, order, page size) plus its print title and footer texts. On the first request the stored
 * record comes from GetData and is converted by ColumnsSetting.TransToView into _defaultDt, which
 * holds one row per column. That table is bound to gvCol, and ViewMore then sets each grid row's
 * checkboxes from the _defaultDt row at the same index, so the two must stay in the same order.
 * The up and down commands swap cell contents between neighbouring grid rows without rebinding.
 * Saving checks the grid, then save() joins every column's values into '&'-terminated strings for
 * SYSColumnsBll and sends the print settings through InsertPro as '#'-joined records of
 * '$'-separated fields. SetColumnsByNew, SaveNewConfig and RemoveNewConfig keep a separate
 * per-page print column table whose template rows have temp_no -1.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EVMETOR.Common;
using EVMETOR.WebControl;
using JalviNo.eShop.PublicComponent;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Mobile.Sys;
using System.Collections.Generic;
using System.Linq;

public partial class CommonPage_ColumnSet : BasePage
{
    #region 属性

    /// <summary>
    /// Static, so one value is shared by every instance of this page in the process; the default
    /// button sets it to true.
    /// </summary>
    public static bool itemNoFlag = false;

    /// <summary>
    /// 是否需要排序操作
    /// </summary>
    public bool _isNotSort
    {
        get
        {
            // True only when table_id reads as 4; Page_Load then hides the col_btn grid column.
            return Request.QueryString["table_id"].TryInt(0) == 4 ? true : false;
        }
    }

    /// <summary>
    /// 默认显示字段设置值
    /// </summary>
    public DataTable _defaultDt = null;

    /// <summary>
    /// 当前窗体ID
    /// </summary>
    public string menuID
    {
        get
        {
            // Requires frm_id in the query string, because Trim is called on the raw value.
            return Request.QueryString["frm_id"].Trim();
        }
    }
    #endregion 属性
    #region 事件

    /// <summary>
    /// Page初始化事件，绑定数据
    /// </summary>
    /// <param name="sender">引发事件的对象</param>
    /// <param name="e">事件的参数</param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Runs only on the first request; on postbacks the grid keeps its edited and reordered
        // state, and rebinding would discard it.
        if (!this.IsPostBack)
        {
            DataTable dt = this.GetData();
            // The record must have at least one row; page_size is read from the first row.
            PageSize.Text = dt.Rows[0]["page_size"].ToString();
            string title = string.Empty;

            // The menu lookup supplies the dialog heading, for example "Orders" gives
            // "Orders列表设置".
            if (!string.IsNullOrEmpty(Request.QueryString["frm_id"]))
            {
                SYSMenuBll menuBll = new SYSMenuBll();
                DataTable menuDT = menuBll.GetMenuById(Request.QueryString["frm_id"].Trim());
                if (menuDT.Rows.Count > 0)
                {
                    title = menuDT.Rows[0]["menu_name"].ToString();
                    ltlTitle.Text = string.Format("{0}列表设置", title);
                }

                // When sheetflg is present the page size controls are hidden, and only the value
                // "1" shows the row with the summary and footer settings.
                if (Request.QueryString["sheetflg"] != null)
                {
                    Literal1.Visible = false;
                    PageSize.Visible = false;
                    if ((Request.QueryString["sheetflg"]).ToString() == "1")
                    {
                        trOther.Visible = true;

                        // Takes the two characters after the first '=' of open_parameter, for
                        // example "TransNo=px01" gives "PX", which is found in "PX/FL", so the
                        // summary checkbox is disabled.
                        if (menuDT.Rows[0]["open_parameter"].ToString().Contains("TransNo=") && ("PX/" + "FL").Contains(menuDT.Rows[0]["open_parameter"].ToString().Substring(menuDT.Rows[0]["open_parameter"].ToString().IndexOf("=")+ 1, 2).ToUpper()))
                        {
                            this.chkSummary.Disabled = true;
                        }
                    }
                }
            }

            // Converts the stored record into the per-column table that feeds the grid and that
            // ViewMore reads by row index.
            this._defaultDt = ColumnsSetting.TransToView(dt, false, false);
            if (this._defaultDt == null) { throw new Exception("传递进本页面的数据不为空！"); }

            // Hides the col_btn column when _isNotSort is true.
            if (this._isNotSort) { ((IDataField)this.gvCol.GetColumn("col_btn")).ColVisible = false; }
            this.PageSize.Focus();
            // _defaultDt must already be filled here, because ViewMore reads it by the same row
            // index as the rows just bound.
            this.gvCol.DataTableBing();
            this.ViewMore();

            // Fills the print title and footer controls from the stored print settings.
            this.SetPrintMess();
        }

    }
    /// <summary>
    /// 新功能结点构建打印模板
    /// </summary>
    /// <param name="page_id"></param>
    public void SetColumnsByNew(string page_id)
    {
        // Builds default print settings for a page from the default report template, but only when
        // none exist yet.
        JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository SIS = new JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository();

        //构建由基础模板
        int count = SIS.t_sys_print_column_setting
            .Count(x => x.page_id == page_id && x.temp_no == -1);

        // Once a temp_no -1 template exists for the page nothing is changed, so the defaults apply
        // again only after RemoveNewConfig deletes it.
        if (count > 0) return;
        var config = JalviNo.CalteNo.Application.PrintDefaultTemplates.CloneDefaultReportColumns(page_id);

        // Each _defaultDt row is matched to a template column by col_id, so _defaultDt must be
        // loaded before this call.
        _defaultDt.Rows.Cast<System.Data.DataRow>().ToList().ForEach((row) =>
        {
            var field = row.Field<string>("col_id");
            var col = config.FirstOrDefault(x => x.field == field);
            // Columns the template does not list are made invisible for printing.
            if (col == null)
            {
                row.SetField("prt_visible", "0");
                return;
            }

            // A hidden template column gives prt_visible "0", a missing width becomes "0", and the
            // template's caption and orderIndex replace the row's values.
            row.SetField("prt_visible", col.hidden ? "0" : "1");
            row.SetField("col_width", col.width.GetValueOrDefault().ToString());
            row.SetField("col_name", col.title);
            row.SetField("col_order", col.orderIndex);
        });

    }

    /// <summary>
    /// Replaces the page's temp_no -1 print settings with one row per grid row, in the current grid
    /// order.
    /// </summary>
    public void SaveNewConfig()
    {
        if (this.gvCol.Rows.Count <= 0) return;
        //排除了页面

        var pageid = Request.QueryString["page_id"];
        // Keyed by page_id, not frm_id; without page_id nothing is saved.
        if (string.IsNullOrEmpty(pageid)) return;

        JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository SIS = new JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository();

        var needRemove = SIS.t_sys_print_column_setting
            .Where(x => x.page_id == pageid && x.temp_no == -1)
            .ToList();

        // The removal is only staged here; it is committed together with the new rows by the
        // single SaveChanges call below.
        SIS.t_sys_print_column_setting.RemoveRange(needRemove);

        var list = this.gvCol.Rows
                .Cast<GridViewRow>()
                .Where(x =>
                 {
                     // Rows captioned "选择" or "行号" are left out of the print settings.
                     if ((x.Cells[2].Text.Trim() == "选择") || (x.Cells[2].Text.Trim() == "行号"))
                     {
                         return false;
                     }
                     return true;
                 })
                .Select((row, index) =>
                {
                    // index counts only the kept rows, so grid rows [行号, A, B] give A orderIndex 0
                    // and B orderIndex 1; a checked print box gives hidden "0", and a non-numeric
                    // width makes Convert.ToInt32 throw before anything is saved.
                    return new JalviNo.CalteNo.Entity.t_sys_print_column_setting
                    {
                        page_id = pageid,
                        title = ((TextBox)row.Cells[3].Controls[0]).Text.Trim(),
                        width = Convert.ToInt32(((TextBox)row.Cells[4].Controls[0]).Text.Trim()),
                        field = row.Cells[5].Text.Trim(),
                        temp_no = -1,
                        orderIndex = index,
                        hidden = ((HtmlInputCheckBox)row.Cells[1].Controls[1]).Checked ? "0" : "1",
                        align = "left",
                        halign = "center"
                    };
                }).ToList();

        SIS.t_sys_print_column_setting.AddRange(list);

        SIS.SaveChanges();
    }

    /// <summary>
    /// Deletes the page's temp_no -1 print settings, which lets SetColumnsByNew build them again
    /// from the template.
    /// </summary>
    public void RemoveNewConfig()
    {
        if (this.gvCol.Rows.Count <= 0) return;
        //排除了页面

        var pageid = Request.QueryString["page_id"];
        if (string.IsNullOrEmpty(pageid)) return;

        JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository SIS = new JalviNo.CalteNo.Infrastructure.Repositories.EvmetorRepository();

        var needRemove = SIS.t_sys_print_column_setting
            .Where(x => x.page_id == pageid && x.temp_no == -1)
            .ToList();

        SIS.t_sys_print_column_setting.RemoveRange(needRemove);

        SIS.SaveChanges();

    }

    /// <summary>
    /// 设置打印信息
    /// </summary>
    public void SetPrintMess()
    {
        // Reads the stored print settings for this form, operator and table.
        SYSColumnsBll bll = new SYSColumnsBll();
        DataTable dt = bll.GetPrintSet(Request.QueryString["frm_id"].Trim(), Request.QueryString["oper_id"], "", Request.QueryString["table_id"]);
        if (dt != null && dt.Rows.Count > 0)
        {
            // Row 0 holds the report title text.
            this.txtPrintName.Text = dt.Rows[0]["title_text"].ToString();
            // Only a set of exactly five rows fills the controls; rows 1 to 4 are read as summary,
            // footer 1, 2 and 3, the same order in which save() writes them.
            if (dt.Rows.Count == 5)
            {
                if (dt.Rows[1]["display_flag"].ToString() == "1")
                {
                    this.chkSummary.Checked = true;
                }
                else
                {
                    this.chkSummary.Checked = false;
                }
                if (dt.Rows[2]["display_flag"].ToString() == "1")
                {
                    this.chkFooter1.Checked = true;
                    // The footer text is restored whether or not the footer is enabled, so a
                    // disabled footer keeps its text.
                    this.txtFooter1.Text = dt.Rows[2]["title_text"].ToString();
                }
                else
                {
                    this.chkFooter1.Checked = false;
                    this.txtFooter1.Text = dt.Rows[2]["title_text"].ToString();
                }
                if (dt.Rows[3]["display_flag"].ToString() == "1")
                {
                    this.chkFooter2.Checked = true;
                    this.txtFooter2.Text = dt.Rows[3]["title_text"].ToString();
                }
                else
                {
                    this.chkFooter2.Checked = false;
                    this.txtFooter2.Text = dt.Rows[3]["title_text"].ToString();
                }
                if (dt.Rows[4]["display_flag"].ToString() == "1")
                {
                    this.chkFooter3.Checked = true;
                    this.txtFooter3.Text = dt.Rows[4]["title_text"].ToString();
                }
                else
                {
                    this.chkFooter3.Checked = false;
                    this.txtFooter3.Text = dt.Rows[4]["title_text"].ToString();
                }
            }
        }
    }

    /// <summary>
    ///  取得要设置列的数据
    /// </summary>
    /// <returns></returns>
    public DataTable GetData()
    {
        // Loads this operator's column record for the form and table; table_id must be numeric,
        // because Convert.ToInt32 is applied to it.
        string frm_id = Request.QueryString["frm_id"];
        string table_id = Request.QueryString["table_id"];
        string oper_id = Request.QueryString["oper_id"];
        SYSColumnsBll bll = new SYSColumnsBll();
        return bll.GetSingleData(frm_id, Convert.ToInt32(table_id), oper_id);
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    protected void gvCol_Bind()
    {
        // Sets gvCol's data source to _defaultDt and, for one form, reorders the first two rows
        // first.
        if (this._defaultDt == null) { throw new Exception("传递进本页面的数据不为空！"); }
        string s = this._defaultDt.Rows[0]["frm_id"].ToString();
        // For frm_id "1203", the first two rows are swapped unless the first row's col_flag is
        // "2"; at least two rows are then required.
        if (s == "1203")
        {
            if (this._defaultDt.Rows[0]["col_flag"] == null || this._defaultDt.Rows[0]["col_flag"].ToString() != "2")
            {
                // dr comes from NewRow and is never added to the table; it only holds row 0's
                // values while row 1 is copied into row 0 and the saved values go into row 1.
                DataRow dr = this._defaultDt.NewRow();
                int n = this._defaultDt.Columns.Count;
                DataRow dr1 = this._defaultDt.Rows[0];
                DataRow dr2 = this._defaultDt.Rows[1];
                this.transferVal(dr1, dr, n);
                this.transferVal(dr2, dr1, n);
                this.transferVal(dr, dr2, n);
            }
        }
        this.gvCol.DtSource = this._defaultDt;
    }


    /// <summary>
    /// Copies the first colCount values by column index, so both rows must share the table's
    /// schema.
    /// </summary>
    private void transferVal(DataRow oldRow, DataRow newRow, int colCount)
    {
        for (int i = 0; i < colCount; i++)
        {
            newRow[i] = oldRow[i];
        }
    }
    /// <summary>
    /// 查看详细信息
    /// </summary>
    protected void ViewMore()
    {
        HtmlInputCheckBox chkView;
        HtmlInputCheckBox chkPrintView;
        // Grid row i is paired with _defaultDt row i, so both must have the same order and at
        // least as many table rows as grid rows.
        for (int i = 0; i < this.gvCol.Rows.Count; i++)
        {
            // The checkbox is control 1 of the template cell; cell 0 is the display checkbox and
            // cell 1 the print checkbox.
            chkView = this.gvCol.Rows[i].Cells[0].Controls[1] as HtmlInputCheckBox;
            chkPrintView = this.gvCol.Rows[i].Cells[1].Controls[1] as HtmlInputCheckBox;
            if (_defaultDt.Rows[i]["col_visible"].ToString() == "1")
            {
                chkView.Checked = true;
            }
            else
            {
                chkView.Checked = false;
            }

            if (_defaultDt.Rows[i]["prt_visible"].ToString() == "1")
            {
                chkPrintView.Checked = true;
            }
            else
            {
                chkPrintView.Checked = false;
            }

            // For menus E202 and E205 printing is switched off, and the flow_id column is forced
            // visible and locked.
            if (menuID == "E202")
            {
                chkPrintView.Disabled = true;
                chkPrintView.Checked = false;
            }
            if (menuID == "E202" && this.gvCol.Rows[i].Cells[5].Text == "flow_id")
            {
                chkView.Checked = true;
                chkView.Disabled = true;
            }

            if (menuID == "E205")
            {
                chkPrintView.Disabled = true;
                chkPrintView.Checked = false;
            }
            if (menuID == "E205" && this.gvCol.Rows[i].Cells[5].Text == "flow_id")
            {
                chkView.Checked = true;
                chkView.Disabled = true;
            }


            // Cell 7 holds the column's flag; flag "1" turns the row into a fixed 40-wide "行号" row
            // whose hidden checkboxes stay checked.
            if (this.gvCol.Rows[i].Cells[7].Text == "1")//自定义文本行
            {
                chkView.Checked = true;
                chkView.Disabled = false;
                chkPrintView.Checked = true;
                chkPrintView.Disabled = false;
                this.gvCol.Rows[i].Cells[2].Text = "行号";
                ((TextBox)this.gvCol.Rows[i].Cells[3].Controls[0]).Text = "行号";
                ((TextBox)this.gvCol.Rows[i].Cells[3].Controls[0]).Enabled = false;
                ((TextBox)this.gvCol.Rows[i].Cells[4].Controls[0]).Text = "40";
                ((TextBox)this.gvCol.Rows[i].Cells[4].Controls[0]).Enabled = false;
                chkView.Visible = false;
                chkPrintView.Visible = false;

            }
            // The col_flag checks run last, so they override the settings above: "2" checks both
            // boxes, "3" clears both, and "4" hides checked boxes and locks caption and width.
            if (_defaultDt.Rows[i]["col_flag"].ToString() == "2")//已选择的
            {
                chkView.Checked = true;
                chkPrintView.Checked = true;
            }
            else if (_defaultDt.Rows[i]["col_flag"].ToString() == "3")//未选择的
            {
                chkView.Checked = false;
                chkPrintView.Checked = false;
            }
            else if (_defaultDt.Rows[i]["col_flag"].ToString() == "4")//不能取消选择
            {
                chkView.Checked = true;
                chkView.Disabled = false;
                chkPrintView.Checked = true;
                chkPrintView.Disabled = false;
                chkView.Visible = false;
                chkPrintView.Visible = false;
                ((TextBox)this.gvCol.Rows[i].Cells[3].Controls[0]).Enabled = false;
                ((TextBox)this.gvCol.Rows[i].Cells[4].Controls[0]).Enabled = false;
            }
        }
    }

    /// <summary>
    /// 行绑定
    /// </summary>
    protected void gvCol_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    /// <summary>
    /// 行移动命令
    /// </summary>
    protected void gvCol_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // n is the offset of the row to swap with: -1 for up and 1 for down; any other command
        // does nothing.
        int n = 0;
        if (e.CommandName == "ChangeRowUp")
        {
            n = -1;
        }
        else if (e.CommandName == "ChangeRowDown")
        {
            n = 1;
        }
        if (e.CommandName == "ChangeRowUp" || e.CommandName == "ChangeRowDown")
        {
            // CommandArgument carries the grid index of the clicked row.
            int rowindex = int.Parse(e.CommandArgument.ToString());
            // Row 0 never moves in either direction; moving row 1 up swaps it with row 0.
            if (rowindex <= 0) return;
            // The last row cannot move down.
            if (rowindex >= this.gvCol.Rows.Count - 1 && e.CommandName == "ChangeRowDown") return;
            // "行号" rows (flag "1") neither move nor let another row swap with them.
            if (this.gvCol.Rows[rowindex].Cells[7].Text == "1") return;
            if (this.gvCol.Rows[rowindex + n].Cells[7].Text == "1") return;
            // All nine cells of both rows are read before any is written, so the swap cannot
            // overwrite a value it still needs.
            bool b = ((HtmlInputCheckBox)this.gvCol.Rows[rowindex].Cells[0].Controls[1]).Checked;
            bool p = ((HtmlInputCheckBox)this.gvCol.Rows[rowindex].Cells[1].Controls[1]).Checked;
            string c = this.gvCol.Rows[rowindex].Cells[2].Text;
            string d = ((TextBox)this.gvCol.Rows[rowindex].Cells[3].Controls[0]).Text;
            string f = ((TextBox)this.gvCol.Rows[rowindex].Cells[4].Controls[0]).Text;
            string g = this.gvCol.Rows[rowindex].Cells[5].Text;
            string t = this.gvCol.Rows[rowindex].Cells[6].Text;
            string end_flag = this.gvCol.Rows[rowindex].Cells[7].Text;
            string eidt_flag = this.gvCol.Rows[rowindex].Cells[8].Text;

            bool bn = ((HtmlInputCheckBox)this.gvCol.Rows[rowindex + n].Cells[0].Controls[1]).Checked;
            bool pn = ((HtmlInputCheckBox)this.gvCol.Rows[rowindex + n].Cells[1].Controls[1]).Checked;
            string cn = this.gvCol.Rows[rowindex + n].Cells[2].Text;
            string dn = ((TextBox)this.gvCol.Rows[rowindex + n].Cells[3].Controls[0]).Text;
            string fn = ((TextBox)this.gvCol.Rows[rowindex + n].Cells[4].Controls[0]).Text;
            string gn = this.gvCol.Rows[rowindex + n].Cells[5].Text;
            string tn = this.gvCol.Rows[rowindex + n].Cells[6].Text;
            string end_flagn = this.gvCol.Rows[rowindex + n].Cells[7].Text;
            string eidt_flagn = this.gvCol.Rows[rowindex + n].Cells[8].Text;



            // Flags "3" and "4" on either row block the move; otherwise the rows swap values in
            // place, for example ChangeRowUp on row 3 swaps rows 3 and 2, while _defaultDt keeps
            // its order and save() reads the grid order.
            if (end_flag == "3" || end_flagn == "3" || end_flag == "4" || end_flagn == "4") return;
            //上移
            ((HtmlInputCheckBox)this.gvCol.Rows[rowindex].Cells[0].Controls[1]).Checked = bn;
            ((HtmlInputCheckBox)this.gvCol.Rows[rowindex].Cells[1].Controls[1]).Checked = pn;
            this.gvCol.Rows[rowindex].Cells[2].Text = cn;
            ((TextBox)this.gvCol.Rows[rowindex].Cells[3].Controls[0]).Text = dn;
            ((TextBox)this.gvCol.Rows[rowindex].Cells[4].Controls[0]).Text = fn;
            this.gvCol.Rows[rowindex].Cells[5].Text = gn;
            this.gvCol.Rows[rowindex].Cells[6].Text = tn;
            this.gvCol.Rows[rowindex].Cells[7].Text = end_flagn;
            this.gvCol.Rows[rowindex].Cells[8].Text = eidt_flagn;
            //下移
            ((HtmlInputCheckBox)this.gvCol.Rows[rowindex + n].Cells[0].Controls[1]).Checked = b;
            ((HtmlInputCheckBox)this.gvCol.Rows[rowindex + n].Cells[1].Controls[1]).Checked = p;
            this.gvCol.Rows[rowindex + n].Cells[2].Text = c;
            ((TextBox)this.gvCol.Rows[rowindex + n].Cells[3].Controls[0]).Text = d;
            ((TextBox)this.gvCol.Rows[rowindex + n].Cells[4].Controls[0]).Text = f;
            this.gvCol.Rows[rowindex + n].Cells[5].Text = g;
            this.gvCol.Rows[rowindex + n].Cells[6].Text = t;
            this.gvCol.Rows[rowindex + n].Cells[7].Text = end_flag;
            this.gvCol.Rows[rowindex + n].Cells[8].Text = eidt_flag;
        }
    }

    /// <summary>
    /// 保存按钮事件，
    /// </summary>
    /// <param name="sender">引发事件的对象</param>
    /// <param name="e">事件的参数</param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // '$', '&' and '#' are rejected because save() uses them as field and record separators.
        if (this.txtPrintName.Text.Contains("$") || this.txtPrintName.Text.Contains("&") || this.txtPrintName.Text.Contains("#"))
        {
            BasePage.Alert("报表名称不能包含特殊字符: $ & #", this);
            return;

        }
        if (this.txtFooter1.Text.Contains("$") || this.txtFooter1.Text.Contains("&") || this.txtFooter1.Text.Contains("#") ||
         this.txtFooter2.Text.Contains("$") || this.txtFooter2.Text.Contains("&") || this.txtFooter2.Text.Contains("#") ||
         this.txtFooter3.Text.Contains("$") || this.txtFooter3.Text.Contains("&") || this.txtFooter3.Text.Contains("#"))
        {
            BasePage.Alert("眉脚不能包含特殊字符: $ & #", this);
            return;
        }
        // Rows are checked one at a time; the first failing row shows an alert and nothing is
        // saved.
        foreach (GridViewRow gvr in this.gvCol.Rows)
        {
            bool check = false;
            HtmlInputCheckBox chkCheck = gvr.Cells[0].Controls[1] as HtmlInputCheckBox;
            if (chkCheck.Checked)
            {
                check = true;
            }
            // Width is read with TryInt and a default of 100; widths of zero or less are rejected
            // only for visible columns, while the 10000 limit applies to every row.
            int width = ((TextBox)gvr.Cells[4].Controls[0]).Text.Trim().TryInt(100);
            if (check && width <= 0)
            {
                BasePage.Alert("宽度值需为大于0的正整数！", this);
                return;
            }

            if (width > 10000)//超过最大长度
            {
                BasePage.Alert("宽度值需为小于等于10000的正整数！", this);
                return;
            }

            string title = ((TextBox)gvr.Cells[3].Controls[0]).Text.Trim();
            // Counts bytes in the system default encoding, so in a double-byte code page 25
            // Chinese characters already reach the limit of 50.
            int titleLen = System.Text.Encoding.Default.GetBytes(title).Length;

            if (titleLen > 50)//超过最大长度
            {
                BasePage.Alert("自定义文本长度不能超过50！", this);
                return;
            }
        }

        // After saving, the script closes the parent dialog and calls
        // parent.setColumnsCallback(true).
        save();

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "ScriptRefresh_Key", "<script>alert('设置成功!');parent.close(function(){parent.setColumnsCallback(true);});</script>", false);
    }

    public void save()
    {
        if (this.gvCol.Rows.Count <= 0) return;
        string colID = string.Empty;
        string nameTemp = string.Empty;
        string name = string.Empty;
        string widthTemp = string.Empty;
        string width = string.Empty;
        string temp1 = string.Empty;
        string temp2 = string.Empty;
        string defSortTemp = string.Empty;
        string formatTemp = string.Empty;
        string isVisTemp = string.Empty;
        string defVisTemp = string.Empty;
        int defSortTmp = 0;
        // A fresh copy of the stored record, read by each row's original column index, supplies
        // default widths, visibility and formats that do not depend on the current grid order.
        DataTable dtOld = ColumnsSetting.TransToView(this.GetData(), true, true);

        foreach (GridViewRow gvr in this.gvCol.Rows)
        {
            HtmlInputCheckBox chkView = gvr.Cells[0].Controls[1] as HtmlInputCheckBox;
            if (chkView.Checked)
            {
                // Every field is '&'-terminated, so three columns shown, hidden and shown give
                // "1&0&1&".
                isVisTemp += "1&";
            }
            else
            {
                isVisTemp += "0&";
            }

            HtmlInputCheckBox chkPrintView = gvr.Cells[1].Controls[1] as HtmlInputCheckBox;
            if (chkPrintView.Checked)
            {
                temp1 += "1&";
            }
            else
            {
                temp1 += "0&";
            }

            // nameTemp keeps the row's fixed caption, while name takes the edited caption from the
            // textbox.
            nameTemp += gvr.Cells[2].Text.Trim() + "&";
            name += ((TextBox)gvr.Cells[3].Controls[0]).Text.Trim() + "&";
            // A non-numeric width falls back to 100, so it never fails here.
            width += (((TextBox)gvr.Cells[4].Controls[0]).Text.Trim()).TryInt(100) + "&";
            colID += gvr.Cells[5].Text.Trim() + "&";
            // Cell 6 holds the column's original index; a grid row now first whose cell 6 is 3
            // reads row 3 of dtOld.
            defSortTmp = gvr.Cells[6].Text.Trim().TryInt(0);
            defSortTemp += defSortTmp + "&";
            temp2 += gvr.Cells[7].Text.Trim() + "&";
            widthTemp += dtOld.Rows[Convert.ToInt32(defSortTmp)]["col_defwidth"].ToString().Trim() + "&";
            defVisTemp += dtOld.Rows[Convert.ToInt32(defSortTmp)]["col_visible"].ToString().Trim() + "&";
            formatTemp += dtOld.Rows[Convert.ToInt32(defSortTmp)]["col_format"].ToString().Trim() + "&";
        }
        EVMETOR.ISHOP4.MODEL.t_sys_columns m = new EVMETOR.ISHOP4.MODEL.t_sys_columns();
        m.frm_id = Request.QueryString["frm_id"];
        m.frm_name = dtOld.Rows[0]["frm_name"].ToString();
        m.table_id = Request.QueryString["table_id"].ToString().TryInt(1);
        m.oper_id = Request.QueryString["oper_id"];
        m.oper_date = DateTime.Now;
        m.col_id = colID;
        m.col_visible = isVisTemp;
        m.prt_visible = temp1;
        m.col_defvisible = defVisTemp;
        m.col_name = name;
        m.col_defname = nameTemp;
        m.col_width = width;
        m.col_defwidth = widthTemp;
        // col_order lists the original indexes in display order, for example "2&0&1&" after moving
        // the third column to the top.
        m.col_order = defSortTemp;
        m.col_flag = temp2;
        m.col_format = formatTemp;
        int a = this.gvCol.PageSize;
        // A page size that does not parse falls back to the grid's own PageSize.
        m.page_size = int.TryParse(this.PageSize.Text, out a) ? a : this.gvCol.PageSize;
        m.def_page_size = int.TryParse(dtOld.Rows[0]["def_page_size"].ToString(), out a) ? a : a;

        SYSColumnsBll bll = new SYSColumnsBll();
        // Updates the record when SYSColumnsBll finds it already exists, and inserts it otherwise.
        if (bll.Exists(m))
        {
            bll.Update(m);
        }
        else
        {
            bll.Insert(m);
        }

        string sValue = "";
        string f_id = Request.QueryString["frm_id"];
        string e_id = Request.QueryString["oper_id"];
        string t_id = Request.QueryString["table_id"];
        // Each print record is "flag$label$text$table_id"; without the extra settings row only the
        // report title record is sent.
        sValue = sValue + "1$报表名称$" + this.txtPrintName.Text.Trim() + "$" + t_id;
        if (trOther.Visible == true)
        {
            // Rebuilds the title record, then appends the summary and three footer records joined
            // by '#', for example "1$报表名称$T$3#0$大写金额栏$大写金额栏$3#…".
            sValue = "1$报表名称$" + this.txtPrintName.Text.Trim() + "$" + t_id;
            sValue = sValue + "#" + (chkSummary.Checked == true ? "1" : "0") + "$大写金额栏$大写金额栏$" + t_id;
            sValue = sValue + "#" + (chkFooter1.Checked == true ? "1" : "0") + "$页脚1$" + this.txtFooter1.Text.Trim() + "$" + t_id;
            sValue = sValue + "#" + (chkFooter2.Checked == true ? "1" : "0") + "$页脚2$" + this.txtFooter2.Text.Trim() + "$" + t_id;
            sValue = sValue + "#" + (chkFooter3.Checked == true ? "1" : "0") + "$页脚3$" + this.txtFooter3.Text.Trim() + "$" + t_id;
        }
        // The page's forms and operators ids are passed together with the joined records.
        bll.InsertPro(sValue, f_id, e_id);
    }
    /// <summary>
    /// 默认按钮事件
    /// </summary>
    /// <param name="sender">引发事件的对象</param>
    /// <param name="e">事件的参数</param>
    protected void btnDefaul_Click(object sender, EventArgs e)
    {

        // Restores the default layout, rebinds the grid and saves it in a single click.
        itemNoFlag = true;
        DataTable dt = this.GetData();
        // Uses the stored default page size, and the print title is cleared.
        PageSize.Text = dt.Rows[0]["def_page_size"].ToString();
        this.txtPrintName.Text = "";
        // The true/true view of the record is the one save() also uses as its source of defaults.
        this._defaultDt = ColumnsSetting.TransToView(dt, true, true);
        // The item_no column always gets width 110, both current and default.
        this._defaultDt.Rows.Cast<DataRow>().ToList().ForEach(x =>
        {
            if (x["col_id"].ToString() == "item_no")
            {
                x["col_width"] = 110;
                x["col_defwidth"] = 110;
            }
        });
        if (this._defaultDt == null) { throw new Exception("传递进本页面的数据不为空！"); }
        // Rebinds from the new _defaultDt and reapplies the checkbox rules before saving, so
        // save() reads the default layout from the grid.
        this.gvCol.DataTableBing();
        this.ViewMore();
        string title = string.Empty;

        if (!string.IsNullOrEmpty(Request.QueryString["frm_id"]))
        {
            SYSMenuBll menuBll = new SYSMenuBll();
            DataTable menuDT = menuBll.GetMenuById(Request.QueryString["frm_id"].Trim());
            if (menuDT.Rows.Count > 0)
            {
                title = menuDT.Rows[0]["menu_name"].ToString();
                string.Format("{0}列表设置", title);
            }
        }
        // Saves at once, so the defaults and the empty print title are stored without pressing
        // Save.
        save();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "ScriptKey", "<script>alert('操作成功');parent.close(function(){parent.setColumnsCallback(true);});</script>", false);
    }


    #endregion
}
