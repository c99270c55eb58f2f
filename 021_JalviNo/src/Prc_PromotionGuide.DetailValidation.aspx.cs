/*
 * Checks the promotion's detail grids before they are accepted, choosing which grids and fields to
 * check from MasterModel.rule_no, MasterModel.range_flag and several page checkboxes and radio
 * buttons. DetailValid runs its sections in a fixed order. Most sections set retMsg and return
 * false at the first failing row, while a few collect messages over many rows or only raise an
 * Alert on the page. The local detailCount carries over between sections, and the last section
 * rejects the detail when it is still zero, except for RULE_TYPE_FO and for range A with DD or FG.
 * Each call writes begin and end lines to the Promotion log, and any exception is logged there and
 * rethrown.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Common;
using EVMETOR.Common;
using EVMETOR.AjaxControls;
using EVMETOR.WebControl;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.MODEL;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 明细信息是否有效性检查方法
    /// </summary>
    /// <returns></returns>
    public bool DetailValid(ref string retMsg)
    {
        try
        {
            // Written before any check so that, together with the finally block, each call is
            // bracketed in the Promotion log, including calls that return early or throw.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "DetailValid begin");
            // retMsg is cleared on entry so a message the caller passed in is not handed back as
            // if this call had produced it.
            retMsg = string.Empty;
            // groupNo, firstGroupNo and singleGroup track RULE_TYPE_PG rows in the main gvList
            // loop. firstGroupNo keeps the first non-empty group_no, and singleGroup turns false
            // once a later row shows a different one. With group numbers 1, 1, 2 singleGroup ends
            // false; with 1, 1, 1 it stays true and the PG check after the loop rejects the
            // promotion.
            string groupNo = "";//组合促销组号
            string firstGroupNo = "";
            bool singleGroup = true;
            // Collects, comma separated, the class numbers that have no brand rows in the gvList
            // data section for W ranges.
            string pCheck = string.Empty;
            // Prefix naming the one-based row and, where present, its brand, class or item; the
            // specific error text is appended to it before it is copied into retMsg.
            string rowMsg = string.Empty;
            // Counts valid detail entries across the whole method. Some sections reset it to zero
            // before counting a second grid, and the final section fails when it ends at zero.
            int detailCount = 0;


            // Makes sure the negative limit_qty Alert is raised at most once per call, however
            // many rows carry a negative limit.
            bool flgError = false; //检测一个错误提示信息窗口

            #region 检查规则类型明细表方法
            //检查换购信息是否正确填写
            if (chkM.Checked && MasterModel.rule_no == "MT" && (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C))
            {
                // Counts gvList rows whose key column for the current range is filled. Only this
                // chkM/MT branch uses it.
                int hgcount = 0;
                // The key column depends on the range: brand_no for B, cls_no for C and item_no
                // for I. Each filled row counts in both hgcount and detailCount.
                if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B)//换购方案的输入控制
                {
                    // When the grid is empty the loop below does nothing, hgcount stays zero, and
                    // the method returns false with this message.
                    if (gvList.DtSource.Rows.Count <= 0) //检查是否有效，数量为0时，不允许处理！
                    {
                        retMsg = "请填写明细信息";
                    }
                    // Rows are numbered from one in the messages, so the first row reads 第1行.
                    for (int n = 0; n < gvList.DtSource.Rows.Count; n++)
                    {
                        DataRow dr = gvList.DtSource.Rows[n];
                        // A row without a brand records its row number but does not stop the loop.
                        // A later failing row overwrites the message, so only the last failure is
                        // kept.
                        if (dr["brand_no"] == null || dr["brand_no"].ToString().Trim() == "")
                        {
                            retMsg = "第" + (n + 1) + "行未选择品牌";
                        }
                        else
                        {
                            // Counting here too lets the final non-empty check pass for this rule
                            // without any other section counting.
                            detailCount++;
                            hgcount++;
                        }
                    }
                }
                else if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C)//换购方案的输入控制
                {
                    // Same per-row check for class ranges, keyed on cls_no. There is no separate
                    // message for an empty grid in this branch.
                    for (int n = 0; n < gvList.DtSource.Rows.Count; n++)
                    {
                        DataRow dr = gvList.DtSource.Rows[n];
                        if (dr["cls_no"] == null || dr["cls_no"].ToString().Trim() == "")
                        {
                            retMsg = "第" + (n + 1) + "行未选择类型";
                        }
                        else
                        {
                            detailCount++;
                            hgcount++;
                        }
                    }
                }
                else if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I)//换购方案的输入控制
                {
                    // Same per-row check for item ranges, keyed on item_no.
                    for (int n = 0; n < gvList.DtSource.Rows.Count; n++)
                    {
                        DataRow dr = gvList.DtSource.Rows[n];
                        if (dr["item_no"] == null || dr["item_no"].ToString().Trim() == "")
                        {
                            retMsg = "第" + (n + 1) + "行未选择商品";
                        }
                        else
                        {
                            detailCount++;
                            hgcount++;
                        }
                    }
                }

                // No usable row in the range grid, so the method returns false with the message
                // from the last row that lacked its key, if there was one.
                if (hgcount == 0)
                {
                    return false;
                }
                // Clearing here drops the messages from rows that lacked a key, so one filled row
                // is enough to go on to the GR1 tiers.
                retMsg = "";
                // GR1 holds the price tiers for this branch. Each row needs full_qty and full_amt
                // both filled and not zero.
                if (GR1.DtSource.Rows.Count <= 0) //检查是否有效，数量为0时，不允许处理！
                {
                    retMsg = "请填写特价信息";
                    return false;
                }
                int jcCount = 0;
                // Messages are appended across all rows without separators, so several failing
                // rows produce one joined string.
                for (int n = 0; n < GR1.DtSource.Rows.Count; n++)
                {
                    DataRow dr = GR1.DtSource.Rows[n];
                    // A row with either value blank gets one message for each blank field, so a
                    // row missing both adds two messages.
                    if (dr["full_qty"] == null || dr["full_qty"].ToString().Trim() == ""
                        || dr["full_amt"] == null || dr["full_amt"].ToString().Trim() == "")
                    {
                        if (dr["full_qty"] == null || dr["full_qty"].ToString().Trim() == "")
                        {
                            // Appended rather than assigned, so problems in earlier rows are kept.
                            retMsg += ("第" + (n + 1) + "行未选填写买满数量");
                        }
                        if (dr["full_amt"] == null || dr["full_amt"].ToString().Trim() == "")
                        {
                            retMsg += ("第" + (n + 1) + "行未选填写买满金额");
                        }
                    }
                    else if (dr["full_qty"].ToString() == "0" || dr["full_qty"].ToString() == "0.00"
                        || dr["full_amt"].ToString() == "0" || dr["full_amt"].ToString() == "0.00")
                    {
                        // Zero is recognised by comparing the text with "0" and "0.00". As with
                        // the blank check, each zero field appends its own message.
                        if (dr["full_qty"].ToString() == "0" || dr["full_qty"].ToString() == "0.00")
                        {
                            retMsg += ("第" + (n + 1) + "行买满数量不能为0");
                        }
                        if (dr["full_amt"].ToString() == "0" || dr["full_amt"].ToString().Trim() == "0.00")
                        {
                            retMsg += ("第" + (n + 1) + "行买满金额不能为0");
                        }
                    }
                    else
                    {
                        // Only rows with both values filled and not zero are counted as valid
                        // tiers.
                        jcCount++;
                    }


                }
                // With no valid tier, the collected row messages are replaced by a single generic
                // message.
                if (jcCount == 0)
                {
                    retMsg = "请填写特价信息";
                    return false;
                }
                // If some tiers were valid but others failed, the collected messages are returned.
                // For example, row 1 valid and row 2 with full_amt blank give jcCount 1 and retMsg
                // "第2行未选填写买满金额", so the method fails.
                if (!string.IsNullOrWhiteSpace(retMsg))
                {
                   return false;
                }
            }
            else if (chkM.Checked && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_DM
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_MD
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FF
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FO
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FN
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_MS
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FS
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FR
                && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FA
                && !((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FB)
                && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I)
                && !(MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DF
                && (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C
                || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B))
                 )
            {

                // Reached when chkM is checked and rule_no is none of the types excluded in the
                // condition above (DM, MD, FF, FO, FN, MS, FS, FR, FA, MP or FB with range I, DF
                // with range C or B). This branch reads its classes from gvPubCLS, so a missing
                // data table ends validation here.
                if (gvPubCLS.DtSource == null)
                {
                    retMsg = "未能找到有效数据，请填写明细数据后重试！";
                    return false;
                }
                // Counts the rows with a non-blank cls_no into detailCount. A table without both
                // cls_no and cls_name columns counts nothing.
                for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                {
                    DataRow dr = gvPubCLS.DtSource.Rows[i];
                    rowMsg = "第" + (i + 1) + "行中，";
                    if (gvPubCLS.DtSource.Columns.Contains("cls_no")
                        && gvPubCLS.DtSource.Columns.Contains("cls_name"))
                    {
                        // SIString.TryStr turns the cell into text before trimming, so a blank
                        // class cell is treated as an unused row and skipped.
                        if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                        {
                            continue;
                        }
                        else
                        {
                            rowMsg += "类别[" + SIString.TryStr(dr["cls_name"]).Trim() + "]的";
                            detailCount++;
                        }
                    }
                }

                // The further checks in this branch apply only to FG, FI, FT, FH, FC, FP and FD.
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FI
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FT
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FH
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FC
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FP
                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FD)
                {
                    #region 类别品牌有效性检查
                    // allCount holds the row_id of the current class row and is used to find that
                    // row's brands. noCls collects the class numbers that have none.
                    int allCount = 0;
                    string noCls = string.Empty;
                    // For range W, each class row must have at least one row in gvPubBrandOther
                    // with the same row_id.
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W)
                    {
                        for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvPubCLS.DtSource.Rows[i];
                            if (gvPubCLS.DtSource.Columns.Contains("cls_no")
                                && gvPubCLS.DtSource.Columns.Contains("cls_name"))
                            {
                                if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                                {
                                    continue;
                                }
                                else
                                {
                                    // Each filled class is counted again here, on top of the count
                                    // from the loop at the start of this branch.
                                    allCount = SIString.TryInt(dr["row_id"]);
                                    detailCount++;
                                    //获取当前行的明细数据
                                    DataRow[] drlist = gvPubBrandOther.DtSource.Select("(row_id = '" + allCount + "')");
                                    // A class with no matching brand rows is listed; classes 01
                                    // and 03 without brands give noCls "01,03,".
                                    if (drlist == null || drlist.Length <= 0)
                                    {
                                        noCls += SIString.TryStr(dr["cls_no"]).Trim() + ",";
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(noCls) && noCls.Length > 0)
                        {
                            // Substring drops the trailing comma, so "01,03," becomes "01,03" in
                            // the message.
                            retMsg = "类别[" + noCls.Substring(0, noCls.Length - 1) + "]下，未设置品牌。\r\n";
                            return false;
                        }
                        else
                        {
                            // Reached only when every listed class has brands, yet it still fails
                            // when gvPubCLS held no filled class at all.
                            if (detailCount == 0)
                            {
                                retMsg = "不存在有效数据！请输入！";
                                return false;
                            }
                        }
                    }
                    else if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O)
                    {
                        // For range O, classes and brands are picked separately. At least one
                        // class in gvPubCLS and at least one brand in gvPubBrand are needed, with
                        // no link by row_id.
                        for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvPubCLS.DtSource.Rows[i];
                            if (gvPubCLS.DtSource.Columns.Contains("cls_no")
                                && gvPubCLS.DtSource.Columns.Contains("cls_name"))
                            {
                                if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                                {
                                    continue;
                                }
                                else
                                {
                                    allCount = SIString.TryInt(dr["row_id"]);
                                    detailCount++;
                                }
                            }
                        }
                        // detailCount still includes the count from the loop at the start of this
                        // branch, so any filled class passes here.
                        if (detailCount == 0)
                        {
                            retMsg = "没有添加类别！";
                            return false;
                        }

                        //获取当前行的明细数据
                        detailCount = 0;
                        // detailCount was reset just before this loop, so the brand count is
                        // judged on its own. detailCount leaves this branch holding only the brand
                        // count.
                        for (int i = 0; i < gvPubBrand.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvPubBrand.DtSource.Rows[i];
                            if (gvPubBrand.DtSource.Columns.Contains("brand_no")
                                    && gvPubBrand.DtSource.Columns.Contains("brand_name"))
                            {
                                if (SIString.TryStr(dr["brand_no"]).Trim() == string.Empty)
                                {
                                    continue;
                                }
                                else
                                {
                                    detailCount++;
                                }
                            }
                        }
                        // A table without brand_no and brand_name columns counts nothing and fails
                        // here.
                        if (detailCount == 0)
                        {
                            retMsg = "没有添加品牌！";
                            return false;
                        }
                    }
                    #endregion

                    // For FG, each gvList row with full_qty filled needs limit_qty and limit_amt
                    // both filled, at most one of them above zero, and full_qty above zero. A row
                    // that names an item_no but has no full_qty is rejected. For example, limits 5
                    // and 0 pass, 5 and 100 fail, and 0 and 0 mean no limit.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG)
                    {
                        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvList.DtSource.Rows[i];
                            if (gvList.DtSource.Columns.Contains("full_qty")
                                && gvList.DtSource.Columns.Contains("limit_qty")
                                && gvList.DtSource.Columns.Contains("limit_amt"))
                            {
                                // Rows with a blank full_qty skip the limit checks and fall to the
                                // item_no check below.
                                if (dr["full_qty"].ToString().Trim() != "")
                                {
                                    if (dr["limit_qty"].ToString().Trim() == ""
                                        || dr["limit_amt"].ToString().Trim() == "")
                                    {
                                        retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额不能为空，但可以为 0 , 0 表示不进行限制！";
                                        return false;
                                    }
                                    else if (SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0
                                        && SIString.TryDec(dr["limit_amt"].ToString().Trim()) > 0)
                                    {
                                        // Both limits above zero is the only combination of filled
                                        // limits that is refused here.
                                        retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额只能限制其一，不能同时被限制 , 0 表示不进行限制！";
                                        return false;
                                    }
                                    else if (SIString.TryDec(dr["full_qty"].ToString().Trim()) <= 0)
                                    {
                                        // Checked last, so an empty-limit or double-limit message
                                        // takes priority over a zero full_qty on the same row.
                                        retMsg = "明细信息第" + (i + 1) + "行中，买满数量必须大于0！";
                                        return false;
                                    }
                                }
                                else if (gvList.DtSource.Columns.Contains("item_no") && dr["full_qty"].ToString().Trim() == string.Empty && dr["item_no"].ToString().Trim() != string.Empty)
                                {
                                    // Only reached when the table has an item_no column; without
                                    // it, a row with an item and no full_qty passes.
                                    retMsg = "明细信息第" + (i + 1) + "行中，买满数量不能为空！";
                                    return false;
                                }
                            }
                        }
                    }

                    // FI applies the same limit-pair rule but keys on full_amt instead of
                    // full_qty, and sets no lower bound on the amount itself.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FI) //买满数量指定金额增加设定
                    {
                        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvList.DtSource.Rows[i];
                            if (gvList.DtSource.Columns.Contains("full_amt")
                                && gvList.DtSource.Columns.Contains("limit_qty")
                                && gvList.DtSource.Columns.Contains("limit_amt"))
                            {
                                if (dr["full_amt"].ToString().Trim() != "")
                                {
                                    // An empty limit is refused, but an explicit 0 is accepted and
                                    // means no limit.
                                    if (dr["limit_qty"].ToString().Trim() == ""
                                        || dr["limit_amt"].ToString().Trim() == "")
                                    {
                                        retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额不能为空，但可以为 0 , 0 表示不进行限制！";
                                        return false;
                                    }
                                    else if (SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0
                                        && SIString.TryDec(dr["limit_amt"].ToString().Trim()) > 0)
                                    {
                                        retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额只能限制其一，不能同时被限制 , 0 表示不进行限制！";
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached when chkM is unchecked, or when chkM is checked but rule_no is one of
                // the types excluded above. Unlike the chkM branch, this path also runs the
                // general gvList row loop further down.
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FI)
                {
                    //检查满减方案信息是否正确填写
                    retMsg = "";
                    // FI rows with full_amt filled but add_amt blank are collected. The message is
                    // shown through Alert and not returned, so this check alone does not make the
                    // method return false.
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_amt")
                            && gvList.DtSource.Columns.Contains("add_amt")
                            && dr["full_amt"].ToString().Trim() != "")

                         {
                            // Only add_amt being blank is tested; a zero add_amt is accepted.
                            if (dr["add_amt"].ToString().Trim() == "" || dr["add_amt"].ToString().Trim() == "")
                            {
                                retMsg += "明细信息第" + (i + 1) + "行中，增加金额为空！\r\n";
                            }
                        }
                        if (retMsg.Length > 0)
                        {
                            Alert("请注意：" + retMsg, this.Page);
                        }
                    }
                }

                //检查满减方案信息是否正确填写
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FN)
                {
                    // FN checks the limit pair like FG but has no full_qty above zero check. It
                    // also requires add_amt whenever full_qty is filled.
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_qty")
                            && gvList.DtSource.Columns.Contains("limit_qty")
                            && gvList.DtSource.Columns.Contains("limit_amt")
                            && dr["full_qty"].ToString().Trim() != "")
                        {
                            if (dr["limit_qty"].ToString().Trim() == ""
                                || dr["limit_amt"].ToString().Trim() == "")
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额不能为空，但可以为 0 , 0 表示不进行限制！";
                                return false;
                            }
                            else if (SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0
                                && SIString.TryDec(dr["limit_amt"].ToString().Trim()) > 0)
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额只能限制其一，不能同时被限制 , 0 表示不进行限制！";
                                return false;
                            }
                        }
                        // A blank add_amt returns at once, with the message appended to whatever
                        // retMsg already held.
                        if (gvList.DtSource.Columns.Contains("full_qty")
                          && gvList.DtSource.Columns.Contains("add_amt")
                            && dr["full_qty"].ToString().Trim() != "") //金额不能为空  0 可以
                        {
                            if (dr["add_amt"].ToString().Trim() == "" || dr["add_amt"].ToString().Trim() == "")
                            {
                                retMsg += "明细信息第" + (i + 1) + "行中，增加金额为空！\r\n";
                                return false;
                            }
                        }
                    }
                }

                // FP only requires add_amt on rows whose full_qty is filled. Zero is accepted as a
                // value.
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FP)
                {
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_qty")
                          && gvList.DtSource.Columns.Contains("add_amt")
                            && dr["full_qty"].ToString().Trim() != "") //金额不能为空  0 可以
                        {
                            if (dr["add_amt"].ToString().Trim() == "" || dr["add_amt"].ToString().Trim() == "")
                            {
                                retMsg += "明细信息第" + (i + 1) + "行中，增加金额为空！\r\n";
                                return false;
                            }
                        }
                    }
                }

                //检查满折方案信息是否正确填写
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG)
                {
                    // The same FG checks as in the chkM branch, so FG rows are checked on
                    // whichever branch is taken.
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_qty")
                            && gvList.DtSource.Columns.Contains("limit_qty")
                            && gvList.DtSource.Columns.Contains("limit_amt"))
                        {
                            // Rows with full_qty filled must pass the limit pair and positive
                            // quantity checks in that order; the first failure found is returned.
                            if (dr["full_qty"].ToString().Trim() != "")
                            {
                                if (dr["limit_qty"].ToString().Trim() == ""
                                    || dr["limit_amt"].ToString().Trim() == "")
                                {
                                    retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额不能为空，但可以为 0 , 0 表示不进行限制！";
                                    return false;
                                }
                                else if (SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0
                                    && SIString.TryDec(dr["limit_amt"].ToString().Trim()) > 0)
                                {
                                    retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额只能限制其一，不能同时被限制 , 0 表示不进行限制！";
                                    return false;
                                }
                                else if (SIString.TryDec(dr["full_qty"].ToString().Trim()) <= 0)
                                {
                                    retMsg = "明细信息第" + (i + 1) + "行中，买满数量必须大于0！";
                                    return false;
                                }
                            }
                            else if (gvList.DtSource.Columns.Contains("item_no") && dr["full_qty"].ToString().Trim() == string.Empty && dr["item_no"].ToString().Trim() != string.Empty)
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，买满数量不能为空！";
                                return false;
                            }
                        }
                    }
                }

                // FK first narrows gvList to the rows that have a full_amt, then reports blank
                // add_amt values through Alert, the same way as FI.
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FK)
                {
                    //检查折中有礼方案信息是否正确填写
                    retMsg = "";
                    // Clone copies only the schema, so dt starts empty and receives imported
                    // copies of the kept rows.
                    DataTable dt = gvList.DtSource.Clone();
                    if (gvList.DtSource.Rows.Count > 0)
                    {
                        for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                        {
                            DataRow dr = gvList.DtSource.Rows[i];
                            // A row is kept only when the table has a full_amt column and the
                            // value is not blank after trimming.
                            if (gvList.DtSource.Columns.Contains("full_amt")
                            && !string.IsNullOrEmpty(dr["full_amt"].ToString().Trim()))
                            {
                                dt.ImportRow(dr);
                            }
                        }
                        if (dt.Rows.Count > 0)
                        {
                            // The grid's data source is replaced only when at least one row had a
                            // full_amt; otherwise gvList keeps all its rows. The later sections of
                            // this method then read the narrowed table.
                            gvList.DtSource = dt;
                        }
                    }
                    // Runs over the possibly narrowed table, so the row numbers in these messages
                    // count only the kept rows.
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_amt")
                            && gvList.DtSource.Columns.Contains("add_amt")
                            && dr["full_amt"].ToString().Trim() != "")
                        {
                            // Only a blank add_amt is reported; the message goes to Alert and the
                            // loop continues.
                            if ((dr["add_amt"].ToString().Trim() == "" || dr["add_amt"].ToString().Trim() == ""))
                            {
                                retMsg += "明细信息第" + (i + 1) + "行中，增加金额为空！\r\n";
                            }
                        }
                        if (retMsg.Length > 0)
                        {
                            Alert("请注意：" + retMsg, this.Page);
                        }
                    }
                }
            #endregion


                //检查明细信息是否有效
                for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                {
                    DataRow dr = gvList.DtSource.Rows[i];
                    // The skip rules below let unused tier rows through, mostly for range A: each
                    // pairs a rule_no with the columns that, when blank, mark the row as unused.
                    // For example, a DQ row with both full_qty and discount blank is skipped and
                    // never counted or value-checked.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DA && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("discount") && dr["full_amt"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DQ && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A && gvList.DtSource.Columns.Contains("full_qty")
                        && gvList.DtSource.Columns.Contains("discount") && dr["full_qty"].ToString().Trim() == "" && dr["discount"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    // FS rows are skipped in range A when full_amt and send_amt are both blank;
                    // the next rule does the same for ranges W and O.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FS && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("send_amt") && dr["full_amt"].ToString().Trim() == "" && dr["send_amt"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    if ((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FS && (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O))
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("send_amt") && dr["full_amt"].ToString().Trim() == "" && dr["send_amt"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    if ((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MS)
                        && (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O)
                        && gvList.DtSource.Columns.Contains("full_qty") && gvList.DtSource.Columns.Contains("pay_amt") && dr["full_qty"].ToString().Trim() == "" && dr["full_qty"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    // FR rows in range A with both full_amt and reduce_amt blank are skipped, so
                    // an unused reduction tier does not fail the positive-amount checks.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FR && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("reduce_amt") && dr["full_amt"].ToString().Trim() == "" && dr["reduce_amt"].ToString().Trim() == "")
                    {
                        continue;
                    }

                    // FI and FN also treat a row whose two values are both "0.00" as unused, in
                    // addition to both being blank.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FI && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("add_amt")
                        && ((dr["full_amt"].ToString().Trim() == "" && dr["add_amt"].ToString().Trim() == "") || (dr["full_amt"].ToString().Trim() == "0.00" && dr["add_amt"].ToString().Trim() == "0.00" ))) //如果未填写数据则略过此条验证过程
                    {
                        continue;
                    }

                    if ((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FN)
                        && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_qty") && gvList.DtSource.Columns.Contains("add_amt")
                        && ((dr["full_qty"].ToString().Trim() == "" && dr["add_amt"].ToString().Trim() == "") || (dr["full_qty"].ToString().Trim() == "0.00" && dr["add_amt"].ToString().Trim() == "0.00"))) //如果未填写数据则略过此条验证过程
                    {
                        continue;
                    }

                    //若明细信息中未填写买满数量，则略过
                    if ((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG)
                      && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                      && gvList.DtSource.Columns.Contains("full_qty")
                        && dr["full_qty"].ToString().Trim() == "")
                    {
                        // For FG in range A, a blank full_qty alone is enough to skip the row.
                        continue;
                    }
                    // FK uses the same rule as FI: both blank or both "0.00" marks the row as
                    // unused.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FK && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("add_amt")
                        && ((dr["full_amt"].ToString().Trim() == "" && dr["add_amt"].ToString().Trim() == "") || (dr["full_amt"].ToString().Trim() == "0.00" && dr["add_amt"].ToString().Trim() == "0.00"))) //如果未填写数据则略过此条验证过程
                    {
                        continue;
                    }

                    //若明细信息中未填写买满数量，则略过
                    if ((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP)
                      && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                      && gvList.DtSource.Columns.Contains("full_qty") && gvList.DtSource.Columns.Contains("send_qty")
                        && (dr["full_qty"].ToString().Trim() == "" && dr["send_qty"].ToString().Trim() == ""))
                    {
                        // MP rows in range A are skipped only when full_qty and send_qty are both
                        // blank. A row with one of them filled goes on to the value checks.
                        continue;
                    }

                    //若明细信息中未填写买满金额，则略过
                    if (((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FT || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FH)
                        && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_amt")
                        && dr["full_amt"].ToString().Trim() == ""))
                    {
                        // FT and FH rows in range A are skipped when full_amt is blank; the next
                        // rule does the same for FC, FP and FD when full_qty is blank.
                        continue;
                    }
                    if (((MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FC || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FP
                        || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FD)
                        && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                        && gvList.DtSource.Columns.Contains("full_qty")
                        && dr["full_qty"].ToString().Trim() == ""))
                    {
                        continue;
                    }

                    // From here on the row counts as filled, and rowMsg restarts with its
                    // one-based row number.
                    rowMsg = "第" + (i + 1) + "行中，";
                    // In range A the rows are tiers without a brand, class or item, so each filled
                    // tier counts once here. In other ranges the row is counted through the key
                    // columns below.
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A)
                    {
                        detailCount++;
                    }
                    if (gvList.DtSource.Columns.Contains("brand_no")
                        && gvList.DtSource.Columns.Contains("brand_name"))
                    {
                        // When the table has brand columns but this row's brand_no is blank, the
                        // row is skipped with no value checks. A range A row that also has a brand
                        // is counted twice, once above and once here.
                        if (SIString.TryStr(dr["brand_no"]).Trim() == string.Empty)
                        {
                            continue;
                        }
                        else
                        {
                            rowMsg += "品牌[" + SIString.TryStr(dr["brand_name"]).Trim() + "]的";
                            detailCount++;
                        }

                    }
                    if (gvList.DtSource.Columns.Contains("cls_no")
                         && gvList.DtSource.Columns.Contains("cls_name"))
                    {
                        // The same skip rule for class rows. A row with both a brand and a class
                        // gets both names in rowMsg and is counted for each.
                        if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                        {
                            continue;
                        }
                        else
                        {
                            rowMsg += "类别[" + SIString.TryStr(dr["cls_name"]).Trim() + "]的";
                            detailCount++;
                        }
                    }
                    if (gvList.DtSource.Columns.Contains("item_no")
                       && gvList.DtSource.Columns.Contains("item_name"))
                    {
                        // The same skip rule for item rows, so in keyed ranges only rows with
                        // every present key filled reach the value checks.
                        if (SIString.TryStr(dr["item_no"]).Trim() == string.Empty)
                        {
                            continue;
                        }
                        else
                        {
                            rowMsg += "商品[" + SIString.TryStr(dr["item_name"]).Trim() + "]的";
                            detailCount++;
                        }
                    }
                    // Any row in a table with a discount column must have one. DQ accepts values
                    // above 0 up to 1, and in range A checks only rows whose full_qty is above
                    // zero. DF accepts any value. Other rules need 0 < discount < 1, so 0.85
                    // passes while 1 fails for them but passes for DQ.
                    if (gvList.DtSource.Columns.Contains("discount"))
                    {
                        if (dr["discount"].ToString().Trim() == "")
                        {
                            rowMsg = rowMsg + "折扣值不能为空！";
                            retMsg = rowMsg;
                            return false;
                        }
                        else if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DQ)
                        {
                            //折扣小于等于0或大于1时提示；全场促销仅在买满数量大于0时提示
                            if ((SIString.TryDec(dr["discount"]) <= 0 || SIString.TryDec(dr["discount"]) > 1)
                                && (MasterModel.range_flag != Constant.Promotion.RANGE_FLAG_A
                                || SIString.TryDec(dr["full_qty"]) > 0))
                            {
                                // Returns at the first bad discount, with rowMsg naming the row
                                // and its brand, class or item.
                                rowMsg += "折扣值不能小于等于0或大于1.00！";
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                        else if (MasterModel.rule_no != Constant.Promotion.RULE_TYPE_DF)
                        {
                            //若折扣小于等于0或大于等于1时，生成提示信息
                            if (SIString.TryDec(dr["discount"]) <= 0 || SIString.TryDec(dr["discount"]) >= 1)
                            {
                                // disBetweenZeroAndOneAlert supplies the message text, appended to
                                // the row prefix.
                                rowMsg += disBetweenZeroAndOneAlert;
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                    }
                    // A non-blank full_amt must be above zero. Null, DBNull and blank values are
                    // left to the skip rules above.
                    if (gvList.DtSource.Columns.Contains("full_amt")
                        && dr["full_amt"] != null
                        && dr["full_amt"] != DBNull.Value
                         && SIString.TryStr(dr["full_amt"], "") != ""
                        && SIString.TryDec(dr["full_amt"]) <= 0)
                    {
                        rowMsg += "买满金额不能小于等于0！";
                        retMsg = rowMsg;
                        return false;
                    }
                    if (gvList.DtSource.Columns.Contains("full_qty")
                        && dr["full_qty"] != null
                        && dr["full_qty"] != DBNull.Value
                         && SIString.TryStr(dr["full_qty"], "") != "")
                    {
                        // full_qty is checked only when rdoPGT is visible and unchecked, or else
                        // for MS. In all other cases a zero or negative full_qty is not rejected
                        // here.
                        if (rdoPGT.Visible && !rdoPGT.Checked)
                        {
                            if (SIString.TryDec(dr["full_qty"]) <= 0)
                            {
                                rowMsg += "买满数量不能小于等于0！";
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                        else if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MS)
                        {
                            if (SIString.TryDec(dr["full_qty"]) <= 0)
                            {
                                rowMsg += "买满数量不能小于等于0！";
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                    }
                    // MP rows need a send_qty above zero.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP  && gvList.DtSource.Columns.Contains("send_qty")
                        && SIString.TryDec(dr["send_qty"]) <= 0)
                    {
                        rowMsg += "赠送数量不能小于等于0！";
                        retMsg = rowMsg;
                        return false;
                    }
                    // MS rows need a pay_amt above zero.
                    if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MS && gvList.DtSource.Columns.Contains("pay_amt")
                        && SIString.TryDec(dr["pay_amt"]) <= 0)
                    {
                        rowMsg += "金额不能小于等于0！";
                        retMsg = rowMsg;
                        return false;
                    }
                    if (gvList.DtSource.Columns.Contains("send_amt"))
                    {
                        if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FR)
                        {
                            // For FR the reduction in send_amt is required only when full_amt is
                            // above zero. For any other rule whose table has send_amt, the value
                            // must always be above zero.
                            if ((dr["full_amt"] != null && dr["full_amt"] != DBNull.Value && SIString.TryDec(dr["full_amt"]) > 0)
                                 && (dr["send_amt"] != null && dr["send_amt"] != DBNull.Value && SIString.TryDec(dr["send_amt"]) <= 0))
                            {
                                rowMsg += "减少金额不能小于等于0！";
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                        else if (SIString.TryDec(dr["send_amt"]) <= 0)
                        {
                            rowMsg += "减少金额不能小于等于0！";
                            retMsg = rowMsg;
                            return false;
                        }
                    }
                    // add_amt may be zero but not negative, which matches the FP and FN checks
                    // above that only refuse a blank value.
                    if (gvList.DtSource.Columns.Contains("add_amt")
                        && SIString.TryDec(dr["add_amt"]) < 0)
                    {
                        rowMsg += "增加金额不能小于0！";
                        retMsg = rowMsg;
                        return false;
                    }
                    // reduce_amt must be above zero except for FA and FB.
                    if (gvList.DtSource.Columns.Contains("reduce_amt") && SIString.TryDec(dr["reduce_amt"]) <= 0
                        && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FA && MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FB)
                    {
                        rowMsg += "减少金额不能小于等于0！";
                        retMsg = rowMsg;
                        return false;
                    }
                    if (gvList.DtSource.Columns.Contains("spec_price"))
                    {
                        // When rdoP and rdoPE are both checked, zero is allowed and only a
                        // negative price fails; otherwise the price must be above zero. PG skips
                        // both price checks.
                        if (rdoP.Checked && rdoPE.Checked)
                        {
                            if (MasterModel.rule_no != Constant.Promotion.RULE_TYPE_PG && SIString.TryDec(dr["spec_price"]) < 0)
                            {
                                rowMsg += "偶数特价不能小于0！";
                                retMsg = rowMsg;
                                return false;
                            }
                        }
                        else if (MasterModel.rule_no != Constant.Promotion.RULE_TYPE_PG && SIString.TryDec(dr["spec_price"]) <= 0)
                        {
                            rowMsg += "特价不能小于等于0！";
                            retMsg = rowMsg;
                            return false;
                        }
                    }
                    // A negative limit_qty only raises an Alert and does not stop validation; zero
                    // means no limit.
                    if (gvList.DtSource.Columns.Contains("limit_qty") && SIString.TryDec(dr["limit_qty"]) < 0 && !flgError)
                    {
                        Alert("每单限量不能小于0！等于0为不限制！", this.Page);
                        flgError = true;
                    }
                    if (gvList.DtSource.Columns.Contains("group_no"))
                    {
                        // Every row in a table with a group_no column needs one. For PG the values
                        // are also compared to find more than one group.
                        if (SIString.TryStr(dr["group_no"]).Equals(""))
                        {
                            rowMsg += "商品组号不能为空！";
                            retMsg = rowMsg;
                            return false;
                        }
                        else if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_PG)
                        {
                            // 检查组合的组号是否同一个！
                            groupNo = SIString.TryStr(dr["group_no"]);
                            // Example: group numbers 1, 1, 2. Row one sets firstGroupNo to 1, row
                            // two matches, and row three differs, so singleGroup becomes false.
                            if (firstGroupNo != groupNo && firstGroupNo != "" && groupNo != "") singleGroup = false;
                            if (firstGroupNo == "") firstGroupNo = groupNo;
                        }
                    }
                }
            }
            
            // singleGroup only turns false inside the main gvList loop, so PG passes here only
            // when that loop saw at least two different group numbers.
            if (singleGroup == true && MasterModel.rule_no == Constant.Promotion.RULE_TYPE_PG)
            {
                retMsg = "只有一组，不能使用组合促销！";
                return false;
            }

            
            //检查是否是会员等级，只有会员等级才能使用此方案！
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_PV)
            {
                // The texts ALL and N in txtVipType are refused for PV; any other value is
                // accepted.
                if (txtVipType.objNo.Text.Trim() == "ALL" || txtVipType.objNo.Text.Trim() == "N")
                {
                    retMsg = "请先选择会员等级，只有会员才能使用此方案！";
                    return false;
                }
            }

            #region 赠品部分检查数据是否有效
            // These rule types validate the gift grids. SetDetailSendData runs first, and the
            // checks below read gvSend and gvSendOther after that call.
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FI ||
                MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FN ||
                MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FO ||
                MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG ||
                MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FF ||
                MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FK   //折中有礼
                )
            {
                SetDetailSendData();

                // For class or brand ranges, at least one gift grid must have rows, and each
                // gvList row with a value in column index 2 needs a gift row with the same row_id
                // in gvSend or, failing that, in gvSendOther.
                if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B)  //类别或品牌
                {
                    if (gvSend.DtSource.Rows.Count <= 0 && gvSendOther.DtSource.Rows.Count <= 0)
                    {
                        retMsg = "赠品不存在有效数据！请输入！";
                        return false;
                    }
                    else
                    {
                        retMsg = "";
                        //判断是否每个类型或品牌都设置赠品了！
                        foreach (DataRow dr in gvList.DtSource.Rows)
                        {
                            // The key is read by position, column 2, not by name, so the column
                            // order of gvList decides which value is used. The message labels it
                            // as a class or a brand by range_flag.
                            string brandCode = SIString.TryStr(dr[2]).Trim();
                            string rowID = SIString.TryStr(dr["row_id"]);
                            if (!string.IsNullOrEmpty(brandCode))
                            {
                                // DataTable.Select filters by row_id compared as quoted text;
                                // gvSendOther is searched only when gvSend has no match.
                                DataRow[] sendRows = gvSend.DtSource.Select("(row_id = '" + rowID + "')");
                                if (sendRows == null || sendRows.Length == 0)
                                {
                                    DataRow[] sendRowsOther = gvSendOther.DtSource.Select("(row_id = '" + rowID + "')");
                                    if (sendRowsOther == null || sendRowsOther.Length == 0)
                                    {
                                        // Messages for every row without a gift are gathered, each
                                        // ending with \r\n, before the method returns.
                                        retMsg += (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C ? "类别" : "品牌") + "[" + brandCode + "]未添加赠品！\r\n";
                                    }
                                }
                            }
                        }
                        if (retMsg.Length > 0)
                        {
                            return false;
                        }
                    }

                }

                // gvSend must hold at least one row with item_no and item_name both filled, and
                // each such row needs a quantity other than zero.
                int giftCount = 0;
                foreach (DataRow dr in gvSend.DtSource.Rows)
                {
                    if (!(SIString.TryStr(dr["item_no"]).Trim() == string.Empty)
                        && !(SIString.TryStr(dr["item_name"]).Trim() == string.Empty))
                    {
                        // Only zero is refused here; a negative qty still counts as a gift.
                        if (SIString.TryDec(dr["qty"]) == 0)
                        {
                            retMsg = "赠品[" + SIString.TryStr(dr["item_name"]) + "]的数量不能为零！";
                            return false;
                        }
                        else
                        {
                            giftCount++;
                        }
                    }
                }
                if (giftCount == 0)
                {
                    retMsg = "赠品不存在有效数据！请输入！";
                    return false;
                }
                string pGiftCheck = string.Empty;
                // Each gvList row with a non-zero row_id needs matching rows in gvSendOther; rows
                // whose row_id converts to 0 are skipped. The whole check runs only when
                // gvSendOther has a row_id column.
                foreach (DataRow dr in gvList.DtSource.Rows)
                {
                    int pRowID = 0;
                    if (gvSendOther.DtSource.Columns.Contains("row_id"))
                    {
                        pRowID = SIString.TryInt(dr["row_id"]);
                        if (pRowID != 0)
                        {
                            DataRow[] mDr = gvSendOther.DtSource.Select("(row_id = '" + pRowID + "')");
                            // A missing gift is described by full_amt, full_qty or both, depending
                            // on which columns gvList has.
                            if ((mDr == null || mDr.Length < 1))
                            {
                                if (gvList.DtSource.Columns.Contains("full_amt"))
                                {
                                    pGiftCheck += "买满[" + SIString.TryStr(dr["full_amt"]) + "]金额没有设置赠品！\r\n";
                                }
                                if (gvList.DtSource.Columns.Contains("full_qty"))
                                {
                                    pGiftCheck += "买满[" + SIString.TryStr(dr["full_qty"]) + "]数量没有设置赠品！\r\n";
                                }
                            }
                            else
                            {
                                //禁止赠送数量大于限制赠送数量
                                foreach (DataRow drgift in mDr)
                                {
                                    // A gift qty above the row's positive limit_qty is reported,
                                    // and a limit of 0 means no limit. Example: limit_qty 2 with
                                    // gift qty 3 is reported, while gift qty 2 passes.
                                    if (gvList.DtSource.Columns.Contains("limit_qty") && gvSendOther.DtSource.Columns.Contains("qty") &&
                                    SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0 && SIString.TryDec(dr["limit_qty"].ToString().Trim()) < SIString.TryDec(drgift["qty"]))
                                    {
                                        if (gvList.DtSource.Columns.Contains("full_amt"))
                                        {
                                            pGiftCheck += "买满[" + SIString.TryStr(dr["full_amt"]) + "]金额设置赠品[" + SIString.TryStr(drgift["item_name"]) + "]的金额不能大于限制赠送金额！\r\n";
                                        }
                                        if (gvList.DtSource.Columns.Contains("full_qty"))
                                        {
                                            pGiftCheck += "买满[" + SIString.TryStr(dr["full_qty"]) + "]数量设置赠品[" + SIString.TryStr(drgift["item_name"]) + "]的数量不能大于限制赠送数量！\r\n";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // All gift problems found above are returned together as one message.
                if (pGiftCheck.Length > 0)
                {
                    retMsg = pGiftCheck;
                    return false;
                }
            }

            //礼券
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FT || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FH
                 || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FC
                 || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FP
                 || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FD)
            {
                // For the certificate rules, gvGiftCert must hold at least one row with cert_code
                // and memo filled and a non-zero qty, and each gvList row needs matching rows in
                // gvGiftCertOther.
                SetDetailSendData();
                //判断是否已经设置了赠品！
                int giftCount = 0;
                foreach (DataRow dr in gvGiftCert.DtSource.Rows)
                {
                    // A certificate row is counted only when both cert_code and memo are filled;
                    // memo also names the certificate in the zero-quantity message.
                    if (!(SIString.TryStr(dr["cert_code"]).Trim() == string.Empty)
                        && !(SIString.TryStr(dr["memo"]).Trim() == string.Empty))
                    {
                        if (SIString.TryDec(dr["qty"]) == 0)
                        {
                            retMsg = "礼券[" + SIString.TryStr(dr["memo"]) + "]的数量不能为零！";
                            return false;
                        }
                        else
                        {
                            giftCount++;
                        }
                    }
                }
                // The same empty message as the gift section is used when no usable certificate
                // row was found.
                if (giftCount == 0)
                {
                    retMsg = "赠品不存在有效数据！请输入！";
                    return false;
                }
                string pGiftCheck = string.Empty;
                foreach (DataRow dr in gvList.DtSource.Rows)
                {
                    int pRowID = 0;
                    if (gvGiftCertOther.DtSource.Columns.Contains("row_id"))
                    {
                        pRowID = SIString.TryInt(dr["row_id"]);
                        if (pRowID != 0)
                        {
                            // As in the gift section, rows whose row_id converts to 0 are skipped
                            // and the lookup compares row_id as quoted text.
                            DataRow[] mDr = gvGiftCertOther.DtSource.Select("(row_id = '" + pRowID + "')");
                            if ((mDr == null || mDr.Length < 1))
                            {
                                // FT and FH rows are described by full_amt, the other certificate
                                // rules by full_qty.
                                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FT
                                    || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FH)
                                {
                                    pGiftCheck += "买满[" + SIString.TryStr(dr["full_amt"]) + "]金额没有设置赠品！\r\n";
                                }
                                else
                                {
                                    pGiftCheck += "买满[" + SIString.TryStr(dr["full_qty"]) + "]数量没有设置赠品！\r\n";
                                }
                            }
                        }
                    }
                }
                if (pGiftCheck.Length > 0)
                {
                    retMsg = pGiftCheck;
                    return false;
                }
            }
            #endregion


            #region MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I
            //换购方案的输入控制
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I)
            {
                // For MP with range I, gvSetBCls must have rows, and each gvList row with a value
                // in column index 2 needs a row with the same row_id in gvSetBCls.
                if (gvSetBCls.DtSource.Rows.Count <= 0) //检查是否有效，数量为0时，不允许处理！
                {
                    retMsg = "赠品不存在有效数据！请输入！";
                    return false;
                }
                else
                {
                    retMsg = "";
                    //判断是否每个商品都设置赠品了！
                    foreach (DataRow dr in gvList.DtSource.Rows)
                    {
                        // As in the gift check, the item is read by column position 2 and is also
                        // used as the name in the message.
                        string itemCode = SIString.TryStr(dr[2]).Trim();
                        string rowID = SIString.TryStr(dr["row_id"]);
                        if (!string.IsNullOrEmpty(itemCode))
                        {
                            DataRow[] sendRows = gvSetBCls.DtSource.Select("(row_id = '" + rowID + "')");
                            if (sendRows == null || sendRows.Length == 0)
                            {
                                retMsg += "商品[" + itemCode + "]未添加赠品！\r\n";
                            }
                        }
                    }
                    // Every item without a gift is listed before the method returns.
                    if (retMsg.Length > 0)
                    {
                        return false;
                    }
                }
            }
            #endregion

            #region rule_type折扣相关数据有效检查
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MA || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MD
                 || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MQ || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DM)
            {
                // For MA, MQ and DM the tiers in gvSetBCls are checked; a row is examined only
                // when the table has a discount column.
                if (MasterModel.rule_no != Constant.Promotion.RULE_TYPE_MD)
                {
                    int fullCount = 0;
                    for (int i = 0; i < gvSetBCls.DtSource.Rows.Count; i++)
                    {
                        rowMsg = "第" + (i + 1) + "行中，";
                        if (gvSetBCls.DtSource.Columns.Contains("discount"))
                        {
                            DataRow dr = gvSetBCls.DtSource.Rows[i];
                            if (gvSetBCls.DtSource.Columns.Contains("full_amt"))
                            {
                                // A row with a blank full_amt is skipped before counting. A filled
                                // one counts even when its discount is blank, and fails if the
                                // amount is zero or less while a discount is set.
                                if (string.IsNullOrEmpty(SIString.TryStr(dr["full_amt"])))
                                {
                                    continue;
                                }
                                fullCount++;
                                if (SIString.TryDec(dr["full_amt"]) <= 0 && SIString.TryStr(dr["discount"]).Trim() != string.Empty)
                                {
                                    rowMsg += "买满金额等于0！";
                                    retMsg = rowMsg;
                                    return false;
                                }
                            }
                            // full_qty is checked only on rows that have a discount; such rows
                            // with a blank full_qty are skipped.
                            if (gvSetBCls.DtSource.Columns.Contains("full_qty") && SIString.TryStr(dr["discount"]).Trim() != string.Empty)
                            {
                                if (string.IsNullOrEmpty(SIString.TryStr(dr["full_qty"])))
                                {
                                    continue;
                                }
                                fullCount++;
                                if (SIString.TryDec(dr["full_qty"]) <= 0)
                                {
                                    rowMsg += "买满数量等于0！";
                                    retMsg = rowMsg;
                                    return false;
                                }
                            }
                            if (!(SIString.TryStr(dr["discount"]).Trim() == string.Empty))
                            {
                                // Here a discount may equal 1: 1.00 passes, while 0 and 1.2 fail.
                                if (SIString.TryDec(dr["discount"]) > 1 || SIString.TryDec(dr["discount"]) <= 0)
                                {
                                    rowMsg = rowMsg + "折扣[" + SIString.TryStr(dr["discount"]).Trim() + "]的";
                                    rowMsg += disBetweenZeroAndOneAlert;
                                    retMsg = rowMsg;
                                    return false;
                                }
                            }
                        }
                    }
                    // With no tier counted, MA and MQ fail at this point; DM goes on to its own
                    // tier check further down.
                    if (fullCount == 0)
                    {
                        if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MA)
                        {
                            retMsg = "未设置任何买满金额！";
                            return false;
                        }
                        else if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MQ)
                        {
                            retMsg = "未设置任何买满数量！";
                            return false;
                        }
                    }
                }

                // For MD, every gvBrandOther row with a brand_no must have 0 < discount < 1, so
                // 1.00 is refused here.
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MD)
                {
                    //检查gvBrandOther的数据是否有效！
                    for (int i = 0; i < gvBrandOther.DtSource.Rows.Count; i++)
                    {
                        if (gvBrandOther.DtSource.Columns.Contains("discount"))
                        {
                            DataRow dr = gvBrandOther.DtSource.Rows[i];
                            if (!(SIString.TryStr(dr["brand_no"]).Trim() == string.Empty))
                            {
                                rowMsg = "";
                                if (SIString.TryDec(dr["discount"]) >= 1 || SIString.TryDec(dr["discount"]) <= 0)
                                {
                                    rowMsg = rowMsg + "品牌[" + SIString.TryStr(dr["brand_name"]).Trim() + "]的";
                                    rowMsg += disBetweenZeroAndOneAlert;
                                    retMsg = rowMsg;
                                    return false;
                                }
                            }
                        }
                    }
                }
                //检查gvBrand中的数据是否有效！
                int validCount = 0;
                // validCount counts usable brand or class rows, and discountCount counts usable
                // discount tiers.
                int discountCount = 0;
                if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MD)
                {
                    // A brand row counts when brand_no and brand_name are both filled and either
                    // the table has no discount column or the discount lies strictly between 0 and
                    // 1.
                    foreach (DataRow dr in gvBrand.DtSource.Rows)
                    {
                        if (!(SIString.TryStr(dr["brand_no"]).Trim() == string.Empty) && !(SIString.TryStr(dr["brand_name"]).Trim() == string.Empty))
                        {
                            if (!gvBrand.DtSource.Columns.Contains("discount") ||
                                (!(SIString.TryDec(dr["discount"]) <= 0) && !(SIString.TryDec(dr["discount"]) >= 1)))
                            {
                                validCount++;
                            }
                        }
                    }
                    if (validCount == 0) //品牌没有输入
                    {
                        retMsg = "品牌不存在有效数据！请输入！";
                        return false;
                    }
                }
                else if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DM)
                {
                    // For DM with range C, gvList class rows with cls_no and cls_name filled are
                    // counted under the same discount rule as the brand rows.
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_C)
                    {
                        foreach (DataRow dr in gvList.DtSource.Rows)
                        {
                            if (!(SIString.TryStr(dr["cls_no"]).Trim() == string.Empty) && !(SIString.TryStr(dr["cls_name"]).Trim() == string.Empty))
                            {
                                if (!gvPubBrand.DtSource.Columns.Contains("discount") ||
                                    (!(SIString.TryDec(dr["discount"]) <= 0) && !(SIString.TryDec(dr["discount"]) >= 1)))
                                {
                                    validCount++;
                                }
                            }
                        }
                        if (validCount == 0)
                        {
                            retMsg = "类别不存在有效数据！请输入！";
                            return false;
                        }
                    }
                    // For DM with range B, gvList brand rows are counted the same way.
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B)
                    {
                        foreach (DataRow dr in gvList.DtSource.Rows)
                        {
                            if (!(SIString.TryStr(dr["brand_no"]).Trim() == string.Empty) && !(SIString.TryStr(dr["brand_name"]).Trim() == string.Empty))
                            {
                                if (!gvList.DtSource.Columns.Contains("discount") ||
                                (!(SIString.TryDec(dr["discount"]) <= 0) && !(SIString.TryDec(dr["discount"]) >= 1)))
                                {
                                    validCount++;
                                }
                            }
                        }
                        if (validCount == 0)
                        {
                            retMsg = "品牌不存在有效数据！请输入！";
                            return false;
                        }
                    }
                }
                else
                {
                    // For MA and MQ with range B, usable brands are counted in gvPubBrand.
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_B)
                    {
                        foreach (DataRow dr in gvPubBrand.DtSource.Rows)
                        {
                            if (!(SIString.TryStr(dr["brand_no"]).Trim() == string.Empty)
                                && !(SIString.TryStr(dr["brand_name"]).Trim() == string.Empty))
                            {
                                if (!gvPubBrand.DtSource.Columns.Contains("discount") ||
                        (!(SIString.TryDec(dr["discount"]) <= 0) && !(SIString.TryDec(dr["discount"]) >= 1)))
                                {
                                    validCount++;
                                }
                            }
                        }
                        if (validCount == 0)
                        {
                            retMsg = "品牌不存在有效数据！请输入！";
                            return false;
                        }
                    }

                    // For range W, each class in gvPubCLS needs brand rows with the same row_id in
                    // gvPubBrandOther. The listed class numbers keep their trailing comma, so
                    // classes 01 and 03 appear as "01,03,".
                    if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W)
                    {
                        //检查是否有未设置品牌的类别！若有就提示
                        string noCls = string.Empty;
                        foreach (DataRow dr in gvPubCLS.DtSource.Rows)
                        {
                            string rowID = SIString.TryStr(dr["row_id"]);
                            string clsNo = SIString.TryStr(dr["cls_no"]);
                            if (clsNo.Trim() != string.Empty)
                            {
                                DataRow[] bDr = gvPubBrandOther.DtSource.Select("(row_id='" + rowID + "')");
                                // Unlike the other lookups, the result is not tested for null
                                // before Length is read.
                                if (bDr.Length <= 0)
                                {
                                    noCls += clsNo + ",";
                                }
                            }
                        }
                        if (noCls.Trim() != string.Empty)
                        {
                            retMsg = "类别[" + noCls + "]没有品牌信息，请先增加或删除此行！";
                            return false;
                        }

                    }
                    //检查gvSetBCls是否都存在！
                    foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                    {
                        // A gvSetBCls row counts as a discount tier when full_amt and full_qty,
                        // where those columns exist, are not zero, and the discount is neither 0
                        // nor 1. Example: full_amt 100 with discount 0.9 counts; discount 1 does
                        // not.
                        if (!gvSetBCls.DtSource.Columns.Contains("full_amt") ||
                            SIString.TryDec(dr["full_amt"]) != 0)
                        {
                            if (!gvSetBCls.DtSource.Columns.Contains("full_qty") || 
                            SIString.TryDec(dr["full_qty"]) != 0)
                            {
                                if (!(SIString.TryDec(dr["discount"]) == 0) && !(SIString.TryDec(dr["discount"]) == 1))
                                {
                                    discountCount++;
                                }
                            }
                        }
                    }
                    if (discountCount == 0)
                    {
                        retMsg = "未设置折扣信息，请输入！";
                        return false;
                    }
                }
            }
            // Each DM tier in gvSetBCls is either fully blank and skipped, or must have full_qty
            // above zero and 0 < discount <= 1. At least one valid tier is needed; full_qty 3 with
            // discount 0.8 counts, while full_qty 3 with a blank discount fails.
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DM)
            {
                int hasNum = 0;
                foreach (DataRow dr in gvSetBCls.DtSource.Rows)
                {
                    if (!(dr["full_qty"].ToString().Trim() == "" && dr["discount"].ToString().Trim() == ""))  //买满数量和折扣不能都为空
                    {

                        // The branches run in order, so a row with full_qty filled but a blank
                        // discount is caught before the quantity and discount range checks.
                        if (SIString.TryDec(dr["full_qty"]) > 0 && dr["discount"].ToString().Trim() == "")
                        {
                            retMsg = "折扣信息中对应折扣不能为空，请重新设置！";
                            return false;
                        }
                        else if (dr["full_qty"].ToString().Trim() == "" && dr["discount"].ToString().Trim() != "")
                        {
                            retMsg = "折扣信息中对应买满数量不能为空，请重新设置！";
                            return false;
                        }
                        else if (SIString.TryDec(dr["full_qty"]) <= 0)
                        {
                            retMsg = "折扣信息中买满数量需大于0，请重新设置！";
                            return false;
                        }
                        else if (SIString.TryDec(dr["discount"]) <= 0 || SIString.TryDec(dr["discount"]) > 1)
                        {
                            retMsg = "折扣信息需大于0小于1，请重新设置！";
                            return false;
                        }
                        else
                        {
                            hasNum++;
                        }
                    }
                }
                if (hasNum == 0)
                {
                    retMsg = "未设置折扣信息，请输入！";
                    return false;
                }
            }
            #endregion

            #region gvList有效数据检查
            // For these rule types, ranges W and O check the class and brand grids and then need
            // at least one complete tier in gvList.
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MS  //买满赠送
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FS//满金额赠送
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FR//满减方案
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MP  //买满赠送
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FM)
            {
                int clsRowId = 0;
                pCheck = string.Empty;
                // For range W, each filled class in gvPubCLS needs brand rows with the same row_id
                // in gvPubBrandOther; pCheck gathers the classes without any.
                if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W)
                {
                    for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvPubCLS.DtSource.Rows[i];
                        if (gvPubCLS.DtSource.Columns.Contains("cls_no")
                            && gvPubCLS.DtSource.Columns.Contains("cls_name"))
                        {
                            if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                clsRowId = SIString.TryInt(dr["row_id"]);
                                detailCount++;
                                //获取当前行的明细数据
                                DataRow[] drlist = gvPubBrandOther.DtSource.Select("(row_id = '" + clsRowId + "')");
                                if (drlist == null || drlist.Length <= 0)
                                {
                                    pCheck += SIString.TryStr(dr["cls_no"]).Trim() + ",";
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(pCheck) && pCheck.Length > 0)
                    {
                        // The trailing comma is removed, so "01,03," is shown as "01,03".
                        retMsg = "类别[" + pCheck.Substring(0, pCheck.Length - 1) + "]下，未设置品牌。\r\n";
                        return false;
                    }
                    else
                    {
                        if (detailCount == 0)
                        {
                            retMsg = "不存在有效数据！请输入！";
                            return false;
                        }
                    }
                }
                else if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O)
                {
                    // For range O, at least one class in gvPubCLS and one brand in gvPubBrand are
                    // needed, counted separately as in the chkM branch.
                    for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvPubCLS.DtSource.Rows[i];
                        if (gvPubCLS.DtSource.Columns.Contains("cls_no")
                            && gvPubCLS.DtSource.Columns.Contains("cls_name"))
                        {
                            if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                clsRowId = SIString.TryInt(dr["row_id"]);
                                detailCount++;
                            }
                        }
                    }
                    if (detailCount == 0)
                    {
                        retMsg = "没有添加类别！";
                        return false;
                    }

                    //获取当前行的明细数据
                    detailCount = 0;

                    for (int i = 0; i < gvPubBrand.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvPubBrand.DtSource.Rows[i];
                        if (gvPubBrand.DtSource.Columns.Contains("brand_no")
                                && gvPubBrand.DtSource.Columns.Contains("brand_name"))
                        {
                            if (SIString.TryStr(dr["brand_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                detailCount++;
                            }
                        }
                    }
                    if (detailCount == 0)
                    {
                        retMsg = "没有添加品牌！";
                        return false;
                    }
                }
                // For ranges O and W, gvList must also hold at least one complete tier from the
                // pairs full_qty with pay_amt, full_amt with send_amt, or full_qty with send_qty.
                // detailCount is reset first so only tiers count.
                if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O || MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W)
                {
                    detailCount = 0;
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("full_qty") && gvList.DtSource.Columns.Contains("pay_amt"))
                        {
                            // When the first pair's columns exist and either value is blank,
                            // continue skips the other pairs for this row as well.
                            if (SIString.TryStr(dr["full_qty"]).Trim() == string.Empty || SIString.TryStr(dr["pay_amt"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            detailCount++;
                        }
                        if (gvList.DtSource.Columns.Contains("full_amt") && gvList.DtSource.Columns.Contains("send_amt"))
                        {
                            if (SIString.TryStr(dr["full_amt"]).Trim() == string.Empty || SIString.TryStr(dr["send_amt"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            detailCount++;
                        }
                        // A row can count once for each complete pair it has; the check below
                        // needs only a total above zero.
                        if (gvList.DtSource.Columns.Contains("full_qty") && gvList.DtSource.Columns.Contains("send_qty") &&
                            !(SIString.TryStr(dr["full_qty"]).Trim() == string.Empty) && !(SIString.TryStr(dr["send_qty"]).Trim() == string.Empty))
                        {
                            detailCount++;
                        }
                    }
                    // Failing here means the classes and brands were set but no tier was complete.
                    if (detailCount == 0)
                    {
                        retMsg = "请添加有效的促销明细信息！买满信息及赠送信息都必须填写！";
                        return false;
                    }
                }
            }
             // For MD, the same class and brand checks run on gvList with gvBrandOther for range W
             // and gvBrand for range O.
             if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_MD)
            {
                int clsRowId = 0;
                string pCheck2 = string.Empty;
                if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_W)
                {
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("cls_no")
                            && gvList.DtSource.Columns.Contains("cls_name"))
                        {
                            if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                clsRowId = SIString.TryInt(dr["row_id"]);
                                detailCount++;
                                //获取当前行的明细数据
                                DataRow[] drlist2 = gvBrandOther.DtSource.Select("(row_id = '" + clsRowId + "')");
                                // A class whose row_id has no rows in gvBrandOther is listed in
                                // pCheck2.
                                if (drlist2 == null || drlist2.Length <= 0)
                                {
                                    pCheck2 += SIString.TryStr(dr["cls_no"]).Trim() + ",";
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(pCheck2) && pCheck2.Length > 0)
                    {
                        retMsg = "类别[" + pCheck2.Substring(0, pCheck2.Length - 1) + "]下，未设置品牌。\r\n";
                        return false;
                    }
                    else
                    {
                        if (detailCount == 0)
                        {
                            retMsg = "不存在有效数据！请输入！";
                            return false;
                        }
                    }
                }
                else if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_O)
                {
                    // For range O, classes are counted in gvList, then detailCount is reset and
                    // brands are counted in gvBrand.
                    for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvList.DtSource.Rows[i];
                        if (gvList.DtSource.Columns.Contains("cls_no")
                            && gvList.DtSource.Columns.Contains("cls_name"))
                        {
                            if (SIString.TryStr(dr["cls_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                clsRowId = SIString.TryInt(dr["row_id"]);
                                detailCount++;
                            }
                        }
                    }
                    if (detailCount == 0)
                    {
                        retMsg = "没有添加类别！";
                        return false;
                    }

                    //获取当前行的明细数据
                    detailCount = 0;

                    for (int i = 0; i < gvBrand.DtSource.Rows.Count; i++)
                    {
                        DataRow dr = gvBrand.DtSource.Rows[i];
                        if (gvBrand.DtSource.Columns.Contains("brand_no")
                                && gvBrand.DtSource.Columns.Contains("brand_name"))
                        {
                            if (SIString.TryStr(dr["brand_no"]).Trim() == string.Empty)
                            {
                                continue;
                            }
                            else
                            {
                                detailCount++;
                            }
                        }
                    }
                    if (detailCount == 0)
                    {
                        retMsg = "没有添加品牌！";
                        return false;
                    }
                }


            }
            #endregion


            #region 特价 批次 止损
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_PS && chkPS.Checked
                && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I)  //修改特价 //添加止损批次
            {
                bool checkSet = true;
                // The JSON in hidrowdata.Text must be a non-null array. If it is an empty string
                // or "null", DeserializeObject returns null, which is reported the same way as
                // an empty list.
                List<ProCode_Prc_PromotionGuide.barcodemodel> cardnos = new List<barcodemodel>();
                // Text that is not valid JSON for this list makes DeserializeObject throw; the
                // exception reaches the catch block below and is rethrown.
                cardnos = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);

                if (cardnos == null || cardnos.Count <= 0)
                {
                    retMsg = "不存在有效批次号！请输入！";
                    return false;
                }

                if (!checkSet)
                {
                    return false;
                }
            }

            // The same batch list requirement, applied when chkPQ is checked for PQ with range I.
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_PQ && chkPQ.Checked
                && MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I)
            {
                bool checkSet = true;
                // The JSON in hidrowdata.Text must be a non-null array. If it is an empty string
                // or "null", DeserializeObject returns null, which is reported the same way as
                // an empty list.
                List<ProCode_Prc_PromotionGuide.barcodemodel> cardnos = new List<barcodemodel>();
                cardnos = JsonConvert.DeserializeObject<List<barcodemodel>>(hidrowdata.Text);

                if (cardnos == null || cardnos.Count <= 0)
                {
                    retMsg = "不存在有效批次号！请输入！";
                    return false;
                }

                if (!checkSet)
                {
                    return false;
                }
            }
            #endregion

            #region 必购商品有效性检查、
            // FU, FM and FK need at least one GridMItemList row with an item_no and an item_number
            // that int.TryParse accepts; 2 counts, while "2.5" or a blank value does not.
            if (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FU || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FM || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FK)
            {
                DataTable dt = GridMItemList.DtSource;
                int mustBuyCount = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    int itemNumber = 0;
                    if (dr["item_no"].ToString().Trim() != "" && int.TryParse(dr["item_number"].ToString().Trim(), out itemNumber))
                    {
                        mustBuyCount++;
                    }
                }
                if (mustBuyCount <= 0)
                {
                    retMsg = "不存必购商品信息或必购商品信息输入错误！请重新输入！";
                    return false;
                }
            }
            #endregion

            #region 指定买满处理
            // For FF with range I, gvList rows get the same limit-pair checks as FG, and gvItem
            // must contain at least one item to buy.
            if (MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_I && MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FF)
            {
                //数据有效性检查
                for (int i = 0; i < gvList.DtSource.Rows.Count; i++)
                {
                    DataRow dr = gvList.DtSource.Rows[i];
                    if (gvList.DtSource.Columns.Contains("full_qty")
                        && gvList.DtSource.Columns.Contains("limit_qty")
                        && gvList.DtSource.Columns.Contains("limit_amt"))
                    {
                        if (dr["full_qty"].ToString().Trim() != "")
                        {
                            if (dr["limit_qty"].ToString().Trim() == ""
                                || dr["limit_amt"].ToString().Trim() == "")
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额不能为空，但可以为 0 , 0 表示不进行限制！";
                                return false;
                            }
                            else if (SIString.TryDec(dr["limit_qty"].ToString().Trim()) > 0
                                && SIString.TryDec(dr["limit_amt"].ToString().Trim()) > 0)
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，限制数量、限制金额只能限制其一，不能同时被限制 , 0 表示不进行限制！";
                                return false;
                            }
                            else if (SIString.TryDec(dr["full_qty"].ToString().Trim()) <= 0)
                            {
                                retMsg = "明细信息第" + (i + 1) + "行中，买满数量必须大于0！";
                                return false;
                            }
                        }
                        else if (gvList.DtSource.Columns.Contains("item_no") && dr["full_qty"].ToString().Trim() == string.Empty && dr["item_no"].ToString().Trim() != string.Empty)
                        {
                            retMsg = "明细信息第" + (i + 1) + "行中，买满数量不能为空！";
                            return false;
                        }
                    }
                }

                // In a DataTable filter, rows whose item_no is null or empty do not match this
                // expression.
                DataRow[] checkList = gvItem.DtSource.Select(" item_no <> '' ");
                if (checkList.Length == 0)
                {
                    retMsg = "请选择买满商品！";
                    return false;
                }
                detailCount++;
            }
            #endregion

            #region 特别注意：DD,GF,FO方案增加为检查明细信息是否为空后做动作(指定买满减，赠品及缺货不需判断是否为空)
            // Final guard: unless the range is A with DD or FG, or the rule is FO, at least one
            // detail entry must have been counted somewhere above.
            if (!(MasterModel.range_flag == Constant.Promotion.RANGE_FLAG_A
                && (MasterModel.rule_no == Constant.Promotion.RULE_TYPE_DD
                || MasterModel.rule_no == Constant.Promotion.RULE_TYPE_FG)))
            {
                if (MasterModel.rule_no != Constant.Promotion.RULE_TYPE_FO
                    && detailCount == 0)
                {
                    retMsg = "不存在有效数据！请输入！";
                    return false;
                }
            }
            #endregion

            // Reached only when every section that applies to this rule and range passed or only
            // raised an Alert.
            return true;
        }
        catch (Exception ex)
        {
            // The exception is serialised with Json.NET for the log and then rethrown, so the
            // caller still sees the failure.
            string pErr = JsonConvert.SerializeObject(ex);
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", pErr);
            throw ex;
        }
        finally
        {
            // Runs after every return and every exception; the line of 80 dashes separates one
            // call from the next in the log.
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "DetailValid end");
            EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
}
