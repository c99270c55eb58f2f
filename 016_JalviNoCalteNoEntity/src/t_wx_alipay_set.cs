/*
 * Entity holding a variable id, name and value with a memo and a branch number.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 支付宝参数
    /// </summary>
    public class t_wx_alipay_set:BaseEntity 
    {
        public string sys_var_id { get; set; }

        public string sys_var_name { get; set; }

        /// <summary>
        /// Values are kept as strings whatever they hold, so callers must convert them.
        /// </summary>
        public string sys_var_value { get; set; }

        public string memo { get; set; }

        public string branch_no { get; set; }
    }
}
