/*
 * Builds and shows a report export for the grid described by the CommReport kept in session.
 * LoadExport reads that model and has CreatesubRdlc rewrite a copy of the CommRdlc.rdlc template
 * into a per-request subreport file. It then loads the chosen main report and that subreport into
 * ReportViewer1, sets the parameters, refreshes, and deletes the generated file. CreatesubRdlc
 * walks the model's field list once and calls the Create*Node helpers to append XML for every
 * printable column. State flows one way: CreatesubRdlc sets _prerpt and may set _totalValue, and
 * LoadExport reads both afterwards, so CreatesubRdlc must run first. Row data reaches the
 * subreport only through SubreportProcessingEventHandler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using System.IO;
using System.Web.UI.WebControls;


using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

using Microsoft.Reporting.WebForms;

using EVMETOR.WebControl;
public class BaseSheetExport : System.Web.UI.Page
{
    /// <summary>
    /// TableID
    /// </summary>
    public string TableID { get; set; }
    /// <summary>
    /// ReportName
    /// </summary>
    public string ReportName { get; set; }        
    /// <summary>
    /// sheetflg
    /// </summary>
    public string sheetflg { get; set; }

    EVMETOR.ISHOP4.BLL.SYSMenuBll _menuBll = new EVMETOR.ISHOP4.BLL.SYSMenuBll();

    /// <summary>
    /// Grid description read from session at the start of LoadExport; CreatesubRdlc and the
    /// subreport data handler both read it, so it must be set before either runs.
    /// </summary>
    private CommReport _printModel;
    /// <summary>
    /// Viewer that LoadExport fills; a new instance is created with each page object, so nothing
    /// carries over between requests.
    /// </summary>
    public ReportViewer ReportViewer1 = new ReportViewer();

    /// <summary>
    /// Stays null until CreatesubRdlc finds the column named by ShowChinaSumCloum while sheetflg is
    /// "1"; LoadExport then uses it for the t_summary parameter. Once set, it is not overwritten by
    /// later columns.
    /// </summary>
    protected decimal? _totalValue = null;
    /// <summary>
    /// Prefix of the generated subreport file name. CreatesubRdlc assigns it just before saving,
    /// and LoadExport uses the same prefix to load and then delete that file.
    /// </summary>
    protected string _prerpt = string.Empty;

    /// <summary>
    /// Runs the whole export in a fixed order: generate the subreport, decide export rights, load
    /// the main and sub definitions, collect parameters, refresh, then remove the generated file
    /// and set the download name. TableID, ReportName and sheetflg should be set before calling,
    /// because each is read here or in CreatesubRdlc.
    /// </summary>
    public void LoadExport()
    {
        // The session must hold a CommReport under this key. If it doesn't, _printModel is null
        // and the member accesses in CreatesubRdlc throw before anything is shown.
        _printModel = Session["pintQryData"] as CommReport;
        
        

        //创建子RDLC
        this.CreatesubRdlc();

        //设置报表权限
        DataRow drGrant = BasePage.GetUserGrant(_printModel.menuId);
        // Export controls appear only when the operator's grant row exists and its grant6 column,
        // trimmed, equals "1". A missing row or any other value hides them.
        if (drGrant != null)
        {
            if (drGrant["grant6"].ToString().Trim() == "1")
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

        // This check runs after the grant checks, so an OperId of 1001 turns export controls on
        // whatever the grant row said.
        if (BasePage.GVar.OperId == "1001")
        {
            ReportViewer1.ShowExportControls = true;
        }
        ReportViewer1.Reset();

        StreamReader reportDefinition = null;
        // The names BasicCode and Rpt, compared after trimming, share one main definition. Any
        // other ReportName is used untrimmed as the file name under RdlcDoc, so stray spaces there
        // point to a file that does not exist.
        if (ReportName.Trim() == "BasicCode" || ReportName.Trim() == "Rpt")
        {

            reportDefinition = new StreamReader(this.Server.MapPath("~/RdlcDoc/BasicCode.rdlc"));
        }
        else
        {
            reportDefinition = new StreamReader(this.Server.MapPath("~/RdlcDoc/" + ReportName + ".rdlc"));
        }

        //载入报表文件(*.rdlc).
        ReportViewer1.LocalReport.LoadReportDefinition(reportDefinition);

        //关闭报表文件
        reportDefinition.Close();

        #region 载入报表文件(*.rdlc)

        // Rebuilds the same path that CreatesubRdlc used when saving, from _prerpt and menuId. For
        // that reason this line depends on CreatesubRdlc having already run in this request.
        StreamReader subReportDefinition = new StreamReader(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
        //需要引用的字表名称
        ReportViewer1.LocalReport.EnableExternalImages = true;

        // Registers the generated file under the name CommRdlc, which is the subreport name the
        // main definition has to reference. EnableExternalImages, set just above, is needed
        // because CreatecolNode2 emits External images that point to file paths.
        ReportViewer1.LocalReport.LoadSubreportDefinition("CommRdlc", subReportDefinition);
        //关闭报表文件
        subReportDefinition.Close();
        #endregion 载入报表文件(*.rdlc)

        //进行动态合并
        ReportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);


        //清除所有数据源
        ReportViewer1.LocalReport.DataSources.Clear();

        //设置报表参数.
        ReportParameter[] parms = _printModel.rptParam;

        // Looks up the operator's print settings for this menu and table. Row 0 supplies the
        // title; when exactly five rows come back, rows 1 to 4 drive the summary and footer
        // parameters below.
        EVMETOR.ISHOP4.BLL.SYSColumnsBll _syscolbll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();
        string tableid = "1";

        tableid = TableID;

        // TableID is passed as given. The "1" assigned to tableid just above is always
        // overwritten, even when TableID is null.
        DataTable dtPrn = _syscolbll.GetPrintSet(_printModel.menuId, BasePage.GVar.OperId, "", tableid);
        if (dtPrn != null)
        {
            if (dtPrn.Rows.Count > 0)
            {
                // Searches the model's parameters for the first one named print_title. It
                // overwrites that parameter's first value only when row 0 has a non-blank
                // title_text, then stops searching.
                for (int i = 0; i < parms.Length; i++)
                {
                    if (parms[i].Name.Trim() == "print_title")
                    {
                        if (dtPrn.Rows[0]["title_text"].ToString().Trim() != "")
                        {
                            parms[i].Values[0] = dtPrn.Rows[0]["title_text"].ToString();
                        }

                        break;
                    }

                }
            }
        }

        // When sheetflg is "1", four more parameters are appended after the model's own. The array
        // grows by four: with three existing parameters the new array has seven entries, and
        // t_summary, t_footer_1, t_footer_2 and t_footer_3 go to indexes 3 to 6.
        if (sheetflg == "1")
        {
            // The settings are used only when exactly five rows come back. Any other count, or a
            // null table, takes the else branch, which supplies the same four names with empty
            // values so the parameter set stays the same shape.
            if (dtPrn != null && dtPrn.Rows.Count == 5)
            {
                int totalParamCount = parms.Length;
                ReportParameter[] newParams = new ReportParameter[parms.Length + 4];

                for (int i = 0; i < parms.Length; i++)
                {
                    newParams[i] = parms[i];
                }
                // t_summary is filled only if row 1 has display_flag "1" and a total was captured.
                // In that case the text is the literal label followed by SIString.MoneyToChinese
                // of _totalValue; otherwise it is empty.
                ReportParameter repData = new ReportParameter("t_summary", dtPrn.Rows[1]["display_flag"].ToString() == "1" ? (_totalValue != null ? "合计（大写）：" + SIString.MoneyToChinese(_totalValue.ToString()) : "") : "");
                newParams[totalParamCount] = repData;
                // Each footer parameter takes title_text from its own row (rows 2, 3 and 4) when
                // that row's display_flag is "1", and an empty string otherwise.
                ReportParameter repData1 = new ReportParameter("t_footer_1", dtPrn.Rows[2]["display_flag"].ToString() == "1" ? dtPrn.Rows[2]["title_text"].ToString() : "");
                newParams[totalParamCount + 1] = repData1;
                ReportParameter repData2 = new ReportParameter("t_footer_2", dtPrn.Rows[3]["display_flag"].ToString() == "1" ? dtPrn.Rows[3]["title_text"].ToString() : "");
                newParams[totalParamCount + 2] = repData2;
                ReportParameter repData3 = new ReportParameter("t_footer_3", dtPrn.Rows[4]["display_flag"].ToString() == "1" ? dtPrn.Rows[4]["title_text"].ToString() : "");
                newParams[totalParamCount + 3] = repData3;

                parms = newParams;
            }
            else
            {
                // Fallback for incomplete or missing print settings: it appends the same four
                // parameter names with empty values.
                int totalParamCount = parms.Length;
                ReportParameter[] newParams = new ReportParameter[parms.Length + 4];

                for (int i = 0; i < parms.Length; i++)
                {
                    newParams[i] = parms[i];
                }
                ReportParameter repData = new ReportParameter("t_summary", "");
                newParams[totalParamCount] = repData;
                ReportParameter repData1 = new ReportParameter("t_footer_1", "");
                newParams[totalParamCount + 1] = repData1;
                ReportParameter repData2 = new ReportParameter("t_footer_2", "");
                newParams[totalParamCount + 2] = repData2;
                ReportParameter repData3 = new ReportParameter("t_footer_3", "");
                newParams[totalParamCount + 3] = repData3;

                parms = newParams;
            }
        }


        //设置报表参数
        ReportViewer1.LocalReport.SetParameters(parms);

        //刷新报表
        ReportViewer1.LocalReport.Refresh();

        // The generated subreport is deleted once the definitions have been loaded and refreshed.
        // If any earlier step throws, this line is not reached and the file stays on disk.
        File.Delete(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
        // The export name is the menu name, an underscore, and the server culture's short date
        // with hyphens removed. Cultures that use other date separators keep them in the name.
        this.ReportViewer1.LocalReport.DisplayName = global::EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(_printModel.menuId) + "_" + DateTime.Now.ToShortDateString().Replace("-", "");
    }


    /// <summary>
    /// 创建rdlc文件
    /// </summary>
    protected void CreatesubRdlc()
    {
        // Edits a fresh copy of the template in memory each time. The template on disk is only
        // read; the result goes to a new file named from _prerpt.
        XmlDocument xmlDoc = new XmlDocument();
        // With the resolver cleared, no external DTD or entity is fetched while the template
        // loads.
        xmlDoc.XmlResolver = null;

        //加载CommRdlc.rdlc子文件
        xmlDoc.Load(Server.MapPath("~/RdlcDoc/CommRdlc.rdlc"));

        // The container that CreateDBFNode fills with Field entries. Every node in this method is
        // found by fixed child positions, so reordering or adding elements in CommRdlc.rdlc moves
        // these paths and breaks the method.
        XmlNode rowGrpNode = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(11).ChildNodes.Item(0).ChildNodes.Item(0);
        // Clearing each container before appending means the template's own columns are dropped,
        // and only the row-number column plus the columns generated below remain.
        rowGrpNode.RemoveAll();

        //数据字段列
        XmlNode ndColumns = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);  //ReportItems节点
        // Detail-row cell container. Its first cell is the row-number textbox, which CreatecolNode
        // renders as RowNumber(Nothing) for the name colRow.
        ndColumns.RemoveAll();

        //行号
        CreatecolNode(ndColumns, xmlDoc, "colRow", GlobalFormatType.None);  
        
            //行号列
        XmlNode ndColHead = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(6).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        // Header-row cell container. The row-number header textbox is named headheadrow, because
        // CreateheadNode adds the head prefix to the given name.
        ndColHead.RemoveAll();
        //创建行号列
        CreateheadNode(ndColHead, xmlDoc, "headrow", "行号");
        //数据宽度列
        XmlNode ndColWide = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(7);
        ndColWide.RemoveAll();
        //创建行号列宽度
        CreatewideNode(ndColWide, xmlDoc, "1.25cm");
        //合计
        XmlNode ndColsum = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        ndColsum.RemoveAll();       
        //打印合计行号列
        CreatesumcolNode(ndColsum, xmlDoc, "合计", "0", GlobalFormatType.None);  

        // Checks whether any field in the list is summed, including fields that the loop below
        // later leaves out of the printout.
        bool isShowSum = false;
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField include = df as IDataField;
            if (include != null && include.IsSum)
            {
                isShowSum = true;
                break;
            }
        }        

        // A boolean node under the total row. It gets "false" when at least one field has IsSum
        // and "true" otherwise, so the template can switch the total row on or off.
        XmlNode ndisshh = xmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(1).ChildNodes.Item(0);
        if (isShowSum)
        {
            ndisshh.InnerText = "false";
        }
        else
        {
            ndisshh.InnerText = "true";
        }        

        #region 创建字段对应列
        // Counts the columns that have been emitted. CreatesumcolNode appends it to the textbox
        // names so blank total cells stay unique: two non-summed columns at positions 1 and 2 get
        // the names sum1 and sum2.
        int autonoCol = 0;
        // Each field that passes the filters adds exactly one Field, one detail cell, one header
        // cell, one width and one total cell. That keeps all table rows at the same column count;
        // any new branch here has to keep that one-of-each rule.
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField df1 = df as IDataField;
            if (df1 != null)
            {
                //设置有效列
                if (!string.IsNullOrEmpty(df1.ColName) && df1.ColFlag != 1)
                {
                    // The name comparison ignores case and surrounding spaces. Because of the null
                    // check, only the first matching column sets _totalValue.
                    if (sheetflg == "1" && _printModel.ShowChinaSumCloum.Trim().ToUpper() == df1.ColName.Trim().ToUpper() && _totalValue == null)
                    {

                        // For reports whose first two letters are PB, HB or RC the total is read
                        // from the first data row instead of the column's summed value, when
                        // there is at least one row.
                        if ("PB/HB/RC".Contains(ReportName.Substring(0, 2).ToUpper()) && _printModel.dtdata.Rows.Count > 0)
                        {
                            // ReportName must be at least two characters long, or Substring
                            // throws.
                            _totalValue = SIString.TryDec(_printModel.dtdata.Rows[0][df1.ColName.Trim()]);
                        }
                        else
                        {
                            _totalValue = df1.SumDec;
                        }
                    }

                    // Operators other than 1001 lose any price column whose matching flag is not
                    // "1". The six price kinds, in enum order, read characters 0 to 5 of
                    // PriceRight, so PriceRight must be long enough for the case reached. For
                    // example, with PriceRight "110000" the third to sixth kinds are hidden.
                    if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                    {
                        switch (df1.PriceGrant)
                        {
                            case PriceGrantType.经销价:
                                if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                                {
                                    // This changes PrtVisible on the field object held in the
                                    // session model, so the column stays hidden for later exports
                                    // that reuse the same model.
                                    df1.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.批发价:
                                if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                                {
                                    df1.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.分销价:
                                if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                                {
                                    df1.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.零售价:
                                if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                                {
                                    df1.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.展区价:
                                if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                                {
                                    df1.PrtVisible = false;
                                }
                                break;
                            case PriceGrantType.成本价:
                                if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                                {
                                    df1.PrtVisible = false;
                                }
                                break;
                        }
                    }

                    //设置每列的属性
                    if (df1.PrtVisible && !(df1.ColName == "chkCol") && df1.ColFlag != 3)
                    {
                        
                        //checkbox类型的列是flag-2，不是checkbox列，判断一下不允许进入打印程序
                        if (!(df1 is CheckBoxFieldEx) || df1.ColFlag != 2)
                        {
                            //商品的行号列仍显示为第一次进入该界面默认的"1"显示列，故先进行列名的替换

                            var editClickField = df as EditClickReadonlyCellField;
                            // For this field type, a COLOR_CODE or SIZE_CODE column is renamed to
                            // its DataTextField before any XML is written, so the Field, the cells
                            // and the total all use the new name. The rename is written back to
                            // the session model's field object.
                            if (editClickField != null)
                            {
                                if (df1.ColName.ToUpper() == "COLOR_CODE" || df1.ColName.ToUpper() == "SIZE_CODE")
                                {
                                    df1.ColName = editClickField.DataTextField;
                                }
                            }


                            //创建列RDLC
                            CreateDBFNode(rowGrpNode, xmlDoc, df1.ColName, df1.GlobalFormat);

                            //整理水位显示列
                            if (df1 is CheckBoxFieldEx)
                            {
                                // Checkbox columns become image cells. The header width in its own
                                // units is passed along so that CreatecolNode2 can work out the
                                // left padding from it.
                                string tmpdf1 = df.HeaderStyle.Width.Value.ToString();

                                this.CreatecolNode2(ndColumns, xmlDoc, df1.ColName, df1.GlobalFormat, tmpdf1);
                            }
                            else
                            {
                                //数据列
                                this.CreatecolNode(ndColumns, xmlDoc, df1.ColName, df1.GlobalFormat);
                            }

                            //数据列名
                            this.CreateheadNode(ndColHead, xmlDoc, df1.ColName, df.HeaderText);

                            // The header width is divided by 37.8 and rounded to two decimals,
                            // then cut to four characters before cm is appended. For example, 100
                            // gives 2.65cm, 378 gives 10cm, and 400 gives 10.58, which is cut to
                            // 10.5cm.
                            string tmpwidth = Math.Round(df.HeaderStyle.Width.Value / 37.8, 2).ToString();

                            string widthCm = tmpwidth.Length >= 4 ? tmpwidth.Substring(0, 4) + "cm" : tmpwidth + "cm";

                            //创建数据格式列
                            this.CreatewideNode(ndColWide, xmlDoc, widthCm);

                            //调整商品店销、商品毛利、供应商综合毛利
                            if (_printModel.menuId == "5202" && df1.ColName == "avg_percent")
                            {
                                // Menu 5202's avg_percent column gets a literal ratio in the total
                                // row instead of a Sum expression. The ratio is the total of
                                // avg_amt over all rows divided by the total of sub_amt.
                                decimal tmpavg_amt = 0;
                                decimal tmpsub_amt = 0;
                                string tmpsuma_percent = "";

                                foreach (DataRow drw in _printModel.dtdata.Rows)
                                {
                                    tmpavg_amt = tmpavg_amt + SIString.TryDec(drw["avg_amt"].ToString());
                                    tmpsub_amt = tmpsub_amt + SIString.TryDec(drw["sub_amt"]);
                                }
                                // A zero denominator, including an empty table, shows 0.00%
                                // instead of dividing. As an example, avg_amt 30 and 20 over
                                // sub_amt 100 and 100 gives 0.25, which a 0.00% format renders as
                                // 25.00%.
                                if (tmpsub_amt == 0)
                                {
                                    tmpsuma_percent = "0.00%";
                                }
                                else
                                {
                                    tmpsuma_percent = (tmpavg_amt / tmpsub_amt).ToString(df1.GlobalFormatString);
                                }

                                // The ratio is passed as ready-made text. CreatesumcolNodeRate
                                // writes it straight into the cell's Value, so the report shows it
                                // as it is.
                                this.CreatesumcolNodeRate(ndColsum, xmlDoc, tmpsuma_percent, autonoCol.ToString(), GlobalFormatType.None);//此处非正规化
                            }
                            else
                            {
                                //是否启用合计行
                                if (df1.IsSum)
                                {
                                    // Summed columns get a Sum over their own field. Other columns
                                    // still get a blank total cell, which keeps the total row's
                                    // cell count in line with the other rows.
                                    this.CreatesumcolNode(ndColsum, xmlDoc, df1.ColName, autonoCol.ToString(), df1.GlobalFormat);
                                }
                                else
                                {
                                    this.CreatesumcolNode(ndColsum, xmlDoc, string.Empty, autonoCol.ToString(), df1.GlobalFormat);
                                }
                            }


                            // The counter advances only for columns that were actually emitted, so
                            // skipped fields leave no gap in the names.
                            autonoCol++;
                        }
                    }
                }
            }
        }
        #endregion

        // The prefix is the operator id followed by a timestamp down to milliseconds. The relative
        // name is resolved by Server.MapPath against the current request's path, and LoadExport
        // rebuilds the same string to load and delete the file.
        _prerpt = BasePage.GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        //保存创建的rdlc文件
        xmlDoc.Save(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
    }

    /// <summary>
    /// 创建字段列
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colType"></param>
    protected void CreateDBFNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        // Appends a Field entry that maps the report field name to the data column of the same
        // name, and adds a designer type hint derived from the format.
        XmlAttribute xmlAttr = null;
        System.Xml.XmlNode xmlNode, xmlTmpNode;

        // Creates the config node 
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("Field", xmlDoc.DocumentElement.NamespaceURI));

        xmlAttr = xmlDoc.CreateAttribute("Name");
        xmlAttr.Value = colName;
        xmlNode.Attributes.Append(xmlAttr);

        xmlTmpNode = xmlDoc.CreateElement("DataField", xmlDoc.DocumentElement.NamespaceURI);
        xmlTmpNode.InnerText = colName;
        xmlNode.AppendChild(xmlTmpNode);

        xmlTmpNode = xmlDoc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

        // Currency, number, price, percent and rate formats are all written as System.Int32. Date
        // and datetime are written as System.DateTime, and every other format as System.String.
        if (colType == GlobalFormatType.CURRENCY || colType == GlobalFormatType.Number || colType == GlobalFormatType.Price || colType == GlobalFormatType.Percent || colType == GlobalFormatType.Rate)
        {
            xmlTmpNode.InnerText = "System.Int32";
        }
        else if (colType == GlobalFormatType.DATE || colType == GlobalFormatType.DATETIME)
        {
            xmlTmpNode.InnerText = "System.DateTime";
        }
        else
        {
            xmlTmpNode.InnerText = "System.String";
        }
        xmlNode.AppendChild(xmlTmpNode);
    }

    /// <summary>
    /// 创建列宽
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colWidth"></param>
    protected void CreatewideNode(XmlNode parentNode, XmlDocument xmlDoc, string colWidth)
    {
        // Appends one TableColumn with the given width text, such as 1.25cm. Each call adds one
        // table column, so calls must match the number of cells added to each row.
        System.Xml.XmlNode xmlNode, xmlTmpNode;
        // Creates the config node 
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("TableColumn", xmlDoc.DocumentElement.NamespaceURI));

        //创建列宽
        xmlTmpNode = xmlDoc.CreateElement("Width", xmlDoc.DocumentElement.NamespaceURI);
        xmlTmpNode.InnerText = colWidth;
        xmlNode.AppendChild(xmlTmpNode);
    }

    /// <summary>
    /// 创建隐藏属性
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatehidNode(XmlNode parentNode, XmlDocument xmlDoc)
    {
        // Appends a Visibility element whose Hidden child is set to true under the given node.
        System.Xml.XmlNode xmlNode, xmlTmpNode;
        // Creates the config node 
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("Visibility", xmlDoc.DocumentElement.NamespaceURI));

        //创建隐藏属性
        xmlTmpNode = xmlDoc.CreateElement("Hidden", xmlDoc.DocumentElement.NamespaceURI);
        xmlTmpNode.InnerText = "true";
        xmlNode.AppendChild(xmlTmpNode);
    }


    /// <summary>
    /// 创建列头显示
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colValue"></param>
    protected void CreateheadNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, string colValue)
    {
        // Appends a bold, centred, bottom-aligned header cell. Its textbox is named head plus the
        // column name, so two columns with the same ColName would produce two textboxes with the
        // same name.
        XmlAttribute xmlAttr = null;
        System.Xml.XmlNode xmlNode;
        System.Xml.XmlNode xmlTmpNode, xmlTmpNode2;

        // Creates the config node 
        //创建列名
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        //创建列头ReportItems
        xmlTmpNode2 = xmlNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        xmlTmpNode = xmlTmpNode2.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        xmlAttr = xmlDoc.CreateAttribute("Name");
        xmlAttr.Value = "head" + colName;
        xmlTmpNode.Attributes.Append(xmlAttr);

        xmlTmpNode2 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        xmlTmpNode2.InnerText = "head" + colName;
        xmlTmpNode.AppendChild(xmlTmpNode2);

        xmlTmpNode2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        //创建列属性display
        System.Xml.XmlNode xmlNodedisplay = xmlDoc.CreateElement("BackgroundColor", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodedisplay.InnerText = "White";
        xmlTmpNode2.AppendChild(xmlNodedisplay);

        System.Xml.XmlNode xmlNodeBorderColor = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor2.InnerText = "Solid";
        xmlNodeBorderColor.AppendChild(xmlNodeBorderColor2);

        xmlTmpNode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeFontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeFontFamily.InnerText = "宋体";
        xmlTmpNode2.AppendChild(xmlNodeFontFamily);

        System.Xml.XmlNode xmlNodeBorderColor3 = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor3.InnerText = "700";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor3);

        System.Xml.XmlNode xmlNodeBorderColor4 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor4.InnerText = "Center";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor4);

        System.Xml.XmlNode xmlNodeBorderColor5 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor5.InnerText = "Bottom";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor5);

        System.Xml.XmlNode xmlNodeBorderColor6 = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor6.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor6);

        System.Xml.XmlNode xmlNodeBorderColor7 = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor7.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor7);

        System.Xml.XmlNode xmlNodeBorderColor8 = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor8.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor8);

        System.Xml.XmlNode xmlNodeBorderColor9 = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor9.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor9);

        xmlTmpNode.AppendChild(xmlTmpNode2);

        //可增长
        System.Xml.XmlNode xmlNodeCanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeCanGrow.InnerText = "true";
        xmlTmpNode.AppendChild(xmlNodeCanGrow);
        //列头名称
        System.Xml.XmlNode xmlNodeValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // The caption comes from the grid column's HeaderText. For the row-number column it is the
        // fixed label passed by CreatesubRdlc.
        xmlNodeValue.InnerText = colValue;
        xmlTmpNode.AppendChild(xmlNodeValue);
    }

    /// <summary>
    /// Appends a detail-row textbox named after the column. Date and numeric formats take their
    /// Format strings from BasePage.GVar, and the column type also sets the alignment.
    /// </summary>
    protected void CreatecolNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        XmlAttribute xmlAttr = null;
        System.Xml.XmlNode xmlNode;
        System.Xml.XmlNode xmlTmpNode, xmlTmpNode2;

        // Creates the config node 
        //创建列名
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        //创建列头ReportItems
        xmlTmpNode2 = xmlNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        xmlTmpNode = xmlTmpNode2.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));

        xmlAttr = xmlDoc.CreateAttribute("Name");
        xmlAttr.Value = colName;
        xmlTmpNode.Attributes.Append(xmlAttr);

        xmlTmpNode2 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        xmlTmpNode2.InnerText = colName;
        xmlTmpNode.AppendChild(xmlTmpNode2);

        xmlTmpNode2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor2.InnerText = "Solid";
        xmlNodeBorderColor.AppendChild(xmlNodeBorderColor2);

        xmlTmpNode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeFontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeFontFamily.InnerText = "宋体";
        xmlTmpNode2.AppendChild(xmlNodeFontFamily);

        // The row-number cell is centred here because the format block below is never added for
        // colRow.
        if (colName.Trim() == "colRow")
        {
            System.Xml.XmlNode xmlNodeBorderColor4 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            xmlNodeBorderColor4.InnerText = "Center";
            xmlTmpNode2.AppendChild(xmlNodeBorderColor4);
        }

        System.Xml.XmlNode xmlNodeBorderColor3;
        //创建列属性display
        System.Xml.XmlNode xmlNodedisplay = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        System.Xml.XmlNode xmlNodedisplay2 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);

        // The None format and any format not listed leave the Format text empty. The check below
        // then drops both Format and TextAlign, so these cells take the textbox's default
        // alignment.
        switch (colType)
        {
            case GlobalFormatType.DATE:
                xmlNodedisplay.InnerText = BasePage.GVar.DateFormat;
                xmlNodedisplay2.InnerText = "Center";
                break;
            case GlobalFormatType.DATETIME:
                xmlNodedisplay.InnerText = BasePage.GVar.DateTimeFormat;
                xmlNodedisplay2.InnerText = "Center";
                break;
            case GlobalFormatType.CURRENCY:
                xmlNodedisplay.InnerText = BasePage.GVar.AmountFormat;
                xmlNodedisplay2.InnerText = "Right";
                break;
            case GlobalFormatType.Percent:
                xmlNodedisplay.InnerText = "0.00%";
                xmlNodedisplay2.InnerText = "Right";
                break;
            case GlobalFormatType.Rate:
                xmlNodedisplay.InnerText = BasePage.GVar.RateFormat;
                xmlNodedisplay2.InnerText = "Right";
                break;
            case GlobalFormatType.Price:
                xmlNodedisplay.InnerText = BasePage.GVar.PriceFormat;
                xmlNodedisplay2.InnerText = "Right";
                break;
            case GlobalFormatType.Number:
                xmlNodedisplay.InnerText = BasePage.GVar.NumberFormat;
                xmlNodedisplay2.InnerText = "Right";
                break;
            case GlobalFormatType.None:
                xmlNodedisplay.InnerText = string.Empty;
                xmlNodedisplay2.InnerText = "Left";
                break;
            default:
                xmlNodedisplay.InnerText = string.Empty;
                xmlNodedisplay2.InnerText = "General";
                break;
        }

        //首行不需要添加格式
        if (!(xmlNodedisplay.InnerText == string.Empty) && colName.Trim() != "colRow")
        {
            // Format and alignment are added together. If the GVar format string for a type is
            // empty, that type's cells also lose their alignment.
            xmlTmpNode2.AppendChild(xmlNodedisplay);
            xmlTmpNode2.AppendChild(xmlNodedisplay2);
        }

        xmlNodeBorderColor3 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor3.InnerText = "Middle";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor3);

        xmlNodeBorderColor = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeBorderColor9 = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor9.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor9);

        System.Xml.XmlNode xmlNodeBorderColor10 = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor10.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor10);

        System.Xml.XmlNode xmlNodeBorderColor11 = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor11.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor11);

        xmlTmpNode.AppendChild(xmlTmpNode2);

        //可增长
        System.Xml.XmlNode xmlNodeCanGrow2 = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeCanGrow2.InnerText = "true";
        xmlTmpNode.AppendChild(xmlNodeCanGrow2);

        System.Xml.XmlNode xmlNodeValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // Data cells show their own field value. The row-number cell instead shows the row's
        // position within the subreport data, starting at 1.
        if (colName.Trim() != "colRow")
        {
            xmlNodeValue.InnerText = "=Fields!" + colName + ".Value";
        }
        else
        {
            xmlNodeValue.InnerText = "=RowNumber(Nothing)";
        }

        xmlTmpNode.AppendChild(xmlNodeValue);

    }


    /// <summary>
    /// 创建水位类型输出格式的列
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colType"></param>
    protected void CreatecolNode2(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType, string widthSize)
    {
        // Appends an image cell for a checkbox column instead of a textbox. The picture is chosen
        // row by row from the field's value.
        XmlAttribute xmlAttr = null;
        System.Xml.XmlNode xmlNode;
        System.Xml.XmlNode xmlTmpNode, xmlTmpNode2;

        // Creates the config node 
        //创建列名
        xmlNode = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        //创建列头ReportItems
        xmlTmpNode2 = xmlNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        xmlTmpNode = xmlTmpNode2.AppendChild(xmlDoc.CreateElement("Image", xmlDoc.DocumentElement.NamespaceURI));

        xmlAttr = xmlDoc.CreateAttribute("Name");
        xmlAttr.Value = colName;
        xmlTmpNode.Attributes.Append(xmlAttr);

        xmlTmpNode2 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        xmlTmpNode2.InnerText = colName;
        xmlTmpNode.AppendChild(xmlTmpNode2);


        System.Xml.XmlNode xmlNodeValue5 = xmlDoc.CreateElement("Source", xmlDoc.DocumentElement.NamespaceURI);
        // External source means the Value expression gives a file location. LoadExport enables
        // external images so the viewer will load them.
        xmlNodeValue5.InnerText = "External";
        xmlTmpNode.AppendChild(xmlNodeValue5);

        xmlTmpNode2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor2.InnerText = "Solid";
        xmlNodeBorderColor.AppendChild(xmlNodeBorderColor2);

        xmlTmpNode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeFontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeFontFamily.InnerText = "宋体";
        xmlTmpNode2.AppendChild(xmlNodeFontFamily);

        if (colName.Trim() == "colRow")
        {
            System.Xml.XmlNode xmlNodeBorderColor4 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            xmlNodeBorderColor4.InnerText = "Center";
            xmlTmpNode2.AppendChild(xmlNodeBorderColor4);
        }

        //创建列属性display
        System.Xml.XmlNode xmlNodedisplay = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
        System.Xml.XmlNode xmlNodedisplay2 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);

        //首行不需要添加格式
        if (!(xmlNodedisplay.InnerText == string.Empty) && colName.Trim() != "colRow")
        {
            xmlTmpNode2.AppendChild(xmlNodedisplay);
            xmlTmpNode2.AppendChild(xmlNodedisplay2);
        }

        string widhtsize = "";
        if (widthSize.Trim() != "")
        {
            double wdsize = Convert.ToDouble(widthSize) / 2 - 16;
            widhtsize = wdsize.ToString();
        }
        else
        {
            widhtsize = "20";
        }

        xmlNodeBorderColor = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor.InnerText = widhtsize + "pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeBorderColor9 = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor9.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor9);

        System.Xml.XmlNode xmlNodeBorderColor11 = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor11.InnerText = "2pt";
        xmlTmpNode2.AppendChild(xmlNodeBorderColor11);

        xmlTmpNode.AppendChild(xmlTmpNode2);


        System.Xml.XmlNode xmlNodeValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);

        // Rows whose field value equals the string "1" show checkbox.bmp; anything else, including
        // null, shows discheckbox.bmp. Both are given as file URLs built from the server's
        // physical Images folder path.
        xmlNodeValue.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"file:///" + Server.MapPath("~/Images/checkbox.bmp") + "\",\"file:///" + Server.MapPath("~/Images/discheckbox.bmp") + "\")";

        xmlTmpNode.AppendChild(xmlNodeValue);
    }

    /// <summary>
    /// 显示列合计
    /// </summary>
    /// <param name="parentnode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatesumcolNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        // Appends one total-row cell, which works in three ways. The name 合计 gives a centred
        // label; an empty name gives a blank cell; any other name gives a Sum over that field,
        // formatted by type.
        XmlAttribute xmlattr = null;
        System.Xml.XmlNode tmpNode;
        System.Xml.XmlNode tmpnode1;
        System.Xml.XmlNode tmpnode2;
        tmpNode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        tmpnode2 = tmpNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        tmpnode1 = tmpnode2.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));


        xmlattr = xmlDoc.CreateAttribute("Name");
        // Names combine sum, the column name and the position counter. For example, a summed
        // column qty at position 0 is named sumqty0, and a blank cell at position 3 is named sum3.
        xmlattr.Value = "sum" + colname + autono;
        tmpnode1.Attributes.Append(xmlattr);

        tmpnode2 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        tmpnode2.InnerText = "sum" + colname + autono;
        tmpnode1.AppendChild(tmpnode2);

        tmpnode2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor2.InnerText = "Solid";
        xmlNodeBorderColor.AppendChild(xmlNodeBorderColor2);

        tmpnode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeFontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeFontFamily.InnerText = "宋体";
        tmpnode2.AppendChild(xmlNodeFontFamily);

        System.Xml.XmlNode xmlNodeBorderColor7 = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor7.InnerText = "700";
        tmpnode2.AppendChild(xmlNodeBorderColor7);

        System.Xml.XmlNode xmlNodeBorderColor4;
        
        if (colname == "合计")
        {
            xmlNodeBorderColor4 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            xmlNodeBorderColor4.InnerText = "Center";
            tmpnode2.AppendChild(xmlNodeBorderColor4);
        }

        System.Xml.XmlNode xmlNodeBorderColor9;
        System.Xml.XmlNode xmlNodeBorderColor10;
        System.Xml.XmlNode xmlNodeBorderColor11;

        // Formatting applies only to real Sum cells. Label and blank cells get the bold style and
        // padding but no Format.
        if ((colname != "") && (colname != "合计"))
        {
            //创建列属性display
            xmlNodeBorderColor = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            xmlNodeBorderColor9 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            switch (colType)
            {
                case GlobalFormatType.DATE:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.DateFormat;
                    xmlNodeBorderColor9.InnerText = "Center";
                    break;
                case GlobalFormatType.DATETIME:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.DateTimeFormat;
                    xmlNodeBorderColor9.InnerText = "Center";
                    break;
                case GlobalFormatType.CURRENCY:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.AmountFormat;
                    xmlNodeBorderColor9.InnerText = "Right";
                    break;
                case GlobalFormatType.Percent:
                    xmlNodeBorderColor.InnerText = "0.00%";
                    xmlNodeBorderColor9.InnerText = "Right";
                    break;
                case GlobalFormatType.Rate:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.RateFormat;
                    xmlNodeBorderColor9.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.PriceFormat;
                    xmlNodeBorderColor9.InnerText = "Right";
                    break;
                case GlobalFormatType.Number:
                    xmlNodeBorderColor.InnerText = BasePage.GVar.NumberFormat;
                    xmlNodeBorderColor9.InnerText = "Right";
                    break;
                default:
                    xmlNodeBorderColor.InnerText = string.Empty;
                    xmlNodeBorderColor9.InnerText = "Left";
                    break;
            }

            // As in CreatecolNode, an empty format string removes both Format and TextAlign, so
            // the cell's alignment falls back to the default.
            if (xmlNodeBorderColor.InnerText != string.Empty)
            {
                tmpnode2.AppendChild(xmlNodeBorderColor);
                tmpnode2.AppendChild(xmlNodeBorderColor9);
            }
        }
        xmlNodeBorderColor10 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor10.InnerText = "Middle";
        tmpnode2.AppendChild(xmlNodeBorderColor10);

        xmlNodeBorderColor11 = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor11.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor11);

        System.Xml.XmlNode xmlNodeBorderColor12 = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor12.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor12);

        System.Xml.XmlNode xmlNodeBorderColor13 = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor13.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor13);

        System.Xml.XmlNode xmlNodeBorderColor14 = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor14.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor14);

        tmpnode1.AppendChild(tmpnode2);

        //可增长
        System.Xml.XmlNode xmlNodeCanGrow2 = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeCanGrow2.InnerText = "true";
        tmpnode1.AppendChild(xmlNodeCanGrow2);

        System.Xml.XmlNode xmlNodeValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // A blank name leaves the Value element empty, so the cell prints nothing. The label cell
        // prints the name followed by a colon.
        if (colname != "")
        {
            if (colname != "合计")
            {
                xmlNodeValue.InnerText = "=Sum(Fields!" + colname + ".Value)";
            }
            else
            {
                xmlNodeValue.InnerText = colname + ":";
            }
        }
        tmpnode1.AppendChild(xmlNodeValue);
    }


    /// <summary>
    /// 显示列合计
    /// </summary>
    /// <param name="parentnode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatesumcolNodeRate(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        // A version of the total cell that is always right-aligned and named sumavg_percent plus
        // the position. Its colname argument holds finished display text, not a field name.
        XmlAttribute xmlattr = null;
        System.Xml.XmlNode tmpNode;
        System.Xml.XmlNode tmpnode1;
        System.Xml.XmlNode tmpnode2;
        tmpNode = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));

        tmpnode2 = tmpNode.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        tmpnode1 = tmpnode2.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));


        xmlattr = xmlDoc.CreateAttribute("Name");
        xmlattr.Value = "sum" + "avg_percent" + autono;
        tmpnode1.Attributes.Append(xmlattr);

        tmpnode2 = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        tmpnode2.InnerText = "sum" + "avg_percent" + autono;
        tmpnode1.AppendChild(tmpnode2);

        tmpnode2 = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);

        System.Xml.XmlNode xmlNodeBorderColor2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor2.InnerText = "Solid";
        xmlNodeBorderColor.AppendChild(xmlNodeBorderColor2);

        tmpnode2.AppendChild(xmlNodeBorderColor);

        System.Xml.XmlNode xmlNodeFontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeFontFamily.InnerText = "宋体";
        tmpnode2.AppendChild(xmlNodeFontFamily);

        System.Xml.XmlNode xmlNodeBorderColor7 = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor7.InnerText = "700";
        tmpnode2.AppendChild(xmlNodeBorderColor7);

        System.Xml.XmlNode xmlNodeBorderColor4 = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor4.InnerText = "Right";
        tmpnode2.AppendChild(xmlNodeBorderColor4);


        System.Xml.XmlNode xmlNodeBorderColor10 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor10.InnerText = "Middle";
        tmpnode2.AppendChild(xmlNodeBorderColor10);

        System.Xml.XmlNode xmlNodeBorderColor11 = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor11.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor11);

        System.Xml.XmlNode xmlNodeBorderColor12 = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor12.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor12);

        System.Xml.XmlNode xmlNodeBorderColor13 = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor13.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor13);

        System.Xml.XmlNode xmlNodeBorderColor14 = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeBorderColor14.InnerText = "2pt";
        tmpnode2.AppendChild(xmlNodeBorderColor14);

        tmpnode1.AppendChild(tmpnode2);

        //可增长
        System.Xml.XmlNode xmlNodeCanGrow2 = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        xmlNodeCanGrow2.InnerText = "true";
        tmpnode1.AppendChild(xmlNodeCanGrow2);

        System.Xml.XmlNode xmlNodeValue = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        if (colname != "")
        {
            // The text passed in is written as the cell value with no expression. An empty string
            // leaves the cell blank.
            xmlNodeValue.InnerText = colname;
        }
        tmpnode1.AppendChild(xmlNodeValue);
    }

    /// <summary>
    /// 打印数据转换
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
    {
        // LoadExport hooks this handler to the viewer's subreport processing. It supplies the
        // generated subreport's data under the name ReportDB, which has to match the dataset name
        // in CommRdlc.rdlc.
        System.Collections.ObjectModel.Collection<ReportDataSource> RSSCOllection = e.DataSources;
        DataTable dtdata = _printModel.dtdata;
        object objdata = _printModel.objdata;

        // The DataTable takes priority over objdata. If both are null, no source is added, and the
        // subreport has no data for ReportDB.
        if (dtdata != null)
        {
            ReportDataSource rsstpc = new ReportDataSource("ReportDB", dtdata);
            RSSCOllection.Add(rsstpc);
        }
        else if (objdata != null)
        {
            ReportDataSource rsstsc = new ReportDataSource("ReportDB", objdata);
            RSSCOllection.Add(rsstsc);
        }
    }

    protected void rdlcType_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
