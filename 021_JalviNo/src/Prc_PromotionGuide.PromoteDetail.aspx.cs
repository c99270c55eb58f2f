/*
 * Builds the promotion-detail grids of the promotion guide page for one plan, rule code and range
 * flag. ResetPromoteDetail is the entry point: it rebuilds gvList's columns and picks a loader by
 * rule code and range flag, then fills the gift-certificate, gift, tier, brand and barcode-batch
 * grids in turn, as the rule code requires. GetBrandData, GetBCGR, GetBCLS and Getitembarcode read
 * rule rows from _detailBll and reshape them into one grid row per tier or brand, where tier n is
 * stored as rule_para values such as Tn and Rn. State passes between steps through
 * ViewState["operType"], checkboxes and hidden text fields such as hidMitem, hidpc and hidrowdata.
 * Each method logs begin and end markers under the Promotion category, logs any exception as JSON
 * and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.WEBSERVICE;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using Newtonsoft.Json;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.WebControl;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 根据规则号设置类型设置gvList控件样式
    /// 以及设置控件数据源
    /// </summary>
    /// <param name="planNo">计划号</param>
    /// <param name="ruleNo">规则号</param>
    /// <param name="rangeFlag">促销范围</param>
    public void ResetPromoteDetail(string planNo, string ruleNo, string rangeFlag)
    {
        // Every section below runs inside this try, so an exception from any loader stops the
        // remaining grids from being filled, and the finally block still writes the end marker.
        try
        {
            LogHelper.WriteLog("Promotion", "ResetPromoteDetail begin");
            // An empty column list means no layout exists for this rule and range; gvList is then
            // left untouched here, while the gift, tier, brand and batch sections further down
            // still run.
            List<DataControlField> gridViewColumns = this.GetGridViewColumns(ruleNo, rangeFlag);
            if (gridViewColumns.Count > 0)
            {
                //设置表头
                gvList.Columns.Clear();
                foreach (var item in gridViewColumns)
                {
                    gvList.Columns.Add(item);
                }
                ColumnsSetting.SetGeneralColunms(gvList);
                // Branches are tested in order and the first match wins. Each test is a substring
                // search in a slash-separated list, so a code matches wherever it occurs: for
                // "MP", "FS/FR/MS/MP/FB/DF".IndexOf returns 9, and rangeFlag "W" or "O" passes the
                // "W/O" test. FS, FR, MS, MP, FB and DF from a W/O range load through
                // GetWOGvListInfo, as FM does further down.
                if ("FS/FR/MS/MP/FB/DF".IndexOf(ruleNo) >= 0 && "W/O".IndexOf(rangeFlag) >= 0)
                {
                    DataTable detailData = GetWOGvListInfo(planNo, ruleNo, rangeFlag);
                    // With update rights and ViewState operType "2", every loaded row's bfIsStop
                    // is reset to "否" before binding; each branch repeats this.
                    // ViewState["operType"] must be set by then, because ToString is called on it
                    // directly whenever IsRightToUpdate is true.
                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    // Every branch sets a page size of 1 before assigning DtSource and calling
                    // DataTableBing.
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                }
                else if ("FI".IndexOf(ruleNo) >= 0 && "W/O".IndexOf(rangeFlag) >= 0 || "FO".IndexOf(ruleNo) >= 0)
                {

                    // FI reaches this branch only from a W/O range, but FO reaches it from any
                    // range, because && binds tighter than || and the rangeFlag test applies to FI
                    // alone.
                    DataTable detailData = GetFISpecialGvListInfo(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                }
                else if ("FG".IndexOf(ruleNo) >= 0 && "W/O".IndexOf(rangeFlag) >= 0 || "FF".IndexOf(ruleNo) >= 0)
                {

                    // Same grouping as the FI branch: FG needs a W/O range, while FF lands here
                    // whatever rangeFlag is.
                    DataTable detailData = GetFGSpecialGvListInfo(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                }
                else if ("FT/FH/FD".IndexOf(ruleNo) >= 0 && "W/O".IndexOf(rangeFlag) >= 0)
                {
                    // FT, FH and FD from a W/O range use their own loader; from any other range
                    // they fall through to the final else and GetDetailData.
                    DataTable detailData = this.GetFTFHSpecialGvListInfo(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                }
                else if ("FU".IndexOf(ruleNo) >= 0 && ("A".IndexOf(rangeFlag) >= 0 || "C".IndexOf(rangeFlag) >= 0 || "B".IndexOf(rangeFlag) >= 0))
                {
                    // FU with range A, B or C loads like the default branch, but also sets
                    // hidMitem to "1".
                    DataTable detailData = this.GetDetailData(planNo, ruleNo, rangeFlag);

                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                    hidMitem.Text = "1";
                }
                else if ("FM".IndexOf(ruleNo) >= 0 && rangeFlag != "I")
                {
                    DataTable detailData = new DataTable();
                    detailData = GetWOGvListInfo(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                    // hidMitem is set to "1" for FU and FM here, and for FK in the gift section
                    // below.
                    hidMitem.Text = "1";
                }
                else if ("MT".IndexOf(ruleNo) >= 0 && "I/B/C".IndexOf(rangeFlag) >= 0)
                {
                    // MT from range I, B or C shows its plain detail rows in gvList and its tiers
                    // in the separate GR1 grid.
                    DataTable detailData = GetDetailData(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate ==
                        true && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }

                    // The tier columns full_qty, full_amt and pay_amt are dropped from gvList's
                    // source when present; the tier values are shown in GR1 instead, filled from
                    // GetBCGR below.
                    if (detailData.Columns.Contains("full_qty"))
                    {
                        detailData.Columns.Remove("full_qty");
                    }
                    if (detailData.Columns.Contains("full_amt"))
                    {
                        detailData.Columns.Remove("full_amt");
                    }
                    if (detailData.Columns.Contains("pay_amt"))
                    {
                        detailData.Columns.Remove("pay_amt");
                    }
                    gvList.PageSize = 1;
                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();

                    // GR1 is made visible even when no tier columns are defined for it; in that
                    // case its columns and source are not changed here.
                    this.GR1.Visible = true;
                    List<DataControlField> BCgridViewColumns = this.GetGridViewColumsBCls(ruleNo, rangeFlag);
                    if (BCgridViewColumns.Count > 0)
                    {
                        //设置表头
                        GR1.Columns.Clear();
                        foreach (DataControlField bc in BCgridViewColumns)
                        {
                            GR1.Columns.Add(bc);
                        }
                        ColumnsSetting.SetGeneralColunms(GR1);

                        DataTable detailData1 = GetBCGR(planNo, ruleNo, rangeFlag);
                        GR1.PageSize = 1;
                        this.GR1.DtSource = detailData1;
                        this.GR1.DataTableBing();
                        GR1.DataBind();
                    }
                }
                else
                {
                    // Every other rule and range combination, such as FT with range A or FG
                    // outside W/O, loads through GetDetailData.
                    DataTable detailData = GetDetailData(planNo, ruleNo, rangeFlag);
                    if (IsRightToUpdate ==
                        true && ViewState["operType"].ToString() == "2" && detailData.Columns.Contains("bfIsStop"))
                    {
                        foreach (DataRow dr in detailData.Rows)
                        {
                            dr["bfIsStop"] = "否";
                        }
                    }

                    // Both arms of this test, and the test after it, set a page size of 1, so
                    // every rule code reaching this branch ends with PageSize 1.
                    if (ruleNo == "DA" || ruleNo == "DQ" || (ruleNo == "DD" && rangeFlag != "A") || ruleNo == "PS" ||
                        ruleNo == "PQ" || ruleNo == "PE" || ruleNo == "PG"
                        || ruleNo == "MS" || ruleNo == "PV" || ruleNo == "FS" || (ruleNo == "FG" && "W/O".IndexOf(rangeFlag) >= 0) || (ruleNo == "FF") || (ruleNo == "MP" && rangeFlag != "I") || ruleNo == "FR")
                        gvList.PageSize = 1;
                    else
                        gvList.PageSize = 1;
                    if (ruleNo == "FI"
                        || ruleNo == "FG"
                        || ruleNo == "MP"
                        || ruleNo == "FT"
                        || ruleNo == "FH"
                        || ruleNo == "DA"
                        || ruleNo == "DQ"
                        || ruleNo == "FR"
                        || ruleNo == "FS"
                        || ruleNo == "FK")
                        gvList.PageSize = 1;

                    this.gvList.DtSource = detailData;
                    this.gvList.DataTableBing();
                }
            }
            ////如果是按小票金额、按件或按规格，需要把赠券或赠送绑上去
            if ("FT/FH/FC/FD/FP".IndexOf(ruleNo) >= 0)
            {
                // These gift-certificate codes show gvGiftCert and hide gvSend; the gift block
                // right after then sets gvSend's source to null, since FT, FH, FC, FD and FP are
                // not in its list.
                this.gvGiftCert.Visible = true;
                this.gvSend.Visible = false;
                DataTable sendData = null;
                ///如果是特价专区进来的则绑定另一张表
                if ("W/O".IndexOf(rangeFlag) >= 0)
                {
                    // Neither loader may return null, because the Rows count of sendData is read
                    // right after.
                    sendData = GetSpecialGiftCertData(planNo);
                }
                else
                {
                    sendData = GetSendData(planNo);
                }
                bool DataExists = false;// 设置是否存在可插入的空白行
                if (sendData.Rows.Count > 0)
                {
                    DataExists = true;
                }
                // gvGiftCertOther always receives the raw table; gvGiftCert keeps the raw table
                // only when it has no rows, and otherwise gets GetDetailSendCertData's result with
                // 1 as second argument.
                gvGiftCert.DtSource = sendData;
                gvGiftCertOther.DtSource = sendData;
                if (DataExists)
                {
                    gvGiftCert.DtSource = GetDetailSendCertData(sendData, 1);
                }
                (gvGiftCert.GetColumn("row_id") as BoundFieldEx).ColVisible = false;
                // The line above hides row_id and needs gvGiftCert to hold a row_id column of type
                // BoundFieldEx; any other column type makes the as-cast null and throws before
                // this binding.
                this.gvGiftCert.DataTableBing();
            }
            if ("FG/FI/FN/FK/FF/FO".IndexOf(ruleNo) >= 0)
            {
                // Gift codes show gvSend and hide gvGiftCert; for every other code the else below
                // clears gvSend's source.
                this.gvSend.Visible = true;
                this.gvGiftCert.Visible = false;
                DataTable sendData = null;
                ///如果是特价专区进来的则绑定另一张表
                if ("W/O".IndexOf(rangeFlag) >= 0)
                {
                    sendData = GetSpecialSendData(planNo);
                }
                else
                {
                    sendData = GetSendData(planNo);
                }
                bool DataExists = false;// 设置是否存在可插入的空白行
                if (sendData.Rows.Count > 0)
                {
                    DataExists = true;
                }
                // gvSendOther always gets the raw send table, while gvSend gets
                // GetDetailSendData's result with 1 once any row exists.
                gvSend.DtSource = sendData;
                gvSendOther.DtSource = sendData;
                if (DataExists)
                {
                    gvSend.DtSource = GetDetailSendData(sendData, 1);
                }

                (gvSend.GetColumn("row_id") as BoundFieldEx).ColVisible = false;
                // As with gvGiftCert, gvSend must contain row_id as a BoundFieldEx column, or
                // hiding it throws before this binding.
                this.gvSend.DataTableBing();

                // FK additionally marks hidMitem with "1".
                if (ruleNo == "FK")
                {
                    hidMitem.Text = "1";
                }
            }
            else
            {
                this.gvSend.DtSource = null;
            }
            if ((ruleNo == "DM" || ruleNo == "DF"))
            {
                this.gvSetBCls.Visible = true;
                List<DataControlField> BCgridViewColumns = this.GetGridViewColumsBCls(ruleNo, rangeFlag);
                if (BCgridViewColumns.Count > 0)
                {
                    //设置表头
                    gvSetBCls.Columns.Clear();
                    foreach (DataControlField bc in BCgridViewColumns)
                    {
                        gvSetBCls.Columns.Add(bc);
                    }
                    ColumnsSetting.SetGeneralColunms(gvSetBCls);

                    DataTable detailData1 = GetBCLS(planNo, ruleNo, rangeFlag);
                    gvSetBCls.PageSize = 1;
                    this.gvSetBCls.DtSource = detailData1;
                    this.gvSetBCls.DataTableBing();
                }
            }
            if (ruleNo == "MP" || ruleNo == "FB")
            {
                if (rangeFlag == "I")
                {
                    this.gvSetBCls.Visible = true;
                    List<DataControlField> BCgridViewColumns = this.GetGridViewColumsBCls(ruleNo, rangeFlag);
                    if (BCgridViewColumns.Count > 0)
                    {
                        //设置表头
                        gvSetBCls.Columns.Clear();
                        foreach (DataControlField bc in BCgridViewColumns)
                        {
                            gvSetBCls.Columns.Add(bc);
                        }
                        ColumnsSetting.SetGeneralColunms(gvSetBCls);

                        DataTable detailData1 = GetBCLS(planNo, ruleNo, rangeFlag);
                        gvSetBCls.PageSize = 1;
                        this.gvSetBCls.DtSource = detailData1;
                        this.gvSetBCls.DataTableBing();
                    }
                }
            }
            // Tier grid for MA, MQ, DM and DF, and for MP or FB with range I; GetBCLS builds the
            // columns each code needs. Any other code clears gvSetBCls's source in the else.
            if ("MA/MQ/DM/DF".IndexOf(ruleNo) >= 0 || ((ruleNo == "MP" || ruleNo == "FB") && rangeFlag == "I"))
            {
                this.gvSetBCls.Visible = true;
                List<DataControlField> BCgridViewColumns = this.GetGridViewColumsBCls(ruleNo, rangeFlag);
                if (BCgridViewColumns.Count > 0)
                {
                    //设置表头
                    gvSetBCls.Columns.Clear();
                    foreach (DataControlField bc in BCgridViewColumns)
                    {
                        gvSetBCls.Columns.Add(bc);
                    }
                    ColumnsSetting.SetGeneralColunms(gvSetBCls);

                    DataTable detailData1 = GetBCLS(planNo, ruleNo, rangeFlag);
                    // Both arms give a page size of 1.
                    if (ruleNo == "DM" || ruleNo == "MP")
                    {
                        gvSetBCls.PageSize = 1;
                    }
                    else
                    {
                        gvSetBCls.PageSize = 1;
                    }
                    // Blank rows are appended until the table holds PageSize rows: with PageSize
                    // 1, rowCount 0 gives one pass and one blank row, while rowCount 3 makes the
                    // bound 1 - 3 = -2 and adds none.
                    int rowCount = detailData1.Rows.Count;
                    for (int iTemp = 0; iTemp < gvSetBCls.PageSize - rowCount; iTemp++)
                    {
                        DataRow drTemp = detailData1.NewRow();
                        drTemp[0] = "";
                        drTemp[1] = "";
                        // DF tables from GetBCLS have only row_id and discount, so index 2 exists
                        // only for the other codes; writing it for DF would throw.
                        if (ruleNo != "DF")
                        {
                            drTemp[2] = "";
                        }
                        detailData1.Rows.Add(drTemp);
                    }

                    this.gvSetBCls.DtSource = detailData1;
                    this.gvSetBCls.DataTableBing();

                }
            }
            else
            {
                this.gvSetBCls.DtSource = null;
            }

            // A substring test against "MD"; GetBrandData uses its BRANDn/Rn pair layout only when
            // ruleNo equals MD exactly.
            if ("MD".IndexOf(ruleNo) >= 0)
            {
                this.gvBrand.Visible = true;
                List<DataControlField> brandColumns = this.GetGridViewColumsBCls(ruleNo, rangeFlag);
                if (brandColumns.Count > 0)
                {
                    //设置表头
                    gvBrand.Columns.Clear();
                    foreach (var item in brandColumns)
                    {
                        gvBrand.Columns.Add(item);
                    }
                    ColumnsSetting.SetGeneralColunms(gvBrand);
                    DataTable detailData = GetBrandData(planNo, ruleNo, rangeFlag);
                    hidtxtSelectsGvlistRowID.Text = "";
                    hidtxtSelectsRowID.Text = "";
                    // With update rights on a new plan, one numbered blank row is added before
                    // DataExists is computed, so a new plan counts as having data and gvBrand goes
                    // through GetDetailBrandData.
                    if (IsRightToUpdate == true && IsNew)
                    {
                        DataRow dr = SetColNumber(detailData.NewRow());
                        detailData.Rows.Add(dr);
                    }
                    bool DataExists = false;// 设置是否存在可插入的空白行
                    if (detailData.Rows.Count > 0)
                    {
                        DataExists = true;
                    }

                    // With update rights one more numbered blank row follows the check, so a new
                    // plan with rights ends with two appended rows.
                    if (IsRightToUpdate == true)
                    {
                        DataRow dr = SetColNumber(detailData.NewRow());
                        detailData.Rows.Add(dr);
                    }

                    // gvBrandOther always gets the full table including appended rows; gvBrand
                    // gets GetDetailBrandData's result with 1 whenever DataExists is true.
                    this.gvBrand.DtSource = detailData;
                    this.gvBrandOther.DtSource = detailData;

                    if (DataExists)
                    {
                        gvBrand.DtSource = GetDetailBrandData(detailData, 1);
                    }
                    this.gvBrand.DataTableBing();
                    this.gvBrandOther.DataTableBing();
                }
            }
            // The barcode batch grid opens only for PS with chkPS checked or PQ with chkPQ
            // checked; its columns come from the fixed key "Batch" rather than the rule code.
            if ((ruleNo == "PS" && chkPS.Checked == true) || (ruleNo == "PQ" && chkPQ.Checked == true))
            {
                Gridbatch.Visible = true;
                List<DataControlField> batchColumns = this.GetGridViewColumsBCls("Batch", rangeFlag);
                if (batchColumns.Count > 0)
                {
                    //设置表头
                    Gridbatch.Columns.Clear();
                    foreach (var item in batchColumns)
                    {
                        Gridbatch.Columns.Add(item);
                    }
                    ColumnsSetting.SetGeneralColunms(Gridbatch);
                    // Getitembarcode writes existing barcode entries to hidrowdata as JSON and
                    // returns a single blank entry row, which is all Gridbatch shows; hidpc is
                    // then set to "1".
                    DataTable detailData = Getitembarcode(planNo, ruleNo, rangeFlag);

                    this.Gridbatch.PageSize = 1;
                    this.Gridbatch.DtSource = detailData;
                    this.Gridbatch.DataTableBing();
                    Gridbatch.DataBind();
                    hidpc.Text = "1";
                }
            }
        }
        //异常处理
        catch (Exception ex)
        {
            // The exception is serialized to JSON for the log and then rethrown to the caller.
            string errInfo = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", errInfo);
            throw ex;
        }
        finally
        {
            // The closing separator is 80 dashes: PadLeft pads the one-character string to a total
            // width of 80 with '-'.
            LogHelper.WriteLog("Promotion", "ResetPromoteDetail end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }

    /// <summary>
    /// 获取指定品牌列表数据源
    /// </summary>
    /// <param name="planNo">计划号</param>
    /// <param name="ruleNo">规则号</param>
    /// <returns>指定品牌的数据源</returns>
    public DataTable GetBrandData(string planNo, string ruleNo, string rangeFlag)
    {
        LogHelper.WriteLog("Promotion", "GetBrandData begin");
        // i walks row_id values for the non-MD layout, from 1 up to the number of rows returned.
        int i = 1;
        //创建空表
        DataTable dt = new DataTable();
        // The output table always has these four columns; the MD layout adds discount as a fifth.
        dt.Columns.Add(new DataColumn("row_id"));
        dt.Columns.Add(new DataColumn("brand_no"));
        dt.Columns.Add(new DataColumn("brand_name"));
        dt.Columns.Add(new DataColumn("bfIsStop"));
        try
        {
            // For codes other than MD, each brand rule row with a name becomes one output row.
            if (ruleNo != "MD")
            {
                DataTable data = _detailBll.GetbrandData(planNo, ruleNo, rangeFlag);
                if (data.Rows.Count > 0)
                {
                    // The loop bound is the row count, not the highest row_id: with 4 returned
                    // rows only row_id 1 to 4 are searched, and several brand rows may share one
                    // row_id.
                    while (i <= data.Rows.Count)
                    {
                        // The filter takes rule_para values starting with brand together with the
                        // current row_id, which is concatenated into the expression as a quoted
                        // value.
                        DataRow[] drs = data.Select("(rule_para like 'brand%' and row_id = '" + i + "')");
                        if (drs.Length > 0)
                        {
                            foreach (DataRow dr in drs)
                            {
                                // Rows whose brand_name is blank after trimming are skipped;
                                // brand_no is taken from rule_val.
                                if (dr["brand_name"].ToString().Trim() != string.Empty)
                                {
                                    DataRow dr1 = dt.NewRow();
                                    dr1["brand_no"] = dr["rule_val"].ToString();
                                    dr1["brand_name"] = dr["brand_name"].ToString();
                                    dr1["row_id"] = dr["row_id"].ToString();
                                    dr1["bfIsStop"] = dr["bfIsStop"].ToString();
                                    dt.Rows.Add(dr1);
                                }
                            }
                        }
                        i++;
                    }
                }
            }
            else
            {
                // MD stores brands as pairs BRANDn and Rn inside each row_id, and each pair
                // becomes one output row with discount taken from Rn.
                dt.Columns.Add(new DataColumn("discount"));
                int rowIndex = 1;
                DataTable data = _detailBll.GetbrandData(planNo, ruleNo, rangeFlag);
                // row_id values are read from 1 upward and the first one with no rows ends the
                // read, so row_ids must run contiguously from 1; rows after a gap are not read.
                while (true)
                {
                    // Each filter runs on a copy of the table and yields a new table of the
                    // matching rows.
                    DataTable temp_dtRow = new DataView(data.Copy(), "row_id='" + rowIndex + "'", "", DataViewRowState.CurrentRows).ToTable();
                    if (temp_dtRow.Rows.Count <= 0)
                        break;


                    int colIndex = 1;
                    // Within one row_id, colIndex counts 1, 2, ... until neither BRANDn nor Rn is
                    // present; e.g. row_id 1 holding BRAND1, R1, BRAND2 and R2 yields two rows,
                    // both with row_id 1.
                    while (true)
                    {
                        DataRow dr = dt.NewRow();
                        dr["row_id"] = rowIndex;

                        DataTable temp_dtCol = new DataView(temp_dtRow.Copy(), "rule_para='BRAND" + colIndex + "'", "", DataViewRowState.CurrentRows).ToTable();
                        if (temp_dtCol.Rows.Count > 0)
                        {
                            dr["brand_no"] = temp_dtCol.Rows[0]["rule_val"].ToString();
                            dr["brand_name"] = temp_dtCol.Rows[0]["brand_name"].ToString();
                            dr["bfIsStop"] = temp_dtCol.Rows[0]["bfIsStop"].ToString();
                        }
                        // A pair with only one half still yields a row: a missing BRANDn leaves
                        // the brand columns empty, a missing Rn leaves discount empty.
                        DataTable temp_dtCol1 = new DataView(temp_dtRow.Copy(), "rule_para='R" + colIndex + "'", "", DataViewRowState.CurrentRows).ToTable();
                        if (temp_dtCol1.Rows.Count > 0)
                        {
                            dr["discount"] = temp_dtCol1.Rows[0]["rule_val"].ToString();
                        }

                        // The row prepared on the stopping pass is never added to dt.
                        if (temp_dtCol.Rows.Count == 0 && temp_dtCol1.Rows.Count == 0)
                            break;

                        colIndex++;
                        dt.Rows.Add(dr);
                    }

                    rowIndex++;
                }
            }
        }
        //异常处理
        catch (Exception ex)
        {
            string errInfo = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", errInfo);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetBrandData end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return dt;
    }


    /// <summary>
    /// 获取满足梯度件数数据源
    /// </summary>
    /// <param name="planNo">计划号</param>
    /// <param name="ruleNo">规则号</param>
    /// <returns>满足梯度的数据源</returns>
    public DataTable GetBCGR(string planNo, string ruleNo, string rangeFlag)
    {
        //创建空表
        DataTable data2 = new DataTable();

        try
        {
            LogHelper.WriteLog("Promotion", "GetBCLS begin");
            // The plan's detail rows are narrowed to rule_para values starting with T or R, since
            // tier n is stored as Tn and Rn.
            DataRow[] rows = _detailBll.GetDetail(planNo).Select("(rule_para like 'T%') or (rule_para like 'R%') ");

            data2.Columns.Add(new DataColumn("row_id"));
            // full_qty and full_amt are added when ruleNo is a substring of "MT", but filled below
            // only when ruleNo equals MT.
            if ("MT".IndexOf(ruleNo) >= 0)
            {
                data2.Columns.Add(new DataColumn("full_qty"));
                data2.Columns.Add(new DataColumn("full_amt"));
            }
            //从数据中循环获取每行数据
            int row = 1;

            // Tiers are read from n = 1 upward and the first n lacking Tn or Rn stops the read;
            // e.g. T1=2, R1=100, T2=5, R2=300 with no T3 yields rows 1 and 2.
            while (true)
            {
                string t = "T" + row;
                string t_val = "";//赠券规则的值
                string r = "R" + row;
                string r_val = "";//赠送规则的值

                bool breakflag1 = false;
                bool breakflag2 = false;
                ///找出T值
                foreach (DataRow dr in rows)
                {
                    // Matching trims rule_para and takes the first hit, so a repeated Tn or Rn
                    // contributes only its first row in Select order.
                    if (dr["rule_para"].ToString().Trim() == t)
                    {
                        breakflag1 = true;
                        t_val = dr["rule_val"].ToString();
                        break;
                    }
                }
                ///找出R值
                foreach (DataRow dr in rows)
                {
                    if (dr["rule_para"].ToString().Trim() == r)
                    {
                        breakflag2 = true;
                        r_val = dr["rule_val"].ToString();
                        break;
                    }
                }

                //如果完全没了，这一行也不插入了
                if (breakflag1 == false || breakflag2 == false)
                    break;//退出循环

                DataRow dr2 = data2.NewRow();
                dr2["row_id"] = SIString.TryStr(row);
                if (ruleNo == "MT")
                {
                    dr2["full_qty"] = t_val;
                    dr2["full_amt"] = r_val;
                }

                ///添加这一数据到GRIDVIEW的数据源里来
                data2.Rows.Add(dr2);

                row++;
            }
        }
        //异常处理
        catch (Exception ex)
        {
            string errInfo = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", errInfo);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetBCLS end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return data2;
    }

    /// <summary>
    /// 获取满足梯度件数数据源
    /// </summary>
    /// <param name="planNo">计划号</param>
    /// <param name="ruleNo">规则号</param>
    /// <returns>满足梯度的数据源</returns>
    public DataTable GetBCLS(string planNo, string ruleNo, string rangeFlag)
    {
        //创建空表
        DataTable dt = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "GetBCLS begin");
            // Same T/R narrowing as GetBCGR; the columns added next depend on the rule code, and
            // DF gets discount only.
            DataRow[] rows = _detailBll.GetDetail(planNo).Select("(rule_para like 'T%') or (rule_para like 'R%') ");

            dt.Columns.Add(new DataColumn("row_id"));
            // Each code maps Tn and Rn onto its own two columns: MQ and DM to full_qty and
            // discount, MA to full_amt and discount, MP to full_qty and send_qty, FB to full_qty
            // and reduce_amt.
            if ("MQ/DM".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("discount"));
            }
            else if (ruleNo == "MA")
            {
                dt.Columns.Add(new DataColumn("full_amt"));
                dt.Columns.Add(new DataColumn("discount"));
            }
            else if (ruleNo == "MP")
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("send_qty"));
            }
            else if (ruleNo == "FB")
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("reduce_amt"));
            }
            else if (ruleNo == "DF")
            {
                dt.Columns.Add(new DataColumn("discount"));
            }

            //从数据中循环获取每行数据
            int row = 1;

            // Unlike GetBCGR, only a missing Rn stops the read; a tier with Rn but no Tn adds no
            // row here and the loop moves on. E.g. T1=3, R1=9, no T2, R2=8, no R3 gives one row,
            // row_id 1, and stops at n = 3.
            while (true)
            {
                string t = "T" + row;
                string t_val = "";//赠券规则的值
                string r = "R" + row;
                string r_val = "";//赠送规则的值

                bool breakflag1 = false;
                bool breakflag2 = false;
                ///找出T值
                foreach (DataRow dr in rows)
                {
                    if (dr["rule_para"].ToString().Trim() == t)
                    {
                        breakflag1 = true;
                        t_val = dr["rule_val"].ToString();
                        break;
                    }
                }
                ///找出R值
                foreach (DataRow dr in rows)
                {
                    if (dr["rule_para"].ToString().Trim() == r)
                    {
                        breakflag2 = true;
                        r_val = dr["rule_val"].ToString();
                        break;
                    }
                }

                ///激活
                if (breakflag1 == true)
                {
                    // A row is added here only when both Tn and Rn were found.
                    if (breakflag2 == true)
                    {
                        ///如果两个规则都存在，这一行就可插入
                        DataRow dr2 = dt.NewRow();
                        dr2["row_id"] = SIString.TryStr(row);
                        if ("MQ/DM".IndexOf(ruleNo) >= 0)
                        {
                            dr2["full_qty"] = t_val;
                            dr2["discount"] = r_val;
                        }
                        else if (ruleNo == "MA")
                        {
                            dr2["full_amt"] = t_val;
                            dr2["discount"] = r_val;
                        }
                        else if (ruleNo == "MP")
                        {
                            dr2["full_qty"] = t_val;
                            dr2["send_qty"] = r_val;
                        }
                        else if (ruleNo == "FB")
                        {
                            dr2["full_qty"] = t_val;
                            dr2["reduce_amt"] = r_val;
                        }
                        else if (ruleNo == "DF")
                        {
                            // DF ignores Tn and keeps only Rn as its discount.
                            dr2["discount"] = r_val;
                        }

                        ///添加这一数据到GRIDVIEW的数据源里来
                        dt.Rows.Add(dr2);
                    }
                }
                ///如果R值不存在
                if (breakflag2 == false)
                {
                    // A Tn without a matching Rn is not enough to continue; the read ends at the
                    // first missing Rn.
                    break;//退出循环
                }
                // For DF, every n that has Rn also adds a row with that row_id carrying the
                // discount.
                DataRow dr3 = dt.NewRow();
                // For DF with both T1 and R1, row_id 1 therefore appears twice, once from the
                // block above and once here; with R1 alone it appears once.
                dr3["row_id"] = SIString.TryStr(row);
                if (ruleNo == "DF")
                {
                    dr3["discount"] = r_val;
                }

                ///添加这一数据到GRIDVIEW的数据源里来
                if (ruleNo == "DF")
                    dt.Rows.Add(dr3);

                row++;
            }
        }
        //异常处理
        catch (Exception ex)
        {
            string errInfo = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", errInfo);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetBCLS end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return dt;
    }

    /// <summary>
    /// 条码数据的访问
    /// </summary>
    /// <param name="planNo">planNo计划号</param> 
    /// <param name="ruleNo">规则号</param> 
    public DataTable Getitembarcode(string planNo, string ruleNo, string rangeFlag)
    {
        //创建空表
        DataTable data2 = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "Getitembarcode begin");
            ///创建一个空集合
            List<barcodemodel> modellist = new List<barcodemodel>();
            // Existing barcode entries for the plan are gathered as item_no and rule_val pairs
            // into modellist, not into the returned table.
            DataTable data = this._detailBll.Getbarcodeitem(planNo);
            data2.Columns.Add(new DataColumn("row_id"));
            // The barcode columns exist only when ruleNo is found in "PS" or "PQ"; the blank row
            // below writes to them, so any other code makes that write throw. ResetPromoteDetail
            // calls this only for PS and PQ.
            if ("PS".IndexOf(ruleNo) >= 0 || "PQ".IndexOf(ruleNo) >= 0)
            {
                data2.Columns.Add(new DataColumn("item_barcode"));
                data2.Columns.Add(new DataColumn("item_no"));
            }

            //从数据中循环获取每行数据
            int row = 1;
            if (data.Rows.Count > 0)
            {
                // row starts at 1 and grows once per source row, so it ends one past their number.
                foreach (DataRow dr in data.Rows)
                {
                    barcodemodel model = new barcodemodel();
                    DataRow dr2 = data2.NewRow();
                    model.item_no = dr["item_no"].ToString();
                    model.rule_val = dr["rule_val"].ToString();
                    modellist.Add(model);
                    row++;
                }
            }
            // The returned table holds a single blank row whose row_id is the source count plus
            // one, e.g. 3 barcode rows give row_id 4.
            DataRow dr1 = data2.NewRow();
            dr1["row_id"] = SIString.TryStr(row);
            dr1["item_barcode"] = "";
            dr1["item_no"] = "";
            data2.Rows.Add(dr1);
            // The gathered pairs reach the page as JSON in hidrowdata; with no source rows the
            // list serializes as an empty JSON array.
            hidrowdata.Text = (JsonConvert.SerializeObject(modellist));
        }

        //异常处理
        catch (Exception ex)
        {
            // Errors are logged as JSON and rethrown, as in the other loaders.
            string errInfo = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", errInfo);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "Getitembarcode end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return data2;
    }
}
