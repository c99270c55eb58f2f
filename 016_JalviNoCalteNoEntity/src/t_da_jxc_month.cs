using JalviNo.CalteNo.Common.Data;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 月報查詢
    /// </summary>
    public class t_da_jxc_month : BaseEntity
    {
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
        
        /// <summary>
        /// 操作日期
        /// </summary>
        public string oper_date { get; set; }

        /// <summary>
        /// 仓位编号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? cost_price { get; set; }

        /// <summary>
        /// 期初库存
        /// </summary>
        public decimal? init_qty { get; set; }

        /// <summary>
        /// 期初总金额
        /// </summary>
        public decimal? init_amt { get; set; }

        /// <summary>
        /// 期初总金额
        /// </summary>
        public decimal? init_amt2 { get; set; }

        /// <summary>
        /// 平均进价
        /// </summary>
        public decimal? avg_cost_amt { get; set; }

        /// <summary>
        /// 平均手续费
        /// </summary>
        public decimal? avg_profit_amt { get; set; }

        /// <summary>
        /// 总进货
        /// </summary>
        public decimal? pi_qty { get; set; }

        /// <summary>
        /// 总进货额
        /// </summary>
        public decimal? pi_amt { get; set; }

        /// <summary>
        /// 总配货
        /// </summary>
        public decimal? so_qty { get; set; }

        /// <summary>
        /// 总配货额
        /// </summary>
        public decimal? so_amt { get; set; }

        /// <summary>
        /// 总销售
        /// </summary>
        public decimal? pos_qty { get; set; }

        /// <summary>
        /// 总销售额
        /// </summary>
        public decimal? pos_amt { get; set; }

        /// <summary>
        /// 跨店进
        /// </summary>
        public decimal? mi_qty { get; set; }

        /// <summary>
        /// 跨店进额
        /// </summary>
        public decimal? mi_amt { get; set; }

        /// <summary>
        /// 跨店出
        /// </summary>
        public decimal? mo_qty { get; set; }

        /// <summary>
        /// 跨店出额
        /// </summary>
        public decimal? mo_amt { get; set; }

        /// <summary>
        /// 报损
        /// </summary>
        public decimal? oo_qty { get; set; }

        /// <summary>
        /// 报损额
        /// </summary>
        public decimal? oo_amt { get; set; }

        /// <summary>
        /// 盈亏
        /// </summary>
        public decimal? settle_qty { get; set; }

        /// <summary>
        /// 盈亏金额
        /// </summary>
        public decimal? settle_amt { get; set; }

        /// <summary>
        /// 盘点金额
        /// </summary>
        public decimal? settle_amt2 { get; set; }

        /// <summary>
        /// 起始
        /// </summary>
        public string start_date { get; set; }

        /// <summary>
        /// 截止
        /// </summary>
        public string end_date { get; set; }

        /// <summary>
        /// 成本差异总金额
        /// </summary>
        public decimal? cost_change_amt { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? pos_dct_amt { get; set; }

        /// <summary>
        /// 赠送
        /// </summary>
        public decimal? pos_zs_amt { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public string main_sup { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public decimal? dec_rate { get; set; }

        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? so_price { get; set; }

        /// <summary>
        /// POS售量
        /// </summary>
        public decimal? pos_price { get; set; }

        /// <summary>
        /// 完成标志（1=已计算完|2=正在计算中）
        /// </summary>
        public string com_flag { get; set; }
    }
}
