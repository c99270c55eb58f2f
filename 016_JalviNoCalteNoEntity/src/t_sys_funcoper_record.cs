using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_funcoper_record实体类
    /// </summary>
    public class t_sys_funcoper_record : BaseEntity
    {
        #region Model

        /// <summary>
        /// 平台编号
        /// </summary>		
        public string product_id { get; set; }

        /// <summary>
        /// 菜单编号
        /// </summary>		
        public string menu_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>		
        public DateTime oper_date { get; set; }

        /// <summary>
        /// 点击次数
        /// </summary>		
        public int hit_count { get; set; }

        /// <summary>
        /// 上报标志
        /// </summary>		
        public string up_flag { get; set; }

        #endregion Model

    }
}
