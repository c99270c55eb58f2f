/*
 * Builds the ordered list of grid column definitions for a promotion document from two codes: a
 * rule code and a range code. GetGridViewColumns first decides whether item columns get sort
 * expressions. It then creates a row-number column, adds the columns for the promotion's scope
 * (item, brand or category) according to the range, and finally adds the parameter columns that
 * the rule code calls for. Every call writes begin and end entries to the "Promotion" log, and a
 * failure is logged as JSON and thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.BLL.Impl;
using EVMETOR.ISHOP4.BLL.REPORT;
using EVMETOR.ISHOP4.BLL.REPORT.impl;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.REPORT;
using EVMETOR.WebControl;
using WebResources;
using EVMETOR.Common.Common;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 根据申请单各字段设置是否显示
    /// </summary>
    /// <param name="ruleNo"></param>
    /// <param name="ruleRange"></param>
    /// <returns></returns>
    private List<System.Web.UI.WebControls.DataControlField> GetGridViewColumns(string ruleNo, string ruleRange)
    {
        // When either code is null or empty, the list is returned unchanged, so the caller gets
        // zero columns, not even the row-number column. Columns appear in the grid in the order
        // they are added here.
        List<DataControlField> colList = new List<DataControlField>();
        try
        {
            // Written before any work and paired with the end entries in the finally block, so
            // each call leaves a bracketed log section even when it throws.
            LogHelper.WriteLog("Promotion", "GetGridViewColumns begin");
            // Both codes must be present; otherwise every step below is skipped and the empty list
            // falls through to the return.
            if (!(string.IsNullOrEmpty(ruleNo) || string.IsNullOrEmpty(ruleRange)))
            {
                // nSort decides whether the item columns get a SortExpression, so it only matters
                // for columns added under the "I" range.
                bool nSort = false;
                // Sorting is on only for the item range (compared upper-cased) and only when the
                // rule code is not one of the ten listed codes. Example: ruleNo "DA" with
                // ruleRange "i" gives true; ruleNo "FD" with ruleRange "I" gives false; any "B"
                // range gives false.
                if (ruleRange.ToUpper() == "I" && ruleNo != "FI" && ruleNo != "FN" && ruleNo != "FO" && ruleNo != "FG"
                    && ruleNo != "FF" && ruleNo != "FT" && ruleNo != "FH" && ruleNo != "FC" && ruleNo != "FP" && ruleNo != "FD")
                {
                    nSort = true;
                }
                // This row-number column is added whenever both codes are present, so it is always
                // first in a non-empty result.
                TemplateFieldEx column0 = new TemplateFieldEx();

                column0.ColName = "row_number";
                column0.HeaderText = "行号";
                // ColFlag is set on this column and on no other.
                column0.ColFlag = 1;
                column0.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(35);
                colList.Add(column0);

                // Columns 1 to 11 are only configured here; whether any of them is added is
                // decided by the range switches further down.
                EditCellField column1 = new EditCellField();
                column1.ColName = "item_no";
                column1.DataField = "item_no";
                column1.HeaderText = "货号";
                if (nSort)
                {
                    // Each item column repeats this nSort check, so the six item columns are
                    // either all sortable or none are.
                    column1.SortExpression = "item_no";
                }
                column1.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);


                BoundFieldEx column2 = new BoundFieldEx();
                column2.ColName = "item_name";
                column2.DataField = "item_name";
                column2.HeaderText = "品名";
                if (nSort)
                {
                    column2.SortExpression = "item_name";
                }
                // bPaiLieShow is true for five exact, case-sensitive rule codes, and for them the
                // item name column is 120 pixels wide instead of 130. Example: "PS" gives 120,
                // while "ps" or "DA" gives 130.
                bool bPaiLieShow = (ruleNo == "PS" || ruleNo == "PQ" || ruleNo == "PE" || ruleNo == "PG" || ruleNo == "MS");
                column2.HeaderStyle.Width = bPaiLieShow == false ? System.Web.UI.WebControls.Unit.Pixel(130) : System.Web.UI.WebControls.Unit.Pixel(120);

                BoundFieldEx column3 = new BoundFieldEx();
                column3.ColName = "item_subno";
                column3.DataField = "item_subno";
                column3.HeaderText = "自编码";
                column3.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                if (nSort)
                {
                    column3.SortExpression = "item_subno";
                }

                BoundFieldEx column4 = new BoundFieldEx();
                column4.ColName = "sale_price";
                column4.DataField = "sale_price";
                column4.HeaderText = "零售价";
                if (nSort)
                {
                    column4.SortExpression = "sale_price";
                }
                column4.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                // The three price columns (sale, in and vip) share right alignment and the same
                // GlobalFormat; they differ in width and in the PriceGrant value each carries.
                column4.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column4.GlobalFormat = EVMETOR.WebControl.GlobalFormatType.decFmt0305;
                column4.PriceGrant = EVMETOR.WebControl.PriceGrantType.SaleMoney;

                BoundFieldEx column5 = new BoundFieldEx();
                column5.ColName = "in_price";
                column5.DataField = "in_price";
                column5.HeaderText = "进价";
                if (nSort)
                {
                    column5.SortExpression = "in_price";
                }
                column5.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column5.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column5.GlobalFormat = EVMETOR.WebControl.GlobalFormatType.decFmt0305;
                column5.PriceGrant = EVMETOR.WebControl.PriceGrantType.IN_PRICE;

                BoundFieldEx column6 = new BoundFieldEx();
                column6.ColName = "vip_price";
                column6.DataField = "vip_price";
                column6.HeaderText = "会员价";
                if (nSort)
                {
                    column6.SortExpression = "vip_price";
                }
                column6.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                column6.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column6.GlobalFormat = EVMETOR.WebControl.GlobalFormatType.decFmt0305;
                column6.PriceGrant = EVMETOR.WebControl.PriceGrantType.VIP_PRICE;

                EditCellField column7 = new EditCellField();
                column7.ColName = "brand_no";
                column7.DataField = "brand_no";
                column7.HeaderText = "品牌编码";
                column7.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                // Brand code here and the group number below are the only columns given a
                // ByteCount.
                column7.ByteCount = 6;

                BoundFieldEx column8 = new BoundFieldEx();
                column8.ColName = "brand_name";
                column8.DataField = "brand_name";
                column8.HeaderText = "品牌名称";
                column8.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(130);

                EditCellField column9 = new EditCellField();
                column9.ColName = "cls_no";
                column9.DataField = "cls_no";
                column9.HeaderText = "类别编码";
                column9.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);

                BoundFieldEx column10 = new BoundFieldEx();
                column10.ColName = "cls_name";
                column10.DataField = "cls_name";
                column10.HeaderText = "类别名称";
                column10.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(130);

                BoundFieldEx column11 = new BoundFieldEx();
                column11.ColName = "bfIsStop";
                column11.DataField = "bfIsStop";
                column11.HeaderText = "是否终止";
                column11.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(100);

                // The MT rule is handled separately. With an exact "B", "C" or "I" range it gets
                // only the code/name pair for brand, category or item. The range is compared as
                // given here, so a lower-case range for MT falls to the general switch below,
                // which upper-cases it.
                if (ruleNo == "MT" && (ruleRange == "B" || ruleRange == "C" || ruleRange == "I"))
                {
                    switch (ruleRange.ToUpper())
                    {
                        case "B":
                            {
                                colList.Add(column7);
                                colList.Add(column8);
                            }
                            break;
                        case "C":
                            {
                                colList.Add(column9);
                                colList.Add(column10);
                            }
                            break;
                        // Reached only for "I", because the enclosing condition already limits the
                        // range to B, C or I. So MT with "I" gets only item_no and item_name, not
                        // the own-code or price columns.
                        default:
                            {
                                colList.Add(column1);
                                colList.Add(column2);
                            }
                            break;
                    }
                }
                else
                {
                    // General case: the upper-cased range chooses the scope columns, and several
                    // rule codes suppress them. FO appears in every exclusion, so FO never gets
                    // scope columns here.
                    switch (ruleRange.ToUpper())
                    {
                        case "B":
                            {
                                if (ruleNo != "FO")
                                {
                                    colList.Add(column7);
                                    colList.Add(column8);
                                }
                            }
                            break;
                        case "C":
                            {
                                if (ruleNo != "FO")
                                {
                                    colList.Add(column9);
                                    colList.Add(column10);
                                }
                            }
                            break;
                        // The item range adds all six item columns (code, name, own code and the
                        // three prices), except for FF and FO, which get none of them.
                        case "I":
                            {
                                if (ruleNo != "FF" && ruleNo != "FO")
                                {
                                    colList.Add(column1);
                                    colList.Add(column2);
                                    colList.Add(column3);
                                    colList.Add(column4);
                                    colList.Add(column5);
                                    colList.Add(column6);
                                }
                            }
                            break;
                        // Both "W" and "O" add the category pair, except for the fourteen listed
                        // rule codes. Example: ruleNo "DA" with range "W" adds cls_no and
                        // cls_name; ruleNo "FR" with range "W" adds nothing here.
                        case "W":
                        case "O":
                            {
                                if (ruleNo != "MS" && ruleNo != "FS" && ruleNo != "FR" && ruleNo != "FI" && ruleNo != "FN" && ruleNo != "FO"
                                    && ruleNo != "FG" && ruleNo != "MP" && ruleNo != "FT" && ruleNo != "FH" && ruleNo != "FB" && ruleNo != "FD"
                                    && ruleNo != "DF" && ruleNo != "FM")
                                {
                                    colList.Add(column9);
                                    colList.Add(column10);
                                }
                            }
                            break;
                        // Any other range adds no scope columns, leaving only row_number before
                        // the rule columns.
                        default:
                            break;
                    }
                }

                // Columns 12 to 26 are the rule parameter columns. Each is a new instance per
                // call, so settings made for one rule, such as AutoPostBack below, do not carry
                // over between calls.
                EditCellField column12 = new EditCellField();
                column12.ColName = "full_amt";
                column12.DataField = "full_amt";
                column12.HeaderText = "买满金额";
                column12.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column12.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column12.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column13 = new EditCellField();
                column13.ColName = "group_no";
                column13.DataField = "group_no";
                column13.HeaderText = "组号";
                column13.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(35);
                column13.GlobalFormat = GlobalFormatType.none;
                column13.ByteCount = 2;

                EditCellField column14 = new EditCellField();
                column14.ColName = "row_id";
                column14.DataField = "row_id";
                column14.HeaderText = "row_id";
                column14.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(35);
                column14.GlobalFormat = GlobalFormatType.none;
                // row_id is created hidden and is added only by the FI, FO, FG, FF and FK rules,
                // so it travels with their rows without being shown.
                column14.ColVisible = false;

                EditCellField column15 = new EditCellField();
                column15.ColName = "full_qty";
                column15.DataField = "full_qty";
                column15.HeaderText = "买满数量";
                column15.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column15.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column15.GlobalFormat = GlobalFormatType.decFmt0303;

                // send_amt and reduce_amt share the same header text. The FR, FU and FM rules pick
                // one of them by range, so only one appears at a time.
                EditCellField column16 = new EditCellField();
                column16.ColName = "send_amt";
                column16.DataField = "send_amt";
                column16.HeaderText = "减少金额";
                column16.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column16.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column16.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column17 = new EditCellField();
                column17.ColName = "reduce_amt";
                column17.DataField = "reduce_amt";
                column17.HeaderText = "减少金额";
                column17.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column17.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column17.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column18 = new EditCellField();
                column18.ColName = "add_amt";
                column18.DataField = "add_amt";
                column18.HeaderText = "增加金额";
                column18.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column18.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column18.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column19 = new EditCellField();
                column19.ColName = "discount";
                column19.DataField = "discount";
                column19.HeaderText = "折扣";
                column19.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column19.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(60);
                column19.GlobalFormat = GlobalFormatType.decFmt0407;

                EditCellField column20 = new EditCellField();
                column20.ColName = "spec_price";
                column20.DataField = "spec_price";
                column20.HeaderText = "特价";
                column20.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column20.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column20.GlobalFormat = GlobalFormatType.decFmt0305;

                // limit_qty is bound twice, here and in column23 under a different header. No rule
                // below adds both, so the data field never repeats in one grid.
                EditCellField column21 = new EditCellField();
                column21.ColName = "limit_qty";
                column21.DataField = "limit_qty";
                column21.HeaderText = "每单限量";
                column21.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column21.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column21.GlobalFormat = GlobalFormatType.decFmt0303;

                EditCellField column22 = new EditCellField();
                column22.ColName = "vip_num";
                column22.DataField = "vip_num";
                column22.HeaderText = "抵扣积分";
                column22.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column22.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                column22.GlobalFormat = GlobalFormatType.decFmt0303;

                EditCellField column23 = new EditCellField();
                column23.ColName = "limit_qty";
                column23.DataField = "limit_qty";
                column23.HeaderText = "限制赠送数量";
                column23.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column23.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column23.GlobalFormat = GlobalFormatType.decFmt0303;

                EditCellField column24 = new EditCellField();
                column24.ColName = "limit_amt";
                column24.DataField = "limit_amt";
                column24.HeaderText = "限制金额";
                column24.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column24.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                column24.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column25 = new EditCellField();
                column25.ColName = "pay_amt";
                column25.DataField = "pay_amt";
                column25.HeaderText = "金额";
                column25.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column25.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                column25.GlobalFormat = GlobalFormatType.decFmt0304;

                EditCellField column26 = new EditCellField();
                column26.ColName = "send_qty";
                column26.DataField = "send_qty";
                column26.HeaderText = "赠送数量";
                column26.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
                column26.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(90);
                column26.GlobalFormat = GlobalFormatType.decFmt0303;

                // This rule switch is case-insensitive, unlike the exact comparisons above. Codes
                // not listed add nothing, so the result is just row_number plus any scope columns.
                switch (ruleNo.ToUpper())
                {
                    case "DD":
                    {
                        // DD and DE show only the discount column and switch off its AutoPostBack;
                        // DA and DQ leave the field's own setting.
                        column19.AutoPostBack = false;
                        colList.Add(column19);
                    }
                    break;
                    case "DA":
                        {
                            // Example: ruleNo "DA" with range "I" gives nine columns: row_number,
                            // the six sortable item columns, full_amt and discount.
                            colList.Add(column12);
                            colList.Add(column19);
                        }
                        break;
                    case "DQ":
                        {
                            colList.Add(column15);
                            colList.Add(column19);
                        }
                        break;
                    case "PS":
                        {
                            colList.Add(column20);
                            colList.Add(column21);
                        }
                        break;
                    case "PQ":
                        {
                            colList.Add(column15);
                            colList.Add(column20);
                        }
                        break;
                    case "PE":
                        {
                            // PE adds only the special price column.
                            colList.Add(column20);
                        }
                        break;
                    case "FS":
                        {
                            colList.Add(column12);
                            colList.Add(column16);
                        }
                        break;
                    // FR, like FU and FM, adds full_amt, then send_amt for ranges matching "W/O"
                    // or reduce_amt otherwise.
                    case "FR":
                        {
                            colList.Add(column12);
                            // "W/O".IndexOf(ruleRange) is a case-sensitive substring test. "W"
                            // gives 0 and "O" gives 2, so both count as W/O, while "I", "B" or "w"
                            // give -1 and take the else branch. Worked example: ruleNo "FR" with
                            // range "W" yields row_number, full_amt and send_amt.
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column16);
                            }
                            else
                            {
                                colList.Add(column17);
                            }
                        }
                        break;
                    case "MS":
                        {
                            // MS pairs full_qty with pay_amt, and it is also one of the codes that
                            // narrow the item name column above.
                            colList.Add(column15);
                            colList.Add(column25);
                        }
                        break;
                    case "MP":
                        {
                            // MP adds full_qty and send_qty for every range except an exact "I",
                            // where it adds nothing.
                            if (ruleRange != "I")
                            {
                                colList.Add(column15);
                                colList.Add(column26);
                            }
                        }
                        break;
                    // FI always adds full_amt, add_amt, limit_qty (column23) and limit_amt. For
                    // W/O ranges the hidden row_id also sits between add_amt and the two limit
                    // columns.
                    case "FI":
                        {
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column12);
                                colList.Add(column18);
                                colList.Add(column14);
                                colList.Add(column23);
                                colList.Add(column24);
                            }
                            else
                            {
                                colList.Add(column12);
                                colList.Add(column18);
                                colList.Add(column23);
                                colList.Add(column24);
                            }
                        }
                        break;
                    case "FN":
                        {
                            colList.Add(column15);
                            colList.Add(column18);
                            colList.Add(column23);
                            colList.Add(column24);
                        }
                        break;
                    // FO has no range test and always includes the hidden row_id. Because FO is
                    // excluded from every scope branch, its grid is row_number followed by these
                    // five columns.
                    case "FO":
                        {
                            colList.Add(column15);
                            colList.Add(column18);
                            colList.Add(column14);
                            colList.Add(column23);
                            colList.Add(column24);
                        }
                        break;
                    // FG adds the same four columns (full_qty, hidden row_id, limit_qty and
                    // limit_amt) on both sides of the range test.
                    case "FG":
                        {
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column15);
                                colList.Add(column14);
                                colList.Add(column23);
                                colList.Add(column24);
                            }
                            else
                            {
                                colList.Add(column15);
                                colList.Add(column14);
                                colList.Add(column23);
                                colList.Add(column24);
                            }
                        }
                        break;
                    case "FF":
                        {
                            colList.Add(column15);
                            colList.Add(column14);
                            colList.Add(column23);
                            colList.Add(column24);
                        }
                        break;
                    // PG is the only rule that adds the group number column, placed after full_qty
                    // and the special price.
                    case "PG":
                        {
                            colList.Add(column15);
                            colList.Add(column20);
                            colList.Add(column13);
                        }
                        break;
                    case "PV":
                        {
                            colList.Add(column20);
                            colList.Add(column22);
                        }
                        break;
                    // FH and FT share one case and add only full_amt.
                    case "FH":
                    case "FT":
                        {
                            colList.Add(column12);
                        }
                        break;
                    case "FA":
                        {
                            colList.Add(column15);
                            colList.Add(column17);
                        }
                        break;
                    // FB, like MP, adds its columns only when the range is not exactly "I".
                    case "FB":
                        {
                            if (ruleRange != "I")
                            {
                                colList.Add(column15);
                                colList.Add(column17);
                            }
                        }
                        break;
                    // FC and FD share one case and add only full_qty.
                    case "FC":
                    case "FD":
                        {
                            colList.Add(column15);
                        }
                        break;
                    case "FP":
                        {
                            colList.Add(column15);
                            colList.Add(column18);
                        }
                        break;
                    case "DE":
                    {
                        column19.AutoPostBack = false;
                        colList.Add(column19);
                    }
                        break;
                    case "FU":
                        {
                            colList.Add(column12);
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column16);
                            }
                            else
                            {
                                colList.Add(column17);
                            }
                        }
                        break;
                    case "FM":
                        {
                            colList.Add(column12);
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column16);
                            }
                            else
                            {
                                colList.Add(column17);
                            }
                        }
                        break;
                    // FK adds full_amt and add_amt for every range; only W/O ranges also get
                    // row_id, limit_qty and limit_amt.
                    case "FK":
                        {
                            if ("W/O".IndexOf(ruleRange) >= 0)
                            {
                                colList.Add(column12);
                                colList.Add(column18);
                                colList.Add(column14);
                                colList.Add(column23);
                                colList.Add(column24);
                            }
                            else
                            {
                                colList.Add(column12);
                                colList.Add(column18);
                            }
                        }
                        break;
                    // Unlisted rule codes, MT among them, add no parameter columns.
                    default:
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            // The whole exception is serialized with JsonConvert so the log holds its fields. It
            // is then thrown again, so the caller gets the exception instead of a partial list.
            string str = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", str);
            throw ex;
        }
        finally
        {
            // Runs after both success and failure. The second entry writes a line of 80 dashes to
            // separate calls in the log.
            LogHelper.WriteLog("Promotion", "GetGridViewColumns end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        // Reached only on success. The list holds row_number, then the scope columns, then the
        // rule columns, or is empty when a code was missing.
        return colList;
    }

}
