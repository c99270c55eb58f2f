/*
 * Handles cell edits in the promotion detail grids. When a brand, class or item code cell changes,
 * it checks the code against business-layer lookups and rejects duplicates according to the
 * promotion's rule_no and range_flag. It then fills the name and price columns from the master
 * record, and when a code is blanked it drops the row's linked child rows. After the code-specific
 * checks, every edit that gets through passes GridCellEdit. Unsaved rows of rule types that keep
 * child tables then get a new row_id, and editing the last gvPubCLS row appends a blank one. Most
 * exits call CellEnd, and rejections set e.Cancel; the helpers compute the highest row_id in
 * gvList, re-sort a grid from sort attributes stored on it, and apply standard column settings
 * with begin and end logging.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.SYS.BLL;
using EVMETOR.SYS.MODEL;
using EVMETOR.WebControl;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 保存各种促销明细
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // Every path, including early returns and exceptions, is bracketed by begin and end
        // entries in the "Promotion" log through the finally block below.
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_CellEdit begin");
            // This is set before any validation, so a rejected or cleared edit still marks the
            // detail data as changed.
            IsDetailDataChange = true;
            // row_id links a grid row to its child rows in the gift or sub tables; several
            // branches below read, delete by or reset it.
            int row_id = 0;
            // Only brand_no edits under range_flag "B" are handled here; other columns fall
            // through to the shared checks further down.
            if (MasterModel.range_flag == "B" && e.ColumnName == "brand_no")
            {
                BDItemBrandBll _BDItemBrandBll = new BDItemBrandBll();
                // The value is trimmed, so a cell holding only spaces counts as cleared.
                string value = SIString.TryStr(e.CurrentRow[e.ColumnName]).Trim();
                // Clearing the code blanks the name. For FG, FI and FN it also deletes the row's
                // linked gift data and resets row_id to 0, so re-entering a code later gets a
                // fresh id from the new-row section near the end.
                if (value == string.Empty)
                {
                    e.CurrentRow["brand_name"] = string.Empty;
                    #region 赠送表
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN")
                    {
                        row_id = SIString.TryInt(e.CurrentRow["row_id"]);
                        // A positive row_id means the new-row section gave this row an id earlier,
                        // so linked data may exist for it.
                        if (row_id > 0)
                        {
                            DelDetailSendData(row_id);
                        }
                        e.CurrentRow["row_id"] = 0;
                    }
                    #endregion
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                    return;
                }

                // The duplicate check runs only for rule codes outside this list. Select finds
                // rows with the same brand_no and a filled brand_name, and ReferenceEquals leaves
                // out the edited row. For example, if row 2 already holds a resolved 'A01' and the
                // user types 'A01' in row 5, the edit is cancelled; retyping 'A01' in row 2 itself
                // is accepted.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" &&
                    MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG"
                    && MasterModel.rule_no != "FA" &&
                    gvList.DtSource.Select("brand_no='" + value + "' and brand_name<>''").Any(r => !ReferenceEquals(r, e.CurrentRow)))
                {
                    Alert("该品牌[" + value + "]已存在，请重新输入！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // An unknown brand is rejected with an alert that is deferred 200 ms through
                // setTimeout, followed by focusBack(2).
                if (!_BDItemBrandBll.Exists(value))
                {
                    RegisterJs2("focubk1",
                        "setTimeout(function(){alert('该品牌不存在！');focusBack(2);},200);", this.Page);
                    CellEnd();
                    e.Cancel = true;

                    return;
                }
                // The code and name written to the row come from the brand record's item_brand and
                // item_brandname, not from the typed text.
                DataTable dt = _BDItemBrandBll.getBrandInfo(value);
                if (dt != null && dt.Rows.Count > 0)
                {
                    #region 目前不作品牌重复的处理
                    value = SIString.TryStr(dt.Rows[0]["item_brand"]);
                    if (MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ"
                          && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG"
                          && MasterModel.rule_no != "FS")
                    {
                        DataRow[] rows = gvList.DtSource.Select(" brand_no = '" + value.Trim() + "'");
                    }
                    #endregion
                    e.CurrentRow[e.ColumnName] = SIString.TryStr(dt.Rows[0]["item_brand"]);
                    e.CurrentRow["brand_name"] = SIString.TryStr(dt.Rows[0]["item_brandname"]);
                }
                SetColNumber(e.CurrentRow);
            }

            // Class codes under range_flag "C" follow the same steps as brands: blank clears,
            // duplicate check, existence check, then fill from the class record.
            if (MasterModel.range_flag == "C" && e.ColumnName == "cls_no")
            {
                BDItemClsBll _BDItemClsBll = new BDItemClsBll();
                string value = SIString.TryStr(e.CurrentRow[e.ColumnName]).Trim();
                if (value == string.Empty)
                {
                    e.CurrentRow["cls_name"] = string.Empty;
                    #region 赠送表
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN")
                    {
                        row_id = SIString.TryInt(e.CurrentRow["row_id"]);
                        if (row_id > 0)
                        {
                            DelDetailSendData(row_id);
                        }
                        e.CurrentRow["row_id"] = 0;
                    }
                    #endregion
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                    return;
                }

                // The exclusion list here also contains FO; FO is instead checked against gvPubCLS
                // just below.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ"
                    && MasterModel.rule_no != "FO" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FA"
                    && MasterModel.rule_no != "FG" &&
                    gvList.DtSource.Select("cls_no='" + value + "' and cls_name<>''").Any(r => !ReferenceEquals(r, e.CurrentRow)))
                {
                    Alert("该类别[" + value + "]已存在，请重新输入！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // For FO, any match in gvPubCLS rejects the code. The edited row belongs to gvList
                // here, so even one existing match counts.
                if (MasterModel.rule_no == "FO" && gvPubCLS.DtSource.Select("cls_no='" + value + "' and cls_name<>''").Length >= 1)
                {
                    Alert("该类别[" + value + "]已存在，请重新输入！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                if (!_BDItemClsBll.Exists(value, "0"))
                {
                    #region 聚焦行
                    RegisterJs2("focubk", "setTimeout(function(){alert('该类别不存在！');focusBack(2);},200);", this.Page);
                    #endregion
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // GetClsInfo supplies the item_clsno and item_clsname that are written back in
                // place of the typed text.
                DataTable dt = _BDItemClsBll.GetClsInfo(value);
                if (dt != null && dt.Rows.Count > 0)
                {
                    #region 目前不作子类重复的处理
                    value = SIString.TryStr(dt.Rows[0]["item_clsno"]);
                    if (MasterModel.rule_no == "FS" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ"
                        && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA")
                    {
                        DataRow[] rows = gvList.DtSource.Select(" cls_no = '" + value.Trim() + "'");
                    }
                    #endregion
                    e.CurrentRow[e.ColumnName] = SIString.TryStr(dt.Rows[0]["item_clsno"]);
                    e.CurrentRow["cls_name"] = SIString.TryStr(dt.Rows[0]["item_clsname"]);
                }
                SetColNumber(e.CurrentRow);
            }

            #region UJ 商品
            // For range_flag "W" or "O", cls_no edits are resolved here whichever rule_no is
            // active.
            if (e.ColumnName == "cls_no")
            {
                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                {
                    BDItemClsBll _BDItemClsBll = new BDItemClsBll();
                    string value = SIString.TryStr(e.CurrentRow[e.ColumnName]).Trim();
                    if (value == string.Empty)
                    {
                        e.CurrentRow["cls_name"] = string.Empty;
                        #region 删除子table数据
                        // Under "W", blanking deletes the row's linked rows from one of two stores
                        // chosen by hidCurrentPage. Value "3" uses DelgvPubBrandOtherData; any
                        // other value uses DelDetailBrandData. row_id is left unchanged here.
                        if (MasterModel.range_flag == "W")
                        {
                            row_id = SIString.TryInt(e.CurrentRow["row_id"]);
                            if (row_id > 0)
                            {
                                if (hidCurrentPage.Text == "3")
                                {
                                    DelgvPubBrandOtherData(row_id);
                                }
                                else
                                {
                                    DelDetailBrandData(row_id);
                                }
                            }
                        }
                        #endregion
                        CellEnd();
                        return;
                    }
                    if (!_BDItemClsBll.Exists(value, "0"))
                    {
                        RegisterJs2("focubk2",
                            "setTimeout(function(){alert('该类别不存在！');focusBack();},200);", this.Page);
                        CellEnd();
                        e.Cancel = true;

                        return;
                    }
                    DataTable dt = _BDItemClsBll.GetClsInfo(value);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        #region 检查重复类别
                        // The duplicate search uses the canonical code from the class record, in
                        // gvPubCLS when hidCurrentPage is "3" and in gvList otherwise. A limit of
                        // more than one match allows for the edited row itself.
                        value = SIString.TryStr(dt.Rows[0]["item_clsno"]);
                        DataRow[] rows = null;
                        if (hidCurrentPage.Text == "3")
                        {
                            if (gvPubCLS.DtSource.Columns.Contains("cls_no"))
                            {
                                rows = gvPubCLS.DtSource.Select(" cls_no ='" + value.Trim() + "'");
                            }
                        }
                        else
                        {
                            if (gvList.DtSource.Columns.Contains("cls_no"))
                            {
                                rows = gvList.DtSource.Select(" cls_no ='" + value.Trim() + "'");
                            }
                        }
                        // Unlike the other rejections, this one returns without calling CellEnd.
                        if (rows.Length > 1)
                        {
                            Alert("页面已经存在[" + value.Trim() + "]类别，请重新输入！", this.Page);
                            e.Cancel = true;
                            return;
                        }
                        #endregion

                        e.CurrentRow[e.ColumnName] = SIString.TryStr(value);
                        e.CurrentRow["cls_name"] = SIString.TryStr(dt.Rows[0]["item_clsname"]);
                    }
                }
            }
            #endregion

            #region UW 商品
            // Item codes under range_flag "I" are validated against duplicates, barcode
            // resolution, branch, data grants, status and weighing rules before prices are filled.
            if (MasterModel.range_flag == "I" && e.ColumnName == "item_no")
            {
                string value = SIString.TryStr(e.CurrentRow[e.ColumnName]).Trim();
                if (String.IsNullOrEmpty(value))
                {
                    e.CurrentRow["item_name"] = string.Empty;
                    #region 赠送表
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN")
                    {
                        row_id = SIString.TryInt(e.CurrentRow["row_id"]);
                        if (row_id > 0)
                        {
                            DelDetailSendData(row_id);
                        }
                        e.CurrentRow["row_id"] = 0;
                    }
                    #endregion
                    CellEnd();
                    return;
                }

                // For rule codes outside this list, the typed code is counted across a copy of
                // gvList. The edited row already holds it, so a count above 1 means another row
                // has it too. For example, rows 1 and 4 both holding 'X' gives index 2, and the
                // edit is rejected.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ"
                    && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FS"
                    && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA" && MasterModel.rule_no != "FF"
                    && MasterModel.rule_no != "FO" && MasterModel.rule_no != "PQ")
                {
                    #region
                    DataTable tb = gvList.DtSource.Copy();
                    int index = 0;
                    foreach (DataRow item in tb.Rows)
                    {
                        if (item["item_no"].ToString().Trim() == value)
                            index++;
                    }
                    if (index > 1)
                    {
                        Alert("该商品[" + value + "]已存在，请重新输入！", this.Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                    #endregion
                }

                BDItemInfoBll _BDItemInfoBLL = new BDItemInfoBll();
                var _salebll = new SheetManageBLL();
                bool isWeightBarCode = false;
                // GetItemNoByBarEx turns the typed text, which may be a barcode, into an item code
                // and sets isWeightBarCode by reference. An empty result is treated as an unknown
                // item.
                value = _salebll.GetItemNoByBarEx(value, ref isWeightBarCode);
                if (string.IsNullOrEmpty(value))
                {
                    #region 聚焦行

                    // The alert shows the typed text, JavaScript-encoded so it can sit inside the
                    // single-quoted script literal.
                    RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(e.CurrentRow["item_no"]).Trim()) + "]不存在！');focusBack(4);},200);", this.Page);

                    #endregion
                    // The row is reset to an empty code and name, with all three prices set to
                    // zero in PriceFormat. This keeps a rejected item from leaving stale prices
                    // behind.
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["in_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["vip_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    #region 赠送表
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN")
                    {
                        row_id = SIString.TryInt(e.CurrentRow["row_id"]);
                        if (row_id > 0)
                        {
                            DelDetailSendData(row_id);
                        }
                        e.CurrentRow["row_id"] = 0;
                    }
                    #endregion
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                    return;
                }
                // The selection page's Isbarcode parameter is "1" when either chkPS or chkPQ is
                // checked, otherwise "0".
                string Isbarcode = chkPS.Checked || chkPQ.Checked ? "1" : "0";
                var url = "../../CommonPage/ItemSelect.aspx?mutilFlag=0&Isbarcode=" + Isbarcode;
                // A weighed-item barcode opens the ItemSelect dialog with the resolved item_no and
                // freQty=1, passing the ClientID of the edited cell's TextBox to PopWindow. The
                // method then returns without cancelling or calling CellEnd, so no price or name
                // is filled here.
                if (isWeightBarCode && !string.IsNullOrEmpty(value))
                {
                    var c = ((GridViewEx)sender).Columns[e.ColumnIndex];
                    var ctrl = ((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;
                    RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + url + "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(value.Trim()) + "')+'&freQty=1','dialogHeight=450px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no','" + ctrl.ClientID + "')},0);", this.Page);
                    return;
                }
                // The branch is the first '|'-separated entry of txtBranchList. It is checked for
                // emptiness only after the duplicate check below.
                string branch = txtBranchList.Text.Split('|')[0];
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ"
                    && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FN"
                    && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA"
                    && MasterModel.rule_no != "FF" && MasterModel.rule_no != "FO" && MasterModel.rule_no != "PQ")
                {


                    // newno is the text still in the cell and oldno the resolved item code.
                    // Matching either catches a barcode in one row and its item code in another.
                    // For example, the cell holds 'B1', which resolves to 'I1', and another row
                    // has 'I1': two matches, so the edit is rejected.
                    string newno = SIString.TryStr(e.CurrentRow["item_no"]);
                    if (!string.IsNullOrEmpty(newno))
                    {
                        newno = newno.Trim();
                    }
                    string oldno = value;
                    if (!string.IsNullOrEmpty(oldno))
                    {
                        oldno = oldno.Trim();
                    }
                    DataRow[] drxx = gvList.DtSource.Select(" (item_no = '" + oldno + "' or item_no = '" + newno + "')");
                    if (drxx.Length > 1)
                    {
                        Alert("页面已经存在[" + value.Trim() + "]商品，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                }
                if (string.IsNullOrEmpty(branch))
                {
                    Alert("请先在促销基本信息中选择好促销分店！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // The data-grant check uses the item, the user's class and brand grant settings,
                // the grant type, the branch and "PS". When it fails, the alert text comes from
                // _SMBll.AlterMessage.
                if (!_SMBll.GetItemDataGrantBranch(value, BasePage.GVar.ItemClsDataGrant, BasePage.GVar.ItemBrandDataGrant, BasePage.GVar.DataGrantType, branch, "PS"))
                {
                    Alert(_SMBll.AlterMessage, this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // A true result rejects the item; the alert reports it as discontinued or off
                // sale.
                if (_BDItemInfoBLL.GetItemStatusByBranch(value, branch))
                {
                    Alert("该商品已淘汰或停售！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                if (!_BDItemInfoBLL.Exists(value))
                {
                    Alert("该商品不存在！", this.Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                #region 联机促销限制只能选择非称重商品
                // For PQ and DQ only, when the system value promotion_itemselect is "1", an item
                // whose measure flag is "1" is rejected. The alert names it as a weighed item.
                string weightitemsele = PubClass.GetSystemValue("promotion_itemselect").Trim();
                if (MasterModel.rule_no == "PQ" || MasterModel.rule_no == "DQ")
                {
                    if (weightitemsele == "1" && _BDItemInfoBLL.getMeasureFlag(value) == "1")
                    {
                        Alert("该商品为称重商品！", this.Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                }
                #endregion

                BDItemInfoBll _BDItemInfoBLLPrice = new BDItemInfoBll();
                // Prices come from the branch-specific record. item_no is stored upper-cased and
                // trimmed, and in_price is taken from the record's "price" column, all formatted
                // with PriceFormat.
                DataRow drprice = _BDItemInfoBLLPrice.GetItemInfoForPromote(value, branch);
                if (drprice != null)
                {
                    e.CurrentRow["item_no"] = value.ToUpper().Trim();
                    e.CurrentRow["item_name"] = drprice["item_name"];
                    e.CurrentRow["item_subno"] = drprice["item_subno"];
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(drprice["sale_price"]).ToString(GVar.PriceFormat);
                    e.CurrentRow["in_price"] = Convert.ToDecimal(drprice["price"]).ToString(GVar.PriceFormat);
                    e.CurrentRow["vip_price"] = Convert.ToDecimal(drprice["vip_price"]).ToString(GVar.PriceFormat);
                }
                SetColNumber(e.CurrentRow);
            }
            #endregion

            #region 满赠，满购商品名称修改统一设置
            // For MS, FA, FB, FC and FD with range_flag "W" or "O", a full_qty of 0 ends the edit
            // early. Any other value is checked for repeats; more than one match includes the
            // edited row. On a repeat the method alerts and returns without setting e.Cancel, so
            // the value stays in the row.
            if (MasterModel.rule_no == "MS" || MasterModel.rule_no == "FA" || MasterModel.rule_no == "FB"
                || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD")
            {
                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                {

                    if (e.ColumnName == "full_qty")
                    {
                        //买满数量
                        decimal full_qty = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_qty"]);
                        if (full_qty == 0)
                        {
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                        // The filter compares full_qty with the decimal's text form in quotes. For
                        // example, a cell value of 5 gives "full_qty='5'".
                        string fullexp = string.Format("full_qty='{0}'", full_qty);
                        if (gvList.DtSource.Select(fullexp).Length > 1)
                        {
                            Alert("买满数量[" + full_qty + "]已存在，请重新输入！", this.Page);
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                    }

                }
            }
            #endregion
            #region
            //满金额商品名称修改
            if (MasterModel.rule_no == "FS")
            {
                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                {

                    if (e.ColumnName == "full_amt")
                    {
                        //买满金额
                        decimal full_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_amt"]);
                        if (full_amt == 0)
                        {
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                        // Here full_amt is written into the filter as an unquoted number, unlike
                        // the quoted full_qty filter above.
                        if (gvList.DtSource.Select("full_amt=" + full_amt).Length > 1)
                        {
                            Alert("买满数量[" + full_amt + "]已存在，请重新输入！", this.Page);
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                    }

                }
            }
            #endregion
            #region 多买优惠赠
            // For FP, when both full_qty and add_amt parse to 0, both are rewritten as formatted
            // zeros and the edit ends before GridCellEdit runs.
            if (MasterModel.rule_no == "FP")
            {
                //买满数量
                decimal full_qty = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_qty"]);
                decimal add_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["add_amt"]);
                if (full_qty == 0 && add_amt == 0)
                {
                    e.CurrentRow["full_qty"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["add_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                    return;
                }
            }

            #endregion

            //非称重商品编辑计算判断
            if (MasterModel.rule_no != "FO")
            {
                // Unless rule_no is FO, a row whose key code is empty for its range_flag ends here
                // with the name cleared, before GridCellEdit.
                if (MasterModel.range_flag == "B")
                {
                    string value2 = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
                    if (value2 == string.Empty)
                    {
                        e.CurrentRow["brand_name"] = string.Empty;
                        SetColNumberOther(e.CurrentRow);
                        CellEnd();
                        return;
                    }
                }
                if (MasterModel.range_flag == "C")
                {
                    string value2 = SIString.TryStr(e.CurrentRow["cls_no"]).Trim();
                    if (value2 == string.Empty)
                    {
                        e.CurrentRow["cls_name"] = string.Empty;
                        SetColNumberOther(e.CurrentRow);
                        CellEnd();
                        return;
                    }
                }
                // Under range "I", rule FF skips this empty-code exit and goes on to GridCellEdit.
                if (MasterModel.range_flag == "I" && MasterModel.rule_no != "FF")
                {
                    string value2 = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
                    if (String.IsNullOrEmpty(value2))
                    {
                        e.CurrentRow["item_name"] = string.Empty;
                        SetColNumberOther(e.CurrentRow);
                        CellEnd();
                        return;
                    }
                }
                // For range_flag "A" with FG, FI, FN or FK, a row whose threshold fields are blank
                // or both zero ends early with normalized values. Such rows never reach
                // GridCellEdit or the new-row section.
                if (MasterModel.range_flag == "A")
                {
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI"
                        || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FK")
                    {
                        #region 买赠规则特殊处理
                        if (MasterModel.rule_no == "FG")
                        {
                            // FG checks the text of full_qty, not its number, so an explicit "0"
                            // still goes on to validation.
                            string fullQty = SIString.TryStr(e.CurrentRow["full_qty"]).Trim();

                            if (string.IsNullOrEmpty(fullQty))
                            {
                                e.CurrentRow["full_qty"] = string.Empty;
                                SetColNumber(e.CurrentRow);
                                CellEnd();
                                return;
                            }
                        }
                        #endregion
                        if (MasterModel.rule_no == "FI")
                        {
                            decimal full_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_amt"]);
                            decimal add_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["add_amt"]);

                            if (full_amt == 0 && add_amt == 0)
                            {
                                e.CurrentRow["full_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                e.CurrentRow["add_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                SetColNumber(e.CurrentRow);
                                CellEnd();
                                return;
                            }
                        }
                        if (MasterModel.rule_no == "FN")
                        {
                            decimal full_qty = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_qty"]);
                            decimal add_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["add_amt"]);

                            if (full_qty == 0 && add_amt == 0)
                            {
                                e.CurrentRow["full_qty"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                e.CurrentRow["add_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                SetColNumber(e.CurrentRow);
                                CellEnd();
                                return;
                            }
                        }
                        if (MasterModel.rule_no == "FK")
                        {
                            decimal full_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["full_amt"]);
                            decimal add_amt = EVMETOR.Common.SIString.TryDec(e.CurrentRow["add_amt"]);

                            if (full_amt == 0 && add_amt == 0)
                            {
                                e.CurrentRow["full_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                e.CurrentRow["add_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                SetColNumber(e.CurrentRow);
                                CellEnd();
                                return;
                            }
                        }
                    }
                }
            }

            //检验行中的值合法
            if (!GridCellEdit(e))
            {
                e.Cancel = true;
                return;
            }

            #region 赠送表保存
            //新增档期行
            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO"
              || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FF" || MasterModel.rule_no == "FT"
              || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FB" || MasterModel.rule_no == "FC"
              || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD" || MasterModel.range_flag == "W"
                || MasterModel.rule_no == "FK"
                )
            {
                string str_row_id = SIString.TryStr(e.CurrentRow["row_id"]).Trim();
                if (str_row_id == "" || str_row_id == "0")
                {
                    int max_row_Id = 0;
                    string gv_ID = string.Empty;
                    // With a null sender, gv_ID stays empty and the id is taken from gvList.
                    if (sender != null)
                    {
                        gv_ID = (sender as EVMETOR.WebControl.GridViewEx).ID;
                    }
                    if (gv_ID == gvPubCLS.ID)
                    {
                        max_row_Id = Get_gvPubCLSCol() + 1;
                    }
                    else
                    {
                        max_row_Id = Get_gvlistCol() + 1;
                    }
                    hidtxtSelectsRowID.Text = max_row_Id.ToString();
                    e.CurrentRow["row_id"] = max_row_Id;


                    #region 设置 限购数量和金额 清0
                    // When limit_qty is blank, limit_qty is set to 0 in NumberFormat and limit_amt
                    // to 0 in PriceFormat. The method then returns, which skips the append-row
                    // step and AcceptChanges. Exceptions inside this block are caught and ignored.
                    if (gvList.DtSource.Columns.Contains("limit_qty"))
                    {
                        try
                        {
                            string limit_qty = SIString.TryStr(e.CurrentRow["limit_qty"]).Trim();

                            if (string.IsNullOrEmpty(limit_qty))
                            {
                                e.CurrentRow["limit_qty"] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                                e.CurrentRow["limit_amt"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                                CellEnd();
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    #endregion
                }
            }
            #endregion
            #region
            // DD ends here without AcceptChanges or CellEnd.
            if (MasterModel.rule_no == "DD") return;
            if (MasterModel.range_flag != "A")
            {
                // On page "3", editing the last gvPubCLS row appends a blank row and rebinds the
                // grid. BreakNow is set on the event args, giving the user an empty row to keep
                // entering codes.
                if (hidCurrentPage.Text == "3")
                {
                    //如果是最后一行则添加一行新记录
                    if (e.RowIndex == gvPubCLS.Rows.Count - 1)
                    {
                        gvPubCLS.DtSource.Rows.Add(gvPubCLS.DtSource.NewRow());
                        gvPubCLS.DataTableBing();
                        e.BreakNow = true;
                    }
                }
            }
            #endregion
            // AcceptChanges commits the row's current values as its original version and resets
            // its RowState to Unchanged.
            e.CurrentRow.AcceptChanges();
            CellEnd();
        }
        catch (Exception ex)
        {
            // The exception is serialized to JSON for the log, then thrown again to the caller.
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", jsonStr);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_CellEdit end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    /// <summary>
    /// 光标停留在刚才修改的网格上
    /// </summary>
    private void CellEnd()
    {
        // Registers "bindScroll()" under the "scroll" key. Nearly every exit of the edit handler
        // calls this, so the client re-runs its scroll binding after each postback.
        RegisterJs2("scroll", "bindScroll()", this.Page);
    }
    /// <summary>
    /// Returns the highest positive row_id in gvList, or 0 when the table is empty, has no row_id
    /// column or holds no positive value. For example, ids "3", "7" and "2" give 7. The new-row
    /// section adds one to this.
    /// </summary>
    protected int Get_gvlistCol(string type = null)
    {
        if (gvList.DtSource.Rows.Count > 0)
        {
            int rowID = 0;
            int maxRowID = 0;
            string fieldName = "row_id";
            foreach (DataRow dr in gvList.DtSource.Rows)
            {
                // The column is looked up for each row; IndexOf returns -1 when row_id is missing,
                // and such rows are skipped.
                int index = dr.Table.Columns.IndexOf(fieldName);
                if (index >= 0)
                {
                    string value = dr[index].ToString().Trim();
                    rowID = SIString.TryInt(value);
                    if (rowID > maxRowID)
                    {
                        maxRowID = rowID;
                    }
                }
            }

            if (maxRowID > 0)
            {
                return maxRowID;
            }
            else
            {
                return 0;
            }
        }
        else
        { return 0; }
    }

    #region  gvList 列表统一处理
    /// <summary>
    /// Builds a DataView sort string from the grid's SortExpression and SortDirection attributes,
    /// using ASC when no direction is stored. For example, "item_no" with no direction gives
    /// "item_no ASC"; a missing expression gives "".
    /// </summary>
    protected string GridViewSortExpression(GridViewEx gv)
    {
        string sortExpression = gv.Attributes["SortExpression"];

        if (!string.IsNullOrEmpty(sortExpression))
        {
            string sortDirection = gv.Attributes["SortDirection"];
            if (string.IsNullOrEmpty(sortDirection))
            {
                sortDirection = "ASC";
            }
            return sortExpression + " " + sortDirection;
        }
        return "";
    }

    /// <summary>
    /// Sorting happens only when the attribute names an existing DtSource column. DataView.ToTable
    /// creates a new table, so DataRow references taken from the old DtSource no longer belong to
    /// the grid's data after this call.
    /// </summary>
    protected void SortDataTable(GridViewEx gv)
    {
        string SortExpression = GridViewSortExpression(gv);
        if (string.IsNullOrEmpty(SortExpression)) return;
        DataTable dtTable = gv.DtSource;
        if (dtTable.Columns.Contains(gv.Attributes["SortExpression"]))
            if (dtTable != null)
            {

                DataView dv = new DataView(dtTable);

                dv.Sort = SortExpression;
                gv.DtSource = dv.ToTable();
                gv.DataBind();
            }

    }
    #endregion

    #region  发行规则

    /// <summary>
    /// 发行规则_绑定RowData
    /// </summary>
    protected void gvSend_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvSend_Bind begin");
            // Column settings are applied before sorting, so the rebind in SortDataTable uses the
            // configured columns.
            ColumnsSetting.SetGeneralColunms(gvSend);
            SortDataTable(gvSend);
        }
        catch (Exception ex)
        {
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", jsonStr);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvSend_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion 发行规则

    #region 买赠券

    /// <summary>
    /// 买赠券_绑定RowData
    /// </summary>
    protected void gvGiftCert_Bind()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvGiftCert_Bind begin");
            // Only the general column settings are applied; gvGiftCert is not re-sorted, unlike
            // gvSend.
            ColumnsSetting.SetGeneralColunms(gvGiftCert);
        }
        catch (Exception ex)
        {
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", jsonStr);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvGiftCert_Bind end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion
}
