/*
 * Builds the JSON for printing a sheet's detail rows and sets the master page's button and grid
 * state for each sheet state. PrintLodop checks that a sheet is loaded and allowed to print, then
 * fetches its detail rows through a BLL call chosen by sheet type. It walks the grid's columns
 * once to write header text, widths, alignments, footer sums and the SUB_AMT total, then again for
 * each row to write formatted cell values. It builds the JSON by hand, stores it in hidPrint and
 * also returns it. PrintLodop and MasterControlState both get the detail grid through
 * GetGridViewEx, which throws if the child page has no gvStandard. MasterControlState maps the
 * sheet state to enabled buttons and client-side greying, then applies a ComPage=1 read-only
 * override last; the other methods load and save print designs, format the sheet number and
 * resolve a barcode to an item number.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.Common;
using System.Data.SqlClient;



public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{
    #region 打印，从前台得到打印数据
    /// <summary>
    /// Lodop远程打印
    /// </summary>
    public string PrintLodop()
    {
        // logo decides whether numeric print columns get the fixed thousands-separated format
        // further down; it stays false for any sheet type outside the list below.
        bool logo = false;           
        string printStr = string.Empty;
        BDItemInfoBll ibll = new BDItemInfoBll();
        // Without a sheet number there is nothing to fetch. Every early exit in this method shows
        // an alert and returns an empty string, so callers must treat "" as nothing to print.
        if (string.IsNullOrEmpty(SheetModel.SheetNo))
        {
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", this.Page);
            return "";
        }
        // This is a substring test on one slash-joined string, not a list lookup, so a TransNO
        // matches whenever its text appears anywhere in it, as "PI" or "TO" do.
        if ("PI/PO/RI/DI/DY/DO/AP/SO/SS/RO/TI/TY/TO".Contains(SheetModel.TransNO))
        {
            // Only the value "1" for sheet_print_fomat_2 turns on the fixed numeric format; any
            // other value leaves the column formats as configured.
            logo= PubClass.GetSystemValue("sheet_print_fomat_2", "0").Equals("1") ? true : false;
        }
        // When PrtAfterApprove is "1", only approved sheets can print, except new sheets on menu
        // 9207. This repeats the button rule in MasterControlState on the server side.
        if (PubClass.GetSystemValue("PrtAfterApprove").Equals("1") && CurSheetState != SheetState.审核
            && !(CurSheetState == SheetState.新建 && this.Request.QueryString["MenuId"] == "9207"))
        {
            // Rejected sheets get an alert and the same empty return as the other early exits.
            BasePage.Alert("单据必须为审核状态才能打印！", this.Page);
            return "";
        }

        CommReport cr = new CommReport();
        // MenuId must be in the query string. Its value drives the column settings and is stored
        // on the report object.
        string menuId = this.Request.QueryString["MenuId"].ToString();
        string sum = string.Empty;

        // From here on the grid columns control which fields print and how each is labelled,
        // sized, aligned, formatted and summed.
        GridViewEx gvDetails = GetGridViewEx();

        //配货串号单不设统计合计
        if (SheetModel.TransNO != "CP" && SheetModel.TransNO != "RP" && SheetModel.TransNO != "ZP")
        {
            // The settings are skipped for CP, RP and ZP, so those types print with the grid's
            // columns as they are.
            ColumnsSettingNew.CheckSettings(menuId, 2, BasePage.GVar.OperId, gvDetails);  // 此后，除了首尾列，即是真实显示的列
        }

        #region 检测合计列
        for (int i = 0; i < gvDetails.Columns.Count; i++)
        {
            var df = gvDetails.Columns[i] as IDataField;

            if (df != null && df.IsSum)
            {
                sum += df.ColName + "$";
            }
        }
        if (sum != string.Empty)
            sum = sum.Substring(0, sum.Length - 1);
        #endregion

        // Every branch below fills pagingModel.ResultDt, and that table becomes the print data.
        // The two flags are set before the fetch so the BLL call sees them.
        PagingBase pagingModel = ColumnsSettingNew.GetPagingModel(gvDetails);
        pagingModel.GeAllData = true;
        pagingModel.IsNoPrintAllData = true;

        // TransNO picks the fetch. SO and RI pass the whole sheet model, PD adds the current data
        // grant and CS adds a warehouse number. DY and TY share one query, DO has its own, and
        // every other type uses the generic item list.
        if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
        {
            SheetBll.GetItemListSO(SheetModel.TransNO, this.SheetModel, pagingModel);
        }
        else if (SheetModel.TransNO == "PD")
        {
            SheetBll.GetItemListCR(SheetModel.TransNO, this.SheetModel.SheetNo, pagingModel, BasePage.CurDataGrant);
        }
        else if (SheetModel.TransNO.Equals("CS"))
        {
            string warehouse = string.Empty;
            // For CS the warehouse number is read from the txtNO box inside ucWarehose in the
            // CPHSheetMaster placeholder. That path is tried only when the master itself does not
            // resolve ucWarehose; otherwise warehouse stays empty.
            var wh = FindControl("ucWarehose");
            if (wh == null && wh==null)
            {
                wh = this.FindControl("CPHSheetMaster").FindControl("ucWarehose").FindControl("txtNO") ;
                if (wh != null)
                {
                    warehouse = ((TextBox)wh).Text;
                }
            }

            SheetBll.GetItemListCS(SheetModel.TransNO, this.SheetModel.SheetNo, warehouse, pagingModel);
        }
        else if(SheetModel.TransNO == "DY")
        {
            SheetBll.GetItemListDY(SheetModel.SheetNo, this.SheetModel, pagingModel);
        }
        else if(SheetModel.TransNO == "TY")
        {
            SheetBll.GetItemListDY(SheetModel.SheetNo, this.SheetModel, pagingModel);
        }
        else if (SheetModel.TransNO == "DO")
        {
            SheetBll.GetItemListDO(SheetModel.SheetNo, this.SheetModel, pagingModel);
        }
        else
        {
            SheetBll.GetItemList(SheetModel.TransNO, SheetModel.SheetNo, pagingModel);
        }
        if (SheetModel.TransNO == "PI")//采购结算单加??折扣“
        {
            // For PI this adds an expression column avg_rate = (sale_total - sub_amt) /
            // sale_total, or 0 when sale_total is 0; sale_total 200 and sub_amt 150 give 0.25. It
            // reaches the printout only if a grid column is named avg_rate, because the body reads
            // cells by grid column name.
            pagingModel.ResultDt.Columns.Add("avg_rate", typeof(decimal), "IIF(sale_total= 0 , 0,  (sale_total-sub_amt) / sale_total )");
        }
            
        cr.menuId = menuId;
        // The loops below read rows from cr.dtdata and columns from cr.listDf, not from the paging
        // model or grid directly.
        cr.dtdata = pagingModel.ResultDt;
        cr.listDf = gvDetails.Columns;
        // An empty result also ends the print with an alert. This guarantees the row loop runs at
        // least once, which the final tbody trim depends on.
        if (cr.dtdata == null || cr.dtdata.Rows.Count < 1)
        {
            BasePage.Alert("明细数据不能为空,单据必须为审核或保存状态才可打印！", this.Page);
            return "";
        }
        //geader
        string thead = "";
        string theadwidth="";
        string tbodyAlignment = "";
        //数字foot
        string tfoot = "";
        string total = "";
        //hear
        string tbody="";
        // Each section opens a JSON object by hand. Fields are appended with a trailing comma, and
        // the last comma is cut off after the column loop. Only tbody is an array, with one object
        // per row.
        thead = "\"thead\" : { \r\n";
        theadwidth = "\"theadWidth\" : { \r\n";
        tbodyAlignment = "\"tbodyAlignment\" : { \r\n";
        tfoot = "\"tfoot\" : { \r\n";
        total = "\"total\" : { \r\n";
        tbody = "\"tbody\" : [{ \r\n";
        // The first pass over the columns applies the numeric format and price rights, then writes
        // one key per printable column into thead, theadWidth, tbodyAlignment and tfoot, so those
        // four objects share the same keys.
        foreach (DataControlField dcf in cr.listDf)
        {
            var df = dcf as IDataField;
            if (df != null)
            {
                // With logo on, a number column's value of 1234567.5 prints as "1,234,567.50". The
                // format is changed on the column object itself, so the footer, total and row
                // values formatted later all use it.
                if (df.GlobalFormat == GlobalFormatType.CustMoneyString ||
                    df.GlobalFormat == GlobalFormatType.MoneyString ||
                    df.GlobalFormat == GlobalFormatType.QtyString ||
                    df.GlobalFormat == GlobalFormatType.MoneyTwoString ||
                    df.GlobalFormat == GlobalFormatType.QtyTwoString)
                {
                    if (logo)
                    {
                        df.GlobalFormatString = "#,###,###,##0.00"; 
                    }
                }
                // Both passes skip unnamed columns and columns with ColFlag 1 entirely.
                if (!string.IsNullOrEmpty(df.ColName) && df.ColFlag != 1)
                {
                    // PriceRight is read as a string of one-character flags: PN1 checks position 0
                    // and so on up to PN6 at position 5. Any character other than "1" hides the
                    // column from print; "110000" keeps PN1 and PN2 columns and hides PN3 to PN6.
                    if (!BasePage.GVar.OperId.Trim().Equals("1001"))//默认是管理员，不需要判断
                    {
                        switch (df.PriceGrant)
                        {
                            case PriceGrantType.PN1:
                                if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            case PriceGrantType.PN2:
                                if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            case PriceGrantType.PN3:
                                if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            case PriceGrantType.PN4:
                                if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            case PriceGrantType.PN5:
                                if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            case PriceGrantType.PN6:
                                if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1")) df.PrtVisible = false;
                                break;
                            default:
                                break;
                        }
                    }

                    //总合计的三个字段的数值

                    if ("SUB_AMT" == df.ColName.Trim().ToUpper())
                    {
                        // The total object gets its amt key from the SUB_AMT column's sum,
                        // formatted with that column's format string. It is written before the
                        // visibility test, so the amount is included even when SUB_AMT itself is
                        // hidden by price rights or print settings.
                        total = total + "\"amt\" : " + "\"" + string.Concat(SIString.TryDec(df.SumDec).ToString(df.GlobalFormatString), "\"");
                    }

                        // A column prints only if PrtVisible is true, it is not chkCol and its
                        // ColFlag is not 3. It must also not be a CheckBoxFieldEx with ColFlag 2
                        // and not be row_number. The body pass repeats these tests so its keys
                        // match the header's.
                        if (df.PrtVisible&&(df.ColName!="chkCol")&& df.ColFlag != 3)  //序号列取消了序号和行数列的对应
                        {
                            if (!(df is CheckBoxFieldEx) || df.ColFlag != 2)// 选择列
                            {  
                                if(df.ColName!= "row_number")
                                {
                                    // Header text is JavaScript-string-encoded because it sits
                                    // inside a quoted JSON value. Width is the numeric value of
                                    // HeaderStyle.Width without its unit. Alignment is the
                                    // HorizontalAlign enum name, such as Left, Center, Right or
                                    // NotSet.
                                    thead = thead + "\"" + df.ColName + "\" : \"" + HttpUtility.JavaScriptStringEncode(dcf.HeaderText.ToString()) + "\"," ;
                                    theadwidth = theadwidth + "\"" + df.ColName + "\" : \"" + dcf.HeaderStyle.Width.Value.ToString() + "\",";
                                    tbodyAlignment = tbodyAlignment + "\"" + df.ColName + "\" : \"" + dcf.ItemStyle.HorizontalAlign.ToString() + "\","; //向对齐方式 ,中，左，右

                                    //结尾合计
                                    if (df.IsSum)
                                    {
                                        // A summed column puts its SumDec in the footer, formatted
                                        // with "0.00" when the column has no format string.
                                        // Columns that are not summed still get an empty footer
                                        // entry, so every printed column has a footer cell.
                                        if (string.IsNullOrEmpty(df.GlobalFormatString))
                                        {
                                            tfoot = tfoot + "\"" + df.ColName + "\" : \"" + SIString.TryDec(df.SumDec).ToString("0.00")  + "\",";
                                        }
                                        else
                                        {
                                             tfoot = tfoot + "\"" + df.ColName + "\" : \"" + SIString.TryDec(df.SumDec).ToString(df.GlobalFormatString) + "\",";
                                        }
                                    }
                                    else
                                    {
                                        tfoot = tfoot + "\"" + df.ColName + "\" : \"" + "\",";
                                    }
                                }
                            }
                        }
                }

            }
        }
        // These trims drop the trailing comma of each object and assume at least one column was
        // printable. total is not trimmed because its only key is written without a comma.
        thead = thead.Substring(0, thead.Length - 1);
        thead += "},";
        theadwidth = theadwidth.Substring(0, theadwidth.Length - 1);
        theadwidth += "},";
        tbodyAlignment = tbodyAlignment.Substring(0, tbodyAlignment.Length - 1);
        tbodyAlignment += "},";
        tfoot = tfoot.Substring(0, tfoot.Length - 1);
        tfoot += "}, ";
        total += "} ";

       //根据行循环结果

        for (int j = 0; j < cr.dtdata.Rows.Count; j++)//外循环=查询结果集行数  
        {
            //查询结果集的具体值
            foreach ( DataControlField dcf in cr.listDf)
            {
                 // The second pass runs once per result row. It applies the same filters and
                 // price-right checks as the header pass, which keeps each row's keys aligned with
                 // thead.
                 var df = dcf as IDataField;

                if (df != null)
                {
                    if (!string.IsNullOrEmpty(df.ColName) && df.ColFlag != 1)
                    {
                        if (!BasePage.GVar.OperId.Trim().Equals("1001"))//默认是管理员，不需要判断
                        {
                            switch (df.PriceGrant)
                            {
                                case PriceGrantType.PN1:
                                    if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                case PriceGrantType.PN2:
                                    if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                case PriceGrantType.PN3:
                                    if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                case PriceGrantType.PN4:
                                    if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                case PriceGrantType.PN5:
                                    if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                case PriceGrantType.PN6:
                                    if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1")) df.PrtVisible = false;
                                    break;
                                default:
                                    break;
                            }
                        }

                        if (df.PrtVisible && df.ColName != "chkCol" && df.ColFlag != 3)
                        {
                            if (!(df is CheckBoxFieldEx && df.ColFlag == 2))
                            {
                                if (df.ColName != "row_number")
                                {
                                    // For date columns, an empty cell prints as a single space.
                                    // Otherwise the trimmed text is parsed with 1900-01-01 as the
                                    // fallback value and formatted with the column's format
                                    // string.
                                    if (df.GlobalFormat == GlobalFormatType.LongDate || df.GlobalFormat == GlobalFormatType.ShortDate)
                                    {
                                        if (String.IsNullOrEmpty(cr.dtdata.Rows[j][df.ColName].ToString()))
                                        {
                                            tbody = tbody + "\"" + df.ColName + "\" : \"" + " " + "\",";
                                        }
                                        else
                                        {
                                            tbody = tbody + "\"" + df.ColName + "\" : \"" + SIString.TryDateTime(cr.dtdata.Rows[j][df.ColName].ToString().Trim()
                                                , Convert.ToDateTime("1900-01-01")).ToString(df.GlobalFormatString) + "\",";
                                        }
                                    }
                                    else if (df.GlobalFormat == GlobalFormatType.CustMoneyString ||
                                     df.GlobalFormat == GlobalFormatType.MoneyString ||
                                     df.GlobalFormat == GlobalFormatType.QtyString ||
                                     df.GlobalFormat == GlobalFormatType.MoneyTwoString ||
                                     df.GlobalFormat == GlobalFormatType.QtyTwoString)
                                    {
                                        // Numeric cells are parsed with TryDec and formatted with
                                        // the column format, which may be the logo format set in
                                        // the first pass.
                                        tbody = tbody + "\"" + df.ColName + "\" : \"" + SIString.TryDec(cr.dtdata.Rows[j][df.ColName].ToString().Trim()).ToString(df.GlobalFormatString) + "\",";
                                    }
                                    else
                                    {
                                        // All other cells are written as trimmed text,
                                        // JavaScript-string-encoded so quotes or line breaks in
                                        // the data stay inside the JSON string.
                                        tbody = tbody + "\"" + df.ColName + "\" : \"" + HttpUtility.JavaScriptStringEncode(cr.dtdata.Rows[j][df.ColName].ToString().Trim())+ "\",";
                                    }
                                }
                            }
                        }
                    }

                }
            }
            // Each row object loses its trailing comma and is followed by "},{" to open the next
            // row.
            tbody = tbody.Substring(0, tbody.Length - 1);
            tbody += "},{" ;

        }
         // After the last row, cutting two characters drops the dangling ",{" and "]," closes the
         // array. Two rows of one column "a" end up as [{"a" : "1"},{"a" : "2"}], apart from
         // spacing.
         tbody = tbody.Substring(0, tbody.Length - 2);
            tbody += "],";

            //第一个json结果返回
            printStr = "{"+thead +"\r\n"+ theadwidth+ "\r\n" + tbody + "\r\n"+   tbodyAlignment+ "\r\n"+ tfoot   + "\r\n"+ total +"}";
            // The finished JSON is kept in hidPrint and returned. Its top-level keys are thead,
            // theadWidth, tbody, tbodyAlignment, tfoot and total.
            hidPrint.Text = printStr;
            return printStr;
        
    }
    #endregion

    /// <summary>
    /// 用Lodop设计打印格式
    /// </summary>
    public string PrintDesign(string table_id)
    {
        // Returns the design text that the sheet BLL holds for this menu and the given table_id.
        String menu_id = this.Request.QueryString["MenuId"].ToString().Trim();
        String retStr  = _commSheetBll.GetPrintDesign(menu_id, table_id);
        return retStr;
    }
    public int getPrintDesignModel()
    {
        // Passes the current MenuId to the sheet BLL and returns its integer result unchanged.
        String menu_id = this.Request.QueryString["MenuId"].ToString().Trim();
        int isExits = _commSheetBll.getPrintDesignModel(menu_id);
        return isExits;
    }

    
    public void hidBtnPrintDesign_Click(object sender, EventArgs e)
    {
        // Saves the designer output posted in hidDesignGet under the current menu, with the model
        // id parsed from hidModelId and a fixed model name. The two trailing "0" arguments are
        // passed through as they are.
        String menu_id = this.Request.QueryString["MenuId"].ToString();
        String designGetStr = hidDesignGet.Text.Trim();
        Nullable<int> model_id = SIString.TryInt(hidModelId.Text);
        String model_name = "模版1";
        _commSheetBll.InsertPrintDesign(menu_id, model_id, model_name, designGetStr,"0","0");

    }

   

    // 获取GridView对象
    protected GridViewEx GetGridViewEx()
    {
        GridViewEx _tempgvStandard = null;
        try
        {
            // The detail grid lives in the child page's CHPSheetDetail placeholder. A failed
            // lookup and an exception both end in the single exception below, so callers never
            // receive a null grid.
            _tempgvStandard = CHPSheetDetail.FindControl("gvStandard") as GridViewEx;
        }
        catch
        {
            _tempgvStandard = null;
        }
        if (_tempgvStandard == null)
        {
            throw new Exception("母版页从子页获取gvStandard失败！");
        }
        return _tempgvStandard;
    }


    /// <summary>
    /// 本方法的目的是初始化母版页按钮状态的，每次显示 单据界面时，都应当调用此方法
    /// </summary>
    /// <param name="status"></param>
    public void MasterControlState(SheetState status)
    {
        // The grid is fetched first, so a missing grid throws before any control is changed.
        GridViewEx gvDetails = GetGridViewEx();

        // Each state sets only the controls its case names. The others keep their current values;
        // the two 复核 cases, for example, leave btnSave and btnPrint as they were.
        switch (status)
        {
            // 物理删除 keeps the sheet editable and saveable but disables approve, delete, stop and
            // all three print buttons.
            case SheetState.物理删除:
                btnInsert.Disabled = false;
                btnSave.Disabled = false;
                btnApprove.Disabled = true;
                btnCost.Disabled = false;
                btnDeleteSheet.Disabled = true;
                btnStopSheet.Disabled = true;
                btnPrint.Disabled = true;
                btnPosPrint.Disabled = true;
                btnDesignPrint.Disabled = true;
                btnSet.Disabled = false;
                btnReturn.Disabled = false;
                btnItems.Disabled = false;
                ApproveDiv.Visible = false;
                btnScan.Disabled = false;
                gvDetails.IsEidt = true;
                gvDetails.AllowSorting = false;    //设置状态栏兼容用												   
                lblchkStatus.Text = "";
                break;
            // A new sheet is fully editable and can be approved or deleted. Sorting follows the
            // save_allowsort setting.
            case SheetState.新建:
                btnInsert.Disabled = false;
                btnSave.Disabled = false;
                btnApprove.Disabled = false;
                btnCost.Disabled = false;
                btnDeleteSheet.Disabled = false;
                btnStopSheet.Disabled = true;
                lblchkStatus.Text = "";
				
                btnSet.Disabled = false;
                btnReturn.Disabled = false;
                btnItems.Disabled = false;
                ApproveDiv.Visible = false;
                btnScan.Disabled = false;
                gvDetails.IsEidt = true;
                if (PubClass.GetSystemValue("save_allowsort").Trim() == "1")
                {
                    gvDetails.AllowSorting = true;
                }
                else
                {
                    gvDetails.AllowSorting = false;    //设置状态栏兼容用
                }

                // Request.QueryString ignores key case, so "menuId" reads the same value as
                // "MenuId" elsewhere.
                var menuId = this.Request.QueryString["menuId"].ToString();

                // The print buttons stay enabled unless PrtAfterApprove is "1", and menu 9207 is
                // always exempt. PrintLodop applies the same rule on the server, so the two must
                // change together.
                if (PubClass.GetSystemValue("PrtAfterApprove").Trim() != "1" || menuId == "9207")    //单子完成后才能打印
                {
                    btnPrint.Disabled = false;
                    btnPosPrint.Disabled = false;
                    btnDesignPrint.Disabled = false;
                }
                else
                {
                    btnPrint.Disabled = true;
                    btnPosPrint.Disabled = true;
                    btnDesignPrint.Disabled = true;
                }
                break;
            // Approved sheets are read-only. Editing, save, approve, cost, delete, items and scan
            // are off, while stop and all print buttons are on.
            case SheetState.审核:
                btnInsert.Disabled = false;
                btnSave.Disabled = true;
                btnApprove.Disabled = true;
                btnCost.Disabled = true;
                btnDeleteSheet.Disabled = true;
                btnStopSheet.Disabled = false;
                btnPrint.Disabled = false;
                btnPosPrint.Disabled = false;
                btnDesignPrint.Disabled = false;
                btnSet.Disabled = false;
                btnReturn.Disabled = false;
                btnItems.Disabled = true;
                btnScan.Disabled = true;
                ApproveDiv.Visible = true;
                gvDetails.IsEidt = false;
                gvDetails.AllowSorting = true;
                // Setting OnClientClick to "return false" cancels the postback of these image
                // buttons in the browser. The registered script greys them and clears the onclick
                // of the two import links.
                ImgPageInsert.OnClientClick = "return false";
                ImgPageInsertRow.OnClientClick = "return false";
                ImgDeleteRow.OnClientClick = "return false";
                btnImport.Visible = false;
                lblchkStatus.Text = "已审核";
                BasePage.RegisterJs(string.Format(@"changeBackgroundColor();
                                                document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';
                                                document.getElementById('{1}').style.color='grey';
                                                document.getElementById('{1}').style.cursor='not-allowed';
                                                document.getElementById('{2}').style.color='grey';
                                                document.getElementById('{2}').style.cursor='not-allowed';

                                                document.getElementById('aImportItemNo').onclick='';
                                                document.getElementById('aImportItemNo').style.color='grey';
                                                document.getElementById('aImportItemNo').style.cursor='not-allowed';

                                                document.getElementById('aImportItemDetail').onclick='';
                                                document.getElementById('aImportItemDetail').style.color='grey';
                                                document.getElementById('aImportItemDetail').style.cursor='not-allowed';", ImgPageInsert.ClientID, ImgPageInsertRow.ClientID, ImgDeleteRow.ClientID), this.Page);
                break;
            // 复核_已通过 disables both review buttons and locks only the delete-row image. 复核_批准
            // enables both review buttons and hides ApproveDiv.
            case SheetState.复核_已通过:
                btnNoAgree.Disabled = true;
                btnAgree.Disabled = true;
                ApproveDiv.Visible = true;
                gvDetails.IsEidt = false;
                gvDetails.AllowSorting = true;    //设置状态栏兼容用
                ImgDeleteRow.OnClientClick = "return false";
                BasePage.RegisterJs(string.Format(@"
                                                document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';", ImgDeleteRow.ClientID), this.Page);
                break;
            case SheetState.复核_批准:
                btnNoAgree.Disabled = false;
                btnAgree.Disabled = false;
                ApproveDiv.Visible = false;
                gvDetails.IsEidt = false;
                gvDetails.AllowSorting = true;    //设置状态栏兼容用
                btnNoAgree.Disabled = false;
                btnAgree.Disabled = false;
                ImgDeleteRow.OnClientClick = "return false";
                BasePage.RegisterJs(string.Format(@"
                                                document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';", ImgDeleteRow.ClientID), this.Page);
                break;
            // Any other state gets the same client-side lockdown as 审核 but leaves every toolbar
            // button in its current state.
            default:
                ApproveDiv.Visible = false;
                btnImport.Visible = false;
                ImgPageInsert.OnClientClick = "return false";
                ImgPageInsertRow.OnClientClick = "return false";
                ImgDeleteRow.OnClientClick = "return false";
                BasePage.RegisterJs(string.Format(@"
                                                document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';
                                                document.getElementById('{1}').style.color='grey';
                                                document.getElementById('{1}').style.cursor='not-allowed';
                                                document.getElementById('{2}').style.color='grey';
                                                document.getElementById('{2}').style.cursor='not-allowed';

                                                document.getElementById('aImportItemNo').onclick='';
                                                document.getElementById('aImportItemNo').style.color='grey';
                                                document.getElementById('aImportItemNo').style.cursor='not-allowed';

                                                document.getElementById('aImportItemDetail').onclick='';
                                                document.getElementById('aImportItemDetail').style.color='grey';
                                                document.getElementById('aImportItemDetail').style.cursor='not-allowed';", ImgPageInsert.ClientID, ImgPageInsertRow.ClientID, ImgDeleteRow.ClientID), this.Page);
                break;
        }
       
        // This runs after the switch, so ComPage=1 overrides whatever the state set and makes the
        // sheet view-only with sorting on. btnPrint, btnPosPrint and btnCost keep the value the
        // state gave them.
        if (Request.QueryString["ComPage"] != null && Request.QueryString["ComPage"].ToString() == "1")
        {
            //某些地方需要隐藏改变详情页面数据状态的按钮（保存 审核 删除 翻页）同时允许查询明细
            btnInsert.Disabled = true;
            btnSave.Disabled = true;
            btnApprove.Disabled = true;
            btnDeleteSheet.Disabled = true;
            btnStopSheet.Disabled = true;
            btnDesignPrint.Disabled = true;
            btnSet.Disabled = true;
            btnReturn.Disabled = true;
            btnItems.Disabled = true;
            btnScan.Disabled = true;
            gvDetails.IsEidt = false;
            gvDetails.AllowSorting = true;    //查询列表在没有保存前还是可以排序的													
            ImgPageInsert.OnClientClick = "return false";
            ImgPageInsertRow.OnClientClick = "return false";
            ImgDeleteRow.OnClientClick = "return false";
            BasePage.RegisterJs(string.Format(@"
                                                document.getElementById('{0}').style.color='grey';
                                                document.getElementById('{0}').style.cursor='not-allowed';
                                                document.getElementById('{1}').style.color='grey';
                                                document.getElementById('{1}').style.cursor='not-allowed';
                                                document.getElementById('{2}').style.color='grey';
                                                document.getElementById('{2}').style.cursor='not-allowed';", ImgPageInsert.ClientID, ImgPageInsertRow.ClientID, ImgDeleteRow.ClientID), this.Page);
        }
    }

    /// <summary>
    /// 显示单据的单据头
    /// </summary>
    /// <param name="sheetNo"></param>
    public void DispalySheetNo(string sheetNo)
    {
        // Null or empty input returns without touching txtSheetNo, so its previous text stays.
        if (string.IsNullOrEmpty(sheetNo))
        {
            return;
        }

        sheetNo = sheetNo.Trim();
        // A number of 16 or more characters is split 2-4-6-4 from its first 16, and anything
        // longer is dropped; "AAbbbbccccccdddd" becomes "AA-bbbb-cccccc-dddd". A 14-character
        // number is split 2-2-6-4, and any other length clears the box.
        if (sheetNo.Length >= 16)
        {
            txtSheetNo.Text = sheetNo.Substring(0, 2) + "-" + sheetNo.Substring(2, 4) + "-" + sheetNo.Substring(6, 6) + "-" + sheetNo.Substring(12, 4);
        }
        else if (sheetNo.Length == 14)
        {
            txtSheetNo.Text = sheetNo.Substring(0, 2) + "-" + sheetNo.Substring(2, 2) + "-" + sheetNo.Substring(4, 6) + "-" + sheetNo.Substring(10, 4);
        }
        else
        {
            txtSheetNo.Text = string.Empty;
        }
    }



    //根据条码获取商品编码
    // 用于支持条码录入象“12员工工号”的格式，自动替换带"工号",视为商品条码
    public string GetItemByBarcode(string itemNo)
    {
        string strItemNo = string.Empty;

        // The sheet BLL resolves the barcode. A blank or whitespace result counts as no match, and
        // the input is then returned as the item number.
        strItemNo = _commSheetBll.GetItemNoByBar(itemNo);

        if (strItemNo.Trim() == "") return itemNo;
        return strItemNo;
    }
}
