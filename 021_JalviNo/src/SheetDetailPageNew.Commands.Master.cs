/*
 * Handles the toolbar commands and AJAX lookups shared by sheet detail pages that use this master
 * page. A button's CommandName reaches ExecFunc through btnPrint_click, and ExecFunc hands it to
 * the class's save, delete, approve, export, print and item-entry methods. Each result decides
 * which client script is registered or which alert is shown, usually carrying the message the
 * method wrote back. Two AjaxPro methods answer client calls: one for the approve-prompt setting,
 * one for an HTML panel of item, stock and permission-gated price details. FindItemOnCellEdit
 * checks an item code typed into a grid cell and opens a quantity popup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Net.Mime;
using System.Text;
using System.Web.Services;
using System.Web.Script.Services;
using System.Data;

using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControlNew;
using AjaxPro;
using EVMETOR.WebControl;
using System.Xml.Serialization;


/// <Description>单据的母页面</Description>

public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{
    #region 变量
    SheetManageBLL _commSheetBll = new SheetManageBLL();
    SIFunctions _comFun = new SIFunctions();
    BDBranchInfoBll _objBranchBll = new BDBranchInfoBll();
    BDItemCombsplitBll _splitBll = new BDItemCombsplitBll();
    #endregion

    #region 按钮功能

    /// <summary>
    /// Routes a command name to the matching operation; a name with no case falls through the
    /// switch and does nothing. The save, delete and approve methods fill strMessage by reference,
    /// and that text is later passed to a client function or shown in an alert.
    /// </summary>
    public void ExecFunc(string funcName)
    {
        // Any exception's message is stored in application state under exError, which all sessions
        // share, and the exception is then rethrown.
        try
        {
            //
            //调用的方法名作为参数，然后执行
            //如保存，则调用保存的方法
            //
            string strMessage = string.Empty;
            switch (funcName)
            {
                case "DeleteTempSheet":
                    DeleteTempSheet();
                    break;
                case "SaveAndNewSheet":
                    // On success the client function GoToNewSheet gets the save message and opens
                    // a fresh sheet; on failure the same message is shown as an alert.
                    if (SaveSheet(ref strMessage))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "NewSheet", "GoToNewSheet('" + strMessage + "')", true);
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }
                    break;
                case "SaveSheet":
                    if (SaveSheet(ref strMessage))
                    {
                        // After a good save, this script clears the client-side unsaved-changes
                        // prompt before any further script runs.
                        BasePage.RegisterJs("promptSave.ofRemove();", this.Page);

                        //盘点单保存成功之后重新统计总数量和总成本
                        if (SheetModel.TransNO.Equals("PD"))
                        {
                            // Rebinding the grid for PD sheets makes it show the totals the save
                            // recomputed.
                            GetGridViewEx().DataTableBing();
                        }

                        // Sheet types other than CR, YP and SO ask whether to approve, unless the
                        // Prompt_approve setting is exactly "0". SO has its own branch, and CR and
                        // YP just get an alert. For example, PI with Prompt_approve "1" calls
                        // AlertApprove, while PI with "0" falls to the plain alert.
                        if (SheetModel.TransNO != "CR" && SheetModel.TransNO != "YP" && SheetModel.TransNO != "SO" && PubClass.GetSystemValue("Prompt_approve") != "0")
                        {                          
                            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "AlertApprove('" + strMessage + "')", true);
                        }
                        else if (SheetModel.TransNO == "SO")
                        {
                           
                            // For SO sheets the client gets AlertApprove when prompting is on;
                            // otherwise it gets TotSumAmt with the save message.
                            if (PubClass.GetSystemValue("Prompt_approve") != "0")
                            {
                                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "AlertApprove('" + strMessage + "')", true);
                            }
                            else
                            {
                               ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "TotSumAmt('" + strMessage + "')", true);
                           }
                        }
                        else
                        {
                            BasePage.Alert(strMessage, Page);
                        }
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }
                    break;
                case "SaveAndReturn":
                    if (SaveSheet(ref strMessage))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "ReturnHome", "GoToSheetQurey('" + strMessage + "')", true);
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }
                    break;
                case "DeleteSheet":
                    if (DeleteSheet(ref strMessage))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "NewSheet", "GoToNewSheet('" + strMessage + "')", true);
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }
                    break;
                case "StopSheet":
                    StopSheet();
                    break;
                case "AgreeSheet":
                    // Agreeing is only possible when logged in to branch "0000"; from any other
                    // branch this command does nothing. Both settings default to "1" when they are
                    // not configured.
                    if (BasePage.GVar.LoginBranchNo.Trim() == "0000")
                    {
                        string strApproveLevel = PubClass.GetSystemValue("trans_appr_area", "1");
                        string strApproveAudit = PubClass.GetSystemValue("trans_appr_hq", "1");

                        /******************
                         上传并开启，上传单据/区域主管审核通过
                         开启，区域主管审核通过
                         *******************/
                        if (strApproveAudit == "1" && strApproveLevel == "0") 
                        {
                            AgreeSheet("11");
                        }
                        else if (strApproveAudit == "0" && strApproveLevel == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)//是否是区域主管
                            {
                                AgreeSheet("11");
                            }
                        }
                        else if (strApproveAudit == "1" && strApproveLevel == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)//是否是区域主管
                            {
                                AgreeSheet("01");
                            }
                            else
                            {
                                AgreeSheet("0110");
                            }
                        }
                    }
                    break;
                case "NoAgreeSheet":
                    // Rejection uses the same branch and setting checks as AgreeSheet. Each case
                    // that sends "11" or "01" there sends "44" here, and a non-area operator with
                    // both settings on sends "0140" instead of "0110".
                    if (BasePage.GVar.LoginBranchNo.Trim() == "0000")
                    {
                        string strApproveLevel = PubClass.GetSystemValue("trans_appr_area", "1");
                        string strApproveAudit = PubClass.GetSystemValue("trans_appr_hq", "1");

                        if (strApproveAudit == "1" && strApproveLevel == "0") 
                        {
                            AgreeSheet("44");
                        }
                        else if (strApproveAudit == "0" && strApproveLevel == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)//是否是区域主管
                            {
                                AgreeSheet("44");
                            }
                        }
                        else if (strApproveAudit == "1" && strApproveLevel == "1")
                        {
                            if (BasePage.GVar.IsAreaOper)//是否是区域主管
                            {
                                AgreeSheet("44");
                            }
                            else
                            {
                                AgreeSheet("0140");
                            }
                        }
                    }
                    break;
                case "ApproveSheet":
                    strMessage = string.Empty;
                    // The grid is rebound only after a successful approval. The branches below
                    // still run on failure for types other than SO, RI, PI and RO, and those types
                    // just alert the message.
                    bool iSresult = ApproveSheet(ref strMessage);
                    if (iSresult)
                    {
                        GetGridViewEx().DataTableBing();
                    }

                    // A failed approval of an SO or RI sheet stops here with an alert, so the
                    // payment scripts below run only after success for these two types.
                    if (!iSresult && SheetModel.TransNO == "SO")
                    {
                        BasePage.Alert(strMessage, Page);
                        break;
                    }
                    if (!iSresult && SheetModel.TransNO == "RI")
                    {
                        BasePage.Alert(strMessage, Page);
                        break;
                    }
                    // For SO and RI, success leads to the SalePayment client function. SO first
                    // refreshes amounts on the content page.
                    if (SheetModel.TransNO == "SO" || SheetModel.TransNO == "RI")
                    {
                        if (SheetModel.TransNO == "SO")
                        {
                            // Reflection lookup: the SO content page must expose a public
                            // parameterless instance method named UpdateAmt. If it does not,
                            // GetMethod returns null and the Invoke call throws.
                            var clasType = CPHSheetMaster.Page.GetType();
                            var mInfo = clasType.GetMethod("UpdateAmt");
                            mInfo.Invoke(CPHSheetMaster.Page, null);
                        }
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "SalePayment('" + strMessage + "')", true);
                    }
                    else if (SheetModel.TransNO == "PI" || SheetModel.TransNO == "RO")
                    {
                        // PI and RO always alert the message. Only success adds the
                        // PurchasePayment script.
                        if (!iSresult)
                        {
                           BasePage.Alert(strMessage, Page);
                            break;
                        }
                        else
                        {
                            BasePage.Alert(strMessage, Page);
                            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "PurchasePayment()", true);
                        }
                    }
                    else if (SheetModel.TransNO == "RI")
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "Prompt_approve", "AddFmRec('" + strMessage + "')", true);
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }

                    break;
                case "SaveAndApproveSheet":
                    strMessage = string.Empty;
                    // Only saves on the server. GoToApproveSheet then gets the message on the
                    // client, and approval follows as a separate command from there.
                    if (SaveSheet(ref strMessage))
                    {
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "ReturnHome", "GoToApproveSheet('" + strMessage + "')", true);
                    }
                    else
                    {
                        BasePage.Alert(strMessage, Page);
                    }
                    break;
                case "SelectItems":
                    SelectItems();
                    break;
                case "SelectItemCombsplit":
                    SelectItemCombsplit();
                    break;
                case "ChangeItemCombsplit":
                    ChangeItemCombsplit();
                    break;
                case "PageInsert":
                    PageInsert();
                    break;
                case "ExportItemNo":
                    Export("ExportItemNo");
                    break;
                case "ExportDetail":
                    Export("ExportDetail");
                    break;
                case "Print":
                    Print();
                    break;
                case "ExportSheet":
                    ExportSheet();
                    break;
                case "SheetSetting":
                    SheetSetting();
                    break;
                case "PrintSetting":
                    PrintSetting();
                    break;
                case "GridDataBing":
                    GridDataBing();
                    break;
                case "ScanInsert":
                    // A successful scan clears the entry box for the next code; a failed one keeps
                    // the text so it can be corrected. Focus returns to the box either way.
                    if (ScanInsert())
                    {
                        txtItem.Text = "";
                        txtItem.Focus();
                    }
                    else
                    {
                        txtItem.Focus();
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            this.Application["exError"] = ex.Message;
            throw ex;
        }
    }

    #endregion

    #region 公共方法
    /// <summary>
    /// Reads a public instance property by name through reflection and converts it with
    /// TryDateTime. It returns null if obj is null, the property does not exist, or reading or
    /// converting throws.
    /// </summary>
    public static DateTime? GetObjectProperty(object obj, string propertyName)
    {
        DateTime? noDate=null;

        try
        {
            if (obj == null)
            {
                return noDate;
            }

           System.Reflection.PropertyInfo pro = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

            if (pro == null)
            {
                return noDate;
            }
            
            return pro.GetValue(obj, null).TryDateTime();
        }
        catch
        {

            return noDate;
        }
    }
    #region Ajax方法



    [AjaxPro.AjaxMethod]
    /// <summary>
    /// 是否审批
    /// </summary>
    /// <returns></returns>
    public string IsApprove()
    {

        // Any value other than exactly "0", including one that is not configured, counts as
        // prompting on and returns "1".
        string strPromptApprove = PubClass.GetSystemValue("Prompt_approve");
        if (strPromptApprove != "0")
        {
            return "1";
        }
        return "0";
    }

    [AjaxPro.AjaxMethod]
    /// <summary>
    /// 获取商品参照信息
    /// </summary>
    /// <param name="ItemNO"></param>
    /// <returns></returns>
    /// 
    public string GetReferenceInfo(string TransNO,string ItemNO, string BranchNO, string SupcustNo, string FromBranchNO)
    {
        // Builds an HTML fragment of up to three dl blocks: basic info always, then stock info and
        // price info depending on TransNO. Price lines are collected in strPrice first, and the
        // price block is added only if at least one line passed its permission check.
        StringBuilder strRet = new StringBuilder();
        StringBuilder strPrice = new StringBuilder();
        BDItemInfoBll objInfoBll = new BDItemInfoBll();

        // An empty branch ends the call with an empty string, and no lookup is done.
        if (string.IsNullOrEmpty(BranchNO))
        {
            BasePage.Alert("请选择门店", Page);
            return "";
        }

        PMSheetMasterBll bll = new PMSheetMasterBll();

        // Only the first row of the result is used. With no rows, the name, sub-number and
        // supplier fields stay empty and stock stays 0.
        System.Data.DataTable dt = objInfoBll.GetReferenceInfoByItemNO(ItemNO, BranchNO);
        //基本信息
        string strItemName = string.Empty;
        string strItemSubNo = string.Empty;
        string strItemRem = string.Empty;
        string strSupcustName = string.Empty;
        string strPOCycle = string.Empty;
        decimal StockQty = 0;
        decimal strStockQty2 = 0;
        if (dt != null && dt.Rows.Count > 0)
        {
            DataRow row = dt.Rows[0];
            strItemSubNo = row["item_subno"].TryStr();
            strItemRem = row["item_rem"].TryStr();
            strItemName = row["item_name"].TryStr();
            strSupcustName = row["supcust_name"].TryStr();
            strPOCycle = row["po_cycle"].TryStr();
            StockQty = row["stock_qty"].TryDec();

        }

        strRet.Append("<div class=\"reference-item1\"><dl>");
        strRet.Append("<dt>基本信息</dt>");
        // Item text is HTML-encoded before it is put into the markup. Quantities and prices are
        // formatted with two decimals, so 12.5 becomes "12.50".
        strRet.AppendFormat("<dd>货&nbsp;&nbsp;&nbsp;号 ：{0}</dd>", HttpUtility.HtmlEncode(ItemNO));
        strRet.AppendFormat("<dd title='{0}'>品&nbsp;&nbsp;&nbsp;名 ：{0}</dd>", HttpUtility.HtmlEncode(strItemName));
        strRet.AppendFormat("<dd>自编码 ：{0}</dd>", HttpUtility.HtmlEncode(strItemSubNo));
        strRet.AppendFormat("<dd title='{0}'>供应商 ：{0}</dd>", HttpUtility.HtmlEncode(strSupcustName));
        strRet.Append("</dl></div>");

        // 单据类型[进/退/存/出]  库存信息[当前库存]
        switch (TransNO)
        {
            case "PO":
            case "PI":
            case "RO":
                strRet.Append("<div class=\"reference-item2\"><dl>");
                strRet.Append("<dt>库存信息</dt>");
                strRet.AppendFormat("<dd>当前库存 ：{0}</dd>", StockQty.ToString("0.00"));
                strRet.Append("</dl></div>");
                // PriceRight is read as a string of one-character flags, where "1" grants that
                // price. Position 0 gates the purchase price and position 2 the sale price.
                // Position 3 gates wholesale or cost price, and position 5 gates delivery or cost
                // price, depending on the case. Substring throws if the string is too short for
                // the position it asks for.
                if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                {
                    decimal salePrice = PubClass.GetSalePrice(ItemNO, BranchNO);
                    strPrice.AppendFormat("<dd>销售价 ：{0}</dd>", salePrice.ToString("0.00"));
                }
                if (BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                {
                    // The purchase price depends on the supplier passed in as well as the item and
                    // branch.
                    decimal purPrice = PubClass.GetValidPrice(ItemNO, SupcustNo, BranchNO);
                    strPrice.AppendFormat("<dd>采购价 ：{0}</dd>", purPrice.ToString("0.00"));
                }
                if (strPrice.Length > 0)
                {
                    strRet.Append("<div class=\"reference-item3\"><dl>");
                    strRet.Append("<dt>价格信息</dt>");
                    strRet.Append(strPrice.ToString());
                    strRet.Append("</dl></div>");
                }
                break;
            case "SS":
            case "SO":
            case "RI":
                strRet.Append("<div class=\"reference-item2\"><dl>");
                strRet.Append("<dt>库存信息</dt>");
                strRet.AppendFormat("<dd>当前库存 ：{0}</dd>", StockQty.ToString("0.00"));
                strRet.Append("</dl></div>");
                if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                {
                    decimal salePrice = PubClass.GetSalePrice(ItemNO, BranchNO);
                    strPrice.AppendFormat("<dd>销售价 ：{0}</dd>", salePrice.ToString("0.00"));
                }
                if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                {
                    // For sale-side sheets, flag 3 shows the wholesale price for this customer and
                    // branch.
                    decimal salePrice = PubClass.GetBasePrice(ItemNO, SupcustNo, BranchNO);
                    strPrice.AppendFormat("<dd>批发价 ：{0}</dd>", salePrice.ToString("0.00"));
                }
                if (strPrice.Length > 0)
                {
                    strRet.Append("<div class=\"reference-item3\"><dl>");
                    strRet.Append("<dt>价格信息</dt>");
                    strRet.Append(strPrice.ToString());
                    strRet.Append("</dl></div>");
                }
                break;
            case "DY":
            case "AP":
            case "DI":
            case "DO":
                // 目标商店(到)库存(分店的本地库存) 当前门店(从) 库存(总店的库存)
                StockQty = bll.GetStockQty(ItemNO, BranchNO);
                strStockQty2 = bll.GetStockQty(ItemNO, FromBranchNO);
                strRet.Append("<div class=\"reference-item2\"><dl>");
                strRet.Append("<dt>库存信息</dt>");
                strRet.AppendFormat("<dd>当前库存 ：{0}</dd>", StockQty.ToString("0.00"));
                strRet.AppendFormat("<dd>目标库存 ：{0}</dd>", strStockQty2.ToString("0.00"));
                strRet.Append("</dl></div>");
                if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                {
                    decimal salePrice = PubClass.GetSalePrice(ItemNO, FromBranchNO);
                    strPrice.AppendFormat("<dd>销售价 ：{0}</dd>", salePrice.ToString("0.00"));
                }
                if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                {
                    // The delivery price is read with both branches and the login branch, so the
                    // same item can show a different value depending on who is logged in.
                    decimal SchemePrice = PubClass.GetSchemePrice(ItemNO, BranchNO, FromBranchNO, BasePage.GVar.LoginBranchNo);
                    strPrice.AppendFormat("<dd>配送价 ：{0}</dd>", SchemePrice.ToString("0.00"));
                }
                if (strPrice.Length > 0)
                {
                    strRet.Append("<div class=\"reference-item3\"><dl>");
                    strRet.Append("<dt>价格信息</dt>");
                    strRet.Append(strPrice.ToString());
                    strRet.Append("</dl></div>");
                }
                break;
            case "OO":
            case "CS":
                strRet.Append("<div class=\"reference-item2\"><dl>");
                strRet.Append("<dt>库存信息</dt>");
                strRet.AppendFormat("<dd>当前库存 ：{0}</dd>", StockQty.ToString("0.00"));
                strRet.Append("</dl></div>");
                if (BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                {
                    decimal salePrice = PubClass.GetSalePrice(ItemNO, BranchNO);
                    strPrice.AppendFormat("<dd>销售价 ：{0}</dd>", salePrice.ToString("0.00"));
                }
                if (BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                {
                    BDItemInfoBll Costbll = new BDItemInfoBll();
                    decimal AvgCost = Costbll.GetAvgCost(ItemNO, BranchNO);
                    if (string.IsNullOrEmpty(AvgCost.ToString()))
                    {
                        AvgCost = PubClass.GetAvgCost(ItemNO, BranchNO);
                    }
                    // An average cost of zero falls back to a purchase price looked up with no
                    // supplier at the login branch. For example, an item never costed at BranchNO
                    // shows that price instead of 0.00.
                    if (AvgCost == 0)
                    {
                        AvgCost = PubClass.GetValidPrice(ItemNO, "", BasePage.GVar.LoginBranchNo);
                    }
                    strPrice.AppendFormat("<dd>成本价 ：{0}</dd>", AvgCost.ToString("0.00"));
                }
                if (strPrice.Length > 0)
                {
                    strRet.Append("<div class=\"reference-item3\"><dl>");
                    strRet.Append("<dt>价格信息</dt>");
                    strRet.Append(strPrice.ToString());
                    strRet.Append("</dl></div>");
                }
                break;
            // [调拨单]   库存信息[调出仓库库存,调入仓库库存]
            case "IO":
                // For IO sheets, BranchNO fills the outgoing-warehouse line and FromBranchNO the
                // incoming-warehouse line. The cost price is gated by flag 5, not flag 3.
                StockQty = bll.GetStockQty(ItemNO, BranchNO);
                strStockQty2 = bll.GetStockQty(ItemNO, FromBranchNO);
                strRet.Append("<div class=\"reference-item2\"><dl>");
                strRet.Append("<dt>库存信息</dt>");
                strRet.AppendFormat("<dd>调出仓库库存 ：{0}</dd>", StockQty.ToString("0.00"));
                strRet.AppendFormat("<dd>调入仓库库存 ：{0}</dd>", strStockQty2.ToString("0.00"));
                strRet.Append("</dl></div>");
                if (BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                {
                    BDItemInfoBll Costbll = new BDItemInfoBll();
                    decimal AvgCost = Costbll.GetAvgCost(ItemNO, BranchNO);
                    if (string.IsNullOrEmpty(AvgCost.ToString()))
                    {
                        AvgCost = PubClass.GetAvgCost(ItemNO, BranchNO);
                    }
                    if (AvgCost == 0)
                    {
                        AvgCost = PubClass.GetValidPrice(ItemNO, "", BasePage.GVar.LoginBranchNo);
                    }
                    strPrice.AppendFormat("<dd>成本价 ：{0}</dd>", AvgCost.ToString("0.00"));
                }
                if (strPrice.Length > 0)
                {
                    strRet.Append("<div class=\"reference-item3\"><dl>");
                    strRet.Append("<dt>价格信息</dt>");
                    strRet.Append(strPrice.ToString());
                    strRet.Append("</dl></div>");
                }
                break;

        }

        // A TransNO matched by no case returns only the basic-info block.
        return strRet.ToString();
    }

    /// <summary>
    /// A state of 0 means the code was not found, so the cell edit is cancelled. A state of 1 or
    /// more opens the quantity popup. A negative state matches neither branch and leaves e.Cancel
    /// as it was.
    /// </summary>
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e, string itemNo)
    {

        string TransNO = SheetModel.TransNO;

        int istate = SheetBll.ItemExist(itemNo.Trim(), TransNO);
       
        if (istate == 0) //检查是否存在该商品
        {
            // FL sheets cancel silently. FC, FG, NG and AO report a missing fee code, and all
            // other types report a missing item. The alert text is JavaScript-encoded and then
            // keyboardEventHandler moves focus.
            if (TransNO != "FL")
            {
                if (TransNO == "FC" || TransNO == "FG" || TransNO == "NG" || TransNO == "AO")//费用调整单
                {
                    BasePage.RegisterJs("alert('费用代码[" + HttpUtility.JavaScriptStringEncode(itemNo.Trim()) + "]不存在！');keyboardEventHandler(37,document.lastFocusElementId);", Page);
                }
                else
                {
                    BasePage.RegisterJs("alert('商品[" + HttpUtility.JavaScriptStringEncode(itemNo.Trim()) + "]不存在！');keyboardEventHandler(37,document.lastFocusElementId);", Page);
                }
            }
            e.Cancel = true;
        }
        else if (istate >= 1)
        {

            // Preconditions: the edited column must be an EditClickCellField, and the cell's first
            // control must be a TextBox; otherwise these casts give null and later use throws.
            EditClickCellField clickField = ((GridViewEx)sender).Columns[e.ColumnIndex] as EditClickCellField;

            TextBox txt = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
            // As written, this test holds for every TransNO except FL. So only FL takes the else
            // branch, which omits MasterValiad, freQty, BranchStock and TransNO and waits 200 ms
            // instead of 0.
            if (TransNO == "FC" || TransNO == "FG" || TransNO == "NG" || TransNO != "FL" || TransNO == "AO")
            {
                BasePage.RegisterJs2("OpenPreQty", "setTimeout(function(){" +
                   "if (!MasterValiad()) return false;PopWindow('" + clickField.BtnURL + "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(itemNo.Trim()) + "')+'&freQty=1&BranchStock='+document.all.ctl00_hidBranchStock.value+'&TransNO='+document.all.ctl00_hidTransNO.value,'" + clickField.OpenParam + "','" + txt.ClientID + "')},0);", Page);
            }
            else
            {
                //费用不需要传参数
                BasePage.RegisterJs2("OpenPreQty", "setTimeout(function(){" +
                    "PopWindow('" + clickField.BtnURL + "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(itemNo.Trim()) + "'),'" + clickField.OpenParam + "','" + txt.ClientID + "')},200)", Page);
            }

            // The typed code is cleared from the cell, because the chosen quantity comes back
            // through the popup targeting this TextBox.
            txt.Text = string.Empty;
            e.Cancel = false;
        }
    }
    #endregion
    #endregion

    #region 按钮单击事件
    protected void btnGoServer_click(object sender, EventArgs e)
    {
    }

    protected void btnPrint_click(object sender, EventArgs e)
    {
        // The sender must be an HtmlButton. Its CommandName attribute is passed unchanged to
        // ExecFunc, so it has to match one of the case labels to have any effect.
        HtmlButton btnPrint = sender as HtmlButton;
        ExecFunc(btnPrint.Attributes["CommandName"]);
    }
    #endregion

    protected void ScriptManager_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
    {
        // Keeps only stack-trace lines containing both 位置 and 行号, which are the localized frames
        // carrying file and line details. They are joined with no separator and appended after the
        // exception message. If no frame matches, the message ends with a bare line break.
        string[] strError = e.Exception.StackTrace.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

        string position = string.Empty;
        for (int pos = 0; pos < strError.Length; pos++)
        {
            if (strError[pos].Contains("位置") && strError[pos].Contains("行号"))
            {
                position = position + strError[pos];
            }

        }

        ScriptManager2.AsyncPostBackErrorMessage = e.Exception.Message + "\r\n" + position;
    }
    public void btnPosPrint_Click(object sender, System.EventArgs e)
    {
        // Forwards the click to the btnPosTypePrint button inside CHPSheetDetail on the client;
        // FindControl must find it, or ClientID throws. The script key is the current second, so
        // two clicks that fall on the same second value share one key.
        string btnPath = CHPSheetDetail.FindControl("btnPosTypePrint").ClientID;
        BasePage.RegisterJs2(DateTime.Now.Second.ToString(), "document.getElementById('" + btnPath + "').click();", Page);
    }
}
