/*
 * Builds a printable and exportable report with the Microsoft ReportViewer local-report engine
 * from a CommReport model kept in session under "pintQryData". LoadExport reads that model and has
 * CreatesubRdlc copy the CommRdlc.rdlc template, giving its table one field, detail cell, header
 * cell, width and total cell per printable column. The copy is saved as a temporary file, loaded
 * as subreport "CommRdlc" inside the main template chosen by ReportName, and then deleted.
 * SubreportProcessingEventHandler feeds the model's data to that subreport as "ReportDB", and
 * saveRptAs renders the loaded report to bytes. The Create*Node helpers each append one RDLC XML
 * fragment under a parent node they are given.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Xml;
using System.Data;

using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.MODEL;
/// <summary>
/// 报表打印显示
/// </summary>
public class BaseExport : Page
{
    /// <summary>
    /// 打印预览
    /// </summary>
    private CommReport _printModel;
    /// <summary>
    /// 打印标题
    /// </summary>
    public string ReportName { get; set; }
    /// <summary>
    /// 是否有sheet表
    /// </summary>
    public string sheetflg { get; set; }
    protected decimal? _totalValue = null;
    /// <summary>
    /// File-name prefix for the temporary subreport. CreatesubRdlc sets it to the operator id plus
    /// a millisecond timestamp, and LoadExport reads it back to open and delete that file, so
    /// CreatesubRdlc must run first.
    /// </summary>
    protected string _prerpt = string.Empty;
    EVMETOR.ISHOP4.BLL.SYSMenuBll _menuBll = new EVMETOR.ISHOP4.BLL.SYSMenuBll();

    /// <summary>
    /// Table id that LoadExport passes to GetPrintSet when it looks up the saved print title. It
    /// stays "1" unless the string constructor supplies another value.
    /// </summary>
    String TableID = "1";//每个页面都会用到的参数
    /// <summary>
    /// Viewer owned by this instance. LoadExport configures it and saveRptAs renders from it, so
    /// both must be called on the same object.
    /// </summary>
    public ReportViewer ReportViewer1 = new ReportViewer();
    public BaseExport()
    {
    }
    /// <summary>
    /// Sets the table id that LoadExport uses for the print-settings lookup, in place of the
    /// default "1".
    /// </summary>
    public BaseExport(string _tableId)
    {
        this.TableID = _tableId;
    }
    /// <summary>
    /// 加载报表数据、报表样式
    /// </summary>
    /// <returns>无返回值</returns>
    public void LoadExport()
    {
        // The session entry must hold a CommReport. If it is missing or of another type, the cast
        // yields null and the first member access inside CreatesubRdlc throws.
        this._printModel = Session["pintQryData"] as CommReport;

        // This must come before the templates are loaded below. It writes the temporary subreport
        // file and sets _prerpt, and the subreport path below is built from _prerpt.
        CreatesubRdlc();
        // Export buttons show only when the user's grant row for this menu has grant6 equal to "1"
        // after trimming. A missing grant row hides them.
        DataRow drGrant = BasePage.GetUserGrant(this._printModel.menuId);
        if (drGrant != null)
        {
            if (drGrant["grant6"].ToString().Trim() == "1")
            {
                this.ReportViewer1.ShowExportControls = true;
            }
            else
            {
                this.ReportViewer1.ShowExportControls = false;
            }
        }
        else
        {
            this.ReportViewer1.ShowExportControls = false;
        }
        //超级管理员特权
        if (BasePage.GVar.OperId == "1001")
        {
            this.ReportViewer1.ShowExportControls = true;
        }
        // Clears the viewer's report state before the definitions below are loaded into it.
        this.ReportViewer1.Reset();

        StreamReader rdlcReportXml = null;
        // ReportName must be set beforehand, because Trim on a null name throws. "BasicCode" and
        // "Rpt" share BasicCode.rdlc. Any other name maps to ~/RdlcDoc/<ReportName>.rdlc, e.g.
        // "Sale" opens ~/RdlcDoc/Sale.rdlc.
        if (ReportName.Trim() == "BasicCode" || ReportName.Trim() == "Rpt")//BasicCode
        {
            rdlcReportXml = new StreamReader(Server.MapPath("~/RdlcDoc/BasicCode.rdlc"));//报表模版
        }
        else
        {
            rdlcReportXml = new StreamReader(Server.MapPath("~/RdlcDoc/" + ReportName + ".rdlc"));//报表模版
        }
        // Closing the reader right after this call releases the template file once its definition
        // has been loaded.
        this.ReportViewer1.LocalReport.LoadReportDefinition(rdlcReportXml);
        rdlcReportXml.Close();

        // Opens the file that CreatesubRdlc just saved. The path must be built from the same
        // _prerpt and menuId, e.g. operator 2001 and menu 4309 give
        // "2001<timestamp>4309CommRdlc.rdlc", resolved relative to the current request's folder.
        StreamReader CommRdlcReportXml = new StreamReader(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));
        this.ReportViewer1.LocalReport.EnableExternalImages = true;//启用图片

        // The main template must contain a subreport that refers to "CommRdlc" for this definition
        // to be used.
        this.ReportViewer1.LocalReport.LoadSubreportDefinition("CommRdlc", CommRdlcReportXml);//加载子报表
        CommRdlcReportXml.Close();
        // The subreport gets its data only through this event, which the engine raises each time
        // it processes the subreport.
        this.ReportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportProcessingEventHandler);

        // The main report gets no data sources of its own; only the subreport is fed, through the
        // handler above.
        this.ReportViewer1.LocalReport.DataSources.Clear();

        //---------------------报表标题修改

        ReportParameter[] parameters = _printModel.rptParam;
        var ReportColumns = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();
        string tableidEx = "1";

        tableidEx = TableID;//页面赋值，解决打印树问题
        // Returns the saved print settings for this menu, operator and table. Only the first row's
        // title_text is used.
        DataTable setTb = ReportColumns.GetPrintSet(_printModel.menuId, BasePage.GVar.OperId, "", tableidEx);
        if (setTb != null && setTb.Rows.Count > 0)
        {
            // When a non-empty saved title exists, it replaces the first value of the parameter
            // named print_title. An empty saved title keeps the model's own title. The loop stops
            // at the first print_title match, whether or not it replaced anything.
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].Name.Trim() == "print_title")
                {
                    if (setTb.Rows[0]["title_text"].ToString().Trim() != "")
                    {
                        parameters[i].Values[0] = setTb.Rows[0]["title_text"].ToString();
                    }
                    break;
                }
            }
        }
        //---------------------
        this.ReportViewer1.LocalReport.SetParameters(parameters);
        this.ReportViewer1.LocalReport.Refresh();

        // The subreport definition was already loaded from the temporary file, so the file is
        // removed here. An exception earlier in this method leaves the file on disk.
        File.Delete(Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));

        // Default export file name: the menu name, an underscore, and the current-culture short
        // date with hyphens removed. Cultures whose short date uses other separators keep those
        // separators in the name.
        this.ReportViewer1.LocalReport.DisplayName = EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(_printModel.menuId) + "_" + DateTime.Now.ToShortDateString().Replace("-", "");
    }
    /// <summary>
    /// 另存为操作
    /// </summary>
    /// <param name="srptType">格式化类型Pdf,Excel</param>
    public byte[] saveRptAs(string srptType)
    {
        Warning[] warnings;
        String[] streamids;
        String mimeType, enCoding, extension;
        // srptType goes straight to LocalReport.Render as the format name, e.g. "PDF" or "Excel".
        // Passing null device info uses the renderer defaults. The MIME type, extension, stream
        // ids and warnings are discarded, so the caller must derive the file type from srptType.
        // LoadExport must have run on this instance first.
        byte[] bytes = this.ReportViewer1.LocalReport.Render(srptType, null, out mimeType, out enCoding, out extension, out streamids, out warnings);
        return bytes;
    }

    /// <summary>
    /// 动态创建子报表
    /// </summary>
    protected void CreatesubRdlc()
    {

        // Each call starts from the shared ~/RdlcDoc/CommRdlc.rdlc template, which this method
        // only reads. The customised copy is saved under a per-call name at the end.
        XmlDocument SubxmlDoc = new XmlDocument();
        SubxmlDoc.Load(this.Server.MapPath("~/RdlcDoc/CommRdlc.rdlc"));
        //====设置标题栏隐藏

        XmlNode hpageHeaders = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(11).ChildNodes.Item(0).ChildNodes.Item(0);
        // Every node path in this method indexes children by position, so it depends on the
        // template's exact element order. Adding, removing or reordering elements in CommRdlc.rdlc
        // moves these paths onto other nodes. This node is emptied and then receives one Field
        // element per printed column from CreateDBFNode.
        hpageHeaders.RemoveAll();

        //======创建序号列
        XmlNode colsrow = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        // The detail row is emptied and the row-number cell is added first, so it sits in column
        // one.
        colsrow.RemoveAll();
        CreatecolNode(colsrow, SubxmlDoc, "colRow", GlobalFormatType.Text);
        // The header row gets a matching first cell titled 行号, which keeps header and detail
        // columns aligned.
        XmlNode headrow = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(6).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        headrow.RemoveAll();
        CreateheadNode(headrow, SubxmlDoc, "headrow", "行号");
        // Column-width list. The row-number column is fixed at 1.25cm, and each data column later
        // appends its own width in the same order as its cells.
        XmlNode sWidth = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(7);
        sWidth.RemoveAll();
        CreatewideNode(sWidth, SubxmlDoc, "1.25cm");
        // Total row. Its first cell holds the "合计:" label under the row-number column. Later, each
        // data column appends exactly one total cell, even when it has nothing to sum, so the row
        // keeps one cell per column.
        XmlNode sumrow = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(0);
        sumrow.RemoveAll();
        CreatesumcolNode(sumrow, SubxmlDoc, "合计", "0", GlobalFormatType.Text);

        // IsSum becomes true if any IDataField in the list has IsSum set. This counts every such
        // field, including ones the column loop below leaves out.
        bool IsSum = false;
        foreach (DataControlField df in _printModel.listDf)
        {
            // Fields that do not implement IDataField are ignored here and in the column loop.
            IDataField iDataField = df as IDataField;
            if (iDataField != null)
            {
                if (iDataField.IsSum)
                {
                    IsSum = true;
                    break;
                }
            }
        }
        // A text node on the total row's path is set to "false" when some field has IsSum and to
        // "true" when none does.
        XmlNode hpageFooter = SubxmlDoc.ChildNodes.Item(1).ChildNodes.Item(14).ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).ChildNodes.Item(0).ChildNodes.Item(0).ChildNodes.Item(1).ChildNodes.Item(0);
        if (IsSum)
        {
            hpageFooter.InnerText = "false";
        }
        else
        {
            hpageFooter.InnerText = "true";
        }

        //--------创建数据列
        int autoID = 0;
        // autoID counts emitted data columns, starting at 0, and is appended to total-cell names
        // so each textbox name is unique. For example, the third printed column's total is named
        // "sum<col>2", or "sum2" when it has no sum.
        foreach (DataControlField df in _printModel.listDf)
        {
            IDataField mDf = df as IDataField;
            if (mDf != null)
            {
                if (!string.IsNullOrEmpty(mDf.ColName))
                {
                    // Fields with ColFlag 1 are skipped entirely and produce no column.
                    if (mDf.ColFlag != 1)
                    {
                        // For every operator except 1001, price columns are hidden by position in
                        // PriceRight: index 0 sale price, 1 purchase price, 2 cost, 3 average
                        // purchase, 4 counter price, 5 average member price. Any character other
                        // than "1" hides the column. PriceRight must be long enough for the index
                        // checked. PrtVisible is set on the field object in the session list, so
                        // the change stays on that object.
                        if (!BasePage.GVar.OperId.Trim().Equals("1001"))
                        //若请求报表的操作员是管理员则不控制打印权限
                        {
                            //判断单价权限
                            switch (mDf.PriceGrant)
                            {
                                case PriceGrantType.SaleUnitPrice: //售价
                                    if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                                case PriceGrantType.BuyUnitPrice: //进价
                                    if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                                case PriceGrantType.CostPrice: //成本
                                    if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                                case PriceGrantType.AvgBuyPrice://平均进价
                                    if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                                case PriceGrantType.MarketPrice://专柜价
                                    if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                                case PriceGrantType.AvgMemPrice://平均会员价
                                    if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1")) mDf.PrtVisible = false;
                                    break;
                            }
                        }
                        // Only fields still visible after the price check produce columns. chkCol,
                        // ColFlag 3 and checkbox fields with ColFlag 2 are also left out, and none
                        // of these increment autoID.
                        if (mDf.PrtVisible == true)
                        {
                            if (mDf.ColName != "chkCol")
                                if (mDf.ColFlag != 3)
                                {
                                    //暂时处理checkboxfield
                                    if (mDf is CheckBoxFieldEx == false || (mDf as CheckBoxFieldEx).ColFlag != 2)
                                    {
                                        if (df is EditClickReadonlyCellField)
                                        {
                                            // For these two columns the bound name is swapped for
                                            // DataTextField, so the report shows the text column.
                                            // The new ColName is written to the field object
                                            // itself, so later exports from the same session
                                            // already see it.
                                            if (mDf.ColName.ToUpper() == "COLOR_CODE" || mDf.ColName.ToUpper() == "SIZE_CODE")//颜色和尺码是名称不是编号
                                            {
                                                mDf.ColName = (df as EditClickReadonlyCellField).DataTextField;
                                            }
                                        }
                                        // Each printed column adds, in order, a dataset field, a
                                        // detail cell, a header cell, a width and one total cell.
                                        // Keeping these five in step is what keeps the table's
                                        // columns aligned.
                                        CreateDBFNode(hpageHeaders, SubxmlDoc, mDf.ColName, mDf.GlobalFormat);


                                        //列
                                        string width;
                                        // Checkbox columns render as images. They receive the
                                        // header width as text, which CreatecolNode2 turns into
                                        // left padding.
                                        if (mDf is CheckBoxFieldEx)
                                        {
                                            // For example, a header width of 60 is passed as "60".
                                            // The variable is reassigned below before it is used
                                            // as the column width.
                                            double headStyleWidth = df.HeaderStyle.Width.Value;
                                            width = headStyleWidth.ToString();
                                            CreatecolNode2(colsrow, SubxmlDoc, mDf.ColName, mDf.GlobalFormat, width);
                                        }
                                        else
                                        {
                                            CreatecolNode(colsrow, SubxmlDoc, mDf.ColName, mDf.GlobalFormat);
                                        }
                                        //表头
                                        CreateheadNode(headrow, SubxmlDoc, mDf.ColName, df.HeaderText);
                                        //列宽
                                        width = Math.Round(df.HeaderStyle.Width.Value / 37.8, 2).ToString();

                                        CreatewideNode(sWidth, SubxmlDoc, (width.Length >= 4 ? width.Substring(0, 4) : width) + "cm");
                                        // Five menu and column pairs get a ratio total instead of
                                        // a Sum expression: the total of one field over the total
                                        // of another across all rows of dtdata, formatted with the
                                        // field's GlobalFormatString. Here menu 4309 uses
                                        // profit_amt over sale_money. For example, totals 25 and
                                        // 100 with format "0.00%" give "25.00%". A zero
                                        // denominator gives "0.00%". The result is fixed text
                                        // computed once here.
                                        if (_printModel.menuId == "4309" && mDf.ColName == "avg_percent")
                                        {
                                            decimal profitAmt = new decimal(0);
                                            decimal saleMoney = new decimal(0);
                                            string straverprofit = "";
                                            // dtdata must be non-null for these menus, because the
                                            // loop reads it directly.
                                            foreach (DataRow dr in _printModel.dtdata.Rows)
                                            {
                                                profitAmt += dr["profit_amt"].ToString().TryDec();
                                                saleMoney += dr["sale_money"].TryDec();
                                            }
                                            if (saleMoney == new decimal(0))
                                            {
                                                straverprofit = "0.00%";
                                            }
                                            else
                                            {
                                                // Decimal division keeps the ratio exact before
                                                // formatting. The format string decides whether it
                                                // prints as a percentage.
                                                string avgprofit = (profitAmt / saleMoney).ToString(mDf.GlobalFormatString);
                                                straverprofit = avgprofit.ToString();
                                            }

                                            CreatesumcolNodeRate(sumrow, SubxmlDoc, straverprofit, autoID.ToString(), GlobalFormatType.Text);
                                        }
                                        else if (_printModel.menuId == "C204" && mDf.ColName == "avg_rate")
                                        {
                                            decimal profitAmt = new decimal(0);
                                            decimal saleAmt = new decimal(0);
                                            string straverrate = "";
                                            foreach (DataRow dr in _printModel.dtdata.Rows)
                                            {
                                                profitAmt += dr["avg_profit_amt"].ToString().TryDec();
                                                saleAmt += dr["so_amt"].TryDec();
                                            }
                                            if (saleAmt == new decimal(0))
                                            {
                                                straverrate = "0.00%";
                                            }
                                            else
                                            {
                                                string avgrate = (profitAmt / saleAmt).ToString(mDf.GlobalFormatString);
                                                straverrate = avgrate.ToString();
                                            }
                                            CreatesumcolNodeRate(sumrow, SubxmlDoc, straverrate, autoID.ToString(), GlobalFormatType.Text);
                                        }
                                        else if (_printModel.menuId == "C501" && mDf.ColName == "avg_rate")//门店商品销售统计表
                                        {
                                            decimal profitAmt = new decimal(0);
                                            decimal saleMoney = new decimal(0);
                                            string straverprofit = "";
                                            foreach (DataRow dr in _printModel.dtdata.Rows)
                                            {
                                                profitAmt += dr["avg_profit_amt"].ToString().TryDec();
                                                saleMoney += dr["sale_amt"].TryDec();
                                            }
                                            if (saleMoney == new decimal(0))
                                            {
                                                straverprofit = "0.00%";
                                            }
                                            else
                                            {
                                                string avgprofit = (profitAmt / saleMoney).ToString(mDf.GlobalFormatString);
                                                straverprofit = avgprofit.ToString();
                                            }
                                            CreatesumcolNodeRate(sumrow, SubxmlDoc, straverprofit, autoID.ToString(), GlobalFormatType.Text);
                                        }
                                        else if (_printModel.menuId == "C205" && mDf.ColName == "avg_rate")
                                        {
                                            decimal profitAmt = new decimal(0);
                                            decimal saleAmt = new decimal(0);
                                            string straverrate = "";
                                            foreach (DataRow dr in _printModel.dtdata.Rows)
                                            {
                                                profitAmt += dr["avg_profitamt"].ToString().TryDec();
                                                saleAmt += dr["sale_amt"].TryDec();
                                            }
                                            if (saleAmt == new decimal(0))
                                            {
                                                straverrate = "0.00%";
                                            }
                                            else
                                            {
                                                string avgrate = (profitAmt / saleAmt).ToString(mDf.GlobalFormatString);
                                                straverrate = avgrate.ToString();
                                            }
                                            CreatesumcolNodeRate(sumrow, SubxmlDoc, straverrate, autoID.ToString(), GlobalFormatType.Text);
                                        }
                                        else if (_printModel.menuId == "C211" && mDf.ColName == "avg_rate")
                                        {
                                            decimal profitAmt = new decimal(0);
                                            decimal saleAmt = new decimal(0);
                                            string straverrate = "";

                                            foreach (DataRow dr in _printModel.dtdata.Rows)
                                            {
                                                profitAmt += dr["avg_profit_amt"].ToString().TryDec();
                                                saleAmt += dr["sale_amt"].TryDec();
                                            }
                                            if (saleAmt == new decimal(0))
                                            {
                                                straverrate = "0.00%";
                                            }
                                            else
                                            {
                                                string avgrate = (profitAmt / saleAmt).ToString(mDf.GlobalFormatString);
                                                straverrate = avgrate.ToString();
                                            }
                                            CreatesumcolNodeRate(sumrow, SubxmlDoc, straverrate, autoID.ToString(), GlobalFormatType.Text);
                                        }
                                        else if (mDf.IsSum)
                                        {
                                            //求和
                                            CreatesumcolNode(sumrow, SubxmlDoc, mDf.ColName, autoID.ToString(), mDf.GlobalFormat);
                                        }
                                        else //兼容行序号
                                        {
                                            // An empty colname makes CreatesumcolNode emit a cell
                                            // with no Value text and no format, named "sum" plus
                                            // autoID.
                                            CreatesumcolNode(sumrow, SubxmlDoc, string.Empty, autoID.ToString(), mDf.GlobalFormat);
                                        }
                                        // Incremented only for emitted columns, after this
                                        // column's total cell has been named.
                                        autoID++;
                                    }
                                }
                        }
                    }
                }
            }
        }


        // The operator id plus a timestamp down to milliseconds names this copy. Two requests
        // share a name only if the same operator starts both in the same millisecond.
        _prerpt = BasePage.GVar.OperId + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        // This is a relative path, so MapPath resolves it against the current request's folder.
        // LoadExport resolves it the same way to read and delete the file.
        SubxmlDoc.Save(this.Server.MapPath(_prerpt + _printModel.menuId + "CommRdlc.rdlc"));//保存xml
    }
    /// <summary>
    /// 创建报表字段
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colType"></param>
    protected void CreateDBFNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {

        XmlAttribute xmlAttribute = null;
        // Appends a Field named after the column and bound to the data column of the same name, in
        // the report's default namespace. The type hint uses the designer namespace.
        XmlNode Nodefield = parentNode.AppendChild(xmlDoc.CreateElement("Field", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = colName;
        Nodefield.Attributes.Append(xmlAttribute);
        XmlNode DataField = xmlDoc.CreateElement("DataField", xmlDoc.DocumentElement.NamespaceURI);
        DataField.InnerText = colName;
        Nodefield.AppendChild(DataField);
        XmlNode TypeName = xmlDoc.CreateElement("rd", "TypeName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        // Amount, Price, Number, Percent and Rate map to "System.Int32", Date and DateTime map to
        // "System.DateTime", and every other format maps to "System.String".
        if (colType == GlobalFormatType.Amount || colType == GlobalFormatType.Price || colType == GlobalFormatType.Number || colType == GlobalFormatType.Percent || colType == GlobalFormatType.Rate)
        {
            TypeName.InnerText = "System.Int32";
        }
        else if (colType == GlobalFormatType.Date || colType == GlobalFormatType.DateTime)
        {
            TypeName.InnerText = "System.DateTime";
        }
        else
        {
            TypeName.InnerText = "System.String";
        }
        Nodefield.AppendChild(TypeName);
    }
    /// <summary>
    /// 创建列宽
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colWidth"></param>
    protected void CreatewideNode(XmlNode parentNode, XmlDocument xmlDoc, string colWidth)
    {
        // Appends one TableColumn with the given width string. The string carries its own unit,
        // e.g. "2.65cm". Callers append these in column order to match the cells.
        XmlNode Node = parentNode.AppendChild(xmlDoc.CreateElement("TableColumn", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode WidthDocData = xmlDoc.CreateElement("Width", xmlDoc.DocumentElement.NamespaceURI);
        WidthDocData.InnerText = colWidth;
        Node.AppendChild(WidthDocData);
    }
    /// <summary>
    /// 创建Hide行
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    protected void CreatehidNode(XmlNode parentNode, XmlDocument xmlDoc)
    {
        XmlNode NodeVisibility = parentNode.AppendChild(xmlDoc.CreateElement("Visibility", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode Hidden = xmlDoc.CreateElement("Hidden", xmlDoc.DocumentElement.NamespaceURI);
        Hidden.InnerText = "true";
        NodeVisibility.AppendChild(Hidden);
    }
    /// <summary>
    /// 创建列头
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    /// <param name="colValue"></param>
    protected void CreateheadNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, string colValue)
    {
        XmlAttribute xmlAttribute = null;

        // Builds one header cell whose textbox is named "head" plus the column name, e.g. colName
        // "qty" gives "headqty". Names stay unique only as long as column names are.
        XmlNode headDocData = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode reportitems = headDocData.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textBox = reportitems.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = "head" + colName;
        textBox.Attributes.Append(xmlAttribute);
        XmlNode Default = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        Default.InnerText = "head" + colName;
        textBox.AppendChild(Default);
        XmlNode Style = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode BackgroundColor = xmlDoc.CreateElement("BackgroundColor", xmlDoc.DocumentElement.NamespaceURI);
        BackgroundColor.InnerText = "White";//背景色
        Style.AppendChild(BackgroundColor);
        XmlNode BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default2.InnerText = "Solid";
        BorderStyle.AppendChild(Default2);
        Style.AppendChild(BorderStyle);
        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        Style.AppendChild(FontFamily);
        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";//粗体
        Style.AppendChild(FontWeight);
        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        TextAlign.InnerText = "Center";
        Style.AppendChild(TextAlign);
        XmlNode VerticalAlign = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        VerticalAlign.InnerText = "Bottom";
        Style.AppendChild(VerticalAlign);
        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        Style.AppendChild(PaddingLeft);
        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        Style.AppendChild(PaddingRight);
        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        Style.AppendChild(PaddingTop);
        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        Style.AppendChild(PaddingBottom);
        textBox.AppendChild(Style);
        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textBox.AppendChild(CanGrow);
        XmlNode Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // colValue is placed as literal header text. The report engine reads a value that starts
        // with "=" as an expression.
        Value.InnerText = colValue;
        textBox.AppendChild(Value);

    }
    /// <summary>
    /// 创建数据列
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    protected void CreatecolNode(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType)
    {
        XmlAttribute xmlAttribute = null;

        // Builds one detail cell. The textbox Name is the column name itself, so column names must
        // be unique within the report.
        XmlNode coldocData = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode reportitemsX = coldocData.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textBoxX = reportitemsX.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = colName;
        textBoxX.Attributes.Append(xmlAttribute);
        XmlNode DefaultX = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        DefaultX.InnerText = colName;
        textBoxX.AppendChild(DefaultX);

        XmlNode StyleX = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode BorderStyleX = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode DefaultX2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        DefaultX2.InnerText = "Solid";
        BorderStyleX.AppendChild(DefaultX2);
        StyleX.AppendChild(BorderStyleX);

        XmlNode FontFamilyX = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamilyX.InnerText = "宋体";
        StyleX.AppendChild(FontFamilyX);


        // The row-number cell ("colRow") is centred and later gets no Format node.
        if (colName.Trim() == "colRow")
        {
            XmlNode TextAlignX = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlignX.InnerText = "Center";
            StyleX.AppendChild(TextAlignX);
        }

        XmlNode _Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);//格式化
        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        // The format string and alignment come from the column's format type. Percent is fixed at
        // "0.00%"; the others use the user's GVar formats.
        switch (colType)
        {
            case GlobalFormatType.Text:
                _Format.InnerText = string.Empty;
                TextAlign.InnerText = "Left";
                break;
            case GlobalFormatType.Date:
                _Format.InnerText = BasePage.GVar.DateFormat;
                TextAlign.InnerText = "Center";
                break;
            case GlobalFormatType.DateTime:
                _Format.InnerText = BasePage.GVar.DateTimeFormat;
                TextAlign.InnerText = "Center";
                break;
            case GlobalFormatType.Amount:
                _Format.InnerText = BasePage.GVar.AmountFormat;
                TextAlign.InnerText = "Right";
                break;
            case GlobalFormatType.Percent:
                _Format.InnerText = "0.00%";
                TextAlign.InnerText = "Right";
                break;
            case GlobalFormatType.Rate:
                _Format.InnerText = BasePage.GVar.RateFormat;
                TextAlign.InnerText = "Right";
                break;
            case GlobalFormatType.Price:
                _Format.InnerText = BasePage.GVar.PriceFormat;
                TextAlign.InnerText = "Right";
                break;
            case GlobalFormatType.Number:
                _Format.InnerText = BasePage.GVar.NumberFormat;
                TextAlign.InnerText = "Right";
                break;
            default:
                _Format.InnerText = string.Empty;
                TextAlign.InnerText = "General";
                break;
        }
        // Format and alignment are added only when a format string exists. Text columns and
        // unlisted types therefore get neither node and keep the textbox's default alignment.
        if (_Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {
            StyleX.AppendChild(_Format);
            StyleX.AppendChild(TextAlign);
        }

        XmlNode Node1 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        Node1.InnerText = "Middle";
        StyleX.AppendChild(Node1);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        StyleX.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        StyleX.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        StyleX.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        StyleX.AppendChild(PaddingBottom);
        textBoxX.AppendChild(StyleX);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textBoxX.AppendChild(CanGrow);
        XmlNode Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // Data cells bind to =Fields!<name>.Value, which matches the Field added by CreateDBFNode.
        // The row-number cell uses RowNumber(Nothing), which counts rows across the whole dataset.
        if (colName.Trim() != "colRow")
        {
            Value.InnerText = "=Fields!" + colName + ".Value";
        }
        else
        {
            Value.InnerText = "=RowNumber(Nothing)";
        }
        textBoxX.AppendChild(Value);
    }
    /// <summary>
    /// 创建图片数据列（复选框）
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="xmlDoc"></param>
    /// <param name="colName"></param>
    protected void CreatecolNode2(XmlNode parentNode, XmlDocument xmlDoc, string colName, GlobalFormatType colType, string widthSize)
    {
        XmlAttribute xmlAttribute = null;

        // Builds a detail cell that holds an external Image instead of a textbox. It relies on
        // EnableExternalImages, which LoadExport turns on.
        XmlNode coldocData = parentNode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode reportitemsX = coldocData.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode picture = reportitemsX.AppendChild(xmlDoc.CreateElement("Image", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = colName;
        picture.Attributes.Append(xmlAttribute);
        XmlNode DefaultX = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        DefaultX.InnerText = colName;
        picture.AppendChild(DefaultX);

        XmlNode Source = xmlDoc.CreateElement("Source", xmlDoc.DocumentElement.NamespaceURI);
        Source.InnerText = "External";
        picture.AppendChild(Source);

        XmlNode StyleX = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode BorderStyleX = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode DefaultX2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        DefaultX2.InnerText = "Solid";
        BorderStyleX.AppendChild(DefaultX2);
        StyleX.AppendChild(BorderStyleX);

        XmlNode FontFamilyX = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamilyX.InnerText = "宋体";
        StyleX.AppendChild(FontFamilyX);


        if (colName.Trim() == "colRow")
        {
            XmlNode TextAlignX = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlignX.InnerText = "Center";
            StyleX.AppendChild(TextAlignX);
        }


        XmlNode _Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);//格式化
        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        if (_Format.InnerText != string.Empty && colName.Trim() != "colRow")
        {
            StyleX.AppendChild(_Format);
            StyleX.AppendChild(TextAlign);
        }

        string widthsize = "";
        if (widthSize.Trim() != "")
        {
            double res = Convert.ToDouble(widthSize) / 2 - 16;
            widthsize = res.ToString();
        }
        else
        {
            widthsize = "20";
        }
        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = widthsize + "pt";
        StyleX.AppendChild(PaddingLeft);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        StyleX.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        StyleX.AppendChild(PaddingBottom);
        picture.AppendChild(StyleX);

        XmlNode Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        Value.InnerText = "=IIf(Fields!" + colName + ".Value=\"1\",\"file:///" + Server.MapPath("~/Images/checkbox.bmp") + "\",\"file:///" + Server.MapPath("~/Images/discheckbox.bmp") + "\")";
        picture.AppendChild(Value);
    }
    /// <summary>
    /// 创建和数列
    /// </summary>
    /// <param name="parentnode">合计行</param>
    /// <param name="xmlDoc">报表文档</param>
    /// <param name="colname">列名</param>
    protected void CreatesumcolNode(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        XmlAttribute xmlAttribute = null;

        // Builds one total-row cell named "sum" + colname + autono. For example, ("amt", "2")
        // gives "sumamt2", and the label call ("合计", "0") gives "sum合计0".
        XmlNode coldocData = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode reportitems = coldocData.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textBox = reportitems.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = "sum" + colname + autono;
        textBox.Attributes.Append(xmlAttribute);
        XmlNode Default = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        Default.InnerText = "sum" + colname + autono;
        textBox.AppendChild(Default);

        XmlNode Style = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default2.InnerText = "Solid";
        BorderStyle.AppendChild(Default2);
        Style.AppendChild(BorderStyle);
        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        Style.AppendChild(FontFamily);
        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";
        Style.AppendChild(FontWeight);

        // The label cell is centred, shows "合计:" and gets no format.
        if (colname == "合计")
        {
            XmlNode TextAlignX = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            TextAlignX.InnerText = "Center";
            Style.AppendChild(TextAlignX);

        }
        // Summed columns use the same format table as CreatecolNode, so a total prints with its
        // column's number format. Text gives an empty format and therefore no alignment node.
        if (colname != string.Empty && colname != "合计")
        {
            XmlNode _Format = xmlDoc.CreateElement("Format", xmlDoc.DocumentElement.NamespaceURI);
            XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
            switch (colType)
            {
                case GlobalFormatType.Text:
                    _Format.InnerText = string.Empty;
                    TextAlign.InnerText = "Left";
                    break;
                case GlobalFormatType.Date:
                    _Format.InnerText = BasePage.GVar.DateFormat;
                    TextAlign.InnerText = "Center";
                    break;
                case GlobalFormatType.DateTime:
                    _Format.InnerText = BasePage.GVar.DateTimeFormat;
                    TextAlign.InnerText = "Center";
                    break;
                case GlobalFormatType.Amount:
                    _Format.InnerText = BasePage.GVar.AmountFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Percent:
                    _Format.InnerText = "0.00%";
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Rate:
                    _Format.InnerText = BasePage.GVar.RateFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Price:
                    _Format.InnerText = BasePage.GVar.PriceFormat;
                    TextAlign.InnerText = "Right";
                    break;
                case GlobalFormatType.Number:
                    _Format.InnerText = BasePage.GVar.NumberFormat;
                    TextAlign.InnerText = "Right";
                    break;
                default:
                    _Format.InnerText = string.Empty;
                    TextAlign.InnerText = "Left";
                    break;
            }
            if (_Format.InnerText != string.Empty)
            {
                Style.AppendChild(_Format);
                Style.AppendChild(TextAlign);
            }
        }

        XmlNode Node1 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        Node1.InnerText = "Middle";
        Style.AppendChild(Node1);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        Style.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        Style.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        Style.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        Style.AppendChild(PaddingBottom);
        textBox.AppendChild(Style);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textBox.AppendChild(CanGrow);
        XmlNode Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        // An empty colname leaves Value with no text, which gives a blank cell. Otherwise the cell
        // holds either a Sum of the field over the subreport's dataset or the label text.
        if (colname != string.Empty)
        {
            if (colname != "合计")
            {
                Value.InnerText = "=Sum(Fields!" + colname + ".Value)";
            }
            else
            {
                Value.InnerText = colname + ":";
            }
        }
        textBox.AppendChild(Value);
    }
    /// <summary>
    /// 创建和数列(率专用)
    /// </summary>
    /// <param name="parentnode">合计行</param>
    /// <param name="xmlDoc">报表文档</param>
    /// <param name="colname">显示的值</param>
    protected void CreatesumcolNodeRate(XmlNode parentnode, XmlDocument xmlDoc, string colname, string autono, GlobalFormatType colType)
    {
        XmlAttribute xmlAttribute = null;

        // Builds a total cell whose Value is the precomputed ratio text. It is right-aligned and
        // has no Format node because the text is already formatted. The name is "sumavg_percent"
        // plus autono for every ratio column, whatever its field, e.g. autono 5 gives
        // "sumavg_percent5".
        XmlNode coldocData = parentnode.AppendChild(xmlDoc.CreateElement("TableCell", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode reportitems = coldocData.AppendChild(xmlDoc.CreateElement("ReportItems", xmlDoc.DocumentElement.NamespaceURI));
        XmlNode textBox = reportitems.AppendChild(xmlDoc.CreateElement("Textbox", xmlDoc.DocumentElement.NamespaceURI));
        xmlAttribute = xmlDoc.CreateAttribute("Name");
        xmlAttribute.Value = "sumavg_percent" + autono;
        textBox.Attributes.Append(xmlAttribute);
        XmlNode Default = xmlDoc.CreateElement("rd", "DefaultName", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");
        Default.InnerText = "sumavg_percent" + autono;
        textBox.AppendChild(Default);

        XmlNode Style = xmlDoc.CreateElement("Style", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode BorderStyle = xmlDoc.CreateElement("BorderStyle", xmlDoc.DocumentElement.NamespaceURI);
        XmlNode Default2 = xmlDoc.CreateElement("Default", xmlDoc.DocumentElement.NamespaceURI);
        Default2.InnerText = "Solid";
        BorderStyle.AppendChild(Default2);
        Style.AppendChild(BorderStyle);
        XmlNode FontFamily = xmlDoc.CreateElement("FontFamily", xmlDoc.DocumentElement.NamespaceURI);
        FontFamily.InnerText = "宋体";
        Style.AppendChild(FontFamily);
        XmlNode FontWeight = xmlDoc.CreateElement("FontWeight", xmlDoc.DocumentElement.NamespaceURI);
        FontWeight.InnerText = "700";
        Style.AppendChild(FontWeight);

        XmlNode TextAlign = xmlDoc.CreateElement("TextAlign", xmlDoc.DocumentElement.NamespaceURI);
        TextAlign.InnerText = "Right";
        Style.AppendChild(TextAlign);

        XmlNode Node1 = xmlDoc.CreateElement("VerticalAlign", xmlDoc.DocumentElement.NamespaceURI);
        Node1.InnerText = "Middle";
        Style.AppendChild(Node1);

        XmlNode PaddingLeft = xmlDoc.CreateElement("PaddingLeft", xmlDoc.DocumentElement.NamespaceURI);
        PaddingLeft.InnerText = "2pt";
        Style.AppendChild(PaddingLeft);

        XmlNode PaddingRight = xmlDoc.CreateElement("PaddingRight", xmlDoc.DocumentElement.NamespaceURI);
        PaddingRight.InnerText = "2pt";
        Style.AppendChild(PaddingRight);

        XmlNode PaddingTop = xmlDoc.CreateElement("PaddingTop", xmlDoc.DocumentElement.NamespaceURI);
        PaddingTop.InnerText = "2pt";
        Style.AppendChild(PaddingTop);

        XmlNode PaddingBottom = xmlDoc.CreateElement("PaddingBottom", xmlDoc.DocumentElement.NamespaceURI);
        PaddingBottom.InnerText = "2pt";
        Style.AppendChild(PaddingBottom);
        textBox.AppendChild(Style);

        XmlNode CanGrow = xmlDoc.CreateElement("CanGrow", xmlDoc.DocumentElement.NamespaceURI);
        CanGrow.InnerText = "true";
        textBox.AppendChild(CanGrow);
        XmlNode Value = xmlDoc.CreateElement("Value", xmlDoc.DocumentElement.NamespaceURI);
        if (colname != string.Empty)
        {
            Value.InnerText = colname;

        }
        textBox.AppendChild(Value);
    }


    private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
    {


        // Supplies the dataset named "ReportDB", which the CommRdlc fields must read from. dtdata
        // is used when both sources are set. When both are null, no source is added and the
        // subreport gets no data.
        DataTable dtdata = this._printModel.dtdata;
        object objdata = this._printModel.objdata;

        if (dtdata != null)//表
        {
            ReportDataSource rds = new ReportDataSource("ReportDB", dtdata);
            e.DataSources.Add(rds);
        }
        else if (objdata != null)//xml
        {
            ReportDataSource rds = new ReportDataSource("ReportDB", objdata);
            e.DataSources.Add(rds);
        }
    }

    protected void rdlcType_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

}
