/*
 * Handles cell edits for the promotion page's grids: brand rows, buy-full gift thresholds, batch
 * barcodes, item detail, exchange items and buy-full rules. Each handler reads the edited column
 * from e.CurrentRow and formats numeric text with the GVar formats. It then checks the value
 * against the grid's DtSource and business-layer lookups, and either alerts and sets e.Cancel or
 * writes the looked-up values back and commits the row. MasterModel.rule_no and range_flag decide
 * which checks run, and hidden text boxes carry the selected row, current tab and pending batch
 * list between postbacks. Every handler writes begin and end lines to the "Promotion" log, logs
 * any exception as JSON and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.COM;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using Newtonsoft.Json;
using JalviNo.eShop.FrameWorkLib.Exceptions;
using Common = EVMETOR.Common.Common;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    #region 网格单元编辑事件

    #region 选择品牌数据编辑事件

    /// <summary>
    /// 选择品牌数据编辑
    /// </summary>
    protected void gvList_CellEditBrand(object sender, GridViewCellEventArgs e)
    {
        try
        {
            
            // Paired with the end line in the finally block, so each edit shows as one bracketed
            // block in the "Promotion" log.
            Common.LogHelper.WriteLog("Promotion", "gvList_CellEditBrand begin");
            // Flags that the promotion detail has changed; this is set before any check runs, so
            // even a cancelled edit sets it.
            IsDetailDataChange = true;
            int i = 0;
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            object val = dr[e.ColumnName];
            // The discount is formatted with GVar.RateFormat before any other step, so the later
            // checks read the formatted text rather than what was typed.
            if (e.ColumnName.ToLower() == "discount" && val != null &&
                val.ToString().Trim() != string.Empty)
            {
                dr["discount"] = Convert.ToDecimal(val.ToString().Trim()).ToString(GVar.RateFormat);
            }
            // Under range_flag "W" a brand row must be tied to a category row. The index of the
            // selected category row comes from hidtxtSelectsGvlistRowID on the client.
            if (MasterModel.range_flag == "W")
            {
                string id = hidtxtSelectsGvlistRowID.Text;
                int n = SIString.TryInt(id);
                // A zero or empty selection is rejected before it is mapped to a row id, so no
                // brand row is stamped with an unlinked id.
                if (n == 0 || id == null || id == "")
                {
                    Alert("请先选择一行类别信息！", Page);
                    return;
                }
                //前台页面当前页面
                if (hidCurrentPage.Text == "3")
                {
                    // When hidCurrentPage is "3", the selected index is mapped through
                    // GetGvPubCLSRowID; on any other tab it goes through GetGvlistRowID.
                    id = GetGvPubCLSRowID(n);
                }
                else
                {
                    id = GetGvlistRowID(n);
                }
                i = SIString.TryInt(id);
                // A mapped id of "0" means the selected category row has no id yet, so the brand
                // cannot be linked to it.
                if (id == "0")
                {
                    Alert("请先添加选中行，类别信息！", Page);
                    return;
                }
                // Stamps the category row id onto the brand row, which is what links the two
                // grids.
                e.CurrentRow["row_id"] = i;
            }
            
            BDItemBrandBll bll = new BDItemBrandBll();
            string no = SIString.TryStr(e.CurrentRow["brand_no"]).Trim();
            // When the brand code is cleared, the name is blanked and, for any rule except "FO",
            // row_id is reset to 0. The handler then returns before AcceptChanges and CellEnd run.
            if (no == string.Empty)
            {
                e.CurrentRow["brand_name"] = string.Empty;
                if (MasterModel.rule_no != "FO")
                {
                    i = SIString.TryInt(e.CurrentRow["row_id"]);
                    e.CurrentRow["row_id"] = 0;
                }
                SetColNumber(e.CurrentRow);
                return;
            }

            // An unknown brand code ends the edit and cancels it, so the cell keeps its previous
            // value.
            if (!bll.Exists(no))
            {
                Alert("该品牌不存在！", Page);
                CellEnd();
                e.Cancel = true;
                return;
            }

            // The duplicate check below uses the code returned by getBrandInfo (item_brand), not
            // the text that was typed.
            DataTable dt = bll.getBrandInfo(no);
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                //根据新编码取相应的老编码
                no = SIString.TryStr(dt.Rows[0]["item_brand"]);
                //编辑时，判断是否已存在该编码
                DataRow[] drsBrand = null;
                // Duplicates are looked up in the brand grid for the current tab: gvPubBrand when
                // hidCurrentPage is "3", otherwise gvBrand.
                if (hidCurrentPage.Text == "3")
                {
                    drsBrand = gvPubBrand.DtSource.Select("brand_no = '" + no.Trim() + "'");
                }
                else
                {
                    drsBrand = gvBrand.DtSource.Select("brand_no = '" + no.Trim() + "'");
                }
                // One match is allowed, because the edited row matches itself when the typed code
                // already equals the mapped code. If the brand is in two rows, Length is 2 and the
                // edit is cancelled.
                if (drsBrand.Length > 1)
                {
                    Alert("页面已经存在[" + no.Trim() + "]品牌，请重新输入！", Page);
                    e.Cancel = true;
                    return;
                }
                // Writes the mapped code and its name back into the row, so the grid shows the
                // code as stored.
                e.CurrentRow["brand_no"] = no;
                e.CurrentRow["brand_name"] = SIString.TryStr(dt.Rows[0]["item_brandname"]); 
            }
            
            //折扣
            if (e.ColumnName.ToLower() == "discount")
            {
                if (e.ColumnName.ToLower() != null &&
                    e.ColumnName.ToLower().Trim() != string.Empty)
                {
                    // An emptied discount defaults to 1.0 and is then reformatted with RateFormat
                    // like any other value.
                    if (e.CurrentRow["discount"].ToString().Trim() == string.Empty)
                    {
                        e.CurrentRow["discount"] = 1.0;
                    }
                    e.CurrentRow["discount"] = Convert.ToDecimal(e.CurrentRow["discount"].ToString().Trim()).
                       ToString(GVar.RateFormat);
                }

                // Accepts discounts from 0 to 1 inclusive. For example, 1.2 is reset to 1.0 and an
                // alert is shown; the handler returns before AcceptChanges, so the reset value
                // stays uncommitted.
                if (e.ColumnName == "discount" && e.CurrentRow["discount"].ToString().Trim() != "")
                {
                    decimal discount = SIString.TryDec(e.CurrentRow["discount"]);
                    if (discount < 0 || discount > 1)
                    {
                        e.CurrentRow["discount"] = 1.0;
                        Alert(disBetweenZeroAndOneAlert, Page);
                        return;
                    }
                }
            }

            // Editing the last displayed row appends a new empty row to gvBrand and rebinds it, so
            // a blank entry row is always left at the bottom.
            if (e.RowIndex == gvBrand.Rows.Count - 1)
            {
                gvBrand.DtSource.Rows.Add(gvBrand.DtSource.NewRow());
                gvBrand.DataTableBing();
            }

            // AcceptChanges marks the row's current values as its original values; CellEnd then
            // closes the cell edit on the page.
            e.CurrentRow.AcceptChanges();
            CellEnd();
            
        }
        catch (Exception ex)
        {
            // The whole exception object is serialized so that its type, message and stack reach
            // the log before it is rethrown to the page.
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            // Runs on every path, including the early returns, so each begin line gets an end line
            // and an 80-dash separator.
            Common.LogHelper.WriteLog("Promotion", "gvList_CellEditBrand end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion

    /// <summary>
    /// 买满送满赠送
    /// </summary>
    protected void gvsetGr1_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            
            Common.LogHelper.WriteLog("Promotion", "gvsetGr1_CellEdit begin");
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            object val = dr[e.ColumnName];
            // Only positive amounts and quantities are reformatted. For example, "100" in full_amt
            // becomes 100 formatted with GVar.AmountFormat, while 0 or a negative value stays as
            // typed.
            switch (e.ColumnName.ToLower())
            {
                case "full_amt":
                    if (val != null && val.ToString().Trim() != string.Empty &&
                        SIString.TryDec(val) > 0)
                    {
                        dr["full_amt"] = Convert.ToDecimal(val.ToString().Trim()).
                           ToString(GVar.AmountFormat);
                    }
                    break;
                case "full_qty":
                    if (val != null && val.ToString().Trim() != string.Empty &&
                        SIString.TryDec(val) > 0)
                    {
                        dr["full_qty"] = Convert.ToDecimal(val.ToString().Trim()).ToString(GVar.NumberFormat);
                    }
                    break;
            }

            decimal fullQty; decimal fullAmt;

            if (GR1.DtSource.Columns.Contains("full_qty"))
            { 
                fullQty = SIString.TryDec(dr["full_qty"]); 
            }
            if (GR1.DtSource.Columns.Contains("full_amt"))
            {
                fullAmt = SIString.TryDec(dr["full_amt"]);
            }
            // Commits the row whether or not a value was reformatted.
            e.CurrentRow.AcceptChanges();
            CellEnd();
        }
        catch (Exception ex)
        {
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetBCls_CellEdit end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #region 商品批次

    protected void gvsetGridbatch_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetGridbatch_CellEdit begin");
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            object val = dr[e.ColumnName];
            // DataRow returns DBNull.Value for an empty cell, and its ToString gives "", so an
            // emptied cell gives an empty barcode here.
            string barcode = val.ToString().Trim();
            // The edited row already holds the new batch number and matches itself, so more than
            // one match means another row has it too. In that case the cell is reset through
            // SetColNumberOther and the edit is closed.
            if (Gridbatch.DtSource.Select("item_barcode='" + barcode + "'").Length > 1)
            {
                Alert("批次号[" + barcode + "]已存在，请重新输入！", Page);

                SetColNumberOther(e.CurrentRow);
                CellEnd();
                return;
            }
            bool IsBarcode = true;
            SheetManageBLL m_SMBll = new SheetManageBLL();
            // SelectbarcodeInfo sets IsBarcode for this batch number and the item held in
            // hiditemo. That flag decides whether the batch needs the picker popup.
            m_SMBll.SelectbarcodeInfo(barcode, hiditemo.Text, out IsBarcode);
            // When the flag is set, the batch is not recorded yet. A popup opens on
            // ItemBarcode.aspx, the cell is cleared, and the handler returns without committing
            // the row.
            if (IsBarcode && !string.IsNullOrEmpty(barcode))
            {
                GridViewEx myGrid = (GridViewEx)sender;
                DataControlField datafield = myGrid.Columns[e.ColumnIndex];
                // The first control in the cell is taken as its edit TextBox; its ClientID tells
                // the popup which input to fill.
                TextBox cellTextBox = (this.Gridbatch.Rows[e.RowIndex].Cells[e.ColumnIndex]).Controls[0] as TextBox;

                string item_no = hiditemo.Text;
                // The query values are URL-encoded, and the whole URL is JavaScript-string-encoded
                // because it is written into a script literal.
                string url = "../../CommonPage/ItemBarcode.aspx?bracode=" + HttpUtility.UrlEncode(barcode) + "&itemno=" + HttpUtility.UrlEncode(item_no);
                RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + HttpUtility.JavaScriptStringEncode(url) + "','dialogHeight=430px;dialogWidth=280px; center=yes; scroll=no; resizable=no; status=no','" + cellTextBox.ClientID + "')},0);", this.Page);
                e.CurrentRow["item_barcode"] = "";
                return;
            }
            // A batch number that needs no popup is appended as an item_no and rule_val pair to
            // the JSON list in hidrowdata, so the list survives postbacks. An empty batch number
            // falls through without recording anything or closing the cell.
            if (!string.IsNullOrEmpty(barcode))
            {

                List<barcodemodel> barclist = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);
                barcodemodel barM = new barcodemodel();
                barM.item_no = hiditemo.Text.Trim();
                barM.rule_val = barcode;
                barclist.Add(barM);
                hidrowdata.Text = JsonConvert.SerializeObject(barclist);
                e.CurrentRow.AcceptChanges();
                CellEnd();
            }
        }
        catch (Exception ex)
        {
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetBCls_CellEdit end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion
    #region 商品明细

    /// <summary>
    /// 商品明细
    /// </summary>
    protected void gvItem_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetGridbatch_CellEdit begin");
            // Only edits to item_no are checked here; edits to other columns skip to the blank-row
            // and commit steps below.
            if (e.ColumnName == "item_no")
            {
                //去除空格
                string item_no = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
                // A cleared item code blanks the name and returns before the commit, leaving the
                // rest of the row as it was.
                if (string.IsNullOrEmpty(item_no))
                {
                    e.CurrentRow["item_name"] = string.Empty;
                    CellEnd();
                    return;
                }

                // Rules other than the eight listed may not repeat an item in the grid; the listed
                // rules skip both duplicate checks.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA")
                {
                    // Counts exact matches of the trimmed code; the edited row counts itself. For
                    // example, item A in rows 0 and 3 gives n = 2, and the edit is rejected.
                    DataTable myTable = gvItem.DtSource.Copy();
                    int n = 0;
                    foreach (DataRow itemRow in myTable.Rows)
                    {
                        if (itemRow["item_no"].ToString().Trim() == item_no)
                        {
                            n++;
                        }
                    }
                    if (n > 1)
                    {
                        Alert("该商品[" + item_no + "]已存在，请重新输入！", Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                }

                BDItemInfoBll itembll = new BDItemInfoBll();
                SheetManageBLL m_SMBll = new SheetManageBLL();

                bool IsBarcode = false;
                // Resolves the typed text to an item number and sets IsBarcode through the ref
                // argument; an empty result means nothing matched.
                item_no = m_SMBll.GetItemNoByBarEx(item_no, ref IsBarcode);

                if (string.IsNullOrEmpty(item_no))
                {
                    
                    // The not-found alert is sent as a script delayed by 200 ms, which then calls
                    // focusBack(4). The code and name are cleared on the server side.
                    BasePage.RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(e.CurrentRow["item_no"]).Trim()) + "]不存在！');focusBack(4);},200);", this.Page);
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                    CellEnd();
                    return;
                }

                // If either chkPS or chkPQ is checked, Isbarcode=1 is passed to the item selector
                // page.
                bool IsPlu = chkPS.Checked || chkPQ.Checked;                
                string Url = "../../CommonPage/ItemSelect.aspx?mutilFlag=0&Isbarcode=" + (IsPlu == true ? "1" : "0");
                // When the lookup flags a barcode, the item picker popup opens with the resolved
                // number and freQty=1, and the handler returns before any further check or commit.
                if (IsBarcode && !string.IsNullOrEmpty(item_no))
                {
                    GridViewEx myGrid = (GridViewEx)sender;
                    DataControlField datafield = myGrid.Columns[e.ColumnIndex];
                    TextBox cellTextBox = (this.gvItem.Rows[e.RowIndex].Cells[e.ColumnIndex]).Controls[0] as TextBox;
                    RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + Url +
                        "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(item_no.Trim()) + "')+'&freQty=1','dialogHeight=450px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no','" + cellTextBox.ClientID + "')},0);", this.Page);
                    return;
                }

                //促销分店
                string branchNo = this.txtBranchList.Text.Split('|')[0];

                // This second duplicate check runs after resolving and matches either the resolved
                // number or the text in the cell. It catches a barcode that resolves to an item
                // already in another row.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA")
                {
                    string Olditemno = SIString.TryStr(e.CurrentRow["item_no"]);
                    if (!string.IsNullOrEmpty(Olditemno))
                    {
                        Olditemno = Olditemno.Trim();
                    }
                    string Newitemno = item_no;
                    if (!string.IsNullOrEmpty(Newitemno))
                    {
                        Newitemno = Newitemno.Trim();
                    }
                    DataRow[] drsItem = gvItem.DtSource.Select(" (item_no = '" + Newitemno + "' or item_no = '" + Olditemno + "')");
                    if (drsItem.Length > 1)
                    {
                        Alert("页面已经存在[" + item_no.Trim() + "]商品，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                }

                // branchNo is the text before the first '|' in txtBranchList; for example,
                // "001|002" gives "001". An empty list gives "", and item edits are refused until
                // a branch is chosen.
                if (branchNo == "")
                {
                    Alert("请先在促销基本信息中选择好促销分店！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                //检验商品是否在促销分店权限内
                if (!m_SMBll.GetItemDataGrantBranch(
                    item_no, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, branchNo, "PS"))
                {
                    // The refusal text comes from the business layer through AlterMessage, not
                    // from this page.
                    Alert(m_SMBll.AlterMessage, Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }

                // The alert shows that a true result here means the item is discontinued or
                // stopped at that branch.
                if (itembll.GetItemStatusByBranch(item_no, branchNo))
                {
                    Alert("该商品已淘汰或停售！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                // This existence check runs after the grant and status checks, so an unknown item
                // still goes through them first.
                if (!itembll.Exists(item_no))
                {
                    Alert("该商品不存在！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }

                //PQ称重促销，不能选择称重商品
                string itemselect = PubClass.GetSystemValue("promotion_itemselect").Trim();
                // Weighed items are refused only for rules "PQ" and "DQ", and only when the system
                // value promotion_itemselect is "1" and the item's measure flag is "1".
                if (MasterModel.rule_no == "PQ" || MasterModel.rule_no == "DQ")
                {
                    if (itemselect == "1" && itembll.getMeasureFlag(item_no) == "1")
                    {
                        Alert("该商品为称重商品！", Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                }

                BDItemInfoBll bdItembll = new BDItemInfoBll();

                // Branch-specific name and prices come from here; if no row is returned, the cell
                // keeps the typed code and no prices are filled.
                DataRow row = bdItembll.GetItemInfoForPromote(item_no, branchNo);

                if (row != null)
                {
                    // The code is stored in upper case. The item_picture column receives the
                    // formatted "price" value and sale_price the formatted "sale_price" value.
                    e.CurrentRow["item_no"] = item_no.ToUpper().Trim();
                    e.CurrentRow["item_name"] = row["item_name"];
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(row["sale_price"]).ToString(GVar.PriceFormat);
                    e.CurrentRow["item_picture"] = Convert.ToDecimal(row["price"]).ToString(GVar.PriceFormat);
                }

                SetColNumber(e.CurrentRow);

            }
            // As in the brand grid, editing the last row keeps a blank entry row at the bottom of
            // gvItem.
            if (e.RowIndex == gvItem.Rows.Count - 1)
            {
                
                gvItem.DtSource.Rows.Add(gvItem.DtSource.NewRow());
                gvItem.DataTableBing();
            }

            e.CurrentRow.AcceptChanges();
            CellEnd();
        }
        catch (Exception ex)
        {
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetBCls_CellEdit end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion
    #region 换购明细

    /// <summary>
    /// 换购明细
    /// </summary>
    protected void GridMItemList_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "GridMItemList_CellEdit begin");
            int i = 0;
            if (e.ColumnName == "item_no")
            {
                //去除空格
                string item_no = SIString.TryStr(e.CurrentRow["item_no"]).Trim();
                if (string.IsNullOrEmpty(item_no))
                {
                    e.CurrentRow["item_name"] = string.Empty;
                    // For rules "FG" and "FI", clearing an item also calls DelDetailSendData with
                    // the row's positive row_id and then resets row_id to 0.
                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI")
                    {
                        i = EVMETOR.Common.SIString.TryInt(e.CurrentRow["row_id"]);
                        if (i > 0)
                        {
                            DelDetailSendData(i);
                        }
                        e.CurrentRow["row_id"] = 0;
                    }
                    CellEnd();
                    return;
                }

                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA")
                {
                    DataTable myTable = GridMItemList.DtSource.Copy();
                    int n = 0;
                    foreach (DataRow itemRow in myTable.Rows)
                    {
                        if (itemRow["item_no"].ToString().Trim() == item_no)
                        {
                            n++;
                        }
                    }
                    if (n > 1)
                    {
                        Alert("该商品[" + item_no + "]已存在，请重新输入！", Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                }

                BDItemInfoBll itembll = new BDItemInfoBll();
                SheetManageBLL m_SMBll = new SheetManageBLL();

                bool IsBarcode = false;
                item_no = m_SMBll.GetItemNoByBarEx(item_no, ref IsBarcode);

                if (string.IsNullOrEmpty(item_no))
                {
                    RegisterJs2("focubk2", "setTimeout(function(){alert('商品[" + HttpUtility.JavaScriptStringEncode(SIString.TryStr(e.CurrentRow["item_no"]).Trim()) + "]不存在！');focusBack(4);},200);", this.Page);
                    e.CurrentRow["item_no"] = string.Empty;
                    e.CurrentRow["item_name"] = string.Empty;
                    // Unlike the item grid, a not-found item here also resets the prices and
                    // item_number to a formatted 0 and calls SetColNumber before the edit closes.
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["item_picture"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    e.CurrentRow["item_number"] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                    return;
                }

                bool IsPlu = chkPS.Checked || chkPQ.Checked;                
                string Url = "../../CommonPage/ItemSelect.aspx?mutilFlag=0&Isbarcode=" + (IsPlu == true ? "1" : "0");
                // A barcode match opens the same item picker as the item grid and returns before
                // the commit.
                if (IsBarcode && !string.IsNullOrEmpty(item_no))
                {
                    GridViewEx myGrid = (GridViewEx)sender;
                    DataControlField datafield = myGrid.Columns[e.ColumnIndex];
                    TextBox cellTextBox = (this.GridMItemList.Rows[e.RowIndex].Cells[e.ColumnIndex]).Controls[0] as TextBox;
                    RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + Url +
                        "&item_no='+ escape('" + HttpUtility.JavaScriptStringEncode(item_no.Trim()) + "')+'&freQty=1','dialogHeight=450px;dialogWidth=774px; center=yes; scroll=no; resizable=no; status=no','" + cellTextBox.ClientID + "')},0);", this.Page);
                    return;
                }

                //促销分店
                string branchNo = this.txtBranchList.Text.Split('|')[0];

                // Same second duplicate check as the item grid, run against GridMItemList; it
                // cancels without calling CellEnd.
                if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI"
                    && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FA")
                {
                    string Olditemno = SIString.TryStr(e.CurrentRow["item_no"]);
                    if (!string.IsNullOrEmpty(Olditemno))
                    {
                        Olditemno = Olditemno.Trim();
                    }
                    string Newitemno = item_no;
                    if (!string.IsNullOrEmpty(Newitemno))
                    {
                        Newitemno = Newitemno.Trim();
                    }
                    DataRow[] drsItem = GridMItemList.DtSource.Select(" (item_no = '" + Newitemno + "' or item_no = '" + Olditemno + "')");
                    if (drsItem.Length > 1)
                    {
                        Alert("页面已经存在[" + item_no.Trim() + "]商品，请重新输入！", Page);
                        e.Cancel = true;
                        return;
                    }
                }

                // Without a branch, the grant and price lookups below have no branch to run
                // against, so the edit is cancelled.
                if (branchNo == "")
                {
                    Alert("请先在促销基本信息中选择好促销分店！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                //检验商品是否在促销分店权限内
                if (!m_SMBll.GetItemDataGrantBranch(
                    item_no, GVar.ItemClsDataGrant, GVar.ItemBrandDataGrant, GVar.DataGrantType, branchNo, "PS"))
                {
                    Alert(m_SMBll.AlterMessage, Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }

                if (itembll.GetItemStatusByBranch(item_no, branchNo))
                {
                    Alert("该商品已淘汰或停售！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
                if (!itembll.Exists(item_no))
                {
                    Alert("该商品不存在！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }

                //PQ称重促销，不能选择称重商品
                string itemselect = PubClass.GetSystemValue("promotion_itemselect").Trim();
                // Same weighed-item rule as the item grid, controlled by the same system setting.
                if (MasterModel.rule_no == "PQ" || MasterModel.rule_no == "DQ")
                {
                    if (itemselect == "1" && itembll.getMeasureFlag(item_no) == "1")
                    {
                        Alert("该商品为称重商品！", Page);
                        CellEnd();
                        e.Cancel = true;
                        return;
                    }
                }

                BDItemInfoBll bdItembll = new BDItemInfoBll();

                // Fills the name and prices for the chosen branch when the item is found.
                DataRow row = bdItembll.GetItemInfoForPromote(item_no, branchNo);

                if (row != null)
                {
                    e.CurrentRow["item_no"] = item_no.ToUpper().Trim();
                    e.CurrentRow["item_name"] = row["item_name"];
                    e.CurrentRow["sale_price"] = Convert.ToDecimal(row["sale_price"]).ToString(GVar.PriceFormat);
                    e.CurrentRow["item_picture"] = Convert.ToDecimal(row["price"]).ToString(GVar.PriceFormat);
                }

                // This path does not call AcceptChanges, CellEnd or append a blank row, unlike
                // gvItem_CellEdit.
                SetColNumber(e.CurrentRow);

            }
            else if (e.ColumnName == "item_number")
            {
                // The quantity must parse as a whole number: "3" is stored as 3, while "2.5" or ""
                // fails and the edit is cancelled with an alert.
                DataRow row = e.CurrentRow;
                object item_number = row[e.ColumnName];
                int nonumber = 0;
                if (int.TryParse(item_number.ToString(), out nonumber))
                {
                    e.CurrentRow["item_number"] = nonumber;
                    SetColNumber(e.CurrentRow);
                    CellEnd();
                }
                else
                {
                    Alert("请输入数字！", Page);
                    CellEnd();
                    e.Cancel = true;
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "GridMItemList_CellEdit end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion

    /// <summary>
    /// 买满数据编辑
    /// </summary>
    protected void gvsetBCls_CellEdit(object sender, GridViewCellEventArgs e)
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetBCls_CellEdit begin");
            IsDetailDataChange = true;
            DataRow dr = e.CurrentRow;
            object val = dr[e.ColumnName];
            // full_amt and full_qty are formatted only when positive, while send_qty and discount
            // are formatted for any non-empty value.
            switch (e.ColumnName.ToLower())
            {
                case "full_amt":
                    if (val != null && val.ToString().Trim() != string.Empty &&
                        SIString.TryDec(val) > 0)
                    {
                        dr["full_amt"] = Convert.ToDecimal(val.ToString().Trim()).
                           ToString(GVar.AmountFormat);
                    }
                    break;
                case "full_qty":
                    if (val != null && val.ToString().Trim() != string.Empty &&
                        SIString.TryDec(val) > 0)
                    {
                        dr["full_qty"] = Convert.ToDecimal(val.ToString().Trim()).ToString(GVar.NumberFormat);
                    }
                    break;
                case "send_qty":
                    if (val != null && val.ToString().Trim() != string.Empty)
                    {
                        dr["send_qty"] = Convert.ToDecimal(val.ToString().Trim()).ToString(GVar.NumberFormat);
                    }
                    break;
                case "discount":
                    if (val != null && val.ToString().Trim() != string.Empty)
                    {
                        dr["discount"] = Convert.ToDecimal(val.ToString().Trim()).ToString(GVar.RateFormat);
                    }

                    // An emptied discount returns here before the range check and before CellEnd.
                    if (e.CurrentRow["discount"].ToString().Trim() == "")
                    {
                        return;
                    }
                    decimal discount = SIString.TryDec(e.CurrentRow["discount"]);
                    // This grid accepts discounts above 0 up to 1, so 0 is rejected here although
                    // the brand grid allows it. For example, 0 or 1.5 resets to 1.0 with an alert.
                    if (discount <= 0 || discount > 1)
                    {
                        e.CurrentRow["discount"] = 1.0;
                        Alert(disBetweenZeroAndOneAlert, Page);
                        return;
                    }
                    break;
            }

            decimal fullQty; decimal fullAmt;

            if (gvSetBCls.DtSource.Columns.Contains("full_qty"))
            {
                fullQty = SIString.TryDec(dr["full_qty"]);
            }
            if (gvSetBCls.DtSource.Columns.Contains("full_amt"))
            {
                fullAmt = SIString.TryDec(dr["full_amt"]);
            }

            // Only rule "MA" with range_flag "W" or "O" checks buy-full amounts for repeats, and
            // only when the full_amt column was the one edited.
            if (MasterModel.rule_no == "MA")
            {
                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                {
                    if (e.ColumnName == "full_amt")
                    {
                        decimal dec = SIString.TryDec(e.CurrentRow["full_amt"]);
                        // A zero amount is reset through SetColNumberOther and the edit is closed
                        // without the duplicate lookup.
                        if (dec == 0)
                        {
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                        // The edited row matches itself, so more than one match means another
                        // threshold row has the same amount; the cell is reset and the edit
                        // closed.
                        if (gvSetBCls.DtSource.Select("full_amt='" + dec + "'").Length > 1)
                        {
                            Alert("买满数量[" + dec + "]已存在，请重新输入！", Page);
                            
                            SetColNumberOther(e.CurrentRow);
                            CellEnd();
                            return;
                        }
                    }
                }
            }
            
            // Closes the edit on the normal path; this handler does not call AcceptChanges on the
            // row.
            CellEnd();
        }
        catch (Exception ex)
        {
            string errorinfo = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", errorinfo);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "gvsetBCls_CellEdit end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    #endregion
}
