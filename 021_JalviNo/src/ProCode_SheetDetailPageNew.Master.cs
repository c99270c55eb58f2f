/*
 * Shared master page for sheet pages that prints or exports the current sheet, opens the column
 * and print-layout dialogs, rebinds the item grid and adds scanned items to the sheet being
 * edited. All of it reads the current sheet from SheetModel (TransNO picks the behaviour, SheetNo
 * or TempSheetNo picks the record) and works through the grid returned by GetGridViewEx. Print and
 * ExportSheet build the same CommReport: column settings applied to the grid, every item row
 * loaded through a SheetBll method chosen by TransNO, handed to the content page's ICommPrint and
 * stored in Session. Print then opens the report viewer in a new window, while ExportSheet renders
 * an Excel file into the response. ScanInsert runs a chain of checks before writing the item and
 * quantity into the temporary sheet.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using System.Data;
using System.Web.Services;
using EVMETOR.WebControl;
using EVMETOR.WebControlNew;
using System.Web.UI.HtmlControls;


/// <summary>
/// 单据详细查看，新增，修改公共页面（非主从关系）
/// 公共
/// </summary>
public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{
    /// <summary>
    /// 单据打印
    /// </summary>
    public void Print()
    {
        //判断是否已经选择单据
        if (string.IsNullOrEmpty(SheetModel.SheetNo))
        {
            // Nothing is built or opened when no sheet number is loaded; the method stops after
            // the alert.
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", Page);
            return;
        }
        CommReport comminfo = new CommReport();
        // The MenuId query parameter must be present. It keys the column settings, the report info
        // and the viewer URL.
        string menuId = Request.QueryString["MenuId"].ToString();
        string sum = string.Empty;

        // The main report name is the type code plus "Sheet". Extra layouts are added per type:
        // for TransNO "SO" this gives SOSheet plus SOSheet1 to SOSheet4, "RI" gets only RISheet1,
        // and a type such as "PO" keeps only POSheet.
        string reportName = SheetModel.TransNO + "Sheet";
        string reportName1 = "";
        string reportName2 = "";
        string reportName3 = "";
        string reportName4 = "";
        if (reportName.Trim().Equals("SOSheet") || reportName.Trim().Equals("RISheet") || reportName.Trim().Equals("PISheet")
             || reportName.Trim().Equals("DYSheet") || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet") || reportName.Trim().Equals("TYSheet"))
        {
            reportName1 = SheetModel.TransNO + "Sheet1";
        }
        // Unlike the list above, RI is left out here, so it never receives a Sheet2 layout.
        if (reportName.Trim().Equals("SOSheet") || reportName.Trim().Equals("PISheet") || reportName.Trim().Equals("DYSheet")
            || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet") || reportName.Trim().Equals("TYSheet"))
        {
            reportName2 = SheetModel.TransNO + "Sheet2";
        }
        if (reportName.Trim().Equals("SOSheet"))
        {
            reportName3 = SheetModel.TransNO + "Sheet3";
        }
        if (reportName.Trim().Equals("SOSheet"))
        {
            reportName4 = SheetModel.TransNO + "Sheet4";
        }
        GridViewEx myGridView = GetGridViewEx();
        //动态获取表头字段，设置GRIDVIEW
        if (!(SheetModel.TransNO == "CP" || SheetModel.TransNO == "RP" || SheetModel.TransNO == "ZP"))
        {
            // Saved column settings for table id 2 and the current operator are applied to the
            // grid, except for CP, RP and ZP, whose grids keep their columns as built.
            ColumnsSettingNew.CheckSettings(menuId, 2, BasePage.GVar.OperId, myGridView);
        }
        //统计的列，WEB页面传，动态获取GRIDVIEW的所有列名合计列以$分开
        foreach (IDataField bLabelColumn in myGridView.Columns)
        {
            // Null entries in the column collection are skipped.
            if (bLabelColumn == null)
            {
                continue;
            }
            if (bLabelColumn.IsSum)
            {
                // Summed columns are joined with "$". For example, qty and amt flagged IsSum give
                // "qty$amt$".
                sum += bLabelColumn.ColName + "$";
            }
        }
        if (sum != string.Empty)
        {
            // This drops the trailing "$", so "qty$amt$" becomes "qty$amt". The empty check
            // matters because Substring with a length of -1 would throw.
            sum = sum.Substring(0, sum.Length - 1);
        }
        PagingBase f = ColumnsSettingNew.GetPagingModel(myGridView);
        // GeAllData asks for every item row rather than one grid page, so the report covers the
        // whole sheet.
        f.GeAllData = true;

        // The item query depends on the type. SO and RI pass the whole SheetModel, PD adds the
        // user's data grant, and CS adds the warehouse number. DY and TY share one query, and
        // every other type uses the generic GetItemList.
        if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
        {
            SheetBll.GetItemListSO(SheetModel.TransNO, SheetModel, f);
        }
        else if (SheetModel.TransNO == "PD")
        {
            SheetBll.GetItemListCR(SheetModel.TransNO, SheetModel.SheetNo, f, BasePage.CurDataGrant);
        }
        else if (SheetModel.TransNO.Equals("CS"))//报损报溢单时，根据单据上的仓位查询
        {
            string wareNO = string.Empty;
            // The warehouse is first looked up directly on the master. Only when that fails does
            // the code walk through the CPHSheetMaster placeholder to the control's txtNO box, and
            // wareNO is filled only on that nested path.
            Object OwareHouse = FindControl("ucWarehose");
            if (OwareHouse == null && OwareHouse == null)
            {
                OwareHouse = this.FindControl("CPHSheetMaster").FindControl("ucWarehose").FindControl("txtNO");
                if (OwareHouse != null)
                {
                    wareNO = ((TextBox)OwareHouse).Text;
                }
            }
            SheetBll.GetItemListCS(SheetModel.TransNO, SheetModel.SheetNo, wareNO, f);
        }
        else if (SheetModel.TransNO == "DY")
        {
            SheetBll.GetItemListDY(SheetModel.SheetNo, SheetModel, f);
        }
        else if (SheetModel.TransNO == "TY")
        {
            SheetBll.GetItemListDY(SheetModel.SheetNo, SheetModel, f);
        }
        else if (SheetModel.TransNO == "DO")
        {
            SheetBll.GetItemListDO(SheetModel.SheetNo, SheetModel, f);
        }
        else
        {
            SheetBll.GetItemList(SheetModel.TransNO, SheetModel.SheetNo, f);
        }

        if (SheetModel.TransNO == "PI")
        {
            // For PI the DataTable gains a computed avg_rate column, (sale_total - sub_amt) /
            // sale_total, with 0 when sale_total is 0 to avoid dividing by zero. For example,
            // sale_total 200 and sub_amt 150 give 0.25.
            f.ResultDt.Columns.Add("avg_rate", typeof(decimal), "IIF(sale_total= 0 , 0,  (sale_total-sub_amt) / sale_total )");
        }

        comminfo.menuId = menuId;
        comminfo.dtdata = f.ResultDt;
        comminfo.listDf = myGridView.Columns;

        // The content page is expected to implement ICommPrint. It receives the report info before
        // it is put in session.
        ICommPrint sheetPrint = Page as ICommPrint;
        sheetPrint.PrintSheet(comminfo);
        // Each print overwrites the session entry, so it always holds the sheet printed last.
        Session["pintQryData"] = comminfo;
        if (reportName.Trim().Equals("TYSheet") || reportName.Trim().Equals("DYSheet") || reportName.Trim().Equals("PISheet")
         || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet"))
        {
            // For TY, DY, PI, DI and DO the viewer receives the main name plus ReportName1 and
            // ReportName2. The new window is resized to the full available screen.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShowNew.aspx?sheetflg=1&tableId=2&ReportName=" + reportName + "&ReportName1=" + reportName1 + "&ReportName2=" + reportName2 + "&menuId=" + Uri.EscapeDataString(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);
        }
        else if (reportName.Trim().Equals("SOSheet"))
        {
            // SO is the only type whose viewer URL carries all four extra layout names.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShowNew.aspx?sheetflg=1&tableId=2&ReportName=" + reportName + "&ReportName1=" + reportName1 + "&ReportName2=" + reportName2 + "&ReportName3=" + reportName3 + "&ReportName4=" + reportName4 + "&menuId=" + Uri.EscapeDataString(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);
        }
        else if (reportName.Trim().Equals("RISheet"))
        {
            // RI passes only its Sheet1 layout beside the main name.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShowNew.aspx?sheetflg=1&tableId=2&ReportName=" + reportName + "&ReportName1=" + reportName1 + "&menuId=" + Uri.EscapeDataString(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);
        }
        else
        {
            // Every other type opens the viewer with just the main report name.
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShowNew.aspx?sheetflg=1&tableId=2&ReportName=" + reportName + "&menuId=" + Uri.EscapeDataString(menuId) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');window.focus();</script>", false);
        }
    }
    /// <summary>
    /// 导出Excel表
    /// </summary>
    public void ExportSheet()
    {
        //判断是否已经选择单据
        if (string.IsNullOrEmpty(SheetModel.SheetNo))
        {
            // An unselected sheet stops the export before any data is read.
            BasePage.Alert("请选择单据后再打印,单据必须为审核或保存状态才可打印！", Page);
            return;
        }
        //演示版控制,导出Excel受控制,不受影响的门店直接查看打印报表演示版不限制操作商品位置
        if (BasePage.GVar.IsDemo && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "commprint", "<script>alert('演示版状态下,不支持导出功能！');</script>", false);
            return;
        }
        CommReport comminfo = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string sum = string.Empty;

        string reportName = SheetModel.TransNO + "Sheet";
        string reportName1 = "";
        string reportName2 = "";
        string reportName3 = "";
        string reportName4 = "";
        if (reportName.Trim().Equals("SOSheet") || reportName.Trim().Equals("RISheet") || reportName.Trim().Equals("PISheet")
          || reportName.Trim().Equals("DYSheet") || reportName.Trim().Equals("TYSheet") || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet"))
        {
            reportName1 = SheetModel.TransNO + "Sheet1";
        }
        // Unlike Print, TY is not in this list, so an export of a TY sheet never gets a Sheet2
        // name.
        if (reportName.Trim().Equals("SOSheet") || reportName.Trim().Equals("PISheet") || reportName.Trim().Equals("DYSheet")
            || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet"))
        {
            reportName2 = SheetModel.TransNO + "Sheet2";
        }
        if (reportName.Trim().Equals("SOSheet"))
        {
            reportName3 = SheetModel.TransNO + "Sheet3";
        }
        if (reportName.Trim().Equals("SOSheet"))
        {
            reportName4 = SheetModel.TransNO + "Sheet4";
        }

        GridViewEx myGridView = GetGridViewEx();
        //动态获取表头字段，设置GRIDVIEW
        if (!(SheetModel.TransNO == "CP" || SheetModel.TransNO == "RP" || SheetModel.TransNO == "ZP"))
        {
            ColumnsSettingNew.CheckSettings(menuId, 2, BasePage.GVar.OperId, myGridView);
        }
        //统计的列，WEB页面传，动态获取GRIDVIEW的所有列名合计列以$分开
        foreach (IDataField bLabelColumn in myGridView.Columns)
        {
            if (bLabelColumn == null)
            {
                continue;
            }
            if (bLabelColumn.IsSum)
            {
                sum += bLabelColumn.ColName + "$";
            }
        }
        if (sum != string.Empty)
        {
            sum = sum.Substring(0, sum.Length - 1);
        }
        //分页获取全部数据
        PagingBase b = ColumnsSettingNew.GetPagingModel(myGridView);
        // Every row is loaded, not one page, so the exported file holds the whole sheet.
        b.GeAllData = true;
        //判断单据类型,读取单据表体
        if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
        {
            SheetBll.GetItemListSO(SheetModel.TransNO, SheetModel, b);
        }
        else if (SheetModel.TransNO == "PD")
        {
            SheetBll.GetItemListCR(SheetModel.TransNO, SheetModel.SheetNo, b, BasePage.CurDataGrant);
        }
        else if (SheetModel.TransNO.Equals("CS"))//报损报溢单时，根据单据上的仓位查询
        {
            string wareNO = string.Empty;
            Object OwareHouse = FindControl("ucWarehose");
            if (OwareHouse == null && OwareHouse == null)
            {
                OwareHouse = this.FindControl("CPHSheetMaster").FindControl("ucWarehose").FindControl("txtNO");
                if (OwareHouse != null)
                {
                    wareNO = ((TextBox)OwareHouse).Text;
                }
            }
            SheetBll.GetItemListCS(SheetModel.TransNO, SheetModel.SheetNo, wareNO, b);
        }
        else
        {
            SheetBll.GetItemList(SheetModel.TransNO, SheetModel.SheetNo, b);
        }

        if (SheetModel.TransNO == "PI")
        {
            b.ResultDt.Columns.Add("avg_rate", typeof(decimal), "IIF(sale_total= 0 , 0,  (sale_total-sub_amt) / sale_total )");
        }

        comminfo.menuId = menuId;
        comminfo.dtdata = b.ResultDt;
        comminfo.listDf = myGridView.Columns;
        //设置页面成分保存信息comminfo对象到session中；
        ICommPrint sheetPrint = Page as ICommPrint;
        sheetPrint.PrintSheet(comminfo);
        Session["pintQryData"] = comminfo;
        //导出Excel的对象
        BaseSheetExport li_Export = new BaseSheetExport();

        //查询单据的报表文件名
        if (reportName.Trim().Equals("TYSheet") || reportName.Trim().Equals("DYSheet") || reportName.Trim().Equals("PISheet")
         || reportName.Trim().Equals("DISheet") || reportName.Trim().Equals("DOSheet"))
        {
            // TY, DY, PI, DI, DO, SO and RI export their Sheet1 layout. Any other type uses the
            // main name; for example, PO exports POSheet.
            li_Export.ReportName = reportName1;
        }
        else if (reportName.Trim().Equals("SOSheet"))
        {
            li_Export.ReportName = reportName1;
        }
        else if (reportName.Trim().Equals("RISheet"))
        {
            li_Export.ReportName = reportName1;
        }
        else
        {
            li_Export.ReportName = reportName;
        }
        // TableID "2" and sheetflg "1" match the tableId and sheetflg values that Print sends to
        // the viewer page.
        li_Export.TableID = "2";
        li_Export.sheetflg = "1";
        //设置导出信息
        li_Export.LoadExport();
        //------------------------------------------------------------
        //将报表导出为EXCEL
        Microsoft.Reporting.WebForms.Warning[] warnings;
        String[] streamids;
        string contentType;
        string encoding;
        string extension;

        //根据导出的文件类型获取报表数据
        byte[] ExcelContent = li_Export.ReportViewer1.LocalReport.Render(
         "Excel", null, out contentType, out encoding, out extension, out streamids, out warnings);

        // render byte to client client
        Response.Buffer = true;
        // Clearing the buffer first keeps page markup out of the binary file.
        Response.Clear();
        Response.Charset = "UTF-8";
        Response.ContentType = contentType;
        // The empty-SheetNo branch cannot be reached because of the early return. The name is
        // therefore SheetNo plus the rendered extension, URL-encoded as UTF-8; for example,
        // SheetNo PI0001 with extension xls gives PI0001.xls.
        Response.AddHeader("content-disposition", "attachment; filename=" + HttpUtility.UrlEncode(string.IsNullOrEmpty(SheetModel.SheetNo) ? "Export" : SheetModel.SheetNo + "." + extension, System.Text.Encoding.UTF8));
        Response.BinaryWrite(ExcelContent);
        Response.Flush();
        // Response.End stops the rest of the page lifecycle so nothing is appended after the file.
        Response.End();
    }

    /// <summary>
    /// 打印设置
    /// </summary>
    /// <returns></returns>
    public bool SheetSetting()
    {
        // This reads the same menu id as Print, because ASP.NET query-string lookup ignores case.
        string menuId = Request.QueryString["menuId"].ToString();
        int tableId = 2;
        string operId = BasePage.GVar.OperId;
        GridViewEx myGridView = GetGridViewEx();
        // Settings are applied to the grid first, so the dialog opens against the operator's
        // current column layout.
        ColumnsSettingNew.CheckSettings(menuId, tableId, operId, myGridView);
        //设置
        string show = "../../CommonPage/ColumnSet.aspx?sheetflg=1&t=" + DateTime.Now.Ticks.ToString() + "&frm_id=" + Uri.EscapeDataString(menuId) + "&table_id=" + tableId + "&oper_id=" + Uri.EscapeDataString(operId ?? string.Empty);
        // This opens a centred 550x490 modal dialog. The script's callback asks for GridDataBing
        // when the dialog returns a truthy value. The method always returns true.
        ScriptManager.RegisterStartupScript(this.btnSet, this.GetType(), "SHOW", "<script>var iWidth=550;var iHeight=490;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2; var val=window.showModalDialog('" + show + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');var setColumnsCallback = function(val){if(val){GetFunc('GridDataBing');}}</script>", false);
        return true;
    }
    /// <summary>
    /// 打印设置
    /// </summary>
    /// <returns></returns>
    public bool PrintSetting()
    {
        string menuId = this.Request.QueryString["menuId"].ToString().Trim();
        // The type code is the two characters after the last "/" in the request path. For example,
        // a page named PI_Sheet.aspx yields "PI".
        string transNO = this.Request.Path.Substring(this.Request.Path.LastIndexOf('/') + 1, 2);
        string show = "var iWidth=300;var iHeight=120;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
        // The layout picker is opened as a 300x120 modal dialog with the menu id and type code.
        // The current time in the URL makes each request distinct.
        ScriptManager.RegisterStartupScript(btnDesignPrint, this.GetType(), "SHOW", "<script>" + show + " window.showModalDialog('../../CommonPage/PrintModelSeleted.aspx?indexKey=" + 1 + "&&frm_id=" + Uri.EscapeDataString(menuId) + "&&transNO=" + Uri.EscapeDataString(transNO) + "&&date=" + DateTime.Now.ToString() + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; center=yes; scroll=no; resizable=no; status=no');</script>", false);
        return true;
    }
    /// <summary>
    /// Reloads the grid's data; the column dialog's script callback refers to this method by name.
    /// </summary>
    public void GridDataBing()
    {
        GridViewEx myGrid = GetGridViewEx();
        myGrid.DataTableBing();
    }

    #region 扫描和插入数据

    /// <summary>
    /// Adds the item typed or scanned into txtItem to the temporary sheet. Each failed check shows
    /// an alert and returns false, and true is returned only when a row was written and the grid
    /// rebound.
    /// </summary>
    public bool ScanInsert()
    {
        // Scanning is allowed only while the sheet is being added or modified.
        if (CurSheetState != SheetState.Add && CurSheetState != SheetState.Modify)
        {
            BasePage.Alert("必须在单据编辑[新增和保存]状态下才可扫描！", this.Page);
            return false;
        }
        //根据是否系统参数控制是否能增加商品
        if (SheetModel.TransNO == "PI" && PubClass.GetSystemValue("must_order").Trim() == "1")
        {
            BasePage.Alert("按订单收货，不允许增加商品！", Page);
            return false;
        }
        if (SheetModel.TransNO == "RO" && PubClass.GetSystemValue("rtn_by_sheet").Trim() == "1")
        {
            BasePage.Alert("按单退货，不允许增加商品！", Page);
            return false;
        }
        decimal qty = 0;
        string itemNo = txtItem.Text.Trim();
        //根据条码得到商品编码
        itemNo = GetItemByBarcode(txtItem.Text.Trim());
        if (itemNo == string.Empty)
        {
            BasePage.Alert("扫描的条码不能为空！", Page);
            return false;
        }
        //判断是否是鲜销变码，且需变码
        string freshItem = CommonBLL.GetSystemValue("pos_plu_freshno");//鲜销码
        string plu = "";//截取鲜销码后的商品款号
        bool IsFresh = false;//是否需变码
        bool IsFreshMoney = false;//是否变码后的金额变码
        decimal dFreshRate = 0;
        decimal dFreshvalue = 0;
        // When the system value pos_plu_freshno is set and the item number starts with it, the
        // code is parsed as a variable barcode. If IsFresh comes back true, the parsed item number
        // replaces the scanned one, and the rate and value are kept for the quantity later on.
        if (!string.IsNullOrEmpty(freshItem) && itemNo.StartsWith(freshItem))
        {
            BaseSheetPage.FreshItemParse(freshItem, itemNo.Trim(), out plu, out IsFresh, out IsFreshMoney, out dFreshRate, out dFreshvalue);
            if (IsFresh)
            {
                itemNo = plu;
            }
        }

        //判断商品档案是否有商品
        if (_commSheetBll.ItemExistScan(itemNo, SheetModel.TransNO) <= 0)
        {
            BasePage.Alert("扫描的条码不存在！", Page);
            return false;
        }
        //判断该商品是否套餐
        switch (SheetModel.TransNO)
        {
            case "PO"://订货订单
            case "PI"://商品收货单
            case "RO"://退货订单

            case "AP"://采购调价单 
            case "DY"://要货调拨单
            case "DO"://门店要货订单
            case "DI"://门店要货收货单
            case "OO"://配送要货订单
            case "IO"://配送收货单
            case "YP":
                // For the listed purchasing and transfer types, a combination item number returned
                // by GetCombItemNo replaces the scanned item.
                string combItemNo = _splitBll.GetCombItemNo(itemNo);
                if (!string.IsNullOrEmpty(combItemNo))
                {
                    itemNo = combItemNo;
                }
                break;
            default:
                break;
        }
        //判断商品是否捆绑，
        BDItemInfoBll itemInfoBLL = new BDItemInfoBll();
        DataTable _itemState = itemInfoBLL.GetItemStatus(itemNo);
        // Stock and bundle checks are skipped for SS, SO, RI and PX. Rows[0] assumes GetItemStatus
        // returned at least one row.
        if (SheetModel.TransNO != "SS" && SheetModel.TransNO != "SO" && SheetModel.TransNO != "RI" && SheetModel.TransNO != "PX")
        {
            if (SheetModel.TransNO != "PI" && SheetModel.TransNO != "PO" && SheetModel.TransNO != "RO" && SheetModel.TransNO != "CR" && SheetModel.TransNO != "YP")
            {
                string s_combine_sta = _itemState.Rows[0]["combine_sta"].ToString().Trim();  //商品捆绑状态

                // For the remaining types, bundled items (combine_sta "1") and items whose
                // item_stock is not "1" are both refused.
                if (s_combine_sta == "1")
                {
                    BasePage.Alert("商品[" + itemNo + "]是捆绑商品，只能在POS收银系统销售，\\r\\n不允许在后台发生业务！", this.Page);
                    return false;
                }
                else
                {
                    string s_item_stock = _itemState.Rows[0]["item_stock"].ToString().Trim();
                    if (s_item_stock != "1")
                    {
                        BasePage.Alert("商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！", this.Page);
                        return false;
                    }
                }
            }
            else
            {
                string combine_sta = _itemState.Rows[0]["combine_sta"].ToString().Trim();  //商品捆绑状态
                string s_item_stock = _itemState.Rows[0]["item_stock"].ToString().Trim();
                // For PI, PO, RO, CR and YP an item is refused only when it is neither
                // stock-managed nor bundled. For example, combine_sta "1" with item_stock "0"
                // passes here but would fail in the branch above.
                if (s_item_stock != "1" && combine_sta != "1")
                {
                    BasePage.Alert("商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！", this.Page);
                    return false;
                }
            }
        }
        //购进商品单据 1. 收退货单的供应商是否是商品的主供应商，2.商品档案是否已停购
        if (SheetModel.TransNO == "PI" || SheetModel.TransNO == "PO" || SheetModel.TransNO == "RO")
        {
            t_pm_sheet_master tPMaster = (t_pm_sheet_master)SheetModel;
            //当收退货单的供应商不是商品的主供应商，提示不能进行业务
            string supitemCtrl = PubClass.GetSystemValue("supitem_ctrl").Trim();
            // With supitem_ctrl set to "1", the sheet's supplier must equal the item's
            // main_supcust.
            if (supitemCtrl == "1")
            {
                string supCust = _itemState.Rows[0]["main_supcust"].ToString().Trim();
                if (tPMaster.supcust_no != supCust)
                {
                    BasePage.Alert("输入商品的主供应商与选择的供应商不一致，请重新输入！", this.Page);
                    return false;
                }
            }

            //判断该商品是否停购
            _itemState = itemInfoBLL.GetItemStatus(itemNo, tPMaster.branch_no);
            string s_saleFlag = _itemState.Rows[0]["sale_flag"].ToString().Trim();

            if (s_saleFlag == "3")
            {
                BasePage.Alert("商品[" + itemNo + "]是停购商品，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！", this.Page);
                return false;
            }
        }
        //扫描的商品给hidItem变量，因当自动扫描回车无法触发SELECTEDITEM事件
        hidItems.Text = itemNo;
        //判断是否采购组、品类权限
        if (SheetModel.TransNO == "SS" || SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
        {
            t_wm_sheet_master sheetModel = (t_wm_sheet_master)SheetModel;
            if (_commSheetBll.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, sheetModel.branch_no, SheetModel.TransNO) == false)
            {
                BasePage.Alert(_commSheetBll.AlterMessage, Page);
                return false;
            }
        }
        else if (SheetModel.TransNO == "PI" || SheetModel.TransNO == "PO" || SheetModel.TransNO == "RO")
        {
            t_pm_sheet_master sheetModel = (t_pm_sheet_master)SheetModel;
            if (_commSheetBll.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, sheetModel.branch_no, SheetModel.TransNO) == false)
            {
                BasePage.Alert(_commSheetBll.AlterMessage, Page);
                return false;
            }
        }
        else
        {
            if (_commSheetBll.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, BasePage.GVar.LoginBranchNo, SheetModel.TransNO) == false)
            {
                BasePage.Alert(_commSheetBll.AlterMessage, Page);
                return false;
            }
        }

        // A false result from SelectItems ends the scan without any further alert.
        if (!SelectItems())
        {
            return false;
        }

        //必须判断，检查商品在单据中是否存在
        if (_commSheetBll.SheetItemExist(SheetModel.TransNO, SheetModel.TempSheetNo, itemNo) <= 0)
        {
            return false;
        }

        qty = SIString.TryDec(txtQty.Text.Trim());
        if (IsFresh)//按变码后的数量录入
        {
            // For a money-based variable barcode, the value parsed from the barcode replaces the
            // quantity typed in txtQty.
            if (IsFreshMoney)
            {
                qty = dFreshvalue;
            }
        }
        // A row is written only when TransNO and TempSheetNo are non-blank and the quantity is
        // above zero. A quantity of 0 returns false without an alert.
        if (SIString.TryStr(SheetModel.TransNO).Trim() != string.Empty && SIString.TryStr(SheetModel.TempSheetNo).Trim() != string.Empty && qty > 0)
        {
            // A variable barcode with a positive rate uses the rate-based insert; all other items
            // go through ScanItemNo.
            if (IsFresh && dFreshRate > 0)
            {
                //按变码方式录入
                _commSheetBll.ScanFreshItemNo(SheetModel.TransNO, SheetModel.TempSheetNo, itemNo, dFreshRate, IsFreshMoney, qty);
            }
            else
            {
                _commSheetBll.ScanItemNo(SheetModel.TransNO, SheetModel.TempSheetNo, itemNo, qty);
            }
            GetGridViewEx().DataTableBing();

            // IsChage marks the sheet as having unsaved changes.
            IsChage = true;
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
    protected void btnLeft_Click(object sender, EventArgs e)
    {
        Button linkDelete = sender as Button;
        string cmdName = linkDelete.CommandName;
        // The button's CommandName selects the action that ExecFunc runs.
        ExecFunc(cmdName);
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        Button linkDelete = sender as Button;
        string cmdName = linkDelete.CommandName;
        ExecFunc(cmdName);
    }
    protected void btnExecFunc_click(object sender, EventArgs e)
    {
        HtmlButton btn = sender as HtmlButton;
        // HTML buttons have no CommandName property, so the name is read from the attribute of the
        // same name.
        string cmdName = btn.Attributes["CommandName"];
        ExecFunc(cmdName);
    }
}
