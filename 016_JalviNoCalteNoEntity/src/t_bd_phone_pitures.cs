using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 手机图片配置信息
    /// </summary>
    [Serializable]
    public class t_bd_phone_pitures
    {
        /// <summary>
        /// 输入项
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 输入项
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 输入项
        /// </summary>
        public string position { get; set; }

        /// <summary>
        /// 输入项
        /// </summary>
        public int sort { get; set; }

        /// <summary>
        /// 输入项
        /// </summary>
        public string pitures_path { get; set; }

        /// <summary>
        /// Nullable, so a record saved without an operation time keeps null instead of
        /// DateTime.MinValue. Unlike most records here, this class does not derive from BaseEntity.
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// Operator id as a plain string, with no length or format enforced here.
        /// </summary>
        public string oper_id { get; set; }
    }
}
