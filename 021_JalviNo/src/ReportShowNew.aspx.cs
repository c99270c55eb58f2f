/*
 * Shows a print preview of the rows held in Session as a CommReport object, using a main RDLC
 * report plus a sub-report named CommRdlc that is rebuilt from the CommRdlc.rdlc template on each
 * request that names a report. Page_Load picks the main report from the ReportName query values
 * and the rdlcType list and checks that it resolves inside ~/RdlcDoc. It then calls CreatesubRdlc,
 * which fills the template's field list and its header, body, width and footer rows with one
 * column per printable field, and saves the result to a per-request file. Page_Load loads that
 * file as the sub-report, sets the parameters, refreshes, and deletes the file;
 * SubreportProcessingEventHandler supplies the rows when the sub-report is processed.
 * btnPrint_Click raises the stored print count and re-renders, and Button1_Click streams the
 * visible columns as tab-separated text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.Common;

public partial class RdlcDoc_ReportShowNew : System.Web.UI.Page
{
    /// <summary>
    /// 总计值（含税总金额）
    /// </summary>
    protected decimal? _totalValue = null;
    //全局处理数量金额格式的一个变量
    private bool GlobalFormatString = false;
    /// <summary>
    /// 外部模板名称
    /// </summary>
    protected string _prerpt = string.Empty;
    /// <summary>
    /// 菜单基本信息操作类
    /// </summary>
    private SYSMenuBll _menuBll = new SYSMenuBll();
    /// <summary>
    /// Used only by btnPrint_Click, where PrintNumInc raises the stored print count of a sheet.
    /// </summary>
    private SheetManageBLL _sheetManageBll = new SheetManageBLL();   //销售单据操作类
    /// <summary>
    /// Read from Session at the start of every Page_Load. Every other method reads it, and both
    /// Page_Load and btnPrint_Click write print_num straight into its rptParam array. Because a
    /// button's click handler runs after Page_Load in the same postback, the handlers can rely on
    /// it already being set.
    /// </summary>
    private CommReport _printModel;

    /// <summary>
    /// Builds the whole preview on every request, first load and postback alike, because the
    /// sub-report file is generated, loaded and deleted within this one call. Each early return
    /// leaves the viewer untouched and also skips the page title change at the end.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session entry must hold a CommReport. A missing entry or one of another type gives
        // null and closes the window.
        _printModel = Session["pintQryData"] as CommReport;
        if (_printModel == null)
        {
            // The script alerts and closes the popup window. The return skips all report setup.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "commprint", "<script>alert('没有数据可以打印...');window.close();</script> ", false);
            return;
        }
        else
        {
            // A report needs at least one source of rows. SubreportProcessingEventHandler uses
            // dtdata if it is set and otherwise objdata, so only the case where both are missing
            // is refused here.
            if ((_printModel.dtdata == null) && (_printModel.objdata == null))
            {
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "commprint", "<script>alert('没有数据可以打印...');window.close();</script> ", false);
                return;
            }
            // Unused entries in the report-type list are removed from the highest index down, so
            // each RemoveAt still finds its own entry. With six items and only ReportName2
            // missing, index 2 is removed last; removing it first would shift items 3 to 5 down by
            // one, and the later checks would then remove the wrong entries.
            if ((Request.QueryString["ReportName5"] == null) && (rdlcType.Items.Count > 5))
            {
                rdlcType.Items.RemoveAt(5);
            }
            if ((Request.QueryString["ReportName4"] == null) && (rdlcType.Items.Count > 4))
            {
                rdlcType.Items.RemoveAt(4);
            }
            if ((Request.QueryString["ReportName3"] == null) && (rdlcType.Items.Count > 3))
            {
                rdlcType.Items.RemoveAt(3);
            }
            if ((Request.QueryString["ReportName2"] == null) && (rdlcType.Items.Count > 2))
            {
                rdlcType.Items.RemoveAt(2);
            }
            // Without ReportName nothing is built, and the else branch alerts and closes the
            // window.
            if (Request.QueryString["ReportName"] != null)
            {

                string rpName = Request.QueryString["ReportName"].ToString().Trim();
                // The type list is shown only when a second report (ReportName1) exists. On the
                // first load, index 1 is preselected, so ReportName1 is what shows first instead
                // of ReportName.
                if (Request.QueryString["ReportName1"] != null)
                {
                    rdlcType.Visible = true;
                    lbrdlcType.Visible = true;
                    if (!IsPostBack)
                    {
                        rdlcType.SelectedIndex = 1;
                        rpName = Request.QueryString["ReportName1"].ToString().Trim();
                    }
                    else
                    {
                        // On postback the selected index chooses the report: 0 uses ReportName, 2
                        // to 5 use ReportName2 to ReportName5, and anything else (index 1) uses
                        // ReportName1. If the chosen query value is missing, the method returns
                        // before the viewer is reset.
                        if (rdlcType.SelectedIndex == 0)
                        {
                            rpName = Request.QueryString["ReportName"].ToString().Trim();
                        }
                        else if (rdlcType.SelectedIndex == 2)
                        {
                            if (Request.QueryString["ReportName2"] != null)
                            {
                                rpName = Request.QueryString["ReportName2"].ToString().Trim();
                            }
                            else
                                return;
                        }
                        else if (rdlcType.SelectedIndex == 3)
                        {
                            if (Request.QueryString["ReportName3"] != null)
                            {
                                rpName = Request.QueryString["ReportName3"].ToString().Trim();
                            }
                            else
                                return;
                        }
                        else if (rdlcType.SelectedIndex == 4)
                        {
                            if (Request.QueryString["ReportName4"] != null)
                            {
                                rpName = Request.QueryString["ReportName4"].ToString().Trim();
                            }
                            else
                                return;
                        }
                        else if (rdlcType.SelectedIndex == 5)
                        {
                            if (Request.QueryString["ReportName5"] != null)
                            {
                                rpName = Request.QueryString["ReportName5"].ToString().Trim();
                            }
                            else
                                return;
                        }
                        else
                        {
                            rpName = Request.QueryString["ReportName1"].ToString().Trim();
                        }
                    }
                }
                else
                {
                    // With only ReportName given, there is nothing to choose, so the list and its
                    // label are hidden.
                    rdlcType.Visible = false;
                    lbrdlcType.Visible = false;
                }

                // The chosen name goes into a file path below, so it is first resolved and checked
                // against the RdlcDoc folder. A name that climbs out of that folder gets the same
                // alert as a missing report, and the window closes.
                if (!IsInReportFolder(rpName))
                {
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "commprint", "<script>alert('请先选择打印的单据,才可进行打印...');window.close();</script> ", false);
                    return;
                }

                // The first two characters of the report name act as a document-type prefix for
                // the format switch and the print-button choice below. A name shorter than two
                // characters leaves the prefix empty.
                string subStr = string.Empty;
                if (!string.IsNullOrEmpty(rpName))
                {
                    if (rpName.Length >= 2)
                    {
                        subStr = rpName.Substring(0, 2);
                    }
                }

                // This is substring containment in a slash-joined list, so an empty prefix also
                // counts as a match, and so does any two-character run of the list text.
                if ("PI/PO/RI/DI/DY/DO/AP/SO/SS/RO".Contains(subStr))
                {
                    // When the system value sheet_print_fomat_2 is "1", CreatecolNode and
                    // CreatesumcolNode use fixed patterns (two decimals, four for Stock) instead
                    // of the operator's formats. It must be set before CreatesubRdlc, which reads
                    // it.
                    GlobalFormatString = PubClass.GetSystemValue("sheet_print_fomat_2", "0").Equals("1");
                }
                // Must run before the sub-report is loaded. It sets _prerpt, which forms the file
                // name opened below, and _totalValue, which t_summary reads.
                CreatesubRdlc();

                // Export controls appear only when the user's grant row for this menu has grant6
                // equal to "1". With no grant row they stay hidden.
                DataRow dr = BasePage.GetUserGrant(_printModel.menuId);
                if (dr != null)
                {
                    if (dr["grant6"].ToString().Trim() == "1")
                        ReportViewer1.ShowExportControls = true;
                    else
                        ReportViewer1.ShowExportControls = false;
                }
                else
                {
                    ReportViewer1.ShowExportControls = false;
                }

                // Operator id 1001 always gets the export controls, whatever its grant row says.
                if (BasePage.GVar.OperId == "1001")
                {
                    ReportViewer1.ShowExportControls = true;
                }

                // Clears the previous report definition so the definitions loaded below replace it
                // on postbacks.
                ReportViewer1.Reset();
                StreamReader sr;
                // The names BasicCode and Rpt both load BasicCode.rdlc. Any other name loads the
                // file of that name from RdlcDoc.
                if (rpName.Trim() == "BasicCode" || rpName.Trim() == "Rpt")
                {
                    sr = new StreamReader(Server.MapPath("~/RdlcDoc/BasicCode.rdlc"));
                }
                else
                {
                    sr = new StreamReader(Server.MapPath("~/RdlcDoc/" + rpName + ".rdlc"));
                }
                // The definition is read fully here, so the reader can be closed right after.
                ReportViewer1.LocalReport.LoadReportDefinition(sr);
                sr.Close();

                // This path has no ~/ prefix, so MapPath resolves it relative to the current
                // page's folder. The same expression is used by CreatesubRdlc to save the file and
                // by File.Delete below, and all three must stay identical.
                StreamReader sr1 = new StreamReader(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
                ReportViewer1.LocalReport.EnableExternalImages = true;
                ReportViewer1.LocalReport.LoadSubreportDefinition("CommRdlc", sr1);
                sr1.Close();
                // The sub-report gets its rows only through this handler, registered as ReportDB,
                // each time the viewer processes it.
                ReportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);

                // This page adds no data source to the main report itself. All rows reach the
                // report through the sub-report handler.
                ReportViewer1.LocalReport.DataSources.Clear();

                // When the hidden field holds "1", the stored print_num is lowered by one before
                // it is shown; for example "3" becomes "2". btnPrint_Click later resets the field
                // to "0".
                if (hidPrintStatus.Value == "1")
                {
                    _printModel.rptParam.First(t => t.Name.Equals("print_num")).Values[0] = (int.Parse(_printModel.rptParam.First(t => t.Name.Equals("print_num")).Values[0]) - 1).ToString();
                }

                // rParam starts as the very array held by the session object, so the title change
                // below is also written into that object. The sheetflg branch replaces rParam with
                // a longer copy, and that copy is not stored back.
                ReportParameter[] rParam = _printModel.rptParam;
                SYSColumnsBll printsetBLL = new SYSColumnsBll();
                // Print settings are looked up per menu, operator and table id. The table id
                // defaults to "1" when the query gives none.
                string tableId = "1";
                if (Request.QueryString["tableId"] != null)
                {
                    tableId = Request.QueryString["tableId"].ToString();
                }
                // Row 0 of the print settings holds the title override. In the sheetflg layout,
                // rows 1 to 4 hold the summary line and the three footer lines.
                DataTable printset = printsetBLL.GetPrintSet(_printModel.menuId, BasePage.GVar.OperId, "", tableId);
                if ((printset != null) && (printset.Rows.Count > 0))
                {
                    // Only the first parameter named print_title is changed, and only when the
                    // stored title is not blank; otherwise the caller's title stays.
                    for (int k = 0; k < rParam.Length; k++)
                    {
                        if (rParam[k].Name.Trim() == "print_title")
                        {
                            if (printset.Rows[0]["title_text"].ToString().Trim() != "")
                            {
                                rParam[k].Values[0] = printset.Rows[0]["title_text"].ToString();
                            }
                            break;
                        }
                    }
                }
                // For sheetflg=1 the report expects four more parameters: t_summary and t_footer_1
                // to t_footer_3. They are always added, filled from the settings or left empty.
                if((Request.QueryString["sheetflg"] != null)&&
                    Request.QueryString["sheetflg"].ToString()=="1")
                {
                    // Only a settings table with exactly five rows is read positionally. Any other
                    // count gives four empty parameters.
                    if (printset.Rows.Count == 5)
                    {
                        int iparamnum = rParam.Length;
                        ReportParameter[] rParamnew = new ReportParameter[rParam.Length + 4];
                        for (int k = 0; k < rParam.Length; k++)
                        {
                            rParamnew[k] = rParam[k];
                        }
                        // The summary shows only when row 1 has display_flag "1" and CreatesubRdlc
                        // found a total. For a total of 123.45, the text is the 合计（大写）： label
                        // followed by SIString.MoneyToChinese("123.45").
                        ReportParameter rpTs = new ReportParameter("t_summary", printset.Rows[1]["display_flag"].ToString()=="1"?
                            (_totalValue.HasValue ? ("合计（大写）：" + SIString.MoneyToChinese(_totalValue.ToString())) : "") : "");
                        rParamnew[iparamnum] = rpTs;
                        // Each footer line shows its row's title_text when that row's display_flag
                        // is "1", and an empty string otherwise.
                        ReportParameter rpT1 = new ReportParameter("t_footer_1", printset.Rows[2]["display_flag"].ToString()=="1"?printset.Rows[2]["title_text"].ToString():"");
                        rParamnew[iparamnum + 1] = rpT1;
                        ReportParameter rpT2 = new ReportParameter("t_footer_2", printset.Rows[3]["display_flag"].ToString()=="1"?printset.Rows[3]["title_text"].ToString():"");
                        rParamnew[iparamnum + 2] = rpT2;
                        ReportParameter rpT3 = new ReportParameter("t_footer_3", printset.Rows[4]["display_flag"].ToString()=="1"?printset.Rows[4]["title_text"].ToString():"");
                        rParamnew[iparamnum + 3] = rpT3;
                        rParam = rParamnew;
                    }
                    else
                    {
                        // The parameters are still added, with empty values, so the report gets
                        // the same four names whatever the settings hold.
                        int iparamnum = rParam.Length;
                        ReportParameter[] rParamnew = new ReportParameter[rParam.Length + 4];
                        for (int k = 0; k < rParam.Length; k++)
                        {
                            rParamnew[k] = rParam[k];
                        }
                        ReportParameter rpTs = new ReportParameter("t_summary", "");
                        rParamnew[iparamnum] = rpTs;
                        ReportParameter rpT1 = new ReportParameter("t_footer_1", "");
                        rParamnew[iparamnum + 1] = rpT1;
                        ReportParameter rpT2 = new ReportParameter("t_footer_2", "");
                        rParamnew[iparamnum + 2] = rpT2;
                        ReportParameter rpT3 = new ReportParameter("t_footer_3", "");
                        rParamnew[iparamnum + 3] = rpT3;
                        rParam = rParamnew;
                    }
                }

                // All parameters are set together and then the report is refreshed. This is also
                // where the sub-report definition loaded above is first processed.
                ReportViewer1.LocalReport.SetParameters(rParam);
                ReportViewer1.LocalReport.Refresh();

                // The generated sub-report file is needed only up to Refresh and is deleted right
                // after, so each request leaves no file behind. A later postback builds it again
                // under a new name.
                File.Delete(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));

                // The export name is the menu name, an underscore, and the current short date with
                // any hyphens removed. Other date separators are kept.
                ReportViewer1.LocalReport.DisplayName = CommonBLL.GetMenuName(_printModel.menuId) + "_" + System.DateTime.Now.ToShortDateString().Replace("-", "");
                // In demo mode, unless the system value print_demo_use is "1", the user can still
                // view the report, but export, the viewer's print button and Button2 are hidden.
                if (BasePage.GVar.IsDemo)
                {
                    if (PubClass.GetSystemValue("print_demo_use") != "1")
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版状态下只支持浏览,不支持打印及导出功能！');</script>", false);
                        ReportViewer1.ShowExportControls = false;
                        ReportViewer1.ShowPrintButton = false;
                        Button2.Visible = false;
                    }
                }

                //销售类单据可以打印
                if (!("PI/PO/RI/DI/DY/DO/AP/SO/SS/RO/CS/DX/OO/AO/FC/JK/NG/YP/PC/IO/CR/PX/FG".Contains(subStr)))
                {
                    // Types outside the list keep the viewer's own print button and lose Button2.
                    // Types in the list keep Button2 and lose the viewer's print button, so only
                    // one print path is offered at a time.
                    Button2.Visible = false;
                }
                else
                {
                    ReportViewer1.ShowPrintButton = false;
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "commprint", "<script>alert('请先选择打印的单据,才可进行打印...');window.close();</script> ", false);
            }
        }

        // The title changes only when the system value TradeVersions is "A". The early returns
        // above skip this.
        if (PubClass.GetSystemValue("TradeVersions") == "A")
        {
            this.Title = "汇通eShop小象称重管理系统5";
        }
    }

    /// <summary>
    /// 组合报表
    /// </summary>
    protected void CreatesubRdlc()
    {
        #region 创建报表的子报表报表，报表连接数据结果集合
        // Rebuilds the sub-report from the CommRdlc.rdlc template. It empties the field list and
        // four table parts, then appends to them in step. Every emitted column adds one Field, one
        // body cell, one header cell, one TableColumn width and one footer cell, so the counts
        // always match. The row-number column comes first, so N printable fields give N+1 columns
        // but only N fields.
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, loading the template does not fetch any external resource it might
        // reference.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(Server.MapPath("~/RdlcDoc/CommRdlc.rdlc"));

        // All nodes are found by fixed child positions, so adding, removing or reordering any
        // element (or XML comment) in CommRdlc.rdlc shifts these paths onto other nodes.
        XmlNode DataSetsnodeclear = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(11).ChildNodes.Item(0).ChildNodes.Item(0);
        // The template's own field list is cleared. Only fields added by CreateDBFNode below
        // remain, and the sub-report's expressions can use only those.
        DataSetsnodeclear.RemoveAll();

        XmlNode newBodyTableRow = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        XmlNode newHeadTableRow = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(6).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        XmlNode newBodyWideRow = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(7);
        XmlNode newFootTableRow = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);

        // The body row starts with the row-number cell, which uses RowNumber(Nothing) instead of a
        // field.
        newBodyTableRow.RemoveAll();
        CreatecolNode(newBodyTableRow, xmlDoc, "colRow", GlobalFormatType.Normal);//创建序号列

        newHeadTableRow.RemoveAll();
        CreateheadNode(newHeadTableRow, xmlDoc, "headrow", "行号");//创建序号列

        // The width list must line up with the cells. The first entry, 1.25cm, is for the
        // row-number column.
        newBodyWideRow.RemoveAll();
        CreatewideNode(newBodyWideRow, xmlDoc, "1.25cm");

        newFootTableRow.RemoveAll();

        // The footer's first cell holds the label "合计:", which sits under the row-number column.
        // It is given autono "0" so its name, sum合计0, does not collide with the data cells' names.
        CreatesumcolNode(newFootTableRow, xmlDoc, "合计", "0", GlobalFormatType.Normal);
        // This only checks whether any field is summed. The result sets the footer element at the
        // fixed position below.
        bool bHasAddSumColumn = false;//没有一个计算币种合计的
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField _df = df as IDataField;
            if (_df != null)
            {
                if (_df.IsSum)
                {
                    bHasAddSumColumn = true;
                    break;
                }
            }
        }

        XmlNode footCountOfPrintDetail = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(1).ChildNodes.Item(0);
        // That footer element gets "false" when at least one field has IsSum and "true" when none
        // do.
        if (bHasAddSumColumn)
        {
            footCountOfPrintDetail.InnerText = "false";
        }
        else
        {
            footCountOfPrintDetail.InnerText = "true";
        }

        // Counts only the columns actually emitted. It is passed as autono so each footer textbox
        // gets a unique name, for example sumqty3 or sum4 for a blank footer cell.
        int i = 0;
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField _df = df as IDataField;

            // Fields with no column name, or with ColFlag 1, never reach the report. Non-data
            // fields are skipped because the cast to IDataField gives null.
            if ((_df != null) && !string.IsNullOrEmpty(_df.ColName) && _df.ColFlag != 1)
            {
                // The amount-in-words total is taken once, from the first field whose column name
                // matches ShowChinaSumCloum (case-insensitive, trimmed), and only for sheetflg=1.
                // Once set, later matches are ignored.
                if ((Request.QueryString["sheetflg"] != null) &&
                    (Request.QueryString["sheetflg"].ToString() == "1")&&
                    _printModel.ShowChinaSumCloum.Trim().ToUpper()==_df.ColName.Trim().ToUpper()
                    && (!_totalValue.HasValue))
                {
                    // The prefix here comes from the ReportName query value, not from the report
                    // chosen in the list. For PB, HB and RC the total is the column's value in the
                    // first data row; for other types it is the field's SumDec.
                    if ("PB/HB/RC".Contains(Request.QueryString["ReportName"].ToString().Substring(0, 2).ToUpper()))
                    {
                        _totalValue = SIString.TryDec(_printModel.dtdata.Rows[0][_df.ColName.Trim()]);
                    }
                    else
                    {
                        _totalValue = _df.SumDec;
                    }
                }

                #region 打印权限控制
                // Operator 1001 skips these checks. For everyone else, each price-grant type is
                // tied to one character of PriceRight, and any character other than "1" hides that
                // field from printing.
                if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                {
                    // Character positions are 0 for PfCostPriceVisible, 1 for McCostPriceVisible,
                    // 2 for BillQtyVisible, 3 for SaleQtyVisible, 4 for MemberSalePriceVisible and
                    // 5 for BillWeights. For example, PriceRight "101111" hides only the
                    // McCostPriceVisible fields. Other grant types are not checked.
                    switch (_df.PriceGrant)
                    {
                        case PriceGrantType.PfCostPriceVisible://批零权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                                {
                                    _df.PrtVisible = false;
                                }
                                break;
                            }
                        case PriceGrantType.McCostPriceVisible://成本权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                                    _df.PrtVisible = false;
                                break;
                            }
                        case PriceGrantType.BillQtyVisible://订单数量权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                                    _df.PrtVisible = false;
                                break;
                            }
                        case PriceGrantType.SaleQtyVisible://销售数量权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                                    _df.PrtVisible = false;
                                break;
                            }
                        case PriceGrantType.MemberSalePriceVisible://会员卡售价权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                                    _df.PrtVisible = false;
                                break;
                            }
                        case PriceGrantType.BillWeights://重量权限
                            {
                                if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                                    _df.PrtVisible = false;
                                break;
                            }
                    }
                }
                #endregion

                // Besides print visibility, the column named chkCol and fields with ColFlag 3 are
                // left out of the printout.
                if (_df.PrtVisible && _df.ColName != "chkCol" && _df.ColFlag != 3)
                {
                    // 单选框的打印单独处理
                    if (!(_df is CheckBoxFieldEx) || _df.ColFlag != 2)
                    {
                        #region 限制价格权限编码时，仍然给单据打印包含价格编码，所以特殊处理
                        // For COLOR_CODE or SIZE_CODE cells of this field type, ColName is
                        // overwritten on the field object itself with its DataTextField. Every
                        // later step in this loop (field list, cell, header and footer) then binds
                        // to the text column instead of the code.
                        if (df is EditClickReadonlyCellField)
                        {
                            // 如果是编辑点击对象
                            // 如果编码的类
                            if ((_df.ColName.ToUpper() == "COLOR_CODE")
                                || (_df.ColName.ToUpper() == "SIZE_CODE"))
                            {
                                _df.ColName = ((EditClickReadonlyCellField)df).DataTextField;
                            }
                        }
                        #endregion

                        // Each printed column also becomes a Field of the sub-report. A column
                        // missing from the data source would make the =Fields! expressions in its
                        // cells fail to resolve.
                        CreateDBFNode(DataSetsnodeclear, xmlDoc, _df.ColName, _df.GlobalFormat);

                        if (_df is CheckBoxFieldEx)
                        {
                            // Check-box cells receive the header width in pixels as a string.
                            // CreatecolNode2 uses it to indent the image toward the middle.
                            string sWidth = df.HeaderStyle.Width.Value.ToString();

                            CreatecolNode2(newBodyTableRow, xmlDoc, _df.ColName, _df.GlobalFormat, sWidth);

                        }
                        else
                        {
                            CreatecolNode(newBodyTableRow, xmlDoc, _df.ColName, _df.GlobalFormat);
                        }

                        // The header cell shows the grid's header text literally, and its textbox
                        // is named head plus the column name.
                        CreateheadNode(newHeadTableRow, xmlDoc, _df.ColName, df.HeaderText);

                        //需要处理列宽的问题
                        string s1 = Math.Round(df.HeaderStyle.Width.Value / 37.8, 2).ToString();
                        // The grid width in pixels is converted at 37.8 px per cm, rounded to two
                        // decimals and cut to four characters. For example 100 px gives 2.65
                        // (2.65cm), and 400 px gives 10.58, cut to 10.5cm.
                        CreatewideNode(newBodyWideRow, xmlDoc, (s1.Length >= 4 ? s1.Substring(0, 4) : s1) + "cm");

                        //按老报表合计平均金额、毛利率
                        if (_printModel.menuId == "5202" && _df.ColName == "avg_percent")
                        {
                            // For menu 5202 the avg_percent footer is not a sum of percentages. It
                            // is the sum of avg_amt divided by the sum of sub_amt over all rows;
                            // for example 30 / 120 gives 0.25, formatted with the field's format
                            // string, and a zero divisor gives "0.00%".
                            decimal aa = 0;
                            decimal ab = 0;
                            string ac = "";
                            foreach (DataRow drSum in _printModel.dtdata.Rows)
                            {
                                aa += SIString.TryDec(drSum["avg_amt"].ToString());
                                ab += SIString.TryDec(drSum["sub_amt"]);    //此字段用于内部处理
                            }
                            // The computed text goes into the footer as a literal value, not as an
                            // expression, so it does not change with report grouping.
                            ac = ab == 0 ? "0.00%" : (aa / ab).ToString(_df.GlobalFormatString);

                            CreatesumcolNodeRate(newFootTableRow, xmlDoc, ac, i.ToString(), GlobalFormatType.Normal);
                        }
                        else if (_df.IsSum)
                        {
                            // Summed fields get an =Sum cell, and the others get an empty cell.
                            // The empty cell keeps the footer's cell count equal to the body's.
                            CreatesumcolNode(newFootTableRow, xmlDoc, _df.ColName, i.ToString(), _df.GlobalFormat);
                        }
                        else
                        {
                            CreatesumcolNode(newFootTableRow, xmlDoc, string.Empty, i.ToString(), _df.GlobalFormat);
                        }

                        // Only columns that were actually written advance the index.
                        i++;
                    }
                }
            }
        }

        // The file prefix is the operator id plus a timestamp down to milliseconds, so concurrent
        // requests get different files. Page_Load uses this value after the call to open and
        // delete the file.
        _prerpt = BasePage.GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        // Saved next to the page, not in RdlcDoc, because the relative path is resolved against
        // the current request's folder.
        xmlDoc.Save(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
        #endregion
    }

    /// <summary>
    /// 创建报表导入数据集元素
    /// </summary>
    /// <param name="parentNode">父节点</param>
    /// <param name="xmlDoc">XML文档</param>
    /// <param name="colName">列名称</param>
    protected void CreateDBFNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        // Appends one Field to the field list, with the column name used as both its Name
        // attribute and its DataField. Digit, FinanceInt, Stock, Discount and Price get the
        // rd:TypeName System.Int32, the two date types get System.DateTime, and everything else
        // gets System.String.
        XmlAttribute attrib = null;

        XmlNode nodeOfField = parentNode.AppendChild(xmlDoc.CreateElement("Field", xmlDoc.DocumentElement.NamespaceURI));
        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = colName;
        nodeOfField.Attributes.Append(attrib);

        XmlNode newNode = xmlDoc.CreateElement("DataField", xmlDoc.DocumentElement.NamespaceURI);
        newNode.InnerText = colName;
        nodeOfField.AppendChild(newNode);

        // The type hint goes in the report-designer (rd) namespace, unlike the other elements,
        // which use the document's own namespace.
        XmlNode newRD = xmlDoc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        if (colType == GlobalFormatType.Digit || colType == GlobalFormatType.FinanceInt || colType == GlobalFormatType.Stock || colType == GlobalFormatType.Discount || colType == GlobalFormatType.Price)
        {
            newRD.InnerText = "System.Int32";
        }
        else if (colType == GlobalFormatType.ShortDate || colType == GlobalFormatType.LongDate)
        {
            newRD.InnerText = "System.DateTime";
        }
        else
        {
            newRD.InnerText = "System.String";
        }
        nodeOfField.AppendChild(newRD);
    }

    /// <summary>
    /// 创建一个TableColumn
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatewideNode(XmlNode parentNode, XmlDocument xmlDoc, string colWidth)
    {
        // Appends one TableColumn whose Width is the given text, such as "2.65cm". It must be
        // called once per cell so the widths line up with the cells.
        XmlNode nodeOfTableColumn = parentNode.AppendChild(xmlDoc.CreateElement("TableColumn", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfWidth = xmlDoc.CreateElement("Width", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfWidth.InnerText = colWidth;
        nodeOfTableColumn.AppendChild(nodeOfWidth);
    }

    /// <summary>
    /// 创建表隐藏列
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatehidNode(XmlNode parentNode, XmlDocument xmlDoc)
    {
        XmlNode nodeOfVisibility = parentNode.AppendChild(xmlDoc.CreateElement("Visibility", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode newNode = xmlDoc.CreateElement("Hidden", xmlDoc.DocumentElement.NamespaceURI);
        newNode.InnerText = "true";
        nodeOfVisibility.AppendChild(newNode);
    }

    /// <summary>
    /// 创建表头段
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreateheadNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, string colValue)
    {
        // Builds one bold, centred, bottom-aligned header cell with solid borders and 2pt padding,
        // named head plus colName.
        XmlAttribute attrib = null;

        XmlNode nodeOfHeadItem = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        XmlNode nodeOfHeadItem1 = nodeOfHeadItem.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));

        XmlNode nodeOfHeadItem2 = nodeOfHeadItem1.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = "head" + colName;
        nodeOfHeadItem2.Attributes.Append(attrib);

        XmlNode nodeOfHeadItem3 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        nodeOfHeadItem3.InnerText = "head" + colName;
        nodeOfHeadItem2.AppendChild(nodeOfHeadItem3);

        XmlNode nodeOfHeadStyle = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode nodeOfHeadStyle_BackgroundColor = xmlDoc.CreateElement("BackgroundColor", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_BackgroundColor.InnerText = "White";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_BackgroundColor);

        XmlNode nodeOfHeadStyle_BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode nodeOfHeadStyle_BorderStyle_Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_BorderStyle_Default.InnerText = "Solid";
        nodeOfHeadStyle_BorderStyle.AppendChild(nodeOfHeadStyle_BorderStyle_Default);
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_BorderStyle);

        XmlNode nodeOfHeadStyle_FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_FontFamily.InnerText = "宋体";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_FontFamily);

        XmlNode nodeOfHeadStyle_FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_FontWeight.InnerText = "700";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_FontWeight);

        XmlNode nodeOfHeadStyle_TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_TextAlign.InnerText = "Center";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_TextAlign);

        XmlNode nodeOfHeadStyle_VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_VerticalAlign.InnerText = "Bottom";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_VerticalAlign);

        XmlNode nodeOfHeadStyle_PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_PaddingLeft.InnerText = "2pt";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_PaddingLeft);

        XmlNode nodeOfHeadStyle_PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_PaddingRight.InnerText = "2pt";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_PaddingRight);

        XmlNode nodeOfHeadStyle_PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_PaddingTop.InnerText = "2pt";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_PaddingTop);

        XmlNode nodeOfHeadStyle_PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfHeadStyle_PaddingBottom.InnerText = "2pt";
        nodeOfHeadStyle.AppendChild(nodeOfHeadStyle_PaddingBottom);
        nodeOfHeadItem2.AppendChild(nodeOfHeadStyle);

        XmlNode canGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        canGrow.InnerText = "true";
        nodeOfHeadItem2.AppendChild(canGrow);

        XmlNode nodeOfHeadValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // colValue becomes the textbox Value as written, so the header shows the grid's header
        // text.
        nodeOfHeadValue.InnerText = colValue;
        nodeOfHeadItem2.AppendChild(nodeOfHeadValue);
    }

    /// <summary>
    /// 创建列
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatecolNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        // Builds one body cell bound to =Fields!colName.Value. The row-number column, named
        // colRow, is bound to =RowNumber(Nothing) and centred instead. The textbox is named after
        // the column, so two columns with the same name would give duplicate item names.
        XmlAttribute attrib = null;

        XmlNode nodeOfBodyItem = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfBodyItem1 = nodeOfBodyItem.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfBodyItem2 = nodeOfBodyItem1.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = colName;
        nodeOfBodyItem2.Attributes.Append(attrib);

        XmlNode nodeOfBodyItem3 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        nodeOfBodyItem3.InnerText = colName;
        nodeOfBodyItem2.AppendChild(nodeOfBodyItem3);

        XmlNode nodeOfBodyStyle = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        //之一，这个排序是固定的：背景色，边框样式，字体，字号 粗体 简体，水平对齐 垂直对齐 缩进 上下左右。所以用一个字段串来开关

        XmlNode nodeOfBodyStyle_BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode nodeOfBodyStyle_BorderStyle_Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_BorderStyle_Default.InnerText = "Solid";
        nodeOfBodyStyle_BorderStyle.AppendChild(nodeOfBodyStyle_BorderStyle_Default);
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_BorderStyle);

        XmlNode nodeOfBodyStyle_FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_FontFamily.InnerText = "宋体";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_FontFamily);

        // The explicit centring is added only for the row-number column. Its Format and second
        // alignment are left out below.
        if (colName.Trim() == "colRow")
        {
            XmlNode nodeOfBodyStyle_TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyStyle_TextAlign.InnerText = "Center";
            nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_TextAlign);
        }

        XmlNode NodeOfBodyStyle_Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode NodeOfBodyStyle_TextAlign2 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        // Dates use the operator's date formats and are centred. Numeric types are right-aligned
        // and use either the fixed patterns, when GlobalFormatString is set, or the operator's
        // amount, rate, price or number format. Discount always uses 0.00%.
        switch (colType)
        {
            case GlobalFormatType.ShortDate:
                NodeOfBodyStyle_Format.InnerText = BasePage.GVar.DateFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Center";
                break;
            case GlobalFormatType.LongDate:
                NodeOfBodyStyle_Format.InnerText = BasePage.GVar.DateTimeFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Center";
                break;
            case GlobalFormatType.FinanceInt:
                NodeOfBodyStyle_Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.AmountFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Right";
                break;
            case GlobalFormatType.Discount:
                NodeOfBodyStyle_Format.InnerText = "0.00%";
                NodeOfBodyStyle_TextAlign2.InnerText = "Right";
                break;
            case GlobalFormatType.Stock:
                NodeOfBodyStyle_Format.InnerText = GlobalFormatString ? "#,###,###,##0.0000" : BasePage.GVar.RateFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Right";
                break;
            case GlobalFormatType.Price:
                NodeOfBodyStyle_Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.PriceFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Right";
                break;
            case GlobalFormatType.Digit:
                NodeOfBodyStyle_Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.NumberFormat;
                NodeOfBodyStyle_TextAlign2.InnerText = "Right";
                break;
            case GlobalFormatType.Normal:
                NodeOfBodyStyle_Format.InnerText = string.Empty;
                NodeOfBodyStyle_TextAlign2.InnerText = "Left";
                break;
            default:
                NodeOfBodyStyle_Format.InnerText = string.Empty;
                NodeOfBodyStyle_TextAlign2.InnerText = "General";
                break;
        }
        // Format and TextAlign are added only together, and only when a format was chosen. Normal
        // and unknown types therefore get neither, and the "Left" or "General" set above never
        // reaches the document.
        if (NodeOfBodyStyle_Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {
            nodeOfBodyStyle.AppendChild(NodeOfBodyStyle_Format);
            nodeOfBodyStyle.AppendChild(NodeOfBodyStyle_TextAlign2);
        }

        XmlNode nodeOfBodyStyle_VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_VerticalAlign.InnerText = "Middle";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_VerticalAlign);

        XmlNode nodeOfBodyStyle_PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingLeft.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingLeft);

        XmlNode nodeOfBodyStyle_PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingRight.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingRight);

        XmlNode nodeOfBodyStyle_PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingTop.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingTop);

        XmlNode nodeOfBodyStyle_PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingBottom.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingBottom);
        nodeOfBodyItem2.AppendChild(nodeOfBodyStyle);

        XmlNode canGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        canGrow.InnerText = "true";
        nodeOfBodyItem2.AppendChild(canGrow);

        XmlNode nodeOfBodyValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // Columns are bound by name, so the name must match a Field created by CreateDBFNode.
        if (colName.Trim() != "colRow")
        {
            nodeOfBodyValue.InnerText = "=Fields!" + colName + ".Value";
        }
        else
        {
            nodeOfBodyValue.InnerText = "=RowNumber(Nothing)";
        }
        nodeOfBodyItem2.AppendChild(nodeOfBodyValue);
    }

    /// <summary>
    /// 创建复选框差的列节点
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colType"></param>
    /// <param name="widthSize"></param>
    protected void CreatecolNode2(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType, string widthSize)
    {
        // Builds a body cell for a check-box field. It shows an Image that switches between two
        // bitmap files on the value "1", except APPROVE_FLAG (case-insensitive), which becomes a
        // centred Textbox.
        XmlAttribute attrib = null;

        XmlNode nodeOfBodyItem = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfBodyItem1 = nodeOfBodyItem.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfBodyItem2 = nodeOfBodyItem1.AppendChild(xmlDoc.CreateElement("Image", xmlDoc.DocumentElement.NamespaceURI));
        // For APPROVE_FLAG the Image just added is removed again, and a Textbox takes its place in
        // the same ReportItems.
        if (colName.ToUpper().Equals("APPROVE_FLAG"))
        {
            nodeOfBodyItem1.RemoveAll();
            nodeOfBodyItem2 = nodeOfBodyItem1.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        }

        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = colName;
        nodeOfBodyItem2.Attributes.Append(attrib);

        XmlNode nodeOfBodyItem3 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        nodeOfBodyItem3.InnerText = colName;
        nodeOfBodyItem2.AppendChild(nodeOfBodyItem3);

        // Only the image form needs Source External, which works together with
        // EnableExternalImages in Page_Load.
        if (!colName.ToUpper().Equals("APPROVE_FLAG"))
        {
            XmlNode nodeOfBodyItem4 = xmlDoc.CreateElement("Source", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyItem4.InnerText = "External";
            nodeOfBodyItem2.AppendChild(nodeOfBodyItem4);
        }

        XmlNode nodeOfBodyStyle = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        //之一，这个排序是固定的：背景色，边框样式，字体，字号 粗体 简体，水平对齐 垂直对齐 缩进 上下左右。所以用一个字段串来开关

        XmlNode nodeOfBodyStyle_BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode nodeOfBodyStyle_BorderStyle_Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_BorderStyle_Default.InnerText = "Solid";
        nodeOfBodyStyle_BorderStyle.AppendChild(nodeOfBodyStyle_BorderStyle_Default);
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_BorderStyle);

        XmlNode nodeOfBodyStyle_FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_FontFamily.InnerText = "宋体";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_FontFamily);

        if (colName.Trim() == "colRow")
        {
            XmlNode nodeOfBodyStyle_TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyStyle_TextAlign.InnerText = "Center";
            nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_TextAlign);
        }

        XmlNode NodeOfBodyStyle_Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode NodeOfBodyStyle_TextAlign2 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);

        if (NodeOfBodyStyle_Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {
            nodeOfBodyStyle.AppendChild(NodeOfBodyStyle_Format);
            nodeOfBodyStyle.AppendChild(NodeOfBodyStyle_TextAlign2);
        }

        // The left padding roughly centres the image. It is half the header width minus 16, in
        // points; for example a width of 100 gives 34pt, and an empty width gives 20pt.
        string paddingWidthSize = "";
        if (widthSize.Trim() != "")
        {
            paddingWidthSize = (Convert.ToDouble(widthSize) / 2.0 - 16.0).ToString();
        }
        else
        {
            paddingWidthSize = "20";
        }

        // The image form gets the computed indent. The text form is centred both ways instead.
        if (!colName.ToUpper().Equals("APPROVE_FLAG"))
        {
            XmlNode nodeOfBodyStyle_PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyStyle_PaddingLeft.InnerText = paddingWidthSize + "pt";
            nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingLeft);
        }
        else
        {
            XmlNode nodeOfBodyStyle_VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyStyle_VerticalAlign.InnerText = "Middle";
            nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_VerticalAlign);

            XmlNode nodeOfBodyStyle_TextAlign1 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfBodyStyle_TextAlign1.InnerText = "Center";
            nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_TextAlign1);
        }

        XmlNode nodeOfBodyStyle_PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingTop.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingTop);

        XmlNode nodeOfBodyStyle_PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfBodyStyle_PaddingBottom.InnerText = "2pt";
        nodeOfBodyStyle.AppendChild(nodeOfBodyStyle_PaddingBottom);
        nodeOfBodyItem2.AppendChild(nodeOfBodyStyle);

        //还必须通过这种方式才能显示图像，以后不用如此啊
        XmlNode nodeOfBodyValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // Only a value of "1" counts as checked, and any other value, including empty, shows the
        // unchecked state. APPROVE_FLAG shows 已审核 or 未审核 instead of an image.
        if (colName.ToUpper().Equals("APPROVE_FLAG"))
        {
            nodeOfBodyValue.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"已审核\",\"未审核\")";
        }
        else
        {
            nodeOfBodyValue.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"file:///" + Server.MapPath("~/Images/checkbox.bmp") + "\",\"file:///" + Server.MapPath("~/Images/discheckbox.bmp") + "\")";
        }
        nodeOfBodyItem2.AppendChild(nodeOfBodyValue);
    }

    /// <summary>
    /// 创建合计
    /// </summary>
    /// <param name="parentnode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatesumcolNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        // Builds one bold footer cell named sum plus colname plus autono. "合计" gives the centred
        // label 合计:, an empty colname gives an empty cell, and any other name gives =Sum over that
        // field with the same format rules as the body cell.
        XmlAttribute attrib = null;

        XmlNode nodeOfFootParent = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfFootItem = nodeOfFootParent.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfFootChild = nodeOfFootItem.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        // The appended autono keeps names unique. For example, the label cell is sum合计0 and a
        // blank cell in position 4 is sum4.
        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = "sum" + colname + autono;
        nodeOfFootChild.Attributes.Append(attrib);

        XmlNode nodeOfFootChild1 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        nodeOfFootChild1.InnerText = "sum" + colname + autono;
        nodeOfFootChild.AppendChild(nodeOfFootChild1);

        XmlNode nodeOfFootChild2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode nodeOfFotterStyle_BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode nodeOfFootterStyle_BorderStyle_Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootterStyle_BorderStyle_Default.InnerText = "Solid";
        nodeOfFotterStyle_BorderStyle.AppendChild(nodeOfFootterStyle_BorderStyle_Default);
        nodeOfFootChild2.AppendChild(nodeOfFotterStyle_BorderStyle);

        XmlNode nodeOfFootChild_FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_FontFamily.InnerText = "宋体";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_FontFamily);

        XmlNode nodeOfFootChild_FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_FontWeight.InnerText = "700";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_FontWeight);

        // Only the label cell is centred. Data cells get their alignment only through the format
        // block below.
        if (colname == "合计")
        {
            XmlNode nodeOfFootChild_TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            nodeOfFootChild_TextAlign.InnerText = "Center";
            nodeOfFootChild2.AppendChild(nodeOfFootChild_TextAlign);
        }

        // The label and blank cells get no Format. A summed Normal field also gets none, because
        // its format is empty and the alignment is added only with a format.
        if (colname != string.Empty && colname != "合计")
        {
            XmlNode Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode TextAlign2 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            switch (colType)
            {
                case GlobalFormatType.ShortDate:
                    Format.InnerText = BasePage.GVar.DateFormat;
                    TextAlign2.InnerText = "Center";
                    break;
                case GlobalFormatType.LongDate:
                    Format.InnerText = BasePage.GVar.DateTimeFormat;
                    TextAlign2.InnerText = "Center";
                    break;
                case GlobalFormatType.FinanceInt:
                    Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.AmountFormat;
                    TextAlign2.InnerText = "Right";
                    break;
                case GlobalFormatType.Discount:
                    Format.InnerText = "0.00%";
                    TextAlign2.InnerText = "Right";
                    break;
                case GlobalFormatType.Stock:
                    Format.InnerText = GlobalFormatString ? "#,###,###,##0.0000" : BasePage.GVar.RateFormat;
                    TextAlign2.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.PriceFormat;
                    TextAlign2.InnerText = "Right";
                    break;
                case GlobalFormatType.Digit:
                    Format.InnerText = GlobalFormatString ? "#,###,###,##0.00" : BasePage.GVar.NumberFormat;
                    TextAlign2.InnerText = "Right";
                    break;
                default:
                    Format.InnerText = string.Empty;
                    TextAlign2.InnerText = "Left";
                    break;
            }

            if (Format.InnerText != string.Empty)
            {
                nodeOfFootChild2.AppendChild(Format);
                nodeOfFootChild2.AppendChild(TextAlign2);
            }
        }

        XmlNode nodeOfFootChild_VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_VerticalAlign.InnerText = "Middle";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_VerticalAlign);

        XmlNode nodeOfFootChild_PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingLeft.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingLeft);

        XmlNode nodeOfFootChild_PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingRight.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingRight);

        XmlNode nodeOfFootChild_PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingTop.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingTop);

        XmlNode nodeOfFootChild_PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingBottom.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingBottom);
        nodeOfFootChild.AppendChild(nodeOfFootChild2);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        nodeOfFootChild.AppendChild(CanGrow);


        XmlNode nodeOfFootChild_Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // A blank footer cell still gets an empty Value element.
        if (colname != string.Empty)
        {
            if (colname != "合计")
            {
                nodeOfFootChild_Value.InnerText = "=Sum(Fields!" + colname + ".Value)";
            }
            else
            {
                nodeOfFootChild_Value.InnerText = colname + ":";
            }
        }
        nodeOfFootChild.AppendChild(nodeOfFootChild_Value);
    }

    /// <summary>
    /// 创建总数的节点
    /// </summary>
    /// <param name="parentnode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colname"></param>
    /// <param name="autono"></param>
    protected void CreatesumcolNodeRate(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {

        // Like CreatesumcolNode, but the Value is the already formatted text passed in colname.
        // The cell is always right-aligned, and the name is fixed to sumavg_percent plus autono.
        XmlAttribute attrib = null;

        XmlNode nodeOfFootParent = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfFootItem = nodeOfFootParent.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode nodeOfFootChild = nodeOfFootItem.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        attrib = xmlDoc.CreateAttribute("Name");
        attrib.Value = "sum" + "avg_percent" + autono;
        nodeOfFootChild.Attributes.Append(attrib);

        XmlNode nodeOfFootChild1 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        nodeOfFootChild1.InnerText = "sum" + "avg_percent" + autono;
        nodeOfFootChild.AppendChild(nodeOfFootChild1);

        XmlNode nodeOfFootChild2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        XmlNode nodeOfFotterStyle_BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode nodeOfFootterStyle_BorderStyle_Default = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootterStyle_BorderStyle_Default.InnerText = "Solid";
        nodeOfFotterStyle_BorderStyle.AppendChild(nodeOfFootterStyle_BorderStyle_Default);
        nodeOfFootChild2.AppendChild(nodeOfFotterStyle_BorderStyle);

        XmlNode nodeOfFootChild_FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_FontFamily.InnerText = "宋体";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_FontFamily);

        XmlNode nodeOfFootChild_FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_FontWeight.InnerText = "700";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_FontWeight);

        XmlNode nodeOfFootChild_TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_TextAlign.InnerText = "Right";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_TextAlign);

        XmlNode nodeOfFootChild_VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_VerticalAlign.InnerText = "Middle";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_VerticalAlign);

        XmlNode nodeOfFootChild_PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingLeft.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingLeft);

        XmlNode nodeOfFootChild_PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingRight.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingRight);

        XmlNode nodeOfFootChild_PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingTop.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingTop);

        XmlNode nodeOfFootChild_PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        nodeOfFootChild_PaddingBottom.InnerText = "2pt";
        nodeOfFootChild2.AppendChild(nodeOfFootChild_PaddingBottom);
        nodeOfFootChild.AppendChild(nodeOfFootChild2);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        nodeOfFootChild.AppendChild(CanGrow);


        // The precomputed ratio is written as a literal, so the report does not recalculate it.
        XmlNode nodeOfFootChild_Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        if (colname != string.Empty)
        {
            nodeOfFootChild_Value.InnerText = colname;
        }
        nodeOfFootChild.AppendChild(nodeOfFootChild_Value);
    }

    /// <summary>
    /// 判断报表模板是否位于报表目录内
    /// </summary>
    /// <param name="rpName">报表名称</param>
    private bool IsInReportFolder(string rpName)
    {
        // The RdlcDoc folder is resolved to a full path and ends with a separator. Without the
        // trailing separator, a sibling folder whose name only starts with RdlcDoc would also pass
        // the prefix test.
        string baseDir = Path.GetFullPath(Server.MapPath("~/RdlcDoc/"));
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        // The name is trimmed, given the .rdlc extension and fully resolved, so any ".." parts are
        // applied before the comparison. For example, a name of ../Web resolves outside the folder
        // and gives false. The test ignores case.
        string fullPath = Path.GetFullPath(Server.MapPath("~/RdlcDoc/" + rpName.Trim() + ".rdlc"));
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }

    //处理子报表相关的部分
    private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
    {
        // Called by the viewer whenever the sub-report is processed, not during Page_Load. It
        // reads the rows from the _printModel set by that request's Page_Load.
        DataTable _dt;
        object _obj;

        _dt = _printModel.dtdata;
        _obj = _printModel.objdata;

        // The DataTable wins when both sources are set. In either case the source is registered as
        // ReportDB.
        if (_dt != null)
        {
            ReportDataSource rds = new ReportDataSource("ReportDB", _dt);
            e.DataSources.Add(rds);
        }
        else if (_obj != null)
        {
            ReportDataSource rds = new ReportDataSource("ReportDB", _obj);
            e.DataSources.Add(rds);
        }
    }



    protected void rdlcType_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // In demo or no-dongle mode, printing is refused unless the system value print_demo_use is
        // "1". The early return also leaves hidPrintStatus unchanged.
        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        //打印单据
        if (_printModel != null)
        {
            ReportParameter[] rPam = _printModel.rptParam;

            // The sheet number has its hyphens removed before PrintNumInc raises the stored count
            // by 1 and returns it.
            int printNum = _sheetManageBll.PrintNumInc(rPam.First(t => t.Name.Equals("sheet_no")).Values[0].Replace("-", ""), 1);
            // print_num is set to the returned count minus one; for example a returned 4 shows 3.
            // The change is written into the array held by the session's CommReport and then
            // re-rendered.
            rPam.First(t => t.Name.Equals("print_num")).Values[0] = (printNum - 1).ToString();
            ReportViewer1.LocalReport.SetParameters(rPam);
            ReportViewer1.LocalReport.Refresh();
        }
        else
        {
            ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "nodata", "<script>alert('没有数据可以导出...');</script> ", false);
        }
        // Resets the flag so the next Page_Load does not lower print_num again.
        hidPrintStatus.Value = "0";
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Writes every field with ColVisible, not the print selection used by the report, as
        // tab-separated text under an Excel content type, and then ends the response.
        if (_printModel != null)
        {
            string path = string.Empty;

            // The file name is the menu name, with &nbsp; removed, plus a 12-hour timestamp and
            // ".xls". The content is tab-separated text, not a binary workbook.
            path = string.Format("{0}{1}{2}{3}", CommonBLL.GetMenuName(Request.QueryString["menuid"]).Replace("&nbsp;", "").Trim()
                , "", System.DateTime.Now.ToString("yyyyMMddhhmmss"), ".xls");

            HttpResponse _response = this.Page.Response;
            // The name is URL-encoded in the header. The menu name comes from the menuid query
            // value, not from the menu id held in the session.
            _response.AppendHeader("Content-Disposition", "attachment;filename=\"" + Server.UrlEncode(path) + "\"");
            _response.ContentType = "application/ms-excel";
            // The body is sent in GB2312, so characters outside that code page cannot be written
            // as-is.
            _response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");

            StringWriter _stringWriter = new StringWriter();
            // The header line has one entry per visible field, using the field object's ToString,
            // each followed by a tab.
            foreach (DataControlField df in _printModel.listDf)
            {
                IDataField _df = df as IDataField;
                if (_df.ColVisible)
                {
                    _stringWriter.Write(_df.ToString());
                    _stringWriter.Write("\t");
                }
            }
            _stringWriter.WriteLine("");
            DataTable dtContent = _printModel.dtdata;
            // The data rows are written only when there are rows. With none, the download holds
            // just the header line.
            if (_printModel.dtdata.Rows.Count > 0)
            {
                for (int k = 0; k < dtContent.Rows.Count; k++)
                {
                    //数据行
                    foreach (DataControlField df in _printModel.listDf)
                    {
                        IDataField _df = df as IDataField;
                        if (_df.ColVisible && !string.IsNullOrEmpty(_df.ColName))
                        {
                            // A row_number column is filled with the 1-based row position, not a
                            // value from the data.
                            if (_df.ColName.ToLower() == "row_number")
                            {
                                _stringWriter.Write((k + 1).ToString() + "\t");
                            }
                            else if (_df.ColName.ToLower() == "approve_flag")
                            {
                                // approve_flag writes 已审核 for "1" and 未审核 otherwise. If the data
                                // has no such column, nothing is written for that cell.
                                if (dtContent.Columns.Contains(_df.ColName))
                                {
                                    string sStatus = dtContent.Rows[k][_df.ColName].ToString().Trim();
                                    if ("1".Equals(sStatus))
                                    {
                                        _stringWriter.Write("已审核" + "\t");
                                    }
                                    else
                                    {
                                        _stringWriter.Write("未审核" + "\t");
                                    }
                                }
                            }
                            else
                            {
                                //处理数量金额及日期格式问题，其它全处理成文本格式，以避免出现复杂的数据
                                switch (_df.GlobalFormat)
                                {
                                    // Date cells are parsed from their text and reformatted with
                                    // the field's format string, and empty values stay empty.
                                    case GlobalFormatType.ShortDate:
                                        {
                                            if (!string.IsNullOrEmpty(dtContent.Rows[k][_df.ColName].ToString()))
                                            {
                                                _stringWriter.Write(DateTime.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            }
                                            else
                                            {
                                                _stringWriter.Write("" + "\t");
                                            }
                                            break;
                                        }
                                    case GlobalFormatType.LongDate:
                                        {
                                            if (!string.IsNullOrEmpty(dtContent.Rows[k][_df.ColName].ToString()))
                                            {
                                                _stringWriter.Write(DateTime.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            }
                                            else
                                            {
                                                _stringWriter.Write("" + "\t");
                                            }
                                            break;
                                        }
                                    // Numeric cells are parsed as decimal from their text and then
                                    // written with the field's format string.
                                    case GlobalFormatType.Digit:
                                        {
                                            _stringWriter.Write(decimal.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Price:
                                        {
                                            _stringWriter.Write(decimal.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.FinanceInt:
                                        {
                                            _stringWriter.Write(decimal.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Discount:
                                        {
                                            _stringWriter.Write(decimal.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            break;
                                        }
                                    case GlobalFormatType.Stock:
                                        {
                                            _stringWriter.Write(decimal.Parse(dtContent.Rows[k][_df.ColName].ToString()).ToString(_df.GlobalFormatString) + "\t");
                                            break;
                                        }
                                    // All other formats are written as trimmed text.
                                    default:
                                        {
                                            _stringWriter.Write(dtContent.Rows[k][_df.ColName].ToString().Trim() + "\t");
                                            break;
                                        }
                                }
                            }
                        }
                    }
                    // Each data row ends with CRLF, and a blank line follows the last row.
                    _stringWriter.Write("\r\n");
                }
                _stringWriter.Write("\r\n");
            }
            _response.Write(_stringWriter.ToString());
            _response.Flush();
            // End stops the page after the text is flushed, so nothing else in the page is
            // rendered into the download.
            _response.End();
            return;
        }
        else
        {
            ScriptManager.RegisterStartupScript(Page, this.Page.GetType(), "nodata", "<script>alert('没有数据可以导出...');</script> ", false);
            return;
        }
    }
}
