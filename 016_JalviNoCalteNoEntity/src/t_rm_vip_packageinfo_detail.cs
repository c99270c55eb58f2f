/*
 * Holds one service line of a package, with the service, its count, the charged and original
 * amounts and an optional default valid date. Rows carry the same package_no field as
 * t_rm_vip_packageinfo, and each row gets its own database-generated flow_id.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_packageinfo_detail实体类
    /// </summary>
    public class t_rm_vip_packageinfo_detail : BaseEntity
    {

        public t_rm_vip_packageinfo_detail() { }

  
        #region Model
        /// <summary>
        /// This key is generated by the database on insert. It is typed decimal rather than an
        /// integer type and is tagged Precision(16, 0).
        /// </summary>
        [Column(Order = 0)]
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// No annotation is placed on package_no, so this class does not require it to match an
        /// existing package row.
        /// </summary>
        public string package_no { get; set; }

        /// <summary>
        /// 服务编码
        /// </summary>		
        public string server_no { get; set; }

        /// <summary>
        /// 服务次数
        /// </summary>		
        public decimal server_qty { get; set; }

        /// <summary>
        /// 充值金额
        /// </summary>		
        public decimal consum_amt { get; set; }

        /// <summary>
        /// 原始金额
        /// </summary>		
        public decimal original_consum_amt { get; set; }

        /// <summary>
        /// 默认有效期
        /// </summary>		
        public DateTime? default_valid_date { get; set; }

        #endregion Model

    }
}
