/*
 * Builds the column sets for two promotion-rule detail grids on this page and fills the
 * required-item grid GridMItemList. GetGridViewColumsBCls maps a rule code (compared in upper
 * case) and a range flag to a list of grid fields. GetGridViewColumsItemMode does the same,
 * case-sensitively, for the FU, FM and FK item rules. hidItemMode_Click stores the current rule
 * and range on MasterModel and calls ResetMustItemMode, which rebuilds GridMItemList's columns
 * from GetGridViewColumsItemMode before binding the table from _detailBll.GetMuInfo. The methods
 * wrapped in try blocks write an end marker and a dash separator to the Promotion log in finally,
 * and log any exception as JSON before rethrowing it.
 */
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Common = EVMETOR.Common.Common;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 获取BCls工具中组数据栏位
    /// </summary>	
    /// <returns></returns>
    private List<DataControlField> GetGridViewColumsBCls(string ruleNo, string ruleRange)
    {
        // A new list and new field objects are built on every call, so the header and width
        // changes made for MT and DF below affect only the list returned by this call.
        var lstDateControlFields = new List<DataControlField>();

        try
        {
            // This is logged before the argument check, and finally also runs on the early return,
            // so even a rejected call leaves a begin/end pair in the log.
            Common.LogHelper.WriteLog("Promotion", "GetGridViewColumsBCls begin");
            // A null or empty rule code or range returns an empty list, without even the
            // row-number column.
            if (string.IsNullOrEmpty(ruleNo) || string.IsNullOrEmpty(ruleRange))
            {
                return lstDateControlFields;
            }
            // The row-number column goes ahead of every rule-specific column, so an unmatched rule
            // code returns just this one field.
            var colRowNumberFiled = new TemplateFieldEx
            {
                ColName = "row_number",
                HeaderText = "行号",
                ColFlag = 1,
                HeaderStyle = { Width = Unit.Pixel(35) }
            };
            lstDateControlFields.Add(colRowNumberFiled);
            //品牌编号
            var colBrandNoField = new EditCellField
            {
                ColName = "brand_no",
                DataField = "brand_no",
                HeaderText = "品牌编号",
                HeaderStyle = { Width = Unit.Pixel(90) }
            };
            //品牌名
            var colBrandNameField = new BoundFieldEx
            {
                ColName = "brand_name",
                DataField = "brand_name",
                HeaderText = "品牌名称",
                HeaderStyle = { Width = Unit.Pixel(150) }
            };
            //买满金额
            var colFullAmtField = new EditCellField
            {
                ColName = "full_amt",
                DataField = "full_amt",
                HeaderText = "买满金额",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(90) },
                GlobalFormat = GlobalFormatType.balanceFormat
            };
            //买满数量
            var colFullQtyField = new EditCellField
            {
                ColName = "full_qty",
                DataField = "full_qty",
                HeaderText = "买满数量",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(130) },
                GlobalFormat = GlobalFormatType.quantityFormat
            };
            //折扣
            var colDiscountField = new EditCellField
            {
                ColName = "discount",
                DataField = "discount",
                HeaderText = "折扣",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(90) },
                GlobalFormat = GlobalFormatType.DiscountFormat
            };
            //赠送数量
            var colSendQtyFiled = new EditCellField
            {
                ColName = "send_qty",
                DataField = "send_qty",
                HeaderText = "赠送数量",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(90) },
                GlobalFormat = GlobalFormatType.quantityFormat
            };
            //减少金额
            var colReduceAmtField = new EditCellField
            {
                ColName = "reduce_amt",
                DataField = "reduce_amt",
                HeaderText = "减少金额",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(90) },
                GlobalFormat = GlobalFormatType.quantityFormat
            };
            //商品条码
            var colItemBarCodeField = new EditCellField
            {
                ColName = "item_barcode",
                DataField = "item_barcode",
                HeaderText = "批次号",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(190) },
                GlobalFormat = GlobalFormatType.StringFormat
            };
            //商品编号
            var colItemNoField = new EditCellField
            {
                ColName = "item_no",
                DataField = "item_no",
                HeaderText = "商品编号",
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(190) },
                GlobalFormat = GlobalFormatType.StringFormat,
                ColVisible = false
            };
            var colIsStopFiled = new BoundFieldEx
            {
                ColName = "bfIsStop",
                DataField = "bfIsStop",
                HeaderText = "是否终止",
                HeaderStyle = { Width = Unit.Pixel(100) },
            };

            // Upper-casing makes the match case-insensitive, e.g. "ma" selects the MA columns.
            // ruleRange matters only to MT. Each case appends its columns after row_number in the
            // order shown.
            switch (ruleNo.ToUpper())
            {
                case "MA":
                    //买满金额赠
                    lstDateControlFields.Add(colFullAmtField);
                    lstDateControlFields.Add(colDiscountField);
                    break;
                // MQ and DM share the same pair: full quantity, then discount.
                case "MQ":
                case "DM":
                    //买满件数赠               
                    lstDateControlFields.Add(colFullQtyField);
                    lstDateControlFields.Add(colDiscountField);
                    break;
                // Only MD uses the brand number and brand name columns, followed by discount.
                case "MD":
                    lstDateControlFields.Add(colBrandNoField);
                    lstDateControlFields.Add(colBrandNameField);
                    lstDateControlFields.Add(colDiscountField);
                    break;
                case "MP":
                    //买满件数送
                    lstDateControlFields.Add(colFullQtyField);
                    lstDateControlFields.Add(colSendQtyFiled);
                    break;
                case "FB":
                    lstDateControlFields.Add(colFullQtyField);
                    lstDateControlFields.Add(colReduceAmtField);
                    break;
                case "MT":
                    // MT adds columns only for range B, C or I, compared case-sensitively. Any
                    // other range, e.g. "A", leaves just the row-number column.
                    if (ruleRange == "B" || ruleRange == "C" || ruleRange == "I")
                    {
                        lstDateControlFields.Add(colFullQtyField);
                        // The amount header is relabelled only for MT. Because the field object is
                        // created per call, other rules keep the original header.
                        colFullAmtField.HeaderText = "金额";
                        lstDateControlFields.Add(colFullAmtField);
                    }
                    break;
                case "DF":
                    // DF shows discount as its only data column, widened from 90 to 240 pixels on
                    // this call's instance.
                    colDiscountField.HeaderStyle.Width = Unit.Pixel(240);
                    lstDateControlFields.Add(colDiscountField);
                    break;
                // BATCH pairs the barcode column (headed as batch number) with item_no, which is
                // created with ColVisible false.
                case "BATCH":
                    lstDateControlFields.Add(colItemBarCodeField);
                    lstDateControlFields.Add(colItemNoField);
                    break;
            }


        }
        catch (Exception ex)
        {
            // The exception is serialized to JSON for the log and then rethrown, so callers still
            // receive the failure.
            var strError = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", strError);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "GetGridViewColumsBCls end");
            // "-".PadLeft(80, '-') yields a line of 80 dashes that separates this call's entries
            // from the next in the log.
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return lstDateControlFields;
    }

    private List<DataControlField> GetGridViewColumsItemMode(string ruleNo, string ruleRange)
    {
        // Unlike the BCls builder, this one writes no begin entry and matches ruleNo
        // case-sensitively. ruleRange is only checked for being empty.
        var lstDateControlFields = new List<DataControlField>();

        try
        {
            if (string.IsNullOrEmpty(ruleNo) || string.IsNullOrEmpty(ruleRange))
            {
                return lstDateControlFields;
            }

            //公共栏位 ：行号
            var colNoFiled = new TemplateFieldEx
            {
                ColName = "row_number",
                HeaderText = "行号",
                ColFlag = 1,
                HeaderStyle = { Width = Unit.Pixel(35) }
            };
            // Row number is always first. An unmatched code such as lower-case "fu" still yields a
            // one-column list, which ResetMustItemMode counts as non-empty.
            lstDateControlFields.Add(colNoFiled);

            var colCouponNoFiled = new EditCellField
            {
                ColName = "item_no",
                DataField = "item_no",
                HeaderText = "货号",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(130) },
                GlobalFormat = GlobalFormatType.StringFormat,
                ColVisible = true
            };
            var colCouponNameFiled = new BoundFieldEx
            {
                ColName = "item_name",
                DataField = "item_name",
                HeaderText = "品名",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(130) },
                GlobalFormat = GlobalFormatType.StringFormat,
                ColVisible = true
            };
            var colCouponTypeFiled = new BoundFieldEx
            {
                ColName = "unit_no",
                DataField = "unit_no",
                HeaderText = "单位",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(130) },
                GlobalFormat = GlobalFormatType.StringFormat,
                ColVisible = true
            };
            var colStartAmtFiled = new BoundFieldEx
            {
                ColName = "sale_price",
                DataField = "sale_price",
                HeaderText = "售价",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(100) },
                GlobalFormat = GlobalFormatType.itemPriceFormat,
                ColVisible = true
            };
            var colCostPriceFiled = new BoundFieldEx
            {
                ColName = "item_picture",
                DataField = "item_picture",
                HeaderText = "进价",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(100) },
                GlobalFormat = GlobalFormatType.itemPriceFormat,
                ColVisible = true
            };

            var colDiscountFiled = new EditCellField
            {
                ColName = "item_number",
                DataField = "item_number",
                HeaderText = "数量",//依据规则需求设置栏位标题
                ItemStyle = { HorizontalAlign = HorizontalAlign.Right },
                HeaderStyle = { Width = Unit.Pixel(100) },
                GlobalFormat = GlobalFormatType.StringFormat,
                ColVisible = true
            };
            // FU, FM and FK all produce the same five columns in the same order: item_no,
            // item_name, sale_price, item_number, item_picture. Any other code adds nothing after
            // row_number.
            switch (ruleNo)
            {
                case "FU":
                    //买满这些商品任意赠送_投
                    lstDateControlFields.Add(colCouponNoFiled);
                    lstDateControlFields.Add(colCouponNameFiled);
                    lstDateControlFields.Add(colStartAmtFiled);
                    lstDateControlFields.Add(colDiscountFiled);
                    lstDateControlFields.Add(colCostPriceFiled);
                    break;
                case "FM":
                    //买满这些商品任意赠送_参
                    lstDateControlFields.Add(colCouponNoFiled);
                    lstDateControlFields.Add(colCouponNameFiled);
                    lstDateControlFields.Add(colStartAmtFiled);
                    lstDateControlFields.Add(colDiscountFiled);
                    lstDateControlFields.Add(colCostPriceFiled);
                    break;
                case "FK":
                    //买任意此商品一组按套餐价_金额
                    //买任意此商品一组按套餐价_折率
                    lstDateControlFields.Add(colCouponNoFiled);
                    lstDateControlFields.Add(colCouponNameFiled);
                    lstDateControlFields.Add(colStartAmtFiled);
                    lstDateControlFields.Add(colDiscountFiled);
                    lstDateControlFields.Add(colCostPriceFiled);
                    break;
            }


        }
        catch (Exception ex)
        {
            var strError = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", strError);
            throw ex;
        }
        finally
        {
            // The end message names GetGridViewColumns rather than this method, so searching the
            // log for this method's name finds nothing from it.
            Common.LogHelper.WriteLog("Promotion", "GetGridViewColumns end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return lstDateControlFields;
    }


    protected void hidItemMode_Click(object sender, EventArgs e)
    {
        #region MyRegion
        // The rule code and range flag are stored on MasterModel before the grid is rebuilt from
        // them.
        var m_RuleNo = GetCurRule();
        var m_CurRange = GetCurRange();
        MasterModel.rule_no = m_RuleNo;

        MasterModel.range_flag = m_CurRange;
        //设定必要商品
        ResetMustItemMode(String.Empty, m_RuleNo, m_CurRange);

        // After the rebuild, the detail-changed flag and the selected-row id are cleared, and
        // hidMitem and hidCurrentPage are set to the strings "1" and "4".
        IsDetailDataChange = false;
        hidtxtSelectsRowID.Text = "";

        hidMitem.Text = "1";

        hidCurrentPage.Text = "4";
        #endregion
    }


    /// <summary>
    /// 设定必要商品
    /// </summary>
    /// <param name="planNo"></param>
    /// <param name="ruleNo"></param>
    /// <param name="rangeFlag"></param>
    public void ResetMustItemMode(string planNo, string ruleNo, string rangeFlag)
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "ResetMustItemMode begin");
            //获取必要参加需要绑定的栏位
            var lstDateControlFields = GetGridViewColumsItemMode(ruleNo, rangeFlag);

            // The grid is made visible even when no columns come back. In that case its existing
            // columns and data are left as they were.
            GridMItemList.Visible = true;

            // The list holds at least the row-number column whenever ruleNo and rangeFlag are
            // non-empty, so this test fails only for empty or null arguments. With a null ruleNo,
            // the IndexOf calls below are never reached.
            if (lstDateControlFields.Count > 0)
            {
                // Columns are cleared and re-added before SetGeneralColunms and before binding, so
                // the table is bound against the new column set.
                GridMItemList.Columns.Clear();
                foreach (var controlField in lstDateControlFields)
                {
                    GridMItemList.Columns.Add(controlField);
                }
                ColumnsSetting.SetGeneralColunms(GridMItemList);
                // IndexOf is a case-sensitive substring test, so a code containing FU, FM or FK
                // anywhere (e.g. "XFU") binds data. An unmatched code leaves the grid with only
                // the row-number column and no new data.
                if (ruleNo.IndexOf("FU") >= 0 || ruleNo.IndexOf("FM") >= 0 || ruleNo.IndexOf("FK") >= 0)
                {
                    //买指定商品 
                    var detailDataTable = _detailBll.GetMuInfo(planNo);
                    // An empty result gets one placeholder row with row_id 1, blank text, "0.00"
                    // for both price columns and "0" for item_number, so the grid has a row to
                    // show.
                    if (detailDataTable.Rows.Count == 0)
                    {
                        var newRow = detailDataTable.NewRow();
                        newRow["row_id"] = 1;
                        newRow["item_no"] = "";
                        newRow["item_name"] = "";
                        newRow["unit_no"] = "";
                        newRow["sale_price"] = "0.00";
                        newRow["item_picture"] = "0.00";
                        newRow["item_number"] = "0";
                        detailDataTable.Rows.Add(newRow);
                    }
                    // A page size of 1 is set just before the data is bound; the grid's AllowPaging
                    // False (markup) still shows every row.
                    GridMItemList.PageSize = 1;
                    GridMItemList.DtSource = detailDataTable;
                    GridMItemList.DataTableBing();
                }

            }



        }
        catch (Exception ex)
        {
            // This uses the same log-and-rethrow pattern as the column builders, and the end
            // marker in finally is written whether or not binding succeeded.
            var strError = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", strError);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "ResetMustItemMode end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

    }

    /// <summary>
    /// Logs begin and end around SortDataTable for GridMItemList. Any exception is logged as JSON
    /// and rethrown.
    /// </summary>
    protected void GridMItemList_Bind()
    {
        try
        {
            Common.LogHelper.WriteLog("Promotion", "GridMItemList_Bind begin");
            SortDataTable(GridMItemList);
        }
        catch (Exception ex)
        {
            var strError = JsonConvert.SerializeObject(ex);
            Common.LogHelper.WriteLog("Promotion", strError);
            throw ex;
        }
        finally
        {
            Common.LogHelper.WriteLog("Promotion", "GridMItemList_Bind end");
            Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
}
