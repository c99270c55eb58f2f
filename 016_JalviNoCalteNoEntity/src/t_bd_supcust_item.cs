using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 供应商商品关系档案
    /// </summary>
    public class t_bd_supcust_item : BaseEntity
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 指定进价
        /// </summary>
        public decimal? appointed_price { get; set; }

        /// <summary>
        /// 最高进价限制
        /// </summary>
        public decimal? top_price { get; set; }

        /// <summary>
        /// 最低进价限制
        /// </summary>
        public decimal? bottom_price { get; set; }

        /// <summary>
        /// 最近进价
        /// </summary>
        public decimal? last_price { get; set; }

        /// <summary>
        /// 进销方式
        /// </summary>
        public string sale_way { get; set; }

        /// <summary>
        /// 合同日期
        /// </summary>
        public DateTime? contract_date { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 采购大排面
        /// </summary>
        public string other1 { get; set; }

        /// <summary>
        /// Free-form string with no meaning fixed here, unlike other1 above. Check every reader of
        /// this table before giving it one.
        /// </summary>
        public string other2 { get; set; }

        /// <summary>
        /// A second unassigned free-form string, like other2. The other1 to other3 fields on
        /// t_bd_supcust_info carry different meanings, so values do not carry across between the
        /// two records.
        /// </summary>
        public string other3 { get; set; }

        /// <summary>
        /// 最低起订量
        /// </summary>
        public decimal? num1 { get; set; }

        /// <summary>
        /// 进货追踪-进货门店编码
        /// </summary>
        public decimal? num2 { get; set; }

        /// <summary>
        /// 进货追踪-门店编码
        /// </summary>
        public decimal? num3 { get; set; }

        /// <summary>
        /// 标志位(0：提货， 1：直配， 2：代销)
        /// </summary>
        public string direct_flag { get; set; }

        /// <summary>
        /// 商品表的默认供应商
        /// </summary>
        public string default_flag { get; set; }

        /// <summary>
        /// 供应商类型；0：供应商；1：客户；
        /// </summary>
        public string supcust_flag { get; set; }
    }
}
