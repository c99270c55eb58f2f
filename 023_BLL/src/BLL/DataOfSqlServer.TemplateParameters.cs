/*
 * Fills a member-card message template by replacing '#' placeholders with values read mostly from
 * SQL Server tables and, for one product code, from a cloud service. SetParamtes tests the
 * placeholders in a fixed order, runs queries only for the ones it finds, and rewrites the single
 * string str step by step, so a placeholder filled by an earlier block is no longer seen by later
 * ones. Which tables and columns are read depends on GlobalVar.AppCode and GlobalVar.AppName. Text
 * values reach the SQL through EscapeSqlText and flow ids through SafeSqlNumber. Any exception is
 * logged and turns the whole result into an empty string.
 */
using System;
using System.Linq;
using System.Data;
using DAL;
using Model;

namespace BLL
{
    /// <summary>
    /// 业务逻辑处理（SqlServer)
    /// </summary>
    public partial class DataOfSqlServer
    {
        /// <summary>
        /// Returns the template str with its placeholders replaced, using card_id for member data,
        /// flowNo for the transaction, flow_id for a single savelist or plus-flow row, sale_flow_no
        /// for the sale behind store info, and giv_acc_num for #point_use. Placeholders the code
        /// does not know are left as they are. A placeholder is also left in place when its query
        /// returns no rows and that branch has no fallback, as happens for #cust and for the store
        /// fields. phoneNum is not read anywhere in the method.
        /// </summary>
        public string SetParamtes (string str, string phoneNum, string flowNo, string card_id, decimal giv_acc_num, string flow_id = "", string sale_flow_no = "")
        {
            // The single try wraps every block, so one failing query or conversion drops the whole
            // message rather than returning a partly filled one.
            try
            {
                // dtTemp and strSql are reused by every block below; each block overwrites both
                // before reading them, so no block depends on an earlier block's result set.
                DataTable dtTemp = new DataTable();
                string strSql = "";

                if (str.Contains("#cust"))//客户姓名
                {
                    // isnull turns a NULL name into an empty string, so a member with no name on
                    // file gives an empty name rather than leaving #cust in the text; an unknown
                    // card returns no rows and #cust stays.
                    strSql = "select isnull(vip_name,'') from t_rm_vip_info where card_id = '" + EscapeSqlText(card_id) + "'";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#cust", dtTemp.Rows[0][0].ToString());
                    }
                }

                if (str.Contains("#card_id"))//卡号
                {
                    str = str.Replace("#card_id", card_id);
                }

                // The salutation comes from vip_sex: the male literal gives one honorific, any
                // other stored value, including NULL or empty, gives the other, and a card with no
                // row at all gives the combined form.
                if (str.Contains("#sex"))//称谓
                {
                    strSql = "select vip_sex from t_rm_vip_info where card_id = '" + EscapeSqlText(card_id) + "'";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        if (dtTemp.Rows[0][0].ToString().Equals("男"))
                            str = str.Replace("#sex", "先生");
                        else
                            str = str.Replace("#sex", "女士");
                    }
                    else
                    {
                        str = str.Replace("#sex", "女士/先生");
                    }
                }

                // The block runs when any of the four placeholders is present, even if #save_this
                // is not, because the same query also supplies store name, address and phone for
                // the branch that took the stored-value operation.
                if (str.Contains("#save_this") || str.Contains("#branch_name") || str.Contains("#address") || str.Contains("#phoneNum"))//本次储值金额
                {
                    // Sums consum_amt over the flowNo rows with oper_type '5' and com_flag '0' for
                    // this card and groups by branch, so a flow spread over two branches yields
                    // two rows and only the first is used below. Branch rows are matched on the
                    // first four characters of the savelist branch_no. flowNo.Trim() throws on a
                    // null flowNo, which the outer catch turns into an empty result.
                    strSql = "select sum(isnull(a.consum_amt,0)),isnull(c.branch_name,''),c.[address],isnull(c.branch_tel,'') "
                            + "from t_rm_vip_savelist a, t_rm_vip_info b,t_bd_branch_info c "
                            + "where a.card_id = b.card_id and left(a.branch_no,4)=c.branch_no and b.card_id ='"
                            + EscapeSqlText(card_id) + "' " + " "
                            + "  and a.com_flag = '0' and a.flow_no = '" + EscapeSqlText(flowNo.Trim())
                            + "' and a.oper_type ='5' group by isnull(c.branch_name,''),c.[address],isnull(c.branch_tel,'') ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        // N2 gives two decimals with group separators in the current culture, e.g.
                        // a sum of 1234.5 prints as 1,234.50 where comma grouping is used.
                        str = str.Replace("#save_this", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                        // A NULL branch name leaves #branch_name in place so the later store-info
                        // blocks can still fill it; address and phone are replaced
                        // unconditionally, even with empty text.
                        if (dtTemp.Rows[0][1] != DBNull.Value)
                        {
                            str = str.Replace("#branch_name", dtTemp.Rows[0][1].ToString());
                        }
                        str = str.Replace("#address", dtTemp.Rows[0][2].ToString());
                        str = str.Replace("#phoneNum", dtTemp.Rows[0][3].ToString());
                    }
                    else
                    {
                        // No matching rows means no such operation on this flow, so the amount
                        // shows as 0.00 and the store placeholders are left for later blocks.
                        str = str.Replace("#save_this", "0.00");
                    }
                }

