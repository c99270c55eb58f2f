/*
 * Handles the add-row and delete-row postbacks for the many editable grids on a promotion page,
 * and a postback that switches which of the class, brand and item sections is shown. Both row
 * handlers pick a grid by the clicked button's CommandName, check IsRightToUpdate and the rule_no
 * and range_flag in MasterModel, then change that grid's DtSource table and rebind it with
 * DataTableBing. The row to act on comes from hidden text boxes that hold 1-based row numbers:
 * hidtxtSelectsGvlistRowID for the selected parent row and hidIsDeleteRow for the row to delete.
 * hidBtnPubCLSBrand_Click is the one place shown that writes rule_no and range_flag into
 * MasterModel, and the row handlers read those values back. Each row handler logs a begin line and
 * an end line, and logs any exception as JSON before rethrowing it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Ops_BaseData;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.Entity;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Publish;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// Appends one blank row to the grid named by the button's CommandName. Child grids (gvBrand,
    /// gvSend, gvGiftCert, gvPubBrand) only get a row once gvList or gvPubCLS has rows and a row is
    /// selected. Any failed check shows an Alert and returns without changing a table.
    /// </summary>
    protected void btnRowAdd_Click(object sender, EventArgs e)
    {
        // The early returns after each Alert still pass through the finally block, so every click
        // writes both the begin and the end log lines.
        try
        {

            LogHelper.WriteLog("Promotion", "btnRowAdd_Click begin");
            // CommandName is the only thing that tells the buttons apart, so each button must
            // carry one of the grid names tested below. A CommandName that matches no branch does
            // nothing.
            Button btn = sender as Button;
            if (btn.CommandName == "gvList")
            {
                // With range_flag "A", rule_no "DD" sets msg and blocks the add. For example, DD
                // with A shows the formatted alert and returns. Any other rule_no leaves msg
                // empty, so the check passes.
                if (MasterModel.range_flag == "A")
                {
                    string msg = string.Empty;
                    if (MasterModel.rule_no == "DD")
                    { msg = "折扣"; }
                    if (!string.IsNullOrEmpty(msg))
                    {
                        Alert(string.Format("全场{0}不能新增行！", msg), this.Page);
                        return;
                    }
                }

                // Editing gvList needs IsRightToUpdate. Without it the user gets an alert and the
                // table is left as it was.
                if (IsRightToUpdate)
                {
                    // NewRow builds a row with the table's own columns, all unset. The row is only
                    // visible after DataTableBing rebinds the grid from DtSource.
                    gvList.DtSource.Rows.Add(gvList.DtSource.NewRow());
                    gvList.DataTableBing();
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }

            }
            else if (btn.CommandName == "gvBrand")
            {
                // The null test has to come before Rows.Count. Together the two tests make a
                // gvBrand row depend on gvList having at least one row.
                if (this.gvList.DtSource == null)
                {
                    Alert("请先添加明细类别信息!", this.Page);
                    return;
                }
                else
                {
                    if (this.gvList.DtSource.Rows.Count < 1)
                    {
                        Alert("请先添加明细类别信息", this.Page);
                        return;
                    }
                }

                // The hidden field holds the 1-based number of the selected gvList row. A parsed
                // value of 0 is treated as "nothing selected".
                string s = hidtxtSelectsGvlistRowID.Text;
                int rowNo = SIString.TryInt(s);
                if (rowNo == 0)
                {
                    Alert("请先选择一行明细类别信息！", this.Page);
                    return;
                }
                // Only for range_flag "W" is the selected number also looked up through
                // GetGvlistRowID. A result of "0" stops the add before a gvBrand row is created.
                if (MasterModel.range_flag == "W")
                {
                    s = GetGvlistRowID(rowNo);
                    if (s == "0")
                    {
                        Alert("请先添加选中行，明细商品信息！", this.Page);
                        return;
                    }
                }

                gvBrand.DtSource.Rows.Add(gvBrand.DtSource.NewRow());
                gvBrand.DataTableBing();
            }
            else if (btn.CommandName == "gvSetBCls")
            {
                if (this.gvList.DtSource == null)
                {
                    Alert("请先添加明细类别信息!", this.Page);
                    return;
                }
                else
                {
                    if (this.gvList.DtSource.Rows.Count < 1)
                    {
                        Alert("请先添加明细类别信息", this.Page);
                        return;
                    }
                }

                // gvSetBCls only needs gvList to have rows. No selected row is checked here.
                DataRow dr = this.gvSetBCls.DtSource.NewRow();
                this.gvSetBCls.DtSource.Rows.Add(dr);
                this.gvSetBCls.DataTableBing();
            }
            else if (btn.CommandName == "gvSend")
            {
                // rule_no decides which grid gets the row. FI, FN, FG and FK go to gvSend. FT and
                // FH, and also FC, FD and FP, go to gvGiftCert. Any other rule_no falls through
                // all three branches, so nothing is added and no alert is shown.
                if (IsRightToUpdate)
                {
                    if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FK")
                    {
                        if (this.gvList.DtSource == null)
                        {
                            Alert("请先添加明细商品信息！", this.Page);
                            return;
                        }
                        else
                        {
                            if (this.gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细商品信息！", this.Page);
                                return;
                            }
                        }
                        // Both the parsed number and the raw text are tested. Empty text and text
                        // that parses to 0 both count as no selection.
                        int rowNo = SIString.TryInt(hidtxtSelectsGvlistRowID.Text);
                        string s = hidtxtSelectsGvlistRowID.Text;
                        if (rowNo == 0 || s == null || s == "")
                        {
                            Alert("请先选择一行明细商品信息！", this.Page);
                            return;
                        }
                        // The 1-based row number is turned into the row's id. As in the other
                        // branches, "0" means the selected row cannot take send rows yet.
                        s = GetGvlistRowID(rowNo);
                        if (s == "0")
                        {
                            Alert("请先添加选中行，明细商品信息！", this.Page);
                            return;
                        }
                        // For range_flag "A", the selected gvList row must already hold its
                        // threshold values. rowNo - 1 turns the 1-based selection into a 0-based
                        // index, so a selection of "2" reads Rows[1].
                        if (MasterModel.range_flag == "A")
                        {
                            if (MasterModel.rule_no == "FI")
                            {
                                int index1 = gvList.GetColIndex("full_amt");
                                int index2 = gvList.GetColIndex("add_amt");
                                // The two amounts are read straight from the DataTable by column
                                // name. The column indexes fetched just above are not used for
                                // this.
                                decimal amt = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["full_amt"]);
                                decimal add_amt = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["add_amt"]);
                                // The add is blocked only when both values are zero. For example,
                                // full_amt 100 with add_amt 0 passes.
                                if (add_amt == 0 && amt == 0)
                                {
                                    Alert("请先添加选中行，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                            // FN uses the same rule with full_qty in place of full_amt: both
                            // full_qty and add_amt must be zero to block the add.
                            if (MasterModel.rule_no == "FN")
                            {
                                int index1 = gvList.GetColIndex("full_qty");
                                int index2 = gvList.GetColIndex("add_amt");
                                decimal qty = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["full_qty"]);
                                decimal add_amt = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["add_amt"]);
                                if (add_amt == 0 && qty == 0)
                                {
                                    Alert("请先添加选中行，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                            // FG checks full_qty alone, so a zero quantity blocks the add whatever
                            // add_amt holds.
                            if (MasterModel.rule_no == "FG")
                            {
                                decimal full_qty = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["full_qty"]);
                                if (full_qty == 0)
                                {
                                    Alert("请先添加选中行，明细商品信息！", this.Page);
                                    return;
                                }
                            }
                        }
                        // This row goes to gvSend, not gvList. Each click adds one row for the
                        // selected detail row's rule.
                        gvSend.DtSource.Rows.Add(gvSend.DtSource.NewRow());
                        gvSend.DataTableBing();
                    }
                    // 选择赠品券  买赠  赠券
                    else if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH")
                    {
                        // Same preconditions as the gvSend path: gvList must exist, have rows and
                        // have a selected row with a non-"0" id.
                        if (this.gvList.DtSource == null)
                        {
                            Alert("请先添加明细商品信息！", this.Page);
                            return;
                        }
                        else
                        {
                            if (this.gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细信息！", this.Page);
                                return;
                            }
                        }
                        int rowNo = SIString.TryInt(hidtxtSelectsGvlistRowID.Text);
                        string s = hidtxtSelectsGvlistRowID.Text;
                        if (rowNo == 0 || s == null || s == "")
                        {
                            Alert("请先选择一行明细信息！", this.Page);
                            return;
                        }
                        s = GetGvlistRowID(rowNo);
                        if (s == "0")
                        {
                            Alert("请先添加选中行，明细信息！", this.Page);
                            return;
                        }
                        if (MasterModel.range_flag == "A" && MasterModel.rule_no == "FI")
                        {
                            int index1 = gvList.GetColIndex("full_amt");
                            decimal full_amt = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["full_amt"]);
                            if (full_amt == 0)
                            {
                                Alert("请先添加选中行，明细信息！", this.Page);
                                return;
                            }
                        }
                        // FT and FH rows go into gvGiftCert, the same grid the FC, FD and FP
                        // branch below uses.
                        gvGiftCert.DtSource.Rows.Add(gvGiftCert.DtSource.NewRow());
                        gvGiftCert.DataTableBing();
                    }
                    // 选择赠品
                    else if (MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD" || MasterModel.rule_no == "FP")
                    {
                        // Same preconditions as the FT/FH branch. Only the alert texts differ from
                        // the first gvSend path.
                        if (this.gvList.DtSource == null)
                        {
                            Alert("请先添加明细商品信息！", this.Page);
                            return;
                        }
                        else
                        {
                            if (this.gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细信息！", this.Page);
                                return;
                            }

                        }
                        int rowNo = SIString.TryInt(hidtxtSelectsGvlistRowID.Text);
                        string s = hidtxtSelectsGvlistRowID.Text;
                        if (rowNo == 0 || s == null || s == "")
                        {
                            Alert("请先选择一行明细信息！", this.Page);
                            return;
                        }
                        s = GetGvlistRowID(rowNo);
                        if (s == "0")
                        {
                            Alert("请先添加选中行，明细信息！", this.Page);
                            return;
                        }
                        if (MasterModel.range_flag == "A" && MasterModel.rule_no == "FI")
                        {
                            int index1 = gvList.GetColIndex("full_qty");
                            decimal full_qty = SIString.TryDec(this.gvList.DtSource.Rows[rowNo - 1]["full_qty"]);
                            if (full_qty == 0)
                            {
                                Alert("请先添加选中行，明细信息！", this.Page);
                                return;
                            }
                        }
                        // The gift rows for FC, FD and FP share gvGiftCert with the FT/FH rows, so
                        // the delete handler also has to remove them from gvGiftCert.
                        gvGiftCert.DtSource.Rows.Add(gvGiftCert.DtSource.NewRow());
                        gvGiftCert.DataTableBing();
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }
            }
            //类别信息
            else if (btn.CommandName == "gvPubCLS")
            {
                // gvPubCLS editing is checked for rights first, before the table checks below.
                if (!IsRightToUpdate)
                {
                    Alert("当前状态下不能编辑类别信息！", this.Page);
                    return;
                }
                // gvPubCLS is checked against itself, not against gvList. The grid needs at least
                // one row before another can be added, so a null or empty table cannot be grown
                // here.
                if (this.gvPubCLS.DtSource == null)
                {
                    Alert("请先添加明细类别信息!", this.Page);
                    return;
                }
                else
                {
                    if (this.gvPubCLS.DtSource.Rows.Count < 1)
                    {
                        Alert("请先添加明细类别信息", this.Page);
                        return;
                    }
                }

                DataRow dr = this.gvPubCLS.DtSource.NewRow();
                this.gvPubCLS.DtSource.Rows.Add(dr);
                this.gvPubCLS.DataTableBing();
            }
            //品牌信息
            else if (btn.CommandName == "gvPubBrand")
            {
                if (!IsRightToUpdate)
                {
                    Alert("当前状态下不能编辑品牌信息！", this.Page);
                    return;
                }
                // Like gvPubCLS, gvPubBrand must already contain a row before more can be added.
                if (gvPubBrand.DtSource == null)
                {
                    Alert("请先添加类别信息!", this.Page);
                    return;
                }
                else
                {
                    if (gvPubBrand.DtSource.Rows.Count < 1)
                    {
                        Alert("请先添加类别信息", this.Page);
                        return;
                    }
                }

                // Only for range_flag "W", a brand row needs a selected class row. The selection
                // is read from the same hidtxtSelectsGvlistRowID field that gvList uses.
                if (MasterModel.range_flag == "W")
                {
                    string s = hidtxtSelectsGvlistRowID.Text;
                    int rowNo = SIString.TryInt(s);
                    if (rowNo == 0)
                    {
                        Alert("请先选择一行类别信息！", this.Page);
                        return;
                    }
                    // Here the row number is turned into an id through GetGvPubCLSRowID instead of
                    // GetGvlistRowID. "0" stops the add.
                    s = GetGvPubCLSRowID(rowNo);
                    if (s == "0")
                    {
                        Alert("请先添加对应的类别信息！", this.Page);
                        return;
                    }
                }

                gvPubBrand.DtSource.Rows.Add(gvPubBrand.DtSource.NewRow());
                gvPubBrand.DataTableBing();
            }
            //跨店
            else if (btn.CommandName == "GR1")
            {
                // The GR1 and Gridbatch grids have no rights, selection or non-empty checks. A
                // click always appends a blank row.
                DataRow dr = GR1.DtSource.NewRow();
                GR1.DtSource.Rows.Add(dr);
                GR1.DataTableBing();
            }
            //跨店批量
            else if (btn.CommandName == "Gridbatch")
            {
                DataRow dr = Gridbatch.DtSource.NewRow();
                Gridbatch.DtSource.Rows.Add(dr);
                Gridbatch.DataTableBing();
            }
            //跨店结果
            else if (btn.CommandName == "GridMItemList")
            {
                // The new row is prefilled with "0.00" for sale_price and item_picture and "0" for
                // item_number, so it starts with these values instead of unset cells.
                DataRow dr = GridMItemList.DtSource.NewRow();
                dr["sale_price"] = "0.00";
                dr["item_picture"] = "0.00";
                dr["item_number"] = "0";
                GridMItemList.DtSource.Rows.Add(dr);
                GridMItemList.DataTableBing();
            }
            //商品信息
            else if (btn.CommandName == "gvItem")
            {
                if (!IsRightToUpdate)
                {
                    Alert("当前状态下不能编辑商品信息！", this.Page);
                    return;
                }
                // Like gvPubCLS and gvPubBrand, gvItem is only grown when it already has at least
                // one row.
                if (gvItem.DtSource == null)
                {
                    Alert("请先添加明细商品信息!", this.Page);
                    return;
                }
                else
                {
                    if (gvItem.DtSource.Rows.Count < 1)
                    {
                        Alert("请先添加明细商品信息", this.Page);
                        return;
                    }
                }

                gvItem.DtSource.Rows.Add(gvItem.DtSource.NewRow());
                gvItem.DataTableBing();
            }
            else if (btn.CommandName == "ExcludeItem")
            {
                // Five columns are preset: empty item_no and item_name, and "0.00" for the three
                // price columns.
                DataRow dr = GridExcludeItem.DtSource.NewRow();
                dr["item_no"] = "";
                dr["item_name"] = "";
                dr["sale_price"] = "0.00";
                dr["price"] = "0.00";
                dr["vip_price"] = "0.00";
                GridExcludeItem.DtSource.Rows.Add(dr);
                GridExcludeItem.DataTableBing();
            }
        }
        catch (Exception ex)
        {
            // The whole exception is serialized with Json.NET into the "Promotion" log. It is then
            // rethrown, so the page's own error handling still sees it.
            string s = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            // "-".PadLeft(80, '-') pads the one-character string on the left to length 80, which
            // gives a line of 80 dashes between log entries.
            LogHelper.WriteLog("Promotion", "btnRowAdd_Click end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

    }


    /// <summary>
    /// Checks the last row of one grid: gvList, gvBrand, gvSetBCls, or gvSend for any other label,
    /// compared case-insensitively. It walks strArr in order and judges only the first column that
    /// exists in that table. It returns false when that value is empty, or zero for full_amt and
    /// discount, and true otherwise. It also returns true when none of the columns exist. For
    /// example, a table with item_no "" returns false and full_amt is never read. The chosen grid
    /// must hold at least one row, because the row is read at index Count - 1.
    /// </summary>
    private bool IsAdd(string lable)
    {
        string[] strArr = new string[] { "cls_no", "item_no", "brand_no", "full_amt", "discount" };

        DataRow dr = null;
        // ToLower makes "gvList", "GVLIST" and "gvlist" all select gvList.
        if (lable.ToLower().Equals("gvlist"))
        {
            dr = this.gvList.DtSource.Rows[this.gvList.DtSource.Rows.Count - 1];
        }
        else if (lable.ToLower().Equals("gvbrand"))
        {
            dr = gvBrand.DtSource.Rows[gvBrand.DtSource.Rows.Count - 1];
        }
        else if (lable.ToLower().Equals("gvsetbcls"))
        {
            dr = gvSetBCls.DtSource.Rows[gvSetBCls.DtSource.Rows.Count - 1];
        }
        else
        {
            // Every label not matched above falls through to gvSend's last row.
            dr = gvSend.DtSource.Rows[gvSend.DtSource.Rows.Count - 1];
        }

        // The order of strArr sets priority. cls_no, item_no and brand_no come before full_amt and
        // discount, so a key column that exists is always the one judged.
        foreach (var item in strArr)
        {
            // IndexOf gives -1 for a missing column, so columns the table does not have are
            // skipped and the loop goes on.
            int clomnindex = dr.Table.Columns.IndexOf(item);
            if (clomnindex >= 0)
            {
                string str = dr[clomnindex].ToString().Trim();
                // full_amt must parse to a non-zero number. A value of 0, or text that TryDec
                // turns into 0, fails. A non-zero value then goes on to the empty check below.
                if (item == "full_amt" && SIString.TryDec(str) == 0)
                {
                    return false;
                }
                else if (item == "full_qty")
                {

                    if (SIString.TryDec(str) == 0)
                    {
                        return false;
                    }
                    break;
                }
                else if (item == "discount")
                {
                    if (SIString.TryDec(str) == 0)
                    {
                        return false;
                    }
                    break;
                }


                // For the key columns and a non-zero full_amt, an empty trimmed string fails.
                // Anything else ends the loop at the break.
                if (string.IsNullOrEmpty(str))
                {
                    return false;
                }
                // The break ends the check after the first column present, so later columns in
                // strArr are never examined.
                break;
            }

        }
        // Reached when no listed column exists or the first one present passed.
        return true;
    }

    #region 删除行

    /// <summary>
    /// Deletes the row whose 1-based number is in hidIsDeleteRow from the grid named by
    /// CommandName, then clears that field. gvList, gvGiftCert, gvSend and gvPubCLS keep at least
    /// one row. Deleting a gvList or gvPubCLS row also removes its dependent rows and reselects the
    /// first row.
    /// </summary>
    protected void btnRowDelete_Click(object sender, EventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "btnRowDelete_Click begin");
            // As in btnRowAdd_Click, the button's CommandName picks which grid is edited.
            Button btn = sender as Button;
            if (btn.CommandName == "gvList")
            {
                // The same DD with A combination that blocks adding also blocks deleting gvList
                // rows.
                if (MasterModel.rule_no == "DD" && MasterModel.range_flag == "A")
                {

                    Alert("全场折扣不能删除行！", this.Page);
                    return;
                }
                if (IsRightToUpdate)
                {

                    // The 1-based number becomes a 0-based index: "3" gives 2. An empty field or
                    // "0" gives -1, which the next check rejects.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    // A one-row gvList is never emptied, whichever row is selected.
                    if (this.gvList.DtSource.Rows.Count == 1)
                    {
                        Alert("最后一行不能刪除!", this.Page);
                        return;
                    }

                    // An index past the end deletes nothing and shows no alert. The PS/PQ barcode
                    // step further down still runs either way.
                    if (this.gvList.DtSource.Rows.Count > rowIndex)
                    {
                        // For these rules, the send or gift rows tied to the deleted detail row
                        // are removed first. This runs before RemoveAt, so the lookup sees the
                        // grid as it was when the row was chosen.
                        if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" ||
                            MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" ||
                            MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
                        {
                            // The untouched 1-based value from hidIsDeleteRow is passed here, not
                            // rowIndex.
                            int rowno = SIString.TryInt(GetGvlistRowID(SIString.TryInt(this.hidIsDeleteRow.Text)));
                            DelDetailSendData(rowno);
                        }
                        // Only after the dependent data is gone is the gvList row removed and the
                        // grid rebound.
                        this.gvList.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvList.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                        // After a delete, the selection is moved to row 1, because the old
                        // selection may have pointed at the removed row or shifted.
                        if (this.gvList.DtSource.Rows.Count > 0)
                        {
                            this.hidtxtSelectsGvlistRowID.Text = "1";
                        }
                        // btnSelectRow_Click is called with null sender and args, so it must not
                        // depend on them. It refreshes the views that follow the selected row.
                        btnSelectRow_Click(null, null);
                    }
                    // For PS with chkPS checked, or PQ with chkPQ checked, the barcode list in
                    // hidrowdata is also pruned, and Gridbatch is rebuilt from it.
                    if ((MasterModel.rule_no == "PS" && chkPS.Checked) || (MasterModel.rule_no == "PQ" && chkPQ.Checked))
                    {
                        // hidrowdata carries a JSON array of barcodemodel items across postbacks,
                        // and it is the source Gridbatch is rebuilt from.
                        List<barcodemodel> list = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);
                        DataTable dtgrid = Gridbatch.DtSource;
                        dtgrid.Clear();
                        // Entries whose trimmed item_no equals hiditemo are removed. For example,
                        // items A, B, B, C with hiditemo "B" become A, C.
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (hiditemo.Text.Trim() == list[i].item_no.Trim())
                            {
                                list.Remove(list[i]);
                                // Stepping i back after Remove makes the next pass look at the
                                // element that slid into the removed slot. Without it, the second
                                // of two adjacent matches would be skipped.
                                i--;
                            }
                        }
                        // The pruned list is written back first, so hidrowdata and the rebuilt
                        // Gridbatch hold the same entries.
                        hidrowdata.Text = JsonConvert.SerializeObject(list);
                        dtgrid = GetBarcodeDataSource(list);
                        Gridbatch.DtSource = dtgrid;
                        Gridbatch.DataTableBing();
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }

            }
            else if (btn.CommandName == "gvBrand")
            {
                if (IsRightToUpdate)
                {
                    // gvBrand has no last-row guard, so this grid can be emptied completely.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    // An index past the end leaves the table and hidIsDeleteRow unchanged.
                    if (this.gvBrand.DtSource.Rows.Count > rowIndex)
                    {
                        this.gvBrand.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvBrand.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }
            }
            else if (btn.CommandName == "gvSetBCls")
            {
                if (IsRightToUpdate)
                {
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    if (this.gvSetBCls.DtSource.Rows.Count > rowIndex)
                    {
                        this.gvSetBCls.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvSetBCls.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }
            }
            else if (btn.CommandName == "gvSend")
            {
                if (IsRightToUpdate)
                {
                    // The "gvSend" command deletes from one of two grids. FT, FH, FC, FP and FD
                    // remove from gvGiftCert, and all other rules remove from gvSend.
                    int rowIndex = SIString.TryInt(hidIsDeleteRow.Text) - 1;
                    //如果选赠品券  买赠  赠券
                    if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" ||
                           MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
                    {
                        // The same hidIsDeleteRow index is applied to gvGiftCert, so the number
                        // must refer to a gvGiftCert row for these rules.
                        if (rowIndex < 0)
                        {
                            Alert("请先选择要删除的行!", this.Page);
                            return;
                        }

                        // gvGiftCert always keeps at least one row.
                        if (this.gvGiftCert.DtSource.Rows.Count == 1)
                        {
                            Alert("最后一行不能刪除!", this.Page);
                            return;
                        }

                        if (this.gvGiftCert.DtSource.Rows.Count > rowIndex)
                        {
                            this.gvGiftCert.DtSource.Rows.RemoveAt(rowIndex);
                            this.gvGiftCert.DataTableBing();
                            this.hidIsDeleteRow.Text = string.Empty;
                        }
                    }
                    else
                    {
                        // For the remaining rules the same checks apply to gvSend, which also
                        // keeps its last row.
                        if (rowIndex < 0)
                        {
                            Alert("请先选择要删除的行!", this.Page);
                            return;
                        }

                        if (this.gvSend.DtSource.Rows.Count == 1)
                        {
                            Alert("最后一行不能刪除!", this.Page);
                            return;
                        }

                        if (this.gvSend.DtSource.Rows.Count > rowIndex)
                        {
                            this.gvSend.DtSource.Rows.RemoveAt(rowIndex);
                            this.gvSend.DataTableBing();
                            this.hidIsDeleteRow.Text = string.Empty;
                        }
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }
            }
            //类别
            else if (btn.CommandName == "gvPubCLS")
            {
                if (IsRightToUpdate)
                {
                    // Same 1-based to 0-based conversion as for gvList: an empty field gives -1
                    // and is rejected.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }
                    // gvPubCLS keeps at least one row, like gvList.
                    if (this.gvPubCLS.DtSource.Rows.Count == 1)
                    {
                        Alert("最后一行不能刪除!", this.Page);
                        return;
                    }

                    if (this.gvPubCLS.DtSource.Rows.Count > rowIndex)
                    {
                        // For range_flag "W", brand rows hang off class rows, so the brand rows
                        // tied to this class row are removed before the class row itself.
                        if (MasterModel.range_flag == "W")
                        {
                            // The id lookup uses the 1-based number while the class row is still
                            // in the table.
                            int rowno = SIString.TryInt(GetGvPubCLSRowID(SIString.TryInt(this.hidIsDeleteRow.Text)));
                            DelgvPubBrandOtherData(rowno);
                            if (this.gvPubCLS.DtSource.Rows.Count > 0)
                            {
                                this.hidtxtSelectsGvlistRowID.Text = "1";
                            }
                        }
                        // The class row is removed after the dependent brand rows, then the grid
                        // is rebound.
                        this.gvPubCLS.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvPubCLS.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                        // btnSelectRow_Click refreshes the selected-row views after a class row is
                        // removed, whatever range_flag is.
                        btnSelectRow_Click(null, null);
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑类别信息！", this.Page);
                    return;
                }

            }
            else if (btn.CommandName == "gvPubBrand")
            {
                if (IsRightToUpdate)
                {
                    // gvPubBrand has no last-row guard and does not cascade to any other grid.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    if (this.gvPubBrand.DtSource.Rows.Count > rowIndex)
                    {
                        this.gvPubBrand.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvPubBrand.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑品牌信息！", this.Page);
                    return;
                }

            }
            //跨店删除
            else if (btn.CommandName == "GR1")
            {
                if (IsRightToUpdate)
                {
                    // GR1 deletes check rights and the index only, with no minimum row count.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    if (this.GR1.DtSource.Rows.Count > rowIndex)
                    {
                        this.GR1.DtSource.Rows.RemoveAt(rowIndex);
                        this.GR1.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑信息！", this.Page);
                    return;
                }

            }
            //跨店批量删除
            else if (btn.CommandName == "Gridbatch")
            {
                if (IsRightToUpdate)
                {
                    // The Gridbatch delete also has to bring the JSON list in hidrowdata back in
                    // line with the grid.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    string item_nos = "";
                    if (this.Gridbatch.DtSource.Rows.Count > rowIndex)
                    {
                        // The deleted row's item_no is read before RemoveAt, because the row
                        // cannot be read once it has been removed.
                        item_nos = this.Gridbatch.DtSource.Rows[rowIndex]["item_no"].ToString();
                        this.Gridbatch.DtSource.Rows.RemoveAt(rowIndex);
                        this.Gridbatch.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }

                    // The rows left in Gridbatch are turned into barcodemodel entries, with
                    // item_barcode stored as rule_val.
                    List<barcodemodel> lists = new List<barcodemodel>();
                    foreach (DataRow dr in Gridbatch.DtSource.Rows)
                    {
                        barcodemodel barcodemodel = new barcodemodel();
                        barcodemodel.item_no = dr["item_no"].ToString();
                        barcodemodel.rule_val = dr["item_barcode"].ToString();
                        item_nos = barcodemodel.item_no;
                        lists.Add(barcodemodel);
                    }

                    // The stored list is filtered by item_nos, and the rebuilt entries are added
                    // back, so hidrowdata ends up matching the grid's current rows for that item.
                    List<barcodemodel> list = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);

                    // As in the gvList path, stepping i back after Remove keeps adjacent matches
                    // from being skipped.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (item_nos.Trim() == list[i].item_no.Trim())
                        {
                            list.Remove(list[i]);
                            i--;
                        }
                    }

                    // AddRange puts the rebuilt entries at the end of the list, so their order in
                    // hidrowdata can differ from the order they had before.
                    list.AddRange(lists);
                    hidrowdata.Text = JsonConvert.SerializeObject(list);


                }
                else
                {
                    Alert("当前状态下不能编辑信息！", this.Page);
                    return;
                }

            }
            //跨店明细删除
            else if (btn.CommandName == "GridMItemList")
            {

                if (IsRightToUpdate)
                {
                    // GridMItemList deletes follow the plain pattern: rights, index and an
                    // in-range check, with no minimum row count.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    if (this.GridMItemList.DtSource.Rows.Count > rowIndex)
                    {
                        this.GridMItemList.DtSource.Rows.RemoveAt(rowIndex);
                        this.GridMItemList.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑信息！", this.Page);
                    return;
                }

            }
            //商品
            else if (btn.CommandName == "gvItem")
            {
                if (IsRightToUpdate)
                {
                    // gvItem can be emptied here, even though adding a gvItem row needs an
                    // existing one.
                    int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                    if (rowIndex < 0)
                    {
                        Alert("请先选择要删除的行!", this.Page);
                        return;
                    }

                    if (this.gvItem.DtSource.Rows.Count > rowIndex)
                    {
                        this.gvItem.DtSource.Rows.RemoveAt(rowIndex);
                        this.gvItem.DataTableBing();
                        this.hidIsDeleteRow.Text = string.Empty;
                    }
                }
                else
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }

            }
            else if (btn.CommandName == "ExcludeItem")
            {
                // ExcludeItem deletes check only the index, not IsRightToUpdate, and the handler
                // has no alert for an index past the end.
                int rowIndex = SIString.TryInt(this.hidIsDeleteRow.Text) - 1;
                if (rowIndex < 0)
                {
                    Alert("请先选择要删除的行!", this.Page);
                    return;
                }

                if (this.GridExcludeItem.DtSource.Rows.Count > rowIndex)
                {
                    this.GridExcludeItem.DtSource.Rows.RemoveAt(rowIndex);
                    this.GridExcludeItem.DataTableBing();
                    this.hidIsDeleteRow.Text = string.Empty;
                }
            }

        }
        catch (Exception ex)
        {
            string s = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", s);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "btnRowDelete_Click end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    /// <summary>
    /// Reads the current rule and range and shows or hides the brand, class and item table rows by
    /// adding or removing the display:none style. It resets the class and brand data through
    /// ResetPubCLSBrand and then copies rule and range into MasterModel for the row handlers to
    /// use.
    /// </summary>
    protected void hidBtnPubCLSBrand_Click(object sender, EventArgs e)
    {

        // Rule and range are read fresh through GetCurRule and GetCurRange. They are not taken
        // from MasterModel, which is overwritten with these values at the end.
        string rule_no = GetCurRule();

        string range_flag = GetCurRange();
        // FF with range "I" shows only the item section. FF with any other range falls to the
        // final else.
        if (rule_no == "FF" && range_flag == "I")
        {
            // With a blank txtPlanNo, gvItem gets a fresh, empty three-column table, and the
            // existing data is dropped.
            if (string.IsNullOrEmpty(txtPlanNo.Text.Trim()))
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("row_number"));
                dt.Columns.Add(new DataColumn("item_no"));
                dt.Columns.Add(new DataColumn("item_name"));
                // PageSize is set to 1 together with the empty table, in both places that reset
                // gvItem.
                gvItem.PageSize = 1;
                gvItem.DtSource = dt;
                gvItem.DataTableBing();
            }
            // Adding display:none hides a row, and removing the display style lets it show again,
            // so each call leaves exactly the chosen sections visible.
            trBrand.Style.Add("display", "none");
            trCls.Style.Add("display", "none");
            trItem.Style.Remove("display");
        }
        else if (rule_no == "FO")
        {
            // For FO with a blank plan number, gvItem is replaced and the class and brand grids
            // are also emptied through ResetEmptyData.
            if (string.IsNullOrEmpty(txtPlanNo.Text.Trim()))
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("row_number"));
                dt.Columns.Add(new DataColumn("item_no"));
                dt.Columns.Add(new DataColumn("item_name"));
                gvItem.PageSize = 1;
                gvItem.DtSource = dt;
                gvItem.DataTableBing();

                // Only the FO path resets gvPubBrand and gvPubCLS here. The FF path leaves them as
                // they are.
                gvPubBrand.ResetEmptyData();
                gvPubCLS.ResetEmptyData();
            }

            if (range_flag == "I")
            {
                trBrand.Style.Add("display", "none");
                trCls.Style.Add("display", "none");
                trItem.Style.Remove("display");
            }
            // Each range check is a separate if, but the range values are distinct, so at most one
            // of them applies.
            if (range_flag == "C")
            {
                trBrand.Style.Add("display", "none");
                trCls.Style.Remove("display");
                trItem.Style.Add("display", "none");
            }
            // Range B shows only the brand row.
            if (range_flag == "B")
            {
                trBrand.Style.Remove("display");
                trCls.Style.Add("display", "none");
                trItem.Style.Add("display", "none");
            }
            // W and O show both class and brand, matching the W branches in the row handlers,
            // where brand rows depend on a selected class row.
            if (range_flag == "W" || range_flag == "O")
            {
                trBrand.Style.Remove("display");
                trCls.Style.Remove("display");
                trItem.Style.Add("display", "none");
            }
        }
        else
        {
            // Every other rule shows class and brand and hides items, whatever the range.
            trBrand.Style.Remove("display");
            trCls.Style.Remove("display");
            trItem.Style.Add("display", "none");
        }

        // ResetPubCLSBrand gets the new rule and range as arguments. It runs while MasterModel
        // still holds the previous values, which are replaced just after.
        ResetPubCLSBrand(string.Empty, rule_no, range_flag);
        // From here on, the row add and delete handlers see this rule and range in MasterModel.
        MasterModel.rule_no = rule_no;
        MasterModel.range_flag = range_flag;
        // hidisCls is set to "1" and hidCurrentPage to "3". These hidden text boxes post back with
        // the page, so the values are there on the next request.
        hidisCls.Text = "1";
        this.hidCurrentPage.Text = "3";
    }
}
