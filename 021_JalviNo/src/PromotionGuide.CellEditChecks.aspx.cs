/*
 * Validates and formats single cell edits in the promotion detail grid (gvList), and reloads the
 * dependent sub-grids when a different detail row is selected. GridCellEdit reformats numeric text
 * first and then runs per-column checks whose limits depend on MasterModel.rule_no and
 * MasterModel.range_flag. It shows an alert and returns false to reject an edit, and true
 * otherwise. Its duplicate-threshold checks call GetSameItem or GetSameItemTwo, which scan every
 * row of gvList.DtSource. SetColNumber and SetColNumberOther reset a row's numeric columns to
 * formatted zeros or to empty strings. btnSelectRow_Click calls a SetDetail/SetPub method on the
 * current sub-grid before replacing that grid's rows with those for the newly selected row id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using EVMETOR.Common.Common;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 单元格编辑
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public bool GridCellEdit(GridViewCellEventArgs e)
    {
        // The try/finally writes the end marker and separator on every exit, including each early
        // return false. The catch logs the exception and rethrows it.
        try
        {
            LogHelper.WriteLog("Promotion", "GridCellEdit begin");
            // The lowercased name is used only for the substring tests in the format region. Every
            // later check compares e.ColumnName exactly and case-sensitively, so it fires only for
            // lowercase names such as "full_amt".
            string columnName = e.ColumnName.ToLower();

            #region 设置数值格式
            // Substring matching reformats any column whose name contains qty, amt or price, for
            // example full_qty, reduce_amt or spec_price. Tests run in the order qty, amt, price,
            // so a name containing both "qty" and "amt" gets NumberFormat.
            if (columnName.Contains("qty") || columnName.Contains("amt") || columnName.Contains("price"))
            {
                // The parsed value is written back as a formatted string, so each later check in
                // this method re-parses the reformatted cell and not the raw input.
                decimal value = SIString.TryDec(e.CurrentRow[e.ColumnName]);

                if (columnName.Contains("qty")) // 数量
                {
                    e.CurrentRow[e.ColumnName] = value.ToString(GVar.NumberFormat);
                }
                else if (columnName.Contains("amt"))  // 金额
                {
                    e.CurrentRow[e.ColumnName] = value.ToString(GVar.AmountFormat);
                }
                else if (columnName.Contains("price")) // 单价
                {
                    e.CurrentRow[e.ColumnName] = value.ToString(GVar.PriceFormat);
                }
            }

            //商品打折
            if (e.ColumnName == "discount" && e.CurrentRow["discount"].ToString().Trim() != "")
            {
                decimal value = SIString.TryDec(e.CurrentRow["discount"]);
                //只允许输入0-1之间的值
                if (value < 0 || value > 1)
                {
                    // Writing 1.00 before returning false leaves an in-range value in the row even
                    // though the edit is rejected.
                    e.CurrentRow["discount"] = 1.00;
                    Alert(disBetweenZeroAndOneAlert, Page);
                    return false;
                }
            }
            #endregion

            #region 买满金额
            // A non-positive full_amt is rejected without an alert. Under rule codes FS and FR it
            // must also be strictly greater than send_amt and reduce_amt when gvList has those
            // columns: full_amt 100 with reduce_amt 100 is rejected, and with reduce_amt 99 it
            // passes.
            if (e.ColumnName == "full_amt")  // 买满金额
            {
                decimal full_amt_ = SIString.TryDec(e.CurrentRow["full_amt"]);
                if (full_amt_ <= 0)
                {
                    return false;
                }

                if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR")
                {
                    // The comparison is skipped when gvList.GetColumn finds no send_amt column, so
                    // rule setups without that column only get the positive check.
                    if (gvList.GetColumn("send_amt") != null)
                    {
                        decimal send_amt = SIString.TryDec(e.CurrentRow["send_amt"]);
                        if (send_amt >= full_amt_)
                        {
                            Alert("买满金额不能小于减少金额！", Page);
                            return false;
                        }
                    }

                    if (gvList.GetColumn("reduce_amt") != null)
                    {
                        decimal reduce_amt_ = SIString.TryDec(e.CurrentRow["reduce_amt"]);
                        if (reduce_amt_ >= full_amt_)
                        {
                            Alert("买满金额不能小于减少金额！", Page);
                            return false;
                        }
                    }
                }
            }
            #endregion

            #region 买满数量
            // The minimum full_qty depends on the rule code: MP, FA and FB need at least 2, and
            // FC, FD and FP need at least 1, each tested only for non-zero values. Under MP, 1.5
            // gets the "not less than 2" alert and is rejected.
            if (e.ColumnName == "full_qty")  // 买满商品数量
            {
                if (MasterModel.rule_no == "MP" || MasterModel.rule_no == "FA" || MasterModel.rule_no == "FB")
                {
                    if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                    {
                        decimal full_qty_ = SIString.TryDec(e.CurrentRow["full_qty"]);
                        if (full_qty_ < 2)
                        {
                            Alert("买满数量不能小于2！", Page);
                            return false;
                        }
                    }
                }
                else if (MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD" || MasterModel.rule_no == "FP")
                {
                    if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                    {
                        decimal full_qty_ = SIString.TryDec(e.CurrentRow["full_qty"]);
                        if (full_qty_ < 1)
                        {
                            Alert("买满数量不能小于1！", Page);
                            return false;
                        }
                    }
                }

                // This runs for every rule code and catches the zero that the branches above skip.
                // A full_qty of 0 or below is always rejected, without an alert.
                decimal qty = SIString.TryDec(e.CurrentRow["full_qty"]);
                if (qty <= 0)
                {
                    return false;  // 买满数量不能为0或负数，全不允许
                }
            }
            #endregion

            #region 减少金额
            // send_amt rejects negatives with an alert, while zero passes. Under FS and FR it is
            // rejected only when full_amt is strictly smaller, for example send_amt 120 against
            // full_amt 100.
            if (e.ColumnName == "send_amt")  // 减少金额
            {
                decimal send_amt = SIString.TryDec(e.CurrentRow["send_amt"]);
                if (send_amt < 0)
                {
                    Alert("减少金额不能小于等于0！", Page);
                    return false;
                }

                if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR")
                {
                    if (gvList.GetColumn("full_amt") != null)
                    {
                        decimal full_amt_ = SIString.TryDec(e.CurrentRow["full_amt"]);
                        if (full_amt_ < send_amt)
                        {
                            Alert("减少金额不能大于买满金额！", Page);
                            return false;
                        }
                    }
                }
            }
            #endregion

            #region 增加金额
            // add_amt rejects negative values without an alert; zero and positive values pass.
            if (e.ColumnName == "add_amt")  // 增加金额
            {
                decimal add_amt = SIString.TryDec(e.CurrentRow["add_amt"]);
                if (add_amt < 0)
                {
                    return false;
                }
            }
            #endregion

            #region 减少金额
            // reduce_amt rejects negatives with an alert. Under FS and FR, full_amt must be
            // strictly greater: reduce_amt 50 with full_amt 50 is rejected, and with full_amt 60
            // it passes.
            if (e.ColumnName == "reduce_amt")  // 减少金额
            {
                decimal reduce_amt_ = SIString.TryDec(e.CurrentRow["reduce_amt"]);
                if (reduce_amt_ < 0)
                {
                    Alert("减少金额不能小于等于0！", Page);
                    return false;
                }
                if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR")
                {
                    if (gvList.GetColumn("full_amt") != null)
                    {
                        decimal full_amt_ = SIString.TryDec(e.CurrentRow["full_amt"]);
                        if (full_amt_ <= reduce_amt_)
                        {
                            Alert("减少金额不能大于买满金额！", Page);
                            return false;
                        }
                    }
                }
            }
            #endregion

            #region 特价金额
            // The sign check applies only when the rule is not PG and the value differs from
            // e.OldValue. With rdoP and rdoPE both checked, 0 is allowed and only negatives are
            // rejected; otherwise 0 is rejected too. An unchanged value skips the sign check but
            // is still compared and colored below.
            if (e.ColumnName == "spec_price")  // 特价金额
            {
                decimal spec_price_ = SIString.TryDec(e.CurrentRow["spec_price"]);
                decimal oldspec_price_ = SIString.TryDec(e.OldValue);
                if (rdoP.Checked && rdoPE.Checked) //特价变对不允许设置负数
                {
                    if (MasterModel.rule_no != "PG" && oldspec_price_ != spec_price_ && spec_price_ < 0)
                    {
                        Alert("特价金额不能小于0！", Page);
                        return false;
                    }
                }
                else
                {
                    if (MasterModel.rule_no != "PG" && oldspec_price_ != spec_price_ && spec_price_ <= 0)
                    {
                        Alert("特价金额不能小于等于0！", Page);
                        return false;
                    }
                }

                // Both flags start false and are set only when the matching column exists. The
                // colors below are therefore recomputed on every spec_price edit, so a corrected
                // price turns the cells white again.
                bool check_sale_vari = false, check_in_vari = false;

                // These grid indexes are used only to color the retail and cost cells; -1 means
                // that cell's coloring is skipped.
                int indexSaleColumn = gvList.GetColIndex("sale_price"); //零售价列索引
                int indexInColumn = gvList.GetColIndex("in_price"); //进价列索引
                //特价和零售价比较
                if (gvList.DtSource.Columns.Contains("sale_price"))
                {
                    decimal value = SIString.TryDec(e.CurrentRow["sale_price"]);
                    // A special price above retail only alerts and highlights; the edit is not
                    // rejected. For example, spec 12 against sale 10 alerts, marks the flag and
                    // still reaches return true.
                    if (spec_price_ > value)
                    {
                        check_sale_vari = true;
                        Alert("商品[" + e.CurrentRow["item_no"] + "]" + e.CurrentRow["item_name"] + " 特价金额大于零售金额！", Page);
                    }
                    check_sale_vari = spec_price_ > value;
                }

                //特价和进价金额比较
                if (gvList.DtSource.Columns.Contains("in_price"))
                {
                    decimal cell_inp_price = SIString.TryDec(e.CurrentRow["in_price"]);

                    // The tooltip is always rewritten, so an empty string clears an earlier
                    // warning once the price is no longer below cost. For example, spec 8 against
                    // in_price 9 sets the tooltip and the flag.
                    string tooltip = spec_price_ < cell_inp_price ? "特价金额低于进价金额" : "";
                    gvList.Rows[e.RowIndex].Cells[e.ColumnIndex].Attributes.Add("title", tooltip);
                    check_in_vari = spec_price_ < cell_inp_price;
                }
                // The edited cell is red when either comparison failed. For spec 12, sale 10 and
                // in 9, the spec and sale cells turn red and the in_price cell turns white.
                gvList.Rows[e.RowIndex].Cells[e.ColumnIndex].BackColor = check_sale_vari ||
                                                                                     check_in_vari
                    ? Color.Red
                    : Color.White;
                if (indexSaleColumn != -1)
                {
                    gvList.Rows[e.RowIndex].Cells[indexSaleColumn].BackColor = check_sale_vari
                        ? Color.Red
                        : Color.White;
                }
                if (indexInColumn != -1)
                {
                    gvList.Rows[e.RowIndex].Cells[indexInColumn].BackColor = check_in_vari
                        ? Color.Red
                        : Color.White;
                }
            }
            #endregion

            #region 每单限量
            // A negative limit_qty only raises an alert. There is no return false here, so the
            // edit falls through and is accepted; the message describes 0 as no limit.
            if (e.ColumnName == "limit_qty")  // 每单限量
            {
                decimal qty = SIString.TryDec(e.CurrentRow["limit_qty"]);
                if (qty < 0)
                {
                    Alert("每单限量不能小于0！等于0为不限制！", Page);
                }
            }
            #endregion

            #region  抵扣积分
            // vip_num must be strictly positive; 0 and negatives are rejected with an alert.
            if (e.ColumnName == "vip_num")  // 抵扣积分
            {
                decimal vip_num_ = SIString.TryDec(e.CurrentRow["vip_num"]);
                if (vip_num_ <= 0)
                {
                    Alert("抵扣积分不能小于等于0！", Page);
                    return false;
                }
            }
            #endregion

            #region 组号
            // A blank group number passes. A non-blank one must convert with Convert.ToInt32: "12"
            // passes, while "1.5" or "A1" raises FormatException and an out-of-range value raises
            // OverflowException. Both exceptions are caught here and turned into a rejection.
            if (e.ColumnName == "group_no")
            {
                string cell_group_no = SIString.TryStr(e.CurrentRow["group_no"].ToString().Trim());
                if (!string.IsNullOrEmpty(cell_group_no))
                {
                    try
                    {
                        Convert.ToInt32(cell_group_no);
                    }
                    catch (Exception)
                    {
                        Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]) + "]行组号只能输入数字！", Page);
                        return false;
                    }
                }
            }
            #endregion

            #region 赠送数量
            // Only rule MP limits send_qty, and only when gvList has a full_qty column. Equal
            // values pass, while full_qty 3 with send_qty 4 is rejected.
            if (e.ColumnName == "send_qty")
            {
                decimal send_qty_ = SIString.TryDec(e.CurrentRow["send_qty"]);
                if (MasterModel.rule_no == "MP")
                {
                    if (gvList.GetColumn("full_qty") != null)
                    {
                        decimal full_qty_ = SIString.TryDec(e.CurrentRow["full_qty"]);
                        if (full_qty_ < send_qty_)
                        {
                            Alert("赠送数量不能大于买满数量！", Page);
                            return false;
                        }
                    }
                }
            }
            #endregion

            #region 買滿金額及買滿數量不能存在多個相同
            if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "DA" || MasterModel.rule_no == "DQ" || MasterModel.rule_no == "MS" || MasterModel.rule_no == "MP" || MasterModel.rule_no == "FA" || MasterModel.rule_no == "FB" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
            {
                if (MasterModel.range_flag == "I") //范围单品类
                {
                    if (gvList.DtSource.Columns.Contains("full_amt"))  //满足金额
                    {
                        // A zero threshold skips the duplicate test, so several rows still at 0
                        // are not reported against each other.
                        if (SIString.TryDec(e.CurrentRow["full_amt"]) != 0)
                        {
                            if (MasterModel.rule_no == "FI")
                            {
                                // Under FI, two rows for the same item_no with full_amt 100 and
                                // add_amt 5 are a duplicate. Rows with 100/5 and 100/8 pass,
                                // because both columns must match.
                                if (GetSameItemTwo(gvList.DtSource, SIString.TryStr(e.CurrentRow["item_no"]).Trim(), "item_no", SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt", SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]买满金额，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                // Rules other than FI compare full_amt alone, so two rows of one
                                // item that both have full_amt 100 are rejected whatever their
                                // add_amt.
                                if (GetSameItem(gvList.DtSource, SIString.TryStr(e.CurrentRow["item_no"]).Trim(), "item_no", SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt"))
                                {
                                    Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]买满金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                        }
                    }

                    if (gvList.DtSource.Columns.Contains("full_qty"))  //满足数量
                    {
                        if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                        {
                            // FN and FP test full_qty together with add_amt; the remaining listed
                            // rules test full_qty alone in the else branch.
                            if (MasterModel.rule_no == "FN" || MasterModel.rule_no == "FP")
                            {
                                if (GetSameItemTwo(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["item_no"]).Trim(), "item_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty",
                                    SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("商品[" + SIString.TryStr(e.CurrentRow["item_no"]).Trim() + "]买满数量，增加金额不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["item_no"]).Trim(), "item_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty"))
                                {
                                    Alert("商品[" + SIString.TryStr(e.CurrentRow["item_name"]).Trim() + "]买满数量不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                        }
                    }
                }
                else if (MasterModel.range_flag == "B") //范围品牌
                {
                    // The brand scope repeats the item logic with brand_no as the grouping key.
                    // The alert text shows brand_no or brand_name depending on the branch.
                    if (gvList.DtSource.Columns.Contains("full_amt"))  //满足金额
                    {
                        if (SIString.TryDec(e.CurrentRow["full_amt"]) != 0)
                        {
                            if (MasterModel.rule_no == "FI")
                            {
                                if (GetSameItemTwo(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["brand_no"]).Trim(), "brand_no",
                                    SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt",
                                    SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("品牌[" + SIString.TryStr(e.CurrentRow["brand_no"]).Trim() + "]买满金额，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["brand_no"]).Trim(), "brand_no",
                                    SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt"))
                                {
                                    Alert("品牌[" + SIString.TryStr(e.CurrentRow["brand_name"]).Trim() + "]买满金额不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                        }
                    }

                    if (gvList.DtSource.Columns.Contains("full_qty"))  //满足数量
                    {
                        if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                        {
                            if (MasterModel.rule_no == "FN" || MasterModel.rule_no == "FP")
                            {
                                if (GetSameItemTwo(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["brand_no"]).Trim(), "brand_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty",
                                    SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("品牌[" + SIString.TryStr(e.CurrentRow["brand_no"]).Trim() + "]买满数量，增加金额不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["brand_no"]).Trim(), "brand_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty"))
                                {
                                    Alert("品牌[" + SIString.TryStr(e.CurrentRow["brand_name"]).Trim() + "]买满数量不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                        }
                    }
                }
                else if (MasterModel.range_flag == "C") //范围商品类别
                {
                    // The category scope groups rows by cls_no and names the category by cls_name
                    // in every alert.
                    if (gvList.DtSource.Columns.Contains("full_amt"))  //满足金额
                    {
                        if (SIString.TryDec(e.CurrentRow["full_amt"]) != 0)
                        {
                            if (MasterModel.rule_no == "FI")
                            {
                                if (GetSameItemTwo(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["cls_no"]).Trim(), "cls_no",
                                    SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt",
                                    SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("类别[" + SIString.TryStr(e.CurrentRow["cls_name"]).Trim() + "]买满金额，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["cls_no"]).Trim(), "cls_no",
                                    SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt"))
                                {
                                    Alert("类别[" + SIString.TryStr(e.CurrentRow["cls_name"]).Trim() + "]买满金额不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                        }
                    }

                    if (gvList.DtSource.Columns.Contains("full_qty"))  //满足数量
                    {
                        if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                        {
                            if (MasterModel.rule_no == "FN" || MasterModel.rule_no == "FP")
                            {
                                if (GetSameItemTwo(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["cls_no"]).Trim(), "cls_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty",
                                    SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("类别[" + SIString.TryStr(e.CurrentRow["cls_name"]).Trim() + "]买满数量，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource,
                                    SIString.TryStr(e.CurrentRow["cls_no"]).Trim(), "cls_no",
                                    SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty"))
                                {
                                    Alert("类别[" + SIString.TryStr(e.CurrentRow["cls_name"]).Trim() + "]买满数量不能存在多个相同！",
                                        Page);
                                    return false;
                                }
                            }
                        }
                    }
                }
                else if (MasterModel.range_flag != "W" && MasterModel.range_flag != "O")  //范围全场
                {
                    if (gvList.DtSource.Columns.Contains("full_amt"))  //满足金额
                    {
                        if (SIString.TryDec(e.CurrentRow["full_amt"]) != 0)
                        {
                            if (MasterModel.rule_no == "FI")
                            {
                                // Passing an empty grouping column name makes GetSameItemTwo count
                                // matches over every row of the table.
                                if (GetSameItemTwo(gvList.DtSource, "", "", SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt", SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("全场买满金额，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource, "", "", SIString.TryDec(e.CurrentRow["full_amt"]), "full_amt"))
                                {
                                    Alert("全场买满金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                        }
                    }

                    if (gvList.DtSource.Columns.Contains("full_qty"))  //满足数量
                    {
                        if (SIString.TryDec(e.CurrentRow["full_qty"]) != 0)
                        {
                            if (MasterModel.rule_no == "FN" || MasterModel.rule_no == "FP")
                            {
                                if (GetSameItemTwo(gvList.DtSource, "", "", SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty", SIString.TryDec(e.CurrentRow["add_amt"]), "add_amt"))
                                {
                                    Alert("全场买满数量，增加金额不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                            else
                            {
                                if (GetSameItem(gvList.DtSource, "", "", SIString.TryDec(e.CurrentRow["full_qty"]), "full_qty"))
                                {
                                    Alert("全场买满数量不能存在多个相同！", Page);
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
        catch (Exception ex)
        {
            // The exception is serialized with Newtonsoft.Json for the log. The bare throw keeps
            // the original stack trace for the caller.
            string exLog = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", exLog);
            throw;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GridCellEdit end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        // Reached only when no check returned false, including edits to columns that none of the
        // regions handle.
        return true;
    }

    /// <summary>
    /// 验证指定列是否存在相同的数值
    /// </summary>
    /// <param name="dt">数据集</param>
    /// <param name="itemNo">商品编码</param>
    /// <param name="itemColName">判定商品的列名</param>
    /// <param name="amt">用于对比的数值</param>
    /// <param name="amtColName">用于对比的列名</param>
    /// <returns></returns>
    public bool GetSameItem(DataTable dt, string itemNo, string itemColName, decimal amt, string amtColName)
    {
        // The method counts in-scope rows whose amtColName value equals amt, and returns true as
        // soon as the count reaches 2. An empty itemColName puts every row in scope; otherwise
        // rows match on trimmed string equality of the grouping column.
        int nSameCount = 0;
        foreach (DataRow row in dt.Rows)
        {
            if (itemColName == string.Empty || SIString.TryStr(row[itemColName]).Trim() == SIString.TryStr(itemNo).Trim())
            {
                // Parsed values are compared as decimals, and decimal equality is numeric, so 100
                // and 100.00 match once parsed.
                if (SIString.TryDec(row[amtColName]) == amt)
                {
                    nSameCount++;
                }
                // Stopping at two means a single matching row is never a duplicate. If the table
                // contains the edited row, that row is one of the two.
                if (nSameCount >= 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 验证指定列是否存在相同的数值
    /// </summary>
    /// <param name="dt">数据集</param>
    /// <param name="itemNo">商品编码</param>
    /// <param name="itemColName">判定商品的列名</param>
    /// <param name="amt">用于对比的数值</param>
    /// <param name="amtColName">用于对比的列名</param>
    /// <param name="amtOne">用于对比的数值</param>
    /// <param name="amtColNameOne">用于对比的列名</param>
    /// <returns></returns>
    public bool GetSameItemTwo(DataTable dt, string itemNo, string itemColName, decimal amt, string amtColName, decimal amtOne, string amtColNameOne)
    {
        // This works like GetSameItem, except a row counts only when both amtColName equals amt
        // and amtColNameOne equals amtOne.
        int nSameCount = 0;
        foreach (DataRow row in dt.Rows)
        {
            if (itemColName == string.Empty || SIString.TryStr(row[itemColName]).Trim() == SIString.TryStr(itemNo).Trim())
            {
                if (SIString.TryDec(row[amtColName]) == amt && SIString.TryDec(row[amtColNameOne]) == amtOne)
                {
                    nSameCount++;
                }
                // The method returns true on the second matching row in scope and false after a
                // full scan with fewer matches, including for an empty table.
                if (nSameCount >= 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 设置列的数据格式
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public DataRow SetColNumber(DataRow row)
    {
        // The substring tests run in the order amt, qty, price, num. limit_amt and pay_amt get
        // AmountFormat, full_qty and qty get NumberFormat, and vip_num reaches the num branch and
        // also gets AmountFormat. The row is changed in place and returned.
        List<string> cols = new List<string>() { "full_amt", "full_qty", "send_amt", "reduce_amt", "spec_price", "add_amt", "pay_amt", "limit_qty", "limit_amt", "vip_num", "qty" };
        foreach (string col in cols)
        {
            if (row.Table.Columns.Contains(col))
            {
                if (col.Contains("amt"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
                else if (col.Contains("qty"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.NumberFormat);
                }
                else if (col.Contains("price"))
                {
                    // spec_price is zero-filled only when empty, so an existing special price
                    // survives; every other listed column is overwritten with a formatted zero.
                    if (col.Equals("spec_price"))
                    {
                        if (string.IsNullOrEmpty(row[col].ToString()))
                        {
                            row[col] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                        }
                    }
                    else
                    {
                        row[col] = Convert.ToDecimal(0).ToString(GVar.PriceFormat);
                    }

                }
                else if (col.Contains("num"))
                {
                    row[col] = Convert.ToDecimal(0).ToString(GVar.AmountFormat);
                }
            }
            //商品打折
            if (row.Table.Columns.Contains("discount"))
            {
                int idisIndex = row.Table.Columns.IndexOf("discount");
                if (SIString.TryDec(row.ItemArray[idisIndex]) > 0)
                {
                    row["discount"] = row.ItemArray[idisIndex];
                }
                else
                {
                    row["discount"] = "1.00";
                }

            }

        }
        return row;
    }

    /// <summary>
    /// 格式化行数据
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    public DataRow SetColNumberOther(DataRow row)
    {
        // This follows the same column list and branch order as SetColNumber but writes empty
        // strings instead of formatted zeros. A non-empty spec_price is still kept, and discount
        // is always cleared.
        List<string> cols = new List<string>() { "full_amt", "full_qty", "send_amt", "reduce_amt", "spec_price", "add_amt", "pay_amt", "limit_qty", "limit_amt", "vip_num", "qty" };
        foreach (string col in cols)
        {
            if (row.Table.Columns.Contains(col))
            {
                if (col.Contains("amt"))
                {
                    row[col] = "";
                }
                else if (col.Contains("qty"))
                {
                    row[col] = "";
                }
                else if (col.Contains("price"))
                {
                    if (col.Equals("spec_price"))
                    {
                        if (string.IsNullOrEmpty(row[col].ToString()))
                        {
                            row[col] = "";
                        }
                    }
                    else
                    {
                        row[col] = "";
                    }

                }
                else if (col.Contains("num"))
                {
                    row[col] = "";
                }
            }
            //商品打折
            if (row.Table.Columns.Contains("discount"))
            {
                row["discount"] = "";
            }

        }
        return row;
    }

    /// <summary>
    /// The method scans the direct child controls of rdoDD's parent for a checked RadioButton whose
    /// GroupName is "RANGE", compared in upper case, and returns that button's ToolTip as the range
    /// code. It returns "A" when none is checked.
    /// </summary>
    private string GetCurRange()
    {
        string range = string.Empty;

        Control cp = rdoDD.Parent;
        foreach (Control c in cp.Controls)
        {
            if (c is RadioButton)
            {
                RadioButton r = c as RadioButton;
                if (r.GroupName.ToUpper() == "RANGE" && r.Checked)
                {
                    return r.ToolTip;
                }
            }
        }

        return "A"; // 全场
    }

    /// <summary>
    /// This uses the same scan as GetCurRange, for the "PROMOTE" group. It returns the checked
    /// button's ToolTip, or "DD" when none is checked.
    /// </summary>
    private string GetCurRule()
    {
        string ret = string.Empty;

        Control cp = rdoDD.Parent;
        foreach (Control c in cp.Controls)
        {
            if (c is RadioButton)
            {
                RadioButton r = c as RadioButton;
                if (r.GroupName.ToUpper() == "PROMOTE" && r.Checked)
                {
                    return r.ToolTip;
                }
            }
        }

        return "DD";
    }

    /// <summary>
    /// The rule-code sets in the first three blocks do not overlap, so at most one of them runs.
    /// The range_flag W block is independent of them and can run as well.
    /// </summary>
    protected void btnSelectRow_Click(object sender, EventArgs e)
    {
        try
        {
            LogHelper.WriteLog("Promotion", "btnSelectRow_Click begin");
            //特价及抵用
            if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
            {
                // The sub-grid reload happens only when hidCurrentPage holds "2"; on other pages
                // these rule codes do nothing here.
                if (hidCurrentPage.Text == "2")
                {
                    if (gvList.DtSource != null)
                    {
                        // SetDetailSendData runs before gvGiftCert is replaced, so it still sees
                        // the previously selected row's gift rows. It is skipped when gvGiftCert
                        // has no rows.
                        if (gvGiftCert.DtSource.Rows.Count > 0)
                        {
                            SetDetailSendData();
                        }
                        string hidrow = hidtxtSelectsGvlistRowID.Text;
                        // The hidden row id is 1-based, which is why SelectedIndex is set to
                        // selectedRowId - 1. A value that is not a number parses to 0 and gives index
                        // -1, which clears the selection.
                        int selectedRowId = SIString.TryInt(hidrow);

                        // When GetDetailSendCertData yields null or no rows for this id, the grid
                        // is left holding exactly one blank row instead of the previous row's
                        // data.
                        DataTable dt = GetDetailSendCertData(gvGiftCertOther.DtSource, selectedRowId);
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            // Clear followed by NewRow keeps the existing column schema while
                            // emptying the data.
                            gvGiftCert.DtSource.Clear();
                            gvGiftCert.DtSource.Rows.Add(gvGiftCert.DtSource.NewRow());
                        }
                        else
                        {
                            gvGiftCert.DtSource = dt;
                        }
                        // DataTableBing is called after DtSource changes so the grid shows the new
                        // rows.
                        gvGiftCert.DataTableBing();

                        gvList.SelectedIndex = selectedRowId - 1;
                    }
                }
            }
            //买赠及打包
            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FK")
            {
                // This is the same save-then-load sequence as above, using gvSend and the rows
                // kept in gvSendOther.
                if (hidCurrentPage.Text == "2")
                {
                    if (gvList.DtSource != null)
                    {
                        if (gvSend.DtSource.Rows.Count > 0)
                        {
                            SetDetailSendData();
                        }
                        string hidrow = hidtxtSelectsGvlistRowID.Text;
                        int selectedRowId = SIString.TryInt(hidrow);

                        // GetDetailSendData receives the 1-based id directly; only the gvList
                        // selection below subtracts one.
                        DataTable dt = GetDetailSendData(gvSendOther.DtSource, selectedRowId);
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            gvSend.DtSource.Clear();
                            gvSend.DtSource.Rows.Add(gvSend.DtSource.NewRow());
                        }
                        else
                        {
                            gvSend.DtSource = dt;
                        }
                        gvSend.DataTableBing();

                        gvList.SelectedIndex = selectedRowId - 1;
                    }
                }
            }
            // Rule FF follows the same gvSend save-then-load path as the block above.
            if (MasterModel.rule_no == "FF")  //展厅特价那里可以维护买满重复金额,将明细送的换购商品重新维护一下      
            {
                if (hidCurrentPage.Text == "2")
                {
                    if (gvList.DtSource != null)
                    {
                        if (gvSend.DtSource.Rows.Count > 0)
                        {
                            SetDetailSendData();
                        }
                        string hidrow = hidtxtSelectsGvlistRowID.Text;
                        int selectedRowId = SIString.TryInt(hidrow);

                        DataTable dt = GetDetailSendData(gvSendOther.DtSource, selectedRowId);
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            gvSend.DtSource.Clear();
                            gvSend.DtSource.Rows.Add(gvSend.DtSource.NewRow());
                        }
                        else
                        {
                            gvSend.DtSource = dt;
                        }
                        gvSend.DataTableBing();

                        gvList.SelectedIndex = selectedRowId - 1;
                    }
                }
            }
            // For range W, page "3" reloads the brand list for the selected category row. On other
            // pages, the listed rule codes, MD on page "0" and FM do nothing, and every remaining
            // case reloads gvBrand.
            if (MasterModel.range_flag == "W")
            {
                if (hidCurrentPage.Text == "3")
                {
                    // The null check is on gvPubCLS, but the rows that are saved and reloaded
                    // belong to gvPubBrand and gvPubBrandOther.
                    if (gvPubCLS.DtSource != null)
                    {
                        if (gvPubBrand.DtSource.Rows.Count > 0)
                        {
                            SetPubBrandOtherData();
                        }

                        string hidrow = hidtxtSelectsGvlistRowID.Text;
                        int selectedRowId = SIString.TryInt(hidrow);

                        // The selected row id chooses which kept brand rows from gvPubBrandOther
                        // are loaded. Unlike the page "2" branches, gvList.SelectedIndex is not
                        // changed here.
                        DataTable dt = GetPubBrandData(gvPubBrandOther.DtSource, selectedRowId);
                        //进入相同的类别，以前保留的类别信息显示出来
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            gvPubBrand.DtSource.Clear();
                            gvPubBrand.DtSource.Rows.Add(gvPubBrand.DtSource.NewRow());
                        }
                        else
                        {
                            gvPubBrand.DtSource = dt;
                        }
                        gvPubBrand.DataTableBing();
                    }
                }
                else if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR" || MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "MS" || MasterModel.rule_no == "MP" || MasterModel.rule_no == "FA" || MasterModel.rule_no == "FB" || MasterModel.rule_no == "MA" || MasterModel.rule_no == "MQ" || MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD" || MasterModel.rule_no == "DF")
                {
                }
                else if ((hidCurrentPage.Text == "0" && MasterModel.rule_no == "MD") || (MasterModel.rule_no == "FM"))
                {

                }
                else
                {
                    // This is reached only for range W off page "3" when the rule code is in
                    // neither empty branch above. It saves gvBrand through SetDetailBrandData and
                    // then loads the selected row's brands from gvBrandOther.
                    if (gvList.DtSource != null)
                    {
                        if (gvBrand.DtSource.Rows.Count > 0)
                        {
                            SetDetailBrandData();
                        }

                        string hidrow = hidtxtSelectsGvlistRowID.Text;
                        int selectedRowId = SIString.TryInt(hidrow);

                        DataTable dt = GetDetailBrandData(gvBrandOther.DtSource, selectedRowId);
                        //进入相同的类别，以前保留的类别信息显示出来
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            gvBrand.DtSource.Clear();
                            gvBrand.DtSource.Rows.Add(gvBrand.DtSource.NewRow());
                        }
                        else
                        {
                            gvBrand.DtSource = dt;
                        }
                        // If no brands are kept for the selected id, the grid is rebound with the
                        // single blank row added above.
                        gvBrand.DataTableBing();
                    }
                }
            }

        }
        catch (Exception ex)
        {
            string exLog = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", exLog);
            throw;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "btnSelectRow_Click end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
}
