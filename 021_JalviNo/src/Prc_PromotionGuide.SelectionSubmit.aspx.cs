/*
 * Merges the codes a user picked in a pop-up selector into the promotion editor's grids. The picks
 * arrive as one delimited string in hidtxtSelects. hidCurrentPage chooses the target area, and
 * inside area "2" the values hidSelectItemOrSend, MasterModel.rule_no, range_flag and
 * hidSelectBrandOrCls choose among the gift-certificate, gift-item, brand, class, item and
 * brand-within-class grids. Each path removes blank placeholder rows, adds one DataRow per code
 * not yet present (names and prices come from the business-layer classes), tags it with a row_id
 * linking it to a detail row, and rebinds; most paths also pad blank rows back. Hidden text boxes
 * supply the selected detail row and the last row_id used, and some paths write the new last
 * row_id back. Each run is bracketed by log lines, and failures are logged as JSON and rethrown.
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
using System.Xml.Linq;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.Common.Common;

    public partial class ProCode_Prc_PromotionGuide : BasePage
    {


        #region  (鼠标双击后,界面自选项弹出界面) 提交按钮事件
        /// <summary>
        /// Runs on the postback of the hidden submit button that fires after a double-click
        /// selection. It changes only in-memory DtSource tables and the hidden state fields;
        /// nothing is saved here. Many guard clauses alert and return before any grid is touched.
        /// Even so, on the gift paths the trailing blank row may already have been removed when a
        /// later guard returns.
        /// </summary>
        protected void hidbtnSelects_Click(object sender, EventArgs e)
        {
            // Every early return below still passes through the finally block. That way each
            // "begin" line in the Promotion log gets a matching "end" line and separator, which
            // keeps the log readable when submits are frequent.
            try
            {
                LogHelper.WriteLog("Promotion", "hidbtnSelects_Click begin");
                LogHelper.WriteLog("Promotion", $"MasterModel.rule_no={MasterModel.rule_no}");

                // The picks are first split on commas. A blank string means the selector returned
                // nothing, so the handler leaves every grid as it is. The brand and class paths
                // later re-split the same text on '|'. So "B01|B02" stays one element in this
                // comma split but becomes two brands there. iLen later holds the numeric row id
                // that links new gift rows to their detail row.
                string strSelects = hidtxtSelects.Text.Trim();
                int iLen = 0;
                if (strSelects == string.Empty)
                {
                    return;
                }

                string[] arrStrSelects = strSelects.Split(',');

                // Editing is refused when IsRightToUpdate is false. Area "5" is exempt, so its
                // grid can still take picks in a state where the other grids are locked.
                if (!IsRightToUpdate && hidCurrentPage.Text != "5")
                {
                    Alert("当前状态下不能编辑明细！", this.Page);
                    return;
                }

                // Area "2" has two sides. hidSelectItemOrSend "1" targets the gift side
                // (certificates in gvGiftCert or items in gvSend). Any other value targets the
                // condition side held in gvList, with brands in gvBrand.
                if (hidCurrentPage.Text == "2")
                {
                    if (hidSelectItemOrSend.Text == "1")
                    {
                        #region 对券返回
                        // This is a substring test against "FT/FH", so it is taken for rule_no FT
                        // or FH. FC, FD and FP fall to the next branch. The remaining rules use
                        // the gift-item branch.
                        if ("FT/FH".Contains(MasterModel.rule_no))
                        {
                            //对物券返回
                            if (gvGiftCert.DtSource == null)
                                return;

                            RMGiftCertificateBll GiftCertificateBll = new RMGiftCertificateBll();

                            // The grid keeps a blank placeholder row at the end for manual entry.
                            // If the last row has no cert_code it is dropped before adding, so new
                            // certificates are not placed after an empty line. Only that one last
                            // row is checked here.
                            if (arrStrSelects.Length > 0 && gvGiftCert.DtSource.Rows.Count > 0)
                            {
                                if (SIString.TryStr(gvGiftCert.DtSource.Rows[gvGiftCert.DtSource.Rows.Count - 1]["cert_code"]).Trim() == string.Empty)
                                {
                                    gvGiftCert.DtSource.Rows.RemoveAt(gvGiftCert.DtSource.Rows.Count - 1);
                                }
                            }

                            // Gift certificates hang off a detail row through row_id, so a missing
                            // or empty gvList stops the merge with an alert. No certificate is
                            // added.
                            if (gvList.DtSource == null)
                            {
                                Alert("请先添加明细商品信息！", this.Page);
                                return;
                            }
                            if (gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细商品信息！", this.Page);
                                return;
                            }

                            // The selected detail row comes as text from the page. An empty value,
                            // or one that TryInt turns into 0, counts as no selection. For
                            // example, "" or "abc" both lead to the "select a row first" alert.
                            string strGvListRowID = hidtxtSelectsGvlistRowID.Text;
                            int iLisNum = SIString.TryInt(strGvListRowID);
                            if (iLisNum == 0 || strGvListRowID == null || strGvListRowID == "")
                            {
                                Alert("请先选择一行明细商品信息！", this.Page);
                                return;
                            }
                            // GetGvlistRowID turns the selected position into the row id string
                            // stored on new gift rows. A result of "0" is treated as a selected
                            // position with no filled detail row behind it, and the merge stops.
                            strGvListRowID = GetGvlistRowID(iLisNum);
                            if (strGvListRowID == "0")
                            {
                                Alert("请先添加选中行，明细信息！", this.Page);
                                return;
                            }

                            int iIsDec = gvList.GetColIndex("full_amt");
                            // Only the first detail row's full_amt is checked. A zero, or any
                            // value that TryDec yields as 0, blocks the merge until the spend
                            // threshold is set.
                            decimal iFull_amt = SIString.TryDec(gvList.DtSource.Rows[0]["full_amt"]);

                            if (iFull_amt == 0)
                            {
                                Alert("请先设置买满金额，明细信息！", this.Page);
                                return;
                            }

                            // This number is written into row_id on every certificate added in
                            // this submit. All certificates picked together therefore attach to
                            // the same detail row.
                            iLen = SIString.TryInt(strGvListRowID);

                            string strGiftCertMain = string.Empty;

                            // The loop collects skip messages in strGiftCertMain instead of
                            // alerting each time, so one alert lists every rejected certificate
                            // after the loop.
                            foreach (string strCertID in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strCertID))
                                {
                                    DataRow drNew = null;
                                    // A code is added only when no row in gvGiftCert already has
                                    // that cert_code and EnSend accepts it. Duplicates and codes
                                    // EnSend rejects are dropped silently, with no message.
                                    if (gvGiftCert.DtSource.Select("cert_code = '" + strCertID + "'").Length <= 0 && GiftCertificateBll.EnSend(strCertID))
                                    {
                                        bool bool_BranchListNot = false;
                                        string strBranchList = txtBranchList.Text;

                                        // 取券类型的门店发放限制范围信息
                                        string strSB = GiftCertificateBll.GetCertSBByCertCode(strCertID);

                                        // An empty store restriction puts no limit on stores.
                                        // Otherwise every store in the pipe-separated
                                        // txtBranchList must appear in the comma-separated
                                        // restriction. For example, a restriction "01,02" with
                                        // stores "01|03" fails on 03. That failure adds one
                                        // message naming store 03 and skips this certificate. The
                                        // loop breaks at the first failing store, so each
                                        // certificate adds at most one message.
                                        if (!string.IsNullOrEmpty(strSB))
                                        {
                                            string[] arrStrSB = strSB.Split(',');
                                            string[] arrBranchListID = strBranchList.Split('|');

                                            List<string> listBranchID = new List<string>();

                                            for (int i = 0; i < arrBranchListID.Length; i++)
                                            {
                                                if (!arrStrSB.Contains(arrBranchListID[i]))
                                                {
                                                    listBranchID.Add(strCertID);

                                                    strGiftCertMain = strGiftCertMain + "门店[" + arrBranchListID[i] + "]不在券类型[" + strCertID + "]发放限制范围内;";

                                                    bool_BranchListNot = true;
                                                    break;
                                                }
                                            }
                                            // The continue skips row creation for a certificate
                                            // whose restriction excludes one of the promotion's
                                            // stores. The loop then moves on to the next picked
                                            // code.
                                            if (bool_BranchListNot)
                                                continue;
                                        }
                                        // The new row holds the picked code even when
                                        // GetPGiftCertForPromote returns null. It is then added
                                        // with only cert_code filled, and memo, amount, qty and
                                        // row_id stay empty.
                                        drNew = gvGiftCert.DtSource.NewRow();

                                        drNew["cert_code"] = strCertID;

                                        DataRow drCert = GiftCertificateBll.GetPGiftCertForPromote(strCertID);
                                        if (drCert != null)
                                        {
                                            drNew["cert_code"] = drCert["cert_code"];
                                            drNew["memo"] = drCert["memo"];
                                            // Amount and quantity are stored as formatted strings
                                            // using GVar.AmountFormat and GVar.NumberFormat. Each
                                            // certificate starts at quantity 1. row_id ties it to
                                            // the detail row chosen above.
                                            drNew["cert_amt"] = Convert.ToDecimal(drCert["cert_amt"]).ToString(GVar.AmountFormat);

                                            drNew["qty"] = Convert.ToDecimal(1).ToString(GVar.NumberFormat);
                                            drNew["row_id"] = iLen;
                                        }
                                        if (drNew != null)
                                        {
                                            gvGiftCert.DtSource.Rows.Add(drNew);
                                        }
                                    }
                                }
                            }

                            if (gvGiftCert.DtSource != null && gvGiftCert.DtSource.Rows.Count > 0)
                            {
                                for (int i = 0; i < gvGiftCert.DtSource.Rows.Count; i++)
                                {
                                    if (SIString.TryStr(gvGiftCert.DtSource.Rows[i]["cert_code"]).Trim() == string.Empty)
                                    {
                                        gvGiftCert.DtSource.Rows.Remove(gvGiftCert.DtSource.Rows[i]);
                                    }
                                }
                            }

                            // All store-restriction messages from this submit appear in one alert.
                            // For example, two rejected certificates give a text with two
                            // bracketed store/certificate sentences, each ending in a semicolon.
                            // The alert comes before the rebind, but the accepted certificates
                            // still bind.
                            if (strGiftCertMain.Length > 0)
                            {
                                Alert(strGiftCertMain, this.Page);
                            }

                            // The grid is rebound so that rows added to DtSource show on the page.
                            // No blank placeholder row is appended afterwards on this path.
                            gvGiftCert.DataTableBing();
                        }
                        else if ("FC/FD/FP".Contains(MasterModel.rule_no))
                        {
                            //代金券
                            if (gvGiftCert.DtSource == null)
                                return;

                            // The FC/FD/FP branch repeats the FT/FH steps above: trailing blank
                            // removal, detail-row checks, store restriction check and row
                            // creation. The only difference is that the threshold checked is
                            // full_qty rather than full_amt.
                            RMGiftCertificateBll GiftCertificateBll = new RMGiftCertificateBll();

                            if (arrStrSelects.Length > 0 && gvGiftCert.DtSource.Rows.Count > 0)
                            {
                                string v_strGiftCertCode = SIString.TryStr(gvGiftCert.DtSource.Rows[gvGiftCert.DtSource.Rows.Count - 1]["cert_code"]).Trim();
                                if (v_strGiftCertCode == string.Empty)
                                {
                                    gvGiftCert.DtSource.Rows.RemoveAt(gvGiftCert.DtSource.Rows.Count - 1);
                                }
                            }

                            if (gvList.DtSource == null)
                            {
                                Alert("请先添加明细商品信息！", this.Page);
                                return;
                            }
                            if (gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细商品信息！", this.Page);
                                return;
                            }

                            // The row selection rules are the same as in the FT/FH branch. An
                            // empty value or a TryInt result of 0 means no selection. A
                            // GetGvlistRowID result of "0" means the selected line has no filled
                            // detail row.
                            string strGvListRowID = hidtxtSelectsGvlistRowID.Text;
                            int iLisNum = SIString.TryInt(strGvListRowID);
                            if (iLisNum == 0 || strGvListRowID == null || strGvListRowID == "")
                            {
                                Alert("请先选择一行明细商品信息！", this.Page);
                                return;
                            }
                            strGvListRowID = GetGvlistRowID(iLisNum);
                            if (strGvListRowID == "0")
                            {
                                Alert("请先添加选中行，明细信息！", this.Page);
                                return;
                            }

                            int iIsName = gvList.GetColIndex("full_qty");
                            // Only the first detail row's full_qty is checked.
                            decimal iFull_qty = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);

                            if (iFull_qty == 0)
                            {
                                Alert("请先设置买满数量，明细信息！", this.Page);
                                return;
                            }

                            // As before, every certificate added in this submit gets this single
                            // row id. They all link to the one selected detail row.
                            iLen = SIString.TryInt(strGvListRowID);

                            string strGiftCertMain = string.Empty;

                            foreach (string strCertID in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strCertID))
                                {
                                    DataRow drNew = null;
                                    // The duplicate check and the EnSend check are the same as in
                                    // the FT/FH branch. A code that fails either is skipped
                                    // without a message.
                                    if (gvGiftCert.DtSource.Select("cert_code = '" + strCertID + "'").Length <= 0 && GiftCertificateBll.EnSend(strCertID))
                                    {
                                        bool bool_BranchListNot = false;
                                        string strBranchList = txtBranchList.Text;

                                        // 取券类型的门店发放限制范围信息
                                        string strSB = GiftCertificateBll.GetCertSBByCertCode(strCertID);

                                        // The store restriction test is the same as above. A
                                        // non-empty comma list must contain every store in
                                        // txtBranchList. Otherwise one message is recorded and the
                                        // certificate is skipped.
                                        if (!string.IsNullOrEmpty(strSB))
                                        {
                                            string[] arrStrSB = strSB.Split(',');
                                            string[] arrBranchListID = strBranchList.Split('|');

                                            List<string> listBranchID = new List<string>();

                                            for (int i = 0; i < arrBranchListID.Length; i++)
                                            {
                                                if (!arrStrSB.Contains(arrBranchListID[i]))
                                                {
                                                    listBranchID.Add(strCertID);

                                                    strGiftCertMain = strGiftCertMain + "门店[" + arrBranchListID[i] + "]不在券类型[" + strCertID + "]发放限制范围内;";

                                                    bool_BranchListNot = true;
                                                    break;
                                                }
                                            }
                                            if (bool_BranchListNot)
                                                continue;
                                        }
                                        // The new row keeps the picked code even when
                                        // GetPGiftCertForPromote returns null. With a non-null
                                        // row, it also gets the memo, the formatted amount,
                                        // quantity 1 and the shared row id.
                                        drNew = gvGiftCert.DtSource.NewRow();
                                        drNew["cert_code"] = strCertID;

                                        DataRow drCert = GiftCertificateBll.GetPGiftCertForPromote(strCertID);
                                        if (drCert != null)
                                        {
                                            drNew["cert_code"] = drCert["cert_code"];
                                            drNew["memo"] = drCert["memo"];
                                            drNew["cert_amt"] = Convert.ToDecimal(drCert["cert_amt"]).ToString(GVar.AmountFormat);

                                            drNew["qty"] = Convert.ToDecimal(1).ToString(GVar.NumberFormat);
                                            drNew["row_id"] = iLen;
                                        }
                                        if (drNew != null)
                                        {
                                            gvGiftCert.DtSource.Rows.Add(drNew);
                                        }
                                    }
                                }
                            }
                            if (gvGiftCert.DtSource != null && gvGiftCert.DtSource.Rows.Count > 0)
                            {
                                for (int i = 0; i < gvGiftCert.DtSource.Rows.Count; i++)
                                {
                                    if (SIString.TryStr(gvGiftCert.DtSource.Rows[i]["cert_code"]).Trim() == string.Empty)
                                    {
                                        gvGiftCert.DtSource.Rows.Remove(gvGiftCert.DtSource.Rows[i]);
                                    }
                                }
                            }

                            // The skip messages are shown together in one alert. The grid is
                            // rebound whether or not any certificate was rejected.
                            if (strGiftCertMain.Length > 0)
                            {
                                Alert(strGiftCertMain, this.Page);
                            }

                            gvGiftCert.DataTableBing();
                        }
                        else
                        {
                            // This branch handles gift items for every rule_no outside FT/FH and
                            // FC/FD/FP. The picked codes are item numbers, and they go into
                            // gvSend.
                            if (gvSend.DtSource == null)
                                return;
                            //对商品返回
                            BDItemInfoBll ItemBll = new BDItemInfoBll();

                            if (arrStrSelects.Length > 0 && gvSend.DtSource.Rows.Count > 0)
                            {
                                // For range_flag "A" with a buy-gift rule (FI, FN, FG, FF, FK,
                                // FO), the last row is left in place even when it is blank. For
                                // every other combination, a blank trailing item_no row is dropped
                                // before the new rows are appended.
                                if (!(MasterModel.range_flag == "A" && "FI/FN/FG/FF/FK/FO".Contains(MasterModel.rule_no)))
                                {
                                    //最后一行空数据,删除
                                    if (SIString.TryStr(gvSend.DtSource.Rows[gvSend.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                                    {
                                        gvSend.DtSource.Rows.RemoveAt(gvSend.DtSource.Rows.Count - 1);
                                    }
                                }
                            }

                            //买赠
                            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FF" || MasterModel.rule_no == "FK")
                            {
                                // The buy-gift rules link each gift item to a detail row. So they
                                // need detail rows to exist, and outside range "A" they need a
                                // selected row as well.
                                if (gvList.DtSource == null)
                                {
                                    Alert("请先添加明细商品信息！", this.Page);
                                    return;
                                }
                                if (gvList.DtSource.Rows.Count < 1)
                                {
                                    Alert("请先添加明细商品信息！", this.Page);
                                    return;
                                }
                                string strGvListRowID = hidtxtSelectsGvlistRowID.Text;
                                int iLisNum = SIString.TryInt(strGvListRowID);

                                // With range_flag "A" a row selection is not required, so an empty
                                // or zero selection passes. Every other range flag needs a
                                // selected row.
                                if (MasterModel.range_flag != "A")
                                {
                                    if (iLisNum == 0 || strGvListRowID == null || strGvListRowID == "")
                                    {
                                        Alert("请先选择一行明细商品信息！", this.Page);
                                        return;
                                    }
                                }


                                // GetGvlistRowID is also called for range "A" when the selection
                                // is 0. There a result of "0" is accepted and becomes row id 0 on
                                // the new gift items.
                                strGvListRowID = GetGvlistRowID(iLisNum);
                                if (MasterModel.range_flag != "A" && strGvListRowID == "0")
                                {
                                    Alert("请先添加选中行，明细商品信息！", this.Page);
                                    return;
                                }



                                // For range "A", the first detail row must carry a threshold
                                // before gifts can be added. FI and FK need a nonzero full_amt or
                                // add_amt. FN and FO need a nonzero full_qty or add_amt. FG and FF
                                // need a nonzero full_qty. For example, FI with full_amt 0 and
                                // add_amt 5 passes.
                                if (MasterModel.range_flag == "A")
                                {
                                    if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FK")
                                    {
                                        int iIsDec = gvList.GetColIndex("full_amt");
                                        int iIsJumpFrom = gvList.GetColIndex("add_amt");

                                        decimal dec1 = SIString.TryDec(gvList.DtSource.Rows[0]["full_amt"]);
                                        decimal dec2 = SIString.TryDec(gvList.DtSource.Rows[0]["add_amt"]);

                                        if (dec2 == 0 && dec1 == 0)
                                        {
                                            Alert("请先设置买满金额和增加金额，明细商品信息！", this.Page);
                                            return;
                                        }
                                    }
                                    if (MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO")
                                    {
                                        int iIsDec = gvList.GetColIndex("full_qty");
                                        int iIsJumpFrom = gvList.GetColIndex("add_amt");

                                        decimal dec1 = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);
                                        decimal dec2 = SIString.TryDec(gvList.DtSource.Rows[0]["add_amt"]);

                                        if (dec2 == 0 && dec1 == 0)
                                        {
                                            Alert("请先设置买满数量和增加金额，明细商品信息！", this.Page);
                                            return;
                                        }
                                    }
                                    if (MasterModel.rule_no == "FG" || MasterModel.rule_no == "FF")
                                    {
                                        decimal dec1 = SIString.TryDec(gvList.DtSource.Rows[0]["full_qty"]);
                                        if (dec1 == 0)
                                        {
                                            Alert("请先设置买满数量，明细商品信息！", this.Page);
                                            return;
                                        }
                                    }
                                }

                                // For the buy-gift rules, iLen becomes the linked detail row id.
                                // For other rules it stays 0 and is never written, because the
                                // row_id assignment further down only runs for buy-gift rules.
                                iLen = SIString.TryInt(strGvListRowID);
                            }


                            foreach (string strItemNo in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strItemNo))
                                {
                                    DataRow drNew = null;
                                    // An item is added only when gvSend does not already list it
                                    // and GetItemStatusN returns false for it. An item that fails
                                    // either check is skipped with no message.
                                    if (gvSend.DtSource.Select("item_no = '" + strItemNo + "'").Length <= 0 && !ItemBll.GetItemStatusN(strItemNo))
                                    {
                                        drNew = gvSend.DtSource.NewRow();
                                        drNew["item_no"] = strItemNo;

                                        /***以门店为单位*/
                                        string strOneBranchNo = txtBranchList.Text.Split('|')[0];

                                        // When GetItemInfoForPromote returns null, the row is
                                        // still added with only item_no set. Name, unit, prices,
                                        // quantity and row_id then stay empty.
                                        DataRow drItem = ItemBll.GetItemInfoForPromote(strItemNo, strOneBranchNo);
                                        if (drItem != null)
                                        {
                                            drNew["item_name"] = drItem["item_name"];
                                            drNew["unit_no"] = drItem["unit_no"];
                                            // The column names differ between source and target:
                                            // the lookup's price column fills in_price. Both
                                            // prices become strings in GVar.PriceFormat. Quantity
                                            // starts at 1, formatted with GVar.NumberFormat.
                                            drNew["in_price"] = Convert.ToDecimal(drItem["price"]).ToString(GVar.PriceFormat);
                                            drNew["sale_price"] = Convert.ToDecimal(drItem["sale_price"]).ToString(GVar.PriceFormat);

                                            drNew["qty"] = Convert.ToDecimal(1).ToString(GVar.NumberFormat);

                                            //买赠
                                            if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FF" || MasterModel.rule_no == "FK")
                                            {
                                                // Only the buy-gift rules tie a gift item to a
                                                // detail row. For other rules row_id is left unset
                                                // on new rows.
                                                drNew["row_id"] = iLen;
                                            }
                                        }
                                        if (drNew != null)
                                        {
                                            gvSend.DtSource.Rows.Add(drNew);
                                        }
                                    }
                                }
                            }

                            if (gvSend.DtSource != null && gvSend.DtSource.Rows.Count > 0)
                            {
                                for (int i = 0; i < gvSend.DtSource.Rows.Count; i++)
                                {
                                    if (SIString.TryStr(gvSend.DtSource.Rows[i]["item_no"]).Trim() == string.Empty)
                                    {
                                        gvSend.DtSource.Rows.Remove(gvSend.DtSource.Rows[i]);
                                    }
                                }
                            }
                            // gvSend is rebound without padding, so no blank rows are added back
                            // on this path.
                            gvSend.DataTableBing();
                        }
                        #endregion
                    }
                    else
                    {
                        // This is the condition side of area "2". range_flag decides whether the
                        // picks are brands ("B"), classes ("C", or "W"/"O" in class mode) or items
                        // ("I"). These picks go into gvList. With hidSelectBrandOrCls "1", brands
                        // go into gvBrand and are linked to a class row.
                        if (gvList.DtSource == null)
                            return;

                        // FO's detail holds its tiers only (no brand_no): its brands go into the brand grid, as 品牌选择's do
                        if (MasterModel.range_flag == "B" && !gvList.DtSource.Columns.Contains("brand_no"))
                        {
                            hidbtnSelectsNew_Click(sender, e);
                            return;
                        }
                        #region 对品牌类别返回
                        //对品牌类别返回
                        if (MasterModel.range_flag == "B")
                        {
                            // Brand codes are pipe-separated, so the comma split done earlier is
                            // replaced. For example, "B01|B02" gives two brand codes.
                            arrStrSelects = strSelects.Split('|');

                            //品牌
                            BDItemBrandBll BrandBll = new BDItemBrandBll();

                            // One trailing blank brand row is removed before appending, so new
                            // brands do not follow an empty line. Other blank rows are cleared
                            // after the loop.
                            if (arrStrSelects.Length > 0)
                            {
                                //最后一行空数据,删除
                                if (gvList.DtSource.Rows.Count > 0 && SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["brand_no"]).Trim() == string.Empty)
                                {
                                    gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                                }
                            }

                            foreach (string strBrandNo in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strBrandNo))
                                {
                                    // For FR, MS, DQ, DA, FI, FN, FS and FG the same brand may
                                    // appear on several rows, so no duplicate check is done. Every
                                    // other rule skips a brand already present in gvList.
                                    if (MasterModel.rule_no != "FR" && MasterModel.rule_no != "MS" && MasterModel.rule_no != "DQ" && MasterModel.rule_no != "DA" && MasterModel.rule_no != "FI" && MasterModel.rule_no != "FN" && MasterModel.rule_no != "FS" && MasterModel.rule_no != "FG")
                                    {
                                        DataRow[] drsRrand = gvList.DtSource.Select(" brand_no = '" + strBrandNo.Trim() + "'");

                                        if (drsRrand.Length > 0)
                                            continue;
                                    }

                                    DataRow drNew = gvList.DtSource.NewRow();

                                    drNew["brand_no"] = strBrandNo;
                                    drNew["brand_name"] = BrandBll.getBrandName(strBrandNo);

                                    // The tiered rules FI, FN, FO, FG, FT, FH, FC, FP and FD
                                    // number each new row. The counter in hidtxtSelectsRowID is
                                    // incremented once per added row and written back. For
                                    // example, a stored "4" with three picked brands gives row_ids
                                    // 5, 6 and 7 and leaves "7". When the stored value is empty,
                                    // counting starts from Get_gvlistCol() + 1.
                                    if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" ||
                                       MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" ||
                                       MasterModel.rule_no == "FD")
                                    {
                                        string strisNum = hidtxtSelectsRowID.Text;
                                        int iSelectRowID = 0;
                                        if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                        {
                                            iSelectRowID = Get_gvlistCol() + 1;
                                        }
                                        else
                                        {
                                            iSelectRowID = SIString.TryInt(strisNum) + 1;
                                        }
                                        hidtxtSelectsRowID.Text = iSelectRowID.ToString();

                                        drNew["row_id"] = iSelectRowID;
                                    }
                                    SetColNumber(drNew);

                                    gvList.DtSource.Rows.Add(drNew);
                                }
                            }

                            // Every row with a blank brand_no is removed. Setting i to -1 restarts
                            // the scan from the top after each removal, so rows that shift down
                            // are rechecked. For example, rows [B01, "", ""] lose index 1, the
                            // scan restarts, and then the remaining blank is removed too.
                            DataTable dtTB = gvList.DtSource;
                            for (int i = 0; i < dtTB.Rows.Count; i++)
                            {
                                if (dtTB.Rows[i]["brand_no"].ToString().Trim() == "")
                                {
                                    dtTB.Rows.RemoveAt(i);
                                    i = -1;
                                }
                            }
                            int iseCount = dtTB.Rows.Count;

                            // Blank rows are appended until the table reaches gvList.PageSize. For
                            // example, PageSize 10 with 7 real rows adds 3 blanks. A table already
                            // at PageSize or beyond gets none.
                            for (int i = 0; i < gvList.PageSize - iseCount; i++)
                            {
                                dtTB.Rows.Add(dtTB.NewRow());
                            }

                            gvList.DtSource = dtTB;
                        }
                        #endregion
                        #region 对类别返回

                        // The class list is used for range "C". It is also used for "W" or "O"
                        // when hidSelectBrandOrCls is "0", meaning the selector returned classes
                        // rather than brands for a class row.
                        if (MasterModel.range_flag == "C" || (((MasterModel.range_flag == "W") || (MasterModel.range_flag == "O")) && hidSelectBrandOrCls.Text == "0"))
                        {
                            arrStrSelects = strSelects.Split('|');

                            //类别
                            BDItemClsBll BllItemCls = new BDItemClsBll();

                            // The picks are re-split on '|'. Then one trailing blank class row is
                            // dropped before new rows are added. The restarting cleanup after the
                            // loop removes any blank rows left in between.
                            if (arrStrSelects.Length > 0 && gvList.DtSource.Rows.Count > 0)
                            {
                                //最后一行空数据,删除
                                if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["cls_no"]).Trim() == string.Empty)
                                {
                                    gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                                }
                            }
                            foreach (string strClsNo in arrStrSelects)
                            {

                                if (!string.IsNullOrEmpty(strClsNo))
                                {
                                    // Unlike brands, a class is added only if no gvList row
                                    // already has that cls_no. This holds for every rule.
                                    DataRow[] drsRrand = gvList.DtSource.Select(" cls_no = '" + strClsNo.Trim() + "'");
                                    if (drsRrand.Length <= 0)
                                    {
                                        DataRow drNew = gvList.DtSource.NewRow();

                                        drNew["cls_no"] = strClsNo;
                                        drNew["cls_name"] = BllItemCls.GetClsName(strClsNo);

                                        // The set of numbered rules here also covers FK and the
                                        // range flags "W" and "O". Each added class increments the
                                        // hidtxtSelectsRowID counter. An empty counter starts from
                                        // Get_gvlistCol() + 1.
                                        if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" ||
                                           MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || 
                                           MasterModel.rule_no == "FD" || MasterModel.range_flag == "W" || MasterModel.range_flag == "O" || MasterModel.rule_no == "FK")
                                        {
                                            string strisNum = hidtxtSelectsRowID.Text;
                                            int iSelectRowID = 0;
                                            if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                            {
                                                iSelectRowID = Get_gvlistCol() + 1;
                                            }
                                            else
                                            {
                                                iSelectRowID = SIString.TryInt(strisNum) + 1;
                                            }
                                            hidtxtSelectsRowID.Text = iSelectRowID.ToString();

                                            drNew["row_id"] = iSelectRowID;
                                        }
                                        SetColNumber(drNew);

                                        gvList.DtSource.Rows.Add(drNew);
                                    }

                                }
                            }

                            // The same restarting cleanup removes every blank cls_no row. The same
                            // padding then fills up to gvList.PageSize.
                            DataTable dtTB = gvList.DtSource;
                            for (int i = 0; i < dtTB.Rows.Count; i++)
                            {
                                if (dtTB.Rows[i]["cls_no"].ToString().Trim() == "")
                                {
                                    dtTB.Rows.RemoveAt(i);
                                    i = -1;
                                }
                            }
                            int iseCount = dtTB.Rows.Count;

                            for (int i = 0; i < gvList.PageSize - iseCount; i++)
                            {
                                dtTB.Rows.Add(dtTB.NewRow());
                            }

                            gvList.DtSource = dtTB;
                        }
                        #endregion
                        #region 对商品返回

                        //对商品返回
                        if (MasterModel.range_flag == "I")
                        {
                            // For range "I", picked item numbers stay comma-separated. Items for
                            // which GetItemStatusN returns true are skipped, and so are items
                            // already present in gvList.
                            BDItemInfoBll ItemBll = new BDItemInfoBll();

                            if (arrStrSelects.Length > 0 && gvList.DtSource.Rows.Count > 0)
                            {
                                //最后一行空数据,删除
                                if (SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                                {
                                    gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                                }
                            }

                            foreach (string strItemNo in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strItemNo) && !ItemBll.GetItemStatusN(strItemNo))
                                {
                                    DataRow[] drsRrand = gvList.DtSource.Select(" item_no = '" + strItemNo.Trim() + "'");
                                    if (drsRrand.Length <= 0)
                                    {
                                        DataRow drNew = gvList.DtSource.NewRow();
                                        drNew["item_no"] = strItemNo;

                                        /***以门店为单位*/
                                        string strOneBranchNo = txtBranchList.Text.Split('|')[0];

                                        DataRow drItem = ItemBll.GetItemInfoForPromote(strItemNo, strOneBranchNo);
                                        if (drItem != null)
                                        {
                                            drNew["item_name"] = drItem["item_name"];
                                            drNew["item_subno"] = drItem["item_subno"];
                                            // sale_price, in_price and vip_price are stored as
                                            // strings in GVar.PriceFormat. Here the lookup's price
                                            // column fills in_price.
                                            drNew["sale_price"] = Convert.ToDecimal(drItem["sale_price"]).ToString(GVar.PriceFormat);
                                            drNew["in_price"] = Convert.ToDecimal(drItem["price"]).ToString(GVar.PriceFormat);
                                            drNew["vip_price"] = Convert.ToDecimal(drItem["vip_price"]).ToString(GVar.PriceFormat);
                                        }

                                        // This list of numbered rules leaves out FK, so FK item
                                        // rows get no row_id here. The increment-and-store counter
                                        // works as in the brand path.
                                        if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FO" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP" || MasterModel.rule_no == "FD")
                                        {
                                            string strisNum = hidtxtSelectsRowID.Text;
                                            int iSelectRowID = 0;
                                            if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                            {
                                                iSelectRowID = Get_gvlistCol() + 1;
                                            }
                                            else
                                            {
                                                iSelectRowID = SIString.TryInt(strisNum) + 1;
                                            }
                                            hidtxtSelectsRowID.Text = iSelectRowID.ToString();

                                            drNew["row_id"] = iSelectRowID;
                                        }
                                        SetColNumber(drNew);
                                        gvList.DtSource.Rows.Add(drNew);
                                    }
                                }
                            }

                            // Blank item_no rows are removed with a restarting scan. The table is
                            // then padded to gvList.PageSize before it is reassigned.
                            DataTable dtTB = gvList.DtSource;
                            for (int i = 0; i < dtTB.Rows.Count; i++)
                            {
                                if (dtTB.Rows[i]["item_no"].ToString().Trim() == "")
                                {
                                    dtTB.Rows.RemoveAt(i);
                                    i = -1;
                                }
                            }
                            int iseCount = dtTB.Rows.Count;

                            for (int i = 0; i < gvList.PageSize - iseCount; i++)
                            {
                                dtTB.Rows.Add(dtTB.NewRow());
                            }

                            gvList.DtSource = dtTB;
                        }
                        #endregion
                        // hidSelectBrandOrCls "1" means the picks are brands for an existing class
                        // row. They go to gvBrand, and gvList is not rebound in this case.
                        // Otherwise gvList is rebound here for whichever of the brand, class or
                        // item paths ran above.
                        if ((hidSelectBrandOrCls.Text == "1"))
                        {
                            #region 指定品牌内类别
                            if (gvList.DtSource == null)
                            {
                                Alert("请先添加明细类别信息！", this.Page);
                                return;
                            }
                            if (gvList.DtSource.Rows.Count < 1)
                            {
                                Alert("请先添加明细类别信息！", this.Page);
                                return;
                            }

                            // Only range "W" insists on an explicit class row selection. Other
                            // flags fall back to the position from Get_gvlistCol().
                            if (SIString.TryStr(hidtxtSelectsGvlistRowID.Text).Trim() == string.Empty && MasterModel.range_flag == "W")
                            {
                                Alert("请先选择一行类别行信息！", this.Page);
                                return;
                            }

                            arrStrSelects = strSelects.Split('|');

                            //品牌
                            BDItemBrandBll BrandBll = new BDItemBrandBll();

                            // Blank rows are removed from the end of gvBrand backwards until the
                            // first filled row. For example, [B01, "", ""] becomes [B01]. Blank
                            // rows in the middle are kept.
                            if (arrStrSelects.Length > 0 && gvBrand.DtSource.Rows.Count > 0)
                            {
                                int i = gvBrand.DtSource.Rows.Count - 1;
                                //最后一行空数据,删除
                                for (; i >= 0; i--)
                                {
                                    if (SIString.TryStr(gvBrand.DtSource.Rows[i]["brand_no"]).Trim() == string.Empty)
                                    {
                                        gvBrand.DtSource.Rows.RemoveAt(i);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            foreach (string strBrandNo in arrStrSelects)
                            {
                                if (!string.IsNullOrEmpty(strBrandNo))
                                {
                                    DataRow[] drsRrand = gvBrand.DtSource.Select(" brand_no = '" + strBrandNo.Trim() + "'");
                                    if (drsRrand.Length <= 0)
                                    {
                                        DataRow drNew = gvBrand.DtSource.NewRow();

                                        drNew["brand_no"] = strBrandNo;
                                        drNew["brand_name"] = BrandBll.getBrandName(strBrandNo);

                                        // The brand is linked to a class row in two steps. First
                                        // the 1-based position comes from
                                        // hidtxtSelectsGvlistRowID, or from Get_gvlistCol() when
                                        // that is empty, and 0 becomes 1. Then that gvList row's
                                        // row_id is copied. For example, position 3 with row_id 12
                                        // gives the new brand row_id 12. The position must fall
                                        // within gvList's rows.
                                        string strisNum = hidtxtSelectsGvlistRowID.Text;
                                        int iSelectRowID = 0;
                                        if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                        {
                                            iSelectRowID = Get_gvlistCol();  
                                        }
                                        else
                                        {
                                            iSelectRowID = SIString.TryInt(strisNum);
                                        }

                                        if (iSelectRowID == 0) iSelectRowID = 1;

                                        iSelectRowID = SIString.TryInt(gvList.DtSource.Rows[iSelectRowID - 1]["row_id"]);



                                        drNew["row_id"] = iSelectRowID;
                                        SetColNumber(drNew);

                                        gvBrand.DtSource.Rows.Add(drNew);
                                    }
                                }
                            }

                            // Exactly one blank row is appended after the merge. It replaces the
                            // trailing placeholders removed earlier, so gvBrand ends with a single
                            // blank entry line.
                            if (arrStrSelects.Length > 0 && gvBrand.DtSource.Rows.Count > 0)
                            {
                                gvBrand.DtSource.Rows.Add(gvBrand.DtSource.NewRow());
                            }
                            gvBrand.DataTableBing();
                            #endregion
                        }
                        else
                        {
                            // The brand, class and item paths assigned DtSource but did not
                            // rebind. This call makes their changes visible.
                            gvList.DataTableBing();
                        }
                    }

                    // After any area "2" merge, the detail is marked changed. The selector mode is
                    // reset to "0" so the next pick defaults to the class/item list.
                    // hidCurrentPage stays on "2".
                    IsDetailDataChange = true;
                    hidSelectBrandOrCls.Text = "0";
                    hidCurrentPage.Text = "2";
                }

                else if (hidCurrentPage.Text == "3")
                {
                    // Area "3" keeps its own class grid (gvPubCLS) and brand grid (gvPubBrand).
                    // hidSelectBrandOrCls "0" adds classes and "1" adds brands under a class row.
                    if (hidSelectBrandOrCls.Text == "0")
                    {
                        if (gvPubCLS.DtSource == null)
                            return;

                        arrStrSelects = strSelects.Split('|');

                        //类别
                        BDItemClsBll BllItemCls = new BDItemClsBll();

                        // Every blank cls_no row is removed, not only the last one. The scan
                        // restarts from the top after each removal.
                        if (arrStrSelects.Length > 0 && gvPubCLS.DtSource.Rows.Count > 0)
                        {
                            int iseCount = gvPubCLS.DtSource.Rows.Count;
                            for (int i = 0; i < gvPubCLS.DtSource.Rows.Count; i++)
                            {
                                //空数据行,删除
                                if (SIString.TryStr(gvPubCLS.DtSource.Rows[i]["cls_no"]).Trim() == string.Empty)
                                {
                                    gvPubCLS.DtSource.Rows.RemoveAt(i);
                                    i = -1;
                                }
                            }
                        }
                        foreach (string strClsNo in arrStrSelects)
                        {

                            if (!string.IsNullOrEmpty(strClsNo))
                            {
                                // Duplicate classes are skipped only for range "W" and "O". For
                                // other flags, the same class can be added again.
                                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                                {
                                    DataRow[] drsRrand = gvPubCLS.DtSource.Select(" cls_no = '" + strClsNo.Trim() + "'");
                                    if (drsRrand.Length > 0)
                                        continue;
                                }

                                DataRow drNew = gvPubCLS.DtSource.NewRow();

                                drNew["cls_no"] = strClsNo;
                                drNew["cls_name"] = BllItemCls.GetClsName(strClsNo);

                                if (MasterModel.range_flag == "W" || MasterModel.range_flag == "O")
                                {
                                    // For "W" and "O", each added class takes the next value of
                                    // the hidtxtSelectsRowID counter. An empty counter starts at
                                    // 1, so a fresh list numbers its classes 1, 2, 3. Other range
                                    // flags leave row_id unset.
                                    string strisNum = hidtxtSelectsRowID.Text;
                                    int iSelectRowID = 0;
                                    if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                    {
                                        iSelectRowID = 1;
                                    }
                                    else
                                    {
                                        iSelectRowID = SIString.TryInt(strisNum) + 1;
                                    }
                                    hidtxtSelectsRowID.Text = iSelectRowID.ToString();

                                    drNew["row_id"] = iSelectRowID;
                                }
                                SetColNumber(drNew);

                                gvPubCLS.DtSource.Rows.Add(drNew);
                            }
                        }

                        //行数不少于每页行数时，不补空行
                        if (gvPubCLS.DtSource.Rows.Count >= gvPubCLS.PageSize)
                        {

                        }
                        else
                        {
                            // Padding here is to a fixed 8 rows. It applies only while the row
                            // count is below gvPubCLS.PageSize. For example, 5 classes get 3 blank
                            // rows.
                            int iseCount = 8 - gvPubCLS.DtSource.Rows.Count;
                            for (int i = 0; i < iseCount; i++)
                            {
                                gvPubCLS.DtSource.Rows.Add(gvPubCLS.DtSource.NewRow());
                            }
                        }
                        gvPubCLS.DataTableBing();
                    }

                    else if (hidSelectBrandOrCls.Text == "1")
                    {
                        #region 指定品牌内类别
                        // Brands in area "3" hang off a gvPubCLS row, so that grid must hold rows.
                        // For range "W", a class row must also be selected.
                        if (gvPubCLS.DtSource == null)
                        {
                            Alert("请先添加类别信息！", this.Page);
                            return;
                        }

                        if (gvPubCLS.DtSource.Rows.Count < 1)
                        {
                            Alert("请先添加明细类别信息！", this.Page);
                            return;
                        }

                        if (SIString.TryStr(hidtxtSelectsGvlistRowID.Text).Trim() == string.Empty && MasterModel.range_flag == "W")
                        {
                            Alert("请先选择一行类别行信息！", this.Page);
                            return;
                        }

                        arrStrSelects = strSelects.Split('|');

                        //品牌
                        BDItemBrandBll BrandBll = new BDItemBrandBll();

                        // All blank brand rows are removed with a restarting scan before new
                        // brands are appended.
                        if (arrStrSelects.Length > 0 && gvPubBrand.DtSource.Rows.Count > 0)
                        {
                            int iseCount = gvPubBrand.DtSource.Rows.Count;
                            for (int i = 0; i < gvPubBrand.DtSource.Rows.Count; i++)
                            {
                                //空数据行,删除
                                if (SIString.TryStr(gvPubBrand.DtSource.Rows[i]["brand_no"]).Trim() == string.Empty)
                                {
                                    gvPubBrand.DtSource.Rows.RemoveAt(i);
                                    i = -1;
                                }

                            }

                        }

                        foreach (string strBrandNo in arrStrSelects)
                        {
                            if (!string.IsNullOrEmpty(strBrandNo))
                            {
                                DataRow[] drsRrand = gvPubBrand.DtSource.Select(" brand_no = '" + strBrandNo.Trim() + "'");
                                if (drsRrand.Length <= 0)
                                {
                                    DataRow drNew = gvPubBrand.DtSource.NewRow();

                                    drNew["brand_no"] = strBrandNo;
                                    drNew["brand_name"] = BrandBll.getBrandName(strBrandNo);

                                    // The link to a class works as in area "2", but against
                                    // gvPubCLS. The position comes from hidtxtSelectsGvlistRowID,
                                    // or from Get_gvPubCLSCol() when that is empty, and 0 becomes
                                    // 1. The brand then copies that class row's row_id.
                                    string strisNum = hidtxtSelectsGvlistRowID.Text;
                                    int iSelectRowID = 0;
                                    if (string.IsNullOrEmpty(strisNum) || strisNum == "")
                                    {
                                        iSelectRowID = Get_gvPubCLSCol();
                                    }
                                    else
                                    {
                                        iSelectRowID = SIString.TryInt(strisNum);
                                    }
                                    if (iSelectRowID == 0) iSelectRowID = 1;

                                    iSelectRowID = SIString.TryInt(gvPubCLS.DtSource.Rows[iSelectRowID - 1]["row_id"]);


                                    drNew["row_id"] = iSelectRowID;
                                    SetColNumber(drNew);

                                    gvPubBrand.DtSource.Rows.Add(drNew);
                                }
                            }
                        }

                        //行数不少于每页行数时，不补空行
                        if (gvPubBrand.DtSource.Rows.Count >= gvPubBrand.PageSize)
                        {

                        }
                        else
                        {
                            // While below gvPubBrand.PageSize, the grid is padded with blank rows
                            // up to 8. The grid is rebound in every case.
                            int iseCount = 8 - gvPubBrand.DtSource.Rows.Count;
                            for (int i = 0; i < iseCount; i++)
                            {
                                gvPubBrand.DtSource.Rows.Add(gvPubBrand.DtSource.NewRow());
                            }
                        }
                        gvPubBrand.DataTableBing();
                        #endregion
                    }
                }
                #region 赠券明细商品
                else if (hidCurrentPage.Text == "4")
                {
                    //商品
                    BDItemInfoBll ItemBll = new BDItemInfoBll();

                    // Area "4" merges comma-separated item numbers into GridMItemList. One
                    // trailing blank row is dropped first. Items already listed, or for which
                    // GetItemStatusN returns true, are skipped.
                    if (arrStrSelects.Length > 0 && GridMItemList.DtSource.Rows.Count > 0)
                    {
                        //最后一行空数据,删除
                        if (SIString.TryStr(GridMItemList.DtSource.Rows[GridMItemList.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                        {
                            GridMItemList.DtSource.Rows.RemoveAt(GridMItemList.DtSource.Rows.Count - 1);
                        }
                    }

                    foreach (string strMItemNO in arrStrSelects)
                    {
                        if (!string.IsNullOrEmpty(strMItemNO) && !ItemBll.GetItemStatusN(strMItemNO))
                        {
                            DataRow[] drsRrand = GridMItemList.DtSource.Select(" item_no = '" + strMItemNO.Trim() + "'");
                            if (drsRrand.Length <= 0)
                            {
                                DataRow drNew = GridMItemList.DtSource.NewRow();
                                drNew["item_no"] = strMItemNO;

                                /***以门店为单位*/
                                string strOneBranchNo = txtBranchList.Text.Split('|')[0];

                                DataRow drItem = ItemBll.GetItemInfoForPromote(strMItemNO, strOneBranchNo);
                                if (drItem != null)
                                {
                                    drNew["item_name"] = drItem["item_name"];
                                    drNew["sale_price"] = Convert.ToDecimal(drItem["sale_price"]).ToString(GVar.PriceFormat);
                                    drNew["item_picture"] = Convert.ToDecimal(drItem["price"]).ToString(GVar.PriceFormat);
                                }
                                SetColNumber(drNew);

                                GridMItemList.DtSource.Rows.Add(drNew);
                            }
                        }
                    }

                    // Blank item_no rows are removed with a restarting scan. Padding then targets
                    // gvList.PageSize, not this grid's own page size.
                    DataTable dtTB = GridMItemList.DtSource;
                    for (int i = 0; i < dtTB.Rows.Count; i++)
                    {
                        if (dtTB.Rows[i]["item_no"].ToString().Trim() == "")
                        {
                            dtTB.Rows.RemoveAt(i);
                            i = -1;
                        }
                    }
                    int iseCount = dtTB.Rows.Count;

                    for (int i = 0; i < gvList.PageSize - iseCount; i++)
                    {
                        dtTB.Rows.Add(dtTB.NewRow());
                    }

                    GridMItemList.DtSource = dtTB;
                    GridMItemList.DataTableBing();
                }
                #endregion
                else if (hidCurrentPage.Text == "5")
                {
                    #region 对商品返回

                    // Area "5" fills GridExcludeItem. It is reachable even without
                    // IsRightToUpdate.
                    BDItemInfoBll ItemBll = new BDItemInfoBll();

                    // One trailing blank row is dropped before the picked item numbers are merged.
                    if (arrStrSelects.Length > 0 && GridExcludeItem.DtSource.Rows.Count > 0)
                    {
                        //最后一行空数据,删除
                        if (SIString.TryStr(GridExcludeItem.DtSource.Rows[GridExcludeItem.DtSource.Rows.Count - 1]["item_no"]).Trim() == string.Empty)
                        {
                            GridExcludeItem.DtSource.Rows.RemoveAt(GridExcludeItem.DtSource.Rows.Count - 1);
                        }
                    }

                    foreach (string strItemNo in arrStrSelects)
                    {
                        // Each code, blank or not, is checked only for an existing item_no row;
                        // GetItemStatusN is not consulted here. Rows that end up with a blank
                        // item_no are removed by the cleanup that follows.
                        DataRow[] drsRrand = GridExcludeItem.DtSource.Select(" item_no = '" + strItemNo.Trim() + "'");
                        if (drsRrand.Length <= 0)
                        {
                            DataRow drNew = GridExcludeItem.DtSource.NewRow();
                            drNew["item_no"] = strItemNo;

                            // This lookup passes no store, unlike the other paths. Its values are
                            // copied as returned, without GVar price formatting, and the lookup's
                            // price fills a column that is also named price.
                            DataRow drItem = ItemBll.GetItemInfoForPromote(strItemNo);
                            if (drItem != null)
                            {
                                drNew["item_name"] = drItem["item_name"];
                                drNew["item_subno"] = drItem["item_subno"];
                                drNew["sale_price"] = drItem["sale_price"];
                                drNew["price"] = drItem["price"];
                                drNew["vip_price"] = drItem["vip_price"];
                            }

                            GridExcludeItem.DtSource.Rows.Add(drNew);
                        }
                    }

                    // A restarting scan removes every blank item_no row. Padding then uses
                    // gvList.PageSize before the grid is rebound.
                    DataTable dtTB = GridExcludeItem.DtSource;
                    for (int i = 0; i < dtTB.Rows.Count; i++)
                    {
                        if (dtTB.Rows[i]["item_no"].ToString().Trim() == "")
                        {
                            dtTB.Rows.RemoveAt(i);
                            i = -1;
                        }
                    }
                    int iseCount = dtTB.Rows.Count;

                    for (int i = 0; i < gvList.PageSize - iseCount; i++)
                    {
                        dtTB.Rows.Add(dtTB.NewRow());
                    }

                    GridExcludeItem.DtSource = dtTB;
                    GridExcludeItem.DataTableBing();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The whole exception object is serialized to JSON for the Promotion log before it
                // is rethrown. So a failed submit both reaches the page's error handling and
                // leaves its details in the log.
                var strExJson = Newtonsoft.Json.JsonConvert.SerializeObject(ex);
                LogHelper.WriteLog("Promotion", strExJson);
                throw ex;
            }
            finally
            {
                // A line of 80 dashes separates one submit's log entries from the next.
                // "-".PadLeft(80, '-') pads the single dash to that width.
                LogHelper.WriteLog("Promotion", "hidbtnSelects_Click end");
                LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
            }
        }
        #endregion


    }
