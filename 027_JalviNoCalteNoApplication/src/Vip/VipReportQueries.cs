/*
 * Builds the SQL behind the member sales and stored-value reports. MemberFilters adds the
 * conditions both share to a ReportFilter, then Sales or SaveLines adds its own. Each then reads
 * f.Where into a query over sale lines or stored-value lines joined to the member table as v.
 * VipSaleReportAppService lets each sales report differ only in its grouping key and whether a
 * commission sum is added.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行: members' sales (t_rm_saleflow lines with a card); returns (sell_way B) count negative.
    /// </summary>
    public class VipSaleRowDTO
    {
        public decimal? sale_qnty { get; set; }
        public decimal? sale_money { get; set; }
        /// <summary>
        /// cost_amt feeds profit_amt: money 100 and cost 60 give 40, and a null on either side
        /// counts as 0.
        /// </summary>
        public decimal? cost_amt { get; set; }

        /// <summary>毛利</summary>
        public decimal? profit_amt { get { return (sale_money ?? 0) - (cost_amt ?? 0); } }
    }

    /// <summary>
    /// 会员报表的共同条件: date, store, card, item, class, brand and salesman as the page asks;
    /// IsVipOnly = 1 keeps the members of the login store, sale_flag the salesman's own members
    /// (sale_id); and the operator's branches.
    /// </summary>
    internal static class VipReportSql
    {
        public static void MemberFilters(ReportFilter f, List<string> grants, string branchNo, string dateColumn, string alias)
        {
            // Callers must join t_rm_vip_info as v, because the card type, home store and salesman
            // conditions name v directly.
            f.DateRange(alias + "." + dateColumn);
            string branch = f.Str("branchNo", "branch_no");
            if (branch != null)
            {
                // The store filter is a prefix: branch 01 becomes like '01%' and also keeps store
                // 0101.
                f.Add(alias + ".branch_no like @branchNo", "@branchNo", branch + "%");
            }
            f.Equal(alias + ".card_id", "@cardId", "cardId", "card_id");
            f.Equal("v.card_type", "@cardType", "cardType", "card_type");
            if (f.Str("IsVipOnly") == "1")
            {
                // Compares the member's home store with the login store, not the store where the
                // sale happened.
                f.Add("v.branch_no = @loginBranch", "@loginBranch", branchNo);
            }
            string saleId = f.Str("sale_id");
            // Both sale_flag and a sale_id are needed; either alone adds nothing.
            if (f.Yes("sale_flag") && saleId != null)
            {
                f.Add("v.sale_id = @vipSaleId", "@vipSaleId", saleId);
            }
            f.Branches(alias + ".branch_no", grants);
        }

        /// <summary>会员销售: member sale lines grouped as the report asks.</summary>
        public static string Sales(ReportFilter f, List<string> grants, string branchNo, string grouping, bool percentage)
        {
            // All filters must be added before f.Where is read into source, since each call here
            // adds to f's conditions.
            MemberFilters(f, grants, branchNo, "oper_date", "f");
            f.Equal("f.item_no", "@itemNo", "itemNo", "item_no");
            f.Equal("f.sale_man", "@saleMan", "saleMan", "sale_man", "saleId");
            string cls = f.Str("itemClsno", "item_clsno", "clsNo");
            if (cls != null)
            {
                // The class filter is a prefix too, matched through t_bd_item_info; the brand
                // filter below is exact.
                f.Add("f.item_no in (select item_no from t_bd_item_info where item_clsno like @clsNo)", "@clsNo", cls + "%");
            }
            string brand = f.Str("itemBrand", "item_brand", "brandNo");
            if (brand != null)
            {
                f.Add("f.item_no in (select item_no from t_bd_item_info where item_brand = @brandNo)", "@brandNo", brand);
            }
            // Returns (sell_way B) flip sign: a return of 2 pieces for 30 adds -2 and -30 to the
            // sums.
            string sign = "case when f.sell_way = 'B' then -1 else 1 end";
            // Cost is quantity times the line's cost_price, signed like the sale. The where 1 = 1
            // lets f.Where be appended whether or not any condition was added.
            string source = "select f.flow_no, f.oper_date, f.branch_no, f.item_no, f.card_id, v.vip_name, f.sale_man,"
                + " " + sign + " * isnull(f.sale_qnty, 0) sale_qnty, " + sign + " * isnull(f.sale_money, 0) sale_money,"
                + " " + sign + " * isnull(f.sale_qnty, 0) * isnull(f.cost_price, 0) cost_amt"
                + " from t_rm_saleflow f join t_rm_vip_info v on v.card_id = f.card_id where 1 = 1" + f.Where;
            string sums = "sum(o.sale_qnty) sale_qnty, sum(o.sale_money) sale_money, sum(o.cost_amt) cost_amt";
            if (percentage)
            {
                // Commission is sale money times return_rate as a percent: 200 at rate 5 gives 10,
                // and a null rate gives 0.
                sums += ", sum(o.sale_money * isnull(sm.return_rate, 0) / 100.0) percentage_amt";
            }
            return ReportGrouping.Grouped(source, grouping, sums);
        }

        /// <summary>储值流水: members' stored-value lines (t_rm_vip_savelist).</summary>
        public static string SaveLines(ReportFilter f, List<string> grants, string branchNo)
        {
            MemberFilters(f, grants, branchNo, "ope_date", "l");
            f.Equal("l.oper_type", "@operType", "operType", "oper_type");
            // Null consum_amt and real_amt become 0 so sums work; remain_amt is passed through as
            // it is.
            return "select l.flow_no, l.ope_date, l.branch_no, l.card_id, l.card_no, v.vip_name, l.oper_type, l.oper_des,"
                + " isnull(l.consum_amt, 0) consum_amt, isnull(l.real_amt, 0) real_amt, l.remain_amt, dbo.fn_get_residual_amt(v.residual_amt) residual_amt"
                + " from t_rm_vip_savelist l join t_rm_vip_info v on v.card_id = l.card_id where 1 = 1" + f.Where;
        }
    }

    /// <summary>会员销售报表服务: the member sale reports differ only in their grouping.</summary>
    public abstract class VipSaleReportAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : VipSaleRowDTO, new()
    {
        private readonly string _grouping;
        private readonly bool _percentage;

        protected VipSaleReportAppService(string grouping, bool percentage)
        {
            // Each report fixes these once: saleman with commission, vipflow and vip without.
            _grouping = grouping;
            _percentage = percentage;
        }

        protected override string BuildSql(ReportFilter f, List<string> grantBranches, string operId, string branchNo)
        {
            return VipReportSql.Sales(f, grantBranches, branchNo, _grouping, _percentage);
        }
    }
}
