/*
 * Runs the approve, delete and stop actions for a sheet detail page. The action chosen depends on
 * the sheet's current state and on its transaction code, SheetModel.TransNO. ApproveSheet runs a
 * chain of checks that are picked by that code. Each check can set retMsg and return false before
 * _commSheetBll.Approve is ever called. After a successful approval it may create and approve a
 * quick DI receipt for a DO sheet, auto-agree an AP sheet, clear the temporary record, switch the
 * state to PASSED and refresh the controls. All three actions share CurSheetState, SheetModel and
 * _commSheetBll, whose AlterMessage carries the business layer's text back into retMsg or into an
 * alert.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using EVMETOR.ISHOP4.WEBSERVICE;

public partial class ProCode_SheetDetailPageNew : System.Web.UI.MasterPage
{
    /// <summary>
    /// 单据审核
    /// </summary>
    /// <returns></returns>
    protected bool ApproveSheet(ref string retMsg)
    {
        // The checks and the approval run only for a sheet in NEW state. Any other state drops to
        // the final else, which returns false with a "must be saved first" message. The checks run
        // in sequence and each failing one returns at once, so later checks never see a sheet that
        // an earlier check has already rejected.
        if (this.CurSheetState == SheetState.NEW)
        {
            #region 采购订单

            // For a purchase order, every row whose item the business layer reports as stopped for
            // the sheet's branch is collected. Any such item blocks approval, and all of them are
            // listed together rather than only the first.
            if (this.SheetModel.TransNO == "PO")
            {
                GridViewEx dg = GetGridViewEx();
                // DtSource holds the grid's current rows, so unsaved edits are checked too. A null
                // source skips the whole check and lets the order through.
                DataTable CheckItem = dg.DtSource;

                string RstItemMessage = "";

                if (CheckItem != null)
                {
                    PMSheetMasterBll pMSheetMasterBll = new PMSheetMasterBll();
                    for (int j = 0; j < CheckItem.Rows.Count; j++)
                    {
                        if (CheckItem.Rows[j]["ITEM_NO"].ToString() != "")
                        {
                            if (pMSheetMasterBll.IsStopGoods(CheckItem.Rows[j]["ITEM_NO"].ToString().Trim(),
                                                             ((t_pm_sheet_master)this.SheetModel).branch_no))
                            {
                                // The comma is added only once the list already holds an item, so
                                // items A and B produce "A,B" with no leading separator.
                                RstItemMessage = RstItemMessage + (RstItemMessage == "" ? "" : ",") +
                                                 CheckItem.Rows[j]["ITEM_NO"].ToString().Trim();
                            }
                        }
                    }
                }

                if (RstItemMessage != "")
                {
                    // The doubled backslashes put the literal text backslash-r-backslash-n into
                    // the message rather than real control characters. The other messages in this
                    // method use the same form.
                    retMsg = "下列商品:\\r\\n[" + RstItemMessage + "],\\r\\n商品状态为停购或淘汰，不允许审核！";
                    return false;
                }
            }
            #endregion

            #region 采购验收
            // For a purchase receipt, a zero price blocks approval only when the system value
            // pi_zero is "0". Rows with an empty VALID_PRICE are skipped, and only the first
            // zero-priced row is reported.
            if (this.SheetModel.TransNO == "PI")
            {
                GridViewEx dg = GetGridViewEx();

                if (PubClass.GetSystemValue("pi_zero") == "0")
                {
                    DataTable CheckItem = dg.DtSource;
                    if (CheckItem != null)
                    {
                        for (int j = 0; j < CheckItem.Rows.Count; j++)
                        {
                            if (CheckItem.Rows[j]["VALID_PRICE"].ToString() != "")
                            {
                                // decimal.Parse throws on a price that is non-empty but not
                                // numeric, so such a row raises an exception instead of producing
                                // a message.
                                if (decimal.Parse(CheckItem.Rows[j]["VALID_PRICE"].ToString()) == 0 && PubClass.GetSystemValue("pi_zero").Trim() == "0")
                                {
                                    retMsg = "商品[" + CheckItem.Rows[j]["ITEM_NO"].ToString().Trim() + "]进价为零,不允许审核!\\r\\n可在[采购管理]-[采购设置]中设置[采购收货允许0进价商品入库]。";
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region 销售开单(零售开单)

            //销售出库验证库存量

            if (this.SheetModel.TransNO == "SO")
            {
                // A sales sheet must name a customer before anything else is checked. The stock
                // check below runs only when wm_stock_num is "1"; its default is "0", which means
                // no stock check.
                t_wm_sheet_master sheetModel = (t_wm_sheet_master)this.SheetModel;

                if (sheetModel.supcust_no == "")
                {
                    retMsg = "客户不能为空,请选择客户！";
                    return false;
                }


                if (CommonBLL.GetSystemValue("wm_stock_num", "0") == "1")
                {
                    GridViewEx dg = GetGridViewEx();
                    DataTable CheckItem = dg.DtSource;

                    string strRo = "0";
                    //先获取当前商品的库存量
                    decimal stockqty = 0;
                    decimal itemqty = 0;
                    if (CheckItem != null)
                    {
                        string branch_no = sheetModel.branch_no;
                        PMSheetMasterBll pMSheetMasterBll = new PMSheetMasterBll();
                        for (int j = 0; j < CheckItem.Rows.Count; j++)
                        {
                            if (CheckItem.Rows[j]["ITEM_NO"].ToString() != "")
                            {
                                string item_no = CheckItem.Rows[j]["ITEM_NO"].ToString();
                                // The stock text is turned into a number with TryDec, and the sold
                                // quantity with decimal.Parse. With stock "5" and Total_QTY 8, the
                                // comparison 5 < 8 blocks approval and names that item. An empty
                                // Total_QTY throws in decimal.Parse.
                                strRo = pMSheetMasterBll.GetStockQtyByRO(item_no, branch_no);
                                itemqty = SIString.TryDec(strRo);
                                stockqty = decimal.Parse(CheckItem.Rows[j]["Total_QTY"].ToString()); //销售出库数量
                                if (itemqty < stockqty)
                                {
                                    retMsg = "商品[" + CheckItem.Rows[j]["ITEM_NO"].ToString().Trim()
                                        + "]库存不足,不允许审核!\\r\\n可在[批发设置]-中设置[批发销售库存不足时，不允许审核]。";
                                    return false;
                                }

                            }
                        }
                    }
                }

            }

            #endregion

            #region 门店配货
            if (this.SheetModel.TransNO == "DO")
            {
                // A distribution-out sheet needs a receiving branch, and a requisition (TO) sheet
                // below needs the receiving branch as well. Both are checked on the same
                // d_branch_no field.
                t_im_sheet_master sheetModel = (t_im_sheet_master)this.SheetModel;
                if (sheetModel.d_branch_no == "" || sheetModel.d_branch_no == string.Empty)
                {
                    retMsg = "收货门店不能为空,请选择收货门店！";
                    return false;
                }
            }
            #endregion

            #region 领用开单
            if (this.SheetModel.TransNO == "TO")
            {
                t_im_sheet_master sheetModel = (t_im_sheet_master)this.SheetModel;
                if (sheetModel.d_branch_no == "" || sheetModel.d_branch_no == string.Empty)
                {
                    retMsg = "领用门店不能为空,请选择领用门店！";
                    return false;
                }
            }
            #endregion


            #region 组合分割
            if (this.SheetModel.TransNO == "CS")
            {
                // ts.Days counts only whole days between now and valid_date. Suppose valid_date is
                // yesterday at 09:00 and now is today at 10:00: the gap is 1 day 1 hour, so Days
                // is 1 and approval is blocked. A valid date earlier on the same day gives 0 and
                // passes.
                t_im_comb_split_master model = (t_im_comb_split_master)SheetModel;
                //审核监控该日期与当前系统日期
                TimeSpan ts = System.DateTime.Now - System.Convert.ToDateTime(model.valid_date);
                if (ts.Days > 0)
                {
                    retMsg = "有效期不能小于审核日期！";
                    return false;
                }
            }


            #region 采购验收与采购退货 供应商不能为空
            // This supplier check sits inside the combine/split region but does not depend on it.
            // It runs for every PI and RO sheet.
            if (this.SheetModel.TransNO == "PI" || this.SheetModel.TransNO == "RO")
            {
                t_pm_sheet_master pmModel = (t_pm_sheet_master)this.SheetModel;
                if (pmModel.supcust_no == "")
                {
                    retMsg = "供应商不能为空,请选择供应商！";
                    return false;
                }
            }
            #endregion
            #endregion


            #region 配货单审核

            // For a DO sheet, each item's status is checked against both the sending branch
            // (g_dcno) and the receiving branch (d_dcno). A bundle item is expanded into its
            // component rows through SelectOrderMessage, and it is reported when any component is
            // flagged. Plain items are checked directly.
            if (this.SheetModel.TransNO == "DO")
            {
                GridViewEx dg = GetGridViewEx();
                DataTable CheckItem = dg.DtSource;

                string g_dcno = "";
                string d_dcno = "";

                if (this.SheetModel.TransNO == "DO")
                {
                    g_dcno = ((t_im_sheet_master)this.SheetModel).branch_no;
                    d_dcno = ((t_im_sheet_master)this.SheetModel).d_branch_no;
                }

                BDItemInfoBll bDItemInfoBll = new BDItemInfoBll();

                string String_item = "";
                string String_items = "";

                // The check is skipped when the grid has no data or the sending branch is empty.
                if (CheckItem != null && g_dcno != "")
                {
                    for (int j = 0; j < CheckItem.Rows.Count; j++)
                    {
                        if (CheckItem.Rows[j]["ITEM_NO"].ToString() != "")
                        {
                            string item_no = CheckItem.Rows[j]["ITEM_NO"].ToString();
                            if (_splitBll.IsCombineItem(item_no))//捆绑商品的验证
                            {
                                DataTable dt = _splitBll.SelectOrderMessage(item_no);
                                bool IsStop = false;
                                String itemss = "";
                                foreach (System.Data.DataRow row in dt.Rows)
                                {
                                    if (bDItemInfoBll.GetItemStatus(row["item_no"].ToString(), g_dcno, d_dcno))
                                    {
                                        IsStop = true;
                                        if (itemss == "")
                                            itemss = row["item_no"].ToString();
                                        else
                                            itemss += " " + row["item_no"].ToString();
                                    }
                                }
                                if (IsStop)
                                {
                                    // Entries carry 1-based row numbers. If row 3 is bundle B and
                                    // components C1 and C2 are flagged, the entry appended is
                                    // ",行号(3) B(C1 C2)". The leading comma is removed later with
                                    // Substring(1).
                                    String_items += ",行号(" + (j + 1).ToString() + ") " + item_no.Trim() + "(" + itemss + ")";

                                }
                            }
                            else
                            {
                                if (bDItemInfoBll.GetItemStatus(item_no, g_dcno, d_dcno))
                                {
                                    String_item += ",行号(" + (j + 1).ToString() + ") " + item_no.Trim();
                                }
                            }
                        }
                    }
                }
                // When both lists are non-empty, the message has two paragraphs, one for bundles
                // with flagged components and one for plain items. When only one list has entries,
                // just that paragraph is used. Any non-empty list blocks approval.
                if (String_items != "" && String_item != "")
                {
                    String_items = String_items.Substring(1);
                    String_item = String_item.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    retMsg += "\\r\\n下列商品:\\r\\n[" + String_item + "],\\r\\n在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
                else if (String_items != "")
                {
                    String_items = String_items.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品在调入或收货机构淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
                else if (String_item != "")
                {
                    String_item = String_item.Substring(1);
                    retMsg = "下列商品:\\r\\n[" + String_item + "],\\r\\n在调入或收货机构中被淘汰,不允许出库，您可以调整商品状态再做处理！";
                    return false;
                }
            }
            #endregion
            #region **************************************报表打印以及商品明细下载*********************************************//
            //当该门店库存量为零时，需要给出提示***********************************************//

            if (PubClass.GetSystemValue("prompt_zero").Trim() == "1" || PubClass.GetSystemValue("prompt_zero").Trim() == "2")
            {
                //先生成打印单后再审核单据
                if (this.SheetModel.TransNO == "SO"
                    || this.SheetModel.TransNO == "RO"
                    || this.SheetModel.TransNO == "DO"
                    || this.SheetModel.TransNO == "OO"
                    || this.SheetModel.TransNO == "IO"
                    || this.SheetModel.TransNO == "CS")
                {
                    #region 先生成打印单后再审核单据

                    CommReport commReport = new CommReport();//报表公共类



                    GridViewEx dg = GetGridViewEx();
                    PagingBase pb = ColumnsSettingNew.GetPagingModel(dg);
                    // GeAllData makes the item query fill pb with every row rather than one page
                    // of rows.
                    pb.GeAllData = true;
                    string sheetno = this.SheetModel.SheetNo;
                    // A sheet not yet given a number falls back to its temporary number. The grid
                    // is used directly only when both numbers are empty.
                    if (sheetno == null || sheetno == "") sheetno = this.SheetModel.TempSheetNo;


                    DataTable CheckItem;

                    #region 当单号为临时单号或单号为空时,直接取GridView 否则重新查询一次
                    if (sheetno == null || sheetno == "")
                    {
                        CheckItem = dg.DtSource;
                    }
                    else
                    {
                        // The item list is queried into pb, and the page is asked through
                        // ICommPrint to print the sheet with the shared report object.
                        SheetBll.GetItemList(this.SheetModel.TransNO, sheetno, pb);
                        EVMETOR.Common.ICommPrint printer = CHPSheetDetail.Page as EVMETOR.Common.ICommPrint;
                        printer.PrintSheet(commReport);

                        CheckItem = pb.ResultDt;





                        if (CheckItem.Rows.Count == 0)
                        {
                            CheckItem = dg.DtSource;
                        }
                        CheckItem = dg.DtSource;
                    }
                    #endregion

                    #region 分别验证

                    string strRo = "0";
                    //先获取当前商品的库存量
                    decimal stockqty = 0;
                    decimal itemqty = 0;

                    string strOrderStockQty = "0";
                    decimal decOrderStockQty = 0;
                    decimal decOrderItemQty = 0;

                    // The stock is checked at the sheet's own branch, and that branch is read from
                    // whichever model type matches the transaction code. An OO sheet gets a branch
                    // only when db_no is "-". Otherwise branch_no stays empty and the per-row
                    // check below is skipped.
                    string branch_no = "";
                    if (this.SheetModel.TransNO == "SO")
                    {
                        branch_no = ((t_wm_sheet_master)this.SheetModel).branch_no;
                    }
                    else if (this.SheetModel.TransNO == "RO")
                    {
                        branch_no = ((t_pm_sheet_master)this.SheetModel).branch_no;
                    }
                    else if (this.SheetModel.TransNO == "DO" || this.SheetModel.TransNO == "IO")
                    {
                        branch_no = ((t_im_sheet_master)this.SheetModel).branch_no;
                    }
                    else if (this.SheetModel.TransNO == "OO") //if (OOModel.db_no == "-")这个条件成立的话，就是直接商品报损
                    {
                        if (((t_im_sheet_master)this.SheetModel).db_no == "-")
                        {
                            branch_no = ((t_im_sheet_master)this.SheetModel).branch_no;
                        }
                    }
                    else if (this.SheetModel.TransNO == "CS")
                    {
                        branch_no = ((t_im_comb_split_master)this.SheetModel).branch_no;
                    }

                    PMSheetMasterBll pMSheetMasterBll = new PMSheetMasterBll();
                    String String_item = "";
                    String String_items = "";
                    String g_sheettype = "";
                    // For a combine/split sheet, db_no "+" checks the detail rows against their
                    // QTY column. db_no "-" instead checks the header item against the header
                    // quantity further down. Other transaction codes always take the per-row path,
                    // using REAL_QTY.
                    if (this.SheetModel.TransNO == "CS")
                    {
                        g_sheettype = ((t_im_comb_split_master)this.SheetModel).db_no;
                    }
                    if (this.SheetModel.TransNO == "CS" && g_sheettype == "+" ||
                        this.SheetModel.TransNO != "CS")
                    {
                        if (CheckItem != null && branch_no != "")
                        {
                            for (int j = 0; j < CheckItem.Rows.Count; j++)
                            {
                                if (CheckItem.Rows[j]["ITEM_NO"].ToString() != "")
                                {
                                    string item_no = CheckItem.Rows[j]["ITEM_NO"].ToString();
                                    if (_splitBll.IsCombineItem(item_no))//捆绑商品的验证
                                    {
                                        DataTable dt = _splitBll.SelectOrderMessage(item_no);
                                        bool IsStop = false;
                                        String itemss = "";
                                        foreach (System.Data.DataRow row in dt.Rows)
                                        {
                                            // Each component's stock is read at the same branch.
                                            // Its need is the component quantity times the bundle
                                            // row quantity. With 2 per bundle and a row quantity
                                            // of 3, the need is 6; stock of 5 lists that component
                                            // under the bundle.
                                            strOrderStockQty = pMSheetMasterBll.GetStockQtyByRO(row["item_no"].ToString(), branch_no);
                                            decOrderStockQty = SIString.TryDec(strOrderStockQty);
                                            decimal needqty = 0;
                                            if (this.SheetModel.TransNO == "CS")
                                            {
                                                needqty = SIString.TryDec(row["item_qty"]) * SIString.TryDec(CheckItem.Rows[j]["QTY"]);//成分商品明细数量* 捆绑商品数量
                                            }
                                            else
                                            {
                                                needqty = SIString.TryDec(row["item_qty"]) * SIString.TryDec(CheckItem.Rows[j]["REAL_QTY"]);//成分商品明细数量* 捆绑商品数量
                                            }

                                            decOrderItemQty = SIString.TryDec(needqty, 0);

                                            if (decOrderStockQty < decOrderItemQty)
                                            {
                                                IsStop = true;
                                                if (itemss == "")
                                                    itemss = row["item_no"].ToString();
                                                else
                                                    itemss += " " + row["item_no"].ToString();
                                            }
                                        }
                                        if (IsStop)
                                        {
                                            // Bundle entries carry no row number here, unlike the
                                            // DO status check. Their failing components are
                                            // space-separated inside parentheses.
                                            String_items += "," + item_no.Trim() + "(" + itemss + ")";

                                        }
                                    }
                                    else
                                    {
                                        // For a plain item, the stock at the branch is compared
                                        // with the row's QTY (combine/split) or REAL_QTY (other
                                        // codes). An item with stock below that quantity is
                                        // listed.
                                        strRo = pMSheetMasterBll.GetStockQtyByRO(item_no, branch_no);
                                        itemqty = SIString.TryDec(strRo);

                                        if (this.SheetModel.TransNO == "CS")
                                        {
                                            stockqty = SIString.TryDec(CheckItem.Rows[j]["QTY"].ToString(), 0);//成分商品所需要的数量
                                        }
                                        else
                                        {
                                            stockqty = SIString.TryDec(CheckItem.Rows[j]["REAL_QTY"].ToString(), 0);//出库数量
                                        }
                                        if (itemqty < stockqty)
                                        {
                                            String_item += "," + item_no.Trim();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (this.SheetModel.TransNO == "CS" && g_sheettype == "-")
                    {
                        // For a split sheet, the item being split and its header qty are checked
                        // as one extra entry. It is appended to the plain-item list, so it shares
                        // that list's messages.
                        string item_no = ((t_im_comb_split_master)this.SheetModel).item_no;
                        strRo = pMSheetMasterBll.GetStockQtyByRO(item_no, branch_no);
                        itemqty = SIString.TryDec(strRo);
                        stockqty = SIString.TryDec(((t_im_comb_split_master)this.SheetModel).qty, 0);//分割出来商品的数量
                        if (itemqty < stockqty)
                        {
                            String_item = String_item + "," + item_no.Trim();
                        }
                    }


                    // With prompt_zero "1", both warnings are put into retMsg and the method
                    // carries on. With "2" and prompt_zero_OnlyHQ "1", approval is blocked only
                    // when branch_no starts with "0000"; any other branch gets no message and is
                    // approved. With "2" and OnlyHQ set to another value, approval is always
                    // blocked.
                    if (String_items != "" && String_item != "")
                    {
                        String_items = String_items.Substring(1);
                        String_item = String_item.Substring(1);
                        if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                        {
                            retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,请注意！";
                            retMsg += "\\r\\n下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,请注意！";

                        }
                        else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                        {
                            if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")
                            {
                                if (!string.IsNullOrEmpty(branch_no) && branch_no.Length >= 4 && branch_no.Substring(0, 4) == "0000")
                                {
                                    retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                    retMsg += "\\r\\n下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                    return false;
                                }
                            }
                            else
                            {
                                retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                retMsg += "\\r\\n下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // This branch runs when at most one list has entries. Because of that, the
                        // two blocks below never both set retMsg, and the single message for the
                        // non-empty list is built alone.
                        if (String_items != "")
                        {
                            String_items = String_items.Substring(1);
                            if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                            {
                                retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,请注意！";

                            }
                            else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                            {
                                if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")
                                {
                                    if (!string.IsNullOrEmpty(branch_no) && branch_no.Length >= 4 && branch_no.Substring(0, 4) == "0000")
                                    {
                                        retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                        return false;
                                    }
                                }
                                else
                                {
                                    retMsg = "下列商品:\\r\\n[" + String_items + "],\\r\\n成分商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                    return false;
                                }
                            }
                        }
                        if (String_item != "")
                        {
                            String_item = String_item.Substring(1);
                            if (PubClass.GetSystemValue("prompt_zero").Trim() == "1")
                            {
                                retMsg = "下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,请注意！";
                            }
                            else if (PubClass.GetSystemValue("prompt_zero").Trim() == "2")
                            {
                                if (PubClass.GetSystemValue("prompt_zero_OnlyHQ").Trim() == "1")
                                {
                                    if (!string.IsNullOrEmpty(branch_no) && branch_no.Length >= 4 && branch_no.Substring(0, 4) == "0000")
                                    {
                                        retMsg = "下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                        return false;
                                    }
                                }
                                else
                                {
                                    retMsg = "下列商品:\\r\\n[" + String_item + "],\\r\\n商品库存量不足,不允许出库，您可以在[系统设置]中重新设置出库规则！";
                                    return false;
                                }
                            }
                        }
                    }
                    #endregion

                    #endregion
                }
            }

            #endregion
            // If approval fails, any stock warning already in retMsg is kept and the business
            // layer's message is added on a new line.
            if (!_commSheetBll.Approve(this.SheetModel, BasePage.GVar.OperId))
            {
                retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;

                return false;
            }

            // The grid is fetched after approval so the stocktake and bundle-conversion steps
            // below can change or rebind it.
            GridViewEx dgev = GetGridViewEx();

            // On success, the business message is also appended to any warning. If the warning was
            // empty, retMsg becomes just that message.
            retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;

            //门店快速收货处理。
            if (this.SheetModel.TransNO == "DO"
                && CommonBLL.GetSystemValue("dcm_fast_in", "0").Trim().Equals("1")
                && BasePage.GVar.TradeType.Equals("0"))
            {
                string strSheetNo = this.SheetModel.SheetNo;//由于下面操作会更改掉this.SheetModel.SheetNo，导致select出问题，所以先临时保存一下。

                #region 声明实体属性

                // The quick receipt runs only for a DO sheet when dcm_fast_in is "1" and the trade
                // type is "0". It builds a DI sheet from the approved DO. The receiving branch's
                // display name goes into d_branch_no, the first four characters of the sending
                // branch become branch_no, and voucher_no links back to the DO number. The new
                // number is allocated under the receiving branch.
                t_im_sheet_master imModel = (t_im_sheet_master)this.SheetModel;
                t_im_sheet_master newModel = new t_im_sheet_master();

                string hqBranchNo = imModel.d_branch_no;//收货机构，用于下面sheetno的取号操作
                //实例化实体不可操作更改项
                newModel.d_branch_no = PubClass.GetBaseName(imModel.d_branch_no, BaseType.BRANCH);
                newModel.branch_no = imModel.branch_no.Substring(0, 4);
                newModel.trans_no = "DI";
                newModel.TransNO = "DI";
                newModel.db_no = "+";
                newModel.voucher_no = strSheetNo;
                newModel.sheet_no = CommonBLL.GetSheetNo("DI", hqBranchNo);
                newModel.SheetNo = newModel.sheet_no;
                newModel.approve_flag = "0";
                newModel.oper_id = imModel.oper_id;
                newModel.order_man = imModel.oper_id;
                newModel.oper_date = imModel.oper_date;
                newModel.branch_flag = BasePage.GVar.LoginBranchNo;//标记配货的是哪一个门店进行的快速收货
                newModel.sheet_amt = imModel.sheet_amt;
                newModel.memo = "总部快速生成单据";

                #endregion

                //执行insert操作
                IMSheetMasterBll _dcinmaster = new IMSheetMasterBll();
                // The DI master is inserted first, and InsertOrder is then given the new DI number
                // together with the DO number. The quick approval runs after both.
                _dcinmaster.Insert(newModel);

                _dcinmaster.InsertOrder(newModel.sheet_no, strSheetNo);
                newModel.TempSheetNo = "TEMP";//目的是复用Approve这个方法
                // The outcome of the quick receipt never changes the return value, because the DO
                // itself is already approved. Success appends a note naming the branch and the DI
                // number, and failure appends the business message.
                if (_commSheetBll.ApproveDIQuick(newModel, BasePage.GVar.OperId))//执行审核操作
                {
                    // The success note is added only when the quick receipt approval succeeds.
                    retMsg = (retMsg == "" ? "" : retMsg) + "，且机构[" + newModel.d_branch_no + "]已进行快速审核收货处理,单号为[" + newModel.SheetNo + "]！";
                }
                else
                {
                    retMsg = (retMsg == "" ? "" : retMsg + "\\r\\n") + _commSheetBll.AlterMessage;
                }
                //弹出执行成功的单号！
            }

            //分割单按设置直接审核通过
            if (SheetModel.TransNO == "AP")
            {
                // An AP sheet is agreed at once only when trans_appr_area and trans_appr_hq are
                // both "0". Both settings default to "1", so when they are unset nothing extra
                // happens.
                if (CommonBLL.GetSystemValue("trans_appr_area", "1") == "0")//配送分割单审核规则   1:大区审核   0:总部审核
                {
                    if (CommonBLL.GetSystemValue("trans_appr_hq", "1") == "0")//直接通过
                    {
                        _commSheetBll.AgreeSheet("11", SheetModel.SheetNo, BasePage.GVar.OperId);
                    }
                }
            }

            // After a stocktake sheet is approved, its selection checkboxes are disabled.
            // GetColIndex gives a negative index when the chkItem column is absent, and then
            // nothing is changed.
            if (this.SheetModel.TransNO == "PD")
            {
                //盘点通过后不允许继续修改明细
                //禁用CheckBox
                int Content_Pos = dgev.GetColIndex("chkItem");
                if (Content_Pos >= 0)
                {
                    ((CheckBoxFieldEx)(dgev.Columns[Content_Pos])).Enabled = false;
                }
            }
            //增加删除临时档的记录
            DeleteTempSheet();
            //变更单据状态
            this.CurSheetState = SheetState.PASSED;
            //更改单据状态
            ControlState(this.CurSheetState);
            // The steps above run only after a successful approval. The temporary record is
            // removed, the state becomes PASSED and the controls are refreshed before the
            // confirmer's name and the current date are shown.
            txtConfirmMan.Text = PubClass.GetBaseName(BasePage.GVar.OperId, BaseType.USERS);
            txtWorkDate.Text = PubClass.FormatDate(System.DateTime.Now.ToString());

            //捆绑商品转换提示
            if (this.SheetModel.TransNO.Trim() == "PI"
                || this.SheetModel.TransNO.Trim() == "RO"
                || this.SheetModel.TransNO.Trim() == "DY"
                || this.SheetModel.TransNO.Trim() == "PO"
                || this.SheetModel.TransNO.Trim() == "CR"
                || this.SheetModel.TransNO.Trim() == "YP")
            {
                // When the business message reports a bundle being turned into components, the
                // grid is rebound to show the converted rows. retMsg is then replaced by that
                // message alone, which drops any earlier stock warning or quick-receipt note.
                if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品入库"))
                {
                    dgev.DataTableBing();
                    retMsg = _commSheetBll.AlterMessage;
                }
            }

            //配送单和配送退货单 捆绑商品转换提示
            if (SheetModel.TransNO.Trim() == "DI"
                || SheetModel.TransNO.Trim() == "DO")
            {
                // DO also reaches this check for distribution conversion. It looks for a different
                // phrase from the purchase-side check above.
                if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品配送"))
                {
                    dgev.DataTableBing();
                    retMsg = _commSheetBll.AlterMessage;
                }
            }

            // For SS, SO and RI sheets the conversion message is picked up only when
            // so_wm_combitem is "1".
            bool bo = PubClass.GetSystemValue("so_wm_combitem").Equals("1");
            //门店统配入库单/批发销售/批发退货  捆绑商品转换提示
            if (bo && (SheetModel.TransNO.Trim() == "SS"
                || SheetModel.TransNO.Trim() == "SO"
                || SheetModel.TransNO.Trim() == "RI"))
            {
                if (_commSheetBll.AlterMessage != "" && _commSheetBll.AlterMessage.Contains("是捆绑商品，将被转化成成分商品入库"))
                {
                    dgev.DataTableBing();
                    retMsg = _commSheetBll.AlterMessage;
                }
            }
        }
        else
        {
            // Any state other than NEW, including an already approved sheet, is refused without
            // calling the business layer.
            retMsg = "单据必须为保存状态才可审核！";
            return false;
        }

        return true;
    }

    protected void InsertOperLog()
    {

    }

    /// <summary>
    /// 删除单据
    /// </summary>
    protected bool DeleteSheet(ref string retMsg)
    {
        // A sheet can be deleted only in NEW state. retMsg takes the business message whether the
        // delete succeeds or fails, and the result comes straight from the business layer.
        if (this.CurSheetState == SheetState.NEW)
        {
            bool deleted = _commSheetBll.DeleteSheet(this.SheetModel);
            retMsg = _commSheetBll.AlterMessage;
            if (!deleted)
            {
                return false;
            }
        }
        else
        {
            retMsg = "保存状态下才可以删除单据或该单据已被删除!";
            return false;
        }

        return true;
    }

    /// <summary>
    /// 终止单据
    /// </summary>
    protected bool StopSheet()
    {
        // Stopping needs the page state to be PASSED and also needs the business layer to confirm
        // the sheet is approved, so a sheet deleted elsewhere is refused. Messages are shown
        // through BasePage.Alert rather than returned to the caller.
        if (this.CurSheetState == SheetState.PASSED)
        {
            if (!_commSheetBll.IsApprove(this.SheetModel))
            {
                BasePage.Alert("审核状态下才可以终止单据或该单据已被删除!", this.Page);
                return false;
            }
            if (_commSheetBll.StopSheet(this.SheetModel.TransNO, this.SheetModel.SheetNo, BasePage.GVar.OperId))
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                // On success, order_status is set to "3" on the in-memory model for PO, SS and FL
                // sheets. Other codes leave the model unchanged.
                if (SheetModel.TransNO == "PO")
                {
                    (this.SheetModel as t_pm_sheet_master).order_status = "3";
                }
                if (SheetModel.TransNO == "SS")
                {
                    (this.SheetModel as t_wm_sheet_master).order_status = "3";
                }
                if (SheetModel.TransNO == "FL")
                {
                    (this.SheetModel as t_fm_recpay_fl_master).order_status = "3";
                }
                //变更单据状态
                this.CurSheetState = SheetState.PASSED;
                //更改单据状态
                ControlState(this.CurSheetState);

                // The state stays PASSED, but ControlState is run again so the controls reflect
                // the stopped order status.
                return true;
            }
            else
            {
                BasePage.Alert(_commSheetBll.AlterMessage, this.Page);
                return false;
            }
        }
        else
        {
            BasePage.Alert("单据必须为已审核单据才可终止！", this.Page);
            return false;
        }
    }

}
