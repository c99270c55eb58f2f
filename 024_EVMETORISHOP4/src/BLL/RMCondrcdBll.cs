using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 营业员提成计算: the run record (t_bd_deduct_condrcd) and the commissions it computes
    /// (t_bd_deduct_result) from the sales of the period.
    /// </summary>
    public class RMCondrcdBll
    {
        public int InsertPart(t_bd_deduct_condrcd m)
        {
            return RmSql.Run(RmSql.InsertOf("t_bd_deduct_condrcd", m, "deduct_no", "oper_date", "oper_id", "deduct_type", "deduct_priority", "deduct_specitem", "vippriceitem_join", "begin_date", "end_date"));
        }

        /// <summary>
        /// Computes each salesman's commission on the sales between the dates of the branches like
        /// <paramref name="branchPattern"/> by 提成设置's 业务方式 (deduct_type 1 按商品, 2 按类别, 3 按品牌: that rate only; 0 综合:
        /// a goods' own rate (t_bd_deduct_item_set) first, else its class's (t_bd_duduct_cls_set), else its brand's
        /// (t_bd_duduct_brand_set)), in percent of the sale amount (returns
        /// negative), a goods' rate of type 实收价格 (dpfm_type 1) an amount per unit sold; goods kept out of commission
        /// and sales without a salesman count nothing. The run's rows replace
        /// those of the same run number.
        /// </summary>
        public void RunDuduct(string beginDate, string endDate, string branchPattern, string deductNo, string operId, string from, string to)
        {
            DateTime begin = Convert.ToDateTime(beginDate).Date, end = Convert.ToDateTime(endDate).Date.AddDays(1);
            string deductType = PubClass.GetSystemValue("deduct_type", "0");
            DataTable sales = RmSql.Query("select f.branch_no, f.sale_man, f.item_no, sum(case when f.sell_way = 'B' then -f.sale_money else f.sale_money end) as sale_amt, "
                + "sum(case when f.sell_way = 'B' then -f.sale_qnty else f.sale_qnty end) as sale_qty, "
                + "(select max(s.dpfm_type) from t_bd_deduct_item_set s where s.branch_no = f.branch_no and s.item_no = f.item_no and s.item_rate is not null) as dpfm_type, "
                + "(select max(s.item_rate) from t_bd_deduct_item_set s where s.branch_no = f.branch_no and s.item_no = f.item_no) as item_rate, "
                + "(select max(c.cls_rate) from t_bd_duduct_cls_set c join t_bd_item_info i on i.item_clsno = c.item_clsno where c.branch_no = f.branch_no and i.item_no = f.item_no) as cls_rate, "
                + "(select max(b.brand_rate) from t_bd_duduct_brand_set b join t_bd_item_info i on i.item_brand = b.item_brand where b.branch_no = f.branch_no and i.item_no = f.item_no) as brand_rate "
                + "from t_rm_saleflow f where f.branch_no like @p0 and f.oper_date >= @p1 and f.oper_date < @p2 and isnull(f.sale_man, '') <> '' "
                + "and not exists (select 1 from t_pc_branch_price_extend e where e.branch_no = f.branch_no and e.item_no = f.item_no and e.IsNotCalcCommission = '1') "
                + "group by f.branch_no, f.sale_man, f.item_no", branchPattern, begin, end);
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_bd_deduct_result where deduct_no = @p0 and branch_no like @p1", deductNo, branchPattern) };
            foreach (DataRow r in sales.Rows)
            {
                string column = deductType == "1" ? "item_rate" : deductType == "2" ? "cls_rate" : deductType == "3" ? "brand_rate"
                    : r["item_rate"] != DBNull.Value ? "item_rate" : r["cls_rate"] != DBNull.Value ? "cls_rate" : "brand_rate";
                object rate = r[column];
                if (rate == DBNull.Value) continue;
                bool perUnit = column == "item_rate" && RmSql.Str(r["dpfm_type"]) == "1";
                decimal amount = RmSql.Dec(r["sale_amt"]);
                st.Add(RmSql.St("insert into t_bd_deduct_result (deduct_no, branch_no, sale_id, item_no, sale_amt, deduct_rate, deduct_amt, begin_date, end_date, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                    deductNo, RmSql.Str(r["branch_no"]), RmSql.Str(r["sale_man"]), RmSql.Str(r["item_no"]), amount, RmSql.Dec(rate), Math.Round(perUnit ? RmSql.Dec(r["sale_qty"]) * RmSql.Dec(rate) : amount * RmSql.Dec(rate) / 100, 2), begin, end.AddDays(-1), operId, DateTime.Now));
            }
            DAL.DBHelper.ExecuteSqlTran(st);
        }
    }
}
