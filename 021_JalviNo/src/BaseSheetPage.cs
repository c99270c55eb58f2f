/*
 * Shared server side of the document-entry pages. Subclasses supply extra system settings, and on
 * first load the page sends them to the client as JSON in a hidden field on the master page. The
 * AjaxPro methods answer client calls while a sheet is edited: scanning a code (including
 * fresh-produce codes parsed by DoFreshItemParse), selecting items into grid rows built by
 * SelectItemHashtable or CRSelectItemHashtable, and checking the grid before saving. The save
 * checks all read the grid as a flat list of row/column/value cells, group the cells by row index,
 * and return a comma-separated list of flagged item numbers inside an object-literal string.
 * Behaviour branches throughout on the transNo code, and several checks run only when a system
 * setting equals "1".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVMETOR.WebControl;
using AjaxPro;

/// <summary>
/// Abstract: each concrete page must implement GetSysParams. The column helpers, code scanning and
/// save checks are inherited unchanged and are called from client script by name.
/// </summary>
public abstract class BaseSheetPage : BasePage
{
    #region 变量
    /// <summary>
    /// Created once per page instance in the constructor. GetItemByBarcode and ScanInsert reuse it
    /// for barcode mapping, existence checks and data-permission checks, and ScanInsert reads its
    /// AlterMessage after a failed permission check.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.SheetManageBLL _sheetManageBLL;
    #endregion

    #region 构造方法
    /// <summary>
    /// Hooks BaseSheetPage_Load onto the page's Load event here, so every derived page gets the
    /// system parameters without calling anything itself.
    /// </summary>
    public BaseSheetPage()
    {
        _sheetManageBLL = new EVMETOR.ISHOP4.BLL.SheetManageBLL();
        this.Load += new EventHandler(this.BaseSheetPage_Load);
    }
    #endregion

    #region 事件

    /// <summary>
    /// 加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BaseSheetPage_Load(Object sender, EventArgs e)
    {
        // Runs only on the first request, so the settings are read and serialized once per visit
        // and not again on each postback.
        if (!Page.IsPostBack)
        {
            SetSysParams();
        }
    }
    #endregion
    #region 属性
    /// <summary>
    /// Shared by IsKBItemDetail, IsCombineItem, SelectItems, CRSelectItems and ScanInsert for
    /// combination and split lookups between items. The field initializer creates it together with
    /// the page instance.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDItemCombsplitBll _splitBll = new EVMETOR.ISHOP4.BLL.BDItemCombsplitBll();
    #endregion
    #region 方法
    /// <summary>
    /// 获取界面需要用到的系统参数
    /// </summary>
    /// <param name="ht"></param>
    /// <returns></returns>
    protected abstract Hashtable GetSysParams(Hashtable ht);

    /// <summary>
    /// 设置参数列表
    /// </summary>
    private void SetSysParams()
    {
        //默认的系统参数
        Hashtable htSysParams = new Hashtable();
        //需要使用其它系统参数的界面可复写此方法,获取该界面需要用到的系统参数
        htSysParams = GetSysParams(htSysParams);
        // Added after the subclass hook, so every page sends the quantity/amount switch that
        // CheckQtyAmt also reads. If a subclass has already put this key into the table,
        // Hashtable.Add throws ArgumentException.
        htSysParams.Add("sheet_qty_amt", 0);
        //找到相应系统参数
        if (htSysParams.Count != 0)
        {
            // The key added just above makes the count at least one, so this lookup always runs.
            // PubClass.GetSysParms receives the table of requested keys, and the table it returns
            // is what gets serialized.
            htSysParams = PubClass.GetSysParms(htSysParams);
        }
        //加入公共系统参数
        htSysParams = SetGlobalFormat(htSysParams);
        // The master page must contain an HtmlInputHidden with id hidSysParams; if FindControl
        // returns null, the assignment throws a NullReferenceException during Load. Client script
        // reads the settings from this JSON.
        string jsonSysParams = Newtonsoft.Json.JsonConvert.SerializeObject(htSysParams);
        ((System.Web.UI.HtmlControls.HtmlInputHidden)Master.FindControl("hidSysParams")).Value = jsonSysParams;
    }

    /// <summary>
    /// SetExColumns
    /// </summary>
    /// <param name="grid"></param>
    public void SetExColumns(GridViewEx grid)
    {
        // Appends the columns after those the grid already defines, in pro_code1 to pro_code6
        // order, leaving out properties that are switched off. Their DataField names match the
        // pro_code keys that SelectItemHashtable puts into every row.
        List<BoundFieldEx> itemProField = GetItemProColumn();
        foreach (BoundFieldEx field in itemProField)
        {
            grid.Columns.Add(field);
        }
    }


    /// <summary>
    /// 生鲜码解析
    /// </summary>
    /// <param name="strFreshNo">生鲜码编号</param>
    /// <param name="itemNo">条码</param>
    /// <param name="strFreshItem">解析的商品</param>
    /// <param name="bFreshItem">是否标识为生鲜码</param>
    /// <param name="bFreshWgt">生鲜码数量是否有效</param>
    /// <param name="decFreshAmt">生鲜码金额</param>
    /// <param name="decFreshQty">生鲜码数量</param>
    public static void FreshItemParse(string strFreshNo, string itemNo, out string strFreshItem, out bool bFreshItem, out bool bFreshWgt, out decimal decFreshAmt, out decimal decFreshQty)
    {
        // Overload for server callers. The out values start empty, false or zero, so they are
        // defined even when parsing stops early. The extra locals are scratch state that
        // DoFreshItemParse needs as ref parameters; nothing reads them afterwards.
        strFreshItem = "";
        bFreshItem = false;
        bFreshWgt = false;
        decFreshAmt = 0;
        decFreshQty = 0;
        int iFreshLen = 0;
        string strValue = "";
        decimal decAmtPercent = 0;
        decimal decWgtPercent = 0;

        DoFreshItemParse(strFreshNo, itemNo, ref strFreshItem, ref bFreshItem, ref bFreshWgt, ref decFreshAmt, ref decFreshQty, ref iFreshLen, ref strValue, ref decAmtPercent, ref decWgtPercent);
    }
    /// <summary>
    /// 生鲜码解析
    /// </summary>
    /// <param name="strFreshNo">生鲜码编号</param>
    /// <param name="itemNo">条码</param>
    /// <param name="strFreshItem">解析的商品</param>
    /// <param name="bFreshItem">是否标识为生鲜码</param>
    /// <param name="bFreshWgt">生鲜码数量是否有效</param>
    /// <param name="decFreshAmt">生鲜码金额</param>
    /// <param name="decFreshQty">生鲜码数量</param>
    /// <param name="iFreshLen"></param>
    /// <param name="strValue"></param>
    /// <param name="decAmtPercent"></param>
    /// <param name="decWgtPercent"></param>
    private static void DoFreshItemParse(string strFreshNo, string itemNo, ref string strFreshItem, ref bool bFreshItem, ref bool bFreshWgt, ref decimal decFreshAmt, ref decimal decFreshQty, ref int iFreshLen, ref string strValue, ref decimal decAmtPercent, ref decimal decWgtPercent)
    {
        // Splits a fresh-produce code into item number, weight and/or amount using system
        // settings. The result is kept only for items whose measure flag is "1" or "2". The method
        // never checks that itemNo starts with strFreshNo; it only skips strFreshNo.Length leading
        // characters, so callers must test the prefix first, as ScanInsert does. Any exception is
        // swallowed and all outputs are reset to the non-fresh state.
        try
        {
            //条码识别规则
            string strItemFormat = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_id_format");

            //金额精度
            strValue = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshamt");
            // Maps the amount setting to a divisor: "0" to "3" give 1, 10, 100 and 1000. Any other
            // value, including an empty one, falls back to 100, so a raw amount of 01234 becomes
            // 12.34 by default.
            switch (strValue)
            {
                case "0":
                    decAmtPercent = 1;
                    break;
                case "1":
                    decAmtPercent = 10;
                    break;
                case "2":
                    decAmtPercent = 100;
                    break;
                case "3":
                    decAmtPercent = 1000;
                    break;
                default:
                    decAmtPercent = 100;
                    break;
            }

            //数量精度	
            strValue = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshqty");
            // The quantity setting picks 0 to 4 decimal places and defaults to 2 for unknown
            // values; the next line turns the count into a multiplier.
            switch (strValue)
            {
                case "0":
                    decWgtPercent = 0;
                    break;
                case "1":
                    decWgtPercent = 1;
                    break;
                case "2":
                    decWgtPercent = 2;
                    break;
                case "3":
                    decWgtPercent = 3;
                    break;
                case "4":
                    decWgtPercent = 4;
                    break;
                default:
                    decWgtPercent = 2;
                    break;
            }

            // Turns the decimal-places count into a factor of ten to the power minus n: 2 becomes
            // 0.01 and 3 becomes 0.001. With 3 places, a raw weight of 01500 later becomes 1.5.
            decWgtPercent = Convert.ToDecimal(1 / Math.Pow(10, Convert.ToDouble(decWgtPercent)));
            // 13-character codes carry either a weight or an amount, depending on the format
            // setting; 18-character codes carry both. Any other length returns at once with every
            // output still at its initial value.
            if (itemNo.Length == 13)
            {
                bFreshItem = true;
                // The format setting must be longer than two characters, with a slash at a
                // position after the first character. The first character selects the weight
                // layout, and the text after the second character gives the weight length. If the
                // setting fails this test, the code stays marked fresh but nothing is extracted,
                // and control continues to the measure-flag check with an empty item number.
                if (strItemFormat.Length > 2 && strItemFormat.IndexOf('/') > 0)
                {
                    if (strItemFormat.Substring(0, 1) == "1")
                    {
                        //解析规则
                        int.TryParse(strItemFormat.Substring(2), out iFreshLen);
                        // A zero, negative or unparsable length returns with bFreshItem true and
                        // no item, weight or amount, and the measure-flag check is skipped.
                        if (iFreshLen > 0)
                        {
                            bFreshWgt = true;
                            // The item digits run from the end of the prefix up to the weight
                            // field, and the final character is left out. Example: prefix length 2
                            // and weight length 5 on 13 characters give Substring(2, 13 - 2 - 5 -
                            // 1), the five characters at positions 2 to 6.
                            strFreshItem = itemNo.Substring(strFreshNo.Length, itemNo.Length - strFreshNo.Length - iFreshLen - 1);
                            // The weight field follows the item digits; in the example above it is
                            // positions 7 to 11. It stays a raw integer here and is scaled by
                            // decWgtPercent only for items whose measure flag is "1".
                            decFreshQty = Convert.ToDecimal(itemNo.Substring(strFreshNo.Length + strFreshItem.Length, iFreshLen));
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        bFreshWgt = false;
                        // In the amount layout, the item takes the positions from the end of the
                        // prefix up to 6, and the amount takes positions 7 to 11. Example: prefix
                        // length 1 on 2123456012345 gives item 123456 and raw amount 01234, which
                        // the default divisor turns into 12.34.
                        strFreshItem = itemNo.Substring(strFreshNo.Length, 7 - strFreshNo.Length);
                        decFreshAmt = Convert.ToDecimal(itemNo.Substring(7, 5));
                        decFreshAmt = decFreshAmt / decAmtPercent;
                    }
                }
            }
            else if (itemNo.Length == 18)//商品条码有推荐号with数量with金额
            {
                // 18-character layout: item from the end of the prefix up to position 6, amount at
                // positions 7 to 11, quantity at 12 to 16, and the last character unused. Both
                // weight and amount are treated as present.
                bFreshItem = true;
                bFreshWgt = true;
                strFreshItem = itemNo.Substring(strFreshNo.Length, 7 - strFreshNo.Length);
                decFreshAmt = Convert.ToDecimal(itemNo.Substring(7, 5));
                decFreshQty = Convert.ToDecimal(itemNo.Substring(12, 5));

                decFreshAmt = decFreshAmt / decAmtPercent;

                // A zero amount or quantity clears both flags, but the partly parsed item, amount
                // and quantity stay in the outputs.
                if (decFreshAmt <= 0 || decFreshQty <= 0)
                {
                    bFreshItem = false;
                    bFreshWgt = false;
                    return;
                }
            }
            else
            {
                // The early return keeps every output at its initial non-fresh value.
                return;
            }
            //是否称重商品
            //打包货、礼品、组合/捆绑
            EVMETOR.ISHOP4.BLL.BDItemInfoBll _bll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
            // The parsed item's measure flag must be "1" or "2". Any other value discards the
            // whole parse, so ScanInsert handles the scanned code as an ordinary item number.
            string strMeasureFlag = _bll.getMeasureFlag(strFreshItem);
            if (strMeasureFlag != "1" && strMeasureFlag != "2")
            {
                strFreshItem = "";
                bFreshItem = false;
                bFreshWgt = false;
                decFreshAmt = 0;
                decFreshQty = 0;
                return;
            }
            if (strMeasureFlag == "1")
            {
                // Only items with flag "1" have their quantity scaled to decimals. With flag "2"
                // the raw integer from the code is kept, so 00003 stays 3.
                decFreshQty = decFreshQty * (decWgtPercent);
            }
        }
        catch (Exception )
        {
            // Any failure lands here and resets every output, so callers see a plain non-fresh
            // code. Examples are a code shorter than the offsets used above, or non-digits in a
            // numeric field.
            strFreshItem = "";
            bFreshItem = false;
            bFreshWgt = false;
            decFreshAmt = 0;
            decFreshQty = 0;
        }
    }
    /// <summary>
    /// 费用与属性的列
    /// </summary>
    /// <returns></returns>
    protected List<BoundFieldEx> GetItemProColumn()
    {
        // Builds up to six optional grid columns from the settings item_pro_code1 to
        // item_pro_code6, each read with the default "0".
        List<BoundFieldEx> listRet = new List<BoundFieldEx>();
        string item_pro_code1 = PubClass.GetSystemValue("item_pro_code1", "0");
        string item_pro_code2 = PubClass.GetSystemValue("item_pro_code2", "0");
        string item_pro_code3 = PubClass.GetSystemValue("item_pro_code3", "0");
        string item_pro_code4 = PubClass.GetSystemValue("item_pro_code4", "0");
        string item_pro_code5 = PubClass.GetSystemValue("item_pro_code5", "0");
        string item_pro_code6 = PubClass.GetSystemValue("item_pro_code6", "0");

        // A setting that is empty or exactly "0" switches that property column off.
        if (!string.IsNullOrEmpty(item_pro_code1) && !item_pro_code1.Equals("0"))
        {
            BoundFieldEx f1 = new BoundFieldEx();
            string[] head = item_pro_code1.Split('/');
            // The header is the text after the first slash, so a value like 1/Colour gives the
            // header Colour. A value without a slash still adds the column, with an empty header.
            f1.HeaderText = head.Length > 1 ? head[1] : "";
            f1.HeaderStyle.Width = 120;
            // DataField, SortExpression and ColName all use the fixed key pro_code1. It must match
            // the key filled by SelectItemHashtable and CRSelectItemHashtable, or the column shows
            // nothing.
            f1.DataField = "pro_code1";
            f1.SortExpression = "pro_code1";
            f1.ColName = "pro_code1";
            listRet.Add(f1);
        }

        // Same pattern for setting item_pro_code2 and key pro_code2; the blocks for properties 3
        // to 6 follow it unchanged.
        if (!string.IsNullOrEmpty(item_pro_code2) && !item_pro_code2.Equals("0"))
        {
            BoundFieldEx f2 = new BoundFieldEx();
            string[] head = item_pro_code2.Split('/');
            f2.HeaderText = head.Length > 1 ? head[1] : "";
            f2.HeaderStyle.Width = 120;
            f2.DataField = "pro_code2";
            f2.SortExpression = "pro_code2";
            f2.ColName = "pro_code2";
            listRet.Add(f2);
        }

        if (!string.IsNullOrEmpty(item_pro_code3) && !item_pro_code3.Equals("0"))
        {
            BoundFieldEx f3 = new BoundFieldEx();
            string[] head = item_pro_code3.Split('/');
            f3.HeaderText = head.Length > 1 ? head[1] : "";
            f3.HeaderStyle.Width = 120;
            f3.DataField = "pro_code3";
            f3.SortExpression = "pro_code3";
            f3.ColName = "pro_code3";
            listRet.Add(f3);
        }

        if (!string.IsNullOrEmpty(item_pro_code4) && !item_pro_code4.Equals("0"))
        {
            BoundFieldEx f4 = new BoundFieldEx();
            string[] head = item_pro_code4.Split('/');
            f4.HeaderText = head.Length > 1 ? head[1] : "";
            f4.HeaderStyle.Width = 120;
            f4.DataField = "pro_code4";
            f4.SortExpression = "pro_code4";
            f4.ColName = "pro_code4";
            listRet.Add(f4);
        }

        if (!string.IsNullOrEmpty(item_pro_code5) && !item_pro_code5.Equals("0"))
        {
            BoundFieldEx f5 = new BoundFieldEx();
            string[] head = item_pro_code5.Split('/');
            f5.HeaderText = head.Length > 1 ? head[1] : "";
            f5.HeaderStyle.Width = 120;
            f5.DataField = "pro_code5";
            f5.SortExpression = "pro_code5";
            f5.ColName = "pro_code5";
            listRet.Add(f5);
        }

        if (!string.IsNullOrEmpty(item_pro_code6) && !item_pro_code6.Equals("0"))
        {
            BoundFieldEx f6 = new BoundFieldEx();
            string[] head = item_pro_code6.Split('/');
            f6.HeaderText = head.Length > 1 ? head[1] : "";
            f6.HeaderStyle.Width = 120;
            f6.DataField = "pro_code6";
            f6.SortExpression = "pro_code6";
            f6.ColName = "pro_code6";
            listRet.Add(f6);
        }

        // An empty list is valid; SetExColumns then leaves the grid unchanged.
        return listRet;
    }

    /// <summary>
    /// ajax方式获取获取生鲜码
    /// </summary>
    /// <param name="strFreshNo">生鲜码编号</param>
    /// <param name="itemNo">条码</param>	
    /// <returns>生鲜码的商品号,是否是生鲜码商品,生鲜数量是否有效,生鲜金额,生鲜数量</returns>
    [AjaxPro.AjaxMethod]
    public string FreshItemParse(string strFreshNo, string itemNo)
    {
        // Client-facing overload: runs the same parse and flattens the outputs into an
        // object-literal string. It does not check the prefix either, so the client must send only
        // codes that start with strFreshNo.
        string strFreshItem = "";
        bool bFreshItem = false;
        bool bFreshWgt = false;
        decimal decFreshAmt = 0;
        decimal decFreshQty = 0;
        int iFreshLen = 0;
        string strValue = "";
        decimal decAmtPercent = 0;
        decimal decWgtPercent = 0;
        DoFreshItemParse(strFreshNo, itemNo, ref strFreshItem, ref bFreshItem, ref bFreshWgt, ref decFreshAmt, ref decFreshQty, ref iFreshLen, ref strValue, ref decAmtPercent, ref decWgtPercent);
        string bFreshItem2 = "0";
        if (bFreshItem)
        {
            bFreshItem2 = "1";
        }
        // bFreshItem is written as 1 or 0, and bFreshWgt as the quoted text True or False from
        // bool.ToString. The two decimals use the server's current culture formatting.
        return "{strFreshItem:'" + strFreshItem + "',bFreshItem:" + bFreshItem2 + ",bFreshWgt:'" + bFreshWgt + "',decFreshAmt:" + decFreshAmt + ",decFreshQty:" + decFreshQty + " }";
    }


    /// <summary>
    ///  格式化日期时间 yyyy/MM/dd HH:mm:ss
    /// </summary>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetCurTime()
    {
        // Uses the web server's local clock, on a 24-hour clock in year/month/day order. In .NET
        // custom formats the slash stands for the current culture's date separator.
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }

    /// <summary>
    /// 检查进货价是否超出范围
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckInPriceBeforeSave(string transNo, string jsonData)
    {
        // Flags purchase rows whose entered price is above the item's file purchase price. Only PO
        // and PI are compared; other codes return an empty list. success is true even when an
        // exception is caught; the client recognises failure by error:true, and the exception
        // message is placed in data.
        try
        {
            // The grid arrives as a flat list of cells, each with rowIndex, colName and value.
            // Backslashes become forward slashes before parsing, so any value with a backslash is
            // compared and reported with a slash.
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            if (items.Count > 0)
            {
                string itemNo = string.Empty;
                decimal validPrice = 0;

                // Negative row indexes are ignored, and each row is visited once in ascending
                // order, so flagged items follow grid order.
                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    // Takes only this row's item and price cells; if a column appears twice in a
                    // row, the later cell wins. Both values are reset for each row, so a row
                    // without a price cell compares as 0.
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "valid_price"));
                    itemNo = string.Empty;
                    validPrice = 0;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName)
                        {
                            case "item_no":
                                // Item numbers are trimmed, and a row whose item number is empty
                                // is skipped below, whatever its price.
                                itemNo = item.value.Trim();
                                break;
                            case "valid_price":
                                validPrice = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        switch (transNo)
                        {
                            case "PO":
                            case "PI":
                                // GetInPrice returns text that SIString.TryDec turns into a
                                // decimal. Example: price 12.50 against a file price of 12.00
                                // flags the item; equal prices pass.
                                if (validPrice > EVMETOR.Common.SIString.TryDec(GetInPrice(itemNo)))
                                {
                                    message += itemNo + ",";
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Items are appended with trailing commas and the last comma is trimmed, so three
                // flagged rows give A,B,C and none gives an empty string. An item on two rows
                // appears twice.
                message = message.TrimEnd(',');
            }

            // data carries the comma-separated list for the client to show; an empty data means
            // nothing was flagged.
            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 检查成本价是否超出范围
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="branchNo"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckCostPriceBeforeSave(string transNo, string branchNo, string jsonData)
    {
        // Compares entered prices with the average cost at branchNo, in opposite directions by
        // sheet type. Sales sheets flag prices below cost, and purchase sheets flag prices above
        // it. Input parsing, row grouping and response shape follow CheckInPriceBeforeSave.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            if (items.Count > 0)
            {
                string itemNo = string.Empty;
                decimal validPrice = 0;

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "valid_price"));
                    itemNo = string.Empty;
                    validPrice = 0;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName)
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                            case "valid_price":
                                validPrice = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        switch (transNo)
                        {
                            // For SS and SO, cost 8.00 with price 7.50 flags the item; price 8.00
                            // passes.
                            case "SS":
                            case "SO":
                                if (validPrice < EVMETOR.Common.SIString.TryDec(GetCostPrice(itemNo, branchNo)))
                                {
                                    message += itemNo + ",";
                                }
                                break;
                            // For PO and PI, cost 8.00 with price 8.10 flags the item; equal
                            // values pass.
                            case "PO":
                            case "PI":
                                if (validPrice > EVMETOR.Common.SIString.TryDec(GetCostPrice(itemNo, branchNo)))
                                {
                                    message += itemNo + ",";
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 检查下限
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="branchNoOut"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckMinStockBeforeSave(string transNo, string branchNoOut, string jsonData)
    {
        // Flags rows whose quantity would take stock at branchNoOut below its lower limit. Only
        // items for which SelectOrderMessage returns at least one row are checked, and items with
        // no lower limit set are skipped.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            if (items.Count > 0)
            {
                string itemNo = string.Empty;
                decimal stockQty = 0;
                decimal caculateStockQty = 0;
                string stockMin = string.Empty;

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();

                foreach (var i in rowIndexes)
                {
                    // Reads the real_qty column instead of the price; a row without a quantity
                    // cell counts as 0.
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "real_qty"));
                    itemNo = string.Empty;
                    caculateStockQty = 0;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName)
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                            case "real_qty":
                                caculateStockQty = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        EVMETOR.ISHOP4.BLL.IMStockTargetBll _stockTargetBll = new EVMETOR.ISHOP4.BLL.IMStockTargetBll();
                        DataTable dtOrderTarget = _stockTargetBll.SelectOrderMessage(itemNo, branchNoOut);
                        // A new IMStockTargetBll query runs for each item, and its row count
                        // decides whether the lower limit is tested at all.
                        if (dtOrderTarget.Rows.Count > 0)
                        {
                            stockQty = EVMETOR.Common.SIString.TryDec(GetStockQty(itemNo, branchNoOut));
                            stockMin = GetStockMin(itemNo, branchNoOut);
                            if (!string.IsNullOrEmpty(stockMin))
                            {
                                // Example: stock 10, quantity 8 and lower limit 5 give 2 < 5, so
                                // the item is flagged. Quantity 5 leaves exactly 5 and passes.
                                if (stockQty - caculateStockQty < EVMETOR.Common.SIString.TryDec(stockMin))
                                {
                                    message += itemNo + ",";
                                }
                            }
                        }
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 检查上限
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="branchNoIn"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckMaxStockBeforeSave(string transNo, string branchNoIn, string jsonData)
    {
        // Flags rows whose quantity would push stock at branchNoIn above its upper limit. Unlike
        // the lower-limit check there is no order-target query first; every item with a limit is
        // checked.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            if (items.Count > 0)
            {
                string itemNo = string.Empty;
                decimal stockQty = 0;
                decimal caculateStockQty = 0;
                string stockMin = string.Empty;

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();

                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "real_qty"));
                    itemNo = string.Empty;
                    caculateStockQty = 0;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName)
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                            case "real_qty":
                                caculateStockQty = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        stockQty = EVMETOR.Common.SIString.TryDec(GetStockQty(itemNo, branchNoIn));
                        // stockMin here holds the upper limit from GetStockMax. An empty limit
                        // means this item is not checked.
                        stockMin = GetStockMax(itemNo, branchNoIn);
                        if (!string.IsNullOrEmpty(stockMin))
                        {
                            // Example: stock 40 plus quantity 15 gives 55, above a limit of 50, so
                            // the item is flagged; quantity 10 gives exactly 50 and passes.
                            if (stockQty + caculateStockQty > EVMETOR.Common.SIString.TryDec(stockMin))
                            {
                                message += itemNo + ",";
                            }
                        }
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 新增要货申请有关（DO单）
    /// </summary>
    /// <param name="transNo">交易标志</param>
    /// <param name="voucherNo">订货单号</param>
    /// <param name="jsonData">明细中的数据</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckNeedAndEmergeGoodsOrder(string transNo, string voucherNo, string jsonData)
    {
        // Checks a DO sheet against its request voucher when DO_sheet_ISList is "1". It answers
        // with numeric success codes: 0 for passed or not applicable, 1 for a bad voucher number
        // or detail, 2 for an empty detail, 4 or 5 for one kind of failing row, 45 for both kinds,
        // and 110 for an exception with its message.
        EVMETOR.ISHOP4.DAL.IMSheetMasterDal imDal = new EVMETOR.ISHOP4.DAL.IMSheetMasterDal();
        string successValue = "{success:0,msg:'', data:''}";
        string error1 = string.Empty, itemNoStr = string.Empty;
        int iSum = 0, iCount = 0;
        try
        {
            // Any other transNo, or the setting switched off, skips every check and returns
            // success:0.
            if (transNo == "DO" && PubClass.GetSystemValue("DO_sheet_ISList").Trim().Equals("1"))
            {
                if (string.IsNullOrEmpty(voucherNo))
                {
                    return "{success:1,msg:'要货申请单号有误！', data:''}";
                }
                // Detail rows of the request voucher, with item_no, order_qty and real_qty
                // columns; GetIsItemNo compares each grid row against them.
                DataTable dt = imDal.DetailProduceNeedGoodsOrder(voucherNo);
                if (dt.Rows.Count <= 0)
                {
                    return "{success:1,msg:'要货申请单明细有误！', data:''}";
                }
                IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
                if (items.Count > 0)
                {
                    string itemNo = string.Empty, error2 = string.Empty, error3 = string.Empty;
                    decimal realQty = 0;
                    // Rows are grouped as in the price checks, and itemNo and realQty are reset
                    // for each row.
                    var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                    foreach (var i in rowIndexes)
                    {
                        var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "real_qty"));
                        itemNo = string.Empty;
                        realQty = 0;
                        foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                        {
                            switch (item.colName)
                            {
                                case "item_no":
                                    itemNo = item.value.Trim();
                                    break;
                                case "real_qty":
                                    realQty = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                    break;
                            }
                        }

                        if (!string.IsNullOrEmpty(itemNo))
                        {
                            itemNoStr += itemNo + ",";
                            ++iSum;
                            // iSum counts rows that have an item number. iCount counts the rows
                            // GetIsItemNo rejects, and each rejected row's tagged item goes into
                            // error1.
                            if (!GetIsItemNo(itemNo, realQty, dt, out error2))
                            {
                                ++iCount;
                                error1 += error2 + ",";
                            }

                        }
                    }

                    // No row carried an item number, so the detail counts as empty.
                    if (iSum <= 0)//这两个不符合条件时，将执行的动作
                    {
                        return "{success:2,msg:'明细数据不能为空，请输入！', data:''}";
                    }
                    else
                    {
                        // Strips separators at both ends of the collected tokens, such as A&o,B&n.
                        error1 = error1.TrimEnd(',');
                        error1 = error1.TrimStart(',');
                        if (iCount != 0)//表示存在该明细不符合单据的情况时
                        {
                            string strO = string.Empty, strN = string.Empty;
                            string[] error = error1.Split(',');
                            for (int j = 0; j < error.Length; j++)
                            {
                                // Sorts tokens by tag letter into strO and strN, keeping only the
                                // item number before the ampersand: A&o adds A to strO, and B&n
                                // adds B to strN.
                                if (error[j].Contains("o"))
                                {
                                    strO += error[j].Split('&')[0].ToString() + ",";
                                }
                                else if (error[j].Contains("n"))
                                {
                                    strN += error[j].Split('&')[0].ToString() + ",";
                                }
                            }
                            strO = strO.TrimEnd(',');
                            strN = strN.TrimEnd(',');
                            // A list counts only if it has more than one non-comma character. For
                            // example, strO A12 and strN B34 together return code 45 with both
                            // lists. If neither list qualifies, the method falls through to
                            // success:0.
                            if (strO.Replace(",", "").Length > 1 && strN.Replace(",", "").Length > 1)
                            {
                                return "{success:45,msg:'',data:'', datamsgO:'" + strO + "',datamsgN:'" + strN + "'}";
                            }
                            else
                            {
                                if (strO.Replace(",", "").Length > 1)
                                {
                                    // Only strO qualifies: code 4 with those items in data. Code 5
                                    // below does the same for strN.
                                    return "{success:4,msg:'', data:'" + strO + "'}";
                                }
                                if (strN.Replace(",", "").Length > 1)
                                {
                                    return "{success:5,msg:'', data:'" + strN + "'}";
                                }
                            }
                        }
                    }
                }
                else
                {
                    return "{success:2,msg:'明细数据不能为空，请输入！', data:''}";
                }
            }
        }
        catch (Exception ex)
        {
            // The exception message goes into msg here, unlike the price checks, which put it in
            // data.
            return "{success:110,msg:'" + ex.Message + "', data:''}";
        }
        return successValue;
    }

    /// <summary>
    /// 检查要货商品数量与单据生成时间的位置（DO）
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="voucherNo"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckSaveGoodsOrderNum(string transNo, string voucherNo, string jsonData)
    {
        // Uses the same DO preconditions as CheckNeedAndEmergeGoodsOrder, then reports voucher
        // items that are missing from the grid. It returns success:3 with those item numbers so
        // the client can ask whether to continue. Otherwise it returns 0, or codes 1, 2 and 110 as
        // the sister method does.
        EVMETOR.ISHOP4.DAL.IMSheetMasterDal imDal = new EVMETOR.ISHOP4.DAL.IMSheetMasterDal();
        string successValue = "{success:0,msg:'', data:''}";
        string itemNoStr = string.Empty, itemNoStrExist = string.Empty;
        int iSum = 0, iCount = 0;
        try
        {
            if (transNo == "DO" && PubClass.GetSystemValue("DO_sheet_ISList").Trim().Equals("1"))
            {
                if (string.IsNullOrEmpty(voucherNo))
                {
                    return "{success:1,msg:'要货申请单号有误！', data:''}";
                }
                DataTable dt = imDal.DetailProduceNeedGoodsOrder(voucherNo);
                if (dt.Rows.Count <= 0)
                {
                    return "{success:1,msg:'要货申请单明细有误！', data:''}";
                }
                IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
                if (items.Count > 0)
                {
                    string itemNo = string.Empty, error2 = string.Empty, error3 = string.Empty;
                    decimal realQty = 0;
                    var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                    foreach (var i in rowIndexes)
                    {
                        var selitem = items.Where(p => p.rowIndex == i && (p.colName == "item_no" || p.colName == "real_qty"));
                        itemNo = string.Empty;
                        realQty = 0;
                        foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                        {
                            switch (item.colName)
                            {
                                case "item_no":
                                    itemNo = item.value.Trim();
                                    break;
                                case "real_qty":
                                    realQty = EVMETOR.Common.SIString.TryDec(item.value.Trim());
                                    break;
                            }
                        }

                        if (!string.IsNullOrEmpty(itemNo))
                        {
                            itemNoStr += itemNo + ",";
                            ++iSum;
                            if (!GetIsItemNo(itemNo, realQty, dt, out error2))//这是检查是否存在该商品
                            {
                                ++iCount;
                            }

                        }
                    }

                    if (iSum <= 0)//这两个不符合条件时，将执行的动作
                    {
                        return "{success:2,msg:'明细数据不能为空，请输入！', data:''}";
                    }
                    else
                    {
                        if (iSum > 0)
                        {
                            // Appends a sentinel as the last token, so the comma after the final
                            // item does not leave an empty token when SaveCheck splits the list.
                            itemNoStr += "ISEXIST";

                            // Returns the voucher items absent from the grid; an empty string
                            // means every voucher item was entered.
                            itemNoStr = SaveCheck(itemNoStr, dt);
                            if (!string.IsNullOrEmpty(itemNoStr))
                            {
                                return "{success:3,msg:'单据商品数量与要货订单商品数量不一致，请确认后是否继续？', data:'" + itemNoStr + "'}";
                            }
                        }
                    }
                }
                else
                {
                    return "{success:2,msg:'明细数据不能为空，请输入！', data:''}";
                }
            }
        }
        catch (Exception ex)
        {
            return "{success:110,msg:'" + ex.Message + "', data:''}";
        }
        return successValue;
    }

    /// <summary>
    /// 检查某一行明细的值是否符合条件(没有被返回则二个值都为0 ，data为空)
    /// </summary>
    public bool GetIsItemNo(string itemNo, decimal realQty, DataTable dt, out string falseItemNo)
    {
        // Checks one grid row against the voucher detail table. At the table row with the same
        // item number, it passes when 0 < realQty ≤ real_qty − order_qty; otherwise it tags the
        // item as itemNo&o. If no row matches, the tag is itemNo&n. An empty table returns false
        // with an empty tag.
        bool isVlue = false;
        falseItemNo = string.Empty;
        // Scans in table order and stops at the first row with the same item. Each non-matching
        // row before it sets the &n tag and a false result.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            string itemNoTemp = dt.Rows[i]["item_no"].ToString();
            decimal orderQty = EVMETOR.Common.SIString.TryDec(dt.Rows[i]["order_qty"].ToString());
            decimal decQty = EVMETOR.Common.SIString.TryDec(dt.Rows[i]["real_qty"].ToString());
            if (itemNo == itemNoTemp)
            {
                // Example: table real_qty 100 and order_qty 30 leave 70, so a quantity of 80 or 0
                // fails with &o and 50 passes. A negative quantity matches neither branch, so the
                // scan continues past the matching row and the result stays false.
                if (realQty > decQty - orderQty || realQty == 0)
                {
                    isVlue = false;
                    falseItemNo = itemNo + "&o";
                    break;
                }
                else if (realQty <= decQty - orderQty && realQty > 0)
                {
                    // A pass can leave falseItemNo holding an &n tag from earlier rows, so callers
                    // must read it only when false is returned.
                    isVlue = true;
                    break;
                }
            }
            else
            {
                isVlue = false;
                falseItemNo = itemNo + "&n";
            }

        }
        // The result is true only if the matching row passed the quantity test.
        return isVlue;
    }

    /// <summary>
    /// 保存操作完成时的统一检查
    /// </summary>
    /// <param name="itemNoStr">商品号字符串（看商品是否在vh商品中，不在时，将不使用此方法处理）</param>
    /// <param name="dt">原始明细表</param>
    /// <returns></returns>
    public string SaveCheck(string itemNoStr, DataTable dt)
    {
        // Returns, comma-separated, the item_no of each table row that equals none of the tokens
        // in itemNoStr. Example: tokens A,B,ISEXIST and rows A and C return C.
        string error = string.Empty;
        string[] sn = itemNoStr.Split(',');
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            int ison = 0;
            for (int j = 0; j < sn.Length; j++)
            {
                // Counts the tokens that differ from this row's item; the row is reported only
                // when the count reaches the number of tokens. Comparison is exact and
                // case-sensitive.
                if (sn[j] != dt.Rows[i]["item_no"].ToString())
                {
                    ison++;
                }
            }
            if (ison == sn.Length)
            {
                error += dt.Rows[i]["item_no"].ToString() + ",";
            }
        }
        // An empty table, or one whose items are all present, gives an empty string. An item on
        // several table rows is reported once per row.
        return error.TrimEnd(',');
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="branch"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetCostPrice(string itemNo, string branch)
    {
        // Trims both arguments before the average-cost lookup at that branch; callers parse the
        // returned text with SIString.TryDec. A null argument throws NullReferenceException on
        // Trim.
        EVMETOR.ISHOP4.BLL.PMSheetMasterBll bll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
        string strCostPrice = bll.GetAvgCost(itemNo.Trim(), branch.Trim());
        return strCostPrice;
    }

    /// <summary>
    /// Ajax方法， 获取档案进价
    /// </summary>
    /// <param name="itemNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetInPrice(string itemNo)
    {
        EVMETOR.ISHOP4.BLL.PMSheetMasterBll bll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
        // File purchase price lookup; CheckInPriceBeforeSave parses the returned text.
        string inPrice = bll.GetInPirce(itemNo.Trim());
        return inPrice;
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetStockQty(string itemNo, string branchNo)
    {
        EVMETOR.ISHOP4.BLL.PMSheetMasterBll bll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
        string strStockQty = bll.GetStockQtyByRO(itemNo.Trim(), branchNo.Trim());
        // A null or empty stock result is normalised to "0", so the stock-limit checks and the
        // client always get a number.
        strStockQty = string.IsNullOrEmpty(strStockQty) ? "0" : strStockQty;
        return strStockQty;
    }

    /// <summary>
    /// AjaxPro.AjaxMethod 检查是否MK组合或拆零组合子商品
    /// </summary>
    /// <param name="itemNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string IsKBItemDetail(string itemNo)
    {
        // A null or empty result becomes "0"; CheckPFSaveWholesaleOrder flags every item for which
        // this returns "0".
        string strStockQty = _splitBll.GetIsKBItemDetail(itemNo);
        strStockQty = string.IsNullOrEmpty(strStockQty) ? "0" : strStockQty;
        return strStockQty;
    }

    /// <summary>
    /// AjaxPro.AjaxMethod 检查是否组合商品
    /// </summary>
    /// <param name="itemNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public bool IsCombineItem(string itemNo)
    {
        // Returns the split BLL's combination flag unchanged.
        bool isCombineItem = _splitBll.IsCombineItem(itemNo);
        return isCombineItem;

    }

    /// <summary>
    /// AjaxPro.AjaxMethod 检查商品是否已经销售完毕
    /// </summary>
    /// <param name="jsonData"></param>
    /// <param name="transNo"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckSaleFlag(string jsonData, string transNo, string branchNo)
    {
        // Flags grid items that GetSaleFlagItems returns for branchNo and transNo. Column names
        // are compared in lower case here, so Item_No also counts.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty, itemNos = string.Empty;
            DataTable dt = new DataTable();

            if (items.Count > 0)
            {
                string itemNo = string.Empty, error = string.Empty;
                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    // Only item_no cells are kept, so the inner switch sets nothing but itemNo.
                    var selitem = items.Where(p => p.rowIndex == i && p.colName.ToLower() == "item_no");
                    itemNo = string.Empty;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName.ToLower())
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                        }
                    }
                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        // Wraps each item number in single quotes and doubles any quote inside it,
                        // so A'B becomes 'A''B'; the result is a comma-separated quoted list.
                        itemNos += "'" + itemNo.Replace("'", "''") + "',";
                    }
                }

                itemNos = itemNos.TrimEnd(',');
                EVMETOR.ISHOP4.BLL.BDItemInfoBll bllItem = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
                // Called even when no row had an item number; itemNos is then an empty string.
                dt = bllItem.GetSaleFlagItems(itemNos, branchNo, transNo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Reported in the order of the returned table, including any repeats, not
                        // in grid order.
                        message += EVMETOR.Common.SIString.TryStr(dr["item_no"]) + ",";
                    }

                    message = message.TrimEnd(',');
                }
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// Ajax方法， 选中批发单商品中是否有套餐商品
    /// </summary>
    /// <param name="jsonData">json数据</param>
    /// <returns>是否有套餐商品 0:没有 1:有</returns>
    [AjaxPro.AjaxMethod]
    public string CheckPFSaveWholesaleOrder(string jsonData)
    {
        // Flags grid items for which IsKBItemDetail returns "0"; the response shape matches the
        // other row checks.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty, itemNos = string.Empty;

            if (items.Count > 0)
            {
                string itemNo = string.Empty, error = string.Empty, result = string.Empty;
                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && p.colName.ToLower() == "item_no");
                    itemNo = string.Empty;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName.ToLower())
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                        }
                    }
                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        // Calls the page's own Ajax method directly, so an empty lookup result
                        // also arrives here as "0".
                        result = IsKBItemDetail(itemNo);
                        if (result == "0")
                        {
                            message += itemNo + ",";
                        }
                    }
                }
                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 获取库存上限
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetStockMax(string itemNo, string branchNo)
    {
        // An empty result is treated by CheckMaxStockBeforeSave as no upper limit.
        EVMETOR.ISHOP4.BLL.PMSheetMasterBll bll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
        string stockMax = bll.GetStockMax(itemNo.Trim(), branchNo.Trim());
        return stockMax;
    }

    /// <summary>
    /// 获取库存下限
    /// </summary>
    /// <param name="itemNo"></param>
    /// <param name="branchNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetStockMin(string itemNo, string branchNo)
    {
        // An empty result is treated by CheckMinStockBeforeSave as no lower limit.
        EVMETOR.ISHOP4.BLL.PMSheetMasterBll bll = new EVMETOR.ISHOP4.BLL.PMSheetMasterBll();
        string stockMin = bll.GetStockMin(itemNo.Trim(), branchNo.Trim());
        return stockMin;
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="supcustNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public bool CheckIfExistsSupcust(string supcustNo)
    {
        // Checks existence with kind "S" after trimming the number; a null number throws on Trim.
        EVMETOR.ISHOP4.BLL.BDSupcustInfoBll bll = new EVMETOR.ISHOP4.BLL.BDSupcustInfoBll();
        return bll.Exists(supcustNo.Trim(), "S");
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="loginBranchNo"></param>
    /// <param name="subAmt"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckIfExistsCreditAmt(string loginBranchNo, string subAmt)
    {
        // Returns "Y" when a new amount would take a branch of type "8" over its credit limit. It
        // returns "N" otherwise, including for every other branch type.
        EVMETOR.ISHOP4.BLL.BDBranchInfoBll bll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
        decimal CreditAmt = 0;
        decimal shouldAmt = 0;
        if (bll.ExistsBranch(loginBranchNo, "8"))           //判断分店类型（0：总公司  6：配送中心  7：配送点 8： 零售分公司）
        {
            CreditAmt = bll.SelectCreditAmt(loginBranchNo);
            shouldAmt = bll.GetShouldAmt(loginBranchNo);
            decimal tempAmt = EVMETOR.Common.SIString.TryDec(subAmt);
            // A credit limit of 0 or less never blocks. Example: limit 1000, amount already owed
            // 800 and new subAmt 300 give 1100 > 1000, so the result is "Y".
            if ((shouldAmt + tempAmt) > CreditAmt && CreditAmt > 0)
            {
                return "Y";
            }
        }
        return "N";
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="branchStore"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string GetBranchByStore(string branchStore)
    {
        // Passes the store code to the branch BLL and returns its answer unchanged.
        EVMETOR.ISHOP4.BLL.BDBranchInfoBll bll = new EVMETOR.ISHOP4.BLL.BDBranchInfoBll();
        return bll.GetBranchByStore(branchStore);
    }

    /// <summary>
    /// AjaxPro.AjaxMethod
    /// </summary>
    /// <param name="itemNos">商品编码，用逗号分割（组合商品）</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string SelectItems(string transNo, string itemNos, string supcustNo, string discount, string branchNo, string fromBranchNo)
    {
        // Looks up the comma-separated items and returns them in data as a JSON array of
        // ready-made grid rows. Any exception becomes error:true with its message in msg.
        try
        {
            itemNos = itemNos.Trim();

            // Only the whole string is trimmed; spaces around individual items between commas are
            // kept.
            if (string.IsNullOrEmpty(itemNos))
            {
                return "{success:true, error:true, msg:'货号不能为空!'}";
            }

            // For these codes, each item is replaced by the number GetCombItemNo returns when that
            // is non-empty. Other codes keep the selected numbers.
            switch (transNo)
            {
                case "PO":
                case "PI":
                case "RO":
                case "DY":
                case "AP":
                case "DI":
                case "DO":
                case "OO":
                case "IO":
                case "YP":
                    string[] splitedItemNos = itemNos.Split(',');

                    for (int i = 0; i < splitedItemNos.Length; i++)
                    {
                        string combItemNo = _splitBll.GetCombItemNo(splitedItemNos[i]);

                        if (!string.IsNullOrEmpty(combItemNo))
                        {
                            splitedItemNos[i] = combItemNo;
                        }
                    }

                    // Rejoins the numbers in their original order; two selections that map to the
                    // same combination item both stay in the list.
                    itemNos = string.Join(",", splitedItemNos);

                    break;
                default:
                    break;
            }

            List<Hashtable> itemHashtables = SelectItemHashtable(transNo, itemNos, supcustNo, discount, branchNo, fromBranchNo);

            string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemHashtables);
            // The array is embedded unquoted in data, so the client receives objects rather than a
            // string.
            return "{success:true, error:false, msg:'', data:" + json + "}";
        }
        catch (Exception ex)
        {
            // Exceptions from the lookup or from a missing column end up here, with the message in
            // msg.
            return "{success:true, error:true, msg:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 抽查单商品选择
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="itemNos"></param>
    /// <param name="supcustNo"></param>
    /// <param name="discount"></param>
    /// <param name="branchNo"></param>
    /// <param name="fromBranchNo"></param>
    /// <param name="sheetNo"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CRSelectItems(string transNo, string itemNos, string supcustNo, string discount, string branchNo, string fromBranchNo,string sheetNo)
    {
        // Same flow as SelectItems for spot-check sheets, with sheetNo passed on to
        // CRSelectItemHashtable; the same codes trigger the combination swap.
        try
        {
            itemNos = itemNos.Trim();

            if (string.IsNullOrEmpty(itemNos))
            {
                return "{success:true, error:true, msg:'货号不能为空!'}";
            }

            switch (transNo)
            {
                case "PO":
                case "PI":
                case "RO":
                case "DY":
                case "AP":
                case "DI":
                case "DO":
                case "OO":
                case "IO":
                case "YP":
                    string[] splitedItemNos = itemNos.Split(',');

                    for (int i = 0; i < splitedItemNos.Length; i++)
                    {
                        string combItemNo = _splitBll.GetCombItemNo(splitedItemNos[i]);

                        if (!string.IsNullOrEmpty(combItemNo))
                        {
                            splitedItemNos[i] = combItemNo;
                        }
                    }

                    itemNos = string.Join(",", splitedItemNos);

                    break;
                default:
                    break;
            }

            // Builds rows through the spot-check lookup, which also receives sheetNo and the login
            // branch.
            List<Hashtable> itemHashtables = CRSelectItemHashtable(transNo, itemNos, supcustNo, discount, branchNo, fromBranchNo, sheetNo);

            string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemHashtables);
            return "{success:true, error:false, msg:'', data:" + json + "}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 抽查单
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="itemNos"></param>
    /// <param name="supcustNo"></param>
    /// <param name="discount"></param>
    /// <param name="branchNo"></param>
    /// <param name="fromBranchNo"></param>
    /// <param name="sheetNo"></param>
    /// <returns></returns>
    private List<Hashtable> CRSelectItemHashtable(string transNo, string itemNos, string supcustNo, string discount, string branchNo, string fromBranchNo,string sheetNo)
    {
        // Builds one hashtable per row returned by GetCRItemInfoByItemNos. Compared with
        // SelectItemHashtable, it does not strip commas from formatted prices, looks up PC prices
        // at the login branch and adds brand_name for CR rows. It also omits item_clsno for
        // purchase codes, avg_rate, the DO stock columns, package_ratio and product_area.
        Hashtable itemHashtable;//商品信息
        List<Hashtable> itemHashtables = new List<Hashtable>();//存储用于返回的商品hashtable信息
        EVMETOR.ISHOP4.BLL.BDItemInfoBll _bll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
        DataTable dt = _bll.GetCRItemInfoByItemNos(transNo, itemNos, supcustNo, branchNo, fromBranchNo, BasePage.GVar.LoginBranchNo,sheetNo);
        foreach (DataRow dr in dt.Rows)
        {
            itemHashtable = new Hashtable();

            // Hashtable.Add throws on a duplicate key, so no key added in a switch branch may also
            // appear in the common block after the switch.
            itemHashtable.Add("item_no", dr["item_no"].ToString());
            itemHashtable.Add("item_name", dr["item_name"].ToString());
            itemHashtable.Add("unit_no", dr["unit_no"].ToString());
            itemHashtable.Add("item_subno", dr["item_subno"].ToString());
            itemHashtable.Add("item_size", dr["item_size"].ToString());
            itemHashtable.Add("item_clsname", dr["item_clsname"].ToString());
            itemHashtable.Add("item_rem", dr["item_rem"].ToString());
            itemHashtable.Add("sup_name", dr["sup_name"].ToString());

            // Each transNo decides which price columns the row gets and which source column fills
            // them. Reading a column the query did not return throws, which aborts the whole
            // request.
            switch (transNo)
            {
                case "PO":
                case "PI":
                case "RO":
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    itemHashtable.Add("sale_total", PubClass.FormatAmount(0));
                    itemHashtable.Add("status", dr["status"].ToString());
                    break;
                case "SS":
                case "SO":
                case "RI":
                    itemHashtable.Add("item_clsno", dr["item_clsno"].ToString());
                    itemHashtable.Add("item_brand", dr["item_brand"].ToString());
                    itemHashtable.Add("item_brandname", dr["item_brandname"].ToString());
                    itemHashtable.Add("orgi_price", dr["base_price"].ToString());
                    // Stored as an unformatted decimal: base_price times discount, read through
                    // SIString.TryDec. For example, base 10 and discount 0.9 give 9.
                    itemHashtable.Add("valid_price", EVMETOR.Common.SIString.TryDec(dr["base_price"].ToString(), 0) * EVMETOR.Common.SIString.TryDec(discount, 1));
                    itemHashtable.Add("cost_price", PubClass.FormatPrice(dr["cost_price"].ToString()));
                    itemHashtable.Add("in_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["sale_tax"].ToString()));
                    itemHashtable.Add("memo2", dr["valid_days"].ToString());
                    if (transNo == "SO")
                    {
                        itemHashtable.Add("stock_qty", PubClass.FormatNum(dr["stock_qty"].ToString()));
                        itemHashtable.Add("presell_qty", PubClass.FormatNum(dr["presell_qty"].ToString()));
                    }

                    itemHashtable.Add("cost_amt", PubClass.FormatAmount(0));
                    break;
                case "PC":
                    EVMETOR.ISHOP4.BLL.PCPriceFlowMasterBll bllpc = new EVMETOR.ISHOP4.BLL.PCPriceFlowMasterBll();
                    //判断是否在本门店存在该商品
                    decimal stockQty = bllpc.GetStockQty(dr["item_no"].ToString().Trim(), BasePage.GVar.LoginBranchNo);
                    itemHashtable.Add("stock_qty", PubClass.FormatNum(stockQty.ToString()));

                    decimal costPrice = 0;
                    costPrice = bllpc.GetCostPrice(dr["item_no"].ToString().Trim(), BasePage.GVar.LoginBranchNo);
                    // Items with stock at the login branch start at their cost price; others start
                    // at PubClass.GetValidPrice for that branch. old_price and new_price start
                    // equal.
                    if (bllpc.IsStockQty(dr["item_no"].ToString().Trim(), BasePage.GVar.LoginBranchNo))
                    {
                        itemHashtable.Add("old_price", PubClass.FormatPrice(costPrice.ToString()));
                        itemHashtable.Add("new_price", PubClass.FormatPrice(costPrice.ToString()));
                    }
                    else
                    {
                        decimal vipPrice = PubClass.GetValidPrice(dr["item_no"].ToString().Trim(), "", BasePage.GVar.LoginBranchNo);
                        itemHashtable.Add("old_price", PubClass.FormatPrice(vipPrice.ToString()));
                        itemHashtable.Add("new_price", PubClass.FormatPrice(vipPrice.ToString()));
                    }
                    break;
                case "OO":
                    // OO rows take valid_price from the average stock cost at the login branch,
                    // while orgi_price keeps the item's valid_price column.
                    decimal stockCost = PubClass.GetAvgCost(dr["item_no"].ToString().Trim(), BasePage.GVar.LoginBranchNo);
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(stockCost.ToString()));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    break;
                case "DY":
                case "AP":
                case "DI":
                case "DO":
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["trans_price"].ToString()));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["trans_price"].ToString()));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    break;
                case "CR":
                    // The stock quantity is formatted with FormatPrice rather than FormatNum, as
                    // in SelectItemHashtable.
                    itemHashtable.Add("stock_qty", PubClass.FormatPrice(dr["stock_qty"].ToString()));
                    itemHashtable.Add("brand_name", dr["brand_name"].ToString());
                    break;
                case "YP":
                    itemHashtable.Add("c_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("f_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("m_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("cf_diversity", PubClass.FormatNum(0));
                    itemHashtable.Add("m_diversity", PubClass.FormatNum(0));
                    break;
                default:
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["valid_price"].ToString()));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    break;
            }

            // Common to every code: quantities and amounts start at zero, num1 holds the formatted
            // discount, and the six property codes fill the optional columns from
            // GetItemProColumn.
            itemHashtable.Add("sale_price", PubClass.FormatPrice(dr["sale_price"].ToString()));
            itemHashtable.Add("sale_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("num1", PubClass.FormatRate(discount));
            itemHashtable.Add("real_qty", PubClass.FormatNum(0));
            itemHashtable.Add("send_qty", PubClass.FormatNum(0));
            itemHashtable.Add("orgi_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("sub_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("price_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("total_qty", PubClass.FormatNum(0));
            itemHashtable.Add("tax_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("large_qty", PubClass.FormatNum(0));
            itemHashtable.Add("purchase_spec", PubClass.FormatNum(dr["purchase_spec"]));
            itemHashtable.Add("pro_code1", dr["pro_code1"].ToString());
            itemHashtable.Add("pro_code2", dr["pro_code2"].ToString());
            itemHashtable.Add("pro_code3", dr["pro_code3"].ToString());
            itemHashtable.Add("pro_code4", dr["pro_code4"].ToString());
            itemHashtable.Add("pro_code5", dr["pro_code5"].ToString());
            itemHashtable.Add("pro_code6", dr["pro_code6"].ToString());
            itemHashtables.Add(itemHashtable);
        }

        return itemHashtables;
    }

    /// <summary>
    /// SelectItemHashtable
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="itemNos"></param>
    /// <param name="supcustNo"></param>
    /// <param name="discount"></param>
    /// <param name="branchNo"></param>
    /// <param name="fromBranchNo"></param>
    /// <returns></returns>
    private List<Hashtable> SelectItemHashtable(string transNo, string itemNos, string supcustNo, string discount, string branchNo, string fromBranchNo)
    {
        // Turns the rows of GetItemInfoByItemNos into grid-row hashtables keyed by column name,
        // which SelectItems serializes and ScanInsert adjusts. itemNos is the comma-separated list
        // after the combination swap, and the branch-specific columns depend on transNo.
        Hashtable itemHashtable;//商品信息
        List<Hashtable> itemHashtables = new List<Hashtable>();//存储用于返回的商品hashtable信息
        EVMETOR.ISHOP4.BLL.BDItemInfoBll _bll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
        DataTable dt = _bll.GetItemInfoByItemNos(transNo, itemNos, supcustNo, branchNo, fromBranchNo, BasePage.GVar.LoginBranchNo);
        foreach (DataRow dr in dt.Rows)
        {
            itemHashtable = new Hashtable();

            itemHashtable.Add("item_no", dr["item_no"].ToString());
            itemHashtable.Add("item_name", dr["item_name"].ToString());
            itemHashtable.Add("unit_no", dr["unit_no"].ToString());
            itemHashtable.Add("item_subno", dr["item_subno"].ToString());
            itemHashtable.Add("item_size", dr["item_size"].ToString());
            itemHashtable.Add("item_clsname", dr["item_clsname"].ToString());
            itemHashtable.Add("item_rem", dr["item_rem"].ToString());
            itemHashtable.Add("sup_name", dr["sup_name"].ToString());

            switch (transNo)
            {
                case "PO":
                case "PI":
                case "RO":
                    // Removes any commas from the formatted prices, so the client and ScanInsert
                    // can parse them as plain decimals.
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    itemHashtable.Add("item_clsno", dr["item_clsno"].ToString());
                    itemHashtable.Add("sale_total", PubClass.FormatAmount(0));
                    // PI rows start with sale_total 0 and avg_rate 0.00%; ScanInsert recomputes
                    // both when it fills in a quantity.
                    itemHashtable.Add("avg_rate", "0.00%");
                    itemHashtable.Add("status", dr["status"].ToString());
                    break;
                case "SS":
                case "SO":
                case "RI":
                    itemHashtable.Add("item_clsno", dr["item_clsno"].ToString());
                    itemHashtable.Add("item_brand", dr["item_brand"].ToString());
                    itemHashtable.Add("item_brandname", dr["item_brandname"].ToString());
                    itemHashtable.Add("orgi_price", dr["base_price"].ToString());
                    // Removes commas from base_price, multiplies by the discount, then formats the
                    // product. For example, base 10 and discount 0.9 give 9.
                    itemHashtable.Add("valid_price", PubClass.FormatPrice((EVMETOR.Common.SIString.TryDec(dr["base_price"].ToString().Replace(",", ""), 0) * EVMETOR.Common.SIString.TryDec(discount, 1)).ToString()));
                    itemHashtable.Add("cost_price", PubClass.FormatPrice(dr["cost_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("in_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["sale_tax"].ToString()));
                    itemHashtable.Add("memo2", dr["valid_days"].ToString());
                    if (transNo == "SO")
                    {
                        itemHashtable.Add("stock_qty", PubClass.FormatNum(dr["stock_qty"].ToString()));
                        itemHashtable.Add("presell_qty", PubClass.FormatNum(dr["presell_qty"].ToString()));
                    }
                    itemHashtable.Add("cost_amt", PubClass.FormatAmount(0));
                    break;
                case "PC":
                    EVMETOR.ISHOP4.BLL.PCPriceFlowMasterBll bllpc = new EVMETOR.ISHOP4.BLL.PCPriceFlowMasterBll();
                    //判断是否在本门店存在该商品
                    decimal stockQty = bllpc.GetStockQty(dr["item_no"].ToString().Trim(), branchNo);
                    itemHashtable.Add("stock_qty", PubClass.FormatNum(stockQty.ToString()));

                    decimal costPrice = 0;
                    costPrice = bllpc.GetCostPrice(dr["item_no"].ToString().Trim(), branchNo);
                    // PC uses the sheet's branchNo here. Items with stock there start at cost
                    // price, and others at PubClass.GetValidPrice for that branch; old and new
                    // prices start equal.
                    if (bllpc.IsStockQty(dr["item_no"].ToString().Trim(), branchNo))
                    {
                        itemHashtable.Add("old_price", PubClass.FormatPrice(costPrice.ToString()));
                        itemHashtable.Add("new_price", PubClass.FormatPrice(costPrice.ToString()));
                    }
                    else
                    {
                        decimal vipPrice = PubClass.GetValidPrice(dr["item_no"].ToString().Trim(), "", branchNo);
                        itemHashtable.Add("old_price", PubClass.FormatPrice(vipPrice.ToString()));
                        itemHashtable.Add("new_price", PubClass.FormatPrice(vipPrice.ToString()));
                    }
                    break;
                case "OO":
                    // The average cost comes from the login branch, not from branchNo.
                    decimal stockCost = PubClass.GetAvgCost(dr["item_no"].ToString().Trim(), BasePage.GVar.LoginBranchNo);
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(stockCost.ToString()).Replace(",", ""));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    break;
                case "DY":
                case "AP":
                case "DI":
                case "DO":
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["trans_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["trans_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    // A substring test on the text DO/DY: of the four codes in this group only DO
                    // and DY match, so AP and DI rows get no stock columns.
                    if("DO/DY".Contains(transNo))
                    {
                        itemHashtable.Add("my_stock", PubClass.FormatNum(dr["my_stock"].ToString()));
                        itemHashtable.Add("other_stock", PubClass.FormatNum(dr["other_stock"].ToString()));
                    }
                    // Only DO rows carry d_vip_price, with commas removed like the other prices.
                    if (transNo == "DO")
                    {
                        itemHashtable.Add("d_vip_price", PubClass.FormatPrice(dr["d_vip_price"].ToString()).Replace(",", ""));
                    }                    
                    break;
                case "CR":
                    // CR rows get only the stock quantity, formatted with FormatPrice.
                    itemHashtable.Add("stock_qty", PubClass.FormatPrice(dr["stock_qty"].ToString()));
                    break;
                case "YP":
                    itemHashtable.Add("c_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("f_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("m_qty", PubClass.FormatNum(0));
                    itemHashtable.Add("cf_diversity", PubClass.FormatNum(0));
                    itemHashtable.Add("m_diversity", PubClass.FormatNum(0));
                    break;
                default:
                    itemHashtable.Add("orgi_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("valid_price", PubClass.FormatPrice(dr["valid_price"].ToString()).Replace(",", ""));
                    itemHashtable.Add("tax", PubClass.FormatRate(dr["purchase_tax"].ToString()));
                    break;
            }

            // Columns shared by all codes. Each key must appear once per row, so new keys must not
            // clash with those added in the switch.
            itemHashtable.Add("sale_price", PubClass.FormatPrice(dr["sale_price"].ToString()).Replace(",", ""));
            itemHashtable.Add("sale_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("num1", PubClass.FormatRate(discount));
            itemHashtable.Add("real_qty", PubClass.FormatNum(0));
            itemHashtable.Add("send_qty", PubClass.FormatNum(0));
            itemHashtable.Add("orgi_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("sub_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("price_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("total_qty", PubClass.FormatNum(0));
            itemHashtable.Add("tax_amt", PubClass.FormatAmount(0));
            itemHashtable.Add("large_qty", PubClass.FormatNum(0));
            // The raw purchase_spec may be 0 or empty; ScanInsert replaces such values with 1
            // before computing large_qty.
            itemHashtable.Add("purchase_spec", PubClass.FormatNum(dr["purchase_spec"]));
            itemHashtable.Add("package_ratio", PubClass.FormatNum(dr["package_ratio"]));
            itemHashtable.Add("product_area", dr["product_area"].ToString());
            itemHashtable.Add("pro_code1", dr["pro_code1"].ToString());
            itemHashtable.Add("pro_code2", dr["pro_code2"].ToString());
            itemHashtable.Add("pro_code3", dr["pro_code3"].ToString());
            itemHashtable.Add("pro_code4", dr["pro_code4"].ToString());
            itemHashtable.Add("pro_code5", dr["pro_code5"].ToString());
            itemHashtable.Add("pro_code6", dr["pro_code6"].ToString());
            itemHashtables.Add(itemHashtable);
        }

        return itemHashtables;
        }

    /// <summary>
    /// 仓库处理费用明细信息
    /// </summary>
    /// <param name="codeNos">费用编码，用逗号分割</param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string SelectCostTypes(string codeNos)
    {
        // Returns cost-type rows for the comma-separated codes. Blank input returns error:true
        // with a prompt, and an exception returns error:true with its message.
        try
        {
            codeNos = codeNos.Trim();

            if (string.IsNullOrEmpty(codeNos))
            {
                return "{success:true, error:true, msg:'请选择费用!'}";
            }

            List<Hashtable> itemHashtables = SelectCostHashtable(codeNos);

            string json = Newtonsoft.Json.JsonConvert.SerializeObject(itemHashtables);
            return "{success:true, error:false, msg:'', data:" + json + "}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 获取费用明细信息
    /// </summary>
    /// <param name="codeNos"></param>
    /// <returns></returns>
    public List<Hashtable> SelectCostHashtable(string codeNos)
    {
        // Maps each payment-info row to a charge row: pay_way becomes charge_no and pay_name
        // becomes charge_name. sub_amt starts as the integer 0 rather than a formatted string.
        EVMETOR.ISHOP4.BLL.BDPaymentInfoBll _bll = new EVMETOR.ISHOP4.BLL.BDPaymentInfoBll();
        DataTable dt = _bll.GetCodeInfoByCodeNos(codeNos);
        Hashtable itemHashtable;//费用信息
        List<Hashtable> itemHashtables = new List<Hashtable>();//存储用于返回的费用hashtable信息

        foreach (DataRow dr in dt.Rows)
        {
            itemHashtable = new Hashtable();
            itemHashtable.Add("charge_no", dr["pay_way"].ToString());
            itemHashtable.Add("charge_name", dr["pay_name"].ToString());
            itemHashtable.Add("sub_amt", 0);//0.00值暂等于0
            itemHashtables.Add(itemHashtable);
        }

        return itemHashtables;
    }

    //根据传入的条码判断是否存在该条码，不存在则返回传入的条码
    protected string GetItemByBarcode(string itemNo)
    {
        string ret = string.Empty;

        ret = _sheetManageBLL.GetItemNoByBar(itemNo);
        // A blank lookup returns the input unchanged, so plain item numbers and fresh-produce
        // codes pass through to the later checks.
        if (ret.Trim() == "")
        {
            return itemNo;
        }
        else
        {
            return ret;
        }
    }
    /// <summary>
    /// 扫描插入
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="itemNo"></param>
    /// <param name="qty"></param>
    /// <param name="supcustNo"></param>
    /// <param name="discount"></param>
    /// <param name="branchNo"></param>
    /// <param name="fromBranchNo"></param>
    /// <param name="checkNo"></param>
    /// <param name="checkBange"></param>
    /// <param name="clsId"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string ScanInsert(string transNo, string itemNo, string qty, string supcustNo, string discount,
        string branchNo, string fromBranchNo, string checkNo, string checkBange, string clsId)
    {
        // Handles one scanned code. It maps barcode to item, unpacks a fresh-produce code, checks
        // existence, swaps in the combination item, and checks item status, supplier, data
        // permission and spot-check range. It then returns one grid row with quantity, amount and
        // price filled in. Each rejection returns error:true with a message.
        itemNo = GetItemByBarcode(itemNo);
        // GetItemByBarcode returns its input when no barcode matches, so only an empty scan is
        // empty here.
        if (itemNo == string.Empty)
        {
            return "{success:true, error:true, msg:'扫描的条码不能为空！'}";
        }

        //判断生鲜码，解析规则
        decimal decScanQty = 0;
        // An empty prefix setting turns fresh-code handling off.
        string strFreshNo = EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("pos_plu_freshno");
        string strFreshItem = "";
        bool bFreshItem = false;
        bool bFreshWgt = false;
        decimal decFreshAmt = 0;
        decimal decFreshQty = 0;
        // The prefix is tested here because DoFreshItemParse only skips prefix-length characters
        // without comparing them.
        if (!string.IsNullOrEmpty(strFreshNo) && itemNo.StartsWith(strFreshNo))
        {
            FreshItemParse(strFreshNo, itemNo.Trim(), out strFreshItem, out bFreshItem, out bFreshWgt, out decFreshAmt, out decFreshQty);
            // On a valid parse, the item number inside the code replaces the scanned code for all
            // later checks; otherwise the scanned code is used as is.
            if (bFreshItem)
            {
                //解析后的条码
                itemNo = strFreshItem;
            }
        }
        // Existence is checked for this transNo with the possibly parsed item number, before any
        // combination swap.
        if (_sheetManageBLL.ItemExistScan(itemNo, transNo) <= 0) //商品不存在
        {
            return "{success:true, error:true, msg:'扫描的条码不存在！'}";
        }

        //组合商品
        if (transNo == "PO" || transNo == "PI" || transNo == "RO" || transNo == "AP" || transNo == "DY" || transNo == "DO" || transNo == "DI" || transNo == "OO" || transNo == "IO" || transNo == "YP")
        {
            // Same code list as SelectItems: the combination item replaces the scanned one for the
            // status checks and the returned row.
            string combItemNo = _splitBll.GetCombItemNo(itemNo);

            if (!string.IsNullOrEmpty(combItemNo))
            {
                itemNo = combItemNo;
            }
        }

        #region 效验商品状态 ，经营方式
        EVMETOR.ISHOP4.BLL.BDItemInfoBll itemBLL = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
        // All checks below read Rows[0] of this table without testing its row count.
        DataTable dtItemStatus = itemBLL.GetItemStatus(itemNo);
        switch (transNo)
        {
            case "PI":
            case "PO":
            case "RO":
            case "CR":
            case "YP":
                // For these codes an item passes if it manages stock or is a combined item; only
                // items with neither flag set to "1" are rejected.
                string combineSta = dtItemStatus.Rows[0]["combine_sta"].ToString().Trim();
                string itemStock = dtItemStatus.Rows[0]["item_stock"].ToString().Trim();
                //不管理库存，并且不是组合商品
                if (itemStock != "1" && combineSta != "1")
                {
                    return "{success:true, error:true, msg:'商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！'}";
                }
                break;
            default:
                {
                    // For codes outside these six, combined items (combine_sta "1") are rejected.
                    if ((transNo != "SS") && (transNo != "SO") && (transNo != "RI") && (transNo != "DI") && (transNo != "DO") && transNo != "DY")
                    {
                        string CombineSta = dtItemStatus.Rows[0]["combine_sta"].ToString().Trim();
                        if (CombineSta == "1")
                        {
                            return "{success:true, error:true, msg:'商品[" + itemNo + "]是捆绑商品，只能在POS收银系统销售，\\r\\n不允许在后台发生业务！'}";
                        }
                    }
                    //业务明细->条码 
                    if ((transNo != "SS") && (transNo != "SO") && (transNo != "RI") && (transNo != "PX") && (transNo != "DI") && (transNo != "DO") && (transNo != "DY"))
                    {
                        // A second code list, which also exempts PX, rejects items whose
                        // item_stock flag is not "1".
                        string ItemStock = dtItemStatus.Rows[0]["item_stock"].ToString().Trim();
                        if (ItemStock != "1")
                        {
                            return "{success:true, error:true, msg:'商品[" + itemNo + "]是不管理库存，不允许在该单据发生业务，\\r\\n可以在商品档案中设置！'}";
                        }
                    }
                }
                break;
        }

        #endregion

        #region 检查商品权限

        if (transNo == "PI" || transNo == "PO" || transNo == "RO")
        {
            // With supitem_ctrl "1", the purchase codes accept only items whose trimmed main
            // supplier equals supcustNo exactly.
            if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1") //供应商与商品的关联控制
            {
                //检查主供应商
                string strItemSup = dtItemStatus.Rows[0]["main_supcust"].ToString().Trim();
                if (supcustNo != strItemSup)
                {
                    return "{success:true, error:true, msg:'输入商品的主供应商与选择的供应商不一致，请重新输入！'}";
                }

            }
        }
        if (transNo == "SS" || transNo == "SO" || transNo == "RI")
        {
            // Every branch below runs the same data-permission check with the user's class, brand
            // and grant-type settings. Only DO checks against fromBranchNo instead of branchNo. On
            // failure, the BLL's AlterMessage becomes the error text.
            if (!_sheetManageBLL.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, branchNo, transNo))
            {
                return "{success:true, error:true, msg:'" + _sheetManageBLL.AlterMessage + "'}";
            }
        }
        else if (transNo == "PI" || transNo == "PO" || transNo == "RO")
        {
            if (!_sheetManageBLL.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, branchNo, transNo))
            {
                return "{success:true, error:true, msg:'" + _sheetManageBLL.AlterMessage + "'}";
            }
        }
        else if (transNo == "DI" || transNo == "AP" || transNo == "DY")
        {
            if (!_sheetManageBLL.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, branchNo, transNo))
            {
                return "{success:true, error:true, msg:'" + _sheetManageBLL.AlterMessage + "'}";
            }
        }
        else if (transNo == "DO")
        {
            if (!_sheetManageBLL.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, fromBranchNo, transNo))
            {
                return "{success:true, error:true, msg:'" + _sheetManageBLL.AlterMessage + "'}";
            }
        }
        else
        {
            if (!_sheetManageBLL.GetItemDataGrantBranch(itemNo.Trim(), BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, branchNo, transNo))
            {
                return "{success:true, error:true, msg:'" + _sheetManageBLL.AlterMessage + "'}";
            }
        }

        //抽查单检查是否属于盘点范围
        if (transNo == "CR")
        {
            EVMETOR.ISHOP4.BLL.IMCheckMasterBll bllCheck = new EVMETOR.ISHOP4.BLL.IMCheckMasterBll();
            // Spot-check sheets also require the item to fall inside the stock-take given by
            // checkNo, checkBange and clsId.
            if (!bllCheck.CheckItemRange(checkNo, itemNo.Trim(), checkBange, clsId))
            {
                return "{success:true, error:true, msg:'商品不属于本次盘点范围，请重新输入！'}";
            }
        }
        #endregion

        // Returns one row per item number found; the code below uses only itemHashtables[0] and
        // reads it without testing the count.
        List<Hashtable> itemHashtables = SelectItemHashtable(transNo, itemNo, supcustNo, discount, branchNo, fromBranchNo); //存储用于返回的商品信息

        #region 改变商品初始值
        decimal scanQty = EVMETOR.Common.SIString.TryDec(qty);

        // A weighed fresh code overrides the client's quantity with the weight decoded from the
        // code.
        if (bFreshItem && bFreshWgt)
        {
            scanQty = decFreshQty;
        }

        string json = string.Empty;
        // A zero or negative quantity returns the row with all quantities and amounts still at
        // zero.
        if (scanQty > 0)
        {
            // A spec of "0" becomes "1", so the large_qty divisions below never divide by zero.
            if (itemHashtables[0]["purchase_spec"].ToString() == "0" || itemHashtables[0]["purchase_spec"] == "")
            {
                itemHashtables[0]["purchase_spec"] = "1";
            }

            // Fresh codes that carried an amount fix the line amount from the code. Weighed codes
            // then derive the price, and amount-only codes derive the quantity. Fresh codes with
            // no amount take the ordinary branch below.
            if (bFreshItem && decFreshAmt > 0)
            {
                switch (transNo)
                {
                    case "SO":
                    case "SS":
                    case "RI":
                    case "PO":
                    case "PI":
                    case "RO":
                    case "DY":
                    case "OO":
                    case "AP":
                    case "DO":
                    case "DI":
                    case "IO":
                        //单价固定，实际数量重算
                        if (bFreshWgt)
                        {
                            // Weighed: amount and quantity come from the code, and valid_price =
                            // sub_amt / real_qty. For example, amount 12.34 for 0.5 gives a price
                            // of 24.68; a zero quantity gives price 0 instead of dividing.
                            itemHashtables[0]["sub_amt"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sub_amt"]) + decFreshAmt;
                            itemHashtables[0]["real_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) + scanQty;
                            itemHashtables[0]["large_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) / EVMETOR.Common.SIString.TryDec(itemHashtables[0]["purchase_spec"]);
                            itemHashtables[0]["valid_price"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) == 0 ? 0 : EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sub_amt"]) / EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]);
                        }
                        else
                        {
                            itemHashtables[0]["sub_amt"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sub_amt"]) + decFreshAmt;
                            // Amount-only: the file price stays and real_qty = sub_amt /
                            // valid_price, so 12.34 / 6.17 = 2. A zero price gives quantity 0. The
                            // client's qty only had to be positive to get here.
                            itemHashtables[0]["real_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["valid_price"]) == 0 ? 0 : EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sub_amt"]) / EVMETOR.Common.SIString.TryDec(itemHashtables[0]["valid_price"]);
                            itemHashtables[0]["large_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) / EVMETOR.Common.SIString.TryDec(itemHashtables[0]["purchase_spec"]);
                        }
                        break;

                    // Spot checks add a decoded weight to the counted quantity and leave amounts
                    // unchanged; an amount-only code changes nothing.
                    case "CR":
                        //数量和金额暂时不计算
                        if (bFreshWgt)
                        {
                            itemHashtables[0]["real_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) + scanQty;
                        }
                        break;
                    default:
                        //数量和单价为另外两个因子
                        break;
                }
                // PI rows get sale_total = real_qty × sale_price and avg_rate = (sale_total −
                // real_qty × valid_price) / sale_total × 100, followed by a percent sign. For
                // example, 2 units at sale price 10 and valid price 7 give 20 and 30. When
                // sale_total is 0, avg_rate keeps its previous value.
                if (transNo == "PI")
                {
                    decimal saleTotal = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) * EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sale_price"]);
                    decimal validTotal = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) * EVMETOR.Common.SIString.TryDec(itemHashtables[0]["valid_price"]);
                    itemHashtables[0]["sale_total"] = saleTotal;
                    if (saleTotal != 0)
                    {
                        itemHashtables[0]["avg_rate"] = EVMETOR.Common.SIString.TryStr((saleTotal - validTotal) / saleTotal * 100) + "%";
                    }
                }
            }
            else
            {
                // Ordinary scans add the quantity, then recompute large_qty = real_qty /
                // purchase_spec and sub_amt = real_qty × valid_price. For example, 3 units at spec
                // 12 and price 2.50 give large_qty 0.25 and amount 7.50. Codes not listed, apart
                // from CR, leave the row unchanged.
                switch (transNo)
                {
                    case "SO":
                    case "SS":
                    case "RI":
                    case "PO":
                    case "PI":
                    case "RO":
                    case "DY":
                    case "OO":
                    case "AP":
                    case "DO":
                    case "DI":
                    case "IO":
                        itemHashtables[0]["real_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) + scanQty;
                        itemHashtables[0]["large_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) / EVMETOR.Common.SIString.TryDec(itemHashtables[0]["purchase_spec"]);
                        itemHashtables[0]["sub_amt"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) * EVMETOR.Common.SIString.TryDec(itemHashtables[0]["valid_price"]);
                        break;

                    case "CR":
                        itemHashtables[0]["real_qty"] = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) + scanQty;
                        break;
                }
                // Same margin computation as in the fresh branch, using the quantity just added.
                if (transNo == "PI")
                {
                    decimal saleTotal = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) * EVMETOR.Common.SIString.TryDec(itemHashtables[0]["sale_price"]);
                    decimal validTotal = EVMETOR.Common.SIString.TryDec(itemHashtables[0]["real_qty"]) * EVMETOR.Common.SIString.TryDec(itemHashtables[0]["valid_price"]);
                    itemHashtables[0]["sale_total"] = saleTotal;
                    if (saleTotal != 0)
                    {
                        itemHashtables[0]["avg_rate"] = EVMETOR.Common.SIString.TryStr((saleTotal - validTotal) / saleTotal * 100) + "%";
                    }
                }
            }
            // Both outcomes serialize the whole list, of which only the first row was adjusted.
            json = Newtonsoft.Json.JsonConvert.SerializeObject(itemHashtables);
            return "{success:true, error:false, msg:'', data:" + json + "}";
        }
        else
        {
            //返回商品信息
            json = Newtonsoft.Json.JsonConvert.SerializeObject(itemHashtables);
            return "{success:true, error:false, msg:'', data:" + json + "}";
        }

        #endregion
    }

    /// <summary>
    /// 检查是否是主供应商商品
    /// </summary>
    /// <param name="supcustNo"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckMainSupcust(string supcustNo, string jsonData)
    {
        // Flags grid items whose main supplier differs from supcustNo. The check is skipped,
        // returning an empty list, unless supitem_ctrl is "1" or the supplier's sale way is "F".
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            EVMETOR.ISHOP4.BLL.BDSupcustItemBll bllSupcustItem = new EVMETOR.ISHOP4.BLL.BDSupcustItemBll();
            EVMETOR.ISHOP4.BLL.BDItemInfoBll bllItem = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
            if (items.Count > 0)
            {
                // The early return needs both conditions: the control setting is not "1", and the
                // sale way is something other than F.
                if (EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("supitem_ctrl").Trim() != "1" &&
                    bllSupcustItem.GetSupSaleWay(supcustNo) != "F")
                {
                    return "{success:true, error:false, msg:'', data:'" + message + "'}";
                }

                string itemNo = string.Empty;

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && p.colName.ToLower() == "item_no");
                    itemNo = string.Empty;
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName.ToLower())
                        {
                            case "item_no":
                                itemNo = item.value.Trim();
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(itemNo))
                    {
                        // Looks up each item's main supplier separately and compares it exactly,
                        // case included, with the selected supplier.
                        string m_supcustNo = bllItem.GetItemNoMainSup(itemNo);

                        //检查主供应商
                        if (m_supcustNo != supcustNo )
                        {
                            message += itemNo + ",";
                        }
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }

    /// <summary>
    /// 检查金额是否为0
    /// </summary>
    /// <param name="transNo"></param>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckIsNoPrice(string transNo, string jsonData)
    {
        // Flags rows whose valid_price is zero, but only when no_price_warming is "1"; otherwise
        // it returns an empty list. Column names are compared in lower case.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            EVMETOR.ISHOP4.BLL.BDItemInfoBll bllItem = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();

            if (items.Count > 0 && EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("no_price_warming").Trim() == "1")
            {
                string itemNo = string.Empty;
                decimal validPrice = 0;
                string ret = string.Empty;
                Dictionary<string, decimal> dicitemno = new Dictionary<string, decimal>();

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName.ToLower() == "item_no" || p.colName.ToLower() == "valid_price"));
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName.ToLower())
                        {
                            case "item_no":
                                itemNo = EVMETOR.Common.SIString.TryStr(item.value);
                                break;
                            case "valid_price":
                                validPrice = EVMETOR.Common.SIString.TryDec(item.value);
                                break;
                        }
                    }

                    // A row is flagged only when its item number is non-empty and its price is
                    // exactly 0.
                    if (!string.IsNullOrEmpty(itemNo) && validPrice==0)
                    {
                        message += itemNo + ",";
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }
    /// <summary>
    /// 验证是否商品的无价格或者数量、金额
    /// </summary>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    [AjaxPro.AjaxMethod]
    public string CheckQtyAmt(string jsonData)
    {
        // Flags rows whose quantity or price reaches 99999, only when sheet_qty_amt is "1";
        // SetSysParams always sends this key to the client.
        try
        {
            IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData> items = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<EVMETOR.ISHOP4.MODEL.Common.ItemJsonData>>(jsonData.Replace("\\", "/"));
            string message = string.Empty;

            EVMETOR.ISHOP4.BLL.BDItemInfoBll bllItem = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();

            if (items.Count > 0 && EVMETOR.ISHOP4.BLL.CommonBLL.GetSystemValue("sheet_qty_amt").Trim() == "1")
            {
                string itemNo = string.Empty;
                decimal validPrice = 0;
                decimal qty = 0;
                string ret = string.Empty;
                Dictionary<string, decimal> dicitemno = new Dictionary<string, decimal>();

                var rowIndexes = items.Select(p => p.rowIndex).Where(r => r >= 0).Distinct().OrderBy(r => r).ToList();
                foreach (var i in rowIndexes)
                {
                    var selitem = items.Where(p => p.rowIndex == i && (p.colName.ToLower() == "item_no" || p.colName.ToLower() == "valid_price" || p.colName.ToLower() == "real_qty"));
                    foreach (EVMETOR.ISHOP4.MODEL.Common.ItemJsonData item in selitem)
                    {
                        switch (item.colName.ToLower())
                        {
                            case "item_no":
                                itemNo = EVMETOR.Common.SIString.TryStr(item.value);
                                break;
                            case "valid_price":
                                validPrice = EVMETOR.Common.SIString.TryDec(item.value);
                                break;
                            case "real_qty":
                                qty = EVMETOR.Common.SIString.TryDec(item.value);
                                break;
                        }
                    }

                    // The limit is inclusive: 99999 itself is flagged and 99998.99 is not, for
                    // either quantity or price.
                    if (qty >= 99999 || validPrice >= 99999)
                    {
                        message += itemNo + ",";
                    }
                }

                message = message.TrimEnd(',');
            }

            return "{success:true, error:false, msg:'', data:'" + message + "'}";
        }
        catch (Exception ex)
        {
            return "{success:true, error:true, msg:'', data:'" + ex.Message + "'}";
        }
    }
    #endregion
}
