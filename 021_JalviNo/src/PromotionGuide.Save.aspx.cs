/*
 * Converts the promotion wizard's grids into a flat table of rule_para and rule_val rows grouped
 * by row_id, then saves that table with the plan header, the excluded goods and the supplier
 * cost-sharing settings. Save first checks the date range, the daily time window, the master form
 * and the detail grids, and it alerts and returns on the first failure. It then picks a conversion
 * path from rule_no, range_flag and the chkM multi-detail box. Later blocks either append to the
 * table or clear and rebuild it, so their order matters. After a successful save, the grids drop
 * blank rows and are rebound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using EVMETOR.Common;
using EVMETOR.Common.WebControl;
using EVMETOR.ISHOP4.BLL.Prc;
using System.Data;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL.Prc;
using Newtonsoft.Json;
using EVMETOR.ISHOP4.BLL.Inv;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Prc;
using EVMETOR.ISHOP4.MODEL.ViewModels;
using EVMETOR.ISHOP4.BLL.GiftCert;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    #region 保存(已优化)

    /// <summary>
    /// Validates the dates and times, converts the chosen rule and scope into rule_para/rule_val
    /// rows, and saves them with the excluded goods and the supplier cost-sharing settings. Every
    /// validation failure alerts and returns before anything is written.
    /// </summary>
    public void Save()
    {
        // Because the whole method sits inside try, every alert-and-return below also passes
        // through finally. Rejected, saved, failed and thrown attempts all end with the same end
        // line and separator in the Promotion log. SavaData is the only save call, and it is
        // reached only after every check and the whole conversion have finished. Any earlier
        // return therefore stops the attempt before anything is handed over for saving.
        try
        {
            // The begin and end log lines bracket each save attempt. The finally block writes the
            // end line and a dashed separator even when a step throws.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnSave_Click begin");
            // These initial values are overwritten by TryParse. They only satisfy definite
            // assignment.
            DateTime beginDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            //时间格式转换并判断开始时间是否大于结束时间
            if (!DateTime.TryParse(txtBeginAndEnd.Text, out beginDate))
            {
                // Each failed check calls Alert with this.Page and returns at once. No later step
                // runs, so a rejected date skips the brand copy, the model fill, the conversion
                // and the plan number assignment further down, and the user can correct the field
                // and save again.
                Alert("促销开始日期有误,请重新输入！", this.Page);
                return;
            }

            // Text2 is the second half of the same range control, so the begin and end dates come
            // from one input.
            if (!DateTime.TryParse(txtBeginAndEnd.Text2, out endDate))
            {
                // The end date is checked only after the begin date has parsed. A user who typed
                // two bad dates sees the begin message first and the end message on the next
                // attempt. The same one-message-per-attempt pattern holds for every check in this
                // method.
                Alert("促销结束日期有误,请重新输入！", this.Page);
                return;
            }

            // The comparison uses the full DateTime values, so equal dates pass and a promotion
            // that begins and ends on the same day is accepted. Any time part typed into the range
            // text also takes part, so a same-day range whose end time is earlier than its begin
            // time is rejected here.
            if (beginDate > endDate)
            {
                Alert("促销开始日期不能大于结束日期,请重新输入！", this.Page);
                return;
            }
            // The comparison is against DateTime.Today, midnight, so a start date of today passes
            // whatever its time part. Convert.ToDateTime cannot throw here because TryParse
            // already accepted the same text, apart from surrounding spaces.
            if (Convert.ToDateTime(txtBeginAndEnd.Text.Trim()) < DateTime.Today)
            {
                Alert("促销开始日期必须是今天或今天之后,请重新输入！", this.Page);
                return;
            }
            // Since beginDate <= endDate was checked above, this only rejects inputs where both
            // dates lie in the past.
            if (Convert.ToDateTime(txtBeginAndEnd.Text2.Trim()) < DateTime.Today)
            {
                Alert("促销结束日期必须是今天或今天之后,请重新输入！", this.Page);
                return;
            }

            // The clock times are parsed onto today's date so that only their time-of-day parts
            // are compared. The date itself carries no meaning.
            DateTime fromTime = DateTime.Now;
            DateTime toTime = DateTime.Now;
            // txtTime.Text is expected to hold a time of day. Prefixing today's date in yyyy-MM-dd
            // form gives a full date-time that TryParse can read; the text 08:30, for example,
            // becomes today at 08:30. Text that cannot be read even with the prefix takes this
            // alert and ends the save.
            if (!DateTime.TryParse(DateTime.Now.ToString("yyyy-MM-dd") + " " + txtTime.Text, out fromTime))
            {
                Alert("促销开始时间有误,请重新输入！", this.Page);
                return;
            }

            if (!DateTime.TryParse(DateTime.Now.ToString("yyyy-MM-dd") + " " + txtTime.Text2, out toTime))
            {
                Alert("促销结束时间有误,请重新输入！", this.Page);
                return;
            }

            // Equal times are rejected as well, so a plan must span at least a moment each day.
            // For example, 08:00 to 08:00 fails.
            if (fromTime >= toTime)
            {
                Alert("促销开始时间不能大于或等于促销结束时间！", this.Page);
                return;
            }
            // The hidden page index is set to 6 before master validation and reset to 0 when
            // validation fails. This presumably sends the wizard back to its first step.
            hidCurrentPage.Text = "6";
            // MasterValid writes its message into the _msg field through ref, and Alert shows
            // exactly that text. The index is set to 6 before the call, so afterwards the hidden
            // field holds 0 only when the master check itself failed.
            if (!MasterValid(ref _msg))
            {
                Alert(_msg, this.Page);
                hidCurrentPage.Text = "0";
                return;
            }
            //根据当前促销范围类型
            //若当前促销范围类型是品牌
            //若选择品牌附加促销
            //若当前选中品牌规则，则将品牌附促品牌页面的数据赋予到主页的页面数据中
            //else 将显示的品牌数据赋予到主页的页面数据中
            //else 将显示的主页的页面数据的品牌赋予到主页页面数据中
            if (MasterModel.range_flag == "W")
            {
                // For whole-store scope (W), the brand grid to copy depends on whether the
                // multi-detail option is on and on the rule. MD with the option takes the detail
                // brands, any other rule takes the public "other" brands, and without the option
                // the detail brands are always used.
                if (chkM.Checked)
                {
                    if (MasterModel.rule_no == "MD")
                    {
                        // SetDetailBrandData and SetPubBrandOtherData run before DetailValid, so
                        // both the detail check and the conversion further down see the brand rows
                        // they place. Scopes other than W skip this copy and go straight to the
                        // detail check with the grids as the user left them.
                        SetDetailBrandData();
                    }
                    else
                    {
                        SetPubBrandOtherData();
                    }
                }
                else
                {
                    SetDetailBrandData();
                }
            }
            //验证明细数据
            if (!DetailValid(ref _msg))
            {
                // DetailValid reports through the same _msg field. Unlike a master failure, a
                // detail failure leaves hidCurrentPage at 6. Any brand rows copied above for W
                // scope also stay in their grids.
                Alert(_msg, this.Page);
                return;
            }
            //组合特价(PG)：关联商品的进价验证（cost_pc_combined）
            if (MasterModel.rule_no == "PG" && gvList.DtSource.Columns.Contains("item_no"))
            {
                // For PG, the list's item numbers are trimmed, blank ones are dropped, and the
                // rest go as an array to ValidateCombined together with true. A non-empty result
                // is the message to show. For example, cells ' A ', empty and 'B' give the array
                // A, B, and an empty return lets the save continue.
                _msg = ValidateCombined(true, gvList.DtSource.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["item_no"]).Trim()).Where(n => n != string.Empty).ToArray());
                if (_msg != string.Empty)
                {
                    Alert(_msg, this.Page);
                    return;
                }
            }
            //页面数据到主表模型
            BaseInfoToModel(MasterModel);
            //接收明细数据的集合
            DataTable dt = _detailBll.GetDetail(string.Empty);
            // The table returned for an empty plan number is used only for its schema. Any rows it
            // carries are cleared, so dt starts empty.
            DataRow drNew;    
            // Only row_id, rule_para and rule_val are set on the rows built below. Any other
            // column in the schema returned by GetDetail stays as NewRow creates it. Every path
            // that follows adds to this one table, and the FA, FB, DE and DF blocks can clear it
            // again before writing their own rows.
            dt.Rows.Clear();
            #region 商品买赠明细数据转换
            //促销规则=商品买赠且促销范围类型=商品：买赠数据不需要转换
            if (MasterModel.range_flag == "I" && MasterModel.rule_no == "FF")
            {
                // The result of this Select is discarded, so it filters nothing.
                gvItem.DtSource.Select(" item_no <> '' ");
                // SetDetailSendData is called before gvSendOther is read, as it is in every path
                // here that reads gvSendOther or gvGiftCertOther. The FF path reads only gvList,
                // gvSendOther and gvItem and never touches the category or brand grids.
                SetDetailSendData();
                // With no list source, nothing at all is written for FF. The empty-table check
                // near the end then stops the save with an alert, so no plan is stored without
                // rules.
                if (gvList.DtSource != null)
                {
                    // linkId numbers only the rules that are written, so list rows with a zero
                    // full_qty leave no gap in row_id.
                    int linkId = 1;
                    // Rows are read in the grid's stored order, so the compacted group numbers
                    // follow display order, not the values in the row_id column. For example, list
                    // rows with row_id 5 and 2, both with a non-zero full_qty, become groups 1 and
                    // 2. Their gifts are still looked up by 5 and 2.
                    foreach (DataRow dr in gvList.DtSource.Rows)
                    {
                        decimal full_qty = 0;
                        decimal Limit_qty = 0;
                        decimal Limit_amt = 0;
                        // These counters restart for every list row. BARCODE/R/D and ITEM
                        // numbering therefore begins at 1 within each row_id group, and T1/L1/L2
                        // always pair with that group.
                        int rowId = 1, sendRowId = 1, sendBarcodeId = 1;
                        // Limit_qty and Limit_amt are read for every row but used only when
                        // full_qty is non-zero. They are written even when they are zero, so each
                        // written rule always carries all three of T1, L1 and L2.
                        full_qty = SIString.TryDec(dr["full_qty"]);
                        Limit_qty = SIString.TryDec(dr["Limit_qty"]);
                        Limit_amt = SIString.TryDec(dr["Limit_amt"]);
                        rowId = SIString.TryInt(dr["row_id"]);
                        // A zero threshold means the row is blank, so nothing is written for it,
                        // its gifts included.
                        if (full_qty != 0)
                        {
                            // The three rule rows are added in the fixed order T1, L1, L2 before
                            // any gift or item row. Within each FF group, dt therefore holds the
                            // rule values first, then the BARCODE, R and D rows, then the ITEM
                            // rows.
                            drNew = dt.NewRow();
                            drNew["row_id"] = linkId;
                            // sendRowId is always 1 at this point, so each group holds T1, L1 and
                            // L2. For example, full_qty 3, Limit_qty 10, Limit_amt 500 gives T1=3,
                            // L1=10, L2=500.
                            drNew["rule_para"] = "T" + sendRowId;
                            drNew["rule_val"] = full_qty;
                            dt.Rows.Add(drNew);

                            drNew = dt.NewRow();
                            drNew["row_id"] = linkId;
                            drNew["rule_para"] = "L" + sendRowId;
                            drNew["rule_val"] = Limit_qty;
                            dt.Rows.Add(drNew);

                            drNew = dt.NewRow();
                            drNew["row_id"] = linkId;
                            drNew["rule_para"] = "L" + (sendRowId + 1);
                            drNew["rule_val"] = Limit_amt;
                            dt.Rows.Add(drNew);

                            // Without a gift grid source, each rule group still gets T1, L1, L2
                            // and its ITEM rows, only without BARCODE, R or D rows. A plan of
                            // rules with items but no gifts can therefore still be saved.
                            if (gvSendOther.DtSource != null)
                            {
                                string send_barcode = string.Empty;
                                decimal send_qty = 0;
                                // Gift rows are joined to the rule by the grid's own row_id. The
                                // written row_id is instead the compacted linkId.
                                DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                foreach (DataRow drT in rows)
                                {
                                    send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                    send_qty = SIString.TryDec(drT["qty"]);
                                    // A gift needs both a barcode and a non-zero quantity.
                                    // Otherwise no BARCODE/R pair is written and its index is not
                                    // consumed.
                                    if (send_barcode != string.Empty && send_qty != 0)
                                    {
                                        // Gifts are numbered by sendBarcodeId, which moves only
                                        // after a written gift. For example, gift A with qty 2,
                                        // then a blank row, then gift B with qty 1 under one rule
                                        // give BARCODE1=A, R1=2, BARCODE2=B, R2=1, with no gap for
                                        // the blank row.
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "BARCODE" + sendBarcodeId;
                                        drNew["rule_val"] = send_barcode;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "R" + sendBarcodeId;
                                        drNew["rule_val"] = send_qty;
                                        dt.Rows.Add(drNew);

                                        //买赠商品买翻倍
                                        if (cbxDoubleFF.Checked)
                                        {
                                            // With cbxDoubleFF checked, each written gift also
                                            // gets a D row holding the text 1 with the gift's own
                                            // index, so BARCODE2 and R2 are joined by D2. With the
                                            // box unchecked, FF writes no D rows at all.
                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "D" + sendBarcodeId;
                                            drNew["rule_val"] = "1";
                                            dt.Rows.Add(drNew);
                                        }

                                        sendBarcodeId++;
                                    }
                                }
                            }

                            if (gvItem.DtSource != null)
                            {
                                string item_no = string.Empty;
                                // customerId restarts at 1 in every rule group. Each group lists
                                // its items as ITEM1, ITEM2 and so on from the top of gvItem, and
                                // blank cells are skipped without using a number.
                                int customerId = 1;
                                // Every non-empty item in the item grid is repeated under every
                                // rule group. With 2 rules and 3 items, ITEM1..ITEM3 appear under
                                // both row_id 1 and row_id 2.
                                foreach (DataRow dr1 in gvItem.DtSource.Rows)
                                {
                                    item_no = SIString.TryStr(dr1["item_no"]).Trim();
                                    if (item_no != string.Empty)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "ITEM" + customerId;
                                        drNew["rule_val"] = item_no;
                                        dt.Rows.Add(drNew);
                                        customerId++;
                                    }
                                }
                            }
                            sendRowId++;
                            linkId++;
                        }

                    }
                }
            }
            else
            #endregion
            {
                //将页面数据添加到数据汇总表中
                string rule_val = string.Empty;
                // These accumulators are shared by all of the branches below. rowIndex and
                // gridRowId in particular carry values from one loop into later ones.
                decimal barcodeqty = 0;
                string rule_barcode = string.Empty;
                int sendRowId = 1;
                int rowIndex = 1;
                int gridRowId = 1;
                // "W/O".IndexOf(...) is a substring test. An empty range_flag, or "/", would also
                // match.
                if (MasterModel.rule_no == "FO" && (("W/O".IndexOf(MasterModel.range_flag)) >= 0))
                {
                    // For FO with whole-store scope, categories are written first in one pass and
                    // tiers in a second pass. Both passes number a category only when its cls_no
                    // is non-blank: sendRowId counts in the first pass and linkId in the second.
                    // The n-th non-blank category's CLS1, brands, tiers and gifts therefore all
                    // end up under row_id n.
                    if (MasterModel.range_flag == "W")
                    {
                        // gvPubCLS.DtSource is read without a null check, unlike the grids below.
                        // An unbound category grid here throws.
                        for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvPubCLS.DtSource.Rows[i];
                            // cls_no is trimmed before the blank test, so a cell holding only
                            // spaces counts as blank. It takes no group number and gets no brands.
                            rule_val = SIString.TryStr(dr["cls_no"]).Trim();
                            if (rule_val != string.Empty)
                            {
                                DataRow drNew2 = dt.NewRow();
                                drNew2["row_id"] = sendRowId;
                                // This branch sits inside range_flag == "W", so this condition is
                                // never true and rule_para is always CLS1.
                                if (MasterModel.range_flag == "O")
                                {
                                    drNew2["row_id"] = 1;
                                    drNew2["rule_para"] = "CLS" + sendRowId;
                                }
                                else
                                {
                                    drNew2["rule_para"] = "CLS1";
                                }
                                drNew2["rule_val"] = rule_val;

                                dt.Rows.Add(drNew2);
                                //品牌促销根据赠品的数据进行绑定的
                                if (gvPubBrandOther.DtSource != null)
                                {
                                    // brandQty stays at 1, so the brandQty != 0 test never
                                    // excludes a brand in this loop.
                                    decimal brandQty = 1;
                                    rule_barcode = string.Empty;
                                    int brandId = 1;
                                    // Setting rowIndex here leaves the shared variable holding the
                                    // last category's grid row_id. Nothing on the FO path reads it
                                    // afterwards, because the MT, per-row and later blocks all sit
                                    // in the else branch that FO never enters.
                                    rowIndex = SIString.TryInt(dr["row_id"]);
                                    // Brands are matched to the category by its grid row_id, but
                                    // they are written under sendRowId, the compacted category
                                    // counter.
                                    DataRow[] rowby = gvPubBrandOther.DtSource.Select("(row_id = '" + rowIndex + "')");
                                    // When no other-brand rows match the category's row_id, the
                                    // category keeps only its CLS1 row and brandId never advances.
                                    // Categories without brands are still saved as groups.
                                    if (rowby.Length > 0)
                                    {
                                        foreach (DataRow rowRow in rowby)
                                        {
                                            // A blank brand cell is skipped without using a BRAND
                                            // number. Brands A, blank and B under one category
                                            // give BRAND1=A and BRAND2=B in that category's group.
                                            rule_barcode = SIString.TryStr(rowRow["brand_no"]).Trim();

                                            if (rule_barcode != string.Empty && brandQty != 0)
                                            {
                                                DataRow drT = dt.NewRow();
                                                drT["row_id"] = sendRowId;
                                                drT["rule_para"] = "BRAND" + brandId;
                                                drT["rule_val"] = rule_barcode;
                                                dt.Rows.Add(drT);
                                                brandId++;
                                            }
                                        }
                                    }
                                }
                                sendRowId++;
                            }
                        }
                        // SetDetailSendData runs once here, after the category pass and before the
                        // tier pass. That is the first point in this path that reads gvSendOther.
                        SetDetailSendData();
                        // Without a list source, the W groups hold only the CLS1 and BRAND rows
                        // from the first pass, with no tiers or gifts. The save still goes ahead
                        // as long as at least one category was written.
                        if (gvList.DtSource != null)
                        {
                            int linkId = 1;
                            // This loop iterates over categories, not list rows. Each non-empty
                            // category receives the full set of threshold tiers under its own
                            // linkId.
                            foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                            {
                                // This blank test must skip exactly the categories the first pass
                                // skipped. If it did not, linkId would drift away from sendRowId
                                // and the tiers would land in another category's group.
                                if (dr["cls_no"].ToString().Trim() != "")
                                {
                                    decimal full_amt = 0;
                                    decimal add_amt = 0;
                                    decimal Limit_qty_ = 0;
                                    decimal Limit_amt_ = 0;
                                    int rowId = 1;
                                    // mulId numbers the tiers from 0, and each tier takes two T
                                    // slots and two L slots. Tier 0 gives T1=add_amt, T2=full_amt,
                                    // L1, L2. Tier 1 gives T3, T4, L3, L4.
                                    int mulId = 0;
                                    int sendBarcodeId = 1;
                                    // rowId comes from the tier row in the list. The gifts below
                                    // therefore belong to that tier, not to the category.
                                    foreach (DataRow row in gvList.DtSource.Rows)
                                    {
                                        // The tier threshold read into full_amt comes from the
                                        // full_qty column. add_amt, Limit_qty and Limit_amt come
                                        // from their own columns of the same list row, and all
                                        // four describe one tier.
                                        full_amt = SIString.TryDec(row["full_qty"]);
                                        add_amt = SIString.TryDec(row["add_amt"]);
                                        Limit_qty_ = SIString.TryDec(row["Limit_qty"]);
                                        Limit_amt_ = SIString.TryDec(row["Limit_amt"]);
                                        rowId = SIString.TryInt(row["row_id"]);
                                        // A tier with a zero full_qty uses no mulId. For example,
                                        // list rows with full_qty 100, 0 and 300 give T1, T2, L1,
                                        // L2 for the 100 tier and T3, T4, L3, L4 for the 300 tier,
                                        // with nothing for the zero row.
                                        if (full_amt != 0)
                                        {
                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            // The odd T slot holds add_amt and the even one holds
                                            // full_amt. Swapping them changes what each tier
                                            // means.
                                            drNew["rule_para"] = "T" + (mulId * 2 + 1);
                                            drNew["rule_val"] = add_amt;
                                            dt.Rows.Add(drNew);

                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "T" + (mulId * 2 + 2);
                                            drNew["rule_val"] = full_amt;
                                            dt.Rows.Add(drNew);

                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "L" + (mulId * 2 + 1);
                                            drNew["rule_val"] = Limit_qty_;
                                            dt.Rows.Add(drNew);

                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "L" + (mulId * 2 + 2);
                                            drNew["rule_val"] = Limit_amt_;
                                            dt.Rows.Add(drNew);

                                            // Without a gift grid, each tier still gets its two T
                                            // rows and two L rows. Only the BC and R keys are
                                            // missing, and mulId still advances for the next tier.
                                            if (gvSendOther.DtSource != null)
                                            {
                                                string send_barcode = string.Empty;
                                                decimal send_qty = 0;
                                                // Gifts are matched by the tier row's own row_id.
                                                // Because the tier loop runs once per category, the
                                                // same gift rows are written again under every
                                                // category's linkId.
                                                DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                                foreach (DataRow drT in rows)
                                                {
                                                    send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                                    send_qty = SIString.TryDec(drT["qty"]);
                                                    if (send_barcode != string.Empty && send_qty != 0)
                                                    {
                                                        drNew = dt.NewRow();
                                                        drNew["row_id"] = linkId;
                                                        // The gift key names its tier's odd T slot. For
                                                        // example, the first gift of the second tier is
                                                        // BC1_T3, with R1_T3 next to it.
                                                        drNew["rule_para"] = "BC" + sendBarcodeId + "_T" + (mulId * 2 + 1);
                                                        drNew["rule_val"] = send_barcode;
                                                        dt.Rows.Add(drNew);

                                                        drNew = dt.NewRow();
                                                        drNew["row_id"] = linkId;
                                                        drNew["rule_para"] = "R" + sendBarcodeId + "_T" + (mulId * 2 + 1);
                                                        drNew["rule_val"] = send_qty;
                                                        dt.Rows.Add(drNew);
                                                        // sendBarcodeId is not reset between tiers, so gift
                                                        // numbering keeps increasing across all tiers of a
                                                        // category.
                                                        sendBarcodeId++;
                                                    }
                                                }
                                            }
                                            // mulId moves only after a written tier, so the T and
                                            // L slot numbers and the _T suffix on that tier's
                                            // gifts stay aligned within the category.
                                            mulId++;
                                        }
                                    }
                                    linkId++;
                                }
                            }
                        }
                    }
                    // O runs after the W block. Only one of the two can match, because range_flag
                    // is a single value.
                    if (MasterModel.range_flag == "O")
                    {
                        // In the O scope each list row is its own group, and every group repeats
                        // all public categories and brands after its gifts. SetDetailSendData
                        // again runs before gvSendOther is first read.
                        SetDetailSendData();
                        if (gvList.DtSource != null)
                        {
                            int linkId = 1;
                            foreach (DataRow dr in gvList.DtSource.Rows)
                            {
                                decimal full_amt = 0;
                                decimal add_amt = 0;
                                decimal Limit_qty_ = 0;
                                decimal Limit_amt_ = 0;
                                int rowId = 1;
                                // In this branch mulId restarts at 1 for every row, so each group
                                // uses T1=add_amt, T2=full_amt, L1 and L2.
                                int mulId = 1;
                                int sendBarcodeId = 1;
                                full_amt = SIString.TryDec(dr["full_qty"]);
                                add_amt = SIString.TryDec(dr["add_amt"]);
                                Limit_qty_ = SIString.TryDec(dr["Limit_qty"]);
                                Limit_amt_ = SIString.TryDec(dr["Limit_amt"]);
                                rowId = SIString.TryInt(dr["row_id"]);
                                // A row with a zero full_qty writes nothing and does not advance
                                // linkId. List rows with full_qty 100, 0 and 200 become groups 1
                                // and 2, and the zero row's gifts are written nowhere.
                                if (full_amt != 0)
                                {
                                    // For example, add_amt 10, full_qty 100, Limit_qty 2 and
                                    // Limit_amt 500 give the group T1=10, T2=100, L1=2 and L2=500,
                                    // in that order in dt.
                                    drNew = dt.NewRow();
                                    drNew["row_id"] = linkId;
                                    drNew["rule_para"] = "T" + mulId;
                                    drNew["rule_val"] = add_amt;
                                    dt.Rows.Add(drNew);

                                    drNew = dt.NewRow();
                                    drNew["row_id"] = linkId;
                                    drNew["rule_para"] = "T" + (mulId + 1);
                                    drNew["rule_val"] = full_amt;
                                    dt.Rows.Add(drNew);

                                    drNew = dt.NewRow();
                                    drNew["row_id"] = linkId;
                                    drNew["rule_para"] = "L" + mulId;
                                    drNew["rule_val"] = Limit_qty_;
                                    dt.Rows.Add(drNew);

                                    drNew = dt.NewRow();
                                    drNew["row_id"] = linkId;
                                    drNew["rule_para"] = "L" + (mulId + 1);
                                    drNew["rule_val"] = Limit_amt_;
                                    dt.Rows.Add(drNew);


                                    if (gvSendOther.DtSource != null)
                                    {
                                        string send_barcode = string.Empty;
                                        decimal send_qty = 0;
                                        // Gifts are matched by the list row's own row_id but
                                        // written under linkId. sendBarcodeId restarts at 1 in
                                        // every group, so each group's gifts run BARCODE1, R1,
                                        // BARCODE2, R2 and so on.
                                        DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                        foreach (DataRow drT in rows)
                                        {
                                            send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                            send_qty = SIString.TryDec(drT["qty"]);
                                            if (send_barcode != string.Empty && send_qty != 0)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "BARCODE" + sendBarcodeId;
                                                drNew["rule_val"] = send_barcode;
                                                dt.Rows.Add(drNew);

                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "R" + sendBarcodeId;
                                                drNew["rule_val"] = send_qty;
                                                dt.Rows.Add(drNew);
                                                sendBarcodeId++;
                                            }
                                        }
                                    }

                                    // Every non-empty category and brand is repeated under each
                                    // rule group. CLS uses the grid position (i+1), so a blank
                                    // category leaves a gap in the numbering, whereas BRAND is
                                    // counted densely.
                                    if (gvPubCLS.DtSource != null)
                                    {
                                        // Categories keep their grid position in the key. Public
                                        // categories A, blank and C give CLS1=A and CLS3=C, and
                                        // that layout repeats in every group.
                                        for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                                        {
                                            DataRow dr2 = gvPubCLS.DtSource.Rows[i];
                                            rule_val = SIString.TryStr(dr2["cls_no"]).Trim();
                                            if (rule_val != string.Empty)
                                            {
                                                DataRow drNew2 = dt.NewRow();
                                                drNew2["row_id"] = linkId;
                                                drNew2["rule_para"] = "CLS" + (i + 1);
                                                drNew2["rule_val"] = rule_val;
                                                dt.Rows.Add(drNew2);
                                            }
                                        }
                                    }
                                    if (gvPubBrand.DtSource != null)
                                    {
                                        rule_val = string.Empty;
                                        int brandId = 1;
                                        foreach (DataRow dr1 in gvPubBrand.DtSource.Rows)
                                        {
                                            rule_val = SIString.TryStr(dr1["brand_no"]).Trim();
                                            if (rule_val != string.Empty)
                                            {
                                                DataRow drNew2 = dt.NewRow();
                                                drNew2["row_id"] = linkId;
                                                drNew2["rule_para"] = "BRAND" + brandId;
                                                drNew2["rule_val"] = rule_val;
                                                dt.Rows.Add(drNew2);
                                                brandId++;
                                            }
                                        }
                                    }
                                    mulId++;
                                    linkId++;
                                }
                            }
                        }
                    }
                }
                else if (MasterModel.rule_no == "FO" && (("I/B/C").IndexOf(MasterModel.range_flag)) >= 0)
                {
                    // For FO on item, brand or category scope, each list row with a non-zero
                    // full_qty becomes one group. SetDetailSendData runs first because the gifts
                    // below come from gvSendOther.
                    SetDetailSendData();
                    if (gvList.DtSource != null)
                    {
                        int linkId = 1;
                        // Rows are taken in grid order, and each written row becomes the next
                        // linkId group. Its gifts come from the gvSendOther rows that carry the
                        // same row_id as the list row.
                        foreach (DataRow dr in gvList.DtSource.Rows)
                        {
                            decimal full_amt = 0;
                            decimal add_amt = 0;
                            decimal Limit_qty_ = 0;
                            decimal Limit_amt_ = 0;
                            int rowId = 1;
                            int mulId = 1;
                            int sendBarcodeId = 1;
                            full_amt = SIString.TryDec(dr["full_qty"]);
                            add_amt = SIString.TryDec(dr["add_amt"]);
                            Limit_qty_ = SIString.TryDec(dr["Limit_qty"]);
                            Limit_amt_ = SIString.TryDec(dr["Limit_amt"]);
                            rowId = SIString.TryInt(dr["row_id"]);
                            // Only rows with a non-zero full_qty create a group. For example,
                            // full_qty 300, add_amt 20, Limit_qty 5 and Limit_amt 1000 give
                            // T2=300, T1=20, L1=5 and L2=1000, followed by the gifts and then the
                            // scope codes.
                            if (full_amt != 0)
                            {
                                drNew = dt.NewRow();
                                drNew["row_id"] = linkId;
                                // The T2/T1 slots are fixed here and, unlike in W/O, are written
                                // in reverse order: T2 is the threshold and T1 is add_amt. A
                                // single tier is assumed per group.
                                drNew["rule_para"] = "T2";
                                drNew["rule_val"] = full_amt;
                                dt.Rows.Add(drNew);

                                drNew = dt.NewRow();
                                drNew["row_id"] = linkId;
                                drNew["rule_para"] = "T1";
                                drNew["rule_val"] = add_amt;
                                dt.Rows.Add(drNew);

                                drNew = dt.NewRow();
                                drNew["row_id"] = linkId;
                                drNew["rule_para"] = "L1";
                                drNew["rule_val"] = Limit_qty_;
                                dt.Rows.Add(drNew);

                                drNew = dt.NewRow();
                                drNew["row_id"] = linkId;
                                drNew["rule_para"] = "L2";
                                drNew["rule_val"] = Limit_amt_;
                                dt.Rows.Add(drNew);

                                #region 送品
                                if (gvSendOther.DtSource != null)
                                {
                                    string send_barcode = string.Empty;
                                    decimal send_qty = 0;
                                    // As in the other FO branches, gifts are found by the list
                                    // row's row_id and written under the compacted linkId, and
                                    // sendBarcodeId restarts at 1 for each group.
                                    DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                    foreach (DataRow drT in rows)
                                    {
                                        send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                        send_qty = SIString.TryDec(drT["qty"]);
                                        if (send_barcode != string.Empty && send_qty != 0)
                                        {
                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "BARCODE" + sendBarcodeId;
                                            drNew["rule_val"] = send_barcode;
                                            dt.Rows.Add(drNew);

                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "R" + sendBarcodeId;
                                            drNew["rule_val"] = send_qty;
                                            dt.Rows.Add(drNew);
                                            //买赠商品买翻倍
                                            if (cbxDoubleFF.Checked)
                                            {
                                                // With cbxDoubleFF checked, each written gift also
                                                // gets a D row holding 1 with the gift's own index.
                                                // It is the same flag the FF branch writes, so both
                                                // rules read doubling from one checkbox.
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "D" + sendBarcodeId;
                                                drNew["rule_val"] = "1";
                                                dt.Rows.Add(drNew);
                                            }
                                            sendBarcodeId++;
                                        }
                                    }
                                }
                                #endregion
                                #region 商品编码
                                // Only one code list is attached, and range_flag chooses it: items
                                // from gvItem for I, categories from gvPubCLS for C, brands from
                                // gvPubBrand for B. The chosen list is repeated in full under
                                // every group, and its counter restarts at 1 each time.
                                if (MasterModel.range_flag == "I")
                                {
                                    if (gvItem.DtSource != null)
                                    {
                                        string item_no = string.Empty;
                                        int customerId = 1;
                                        // Blank item cells are skipped without using an ITEM
                                        // number. Items A, blank and C give ITEM1=A and ITEM2=C in
                                        // every group.
                                        foreach (DataRow dr1 in gvItem.DtSource.Rows)
                                        {
                                            item_no = SIString.TryStr(dr1["item_no"]).Trim();
                                            if (item_no != string.Empty)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "ITEM" + customerId;
                                                drNew["rule_val"] = item_no;
                                                dt.Rows.Add(drNew);
                                                customerId++;
                                            }
                                        }
                                    }
                                }
                                #endregion
                                else if (MasterModel.range_flag == "C")
                                {
                                    if (gvPubCLS.DtSource != null)
                                    {
                                        rule_val = string.Empty;
                                        int customerId = 1;
                                        // Unlike the FO O branch, which keys categories by grid
                                        // position, C scope here numbers them densely. Public
                                        // categories A, blank and C become CLS1=A and CLS2=C.
                                        foreach (DataRow dr1 in gvPubCLS.DtSource.Rows)
                                        {
                                            rule_val = SIString.TryStr(dr1["cls_no"]).Trim();
                                            if (rule_val != string.Empty)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "CLS" + customerId;
                                                drNew["rule_val"] = rule_val;
                                                dt.Rows.Add(drNew);
                                                customerId++;
                                            }
                                        }
                                    }
                                }
                                else if ((MasterModel.range_flag == "B") && (gvPubBrand.DtSource != null))
                                {
                                    rule_val = string.Empty;
                                    int customerId = 1;
                                    foreach (DataRow dr1 in gvPubBrand.DtSource.Rows)
                                    {
                                        rule_val = SIString.TryStr(dr1["brand_no"]).Trim();
                                        if (rule_val != string.Empty)
                                        {
                                            drNew = dt.NewRow();
                                            drNew["row_id"] = linkId;
                                            drNew["rule_para"] = "BRAND" + customerId;
                                            drNew["rule_val"] = rule_val;
                                            dt.Rows.Add(drNew);
                                            customerId++;
                                        }
                                    }
                                }
                                mulId++;
                                linkId++;
                            }
                        }
                    }
                }
                else
                {
                    #region 明细套明细表格数据转换
                    // This is multi-detail mode for the MT rule: every list entry (category, brand
                    // or item) and every GR1 tier is written under one group.
                    if (chkM.Checked && MasterModel.rule_no == "MT" && (MasterModel.range_flag == "B" || MasterModel.range_flag == "C" || MasterModel.range_flag == "I"))
                    {
                        #region 品类、品牌或单品级别多条明细满足条件一起赠送

                        // gvList.DtSource is dereferenced without a null check in this branch.
                        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                        {
                            // Each list row is read by its position i, and the key suffix is i+1,
                            // so a code's number is its grid position rather than a running count.
                            // gvList.DtSource must be bound on this path.
                            DataRow row = gvList.DtSource.Rows[i];
                            if (gvList.DtSource.Columns.Contains("cls_no") && MasterModel.range_flag == "C")
                            {
                                rule_val = SIString.TryStr(row["cls_no"]).Trim();
                                if (rule_val == string.Empty)
                                {
                                    // A continue on a blank code skips the remaining column checks
                                    // for this row. At most one of the three applies, because
                                    // range_flag selects it.
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                // rowIndex is still 1 here because nothing before this point
                                // changes it. All MT rows therefore share row_id 1.
                                drT["row_id"] = rowIndex;
                                // For example, a blank first category row followed by category A
                                // gives CLS2=A under row_id 1, with no CLS1 row.
                                drT["rule_para"] = "CLS" + (i + 1);
                                drT["rule_val"] = rule_val;
                                dt.Rows.Add(drT);
                            }
                            if (gvList.DtSource.Columns.Contains("brand_no") && MasterModel.range_flag == "B")
                            {
                                rule_val = SIString.TryStr(row["brand_no"]).Trim();
                                if (rule_val == string.Empty)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "BRAND" + (i + 1);
                                drT["rule_val"] = rule_val;
                                dt.Rows.Add(drT);
                            }
                            // A blank item is skipped with an if rather than a continue. This is
                            // the last check in the loop body, so both have the same effect.
                            if (gvList.DtSource.Columns.Contains("item_no") && MasterModel.range_flag == "I")
                            {
                                rule_val = SIString.TryStr(row["item_no"]).Trim();
                                if (rule_val != string.Empty)
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = rowIndex;
                                    drT["rule_para"] = "ITEM" + (i + 1);
                                    drT["rule_val"] = rule_val;
                                    dt.Rows.Add(drT);
                                }
                            }
                        }
                        // The tiers are read from GR1 only after all codes, so the T and R rows
                        // follow the code rows in dt. GR1.DtSource is read directly, so this path
                        // needs GR1 bound.
                        for (int i = 0; i < GR1.DtSource.Rows.Count; i++)
                        {
                            DataRow row = GR1.DtSource.Rows[i];
                            if (MasterModel.range_flag == "C" || MasterModel.range_flag == "B" || MasterModel.range_flag == "I")
                            {
                                // rule_val is taken from full_qty as trimmed text, so "0" is still
                                // written. Only an empty cell is skipped.
                                rule_val = SIString.TryStr(row["full_qty"]).Trim();
                                if (rule_val != string.Empty)
                                {
                                    DataRow dr3 = dt.NewRow();
                                    dr3["row_id"] = rowIndex;
                                    dr3["rule_val"] = rule_val;
                                    // T and R take the GR1 position i+1, so a blank full_qty cell
                                    // leaves a gap. For example, rows of 5, blank and 8 give T1=5
                                    // and T3=8, each with its R row of the same number.
                                    dr3["rule_para"] = "T" + (i + 1);
                                    dt.Rows.Add(dr3);

                                    DataRow dr4 = dt.NewRow();
                                    // The matching R value comes from the full_amt column of the
                                    // same GR1 row, with the same index. For example, T2=5 goes
                                    // with R2=50.
                                    decimal amt = SIString.TryDec(SIString.TryStr(row["full_amt"]).Trim());
                                    // amt is parsed as a decimal from the trimmed full_amt text,
                                    // so the R value is always numeric. The T value beside it
                                    // keeps the full_qty cell's text as typed.
                                    dr4["row_id"] = rowIndex;
                                    dr4["rule_val"] = amt;
                                    dr4["rule_para"] = "R" + (i + 1);
                                    dt.Rows.Add(dr4);
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // pubClsDone makes the per-row loop below run only when the
                        // category-driven loop was not taken. Without it, the rows would be
                        // written twice.
                        bool pubClsDone = false;
                        // The category-driven path is taken for multi-detail mode except for
                        // DM/MD, for MP/FB on item scope, and for DF on category or brand scope.
                        if (chkM.Checked && MasterModel.rule_no != "DM" && MasterModel.rule_no != "MD")
                        {
                            // When any of these exclusions holds, pubClsDone stays false, and the
                            // list rows go through the per-row loop further down instead of this
                            // category loop. An unchecked chkM always takes that route.
                            if (!((MasterModel.rule_no == "MP" || MasterModel.rule_no == "FB") && (MasterModel.range_flag == "I")))
                            {
                                if (!((MasterModel.rule_no == "DF") && ((MasterModel.range_flag == "C") || (MasterModel.range_flag == "B"))))
                                {
                                    // gvPubCLS.DtSource is dereferenced without a check, so every
                                    // rule that reaches this loop needs the category grid bound,
                                    // whatever its scope.
                                    for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                                    {
                                        DataRow row = gvPubCLS.DtSource.Rows[i];
                                        // Category rows are written for every scope except O
                                        // combined with the gift, coupon or amount-off rules
                                        // FI/FG/FT/FH/FC/FD, and FM with O is forced in. The
                                        // Columns.Contains check does not guard the FM case.
                                        if ((gvPubCLS.DtSource.Columns.Contains("cls_no") &&
                                            (MasterModel.range_flag == "W" ||
                                            MasterModel.range_flag == "C" ||
                                            MasterModel.range_flag == "B" ||
                                            MasterModel.range_flag == "I" ||
                                            (MasterModel.range_flag == "O" && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FT" && MasterModel.rule_no != "FH" && MasterModel.rule_no != "FC" && MasterModel.rule_no != "FD"))) ||
                                            (MasterModel.range_flag == "O" && MasterModel.rule_no == "FM"))
                                        {
                                            // A blank category hits continue, which also skips the
                                            // W tiers and the rowIndex++ at the bottom, so it uses
                                            // no group number. A blank category still advances
                                            // rowIndex only when the surrounding condition is
                                            // false, as for O with the excluded rules.
                                            rule_val = SIString.TryStr(row["cls_no"]).Trim();
                                            if (rule_val == string.Empty)
                                            {
                                                continue;
                                            }
                                            DataRow drT = dt.NewRow();
                                            drT["row_id"] = rowIndex;
                                            // For O, all categories share row_id 1 and are
                                            // numbered CLS{n}. For any other scope, each category
                                            // becomes its own group, given as row_id = rowIndex,
                                            // with the single key CLS1.
                                            if (MasterModel.range_flag == "O")
                                            {
                                                // O numbers the categories by rowIndex inside group
                                                // 1. Blank categories stop at the continue above, so
                                                // the keys stay dense: CLS1, CLS2 and so on.
                                                drT["row_id"] = 1;
                                                drT["rule_para"] = "CLS" + rowIndex;
                                            }
                                            else
                                            {
                                                drT["rule_para"] = "CLS1";
                                            }
                                            drT["rule_val"] = rule_val;
                                            dt.Rows.Add(drT);
                                        }
                                        // For W, each category group also gets the tiers of the
                                        // active rule and its own "other" brands under the same
                                        // rowIndex. Every category therefore repeats the same tier
                                        // table.
                                        if (MasterModel.range_flag == "W")
                                        {
                                            // The MA tiers come from gvSetBCls, not from the list,
                                            // and are written into the current category's group.
                                            // With no gvSetBCls source, the group keeps only CLS1
                                            // and its brands.
                                            if ((MasterModel.rule_no == "MA") && (gvSetBCls.DtSource != null))
                                            {
                                                decimal fullAmt = 0;
                                                decimal discount = 1;
                                                // linkId restarts at 1 for each category. For
                                                // example, gvSetBCls rows (500, 0.9), (0, 0.8) and
                                                // (1000, 0.8) give T1=500, R1=0.9, T2=1000, R2=0.8
                                                // under every category's rowIndex. The zero row is
                                                // skipped.
                                                int linkId = 1;
                                                foreach (DataRow drConidtion in gvSetBCls.DtSource.Rows)
                                                {
                                                    fullAmt = SIString.TryDec(drConidtion["full_amt"]);
                                                    discount = SIString.TryDec(drConidtion["discount"]);
                                                    // A tier row is written only when both its threshold
                                                    // and its discount are non-zero. linkId stays dense,
                                                    // so a blank tier leaves no gap.
                                                    if (fullAmt != 0 && discount != 0)
                                                    {
                                                        DataRow drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "T" + linkId;
                                                        drConidtionNew["rule_val"] = fullAmt;
                                                        dt.Rows.Add(drConidtionNew);

                                                        drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "R" + linkId;
                                                        drConidtionNew["rule_val"] = discount;
                                                        dt.Rows.Add(drConidtionNew);
                                                        linkId++;
                                                    }
                                                }
                                            }
                                            //品牌全单满数量折扣促销
                                            if ((MasterModel.rule_no == "MQ") && (gvSetBCls.DtSource != null))
                                            {
                                                // MQ uses the same layout as MA, with T from
                                                // full_qty and R from discount. It shares the
                                                // per-category restart of linkId and skips a row
                                                // when either value is zero.
                                                decimal fullQty = 0;
                                                decimal discount = 1;
                                                int linkId = 1;
                                                foreach (DataRow drConidtion in gvSetBCls.DtSource.Rows)
                                                {
                                                    fullQty = SIString.TryDec(drConidtion["full_qty"]);
                                                    discount = SIString.TryDec(drConidtion["discount"]);
                                                    if (fullQty != 0 && discount != 0)
                                                    {
                                                        DataRow drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "T" + linkId;
                                                        drConidtionNew["rule_val"] = fullQty;
                                                        dt.Rows.Add(drConidtionNew);

                                                        drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "R" + linkId;
                                                        drConidtionNew["rule_val"] = discount;
                                                        dt.Rows.Add(drConidtionNew);
                                                        linkId++;
                                                    }
                                                }
                                            }
                                            // For FS, FR and FM, the tiers pair full_amt (T) with
                                            // send_amt (R).
                                            if ((MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR" || MasterModel.rule_no == "FM") && (gvList.DtSource != null))
                                            {
                                                // For FS, FR and FM, the tiers come from the list
                                                // rows rather than from gvSetBCls. A row is written
                                                // only when both full_amt and send_amt are non-zero,
                                                // and every category repeats the same T/R series.
                                                decimal full_amt = 0;
                                                decimal add_amt = 0;
                                                int linkId = 1;
                                                foreach (DataRow row1 in gvList.DtSource.Rows)
                                                {
                                                    full_amt = SIString.TryDec(row1["full_amt"]);
                                                    add_amt = SIString.TryDec(row1["send_amt"]);
                                                    if (full_amt != 0 && add_amt != 0)
                                                    {
                                                        DataRow drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "T" + linkId;
                                                        drConidtionNew["rule_val"] = full_amt;
                                                        dt.Rows.Add(drConidtionNew);

                                                        drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "R" + linkId;
                                                        drConidtionNew["rule_val"] = add_amt;
                                                        dt.Rows.Add(drConidtionNew);
                                                        linkId++;
                                                    }
                                                }
                                            }
                                            // For MS, the threshold comes from full_qty and R
                                            // comes from pay_amt.
                                            if ((MasterModel.rule_no == "MS") && (gvList.DtSource != null))
                                            {
                                                // MS pairs full_qty with pay_amt and restarts at T1
                                                // for every category. Each category's group holds
                                                // the same T1/R1, T2/R2 series in list order.
                                                decimal full_amt = 0;
                                                decimal add_amt = 0;
                                                int linkId = 1;
                                                foreach (DataRow row1 in gvList.DtSource.Rows)
                                                {
                                                    full_amt = SIString.TryDec(row1["full_qty"]);
                                                    add_amt = SIString.TryDec(row1["pay_amt"]);
                                                    if (full_amt != 0 && add_amt != 0)
                                                    {
                                                        DataRow drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "T" + linkId;
                                                        drConidtionNew["rule_val"] = full_amt;
                                                        dt.Rows.Add(drConidtionNew);

                                                        drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "R" + linkId;
                                                        drConidtionNew["rule_val"] = add_amt;
                                                        dt.Rows.Add(drConidtionNew);
                                                        linkId++;
                                                    }
                                                }
                                            }
                                            // For MP, full_qty is paired with send_qty.
                                            if ((MasterModel.rule_no == "MP") && (gvList.DtSource != null))
                                            {
                                                // For example, list rows (full_qty 3, send_qty 1)
                                                // and (full_qty 6, send_qty 0) give only T1=3 and
                                                // R1=1 in each category group. MP on item scope
                                                // never reaches this loop.
                                                decimal full_amt = 0;
                                                decimal add_amt = 0;
                                                int linkId = 1;
                                                foreach (DataRow row1 in gvList.DtSource.Rows)
                                                {
                                                    full_amt = SIString.TryDec(row1["full_qty"]);
                                                    add_amt = SIString.TryDec(row1["send_qty"]);
                                                    if (full_amt != 0 && add_amt != 0)
                                                    {
                                                        DataRow drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "T" + linkId;
                                                        drConidtionNew["rule_val"] = full_amt;
                                                        dt.Rows.Add(drConidtionNew);

                                                        drConidtionNew = dt.NewRow();
                                                        drConidtionNew["row_id"] = rowIndex;
                                                        drConidtionNew["rule_para"] = "R" + linkId;
                                                        drConidtionNew["rule_val"] = add_amt;
                                                        dt.Rows.Add(drConidtionNew);
                                                        linkId++;
                                                    }
                                                }
                                            }
                                            // The category's other brands are appended after its
                                            // tiers. Within each W group, dt therefore holds CLS1,
                                            // then the tier rows, then the BRAND rows.
                                            if (gvPubBrandOther.DtSource != null)
                                            {
                                                // brandQty starts at 1 for every category, so the
                                                // first matching non-blank brand always passes the
                                                // brandQty test.
                                                decimal brandQty = 1;
                                                rule_barcode = string.Empty;
                                                int brandId = 1;
                                                // The "other" brands are looked up by the category
                                                // grid's row_id, not by rowIndex. The two differ
                                                // once a blank category has been skipped.
                                                gridRowId = SIString.TryInt(row["row_id"]);
                                                DataRow[] rowby = gvPubBrandOther.DtSource.Select("(row_id = '" + gridRowId + "')");
                                                if (rowby.Length > 0)
                                                {
                                                    foreach (DataRow rowRow in rowby)
                                                    {
                                                        rule_barcode = SIString.TryStr(rowRow["brand_no"]).Trim();

                                                        if (rule_barcode != string.Empty && brandQty != 0)
                                                        {
                                                            DataRow drT = dt.NewRow();
                                                            drT["row_id"] = rowIndex;
                                                            drT["rule_para"] = "BRAND" + brandId;
                                                            drT["rule_val"] = rule_barcode;
                                                            dt.Rows.Add(drT);

                                                            // For MD, each brand gets its own R discount with
                                                            // the same index, for example BRAND2 with R2.
                                                            // brandQty takes that discount, so a zero discount
                                                            // stops the later brands of this category from being
                                                            // written.
                                                            if (MasterModel.rule_no == "MD")
                                                            {
                                                                brandQty = SIString.TryDec(rowRow["discount"]);
                                                                DataRow drT1 = dt.NewRow();
                                                                drT1["row_id"] = rowIndex;
                                                                drT1["rule_para"] = "R" + brandId;
                                                                drT1["rule_val"] = brandQty;
                                                                dt.Rows.Add(drT1);
                                                            }
                                                            brandId++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // This increments even for blank categories that were
                                        // skipped, so row_id groups can have gaps that match the
                                        // grid positions.
                                        rowIndex++;
                                    }
                                    // pubClsDone is set once the loop has run, even when gvPubCLS
                                    // has no rows. The per-row loop is then skipped, so the list
                                    // grid adds nothing through it, and only the later blocks can
                                    // fill dt.
                                    pubClsDone = true;
                                }
                            }
                        }

                        #region 不是品类、品牌、单品级别多条明细满足条件一起赠送
                        // This runs only when the category-driven loop did not handle the rows.
                        // Each list row becomes one group identified by rowIndex.
                        for (int i = 0; !pubClsDone && i < gvList.DtSource.Rows.Count; i++)
                        {
                            // gvList.DtSource is read directly here. Each block below adds rows
                            // only when the list grid has the column it tests, so this one loop
                            // serves every grid layout. The blocks run in a fixed order: codes,
                            // values, limits, groups, then the W tiers and brands.
                            DataRow row = gvList.DtSource.Rows[i];
                            // 满折、满减、直接折扣支持多条明细
                            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG" ||
                                MasterModel.rule_no == "FT" ||
                                MasterModel.rule_no == "FH" ||
                                MasterModel.rule_no == "FC" ||
                                MasterModel.rule_no == "FD" ||
                                MasterModel.rule_no == "FK"
                                )
                            {
                                // For the tiered-gift and discount rules, the list row's own
                                // row_id replaces the running counter. The gift rows keyed by that
                                // row_id then match its group.
                                if (gvList.DtSource.Columns.Contains("row_id"))
                                {
                                    gridRowId = SIString.TryInt(row["row_id"]);
                                }
                                // A row_id that is missing or parses to 0 keeps the running
                                // rowIndex. gridRowId can also carry a value from a previous row
                                // when the column is absent.
                                if (gridRowId > 0)
                                {
                                    // For example, a list row with row_id 4 writes its codes and
                                    // values under row_id 4 even if it is the first row. The
                                    // rowIndex++ at the bottom is then overwritten by the next
                                    // row's own row_id.
                                    rowIndex = gridRowId;
                                }
                            }
                            if (gvList.DtSource.Columns.Contains("brand_no"))
                            {
                                rule_val = SIString.TryStr(row["brand_no"]).Trim();
                                // Every continue in this loop also skips the rowIndex++ at the
                                // bottom. A blank row therefore reuses its index for the next row.
                                if (rule_val == string.Empty)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                // DM puts all brands in group 1, numbered by rowIndex. Other rules
                                // place each brand in its own group as BRAND1.
                                if (MasterModel.rule_no == "DM")
                                {
                                    // With DM, the brands of consecutive written rows become
                                    // BRAND1, BRAND2 and so on, all under row_id 1. That is also
                                    // where the DM tiers are appended later.
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "BRAND" + rowIndex;
                                }
                                else
                                {
                                    drT["rule_para"] = "BRAND1";
                                }
                                drT["rule_val"] = rule_val;
                                dt.Rows.Add(drT);
                            }
                            // For W and O, categories are handled further down so that their
                            // row_id rules differ. Here they cover only B, C and I.
                            if (gvList.DtSource.Columns.Contains("cls_no") && MasterModel.range_flag != "W" && MasterModel.range_flag != "O")
                            {
                                rule_val = SIString.TryStr(row["cls_no"]).Trim();
                                if (rule_val == string.Empty)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                if (MasterModel.rule_no == "DM")
                                {
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "CLS" + rowIndex;
                                }
                                else
                                {
                                    drT["rule_para"] = "CLS1";
                                }
                                drT["rule_val"] = rule_val;
                                dt.Rows.Add(drT);
                            }
                            if (gvList.DtSource.Columns.Contains("item_no"))
                            {
                                // Items are trimmed, and a blank item ends the row before the
                                // ExsitGoods check, so only non-blank codes are looked up.
                                rule_val = SIString.TryStr(row["item_no"]).Trim();
                                if (rule_val == string.Empty)
                                {
                                    continue;
                                }
                                // This is the only database existence check during conversion. An
                                // unknown item aborts the whole save with an alert, and nothing is
                                // written.
                                if (!_detailBll.ExsitGoods(rule_val))
                                {
                                    // The alert names the missing code. Returning here leaves
                                    // SavaData uncalled, and the rows already in dt go no further.
                                    Alert("不存在对应的[" + rule_val + "]商品！", this.Page);
                                    return;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                // PG numbers items within their own group. DM and MP collect all
                                // items into group 1. Every other rule uses one item per group
                                // under ITEM1.
                                if (MasterModel.rule_no == "PG")
                                {
                                    drT["rule_para"] = "ITEM" + rowIndex;
                                }
                                else if (MasterModel.rule_no == "DM" || MasterModel.rule_no == "MP")
                                {
                                    // DM and MP gather every item into group 1 keyed by rowIndex,
                                    // for example ITEM1 and ITEM2 from two consecutive written
                                    // rows. Their tiers are later added to the same group 1.
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "ITEM" + rowIndex;
                                }
                                else
                                {
                                    drT["rule_para"] = "ITEM1";
                                }
                                drT["rule_val"] = rule_val;
                                dt.Rows.Add(drT);
                            }
                            if (gvList.DtSource.Columns.Contains("cls_no"))
                            {
                                // List categories for W and O scope are written here, after the
                                // item check. O forces them into group 1 as CLS{rowIndex}, and W
                                // gives each list row its own group with CLS1.
                                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                                {
                                    rule_val = SIString.TryStr(row["cls_no"]).Trim();
                                    if (rule_val == string.Empty)
                                    {
                                        continue;
                                    }
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = rowIndex;
                                    if (MasterModel.range_flag == "O")
                                    {
                                        drT["row_id"] = 1;
                                        drT["rule_para"] = "CLS" + rowIndex;
                                    }
                                    else
                                    {
                                        drT["rule_para"] = "CLS1";
                                    }
                                    drT["rule_val"] = rule_val;
                                    dt.Rows.Add(drT);
                                }
                            }
                            if (gvList.DtSource.Columns.Contains("discount"))
                            {
                                // A zero discount ends this row's conversion, after any brand,
                                // category or item row already written above for it.
                                barcodeqty = SIString.TryDec(row["discount"]);
                                // A zero discount skips the row entirely, including the limits,
                                // gifts and rowIndex++.
                                if (barcodeqty == 0)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "R1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (gvList.DtSource.Columns.Contains("full_amt"))
                            {
                                // A zero full_amt likewise ends the row here. None of the T, R,
                                // limit or group rows that follow are written for it, while the
                                // code and discount rows already added are kept.
                                barcodeqty = SIString.TryDec(row["full_amt"]);
                                if (barcodeqty == 0)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                // FI and FK store the amount threshold in T2 because T1 is taken
                                // by add_amt, written further down for rows that have that column.
                                if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FK")
                                {
                                    // For example, under FI a row with full_amt 200 and add_amt 10
                                    // gives T2=200 here and T1=10 from the add_amt block further
                                    // down, both in the same group.
                                    drT["rule_para"] = "T2";
                                }
                                else
                                {
                                    drT["rule_para"] = "T1";
                                }
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (gvList.DtSource.Columns.Contains("full_qty"))
                            {
                                // PG keys the quantity by group, FN puts it into T2, and every
                                // other rule puts it into T1. rdoPGT's visibility and state matter
                                // only when the quantity is zero.
                                barcodeqty = SIString.TryDec(row["full_qty"]);
                                // A zero quantity is dropped when the PGT option is shown but
                                // unchecked, and always for FG. In every other case a zero T is
                                // still saved.
                                if ((barcodeqty == 0 && rdoPGT.Visible && !rdoPGT.Checked) || (MasterModel.rule_no == "FG" && barcodeqty == 0))
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                // PG keys its thresholds by group, matching its ITEM and R keys.
                                // For example, group 3 gets ITEM3, T3 and R3.
                                if (MasterModel.rule_no == "PG")
                                {
                                    drT["rule_para"] = "T" + rowIndex;
                                }
                                else if (MasterModel.rule_no == "FN")
                                {
                                    drT["rule_para"] = "T2";
                                }
                                else
                                {
                                    drT["rule_para"] = "T1";
                                }
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            // The PS rule writes limit_qty into T2 even when it is zero.
                            if (MasterModel.rule_no == "PS" && gvList.DtSource.Columns.Contains("limit_qty"))
                            {
                                barcodeqty = SIString.TryDec(row["limit_qty"]);
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "T2";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (gvList.DtSource.Columns.Contains("spec_price"))
                            {
                                // rdoP and rdoPE together decide which prices survive. With both
                                // checked, 0 is saved and -1 is dropped. Otherwise 0 is dropped
                                // for every rule except PG, while a negative price is saved.
                                barcodeqty = SIString.TryDec(row["spec_price"]);
                                // When both the P and PE options are checked, a zero special price
                                // is kept and only a negative one is dropped. Otherwise zero is
                                // dropped, except for PG.
                                if (rdoP.Checked && rdoPE.Checked)
                                {
                                    if (barcodeqty < 0)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (MasterModel.rule_no != "PG" && barcodeqty == 0)
                                    { continue; }
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                if (MasterModel.rule_no == "PG")
                                {
                                    // PG's price goes to R{rowIndex}, beside its ITEM and T keys
                                    // of the same number. Every other rule writes the price as R1.
                                    drT["rule_para"] = "R" + rowIndex;
                                }
                                else
                                {
                                    drT["rule_para"] = "R1";
                                }
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);
                            }
                            // vip_num and add_amt both write T1. A grid that had both columns
                            // would get two T1 rows in the same group.
                            if (gvList.DtSource.Columns.Contains("vip_num"))
                            {
                                // vip_num is saved as T1 even when it is zero, because no test
                                // guards it before the row is added.
                                barcodeqty = SIString.TryDec(row["vip_num"]);
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "T1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (gvList.DtSource.Columns.Contains("add_amt"))
                            {
                                // add_amt is always written when the column exists, zero included,
                                // so every FI or FK group that passed the full_amt check carries a
                                // T1.
                                barcodeqty = SIString.TryDec(row["add_amt"]);
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "T1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (MasterModel.rule_no == "FG")
                            {
                                if (gvList.DtSource.Columns.Contains("Limit_qty"))
                                {
                                    // FG's limits go to L1 and L2, zero values included, in every
                                    // scope that reaches the per-row loop.
                                    barcodeqty = SIString.TryDec(row["Limit_qty"]);
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = rowIndex;
                                    drT["rule_para"] = "L1";
                                    drT["rule_val"] = barcodeqty;
                                    dt.Rows.Add(drT);

                                }
                                if (gvList.DtSource.Columns.Contains("Limit_amt"))
                                {
                                    barcodeqty = SIString.TryDec(row["Limit_amt"]);
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = rowIndex;
                                    drT["rule_para"] = "L2";
                                    drT["rule_val"] = barcodeqty;
                                    dt.Rows.Add(drT);

                                }
                            }
                            // For FI and FN, limits are written here only outside W and O. The W
                            // and O branches further down write their own L slots.
                            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN")
                            {
                                if (!MasterModel.range_flag.Equals("W") && !MasterModel.range_flag.Equals("O"))
                                {
                                    if (gvList.DtSource.Columns.Contains("Limit_qty"))
                                    {
                                        barcodeqty = SIString.TryDec(row["Limit_qty"]);
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex;
                                        drT["rule_para"] = "L1";
                                        drT["rule_val"] = barcodeqty;
                                        dt.Rows.Add(drT);

                                    }
                                    if (gvList.DtSource.Columns.Contains("Limit_amt"))
                                    {
                                        barcodeqty = SIString.TryDec(row["Limit_amt"]);
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex;
                                        drT["rule_para"] = "L2";
                                        drT["rule_val"] = barcodeqty;
                                        dt.Rows.Add(drT);
                                    }
                                }
                            }
                            if (gvList.DtSource.Columns.Contains("reduce_amt"))
                            {
                                // A zero reduce_amt ends the row after its code, threshold and
                                // limits have been written. A non-zero value becomes R1.
                                barcodeqty = SIString.TryDec(row["reduce_amt"]);
                                if (barcodeqty == 0)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "R1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);

                            }
                            if (gvList.DtSource.Columns.Contains("send_amt"))
                            {
                                // send_amt follows the same rule as reduce_amt: zero ends the row,
                                // and a non-zero value becomes R1.
                                barcodeqty = SIString.TryDec(row["send_amt"]);
                                if (barcodeqty == 0)
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "R1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);
                            }
                            // The group key uses the row's own index, for example G3 under row_id
                            // 3, not G1.
                            if (gvList.DtSource.Columns.Contains("group_no"))
                            {
                                rule_barcode = SIString.TryStr(row["group_no"]).Trim();
                                if (rule_barcode.Equals(""))
                                {
                                    continue;
                                }
                                DataRow drT = dt.NewRow();
                                // A blank group_no ends the row before pay_amt, send_qty and the W
                                // tiers are written.
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "G" + rowIndex;
                                drT["rule_val"] = rule_barcode;
                                dt.Rows.Add(drT);
                            }
                            // pay_amt and send_qty are written as R1 even when they are zero.
                            if (gvList.DtSource.Columns.Contains("pay_amt"))
                            {
                                barcodeqty = SIString.TryDec(row["pay_amt"]);
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "R1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);
                            }
                            if (gvList.DtSource.Columns.Contains("send_qty"))
                            {
                                barcodeqty = SIString.TryDec(row["send_qty"]);
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = rowIndex;
                                drT["rule_para"] = "R1";
                                drT["rule_val"] = barcodeqty;
                                dt.Rows.Add(drT);
                            }
                            // For W scope in the per-row loop, the MA and MQ tiers from gvSetBCls
                            // are repeated in every list row's group, numbered from T1 each time.
                            if (MasterModel.range_flag == "W")
                            {
                                if ((MasterModel.rule_no == "MA") && (gvSetBCls.DtSource != null))
                                {
                                    decimal fullAmt = 0;
                                    decimal discount = 1;
                                    int linkId = 1;
                                    foreach (DataRow gvConidtion in gvSetBCls.DtSource.Rows)
                                    {
                                        fullAmt = SIString.TryDec(gvConidtion["full_amt"]);
                                        discount = SIString.TryDec(gvConidtion["discount"]);
                                        if (fullAmt != 0 && discount != 0)
                                        {
                                            DataRow drConidtionNew = dt.NewRow();
                                            drConidtionNew["row_id"] = rowIndex;
                                            drConidtionNew["rule_para"] = "T" + linkId;
                                            drConidtionNew["rule_val"] = fullAmt;
                                            dt.Rows.Add(drConidtionNew);

                                            drConidtionNew = dt.NewRow();
                                            drConidtionNew["row_id"] = rowIndex;
                                            drConidtionNew["rule_para"] = "R" + linkId;
                                            drConidtionNew["rule_val"] = discount;
                                            dt.Rows.Add(drConidtionNew);
                                            linkId++;
                                        }
                                    }
                                }
                                if ((MasterModel.rule_no == "MQ") && (gvSetBCls.DtSource != null))
                                {
                                    decimal fullQty = 0;
                                    decimal discount = 1;
                                    int linkId = 1;
                                    foreach (DataRow gvConidtion in gvSetBCls.DtSource.Rows)
                                    {
                                        fullQty = SIString.TryDec(gvConidtion["full_qty"]);
                                        discount = SIString.TryDec(gvConidtion["discount"]);
                                        if (fullQty != 0 && discount != 0)
                                        {
                                            DataRow drConidtionNew = dt.NewRow();
                                            drConidtionNew["row_id"] = rowIndex;
                                            drConidtionNew["rule_para"] = "T" + linkId;
                                            drConidtionNew["rule_val"] = fullQty;
                                            dt.Rows.Add(drConidtionNew);

                                            drConidtionNew = dt.NewRow();
                                            drConidtionNew["row_id"] = rowIndex;
                                            drConidtionNew["rule_para"] = "R" + linkId;
                                            drConidtionNew["rule_val"] = discount;
                                            dt.Rows.Add(drConidtionNew);
                                            linkId++;
                                        }
                                    }
                                }
                                // For W, brands come from gvBrandOther, keyed by the list row's
                                // row_id. This grid is not the gvPubBrandOther used in the
                                // category-driven loop.
                                if (gvBrandOther.DtSource != null)
                                {
                                    // brandQty starts at 1 and changes only under MD, so for every
                                    // other rule each non-blank matching brand is written.
                                    decimal brandQty = 1;
                                    rule_barcode = string.Empty;
                                    int brandId = 1;
                                    // gvBrandOther is filtered by the list row's row_id, while the
                                    // brands are written under rowIndex. For the FI-type rules
                                    // these two numbers are the same; for the others they can
                                    // differ.
                                    gridRowId = SIString.TryInt(row["row_id"]);
                                    DataRow[] rowby = gvBrandOther.DtSource.Select("(row_id = '" + gridRowId + "')");
                                    if (rowby.Length > 0)
                                    {
                                        foreach (DataRow rowRow in rowby)
                                        {
                                            rule_barcode = SIString.TryStr(rowRow["brand_no"]).Trim();

                                            if (rule_barcode != string.Empty && brandQty != 0)
                                            {
                                                DataRow drT = dt.NewRow();
                                                drT["row_id"] = rowIndex;
                                                drT["rule_para"] = "BRAND" + brandId;
                                                drT["rule_val"] = rule_barcode;
                                                dt.Rows.Add(drT);
                                                if (MasterModel.rule_no == "MD")
                                                {
                                                    brandQty = SIString.TryDec(rowRow["discount"]);
                                                    DataRow drT1 = dt.NewRow();
                                                    drT1["row_id"] = rowIndex;
                                                    drT1["rule_para"] = "R" + brandId;
                                                    drT1["rule_val"] = brandQty;
                                                    dt.Rows.Add(drT1);
                                                }
                                                brandId++;
                                            }
                                        }
                                    }
                                }
                            }
                            // The increment runs after the W tiers and brands, so each list row's
                            // codes, values, tiers and brands share one group number.
                            rowIndex++;
                        }
                        #endregion
                    }
                    #endregion

                    // DM tiers all go into group 1, after the per-row DM codes that were also
                    // forced into group 1.
                    if (MasterModel.rule_no == "DM" && gvSetBCls.DtSource != null)
                    {
                        // For example, gvSetBCls rows (2, 0.9), (0, 0.8) and (5, 0.8) give T1=2,
                        // R1=0.9, T2=5, R2=0.8 in group 1. The zero row leaves no gap.
                        decimal fullQty = 0;
                        decimal disCount = 1;
                        int linkId = 1;
                        foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                        {
                            fullQty = SIString.TryDec(dr["full_qty"]);
                            disCount = SIString.TryDec(dr["discount"]);
                            if (fullQty != 0 && disCount != 0)
                            {
                                drNew = dt.NewRow();
                                drNew["row_id"] = 1;
                                drNew["rule_para"] = "T" + linkId;
                                drNew["rule_val"] = fullQty;
                                dt.Rows.Add(drNew);

                                drNew = dt.NewRow();
                                drNew["row_id"] = 1;
                                drNew["rule_para"] = "R" + linkId;
                                drNew["rule_val"] = disCount;
                                dt.Rows.Add(drNew);
                                linkId++;
                            }
                        }
                    }
                    // On item scope, MP was excluded from the category-driven loop. Its tiers are
                    // appended here into group 1 instead.
                    if (MasterModel.rule_no == "MP" && MasterModel.range_flag == "I" && gvSetBCls.DtSource != null)
                    {
                        // For MP on item scope, the R value comes from send_qty, so a tier of
                        // full_qty 3 with send_qty 1 becomes T1=3 and R1=1 in group 1.
                        decimal fullQty = 0;
                        decimal disCount = 1;
                        int linkId = 1;
                        foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                        {
                            fullQty = SIString.TryDec(dr["full_qty"]);
                            disCount = SIString.TryDec(dr["send_qty"]);
                            if (fullQty != 0 && disCount != 0)
                            {
                                drNew = dt.NewRow();
                                drNew["row_id"] = 1;
                                drNew["rule_para"] = "T" + linkId;
                                drNew["rule_val"] = fullQty;
                                dt.Rows.Add(drNew);

                                drNew = dt.NewRow();
                                drNew["row_id"] = 1;
                                drNew["rule_para"] = "R" + linkId;
                                drNew["rule_val"] = disCount;
                                dt.Rows.Add(drNew);
                                linkId++;
                            }
                        }
                    }
                    // O and C attach the public brands and whole-order tiers to group 1. The gift
                    // and coupon rules are excluded here because their own branches attach brands
                    // per group.
                    if (MasterModel.range_flag == "O" || MasterModel.range_flag == "C")
                    {
                        if ((gvPubBrand.DtSource != null && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FG" && MasterModel.rule_no != "FT" && MasterModel.rule_no != "FH" && MasterModel.rule_no != "FC" && MasterModel.rule_no != "FD"))
                        {
                            decimal brandQty = 1;
                            rule_barcode = string.Empty;
                            int brandId = 1;
                            foreach (DataRow rowRow in gvPubBrand.DtSource.Rows)
                            {
                                // Public brands get a dense BRAND counter in group 1, so brands A,
                                // blank and B become BRAND1=A and BRAND2=B.
                                rule_barcode = SIString.TryStr(rowRow["brand_no"]).Trim();
                                if (rule_barcode != string.Empty && brandQty != 0)
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "BRAND" + brandId;
                                    drT["rule_val"] = rule_barcode;
                                    dt.Rows.Add(drT);
                                    brandId++;
                                }
                            }
                        }

                        // For O and C, the MA and MQ tiers from gvSetBCls are appended to group 1
                        // starting from T1, whatever T keys dt already holds.
                        if (MasterModel.rule_no == "MA" && gvSetBCls.DtSource != null)
                        {
                            decimal fullAmt = 0;
                            decimal discount = 1;
                            int linkId = 1;
                            foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                            {
                                fullAmt = SIString.TryDec(dr["full_amt"]);
                                discount = SIString.TryDec(dr["discount"]);
                                if (fullAmt != 0 && discount != 0)
                                {
                                    drNew = dt.NewRow();
                                    drNew["row_id"] = 1;
                                    drNew["rule_para"] = "T" + linkId;
                                    drNew["rule_val"] = fullAmt;
                                    dt.Rows.Add(drNew);

                                    drNew = dt.NewRow();
                                    drNew["row_id"] = 1;
                                    drNew["rule_para"] = "R" + linkId;
                                    drNew["rule_val"] = discount;
                                    dt.Rows.Add(drNew);
                                    linkId++;
                                }
                            }
                        }
                        if (MasterModel.rule_no == "MQ" && gvSetBCls.DtSource != null)
                        {
                            decimal fullQty = 0;
                            decimal discount = 1;
                            int linkId = 1;
                            foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                            {
                                fullQty = SIString.TryDec(dr["full_qty"]);
                                discount = SIString.TryDec(dr["discount"]);
                                if (fullQty != 0 && discount != 0)
                                {
                                    drNew = dt.NewRow();
                                    drNew["row_id"] = 1;
                                    drNew["rule_para"] = "T" + linkId;
                                    drNew["rule_val"] = fullQty;
                                    dt.Rows.Add(drNew);

                                    drNew = dt.NewRow();
                                    drNew["row_id"] = 1;
                                    drNew["rule_para"] = "R" + linkId;
                                    drNew["rule_val"] = discount;
                                    dt.Rows.Add(drNew);
                                    linkId++;
                                }
                            }
                        }
                        //整促满赠按金额
                        if (MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR")
                        {
                            // For FS and FR, the gvList tiers are added to group 1 only on O
                            // scope. On C scope only the index scan runs, and nothing is written.
                            decimal full_amt = 0;
                            decimal add_amt = 0;
                            int subrowid = 1;

                            // This finds the first free T index by scanning existing rows in table
                            // order. For example, with T1 and T2 present it starts at T3. An
                            // out-of-order T (T2 before T1) is missed, which leaves the index
                            // lower.
                            foreach (DataRow dritem in dt.Rows)
                            {
                                // The scan looks only at rule_para, not row_id, so a T1 in any
                                // group counts as taken.
                                string param = "T" + subrowid;
                                if (dritem["rule_para"].ToString() == param)
                                {
                                    subrowid = subrowid + 1;
                                }
                            }

                            if (gvList.DtSource != null && MasterModel.range_flag == "O")
                            {
                                full_amt = 0;
                                add_amt = 0;
                                foreach (DataRow row in gvList.DtSource.Rows)
                                {
                                    full_amt = SIString.TryDec(row["full_amt"]);
                                    // The send_amt and reduce_amt columns belong to the whole
                                    // table, so when the list has neither of them, add_amt stays 0
                                    // for every row and no tier is written.
                                    if (row.Table.Columns.Contains("send_amt"))
                                    {
                                        add_amt = SIString.TryDec(row["send_amt"]);
                                    }
                                    else if (row.Table.Columns.Contains("reduce_amt"))
                                    {
                                        add_amt = SIString.TryDec(row["reduce_amt"]);
                                    }
                                    // A tier is attempted only when both the amount and the reward
                                    // are non-zero. The key clash test below then decides whether
                                    // each of its two rows is actually added.
                                    if (full_amt != 0 && add_amt != 0)
                                    {
                                        DataRow drConidtionNew = dt.NewRow();
                                        drConidtionNew["row_id"] = 1;
                                        drConidtionNew["rule_para"] = "T" + subrowid;
                                        drConidtionNew["rule_val"] = full_amt;
                                        // Unlike FM/MS/MP below, FS/FR skip any key that already
                                        // exists. A clash in T or R is dropped rather than
                                        // duplicated.
                                        if (dt.Select(string.Format(" rule_para='{0}' ", drConidtionNew["rule_para"])).Count() == 0)
                                        {
                                            dt.Rows.Add(drConidtionNew);
                                        }

                                        drConidtionNew = dt.NewRow();
                                        drConidtionNew["row_id"] = 1;
                                        drConidtionNew["rule_para"] = "R" + subrowid;
                                        drConidtionNew["rule_val"] = add_amt;

                                        if (dt.Select(string.Format(" rule_para='{0}' ", drConidtionNew["rule_para"])).Count() == 0)
                                        {
                                            dt.Rows.Add(drConidtionNew);
                                        }
                                        // subrowid advances even when a clash dropped the T or R
                                        // row, so the next tier still takes the next number.
                                        subrowid = subrowid + 1;
                                    }
                                }
                            }
                        }
                        //满赠总额
                        if ((MasterModel.rule_no == "FM" && MasterModel.range_flag == "O") && gvList.DtSource != null)

                        {
                            decimal full_amt = 0;
                            decimal add_amt = 0;
                            int subrowid = 1;
                            foreach (DataRow dritem in dt.Rows)
                            {
                                string param = "T" + subrowid;
                                if (dritem["rule_para"].ToString() == param)
                                {
                                    subrowid = subrowid + 1;
                                }
                            }
                            // For example, with T1 already in dt, a first FM tier with full_amt
                            // 300 and send_amt 30 becomes T2=300 and R2=30 in group 1.
                            foreach (DataRow row in gvList.DtSource.Rows)
                            {
                                full_amt = SIString.TryDec(row["full_amt"]);
                                if (row.Table.Columns.Contains("send_amt"))
                                {
                                    add_amt = SIString.TryDec(row["send_amt"]);
                                }
                                else if (row.Table.Columns.Contains("reduce_amt"))
                                {
                                    add_amt = SIString.TryDec(row["reduce_amt"]);
                                }
                                if (full_amt != 0 && add_amt != 0)
                                {
                                    DataRow drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "T" + subrowid;
                                    drConidtionNew["rule_val"] = full_amt;
                                    dt.Rows.Add(drConidtionNew);

                                    drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "R" + subrowid;
                                    drConidtionNew["rule_val"] = add_amt;
                                    dt.Rows.Add(drConidtionNew);
                                    subrowid = subrowid + 1;
                                }
                            }
                        }

                        if (MasterModel.rule_no == "MS" && MasterModel.range_flag == "O" && gvList.DtSource != null)
                        {
                            decimal full_amt = 0;
                            decimal add_amt = 0;
                            int subrowid = 1;

                            foreach (DataRow dritem in dt.Rows)
                            {
                                string param = "T" + subrowid;
                                if (dritem["rule_para"].ToString() == param)
                                {
                                    subrowid = subrowid + 1;
                                }
                            }

                            foreach (DataRow row in gvList.DtSource.Rows)
                            {
                                // MS pairs full_qty with pay_amt. A tier where either is zero is
                                // skipped and leaves no gap in the numbering.
                                full_amt = SIString.TryDec(row["full_qty"]);
                                add_amt = SIString.TryDec(row["pay_amt"]);
                                if (full_amt != 0 && add_amt != 0)
                                {
                                    DataRow drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "T" + subrowid;
                                    drConidtionNew["rule_val"] = full_amt;
                                    dt.Rows.Add(drConidtionNew);

                                    drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "R" + subrowid;
                                    drConidtionNew["rule_val"] = add_amt;
                                    dt.Rows.Add(drConidtionNew);
                                    subrowid = subrowid + 1;
                                }
                            }
                        }
                        // Unlike MS and FM, this MP block has no range_flag test. It runs for C as
                        // well as O.
                        if (MasterModel.rule_no == "MP" && gvList.DtSource != null)
                        {
                            decimal full_amt = 0;
                            decimal add_amt = 0;
                            int subrowid = 1;

                            foreach (DataRow dritem in dt.Rows)
                            {
                                string param = "T" + subrowid;
                                if (dritem["rule_para"].ToString() == param)
                                {
                                    subrowid = subrowid + 1;
                                }
                            }

                            foreach (DataRow row in gvList.DtSource.Rows)
                            {
                                // MP pairs full_qty with send_qty, and its tiers are appended
                                // after whatever T keys the scan found.
                                full_amt = SIString.TryDec(row["full_qty"]);
                                add_amt = SIString.TryDec(row["send_qty"]);
                                if (full_amt != 0 && add_amt != 0)
                                {
                                    DataRow drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "T" + subrowid;
                                    drConidtionNew["rule_val"] = full_amt;
                                    dt.Rows.Add(drConidtionNew);

                                    drConidtionNew = dt.NewRow();
                                    drConidtionNew["row_id"] = 1;
                                    drConidtionNew["rule_para"] = "R" + subrowid;
                                    drConidtionNew["rule_val"] = add_amt;
                                    dt.Rows.Add(drConidtionNew);
                                    subrowid = subrowid + 1;
                                }
                            }
                        }
                    }

                    if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD")
                    {
                        // For FT, FH, FC and FD outside W and O, coupons are written straight into
                        // the groups named by gvGiftCertOther's row_id, alongside the per-row T
                        // values written earlier.
                        if (MasterModel.range_flag != "W" && MasterModel.range_flag != "O")
                        {
                            SetDetailSendData();
                            if (gvGiftCertOther.DtSource != null)
                            {
                                string cert_code = string.Empty;
                                decimal cert_qty = 0;
                                int rowId = 1;
                                // Each gift-cert row's index is the running sum of rowId, which is
                                // always 1, per list row_id. The second cert of row 3 therefore
                                // becomes R2/N2, under row_id 3.
                                Dictionary<int, int> drDictionary = new Dictionary<int, int>();
                                foreach (DataRow dr in gvGiftCertOther.DtSource.Rows)
                                {
                                    cert_code = SIString.TryStr(dr["cert_code"]).Trim();
                                    cert_qty = SIString.TryDec(dr["qty"]);
                                    // rowIndex is reused here to hold the coupon row's own group
                                    // number. The per-row loop has already finished, so its
                                    // earlier value no longer matters.
                                    rowIndex = SIString.TryInt(dr["row_id"]);
                                    if (!drDictionary.ContainsKey(rowIndex))
                                    {
                                        // For example, coupon rows with row_id 3, 3 and 5 give
                                        // R1/N1 and R2/N2 under row_id 3, and R1/N1 under row_id
                                        // 5.
                                        drDictionary.Add(rowIndex, rowId);
                                    }
                                    else
                                    {
                                        // The index advances even for blank or zero-quantity cert
                                        // rows. Their numbers are consumed and gaps appear.
                                        drDictionary[rowIndex] = drDictionary[rowIndex] + rowId;
                                    }
                                    if (cert_code != string.Empty && cert_qty != 0)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = rowIndex;
                                        drNew["rule_para"] = "R" + drDictionary[rowIndex];
                                        drNew["rule_val"] = cert_code;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = rowIndex;
                                        drNew["rule_para"] = "N" + drDictionary[rowIndex];
                                        drNew["rule_val"] = cert_qty;
                                        dt.Rows.Add(drNew);
                                    }
                                }
                            }
                        }
                    }
                    if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FD")
                    {
                        if (MasterModel.range_flag == "W")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                // W repeats the threshold tiers and coupons for every non-empty
                                // category. The threshold is full_amt for FT/FH and full_qty for
                                // FC/FD.
                                foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                                {
                                    // Each non-blank category is one group, numbered by linkId,
                                    // and the threshold tiers from gvList repeat under every one
                                    // of them.
                                    if (dr["cls_no"].ToString().Trim() != "")
                                    {
                                        decimal amt = 0;
                                        int rowId = 1;
                                        int mulId = 1;
                                        int rSerial = 1;
                                        foreach (DataRow row in gvList.DtSource.Rows)
                                        {
                                            // rowId is the tier row's own row_id and is used only
                                            // to find its coupons. The groups themselves are
                                            // numbered per category by linkId.
                                            rowId = SIString.TryInt(row["row_id"]);
                                            if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH")
                                                amt = SIString.TryDec(row["full_amt"]);
                                            else
                                                amt = SIString.TryDec(row["full_qty"]);

                                            // A zero threshold skips the tier without using a
                                            // mulId, so the tiers stay T1, T2 and so on without
                                            // gaps.
                                            if (amt != 0)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "T" + mulId;
                                                drNew["rule_val"] = amt;
                                                dt.Rows.Add(drNew);

                                                if (gvGiftCertOther.DtSource != null)
                                                {
                                                    string code = string.Empty;
                                                    decimal count = 0;
                                                    // Coupons are matched by the tier row's row_id. A
                                                    // tier without coupons still keeps its T row.
                                                    DataRow[] rows = gvGiftCertOther.DtSource.Select("row_id='" + rowId + "'");
                                                    foreach (DataRow drT in rows)
                                                    {
                                                        code = SIString.TryStr(drT["cert_code"]).Trim();
                                                        count = SIString.TryDec(drT["qty"]);
                                                        if (code != string.Empty && count != 0)
                                                        {
                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            // Coupon keys include their tier, for example R1_T2
                                                            // and N1_T2. rSerial keeps increasing across tiers
                                                            // within a category.
                                                            drNew["rule_para"] = "R" + rSerial + "_T" + mulId;
                                                            drNew["rule_val"] = code;
                                                            dt.Rows.Add(drNew);

                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            drNew["rule_para"] = "N" + rSerial + "_T" + mulId;
                                                            drNew["rule_val"] = count;
                                                            dt.Rows.Add(drNew);
                                                            rSerial++;
                                                        }
                                                    }
                                                }
                                                mulId++;
                                            }
                                        }
                                        linkId++;
                                    }
                                }
                            }
                        }
                        if (MasterModel.range_flag == "O")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    decimal amt = 0;
                                    int rowId = 1;
                                    int mulId = 1;
                                    // sendGiftId restarts at 1 for every list row, so each group's
                                    // coupons run R1, N1, R2, N2 and so on.
                                    int sendGiftId = 1;
                                    // For O, each list row is its own group. Coupons use plain R/N
                                    // keys, and every group repeats all public categories and
                                    // brands.
                                    if (MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH")
                                        amt = SIString.TryDec(dr["full_amt"]);
                                    else
                                        amt = SIString.TryDec(dr["full_qty"]);
                                    rowId = SIString.TryInt(dr["row_id"]);
                                    // For example, under FT a row with full_amt 500 and one coupon
                                    // X with qty 2 gives T1=500, R1=X, N1=2, followed by the
                                    // public categories and brands.
                                    if (amt != 0)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "T" + mulId;
                                        drNew["rule_val"] = amt;
                                        dt.Rows.Add(drNew);

                                        #region 赠送券
                                        if (gvGiftCertOther.DtSource != null)
                                        {
                                            string code = string.Empty;
                                            decimal count = 0;
                                            DataRow[] rows = gvGiftCertOther.DtSource.Select("row_id='" + rowId + "'");
                                            foreach (DataRow drT in rows)
                                            {
                                                code = SIString.TryStr(drT["cert_code"]).Trim();
                                                count = SIString.TryDec(drT["qty"]);
                                                if (code != string.Empty && count != 0)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "R" + sendGiftId;
                                                    drNew["rule_val"] = code;
                                                    dt.Rows.Add(drNew);

                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "N" + sendGiftId;
                                                    drNew["rule_val"] = count;
                                                    dt.Rows.Add(drNew);
                                                    sendGiftId++;
                                                }
                                            }
                                        }
                                        #endregion
                                        #region 品类
                                        if (gvPubCLS.DtSource != null)
                                        {
                                            for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                                            {
                                                DataRow dr2 = gvPubCLS.DtSource.Rows[i];
                                                rule_val = SIString.TryStr(dr2["cls_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "CLS" + (i + 1);
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                }
                                            }
                                        }
                                        #endregion
                                        #region 品牌
                                        if (gvPubBrand.DtSource != null)
                                        {
                                            rule_val = string.Empty;
                                            int brandId = 1;
                                            foreach (DataRow dr1 in gvPubBrand.DtSource.Rows)
                                            {
                                                rule_val = SIString.TryStr(dr1["brand_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "BRAND" + brandId;
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                    brandId++;
                                                }
                                            }
                                        }
                                        #endregion
                                        mulId++;
                                        linkId++;
                                    }
                                }
                            }
                        }
                    }

                    // The gift items for the FI/FN/FG/FK non-W/O scopes are written straight into
                    // the list's row_id groups. That matches the row_id substitution in the
                    // per-row loop.
                    if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FK")
                    {
                        if (MasterModel.range_flag != "W" && MasterModel.range_flag != "O")
                        {
                            // SetDetailSendData again runs before the first read of gvSendOther
                            // for these rules.
                            SetDetailSendData();
                            if (gvSendOther.DtSource != null)
                            {
                                string send_barcode = string.Empty;
                                decimal send_qty = 0;
                                int sendBarcodeId = 1;
                                int rowId = 0;
                                foreach (DataRow dr in gvSendOther.DtSource.Rows)
                                {
                                    send_barcode = SIString.TryStr(dr["item_no"]).Trim();
                                    send_qty = SIString.TryDec(dr["qty"]);
                                    rowId = SIString.TryInt(dr["row_id"]);
                                    if (send_barcode != string.Empty && send_qty != 0)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = rowId;
                                        drNew["rule_para"] = "BARCODE" + sendBarcodeId;
                                        drNew["rule_val"] = send_barcode;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = rowId;
                                        drNew["rule_para"] = "R" + sendBarcodeId;
                                        drNew["rule_val"] = send_qty;
                                        dt.Rows.Add(drNew);

                                        //买随买翻倍
                                        if (rdoFG.Checked && cbxDouble.Checked)
                                        {
                                            // Here D carries the gift quantity, whereas the FF, FO
                                            // and FG W/O branches write the text 1. It is written
                                            // only when both rdoFG and cbxDouble are checked.
                                            drNew = dt.NewRow();
                                            drNew["row_id"] = rowId;
                                            drNew["rule_para"] = "D" + sendBarcodeId;
                                            drNew["rule_val"] = send_qty;
                                            dt.Rows.Add(drNew);
                                        }
                                        // sendBarcodeId is declared once, outside the loop, so the
                                        // numbering continues across groups. A gift for row_id 1
                                        // and one for row_id 2 become BARCODE1 and BARCODE2 in
                                        // different groups.
                                        sendBarcodeId++;
                                    }
                                }
                            }
                        }
                        else if (MasterModel.rule_no == "FI" && MasterModel.range_flag == "W")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                // FI on W gives each non-blank category a linkId group and repeats
                                // every tier in it, as the FO W branch does. gvPubCLS.DtSource is
                                // read directly here.
                                foreach (DataRow gvPubClsRow in gvPubCLS.DtSource.Rows)
                                {
                                    if (gvPubClsRow["cls_no"].ToString().Trim() != "")
                                    {
                                        decimal amt = 0;
                                        decimal addAmt = 0;
                                        decimal limitQty = 0;
                                        decimal limitAmt = 0;
                                        int rowId = 1;
                                        // This uses the same two-slots-per-tier layout as the FO W
                                        // branch: T(2n+1)=add_amt, T(2n+2)=full_amt.
                                        int mulId = 0;
                                        int barCodesIndex = 1;
                                        foreach (DataRow row in gvList.DtSource.Rows)
                                        {
                                            amt = SIString.TryDec(row["full_amt"]);
                                            addAmt = SIString.TryDec(row["add_amt"]);
                                            limitQty = SIString.TryDec(row["Limit_qty"]);
                                            limitAmt = SIString.TryDec(row["Limit_amt"]);
                                            rowId = SIString.TryInt(row["row_id"]);
                                            // As in FO, a tier with a zero full_amt uses no mulId.
                                            // Tier n writes T(2n-1)=add_amt, T(2n)=full_amt,
                                            // L(2n-1)=Limit_qty and L(2n)=Limit_amt, so the second
                                            // written tier uses T3, T4, L3 and L4.
                                            if (amt != 0)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "T" + (mulId * 2 + 1);
                                                drNew["rule_val"] = addAmt;
                                                dt.Rows.Add(drNew);

                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "T" + (mulId * 2 + 2);
                                                drNew["rule_val"] = amt;
                                                dt.Rows.Add(drNew);

                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "L" + (mulId * 2 + 1);
                                                drNew["rule_val"] = limitQty;
                                                dt.Rows.Add(drNew);

                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "L" + (mulId * 2 + 2);
                                                drNew["rule_val"] = limitAmt;
                                                dt.Rows.Add(drNew);

                                                if (gvSendOther.DtSource != null)
                                                {
                                                    string send_barcode = string.Empty;
                                                    decimal send_qty = 0;
                                                    DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                                    foreach (DataRow drT in rows)
                                                    {
                                                        send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                                        send_qty = SIString.TryDec(drT["qty"]);
                                                        if (send_barcode != string.Empty && send_qty != 0)
                                                        {
                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            // The gift key names its tier's odd T slot, and
                                                            // barCodesIndex keeps counting across the category's
                                                            // tiers. A gift of the second tier is BC3_T3, for
                                                            // example, when the first tier already used indexes
                                                            // 1 and 2.
                                                            drNew["rule_para"] = "BC" + barCodesIndex + "_T" + (mulId * 2 + 1);
                                                            drNew["rule_val"] = send_barcode;
                                                            dt.Rows.Add(drNew);

                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            drNew["rule_para"] = "R" + barCodesIndex + "_T" + (mulId * 2 + 1);
                                                            drNew["rule_val"] = send_qty;
                                                            dt.Rows.Add(drNew);
                                                            barCodesIndex++;
                                                        }
                                                    }
                                                }
                                                mulId++;
                                            }
                                        }
                                        linkId++;
                                    }
                                }
                            }
                        }
                        else if (MasterModel.rule_no == "FI" && MasterModel.range_flag == "O")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                // For FI on O, each list row with a non-zero full_amt is one
                                // group. It holds T1=add_amt, T2=full_amt, L1 and L2, then its
                                // gifts, then all public categories by position and all public
                                // brands counted densely.
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    decimal full_amt = 0;
                                    decimal add_amt = 0;
                                    decimal Limit_qty_ = 0;
                                    decimal Limit_amt_ = 0;
                                    int rowId = 1;
                                    int mulId = 1;
                                    int barCodesIndex = 1;
                                    full_amt = SIString.TryDec(dr["full_amt"]);
                                    add_amt = SIString.TryDec(dr["add_amt"]);
                                    Limit_qty_ = SIString.TryDec(dr["Limit_qty"]);
                                    Limit_amt_ = SIString.TryDec(dr["Limit_amt"]);
                                    rowId = SIString.TryInt(dr["row_id"]);
                                    if (full_amt != 0)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "T" + mulId;
                                        drNew["rule_val"] = add_amt;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "T" + (mulId + 1);
                                        drNew["rule_val"] = full_amt;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "L" + mulId;
                                        drNew["rule_val"] = Limit_qty_;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "L" + (mulId + 1);
                                        drNew["rule_val"] = Limit_amt_;
                                        dt.Rows.Add(drNew);

                                        if (gvSendOther.DtSource != null)
                                        {
                                            string send_barcode = string.Empty;
                                            decimal send_qty = 0;
                                            DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                            foreach (DataRow drT in rows)
                                            {
                                                send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                                send_qty = SIString.TryDec(drT["qty"]);
                                                if (send_barcode != string.Empty && send_qty != 0)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "BARCODE" + barCodesIndex;
                                                    drNew["rule_val"] = send_barcode;
                                                    dt.Rows.Add(drNew);

                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "R" + barCodesIndex;
                                                    drNew["rule_val"] = send_qty;
                                                    dt.Rows.Add(drNew);
                                                    barCodesIndex++;
                                                }
                                            }
                                        }

                                        if (gvPubCLS.DtSource != null)
                                        {
                                            for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                                            {
                                                DataRow dr2 = gvPubCLS.DtSource.Rows[i];
                                                rule_val = SIString.TryStr(dr2["cls_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "CLS" + (i + 1);
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                }
                                            }
                                        }
                                        if (gvPubBrand.DtSource != null)
                                        {
                                            rule_val = string.Empty;
                                            int brandId = 1;
                                            foreach (DataRow dr1 in gvPubBrand.DtSource.Rows)
                                            {
                                                rule_val = SIString.TryStr(dr1["brand_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "BRAND" + brandId;
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                    brandId++;
                                                }
                                            }
                                        }
                                        mulId++;
                                        linkId++;
                                    }
                                }
                            }
                        }
                        if (MasterModel.rule_no == "FG" && MasterModel.range_flag == "W")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                foreach (DataRow gvPubClsRow in gvPubCLS.DtSource.Rows)
                                {
                                    if (gvPubClsRow["cls_no"].ToString().Trim() != "")
                                    {
                                        decimal amt = 0;
                                        decimal Limit_qty_ = 0;
                                        decimal Limit_amt_ = 0;
                                        int rowId = 1;
                                        int mulId = 1;
                                        // In FG for W, T uses a tier counter mulId that starts at
                                        // 1. The limits use topNo, which starts at 0 with two
                                        // slots per tier. Tier 2 therefore gives T2, L3 and L4.
                                        int topNo = 0;
                                        int barCodesIndex = 1;
                                        foreach (DataRow dr in gvList.DtSource.Rows)
                                        {
                                            amt = SIString.TryDec(dr["full_qty"]);
                                            Limit_qty_ = SIString.TryDec(dr["Limit_qty"]);
                                            Limit_amt_ = SIString.TryDec(dr["Limit_amt"]);
                                            rowId = SIString.TryInt(dr["row_id"]);
                                            // Only tiers with a non-zero full_qty are written.
                                            // mulId and topNo both advance together afterwards, so
                                            // they never drift apart within a category.
                                            if (amt != 0)
                                            {
                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "T" + mulId;
                                                drNew["rule_val"] = amt;
                                                dt.Rows.Add(drNew);


                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "L" + (topNo * 2 + 1);
                                                drNew["rule_val"] = Limit_qty_;
                                                dt.Rows.Add(drNew);

                                                drNew = dt.NewRow();
                                                drNew["row_id"] = linkId;
                                                drNew["rule_para"] = "L" + (topNo * 2 + 2);
                                                drNew["rule_val"] = Limit_amt_;
                                                dt.Rows.Add(drNew);

                                                // Gifts are matched by the tier row's row_id and
                                                // repeated under every category group, as in the FO
                                                // and FI W branches.
                                                if (gvSendOther.DtSource != null)
                                                {
                                                    string send_barcode = string.Empty;
                                                    decimal send_qty = 0;
                                                    DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                                    foreach (DataRow drT in rows)
                                                    {
                                                        send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                                        send_qty = SIString.TryDec(drT["qty"]);
                                                        if (send_barcode != string.Empty && send_qty != 0)
                                                        {
                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            // The gift key carries the tier number mulId while
                                                            // barCodesIndex runs across tiers. A gift of the
                                                            // second tier is BC3_T2, for example, when the first
                                                            // tier used indexes 1 and 2.
                                                            drNew["rule_para"] = "BC" + barCodesIndex + "_T" + mulId;
                                                            drNew["rule_val"] = send_barcode;
                                                            dt.Rows.Add(drNew);

                                                            drNew = dt.NewRow();
                                                            drNew["row_id"] = linkId;
                                                            drNew["rule_para"] = "R" + barCodesIndex + "_T" + mulId;
                                                            drNew["rule_val"] = send_qty;
                                                            dt.Rows.Add(drNew);

                                                            //买翻倍
                                                            if (rdoFGWO.Checked && cbxDoubleWO.Checked)
                                                            {

                                                                drNew = dt.NewRow();
                                                                drNew["row_id"] = linkId;
                                                                // The D key has no _T suffix here, even though the
                                                                // BC/R keys beside it carry one.
                                                                drNew["rule_para"] = "D" + barCodesIndex;
                                                                drNew["rule_val"] = "1";
                                                                dt.Rows.Add(drNew);

                                                            }
                                                            barCodesIndex++;
                                                        }
                                                    }
                                                }
                                                topNo++;
                                                mulId++;
                                            }
                                        }
                                        linkId++;
                                    }
                                }
                            }
                        }
                        else if (MasterModel.rule_no == "FG" && MasterModel.range_flag == "O")
                        {
                            SetDetailSendData();
                            if (gvList.DtSource != null)
                            {
                                int linkId = 1;
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    decimal amt = 0;
                                    decimal Limit_qty_ = 0;
                                    decimal Limit_amt_ = 0;
                                    int rowId = 1;
                                    int mulId = 1;
                                    int barCodesIndex = 1;
                                    amt = SIString.TryDec(dr["full_qty"]);
                                    Limit_qty_ = SIString.TryDec(dr["Limit_qty"]);
                                    Limit_amt_ = SIString.TryDec(dr["Limit_amt"]);
                                    rowId = SIString.TryInt(dr["row_id"]);
                                    // For FG on O, each list row with a non-zero full_qty is one
                                    // group holding T1, L1 and L2, then gifts, public categories
                                    // and public brands. For example, full_qty 3, Limit_qty 10 and
                                    // Limit_amt 500 give T1=3, L1=10 and L2=500.
                                    if (amt != 0)
                                    {
                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "T" + mulId;
                                        drNew["rule_val"] = amt;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "L" + mulId;
                                        drNew["rule_val"] = Limit_qty_;
                                        dt.Rows.Add(drNew);

                                        drNew = dt.NewRow();
                                        drNew["row_id"] = linkId;
                                        drNew["rule_para"] = "L" + (mulId + 1);
                                        drNew["rule_val"] = Limit_amt_;
                                        dt.Rows.Add(drNew);

                                        if (gvSendOther.DtSource != null)
                                        {
                                            string send_barcode = string.Empty;
                                            decimal send_qty = 0;
                                            DataRow[] rows = gvSendOther.DtSource.Select("row_id='" + rowId + "'");
                                            foreach (DataRow drT in rows)
                                            {
                                                send_barcode = SIString.TryStr(drT["item_no"]).Trim();
                                                send_qty = SIString.TryDec(drT["qty"]);
                                                if (send_barcode != string.Empty && send_qty != 0)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "BARCODE" + barCodesIndex;
                                                    drNew["rule_val"] = send_barcode;
                                                    dt.Rows.Add(drNew);

                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "R" + barCodesIndex;
                                                    drNew["rule_val"] = send_qty;
                                                    dt.Rows.Add(drNew);

                                                    //买翻倍
                                                    if (rdoFGWO.Checked && cbxDoubleWO.Checked)
                                                    {

                                                        drNew = dt.NewRow();
                                                        drNew["row_id"] = linkId;
                                                        drNew["rule_para"] = "D" + barCodesIndex;
                                                        drNew["rule_val"] = "1";
                                                        dt.Rows.Add(drNew);

                                                    }
                                                    barCodesIndex++;
                                                }
                                            }
                                        }

                                        if (gvPubCLS.DtSource != null)
                                        {
                                            for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                                            {
                                                DataRow dr2 = gvPubCLS.DtSource.Rows[i];
                                                rule_val = SIString.TryStr(dr2["cls_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "CLS" + (i + 1);
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                }
                                            }
                                        }
                                        if (gvPubBrand.DtSource != null)
                                        {
                                            rule_val = string.Empty;
                                            int brandId = 1;
                                            foreach (DataRow dr1 in gvPubBrand.DtSource.Rows)
                                            {
                                                rule_val = SIString.TryStr(dr1["brand_no"]).Trim();
                                                if (rule_val != string.Empty)
                                                {
                                                    drNew = dt.NewRow();
                                                    drNew["row_id"] = linkId;
                                                    drNew["rule_para"] = "BRAND" + brandId;
                                                    drNew["rule_val"] = rule_val;
                                                    dt.Rows.Add(drNew);
                                                    brandId++;
                                                }
                                            }
                                        }
                                        mulId++;
                                        linkId++;
                                    }
                                }
                            }
                        }
                    }

                    // FA without multi-detail discards everything built above and rebuilds one
                    // group per list row.
                    if (MasterModel.rule_no == "FA" && !chkM.Checked)
                    {
                        if (gvList.DtSource != null)
                        {
                            // Clearing here drops every row the earlier blocks added for FA, so
                            // FA's output comes only from this block. The clear happens only when
                            // gvList has a source.
                            dt.Rows.Clear();
                            int linkId = 1;
                            if (MasterModel.range_flag == "A")
                            {
                                // The A scope does no filtering, so blank list rows are written as
                                // empty T1/R1 pairs.
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    // Values are copied as their raw text, so an empty or
                                    // non-numeric cell is saved as it stands.
                                    string qty = dr["full_qty"].ToString();
                                    string amt = dr["reduce_amt"].ToString();
                                    // Each A-scope row becomes one group with T1 holding full_qty
                                    // and R1 holding reduce_amt, and linkId advances for every
                                    // row, blank or not.
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = linkId;
                                    drT["rule_para"] = "T1";
                                    drT["rule_val"] = qty;
                                    dt.Rows.Add(drT);

                                    DataRow drT1 = dt.NewRow();
                                    drT1["row_id"] = linkId;
                                    drT1["rule_para"] = "R1";
                                    drT1["rule_val"] = amt;
                                    dt.Rows.Add(drT1);
                                    linkId++;
                                }
                            }
                            else if (MasterModel.range_flag == "C")
                            {
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    // reduce_amt stays text and is not checked. A row with a code
                                    // and a positive quantity is therefore saved even when its
                                    // reduce_amt is empty.
                                    decimal qty = SIString.TryDec(dr["full_qty"].ToString(), 0);
                                    string amt = dr["reduce_amt"].ToString();
                                    string item_no = dr["cls_no"].ToString().Trim();

                                    // The other scopes skip rows without a code or with a
                                    // non-positive quantity, and linkId stays dense.
                                    if (!string.IsNullOrEmpty(item_no) && qty > 0)
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = linkId;
                                        drT["rule_para"] = "CLS1";
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);

                                        DataRow drT1 = dt.NewRow();
                                        drT1["row_id"] = linkId;
                                        drT1["rule_para"] = "T1";
                                        drT1["rule_val"] = qty;
                                        dt.Rows.Add(drT1);

                                        DataRow drT2 = dt.NewRow();
                                        drT2["row_id"] = linkId;
                                        drT2["rule_para"] = "R1";
                                        drT2["rule_val"] = amt;
                                        dt.Rows.Add(drT2);
                                        linkId++;
                                    }
                                }
                            }
                            else if (MasterModel.range_flag == "B")
                            {
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    decimal qty = SIString.TryDec(dr["full_qty"].ToString(), 0);
                                    string amt = dr["reduce_amt"].ToString();
                                    string item_no = dr["brand_no"].ToString().Trim();

                                    if (!string.IsNullOrEmpty(item_no) && qty > 0)
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = linkId;
                                        drT["rule_para"] = "BRAND1";
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);

                                        DataRow drT1 = dt.NewRow();
                                        drT1["row_id"] = linkId;
                                        drT1["rule_para"] = "T1";
                                        drT1["rule_val"] = qty;
                                        dt.Rows.Add(drT1);

                                        DataRow drT2 = dt.NewRow();
                                        drT2["row_id"] = linkId;
                                        drT2["rule_para"] = "R1";
                                        drT2["rule_val"] = amt;
                                        dt.Rows.Add(drT2);
                                        linkId++;
                                    }
                                }
                            }
                            else
                            {
                                // Any scope other than A, C and B reads the item_no column and
                                // writes ITEM1 in each group.
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    decimal qty = SIString.TryDec(dr["full_qty"].ToString(), 0);
                                    string amt = dr["reduce_amt"].ToString();
                                    string item_no = dr["item_no"].ToString().Trim();

                                    if (!string.IsNullOrEmpty(item_no) && qty > 0)
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = linkId;
                                        drT["rule_para"] = "ITEM1";
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);

                                        DataRow drT1 = dt.NewRow();
                                        drT1["row_id"] = linkId;
                                        drT1["rule_para"] = "T1";
                                        drT1["rule_val"] = qty;
                                        dt.Rows.Add(drT1);

                                        DataRow drT2 = dt.NewRow();
                                        drT2["row_id"] = linkId;
                                        drT2["rule_para"] = "R1";
                                        drT2["rule_val"] = amt;
                                        dt.Rows.Add(drT2);
                                        linkId++;
                                    }
                                }
                            }
                        }
                    }

                    if (MasterModel.rule_no == "FB")
                    {
                        // FB always replaces the table, even when gvList has no source. In that
                        // case dt stays empty and the check below rejects the save.
                        dt.Rows.Clear();
                        // Whatever the earlier paths built for FB is gone by this point, including
                        // the category loop's rows when multi-detail is checked. Scopes other than
                        // I, W and O write nothing here, so the empty-table check then stops the
                        // save.
                        if (gvList.DtSource != null)
                        {
                            int rowIndex1 = 1;
                            if (MasterModel.range_flag == "I")
                            {
                                int linkId = 1;
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    string item_no = dr["item_no"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(item_no))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "ITEM" + linkId;
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);
                                        linkId++;
                                    }
                                }

                                // The tiers all go into the single group 1, after the items.
                                linkId = 1;
                                // gvSetBCls.DtSource is read directly here. Only emptiness of the
                                // text is checked, so a tier of 0 is saved.
                                foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                                {
                                    string qty = dr["full_qty"].ToString().Trim();
                                    string reduceAmt = dr["reduce_amt"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(qty) && !string.IsNullOrEmpty(reduceAmt))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "T" + linkId;
                                        drT["rule_val"] = qty;
                                        dt.Rows.Add(drT);

                                        DataRow drT1 = dt.NewRow();
                                        drT1["row_id"] = rowIndex1;
                                        drT1["rule_para"] = "R" + linkId;
                                        drT1["rule_val"] = reduceAmt;
                                        dt.Rows.Add(drT1);
                                        linkId++;
                                    }
                                }
                            }
                            else if (MasterModel.range_flag == "W")
                            {
                                int linkId = 1;
                                // W scope gives each non-blank category its own group numbered by
                                // rowIndex1. The group holds CLS1, the category's other brands and
                                // every gvList tier.
                                foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                                {
                                    string item_no = dr["cls_no"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(item_no))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "CLS1";
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);
                                        linkId = 1;
                                        // Brands are looked up by the dense counter rowIndex1, not
                                        // by the category grid's row_id. A skipped blank category
                                        // shifts which brands attach.
                                        DataRow[] rows = gvPubBrandOther.DtSource.Select("(row_id = '" + rowIndex1 + "')");
                                        foreach (DataRow drR in rows)
                                        {
                                            item_no = drR["brand_no"].ToString().Trim();
                                            if (!string.IsNullOrEmpty(item_no))
                                            {
                                                DataRow drT1 = dt.NewRow();
                                                drT1["row_id"] = rowIndex1;
                                                drT1["rule_para"] = "BRAND" + linkId;
                                                drT1["rule_val"] = item_no;
                                                dt.Rows.Add(drT1);
                                                linkId++;
                                            }
                                        }

                                        // linkTemp restarts for each category, so every category
                                        // group repeats T1/R1, T2/R2 from the same gvList rows.
                                        int linkTemp = 1;
                                        foreach (DataRow dr3 in gvList.DtSource.Rows)
                                        {
                                            string qty = dr3["full_qty"].ToString().Trim();
                                            string reduceAmt = dr3["reduce_amt"].ToString().Trim();
                                            if (!string.IsNullOrEmpty(qty) && !string.IsNullOrEmpty(reduceAmt))
                                            {
                                                DataRow drT3 = dt.NewRow();
                                                drT3["row_id"] = rowIndex1;
                                                drT3["rule_para"] = "T" + linkTemp;
                                                drT3["rule_val"] = qty;
                                                dt.Rows.Add(drT3);

                                                DataRow drT4 = dt.NewRow();
                                                drT4["row_id"] = rowIndex1;
                                                drT4["rule_para"] = "R" + linkTemp;
                                                drT4["rule_val"] = reduceAmt;
                                                dt.Rows.Add(drT4);
                                                linkTemp++;
                                            }
                                        }
                                        rowIndex1++;
                                    }
                                }
                            }
                            else if (MasterModel.range_flag == "O")
                            {
                                // O scope writes a single group 1 holding all categories, then all
                                // brands, then all tiers, each with its own dense counter.
                                int linkId = 1;
                                foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                                {
                                    string item_no = dr["cls_no"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(item_no))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "CLS" + linkId;
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);
                                        linkId++;
                                    }
                                }
                                linkId = 1;
                                foreach (DataRow dr in gvPubBrand.DtSource.Rows)
                                {
                                    string item_no = dr["brand_no"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(item_no))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "BRAND" + linkId;
                                        drT["rule_val"] = item_no;
                                        dt.Rows.Add(drT);
                                        linkId++;
                                    }
                                }
                                linkId = 1;
                                foreach (DataRow dr in gvList.DtSource.Rows)
                                {
                                    string qty = dr["full_qty"].ToString().Trim();
                                    string reduceAmt = dr["reduce_amt"].ToString().Trim();
                                    if (!string.IsNullOrEmpty(qty) && !string.IsNullOrEmpty(reduceAmt))
                                    {
                                        DataRow drT = dt.NewRow();
                                        drT["row_id"] = rowIndex1;
                                        drT["rule_para"] = "T" + linkId;
                                        drT["rule_val"] = qty;
                                        dt.Rows.Add(drT);

                                        DataRow drT1 = dt.NewRow();
                                        drT1["row_id"] = rowIndex1;
                                        drT1["rule_para"] = "R" + linkId;
                                        drT1["rule_val"] = reduceAmt;
                                        dt.Rows.Add(drT1);
                                        linkId++;

                                    }
                                }
                            }
                        }
                    }

                    // DE likewise replaces the table and writes one group per category or brand.
                    // Other scopes produce no rows.
                    if (MasterModel.rule_no == "DE" && gvList.DtSource != null)
                    {
                        // DE replaces the table only when gvList has a source. With no source, the
                        // rows built earlier are kept.
                        dt.Rows.Clear();
                        int subrowid = 1;
                        if (MasterModel.range_flag == "C")
                        {
                            foreach (DataRow dr in gvList.DtSource.Rows)
                            {
                                string amt = dr["discount"].ToString().Trim();
                                string cls = dr["cls_no"].ToString().Trim();
                                // discount stays text, so 0 passes and only an empty cell skips
                                // the row. For example, category A with discount 0.8 becomes
                                // CLS1=A and R1=0.8 under its own subrowid.
                                if (!string.IsNullOrEmpty(cls) && !string.IsNullOrEmpty(amt))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = subrowid;
                                    drT["rule_para"] = "CLS1";
                                    drT["rule_val"] = cls;
                                    dt.Rows.Add(drT);

                                    DataRow drT1 = dt.NewRow();
                                    drT1["row_id"] = subrowid;
                                    drT1["rule_para"] = "R1";
                                    drT1["rule_val"] = amt;
                                    dt.Rows.Add(drT1);
                                    subrowid++;
                                }
                            }
                        }
                        else if (MasterModel.range_flag == "B")
                        {
                            foreach (DataRow dr in gvList.DtSource.Rows)
                            {
                                string amt = dr["discount"].ToString().Trim();
                                string brand = dr["brand_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(brand) && !string.IsNullOrEmpty(amt))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = subrowid;
                                    drT["rule_para"] = "BRAND1";
                                    drT["rule_val"] = brand;
                                    dt.Rows.Add(drT);

                                    DataRow drT1 = dt.NewRow();
                                    drT1["row_id"] = subrowid;
                                    drT1["rule_para"] = "R1";
                                    drT1["rule_val"] = amt;
                                    dt.Rows.Add(drT1);
                                    subrowid++;
                                }
                            }
                        }
                    }
                    if (MasterModel.rule_no == "DF" && gvSetBCls.DtSource != null)
                    {
                        #region 折扣不能为空的提示

                        // DF needs a discount in the first tier row, column 1. An empty grid or an
                        // empty first cell aborts the save.
                        if (gvSetBCls.DtSource.Rows.Count == 0)
                        {
                            Alert("折扣信息不能为空！", this.Page);
                            return;
                        }
                        // Rows[0][1] is the second column of gvSetBCls's first row. That same cell
                        // supplies every R1 that DF writes below.
                        if (gvSetBCls.DtSource.Rows[0][1].ToString() == "")
                        {
                            Alert("折扣信息不能为空！", this.Page);
                            return;
                        }

                        #endregion
                        // Clearing comes after both checks, so DF's output is built only from the
                        // list, category and brand grids plus that one discount cell.
                        dt.Rows.Clear();
                        int subrowid = 1;
                        if (MasterModel.range_flag == "C")
                        {
                            // For C, gvList.DtSource is read directly and every category goes into
                            // group 1 with a dense counter. For example, categories A, blank and B
                            // with discount 0.9 give CLS1=A, CLS2=B and R1=0.9.
                            foreach (DataRow dr in gvList.DtSource.Rows)
                            {
                                string cls = dr["cls_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(cls))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "CLS" + subrowid;
                                    drT["rule_val"] = cls;
                                    dt.Rows.Add(drT);
                                    subrowid++;
                                }
                            }

                            // For C and B, a single DF discount R1 is written after all the codes
                            // in group 1.
                            string amt = gvSetBCls.DtSource.Rows[0][1].ToString();

                            DataRow drT1 = dt.NewRow();
                            drT1["row_id"] = 1;
                            drT1["rule_para"] = "R1";
                            drT1["rule_val"] = amt;
                            dt.Rows.Add(drT1);
                        }
                        else if (MasterModel.range_flag == "B")
                        {
                            // For B the layout is the same with brands: brands A and B with
                            // discount 0.9 give BRAND1=A, BRAND2=B and R1=0.9 in group 1.
                            foreach (DataRow dr in gvList.DtSource.Rows)
                            {
                                string brand = dr["brand_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(brand))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = 1;
                                    drT["rule_para"] = "BRAND" + subrowid;
                                    drT["rule_val"] = brand;
                                    dt.Rows.Add(drT);
                                    subrowid++;
                                }
                            }

                            string amt = gvSetBCls.DtSource.Rows[0][1].ToString();

                            DataRow drT1 = dt.NewRow();
                            drT1["row_id"] = 1;
                            drT1["rule_para"] = "R1";
                            drT1["rule_val"] = amt;
                            dt.Rows.Add(drT1);
                        }
                        else if (MasterModel.range_flag == "W")
                        {
                            // W gives each non-blank category its own group with CLS1, then its
                            // other brands looked up by the dense subrowid, then R1 holding the
                            // shared discount.
                            int linkId = 1;
                            foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                            {
                                string item_no = dr["cls_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(item_no))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = subrowid;
                                    drT["rule_para"] = "CLS1";
                                    drT["rule_val"] = item_no;
                                    dt.Rows.Add(drT);
                                    linkId = 1;
                                    // This is the same dense-counter brand lookup as FB/W, here
                                    // keyed by subrowid.
                                    DataRow[] rows = gvPubBrandOther.DtSource.Select("(row_id = '" + subrowid + "')");
                                    foreach (DataRow drR in rows)
                                    {
                                        item_no = drR["brand_no"].ToString().Trim();
                                        if (!string.IsNullOrEmpty(item_no))
                                        {
                                            DataRow drT1 = dt.NewRow();
                                            drT1["row_id"] = subrowid;
                                            drT1["rule_para"] = "BRAND" + linkId;
                                            drT1["rule_val"] = item_no;
                                            dt.Rows.Add(drT1);
                                            linkId++;
                                        }
                                    }
                                    // The same first-row discount is repeated as R1 in every
                                    // category group.
                                    string amt = gvSetBCls.DtSource.Rows[0][1].ToString();
                                    DataRow drT3 = dt.NewRow();
                                    drT3["row_id"] = subrowid;
                                    drT3["rule_para"] = "R1";
                                    drT3["rule_val"] = amt;
                                    dt.Rows.Add(drT3);
                                    subrowid++;
                                }
                            }
                        }
                        else if (MasterModel.range_flag == "O")
                        {
                            // O puts all categories, all brands and one R1 into the group numbered
                            // subrowid, which is still 1 at this point.
                            int linkId = 1;
                            foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                            {
                                string item_no = dr["cls_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(item_no))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = subrowid;
                                    drT["rule_para"] = "CLS" + linkId;
                                    drT["rule_val"] = item_no;
                                    dt.Rows.Add(drT);
                                    linkId++;
                                }
                            }
                            linkId = 1;
                            foreach (DataRow dr in gvPubBrand.DtSource.Rows)
                            {
                                string item_no = dr["brand_no"].ToString().Trim();
                                if (!string.IsNullOrEmpty(item_no))
                                {
                                    DataRow drT = dt.NewRow();
                                    drT["row_id"] = subrowid;
                                    drT["rule_para"] = "BRAND" + linkId;
                                    drT["rule_val"] = item_no;
                                    dt.Rows.Add(drT);
                                    linkId++;
                                }
                            }
                            string amt = gvSetBCls.DtSource.Rows[0][1].ToString();
                            DataRow drT3 = dt.NewRow();
                            drT3["row_id"] = subrowid;
                            drT3["rule_para"] = "R1";
                            drT3["rule_val"] = amt;
                            dt.Rows.Add(drT3);
                        }
                    }

                    #region 排他促销数据和附加促销数据传递
                    // The default other_para is "0". The rule-specific checkboxes below replace
                    // it.
                    MasterModel.other_para = "0"; //排他促销

                    // Everything from here to the end of this branch runs only on the non-FF,
                    // non-FO path. FF and FO plans therefore never get P or MITEM rows, and this
                    // method leaves their other_para untouched.
                    if ((MasterModel.rule_no == "PS" && chkPS.Checked && MasterModel.range_flag == "I") || (MasterModel.rule_no == "PQ" && chkPQ.Checked && MasterModel.range_flag == "I"))
                    {
                        int subrowid = 1;
                        // hidrowdata must hold a JSON list. Deserializing an empty value gives
                        // null, and the loop would throw.
                        List<barcodemodel> lis = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);
                        // gvList.DtSource is read directly. Each list row's item_no is compared
                        // exactly, without trimming, with the item_no of each JSON entry.
                        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                        {
                            DataRow row = gvList.DtSource.Rows[i];
                            subrowid = 1;
                            // The JSON entries are scanned in full for every list row, so several
                            // entries with the same item_no all become P values of that row.
                            foreach (barcodemodel m in lis)
                            {
                                if (row["item_no"].ToString() == m.item_no && m.rule_val.Trim() != "" && m.item_no.Trim() != "")
                                {
                                    DataRow dr = dt.NewRow();
                                    // Extra P values are grouped by the list row's position (i+1)
                                    // and numbered per row. For example, the second match for row
                                    // 1 becomes P2 under row_id 1.
                                    dr["row_id"] = i + 1;
                                    dr["rule_para"] = "P" + subrowid;
                                    dr["rule_val"] = m.rule_val.Trim();
                                    dt.Rows.Add(dr);
                                    subrowid++;
                                }
                            }
                        }
                    }

                    if (MasterModel.rule_no == "PS")
                    {
                        // PS and PQ set other_para from their own checkbox, replacing the default
                        // 0.
                        MasterModel.other_para = chkPS.Checked ? "1" : "0";
                        // PlanVipPs is a member of the page, set by comparing the system value
                        // plan_vip_ps with 1, so it keeps that result after the save.
                        PlanVipPs = PubClass.GetSystemValue("plan_vip_ps", "0") == "1";
                        if (PlanVipPs && chkVipPS.Checked)
                        {
                            // The VIP flag is appended only when the system switch plan_vip_ps is
                            // "1", which gives "1/1" or "0/1".
                            MasterModel.other_para += "/1";
                        }
                    }
                    else if (MasterModel.rule_no == "PQ")
                    {
                        MasterModel.other_para = chkPQ.Checked ? "1" : "0";
                    }

                    // This chain is separate from the PS and PQ one above. DD, DQ, DM, MD, MQ, DF
                    // and DE each set other_para from their own checkbox, and any rule named in
                    // neither chain keeps the default.
                    if (MasterModel.rule_no == "DD")
                    {
                        MasterModel.other_para = chkDD.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "DQ")
                    {
                        MasterModel.other_para = chkDQ.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "DM")
                    {
                        MasterModel.other_para = chkDM.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "MD")
                    {
                        MasterModel.other_para = chkMD.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "MQ")
                    {
                        MasterModel.other_para = chkMQ.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "DF")
                    {
                        MasterModel.other_para = chkDF.Checked ? "1" : "0";
                    }
                    else if (MasterModel.rule_no == "DE")
                    {
                        MasterModel.other_para = chkDE.Checked ? "1" : "0";
                    }

                    #region 配货条件单品数据保存
                    // The condition items for FU/FM/FK are appended after any rows from earlier
                    // steps. Their row_id starts at 1 and may share a group with those rows.
                    if (MasterModel.rule_no == "FU" || MasterModel.rule_no == "FM" || MasterModel.rule_no == "FK")
                    {
                        // subrowid serves as both the group number and the key suffix, so the n-th
                        // non-blank item gives MITEM{n} and NIT{n} under row_id n.
                        // GridMItemList.DtSource is read directly.
                        int subrowid = 1;

                        foreach (DataRow dr in GridMItemList.DtSource.Rows)
                        {
                            string item_no = dr["item_no"].ToString().Trim();
                            // item_number is copied as raw text, without trimming or parsing.
                            string item_number = dr["item_number"].ToString();
                            if (!string.IsNullOrEmpty(item_no))
                            {
                                DataRow drT = dt.NewRow();
                                drT["row_id"] = subrowid;
                                drT["rule_para"] = "MITEM" + subrowid;
                                drT["rule_val"] = item_no;
                                dt.Rows.Add(drT);

                                DataRow drT1 = dt.NewRow();
                                drT1["row_id"] = subrowid;
                                drT1["rule_para"] = "NIT" + subrowid;
                                drT1["rule_val"] = item_number;
                                dt.Rows.Add(drT1);
                                subrowid++;
                            }
                        }
                    }
                    #endregion
                    #endregion

                }
            }
            // Every rule must produce at least one parameter row. Without this, a plan with no
            // rules could be saved.
            if (dt.Rows.Count <= 0)
            {
                // This alert returns before any plan number is assigned, so a new plan keeps an
                // empty plan_no.
                Alert("明细解析数据为空，异常！", this.Page);
                return;
            }
            // isSetNo marks a new plan. It decides the A/U log action, and the plan number is
            // assigned only after all validation has passed.
            bool isSetNo = false;
            // A null or empty plan_no marks a new plan. Any other value is an edit of the plan
            // with that number.
            if (string.IsNullOrEmpty(MasterModel.plan_no))// 判断是否新增
            {
                // The new number comes from PubClass.GetSheetNo with the argument PS. It is set on
                // MasterModel before the excluded goods are built, and each of them copies it.
                MasterModel.plan_no = PubClass.GetSheetNo("PS");
                isSetNo = true;
            }

            // Excluded goods are collected only for the listed rules. For any other rule, an empty
            // list is passed even if the grid has rows.
            List<t_rm_plan_exceptgoods> exceptgoods = new List<t_rm_plan_exceptgoods>();
            //特殊商品规则传值保存
            if (MasterModel.rule_no == "DD" || MasterModel.rule_no == "DA" ||
                MasterModel.rule_no == "DQ" ||
                          MasterModel.rule_no == "DE" ||
                           MasterModel.rule_no == "DM" ||
                           MasterModel.rule_no == "PE" ||
                          MasterModel.rule_no == "MS" ||
                          MasterModel.rule_no == "MT" ||
                          MasterModel.rule_no == "FS" || MasterModel.rule_no == "FR" ||
                           MasterModel.rule_no == "FI" || MasterModel.rule_no == "FG" ||
                           MasterModel.rule_no == "MP" ||
                           MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" ||
                          MasterModel.rule_no == "FA" ||
                         MasterModel.rule_no == "FU" || MasterModel.rule_no == "FM" || MasterModel.rule_no == "FK" || MasterModel.rule_no == "FN"
                         || MasterModel.rule_no == "FC"
                         )
            {
                // For these rules GridExcludeItem.DtSource is read directly. Each row becomes an
                // excluded item carrying the plan number, except rows whose item_no is empty.
                foreach (DataRow dr in GridExcludeItem.DtSource.Rows)
                {
                    t_rm_plan_exceptgoods exceptgood = new t_rm_plan_exceptgoods();
                    exceptgood.Plan_no = MasterModel.plan_no;
                    exceptgood.Item_no = dr["item_no"].ToString();
                    if (!string.IsNullOrEmpty(exceptgood.Item_no))
                    {
                        exceptgoods.Add(exceptgood);
                    }
                }
            }
            string sqlText = string.Empty;
            // SavaData returns the message to show through sqlText on both success and failure.
            if (_masterBll.SavaData(MasterModel, dt, exceptgoods, ref sqlText))
            {
                // The log action is A for a new plan and U for an existing one, with success true
                // and an empty detail text.
                SetLog(MasterModel.plan_no, isSetNo ? "A" : "U", isSetNo ? "新增促销" : "修改促销", true, "");
                // The cost-sharing settings are saved in a separate call after the main save
                // succeeds. A failure here throws with the plan already saved.
                t_rm_plan_shareset ruleSetModel = new t_rm_plan_shareset()
                {
                    plan_no = MasterModel.plan_no,
                    supcust_type = rdoSup.Checked ? "0" : "1",
                    supcust_no = rdoSup.Checked ? "" : txtSupNo.objNo.Text,
                    share_type = GetShareType(),
                    share_value = rdoNoSet.Checked ? 0 : SIString.TryDec(txbShareValue.Text.Trim())
                };//客供分摊设置
                // ShareSetSave runs only on success. With rdoSup checked, the type is 0 and the
                // number is empty; otherwise the type is 1 with txtSupNo's number. rdoNoSet forces
                // share_value to 0, whatever txbShareValue holds.
                _masterBll.ShareSetSave(ruleSetModel);

                #region 数据过滤，将为空的数据行过滤掉
                // After a successful save, the grids drop rows that were blank or zero so the page
                // shows what was stored. Only the first matching column is tested for each grid.
                if (gvSetBCls.DtSource != null && gvSetBCls.DtSource.Rows.Count > 0)
                {
                    // full_amt is tested before full_qty, so a grid with both columns is filtered
                    // by full_amt alone. Only rows whose parsed value is above zero are kept.
                    if (gvSetBCls.DtSource.Columns.Contains("full_amt"))
                    {
                        DataTable dtAmt = gvSetBCls.DtSource.Clone();
                        foreach (DataRow row in gvSetBCls.DtSource.Rows)
                        {
                            if (SIString.TryDec(row["full_amt"]) > 0)
                            {
                                dtAmt.ImportRow(row);
                            }
                        }
                        gvSetBCls.DtSource = dtAmt;
                        gvSetBCls.DataTableBing();
                    }
                    else if (gvSetBCls.DtSource.Columns.Contains("full_qty"))
                    {
                        DataTable dtQty = gvSetBCls.DtSource.Clone();
                        foreach (DataRow row in gvSetBCls.DtSource.Rows)
                        {
                            if (SIString.TryDec(row["full_qty"]) > 0)
                            {
                                dtQty.ImportRow(row);
                            }
                        }
                        gvSetBCls.DtSource = dtQty;
                        gvSetBCls.DataTableBing();
                    }
                }
                if (gvList.DtSource != null && gvList.DtSource.Rows.Count > 0)
                {
                    // gvList is filtered by the first column found in the order full_qty,
                    // full_amt, brand_no, cls_no, item_no. A list with both full_qty and brand_no
                    // therefore keeps a row with a positive quantity even when its brand is blank.
                    if (gvList.DtSource.Columns.Contains("full_qty"))
                    {
                        DataTable dt1 = gvList.DtSource.Clone();
                        foreach (DataRow row in gvList.DtSource.Rows)
                        {
                            if (SIString.TryDec(row["full_qty"]) > 0)
                            {
                                dt1.ImportRow(row);
                            }
                        }
                        gvList.DtSource = dt1;
                        gvList.DataTableBing();
                    }
                    else if (gvList.DtSource.Columns.Contains("full_amt"))
                    {
                        DataTable dt1 = gvList.DtSource.Clone();
                        foreach (DataRow row in gvList.DtSource.Rows)
                        {
                            if (SIString.TryDec(row["full_amt"]) > 0)
                            {
                                dt1.ImportRow(row);
                            }
                        }
                        gvList.DtSource = dt1;
                        gvList.DataTableBing();
                    }
                    else if (gvList.DtSource.Columns.Contains("brand_no"))
                    {
                        DataTable dt2 = gvList.DtSource.Clone();
                        foreach (DataRow row in gvList.DtSource.Rows)
                        {
                            // Code rows are kept only when both the code and its name are
                            // non-empty, so a code without a name is dropped from the grid.
                            if (SIString.TryStr(row["brand_no"]) != "" && SIString.TryStr(row["brand_name"]) != "")
                            {
                                dt2.ImportRow(row);
                            }
                        }
                        gvList.DtSource = dt2;
                        gvList.DataTableBing();
                    }
                    else if (gvList.DtSource.Columns.Contains("cls_no"))
                    {
                        DataTable dt3 = gvList.DtSource.Clone();
                        foreach (DataRow row in gvList.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["cls_no"]) != "" && SIString.TryStr(row["cls_name"]) != "")
                            {
                                dt3.ImportRow(row);
                            }
                        }
                        gvList.DtSource = dt3;
                        gvList.DataTableBing();
                    }
                    else if (gvList.DtSource.Columns.Contains("item_no"))
                    {
                        DataTable dt4 = gvList.DtSource.Clone();
                        foreach (DataRow row in gvList.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["item_no"]) != "" && SIString.TryStr(row["item_name"]) != "")
                            {
                                dt4.ImportRow(row);
                            }
                        }
                        gvList.DtSource = dt4;
                        gvList.DataTableBing();
                    }
                }
                // gvBrand, gvPubCLS, gvPubBrand and gvSend get the same code-and-name filter. The
                // other grids read above, such as gvItem, gvSendOther and gvPubBrandOther, are
                // left as they are.
                if (gvBrand.DtSource != null && gvBrand.DtSource.Rows.Count > 0)
                {
                    if (gvBrand.DtSource.Columns.Contains("brand_no"))
                    {
                        DataTable dtA = gvBrand.DtSource.Clone();
                        foreach (DataRow row in gvBrand.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["brand_no"]) != "" && SIString.TryStr(row["brand_name"]) != "")
                            {
                                dtA.ImportRow(row);
                            }
                        }
                        gvBrand.DtSource = dtA;
                        gvBrand.DataTableBing();
                    }
                }
                if (gvPubCLS.DtSource != null && gvPubCLS.DtSource.Rows.Count > 0)
                {
                    if (gvPubCLS.DtSource.Columns.Contains("cls_no"))
                    {
                        DataTable dtCls = gvPubCLS.DtSource.Clone();
                        foreach (DataRow row in gvPubCLS.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["cls_no"]) != "" && SIString.TryStr(row["cls_name"]) != "")
                            {
                                dtCls.ImportRow(row);
                            }
                        }
                        gvPubCLS.DtSource = dtCls;
                        gvPubCLS.DataTableBing();
                    }
                }
                if (gvPubBrand.DtSource != null && gvPubBrand.DtSource.Rows.Count > 0)
                {
                    if (gvPubBrand.DtSource.Columns.Contains("brand_no"))
                    {
                        DataTable dtBrand = gvPubBrand.DtSource.Clone();
                        foreach (DataRow row in gvPubBrand.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["brand_no"]) != "" && SIString.TryStr(row["brand_name"]) != "")
                            {
                                dtBrand.ImportRow(row);
                            }
                        }
                        gvPubBrand.DtSource = dtBrand;
                        gvPubBrand.DataTableBing();
                    }
                }

                if (gvSend.DtSource != null && gvSend.DtSource.Rows.Count > 0)
                {
                    if (gvSend.DtSource.Columns.Contains("item_no"))
                    {
                        DataTable dtSend = gvSend.DtSource.Clone();
                        foreach (DataRow row in gvSend.DtSource.Rows)
                        {
                            if (SIString.TryStr(row["item_no"]) != "" && SIString.TryStr(row["item_name"]) != "")
                            {
                                dtSend.ImportRow(row);
                            }
                        }
                        gvSend.DtSource = dtSend;
                        gvSend.DataTableBing();
                    }
                }
                #endregion
                // hidIsSave is 1 after a successful save and 0 after a failed one. A rejected
                // check returns before either value is set.
                hidIsSave.Text = "1";
                // In single-detail mode the list is reloaded from the saved plan, so it shows the
                // stored form.
                if (!chkM.Checked)
                {
                    // In single-detail mode, the list just filtered above is replaced by the
                    // stored plan, read back by plan_no, rule_no and range_flag. BindGvSend then
                    // runs.
                    DataTable dectail = _detailBll.GetDetail(MasterModel.plan_no, MasterModel.rule_no, MasterModel.range_flag);
                    gvList.DtSource = dectail;
                    gvList.DataTableBing();
                    BindGvSend();
                }
                // When close was requested, the parent window is closed instead of showing the
                // result message.
                if (HIsClose.Value.Equals("1"))
                {
                    // With HIsClose set to 1, the startup script parent.close() is registered
                    // instead of the alert, so the message in sqlText is not shown.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "close", "parent.close();", true);
                }
                else
                {
                    // On success without a close request, sqlText is shown exactly as SavaData
                    // returned it.
                    Alert(sqlText, this.Page);
                }
            }
            else
            {
                // A failed save logs the message, clears the saved flag and shows the message. The
                // plan number assigned above stays on MasterModel.
                SetLog(MasterModel.plan_no, isSetNo ? "A" : "U", isSetNo ? "新增促销" : "修改促销", false, sqlText);
                // A failed save leaves the grids unfiltered and skips the share settings, which
                // are saved only on success.
                hidIsSave.Text = "0";
                Alert(sqlText, this.Page);
                return;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged as JSON before being rethrown. throw ex resets the stack
            // trace to this line.
            string msg = JsonConvert.SerializeObject(ex);
            // JsonConvert.SerializeObject turns the exception into JSON, so the log holds the
            // whole exception object rather than only its message.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", msg);
            throw ex;
        }
        finally
        {
            // The separator pads the one-character string - on the left with - to a width of 80,
            // which gives a line of 80 dashes.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "btnSave_Click end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    #endregion

    /// </summary>


}
