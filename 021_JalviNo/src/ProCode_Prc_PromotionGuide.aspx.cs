/*
 * Handles server-side cell edits in two editable grids on a promotion page: gvSend (gift items)
 * and gvGiftCert (gift coupons), and also row binding for gvSend. Each edit handler reads the
 * edited cell from the event's current row and checks it against MasterModel.rule_no,
 * MasterModel.range_flag and the row selected in the detail grid gvList. It looks up item or
 * coupon data through business-layer objects and writes normalized values back into the same
 * DataRow. A successful edit of the last grid row appends a blank row and rebinds the grid; the
 * row's changes are then accepted and CellEnd is called. Every handler writes begin and end
 * markers to the "Promotion" log, and on failure serializes the exception to JSON, logs it and
 * rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;
using EVMETOR.Common.Common;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 赠送列表内容改变后
    /// </summary>
    /// <param name="sender">触发者</param>
    /// <param name="e">触发对象</param>
    protected void gvSend_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        // Everything is wrapped so that a failure is logged before it propagates, and so that the
        // finally block closes every call's log section with an end marker, even after an early
        // return.
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvSend_CellEdit begin");

            // The flag is set before any validation, so an edit that is later rejected by one of
            // the early returns still marks the detail data as changed.
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            // The value is read with the column's original name, while columnName is lowered only
            // for the switch, so a column named "ITEM_NO" still matches "item_no".
            object ovalue = dr[e.ColumnName];
            string columnName = e.ColumnName.ToLower();
            string barCode = string.Empty;
            string msg = string.Empty;
            string selectIndex = string.Empty;
            int selectRowId = 0;

            switch (columnName)
            {
                // The typed text is trimmed once here; it is later replaced by the item number
                // that the bar-code lookup resolves.
                case "item_no":
                    barCode = ovalue.ToString().Trim();
                    int row_id_int = 0;
                    #region 添加对行编号的赋值
                    // For these rule numbers each gift row must be tied to a row of gvList. For
                    // any other rule, row_id_int stays 0 and ROW_ID is never written.
                    if (MasterModel.rule_no == "FF" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN"
                       || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FK")
                    {
                        // 检查商品信息是否增加种类
                        if (gvList.DtSource == null)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            return;
                        }

                        if (gvList.DtSource.Rows.Count < 1)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            return;
                        }

                        // 没有选择行
                        selectIndex = hidtxtSelectsGvlistRowID.Text.Trim();
                        // A selection is demanded only when range_flag is not "A". With range "A"
                        // the hidden field may be empty and the code continues.
                        selectRowId = EVMETOR.Common.SIString.TryInt((object)selectIndex);

                        if (MasterModel.range_flag != "A")
                        {

                            if (selectRowId == 0 || selectIndex == null || selectIndex == "")
                            {
                                BasePage.Alert("请先选择明细商品信息！", this.Page);
                                return;
                            }
                        }
                        //取选择行的行号
                        selectIndex = GetGvlistRowID(selectRowId);
                        // GetGvlistRowID maps the selection id to a row number string, and "0"
                        // means nothing usable was found. That result is an error only outside
                        // range "A"; under range "A" it passes, so row_id_int becomes 0.
                        if (MasterModel.range_flag != "A" && selectIndex == "0")
                        {
                            BasePage.Alert("请先添加选中行，明细商品信息！", this.Page);
                            return;
                        }

                        // Under range "A" the threshold settings are read only from the first row
                        // of gvList. FI passes when full_amt or add_amt is non-zero; for example
                        // full_amt 0 with add_amt 5 passes, while both 0 stops the edit. FN is
                        // checked the same way with full_qty and add_amt, and FG needs a non-zero
                        // full_qty.
                        if (MasterModel.range_flag == "A")
                        {
                            // 检查买满多少钱设置
                            if (MasterModel.rule_no == "FI")
                            {
                                int full_amt = gvList.GetColIndex("full_amt");
                                int add_amt = gvList.GetColIndex("add_amt");
                                decimal full_amtDec = SIString.TryDec(gvList.DtSource.Rows[0]["full_amt"]);
                                decimal add_amtDec = SIString.TryDec(gvList.DtSource.Rows[0]["add_amt"]);
                                if (add_amtDec == 0 && full_amtDec == 0)
                                {
                                    BasePage.Alert("请先设置买满金额和增加金额，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                            // 检查买满多少件设置
                            if (MasterModel.rule_no == "FN")
                            {
                                int full_qty = gvList.GetColIndex("full_qty");
                                int add_amt = gvList.GetColIndex("add_amt");
                                decimal full_qtyDec = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);
                                decimal add_amtDec = SIString.TryDec(gvList.DtSource.Rows[0]["add_amt"]);
                                if (add_amtDec == 0 && full_qtyDec == 0)
                                {
                                    BasePage.Alert("请先设置买满数量和增加金额，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                            if (MasterModel.rule_no == "FG")
                            {
                                int full_qty = gvList.GetColIndex("full_qty");
                                decimal full_qtyDec = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);
                                if (full_qtyDec == 0)
                                {
                                    BasePage.Alert("请先设置买满数量，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                        }

                        // The row number string from GetGvlistRowID is parsed here and stored
                        // later in the edited row's ROW_ID column, linking the gift to that gvList
                        // row.
                        row_id_int = SIString.TryInt((object)selectIndex);
                    }

                    #endregion

                    #region 添加编码后回车处理
                    // Clearing the code blanks the row's fields and sets qty to 0 in NumberFormat.
                    // It then returns before the auto-append step and before AcceptChanges.
                    if (barCode.Trim().Length == 0)
                    {
                        dr["item_no"] = string.Empty;
                        dr["item_name"] = string.Empty;
                        dr["qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                        dr["sale_price"] = string.Empty;
                        dr["in_price"] = string.Empty;
                        dr["unit_no"] = string.Empty;
                        CellEnd();
                        return;
                    }
                    #endregion
                    else
                    {
                        #region barCode.Trim().Length != 0回车
                        BDItemInfoBll itemBll = new BDItemInfoBll();
                        SheetManageBLL sheetManageBLL = new SheetManageBLL();

                        // The typed value may be a bar code, and GetItemNoByBar translates it to
                        // an item number. An empty result is handled like a cleared cell, but
                        // first the user is alerted with the originally typed value.
                        barCode = sheetManageBLL.GetItemNoByBar(barCode);
                        if (string.IsNullOrEmpty(barCode))
                        {
                            BasePage.Alert("商品[" + SIString.TryStr(ovalue.ToString()).Trim() + "]不存在！", this.Page);
                            dr["item_no"] = string.Empty;
                            dr["item_name"] = string.Empty;
                            dr["qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                            dr["sale_price"] = string.Empty;
                            dr["in_price"] = string.Empty;
                            dr["unit_no"] = string.Empty;
                            CellEnd();
                            return;
                        }
                        // Only the text before the first '|' in txtBranchList is passed to the
                        // data-permission check, which is made with type "PS".
                        var branchesList = txtBranchList.Text.Split('|')[0];
                        // When permission is refused, the message comes from _SMBll.AlterMessage
                        // and the edit is cancelled. The typed value is not cleared from the row.
                        if (!_SMBll.GetItemDataGrantBranch(barCode, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, branchesList, "PS"))
                        {
                            BasePage.Alert(_SMBll.AlterMessage, this.Page);
                            this.CellEnd();
                            e.Cancel = true;
                            return;
                        }

                        //检验商品是否已经淘汰或停售
                        if (itemBll.GetItemStatusN(barCode))
                        {
                            // The status check runs before the existence check, so a retired item
                            // gets this message even if it would also fail Exists.
                            BasePage.Alert("该商品已淘汰或停售！", this.Page);
                            CellEnd();
                            e.Cancel = true;
                            return;
                        }

                        if (!itemBll.Exists(barCode))
                        {
                            BasePage.Alert("该商品不存在！", this.Page);
                            CellEnd();
                            e.Cancel = true;
                            return;
                        }

                        //检查赠送商品和表中已有的不能重复
                        string itemNoStr = SIString.TryStr(e.CurrentRow["item_no"]);
                        // At this point dr["item_no"] already holds the typed text, and itemNoStr1
                        // holds the resolved item number. The Select matches rows holding either
                        // one, and the edited row always matches itself. More than one hit
                        // therefore means another row already has the item; for example, a bar
                        // code that resolves to an item already in another row gives 2 hits and is
                        // rejected.
                        if (!string.IsNullOrEmpty(itemNoStr))
                        {
                            itemNoStr = itemNoStr.Trim();
                        }
                        string itemNoStr1 = barCode;
                        if (!string.IsNullOrEmpty(itemNoStr1))
                        {
                            itemNoStr1 = itemNoStr1.Trim();
                        }
                        // Single quotes are doubled because DataTable.Select uses them to delimit
                        // string literals in its filter expression.
                        var arrays = gvSend.DtSource.Select(" (" + "item_no" + " = '" + itemNoStr1.Replace("'", "''") + "'" + " or " + "item_no" + " = '" + itemNoStr.Replace("'", "''") + "')");
                        if (arrays.Length > 1)
                        {
                            BasePage.Alert("页面已经存在[" + barCode.Trim() + "]商品，请重新输入！", this.Page);
                            e.Cancel = true;
                            return;
                        }


                        //取得商品信息
                        branchesList = txtBranchList.Text.Split('|')[0];
                        // GetItemInfo reports problems through msg by reference. If it returns
                        // null with an empty msg, no alert is shown, the row keeps the typed text,
                        // and the flow continues to the auto-append step.
                        DataRow oitemModel = _masterBll.GetItemInfo(barCode, branchesList, ref msg);
                        if (oitemModel != null)
                        {
                            // The stored item number is upper-cased and trimmed, and the quantity
                            // always starts at 1 after a successful lookup.
                            dr["item_no"] = SIString.TryStr(barCode).ToUpper().Trim();
                            dr["item_name"] = oitemModel["item_name"].ToString();
                            dr["qty"] = Convert.ToDecimal(1).ToString(GVar.NumberFormat);
                            dr["unit_no"] = oitemModel["unit_no"].ToString();


                            // Prices from GetItemInfoForPromote are preferred, and the general
                            // item info is used only when that returns null. In both sources
                            // in_price is taken from the "price" column.
                            DataRow newModel = itemBll.GetItemInfoForPromote(barCode, branchesList);
                            if (newModel != null)
                            {
                                dr["sale_price"] = Convert.ToDecimal(newModel["sale_price"].ToString()).ToString(GVar.PriceFormat);
                                dr["in_price"] = Convert.ToDecimal(newModel["price"].ToString()).ToString(GVar.PriceFormat);
                            }
                            else
                            {
                                dr["sale_price"] = Convert.ToDecimal(oitemModel["sale_price"].ToString()).ToString(GVar.PriceFormat);
                                dr["in_price"] = Convert.ToDecimal(oitemModel["price"].ToString()).ToString(GVar.PriceFormat);
                            }

                            // ROW_ID is written only for the rule numbers that passed the
                            // selection checks above, so it always carries the row number
                            // validated there.
                            if (MasterModel.rule_no == "FF" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN"
                              || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FK")
                            {
                                dr["ROW_ID"] = row_id_int;
                            }

                        }
                        else
                        {
                            if (msg.Length > 0)
                            {
                                BasePage.Alert(msg, this.Page);
                                e.Cancel = true;
                                CellEnd();
                                return;
                            }
                        }
                        #endregion barCode.Trim().Length != 0回车
                    }
                    break;
                // A non-blank quantity is parsed with Convert.ToDecimal and reformatted with
                // NumberFormat. Text that Convert.ToDecimal cannot parse throws, and the catch
                // block logs and rethrows it.
                case "qty":
                    if (ovalue != null && ovalue.ToString().Trim() != string.Empty)
                    {
                        dr["qty"] = Convert.ToDecimal(ovalue.ToString().Trim()).ToString(GVar.NumberFormat);
                    }
                    break;
                default:
                    break;
            }

            //自动增加一行明细
            if (e.RowIndex == gvSend.Rows.Count - 1)
            {
                // Editing the last displayed row appends an empty DataRow and rebinds through
                // DataTableBing, so there is always a blank row to type into. The early returns
                // above skip this.
                gvSend.DtSource.Rows.Add(gvSend.DtSource.NewRow());
                gvSend.DataTableBing();
            }

            // AcceptChanges marks the row's current values as unchanged, so the row no longer
            // reports the values written above as pending edits.
            e.CurrentRow.AcceptChanges();
            this.CellEnd();
        }
        catch (Exception ex)
        {
            // Json.NET serializes the whole exception, including its message and stack trace, so
            // the log holds the full failure before it is rethrown.
            string result = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", result);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvSend_CellEdit end");
            // "-".PadLeft(80, '-') yields a line of 80 dashes that separates one handler call from
            // the next in the log.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// 礼券发放内容改变后
    /// </summary>
    /// <param name="sender">触发者</param>
    /// <param name="e">触发对象</param>
    protected void gvGiftCert_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvGiftCert_CellEdit begin");

            // As in gvSend_CellEdit, the change flag is set before validation, so rejected edits
            // also count as changes.
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            object ovalue = dr[e.ColumnName];
            string columnName = e.ColumnName.ToLower();
            switch (columnName)
            {
                case "cert_code":
                    string barCode = string.Empty;
                    string selectIndex = string.Empty;
                    int selectRowId = 0;
                    int row_id_int = 0;

                    barCode = ovalue.ToString().Trim();
                    #region 添加对行编号的赋值
                    // For FT/FH, and for FC/FD/FP in the block below, each coupon must link to a
                    // selected gvList row whatever the range_flag. Unlike the item grid, an empty
                    // grid or a missing selection also clears the typed cert_code from the cell.
                    if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH")
                    {
                        // 检查商品信息是否增加种类
                        if (gvList.DtSource == null)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        if (gvList.DtSource.Rows.Count < 1)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        selectIndex = hidtxtSelectsGvlistRowID.Text;
                        selectRowId = SIString.TryInt((object)selectIndex);
                        // 没有选择行
                        if (selectRowId == 0 || selectIndex == null || selectIndex == "")
                        {
                            BasePage.Alert("请先选择明细信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        selectIndex = GetGvlistRowID(selectRowId);
                        // When the mapping returns "0", the edit is stopped but the typed code
                        // stays in the cell, unlike the checks just above.
                        if (selectIndex == "0")
                        {
                            BasePage.Alert("请先添加选中行，明细信息！", this.Page);
                            return;
                        }
                        // Under range "A", FT and FH require a non-zero full_amt in the first
                        // gvList row. The FC/FD/FP block below requires a non-zero full_qty
                        // instead.
                        if (MasterModel.range_flag == "A")
                        {
                            // 检查买满多少钱设置
                            if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH")
                            {
                                int full_amt = gvList.GetColIndex("full_amt");
                                decimal full_amtDec = SIString.TryDec(gvList.DtSource.Rows[0]["full_amt"]);
                                if (full_amtDec == 0)
                                {
                                    BasePage.Alert("请先设置买满金额，明细信息！", this.Page);
                                    return;
                                }
                            }
                        }
                        row_id_int = SIString.TryInt((object)selectIndex);
                    }


                    // This block repeats the FT/FH selection checks for the quantity-based rules,
                    // and it too stores the mapped row number in row_id_int.
                    if (MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD" || MasterModel.rule_no == "FP")
                    {
                        // 检查商品信息是否增加种类
                        if (gvList.DtSource == null)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        if (gvList.DtSource.Rows.Count < 1)
                        {
                            BasePage.Alert("请先添加明细商品信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        selectIndex = hidtxtSelectsGvlistRowID.Text;
                        selectRowId = SIString.TryInt((object)selectIndex);
                        // 没有选择行
                        if (selectRowId == 0 || selectIndex == null || selectIndex == "")
                        {
                            BasePage.Alert("请先选择明细信息！", this.Page);
                            dr[e.ColumnName] = "";
                            return;
                        }

                        selectIndex = GetGvlistRowID(selectRowId);
                        if (selectIndex == "0")
                        {
                            BasePage.Alert("请先添加选中行，明细信息！", this.Page);
                            return;
                        }
                        if (MasterModel.range_flag == "A")
                        {
                            // 检查买满多少件设置
                            if (MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD" || MasterModel.rule_no == "FP")
                            {
                                int full_qty = gvList.GetColIndex("full_qty");
                                decimal full_qtyDec = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);
                                if (full_qtyDec == 0)
                                {
                                    BasePage.Alert("请先设置买满数量，明细信息！", this.Page);
                                    return;
                                }
                            }
                        }
                        row_id_int = SIString.TryInt((object)selectIndex);
                    }
                    #endregion

                    // A cleared code blanks cert_code, memo and cert_amt and sets qty to 0, then
                    // returns before the auto-append step.
                    if (barCode.Trim().Length == 0)
                    {
                        dr["cert_code"] = string.Empty;
                        dr["memo"] = string.Empty;
                        dr["qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                        dr["cert_amt"] = string.Empty;
                        CellEnd();
                        return;
                    }
                    //check 赠送券和已有的不能重复
                    DataRow[] dtFindRows = gvGiftCert.DtSource.Select("cert_code" + "='" + barCode.Replace("'", "''") + "' and " + "memo" + "<>''");
                    // The edited row is not counted; any other row with a filled memo that
                    // carries the same coupon type is a duplicate.
                    if (dtFindRows.Any(r => r != dr))
                    {
                        // This first duplicate check uses the code as typed, before any bar-code
                        // resolution.
                        BasePage.Alert("该礼券[" + barCode + "]已存在，请重新输入！", this.Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }

                    RMGiftCertificateBll certBll = new RMGiftCertificateBll();
                    SheetManageBLL _SMBLL = new SheetManageBLL();
                    // GetCertCodeByBar resolves the typed value to a coupon type code, using both
                    // the Text and Text2 values of txtBeginAndEnd. An empty result clears the row
                    // like a cleared cell.
                    barCode = certBll.GetCertCodeByBar(barCode, this.txtBeginAndEnd.Text, this.txtBeginAndEnd.Text2);
                    if (string.IsNullOrEmpty(barCode))
                    {
                        BasePage.Alert("劵类型[" + SIString.TryStr(ovalue.ToString()).Trim() + "]不存在！", this.Page);
                        dr["cert_code"] = string.Empty;
                        dr["memo"] = string.Empty;
                        dr["qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                        dr["cert_amt"] = string.Empty;
                        CellEnd();
                        return;
                    }

                    #region 礼券让数门店选择没有起到起用的作用，现添加启用门店强制控制。

                    // A coupon type that EnSend rejects is refused with e.Cancel set, and the
                    // typed value is left in place.
                    if (!certBll.EnSend(barCode))
                    {
                        BasePage.Alert("该券类型已停用！", this.Page);
                        this.CellEnd();
                        e.Cancel = true;
                        return;
                    }

                    // Unlike the item grid, which uses only the first segment, the whole
                    // '|'-separated branch list is checked against the coupon's enabled branches.
                    string branches = txtBranchList.Text;//数让门店字符串

                    if (!certBll.CertInfoExists(barCode))
                    {
                        BasePage.Alert("该券类型不存在！", this.Page);
                        this.CellEnd();
                        e.Cancel = true;
                        return;
                    }
                    // GetCertSBByCertCode returns a comma-separated list of enabled branches, and
                    // an empty result skips the branch check. Each branch in txtBranchList must
                    // appear in that list. For example, a list of "01,02" with branches "01|03"
                    // collects ["03"], so the alert names branch 03 and the row is cleared. An
                    // empty txtBranchList splits into one empty entry, which fails the check
                    // unless the list contains an empty item.
                    string certSbs = certBll.GetCertSBByCertCode(barCode);
                    if (!string.IsNullOrEmpty(certSbs))
                    {
                        string[] CertArray = certSbs.Split(',');//启用门店
                        string[] sbArray = branches.Split('|');//数门店

                        List<string> InvalidBranches = new List<string>();

                        for (int i = 0; i < sbArray.Length; i++)
                        {
                            if (!CertArray.Contains(sbArray[i]))
                            {
                                InvalidBranches.Add(sbArray[i]);
                            }
                        }

                        if (InvalidBranches.Any())
                        {
                            BasePage.Alert("劵类型[" + SIString.TryStr(ovalue.ToString()).Trim() + "]不能在门店[" + String.Join(",", InvalidBranches) + "]进行发放！", this.Page);
                            dr["cert_code"] = string.Empty;
                            dr["memo"] = string.Empty;
                            dr["qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                            dr["cert_amt"] = string.Empty;
                            CellEnd();
                            return;
                        }
                    }

                    #endregion

                    //检查赠送商品和表中已有的不能重复
                    var arrays = gvGiftCert.DtSource.Select(" " + "cert_code" + " = '" + barCode.Trim().Replace("'", "''") + "' and " + "memo" + "<>''");
                    // Checked again with the resolved code, because the lookup by bar code can
                    // return a code that differs from what was typed; the edited row is not
                    // counted, so any other match is a duplicate.
                    if (arrays.Any(r => r != dr))
                    {
                        // A match on the resolved code cancels the edit without clearing the row.
                        BasePage.Alert("页面已经存在[" + barCode.Trim() + "]券类型，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }

                    // GetPGiftCertForPromote supplies memo and cert_amt. Filling memo is what
                    // makes this row count in later duplicate checks, which only match rows whose
                    // memo is not empty.
                    DataRow dr02 = certBll.GetPGiftCertForPromote(barCode);
                    if (dr02 != null)
                    {
                        dr["cert_code"] = SIString.TryStr(barCode).ToUpper().Trim();
                        dr["memo"] = dr02["memo"].ToString();
                        dr["qty"] = Convert.ToDecimal(1).ToString(GVar.NumberFormat);
                        dr["cert_amt"] = Convert.ToDecimal(dr02["cert_amt"].ToString()).ToString(GVar.PriceFormat);
                        // row_id is written for every rule number. It is 0 when the rule belongs
                        // to neither group above, or when the mapping returned no row.
                        dr["row_id"] = row_id_int;
                    }
                    else
                    {
                        BasePage.Alert("该券类型不存在！", this.Page);
                        e.Cancel = true;
                        CellEnd();
                        return;
                    }
                    break;
                case "qty":
                    if (ovalue != null && ovalue.ToString().Trim() != string.Empty)
                    {
                        // The coupon quantity keeps only the text before the first '.', so "3.7"
                        // becomes 3 before it is formatted with NumberFormat.
                        dr["qty"] = EVMETOR.Common.SIString.TryInt(ovalue.ToString().Trim().Split('.')[0]).ToString(GVar.NumberFormat);
                    }
                    break;
                default:
                    break;
            }

            //赠券自动增加一行明细
            if (e.RowIndex == gvGiftCert.Rows.Count - 1)
            {
                // As in the item grid, editing the last row appends and binds a fresh empty row,
                // so the coupon grid always ends with a blank row for input.
                gvGiftCert.DtSource.Rows.Add(gvGiftCert.DtSource.NewRow());
                gvGiftCert.DataTableBing();
            }

            e.CurrentRow.AcceptChanges();
            CellEnd();
        }
        catch (Exception ex)
        {
            string result = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", result);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvGiftCert_CellEdit end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// For each data row, this finds the gvSend column whose IDataField column name is item_no and
    /// that is an EditCellField, then reads the ClientID of the first control in that cell into
    /// barCTid.
    /// </summary>
    protected void gvSend_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        try
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvSend_RowDataBound begin");

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string barCTid = string.Empty;
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    // A row can have more cells than gvSend.Columns holds, so the loop stops at
                    // the column count and never indexes Columns past its end.
                    if (i >= gvSend.Columns.Count)
                    {
                        break;
                    }
                    IDataField field = gvSend.Columns[i] as IDataField;
                    if (field != null)
                    {
                        if (field.ColName.ToLower() == "item_no")
                        {
                            // Only an EditCellField column is expected to hold a control at index
                            // 0 of the cell; other column types are not read.
                            if (gvSend.Columns[i] is EditCellField)
                            {
                                barCTid = e.Row.Cells[i].Controls[0].ClientID;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            string result = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", result);
            throw ex;
        }
        finally
        {
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "gvSend_RowDataBound end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
}
