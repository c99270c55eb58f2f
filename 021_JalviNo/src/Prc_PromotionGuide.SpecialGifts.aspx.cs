/*
 * Builds, for one promotion plan, the display tables of shipped items, gift certificates and
 * shipped certificates from the flat rule-detail rows that _detailBll.GetDetail returns, and tells
 * whether the plan carries a D1 rule. Each builder uses MasterModel.range_flag, and for items also
 * rule_no, to choose which detail rows to read and which rule_para prefix marks a key row. It then
 * pairs each key row (a barcode or certificate code) with a quantity row whose rule_para has the
 * same suffix under another prefix. A result row is added only when both the lookup of item or
 * certificate details and the quantity partner succeed. The builders read MasterModel, _detailBll
 * and, for items, the branch list text box, and they write begin, end and error entries to the
 * Promotion log, rethrowing any failure.
 */
using Aspose.Cells;
using Newtonsoft.Json;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControlNew;
using JalviNo.eShop.PosModel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.PromotionModel;
using EvmetorWxpayCore;
using EVMETOR.ISHOP4.ActiveWCFServer;
using JalviNo.CalteNo.Application.Core.Infrastructure;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Application.Core.Application;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Web.Helper;
using JalviNo.eShop.FrameWorkLib;
using JalviNo.CalteNo.Domain.Models;
using log4net;
using JalviNo.CalteNo.ServicesContracts;
using System.Transactions;
using EVMETOR.WebControl;

    /// <summary>
    /// 对促销信息的读写操作
    /// </summary>
    public partial class ProCode_Prc_PromotionGuide : BasePage
    {
        /// <summary>
        /// 获取出货商品数据
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        private DataTable GetSpecialSendData(string planNo)
        {
            // Holds one row per barcode rule whose item is found for the branch and whose R
            // quantity rule is found; columns added by name alone are string columns, so prices
            // and quantities are stored already formatted.
            DataTable resultTable = new DataTable();
            try
            {
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialSendData begin");
                BDItemInfoBll itemBll = new BDItemInfoBll();
                DataTable dtRuleDetail = null;
                string paraFlag = "";
                // The substring test accepts range_flag values such as A, C, B or I; with rule FI
                // or FN, only rule group row_id 1 is read and barcodes sit under the BC prefix.
                if ("A/C/B/I".IndexOf(this.MasterModel.range_flag) >= 0
                    && (this.MasterModel.rule_no == "FI" || this.MasterModel.rule_no == "FN"))
                {
                    paraFlag = "BC";
                    // Filtering the DataView on row_id='1' and calling ToTable gives a new table
                    // holding just that group, so the indexes used below refer to it.
                    dtRuleDetail = (new DataView(_detailBll.GetDetail(planNo), "row_id='1'", "", DataViewRowState.CurrentRows)).ToTable();
                }
                else if (this.MasterModel.range_flag == "W")
                {
                    paraFlag = "BC";
                    dtRuleDetail = (new DataView(_detailBll.GetDetail(planNo), "row_id='1'", "", DataViewRowState.CurrentRows)).ToTable();
                }
                else
                {
                    // Every other range flag reads all detail rows and expects barcodes under the
                    // BARCODE prefix.
                    paraFlag = "BARCODE";
                    dtRuleDetail = _detailBll.GetDetail(planNo);
                }
                resultTable.Columns.Add("item_no");
                resultTable.Columns.Add("item_name");
                resultTable.Columns.Add("sale_price");
                resultTable.Columns.Add("unit_no");
                resultTable.Columns.Add("in_price");
                resultTable.Columns.Add("qty");
                resultTable.Columns.Add("row_id");
                string sRulePara = string.Empty;
                string keystring = string.Empty;
                DataRow drNew = null;
                string sBarcode = string.Empty;
                int sRowCount = 0;
                // sRowCount follows the position of barRow in dtRuleDetail so the quantity search
                // below can begin at the current row rather than at the top.
                foreach (DataRow barRow in dtRuleDetail.Rows)
                {
                    sRulePara = EVMETOR.Common.SIString.TryStr(barRow["rule_para"]).Trim();
                    // Rows that are neither barcode rules nor R quantity rules are skipped; R rows
                    // pass this test but are only read by the inner search.
                    if (!sRulePara.StartsWith(paraFlag)
                        && !sRulePara.StartsWith("R"))
                    {
                        sRowCount++;
                        continue;
                    }
                    if (sRulePara.StartsWith(paraFlag))
                    {
                        drNew = resultTable.NewRow();
                        sBarcode = EVMETOR.Common.SIString.TryStr(barRow["rule_val"]).Trim();
                        // An empty barcode or an item not found for the branch drops the prepared
                        // row, so nothing is added for this rule.
                        if (sBarcode == string.Empty)
                        {
                            continue;
                        }
                        // Items are looked up in the first branch of the pipe-separated list, e.g.
                        // '001|002' gives '001'.
                        string branchNo = txtBranchList.Text.Split('|')[0];
                        DataRow dr = itemBll.GetItemInfoForPromote(sBarcode, branchNo);
                        if (dr == null)
                        {
                            continue;
                        }
                        drNew["item_no"] = sBarcode;
                        drNew["item_name"] = dr["item_name"];
                        drNew["unit_no"] = dr["unit_no"];
                        // in_price comes from the lookup's price column; both prices use the
                        // shared price format.
                        drNew["in_price"] = Convert.ToDecimal(dr["price"]).ToString(GVar.PriceFormat);
                        drNew["sale_price"] = Convert.ToDecimal(dr["sale_price"]).ToString(GVar.PriceFormat);
                        // Only single promotions (O) copy row_id from the detail row; the other
                        // cases derive it from the key once the quantity rule is found.
                        if (this.MasterModel.range_flag == "O")
                        {//单独促销
                            drNew["row_id"] = barRow["row_id"];
                        }
                        // keystring is the suffix shared by a barcode rule and its quantity rule,
                        // e.g. rule_para 'BCT3' gives 'T3', whose partner is 'RT3'; Replace
                        // removes every occurrence of the prefix, not only the leading one.
                        keystring = sRulePara.Replace(paraFlag, string.Empty);
                        // The search starts at the current index, so the R partner must come at or
                        // after its barcode rule in table order; if none matches, drNew is never
                        // added.
                        for (int jj = sRowCount; jj < dtRuleDetail.Rows.Count; jj++)
                        {
                            sRulePara = EVMETOR.Common.SIString.TryStr(dtRuleDetail.Rows[jj]["rule_para"]).Trim();
                            if (sRulePara == "R" + keystring)
                            {
                                drNew["qty"] = EVMETOR.Common.SIString.TryDec(dtRuleDetail.Rows[jj]["rule_val"]).ToString(GVar.NumberFormat);
                                if ("A/C/B/I".IndexOf(this.MasterModel.range_flag) >= 0
                                    && (this.MasterModel.rule_no == "FI" || this.MasterModel.rule_no == "FN"))
                                {
                                    // Two consecutive T numbers share one row_id through integer
                                    // division: T1 and T2 give 1, T3 and T4 give 2. keystring must
                                    // contain a T, otherwise index [1] throws and the error is
                                    // logged and rethrown.
                                    drNew["row_id"] = ((EVMETOR.Common.SIString.TryInt(keystring.Split('T')[1]) + 1) / 2).ToString();
                                }
                                else if (this.MasterModel.range_flag == "W") //组合促销
                                {
                                    // In combination promotions, rules FN and FO pair T numbers
                                    // the same way; other rules keep the text after T as it is,
                                    // e.g. 'T3' gives row_id '3'.
                                    if (this.MasterModel.rule_no == "FN" || this.MasterModel.rule_no == "FO")
                                    {//会员交款促销,会员额外加价
                                        drNew["row_id"] = ((EVMETOR.Common.SIString.TryInt(keystring.Split('T')[1]) + 1) / 2).ToString();
                                    }
                                    else
                                    {
                                        drNew["row_id"] = keystring.Split('T')[1].ToString();
                                    }
                                }
                                resultTable.Rows.Add(drNew);
                                // Only the first matching R rule supplies the quantity; the search
                                // then stops.
                                keystring = string.Empty;
                                break;
                            }
                        }
                    }
                    sRowCount++;
                }
            }
            catch (Exception ex)
            {
                // The exception is serialised to JSON for the Promotion log before it is rethrown
                // to the caller.
                string strResult = JsonConvert.SerializeObject(ex);
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", strResult);
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, closing each call's log block with an end marker
                // and a line of 80 dashes.
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialSendData end");
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
            }
            return resultTable;
        }

        /// <summary>
        /// 获取礼券数据
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        private DataTable GetSpecialGiftCertData(string planNo)
        {
            // Holds one row per gift certificate rule (R prefix) whose code resolves to a
            // certificate and which has an N quantity rule with the same suffix.
            DataTable resultTable = new DataTable();
            try
            {
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialGiftCertData begin");
                RMGiftCertificateBll pgiftBll = new RMGiftCertificateBll();
                DataTable dtRuleDetail = null;
                string paraFlag = "";
                // Both branches use the R prefix; combination promotions (W) only read rule group
                // row_id 1, other flags read every row.
                if (this.MasterModel.range_flag == "W")
                {
                    paraFlag = "R";//促销礼券
                    dtRuleDetail = (new DataView(_detailBll.GetDetail(planNo), "row_id='1'", "", DataViewRowState.CurrentRows)).ToTable();
                }
                else
                {
                    paraFlag = "R";
                    dtRuleDetail = _detailBll.GetDetail(planNo);
                }
                resultTable.Columns.Add("cert_code");
                resultTable.Columns.Add("memo");
                resultTable.Columns.Add("cert_amt");
                resultTable.Columns.Add("qty");
                resultTable.Columns.Add("row_id");
                string sRulePara = string.Empty;
                string keystring = string.Empty;
                DataRow drNew = null;
                string sBarcode = string.Empty;
                int sRowCount = 0;
                foreach (DataRow barRow in dtRuleDetail.Rows)
                {
                    sRulePara = EVMETOR.Common.SIString.TryStr(barRow["rule_para"]).Trim();
                    // N rows pass this filter but are only consumed by the searches below.
                    if (!sRulePara.StartsWith(paraFlag)
                        && !sRulePara.StartsWith("N"))
                    {
                        sRowCount++;
                        continue;
                    }
                    if (sRulePara.StartsWith(paraFlag))
                    {
                        drNew = resultTable.NewRow();
                        sBarcode = EVMETOR.Common.SIString.TryStr(barRow["rule_val"]).Trim();
                        if (sBarcode == string.Empty)
                        {
                            continue;
                        }
                        // Certificates are looked up by code alone, without a branch; the amount
                        // comes from the lookup's cert_amt column in the amount format.
                        DataRow dr = pgiftBll.GetPGiftCertForPromote(sBarcode);
                        if (dr == null)
                        {
                            continue;
                        }
                        drNew["cert_code"] = sBarcode;
                        drNew["memo"] = dr["memo"];
                        drNew["cert_amt"] = Convert.ToDecimal(dr["cert_amt"]).ToString(GVar.AmountFormat);
                        if (this.MasterModel.range_flag == "O")
                        {//单独促销
                            drNew["row_id"] = barRow["row_id"];
                        }
                        // e.g. rule_para 'R12' gives keystring '12', whose quantity rule is 'N12'.
                        keystring = sRulePara.Replace(paraFlag, string.Empty);
                        // Quantities are paired only for W and O; with any other range flag no
                        // certificate row is added.
                        if (this.MasterModel.range_flag == "W")
                        {
                            // Unlike the item builder, this search scans the whole table from row
                            // 0, so the N rule may come before or after its R rule.
                            for (int jj = 0; jj < dtRuleDetail.Rows.Count; jj++)
                            {
                                sRulePara = EVMETOR.Common.SIString.TryStr(dtRuleDetail.Rows[jj]["rule_para"]).Trim();
                                if (sRulePara == "N" + keystring)
                                {
                                    drNew["qty"] = EVMETOR.Common.SIString.TryDec(dtRuleDetail.Rows[jj]["rule_val"]).ToString(GVar.NumberFormat);
                                    if (this.MasterModel.range_flag == "W")
                                    {
                                        // row_id is the last character of the suffix, e.g. '12'
                                        // gives '2'; an empty suffix makes Substring throw, which
                                        // is logged and rethrown.
                                        drNew["row_id"] = keystring.Substring(keystring.Length - 1, 1);
                                    }
                                    resultTable.Rows.Add(drNew);
                                    keystring = string.Empty;
                                    break;
                                }
                            }
                        }
                        // For single promotions the N rule must also share the R rule's row_id, so
                        // equal suffixes in different rule groups stay apart.
                        if (this.MasterModel.range_flag == "O")
                        {
                            for (int jj = 0; jj < dtRuleDetail.Rows.Count; jj++)
                            {
                                sRulePara = EVMETOR.Common.SIString.TryStr(dtRuleDetail.Rows[jj]["rule_para"]).Trim();
                                if (sRulePara == "N" + keystring
                                    && EVMETOR.Common.SIString.TryStr(drNew["row_id"]).Trim() == EVMETOR.Common.SIString.TryStr(dtRuleDetail.Rows[jj]["row_id"]).Trim())
                                {
                                    drNew["qty"] = EVMETOR.Common.SIString.TryDec(dtRuleDetail.Rows[jj]["rule_val"]).ToString(GVar.NumberFormat);
                                    if (this.MasterModel.range_flag == "W")
                                    {
                                        drNew["row_id"] = keystring.Substring(keystring.Length - 1, 1);
                                    }
                                    resultTable.Rows.Add(drNew);
                                    keystring = string.Empty;
                                    break;
                                }
                            }
                        } 
                    }
                    sRowCount++;
                }
            }
            catch (Exception ex)
            {
                string strResult = JsonConvert.SerializeObject(ex);
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", strResult);
                throw ex;
            }
            finally
            {
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialGiftCertData end");
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
            }
            return resultTable;
        }

        /// <summary>
        /// 获取出货礼券数据
        /// </summary>
        /// <param name="planNo"></param>
        /// <returns></returns>
        private DataTable GetSpecialSendCertData(string planNo)
        {
            // Uses the same pairing as the item builder for shipped certificates: R rules carry
            // the certificate code and N rules with the same suffix carry the quantity.
            DataTable resultTable = new DataTable();
            try
            {
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialSendCertData begin");
                RMGiftCertificateBll pgiftBll = new RMGiftCertificateBll();
                DataTable dtRuleDetail = null;
                string paraFlag = "";
                // Combination promotions read only rule group row_id 1; every other flag reads all
                // rows.
                if (this.MasterModel.range_flag == "W")//组合促销
                {
                    dtRuleDetail = (new DataView(_detailBll.GetDetail(planNo), "row_id='1'", "", DataViewRowState.CurrentRows)).ToTable();
                }
                else
                {
                    dtRuleDetail = _detailBll.GetDetail(planNo);
                }
                resultTable.Columns.Add("cert_code");
                resultTable.Columns.Add("memo");
                resultTable.Columns.Add("cert_amt");
                resultTable.Columns.Add("qty");
                resultTable.Columns.Add("row_id");
                string sRulePara = string.Empty;
                string keystring = string.Empty;
                DataRow drNew = null;
                string sBarcode = string.Empty;
                int sRowCount = 0;
                // With the prefix set to R, both filter tests below are the same test: any row not
                // starting with R, N rows included, is skipped but still counted, which keeps
                // sRowCount in step.
                paraFlag = "R";
                foreach (DataRow barRow in dtRuleDetail.Rows)
                {
                    sRulePara = EVMETOR.Common.SIString.TryStr(barRow["rule_para"]).Trim();
                    if (!sRulePara.StartsWith(paraFlag)
                        && !sRulePara.StartsWith("R"))
                    {
                        sRowCount++;
                        continue;
                    }
                    if (sRulePara.StartsWith(paraFlag))
                    {
                        drNew = resultTable.NewRow();
                        sBarcode = EVMETOR.Common.SIString.TryStr(barRow["rule_val"]).Trim();
                        if (sBarcode == string.Empty)
                        {
                            continue;
                        }
                        DataRow dr = pgiftBll.GetPGiftCertForPromote(sBarcode);
                        if (dr == null)
                        {
                            continue;
                        }
                        drNew["cert_code"] = sBarcode;
                        drNew["memo"] = dr["memo"];
                        // Here the amount comes from the lookup's price column, not cert_amt as in
                        // GetSpecialGiftCertData, formatted as an amount.
                        drNew["cert_amt"] = Convert.ToDecimal(dr["price"]).ToString(GVar.AmountFormat);
                        if (this.MasterModel.range_flag == "O")
                        {//单独促销
                            drNew["row_id"] = barRow["row_id"];
                        }
                        keystring = sRulePara.Replace(paraFlag, string.Empty);
                        // The forward search from the current index means the N partner must
                        // follow its R rule in table order; without one, no row is added.
                        for (int jj = sRowCount; jj < dtRuleDetail.Rows.Count; jj++)
                        {
                            sRulePara = EVMETOR.Common.SIString.TryStr(dtRuleDetail.Rows[jj]["rule_para"]).Trim();
                            if (sRulePara == "N" + keystring)
                            {
                                drNew["qty"] = EVMETOR.Common.SIString.TryDec(dtRuleDetail.Rows[jj]["rule_val"]).ToString(GVar.NumberFormat);
                                if (this.MasterModel.range_flag == "W") //组合促销
                                {
                                    // T numbers pair into one row_id, e.g. 'T3' or 'T4' gives 2;
                                    // for flags other than W and O, row_id stays empty.
                                    drNew["row_id"] = ((EVMETOR.Common.SIString.TryInt(keystring.Split('T')[1]) + 1) / 2).ToString();
                                }
                                resultTable.Rows.Add(drNew);
                                keystring = string.Empty;
                                break;
                            }
                        }
                    }
                    sRowCount++;
                }
            }
            catch (Exception ex)
            {
                // Logs the serialised exception and rethrows it, as the other builders do.
                string strResult = JsonConvert.SerializeObject(ex);
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", strResult);
                throw ex;
            }
            finally
            {
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "GetSpecialSendCertData end");
                EVMETOR.Common.Common.LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
            }
            return resultTable;
        }

        /// <summary>
        /// 特殊处理是否重复购买,不显示在页面输入框里
        /// </summary>
        /// <returns></returns>
        private bool IsDoubleSend(string planNo)
        {
            // Reads every detail row of the plan, whatever the range flag or rule group.
            DataTable dtRuleDetail = _detailBll.GetDetail(planNo);
            // True when any rule_para equals D1 after trimming; the comparison is exact, so 'D10'
            // or 'd1' do not count. Field<string> gives null for DBNull, which Trim cannot take,
            // so every rule_para is expected to hold a value.
            var detailItems = dtRuleDetail.AsEnumerable()
                        .Where(item => item.Field<string>("rule_para").Trim() == "D1");
            return detailItems.Any();
        }
    }
