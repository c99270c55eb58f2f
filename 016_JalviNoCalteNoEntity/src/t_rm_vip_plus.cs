/*
 * Defines one sellable member plus scheme: its number and name, the sale and original prices, the
 * valid days, the member and issue types, a status, the rates, a consumption limit and a set of
 * string flags. Each row is identified by a database-generated decimal flow_id, while plus_no is
 * the scheme number that also appears on t_rm_vip_plus_gift_set and t_rm_vip_plusflow.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_plus实体类
    /// </summary>
    public class t_rm_vip_plus : BaseEntity
    {
        #region Model

        /// <summary>
        /// The key is generated by the database on insert, is typed decimal and is tagged
        /// Precision(16, 0).
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        public decimal flow_id { get; set; }


        /// <summary>
        /// 方案编号
        /// </summary>		
        public string plus_no { get; set; }

        /// <summary>
        /// 会员套餐名称
        /// </summary>		
        public string plus_name { get; set; }

        /// <summary>
        /// 销售价格
        /// </summary>		
        public decimal sale_price { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>		
        public int valid_days { get; set; }

        /// <summary>
        /// 会员类型
        /// </summary>		
        public string vip_type { get; set; }

        /// <summary>
        /// 发行类型
        /// </summary>		
        public string dpfm_type { get; set; }

        /// <summary>
        /// 状态
        /// </summary>		
        public string status { get; set; }

        /// <summary>
        /// 返回率
        /// </summary>		
        [Precision(16, 4)]
        public decimal return_rate { get; set; }

        /// <summary>
        /// 原始价格
        /// </summary>		
        public decimal source_price { get; set; }

        /// <summary>
        /// 是否演示会员
        /// </summary>		
        public string demo_flag { get; set; }

        /// <summary>
        /// 是否微信商城显示
        /// </summary>		
        public string show_wx_flag { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        /// <summary>
        /// stop_flag and the other flag fields below are free strings, and no enum or check in this
        /// class limits their values.
        /// </summary>
        public string stop_flag { get; set; }

        /// <summary>
        /// limit_consume carries no Precision attribute, unlike return_rate and consume_rate, and
        /// as a non-nullable decimal it reads 0 when unset.
        /// </summary>
        public decimal limit_consume { get; set; }

        [Precision(16, 4)]
        public decimal consume_rate { get; set; }

        /// <summary>
        /// spec_flag, check_flag and check_items are stored exactly as given, with no annotation or
        /// validation here.
        /// </summary>
        public string spec_flag { get; set; }
        public string check_flag { get; set; }
        public string check_items { get; set; }

        /// <summary>
        /// 会员卡是否自动发放
        /// </summary>		
        public string send_cert_flag { get; set; }

        /// <summary>
        /// auto_vip_type_flag and auto_vip_type are separate strings, and nothing in this class
        /// ties one to the other.
        /// </summary>
        public string auto_vip_type_flag { get; set; }

        public string auto_vip_type { get; set; }

        /// <summary>
        /// contract_flowno also appears on t_rm_vip_packageinfo and t_rm_vip_packageplan_master
        /// under the same name.
        /// </summary>
        public string contract_flowno { get; set; }
        #endregion Model

    }
}
