/*
 * Updates member cards in bulk. UpdItems turns the chosen changes into a SET list and the
 * selection into a WHERE list, and both carry their values as parameters. It then runs one UPDATE
 * on t_rm_vip_info. ExistSaleMan lets a caller check a salesman number before using it as the new
 * salesman or as a filter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using EVMETOR.ISHOP4.MODEL.Vip;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员批量修改 of t_rm_vip_info.
    /// </summary>
    public class VipUpDateBll
    {
        public bool ExistSaleMan(string saleId)
        {
            // Returns whatever RMSalemanBll.Exists answers for the number.
            return new RMSalemanBll().Exists(saleId);
        }

        /// <summary>Applies the changes to the cards selected; the cards changed.</summary>
        public int UpdItems(Vipupdate e)
        {
            var ps = new List<SqlParameter>();
            var set = new List<string>();
            // Each call adds "column = @name" and a matching parameter, so the SET text and the
            // parameter list stay in step.
            Action<string, string, object> setTo = (col, name, v) => { set.Add(col + " = " + name); ps.Add(new SqlParameter(name, v)); };
            if (e.is_saleMan) setTo("sale_id", "@new_sale", e.new_sale_man ?? "");
            if (e.is_guazhang) setTo("vip_creditamt", "@credit", e.guazhang);
            if (e.is_DateVip) setTo("vip_end_date", "@vip_end", e.EndDateVip);
            if (e.is_DateSav) setTo("sav_end_date", "@sav_end", e.EndDateSav);
            // With no change chosen, the database is never touched and 0 is returned; modify_date
            // alone never triggers an update.
            if (set.Count == 0) return 0;
            setTo("modify_date", "@modify", DateTime.Now);

            var where = new StringBuilder(" where 1 = 1");
            Action<string, string, object> cond = (sql, name, v) => { where.Append(sql); ps.Add(new SqlParameter(name, v)); };
            if (!string.IsNullOrEmpty(e.card_id)) cond(" and card_id = @card", "@card", e.card_id);
            if (!string.IsNullOrEmpty(e.card_type) && e.card_type != "ALL") cond(" and card_type = @type", "@type", e.card_type);
            if (!string.IsNullOrEmpty(e.branch_no) && e.branch_no != "ALL") cond(" and branch_no = @branch", "@branch", e.branch_no);
            if (!string.IsNullOrEmpty(e.mobile)) cond(" and mobile = @mobile", "@mobile", e.mobile);
            if (!string.IsNullOrEmpty(e.sale_man)) cond(" and sale_id = @sale", "@sale", e.sale_man);
            // The balance is earned minus used points, with NULL counted as 0. For example,
            // acc_num 120 and dec_num 30 give 90, which passes a pointGreater of 80.
            if (e.is_pointGreater) cond(" and isnull(acc_num, 0) - isnull(dec_num, 0) >= @points", "@points", e.pointGreater);
            if (e.is_amountGreater) cond(" and isnull(consum_amt, 0) >= @amin", "@amin", e.amountGreater);
            if (e.is_amountLess) cond(" and isnull(consum_amt, 0) <= @amax", "@amax", e.amountLess);
            // Unless every status is wanted, only cards whose status is '0' or NULL are changed.
            if (!e.is_cardAllStatus) where.Append(" and isnull(card_status, '0') = '0'");
            // This condition can stand beside the branch_no one; when both are set, a card must
            // satisfy both.
            if (e.isVipOnly == "1") cond(" and branch_no = @login", "@login", e.loginBranchNo);
            return DAL.DBHelper.ExecuteSql("update t_rm_vip_info set " + string.Join(", ", set) + where, ps.ToArray());
        }
    }
}
