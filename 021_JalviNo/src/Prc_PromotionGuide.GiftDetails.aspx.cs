/*
 * Builds and edits the DataTables behind a promotion page's rule grid and its gift grids. Rule
 * rows fetched through _detailBll for a plan carry rule_para keys such as T1, R1, L1, N1 or
 * BARCODE1, with the value in rule_val, and GetWOGvListInfo and the Get…SpecialGvListInfo methods
 * pair those keys into one grid row per tier, choosing columns by the rule code. GetGvlistRowID
 * maps the selected gvList position to its row_id, which the GetDetail…Data methods use to filter
 * certificate, item and brand rows into the editing grids gvGiftCert, gvSend and gvBrand.
 * SetDetail…Data copy an editing grid back into its …Other grid, replacing rows with the same
 * row_id, and DelDetail… remove them, so each …Other grid holds the details of every list row
 * keyed by row_id. Several methods log begin and end markers under "Promotion", and they log and
 * rethrow any exception.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using JalviNo.CalteNo.Common.UI;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.MODEL;
using System.Web.UI.WebControls;
using EvmetorWxpayCore.CODE.SERVICES;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 打开页面（满量优惠）
    /// </summary>
    public DataTable GetWOGvListInfo(string planNo, string ruleNo, string rangeFlag)
    {
        DataTable dt = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "GetWOGvListInfo begin");
            // Fetches the plan's rule rows and keeps the T and R keys. In a DataTable filter AND
            // binds tighter than OR, so this keeps every T row whatever its row_id, and only those
            // R rows whose row_id is '1'.
            DataRow[] drs = _detailBll.GetWOGvListInfo(planNo).Select("(rule_para like 'T%') or (rule_para like 'R%') and row_id='1' ", "");
            dt.Columns.Add(new DataColumn("row_id"));
            // Rule codes are matched by substring: IndexOf finds ruleNo anywhere in the list, so
            // "FS", "FR" and "FM" all take this branch, as does an empty ruleNo, for which IndexOf
            // returns 0; a null ruleNo throws. The same tests pick the cell assignments in the
            // loop below, so the two chains must stay in step.
            if ("FS/FR/FM".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_amt"));
                dt.Columns.Add(new DataColumn("send_amt"));
            }
            else if ("FI".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_amt"));
                dt.Columns.Add(new DataColumn("add_amt"));
                dt.Columns.Add(new DataColumn("Limit_qty"));//FC/FP最大允许数量
                dt.Columns.Add(new DataColumn("Limit_amt"));//FC/FP单张优惠限额
            }
            else if ("FN".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("add_amt"));
                dt.Columns.Add(new DataColumn("Limit_qty"));//FN/FP最大允许数量
                dt.Columns.Add(new DataColumn("Limit_amt"));//FN/FP单笔优惠限额
            }
            else if ("MS".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("pay_amt"));
            }
            else if ("MP".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("send_qty"));
            }
            else if ("FB".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("reduce_amt"));
            }
            else if ("DF".IndexOf(ruleNo) >= 0)
            {
                // DF gets a single value column. Its binding below reads only the R value, yet the
                // loop still needs the matching T key before it adds a row.
                dt.Columns.Add(new DataColumn("discount"));
            }
            else if ("FU".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("reduce_amt"));
            }
            // Tiers are numbered from 1, and tier i is read from keys T{i} and R{i}. With rows T1,
            // R1, T2 and R2 the loop adds two rows and stops at i = 3 because T3 is missing.
            int i = 1;
            while (true)
            {
                string key1 = "T" + i.ToString();
                string sentence1 = "";
                string key2 = "R" + i.ToString();
                string sentence2 = "";

                bool isExist1 = false;
                bool isExist2 = false;

                #region 查找待绑定数据
                // Linear scan of the selected rows. rule_para is trimmed before the comparison,
                // and if a key repeats, the first match wins.
                foreach (DataRow row in drs)
                {
                    if (row["rule_para"].ToString().Trim() == key1)
                    {
                        isExist1 = true;
                        sentence1 = row["rule_val"].ToString();
                        break;
                    }
                }
                foreach (DataRow row in drs)
                {
                    if (row["rule_para"].ToString().Trim() == key2)
                    {
                        isExist2 = true;
                        sentence2 = row["rule_val"].ToString();
                        break;
                    }
                }
                #endregion

                // A tier needs both halves. The first gap ends the table, so keys after a gap
                // (T4/R4 with no T3) are never read.
                if (isExist1 == false || isExist2 == false)
                {
                    break;
                }

                #region 绑定
                DataRow dr = dt.NewRow();
                // Every tier row gets row_id 1, the same value the R filter above requires.
                dr["row_id"] = '1';
                if ("FS/FR/FM".IndexOf(ruleNo) >= 0)
                {
                    // For each rule code the T value goes to the threshold column and the R value
                    // to the reward column.
                    dr["full_amt"] = sentence1;
                    dr["send_amt"] = sentence2;
                }
                else if ("FI".IndexOf(ruleNo) >= 0)
                {
                    dr["full_amt"] = sentence1;
                    dr["add_amt"] = sentence2;
                }
                else if ("FN".IndexOf(ruleNo) >= 0)
                {
                    dr["full_qty"] = sentence1;
                    dr["add_amt"] = sentence2;
                }
                else if ("MS".IndexOf(ruleNo) >= 0)
                {
                    dr["full_qty"] = sentence1;
                    dr["pay_amt"] = sentence2;
                }
                else if ("MP".IndexOf(ruleNo) >= 0)
                {
                    dr["full_qty"] = sentence1;
                    dr["send_qty"] = sentence2;
                }
                else if ("FB".IndexOf(ruleNo) >= 0)
                {
                    dr["full_qty"] = sentence1;
                    dr["reduce_amt"] = sentence2;
                }
                else if ("DF".IndexOf(ruleNo) >= 0)
                {
                    dr["discount"] = sentence2;
                }
                else if ("FU".IndexOf(ruleNo) >= 0)
                {
                    dr["full_qty"] = sentence1;
                    dr["reduce_amt"] = sentence2;
                }
                dt.Rows.Add(dr);
                #endregion

                i++;
            }
        }
        catch (Exception ex)
        {
            // Serializes the whole exception to JSON for the Promotion log, then rethrows it to
            // the caller.
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            // Runs on success and on failure; the 80-dash line separates calls in the log.
            LogHelper.WriteLog("Promotion", "GetWOGvListInfo end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        return dt;
    }

    /// <summary>
    /// 打开特殊赠送页面（满返赠券）
    /// </summary>
    public DataTable GetFISpecialGvListInfo(string planNo, string ruleNo, string rangeFlag)
    {
        DataTable dt = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "GetFISpecialGvListInfo begin");
            // rowID walks the row_id groups of the rule rows, starting at 1; each pass of the
            // outer loop handles one group.
            int rowID = 1;
            dt.Columns.Add(new DataColumn("row_id"));
            // FI and FN/FO are tested with separate ifs rather than else-if. Because the matching
            // is by substring, FI reaches only the first test and FN or FO only the second.
            if ("FI".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_amt"));
                dt.Columns.Add(new DataColumn("add_amt"));
                dt.Columns.Add(new DataColumn("Limit_qty"));//FC/FP最大允许数量
                dt.Columns.Add(new DataColumn("Limit_amt"));//FC/FP单张优惠限额
            }
            if ("FN/FO".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("add_amt"));
                dt.Columns.Add(new DataColumn("Limit_qty"));//FN/FP最大允许数量
                dt.Columns.Add(new DataColumn("Limit_amt"));//FN/FP单笔优惠限额
            }
            DataRow[] drs; // read by the while condition below
            do
            {
                // The rule rows are fetched again on every pass and filtered to the T, R and L
                // keys of the current row_id. Here the parentheses group the ORs before the AND.
                drs = _detailBll.GetWOGvListInfo(planNo).Select("((rule_para like 'T%') or (rule_para like 'R%') or (rule_para like 'L%')) and row_id='" + rowID.ToString() + "' ", "");
                int i = 0;
                // drs does not change inside this loop, so the loop runs only when the group has
                // rows, and it ends only through the break below.
                while (drs.Length > 0)
                {
                    // Each tier takes two T keys and two L keys: for i = 0 they are T1, T2, L1 and
                    // L2; for i = 1 they are T3, T4, L3 and L4.
                    string key1 = "T" + (i * 2 + 1).ToString();
                    string sentence1 = "";
                    string key2 = "T" + (i * 2 + 2).ToString();
                    string sentence2 = "";
                    string key3 = "L" + (i * 2 + 1).ToString();
                    string sentence3 = "";
                    string key4 = "L" + (i * 2 + 2).ToString();
                    string sentence4 = "";

                    bool isExist1 = false;
                    bool isExist2 = false;

                    #region 查找待绑定数据
                    // The even T key must match rule_para exactly, and it supplies the threshold
                    // value.
                    foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim() == key2)
                        {
                            isExist1 = true;
                            sentence2 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    foreach (DataRow row in drs)
                    {
                        // The odd T key is compared only up to the first underscore, so a
                        // rule_para such as T1_x also matches T1.
                        if (row["rule_para"].ToString().Trim().Split('_')[0]== key1)
                        {
                            isExist2 = true;
                            sentence1 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    // The L keys are optional. When they are absent, the limit cells stay empty
                    // strings.
                    foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim() == key3)
                        {
                            sentence3 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim() == key4)
                        {
                            sentence4 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    #endregion

                    // The flags are crossed: isExist1 tracks the even key and isExist2 the odd
                    // one. A tier needs both keys.
                    if (isExist1 == false || isExist2 == false)
                    {
                        break;
                    }

                    #region 绑定
                    DataRow dr = dt.NewRow();
                    // Range flag W numbers rows by tier. FO uses i + 1 (1, 2, 3…), and other codes
                    // use the odd key number 2i + 1 (1, 3, 5…). Any other flag stamps the group's
                    // rowID.
                    if (rangeFlag == "W")
                    {
                        if (ruleNo == "FO")
                        {
                            dr["row_id"] = SIString.TryStr(i + 1);
                        }
                        else
                        {
                            dr["row_id"] = SIString.TryStr(i * 2 + 1);
                        }
                    }
                    else
                    {
                        dr["row_id"] = SIString.TryStr(rowID);
                    }
                    if ("FI".IndexOf(ruleNo) >= 0)
                    {
                        // The even T value is the threshold (full_amt) and the odd T value is the
                        // add-on amount, the reverse of the key order.
                        dr["full_amt"] = sentence2;
                        dr["add_amt"] = sentence1;
                        dr["Limit_qty"] = sentence3;
                        dr["Limit_amt"] = sentence4;
                    }
                    if ("FN/FO".IndexOf(ruleNo) >= 0)
                    {
                        dr["full_qty"] = sentence2;
                        dr["add_amt"] = sentence1;
                        dr["Limit_qty"] = sentence3;
                        dr["Limit_amt"] = sentence4;
                    }
                    dt.Rows.Add(dr);
                    #endregion

                    i++;
                }
                // For flag W the outer loop stops after its first pass, so only row_id 1 is read.
                // Otherwise it moves to the next row_id until one returns no rows: with groups 1
                // and 2 present and group 3 empty there are three passes.
                rowID++;
            } while (rangeFlag != "W" && drs.Length > 0);
        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetFISpecialGvListInfo end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        return dt;
    }

    /// <summary>
    /// 打开特殊赠送页面（买卡赠券撤尾换卡赠券）
    /// </summary>
    public DataTable GetFTFHSpecialGvListInfo(string planNo, string ruleNo, string rangeFlag)
    {
        DataTable dt = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "GetFTFHSpecialGvListInfo begin");
            int rowID = 1;
            dt.Columns.Add(new DataColumn("row_id"));
            // FT and FH store the threshold as an amount and FD as a quantity. Any other code
            // leaves only the row_id column.
            if ("FT/FH".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_amt"));
            }
            else if ("FD".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
            }
            DataRow[] drs; // read by the while condition below
            do
            {
                // Only the T keys of the current row_id group are read, and the source is queried
                // again on each pass.
                drs = _detailBll.GetWOGvListInfo(planNo).Select("(rule_para like 'T%')  and row_id='" + rowID.ToString() + "' ", "");
                int i = 1;
                while (drs.Length > 0)
                {
                    // One value per tier: T1, T2, … are matched on the part of rule_para before
                    // the first underscore, up to the first missing number.
                    string key1 = "T" + i;
                    string sentence1 = "";

                    bool isExist1 = false;

                    #region 查找待绑定数据
                    foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim().Split('_')[0] == key1)
                        {
                            isExist1 = true;
                            sentence1 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    #endregion

                    if (isExist1 == false)
                    {
                        break;
                    }

                    #region 绑定
                    DataRow dr = dt.NewRow();
                    // With flag W the row is numbered by its tier index; otherwise it is numbered
                    // by the group's row_id.
                    if (rangeFlag == "W")
                    {
                        dr["row_id"] = SIString.TryStr(i);
                    }
                    else
                    {
                        dr["row_id"] = SIString.TryStr(rowID);
                    }
                    if ("FT/FH".IndexOf(ruleNo) >= 0)
                    {
                        dr["full_amt"] = sentence1;
                    }
                    else if ("FD".IndexOf(ruleNo) >= 0)
                    {
                        dr["full_qty"] = sentence1;
                    }
                    dt.Rows.Add(dr);
                    #endregion

                    i++;
                }
                // Same stopping rule as the other special lists: one pass for W, otherwise passes
                // until a row_id group is empty.
                rowID++;
            } while (rangeFlag != "W" && drs.Length > 0);
        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetFTFHSpecialGvListInfo end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        return dt;
    }

    /// <summary>
    /// 打开特殊赠送页面（买券送商品）（买商品送商品）
    /// </summary>
    public DataTable GetFGSpecialGvListInfo(string planNo, string ruleNo, string rangeFlag)
    {
        DataTable dt = new DataTable();
        try
        {
            LogHelper.WriteLog("Promotion", "GetFGSpecialGvListInfo begin");
            int rowID = 1;
            dt.Columns.Add(new DataColumn("row_id"));
            // Because IndexOf matches substrings, either test also accepts "F", "G" or an empty
            // code.
            if ("FG".IndexOf(ruleNo) >= 0 || "FF".IndexOf(ruleNo) >= 0)
            {
                dt.Columns.Add(new DataColumn("full_qty"));
                dt.Columns.Add(new DataColumn("Limit_qty"));
                dt.Columns.Add(new DataColumn("Limit_amt"));
               
            }
            
            DataRow[] drs; // read by the while condition below
            do
            {
                // Selects the T, R and L keys of the current row_id group; the rule rows are
                // fetched again on each pass.
                drs = _detailBll.GetWOGvListInfo(planNo).Select("((rule_para like 'T%') or (rule_para like 'R%') or (rule_para like 'L%')) and row_id='" + rowID.ToString() + "' ", "");
                // i numbers the T key from 1, and j = i − 1 picks the L pair. Tier 1 reads T1, L1
                // and L2; tier 2 reads T2, L3 and L4.
                int i = 1;
                int j = 0;
                while (drs.Length > 0)
                {
                    string key1 = "T" + i.ToString();
                    string sentence1 = "";
                    string key3 = "L" + (j * 2 + 1).ToString();
                    string sentence3 = "";
                    string key4 = "L" + (j * 2 + 2).ToString();
                    string sentence4 = "";
                    bool isExist1 = false;
                  

                    #region 查找待绑定数据
                    foreach (DataRow row in drs)
                    {
                        // Unlike the other special lists, the T key here must match rule_para
                        // exactly, with no underscore suffix allowed.
                        if (row["rule_para"].ToString().Trim() == key1)
                        {
                            isExist1 = true;
                            sentence1 = row["rule_val"].ToString();
                            break;
                        }
                    }
                   // The limit values are optional and default to empty strings.
                   foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim() == key3)
                        {
                            sentence3 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    foreach (DataRow row in drs)
                    {
                        if (row["rule_para"].ToString().Trim() == key4)
                        {
                            sentence4 = row["rule_val"].ToString();
                            break;
                        }
                    }
                    #endregion

                    // Only the T key decides whether a tier exists.
                    if (isExist1 == false )
                    {
                        break;
                    }

                    #region 绑定
                    DataRow dr = dt.NewRow();
                    // With flag W the row is numbered by its tier index; otherwise it is numbered
                    // by the group's row_id.
                    if (rangeFlag == "W")
                    {
                        dr["row_id"] = SIString.TryStr(i);
                    }
                    else
                    {
                        dr["row_id"] = SIString.TryStr(rowID);
                    }
                    if ("FG".IndexOf(ruleNo) >= 0 || "FF".IndexOf(ruleNo) >= 0)
                    {
                        // The T value is the quantity threshold, and the L pair supplies the limit
                        // quantity and the limit amount.
                        dr["full_qty"] = sentence1;
                        dr["Limit_qty"] = sentence3;
                        dr["Limit_amt"] = sentence4;
                    }
                    dt.Rows.Add(dr);
                    #endregion

                    i++;
                    j++;
                }
                rowID++;
            } while (rangeFlag != "W" && drs.Length > 0);
        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetFGSpecialGvListInfo end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }

        return dt;
    }

    /// <summary>
    /// 附条件赠送
    /// </summary>
    public DataTable GetDetailData(string planNo, string ruleNo, string rangeFlag)
    {
        // Loads the detail rows for the plan, rule and range as they are stored.
        DataTable dtSource = _detailBll.GetDetail(planNo, ruleNo, rangeFlag);
        // For range A with rule DD, an empty result gets one row prepared by SetColNumber, so the
        // grid always has a row to edit.
        if (rangeFlag == "A" && ruleNo == "DD")
        {
            if (dtSource.Rows.Count == 0)
            {
                dtSource.Rows.Add(SetColNumber(dtSource.NewRow()));
            }
        }
        return dtSource;
    }

    /// <summary>
    /// 赠送
    /// </summary>
    public DataTable GetGrDetailData(string planNo, string ruleNo, string rangeFlag)
    {
        // Returns the detail rows unchanged, without the placeholder row that GetDetailData adds.
        return _detailBll.GetDetail(planNo, ruleNo, rangeFlag);
    }

    /// <summary>
    /// 得到选中行中的赠送明细内容（赠送礼券）
    /// </summary>
    public DataTable GetDetailSendCertData(DataTable dtsend, int rowID)
    {
        // Clone copies only the schema of the certificate grid, so the result starts empty and
        // always has the grid's columns.
        DataTable dt = gvGiftCert.DtSource.Clone();
        int index = 0;
        index = gvList.GetColIndex("row_id");
        // If either the list grid or the source table is empty, nothing is selected and the empty
        // clone is returned.
        if (gvList.DtSource.Rows.Count > 0 && dtsend.Rows.Count > 0)
        {
            // rowID is the 1-based position in gvList. It becomes that row's row_id value, and 0
            // means there is no usable selection.
            index = SIString.TryInt(GetGvlistRowID(rowID));
            if (index == 0)
            {
                return dt;
            }
            // Rows with row_id 0 are shared by every list row and are returned along with the
            // selected row's own rows. For example, position 2 whose row_id is 3 yields the rows
            // with row_id 0 or 3.
            DataRow[] drs = dtsend.Select("(row_id = 0 or row_id = '" + index + "')");
            if (drs.Length > 0)
            {
                foreach (DataRow row in drs)
                {
                    // ImportRow copies each row into the clone, so the returned table is separate
                    // from dtsend.
                    dt.ImportRow(row);
                }
                return dt;
            }
        }
        return dt;
    }
    /// <summary>
    /// 得到选中行中的赠送明细内容（赠送商品）
    /// </summary>
    public DataTable GetDetailSendData(DataTable dtsend, int rowID)
    {
        // Same selection as GetDetailSendCertData, but the result is shaped like the gift item
        // grid gvSend.
        DataTable dt = gvSend.DtSource.Clone();
        int index = 0;
        index = gvList.GetColIndex("row_id");
        if (gvList.DtSource.Rows.Count > 0 && dtsend.Rows.Count > 0)
        {
            index = SIString.TryInt(GetGvlistRowID(rowID));
            if (index == 0)
            {
                return dt;
            }
            DataRow[] drs = dtsend.Select("(row_id = 0 or row_id = '" + index + "')");
            if (drs.Length > 0)
            {
                foreach (DataRow row in drs)
                {
                    dt.ImportRow(row);
                }
                return dt;
            }
        }
        return dt;
    }

    /// <summary>
    /// 得到选中行中的赠送明细内容
    /// </summary>
    public DataTable GetDetailBrandData(DataTable dtBrand, int rowID)
    {
        // Brand rows follow the same pattern without shared row_id 0 rows: only the rows of the
        // selected row_id are returned.
        DataTable dt = gvBrand.DtSource.Clone();
        int index = 0;
        index = gvBrand.GetColIndex("row_id");
        if (gvList.DtSource.Rows.Count > 0 && dtBrand.Rows.Count > 0)
        {
            index = SIString.TryInt(GetGvlistRowID(rowID));
            if (index == 0)
            {
                return dt;
            }
            DataRow[] drs = dtBrand.Select("( row_id = '" + index + "')");
            if (drs.Length > 0)
            {
                foreach (DataRow row in drs)
                {
                    dt.ImportRow(row);
                }
                return dt;
            }
        }
        return dt;
    }

    /// <summary>
    /// Maps a 1-based position in gvList to that row's row_id text. A zero or negative position, an
    /// empty list or an empty row_id each give "0", and a position past the last row throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string GetGvlistRowID(int rowID)
    {
        if (rowID <= 0)
        {
            return "0";
        }
        int index = 0;
        index = gvList.GetColIndex("row_id");
        string gvID = "0";
        if (gvList.DtSource.Rows.Count > 0)
        {

            // rowID - 1 converts the 1-based position to the table index, so position 1 reads
            // Rows[0].
            gvID = gvList.DtSource.Rows[rowID - 1]["row_id"].ToString();
            if (gvID == "")
            {
                return "0";
            }
        }
        return gvID;
    }

    /// <summary>
    /// 添加表格数据
    /// </summary>
    public void SetDetailBrandData()
    {
        try
        {
            LogHelper.WriteLog("Promotion", "SetDetailBrandData begin");
            int rowID;
            // Copies the brand editing grid into gvBrandOther, which keeps the brand rows of all
            // list rows keyed by row_id. If gvBrand is empty, nothing changes.
            if (gvBrand.DtSource.Rows.Count > 0)
            {
                DataRow rows = gvBrand.DtSource.Rows[0];
                if (gvBrand.DtSource.Columns.Contains("row_id"))
                {
                    // The first row's row_id is used as the key for the whole editing grid. A
                    // table without that column makes the method return early, and the finally
                    // block still logs the end.
                    rowID = SIString.TryInt(rows["row_id"]);
                }
                else
                {
                    return;
                }


                // Rows already stored under this row_id are removed first, so saving twice
                // replaces them instead of duplicating them.
                DataRow[] drs = gvBrandOther.DtSource.Select("(row_id = '" + rowID + "')");
                if (drs.Length > 0)
                {
                    foreach (DataRow row in drs)
                    {
                        gvBrandOther.DtSource.Rows.Remove(row);
                    }

                    // Both branches import every row of gvBrand and then rebind gvBrandOther; they
                    // differ only in whether old rows were removed first.
                    DataRow[] drnews = gvBrand.DtSource.Select();
                    foreach (DataRow row in drnews)
                    {
                        gvBrandOther.DtSource.ImportRow(row);
                    }
                    gvBrandOther.DataTableBing();
                }
                else
                {
                    DataRow[] drnews = gvBrand.DtSource.Select();
                    foreach (DataRow row in drnews)
                    {
                        gvBrandOther.DtSource.ImportRow(row);
                    }
                    gvBrandOther.DataTableBing();
                }
            }
        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "SetDetailBrandData end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    public void SetDetailSendData()
    {
        try
        {

            LogHelper.WriteLog("Promotion", "SetDetailSendData begin");
            int rowID;
            // Rule codes FT, FH, FC, FP and FD send gift certificates, so the certificate grids
            // are synced; any other code syncs the gift item grids. GetSendData and
            // DelDetailSendData use the same split.
            if (MasterModel.rule_no == "FT" ||
                MasterModel.rule_no == "FH" ||
                MasterModel.rule_no == "FC" ||
                MasterModel.rule_no == "FP" ||
                MasterModel.rule_no == "FD")
            {
                if (gvGiftCert.DtSource.Rows.Count > 0)
                {
                    DataRow rows = gvGiftCert.DtSource.Rows[0];
                    if (gvGiftCert.DtSource.Columns.Contains("row_id"))
                    {
                        // As with brands, the first row's row_id keys the whole set, and a missing
                        // row_id column ends the method early.
                        rowID = SIString.TryInt(rows["row_id"]);
                    }
                    else
                    {
                        return;
                    }
                    // Stored certificate rows for this row_id are dropped before the edited rows
                    // are imported, so a save replaces the row's earlier set.
                    DataRow[] drs = gvGiftCertOther.DtSource.Select("(row_id = '" + rowID + "')");
                    if (drs.Length > 0)
                    {
                        foreach (DataRow row in drs)
                        {
                            gvGiftCertOther.DtSource.Rows.Remove(row);
                        }

                        DataRow[] drnews = gvGiftCert.DtSource.Select();
                        foreach (DataRow row in drnews)
                        {
                            gvGiftCertOther.DtSource.ImportRow(row);
                        }
                        gvGiftCertOther.DataTableBing();
                    }
                    else
                    {
                        DataRow[] drnews = gvGiftCert.DtSource.Select();
                        foreach (DataRow row in drnews)
                        {
                            gvGiftCertOther.DtSource.ImportRow(row);
                        }
                        gvGiftCertOther.DataTableBing();
                    }
                }
            }
            else
            {
                // Same replace-then-import sequence for gift items, copying from gvSend into
                // gvSendOther.
                if (gvSend.DtSource.Rows.Count > 0)
                {
                    DataRow rows = gvSend.DtSource.Rows[0];
                    if (gvSend.DtSource.Columns.Contains("row_id"))
                    {
                        rowID = SIString.TryInt(rows["row_id"]);
                    }
                    else
                    {
                        return;
                    }
                    DataRow[] drs = gvSendOther.DtSource.Select("(row_id = '" + rowID + "')");
                    if (drs.Length > 0)
                    {
                        foreach (DataRow row in drs)
                        {
                            gvSendOther.DtSource.Rows.Remove(row);
                        }

                        DataRow[] drnews = gvSend.DtSource.Select();
                        foreach (DataRow row in drnews)
                        {
                            gvSendOther.DtSource.ImportRow(row);
                        }
                        gvSendOther.DataTableBing();
                    }
                    else
                    {
                        DataRow[] drnews = gvSend.DtSource.Select();
                        foreach (DataRow row in drnews)
                        {
                            gvSendOther.DtSource.ImportRow(row);
                        }
                        gvSendOther.DataTableBing();
                    }
                }
            }

        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "SetDetailSendData end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    /// <summary>
    /// Deletes the stored gift details of one row_id and clears the editing grid. A non-positive id
    /// does nothing, and the editing grid is cleared only when some stored rows matched.
    /// </summary>
    public void DelDetailSendData(int rowIDNum)
    {
        if (rowIDNum > 0)
        {
            if (MasterModel.rule_no == "FT" ||
                MasterModel.rule_no == "FH" ||
                MasterModel.rule_no == "FC" ||
                MasterModel.rule_no == "FP" ||
                MasterModel.rule_no == "FD")
            {
                DataRow[] drs = gvGiftCertOther.DtSource.Select("(row_id = '" + rowIDNum + "')");
                if (drs.Length > 0)
                {
                    foreach (DataRow row in drs)
                    {
                        gvGiftCertOther.DtSource.Rows.Remove(row);
                    }
                    gvGiftCertOther.DataTableBing();
                    // Clear empties the editing grid's table, so it no longer shows the deleted
                    // row's details.
                    gvGiftCert.DtSource.Clear();
                    gvGiftCert.DataTableBing();
                }
            }
            else
            {
                DataRow[] drs = gvSendOther.DtSource.Select("(row_id = '" + rowIDNum + "')");
                if (drs.Length > 0)
                {
                    foreach (DataRow row in drs)
                    {
                        gvSendOther.DtSource.Rows.Remove(row);
                    }
                    gvSendOther.DataTableBing();
                    gvSend.DtSource.Clear();
                    gvSend.DataTableBing();
                }
            }
        }
    }
    /// <summary>
    /// Brand counterpart of DelDetailSendData: it works on gvBrandOther and gvBrand and follows the
    /// same non-positive and no-match rules.
    /// </summary>
    public void DelDetailBrandData(int rowIDNum)
    {
        if (rowIDNum > 0)
        {
            DataRow[] drs = gvBrandOther.DtSource.Select("(row_id = '" + rowIDNum + "')");
            if (drs.Length > 0)
            {
                foreach (DataRow row in drs)
                {
                    gvBrandOther.DtSource.Rows.Remove(row);
                }
                gvBrandOther.DataTableBing();
                gvBrand.DtSource.Clear();
                gvBrand.DataTableBing();
            }
        }
    }
    #region 私有函数
    /// <summary>
    /// Returns an empty table with the columns brand_no and brand_name.
    /// </summary>
    private DataTable GetBrandData(string planno)
    {
        DataTable filtertable = _detailBll.GetDetail(planno);
        DataTable brandTable = new DataTable();
        brandTable.Columns.Add("brand_no");
        brandTable.Columns.Add("brand_name");
        return brandTable;
    }

    /// <summary>
    /// Turns the plan's detail rows into rows for the gift grid: certificates for FT, FH, FC, FP
    /// and FD, items for any other rule code.
    /// </summary>
    private DataTable GetSendData(string planNo)
    {
        DataTable filtertable = _detailBll.GetDetail(planNo);
        DataTable sendTable = new DataTable();
        try
        {

            LogHelper.WriteLog("Promotion", "GetSendData begin");

            string paraflag = string.Empty;//获取节点
            string valueIndex = string.Empty;

            DataRow dr = null;
            string nodeValue = string.Empty;

            // rowID counts the rows passed so far; the item branch uses it as the starting index
            // of its quantity search.
            int rowID = 0;//rowid值
            if (MasterModel.rule_no == "FT" ||
               MasterModel.rule_no == "FH" ||
               MasterModel.rule_no == "FC" ||
               MasterModel.rule_no == "FP" ||
               MasterModel.rule_no == "FD")
            {


                RMGiftCertificateBll bll = new RMGiftCertificateBll();
                sendTable.Columns.Add("cert_code");
                sendTable.Columns.Add("memo");
                sendTable.Columns.Add("qty");
                sendTable.Columns.Add("cert_amt");
                sendTable.Columns.Add("row_id");

                foreach (DataRow row in filtertable.Rows)
                {
                    paraflag = SIString.TryStr(row["rule_para"]).Trim();
                    // Only N and R keys matter in this branch: an R key holds a certificate code,
                    // and the N key with the same number holds its quantity.
                    if (!paraflag.StartsWith("N") && !paraflag.StartsWith("R"))
                    {
                        rowID = rowID + 1;
                        continue;
                    }
                    if (paraflag.StartsWith("R"))//存在赠品
                    {
                        dr = sendTable.NewRow();

                        valueIndex = SIString.TryStr(row["rule_val"]).Trim();
                        // An empty code or a certificate the lookup cannot find skips the row
                        // without adding anything.
                        if (valueIndex == string.Empty)
                        {
                            continue;
                        }

                        DataRow provideDr = bll.GetPGiftCertForPromote(valueIndex);
                        if (provideDr == null)
                        {
                            continue;
                        }
                        //赠送信息内容赋值
                        dr["cert_code"] = valueIndex;
                        dr["memo"] = provideDr["memo"];

                        // Convert.ToDecimal throws if cert_amt is null or not numeric;
                        // GVar.AmountFormat sets the display format.
                        dr["cert_amt"] = Convert.ToDecimal(provideDr["cert_amt"]).ToString(GVar.AmountFormat);
                        dr["row_id"] = row["row_id"];

                        // Replace removes every R in the key, so R2 becomes 2 and the matching
                        // quantity key is N2.
                        nodeValue = paraflag.Replace("R", string.Empty);
                        // The quantity search scans the whole table and also requires the same
                        // row_id, which keeps equal tier numbers in different groups apart. A
                        // certificate is added only when its N row is found: R2 = C01 and N2 = 3
                        // in row_id 1 give one row with qty 3 in NumberFormat.
                        for (int i = 0; i < filtertable.Rows.Count; i++)
                        {
                            paraflag = SIString.TryStr(filtertable.Rows[i]["rule_para"]).Trim();
                            if (paraflag == "N" + nodeValue && SIString.TryStr(filtertable.Rows[i]["row_id"]).Trim() == SIString.TryStr(dr["row_id"]).Trim())
                            {
                                dr["qty"] = SIString.TryDec(filtertable.Rows[i]["rule_val"]).ToString(GVar.NumberFormat);
                                sendTable.Rows.Add(dr);
                                nodeValue = string.Empty;
                                break;
                            }
                        }

                    }
                    rowID = rowID + 1;
                }
            }
            else
            {
                BDItemInfoBll branchbll = new BDItemInfoBll();
                sendTable.Columns.Add("item_no");
                sendTable.Columns.Add("item_name");
                sendTable.Columns.Add("sale_price");
                sendTable.Columns.Add("unit_no");
                sendTable.Columns.Add("in_price");
                sendTable.Columns.Add("qty");
                sendTable.Columns.Add("row_id");

                foreach (DataRow row in filtertable.Rows)
                {
                    // Rules other than FI, FN, FO, FG, FF and FK use only rows with row_id 0; the
                    // listed rules take rows of every row_id.
                    if (MasterModel.rule_no != "FI" &&
                        MasterModel.rule_no != "FN" &&
                        MasterModel.rule_no != "FO" &&
                        MasterModel.rule_no != "FG" &&
                        MasterModel.rule_no != "FF" &&
                        MasterModel.rule_no != "FK" &&
                        SIString.TryDec(row["row_id"]) != 0)
                    {
                        rowID = rowID + 1;
                        continue;
                    }
                    paraflag = SIString.TryStr(row["rule_para"]).Trim();
                    // BARCODE keys hold item numbers, and R keys with the same suffix hold their
                    // quantities.
                    if (!paraflag.StartsWith("BARCODE") && !paraflag.StartsWith("R"))
                    {
                        rowID = rowID + 1;
                        continue;
                    }
                    if (paraflag.StartsWith("BARCODE"))
                    {
                        dr = sendTable.NewRow();

                        valueIndex = SIString.TryStr(row["rule_val"]).Trim();
                        // An empty item number or an item the lookup cannot find skips the row.
                        // These continue paths do not add one to rowID.
                        if (valueIndex == string.Empty)
                        {
                            continue;
                        }
                        // The item is looked up in the first branch listed in txtBranchList, the
                        // text before the first '|'.
                        string branch_no = txtBranchList.Text.Split('|')[0];
                        DataRow inDr = branchbll.GetItemInfoForPromote(valueIndex, branch_no);
                        if (inDr == null)
                        {
                            continue;
                        }
                        //赠送信息内容赋值
                        dr["item_no"] = valueIndex;
                        dr["item_name"] = inDr["item_name"];
                        dr["unit_no"] = inDr["unit_no"];
                        // in_price comes from the item's price column; both prices use
                        // GVar.PriceFormat.
                        dr["in_price"] = Convert.ToDecimal(inDr["price"]).ToString(GVar.PriceFormat);
                        dr["sale_price"] = Convert.ToDecimal(inDr["sale_price"]).ToString(GVar.PriceFormat);
                        // row_id is copied only for the listed rules. For other rules it stays
                        // null, which matches their restriction to row_id 0 rows.
                        if (MasterModel.rule_no == "FI" ||
                            MasterModel.rule_no == "FN" ||
                            MasterModel.rule_no == "FO" ||
                            MasterModel.rule_no == "FG" ||
                            MasterModel.rule_no == "FF" ||
                            MasterModel.rule_no == "FK")
                        {
                            dr["row_id"] = row["row_id"];
                        }

                        // The suffix after BARCODE picks the quantity key, so BARCODE1 pairs with
                        // R1.
                        nodeValue = paraflag.Replace("BARCODE", string.Empty);
                        // The R key is searched from index rowID onward with no row_id check, so
                        // the first R row at or after that index with the same suffix wins. rowID
                        // equals the current row's index only while no earlier row left through
                        // one of the skip branches above.
                        for (int i = rowID; i < filtertable.Rows.Count; i++)
                        {
                            paraflag = SIString.TryStr(filtertable.Rows[i]["rule_para"]).Trim();
                            if (paraflag == "R" + nodeValue)
                            {
                                dr["qty"] = SIString.TryDec(filtertable.Rows[i]["rule_val"]).ToString(GVar.NumberFormat);
                                // The item is added only when its quantity row is found; BARCODE1
                                // = 6901 followed by R1 = 2 gives one row with qty 2.
                                sendTable.Rows.Add(dr);
                                nodeValue = string.Empty;
                                break;
                            }
                        }
                    }
                    rowID = rowID + 1;
                }
            }
        }
        catch (Exception ex)
        {
            string temp = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", temp);
            throw ex;
        }
        finally
        {
            LogHelper.WriteLog("Promotion", "GetSendData end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
        return sendTable;
    }
    #endregion
}
