/*
 * Shows a report for the data a previous page left in session under "pintQryData", and handles
 * printing and Excel export of it. On each load, Page_Load picks a main RDLC template from the
 * ReportName query values and the rdlcType list. It then calls CreatesubRdlc, which rebuilds the
 * shared CommRdlc.rdlc table from the model's column list and saves it as a temporary file for
 * this request. Page_Load loads that file as the CommRdlc subreport, sets report parameters from
 * the session model and the stored print settings, and deletes the file.
 * SubreportProcessingEventHandler supplies the subreport's rows when the viewer renders.
 * CreatesubRdlc must run before the subreport is loaded, because it sets _prerpt (the temp file
 * prefix) and _totalValue (read for the summary parameter).
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using System.Text;
using EVMETOR.ISHOP4.MODEL;
using System.IO;
using System.Data.SqlClient;
using System.Data.Common;
using EVMETOR.ISHOP4.BLL;
using Microsoft.Reporting.WebForms;
using EVMETOR.WebControl;
using System.Xml;

public partial class RdlcDoc_ReportShow : System.Web.UI.Page
{
    /// <summary>
    /// Business object used only by the code shown here through its declaration; the page reads
    /// menu names and grants through CommonBLL and BasePage instead.
    /// </summary>
    SYSMenuBll _menuBll = new SYSMenuBll();
    /// <summary>
    /// Used by btnPrint_Click to increase the stored print count of the sheet named in the sheet_no
    /// parameter.
    /// </summary>
    SheetManageBLL _sheetManageBll = new SheetManageBLL();
    /// <summary>
    /// Print model read from session on every load; it carries the rows (dtdata or objdata), the
    /// report parameters (rptParam), the column definitions (listDf), the menu id and extra display
    /// text.
    /// </summary>
    CommReport _printModel;

    /// <summary>
    /// Total for the Chinese-capital summary line. It stays null until CreatesubRdlc finds the
    /// column named by ShowChinaSumCloum, and it is set at most once per request because that step
    /// checks for null first.
    /// </summary>
    protected decimal? _totalValue = null;
    /// <summary>
    /// Prefix of the temporary subreport file, built from the operator id and the time to the
    /// millisecond. It is empty until CreatesubRdlc runs, so the file name at the later
    /// Server.MapPath call depends on that call order.
    /// </summary>
    protected string _prerpt = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The model is stored in session by the caller; a missing or wrongly typed entry yields
        // null through the as cast rather than an exception.
        _printModel = Session["pintQryData"] as CommReport;

        // Without a model there is nothing to bind, so the page shows a "no data to print" alert
        // and closes its window.
        if (_printModel == null)
        {
            // The same script key "commprint" is reused by every alert here, so only one of them
            // is registered per response.
            ScriptManager.RegisterStartupScript(Page, GetType(), "commprint", "<script>alert('没有数据可以打印...');window.close();</script> ", false);
            return;
        }
        // A model with neither a DataTable nor an object source is treated the same as no model,
        // because SubreportProcessingEventHandler needs one of the two.
        if (_printModel.dtdata == null && _printModel.objdata == null)
        {
            ScriptManager.RegisterStartupScript(Page, GetType(), "commprint", "<script>alert('没有数据可以打印...');window.close();</script> ", false);
            return;
        }

        #region 设置打印模板
        // Optional template entries are removed from the highest index down, so each check still
        // points at its original item. For example, with six items and no ReportName5 or
        // ReportName4, index 5 is removed first and then index 4, leaving items 0 to 3 untouched.
        if (Request.QueryString["ReportName5"] == null && rdlcType.Items.Count > 5)//判断是否有销售打印5
        {
            rdlcType.Items.RemoveAt(5);
        }
        if (Request.QueryString["ReportName4"] == null && rdlcType.Items.Count > 4)//判断是否有销售打印4
        {
            rdlcType.Items.RemoveAt(4);
        }
        if (Request.QueryString["ReportName3"] == null && rdlcType.Items.Count > 3)//判断是否有销售打印3
        {
            rdlcType.Items.RemoveAt(3);
        }
        if (Request.QueryString["ReportName2"] == null && rdlcType.Items.Count > 2)//判断是否有销售打印2
        {
            rdlcType.Items.RemoveAt(2);
        }
        // ReportName is required; without it the else branch at the end shows a "select a document
        // first" alert and closes the window.
        if (Request.QueryString["ReportName"] != null)
        {
            string tempReportName = Request.QueryString["ReportName"].ToString().Trim();

            #region 销售类扩展(反回与保存)
            
            //判断是普通销售单，还是投诉与保返
            if (Request.QueryString["ReportName1"] != null)
            {
                // The template choice list and its label are shown only when an alternative
                // template (ReportName1) is supplied.
                this.rdlcType.Visible = true;
                lbrdlcType.Visible = true;
                // On the first load the list is forced to index 1, so the alternative template
                // from ReportName1 is the default. On postbacks the user's selection decides.
                if (IsPostBack==false)
                {
                    // Index 1 is the alternative template; index 0 is the ordinary document
                    // template.
                    this.rdlcType.SelectedIndex = 1;
                    tempReportName = Request.QueryString["ReportName1"].ToString().Trim();
                }
                else if (this.rdlcType.SelectedIndex == 0)//普通单据
                {
                    tempReportName = Request.QueryString["ReportName"].ToString().Trim();
                }
                else if (this.rdlcType.SelectedIndex == 2)//多联打印
                {
                    // Indexes 2 to 5 are multi-copy templates. If the matching query value is
                    // absent the method returns here, and the viewer is left without a loaded
                    // report.
                    if (Request.QueryString["ReportName2"] != null)
                    {
                        tempReportName = Request.QueryString["ReportName2"].ToString().Trim();
                    }
                    else
                    {
                        return;
                    }

                }
                else if (this.rdlcType.SelectedIndex == 3)//多联打印
                {
                    if (Request.QueryString["ReportName3"] != null)
                    {
                        tempReportName = Request.QueryString["ReportName3"].ToString().Trim();
                    }
                    else
                    {
                        return;
                    }
                }
                else if (this.rdlcType.SelectedIndex == 4)//多联打印
                {
                    if (Request.QueryString["ReportName4"] != null)
                    {
                        tempReportName = Request.QueryString["ReportName4"].ToString().Trim();
                    }
                    else
                    {
                        return;
                    }
                }
                else if (this.rdlcType.SelectedIndex == 5)//多联打印
                {
                    if (Request.QueryString["ReportName5"] != null)
                    {
                        tempReportName = Request.QueryString["ReportName5"].ToString().Trim();
                    }
                    else
                    {
                        return;
                    }

                }
                else//投诉与保返
                {
                    // Any other index, including 1 on a postback, falls back to the ReportName1
                    // template.
                    tempReportName = Request.QueryString["ReportName1"].ToString().Trim();

                }
            }
            else
            {
                this.rdlcType.Visible = false;
                lbrdlcType.Visible = false;

            }
            #endregion

            // First two characters of the template name act as a category code, for example "PB"
            // from "PB01". The code stays empty for names shorter than two characters.
            string catecodeStr = string.Empty;
            if (!string.IsNullOrEmpty(tempReportName) && tempReportName.Length >= 2)
            {
                catecodeStr = tempReportName.Substring(0, 2);
            }

            // "BasicCode" and "Rpt" both map to the shared BasicCode.rdlc; any other name is
            // resolved inside the RdlcDoc folder by GetRdlcPath.
            string rdlcPath = (tempReportName.Trim() == "BasicCode" || tempReportName.Trim() == "Rpt")
                ? Server.MapPath("~/RdlcDoc/BasicCode.rdlc")
                : GetRdlcPath(tempReportName);
            // A null path means the name resolved outside the RdlcDoc folder, so nothing is loaded
            // and the window is closed.
            if (rdlcPath == null)
            {
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint", "<script>alert('请先选择打印的单据,才可进行打印...');window.close();</script> ", false);
                return;
            }

            #region 生成打印模板

            // Must run before the subreport stream is opened below, since it writes the file and
            // sets _prerpt and _totalValue.
            CreatesubRdlc();

            #endregion

            // Grant row for this menu and the current user; its grant6 column decides whether
            // export controls are shown.
            DataRow gradeDr = BasePage.GetUserGrant(_printModel.menuId);
            if (gradeDr != null)
            {
                // Only the exact value "1" enables export; any other value, or no grant row at
                // all, hides it.
                if (gradeDr["grant6"].ToString().Trim() == "1")
                {
                    ReportViewer1.ShowExportControls = true;
                }
                else
                {
                    ReportViewer1.ShowExportControls = false;
                }
            }
            else
            {
                ReportViewer1.ShowExportControls = false;
            }

            // Operator id "1001" gets export controls regardless of the grant row; the demo check
            // further down can still turn them off.
            if (BasePage.GVar.OperId == "1001")
            {
                ReportViewer1.ShowExportControls = true;
            }

            // Reset clears any report definition left from an earlier postback before the new
            // definition is loaded.
            ReportViewer1.Reset();
            StreamReader sr = null;
            // 加于打印基础数据的模板RDLC分开 
            sr = new StreamReader(rdlcPath);
            // The definition is read from the stream during this call, so the reader can be closed
            // right after.
            ReportViewer1.LocalReport.LoadReportDefinition(sr);
            sr.Close();

            // This path must match the one CreatesubRdlc saved to and the one deleted later; all
            // three build it from _prerpt, the menu id and "CommRdlc.rdlc".
            StreamReader sre = new StreamReader(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc")); //修改子模板\xml由于field无达到预期效果在代码中进行重新改写
            // Required for the checkbox columns built by CreatecolNode2, which show images from
            // file paths on the server.
            ReportViewer1.LocalReport.EnableExternalImages = true;
            // The name "CommRdlc" must match the subreport name used inside the main template.
            ReportViewer1.LocalReport.LoadSubreportDefinition("CommRdlc", sre);   //2重新改写之后对子模板加载
            sre.Close();


            // The handler supplies the subreport's data each time the viewer processes it.
            ReportViewer1.LocalReport.SubreportProcessing
                 += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);

            ReportViewer1.LocalReport.DataSources.Clear();

            // A value of "1" in the hidden field marks a print in progress. The print_num
            // parameter is then lowered by one, for example "3" becomes "2", unless the system is
            // a demo without print_demo_use set to "1". First throws if rptParam has no print_num
            // entry.
            if (hidPrintStatus.Value == "1")
            {
                //print_num
                if (!BasePage.GVar.IsDemo || PubClass.GetSystemValue("print_demo_use") == "1")//演示版不需需修改单据状态
                {
                    _printModel.rptParam.First(t => t.Name.Equals("print_num")).Values[0] =
                        (int.Parse(_printModel.rptParam.First(t => t.Name.Equals("print_num")).Values[0]) - 1) + "";
                }
            }

            #region FL 支持打印模板 由于已固定rpt名称查询时候依然是显示固定名称

            // This is the same array the model holds, so changes to parameter values below also
            // change the parameter objects inside _printModel.
            ReportParameter[] reportParam = _printModel.rptParam;

            SYSColumnsBll bll = new SYSColumnsBll();

            // Print settings are looked up for table "1" unless the query string names another
            // table.
            string tableId = "1";

            if (Request.QueryString["tableId"] != null)
            {
                tableId = Request.QueryString["tableId"].ToString();
            }

            // Print settings for this menu, operator and table. Row 0 holds the title; rows 1 to 4
            // hold the summary and three footers used when sheetflg is "1".
            DataTable Printdt = bll.GetPrintSet(_printModel.menuId, BasePage.GVar.OperId, "", tableId);

            if (Printdt != null && Printdt.Rows.Count > 0)
            {
                for (int i = 0; i < reportParam.Length; i++)
                {
                    if (reportParam[i].Name.Trim() == "print_title")
                    {

                        // A blank title_text keeps the title passed in by the caller; otherwise it
                        // replaces the print_title value. The loop stops at the first print_title
                        // parameter.
                        if (Printdt.Rows[0]["title_text"].ToString().Trim() != "")
                        {

                            reportParam[i].Values[0] = Printdt.Rows[0]["title_text"].ToString();
                        }

                        break;
                    }

                } 
            }

            #endregion

            // 判断参数
            if (Request.QueryString["sheetflg"] != null &&
                Request.QueryString["sheetflg"].ToString() == "1")
            {
                // Four parameters are appended only in document mode (sheetflg "1"). With exactly
                // five settings rows they take their text from rows 1 to 4; with any other count
                // they are all empty, so the template always finds t_summary and t_footer_1 to
                // t_footer_3.
                if (Printdt.Rows.Count == 5)
                {
                    // 初始化参数
                    int i = reportParam.Length;
                    // The new array keeps all existing parameters in their original positions and
                    // puts the four new ones at indexes Length to Length+3.
                    ReportParameter[] p = new ReportParameter[reportParam.Length + 4];
                    for (int j = 0; j < reportParam.Length; j++)
                    {
                        p[j] = reportParam[j];
                    }

                    // 合计显示
                    ReportParameter r = new ReportParameter("t_summary",
                        Printdt.Rows[1]["display_flag"].ToString() == "1" ?
                            _totalValue.HasValue ? "合计（大写）：" + SIString.MoneyToChinese(_totalValue.ToString()) : ""
                            : "");
                    p[i] = r;
                    // 页脚1
                    ReportParameter r1 = new ReportParameter("t_footer_1",
                        Printdt.Rows[2]["display_flag"].ToString() == "1" ?
                            Printdt.Rows[2]["title_text"].ToString()
                            : "");
                    p[i + 1] = r1;
                    // 页脚2
                    ReportParameter r2 = new ReportParameter("t_footer_2",
                        Printdt.Rows[3]["display_flag"].ToString() == "1" ?
                            Printdt.Rows[3]["title_text"].ToString()
                            : "");
                    p[i + 2] = r2;
                    // 页脚3
                    ReportParameter r3 = new ReportParameter("t_footer_3",
                        Printdt.Rows[4]["display_flag"].ToString() == "1" ?
                            Printdt.Rows[4]["title_text"].ToString()
                            : "");
                    p[i + 3] = r3;

                    reportParam = p;
                }
                else
                {
                    // 初始化参数
                    int i = reportParam.Length;
                    ReportParameter[] p = new ReportParameter[reportParam.Length + 4];
                    for (int j = 0; j < reportParam.Length; j++)
                    {
                        p[j] = reportParam[j];
                    }

                    // 合计显示
                    ReportParameter r = new ReportParameter("t_summary", "");
                    p[i] = r;
                    // 页脚1
                    ReportParameter r1 = new ReportParameter("t_footer_1", "");
                    p[i + 1] = r1;
                    // 页脚2
                    ReportParameter r2 = new ReportParameter("t_footer_2", "");
                    p[i + 2] = r2;
                    // 页脚3
                    ReportParameter r3 = new ReportParameter("t_footer_3", "");
                    p[i + 3] = r3;

                    reportParam = p;
                }
            }

            // When the system value rpt_print_date is "1" and the template is "Rpt", the caller's
            // OtherShowInfo text replaces the searchTime parameter, provided that text is not
            // empty.
            if (PubClass.GetSystemValue("rpt_print_date").Trim() == "1"
                && tempReportName.Trim() == "Rpt")
            {
                if (!string.IsNullOrEmpty(_printModel.OtherShowInfo))
                {
                    for (int i = 0; i < reportParam.Length; i++)
                    {
                        if (reportParam[i].Name.Trim() == "searchTime")
                        {
                            reportParam[i].Values[0] = _printModel.OtherShowInfo;
                            break;
                        }
                    }
                }
            }

            // Every name in this array must be declared in the loaded main template, including the
            // four appended above in document mode.
            ReportViewer1.LocalReport.SetParameters(reportParam);
            ReportViewer1.LocalReport.Refresh();
            // The temporary subreport file is no longer needed once its definition has been loaded
            // from the stream, so it is removed here.
            File.Delete(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));

            // The display name is the menu name, an underscore and the short date with its dashes
            // removed.
            ReportViewer1.LocalReport.DisplayName = EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(_printModel.menuId) + "_" +
                DateTime.Now.ToShortDateString().Replace("-", "");

            ReportViewer1.ShowPrintButton = true;

            // In demo mode without print_demo_use set to "1", viewing stays allowed but printing
            // and export controls are hidden, overriding the grant checks above.
            if (BasePage.GVar.IsDemo && PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版状态下只支持浏览,不支持打印及导出功能！');</script>", false);
                ReportViewer1.ShowExportControls = false;
                ReportViewer1.ShowPrintButton = false;
            }

            // Categories in this list use Button2 and lose the viewer's own print button; all
            // others hide Button2. An empty category code matches both this list and the one
            // below, because every string contains the empty string.
            if (!"DX/LY/ZP/RP/PB/RC/PD/CP/DP/HB/FG/CF".Contains(catecodeStr))
            {
                Button2.Visible = false;
            }
            else
            {
                ReportViewer1.ShowPrintButton = false;
            }

            // The "FL" category hides both the export button and Button2.
            if ("FL/".Contains(catecodeStr))
            {
                Button1.Visible = false;
                Button2.Visible = false;
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "commprint", "<script>alert('请先选择打印的单据,才可进行打印...');window.close();</script> ", false);
        }
        // When the system value TradeVersions is "A", the browser title is replaced with a fixed
        // product title.
        if (EVMETOR.ISHOP4.BLL.PubClass.GetSystemValue("TradeVersions") == "A")
        {
            Title = "思迅eShop小象称重管理系统5";
        }
        #endregion
    }

    #region 重新产生2进制文件XmlDocument转localreport( 结点子模板rdlc)需要流文件(2进制),否则单边出现格式转换错误

    //对于通过xmldoc产生的xml进行2进制提取作为模板进行field数据传递.由于通过XmlDocument转换成Rdlc文件协议内容Fields!XXXXX.Value是无法通过field进行数据加载
    //然而通过程序运算通过rpt中已经rdc的模板制作子模板现将文件转换2进制文件通过field协议进行数据加载分配
    protected void CreatesubRdlc()
    {
        // The base template is read fresh on every call, so the edits below never change the
        // shared file on disk.
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.Load(Server.MapPath("~/RdlcDoc/CommRdlc.rdlc"));

        // The nodes are found by fixed child positions, so the template's element order must stay
        // exactly as it is. This one holds the field list, which is emptied and refilled with one
        // Field per printed column.
        XmlNode fieldnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(11).ChildNodes.Item(0).ChildNodes.Item(0);       //宽度定义
        fieldnode.RemoveAll();
        // Cell list of the detail row; it is emptied and gets the row-number cell first, then one
        // cell per printed column.
        XmlNode colwidhnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(14).
           ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);        //结点宽度定义
        colwidhnode.RemoveAll();
        // "colRow" is the special name that CreatecolNode turns into a RowNumber expression
        // instead of a field reference.
        CreatecolNode(colwidhnode, xmldoc, "colRow", GlobalFormatType.Textbox);   //行号

        // Cell list of the header row, refilled in the same column order as the detail row; the
        // first cell is the "行号" (row number) header.
        XmlNode headnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).
            ChildNodes.Item(0).ChildNodes.Item(6).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);        //表头定义
        headnode.RemoveAll();
        CreateheadNode(headnode, xmldoc, "headrow", "行号");       //行号的表头定义
        // Column width list; the row-number column is 1.25cm and each printed column adds one
        // width in the same order.
        XmlNode widthnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).
            ChildNodes.Item(0).ChildNodes.Item(7);        //表头宽度定义
        widthnode.RemoveAll();
        CreatewideNode(widthnode, xmldoc, "1.25cm");       //行号的宽度定义

        // Cell list of the total row. Its first cell shows the label "合计:" and each printed column
        // adds one cell, so all five lists stay the same length.
        XmlNode sumCollnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).
            ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);        //总计

        sumCollnode.RemoveAll();

        CreatesumcolNode(sumCollnode, xmldoc, "合计", "0", GlobalFormatType.Textbox);        //合计
        // The total row is needed only if at least one column has IsSum set; the loop stops at the
        // first such column.
        bool calFlag = false;
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField t = df as IDataField;

            if (t != null)
            {
                if (t.IsSum)
                {
                    calFlag = true;
                    break;
                }
            }
        }
        //是否显示合计行
        XmlNode boolSumnode = xmldoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).
          ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(1).ChildNodes.Item(0);
        // This node gets "false" when some column is summed and "true" when none is, so the total
        // row appears only when it has something to show.
        if (calFlag)
        {
            boolSumnode.InnerText = "false";
        }
        else
        {
            boolSumnode.InnerText = "true";
        }

        // Counts printed columns after the row-number column. It is appended to total-cell names,
        // so two columns with the same or an empty name still get distinct names, such as "sum0"
        // and "sum1".
        int z = 0;
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField se = df as IDataField;

            // Columns with no name or with ColFlag 1 are skipped entirely and get no field, cell,
            // header or width.
            if (se != null && !string.IsNullOrEmpty(se.ColName) && se.ColFlag != 1)
            {
                #region 验证是否是合计字段名,未来防止老版本原先含有"合计"文字的列

                // In document mode the column named by ShowChinaSumCloum (compared
                // case-insensitively) supplies _totalValue, which Page_Load later turns into the
                // Chinese-capital summary line.
                if (Request.QueryString["sheetflg"] != null && Request.QueryString["sheetflg"].ToString() == "1")
                {
                    if (_printModel.ShowChinaSumCloum.Trim().ToUpper() == se.ColName.Trim().ToUpper()
                        && _totalValue == null)
                    {
                        // For these three codes the total comes from the first data row's value in
                        // that column when dtdata has at least one row. Otherwise the field's
                        // SumDec is used.
                        if ("PB/HB/RC".Contains(Request.QueryString["ReportName"].ToString().Substring(0, 2).ToUpper())
                            && _printModel.dtdata != null && _printModel.dtdata.Rows.Count > 0)
                        {
                            // The first row's value in that column is converted with TryDec; other
                            // rows are not read.
                            _totalValue = SIString.TryDec(_printModel.dtdata.Rows[0][se.ColName.Trim()]);
                        }
                        else
                        {
                            // Without rows, or for other codes, the total is the field's own
                            // SumDec.
                            _totalValue = se.SumDec;
                        }
                    }
                }

                #endregion

                #region 判断为[价格权限]的列是否显示

                // Operator "1001" sees every price column. For others, each price kind checks one
                // character of PriceRight by position (0 sale, 1 purchase, 2 average cost, 3 item
                // cost, 4 area purchase, 5 company purchase). For example, PriceRight "101000"
                // keeps sale and average cost columns and hides the rest.
                if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                {
                    // A hidden price column sets PrtVisible to false on the shared field object,
                    // which also hides it in the visibility check just below.
                    switch (se.PriceGrant)
                    {
                        case PriceGrantType.SalePrice://S价格权限。
                            if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.InPrice://I进价权限。
                            if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.AvgPrice://A成本权限。
                            if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.CostPrice://C单品核算权限。
                            if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.AreaPrice://R区域进价
                            if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        case PriceGrantType.CompanyPrice://B公司进价
                            if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                            {
                                se.PrtVisible = false;
                            }
                            break;
                        default:
                            break;
                    }
                }

                #endregion

                // Columns are printed only if they are visible, not the "chkCol" selection column
                // and not ColFlag 3.
                if (se.PrtVisible && se.ColName != "chkCol" && se.ColFlag != 3)//移动ColFlag == 3为隐藏列
                {
                    #region 改变datafield显示数据

                    // Checkbox columns with ColFlag 2 are left out; every other column kind
                    // continues.
                    if (!(se is CheckBoxFieldEx) || se.ColFlag != 2)
                    {
                        // For color and size code columns the printed field is switched to the
                        // cell's DataTextField. This renames ColName on the shared field object,
                        // so the later header, width and total steps use the new name too.
                        if (df is EditClickReadonlyCellField)
                        {
                            // 对色码尺码的特殊处理
                            if (se.ColName.ToUpper() == "COLOR_CODE" || se.ColName.ToUpper() == "SIZE_CODE")
                            {
                                se.ColName = (df as EditClickReadonlyCellField).DataTextField;
                            }
                        }

                        // The field, detail cell, header cell, width and total cell for one column
                        // are appended in this order, keeping the five lists aligned by position.
                        CreateDBFNode(fieldnode, xmldoc, se.ColName, se.GlobalFormat);  //创建DB域(DataField)

                        // Checkbox columns use CreatecolNode2, which renders an image or status
                        // text and needs the header width to center its image.
                        if (se is CheckBoxFieldEx)
                        {
                            string widthSize = df.HeaderStyle.Width.Value + "";
                            CreatecolNode2(colwidhnode, xmldoc, se.ColName, se.GlobalFormat, widthSize);
                        }
                        else
                        {
                            CreatecolNode(colwidhnode, xmldoc, se.ColName, se.GlobalFormat);                    //创建(NODE)
                        }

                        CreateheadNode(headnode, xmldoc, se.ColName, df.HeaderText);         //创建表头(NODE)

                        // Divides the header width by 37.8 to get centimetres, rounded to two
                        // places and cut to four characters. For example, 100 gives 2.65, written
                        // as "2.65cm"; 400 gives 10.58, cut to "10.5cm".
                        string widths = Math.Round(df.HeaderStyle.Width.Value / 37.8, 2) + "";

                        CreatewideNode(widthnode, xmldoc, (widths.Length >= 4 ? widths.Substring(0, 4) : widths) + "cm");

                        // For five specific menu and column pairs the total cell holds a fixed
                        // ratio worked out here rather than a Sum expression. It is the sum of a
                        // profit column over the sum of a sales column across all rows. These
                        // branches read dtdata, so they need the DataTable source.
                        if (_printModel.menuId == "4309" && se.ColName == "avg_percent")
                        {
                            decimal profit = 0, all = 0;
                            string rateValue = "";

                            foreach (DataRow dr in _printModel.dtdata.Rows)
                            {
                                profit += SIString.TryDec(dr["profit_amt"].ToString());
                                all += SIString.TryDec(dr["sale_money"]);
                            }

                            if (all == 0)
                            {
                                rateValue = "0.00%";
                            }
                            else
                            {
                                // For example, profit 25 over sales 200 gives 0.125, which a
                                // "0.00%" format string shows as "12.50%". A zero sales total
                                // gives "0.00%" instead of dividing by zero.
                                rateValue = (profit / all).ToString(se.GlobalFormatString);
                            }

                            // The literal text goes into the total cell, with a textbox name built
                            // from z so it stays unique among the total cells.
                            CreatesumcolNodeRate(sumCollnode, xmldoc, rateValue, z.ToString(), GlobalFormatType.Textbox);
                        }
                        else if (_printModel.menuId == "C204" && se.ColName == "avg_rate")
                        {
                            decimal profit = 0, all = 0;
                            string rateValue = "";

                            foreach (DataRow dr in _printModel.dtdata.Rows)
                            {
                                profit += SIString.TryDec(dr["avg_profit_amt"].ToString());
                                all += SIString.TryDec(dr["so_amt"]);
                            }

                            if (all == 0)
                            {
                                rateValue = "0.00%";
                            }
                            else
                            {
                                rateValue = (profit / all).ToString(se.GlobalFormatString);
                            }

                            CreatesumcolNodeRate(sumCollnode, xmldoc, rateValue, z.ToString(), GlobalFormatType.Textbox);
                        }
                        else if (_printModel.menuId == "C501" && se.ColName == "avg_rate")
                        {
                            decimal profit = 0, all = 0;
                            string rateValue = "";

                            foreach (DataRow dr in _printModel.dtdata.Rows)
                            {
                                profit += SIString.TryDec(dr["avg_profit_amt"].ToString());
                                all += SIString.TryDec(dr["sale_amt"]);
                            }

                            if (all == 0)
                            {
                                rateValue = "0.00%";
                            }
                            else
                            {
                                rateValue = (profit / all).ToString(se.GlobalFormatString);
                            }

                            CreatesumcolNodeRate(sumCollnode, xmldoc, rateValue, z.ToString(), GlobalFormatType.Textbox);
                        }
                        else if (_printModel.menuId == "C205" && se.ColName == "avg_rate")
                        {
                            decimal profit = 0, all = 0;
                            string rateValue = "";

                            foreach (DataRow dr in _printModel.dtdata.Rows)
                            {
                                profit += SIString.TryDec(dr["avg_profitamt"].ToString());
                                all += SIString.TryDec(dr["sale_amt"]);
                            }

                            if (all == 0)
                            {
                                rateValue = "0.00%";
                            }
                            else
                            {
                                rateValue = (profit / all).ToString(se.GlobalFormatString);
                            }

                            CreatesumcolNodeRate(sumCollnode, xmldoc, rateValue, z.ToString(), GlobalFormatType.Textbox);
                        }
                        else if (_printModel.menuId == "C211" && se.ColName == "avg_rate")
                        {
                            decimal profit = 0, all = 0;
                            string rateValue = "";

                            foreach (DataRow dr in _printModel.dtdata.Rows)
                            {
                                profit += SIString.TryDec(dr["avg_profit_amt"].ToString());
                                all += SIString.TryDec(dr["sale_amt"]);
                            }

                            if (all == 0)
                            {
                                rateValue = "0.00%";
                            }
                            else
                            {
                                rateValue = (profit / all).ToString(se.GlobalFormatString);
                            }

                            CreatesumcolNodeRate(sumCollnode, xmldoc, rateValue, z.ToString(), GlobalFormatType.Textbox);
                        }
                        else
                        {
                            // Summed columns get a Sum expression over their field; the others get
                            // an empty total cell, which still occupies the column's position.
                            if (se.IsSum)
                            {
                                CreatesumcolNode(sumCollnode, xmldoc, se.ColName, z.ToString(), se.GlobalFormat);        //创建合计(NODE)
                            }
                            else
                            {
                                CreatesumcolNode(sumCollnode, xmldoc, string.Empty, z.ToString(), se.GlobalFormat);        //创建合计(NODE)
                            }

                        }

                        // Only columns that were actually appended advance the counter.
                        z++;
                    }
                    #endregion
                }
            }
        }

        // The prefix combines the operator id with the time to the millisecond, so requests from
        // the same operator for the same menu write separate files unless they fall in the same
        // millisecond.
        _prerpt = BasePage.GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff");

        // Saved relative to the page's folder; Page_Load loads and then deletes this exact path.
        xmldoc.Save(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));      //保存到文件
    }

    //数据源节点
    protected void CreateDBFNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        // Adds one Field to the subreport's field list with the column name as both its Name and
        // its DataField, so the column must exist in the bound data under the same name.
        XmlAttribute newAttribute = null;
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("Field", xmlDoc.DocumentElement.NamespaceURI));
        newAttribute = xmlDoc.CreateAttribute("Name");
        newAttribute.Value = colName;
        newnode.Attributes.Append(newAttribute);

        XmlNode columnField = xmlDoc.CreateElement("DataField", xmlDoc.DocumentElement.NamespaceURI);
        columnField.InnerText = colName;
        newnode.AppendChild(columnField);

        // The type hint is chosen from the format kind: amount, price, number, percent and rate
        // give "System.Int32", date kinds give "System.DateTime", and all others give
        // "System.String".
        XmlNode columnType = xmlDoc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        if (colType == GlobalFormatType.Amount || colType == GlobalFormatType.Price || colType == GlobalFormatType.Number || colType == GlobalFormatType.Percent || colType == GlobalFormatType.Rate)
        {
            columnType.InnerText = "System.Int32";
        }
        else if (colType == GlobalFormatType.Date || colType == GlobalFormatType.DateTime)
        {
            columnType.InnerText = "System.DateTime";
        }
        else
        {
            columnType.InnerText = "System.String";
        }
        newnode.AppendChild(columnType);

    }

    //节点宽度定义
    protected void CreatewideNode(XmlNode parentNode, XmlDocument xmlDoc, string colWidth)
    {
        // Appends one table column width; CreatesubRdlc calls it once per printed column, in the
        // same order as the cells.
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("TableColumn", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode width = xmlDoc.CreateElement("Width", xmlDoc.DocumentElement.NamespaceURI);
        width.InnerText = colWidth;
        newnode.AppendChild(width);
    }

    //列隐藏
    protected void CreatehidNode(XmlNode parentNode, XmlDocument xmlDoc)
    {
        // Appends a Visibility element whose Hidden child is "true", which hides the parent report
        // item.
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("Visibility", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode width = xmlDoc.CreateElement("Hidden", xmlDoc.DocumentElement.NamespaceURI);
        width.InnerText = "true";
        newnode.AppendChild(width);
    }

    //列标题节点
    protected void CreateheadNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, string colValue)
    {
        XmlAttribute newAttribute = null;
        // Header cells are bold, centered, bottom-aligned and show the header text as a literal
        // value.
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode ReportItemsNode = newnode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        newAttribute = xmlDoc.CreateAttribute("Name");
        // The "head" prefix keeps header textbox names distinct from detail textboxes, which use
        // the bare column name.
        newAttribute.Value = "head" + colName; ;
        textboxNode.Attributes.Append(newAttribute);

        XmlNode defaultname = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        defaultname.InnerText = "head" + colName;
        textboxNode.AppendChild(defaultname);

        XmlNode stylenode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode stylebackgroundColor = xmlDoc.CreateElement("BackgroundColor", xmlDoc.DocumentElement.NamespaceURI);
        stylebackgroundColor.InnerText = "White";
        stylenode.AppendChild(stylebackgroundColor);

        XmlNode borderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default.InnerText = "Solid";
        borderStyle.AppendChild(Default);
        stylenode.AppendChild(borderStyle);

        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        stylenode.AppendChild(FontFamily);

        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";
        stylenode.AppendChild(FontWeight);

        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        TextAlign.InnerText = "Center";
        stylenode.AppendChild(TextAlign);

        XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        VerticalAlign.InnerText = "Bottom";
        stylenode.AppendChild(VerticalAlign);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        stylenode.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        stylenode.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        stylenode.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        stylenode.AppendChild(PaddingBottom);
        textboxNode.AppendChild(stylenode);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textboxNode.AppendChild(CanGrow);

        XmlNode valueNode = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        valueNode.InnerText = colValue;
        textboxNode.AppendChild(valueNode);
    }

    protected void CreatecolNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {

        XmlAttribute newAttribute = null;
        // Builds one detail-row cell whose textbox is named after the column, so column names must
        // be unique among detail cells.
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode ReportItemsNode = newnode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        newAttribute = xmlDoc.CreateAttribute("Name");
        newAttribute.Value = colName;
        textboxNode.Attributes.Append(newAttribute);

        XmlNode defaultname = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        defaultname.InnerText = colName;
        textboxNode.AppendChild(defaultname);

        XmlNode stylenode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode borderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default.InnerText = "Solid";
        borderStyle.AppendChild(Default);
        stylenode.AppendChild(borderStyle);

        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        stylenode.AppendChild(FontFamily);

        // The row-number cell is centered here; its Format and type-based alignment are skipped
        // further down.
        if (colName.Trim() == "colRow")  //对于行号垂直与横向距中
        {
            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlign.InnerText = "Center";
            stylenode.AppendChild(TextAlign);

        }

        // Each format kind picks a format string from the user's global settings and an alignment,
        // for example Amount uses AmountFormat aligned right, and Percent always uses "0.00%".
        XmlNode Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode TextAlign1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        switch (colType)
        {
            case GlobalFormatType.Date:
                Format.InnerText = BasePage.GVar.DateFormat;
                TextAlign1.InnerText = "Center";
                break;
            case GlobalFormatType.DateTime:
                Format.InnerText = BasePage.GVar.DateTimeFormat;
                TextAlign1.InnerText = "Center";
                break;
            case GlobalFormatType.Amount:
                Format.InnerText = BasePage.GVar.AmountFormat;
                TextAlign1.InnerText = "Right";
                break;
            case GlobalFormatType.Percent:
                Format.InnerText = "0.00%";
                TextAlign1.InnerText = "Right";
                break;
            case GlobalFormatType.Rate:
                Format.InnerText = BasePage.GVar.RateFormat;
                TextAlign1.InnerText = "Right";
                break;
            case GlobalFormatType.Price:
                Format.InnerText = BasePage.GVar.PriceFormat;
                TextAlign1.InnerText = "Right";
                break;
            case GlobalFormatType.Number:
                Format.InnerText = BasePage.GVar.NumberFormat;
                TextAlign1.InnerText = "Right";
                break;
            case GlobalFormatType.Textbox:
                Format.InnerText = string.Empty;
                TextAlign1.InnerText = "Left";
                break;
            default:
                Format.InnerText = string.Empty;
                TextAlign1.InnerText = "General";

                break;
        }

        // Format and alignment are appended only when the format string is not empty. So Textbox
        // and other kinds without a format get neither, and the "Left" or "General" alignment set
        // above is not written.
        if (Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {

            stylenode.AppendChild(Format);
            stylenode.AppendChild(TextAlign1);
        }

        XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        VerticalAlign.InnerText = "Middle";
        stylenode.AppendChild(VerticalAlign);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        stylenode.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        stylenode.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        stylenode.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        stylenode.AppendChild(PaddingBottom);

        textboxNode.AppendChild(stylenode);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textboxNode.AppendChild(CanGrow);

        XmlNode valueNode = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // Ordinary columns bind to their field; the row-number column shows the running row number
        // instead.
        if (colName.Trim() != "colRow")
        {
            valueNode.InnerText = "=Fields!" + colName + ".Value";
        }
        else
        {
            valueNode.InnerText = "=RowNumber(Nothing)";
        }

        textboxNode.AppendChild(valueNode);

    }

    /// <summary>
    /// 对含有value字段的尝试另一套resdl解决方法
    /// </summary>
    protected void CreatecolNode2(System.Xml.XmlNode parentNode, System.Xml.XmlDocument xmlDoc, string colName, GlobalFormatType colType, string widthSize)
    {
        XmlAttribute newAttribute = null;



        // Starts as an Image item; for the three status flag columns it is swapped for a Textbox
        // so the flag can be shown as text.
        XmlNode newnode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode ReportItemsNode = newnode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Image", xmlDoc.DocumentElement.NamespaceURI));
        if (colName.ToUpper().Equals("APPROVE_FLAG")
            || colName.ToUpper().Equals("P_APPROVE_FLAG")
            || colName.ToUpper().Equals("STOP_FLAG"))
        {
            // RemoveAll drops the Image just added, so the cell holds only the new Textbox.
            ReportItemsNode.RemoveAll();
            textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        }

        newAttribute = xmlDoc.CreateAttribute("Name");
        newAttribute.Value = colName;
        textboxNode.Attributes.Append(newAttribute);

        XmlNode defaultname = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        defaultname.InnerText = colName;
        textboxNode.AppendChild(defaultname);

        if (!colName.ToUpper().Equals("APPROVE_FLAG")
            && !colName.ToUpper().Equals("P_APPROVE_FLAG")
            && !colName.ToUpper().Equals("STOP_FLAG"))
        {
            // External images load from file paths, which works only because Page_Load sets
            // EnableExternalImages to true.
            XmlNode source = xmlDoc.CreateElement("Source", xmlDoc.DocumentElement.NamespaceURI);
            source.InnerText = "External";
            textboxNode.AppendChild(source);
        }

        XmlNode stylenode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode borderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default.InnerText = "Solid";
        borderStyle.AppendChild(Default);
        stylenode.AppendChild(borderStyle);

        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        stylenode.AppendChild(FontFamily);

        // 对于行号垂直与横向居中
        if (colName.Trim() == "colRow")
        {
            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlign.InnerText = "Center";
            stylenode.AppendChild(TextAlign);
        }

        XmlNode Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode TextAlign1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);

        // The Format node is never given text, so this block adds nothing and checkbox cells get
        // no format or type-based alignment.
        if (Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {
            stylenode.AppendChild(Format);
            stylenode.AppendChild(TextAlign1);           
        }

        string paddingSizeStr = "";

        if (widthSize.Trim() != "")
        {
            paddingSizeStr = (Convert.ToDouble(widthSize) / 2 - 16).ToString();
        }
        else
        {
            paddingSizeStr = "20";
        }

        if (!colName.ToUpper().Equals("APPROVE_FLAG")
            && !colName.ToUpper().Equals("P_APPROVE_FLAG")
            && !colName.ToUpper().Equals("STOP_FLAG"))
        {

            XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            PaddingLeft.InnerText = paddingSizeStr + "pt";
            stylenode.AppendChild(PaddingLeft);
        }
        else
        {


            XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            VerticalAlign.InnerText = "Middle";
            stylenode.AppendChild(VerticalAlign);

            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlign.InnerText = "Center";
            stylenode.AppendChild(TextAlign);

        }


        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        stylenode.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        stylenode.AppendChild(PaddingBottom);

        textboxNode.AppendChild(stylenode);

        XmlNode valueNode = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);

        // Status flag columns show text: "已审核" (approved) or "未审核" (not approved) for
        // APPROVE_FLAG, "已挂起" (suspended) for P_APPROVE_FLAG, "已终止" (stopped) for STOP_FLAG. The
        // last two show nothing when the value is not "1".
        if (colName.ToUpper().Equals("APPROVE_FLAG"))
        {
            valueNode.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"已审核\",\"未审核\")";
        }
        else if (colName.ToUpper().Equals("P_APPROVE_FLAG"))
        {
            valueNode.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"已挂起\",\"\")";
        }
        else if (colName.ToUpper().Equals("STOP_FLAG"))
        {
            valueNode.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"已终止\",\"\")";
        }
        else
        {
            // Other checkbox columns show the checked image when the field equals "1" and the
            // unchecked image otherwise, both as file URLs on the server's disk.
            valueNode.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"file:///" + Server.MapPath("~/Images/checkbox.bmp") + "\",\"file:///" + Server.MapPath("~/Images/discheckbox.bmp") + "\")";
        }

        textboxNode.AppendChild(valueNode);

    }

    //尾数及汇总算么节点
    protected void CreatesumcolNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        // Builds one bold total-row cell. The label "合计" is centered and shown as "合计:"; a named
        // column gets a Sum expression with its format; an empty name gives an empty cell.
        XmlAttribute newAttribute = null;
        XmlNode newnode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode ReportItemsNode = newnode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        newAttribute = xmlDoc.CreateAttribute("Name");
        // The name joins "sum", the column name and the counter, for example "sumqty3", or
        // "sum合计0" for the label cell.
        newAttribute.Value = "sum" + colname + autono; ;
        textboxNode.Attributes.Append(newAttribute);

        XmlNode defaultname = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        defaultname.InnerText = "sum" + colname + autono;
        textboxNode.AppendChild(defaultname);

        XmlNode stylenode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode borderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default.InnerText = "Solid";
        borderStyle.AppendChild(Default);
        stylenode.AppendChild(borderStyle);

        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        stylenode.AppendChild(FontFamily);

        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";
        stylenode.AppendChild(FontWeight);

        if (colname == "合计")
        {
            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlign.InnerText = "Center";
            stylenode.AppendChild(TextAlign);

        }

        // Format and alignment follow the same choice as detail cells and are written only when
        // the format string is not empty.
        if (colname != "" && colname != "合计")
        {
            XmlNode Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            switch (colType)
            {
                case GlobalFormatType.Date:
                    Format.InnerText = BasePage.GVar.DateFormat;
                    TextAlign.InnerText = "Center";
                    break;
                case GlobalFormatType.DateTime:
                    Format.InnerText = BasePage.GVar.DateTimeFormat;
                    TextAlign.InnerText = "Center";
                    break;
                case GlobalFormatType.Amount:
                    Format.InnerText = BasePage.GVar.AmountFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Percent:
                    Format.InnerText = "0.00%";
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Rate:
                    Format.InnerText = BasePage.GVar.RateFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    Format.InnerText = BasePage.GVar.PriceFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Number:
                    Format.InnerText = BasePage.GVar.NumberFormat;
                    TextAlign.InnerText = "Right";
                    break;
                default:
                    Format.InnerText = string.Empty;
                    TextAlign.InnerText = "Left";
                    break;
            }

            if (Format.InnerText != string.Empty)
            {
                stylenode.AppendChild(Format);
                stylenode.AppendChild(TextAlign);
            }

        }

        XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        VerticalAlign.InnerText = "Middle";
        stylenode.AppendChild(VerticalAlign);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        stylenode.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        stylenode.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        stylenode.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        stylenode.AppendChild(PaddingBottom);
        textboxNode.AppendChild(stylenode);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textboxNode.AppendChild(CanGrow);

        XmlNode valueNode = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        if (colname != "")
        {
            if (colname != "合计")
            {
                valueNode.InnerText = "=Sum(Fields!" + colname + ".Value)";
            }
            else
            {
                valueNode.InnerText = colname + ":";
            }
        }

        textboxNode.AppendChild(valueNode);


    }

    //汇总节点 (特殊计算与resdl差别)
    protected void CreatesumcolNodeRate(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        // Builds a bold, right-aligned total cell that shows the given text as is, used for the
        // ratios worked out in CreatesubRdlc.
        XmlAttribute newAttribute = null;
        XmlNode newnode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode ReportItemsNode = newnode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textboxNode = ReportItemsNode.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        newAttribute = xmlDoc.CreateAttribute("Name");
        // Every ratio cell shares the "sumavg_percent" prefix whatever its column; the counter
        // suffix keeps the names apart.
        newAttribute.Value = "sumavg_percent" + autono;
        textboxNode.Attributes.Append(newAttribute);

        XmlNode defaultname = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        defaultname.InnerText = "sumavg_percent" + autono;
        textboxNode.AppendChild(defaultname);

        XmlNode stylenode = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode borderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default.InnerText = "Solid";
        borderStyle.AppendChild(Default);
        stylenode.AppendChild(borderStyle);

        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        stylenode.AppendChild(FontFamily);

        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";
        stylenode.AppendChild(FontWeight);

        // 特殊处理
        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        TextAlign.InnerText = "Right";
        stylenode.AppendChild(TextAlign);

        XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        VerticalAlign.InnerText = "Middle";
        stylenode.AppendChild(VerticalAlign);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        stylenode.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        stylenode.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        stylenode.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        stylenode.AppendChild(PaddingBottom);
        textboxNode.AppendChild(stylenode);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textboxNode.AppendChild(CanGrow);

        XmlNode valueNode = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // An empty text leaves the Value element empty rather than leaving it out.
        if (colname != "")
        {
            valueNode.InnerText = colname;
        }

        textboxNode.AppendChild(valueNode);
    }

    private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
    {
        // Runs when the viewer processes the CommRdlc subreport. The DataTable wins when both
        // sources are set, and the data source name "ReportDB" must match the dataset name in the
        // subreport.
        DataTable dt = _printModel.dtdata;
        object obj = _printModel.objdata;

        if (dt != null)
        {
            ReportDataSource dsMeasurements = new ReportDataSource("ReportDB", dt);

            e.DataSources.Add(dsMeasurements);
        }
        else if (obj != null)
        {
            ReportDataSource dsMeasurements = new ReportDataSource("ReportDB", obj);

            e.DataSources.Add(dsMeasurements);
        }

    }
    #endregion

    /// <summary>
    /// Left empty: the change triggers a postback, and Page_Load reads rdlcType.SelectedIndex to
    /// pick the template.
    /// </summary>
    protected void rdlcType_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private string GetRdlcPath(string reportName)
    {
        // Turns a template name into a full path under RdlcDoc, or returns null if it lands
        // anywhere else.
        string baseDir = Path.GetFullPath(Server.MapPath("~/RdlcDoc/"));
        // A trailing separator stops a sibling folder such as "RdlcDocX" from passing the prefix
        // test below.
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        // GetFullPath collapses ".." segments before the check. For example, "PB01" gives the
        // RdlcDoc\PB01.rdlc path, while "..\web" resolves above the folder and yields null. The
        // comparison ignores case.
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, reportName + ".rdlc"));
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        
        // Demo or unlicensed installs can print only when print_demo_use is "1"; otherwise an
        // alert is shown and nothing is counted.
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        if (_printModel != null)
        {
            // The sheet number has its dashes removed before the print count is increased by one.
            // print_num is then set to the returned count minus one, for example 4 gives "3".
            // First throws if sheet_no or print_num is missing from the parameters.
            int sheetNum = _sheetManageBll.PrintNumInc(_printModel.rptParam.First(t => t.Name.Equals("sheet_no")).Values[0].Replace("-", ""), 1);
            _printModel.rptParam.First(t => t.Name.Equals("print_num")).Values[0] = (sheetNum - 1) + "";
            ReportViewer1.LocalReport.SetParameters(_printModel.rptParam);
            ReportViewer1.LocalReport.Refresh();
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "nodata", "<script>alert('没有数据可以打印...');</script> ", false);
        }

        // Clears the print-in-progress flag that makes Page_Load lower print_num.
        hidPrintStatus.Value = "0";
    }

    //导出EXCLE
    protected void Button1_Click(object sender, EventArgs e)
    {
        // In demo mode without print_demo_use set to "1", export does nothing.
        if (BasePage.GVar.IsDemo && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            return;
        }

        //resdl不能添加自定义场景域
        Session["pintQryData"] = _printModel;
        // The menu name for the file name comes from the menuId query value; the model's own
        // menuId is not used here.
        string titleName = CommonBLL.GetMenuName((SIString.TryStr(Request.QueryString["menuId"]))).Trim();

        // A separate BaseExport builds its own report for the same table and template name with
        // sheetflg "export", and that report is rendered, not this page's viewer.
        BaseExport basePage = new BaseExport(SIString.TryStr(Request.QueryString["tableId"]));
        basePage.ReportName = SIString.TryStr(Request.QueryString["reportName"]);
        basePage.sheetflg = "export";

        basePage.LoadExport();

        string mimeType, encoding, extension;
        string[] streamids;

        Warning[] warnings;

        // Renders the whole report to Excel in memory; the MIME type and file extension come back
        // from the renderer.
        byte[] bytesExcel = basePage.ReportViewer1.LocalReport.Render("Excel", null,
           out mimeType, out encoding, out extension, out streamids, out warnings);

        Response.Buffer = true;
        Response.Clear();
        Response.Charset = "UTF-8";
        Response.ContentType = mimeType;

        // The file name is the menu title, the time to the second and the renderer's extension,
        // URL-encoded as UTF-8 so Chinese titles survive in the header.
        Response.AddHeader("content-disposition", "attachment; filename=" +
            HttpUtility.UrlEncode(titleName + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + extension, System.Text.Encoding.UTF8));
        Response.BinaryWrite(bytesExcel);
        Response.Flush();
        // Response.End stops the rest of the page from running, so only the Excel bytes are sent.
        Response.End();
    }


}
