/*
 * Turns rows imported from a file into promotion item DTOs and drives the row-binding and
 * rebinding of the promotion page's grids. ImportDataToDTO checks each row's item number against
 * the item data and the selected branch, and reads its extra columns by rule number. Rows it
 * rejects are reported through its two out lists. gvList_RowDataBound colours the special-price
 * cell against the sale and purchase prices, and for the PS and PQ rule numbers it adds a client
 * click script. Gridbatch_RowDataBound and BindGvSend work on other grids through page state that
 * they share: MasterModel, hiditemo, gvList, gvSend and gvGiftCert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using JalviNo.CalteNo.Application.Core;
using EVMETOR.Common.Common;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    #region 方法


    /// <summary>
    /// Builds one DTO per usable row of itemArr, where each element is a string[] and column 0
    /// holds the item number. The meaning of the other columns depends on ruleNo. Numbers not found
    /// in the item data go to NoInItemList, and numbers whose branch sale_flag is 1 or 2 go to
    /// NoStutsItemList. Blank rows, and items whose promotion info row is null, are dropped without
    /// being reported. The result is empty unless hidCurrentPage.Text is "2".
    /// </summary>
    protected List<PromImportItemDTO> ImportDataToDTO(ArrayList itemArr, PromRuleNo ruleNo, PromUploadType upType,
      out List<string> NoInItemList, out List<string> NoStutsItemList)
    {
        var compBll = new BDItemInfoBll();
        var returnDto = new List<PromImportItemDTO>();
        // The out lists are created before any check, so the caller gets empty lists, not null,
        // even when the method throws.
        NoInItemList = new List<string>();
        NoStutsItemList = new List<string>();
        // The branch number is the text before the first '|' in txtBranchList. It is tested
        // outside the try, so a missing branch throws before the file is even looked at.
        string branchNo = txtBranchList.Text.Split('|')[0];
        if (string.IsNullOrEmpty(branchNo))
        {
            throw new Exception("请选择分店！");
        }
        try
        {
            // A null or empty ArrayList throws the "file is empty, import again" message, and the
            // catch below rethrows it to the caller.
            if (itemArr == null || itemArr.Count == 0)
            {
                throw new Exception("文件为空，请重新导入！");
            }
            // The import only takes effect when the hidden page marker is "2"; for any other value
            // the loop is skipped and an empty list is returned.
            if (hidCurrentPage.Text == "2")
            {
                for (int i = 0; i < itemArr.Count; i++)
                {
                    string itemNo = string.Empty;
                    var itemDto = new PromImportItemDTO();
                    // The element must be a string[], or this cast throws InvalidCastException; a
                    // null element gives an empty item number and the row is skipped.
                    var itemInfo = (string[])itemArr[i];
                    itemNo = itemInfo != null && itemInfo.Length > 0 ? itemInfo[0] : "";
                    itemNo = SIString.TryStr(itemNo);
                    if (string.IsNullOrWhiteSpace(itemNo))
                    {
                        continue;
                    }
                    else
                    {
                        // The lookup result is used only to test whether the item exists; the DTO
                        // keeps the number as it was imported, not the value returned here.
                        string _itemNo = compBll.GetItemNoByKey(itemNo);
                        if (string.IsNullOrEmpty(_itemNo))
                        {
                            NoInItemList.Add(itemNo);
                            continue;
                        }
                        else
                        {
                            // 在门店中被禁用（2）或者被删除（1）的商品，将不被添加到导入的促销商品表中
                            var itemStatusTable = compBll.GetItemStatus(itemNo, branchNo);
                            // The status check applies only when exactly one status row comes
                            // back; with zero or several rows the item is accepted without a
                            // sale_flag test.
                            if (itemStatusTable != null && itemStatusTable.Rows.Count == 1)
                            {
                                var status = itemStatusTable.Rows[0]["sale_flag"].ToString().Trim();
                                if (status == "2" || status == "1")
                                {
                                    NoStutsItemList.Add(itemNo);
                                    continue;
                                }
                            }

                        }
                        // From here the switch reads columns 1 to 3 by rule number and sets
                        // canRepeat, which decides below whether repeated item numbers are kept. A
                        // row with fewer columns than its rule reads throws
                        // IndexOutOfRangeException. A rule number without a case keeps only
                        // item_no and the default canRepeat.
                        itemDto.item_no = itemNo;
                        //促销规则编号
                        switch (ruleNo)
                        {
                            // Example for PH: the row {"A001","5"} gives discount 5, and canRepeat
                            // is false, so a second A001 row in the file is ignored.
                            case PromRuleNo.PH:
                                //itemNo 0 
                                //优惠金额1   
                                itemDto.discount = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                            // RH, RQ, NY and the other rules that set canRepeat to true keep every
                            // row. For instance, A001 with thresholds 100 and 200 becomes two
                            // DTOs, one per tier.
                            case PromRuleNo.RH:
                                //itemNo 0 
                                //满足金额1   
                                //优惠金额2  
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.discount = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.RQ:
                                //itemNo 0
                                //满足数量1   
                                //优惠金额2   
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.discount = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.HA:
                                //itemNo 0 
                                //促销价1
                                //限购数量2
                                itemDto.spec_price = SIString.TryDec(itemInfo[1]);
                                itemDto.limit_qty = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.HB:
                                //itemNo 0 
                                //满足数量1  
                                //促销价2
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.spec_price = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.TP:
                                //itemNo 0 
                                //促销价1
                                itemDto.spec_price = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                            // ND is the only rule that reads a fourth column. It stores it as
                            // group_no after trimming, so rows with the same group code can be
                            // matched later.
                            case PromRuleNo.ND:
                                //itemNo 0 
                                //满足数量1
                                //促销价2  
                                //分组码3
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.spec_price = SIString.TryDec(itemInfo[2]);
                                itemDto.group_no = SIString.TryStr(itemInfo[3]).Trim();
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.NY:
                                //itemNo 0 
                                //满足数量1  
                                //终端价2  
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.pay_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            // MZ, XF, XG and SG read no columns beyond the item number and only
                            // flag the item as non-repeatable.
                            case PromRuleNo.MZ:
                                //itemNo 0 
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.YA:
                                //根据实付金额满足金额赠送其它商品
                                //itemNo 0 
                                //满足金额 1    
                                //赠送数量2
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.send_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.ND2:
                                //根据实付金额满商品减价
                                //itemNo 0 
                                //满足金额 1   
                                //减价金额2  
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.reduce_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.YT:
                                //itemNo 0 
                                //满足金额 1   
                                //加价金额2
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.add_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.XB:
                                //itemNo 0 
                                //满足数量1  
                                //搭售金额2
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.add_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.XC:
                                //满金额X元减Y元的优惠,新增一商品表(增加了数量上限和金额上限)
                                //itemNo 0 
                                //满足数量1   
                                //数量上限2
                                //金额上限3
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.limit_qty = SIString.TryDec(itemInfo[2]);
                                itemDto.limit_amt = SIString.TryDec(itemInfo[3]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.XA:
                                //商品满额礼(赠送赠品)
                                //itemNo 0
                                //满足金额1
                                //是否仅限会员(无需设置)
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.XD:
                                //商品满额礼(赠送赠品)(新增一商品表)(增加与券配合限制条件)
                                //itemNo 0 
                                //满足金额1   
                                //是否仅限会员(无需设置)
                                //是否限定且配合优惠券(无需设置)
                                itemDto.full_amt = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.NZ:
                                //根据实付金额满元减价
                                //itemNo 0 
                                //满足数量1   
                                //减价金额2
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.reduce_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = true;
                                break;
                            case PromRuleNo.NP:
                                //满XX件,指定商品再赠送一件(将赠送的数量=满足数量)
                                //itemNo 0 
                                //满足数量1
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.XE:
                                //商品满额礼(自动加购换购)
                                //itemNo 0 
                                //满足数量1
                                //加购换购价金额2
                                itemDto.full_qty = SIString.TryDec(itemInfo[1]);
                                itemDto.add_amt = SIString.TryDec(itemInfo[2]);
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.XF:
                                //限购商品
                                //itemNo 0 
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.XG:
                                //拿货类促销（换购）
                                //itemNo 0
                                itemDto.canRepeat = false;
                                break;
                            case PromRuleNo.SG:
                                //按实付比例回馈指定券种(筛选商品)
                                //itemNo 0
                                itemDto.canRepeat = false;
                                break;
                            // These twelve rule numbers all share one layout, in which column 1 is
                            // stored in qty.
                            case PromRuleNo.DZ:
                            case PromRuleNo.DH:
                            case PromRuleNo.DC:
                            case PromRuleNo.DP:
                            case PromRuleNo.DD:
                            case PromRuleNo.FT:
                            case PromRuleNo.FH:
                            case PromRuleNo.FC:
                            case PromRuleNo.FP:
                            case PromRuleNo.FD:
                            case PromRuleNo.DS:
                            case PromRuleNo.FS:
                                //满数量商品赠送抵用券 
                                //满数量商品积分抵现
                                //满金额商品赠送抵用券 
                                //满数量商品赠送实物券
                                //满数量商品赠送电子券
                                //满金额商品赠送实物券
                                //满金额商品赠送电子券
                                //满数量商品赠送储值卡
                                //满金额商品赠送储值卡
                                //满数量商品减储值卡
                                //满金额商品减储值卡
                                itemDto.qty = SIString.TryDec(itemInfo[1]);
                                itemDto.canRepeat = false;
                                break;
                        }

                        //保存商品的其它信息
                        var itemBll = new BDItemInfoBll();
                        // Name, sub-number, unit and the three prices come from the
                        // branch-specific promotion info. If that row is null, the item is left
                        // out of the result without being added to either out list.
                        DataRow itemInfoRow = itemBll.GetItemInfoForPromote(itemDto.item_no, branchNo);
                        if (itemInfoRow != null)
                        {
                            itemDto.item_name = SIString.TryStr(itemInfoRow["item_name"]);
                            itemDto.item_subno = SIString.TryStr(itemInfoRow["item_subno"]);
                            itemDto.unit_no = SIString.TryStr(itemInfoRow["unit_no"]);
                            // The prices are stored as strings formatted with GVar.PriceFormat, so
                            // the grid shows them at a fixed precision.
                            itemDto.sale_price = SIString.TryDec(itemInfoRow["sale_price"]).ToString(GVar.PriceFormat);
                            itemDto.in_price = SIString.TryDec(itemInfoRow["price"]).ToString(GVar.PriceFormat);
                            itemDto.vip_price = SIString.TryDec(itemInfoRow["vip_price"]).ToString(GVar.PriceFormat);
                            // spec_price is formatted with GVar.PriceFormat and parsed back, which
                            // rounds the imported value to the same precision as the displayed
                            // prices.
                            itemDto.spec_price = SIString.TryDec(SIString.TryDec(itemDto.spec_price).ToString(GVar.PriceFormat));
                            if (itemDto.canRepeat)
                            {
                                returnDto.Add(itemDto);
                            }
                            else
                            {
                                // For non-repeatable rules only the first row of an item number is
                                // kept. If A001 appears with prices 3 and 4, the result holds the
                                // row with price 3.
                                if (!returnDto.Exists(r => r.item_no == itemDto.item_no))
                                {
                                    returnDto.Add(itemDto);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Every exception raised in the try, including the empty-file message, is passed on to
            // the caller.
            throw ex;
        }
        return returnDto;
    }


    #endregion

    #region 事件
    /// <summary>
    /// Runs for each gvList row. It compares the special price with the sale price and the purchase
    /// price, and marks any conflict in red. For PS and PQ promotions it also adds a click script
    /// that passes the row's item number to the client.
    /// </summary>
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "gvList_RowDataBound begin");
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The price check runs only when the bound table has both in_price and spec_price
                // columns.
                if (gvList.DtSource.Columns.Contains("in_price") && gvList.DtSource.Columns.Contains("spec_price"))
                {
                    // The special-price column is found by counting grid columns until the header
                    // text "特价", so renaming that header changes which cell is coloured.
                    int specColPosition = 0;
                    foreach (DataControlField dccoltype in gvList.Columns)
                    {
                        if (dccoltype.HeaderText.Equals("特价"))
                        {
                            break;
                        }
                        specColPosition++;
                    }

                    // The row is read from DtSource by e.Row.RowIndex, which relies on grid row
                    // positions matching row positions in the source table.
                    decimal spec_price = SIString.TryDec(gvList.DtSource.Rows[e.Row.RowIndex]["spec_price"]);
                    var isHightlight = false;//发生报警（大于零售价报红）

                    var isSaleHightlight = false;//发生报警（大于零售价报红）
                    var isInHightlight = false;//发生报警（低于进价报红）
                    // GetColIndex returns -1 when the column is absent, and the checks further
                    // down skip colouring in that case.
                    var saleColPosition = gvList.GetColIndex("sale_price");
                    var inColPosition = gvList.GetColIndex("in_price");

                    // Example: with a spec price of 12 and a sale price of 10, both the
                    // special-price cell and the sale-price cell turn red.
                    if (gvList.DtSource.Columns.Contains("sale_price"))
                    {
                        decimal sale_price = SIString.TryDec(gvList.DtSource.Rows[e.Row.RowIndex]["sale_price"]);
                        if (spec_price > sale_price)
                        {
                            isHightlight = true;
                        }

                        isSaleHightlight = spec_price > sale_price;
                    }

                    if (gvList.DtSource.Columns.Contains("in_price"))
                    {
                        var in_price = SIString.TryDec(gvList.DtSource.Rows[e.Row.RowIndex]["in_price"]);
                        // The tooltip holds the "special price below purchase price" text only
                        // when the special price is below in_price; otherwise it is set to an
                        // empty string.
                        string inToolTip = spec_price < in_price ? "特价金额低于进价金额" : "";
                        e.Row.Cells[specColPosition].Attributes.Add("title", inToolTip);

                        isInHightlight = spec_price < in_price;

                    }

                    // The special-price cell is red if either rule fails, and the sale-price and
                    // purchase-price cells are each coloured by their own comparison. Example:
                    // spec 8 with in_price 9 turns the special-price and purchase-price cells red
                    // and leaves the sale-price cell white.
                    e.Row.Cells[specColPosition].BackColor = (isHightlight || isInHightlight) ? Color.Red : Color.White;
                    if (saleColPosition != -1)
                    {
                        e.Row.Cells[saleColPosition].BackColor = isHightlight ? Color.Red : Color.White;
                    }
                    if (inColPosition != -1)
                    {
                        e.Row.Cells[inColPosition].BackColor = isInHightlight ? Color.Red : Color.White;
                    }
                }


                // The click script is added for PS when chkPS is checked, for PQ when chkPQ is
                // checked, or for either when MasterModel.other_para is "1".
                if ((MasterModel.rule_no == "PS" && (chkPS.Checked || MasterModel.other_para == "1"))
                  || (MasterModel.rule_no == "PQ" && (chkPQ.Checked || MasterModel.other_para == "1")))
                {
                    //按购买金额赠送商品
                    string jsOnClick = string.Empty;

                    // Any onclick already on the row is kept, and the getItemNo call is appended
                    // after it with a separating semicolon.
                    jsOnClick += e.Row.Attributes["onclick"];

                    // Cell 1's first control must be a TextBox holding the item number; the value
                    // is JavaScript-encoded before it is placed inside the quoted script argument.
                    string itemNo = ((TextBox)e.Row.Cells[1].Controls[0]).Text.Trim();
                    jsOnClick += ";getItemNo('" + HttpUtility.JavaScriptStringEncode(itemNo) + "')";

                    if (jsOnClick != "")
                    {
                        e.Row.Attributes.Add("onclick", jsOnClick);
                    }

                }


            }
        }
        catch (Exception ex)
        {
            // The exception is serialized to JSON into the Promotion log and then rethrown, and
            // the finally block writes the end marker and a separator line in every case.
            string json = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "gvList_RowDataBound end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// For each data row bound to the grid that raises this event, it re-marks gvList: the gvList
    /// row whose item number equals hiditemo gets the OverRow class, and every other row has its
    /// class cleared.
    /// </summary>
    protected void Gridbatch_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "Gridbatch_RowDataBound begin");
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // This walks every gvList row for each bound data row, so the marking is redone on
                // each row of the other grid.
                foreach (GridViewRow row in gvList.Rows)
                {
                    // Like gvList_RowDataBound, this expects a TextBox as the first control of
                    // cell 1.
                    string itemNo = ((TextBox)row.Cells[1].Controls[0]).Text.Trim();
                    if (itemNo == hiditemo.Text.Trim())
                    {
                        row.CssClass = "OverRow";
                    }
                    else
                    {
                        row.CssClass = "";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            string json = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "Gridbatch_RowDataBound end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// Rebuilds the grid that matches the current rule number so that it drops rows with a blank
    /// key and then binds it again. Gift certificate rules use gvGiftCert, with cert_code as the
    /// key; all other rules use gvSend, with item_no as the key.
    /// </summary>
    private void BindGvSend()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "BindGvSend begin");
            // Only FT, FH, FC, FP and FD select the gift certificate grid; every other rule
            // number, including the other gift types, uses gvSend.
            if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
            {
                // When the grid or its source table is null, the method returns without rebinding,
                // although the finally block still logs the end.
                if (gvGiftCert == null || gvGiftCert.DtSource == null) return;

                // The copied table has the same column names, but every column is created with the
                // default string type, and each value is copied with ToString.
                var dt = new DataTable();
                foreach (DataColumn column in gvGiftCert.DtSource.Columns)
                {
                    dt.Columns.Add(column.ColumnName);
                }

                foreach (DataRow oriDr in gvGiftCert.DtSource.Rows)
                {
                    var cert_code = oriDr["cert_code"].ToString().Trim();
                    // Rows whose trimmed cert_code is empty are left out. Example: three rows
                    // where one code is blank bind as two rows.
                    if (!string.IsNullOrEmpty(cert_code))
                    {
                        DataRow dr = dt.NewRow();
                        foreach (DataColumn column in gvGiftCert.DtSource.Columns)
                        {
                            dr[column.ColumnName] = oriDr[column.ColumnName].ToString();
                        }
                        dt.Rows.Add(dr);
                    }
                }

                // The filtered copy replaces the grid's source before DataTableBing is called, so
                // the dropped rows are gone for later reads of DtSource too.
                gvGiftCert.DtSource = dt;
                gvGiftCert.DataTableBing();
            }
            else
            {
                if (gvSend == null || gvSend.DtSource == null) return;

                var dt = new DataTable();
                foreach (DataColumn column in gvSend.DtSource.Columns)
                {
                    dt.Columns.Add(column.ColumnName);
                }

                // This is the same filtering as the certificate branch, with trimmed item_no as
                // the key, so blank rows entered in the send grid are removed before it is bound
                // again.
                foreach (DataRow itemo in gvSend.DtSource.Rows)
                {
                    var item_no = itemo["item_no"].ToString().Trim();
                    if (!string.IsNullOrEmpty(item_no))
                    {
                        DataRow dr = dt.NewRow();
                        foreach (DataColumn column in gvSend.DtSource.Columns)
                        {
                            dr[column.ColumnName] = itemo[column.ColumnName].ToString();
                        }
                        dt.Rows.Add(dr);
                    }
                }

                gvSend.DtSource = dt;
                gvSend.DataTableBing();
            }
        }
        catch (Exception ex)
        {
            string json = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", json);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "BindGvSend end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion
}