                // Runs again for the store placeholders even when the block above already ran;
                // Replace on text that no longer holds a placeholder does nothing, so only
                // still-unfilled fields change.
                if (str.Contains("#save_amt") || str.Contains("#branch_name") || str.Contains("#address") || str.Contains("#phoneNum") || str.Contains("#save_type"))
                //累加储值
                {
                    // For the ehopYYT6 product the query adds specsav_flag as a fifth column and
                    // restricts to a single flow_id, defaulting to 0 when flow_id is empty; other
                    // products match every qualifying row of the flow and take the first one
                    // returned.
                    if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                    {
                        strSql = "select isnull(t_rm_vip_savelist.consum_amt,0),dbo.fn_get_branch_name(t_rm_vip_savelist.branch_no) as branch_name,t_bd_branch_info.[address],t_bd_branch_info.branch_tel,t_rm_vip_savelist.specsav_flag from t_rm_vip_savelist , t_rm_vip_info,t_bd_branch_info "
                                + "where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and left(t_rm_vip_savelist.branch_no,4)=t_bd_branch_info.branch_no and t_rm_vip_info.card_id ='"
                                + EscapeSqlText(card_id) + "' " + " "
                                + "and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + EscapeSqlText(flowNo.Trim())
                                + "' and t_rm_vip_savelist.oper_type ='4' and t_rm_vip_savelist.oper_des <>'充值赠送金额返利' and t_rm_vip_savelist.flow_id="
                                + (string.IsNullOrEmpty(flow_id) ? "0" : SafeSqlNumber(flow_id));
                    }
                    else
                    {
                        strSql = "select isnull(t_rm_vip_savelist.consum_amt,0),dbo.fn_get_branch_name(t_rm_vip_savelist.branch_no) as branch_name,t_bd_branch_info.[address],t_bd_branch_info.branch_tel from t_rm_vip_savelist , t_rm_vip_info,t_bd_branch_info "
                                + "where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and left(t_rm_vip_savelist.branch_no,4)=t_bd_branch_info.branch_no and t_rm_vip_info.card_id ='"
                                + EscapeSqlText(card_id) + "' " + " "
                                + "and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + EscapeSqlText(flowNo.Trim())
                                + "' and t_rm_vip_savelist.oper_type ='4' and t_rm_vip_savelist.oper_des <>'充值赠送金额返利' ";
                    }
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    // Only the first row is used. Store name here comes from the
                    // fn_get_branch_name database function on the full branch_no, not from the
                    // joined branch table.
                    if (dtTemp.Rows.Count > 0)
                    {
                        str = str.Replace("#save_amt", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                        str = str.Replace("#branch_name", dtTemp.Rows[0][1].ToString());
                        str = str.Replace("#address", dtTemp.Rows[0][2].ToString());
                        str = str.Replace("#phoneNum", dtTemp.Rows[0][3].ToString());
                        // The specsav_flag column exists only in the ehopYYT6 query, so reading
                        // column 4 is guarded by the same product test used to build that query.
                        if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                        {
                            string specsav_flag = dtTemp.Rows[0][4].ToString();
                            str = str.Replace("#save_type", GetSaveTypeDes(specsav_flag));
                        }
                    }
                    else
                    {
                        str = str.Replace("#save_amt", "0.00");
                    }
                }

                // Must follow the #save_this and #save_amt blocks: Replace("#save") also matches
                // the start of those longer placeholders and of #save_type, so they have to be
                // replaced first or they would be rewritten with the balance plus their leftover
                // suffix.
                if (str.Contains("#save") || str.Contains("#save_type"))//储值余额
                {
                    // eShopXN6 reads the balance from the cloud service rather than from local
                    // tables. Without a flow number it asks for the card's current balance; with
                    // one it looks up the order number of the payment flow and asks for that
                    // order's post-transaction balance.
                    if (GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                    {
                        if (string.IsNullOrEmpty(flowNo.Trim()))
                        {
                            var scoreData = SIGfunc.CloudMain.GetScoreSavInfoByCardNo(card_id);
                            str = str.Replace("#save", scoreData.rechargeBalance);
                        }
                        else
                        {
                            // The nolock hint reads t_rm_payflow without waiting on locks held by
                            // other transactions. oper_orderno is the identifier passed to
                            // QueryFinanceOrder below.
                            string strgetflow = string.Format("select isnull(oper_orderno,'') as oper_orderno from t_rm_payflow with(nolock) where flow_no = '{0}'", EscapeSqlText(flowNo.Trim()));
                            DataTable dtflow = DBHelper.GetData(strgetflow, "dt").Tables[0];
                            if (dtflow.Rows.Count > 0 && dtflow.Rows[0][0] != DBNull.Value)
                            {
                                string flowid = SIGfunc.TryStr(dtflow.Rows[0][0]);
                                if (!string.IsNullOrEmpty(flowid))
                                {
                                    string cardno = string.Empty;
                                    // cardno is passed by ref as the call's signature requires;
                                    // its value is not used afterwards.
                                    var balanceData = SIGfunc.CloudMain.QueryFinanceOrder(flowid, ref cardno);
                                    if (balanceData != null)
                                    {
                                        // Only returnCode 1000 is taken as a successful answer.
                                        // Every other outcome below, whether an error code, a null
                                        // reply, an empty order number or no payflow row, falls
                                        // back to the card's current balance from
                                        // GetScoreSavInfoByCardNo.
                                        if (balanceData.returnCode == 1000)
                                        {
                                            // Amount2Decimal converts the service's balance to a
                                            // decimal that is then printed with two decimals; the
                                            // fallback branches insert rechargeBalance as
                                            // returned, without reformatting.
                                            str = str.Replace("#save", JalviNo.eShop.CloudVIpService.Tools.Amount2Decimal(balanceData.dataInfo.balance).ToString("N2"));
                                        }
                                        else
                                        {
                                            var scoreData = SIGfunc.CloudMain.GetScoreSavInfoByCardNo(card_id);
                                            str = str.Replace("#save", scoreData.rechargeBalance);
                                        }
                                    }
                                    else
                                    {
                                        var scoreData = SIGfunc.CloudMain.GetScoreSavInfoByCardNo(card_id);
                                        str = str.Replace("#save", scoreData.rechargeBalance);
                                    }
                                }
                                else
                                {
                                    var scoreData = SIGfunc.CloudMain.GetScoreSavInfoByCardNo(card_id);
                                    str = str.Replace("#save", scoreData.rechargeBalance);
                                }
                            }
                            else
                            {
                                var scoreData = SIGfunc.CloudMain.GetScoreSavInfoByCardNo(card_id);
                                str = str.Replace("#save", scoreData.rechargeBalance);
                            }
                        }
                    }
                    else
                    {
                        // Local-database products: without a flow number the card's stored
                        // residual_amt is read; with one the latest savelist row of that flow is
                        // read, so the balance shown is the one left after that transaction.
                        if (string.IsNullOrEmpty(flowNo.Trim()))
                        {
                            strSql = "select isnull(residual_amt,0) as residual_amt from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + EscapeSqlText(card_id) + "'";
                            if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                            {
                                // ehopYYT6 with no flow number labels the balance with a fixed
                                // general-stored-value text, since there is no savelist row to
                                // take specsav_flag from.
                                str = str.Replace("#save_type", "通用储值卡");
                            }
                        }
                        else
                        {
                            if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                            {
                                // For these four products the query also returns flow_id and
                                // specsav_flag, keeps only com_flag '0' rows and a single flow_id
                                // (0 when flow_id is empty), and takes the newest row by ope_date;
                                // other products match on card and flow only.
                                strSql = "select top 1 isnull(remain_amt,0) as remain_amt,flow_id,specsav_flag from t_rm_vip_savelist where card_id='" + EscapeSqlText(card_id) + "' and flow_no='" + EscapeSqlText(flowNo.Trim())
                                    + "' and com_flag='0' and flow_id = " + (string.IsNullOrEmpty(flow_id) ? "0" : SafeSqlNumber(flow_id)) + " order by ope_date desc  ";
                            }
                            else
                            {
                                strSql = "select top 1 isnull(remain_amt,0) as remain_amt,flow_id from t_rm_vip_savelist where card_id='" + EscapeSqlText(card_id) + "' and flow_no='" + EscapeSqlText(flowNo.Trim()) + "' order by ope_date desc  ";
                            }
                        }
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        // This branch is taken only when a balance value exists; otherwise the
                        // code below falls back to the card's residual_amt.
                        if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value)
                        {
                            // zx_remain stays -1 when no special stored value was found, which
                            // selects the plain output form; 0 or more switches to the
                            // "total(其中专项x)" form. save_amt may be replaced by the card residual
                            // for special-stored-value flows.
                            double zx_remain = -1;
                            double save_amt = 0;
                            string isSpecSav = "0";

                            //专项储值
                            if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                            {
                                //专项储值
                                string zx_strsql = string.Format(@"select SUM(isnull(sa.acc_num,0)-isnull(sa.dec_num,0)) from t_rm_vip_specsav sa
                                      where sa.card_id='{0}'  and isnull(sa.end_date,DATEADD(d,1, GETDATE()))>GETDATE() and ISNULL(sa.acc_num,0)>ISNULL(sa.dec_num,0)  
                                      group by sa.card_id", EscapeSqlText(card_id));
                                // The special stored value sums acc_num minus dec_num over the
                                // card's t_rm_vip_specsav rows that have not expired and still
                                // hold a positive remainder; a NULL end_date counts as unexpired
                                // because it is replaced by tomorrow's date. With no qualifying
                                // rows the grouped query returns nothing and zx_remain stays -1.
                                DataTable dtZxremaining = DBHelper.GetData(zx_strsql, "dt").Tables[0];
                                // A returned row sets zx_remain to at least 0, so the combined
                                // form is used even if the sum itself is NULL.
                                if (dtZxremaining.Rows.Count > 0)
                                {
                                    zx_remain = 0;
                                    if (dtZxremaining.Rows[0][0] != DBNull.Value)
                                    {
                                        zx_remain = Convert.ToDouble(dtZxremaining.Rows[0][0]);
                                    }
                                }
                            }

                            // Applies to three of the four products that build the extended query,
                            // and only when a flow number is given, because only then does dtTemp
                            // come from savelist with a specsav_flag column.
                            if ((GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name
                                || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name
                                || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                                && !string.IsNullOrEmpty(flowNo.Trim()))
                            {
                                isSpecSav = dtTemp.Columns.Count >= 2 ? dtTemp.Rows[0][2].ToString() : "0";
                                // specsav_flag values "1" and "2" are both treated as special
                                // stored value: the shown amount then comes from the card's
                                // residual_amt instead of the savelist remain_amt.
                                if (isSpecSav == "1" || isSpecSav == "2")
                                {
                                    isSpecSav = "1";
                                    string strcust_remain = "select isnull(residual_amt,0) as residual_amt from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + EscapeSqlText(card_id) + "'";
                                    DataTable dtCustRemain = DBHelper.GetData(strcust_remain, "dt").Tables[0];
                                    if (dtCustRemain.Rows.Count > 0 && dtCustRemain.Rows[0][0] != DBNull.Value)
                                    {
                                        double ff = 0;
                                        // A residual_amt that parses as a number is used directly;
                                        // anything else is decrypted and divided by 10000, e.g.
                                        // decrypted text "1250000" gives 125.
                                        if (double.TryParse(dtCustRemain.Rows[0][0].ToString(), out ff))
                                        {
                                            save_amt = Convert.ToDouble(dtCustRemain.Rows[0][0].ToString());
                                        }
                                        else
                                        {
                                            string decrzstr = EncryptAndDecrypt.Decrypt(dtCustRemain.Rows[0][0].ToString()).ToString();
                                            save_amt = Convert.ToDouble(decrzstr) / 10000;
                                        }
                                    }
                                }
                            }

                            // With no flow number dtTemp holds residual_amt, which this path
                            // always decrypts before scaling by 10000; save_amt keeps the card
                            // value only when isSpecSav was set to "1", which never happens here
                            // since that block needs a flow number.
                            if (string.IsNullOrEmpty(flowNo.Trim()))
                            {
                                string decstr = EncryptAndDecrypt.Decrypt(dtTemp.Rows[0][0].ToString()).ToString();
                                double deczk = Convert.ToDouble(decstr) / 10000;
                                save_amt = isSpecSav == "1" ? save_amt : deczk;

                                // Example of the combined form: save_amt 100 and zx_remain 30 give
                                // "130.00(其中专项30.00)"; with zx_remain -1 the text is just
                                // "100.00".
                                if (zx_remain > -1)
                                {
                                    str = str.Replace("#save", (save_amt + zx_remain).ToString("N2") + "(其中专项" + zx_remain.ToString("N2") + ")");
                                }
                                else
                                {
                                    str = str.Replace("#save", save_amt.ToString("N2"));
                                }
                            }
                            else
                            {
                                // With a flow number, ehopYYT6 reads specsav_flag from column 2 of
                                // the extended savelist query and then falls through to the plain
                                // formatting below, which replaces #save only after #save_type is
                                // gone.
                                if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                                {
                                    string specsav_flag = dtTemp.Rows[0][2].ToString();
                                    str = str.Replace("#save_type", GetSaveTypeDes(specsav_flag));
                                }
                                // These three products store remain_amt either as plain numbers or
                                // in encrypted form, so the value is parsed directly when possible
                                // and otherwise decrypted and divided by 10000, as for
                                // residual_amt.
                                if (GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name
                                    || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name
                                    || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                                {
                                    double ff = 0;
                                    double deczk = 0;
                                    if (double.TryParse(dtTemp.Rows[0][0].ToString(), out ff))
                                        deczk = Convert.ToDouble(dtTemp.Rows[0][0].ToString());
                                    else
                                    {
                                        string decstr = EncryptAndDecrypt.Decrypt(dtTemp.Rows[0][0].ToString()).ToString();
                                        deczk = Convert.ToDouble(decstr) / 10000;
                                    }

                                    save_amt = isSpecSav == "1" ? save_amt : deczk;

                                    if (zx_remain > -1)
                                    {
                                        str = str.Replace("#save", (save_amt + zx_remain).ToString("N2") + "(其中专项" + zx_remain.ToString("N2") + ")");
                                    }
                                    else
                                    {
                                        str = str.Replace("#save", save_amt.ToString("N2"));
                                    }
                                }
                                else
                                {
                                    // Other products, ehopYYT6 included, take remain_amt as a
                                    // plain number with no decryption and no special-stored-value
                                    // suffix.
                                    str = str.Replace("#save", Convert.ToDouble(dtTemp.Rows[0][0].ToString()).ToString("N2"));
                                }
                            }
                        }
                        else
                        {
                            // Fallback when the flow or balance lookup yielded no row or NULL: the
                            // card's residual_amt is used and always decrypted before scaling.
                            strSql = "select isnull(residual_amt,0) as residual_amt from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + EscapeSqlText(card_id) + "'";
                            dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];

                            double zx_remain = -1;
                            //专项储值
                            if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                            {
                                //专项储值
                                string zx_strsql = string.Format(@"select SUM(isnull(sa.acc_num,0)-isnull(dec_num,0)) from t_rm_vip_specsav sa
                                      where sa.card_id='{0}' and isnull(sa.end_date,DATEADD(d,1, GETDATE()))>GETDATE() and ISNULL(sa.acc_num,0)>ISNULL(sa.dec_num,0)   
                                      group by sa.card_id", EscapeSqlText(card_id));
                                DataTable dtZxremaining = DBHelper.GetData(zx_strsql, "dt").Tables[0];
                                if (dtZxremaining.Rows.Count > 0)
                                {
                                    zx_remain = 0;
                                    if (dtZxremaining.Rows[0][0] != DBNull.Value)
                                        zx_remain = Convert.ToDouble(dtZxremaining.Rows[0][0]);
                                }
                            }
                            // With neither a residual nor a savelist balance, the special stored
                            // value alone is shown in the combined form, e.g. zx_remain 30 gives
                            // "30.00(其中专项30.00)"; with neither, the text is "0.00".
                            if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value)
                            {
                                string decstr = EncryptAndDecrypt.Decrypt(dtTemp.Rows[0][0].ToString()).ToString();
                                double deczk = Convert.ToDouble(decstr) / 10000;

                                if (zx_remain > -1)
                                {
                                    str = str.Replace("#save", (deczk + zx_remain).ToString("N2") + "(其中专项" + zx_remain.ToString("N2") + ")");
                                }
                                else
                                {
                                    str = str.Replace("#save", deczk.ToString("N2"));
                                }
                            }
                            else
                            {
                                if (zx_remain > -1)
                                {
                                    str = str.Replace("#save", zx_remain.ToString("N2") + "(其中专项" + zx_remain.ToString("N2") + ")");
                                }
                                else
                                {
                                    str = str.Replace("#save", "0.00");
                                }
                            }
                        }
                    }
                }

                // Points earned on this flow come from t_rm_vip_acclist, using oper_type '0' when
                // AppName equals one fixed application name and '2' for every other name.
                if (str.Contains("#point_this"))//本次积分
                {
                    if (GlobalVar.AppName == "思迅eShop服装管理系统4")
                    {
                        strSql = "select isnull(acc_num,0) from t_rm_vip_acclist   where t_rm_vip_acclist.flow_no = '" + EscapeSqlText(flowNo) + "' and t_rm_vip_acclist.oper_type ='0'";
                    }
                    else
                    {
                        strSql = "select isnull(acc_num,0) from t_rm_vip_acclist   where t_rm_vip_acclist.flow_no = '" + EscapeSqlText(flowNo) + "' and t_rm_vip_acclist.oper_type ='2'";
                    }
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    // Only the first matching row is used; missing or NULL points print as "0",
                    // without the two decimals used for found values.
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#point_this", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                    else str = str.Replace("#point_this", "0");
                }

                // Points used are passed in as giv_acc_num rather than read from the database.
                if (str.Contains("#point_use"))//积分使用
                {
                    bool flag = false;
                    try
                    {
                        // flag becomes true when the value has no fractional part, so whole
                        // numbers print without decimals: 15.00 gives "15" and 15.5 gives "15.50".
                        // When the formatted text contains no '.', flag is also set.
                        string a = giv_acc_num.ToString("#0.00");
                        if (a.IndexOf('.') >= 0)
                        {
                            if (a.Substring(a.IndexOf('.')) == ".00")
                            {
                                flag = true;
                            }
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (flag)
                    {
                        str = str.Replace("#point_use", giv_acc_num.ToString("#0"));
                    }
                    else
                    {
                        str = str.Replace("#point_use", giv_acc_num.ToString("#0.00"));
                    }
                }

                // Cumulative points print the stored acc_num as its raw ToString text, with no N2
                // formatting, or "0" if no row or NULL.
                if (str.Contains("#cumulative_acc"))//累积积分
                {
                    strSql = "select isnull(acc_num,0) from t_rm_vip_info where card_id = '" + EscapeSqlText(card_id) + "'";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value)
                    {
                        str = str.Replace("#cumulative_acc", dtTemp.Rows[0][0].ToString());
                    }
                    else
                    {
                        str = str.Replace("#cumulative_acc", "0");
                    }
                }

                // The default query returns the card's current points as acc_num minus dec_num; a
                // flow number switches to the remain_acc recorded on that flow's acclist row,
                // using the same oper_type choice as #point_this.
                if (str.Contains("#point_now"))//当前积分
                {
                    strSql = "select isnull(acc_num - dec_num,0) from  t_rm_vip_info where  t_rm_vip_info.card_id ='" + EscapeSqlText(card_id) + "'";

                    if (flowNo != "")
                    {
                        if (GlobalVar.AppName == "思迅eShop服装管理系统4")
                        {
                            strSql = "select isnull(remain_acc,0) from t_rm_vip_acclist where card_id ='" + EscapeSqlText(card_id) + "' and flow_no = '" + EscapeSqlText(flowNo)
                                        + "' and oper_type ='0'";
                        }
                        else
                        {
                            strSql = "select isnull(remain_acc,0) from t_rm_vip_acclist where card_id ='" + EscapeSqlText(card_id) + "' and flow_no = '" + EscapeSqlText(flowNo)
                                        + "' and oper_type ='2'";
                        }

                        // For the eweight5 code, compared case-insensitively, the card total is
                        // used even when a flow number is given, overriding the acclist query
                        // built above.
                        if (GlobalVar.AppCode.ToLower() == "eweight5")
                        {
                            strSql = "select (acc_num-dec_num) from t_rm_vip_info where card_id='" + EscapeSqlText(card_id) + "'";
                        }
                    }
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#point_now", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                    else str = str.Replace("#point_now", "0");
                }

                // Sums pay_amount over all payflow rows of the flow, so a flow paid in several
                // parts gives one total.
                if (str.Contains("#pay_amt"))//本次消费
                {
                    strSql = " SELECT sum(isnull(pay_amount,0)) FROM dbo.t_rm_payflow where flow_no = '" + EscapeSqlText(flowNo) + "' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#pay_amt", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                    else str = str.Replace("#pay_amt", "0");
                }

                // The date is the first saleflow row's oper_date printed with default DateTime
                // text; a missing date becomes a single space rather than empty text.
                if (str.Contains("#sale_date"))//购物时间
                {
                    strSql = " SELECT top 1 oper_date FROM dbo.t_rm_saleflow where flow_no = '" + EscapeSqlText(flowNo) + "' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#sale_date", dtTemp.Rows[0][0].ToString());
                    else str = str.Replace("#sale_date", " ");
                }

                // The gift amount is consum_amt minus real_amt on oper_type '4' savelist rows; the
                // query shape depends on the product code, and only ehopYYT6 narrows to one
                // flow_id.
                if (str.Contains("#send_amt"))//赠送金额
                {
                    string xm_flag = "0";
                    if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                    {
                        strSql = "select isnull(consum_amt,0)-isnull(real_amt,0) from t_rm_vip_savelist where card_id ='" + EscapeSqlText(card_id) + "' and com_flag = '0' and flow_no = '" + EscapeSqlText(flowNo.Trim())
                                + "' and oper_type ='4' and flow_id = " + (string.IsNullOrEmpty(flow_id) ? "0" : SafeSqlNumber(flow_id));
                    }
                    else if (GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name
                        || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name
                        || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                    {
                        // These three products may have several rows per flow; ordering by
                        // specsav_flag descending puts flagged rows first, and the flag is
                        // returned as column 1 for the selection below.
                        strSql = "select  isnull(consum_amt,0)-isnull(real_amt,0),isnull(specsav_flag,'0') from t_rm_vip_savelist where card_id ='" + EscapeSqlText(card_id) + "' and com_flag = '0' and flow_no = '" + EscapeSqlText(flowNo.Trim())
                                    + "' and oper_type ='4' order by specsav_flag desc ";
                    }
                    else
                    {
                        strSql = "select isnull(t_rm_vip_savelist.consum_amt-t_rm_vip_savelist.real_amt,0) from t_rm_vip_savelist , t_rm_vip_info where t_rm_vip_savelist.card_id = t_rm_vip_info.card_id and t_rm_vip_info.card_id ='"
                                + EscapeSqlText(card_id) + "' " + " "
                                + "and t_rm_vip_savelist.com_flag = '0' and t_rm_vip_savelist.flow_no = '" + EscapeSqlText(flowNo.Trim())
                                + "' and t_rm_vip_savelist.oper_type ='4'";
                    }
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    // Row-by-row selection is used only for these products and only when more than
                    // one row came back; a single row goes to the simple branch below.
                    if ((GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name
                            || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name
                            || GlobalVar.AppCode == Model.ProductInfo.eShopXN6_DB_Name)
                            && dtTemp.Rows.Count > 1 && dtTemp.Rows[0][1] != DBNull.Value)
                    {
                        for (int i = 0; i < dtTemp.Rows.Count; i++)
                        {
                            // A row whose specsav_flag is "2" takes priority: e.g. rows (flag "2",
                            // 20) and (flag "0", 50) give "20.00". Once replaced, later matches
                            // find no placeholder, so only the first flagged row counts.
                            if (dtTemp.Rows[i][1].ToString() == "2" && dtTemp.Rows[i][0] != DBNull.Value)
                            {
                                xm_flag = "2";
                                str = str.Replace("#send_amt", Convert.ToDouble(dtTemp.Rows[i][0]).ToString("N2"));
                            }
                        }
                        // Without a flagged row the first row's amount is used. When a flagged row
                        // was found, this condition is false and the else branch runs, but
                        // #send_amt is already gone so it changes nothing.
                        if (xm_flag != "2" && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#send_amt", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                        else
                        {
                            str = str.Replace("#send_amt", "0.00");
                        }
                    }
                    else
                    {
                        if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#send_amt", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                        else str = str.Replace("#send_amt", "0.00");
                    }
                }

                // Fills store fields still left from the savelist blocks using the branch of the
                // sale flow; sale_flow_no overrides flowNo when given, allowing the sale to differ
                // from the stored-value flow.
                if (str.Contains("#phoneNum") || str.Contains("#address") || str.Contains("#branch_name"))//门店信息
                {
                    strSql = "select b.branch_name,b.[address],b.branch_tel from t_rm_saleflow a,t_bd_branch_info b where left(a.branch_no,4)=b.branch_no and a.card_id is not null and a.card_id='" + EscapeSqlText(card_id)
                             + "' and  a.flow_no='" + EscapeSqlText(string.IsNullOrEmpty(sale_flow_no) ? flowNo.Trim() : sale_flow_no.Trim()) + "'";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        str = str.Replace("#branch_name", dtTemp.Rows[0][0].ToString());
                        str = str.Replace("#address", dtTemp.Rows[0][1].ToString());
                        str = str.Replace("#phoneNum", dtTemp.Rows[0][2].ToString());
                    }
                }
                // Last fallback for store fields: the branch that issued the card, matched by the
                // first four characters of t_rm_vip_info.branch_no.
                if (str.Contains("#phoneNum") || str.Contains("#address") || str.Contains("#branch_name"))//发卡门店的门店信息
                {
                    strSql = "select b.branch_name,b.[address],b.branch_tel from t_rm_vip_info a,t_bd_branch_info b where left(a.branch_no,4)=b.branch_no and a.card_id is not null and a.card_id='" + EscapeSqlText(card_id) + "' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        if (str.Contains("#branch_name"))
                        {
                            str = str.Replace("#branch_name", dtTemp.Rows[0][0].ToString());
                        }
                        if (str.Contains("#address"))
                        {
                            str = str.Replace("#address", dtTemp.Rows[0][1].ToString());
                        }
                        if (str.Contains("#phoneNum"))
                        {
                            str = str.Replace("#phoneNum", dtTemp.Rows[0][2].ToString());
                        }
                    }
                }

                // #date is the current local date as yyyy-MM-dd, not the transaction date.
                if (str.Contains("#date"))//当前时间
                {
                    str = str.Replace("#date", DateTime.Now.ToString("yyyy-MM-dd"));
                }

                // The count-based placeholders look up rows by sheet_no equal to flowNo; #jici_use
                // takes consume_count of the most recently approved saleflow row.
                if (str.Contains("#jici_use"))//本次计次使用
                {
                    strSql = @"SELECT TOP 1 consume_count FROM
                            t_rm_vip_stored_saleflow  a
                            WHERE a.sheet_no=  '" + EscapeSqlText(flowNo) + "'   ORDER BY approve_date DESC ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#jici_use", Convert.ToDouble(dtTemp.Rows[0][0]).ToString("N2"));
                    else str = str.Replace("#jici_use", "0");
                }

                if (str.Contains("#jici_name"))//计次名称
                {
                    strSql = @"SELECT  TOP 1 server_name FROM
                        t_rm_vip_stored  a
                        LEFT JOIN t_rm_vip_storedinfo b ON a.server_no=b.server_no
                        WHERE a.sheet_no= '" + EscapeSqlText(flowNo) + "' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value) str = str.Replace("#jici_name", dtTemp.Rows[0][0].ToString());
                    else str = str.Replace("#jici_name", "");
                }

                // tot_num non-zero means a limited count, so the remaining ret_num is shown;
                // tot_num zero with consum_count exactly "0" prints the unlimited text, and
                // anything else prints "0". consum_count defaults to -1 when the storedinfo row is
                // missing, which gives "0".
                if (str.Contains("#jici_remain"))//计次剩余
                {
                    strSql = @"SELECT  isnull(ret_num,0) as ret_num,isnull(tot_num,0) as tot_num   ,isnull(s.consum_count,-1) as consum_count FROM t_rm_vip_stored a left join t_rm_vip_storedinfo s on  a.server_no=s.server_no 
                            WHERE a.sheet_no=  '" + EscapeSqlText(flowNo) + @"' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        if (dtTemp.Rows[0]["tot_num"].ToString() != "0")
                        {
                            if (dtTemp.Rows[0]["ret_num"] != DBNull.Value)
                            {
                                str = str.Replace("#jici_remain", Convert.ToDouble(dtTemp.Rows[0]["ret_num"]).ToString("N2"));
                            }
                            else
                            {
                                str = str.Replace("#jici_remain", "");
                            }
                        }
                        else
                        {
                            if (dtTemp.Rows[0]["consum_count"].ToString() == "0")
                            {
                                str = str.Replace("#jici_remain", "无限");
                            }
                            else
                            {
                                str = str.Replace("#jici_remain", "0");
                            }
                        }
                    }
                    else str = str.Replace("#jici_remain", "");
                }

                // Same rules as #jici_remain but prints tot_num, the count recharged on this
                // sheet, instead of the remainder.
                if (str.Contains("#jici_cz"))//计次充值
                {
                    strSql = @"SELECT isnull(ret_num,0) as ret_num,isnull(tot_num,0) as tot_num,isnull(s.consum_count,-1) as consum_count FROM t_rm_vip_stored a left join t_rm_vip_storedinfo s on  a.server_no=s.server_no 
                            WHERE a.sheet_no=  '" + EscapeSqlText(flowNo) + @"' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        if (dtTemp.Rows[0]["tot_num"].ToString() != "0")
                        {
                            if (dtTemp.Rows[0]["tot_num"] != DBNull.Value)
                            {
                                str = str.Replace("#jici_cz", Convert.ToDouble(dtTemp.Rows[0]["tot_num"]).ToString("N2"));
                            }
                            else
                            {
                                str = str.Replace("#jici_cz", "");
                            }
                        }
                        else
                        {
                            if (dtTemp.Rows[0]["consum_count"].ToString() == "0")
                            {
                                str = str.Replace("#jici_cz", "无限");
                            }
                            else
                            {
                                str = str.Replace("#jici_cz", "0");
                            }
                        }
                    }
                    else str = str.Replace("#jici_cz", "");
                }

