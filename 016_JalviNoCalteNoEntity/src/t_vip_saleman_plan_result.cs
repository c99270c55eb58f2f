using JalviNo.CalteNo.Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 销售员计划汇总表
    /// </summary>
    public class t_vip_saleman_plan_result: BaseEntity
    {
        /// <summary>
        /// 销售员编号或品牌编号
        /// </summary>
        public string sale_id { get; set; }

        /// <summary>
        /// 目标年
        /// </summary>
        public string plan_year { get; set; }

        /// <summary>
        /// 目标月份
        /// </summary>
        public string plan_month { get; set; }

        /// <summary>
        /// 会员+其他销售计划
        /// </summary>
        public decimal? vip_qty { get; set; }

        /// <summary>
        /// 新老会员+其他销售计划
        /// </summary>
        public decimal? vip_qty_n { get; set; }

        /// <summary>
        /// 老会员+其他销售计划
        /// </summary>
        public decimal? vip_qty_o { get; set; }

        /// <summary>
        /// 会员+返利计划
        /// </summary>
        public decimal? vip_qty_r { get; set; }

        /// <summary>
        /// 会员+返利计划
        /// </summary>
        public decimal? vip_qty_n_r { get; set; }

        /// <summary>
        /// 会员+返利计划
        /// </summary>
        public decimal? vip_qty_o_r { get; set; }

        /// <summary>
        /// 育婴计划
        /// </summary>
        public decimal? yf_qty { get; set; }

        /// <summary>
        /// 育婴计划
        /// </summary>
        public decimal? yf_qty_n { get; set; }

        /// <summary>
        /// 育婴计划
        /// </summary>
        public decimal? yf_qty_o { get; set; }

        /// <summary>
        /// 育婴计划+返利计划
        /// </summary>
        public decimal? yf_qty_r { get; set; }

        /// <summary>
        /// 育婴计划+返利计划
        /// </summary>
        public decimal? yf_qty_n_r { get; set; }

        /// <summary>
        /// 育婴计划+返利计划
        /// </summary>
        public decimal? yf_qty_o_r { get; set; }

        /// <summary>
        /// 会员销售量
        /// </summary>
        public decimal? sale_qty { get; set; }

        /// <summary>
        /// 会员销售量
        /// </summary>
        public decimal? sale_qty_n { get; set; }

        /// <summary>
        /// 会员销售量
        /// </summary>
        public decimal? sale_qty_o { get; set; }

        /// <summary>
        /// 会员销售量+返利计划
        /// </summary>
        public decimal? sale_qty_r { get; set; }

        /// <summary>
        /// 会员销售量+返利计划
        /// </summary>
        public decimal? sale_qty_n_r { get; set; }

        /// <summary>
        /// 会员销售量+返利计划
        /// </summary>
        public decimal? sale_qty_o_r { get; set; }

        /// <summary>
        /// 会员销售金额
        /// </summary>
        public decimal? sale_amt { get; set; }

        /// <summary>
        /// 会员销售金额
        /// </summary>
        public decimal? sale_amt_n { get; set; }

        /// <summary>
        /// 会员销售金额
        /// </summary>
        public decimal? sale_amt_o { get; set; }

        /// <summary>
        /// 会员销售金额+返利计划
        /// </summary>
        public decimal? sale_amt_r { get; set; }

        /// <summary>
        /// 会员销售金额+返利计划
        /// </summary>
        public decimal? sale_amt_n_r { get; set; }

        /// <summary>
        /// 会员销售金额+返利计划
        /// </summary>
        public decimal? sale_amt_o_r { get; set; }

        /// <summary>
        /// 全部销售
        /// </summary>
        public decimal? allsale_qty { get; set; }

        /// <summary>
        /// 全部销售
        /// </summary>
        public decimal? allsale_qty_n { get; set; }

        /// <summary>
        /// 全部销售
        /// </summary>
        public decimal? allsale_qty_o { get; set; }

        /// <summary>
        /// 全部销售+返利计划
        /// </summary>
        public decimal? allsale_qty_r { get; set; }

        /// <summary>
        /// 全部销售+返利计划
        /// </summary>
        public decimal? allsale_qty_n_r { get; set; }

        /// <summary>
        /// 全部销售+返利计划
        /// </summary>
        public decimal? allsale_qty_o_r { get; set; }

        /// <summary>
        /// 全部销售金额
        /// </summary>
        public decimal? allsale_amt { get; set; }

        /// <summary>
        /// 全部销售金额
        /// </summary>
        public decimal? allsale_amt_n { get; set; }

        /// <summary>
        /// 全部销售金额
        /// </summary>
        public decimal? allsale_amt_o { get; set; }

        /// <summary>
        /// 全部销售金额+返利计划
        /// </summary>
        public decimal? allsale_amt_r { get; set; }

        /// <summary>
        /// 全部销售金额+返利计划
        /// </summary>
        public decimal? allsale_amt_n_r { get; set; }

        /// <summary>
        /// 全部销售金额+返利计划
        /// </summary>
        public decimal? allsale_amt_o_r { get; set; }

        /// <summary>
        /// 退货退款量
        /// </summary>
        public decimal? ret_qty { get; set; }

        /// <summary>
        /// 退货退款量
        /// </summary>
        public decimal? ret_qty_n { get; set; }

        /// <summary>
        /// 退货退款量
        /// </summary>
        public decimal? ret_qty_o { get; set; }

        /// <summary>
        /// 退货退款量+返利计划
        /// </summary>
        public decimal? ret_qty_r { get; set; }

        /// <summary>
        /// 退货退款量+返利计划
        /// </summary>
        public decimal? ret_qty_n_r { get; set; }

        /// <summary>
        /// 退货退款量+返利计划
        /// </summary>
        public decimal? ret_qty_o_r { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public decimal? avg_price { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public decimal? avg_price_n { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public decimal? avg_price_o { get; set; }

        /// <summary>
        /// 均价+返利计划
        /// </summary>
        public decimal? avg_price_r { get; set; }

        /// <summary>
        /// 均价+返利计划
        /// </summary>
        public decimal? avg_price_n_r { get; set; }

        /// <summary>
        /// 均价+返利计划
        /// </summary>
        public decimal? avg_price_o_r { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime oper_date { get; set; }
    }
}