                // Prints real_money of the first stored row of the sheet; because of isnull the
                // value is never NULL, so a found row always gives a number.
                if (str.Contains("#jici_amt"))//计次金额
                {
                    strSql = @"SELECT isnull(ret_num,0)as ret_num,isnull(tot_num,0) as tot_num,isnull(real_money,0) as real_money  FROM t_rm_vip_stored a
                            WHERE a.sheet_no=  '" + EscapeSqlText(flowNo) + @"' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0)
                    {
                        if (dtTemp.Rows[0]["real_money"] != DBNull.Value)
                        {
                            str = str.Replace("#jici_amt", Convert.ToDouble(dtTemp.Rows[0]["real_money"]).ToString("N2"));
                        }
                        else
                        {
                            str = str.Replace("#jici_amt", "");
                        }
                    }
                    else str = str.Replace("#jici_amt", "");
                }

                // max over the sheet's oper_type 'A' rebate rows gives one total send_cnt; an
                // aggregate always returns a row, so an empty result shows as NULL and falls to
                // the empty-text branch.
                if (str.Contains("#fanli_sum"))//返利总享量
                {
                    strSql = @"SELECT max(send_cnt) send_cnt FROM t_rm_vip_rebate a
                            WHERE a.voucher_no=  '" + EscapeSqlText(flowNo) + @"' and oper_type='A' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0]["send_cnt"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_sum", Convert.ToDouble(dtTemp.Rows[0]["send_cnt"]).ToString());
                    }
                    else str = str.Replace("#fanli_sum", "");
                }

                // The count text comes from the mess column of an unsent type 'L' message for the
                // same flow and card and is parsed as a number, so non-numeric message text throws
                // and empties the whole result.
                if (str.Contains("#fanli_cishu"))//返利次数
                {
                    strSql = @"SELECT b.mess FROM t_rm_vip_rebate a
            LEFT JOIN mess_t_vip_message b 
            ON a.voucher_no=b.flow_no AND a.card_id=b.card_id
            WHERE b.send_flag<>'1' AND mess_type='L'
                            and a.voucher_no=  '" + EscapeSqlText(flowNo) + @"' and a.oper_type='A' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0]["mess"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_cishu", Convert.ToDouble(dtTemp.Rows[0]["mess"]).ToString());
                    }
                    else str = str.Replace("#fanli_cishu", "");
                }

                // Unlike the other rebate placeholders this one also filters on card_id, and uses
                // the first matching row.
                if (str.Contains("#fanli_amt"))//返利金额
                {
                    strSql = @"SELECT send_amt FROM t_rm_vip_rebate a
                            WHERE a.voucher_no=  '" + EscapeSqlText(flowNo) + @"' and card_id=  '" + EscapeSqlText(card_id) + @"' and oper_type='A' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0]["send_amt"] != DBNull.Value)
                    {
                        str = str.Replace("#fanli_amt", Convert.ToDouble(dtTemp.Rows[0]["send_amt"]).ToString("N2"));
                    }
                    else str = str.Replace("#fanli_amt", "");
                }

                //租赁寄存
                string jc_vip = string.Empty;
                // jc_vip is declared outside the block because the lending placeholders below also
                // match card_no against it; it stays empty unless the ehopYYT6 branch sets it.
                if (str.Contains("#jc_detail") || str.Contains("#qh_detail"))
                {
                    string flow_card_id = card_id;
                    // For ehopYYT6 the luggage tables are matched by the card's card_no rather
                    // than card_id, so both keys are passed on; other products pass card_id twice.
                    if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name)
                    {
                        strSql = "select isnull(card_no,'') from t_rm_vip_info where card_id = '" + EscapeSqlText(card_id) + "'";
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        if (dtTemp.Rows.Count > 0 && dtTemp.Rows[0][0] != DBNull.Value)
                        {
                            flow_card_id = dtTemp.Rows[0][0].ToString();
                        }
                        jc_vip = flow_card_id;
                    }
                  
                    // GetJcqhReplaceStr receives and returns the whole template, replacing the
                    // detail placeholders with its own lookup.
                    str = this.GetJcqhReplaceStr(str, flowNo, card_id, flow_card_id);
                }

                // Sums limit_qty of sell_way 'A' rows on this flow for either card key, excluding
                // rows with the recharge-deposit memo; an empty sum gives empty text.
                if (str.Contains("#jc_num"))//借出数量
                {
                    strSql = @"SELECT sum(limit_qty) as sum_qty FROM t_rm_tend_luggage_info a
                            WHERE a.sell_way='A'  and  a.flow_no=  '" + EscapeSqlText(flowNo) + @"'  and (a.card_no= '" + EscapeSqlText(card_id) + @"' or a.card_no= '" + EscapeSqlText(jc_vip) + @"')  AND a.memo != '计次充值寄存' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && !string.IsNullOrEmpty(dtTemp.Rows[0]["sum_qty"].ToString()))
                    {
                        str = str.Replace("#jc_num", Convert.ToDouble(dtTemp.Rows[0]["sum_qty"]).ToString());
                    }
                    else str = str.Replace("#jc_num", "");
                }

                // Same as #jc_num for sell_way 'B', except that no result prints "0" instead of
                // empty text.
                if (str.Contains("#qh_num"))//全额赔偿数量
                {
                    strSql = @"SELECT sum(limit_qty) as sum_qty  FROM t_rm_tend_luggage_info a 
                            WHERE  a.sell_way='B' and  a.flow_no=  '" + EscapeSqlText(flowNo) + @"'  and (a.card_no= '" + EscapeSqlText(card_id) + @"' or a.card_no= '" + EscapeSqlText(jc_vip) + @"') AND a.memo != '计次充值寄存' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && !string.IsNullOrEmpty(dtTemp.Rows[0]["sum_qty"].ToString()))
                    {
                        str = str.Replace("#qh_num", Convert.ToDouble(dtTemp.Rows[0]["sum_qty"]).ToString());
                    }
                    else str = str.Replace("#qh_num", "0");
                }

                if (str.Contains("#sy_num"))
                {//剩余数量
                    // other2 on the flow's luggage rows links to rdm_no on payflow; the flow_no
                    // values found there are the flows whose lending rows are netted below.
                    string strQh = @"SELECT flow_no FROM t_rm_payflow WHERE rdm_no IN (select other2 from  t_rm_tend_luggage_info where flow_no='" + EscapeSqlText(flowNo) + @"'  and  (card_no ='" + EscapeSqlText(card_id) + @"' or card_no='" + EscapeSqlText(jc_vip) + @"')  group by other2) ";
                    DataTable dtQh = DBHelper.GetData(strQh, "newdt").Tables[0];
                    if (dtQh != null && dtQh.Rows.Count > 0)
                    {
                        // Builds an IN list from those flow numbers, e.g. F1 and F2 give
                        // "('F1','F2')"; the trailing comma is trimmed before the closing
                        // parenthesis. The list is never empty because this branch needs at least
                        // one row.
                        strSql = @"select (SUM(a.limit_qty)-ISNULL(SUM(a.real_qty),0)) as sy_qty  from t_rm_tend_luggage_info as a WHERE a.flow_no IN (";
                        foreach (DataRow dr in dtQh.Rows)
                        {
                            strSql += string.Format("'{0}',", EscapeSqlText(dr["flow_no"].ToString().Trim()));
                        }
                        strSql = strSql.Substring(0, strSql.Length - 1) + ")";
                    }
                    else
                    {
                        // Without payflow matches, other2 is joined directly to luggage flow_no;
                        // grouping by flow_no can return several rows, of which only the first is
                        // used.
                        strSql = @"select (SUM(a.limit_qty)-ISNULL(SUM(a.real_qty),0)) as sy_qty  from t_rm_tend_luggage_info as a
                        inner join (select other2 from  t_rm_tend_luggage_info where flow_no='" + EscapeSqlText(flowNo)
                        + @"'  and  (card_no ='" + EscapeSqlText(card_id) + @"' or card_no='" + EscapeSqlText(jc_vip)
                        + @"')  group by other2) b  on a.flow_no=b.other2 WHERE a.memo != '计次充值寄存' group by a.flow_no ";

                    }
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    // Remaining quantity is total limit_qty minus total real_qty; e.g. limits 5
                    // and 3 with 2 returned give 6.
                    if (dtTemp.Rows.Count > 0 && !string.IsNullOrEmpty(dtTemp.Rows[0]["sy_qty"].ToString()))
                    {
                        str = str.Replace("#sy_num", Convert.ToDouble(dtTemp.Rows[0]["sy_qty"]).ToString());
                    }
                    else
                    {
                        // If neither netting query gives a value, the plain limit_qty sum of this
                        // flow is used, or "0" when that is empty too.
                        strSql = @"SELECT sum(limit_qty) as sy_num  FROM t_rm_tend_luggage_info a 
                            WHERE    a.flow_no=  '" + EscapeSqlText(flowNo) + @"'  and (a.card_no= '" + EscapeSqlText(card_id) + @"' or card_no='" + EscapeSqlText(jc_vip) + @"') AND a.memo != '计次充值寄存'";
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        if (dtTemp.Rows.Count > 0 && !string.IsNullOrEmpty(dtTemp.Rows[0]["sy_num"].ToString()))
                        {
                            str = str.Replace("#sy_num", Convert.ToDouble(dtTemp.Rows[0]["sy_num"]).ToString());
                        }
                        else
                        {
                            str = str.Replace("#sy_num", "0");
                        }
                    }

                }

                // The grade is the type_name of the card's card_type; the left join gives an empty
                // name for an unknown type, which then prints as empty text.
                if (str.Contains("#vip_grade"))//客户等级信息
                {
                    strSql = @"select isnull(b.[type_name],'') as vip_grade  from t_rm_vip_info a left join t_rm_vip_type b on a.card_type=b.[type_id] 
                        where  a.card_id='" + EscapeSqlText(card_id) + "' ";
                    dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                    if (dtTemp.Rows.Count > 0 && !string.IsNullOrEmpty(dtTemp.Rows[0]["vip_grade"].ToString()))
                    {
                        str = str.Replace("#vip_grade", dtTemp.Rows[0]["vip_grade"].ToString());
                    }
                    else str = str.Replace("#vip_grade", "");
                }

                // Plus-card and package placeholders are filled only for these product codes; XN6
                // is compared case-insensitively, the others exactly, and for other products these
                // placeholders stay in the text.
                if (GlobalVar.AppCode == Model.ProductInfo.ehopYYT6_DB_Name
                    || GlobalVar.AppCode == Model.ProductInfo.ehopESHOP5_DB_Name
                    || GlobalVar.AppCode == Model.ProductInfo.ehopEWEIGHT5_DB_Name
                    || GlobalVar.AppCode == Model.ProductInfo.ehopEBEAUTY5_DB_Name
                    || GlobalVar.AppCode == Model.ProductInfo.ehopFS5_DB_Name
                    || GlobalVar.AppCode.ToLower() == Model.ProductInfo.eShopXN6_DB_Name.ToLower())
                {
                    if (str.Contains("#plus_name") || str.Contains("#plus_oper_date"))//多次卡项目名称和操作时间
                    {
                        // Reads the plus flow by flow_id (0 when empty); DISTINCT can still return
                        // several name/date pairs, of which only the first is used. With no rows
                        // both placeholders stay in the text.
                        strSql = "SELECT DISTINCT (SELECT TOP 1 plus_name FROM t_rm_vip_plus WHERE plus_no=d.plus_no) AS plus_name,d.oper_date FROM t_rm_vip_plusflow d WHERE d.flow_id=" + (string.IsNullOrEmpty(flow_id) ? "0" : SafeSqlNumber(flow_id));
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        if (dtTemp.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["plus_name"].ToString())) str = str.Replace("#plus_name", dtTemp.Rows[0]["plus_name"].ToString()); else str = str.Replace("#plus_name", string.Empty);
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["oper_date"].ToString())) str = str.Replace("#plus_oper_date", dtTemp.Rows[0]["oper_date"].ToString()); else str = str.Replace("#plus_oper_date", string.Empty);
                        }
                    }
                    if (str.Contains("#plus_end_date"))//多次卡有效期
                    {
                        // Takes end_date from the first plus info row of the card that is not
                        // stopped; NULL stop_flag counts as active.
                        strSql = string.Format(@"SELECT end_date FROM t_rm_vip_plusinfo WHERE card_id='{0}' AND ISNULL(stop_flag,'0')='0'", EscapeSqlText(card_id));
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        if (dtTemp.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["end_date"].ToString())) str = str.Replace("#plus_end_date", dtTemp.Rows[0]["end_date"].ToString()); else str = str.Replace("#plus_end_date", string.Empty);
                        }
                    }

                    if (str.Contains("#package_oper_date") || str.Contains("#package_type") || str.Contains("#package_name"))//套餐信息
                    {
                        // pack_way '1' maps to the pre-sale text and any other value to the
                        // count-package text in SQL, and approve_date fills the operation date.
                        strSql = string.Format(@"select p.package_name, case p.pack_way when '1' then '预售套餐' else '计次套餐' end as pack_way, sp.approve_date from t_rm_vip_stored_package sp inner join t_rm_vip_packageinfo p on sp.package_no=p.package_no where sheet_no='{0}'", EscapeSqlText(flowNo));
                        dtTemp = DBHelper.GetData(strSql, "dt").Tables[0];
                        if (dtTemp.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["approve_date"].ToString())) str = str.Replace("#package_oper_date", dtTemp.Rows[0]["approve_date"].ToString()); else str = str.Replace("#package_oper_date", string.Empty);
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["package_name"].ToString())) str = str.Replace("#package_name", dtTemp.Rows[0]["package_name"].ToString()); else str = str.Replace("#package_name", string.Empty);
                            if (!string.IsNullOrEmpty(dtTemp.Rows[0]["pack_way"].ToString())) str = str.Replace("#package_type", dtTemp.Rows[0]["pack_way"].ToString()); else str = str.Replace("#package_type", string.Empty);
                        }
                    }
                }

                // Placeholders whose queries returned nothing, and any unknown '#' tokens, are
                // returned unchanged.
                return str;
            }
            catch (Exception ex)
            {
                // The log line keeps the original template and flow number so the failing message
                // can be found; the caller receives an empty string, not a partial text.
                string errMsg = string.Concat("原始消息内容：", str, ",单号：", flowNo, ",错误消息：", ex.Message);
                ErrorLog.WriteErrorLog(errMsg);
                return string.Empty;
            }
        }

        /// <summary>
        /// SQL字符串常量转义
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. null is returned as null and concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// SQL数值校验，非数字时取0
        /// </summary>
        private static string SafeSqlNumber(string value)
        {
            long number;
            // A value that parses as a long is returned as given, untrimmed, e.g. " 42" stays "
            // 42"; null or empty is returned unchanged, which callers avoid by substituting "0"
            // first, and any other text such as "12a" becomes "0".
            if (string.IsNullOrEmpty(value) || long.TryParse(value.Trim(), out number))
            {
                return value;
            }
            return "0";
        }
    }
}
